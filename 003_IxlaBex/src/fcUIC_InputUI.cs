/*
 * Modal text-input popup that registers itself as fcUIManager.m_InputUI. SetData shows it, sets
 * the title and character limit, and attaches the caller's callbacks to Messenger under two fixed
 * event names. Event_Click broadcasts the typed text on OK or Cancel. Show(false) detaches the
 * callbacks so they cannot fire for a later use. An optional confirm text must be typed exactly
 * before OK passes the input on.
 */
using UnityEngine;

public class fcUIC_InputUI : MonoBehaviour
{
	private const string	_BtnOk			= "BtnOK";
	private const string	_BtnCanel		= "BtnCancel";
	/// <summary>
	/// Fixed Messenger event names. Callbacks are added in SetData and removed only in Show(false).
	/// </summary>
	private const string	_strHandler		= "fcUIC_InputUI_OK";
	private const string	_strHandlerCancel	= "fcUIC_InputUI_Cancel";
	
	private GameObject				_goParent		= null;
	private GameObject				_goBtnCancel	= null;
	
	private UILabel					_scTitle		= null;
	private UIInput					_scInput		= null;
	
	private Callback<string>		_Handler		= null;
	private Callback<string>		_HandlerCancel	= null;
	
	private	string					_strConfirmText	= string.Empty;
	
	// --------------------------------------------------------------------
	public UIInput	p_Input
	{
		get	{ return _scInput; }
	}
	
	private void Awake()
	{
		fcUIManager.m_InputUI	= this;
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Title", ref _scTitle);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "Input", ref _scInput);
		
		// Attaches click handling to the named child and returns it, so its caption can be set.
		GameObject goChild = fcUIEventButtonClick.AddCompoent(gameObject, _BtnOk);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goChild, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
		
		_goBtnCancel	= fcUIEventButtonClick.AddCompoent(gameObject, _BtnCanel);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnCancel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));
		
		// Original parent. Hiding passes it to ShowPopupUI, while showing passes null.
		_goParent	= gameObject.transform.parent.gameObject;
	}
	
	// --------------------------------------------------------------------
	public void SetInputText(string strText)
	{
		_scInput.text = strText;
	}
	
	// --------------------------------------------------------------------
	public void Show(bool bShow)
	{
		// 초기화.
		_scTitle.text	= string.Empty;
		_scInput.text	= string.Empty;
		
		// Clears the title and input on every call, both when showing and when hiding.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, bShow, true, bShow ? null : _goParent);

		if(bShow == false)
		{
			if(_Handler != null)
			{
				Messenger<string>.RemoveListener(_strHandler, _Handler);
				_Handler	= null;
			}
			
			if(_HandlerCancel != null)
			{
				Messenger<string>.RemoveListener(_strHandlerCancel, _HandlerCancel);
				_HandlerCancel	= null;
			}
		}
	}
	
	public void	SetData(string strTitle, Callback<string> handler, string strConfirmText = "", Callback<string> handlerCancel = null, int iMaxChars = 0)
	{
		// Show(true) clears the fields but does not remove callbacks added by an earlier SetData.
		// Only Show(false) removes them.
		Show(true);
		
		_scTitle.text	= strTitle;
		_scInput.text 	= string.Empty;
		// With the default of 0, NGUI's UIInput applies no length limit.
		_scInput.characterLimit = iMaxChars;
		
		_strConfirmText	= strConfirmText;
		
		// Re-enables Cancel each time, undoing any earlier DisableCancelButton.
		fcSingleton<fcUIManager>.Instance.EnableButton(_goBtnCancel, true);
		
		if(_strConfirmText.Length > 0)
		{
			string strKeyword	= fcSingleton<fcGameText>.Instance.GetText("Keyword_InputText");
			// {Keyword} becomes a new line and the quoted confirm text wrapped in an NGUI colour
			// tag, where [-] ends the colour.
			strKeyword	= strKeyword.Replace("{Keyword}", "\n[ff4b38]\"" + _strConfirmText + "\"[-]");
			_scTitle.text	+= strKeyword;
		}
		
		_Handler		= handler;
		_HandlerCancel	= handlerCancel;
		
		if(_Handler != null)
		{
			Messenger<string>.AddListener(_strHandler, _Handler);
		}
		
		if(_HandlerCancel != null)
		{
			Messenger<string>.AddListener(_strHandlerCancel, _HandlerCancel);
		}
	}
	
	// --------------------------------------------------------------------
	private void Event_Click(string strName)
	{
		// strName is compared against the button object names. OK does nothing when no handler was
		// given.
		if(strName == _BtnOk)
		{
			if(_Handler != null)
			{
				// The comparison is exact and case-sensitive. With confirm text "DELETE", typing
				// "delete" shows the message box, clears the input and returns without
				// broadcasting.
				if(_strConfirmText.Length > 0 && _strConfirmText != _scInput.text)
				{
					string strKeyword	= fcSingleton<fcGameText>.Instance.GetText("Keyword_InputText");
					strKeyword	= strKeyword.Replace("{Keyword}", "\n[ff0000]\"" + _strConfirmText + "\"[-]");
				
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strKeyword,
						fcE_MESSAGEBOX_TYPE.OK,
						null,
						0, false, false);
					_scInput.text = string.Empty;
					
					return;
				}
				
				// Broadcasting does not close the popup here.
				Messenger<string>.Broadcast(_strHandler, _scInput.text);
			}
		}
		else if(strName == _BtnCanel)
		{
			if(_HandlerCancel != null)
			{
				Messenger<string>.Broadcast(_strHandlerCancel, _scInput.text);
			}
			else
			{
				// Without a cancel handler, Cancel just hides the popup.
				Show(false);
			}
		}
	}
	
	// --------------------------------------------------------------------
	public void DisableCancelButton()
	{
		fcSingleton<fcUIManager>.Instance.EnableButton(_goBtnCancel, false);
	}
}
