/*
 * Runs the hero change screen, where the selected hero is changed for gold or carat. Selecting a
 * hero through SetData fills the deck info and the cost description. Pressing the change button
 * builds a confirmation message, and on OK, ConfirmHeroChange checks that the player can pay
 * before handing the change to the hero UI and locking the panel. Heroes of AncientEpic grade or
 * higher are priced in carat. Lower grades are priced in gold, and only Legend heroes take the
 * player's change count into the gold price. Update clears that count once the reset time has
 * passed and refreshes the text.
 */
using UnityEngine;
using System;

public class fcUIM_Hero_ChangePanel : MonoBehaviour
{
	
	// ------------------------------------------------------
	// 상수	
	private const string _strBtnBack 	 = "Btn_Back";  
	private const string _strBtnChange 	 = "BtnCombine";  
	private const string _strBtnHelp 	 = "Btn_Help";  
	
	// ------------------------------------------------------
	private fcUIM_Hero_DeckInfo _DeckInfo;
	
	private fcCharacterObject _co;
	
	//실제 소모한 골드를 저장해 return할때 전송해준다
	public int m_iHeroChangeGold;
	
	//실제 소모한 캐럿를 저장해 return할때 전송해준다
	public int m_iHeroChangeCarat;
	
	/// <summary>
	/// Set to true once ConfirmHeroChange hands the change to HeroManaging. While it is true, Back,
	/// Change and Help are ignored. It is cleared by Show or by the property setter.
	/// </summary>
	private bool _bStartChangae;
	
	private UILabel _scDescription;
	
	public fcCharacterObject p_co
	{
		get { return _co; }
	}
	public bool p_bStartChangae
	{
		get { return _bStartChangae; }
		set { _bStartChangae = value; }
	}

	// ------------------------------------------------------
	private void Awake()
	{
		fcUIEventButtonClick.AddCompoent(gameObject, _strBtnBack, true);
		fcUIEventButtonClick.AddCompoent(gameObject, _strBtnHelp, true);	
		
		GameObject goChange = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnChange, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goChange, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Change"));  
	    
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gameObject, "DeckInfo", ref _DeckInfo, false);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", 
			fcSingleton<fcGameText>.Instance.GetText("HeroChange"));		
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Description", ref  _scDescription, false);	
		
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// In either direction this drops the selected hero and the lock, so the description falls back
	/// to the select-hero prompt.
	/// </summary>
	public void Show(bool bShow)
	{		
		//버튼 활성화
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		_bStartChangae =false;
		_co = null;
		SetDescription(_co);
	}
	
	//상황에 맞는 설명글이 출력된다
	public void SetDescription(fcCharacterObject co)
	{
		// With no hero selected, the prompt is shown. Otherwise the grade picks which template is
		// filled: the carat template or the gold template, each followed by the player's current
		// balance on a new line.
		if(co == null)
		{		
			_scDescription.text = fcSingleton<fcGameText>.Instance.GetText("HeroChange_SelectHero");
		}
		else
		{	
			//5성 영웅 이상의 순혈이면 carat의 양을 조정할 수 있게 한다
			if(co.p_eGrade >= fcE_GRADE_TYPE.AncientEpic)
			{
				#region 영웅순환 5성 이상인 경우
			
				_scDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_CaratCost");
			
				// The carat cost depends only on grade. The change count plays no part here.
				int Carat = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeCarat(co.p_eGrade);
			
				_scDescription.text =_scDescription.text.Replace("{carat}",fcGAME_TYPE.ConvertNumberToString(Carat));
			
			
				string strPossessionCarat = fcSingleton<fcGameText>.Instance.GetText("UI_Label_PossessionCarat");
				strPossessionCarat = strPossessionCarat.Replace("{carat}",
					fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat));
			
				_scDescription.text += "\n" + strPossessionCarat;
				#endregion
			}
			else
			{
				#region 영웅순환 5성 이상이 아닐때
				_scDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_GoldCost");
				
				//레전드 등급만 순환카운트에 따라 계산, 그 나머지는 전부 최소의 금액이 나오게 한다
				int iChangeCount = 0;
				
				// Any other grade keeps a count of 0, which asks the table for the lowest gold
				// price.
				if(co.p_eGrade == fcE_GRADE_TYPE.Legend)
				{
					iChangeCount = fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount;
				}		
				
				int Gold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeGold(co.p_eGrade,iChangeCount);
		
				_scDescription.text = _scDescription.text.Replace("{gold}",
					fcGAME_TYPE.ConvertNumberToString(Gold));
				
				string strPossessionGold = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Possession");
				strPossessionGold = strPossessionGold.Replace("{gold}",fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
			
				_scDescription.text += "\n" +	strPossessionGold;
				#endregion
			}
		}
		
	}
	#region EventFunction
	private void Event_Click(string strName)
	{
		//-----
		if(strName == _strBtnBack)
		{	
			// Leaving is blocked while a change is running. Otherwise this screen is hidden, the
			// manager panel is shown, and the state returns to Manage.
			if(_bStartChangae == true) return;	
			
			Show(false);	
			
			fcUIManager.m_HeroUI.p_scManagerPanel.Show(true);
			fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);	
		}
		else if(strName == _strBtnChange)
		{	
			if(_bStartChangae == true) return;
			
			//등록 되지않은 캐릭터 이면
			if(!fcUIManager.m_HeroUI.p_scManagerPanel.IsChange(_co))  return;
			
			string strMessageText = string.Empty;
			
			//캐럿 소모형 순환
			if(_co.p_eGrade >= fcE_GRADE_TYPE.AncientEpic)
			{
				//"캐럿 몇개몇개몇가를 소모합니다"
				strMessageText = fcSingleton<fcGameText>.Instance.GetText("HeroChange_CaratMessage");
				
				string strHeroName = fcGAME_TYPE.GetGradeName(_co.p_eGrade) + _co.p_strCharacterName_LvUpgradeGradeColor;
				
				strMessageText = strMessageText.Replace("{name}",strHeroName);			
				
				int Carat = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeCarat(_co.p_eGrade);
				strMessageText =strMessageText.Replace("{carat}",
					fcGAME_TYPE.ConvertNumberToString(Carat));		
				
				// Exactly one of the two fields holds the cost of the pending change, and the
				// other is zeroed.
				m_iHeroChangeCarat = Carat;
				m_iHeroChangeGold = 0;
			}
			else
			{				
				//남은 시간 구하기
				TimeSpan ts = fcSingleton<fcPlayerInfo>.Instance.m_dtChangeCareRemainTime - System.DateTime.Now;
				string strRemainTime = string.Empty;
				// If time remains, it is formatted for {time}. Otherwise the count is reset here,
				// before the gold price is read, so a Legend hero is priced at count 0 and {time}
				// becomes an empty string.
				if(ts.TotalSeconds > 0)
				{
					strRemainTime = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"),
							 ts.Days, ts.Hours, ts.Minutes, ts.Seconds, false);
				}
				//0보다 작으면 초기화가 된것이니 0으로 처리한다
				else 
				{
					//카운트 초기화
					fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount = 0;				
				}
				
				
				strMessageText = fcSingleton<fcGameText>.Instance.GetText("HeroChange_Message");
				string strHeroName = fcGAME_TYPE.GetGradeName(_co.p_eGrade) + _co.p_strCharacterName_LvUpgradeGradeColor;
				strMessageText = strMessageText.Replace("{name}",strHeroName);
				
				//레전드 등급만 순환카운트에 따라 계산, 그 나머지는 전부 최소의 금액이 나오게 한다
				int iChangeCount = 0;
				if(_co.p_eGrade == fcE_GRADE_TYPE.Legend)
				{
					iChangeCount = fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount;
				}		
				
				int Gold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeGold(_co.p_eGrade,iChangeCount);
				strMessageText =strMessageText.Replace("{gold}",fcGAME_TYPE.ConvertNumberToString(Gold));
				
				m_iHeroChangeGold = Gold;
				m_iHeroChangeCarat = 0;
				
				
			
				
				strMessageText = strMessageText.Replace("{time}",strRemainTime);	
			}
			
			// The player's answer goes to ConfirmHeroChange.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessageText,fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmHeroChange);
			
		}
		else if(strName == _strBtnHelp)
		{	
			// Help does nothing while a change is running or while a tooltip window is already
			// open.
			if(_bStartChangae == true || fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow())
			{
				return;
			}
			
			//Tips 메세지 Text.csv 에서 넘어가기
			fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(
				fcSingleton<fcGameText>.Instance.GetText("HeroChange_DESC1"),
				fcSingleton<fcGameText>.Instance.GetText("HeroChange_DESC_TITLE"));
		}
	}
	
	#endregion
	
	/// <summary>
	/// The cost is computed again from the current grade and change count, not from
	/// m_iHeroChangeGold or m_iHeroChangeCarat. If the payment check fails, the method returns
	/// without starting the change, and the panel stays unlocked.
	/// </summary>
	private void	ConfirmHeroChange(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			//금액 부족하면 전부 체크
			if(_co.p_eGrade >= fcE_GRADE_TYPE.AncientEpic)
			{
				int Carat = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeCarat(_co.p_eGrade);
				
				if(!fcPaymentConfirm.CheckCarat(Carat)) return;
			}
			else
			{
				int iChangeCount = 0;
				
				if(_co.p_eGrade == fcE_GRADE_TYPE.Legend)
				{
					iChangeCount = fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount;
				}			
				
				int Gold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeGold(_co.p_eGrade,iChangeCount);
				if(!fcPaymentConfirm.CheckGold(Gold)) return;
			}
			
			fcUIManager.m_HeroUI.HeroManaging(fcE_HERO_UPGRADE_STATE.Change);
			_bStartChangae = true;
		}
	}
	
	//캐릭터가 변경되면 호출됨
	public void SetData(fcCharacterObject co)
	{	
				
		// Stores the hero, then refreshes the deck info and the description in that order, so both
		// show the newly selected hero.
		_co = co;
	
		//deckinfo 부분 설정
		_DeckInfo.SetData(co);
		
		//설명이 변경됨
		SetDescription(co);
	}
	
	//캐릭터 정렬 바뀌거나 순환을 끝냈을때 호출...
	public void UpdateList()
	{	
		// With a hero selected, its entry in the drag list is marked as selected again, for
		// example after the list has been rebuilt.
		if(_co == null) return;
		
		fcUIM_Hero_DragItemInfo item = 
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_co.p_iUid);
		
		if(item != null)
		{
			item.SetSelectHero(true);
		}
	}
	
	/// <summary>
	/// Runs every frame. Once the reset time has passed, a non-zero change count is cleared and the
	/// description is rebuilt. The count check keeps the text from being rebuilt on every frame
	/// after that.
	/// </summary>
	public void Update()
	{
		if((fcSingleton<fcPlayerInfo>.Instance.m_dtChangeCareRemainTime 
			- DateTime.Now).TotalSeconds < 0)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount  > 0)
			{
				fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount = 0;
				SetDescription(_co);
			}
		}
	}
}
