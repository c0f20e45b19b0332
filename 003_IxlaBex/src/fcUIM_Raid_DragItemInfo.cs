/*
 * Fills one row of a ranking list from a fcUIM_RankingData and handles the row's visit button and
 * guild icon. Awake finds the child labels and sprites and must run before SetData, which reads
 * them. SetData keeps the record and picks a guild layout for the Raid_Guild, PVP_Guild and
 * Guild_Level types or a player layout for every other type. Event_Click uses the same split when
 * the visit button is pressed. Pressing and releasing the guild icon shows and closes a tooltip
 * with the guild name, and GetGuildNo lets the ranking panel find a row by its guild number.
 */
using UnityEngine;

public class fcUIM_Raid_DragItemInfo : MonoBehaviour
{
	//-------------------------------
	//	CONST
	//-------------------------------
	private const string _VisitButton = "VisitBtn";
	private const string _GuildIcon = "GuildIcon";


	//-------------------------------
	//	Private Variables
	//-------------------------------
	private fcUIM_RankingData _data;
	private UILabel	_scRanking;
	private UILabel	_scName;
	private UILabel _scScore;	
	private GameObject _goIcon;		
	private GameObject _goVisitBtn;		
	private UISprite _scRankingInfo;	
	private UISprite _scGuildIcon;


	/// <summary>
	/// Frame drawn over the player photo. Awake hides it, and SetData shows it only for player rows
	/// where dark raid content is open and the reward grade is above 1. Its depth also sets the
	/// photo's depth.
	/// </summary>
	private UISprite		_spIconFrame;

	//=============================================
	//	Mono Functions 
	//	1. Awake()
	//=============================================

	/// <summary>
	/// Awake()
	/// </summary>
	void Awake()
	{
		// Adds click handling to the VisitBtn child. Event_Click is given a child name and acts
		// only when it matches _VisitButton.
		_goVisitBtn = fcUIEventButtonClick.AddCompoent(gameObject, _VisitButton, true, null);
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Icon");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Rank", ref _scRanking, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Name", ref _scName, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Score", ref _scScore, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "RankIcon", ref _scRankingInfo, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, _GuildIcon, ref _scGuildIcon, false);
		// Adds press and release handling to the guild icon child; Event_MouseButtonPress acts
		// only when the name matches _GuildIcon.
		fcUIEventButtonPressUP.AddCompoent(gameObject, _GuildIcon, true, null);
		// The guild icon starts visible only when guild content is open for the player. SetData
		// narrows this further for each row.
		fcSingleton<fcUIManager>.Instance.SetActive(_scGuildIcon.gameObject, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goVisitBtn, fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_Normal"));

		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "IconFrame", ref _spIconFrame, false);
		// Stays hidden until SetData decides per row whether the frame applies.
		_spIconFrame.gameObject.SetActive(false);
	}

	
	//=============================================
	//	Event Functions 
	//	1. SetData()
	//	2. Event_Click()
	//	3. Event_MouseButtonPress()
	//	4. Event_MouseButtonUp()
	//=============================================

	/// <summary>
	/// SetData()
	/// </summary>
	public void SetData(fcUIM_RankingData data)
	{
		_data = data;
		_scRanking.text = _data.m_iRanking.ToString();
		// Ranks below 4 get a rank sprite named from the number, so rank 2 uses "Rank2". Higher
		// ranks hide the sprite.
		if (_data.m_iRanking < 4)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scRankingInfo.gameObject, true);
			_scRankingInfo.spriteName = "Rank" + _data.m_iRanking.ToString();
		}			
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scRankingInfo.gameObject, false);
		}
		
		if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild)
		{
			fcSingleton<fcUIManager>.Instance.SetGuildIcon(_scGuildIcon, _data.m_iGuildRanking, (long)_data.m_ulGuildNo);
			// With guild content open, the icon shows only when the guild name is non-empty. A
			// null name hides it the same way an empty one does.
			if (_data.m_strGuildName != null)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scGuildIcon.gameObject, ( 0 < _data.m_strGuildName.Length ));
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scGuildIcon.gameObject, false);
			}
			// Gives the icon widget a collider so it can receive the press that opens the tooltip.
			NGUITools.AddWidgetCollider(_scGuildIcon.gameObject);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scGuildIcon.gameObject, false);
		}

		if (data.m_eRankingType == fcE_RANKINGTYPE.Guild_Level)
		{
			// A Guild_Level row shows the point label, then the points between spaces; for
			// example, 1200 points gives the label followed by " 1200 ". The participant text is
			// appended further down.
			_scScore.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Point");
			_scScore.text += " " + data.m_iGuildPoit.ToString() + " ";
		}
		else
		{
			_scScore.text = fcGAME_TYPE.ConvertNumberToString(_data.m_iScore);
		}
		
		//.. 본인인 경우, 배경색, 방문 Button
		bool bMine = false;
		// Guild ranking types draw the guild emblem in the main icon slot and hide the small guild
		// icon, because the row itself stands for the guild.
		if (data.m_eRankingType == fcE_RANKINGTYPE.Raid_Guild || data.m_eRankingType == fcE_RANKINGTYPE.PVP_Guild || data.m_eRankingType == fcE_RANKINGTYPE.Guild_Level)
		{
			fcSingleton<fcUIManager>.Instance.SetGuildIcon(_goIcon, data.m_iGuildRanking, (long)data.m_ulGuildNo);
			fcSingleton<fcUIManager>.Instance.SetActive(_scGuildIcon.gameObject, false);

			_scName.text = _data.m_strGuildName;
			if (data.m_eRankingType == fcE_RANKINGTYPE.Guild_Level)
			{
				// For example, guild level 7 gives the guild name followed by " LV.7".
				_scName.text += " LV." + _data.m_iGuildLevel.ToString(); 
			}

			string strParticipant = fcSingleton<fcGameText>.Instance.GetText("Guild_WorldRaid_Participant");
			// The {Count} placeholder takes the participant number, so 12 participants puts "12"
			// into the text added after the score.
			strParticipant = strParticipant.Replace("{Count}", _data.m_iGuildParticipant.ToString());
			_scScore.text += " " + strParticipant;
			// A guild row is the player's own when its guild number equals the guild manager's
			// current guild number.
			bMine = ( _data.m_ulGuildNo == fcSingleton<fcGuildManager>.Instance._ulGuildNo );
		}
		else
		{
			// A player row reads "LV.<level> <name>"; for example, level 30 gives "LV.30 "
			// followed by the name.
			_scName.text = "LV." + _data.m_iLevel.ToString() + " " + _data.m_strName;
			if (data.m_eRankingType == fcE_RANKINGTYPE.PVP_Friend)
			{
				string strWorldRanking = fcSingleton<fcGameText>.Instance.GetText("ArenaWorldRanking");
				strWorldRanking = strWorldRanking.Replace("{n}", _data.m_iWorldRanking.ToString());
				_scName.text = _scName.text + " " + strWorldRanking;
			}
			// The player's own row is matched by comparing the row name with the player's
			// nickname.
			bMine = (_data.m_strName==fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
			GameObject pPhotoObject = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, _data.m_strIcon + ".png", true, false, false);
			if (null != pPhotoObject)
			{
				UITexture pTeature = pPhotoObject.GetComponent<UITexture>();
				if (pTeature != null)
				{
					// Set one below the frame's depth so that the frame draws on top of the photo.
					pTeature.depth = _spIconFrame.depth - 1;
				}
			}
			// The reward grade enum is compared as an int, so the frame needs a grade value of 2
			// or more.
			_spIconFrame.gameObject.SetActive(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkRaid && 1 < (int)_data.m_eDarkRaidRewardGrade);


		}

		// The player's own row hides the visit button and tints both background pieces. Other rows
		// leave the button and the colors as they are.
		if (bMine)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goVisitBtn, false);

			fcUIFlexibleSizeBG pSizeBG = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(gameObject, "BG", ref pSizeBG, false);
			if (pSizeBG != null)
			{
				// In 0–1 units this is about (1, 0.863, 0.537).
				pSizeBG.SetColor(new Color(1f, 220.0f/255.0f, 137.0f/255.0f));
			}

			fcUIFlexibleSizeBG3 pSizeBG2 = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG3>(gameObject, "UIFlexibleSizeBG3", ref pSizeBG2, false);
			if (pSizeBG2 != null)
			{
				pSizeBG2.SetColor(new Color(1f, 237.0f/255.0f, 190.0f/255.0f));
			}
		}
	}

	/// <summary>
	/// Event_Click()
	/// </summary>
	void Event_Click (string strName)
	{
		if (strName == _VisitButton)
		{
			// Guild rows open the guild screen. Every other ranking type opens the player visit
			// screen.
			if (_data.m_eRankingType == fcE_RANKINGTYPE.Raid_Guild || _data.m_eRankingType == fcE_RANKINGTYPE.PVP_Guild || _data.m_eRankingType == fcE_RANKINGTYPE.Guild_Level)
			{
				//	본인 길드인 경우 길드 메인
				if (_data.m_ulGuildNo == fcSingleton<fcGuildManager>.Instance._ulGuildNo)
				{
					// For the player's own guild, this clears m_VisitGuildNo and switches straight
					// to the Guild scene. Any other guild goes through a guild info request
					// instead.
					fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo = 0;
					fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_UI_SCENE.Guild, 3 );
				}
				else
				{
					// m_PrevUI records the scene to return to. It is Guild when that scene is
					// already open, Raid for Raid_Guild, and Mission for the other guild types.
					if (fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_SCENE.Guild)
					{
						fcSingleton<fcGuildManager>.Instance.m_PrevUI = (int)fcE_UI_SCENE.Guild;
					}
					else if ( _data.m_eRankingType == fcE_RANKINGTYPE.Raid_Guild ) { fcSingleton<fcGuildManager>.Instance.m_PrevUI = (int)fcE_UI_SCENE.Raid; }
					else if ( _data.m_eRankingType == fcE_RANKINGTYPE.DarkRaid ) { fcSingleton<fcGuildManager>.Instance.m_PrevUI = (int)fcE_UI_SCENE.DarkRaid; }
					else { fcSingleton<fcGuildManager>.Instance.m_PrevUI = (int)fcE_UI_SCENE.Mission; }

					fcUIManager.m_MainUI.p_bShowGuildUI = true;
					//.. 이전과 다른 길드인 경우,
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.GetGuildInfoReq((long)_data.m_ulGuildNo);
					fcUIManager.m_GuildUI.p_ePart = fcE_GUILD_PART.none;

				}

				// Closes the input UI in both the own-guild case and the other-guild case.
				fcSingleton<fcUIManager>.Instance.CloseInputUI();
			}
			else
			{
				// Builds a visit record from the row, with the login, honor and help flags all set
				// to false.
				fcUIM_Friend_FriendInfoData data = new fcUIM_Friend_FriendInfoData();
				data.m_iLevel = _data.m_iLevel;
				data.m_strName = _data.m_strName;
				data.m_strPhotoName = _data.m_strIcon;
				data.m_bLogin = false;
				data.m_bCanHonor = false;
				data.m_bCanHelp = false;
				// Raid and DarkRaid both visit as Raid and differ only in the scene to return to.
				// Every other type visits as PVP and returns to Mission.
				if (_data.m_eRankingType == fcE_RANKINGTYPE.Raid)
				{
					data.m_PrevUI = (int)fcE_UI_SCENE.Raid;
					data.m_eVisitType = fce_FRIEND_VISIT_TYPE.Raid;
				}
				else if ( _data.m_eRankingType == fcE_RANKINGTYPE.DarkRaid )
				{
					data.m_PrevUI = (int)fcE_UI_SCENE.DarkRaid;
					data.m_eVisitType = fce_FRIEND_VISIT_TYPE.Raid;
				}
				else
				{
					data.m_PrevUI = (int)fcE_UI_SCENE.Mission;
					data.m_eVisitType = fce_FRIEND_VISIT_TYPE.PVP;
				}
				
				data.m_strGuildName = _data.m_strGuildName;
				data.m_iGuildRanking = _data.m_iGuildRanking;
				data.m_lGuildNo = (long)_data.m_ulGuildNo;
				
				fcUIManager.m_VisitUI.GoToVisit(data);
			}
		}
	}

	/// <summary>
	/// Event_MouseButtonPress()
	/// </summary>
	void Event_MouseButtonPress (string strName)
	{
		if (strName == _GuildIcon)
		{	
			if ( _data.m_strGuildName.Length > 0 ) 
			{
				string strTxt = fcSingleton<fcGameText>.Instance.GetText("Guild_ToolTip");
				strTxt = strTxt.Replace("{name}", _data.m_strGuildName);
				// The {name} placeholder takes the guild name, and the tooltip is shown at
				// Vector3.zero with no anchors.
				fcSingleton<fcUIManager>.Instance.ShowTooltip(strTxt,
				                                              Vector3.zero,
				                                              fcE_TOOLTIP_ANCHOR.None,
				                                              fcE_TOOLTIP_ANCHOR.None);

			}
		}
	}		

	/// <summary>
	/// Event_MouseButtonUp()
	/// </summary>
	void Event_MouseButtonUp (string strName)
	{
		// Closes the tooltip on any release while the row has a guild name, without checking
		// strName.
		if ( _data.m_strGuildName.Length > 0 ) 
		{
			fcSingleton<fcUIManager>.Instance.CloseTooltip();
		}
	}

	//=================================
	// Get/Set Functions
	//=================================
	/// <summary>
	/// GetGuildNo()
	/// </summary>
	public ulong GetGuildNo()
	{
		// Returns 0 before SetData has stored a record. SetCameraTargetGuildItem compares this
		// value with the guild it is looking for.
		if ( _data == null ) { return 0; }
		return _data.m_ulGuildNo;
	}

}
