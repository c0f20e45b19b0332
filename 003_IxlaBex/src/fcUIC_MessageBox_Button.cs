/*
 * A message box button: on click it broadcasts its confirm type, using the handler's string as the
 * event name, then closes the box and plays the button sound.
 */
using UnityEngine;

public class fcUIC_MessageBox_Button : MonoBehaviour 
{
	private Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> _Handler;
	public fcE_MESSAGEBOX_CONFIRM_TYPE _eType			= fcE_MESSAGEBOX_CONFIRM_TYPE.OK;

    public Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> p_Handler
	{
		set { _Handler = value; }
	}

	public void SetUILabel( string strLabel )
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, strLabel );
	}

	//===============================================================메시지 박스 버튼 클릭.
	void OnClick()
	{
		// With no handler set, a click still closes the box and plays the sound.
		if( _Handler != null )
            Messenger< fcE_MESSAGEBOX_CONFIRM_TYPE >.Broadcast( _Handler.ToString(), _eType );

		fcSingleton<fcUIManager>.Instance.CloseMessageBox();

		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}
}
