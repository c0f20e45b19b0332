/*
 * Runs the friend-invite panel: it fills the event and reward labels, shows how many invites the
 * player has sent, and pages through the external friend list 40 entries per page. Awake finds the
 * drag list, wires the page and close buttons, and then draws the progress bar, the reward markers
 * and the page label once. Next and Prev clicks move _iPage and post a friend-list message for
 * that page, with both buttons disabled until UpdateKakaoFriendPage runs again. That call recounts
 * the pages, redraws the label and re-enables the buttons one second later.
 */
using UnityEngine;
using System;

public class fcUIM_Friend_InviteUIPanel : MonoBehaviour
{
	const string _BtnNextPage	= "NextButton";
	const string _BtnPrevPage	= "PrevButton";
	const string _CloseButton	= "InviteCloseButton";
	
	//DragUI 스크립트.
	fcUIM_Friend_Invite_DragUIPanel	_scInviteList;
	public fcUIM_Friend_Invite_DragUIPanel  p_scInviteList	{	get { return _scInviteList; } }
	
	//DragUI 게임오브젝트.
	GameObject						_goDragInviteFriendList;
	
	GameObject						_goNextButton;		//다음 버튼.
	GameObject						_goPrevButton;		//이전 버튼.
	int								_iPage;				//현재 페이지.
	/// <summary>
	/// Page count from the last UpdateKakaoFriendPage; it is 0 when there are no friends at all.
	/// </summary>
	int								_iTotalPage;

	/// <summary>
	/// Bar fed by SetData with the invite count divided by 30.
	/// </summary>
	UISlider						_scProgress;	
	UILabel							_scInviteCount;

	void Awake()
	{
		_goDragInviteFriendList	= GameObject.Find("DragInviteFriendList");
		// Without the list object Awake stops here, so the labels, buttons, progress bar and page
		// label below are never set up.
		if ( _goDragInviteFriendList == null ) { fcDebug.LogError( "Failed find DragInviteFriendList", "None" ); return ; }
		fcUIManager.Instance.FindComponent<fcUIM_Friend_Invite_DragUIPanel>( _goDragInviteFriendList, "DragUIPanel", ref _scInviteList, false );
		// Gives the list its own drag root, which is the object found above.
		_scInviteList.m_DragUI	= _goDragInviteFriendList;
		
		GameObject goEvent	= fcUIManager.Instance.FindChild( this.gameObject, "EventUI" );
		fcUIManager.Instance.SetUILabel( goEvent, "EventTitle", fcGameText.Instance.GetText("UI_Label_Friend_Event_Title") );

		// The same template is reused for three lines; "{n}" in it is replaced by each tier's
		// text.
		string strEvent		= fcGameText.Instance.GetText("UI_Label_Friend_Event");
		fcUIManager.Instance.SetUILabel( goEvent, "Invite1", strEvent.Replace("{n}", fcGameText.Instance.GetText("UI_Label_Friend_Event_1")) );
		fcUIManager.Instance.SetUILabel( goEvent, "Invite2", strEvent.Replace("{n}", fcGameText.Instance.GetText("UI_Label_Friend_Event_2")) );
		fcUIManager.Instance.SetUILabel( goEvent, "Invite3", strEvent.Replace("{n}", fcGameText.Instance.GetText("UI_Label_Friend_Event_3")) );

		fcUIManager.Instance.SetUILabel( goEvent, "Reward1", fcGameText.Instance.GetText("UI_Label_Friend_Reward_1") );
		fcUIManager.Instance.SetUILabel( goEvent, "Reward2", fcGameText.Instance.GetText("UI_Label_Friend_Reward_2") );
		fcUIManager.Instance.SetUILabel( goEvent, "Reward3", fcGameText.Instance.GetText("UI_Label_Friend_Reward_3") );

		fcUIManager.Instance.SetUILabel( this.gameObject, "RewardDesc3", fcGameText.Instance.GetText("UI_Label_Friend_Invite_Desc") );	
		fcUIManager.Instance.SetUILabel( this.gameObject, "RewardDesc1", fcGameText.Instance.GetText("UI_Label_Friend_Invite_Reward1") );	
		fcUIManager.Instance.SetUILabel( this.gameObject, "RewardDesc2", fcGameText.Instance.GetText("UI_Label_Friend_Invite_Reward2") );	
		
		_goPrevButton		= fcUIEventButtonClick.AddCompoent( this.gameObject,_BtnPrevPage, true, null );
		_goNextButton		= fcUIEventButtonClick.AddCompoent( this.gameObject,_BtnNextPage, true, null );
		fcUIEventButtonClick.AddCompoent( this.gameObject, _CloseButton, true, null );


		// Both components must be found before SetData runs, because SetData writes to them
		// directly.
		fcUIManager.Instance.FindComponent<UILabel>( this.gameObject, "InviteCount", ref _scInviteCount, false );
		fcUIManager.Instance.FindComponent<UISlider>( this.gameObject, "Progressbar", ref _scProgress, false );
		SetData();
		
		UpdateEventInviteCount();
		
		UpdateKakaoFriendPage();
	}
	
	public void Show( bool bShow )
	{
		// The drag list is a separate scene object, so it must be toggled along with the panel.
		fcUIManager.Instance.SetActive( this.gameObject, bShow );
		fcUIManager.Instance.SetActive( _goDragInviteFriendList, bShow );
		
		// Every open or close starts back on the first page.
		_iPage	= 0;
		if ( !bShow ) p_scInviteList.OnCloseUI();
	}
	
	/// <summary>
	/// On the first call, while the invitee list has not yet arrived, this only sends the server
	/// request for it. Later calls ask Kakao or Facebook for the friend list, depending on the
	/// service type. Any other service type does nothing.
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
	
	/// <summary>
	/// Fills the invite-count text and shows each of the three reward-complete markers once the
	/// invite count reaches that tier's threshold.
	/// </summary>
	public void UpdateEventInviteCount()
	{
		string strInviteText	= fcGameText.Instance.GetText( "EventInviteCountText" );
		strInviteText			= strInviteText.Replace( "{n}", fcPlayerInfo.Instance.m_iKaKaoInviteCount.ToString() );
		
		GameObject goInviteCount	= fcUIManager.Instance.FindChild( this.gameObject, "InviteCount" );        
		// The label is looked up again here, not taken from _scInviteCount, and a missing
		// component is skipped.
		UILabel scInviteCount		= goInviteCount.GetComponent<UILabel>();
		
		if ( scInviteCount != null ) 
			scInviteCount.text		= strInviteText;

		// Tier thresholds are read from the same text entries that Awake shows as labels. For
		// example, a threshold text of "10" with 12 invites makes the marker active, and a
		// threshold of "10" with 7 invites hides it.
		for( int i = 0; i < 3; i++ )
		{
			goInviteCount			= fcUIManager.Instance.FindChild( this.gameObject, "Rewardomplete" + (i+1).ToString() );        

			string strEventReward	= fcGameText.Instance.GetText( "UI_Label_Friend_Event_" + (i+1).ToString() );
			int iCount				= 0;
			// When a tier's text is empty, its marker is left as it was.
			if ( strEventReward.Length > 0 )
			{
				try
				{
					iCount	= int.Parse( strEventReward );
				}
				catch
				{
					// Text that is not a number gives a threshold of 0, so that marker shows for
					// any invite count of 0 or more.
					iCount	= 0;
				}

				fcUIManager.Instance.SetActive( goInviteCount, fcPlayerInfo.Instance.m_iKaKaoInviteCount >= iCount );
			}
		}

		SetData();
	}

	void SetData()
	{
		// For example, 12 invites gives 12 / 30 = 0.4.
		float fProgress	= (float)fcPlayerInfo.Instance.m_iKaKaoInviteCount / 30.0f;
		_scProgress.sliderValue	= fProgress;
		
		_scInviteCount.text	= fcGameText.Instance.GetText("EventInviteCountText");
		_scInviteCount.text	= _scInviteCount.text.Replace( "{n}", fcPlayerInfo.Instance.m_iKaKaoInviteCount.ToString() );
	}
	
	void Event_Click( string strName )
	{
		if ( strName == _BtnPrevPage )
		{
			// The click is ignored on the first page, so the buttons stay enabled.
			if ( _iPage <= 0 )		return ;

			fcGlobalObject.p_GlobalObject.p_bImageLoading	= false;
			// Both buttons stay disabled until UpdateKakaoFriendPage schedules _EnablePageButton,
			// which blocks further clicks while a page is loading.
			fcUIManager.Instance.EnableButton( _goPrevButton, false );
			fcUIManager.Instance.EnableButton( _goNextButton, false );
			
			--_iPage;
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_ExternFriendListAck(_iPage), false );
		}
		else if ( strName == _BtnNextPage )	
		{
			// The click is ignored on the last page. With _iTotalPage 0 the limit is -1, so the
			// click is also ignored.
			if ( _iPage >= (_iTotalPage-1) )		return ;
			
			fcGlobalObject.p_GlobalObject.p_bImageLoading	= false;
			fcUIManager.Instance.EnableButton( _goPrevButton, false );
			fcUIManager.Instance.EnableButton( _goNextButton, false );
			
			++_iPage;
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_ExternFriendListAck(_iPage), false );
		}
		else if ( strName == _CloseButton )
		{
			Show( false );

			// Returns the friend UI to scene part 0 after hiding this panel.
			fcUIManager.m_FriendUI.ChangeScene( 0 );
		}
	}
	
	//카카오 친구 페이지 업데이트.
	public void UpdateKakaoFriendPage()
	{          
		UILabel scFriendPage	= null;
		fcUIManager.Instance.FindComponent<UILabel>( this.gameObject, "FriendPage", ref scFriendPage, false );
        
        // App friends and other external friends are counted together as one paged list.
        int iNum				= fcFriendManager.Instance.p_listExternAppFriends.Count + fcFriendManager.Instance.p_listExternFriends.Count;
		// Ceiling division by 40. For example, 85 friends gives 85/40+1 = 3 and keeps 3 because
		// 85%40 is 5. 80 friends gives 3, then drops to 2. 0 friends gives 1, then drops to 0.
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

			// Only one button is hidden: Prev on the first page, otherwise Next on the last page.
			if ( _iPage == 0 ) fcUIManager.Instance.SetActive( _goPrevButton, false );
			else if ( _iPage == (iPage - 1) ) fcUIManager.Instance.SetActive( _goNextButton, false );
		}


		// Re-enables the buttons that the Prev and Next clicks disabled, after a one-second delay.
		Invoke( "_EnablePageButton", 1.0f );
	}

	void _EnablePageButton()
	{
		fcUIManager.Instance.EnableButton( _goPrevButton, true );
		fcUIManager.Instance.EnableButton( _goNextButton, true );
	}
}
