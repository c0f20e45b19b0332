/*
 * Drives one row of the friend search results. The row shows level, name, online state, guild
 * icon, photo and a frame for raid reward grade, and offers visit and add-friend buttons. Awake
 * registers click and press handlers and caches child parts. SetData stores the record and sets
 * the guild icon at once, and Start, which needs that record, fills the labels and photo. Button
 * clicks go through Event_Click, and the add-friend button opens a confirm box whose OK sends a
 * request packet.
 */
using UnityEngine;
using System;

public class fcUIM_Friend_SearchInfo : MonoBehaviour
{
	string _strVisitButton = "VisitButton";
	string _strRequestFriend = "RequestFriend";
	string _strLoginOnOff = "FriendOnOff";
	string _strGuildIcon = "GuildIcon";
	
	fcUIM_Friend_FriendInfoData _data;
	
	UISprite _scGuildIcon;
	fcUILabelLimit _scTodayMessage;
	
	GameObject _goVisit;
	GameObject _goRequest;
	GameObject _goIcon = null;
	GameObject _goIconFrame;
	Texture2D _texImage = null;
	
	int _iBGDepth;
	
	// get set
	public fcUIM_Friend_FriendInfoData p_Data
	{
		get { return _data; }
		set { _data = value; }
	}
	
	// 친구이름 등등 데이터 지정 및 버튼 초기화
	void Awake()
	{
		// 버튼 이벤트 처리
		_goVisit = fcUIEventButtonClick.AddCompoent( gameObject, _strVisitButton );
		_goRequest = fcUIEventButtonClick.AddCompoent( gameObject, _strRequestFriend );
				
		// 친구사진 자리
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "Photo" );
		
		// 길드 아이콘
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite> ( gameObject, _strGuildIcon, ref _scGuildIcon );
		
		// 길드 마우스 오버
		fcUIEventButtonPressUP.AddCompoent( gameObject, _strGuildIcon );
		
		// 오늘의 메시지
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUILabelLimit> ( gameObject, "TodayMessage", ref _scTodayMessage );
		

		// Text 출력
		fcSingleton<fcUIManager>.Instance.SetUILabel ( _goVisit, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_Visit" ) );
		fcSingleton<fcUIManager>.Instance.SetUILabel ( _goRequest, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_Request" ) );
		
		
		
		// Photo depth is one above the card background so the loaded picture draws over it.
		_iBGDepth = fcSingleton<fcUIManager>.Instance.FindChild ( gameObject, "SearchCardBG" ).GetComponent<UISprite>().depth + 1;
		
		_goIconFrame = fcSingleton<fcUIManager>.Instance.FindChild ( gameObject, "IconFrame" );
		_goIconFrame.SetActive( false );
	}
	
	void Start() 
	{

		// 이름표시
		UILabel scName = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel> ( gameObject, "LevelID", ref scName );
		
		// Unlike the invite row, level and name are separated by a space, for example "Lv.12 "
		// followed by the name.
		if( _data.m_iLevel > 0 )
			scName.text = "Lv." + _data.m_iLevel.ToString() + " " + _data.m_strName;
		else
			scName.text = _data.m_strName;
		
		// 온오프라인 표시
		GameObject scOnOff = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _strLoginOnOff );
		if( null != scOnOff )
		{
			// External friends never show an online marker; other friends show it when logged in.
			if( _data.m_eDataType == fcE_FRIEND_PART.ExternFriendList )
				scOnOff.SetActive( false );
			else
				scOnOff.SetActive( _data.m_bLogin );
		}
		
		// 친구추가 버튼
		fcSingleton<fcUIManager>.Instance.SetActive( _goRequest, true );
				
		// 아이콘
		if( _data.m_strPhotoName.Length > 0 )
		{
			// The photo is loaded by its name plus ".png" and placed just above the card
			// background.
			GameObject obj = fcSingleton<fcUIManager>.Instance.CreateTexture( _goIcon, _data.m_strPhotoName + ".png", true );
			
			obj.GetComponent<UITexture>().depth = _iBGDepth;
		}
		
		// The frame shows only when dark raid content is open for the player and this friend's
		// reward grade ranks above Normal.
		_goIconFrame.SetActive( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkRaid && fcE_GRADE_TYPE.Normal < _data.m_eDarkRaidRewardGrade );
	}
	
	public void SetData( object data )
	{
		// The search panel calls this right after creating the row, before Start. It relies on
		// Awake having found the guild icon.
		_data = (fcUIM_Friend_FriendInfoData)data;
		
		// 길드 아이콘 셋팅
		if( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild == true )
		{
			fcSingleton<fcUIManager>.Instance.SetGuildIcon ( _scGuildIcon, _data.m_iGuildRanking, _data.m_lGuildNo );
			// With guild content open, the icon shows only when the friend has a guild name.
			fcSingleton<fcUIManager>.Instance.SetActive( _scGuildIcon.gameObject, ( _data.m_strGuildName.Length > 0 ) );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _scGuildIcon.gameObject, false );
		}
	}
	
	// 버튼 클릭 처리 델리게이트
	void Event_Click ( string strObjectName )
	{
		if( _strVisitButton == strObjectName )
		{
			fcUIManager.m_VisitUI.GoToVisit( _data );
		}
		else if( _strRequestFriend == strObjectName )
		{
			// Opens an OK/Cancel box, and _AddFriendRequest sends the request only on OK.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "Friend_Request" ), fcE_MESSAGEBOX_TYPE.OKCANCEL, _AddFriendRequest );
		}	
	}
	
	// 친구 추가버튼 숨김
	public void HideButtonAddFriend()
	{
		GameObject obj = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _strRequestFriend );
		
		if( null == obj )
			return;
		
		obj.SetActive( false );
	}
	
	// 친구 추가요청
	void _AddFriendRequest( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		// External-list rows send the request by user ID; other rows send it by name.
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			// 우편함 친구
			if(_data.m_eDataType == fcE_FRIEND_PART.ExternFriendList)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RequestKakaoBuddyReq( _data.m_strUserID );
			}
			else
			{
				// 기존 아이디 검색으로 넘어옴
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RequestBuddyReq( _data.m_strName );
			}
		}
	}
	
	// 친구사진 
	public void SetPhoto( Texture2D tex )
	{
		if( null == tex )
			return;
		
		// Unlike the invite row, the created texture keeps its default size.
		fcSingleton<fcUIManager>.Instance.CreateTexture( _goIcon, tex );
		fcSingleton<fcUIManager>.Instance.SetActive( _goIcon, false );
		_texImage = tex;
	}
	
	void OnDestroy()
	{
		if( null != _texImage )
		{
			Resources.UnloadAsset( _texImage );
			_texImage = null;
		}
	}
	
	void _SendKakaoInvitation( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_InviteKakaoBuddyReq( _data.m_strUserID );
		}
	}
	
	// 마우스 버튼 처리 델리게이트
	void Event_MouseButtonPress( string strName )
	{
		// Shows a tooltip only for the guild icon and only when a guild name exists, replacing
		// {name} in the text with that name.
		if( strName == _strGuildIcon &&
			_data.m_strGuildName.Length > 0)
		{
			string strMessage = fcSingleton<fcGameText>.Instance.GetText("Guild_ToolTip");
			strMessage = strMessage.Replace("{name}", _data.m_strGuildName);
			fcSingleton<fcUIManager>.Instance.ShowTooltip( strMessage, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None );
		}
	}
	
	// 마우스 버튼 처리 델리게이트
	void Event_MouseButtonUp(string strName)
	{
		// Closes the tooltip on any release when a guild name exists, whichever control was
		// released.
		if( _data.m_strGuildName.Length > 0)
		{
			fcSingleton<fcUIManager>.Instance.CloseTooltip();
		}
	}
}
