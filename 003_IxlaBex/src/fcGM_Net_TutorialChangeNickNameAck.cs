/*
 * Handles the server's answer to a nickname change made during the tutorial. SetData stores the
 * result and converts the name only when the result is 0. On failure, Update shows an error and
 * closes the input UI. On success it closes the input UI, saves the nickname, marks a tutorial
 * complete and updates the info bar and the saved account name. Both paths move tutorial 14 to a
 * set step if it is running.
 */
using System;

using UnityEngine;

public class fcGM_Net_TutorialChangeNickNameAck : fcGameMessage
{
	private int									_iResult;

	private string								_strNickName = string.Empty;


	public fcGM_Net_TutorialChangeNickNameAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.TutorialChangeNickNameAck				kAck = new IxlaBex.TutorialChangeNickNameAck();

		kAck.ByteToPacket(pData);

		this._iResult	= kAck.result;

		if(this._iResult == 0)
		{
			this._strNickName = fcNetManager.ConvertString(kAck.name);
		}
	}

    public override bool Update()
    {
		string							strMessage = string.Empty;

		if(_iResult != 0)
		{
			// Result 1 maps to the duplicated-nickname text and 20 to the wrong-nickname text.
			// Anything else maps to the unknown-error text, with {Error} replaced by the code, for
			// example "5".
			switch(_iResult)
			{
				case 1:
				{
					strMessage = fcSingleton<fcGameText>.Instance.GetText("ERROR_DUPLICATED_NICKNAME");
				}break;
				case 20:
				{
					strMessage = fcSingleton<fcGameText>.Instance.GetText("WRONG_NICKNAME");
				}break;
				default:
				{
					strMessage = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
					strMessage = strMessage.Replace("{Error}", _iResult.ToString());
				}break;
			}
		}

		// A non-empty message selects the failure path. For result 0 strMessage stays empty and
		// the else branch runs.
		if(strMessage.Length > 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK);

			// 닉네임 입력창을 닫고.
			fcSingleton<fcUIManager>.Instance.CloseInputUI();

			// On failure tutorial 14 is set to step 3; on success it is set to step 5.
			if (fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 14)
			{
				fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.m_iTutorialStep = 3;
			}
		}
		else
		{
			// 닉네임 입력창을 닫고.
			fcSingleton<fcUIManager>.Instance.CloseInputUI();

			fcSingleton<fcPlayerInfo>.Instance.m_strNickName = this._strNickName;

			// The tutorial marked complete is the index in
			// m_OtherData.m_iUsingCommunityClearTutorialIndex, not tutorial 14.
			fcSingleton<fcPlayerInfo>.Instance.SetTutorialComplete(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityClearTutorialIndex);
			fcUIManager.m_InfoUI.SetLevelNickName(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel, fcSingleton<fcPlayerInfo>.Instance.m_strNickName);

            // The saved account nickname is updated only when account login is checked.
            if (fcSingleton<fcUserConfig>.Instance.GetCheckedAccountLogin())
            {
                fcSingleton<fcUserConfig>.Instance.SetAccountNickName(fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
            }

			if (fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 14)
			{
				fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.m_iTutorialStep = 5;
			}
		}

        return false;
    }

}
