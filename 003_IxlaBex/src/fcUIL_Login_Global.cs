/*
 * Drives a login panel with a start button, a guest button and a third button that is shown alone
 * when fcUserConfig.HasFacebookLogin is true. EventClick turns that third button into one of the
 * other two. It then either starts fcFacebookManager's login, sends a server login with
 * fcFacebookManager's ID, or goes through a guest prompt to _GuestLogin.
 */
using UnityEngine;

public class fcUIL_Login_Global : fcUIL_Login_Base
{
	const string	_Global_Start		= "GlobalStart";
	const string	_Guest_Login		= "GuestLoginButton";
	const string	_ValreVo_Start		= "ValreVoStart";

	fcUIL_Login_Container _container = new fcUIL_Login_Container();

	public fcUIL_Login_Global() { }

	public void InitUI(GameObject gameObject)
	{
		_container.Add(_Global_Start, fcUIEventButtonClick.AddCompoent(gameObject, _Global_Start));
		_container.Add(_ValreVo_Start, fcUIEventButtonClick.AddCompoent(gameObject, _ValreVo_Start));
		_container.Add(_Guest_Login, fcUIEventButtonClick.AddCompoent(gameObject, _Guest_Login));

		_container.SetActiveAll(false);
	}

	public void ActiveUI(bool	bActive)
	{		
		// Hiding clears all three buttons; showing activates only one group and does not touch the
		// other group's state.
		if(bActive == false) {
			_container.SetActiveAll(bActive);
		}
		else
		{
			if(fcSingleton<fcUserConfig>.Instance.HasFacebookLogin()) {
				_container.SetActive(_ValreVo_Start, bActive);
			}
			else {
				_container.SetActive(_Global_Start, bActive);
				_container.SetActive(_Guest_Login, bActive);
			}
		}
	}

	public void EventClick(string strClickName)
	{
		// Use Login - FacebookStart
		if(strClickName == _ValreVo_Start) {
			// The click name is rewritten rather than handled here, so control falls through to
			// the start or guest branch below in the same call.
			bool bUseFacebookLogin = fcSingleton<fcUserConfig>.Instance.GetFacebookLogin();
			
			if(bUseFacebookLogin) {
				strClickName = _Global_Start;
			}
			else {
				strClickName = _Guest_Login;
			}
		}

		if(strClickName == _Global_Start)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin = false;

			// Login to facebook.
			if(fcFacebookManager.Instance.Status != fcFacebookManager.eFACEBOOK_STATUS.CONNECTED) {
				fcFacebookManager.Instance.LoginFacebook();
			}
			else 
			{
				fcUIManager.m_LoginUI.SendLogin(fcFacebookManager.Instance.ID, "a", true, false );
				fcDebug.Log("===================== Send server Login ======================");
			}
		}

		else if(strClickName == _Guest_Login)
		{
			bool guestLogin = false;
			
			if(!guestLogin && !fcSingleton<fcUserConfig>.Instance.HasFacebookLogin())
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GUEST_LOGIN_MESSAGE"), fcE_MESSAGEBOX_TYPE.OK, _GuestLogin);
			else
				_GuestLogin(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
		}
	}

	/// <summary>
	/// Ignores which message box button was pressed, and marks the player as a global guest before
	/// sending the login.
	/// </summary>
	void _GuestLogin(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin = true;
		fcUIManager.m_LoginUI.SendLogin(" ", "a", true, false );
	}

	public bool UseChangeDevice() { return false; }
	public void EnableUI(bool	bEnable) { }

	public void SetLogin(bool bLogin) { }
	public bool GetLogin() { return false; }
}
