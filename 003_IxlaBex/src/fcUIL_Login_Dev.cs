/*
 * Builds the developer login panel. InitUI registers the background, the login and register
 * buttons and the ID and password inputs in a container by name, fills the ID input from the
 * stored developer ID and hides everything. ActiveUI then shows or hides the whole set, and
 * EventClick reads both inputs and passes them to the login UI's SendLogin.
 */
using UnityEngine;

public class fcUIL_Login_Dev : fcUIL_Login_Base
{
	const string	_Dev_LoginBtn	= "LoginButton";
	const string	_Dev_RegBtn		= "RegButton";
	const string	_Dev_LoginBG	= "UI_LoginBG";

	const string	_Dev_InputID	= "IDInput";
	const string	_Dev_InputPW	= "PWInput";

	fcUIL_Login_Container _container = new fcUIL_Login_Container();

	public			fcUIL_Login_Dev()
	{
	}

	public void InitUI(GameObject gameObject)
	{
		UIInput scInput = null;

		_container.Add(_Dev_LoginBG, fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _Dev_LoginBG));
		
		_container.Add(_Dev_LoginBtn, fcUIEventButtonClick.AddCompoent(gameObject, _Dev_LoginBtn));
		_container.Add(_Dev_RegBtn, fcUIEventButtonClick.AddCompoent(gameObject, _Dev_RegBtn));

		fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(_Dev_InputID, ref scInput);
		_container.Add(_Dev_InputID, scInput.gameObject);

		scInput = null;  
		fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(_Dev_InputPW, ref scInput);
		_container.Add(_Dev_InputPW, scInput.gameObject);

		scInput = null;
		scInput = _container.GetUIScript<UIInput>(_Dev_InputID);
		// The ID input is prefilled from fcUserConfig.GetUserDevID and given an email keyboard
		// type; the password input gets no prefill or keyboard setting.
		scInput.text = fcSingleton<fcUserConfig>.Instance.GetUserDevID();

		scInput.keyboardType = (UIInput.KeyboardType.EmailAddress);

		_container.SetUILabel(_Dev_LoginBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Login_Login"));
		_container.SetUILabel(_Dev_RegBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Login_Regist"));

		// Everything starts hidden, and nothing appears until ActiveUI(true) is called.
		_container.SetActiveAll(false);
	}

	public void ActiveUI(bool	bActive)
	{		
		_container.SetActiveAll(bActive);
	}

	public void EventClick(string strClickName)
	{
		// Both buttons send the same ID and password text; the only difference is the last
		// SendLogin argument, false for the login button and true for the register button.
		if(strClickName == _Dev_LoginBtn) {
			UIInput scInputID = _container.GetUIScript<UIInput>(_Dev_InputID);
			UIInput scInputPW = _container.GetUIScript<UIInput>(_Dev_InputPW);

			fcUIManager.m_LoginUI.SendLogin(scInputID.text, scInputPW.text, true ,false);
		}
		else if(strClickName == _Dev_RegBtn) {
			UIInput scInputID = _container.GetUIScript<UIInput>(_Dev_InputID);
			UIInput scInputPW = _container.GetUIScript<UIInput>(_Dev_InputPW);

			fcUIManager.m_LoginUI.SendLogin(scInputID.text, scInputPW.text, true ,true);
		}
	}

	public bool UseChangeDevice() { return false; }
	public void EnableUI(bool	bEnable) { }

	public void SetLogin(bool bLogin) { }
	public bool GetLogin() { return false; }
}
