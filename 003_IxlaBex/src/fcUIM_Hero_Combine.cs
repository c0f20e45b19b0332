using UnityEngine;
using System.Collections.Generic;

//영웅 합성화면 panale을 being 하는 Panel;
public class fcUIM_Hero_Combine : MonoBehaviour
{
	// ------------------------------------------------------
	// 상수	
	private const string _strBtnBack 	 = "Btn_Back";  
	/// <summary>
	/// Shares its button name with the exchange panel's change button.
	/// </summary>
	private const string _strBtnCombine 	 = "BtnCombine";  
	private const string _strBtnHelp 	 = "Btn_Help";  
	
	// ------------------------------------------------------
	private bool _bStartCombine;	
	private UILabel _scDescription;
	private GameObject _goCombineResultMain;
	
	/// <summary>
	/// Index 0 pairs with "DeckInfo" and index 1 with "DeckInfo2"; _co[i] is always shown in
	/// _DeckInfo[i].
	/// </summary>
	private fcUIM_Hero_DeckInfo[] _DeckInfo = new fcUIM_Hero_DeckInfo[2];
	
	//조합한 캐릭터의 정보...two character 
	private fcCharacterObject[] _co = new fcCharacterObject[2];
	
	// 결과 프레임 리스트
	List<GameObject> _goCombineResults = new List<GameObject>();
	
	//외부 인터페이스
	public bool p_bStartCombine
	{
		get { return _bStartCombine; }
		set { _bStartCombine = value; }
	}
	public fcCharacterObject[] p_co
	{
		get { return _co; }
	}
	
	// ------------------------------------------------------
	private void Awake()
	{
		fcUIEventButtonClick.AddCompoent(gameObject, _strBtnBack, true);
		fcUIEventButtonClick.AddCompoent(gameObject, _strBtnHelp, true);	
		
		GameObject goCombination = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnCombine, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goCombination, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_CombinationStart"));  
	   
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gameObject, "DeckInfo", ref _DeckInfo[0], false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gameObject, "DeckInfo2", ref _DeckInfo[1], false);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", 
			fcSingleton<fcGameText>.Instance.GetText("HeroCombine"));
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Description", ref  _scDescription, false);	
		_scDescription.text = fcSingleton<fcGameText>.Instance.GetText("CombinationGradeUP");
					
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void Show(bool bShow)
	{		
		//버튼 활성화
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		// Reset clears both slots and the list checkmarks, so every show or hide starts with no
		// heroes chosen.
		Reset();	
		
	}
	#region EventFunction
	private void Event_Click(string strName)
	{
		//-----
		if(strName == _strBtnBack)
		{	
			if(_bStartCombine == true) return;	
			
			Show(false);	
			
			//다른 화면으로 전환..
			fcUIManager.m_HeroUI.p_scManagerPanel.Show(true);
			fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);			
		}
		else if(strName == _strBtnCombine)
		{	
			if(_bStartCombine == true) return;	
			
			//조건이 만족되지 못하면 리턴
			if(_co[0] == null || _co[1] == null)
			{	
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("CannotqualificationCombination"),
					fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
				return ;
			}
			
			Combination();
		}
		else if(strName == _strBtnHelp)
		{	
			if(_bStartCombine == true || fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow())
			{
				return;
			}
			
			//Tips 메세지 Text.csv 에서 넘어가기
			fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(
				fcSingleton<fcGameText>.Instance.GetText("HeroCombine_DESC1"),
				fcSingleton<fcGameText>.Instance.GetText("HeroCombine_DESC_TITLE"));
		}
	}
	#endregion
	
	public void SetData(fcCharacterObject co)
	{
	}
	
	//불가능하면 false리턴 해서 선택을 취소한다
	public bool SetSelectHero(fcUIM_Hero_DragItemInfo hero)
	{
		if(_bStartCombine == true)
		{
			return false;
		}
		
		//선택한 캐릭터 상세정보 화면으로 내보냄
		fcUIManager.m_HeroUI.p_scHeroInfo.SetData(hero.p_info);		
		
		//두개의 deckInfo중 셋팅되지 않은 곳에 영웅을 셋팅한다
		//같은 영웅이 들어가 있을 경우와, 등급이 맞지 않을 경우를 체크한다
		for(int i =0; i < 2; i++)
		{
			if(_co[i] == null) continue;
			
			// Clicking a hero that is already chosen removes it; false tells the caller not to
			// mark it as selected.
			if(_co[i].p_iUid == hero.p_co.p_iUid)
			{
				//한번골라진걸 다시 클릭하면 해제
				_DeckInfo[i].SetData(null);	
				_co[i] = null;			
				hero.SetCheckHero(false);
				
				return false;
			}
		}
		
		//두개가 전부 채워지면 선택 불가능한 상태
		if(_co[0] != null && _co[1] != null) return false;
		
		//셋팅하려는 영웅이 이미 셋팅된게 없는지 만약 있다면 등급이 다르다면 실패
		if((_co[0] != null && _co[0].p_eGrade != hero.p_co.p_eGrade) ||
			( _co[1] != null && _co[1].p_eGrade != hero.p_co.p_eGrade))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("FailedNotEqualGrade"),
					fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
			
			return false;
		}
		
		//기본 아이템 무기 악세서리 둘중 하나라도 아이템이 착용되어 있으면 실패
		if(!fcUIManager.m_HeroUI.CheckCombination(hero.p_co))		
			return false;
		
		//원래 셋팅된곳이 없는지 체크한다		
		for(int i =0; i < 2; i++)
		{
			if(_co[i] == null)
			{
				_co[i] = hero.p_co;			
				_DeckInfo[i].SetData(hero.p_co);			
				hero.SetCheckHero(true);
				
				break;
			}
		}
		
		return true;
	}
	
	//상세보기에서 선택한 영웅이 현제 선택된 영웅인지를 비교해서
	//등록되어 있으면 제거한다
	//상세보기는 체크를 해제한다
	public void SetSelectHero(fcCharacterObject co)
	{
		if(_bStartCombine == true)
		{
			return ;
		}
		
		for(int i =0; i < 2; i++)
		{
			if(_co[i] == null) continue;
			
			//같은 영웅일 경우 해제한다
			if(co.p_iUid == _co[i].p_iUid)
			{	
				fcUIM_Hero_DragItemInfo item = 
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(co.p_iUid);
		
				if(item != null)
				{
					item.SetCheckHero(false);
				}
				
				_co[i] = null;			
				_DeckInfo[i].SetData(null);	
				
				return ;
			}
		}
	}
	private void OnDisable()
	{
	
	}
	//기본 상태로 설정한다
	public void Reset()
	{
		_bStartCombine = false;
		for(int i =0; i < 2; i++)
		{
			if(_co[i] != null)
			{	
				fcUIM_Hero_DragItemInfo item = 
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_co[i].p_iUid);
		
				if(item != null)
				{
					item.SetCheckHero(false);
				}
			}
			
			// Both deck slots are cleared even when empty, so their display never keeps an old
			// hero.
			_DeckInfo[i].SetData(null);	
			_co[i] = null;			
		}		
	}
	public void Combination()
	{
		if(_co[0] == null || _co[1] == null)
		{
			return;
		}		
		
		string strText = fcSingleton<fcGameText>.Instance.GetText("ConfirmCombination");
		
		//{Name1}
		string strGradeColor = fcGAME_TYPE.GetColorForString(_co[0].p_eGrade);
		string strGradeText = fcGAME_TYPE.GetGradeName(_co[0].p_eGrade);
		// "[-]" is the NGUI tag that closes the grade color opened just before the name.
		string strTemp =strGradeText + strGradeColor + _co[0].p_strCharacterName + "[-]";
		
		strText = strText.Replace("{Name1}",strTemp);
		
		//{Name2}
		strGradeColor = fcGAME_TYPE.GetColorForString(_co[1].p_eGrade);
		strGradeText = fcGAME_TYPE.GetGradeName(_co[1].p_eGrade);
		strTemp =strGradeText + strGradeColor + _co[1].p_strCharacterName + "[-]";
		strText = strText.Replace("{Name2}",strTemp);
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText,
			fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmCombination);
	}
	
	//조합 확인 메세지의 결과
	private void ConfirmCombination(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			////run & paly timeline
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartCombination(_co[0],_co[1]);		
			// Set after the playback starts; it locks Back, Combine, Help and selection until
			// another caller clears it.
			_bStartCombine = true;
		}
	}
	
	//캐릭터 정렬 바뀌거나 합성을 끝냈을때 호출...
	public void UpdateList()
	{	
		// Used after list re-sorting: list items are rebuilt, so checkmarks for the chosen heroes
		// have to be applied again.
		for(int i = 0;i < 2; i++)
		{
			if(_co[i] != null)
			{	
				fcUIM_Hero_DragItemInfo info = 
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_co[i].p_iUid);
		
				if(info != null)
				{
					info.SetCheckHero(true);
				}
			}
		}
	}
}
