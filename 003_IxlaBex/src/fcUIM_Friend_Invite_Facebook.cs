/*
 * Runs the Facebook invite scene: the close button, the send button and the select-all toggle sit
 * on top of the invite panel that holds the selected friend IDs. Awake registers this scene with
 * fcUIManager, finds the panel under "Invite" and sets the title and description labels. Send
 * passes the selected IDs to the Facebook invite request. Showing the scene hides the chat button,
 * and closing the scene shows it again.
 */
using UnityEngine;

public class fcUIM_Friend_Invite_Facebook : fcUIScene
{
	const string						_strBtnClose						= "BTN_Close";
	const string						_strBtnSend							= "BTN_Send";
	const string						_strCheckSelectAll					= "CheckBox_SelectAll";

	UIToggle							_scCheckSelectAll;

	fcUIM_Friend_InviteUIPanel_Facebook	_scFacebookInvitePanel;
	public fcUIM_Friend_InviteUIPanel_Facebook		p_scFacebookInvitePanel	{	get{ return _scFacebookInvitePanel; }}
	public fcUIM_Friend_Invite_Facebook_DragUIPanel p_scFacebookInviteList	{	get{ return p_scFacebookInvitePanel.p_scInviteList; }}

	protected override void _Awake()
	{
		// Registers this scene in fcUIManager so other code can reach it.
		fcUIManager.m_FriendInviteUI								= this;
		fcUIManager.Instance.FindComponent<fcUIM_Friend_InviteUIPanel_Facebook>( this.gameObject, "Invite", ref _scFacebookInvitePanel, false );

		fcUIEventButtonClick.AddCompoent( this.gameObject, _strBtnClose, true, null );
		fcUIEventButtonClick.AddCompoent( this.gameObject, _strBtnSend, true, null );
		fcUIEventButtonClick.AddCompoent( this.gameObject, _strCheckSelectAll, true, null );

		fcUIManager.Instance.FindComponent<UIToggle>( this.gameObject, _strCheckSelectAll, ref _scCheckSelectAll, false );
		// The toggle starts unchecked every time the scene wakes.
		_scCheckSelectAll.value							= false;
		fcUIManager.Instance.SetUILabel( _scCheckSelectAll.gameObject, fcGameText.Instance.GetText("UI_Label_Friend_Invite_SelectAll") );

		fcUIManager.Instance.SetUILabel( this.gameObject, "Label_Title", fcGameText.Instance.GetText("FB_Invite_Title") );
		fcUIManager.Instance.SetUILabel( this.gameObject, "Label_InviteDesc", fcGameText.Instance.GetText("FB_Invite_Message") );
	}

	protected override void _Start()
	{
	}

	protected override void _ChangeScene( int iPart )
	{
	}
	
	void Event_Click( string strObjectName )
	{
		if ( _strBtnClose == strObjectName )
		{
			Show(false);
			// Returns to scene 0, part 0, after hiding the panel.
			fcUIManager.Instance.ChangeScene( 0, 0 );
		}
		else if ( _strBtnSend == strObjectName )
		{
			if ( p_scFacebookInvitePanel.m_InviteFriendList.Count > 0 )
			{
				// Sends one invite for all selected IDs, using the same title and message texts
				// shown on screen. The last two arguments are empty strings.
				fcFacebookManager.Instance.InviteFriend( p_scFacebookInvitePanel.m_InviteFriendList.ToArray(),
														fcGameText.Instance.GetText("FB_Invite_Title"),
														fcGameText.Instance.GetText("FB_Invite_Message"),
				                                         string.Empty,
				                                         string.Empty );
			}
			else
			{
				fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText("FB_Invite_SelectFriend"), fcE_MESSAGEBOX_TYPE.OK, null );
			}
		}
		else if ( _strCheckSelectAll == strObjectName )
		{
			// Applies the toggle's current state to every row: checked selects all and unchecked
			// clears all.
			p_scFacebookInvitePanel.p_scInviteList.AllCheck( _scCheckSelectAll.value );
		}
	}

	protected override void _CloseScene()
	{
		fcUIManager.m_ChatUI.ShowChattingButton( true );
	}

	public void Show( bool bShow )
	{
		// The chat button is hidden only when showing. _CloseScene shows it again.
		if ( bShow )	fcUIManager.m_ChatUI.ShowChattingButton( false );
		p_scFacebookInvitePanel.Show( bShow );
	}

	public void SetCheck( bool bCheck )
	{
		// Sets the toggle and applies the same state to the list, so the checkbox and the rows
		// stay in agreement.
		_scCheckSelectAll.value						= bCheck;
		p_scFacebookInvitePanel.p_scInviteList.AllCheck( _scCheckSelectAll.value );
	}
}
