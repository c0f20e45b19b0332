/*
 * Shows one row of the invite list: the friend's level and name, an Invite or Add Friend button
 * chosen by the friend's state, and a note on whether the person is already a friend or has a
 * pending request. SetData must supply the row data before Start runs, because Start reads it to
 * build the label and choose the buttons. A button click asks for confirmation, and the confirm
 * callback sends the friend-request or invite packet. The photo texture passed to SetPhoto is kept
 * and unloaded when the row is destroyed.
 */
using UnityEngine;
using System;

public class fcUIM_Friend_Invite_DragItem : MonoBehaviour
{
	fcUIM_Friend_FriendInfoData _data;

	GameObject					_goRequest;
	GameObject					_goInvitation;
	GameObject					_goIcon;

	/// <summary>
	/// Photo set by SetPhoto and unloaded in OnDestroy.
	/// </summary>
	Texture2D					_texImage	= null;

	string						_strRequestFriend					= "RequestFriend";
	string						_strInvitation						= "InvitationButton";

	public fcUIM_Friend_FriendInfoData p_Data
	{
		get { return _data; }
		set{ _data = value; }
	}

	void Awake()
	{
		_goRequest							= fcUIEventButtonClick.AddCompoent( this.gameObject, _strRequestFriend, true, null );
		_goInvitation						= fcUIEventButtonClick.AddCompoent( this.gameObject, _strInvitation, true, null );

		_goIcon 							=  fcUIManager.Instance.FindChild( this.gameObject, "Icon" );

		fcUIManager.Instance.SetUILabel( _goRequest, fcGameText.Instance.GetText("UI_Label_Friend_Request" ) );
		fcUIManager.Instance.SetUILabel( _goInvitation, fcGameText.Instance.GetText("UI_Label_Friend_Invite" ) );
	}

	void Start()
	{
		UILabel scLevelID	= null;
		fcUIManager.Instance.FindComponent<UILabel>( this.gameObject, "LevelID", ref scLevelID, false );
		// No separator is added between level and name. For example, level 5 and the name "Kim"
		// give "Lv.5Kim".
		if ( _data.m_iLevel > 0 )
			scLevelID.text = "Lv." + _data.m_iLevel.ToString() + _data.m_strName;
		else
			scLevelID.text = _data.m_strName;
		
		// Both buttons start hidden, and the checks below re-enable at most one of them.
		fcUIManager.Instance.SetActive( _goInvitation, false );
		fcUIManager.Instance.SetActive( _goRequest, false );
		
		if ( _data.m_eDataType == fcE_FRIEND_PART.ExternFriendList )
		{
			// For an external friend who is not logged in, the Invite button is offered. For one
			// who is logged in, the Add Friend button is offered instead.
			if ( !_data.m_bLogin )
			{
				//리스트에 있으면 초대 가능.
				fcUIM_Friend_FriendInfoData data	= fcFriendManager.Instance.FindExternFriend( _data.m_strUserID );
				if ( data != null )
				{
					fcUIManager.Instance.SetActive( _goInvitation, true );
					
					//초대된 친구이면 초대 못하게 끔.
					string strUserID	= data.m_strUserID.Replace( "-", string.Empty );
					if ( fcFriendManager.Instance.HasInviteeMessageID( strUserID ) )
					{
						DisableInvitation();
					}
				}
				
				fcUIManager.Instance.SetActive( _goRequest, false );
			}
			else
			{               
				fcUIManager.Instance.SetActive( _goRequest, true );
			}
			
			// A photo is requested only when a photo name is present.
			if ( _data.m_strPhotoName.Length > 0 )
				fcGlobalObject.p_GlobalObject.AddImageInfo( _data.m_strPhotoName, this.gameObject );
			
			fcUIM_Friend_FriendInfoData data1	= null;
			data1								= fcFriendManager.Instance.FindFriendDataUserID( fcE_FRIEND_PART.FriendList, _data.m_strUserID );
			
			//목록에서 검색하여 있으면 텍스트 변경.
			if ( data1 != null )
			{
				// NGUI color markup: the text between [3e59ff] and [-] is drawn in that color.
				scLevelID.text  += "\n[3e59ff](" + data1.m_strName + ")[-]";
			}
			else
			{
				// The lists are checked in order: friends first, then received requests, then sent
				// requests. Only the first match is noted.
				data1	= fcFriendManager.Instance.FindFriendDataUserID( fcE_FRIEND_PART.ReceiveList, _data.m_strUserID );
				if ( data1 != null )
				{
					scLevelID.text	+= "\n[3e59ff](" + fcGameText.Instance.GetText("Kakao_Accept") + ":"  + data1.m_strName + ")[-]";
				}
				else
				{
					data1                       = fcFriendManager.Instance.FindFriendDataUserID( fcE_FRIEND_PART.RequestList, _data.m_strUserID );
					if ( data1 != null )
					{
						scLevelID.text	+= "\n[3e59ff](" + fcGameText.Instance.GetText("Kakao_Request") + ":"  + data1.m_strName + ")[-]";
					}
				}
			}
			
			// A logged-in person who is in none of the three lists gets the not-added note.
			if ( data1 == null && _data.m_bLogin )
				scLevelID.text	+= "\n" + fcGameText.Instance.GetText("Kakao_Not_Add_Friend");
		}
	}

	public void SetData( object data )
	{
		_data	                            = (fcUIM_Friend_FriendInfoData)data;
	}

	void Event_Click( string strObjectName )
	{
		if ( strObjectName == _strRequestFriend )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText("Friend_Request"), 
												 fcE_MESSAGEBOX_TYPE.OKCANCEL, _AddFriendRequest );
		}
		else if ( strObjectName == _strInvitation )
		{
			// Checks run in order: unsupported device, then blocked messages. Only when both pass
			// is the confirmation shown.
			if ( !_data.m_bSupportDevice )
			{
				string strMessage	= fcGameText.Instance.GetText("Kakao_Not_SupportDevice");
				fcUIManager.Instance.ShowMessageBox( strMessage, fcE_MESSAGEBOX_TYPE.OK, null );
			}
			else if( _data.m_bMessageBlocked )
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Kakao_Message_Blocked"), fcE_MESSAGEBOX_TYPE.OK, null );
			}
			else
			{
				string strMessage	= fcGameText.Instance.GetText("Kakao_Invitation");
				// The "{Name}" token in the template is replaced by the friend's name.
				strMessage			= strMessage.Replace( "{Name}", _data.m_strName );
				fcUIManager.Instance.ShowMessageBox( strMessage, 
													 fcE_MESSAGEBOX_TYPE.OKCANCEL, 
													 _SendKakaoInvitation );
			}
		}
	}

	public void HideButtonAddFriend()
	{
		GameObject goRequest						= fcUIManager.Instance.FindChild( this.gameObject, _strRequestFriend );
		// Returns quietly if the row has no such child.
		if ( goRequest == null )	return ;
		goRequest.SetActive( false );
	}
	                                                    
	void _AddFriendRequest( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		// Cancel does nothing. For external friends the request is sent by user ID; for anyone
		// else it is sent by name.
		if ( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			//카카오 친구에게 요청하기.
			if ( _data.m_eDataType == fcE_FRIEND_PART.ExternFriendList )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RequestKakaoBuddyReq( _data.m_strUserID );
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RequestBuddyReq( _data.m_strName );
			}
		}
	}
	
	public void SetPhoto( Texture2D tex )
	{
		// A null texture leaves the icon and the stored texture unchanged.
		if ( tex == null )	return ;
		
		fcUIManager.Instance.CreateTexture( _goIcon, tex, false );
		// The texture is placed on the icon and the icon is then set inactive.
		fcUIManager.Instance.SetActive( _goIcon, false );
		
		_texImage	= tex;
		
	}

	void OnDestroy()
	{
		if ( _texImage != null )
		{
			// Frees the photo kept by SetPhoto when the row goes away.
			Resources.UnloadAsset(_texImage);
			_texImage	= null;
		}
	}

	void _SendKakaoInvitation( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if ( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_InviteKakaoBuddyReq( _data.m_strUserID );
		}
	}
	
	public void DisableInvitation()
	{
		// The button stays visible but cannot be clicked.
		fcUIManager.Instance.EnableButton( _goInvitation, false );
	}
}
