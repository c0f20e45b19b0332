/*
 * Shows a single start button that calls fcSeltenorManager.Login when clicked; ActiveUI shows or
 * hides it, and the other interface methods do nothing.
 */
using UnityEngine;

/// <summary>
/// Sign-in through fcSeltenorManager; the server login follows from that manager, not from this
/// panel.
/// </summary>
public class fcUIL_Login_SELTENOR : fcUIL_Login_Base
{
	const string	_Start		= "ValreVoStart";

	fcUIL_Login_Container _container = new fcUIL_Login_Container();

	public fcUIL_Login_SELTENOR() { }

	public void InitUI(GameObject gameObject)
	{
		_container.Add(_Start, fcUIEventButtonClick.AddCompoent(gameObject, _Start));

		_container.SetActiveAll(false);
	}

	public void ActiveUI(bool	bActive)
	{		
		_container.SetActiveAll(bActive);
	}

	public void EventClick(string strClickName)
	{
		// Only the start button is handled; any other name is ignored, and no terms dialog or
		// input is involved.
		if(strClickName == _Start) 
		{
			fcDebug.Log("===================== Send server Login ======================");
			fcSeltenorManager.Instance.Login();
		}
	}

	public bool UseChangeDevice() { return false; }
	public void EnableUI(bool	bEnable) { }

	public void SetLogin(bool bLogin) { }
	public bool GetLogin() { return false; }
}
