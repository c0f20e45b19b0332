/*
 * Shows the time attack point progress and eight buffs to pick from before a time attack battle
 * starts. The player's points are split into full beads and the remainder toward the next bead,
 * using the per-bead amount from the other data table. The start button is enabled only when at
 * least one bead is available. Clicking a buff stores its zero-based index in player info and
 * moves the selection sprite onto its icon; pressing a buff shows its description tooltip, and
 * releasing closes it. Close resets the stored choice and re-activates the battle start message,
 * while Start runs that message.
 */
using UnityEngine;
using System;

public class fcUIM_SelectTimeAttackBuff : MonoBehaviour
{
	/// <summary>
	/// Number of Buff1..Buff8 buttons; index i maps to the buff type cast from i.
	/// </summary>
	const int TIME_ATTACK_BUFF_COUNT = 8;

	const string Btn_Close = "Btn_Close";
	const string Btn_Start = "Btn_Ok";
	
	UILabel _scBeadCount;
	UILabel _scDesc;
	UILabel _scPoint;

	UISlider _slider;
	UISprite _Select;
	
	GameObject _goParent;
	
	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_Score", ref _scPoint);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_BeadCount", ref _scBeadCount);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_Desc", ref _scDesc);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(this.gameObject, "Timer", ref _slider);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "Select", ref _Select);

		_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("TimeAttack_Desc");
		
		GameObject goObj = fcUIEventButtonClick.AddCompoent(gameObject, Btn_Close);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event_Close"));
			
		goObj = fcUIEventButtonClick.AddCompoent(gameObject, Btn_Start);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_BattleStart"));
		
		goObj = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BuffList");
		UISprite _scIcon = null;
		
		for (int i = 0 ; i < TIME_ATTACK_BUFF_COUNT ; ++i)
		{
			string strObjName = "Buff" + (i+1);
			fcUIEventButtonClick.AddCompoent(gameObject, strObjName);
			fcUIEventButtonPressUP.AddCompoent(gameObject, strObjName);
			
			_scIcon = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goObj, strObjName + "Icon", ref _scIcon);
			// The icon for button Buff(i+1) comes from buff type i.
			_scIcon.spriteName = fcGAME_TYPE.GetTimeAttackBuffIcon((fcE_EVENTBUFF_TYPE)i);
		}
		
		// Cached so that hiding can hand the popup back to this parent; showing uses the temporary
		// UI panel instead.
		_goParent = gameObject.transform.parent.gameObject;
	}
	
	public void ShowInfo(bool bShow)
	{
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, bShow, true, bShow ? fcSingleton<fcUIManager>.Instance.GetTempUIPanel() : _goParent);

		if (bShow)
		{
			string strText = fcSingleton<fcGameText>.Instance.GetText("TimeAttack_Point");
			// Remainder and quotient of the player's points divided by the per-bead amount: with
			// 100 per bead and 250 points, the label reads 50/100, the bead count is 2 and the
			// slider is 0.5.
			int iPoint = fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint % fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint;
			int iBead = fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint / fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint;
			_scPoint.text = strText.Replace("{n}", iPoint.ToString() + "/" + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint.ToString());
			
			strText = fcSingleton<fcGameText>.Instance.GetText("TimeAttack_BeadCount");
			_scBeadCount.text = strText.Replace("{n}", iBead.ToString());
			
			_slider.sliderValue = (float)iPoint / fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint;

			// 65535 is the value Close writes when no buff is chosen, and it hides the selection
			// sprite here.
			if (fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey == 65535)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_Select.gameObject, false);
			}
			else
			{
				// Stored keys are zero-based while object names start at Buff1, so key i selects
				// Buff(i+1); a key outside 0..7 leaves the sprite as it was.
				for (int i = 0 ; i < TIME_ATTACK_BUFF_COUNT ; ++i)
				{
					if (fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey == i)
					{
						SelectBuff(i+1);
						break;
					}
				}
			}
			
			GameObject goObj = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, Btn_Start);
			if (goObj != null)
			{
				// Enabled only when there are enough points for at least one bead.
				bool bActive = fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint;
				fcSingleton<fcUIManager>.Instance.EnableButton(goObj, bActive);
			}
		}
	}
	
	void Event_Click(string strName)
	{
		if (Btn_Start == strName)
		{
			// Points are checked again on click, and a message box is shown when there are too
			// few.
			if (fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint)
			{
				string strText = fcSingleton<fcGameText>.Instance.GetText("TimeAttack_NotEnoughPoint");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			}
			else
			{
				ShowInfo(false);
				fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.Run();
			}
		}
		else if (Btn_Close == strName)
		{
			ShowInfo(false);
			fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, true);
			// Resets the choice so that the next showing starts with no buff selected.
			fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey = 65535;
		}
		else
		{
			for (int i = 0 ; i < TIME_ATTACK_BUFF_COUNT ; ++i)
			{
				if ("Buff" + (i+1) == strName)
				{
					// The zero-based index is stored, while SelectBuff takes the one-based name
					// number.
					fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey = i;
					SelectBuff(i+1);
					break;
				}
			}
		}
	}
	
	void SelectBuff(int i)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_Select.gameObject, true);
		
		// Moves the selection sprite to the icon's world position.
		GameObject goObj = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Buff" + i + "Icon");
		Vector3 vPos = goObj.transform.position;
		_Select.transform.position = vPos;
	}
	
	void Event_MouseButtonPress(string strName)
	{
		for (int i = 0 ; i < TIME_ATTACK_BUFF_COUNT ; ++i)
		{
			if ("Buff" + (i+1) == strName)
			{
				fcSingleton<fcUIManager>.Instance.ShowTooltip(fcGAME_TYPE.GetTimeAttackBuffTypeString((fcE_EVENTBUFF_TYPE)i), Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
				break;
			}
		}
	}

	void Event_MouseButtonUp(string strName)
	{
		fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}
	
}
