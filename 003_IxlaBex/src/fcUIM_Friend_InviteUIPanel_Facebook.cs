/*
 * Runs the Facebook invite panel: it pages through the external friend list and keeps the IDs of
 * the friends the player has ticked for invitation. Showing the panel resets to the first page,
 * clears the selection, points the drag list's anchor and viewport at the main UI camera, and then
 * requests the friend list. The paging works like the Kakao panel: a click moves _iPage, disables
 * both buttons and posts a page message. UpdateKakaoFriendPage recounts the pages and re-enables
 * the buttons one second later. fcUIM_Friend_Invite_Facebook reads m_InviteFriendList when the
 * player sends invites.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Friend_InviteUIPanel_Facebook : MonoBehaviour
{
	const string _BtnNextPage	= "NextButton";
	const string _BtnPrevPage	= "PrevButton";

	//DragUI 스크립트.
	fcUIM_Friend_Invite_Facebook_DragUIPanel	_scInviteList;
	public fcUIM_Friend_Invite_Facebook_DragUIPanel  p_scInviteList	{	get { return _scInviteList; } }

	//DragUI 게임오브젝트.
	GameObject						_goDragInviteFriendList;
	
	GameObject						_goNextButton;		// 다음 버튼
	GameObject						_goPrevButton;		// 이전 버튼
	int								_iPage;				// 현재 페이지
	int								_iTotalPage;

	/// <summary>
	/// IDs of the friends selected for invitation. Each Show clears it.
	/// </summary>
	public List<string>				m_InviteFriendList		= new List<string>();

	void Awake()
	{
		// Both Awake and SetCamera look up the list object by this name.
		_goDragInviteFriendList	= GameObject.Find("DragInviteFriendList_Facebook2");
		if ( _goDragInviteFriendList == null ) { fcDebug.LogError( "Failed find DragInviteFriendList_Facebook2", "None" ); return ; }
		fcUIManager.Instance.FindComponent<fcUIM_Friend_Invite_Facebook_DragUIPanel>( _goDragInviteFriendList, "DragUIPanel", ref _scInviteList, false );
		_scInviteList.m_DragUI	= _goDragInviteFriendList;

		// The list starts hidden and appears only through Show(true).
		fcUIManager.Instance.SetActive( _goDragInviteFriendList, false );
		
		_goPrevButton			= fcUIEventButtonClick.AddCompoent( this.gameObject,_BtnPrevPage, true, null );
		_goNextButton			= fcUIEventButtonClick.AddCompoent( this.gameObject,_BtnNextPage, true, null );
	}

	public void Show( bool bShow )
	{
		fcUIManager.Instance.SetActive( this.gameObject, bShow );
		fcUIManager.Instance.SetActive( _goDragInviteFriendList, bShow );
		
		_iPage	= 0;
		// Selections do not survive closing or reopening the panel.
		m_InviteFriendList.Clear();

		if ( !bShow ) p_scInviteList.OnCloseUI();
		else
		{
			// The camera is wired before the request, so the list can display correctly when the
			// friend data arrives.
			SetCamera();
			RequestExternFriend();
		}
	}

	/// <summary>
	/// Sends the server request for the invitee list until it has arrived. After that, it requests
	/// the Kakao or Facebook friend list according to the service type.
	/// </summary>
	public void RequestExternFriend()
	{
		if ( !fcSingleton<fcFriendManager>.Instance.p_bGetInviteeMessage )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_GetInvitedListReq();
		}
		else
		{
			switch( fcGameServiceInfo.SERVICE_TYPE )
			{
			case fcE_SERVICE_TYPE.KAKAO: 
				fcKakaoManager.Instance.ReqFriends();
				break;
			case fcE_SERVICE_TYPE.GLOBAL:
				fcFacebookManager.Instance.GetFrindListReq();
				break;
			}
		}
	}
	
	void Event_Click( string strName )
	{
		if ( strName == _BtnPrevPage )
		{
			// The click is ignored on the first page.
			if ( _iPage <= 0 )		return ;

			fcGlobalObject.p_GlobalObject.p_bImageLoading	= false;
			fcUIManager.Instance.EnableButton( _goPrevButton, false );
			fcUIManager.Instance.EnableButton( _goNextButton, false );
			
			--_iPage;
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_ExternFriendListAck(_iPage), false );
		}
		else if ( strName == _BtnNextPage )	
		{
			// The click is ignored on the last page, and always when there are no pages.
			if ( _iPage >= (_iTotalPage-1) )		return ;
			
			fcGlobalObject.p_GlobalObject.p_bImageLoading	= false;
			fcUIManager.Instance.EnableButton( _goPrevButton, false );
			fcUIManager.Instance.EnableButton( _goNextButton, false );
			
			++_iPage;
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_ExternFriendListAck(_iPage), false );
		}
	}
	
	//카카오 친구 페이지 업데이트.
	public void UpdateKakaoFriendPage()
	{          
		UILabel scFriendPage	= null;
		fcUIManager.Instance.FindComponent<UILabel>( this.gameObject, "FriendPage", ref scFriendPage, false );
		
		int iNum				= fcFriendManager.Instance.p_listExternAppFriends.Count + fcFriendManager.Instance.p_listExternFriends.Count;
		// 40 friends per page, rounded up. For example, 41 gives 2 and 40 gives 1.
		int iPage				= iNum / 40 + 1;
		if ( ( iNum % 40 ) == 0 ) --iPage;
		
		_iTotalPage			    = iPage;
		
		if ( _iTotalPage == 0 )
		{
			scFriendPage.text	= "1/1";
			fcUIManager.Instance.SetActive( _goPrevButton, false );
			fcUIManager.Instance.SetActive( _goNextButton, false );
		}
		else
		{
			scFriendPage.text	= (_iPage + 1).ToString() + "/" + _iTotalPage.ToString();
			
			fcUIManager.Instance.SetActive( _goNextButton, true );
			fcUIManager.Instance.SetActive( _goPrevButton, true );
			
			// Prev is hidden on the first page. Otherwise Next is hidden on the last page.
			if ( _iPage == 0 ) fcUIManager.Instance.SetActive( _goPrevButton, false );
			else if ( _iPage == (iPage - 1) ) fcUIManager.Instance.SetActive( _goNextButton, false );
		}
		
		
		Invoke( "_EnablePageButton", 1.0f );
	}
	
	void _EnablePageButton()
	{
		fcUIManager.Instance.EnableButton( _goPrevButton, true );
		fcUIManager.Instance.EnableButton( _goNextButton, true );
	}

	/// <summary>
	/// Anchors the drag list to the camera of the "Main" UI and enables the list's own drag camera.
	/// Its viewport gets that camera as its source and is bounded by this panel's LTPos and RBPos
	/// markers.
	/// </summary>
	public void SetCamera()
	{
		GameObject goInviteFriendList	= GameObject.Find("DragInviteFriendList_Facebook2");
		GameObject goMainUI				= GameObject.Find("Main");
		
		GameObject goAnchor				= fcUIManager.Instance.FindChild( goInviteFriendList, "DragAnchor" );
		UIAnchor uiAnchor				= goAnchor.GetComponent<UIAnchor>();

		goAnchor						= fcUIManager.Instance.FindChild( goMainUI, "Camera" );
		UICamera uiCamera				= goAnchor.GetComponent<UICamera>();

		uiAnchor.uiCamera				= uiCamera.GetComponent<Camera>();
		
		goAnchor						= fcUIManager.Instance.FindChild( goInviteFriendList, "DragCam" );
		UICamera uiDragCam				= goAnchor.GetComponent<UICamera>();
		uiDragCam.enabled				= true;
		
		UIViewport uiViewPort			= goAnchor.GetComponent<UIViewport>();
		uiViewPort.sourceCamera			= uiCamera.GetComponent<Camera>();
		
		goAnchor						= fcUIManager.Instance.FindChild( this.gameObject, "LTPos" );
		uiViewPort.topLeft				= goAnchor.transform;

		goAnchor						= fcUIManager.Instance.FindChild( this.gameObject, "RBPos" );
		uiViewPort.bottomRight			= goAnchor.transform;
		
	}
	
	public void AddFriendID( string strID )
	{
		// Duplicates are not checked, so the same ID can be added twice.
		m_InviteFriendList.Add( strID );
	}
	
	public void RemoveFriendID( string strID )
	{
		// Removes only the first matching entry.
		m_InviteFriendList.Remove( strID );
	}
	
	/// <summary>
	/// Returns true if the ID is currently selected. It compares the ID against each selected entry
	/// for an exact string match.
	/// </summary>
	public bool FindFriendID( string strID )
	{
		foreach( string ID in m_InviteFriendList )
		{
			if ( ID == strID ) return true;
		}
		
		return false;
	}
}
