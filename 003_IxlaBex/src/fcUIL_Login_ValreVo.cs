/*
 * Shows one start button whose click sends a server login with an empty ID. Until agreement is
 * recorded in fcGameConfig, the click first goes through the terms dialog.
 */
using UnityEngine;

public class fcUIL_Login_ValreVo : fcUIL_Login_Base
{
	const string	_ValreVo_Start		= "ValreVoStart";

	fcUIL_Login_Container _container = new fcUIL_Login_Container();

	public fcUIL_Login_ValreVo() { }

	public void InitUI(GameObject gameObject)
	{
		_container.Add(_ValreVo_Start, fcUIEventButtonClick.AddCompoent(gameObject, _ValreVo_Start));

		_container.SetActiveAll(false);
	}

	public void ActiveUI(bool	bActive)
	{		
		_container.SetActiveAll(bActive);
	}

	public void EventClick(string strClickName)
	{
		if(strClickName == _ValreVo_Start) 
		{
			bool bAgreePolicy = false;

			// Only the presence of the key is tested; the value read into bAgreePolicy is not used
			// afterwards.
			if(fcGameConfig.Get("AgreementPolicy", ref bAgreePolicy)) {
				fcUIManager.m_LoginUI.SendLogin(string.Empty, "a");
			}
			else {
				fcUIManager.m_LoginUI.ShowClause(fcE_MESSAGEBOX_TYPE.OKCANCEL, _Login);
			}
		}
	}

	public bool UseChangeDevice() { return true; }

	public void EnableUI(bool	bEnable)
	{
	}

	void _Login()
	{
		// Recording agreement here lets later clicks skip the dialog.
		fcGameConfig.Set("AgreementPolicy", true);
		fcUIManager.m_LoginUI.SendLogin(string.Empty, "a");
	}

	public void SetLogin(bool bLogin) { }
	public bool GetLogin() { return false; }
}
