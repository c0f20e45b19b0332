/*
 * Runs the chat window. Awake finds the NGUI lists, inputs, buttons and the one-line chat strip.
 * AddChat builds a color-tagged line and routes it into the main, guild or herald list and the
 * strip. ISay filters outgoing text through command handlers, a chat block and a 3-second cooldown
 * before sending a normal or guild chat packet. The guild manager's m_bGuildChat and
 * m_IsInGuildChannel flags are shared state: ChangePart and SetGuildChannel reapply them to choose
 * the visible list and the list the input writes to, and AlwaysUpdate must be called repeatedly to
 * hide the strip again.
 */
using UnityEngine;

public class fcUIC_Chat : MonoBehaviour
{
	/// <summary>
	/// Write-only; setting it restarts the count that AlwaysUpdate checks against its limit of 5.
	/// </summary>
	public float p_accTime
	{
		set
		{
			_accTime = value;			
		}
	}
	
	/// <summary>
	/// Zero-based channel index; setting it also refreshes the channel label, which shows the index
	/// plus one.
	/// </summary>
	public short p_usChannelNumber
	{
		get
		{
			return _usChannelNumber;
		}
		set
		{
			_usChannelNumber = value;
			SetChanel( _usChannelNumber );
		}
	}

	/// <summary>
	/// Event_Click compares the clicked name against these same constants that Awake passes to
	/// AddCompoent.
	/// </summary>
	private const string		_ChannelMoveButton					= "ChannelMoveButton";
	private const string		_ChannelInput						= "ChannelInput";
	private const string		_ChannelMoveGuild					= "GuildChannelButton";
	private const string		_ChatSubmitButton					= "ChatInputButton";

	/// <summary>
	/// Hex colors placed inside NGUI [rrggbb] tags by _CombinationChatString.
	/// </summary>
	public const string			m_NoticeColor						= "ffff00";
	public const string			m_NormalColor						= "ffffff";
	public const string			m_WhisperColor						= "ff00ff";
	public const string			m_GuildColor						= "9999ff";
	public const string			m_GuildNotifyColor					= "00ffff";
	public const string			m_GuildMasterColor					= "9bff64";
	public const string			m_GuildRaidColor					= "ffff00";

	/// <summary>
	/// Defaults only; Awake replaces both with values from the game text table.
	/// </summary>
	public string				m_GMColor							= "ff33ff";
	public string				m_GMColorGreen						= "76feb6";

	private UITextList			_scTextList							= null;
	private UITextList			_scGuildChatList					= null;
	private UITextList			_scNoticeChatList					= null;
	private UILabel				_scDPChannel 						= null;
	private UIInput				_scChanelInput						= null;
	private fcUILabelLimit		_scAlwaysShowChat					= null;
	private UIScrollBar			_scChatScroll						= null;
	private UIScrollBar			_scNoticceChatScroll				= null;
	private UIToggle			_scMainChatButton					= null;
	private UIToggle			_scChatSubmitButton					= null;
	private UIPopupList			_scLanguageChannel 					= null;

	/// <summary>
	/// The last part set by ChangePart; a change of part clears the list the input currently writes
	/// to.
	/// </summary>
	private fcE_CHATTING_PART	_ePart								= fcE_CHATTING_PART.All;
	
	private GameObject			_goShowPos							= null;
	private GameObject			_goHidePos							= null;
	private GameObject			_goChannelMove						= null;
	private GameObject			_goServerName						= null;
	private GameObject			_goChannelInputLabel				= null;
	private GameObject			_goChannelMoveGuild					= null;

	private ChatInput			_scChatInputScript					= null;

    /// <summary>
    /// Cleared on each send and set again by EnableChat three seconds later; while false, ISay
    /// posts only a delay warning.
    /// </summary>
    private bool				_bEnableChat						= true;
	/// <summary>
	/// True while the one-line strip is shown, so AddChat does not replay the slide-in tween for
	/// each new line.
	/// </summary>
	private bool				_bShowChat							= false;
	/// <summary>
	/// Counts AlwaysUpdate calls since the last shown line, not seconds.
	/// </summary>
	private float				_accTime							= 0f;
	private short				_usChannelNumber					= 0;

	private bool				_bEnableGuildChat					= false;

	#region MonoBehaviour
	private void Awake()
	{
		// Static handle through which other scripts, and Event_Click itself, reach this panel.
		fcUIManager.m_ChatUI	= this;

		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "ChatTextList", ref _scTextList ); 
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "GuildChatList", ref _scGuildChatList ); 
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "HeraldTextList", ref _scNoticeChatList ); 

		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, _ChannelInput, ref _scChanelInput );
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "ChannelDP", ref _scDPChannel );
		fcSingleton<fcUIManager>.Instance.FindComponent( "ChatPanelToggleButton", ref _scMainChatButton );

		// ServerName is a sibling of the toggle button, so it is searched under the button's
		// parent.
		_goServerName			= fcSingleton<fcUIManager>.Instance.FindChild( _scMainChatButton.gameObject.transform.parent.gameObject, "ServerName" );
		

		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "ChatScroll", ref _scChatScroll );
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "HeraldChatScroll", ref _scNoticceChatScroll );

		fcSingleton<fcUIManager>.Instance.FindComponent( "MainOneLineChat", ref _scAlwaysShowChat );
		
		_goShowPos				= GameObject.Find( "MainLineChatShowPos" );
		_goHidePos				= GameObject.Find( "MainLineChatHidePos" );

		// The strip starts at the hidden position; AddChat tweens it to the show position when a
		// line arrives.
		_scAlwaysShowChat.gameObject.transform.position = _goHidePos.transform.position;
		fcSingleton<fcUIManager>.Instance.SetActive( _scAlwaysShowChat.gameObject, true );

		gameObject.SetActive( true );

		_goChannelMove	= fcUIEventButtonClick.AddCompoent( gameObject, _ChannelMoveButton );

		// Needs _scLanguageChannel, which is still null here, so this call leaves the label
		// unchanged until ChangePart runs.
		SetChanel( _usChannelNumber );

		UIInput scChat			= null;
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "ChatInput", ref scChat );
		// Limits typed chat to 64 characters; channel input is not limited here.
		scChat.characterLimit	= 64;
		// Looked up by global name, unlike the UIInput above, which is found under this object.
		_scChatInputScript		= GameObject.Find( "ChatInput" ).GetComponent<ChatInput>();
		
		fcUIEventButtonClick.AddCompoent( gameObject, _ChannelInput );
		_goChannelInputLabel	= fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "ChannelInputLabel" );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "ChannelInputLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Channel_Input") );

		fcSingleton<fcUIManager>.Instance.SetUILabel( _goChannelMove, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Chatting_ChannelMove") );

		_goChannelMoveGuild	= fcUIEventButtonClick.AddCompoent( gameObject, _ChannelMoveGuild );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goChannelMoveGuild, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Chatting_ChannelMove_Guild") );

		GameObject goButtom		= fcUIEventButtonClick.AddCompoent( gameObject, _ChatSubmitButton );
		_scChatSubmitButton		= goButtom.GetComponent<UIToggle>();

		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "LanguageChannelList", ref _scLanguageChannel );

		// The input starts on the main list; SetChatTextList later switches it between main and
		// guild lists.
		_scChatInputScript.textList			= _scTextList;

		_scNoticeChatList.scrollBar			= _scNoticceChatScroll;

		m_GMColor								= fcSingleton<fcGameText>.Instance.GetText( "Chat_Color_GM100" );
		m_GMColorGreen							= fcSingleton<fcGameText>.Instance.GetText( "Chat_Color_GM101" );
	}
	#endregion MonoBehaviour

	#region Event
	public void ShowChattingButton( bool bShow )
	{
		fcSingleton<fcUIManager>.Instance.SetActive( _scMainChatButton.gameObject, bShow );
		fcSingleton<fcUIManager>.Instance.SetActive( _goServerName, bShow );
		// The label is refreshed only when showing, so a hidden button keeps its old text.
		if( bShow )
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel( _goServerName, fcSingleton<fcPlayerInfo>.Instance.m_strServerName );
		}
	}
	
	/// <summary>
	/// Showing runs the full SceneInit; hiding calls ToggleShowChatPanel on an active object, which
	/// closes the panel, and then hides the strip.
	/// </summary>
	public void SetShow( bool bShow )
	{
		if( bShow == true )
		{
			SceneInit();
		}
		else
		{
			gameObject.SetActive( true );
			ToggleShowChatPanel();
			ShowMainOneLineChat( false );
		}
	}

	public void SceneInit()
	{
		// Activating first makes ToggleShowChatPanel take its closing branch, so the panel ends
		// closed with the strip showing.
		gameObject.SetActive( true );
		ToggleShowChatPanel();
		EnableChattingButton();
		// Shows the strip with any running tween disabled, so it stays wherever it was last
		// placed.
		ShowMainOneLineChat( true, true );
		ShowNotify( false );
		_bEnableChat				= true;
	}

	// 길드 채팅으로 바꾼다.
	private void SetGuildChat( bool bGuildChat )
	{
		fcSingleton<fcGuildManager>.Instance.m_bGuildChat	= bGuildChat;
		fcSingleton<fcGuildManager>.Instance.m_bGuildChat	= bGuildChat;
	}

	// 길드 채널으로 바꾼다.
	private void SetGuildChannel( bool bGuildChannel )
	{
		// Shows the guild list or the main list, never both, and updates the label and the input's
		// target list to match.
		UpdateScrollBar();
		fcSingleton<fcGuildManager>.Instance.m_IsInGuildChannel	= bGuildChannel;
		fcSingleton<fcUIManager>.Instance.SetActive( _scGuildChatList.gameObject, bGuildChannel );
		fcSingleton<fcUIManager>.Instance.SetActive( _scTextList.gameObject, !bGuildChannel );

		// Leaving the guild channel keeps a guild chat flag that is already on; otherwise the flag
		// follows the channel.
		if( !bGuildChannel && fcSingleton<fcGuildManager>.Instance.m_bGuildChat )
		{
			fcSingleton<fcGuildManager>.Instance.m_bGuildChat	= true;
		}
		else
		{
			fcSingleton<fcGuildManager>.Instance.m_bGuildChat	= bGuildChannel;
		}

		if( bGuildChannel )
		{
			_scDPChannel.text	= fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Chatting_GuildChannel" );
		}
		else
		{
			SetChanel( p_usChannelNumber );
		}

		SetChatTextList( bGuildChannel );
	}

	private void SetChatTextList( bool bGuildChat )
	{
		// A value of 1 moves the scroll bar to its end, presumably the newest lines.
		_scChatScroll.value = 1f;

		if( bGuildChat == true )
		{
			_scGuildChatList.scrollBar		= _scChatScroll;
			_scChatInputScript.textList		= _scGuildChatList;
		}
		else
		{
			_scTextList.scrollBar			= _scChatScroll;
			_scChatInputScript.textList		= _scTextList;
		}
	}

	/// <summary>
	/// Acts on the current active state: an active panel closes and its channel input is emptied;
	/// an inactive one opens, reapplies the current part and hides the unread marker.
	/// </summary>
	public void ToggleShowChatPanel()
	{
		if( !gameObject.activeInHierarchy )
		{			
			// The toggle is false while the panel is open and true while it is closed.
			_scMainChatButton.value = false;
			fcSingleton<fcUIManager>.Instance.SetActive( gameObject, true );
			ChangePart( _ePart );
			ShowNotify( false );
		}
		else
		{
			_scMainChatButton.value = true;
			fcSingleton<fcUIManager>.Instance.SetActive( gameObject, false );
			_scChanelInput.value	= string.Empty;
		}
	}

	public void ChangePart( fcE_CHATTING_PART ePart )
	{
		if( _ePart != ePart )
		{
			_ePart				= ePart;
			_scChatInputScript.textList.Clear();
		}

		_scChatScroll.value = 1f;

		// Guild chat needs both a joined guild and the guild content being unlocked for the
		// player.
		_bEnableGuildChat	= fcSingleton<fcGuildManager>.Instance._JoinGuild;
		if( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild == false )
		{
			_bEnableGuildChat			= false;
		}

		fcSingleton<fcUIManager>.Instance.SetActive( _goChannelMoveGuild, _bEnableGuildChat );
		fcSingleton<fcUIManager>.Instance.SetActive( _scGuildChatList.gameObject, _bEnableGuildChat );

		// The language list is rebuilt from data on each call, so it reflects the current data
		// table.
		_scLanguageChannel.items.Clear();
		for( int i = 0 ; i < fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataChattingLanguageType.Count ; ++i )
		{
			_scLanguageChannel.items.Add( fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataChattingLanguageType[ i ] );
		}

		string strLanguage	= fcSingleton<fcUserConfig>.Instance.GetChatChannelLanguage();

		// Find returns null when the saved language is not in the list, so the fallback is the
		// first item, else an empty value.
		strLanguage			= _scLanguageChannel.items.Find( item => item == strLanguage );
		if( ( strLanguage != null ) && ( 0 < strLanguage.Length ) )
		{
			_scLanguageChannel.value		= strLanguage;
		}
		else if( 0 < _scLanguageChannel.items.Count )
		{
			_scLanguageChannel.value		= _scLanguageChannel.items[ 0 ];
		}
		else
		{
			_scLanguageChannel.value		= string.Empty;
		}

	    // With a single language the popup's collider is turned off, so it cannot be opened.
	    if( _scLanguageChannel.items.Count == 1 )
	    {
        	_scLanguageChannel.GetComponent<Collider>().enabled		= false;
	    }
	    else
	    {
	        _scLanguageChannel.GetComponent<Collider>().enabled		= true;
	    }

		// Reapplies the stored guild flags so the visible list and label match them after the
		// rebuild.
		SetGuildChat( fcSingleton<fcGuildManager>.Instance.m_bGuildChat );

        SetGuildChannel( fcSingleton<fcGuildManager>.Instance.m_IsInGuildChannel );		
	}

	private void OnSelectionChange( string item )
	{
	}
	
	/// <summary>
	/// Shows language and one-based channel, e.g. language value "A" with index 0 gives "A-1".
	/// </summary>
	public void SetChanel( int iChannel )
	{
		if( _scLanguageChannel != null )
		{
			_scDPChannel.text	= string.Format( "{0}-{1}", _scLanguageChannel.value, ( iChannel + 1 ).ToString() );
		}
	}
	
	public void ISay( string strMsg, ref UIInput refInput )
	{
		// A false result from either filter discards the text by emptying the input and sends
		// nothing.
		if( fcSingleton<fcGameAdmin>.Instance.ProcessAdmin( strMsg ) == false )
		{
			refInput.value	= string.Empty;
			return;
		}

		bool bGuildChat			= fcSingleton<fcGuildManager>.Instance.m_bGuildChat;

		// May rewrite strMsg, since it is passed by ref.
		if( fcGameChatOrder.ProcessChatOrder( ref strMsg ) == false )
		{
			refInput.value		= string.Empty;
			return;
		}

		// 채팅 차단중인지 확인
		if( fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime > 0 )
		{
			// [%s] 님은 현재 [%d] 에 운영자 권한에 의해서 채팅금지 상태입니다. 잔여시간은 [%d] 입니다.
			strMsg				= fcSingleton<fcGameText>.Instance.GetText( "ChatBlockMessage" );
			// While chat is blocked, the remaining time is shown as a notice; the input is not
			// cleared, so the text stays.
			int iHour;
			int iMin;
			int iSec;
			int iMSec;
			fcFormula.ConvertTimeInfoSeconds( fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime, out iHour, out iMin, out iSec, out iMSec );			
			AddChat( fcE_CHATTING_TYPE.NOTICE, fcSingleton<fcGameText>.Instance.GetTimeString( strMsg, iHour, iMin, iSec, iMSec ), string.Empty, fcE_PVP_GRADE.None );
			return;
		}

		if( 0 < strMsg.Length )
		{
			if( _bEnableChat == false )
			{
				AddChat( fcE_CHATTING_TYPE.NOTICE, fcSingleton<fcGameText>.Instance.GetText( "Chat_Delay_Warning" ), string.Empty, fcE_PVP_GRADE.None );
				return;
			}

			_bEnableChat	= false;
			// The method name is passed as a string, so renaming EnableChat breaks the cooldown
			// reset.
			Invoke( "EnableChat", 3f );
				
			// The target follows the current m_bGuildChat flag, not the visible list.
			if( fcSingleton<fcGuildManager>.Instance.m_bGuildChat == false )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Chat.Packet_ChatReq( fcE_CHATTING_TYPE.NORMAL, strMsg );
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Chat.Packet_GuildChatReq( fcE_CHATTING_TYPE.GUILD, strMsg );
			}
			
			// Restores the flag read before ProcessChatOrder, undoing any change made while
			// processing or sending.
			fcSingleton<fcGuildManager>.Instance.m_bGuildChat		= bGuildChat;
		}

		refInput.value	= string.Empty;
	}

	private void EnableChat()
	{
		_bEnableChat				= true;
	}

	public void AddChat( fcE_CHATTING_TYPE eChatType, string strMsg, string strSpeaker = "", fcE_PVP_GRADE eGrade = fcE_PVP_GRADE.None, fcE_GRADE_TYPE darkRaidRewardGrade = fcE_GRADE_TYPE.Normal )
	{
		// Empty messages are dropped before any display or routing.
		if( strMsg.Length == 0 )
		{
			return;
		}
		// Removes the two-character text backslash-n, not real line breaks.
		strMsg					= strMsg.Replace( "\\n", string.Empty );

		string strResultMsg		= _CombinationChatString( eChatType, strMsg, strSpeaker, eGrade, darkRaidRewardGrade );
		strResultMsg			= fcSingleton<fcUIManager>.Instance.GetEmoticon( strResultMsg );

		// The strip always receives the latest line, even when the checks below skip the lists.
		_scAlwaysShowChat.p_text = strResultMsg;

		// Slides the strip in for any non-notice line when community is allowed, or for herald
		// lines when it is not and the prologue battle is not playing.
		if( ( eChatType != fcE_CHATTING_TYPE.NOTICE && fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu ) ||
			( eChatType == fcE_CHATTING_TYPE.HERALD && !fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu && !fcSingleton<fcTutorialManager>.Instance.IsPlayPrologueBattle ) )
		{
			if( _bShowChat == false )
			{
				TweenPosition scPosition	= _scAlwaysShowChat.gameObject.GetComponent<TweenPosition>();
				// The tween is created once, from hide to show position over 0.5 seconds, and
				// reused afterwards.
				if( scPosition == null )
				{
					scPosition				= _scAlwaysShowChat.gameObject.AddComponent<TweenPosition>();
					scPosition.from			= _goHidePos.transform.localPosition;
					scPosition.to			= _goShowPos.transform.localPosition;
					scPosition.duration		= 0.5f;
					scPosition.method		= UITweener.Method.BounceIn;
				}

				scPosition.ResetToBeginning();
				scPosition.Play( true );	
			}

			_accTime						= 0f;
			_bShowChat						= true;			
		}
		
		// Without community access, only notice and herald lines reach the lists.
		if( !fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu && eChatType != fcE_CHATTING_TYPE.NOTICE && eChatType != fcE_CHATTING_TYPE.HERALD )
		{
			return;
		}

		if( eChatType == fcE_CHATTING_TYPE.HERALD )
		{
			// Herald lines go only to the herald list; notices and guild-type lines also go to the
			// guild list.
			_scNoticeChatList.Add( strResultMsg );		
		}
		else
		{
			_scTextList.Add( strResultMsg );
			if( eChatType == fcE_CHATTING_TYPE.GUILD ||
				eChatType == fcE_CHATTING_TYPE.GUILD_NOTIFY ||
				eChatType == fcE_CHATTING_TYPE.GUILD_RAID ||
				eChatType == fcE_CHATTING_TYPE.NOTICE )
			{
				_scGuildChatList.Add( strResultMsg );
			}
		}
		

		// The unread marker lights only for normal or herald lines while the panel is closed.
		if( !gameObject.activeInHierarchy )
		{
			if( ( ( eChatType == fcE_CHATTING_TYPE.NORMAL ) || ( eChatType == fcE_CHATTING_TYPE.HERALD ) ) &&
				fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu )
			{
				ShowNotify( true );
			}
		}
	}

	public void ClearTextList()
	{
		// Resets whichever list the input currently targets, main or guild.
		_scChatInputScript.textList.Reset();
	}
	
	private void ShowNotify( bool bShow )
	{
		UISprite scSprite	= null;
		// Looked up on each call under the main toggle button.
		fcSingleton<fcUIManager>.Instance.FindComponent( _scMainChatButton.gameObject, "Notify", ref scSprite );
		scSprite.enabled	= bShow;
	}
	
	public void UpdateScrollBar()
	{
	}
	
	public void ShowMainOneLineChat( bool bShow, bool bDiableTweenPosition = false )
	{
		fcSingleton<fcUIManager>.Instance.SetActive( _scAlwaysShowChat.gameObject, bShow );

		// Disabling the tween freezes the strip at its current position instead of letting it
		// animate.
		if( ( bShow == true ) && ( bDiableTweenPosition == true ) )
		{
			TweenPosition scPosition	= _scAlwaysShowChat.gameObject.GetComponent<TweenPosition>();
			if( scPosition != null )
			{
				scPosition.enabled		= false;
			}
		}
	}

	private string _CombinationChatString( fcE_CHATTING_TYPE eChatType, string strMsg, string strSpeaker, fcE_PVP_GRADE eGrade, fcE_GRADE_TYPE eDarkRaidRewardGrade )
	{
		// Normal color is the fallback for types the switch does not name.
		string strResult		= fcUIC_Chat.m_NormalColor;

		switch( eChatType )
		{
		case fcE_CHATTING_TYPE.NOTICE:
			strResult	= fcUIC_Chat.m_NoticeColor;
			break;
		case fcE_CHATTING_TYPE.HERALD:
			strResult	= fcUIC_Chat.m_NormalColor;
			break;
		case fcE_CHATTING_TYPE.NORMAL:
			{
				if( eGrade == fcE_PVP_GRADE.GM1 )
				{
					strResult	= m_GMColor;
				}
				else if( eGrade == fcE_PVP_GRADE.GM2 )
				{
					strResult	= m_GMColorGreen;
				}
				else
				{
					strResult	= fcUIC_Chat.m_NormalColor;
				}
			}
			break;
		case fcE_CHATTING_TYPE.WHISPER:
			strResult	= fcUIC_Chat.m_WhisperColor;
			break;
		case fcE_CHATTING_TYPE.GUILD:
			// The speaker's guild grade decides between master and member colors.
			if( fcSingleton<fcGuildManager>.Instance.GetMemberGrade( strSpeaker ) == fcE_GUILD_MEMBER_GRADE.Master )
			{
				strResult	= fcUIC_Chat.m_GuildMasterColor;
			}
			else
			{
				strResult	= fcUIC_Chat.m_GuildColor;
			}
			break;
		case fcE_CHATTING_TYPE.GUILD_NOTIFY:
			strResult	= fcUIC_Chat.m_GuildNotifyColor;
			break;
		case fcE_CHATTING_TYPE.GUILD_RAID:
			strResult	= fcUIC_Chat.m_GuildRaidColor;
			break;
		}

		// E.g. a NOTICE with no speaker gives "[ffff00]" followed by the message.
		string strMessage		= "[" + strResult + "]";
		if( 0 < strSpeaker.Length )
		{
			// The reward grade color wraps the speaker only for non-GM speakers with a grade above
			// Normal.
			if( ( eGrade != fcE_PVP_GRADE.GM1 ) && ( eGrade != fcE_PVP_GRADE.GM2 ) && ( eDarkRaidRewardGrade > fcE_GRADE_TYPE.Normal ) )
			{
				strSpeaker			= fcGAME_TYPE.GetColorForString( eDarkRaidRewardGrade ) + strSpeaker + "[-]";
			}

			// With a speaker, the line becomes grade emoticon (if any), color tag, speaker, then a
			// normal-color tag holding the None-grade emoticon, closed by "[-] ".
			strMessage          = (( eGrade == fcE_PVP_GRADE.None ) ? string.Empty : fcGAME_TYPE.GetPVPGradeEmoticon( eGrade )) + strMessage + strSpeaker + "[" + fcUIC_Chat.m_NormalColor + "]" + fcGAME_TYPE.GetPVPGradeEmoticon(fcE_PVP_GRADE.None) + "[-] ";
		}

		// Notice and herald text is converted here and again in AddChat on the whole line.
		if( ( eChatType == fcE_CHATTING_TYPE.NOTICE ) || ( eChatType == fcE_CHATTING_TYPE.HERALD ) )
		{
			strMsg				= fcSingleton<fcUIManager>.Instance.GetEmoticon( strMsg );
		}

		strMessage				+= strMsg;

		return strMessage;
	}

	public bool	IsActive()
	{
		return gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Adds one per call, so the strip clears on the first call once six have passed since AddChat
	/// reset the count.
	/// </summary>
	public void AlwaysUpdate()
	{
		_accTime++;
		if( 5f < _accTime )
		{
			_bShowChat							= false;
			// Clears the text and snaps back without a tween; the next AddChat replays the slide
			// from the hidden position.
			_scAlwaysShowChat.gameObject.transform.position	= _goHidePos.transform.position;
			_scAlwaysShowChat.p_text			= string.Empty;
		}
	}
	
	private void Event_Click( string strName )
	{
		if( strName == _ChannelMoveButton )
		{
			// While guild chat is on, this button returns to normal chat instead of moving
			// channel.
			if( fcSingleton<fcGuildManager>.Instance.m_bGuildChat == true )
			{
				SetGuildChat( false );
				SetGuildChannel( false );	
			}
			else
			{
				if( _scChanelInput.value.Length == 0 )
				{
					// Empty or non-digit input becomes "9999", which then fails the 1 to 1000
					// range check and posts a notice.
					_scChanelInput.value	= "9999";
				}

				// Number인지 확인.
				for( int i = 0 ; i < _scChanelInput.value.Length ; ++i )
				{
					if( ( ( '0' > _scChanelInput.value[ i ] ) || ( _scChanelInput.value[ i ] > '9' ) ) )
					{
						_scChanelInput.value		= "9999";
						break;
					}
				}

				// E.g. "12a" becomes "9999" and is rejected; "5" gives 5 and targets zero-based
				// index 4.
				short usNumber			= (short)int.Parse( _scChanelInput.value );
				if( ( usNumber < 1 ) || ( usNumber > 1000 ) )
				{
					string strNoion		= fcSingleton<fcGameText>.Instance.GetText( "Chat_Limit_Channel_Number" );
					fcUIManager.m_ChatUI.AddChat( fcE_CHATTING_TYPE.NOTICE, strNoion );
					// Puts the current one-based channel back into the input after rejecting a
					// number.
					_scChanelInput.value = ( fcUIManager.m_ChatUI.p_usChannelNumber + 1 ).ToString();
					return;
				}				

				// Rejects a move to the same channel only when the language also matches the saved
				// one.
				if( ( _scLanguageChannel.selection == fcSingleton<fcUserConfig>.Instance.GetChatChannelLanguage() ) &&
					( fcUIManager.m_ChatUI.p_usChannelNumber == ( usNumber - 1 ) ) )
				{
					string strNoton		= fcSingleton<fcGameText>.Instance.GetText( "Chat_Same_Channel" );
					fcUIManager.m_ChatUI.AddChat( fcE_CHATTING_TYPE.NOTICE, strNoton );
					return;
				}

				// The move request and language save happen only outside the guild channel.
				if( fcSingleton<fcGuildManager>.Instance.m_IsInGuildChannel == false )
				{
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Chat.Packet_MoveChatRoomReq( _scLanguageChannel.value, usNumber );
					fcSingleton<fcUserConfig>.Instance.SetChatChannelLanguage( _scLanguageChannel.value );
					_scChanelInput.value	= string.Empty;
					_goChannelInputLabel.SetActive( true );
				}
			}

			// Both move buttons stay disabled for one second after any press of this button.
			fcSingleton<fcUIManager>.Instance.EnableButton( _goChannelMove, false );
			fcSingleton<fcUIManager>.Instance.EnableButton( _goChannelMoveGuild, false );
			Invoke( "_EnableChannelMove", 1f );
		}
		else if( strName == _ChannelInput )
		{
			_goChannelInputLabel.SetActive( false );
		}
		else if( strName == _ChannelMoveGuild )
		{
			// Already in the guild channel, the click does nothing and the buttons stay enabled.
			if( fcSingleton<fcGuildManager>.Instance.m_IsInGuildChannel == true )
			{
				return;
			}

			fcSingleton<fcUIManager>.Instance.EnableButton( _goChannelMove, false );
			fcSingleton<fcUIManager>.Instance.EnableButton( _goChannelMoveGuild, false );
			Invoke( "_EnableChannelMove", 1f );

			SetGuildChannel( true );
		}
		else if( strName == _ChatSubmitButton )
		{
			_scChatInputScript.OnSubmit();
		}
	}

	private void _EnableChannelMove()
	{
		fcSingleton<fcUIManager>.Instance.EnableButton( _goChannelMove, true );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goChannelMoveGuild, true );
	}

	/// <summary>
	/// Empties all three lists, regardless of which one is shown.
	/// </summary>
	public void Reset()
	{
		_scTextList.Clear();
		_scGuildChatList.Clear();
		_scNoticeChatList.Clear();
	}

	public void EnableChattingButton()
	{
		// Color and toggle both follow the community access flag.
		fcSingleton<fcUIManager>.Instance.EnableButtonColor( _scMainChatButton.gameObject, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu );
		fcSingleton<fcUIManager>.Instance.EnableToggle( _scMainChatButton.gameObject, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu );
	}
	#endregion Event
}
