/*
 * Manages a login panel driven by fcKakaoManager's state flags: a sign-in button, a start button,
 * a guest button, a status message and a marker. ActiveUI(true) changes the layout only after
 * fcKakaoManager reports new login info, and it picks the sign-in or start button by whether login
 * has completed. The sign-in click goes through the terms dialog to fcKakaoManager.Login. The
 * start click sends the server login with the stored publisher ID.
 */
using UnityEngine;

public class fcUIL_Login_Kakao : fcUIL_Login_Base
{
	const string	_Kakao_LoginBtn		= "KaKaoTalkLogin";
	const string	_Kakao_Start		= "KakaoGameStart";
	const string	_Kakao_GuestLogin	= "GuestLoginButton";
	const string	_Kakao_LoginStateMsg	= "LoginStateMessage";
	const string	_Kakao_Marker			= "marker";
	
	fcUIL_Login_Container _container = new fcUIL_Login_Container();

	public			fcUIL_Login_Kakao()
	{
	}

	public void InitUI(GameObject gameObject)
	{
		_container.Add(_Kakao_LoginStateMsg, fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _Kakao_LoginStateMsg));
		
		_container.Add(_Kakao_LoginBtn, fcUIEventButtonClick.AddCompoent(gameObject, _Kakao_LoginBtn));
		_container.Add(_Kakao_Start, fcUIEventButtonClick.AddCompoent(gameObject, _Kakao_Start));
		_container.Add(_Kakao_GuestLogin, fcUIEventButtonClick.AddCompoent(gameObject, _Kakao_GuestLogin));
		
		_container.Add(_Kakao_Marker, fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _Kakao_Marker));

		_container.SetUILabel(_Kakao_GuestLogin, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Login_GuestLogin"));		
		_container.SetUILabel(_Kakao_LoginStateMsg, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Login_GetLoginInfo"));

		_container.SetActiveAll(false);
	}

	public void ActiveUI(bool bActive)
	{		
		if(bActive == true)
		{
			// p_bLoginGetInfo acts as a one-shot flag and is cleared here, so a second
			// ActiveUI(true) before fresh info arrives changes nothing. The guest button's state
			// is not set on this path.
			if(fcSingleton<fcKakaoManager>.Instance.p_bLoginGetInfo == false) 
				return;
			
			fcSingleton<fcKakaoManager>.Instance.p_bLoginGetInfo = false;
			if(fcSingleton<fcKakaoManager>.Instance.p_bLoginComplete == false) {
				_container.SetActive(_Kakao_LoginBtn, true);
				_container.SetActive(_Kakao_Start, false);
			}
			else {
				_container.SetActive(_Kakao_LoginBtn, false);
				_container.SetActive(_Kakao_Start, true);
			}
			_container.SetActive(_Kakao_LoginStateMsg, false);
			_container.SetActive(_Kakao_Marker, true);
		}
		else
		{
			_container.SetActiveAll(false);		
		}
	}

	public void EventClick(string strClickName)
	{
		if(strClickName == _Kakao_LoginBtn)
		{
			// Nothing happens until a server is selected. After that, the guest button is disabled
			// and the guest counter is reset to 0 at once, before the terms dialog is answered.
			if(fcUIManager.m_LoginUI.IsSelectServer() == false) return;
			
			fcDebug.Log("===================== Send Kakao Login ======================");

			fcUIManager.m_LoginUI.ShowClause(fcE_MESSAGEBOX_TYPE.OK, _Login);

			_container.EnableObject(_Kakao_GuestLogin, false);
			fcSingleton<fcKakaoManager>.Instance.p_bKakaoClick = true;

			fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin = 0;
		}
		else if(strClickName == _Kakao_Start)
		{
			// The start button is ignored until fcKakaoManager reports a completed login.
			if(fcSingleton<fcKakaoManager>.Instance.p_bLoginComplete == false) return;

			fcDebug.Log("===================== Send server Login ======================");
			fcUIManager.m_LoginUI.SendLogin(fcSingleton<fcPlayerInfo>.Instance.m_strPublisherID, "a" );
		}
	}

	public bool UseChangeDevice() { return false; }

	public void EnableUI(bool bEnable)
	{
		_container.EnableObject(_Kakao_GuestLogin, bEnable);
	}

	void _Login()
	{
		fcSingleton<fcKakaoManager>.Instance.Login();
	}

	public void SetLogin(bool bLogin) { }
	public bool GetLogin() { return false; }
}
