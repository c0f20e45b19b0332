/*
 * Login handler for one service type. It registers a start button under the login scene and shows
 * or hides it along with the handler's UI. A click on that button starts fcLordatoManager's login
 * unless the login flag set by SetLogin is already true.
 */
using UnityEngine;

public class fcUIL_Login_Lordato : fcUIL_Login_Base
{
		
	private const string _Start	= "LordatoStart";
	private fcUIL_Login_Container _container = new fcUIL_Login_Container();
	private bool _bLogin;
	
	public void InitUI(GameObject gameObject) 
	{
		
		_container.Add(_Start, fcUIEventButtonClick.AddCompoent(gameObject, _Start, true));
			
		_container.SetActiveAll(false);
	}
	
	public void ActiveUI(bool bActive) 
	{
		_container.SetActiveAll(bActive);
	}
	
	public void EventClick(string strClickName)
	{
		if (strClickName == _Start) {			
			if (GetLogin())
				return;
			
			fcDebug.Log("===================== Send server Login ======================");

			fcLordatoManager.Instance.Login();
		}

	}
	
	
	public bool UseChangeDevice() 
	{
		return false;	
	}
	
	public void SetLogin(bool bLogin){
		_bLogin = bLogin;
	}
	
	public bool GetLogin(){
		return _bLogin;
	}
	
	public void EnableUI(bool bEnable) 
	{	
	}
	
}
