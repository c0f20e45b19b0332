/*
 * Draws one row of a mail or gift list and toggles it between a short closed layout and a taller
 * open one. The list panel calls SetData with a fcUIM_MailDataInfo. Start then moves parts for the
 * player's own posts and calls _SetData, which fills the labels and forces the closed state.
 * ChangeStatus resizes the background, swaps the control groups and refits the collider. OnClick
 * drives that toggle through the mail UI's panels, while Event_Click handles the delete, gift and
 * photo buttons by object name.
 */
using UnityEngine;
using System;

public class fcUIM_Mail_DragItemInfo : MonoBehaviour 
{
	private const string	_strDeleteMessage	= "DeleteMessage";
	private const string	_strGiftButton		= "GiftButton";
	private const string	_strPhoto			= "Photo";
	
	/// <summary>
	/// Background sizes in UI units: closed rows are 100 tall and open rows 154, both 734 wide.
	/// </summary>
	private const float 	BG_WIDTH			= 734.0f;
	private const float 	BG_CLOSE_HEIGHT		= 100.0f;
	private const float 	BG_OPEN_HEIGHT		= 154.0f;
	
	private GameObject	_goOpenControls;
	private GameObject	_goCloseControls;
	private GameObject	_goDeleteButton;
	private GameObject  _goIcon;
	private UILabel		_scPostTime;
	private fcUIFlexibleSizeBG _scBG;
	
	/// <summary>
	/// Read in Awake to choose which button is registered, so it has to be set before Awake runs;
	/// any value other than Mail is treated as a gift row.
	/// </summary>
	public fcE_MAIL_PART		m_eType 		= fcE_MAIL_PART.Mail;
	
	private fcE_MAIL_ITEM_STATUS _eStatus		= fcE_MAIL_ITEM_STATUS.Close;
	/// <summary>
	/// Replaced as a whole by SetData.
	/// </summary>
	private fcUIM_MailDataInfo	_mailInfo		= new fcUIM_MailDataInfo();
	
	public fcE_MAIL_ITEM_STATUS	p_Status	{get {return _eStatus;}}
	public fcUIM_MailDataInfo	p_mailInfo	{get {return _mailInfo;}
											 set {_mailInfo = value;}}
	
	private void Awake()
	{
		_goOpenControls		= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "OpenControls");
		_goCloseControls	= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "CloseControls");
		_goDeleteButton		= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strDeleteMessage);
		_goIcon				= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strPhoto);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "PostTime", ref _scPostTime, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(gameObject, "BG_White", ref _scBG, false);
		
		if(m_eType == fcE_MAIL_PART.Mail)
		{
			fcUIEventButtonClick.AddCompoent(gameObject, _strDeleteMessage);
		}
		else //Gift
		{
			fcUIEventButtonClick.AddCompoent(gameObject, _strGiftButton);
		}
		fcUIEventButtonClick.AddCompoent(gameObject, _strPhoto);
		
	}
	
	/// <summary>
	/// Changing height also requires refitting the collider, which the second half of this method
	/// does; otherwise clicks would use the old bounds.
	/// </summary>
	public void ChangeStatus(fcE_MAIL_ITEM_STATUS eStatus)
	{
		_eStatus = eStatus;
		
		Vector3 vSize = Vector3.zero;
		
		if(_eStatus == fcE_MAIL_ITEM_STATUS.Open)
		{
			vSize = new Vector3(BG_WIDTH, BG_OPEN_HEIGHT, 1.0f);
			_scBG.SetSize(vSize);
			fcSingleton<fcUIManager>.Instance.SetActive(_goOpenControls, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goCloseControls, false);
			
			// The delete button is shown only when the mail UI's owner name equals the local
			// player's nickname.
			fcSingleton<fcUIManager>.Instance.SetActive(_goDeleteButton, fcUIManager.m_MailUI.GetOwnerName() == fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
		}
		else
		{
			vSize = new Vector3(BG_WIDTH, BG_CLOSE_HEIGHT, 1.0f);
			_scBG.SetSize(vSize);
			fcSingleton<fcUIManager>.Instance.SetActive(_goCloseControls, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goOpenControls, false);
		}
		
		// Refits the box collider to the resized widgets; the lines below then force its z size to
		// 1 and its center z to 0 in both states.
		NGUITools.AddWidgetCollider(gameObject);
		
		BoxCollider scBoxCollider = gameObject.GetComponent<BoxCollider>() as BoxCollider;	
		
		if(_eStatus == fcE_MAIL_ITEM_STATUS.Open)
		{
			scBoxCollider.size =  new Vector3(scBoxCollider.size.x, scBoxCollider.size.y, 1.0f);
		}
		else
		{
			scBoxCollider.size =  new Vector3(scBoxCollider.size.x, scBoxCollider.size.y, 1.0f);
		}
		scBoxCollider.center = new Vector3(scBoxCollider.center.x, scBoxCollider.center.y, 0.0f);
	}
	/// <summary>
	/// The cast throws if the object is not a fcUIM_MailDataInfo; nothing is drawn until Start
	/// calls _SetData.
	/// </summary>
	public void SetData(System.Object data)
	{
		p_mailInfo = (fcUIM_MailDataInfo) data;
	}
	
	/// <summary>
	/// Fills the row from p_mailInfo: photo texture, the same text in the closed and open message
	/// labels, level and name, post time and secret label, then closes the row.
	/// </summary>
	void _SetData()
	{
		GameObject goTexture = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, p_mailInfo.m_strPhoto + ".png", true);
		
		fcUILabelLimit scLabelClosed = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUILabelLimit>(gameObject, "CloseMessage", ref scLabelClosed);
		scLabelClosed.p_text = p_mailInfo.m_text;
		
		UILabel scLabelOpen = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "OpenMessage", ref scLabelOpen);
		scLabelOpen.text = p_mailInfo.m_text;
		
		UISprite scPrivateMark = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "PrivateMark", ref scPrivateMark);
		
		scLabelOpen = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LevelID", ref scLabelOpen);
		// For example, level 12 gives "Lv.12 " followed by the name.
		scLabelOpen.text = "Lv." + p_mailInfo.m_iLevel + " " + p_mailInfo.m_strName;
		
		scLabelOpen = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "PostTime", ref scLabelOpen);
		
		// Within about two days the text shows elapsed hours and minutes; beyond that, the date.
		// For example, 1 day 5 hours gives Days = 1 and falls into the relative branch, where the
		// whole elapsed hours (29) and Minutes are shown.
		TimeSpan ts = DateTime.Now - p_mailInfo.m_dt;
		if(ts.Days > 1)
		{
			scLabelOpen.text = p_mailInfo.m_dt.ToShortDateString();
		}
		else
		{
			int iHour = (int)ts.TotalHours;
			int iMinutes = ts.Minutes;
			// A zero or negative minute part becomes 1, so a mail posted seconds ago shows 0 hours
			// and 1 minute.
			if(iMinutes <= 0)
				iMinutes = 1;
			scLabelOpen.text =fcSingleton<fcGameText>.Instance.GetOnePartTimeString(fcSingleton<fcGameText>.Instance.GetText("Before_Time"), 
				0, iHour,iMinutes, 0);
		}
		
		//Secret
		scLabelOpen = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Secret", ref scLabelOpen);
		// When the mail is not secret, the label keeps whatever text the prefab already holds.
		if(p_mailInfo.m_bSecret)
		{
			scLabelOpen.text = fcSingleton<fcGameText>.Instance.GetText("Mail_Secret");
		}
		
		
		// The start status is overwritten with Close on the data itself, so every row starts
		// closed whatever value it arrived with.
		_mailInfo.m_eStartStatus = fcE_MAIL_ITEM_STATUS.Close;
		ChangeStatus(_mailInfo.m_eStartStatus);
	}
		
	/// <summary>
	/// Toggles this row: an open row closes. A closed Mail row first closes every row in the mail
	/// panel, so only one stays open there, while gift rows open without closing others.
	/// </summary>
	void OnClick()
	{
		fcE_MAIL_ITEM_STATUS eChangeStatus = fcE_MAIL_ITEM_STATUS.Open;
        if(p_Status == fcE_MAIL_ITEM_STATUS.Open) 
			eChangeStatus = fcE_MAIL_ITEM_STATUS.Close;
		else if(m_eType == fcE_MAIL_PART.Mail)
			fcUIManager.m_MailUI.p_scDragPanel.AllItemsClose();
		
		// Setting repositionNow makes the UITable lay out its children again, so rows below shift
		// to fit the changed height.
		fcUIManager.m_MailUI.p_scDragPanel.Reposition();
		
		ChangeStatus(eChangeStatus);
		
		if(m_eType == fcE_MAIL_PART.Mail)
		{
			// Moves the drag camera of the panel that owns this row toward the row along y.
			fcUIManager.m_MailUI.p_scDragPanel.SetCameraTarget(gameObject.transform.position, false, false, fcUIDragUIPanel.fcE_MOVE_CAMERA_TYPE.y);
		}
		else
		{
			fcUIManager.m_MailUI.p_scDragGiftPanel.SetCameraTarget(gameObject.transform.position, false, false, fcUIDragUIPanel.fcE_MOVE_CAMERA_TYPE.y);
		}
		
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}
	
	void Event_Click(string strObjectName)
	{
		if(strObjectName == _strDeleteMessage)
		{
			// Deletion waits for OK in the message box; ConfirmDeleteMessage sends the request.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("DELETE_ITEM"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmDeleteMessage);
		}
		else if(strObjectName == _strGiftButton)
		{
		}
		else if(strObjectName == _strPhoto)
		{
			// A photo click visits the author's home, except for the player's own posts and the
			// friend already being visited.
			if(_mailInfo.m_strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
				return;
			else if(_mailInfo.m_strName == fcUIManager.m_VisitUI.m_strVisitFriendName)
				return;
			
			// The name is stored before the request is sent, so another click on the same author
			// returns early above.
			fcUIManager.m_VisitUI.m_strVisitFriendName = _mailInfo.m_strName;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_VisitReq(_mailInfo.m_strName);
		}
	}
	
	
	void ConfirmDeleteMessage(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// Only the server request is sent; this method does not remove the row.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_DeleteGuestBookReq(p_mailInfo.m_iUID);
		}
	}
	
	void ConfirmTakeGift(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// On OK, removes this row's object from the gift panel.
			fcUIManager.m_MailUI.p_scDragGiftPanel.DeleteItem(this.gameObject);
		}
	}
	
	
	/// <summary>
	/// For the player's own Mail posts, moves the post block, photo, delete button and time label
	/// to their MyPost-side anchors and hides the reply button before the row is filled.
	/// </summary>
	void Start () 
	{
		if(p_mailInfo.m_bMyPost && m_eType == fcE_MAIL_PART.Mail)
		{
			GameObject goPos = null;
			GameObject goOtherPost = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "OtherPost");
			goPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MyPost");
			
			goOtherPost.transform.position = goPos.transform.position;
			
			goPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MyPhotoPos");
			_goIcon.transform.position = goPos.transform.position;
			
			UISprite scArrow = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, _strDeleteMessage, ref scArrow);
			
			goPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MyDeleteMessagePos");
			scArrow.gameObject.transform.position = goPos.transform.position;
			
			goPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MyPostTimePos");
			_scPostTime.transform.position = goPos.transform.position;
			
			goPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ReplyButton");
			fcSingleton<fcUIManager>.Instance.SetActive(goPos, false);			
			
		}
		// Runs for every row, after any layout moves.
		_SetData();
	}
}
