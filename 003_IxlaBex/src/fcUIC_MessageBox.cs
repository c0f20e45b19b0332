/*
 * Runs the game's message box and a button-less simple message found under the same parent.
 * Message chooses between them. Type NONE shows only the simple message. Any other type sets the
 * text, attaches the caller's handler to the OK and Cancel buttons, shows the buttons that type
 * needs, places them, and restores the children's scales. TimerMessage shows a countdown that
 * SetTimer ticks once a second; at zero SetTimer closes the box through fcUIManager and sends a
 * world raid reward request. Optionally, a shop reset countdown is added to the text every tenth
 * of a second until Show is called again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class fcUIC_MessageBox : MonoBehaviour 
{
	int					_iTimer = 0;
    string				_strMsg						= string.Empty;
    string              _strOriginalMsg             = string.Empty;
	fcE_MESSAGEBOX_TYPE _eType						= fcE_MESSAGEBOX_TYPE.OK;

	UILabel				_scText;
	UIButton			_scBtnOK;
	UIButton			_scBtnCancel;
	GameObject			_goBtnCancel;
	GameObject			_goBtnPosCenter;
	GameObject			_goBtnPosRight;
	GameObject			_goBtnPosLeft;
	GameObject			_goSimpleMessage;
	GameObject			_goParent;
	GameObject			_goScreenFullBG;

	/// <summary>
	/// Fixed label line width, applied in Awake.
	/// </summary>
	int 				_iTextWidh						= 360;
	/// <summary>
	/// Maps each child's name to its localScale at wake time; _UpdateScale restores these after
	/// each Message. Child names must be unique, because Add throws on a repeated key.
	/// </summary>
	Dictionary< string, Vector3 > _dicChildObjectScales	= new Dictionary<string, Vector3>();
	// 상점에서 구매 제한이 오래걸려 갱신해줘야할 경우 처리
	bool                _isShowShopBuyCountResetTime    = false;
	DateTime            _dtshopBuyCountResetTime;


	public GameObject p_goScreenFullBG
	{
		get { return _goScreenFullBG; }
	}

	public bool p_IsSimpleMessageActive { get { return _goSimpleMessage.activeInHierarchy; } }

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "Text", ref _scText, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>( this.gameObject, "MsgBtnOK", ref _scBtnOK, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>( this.gameObject, "MsgBtnCancel", ref _scBtnCancel, false );
		_goBtnCancel									= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "MsgBtnCancel" );
		_goBtnPosCenter									= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "MsgBtnCenterPos" );
		_goBtnPosRight									= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "MsgBtnRightPos" );
		_goBtnPosLeft									= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "MsgBtnLeftPos" );

		// The simple message and the full-screen background are looked up under the parent, not
		// under this object.
		_goParent										= this.gameObject.transform.parent.gameObject;
		_goSimpleMessage								= fcSingleton<fcUIManager>.Instance.FindChild( _goParent, "SimpleMessageBox" );
		_goScreenFullBG									= fcSingleton<fcUIManager>.Instance.FindChild( _goParent, "ScreenFullBG" );
		
		_scText.lineWidth								= _iTextWidh;

		// Starts hidden by deactivating the parent object.
		Show(false);

		// Init.
		if( _dicChildObjectScales.Count == 0 )
		{
			foreach( Transform tr in this.gameObject.transform )
			{
				_dicChildObjectScales.Add( tr.name, new Vector3( tr.transform.localScale.x, tr.transform.localScale.y, tr.transform.localScale.z ) );
			}
		}
	}

	public void DisableCancelButton()	
	{
		fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnCancel, false );
	}

	//===============================================================메시지 박스 출력.
	public void Message( string StrMsg, fcE_MESSAGEBOX_TYPE eType, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> hanlder, bool isShowShopBuyCountResetTime = false )
	{
		// Show(true) also cancels any running shop reset countdown, so a new message never carries
		// over the previous one's timer.
		Show(true);

		// 이모티콘 처리
		StrMsg											= fcSingleton<fcUIManager>.Instance.GetEmoticon( StrMsg );

		// NONE hides the box itself and shows only the simple message. No handler, buttons or type
		// are stored in this case, so _eType keeps its previous value.
		if( eType == fcE_MESSAGEBOX_TYPE.NONE )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive( _goSimpleMessage, true );
			fcSingleton<fcUIManager>.Instance.SetUILabel( _goSimpleMessage,"Label",StrMsg );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, true );
			fcSingleton<fcUIManager>.Instance.SetActive( _goSimpleMessage, false );

			// 텍스트 설정.
			_eType											= eType;
			_scText.text									= StrMsg;
			_strOriginalMsg                                 = StrMsg;

			// The countdown needs both the flag and the reset time from fcPlayerInfo. Calling
			// CancelInvoke before InvokeRepeating keeps a single repeating call.
			_isShowShopBuyCountResetTime                    = isShowShopBuyCountResetTime;
			if( _isShowShopBuyCountResetTime )
			{
				_dtshopBuyCountResetTime                    = fcSingleton<fcPlayerInfo>.Instance.m_dtRemainFreeBuyCountResetTime;
				CancelInvoke( "_UpdateTextShopBuyCountResetTime" );
				InvokeRepeating( "_UpdateTextShopBuyCountResetTime", 0f, 0.1f );
			}

			// 버튼 UILabel
			fcUIC_MessageBox_Button scBtnOk					= this._scBtnOK.gameObject.GetComponent<fcUIC_MessageBox_Button>();
			if( scBtnOk != null )
			{
				// Both buttons get the same handler; each button reports its own confirm type when
				// clicked.
				scBtnOk.p_Handler							= hanlder;
				scBtnOk.SetUILabel(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Yes"));
			}

			fcUIC_MessageBox_Button scBtnCancel				= this._scBtnCancel.gameObject.GetComponent<fcUIC_MessageBox_Button>();
			if( scBtnCancel != null )
			{
				scBtnCancel.p_Handler						= hanlder;
				scBtnCancel.SetUILabel(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_No"));
			}

			//===========================================Btn비활성화.
			fcSingleton<fcUIManager>.Instance.SetActive(this._scBtnOK.gameObject,false);
			fcSingleton<fcUIManager>.Instance.SetActive(this._scBtnCancel.gameObject,false);
			//===========================================Btn비활성화.

			if( _eType == fcE_MESSAGEBOX_TYPE.OK )
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._scBtnOK.gameObject,true);
				scBtnOk.SetUILabel(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
			}
			else if( _eType == fcE_MESSAGEBOX_TYPE.CANCEL )
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._scBtnCancel.gameObject,true);
				fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnCancel, true );
				scBtnCancel.SetUILabel(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));
			}
			else if( _eType == fcE_MESSAGEBOX_TYPE.OKCANCEL )
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._scBtnOK.gameObject,true);
				fcSingleton<fcUIManager>.Instance.SetActive(this._scBtnCancel.gameObject,true);
				fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnCancel, true );
			}

			_RePosition();
			_UpdateScale();
		}
	}

	/// <summary>
	/// The default layout puts OK on the right and Cancel on the left; a lone button goes to the
	/// centre position.
	/// </summary>
	void	_RePosition()
	{
		this._scBtnOK.transform.localPosition				= this._goBtnPosRight.transform.localPosition;
		this._scBtnCancel.transform.localPosition			= this._goBtnPosLeft.transform.localPosition;

		if( _eType == fcE_MESSAGEBOX_TYPE.OK )
		{
			this._scBtnOK.transform.localPosition			= this._goBtnPosCenter.transform.localPosition;
		}
		else if( _eType == fcE_MESSAGEBOX_TYPE.CANCEL )
		{
			this._scBtnCancel.transform.localPosition		= this._goBtnPosCenter.transform.localPosition;
		}
	}

	//===============================================================메시지 박스 출력.
	public	void TimerMessage( int iTime )
	{
		// The "{n}" token in the RewardTimer text is replaced by the seconds left. InvokeRepeating
		// calls SetTimer first after one second, then every second.
		_iTimer						= iTime;
		_strMsg						= fcSingleton<fcGameText>.Instance.GetText("RewardTimer");
		_strMsg						= _strMsg.Replace("{n}",_iTimer.ToString());
		Message( _strMsg, fcE_MESSAGEBOX_TYPE.NONE, null );
		InvokeRepeating("SetTimer",1,1);
	}

	void	SetTimer()
	{
		// The count is decremented before the test, so the closing branch runs on the tick that
		// brings it to 0; iTime 3 closes after three ticks.
		if( --_iTimer == 0 )
		{
			CancelInvoke( "SetTimer" );
			fcSingleton<fcUIManager>.Instance.CloseMessageBox();
			// The reward request is sent only after the box has been closed.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_RequestWorldRaidRewardReq();
		}
		else
		{
			_strMsg						= fcSingleton<fcGameText>.Instance.GetText("RewardTimer");
			_strMsg						= _strMsg.Replace("{n}",_iTimer.ToString());
			_scText.text				= _strMsg;			
		}
	}

	//===============================================================메시지 박스 출력.
	public void Show(bool bShow )
	{
		// Every call, showing or hiding, stops the shop reset countdown.
		fcSingleton<fcUIManager>.Instance.SetActive( _goParent, bShow );
		if( IsInvoking( "_UpdateTextShopBuyCountResetTime" ) )
			CancelInvoke( "_UpdateTextShopBuyCountResetTime" );
	}

	/// <summary>
	/// Restores each child's wake-time scale by name; children not in the table keep their current
	/// scale.
	/// </summary>
	public void _UpdateScale()
	{
		Vector3 originalScale;
		foreach( Transform tr in this.gameObject.transform )
		{
			if( _dicChildObjectScales.TryGetValue( tr.name, out originalScale ) )
			{
				tr.transform.localScale = originalScale; 
			}
		}
	}

	public void _UpdateTextShopBuyCountResetTime()
	{
        // The repeating call stops itself when the flag is off.
        if (!_isShowShopBuyCountResetTime )
        {
            CancelInvoke( "_UpdateTextShopBuyCountResetTime" );
            return;
        }
        // The text is rebuilt from the original message on each tick, so the countdown replaces
        // the previous one instead of piling up.
        _scText.text			            = _strOriginalMsg;
		TimeSpan remainTime                 = _dtshopBuyCountResetTime - DateTime.Now;
        // Once the reset time has passed, only the original message is shown. The time string is
        // built from the TimeSpan's Days, Hours, Minutes and Seconds parts.
        if( remainTime.TotalSeconds > 0.0f )
        {
            int days, hours, minutes, seconds;
            fcFormula.ConvertTimeInfoSeconds( (int)remainTime.TotalSeconds, out days, out hours, out minutes, out seconds );
            _scText.text                    += fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_MessageBox_ShopBuyCountResetTimer"), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds, true );
        }
	}
}
