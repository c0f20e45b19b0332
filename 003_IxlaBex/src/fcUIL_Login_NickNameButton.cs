/*
 * Handles the confirm button under a shared text input whose meaning depends on the login UI's
 * current part: a nickname in the NickName and AccountCharacterNickName parts, and an account ID
 * in the ChangeDevice part. A nickname is validated, confirmed in an OK/Cancel box and sent as a
 * create-player or change-nickname packet. A device change is rate-limited by a timestamp kept in
 * fcGameConfig and sent through SendLogin.
 */
using UnityEngine;

public class fcUIL_Login_NickNameButton : MonoBehaviour
{
	UIInput		_Input_NickName;

	void		Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>("Input_NickName", ref _Input_NickName);
	}

	void		OnClick()
	{
		// In any other part the click does nothing.
		if(fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.NickName || fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.AccountCharacterNickName)
		{
			_CreateNickName();
		}
		else if(fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.ChangeDevice) {
			_ChangeDevice();
		}
	}

	void	_CreateNickName()
	{
		if(fcSingleton<fcGameManager>.Instance.CheckNickName(_Input_NickName) == false ) return;

		string strText = fcSingleton<fcGameText>.Instance.GetText("CONFIRM_NICKNAME");
		strText = strText.Replace("{name}", _Input_NickName.text);

		fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmNickName);

		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}

	void	ConfirmNickName(fcE_MESSAGEBOX_CONFIRM_TYPE eType) {
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			
			// The part is read again when the box is answered, so the packet sent matches the part
			// that is current at confirmation time.
			if(fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.AccountCharacterNickName) {
				fcSingleton<fcPlayerInfo>.Instance.m_strNickName = _Input_NickName.text;
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CREATE_PLAYER"), fcE_MESSAGEBOX_TYPE.NONE);
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Auth.Packet_LoginChangeNickNameReq(_Input_NickName.text);
			}
			else if(fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.NickName) {				
				fcSingleton<fcPlayerInfo>.Instance.m_strNickName = _Input_NickName.text;
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CREATE_PLAYER"), fcE_MESSAGEBOX_TYPE.NONE);
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_CreatePlayerReq(_Input_NickName.text);
			}
		}
	}

	void	_ChangeDevice()
	{
		bool bIsLimit = false;
		// Sets a cooldown of 600 seconds from the last accepted attempt, measured with DateTime
		// ticks (100 ns units). For example, 125 s elapsed leaves 475 s, which times about 1/60
		// truncates to 7 minutes. Any remainder under a minute truncates to 0 and is shown as 1.
		// An expired timestamp is deleted.
		int nLimitTime = 10 * 60;
		long tryChangeDeviceTime = 0;
		if(fcGameConfig.Get("TryChangeDevice", ref tryChangeDeviceTime)) {
			long lEndTime = (System.DateTime.Now.Ticks) - tryChangeDeviceTime;
			System.TimeSpan endTime = new System.TimeSpan(lEndTime);
			if( endTime.TotalSeconds < nLimitTime ) {
				bIsLimit = true;
				nLimitTime = (int)((nLimitTime - endTime.TotalSeconds) * 0.0166666666);
				if(nLimitTime <= 0)
					nLimitTime = 1;
			}
			else {
				fcGameConfig.Delete("TryChangeDevice");
			}
		}

		if(bIsLimit) {
			string text = fcSingleton<fcGameText>.Instance.GetText("ERROR_TRANSFER_TIME_LIMIT");
			text = text.Replace("{time}", nLimitTime.ToString());
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		if(_Input_NickName.text.Length <= 0) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_ACCOUNT_ID"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		// The account ID must be exactly 17 characters long, and then all of them must be digits.
		if(_Input_NickName.text.Length != 17) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_ACCOUNT_ID_LIMIT"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		if(System.Text.RegularExpressions.Regex.IsMatch(_Input_NickName.text, "^([0-9])+$") == false) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_ACCOUNT_ID_NUMBER"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		fcUIManager.m_LoginUI.SendLogin(_Input_NickName.text, "a");
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");

		// The timestamp is saved only after validation passes and the login is sent, so rejected
		// input does not start the cooldown.
		fcGameConfig.Set("TryChangeDevice", System.DateTime.Now.Ticks);
		fcGameConfig.Save();
	}
}
