/*
 * Drives one row of a friend-invite list. The row shows a friend's level and name, decides which
 * of the request and invitation buttons to show, loads a photo, and keeps a check box in step with
 * the invite panel's set of chosen user IDs. Awake caches child objects and registers the check
 * box for clicks. SetData or p_Data must supply the friend data before Start reads it, and Start
 * builds the label and button state from that data and from friend-manager lookups. Event_Click
 * and SetCheck both add or remove this row's user ID on the invite panel, so the panel's selection
 * follows the toggle.
 */
using UnityEngine;
using System;

public class fcUIM_Friend_Invite_Facebook_DragItem : MonoBehaviour
{
	
	/// <summary>
	/// Friend record for this row. It stays null until SetData or p_Data is called, and Start
	/// dereferences it without a check.
	/// </summary>
	fcUIM_Friend_FriendInfoData _data;
	
	GameObject _goRequest;
	GameObject _goInvitation;
	
	GameObject _goIcon = null;
	GameObject _goIconBg = null;
	/// <summary>
	/// Photo texture passed to SetPhoto, kept so OnDestroy can unload it.
	/// </summary>
	Texture2D _texImage = null;
	
	const string _strCheckBox = "CheckBox";
	UIToggle _scCheckBox;
	
	string _strRequestFriend = "RequestFriend";
	string _strInvitation = "InvitationButton";
	
	// get set
	public fcUIM_Friend_FriendInfoData p_Data
	{
		get { return _data; }
		set { _data = value; }
	}
	
	// 친구이름 등등 데이터 지정 및 버튼 초기화
	void Awake()
	{
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild (gameObject, "IconPosition");
		_goIconBg = fcSingleton<fcUIManager>.Instance.FindChild (gameObject, "IconBG");
		_goRequest = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _strRequestFriend );
		_goInvitation = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _strInvitation );
		
		// Registers the check box so that its clicks reach Event_Click with the name "CheckBox".
		fcUIEventButtonClick.AddCompoent( gameObject, _strCheckBox );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( gameObject, _strCheckBox, ref _scCheckBox );
	}
	
	// Use this for initialization
	void Start ()
	{
		// 이름표시
		UILabel scName = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel> ( gameObject, "LevelID", ref scName );
		
		// A level of zero or less shows the name alone. Otherwise the level is prefixed with no
		// space, so level 12 gives "Lv.12" followed directly by the name.
		if( _data.m_iLevel > 0 )
			scName.text = "Lv." + _data.m_iLevel.ToString() + _data.m_strName;
		else
			scName.text = _data.m_strName;
		
		// 일단 false
		fcSingleton<fcUIManager>.Instance.SetActive( _goInvitation, false );
		// _goInvitation and _goRequest are looked up in Awake, so both start hidden here.
		fcSingleton<fcUIManager>.Instance.SetActive( _goRequest, false );
		
		// 우편함친구
		if(_data.m_eDataType == fcE_FRIEND_PART.ExternFriendList)
		{
			// 로그인하지 않았을 경우
			if (false == _data.m_bLogin)
			{
				// 외부 친구면 초대 버튼 활성화
				fcUIM_Friend_FriendInfoData data = fcSingleton<fcFriendManager>.Instance.FindExternFriend( _data.m_strUserID );
				// The invitation button is shown only when the friend manager still holds this
				// user as an external friend.
				if( data != null )
				{
					fcSingleton<fcUIManager>.Instance.SetActive( _goInvitation, true );

					// Dashes are stripped from the user ID before checking sent invitations, so
					// this ID form must match how invitee message IDs are stored.
					string invitedName = data.m_strUserID.Replace("-", string.Empty);

					// 이미 초대한 친구면 버튼 비활성화
					if (fcSingleton<fcFriendManager>.Instance.HasInviteeMessageID(invitedName))
					{
						DisableInvitation();
					}
				}
				fcSingleton<fcUIManager>.Instance.SetActive( _goRequest, false );
			}
			else
			{
				// A logged-in external friend gets the request button instead of the invitation
				// button.
				fcSingleton<fcUIManager>.Instance.SetActive( _goRequest, true );
			}
			
			// 아이콘
			if( _data.m_strPhotoName.Length > 0 )
			{
				// The photo is not loaded here; the photo name is handed to the global image
				// loader together with this row's object.
				fcGlobalObject.p_GlobalObject.AddImageInfo(_data.m_strPhotoName, gameObject );
			}
			
			// 친구상태
			fcUIM_Friend_FriendInfoData friendData = null;
			
			// Status lookup runs in order: existing friend, then received request, then sent
			// request. The first hit appends a second line to the label, wrapped in NGUI colour
			// markup, and later lists are not searched.
			friendData = fcSingleton<fcFriendManager>.Instance.FindFriendDataUserID( fcE_FRIEND_PART.FriendList, _data.m_strUserID );
			
			if( friendData != null )
			{
				scName.text += "\n[3e59ff]("+friendData.m_strName+")[-]";
			}
			else
			{
				// 받은 요청 확인
				friendData = fcSingleton<fcFriendManager>.Instance.FindFriendDataUserID( fcE_FRIEND_PART.ReceiveList, _data.m_strUserID );
				if( friendData != null )
				{
					scName.text += "\n[3e59ff]("+fcSingleton<fcGameText>.Instance.GetText( "Kakao_Accept" )+":"+friendData.m_strName+")[-]";
				}
				else
				{
					// 보낸 요청 확인
					friendData = fcSingleton<fcFriendManager>.Instance.FindFriendDataUserID( fcE_FRIEND_PART.RequestList, _data.m_strUserID );
					if( friendData != null )
					{
						scName.text += "\n[3e59ff]("+fcSingleton<fcGameText>.Instance.GetText( "Kakao_Request" )+":"+friendData.m_strName+")[-]";
					}
				}
			}
			
			// When no list holds this user and they are logged in, a not-yet-friends line is added
			// instead.
			if( friendData == null && _data.m_bLogin )
			{
				scName.text += "\n" + fcSingleton<fcGameText>.Instance.GetText( "Kakao_Not_Add_Friend" );
			}
		}
	}
	
	public void SetData( object data )
	{
		_data = (fcUIM_Friend_FriendInfoData)data;
	}
	
	// 버튼 클릭 처리 델리게이트
	void Event_Click ( string strObjectName )
	{
		if( _strCheckBox == strObjectName )
		{
			// Reads the toggle's current value: checked adds this row's user ID to the panel's
			// selection, unchecked removes it.
			if(_scCheckBox.value)
			{
				fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.AddFriendID(_data.m_strUserID);
			}
			else
			{
				fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.RemoveFriendID(_data.m_strUserID);
			}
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
		// Message-box callback that sends only on OK. External-list rows send the request by user
		// ID, other rows by name.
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
	
	// 친구사진 텍스쳐
	public void SetPhoto( Texture2D tex )
	{
		if( null == tex )
			return;
		
		// The new texture is sized 8 pixels smaller than the background sprite in each direction;
		// for example, a 100 by 80 background gives 92 by 72.
		GameObject obj = fcSingleton<fcUIManager>.Instance.CreateTexture( _goIcon, tex );
		fcSingleton<fcUIManager>.Instance.SetActive( _goIcon, false );
		_texImage = tex;
		
		UISprite scBG = _goIconBg.GetComponent<UISprite>();
		obj.GetComponent<UITexture>().width = scBG.width - 8;
		obj.GetComponent<UITexture>().height = scBG.height - 8;
	}
	
	void OnDestroy()
	{
		if( null != _texImage )
		{
			Resources.UnloadAsset( _texImage );
			_texImage = null;
		}
	}
	
	/// <summary>
	/// Message-box callback that sends an invitation for this user ID only when OK was chosen.
	/// </summary>
	void _SendKakaoInvitation( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_InviteKakaoBuddyReq( _data.m_strUserID );
		}
	}
	
	// 버튼 비활성화
	public void DisableInvitation()
	{
		// Disables the invitation button rather than hiding it.
		fcSingleton<fcUIManager>.Instance.EnableButton( _goInvitation, false );
	}
	
	// 체크
	public void SetCheck( bool bCheck )
	{
		// Sets the toggle and then applies the same add or remove as a click, which lets AllCheck
		// drive every row.
		_scCheckBox.value = bCheck;
		
		if(_scCheckBox.value)
		{
			fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.AddFriendID(_data.m_strUserID);
		}
		else
		{
			fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.RemoveFriendID(_data.m_strUserID);
		}
	}
	
/// <summary>
/// Resamples source to targetWidth by targetHeight using bilinear filtering. Each destination index
/// px maps to column px % targetWidth and row px / targetWidth, and both are sampled after dividing
/// by the target size. With a 4 by 4 target, px 6 is column 2, row 1, sampled at (0.5, 0.25).
/// </summary>
Texture2D ScaleTexture(Texture2D source,int targetWidth,int targetHeight) {
    Texture2D result=new Texture2D(targetWidth,targetHeight,source.format,false);        
   Color[] rpixels=result.GetPixels(0);
    float incX=(1.0f / (float)targetWidth);
    float incY=(1.0f / (float)targetHeight);
    for(int px=0; px<rpixels.Length; px++) {
        rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth),incY*((float)Mathf.Floor(px/targetWidth)));
    }
    result.SetPixels(rpixels,0);
    result.Apply();
    return result;
}
}
