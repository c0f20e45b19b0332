using UnityEngine;
using System.Collections.Generic;
//조합의 결과로 생긴 캐릭터중에 골라서 주는 aplelet의 페널
public class fcUIM_Hero_Combine_ResultPanel : MonoBehaviour
{
	/// <summary>
	/// Four result slots always exist; Show reads one key per slot, so _selectHeroKeys must hold at
	/// least four entries before Show(true).
	/// </summary>
	private const int MAX_SELECT_HERO_COUNT = 4;
	
	//결과로 선택할수 있는 4개의 영웅..2개만 받은 경우도 있다
	List<fcUIM_Hero_Combine_SelectHero> _scSelectHeros = new List<fcUIM_Hero_Combine_SelectHero>();
	List<int> _selectHeroKeys = new List<int>();
	
	
	GameObject _goParent;
	
	//조합한 2개의 No를 보관해 HeroCombineAnswer_PACKET_ID 를 전송해줄때 올려준다
	ulong _oldHeroNo1;
	ulong _oldHeroNo2;

	
	bool _bReserveSelectHero;
	public bool p_bReserveSelectHero
	{
		get { return _bReserveSelectHero; }
		set { _bReserveSelectHero = value; }
	}


	
	// Use this for initialization
	void Awake()
	{
		_goParent = gameObject.transform.parent.gameObject;
		
		for(int i=0; i < MAX_SELECT_HERO_COUNT; i++)
		{
			GameObject go = 
				fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroFusionItem_"+ (i+1).ToString());
			
			fcUIM_Hero_Combine_SelectHero scSelectHero = go.AddComponent<fcUIM_Hero_Combine_SelectHero>();
			_scSelectHeros.Add(scSelectHero);
			
			// Each slot renders its character at its own offscreen spot, 20 units apart at y
			// -1000, e.g. slot 2 at (40, -1000).
			Vector3 vViewPosition = new Vector3(i * 20, -1000, 0);
			scSelectHero.SetCameraViewPosition(ref vViewPosition);
		}
		
		//클릭이 가능하게 collder넣어 준다
		GameObject goFullScreenBG = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "FullScreenBG");
		// The full-screen background gets a collider sized to its sprite, so taps on it are caught
		// by this panel.
		if(goFullScreenBG.GetComponent<BoxCollider>() == null)
		{
			BoxCollider canCelCollider = goFullScreenBG.AddComponent<BoxCollider>();
			canCelCollider.size = 
				new Vector3(goFullScreenBG.GetComponent<UISprite>().width,goFullScreenBG.GetComponent<UISprite>().height,1.0f);
		}
		
		//랜더링 레어어임시 조정
		UIPanel scUiPanel = gameObject.GetComponent<UIPanel>();
		scUiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		// Fixed render queue start so this panel is drawn above other panels that use lower
		// queues.
		scUiPanel.startingRenderQueue = 2900;
	}
	
	
	//활성화
	public void Show(bool bShow)
	{
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, bShow, true,
				(bShow ==true) ? null : _goParent);
		
		if(bShow == true)
		{				
			_bReserveSelectHero = false;
			
			//열릴때 카메라 촬영 on
			for(int i =0; i < MAX_SELECT_HERO_COUNT; i++)
			{
				_scSelectHeros[i].SetCharacterViewOn(_selectHeroKeys[i]);
			}
		}
	}
	
	//결과 페널을 셋팅해준다	
	public void SetResultData(ulong oldHeroNo1,ulong oldHeroNo2, ref List<int> selectHeroKeys)
	{
		//받아온 캐릭터의 No보관 해놨다가 조합 선택하면 서버로 같이 전송	
		_oldHeroNo1 = oldHeroNo1;
		_oldHeroNo2 = oldHeroNo2;
	
		//캐릭터 4종 이미지 셋팅	
		_selectHeroKeys.Clear();
		// Keys are copied into a list this panel owns, so later changes to the caller's list do
		// not affect it.
		_selectHeroKeys.AddRange(selectHeroKeys.ToArray());
	}
	
	public void SelectResultHero(int iKey)
	{
		// Closes before sending, so the same choice cannot be sent twice from this panel.
		Show(false);
		
		//해당 키의 영웅을 선택했다고 서버로 전송(전송을 받는 형태로 하지 않은 이유는 두캐릭터의 UID정보를 송신하는 Packet에 들어있어야 두개의 캐릭터가 조합이 됨)
		 fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_CombineHeroReq(_oldHeroNo1, _oldHeroNo2 ,iKey);
	}
	
}
