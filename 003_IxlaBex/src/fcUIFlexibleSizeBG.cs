/*
 * Builds a resizable, recolourable background from nine child sprites in a 3x3 grid. The corners
 * keep their size, the top and bottom edges stretch sideways, the left and right edges stretch
 * vertically, and the centre stretches both ways. Awake finds the parts, applies the sprite set
 * named by the top-left part, then calls SetSize and SetColor. SetSize lays out any UITable on
 * this object or its children and shifts the object for its alignment.
 */
using UnityEngine;

/// <summary>
/// 사이즈와 색을 자유롭게변경 가능한 UI BG 스크립트
/// </summary>

public class fcUIFlexibleSizeBG : MonoBehaviour
{
	private enum fcE_UI_Line
	{
		TopLine,
		MiddleLine,
		BottomLine,
		Count
	}
	
	private enum fcE_UI_PART
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
		Count
	}
	
	public enum fcE_UI_Align
	{
		Left,
		Right,
		Center,
	}
	
	public	bool	m_bFullScreen;
	public	bool	m_bRefresh;
	public	fcE_UI_Align	m_eAlign;
	
	/// <summary>
	/// Indexed by fcE_UI_PART and filled once in Awake; the other methods expect all nine entries.
	/// </summary>
	private	GameObject[]	_listUIPart = new GameObject[(int)fcE_UI_PART.Count];
	
	public	Vector3	m_Size = Vector3.zero;
	public	Color	m_Color = Color.white;
	
	public	Vector3 m_vOrgPos = Vector3.zero;
	
	void	Awake()
	{
		int iIndex = 0;
		fcE_UI_PART uiLocation = fcE_UI_PART.TopLeft;
		
		GameObject go;
		
		for (iIndex = 0; iIndex < (int)fcE_UI_PART.Count; ++iIndex)
		{
			uiLocation = (fcE_UI_PART)iIndex;
			
			// Names are the column number and the part name: index 4 gives "2_Center" and index 8
			// gives "3_BottomRight".
			go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, ((int)(iIndex%3+1)).ToString() + "_" + uiLocation.ToString());
			
			_listUIPart[iIndex] = go;
		}
		
		m_vOrgPos = gameObject.transform.localPosition;		// 사이즈조정하기전 위치가 필요함
		UISprite sp = _listUIPart[0].GetComponent<UISprite>();
		
		SetSprite(sp.spriteName);
		
		SetSize(m_Size);
		SetColor(m_Color);
	}
	
	public	void	SetSprite(string strSprite)
	{
		// 이름만 뽑아내기 위해서
		// 예: TopLeft라는 명칭이포함되어서는 안돼!! 안그러면 이름이 잘못됨!!
		strSprite = strSprite.Replace(fcE_UI_PART.TopLeft.ToString(), string.Empty);
		// 원래 깊이 뽑아냄
		int iDepth = _listUIPart[0].GetComponent<UISprite>().depth;
		
		// Example: "FrameTopLeft" gives the base "Frame", so the parts become "FrameTop",
		// "FrameCenter" and so on, all at the top-left part's depth.
		for (int i = 0; i < (int)fcE_UI_PART.Count; ++i)
		{
			UISprite spPart = _listUIPart[i].GetComponent<UISprite>();
			spPart.spriteName = strSprite + ((fcE_UI_PART)i).ToString();
			// MakePixelPerfect resets each part to its sprite's native size, so SetSize must run
			// afterwards to stretch the parts again, as Awake does.
			spPart.MakePixelPerfect();
			spPart.depth = iDepth;
		}
	}
		
	public	void	SetSize(Vector2 vSize)
	{
		// m_Size keeps the requested size even in full-screen mode, where the layout uses the
		// screen size instead.
		m_Size = vSize;
		
		if (m_bFullScreen)
		{
			vSize.x = Screen.width;
			vSize.y = Screen.height;
		}
		
		// 코너 부분 크기를 빼준다.
		UIWidget wgOrg = _listUIPart[0].GetComponent<UIWidget>();
		
		Vector3 vCorner = new Vector3(wgOrg.width, wgOrg.height, 1);
		// Example: 300x200 with 20x20 corners gives top and bottom edges 260 wide, left and right
		// edges 160 tall, and a 260x160 centre.
		vSize.x -= vCorner.x * 2.0f;
		vSize.y -= vCorner.y * 2.0f;
		
		UIWidget widget;
		
		// Top
		{
			widget = _listUIPart[(int)fcE_UI_PART.Top].GetComponent<UIWidget>();
			
			Vector3 vGoOrg = new Vector3(widget.width, widget.height, 1);
			
			// Edges keep their own thickness; only their length changes.
			vGoOrg.x = vSize.x;
			
			 widget.width = (int)vGoOrg.x;
			 widget.height = (int)vGoOrg.y;
			
			 widget = _listUIPart[(int)fcE_UI_PART.Bottom].GetComponent<UIWidget>();
			 widget.width = (int)vGoOrg.x;
			 widget.height = (int)vGoOrg.y;
		}
		
		// center
		{
			widget = _listUIPart[(int)fcE_UI_PART.Left].GetComponent<UIWidget>();

			Vector3 vGoOrg = new Vector3(widget.width, widget.height, 1);
			
			vGoOrg.y = vSize.y;
			
			widget.width = (int)vGoOrg.x;
			widget.height = (int)vGoOrg.y;
			widget = _listUIPart[(int)fcE_UI_PART.Right].GetComponent<UIWidget>();
			widget.width = (int)vGoOrg.x;
			widget.height = (int)vGoOrg.y;
			
			vGoOrg.x = vSize.x;
			vGoOrg.y = vSize.y;
			widget = _listUIPart[(int)fcE_UI_PART.Center].GetComponent<UIWidget>();
			widget.width = (int)vGoOrg.x;
			widget.height = (int)vGoOrg.y;
		}
		
		// The tables lay out the resized parts before Reposition applies the alignment.
		UITable tbTop = GetComponent<UITable>();
		if (tbTop != null)
			tbTop.Reposition();
		
		UITable[] tbTbl = GetComponentsInChildren<UITable>();
		for (int i = 0; i < tbTbl.Length; ++i)
			tbTbl[i].Reposition();
		
		Reposition();
	}
	
	private	void	_SetSizeGO(GameObject go, Vector3 vSize)
	{		
		go.transform.localScale = vSize;
	}
	
	public	void	SetColor(Color color)
	{
		UISprite spr;

		for (int i = 0; i < (int)fcE_UI_PART.Count; ++i)
		{
			spr = _listUIPart[i].GetComponent<UISprite>();
			if (spr != null)
			{
				spr.color = color;
			}
		}
	}
	
	public	void	Reposition()
	{
		// Left leaves the position unchanged. Center shifts from the original position left by
		// half of m_Size and up by half its height, and Right by the full amounts. Example: origin
		// (0,0) and size 300x200 centred give (-150,100).
		if (m_eAlign == fcE_UI_Align.Center)
		{
			gameObject.transform.localPosition = m_vOrgPos - new Vector3(m_Size.x, -m_Size.y, 0) * 0.5f;
		}
		else if (m_eAlign == fcE_UI_Align.Right)
		{
			gameObject.transform.localPosition = m_vOrgPos - new Vector3(m_Size.x, -m_Size.y, 0);
		}
	}
}
