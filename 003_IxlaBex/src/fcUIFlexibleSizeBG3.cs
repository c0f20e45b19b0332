/*
 * A one-row version of the resizable background built from three child sprites: the left and right
 * caps keep their size and the centre stretches to fill the width. Awake finds the parts, then
 * calls SetSize and SetColor. The height always equals the left cap's height, and Reposition
 * shifts the object by the centre's size.
 */
using UnityEngine;

/// <summary>
/// 간단한BG용
/// 사이즈와 색을 자유롭게변경 가능한 UI BG 스크립트
/// </summary>

public class fcUIFlexibleSizeBG3 : MonoBehaviour
{
	public enum fcE_UI_Align
	{
		Left,
		Right,
		Center,
	}
	
	private enum fcE_UI_PART
	{
		Left,
		Center,
		Right,
		Count
	}
	
	public	bool	m_bFullScreen;
	public	bool	m_bRefresh;
	public	fcE_UI_Align	m_eAlign;
	
	private	GameObject[]	_listUIPart = new GameObject[(int)fcE_UI_PART.Count];
	
	public	float	m_Size = 100;
	public	Color	m_Color = Color.white;
	
	public	Vector3 m_vOrgPos = Vector3.zero;
	
	private	Vector3		_vSize = Vector3.zero;
	
	void	Awake()
	{
		int iIndex = 0;
		fcE_UI_PART uiLocation = fcE_UI_PART.Left;
		
		GameObject go;
		
		for (iIndex = 0; iIndex < (int)fcE_UI_PART.Count; ++iIndex)
		{
			uiLocation = (fcE_UI_PART)iIndex;
			
			// Names are the column number and the part name: "1_Left", "2_Center" and "3_Right".
			go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, ((int)(iIndex%3+1)).ToString() + "_" + uiLocation.ToString());
			
			_listUIPart[iIndex] = go;
		}
		
		m_vOrgPos = gameObject.transform.localPosition;		// 사이즈조정하기전 위치가 필요함

		SetSize(m_Size);
		SetColor(m_Color);
	}

	public	void	SetSize(float fsize)
	{
		m_Size = fsize;
		
		if (m_bFullScreen)
		{
			// In full-screen mode, the stored size itself becomes the screen width.
			m_Size = Screen.width;
		}
		
		// 코너 부분 크기를 빼준다.
		UIWidget wgOrg = _listUIPart[0].GetComponent<UIWidget>();
		
		Vector3 vCorner = new Vector3(wgOrg.width, wgOrg.height, 1);
		// m_Size is used here, so the full-screen width set above also applies to the
		// tile sizes.
		_vSize.x = m_Size - vCorner.x * 2.0f;
		// Example: size 300 with 20x30 caps gives a centre 260 wide and 30 tall.
		_vSize.y = vCorner.y;
		
		UIWidget widget;
		
		// center
		{
			widget = _listUIPart[(int)fcE_UI_PART.Center].GetComponent<UIWidget>();
			widget.width = (int)_vSize.x;
			widget.height = (int)_vSize.y;
		}
		
		UITable tbTop = GetComponent<UITable>();
		if (tbTop != null)
			tbTop.Reposition();
		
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
		// The shift uses the centre tile's size, not the full width: Center moves left by half of
		// its width and up by half its height, and Right by the full amounts.
		if (m_eAlign == fcE_UI_Align.Center)
		{
			gameObject.transform.localPosition = m_vOrgPos - new Vector3(_vSize.x, -_vSize.y, 0) * 0.5f;
		}
		else if (m_eAlign == fcE_UI_Align.Right)
		{
			gameObject.transform.localPosition = m_vOrgPos - new Vector3(_vSize.x, -_vSize.y, 0);
		}
	}
}
