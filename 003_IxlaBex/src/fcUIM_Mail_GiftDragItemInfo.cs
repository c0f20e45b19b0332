/*
 * Shows one gift entry in the mail list and handles its two buttons. Awake finds the icon, title
 * and count widgets, adds click handling and localized labels to the take-it and carat-present
 * buttons, and hides the carat-present button. SetData, which needs those widgets and so must run
 * after Awake, stores the present, fills icon and count by present type, and builds the title from
 * sender, an optional removal countdown and the message. Event_Click checks expiry and slot or
 * honor limits before sending the open request, or opens the carat present panel if the player
 * level allows; the message box handlers delete an expired entry or confirm opening despite honor
 * overflow.
 */
using System;
using UnityEngine;

public class fcUIM_Mail_GiftDragItemInfo : MonoBehaviour
{
    /// <summary>
    /// Used both as child names when attaching click handling in Awake and to tell the buttons
    /// apart in Event_Click.
    /// </summary>
    const string _strButtonTakeIt = "TakeItButton";
    const string _strButtonCaratPresent = "GifttButton";

    UISprite _scGiftIcon;
	UILabel _scCount;
    UILabel _scTitle;
    GameObject _goButtonCaratPresent;

	/// <summary>
	/// Starts as a new instance, so p_info is not null before the first SetData call.
	/// </summary>
	fcUIM_PresentDataInfo _info = new fcUIM_PresentDataInfo();
    public fcUIM_PresentDataInfo p_info { get { return _info; } set { _info = value; } }

    void Awake()
    {
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "GiftIcon", ref _scGiftIcon);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Title", ref _scTitle);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Count", ref _scCount);

		GameObject _goButtonTakeIt = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonTakeIt);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonTakeIt, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Gift_TakeIt"));
        _goButtonCaratPresent = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonCaratPresent);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonCaratPresent, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Gift_GiveGift"));
        // Stays hidden until SetData handles a Carat present.
        fcSingleton<fcUIManager>.Instance.SetActive(_goButtonCaratPresent, false);
    }

    /// <summary>
    /// activeCaratPresentButton only matters for Carat presents; for any other type the button
    /// keeps the state it already had.
    /// </summary>
    public void SetData(fcUIM_PresentDataInfo data, bool activeCaratPresentButton)
	{
		p_info = data;
		// Icon and formatted amount are defaults that several cases below replace.
		_scGiftIcon.spriteName = fcGAME_TYPE.GetPresentIconName(p_info.m_eType);
		_scCount.text = fcGAME_TYPE.ConvertNumberToString(p_info.m_iValue);
		switch(p_info.m_eType){
		case fcE_PRESENT_TYPE.Carat:
			// A negative required level hides the button whatever the caller passed.
			if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iCaratPresentPlayerLevel < 0)
				activeCaratPresentButton = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goButtonCaratPresent, activeCaratPresentButton);
			break;
		case fcE_PRESENT_TYPE.HeroKey:
		case fcE_PRESENT_TYPE.PT_CaratHeroKey:
		case fcE_PRESENT_TYPE.PT_CaratHeroListKey:
		case fcE_PRESENT_TYPE.MisisonHeroKey:
		case fcE_PRESENT_TYPE.PT_CollectionHeroKey:
			// For these types m_iValue is a character data id, not an amount: the sprite is
			// hidden, a texture is created on its object, and the count label shows the colored
			// grade name, with "[-]" closing the color tag.
			fcSingleton<fcUIManager>.Instance.SetActive(_scGiftIcon.gameObject, false);
			fcDataInfoCharacter character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(p_info.m_iValue, fcE_DATAINFO_TYPE.Character);
			_scCount.text = fcGAME_TYPE.GetColorForString(character.m_eGradeType) + fcGAME_TYPE.GetGradeName(character.m_eGradeType) + "[-]";
			fcSingleton<fcUIManager>.Instance.CreateTexture(_scGiftIcon.gameObject, character.m_strIconName + ".png");
			break;
		case fcE_PRESENT_TYPE.ItemKey:
		case fcE_PRESENT_TYPE.MissionItemKey:
			fcSingleton<fcUIManager>.Instance.SetActive(_scGiftIcon.gameObject, false);
			fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(p_info.m_iValue, fcE_DATAINFO_TYPE.Item);
            GameObject itemGo = null;
			_scCount.text = fcGAME_TYPE.GetColorForString(item.m_eGradeType) + fcGAME_TYPE.GetGradeName(item.m_eGradeType) + "[-]";
			itemGo = fcSingleton<fcUIManager>.Instance.CreateTexture(_scGiftIcon.gameObject, item.m_strIconName + ".png");
			// Adds the grade effect to the texture just created for the item.
			fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(item.m_eGradeType, itemGo);
			break;
		case fcE_PRESENT_TYPE.HeroGrade:
		case fcE_PRESENT_TYPE.ItemGrade:
			// Here m_iValue is the grade itself, cast to the enum.
			fcE_GRADE_TYPE eGradeType = (fcE_GRADE_TYPE)p_info.m_iValue;
			_scCount.text = fcGAME_TYPE.GetColorForString(eGradeType) + fcGAME_TYPE.GetGradeName(eGradeType) + "[-]";
			break;
		case fcE_PRESENT_TYPE.TimeAttackPoint:
			// Integer division drops the remainder: 30000 shows "2", 14999 shows "0".
			_scCount.text = (p_info.m_iValue / 15000).ToString();
			break;
		case fcE_PRESENT_TYPE.MissionLegendItemPiece:
		case fcE_PRESENT_TYPE.MissionUniqueItemPiece:
		case fcE_PRESENT_TYPE.PT_LegendItemPiece:
		case fcE_PRESENT_TYPE.PT_UniqueItemPiece:
			// An amount of 1 or less shows no count; 3 shows the formatted number.
			_scCount.text = (p_info.m_iValue > 1) ? fcGAME_TYPE.ConvertNumberToString(p_info.m_iValue) : string.Empty;
			break;
		case fcE_PRESENT_TYPE.RewardHero:
		case fcE_PRESENT_TYPE.RandomBox:
		case fcE_PRESENT_TYPE.Speed4X:
		case fcE_PRESENT_TYPE.ExpandExp50:
		case fcE_PRESENT_TYPE.ExpandExp100:
		case fcE_PRESENT_TYPE.ExpandExp200:
		case fcE_PRESENT_TYPE.ExpandExp400:
			// These types show no count at all.
			_scCount.text = string.Empty;
			break;
		}
		
		_scGiftIcon.MakePixelPerfect();
        _scTitle.text = fcSingleton<fcGameText>.Instance.GetText("FromGift") + " " + p_info.m_strSenderName ;
		// Removal dates in year 2954 or later get no countdown text; earlier ones append it in
		// color.
		if(p_info.m_dtRemove.Year < 2954)
		{
			// Negative once the date has passed, so Days, Hours and Minutes are zero or negative;
			// 1 day 2 h 30 min left passes 1, 2, 30, with seconds fixed at 0.
			TimeSpan ts = p_info.m_dtRemove - DateTime.Now;
			
			string strTimeDialog = string.Empty;
			if (p_info.m_dtRemove > DateTime.Now)
				strTimeDialog = fcSingleton<fcGameText>.Instance.GetText("DeleteGiftMessage");
			else
				strTimeDialog = fcSingleton<fcGameText>.Instance.GetText("DeleteGiftMessage_Now");
			strTimeDialog = fcSingleton<fcGameText>.Instance.GetTimeString(strTimeDialog, ts.Days, ts.Hours, ts.Minutes, 0);
			
			_scTitle.text += " [ff3300]" + strTimeDialog + "[-]";
		}
		// The sender's message always goes on its own line after the title and any countdown.
		_scTitle.text += "\n" + p_info.m_strMessage;
    }

    void Event_Click(string strObjectName)
    {
        if (strObjectName == _strButtonTakeIt)
		{
			// Expiry is checked again at click time because the entry may expire while shown.
			if (DateTime.Now < p_info.m_dtRemove)
			{
				// Only these four types are checked against a full hero slot.
				if (p_info.m_eType == fcE_PRESENT_TYPE.HeroKey || p_info.m_eType == fcE_PRESENT_TYPE.HeroGrade || p_info.m_eType == fcE_PRESENT_TYPE.PT_CaratHeroKey || p_info.m_eType == fcE_PRESENT_TYPE.PT_CaratHeroListKey)
				{
					if (fcSingleton<fcPlayerInfo>.Instance.p_IsFullHeroSlot)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_HeroSlotMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
						return;
					}
				}
				else if (p_info.m_eType == fcE_PRESENT_TYPE.ItemKey || p_info.m_eType == fcE_PRESENT_TYPE.ItemGrade)
				{
					if (fcSingleton<fcPlayerInfo>.Instance.p_IsFullItemSlot)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_ItemSlotMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
						return;
					}
				}
				else if (p_info.m_eType == fcE_PRESENT_TYPE.Honor)
				{
					if (fcSingleton<fcPlayerInfo>.Instance.p_IsFullHonor)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_HonorMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
						return;
					}
					
					// Example: honor 900, present 300, max 1000 gives 200, shown in place of
					// {Value}; opening then waits for OK in _MessageBoxHandler_OpenPresent.
					int iOverValue = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor + p_info.m_iValue - fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor;
					if(iOverValue > 0){
						string strText = fcSingleton<fcGameText>.Instance.GetText("Msg_HonorOverPresent");
						strText = strText.Replace("{Value}", iOverValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, _MessageBoxHandler_OpenPresent);
						return;
					}
				}
				
				// Reached only when no limit check returned early.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_OpenPresentReq(p_info.m_iUID);
			}
			else
			{
				// After the box is closed the handler removes the expired entry from the mail UI.
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("DeletedGift"), fcE_MESSAGEBOX_TYPE.OK, _MessageBoxHandler_DeleteItem);
			}
        }
        else if (strObjectName == _strButtonCaratPresent)
        {
			int playerLevel = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iCaratPresentPlayerLevel;
			// Players below the required level get a message with {PlayerLevel} filled in instead
			// of the panel.
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < playerLevel)
			{
				string strText = fcSingleton<fcGameText>.Instance.GetText("CaratPresent_LevelLimit");
				strText = strText.Replace("{PlayerLevel}", playerLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			} else {
				fcUIManager.m_MailUI.p_scCaratPresentPanel.Show(p_info);
			}
		}
    }
	
	void _MessageBoxHandler_DeleteItem(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		// Runs for any confirm type, since the box offers only OK.
		fcUIManager.m_MailUI.DeleteItem(p_info.m_iUID);
	}
	
	void _MessageBoxHandler_OpenPresent(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		// Cancel leaves the present unopened.
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_OpenPresentReq(p_info.m_iUID);
	}
}
