/*
 * Drives one row of a guild member list. Awake finds the row's buttons, labels and sprites by name
 * once. SetData then fills them from a member record and decides which buttons to show. That
 * choice depends on the guild UI part, on whether the row is the local player (matched by
 * nickname), on the local player's grade, and on whether another guild is being visited
 * (m_VisitGuildNo nonzero). Event_Click maps a clicked button name to a visit, an expel or leave
 * prompt, or a grade change, and the confirmation callbacks send guild packets with the row's
 * account number. SetData must follow Awake, because it writes to the components Awake looks up.
 */
using System;
using UnityEngine;

public class fcUIM_Guild_Member_Info : MonoBehaviour 
{
	/// <summary>
	/// These names are passed to AddCompoent in Awake and compared in Event_Click, so the two stay
	/// in step only while both use the same string.
	/// </summary>
	static private string		_strGuildBtnVisit			= "BTN_GuildVisit";	
	static private string		_strGuildBtnOut				= "BTN_GuildOut";

	/// <summary>
	/// Set by SetData or p_Data. Event_Click, the confirmation callbacks and SetGrade all read it,
	/// so they fail on a null reference until it is set.
	/// </summary>
	fcUIM_Guild_GuildMemberData _data;	

	private	string				_strGuildBtnAppoint		= "BTN_AppointAssistantMaster";
	private string				_strGuildBtnEntrustMaster	= "BTN_EntrustMaster";
	static private  string		_strGuildBtnAssistantmasterDown  = "BTN_AssistantmasterDown";
	static private string		_strGuildAssistantmasterUp	= "BTN_AssistantmasterUp";
	
	private UILabel				_scMemberCount;
	private UILabel				_scMemberGrade;
	private UILabel				_scMemberName;

	private UILabel				_scGuildPoint;
	private UILabel				_scGuildPointCount;
	
	private GameObject			_goBtnVisit;
	private GameObject			_goBtnOut;
	
	private GameObject			_goBtnAppoint;	
	private GameObject			_goEntrustMaster;	
	private GameObject			_goBtnGradeUp;
	private GameObject			_goBtnGradeDown;
		
	private UISprite			_scLogin;
	private	UISprite			_scBG;  
	private UISprite            _scBGGuildName;
    private UISprite            _scBGGuildPoint;

	/// <summary>
	/// Copy of the guild UI part taken at the last SetData call.
	/// </summary>
	private fcE_GUILD_PART			_ePart;
	
	public fcUIM_Guild_GuildMemberData p_Data
	{
		get {return _data;}
		set {_data  = value;}
	}

	void Awake()
	{		
		// 버튼들
		_goBtnVisit			= fcUIEventButtonClick.AddCompoent( this.gameObject, _strGuildBtnVisit);		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnVisit, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Friend_Visit") );

		_goBtnOut			= fcUIEventButtonClick.AddCompoent( this.gameObject, _strGuildBtnOut);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnOut, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Out") );
		// The leave/expel button starts hidden, and SetData decides per row whether to show it.
		// The grade buttons below also start hidden, leaving only SetGrade to reveal them.
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, false);
		
		_goBtnAppoint		= fcUIEventButtonClick.AddCompoent( this.gameObject, _strGuildBtnAppoint);
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnAppoint, false);

		_goEntrustMaster	= fcUIEventButtonClick.AddCompoent( this.gameObject, _strGuildBtnEntrustMaster);
		fcSingleton<fcUIManager>.Instance.SetActive(_goEntrustMaster, false);

		_goBtnGradeUp		= fcUIEventButtonClick.AddCompoent( this.gameObject, _strGuildAssistantmasterUp);
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeUp, false);
		_goBtnGradeDown		= fcUIEventButtonClick.AddCompoent( this.gameObject, _strGuildBtnAssistantmasterDown);
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeDown, false);

		// 라벨들
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_MemberName", ref _scMemberName, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_MemberCount", ref _scMemberCount, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_MemberGrade", ref _scMemberGrade, false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "Icon_Useron", ref _scLogin, false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_Point", ref _scGuildPoint, false);
		_scGuildPoint.text = fcSingleton<fcGameText>.Instance.GetText ("UI_Label_Guild_Point");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_Pointcount", ref _scGuildPointCount, false);
		
		// 배경 & label 

		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "BG", ref _scBG, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "BG_GuildName", ref _scBGGuildName, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "BG_GuildPoint", ref _scBGGuildPoint, false);
	}
	
	// Use this for initialization
	void Start () 
	{	
				
	}

	public void SetData(object data)
	{
		// A non-null object of another type throws InvalidCastException here. A null leaves _data
		// null, and the next line then throws.
		_data       = (fcUIM_Guild_GuildMemberData)data;
	
		// For example, level 12 and name Ari give "Lv.12 Ari".
		_scMemberName.text           = "Lv." + _data._iLevel.ToString ()  + " " +  _data._strName;
		
		// Runs before the part switch because it handles the grade buttons on its own. The switch
		// only touches the visit and leave/expel buttons.
		SetGrade(_data._iGrade);
		
		_scMemberCount.text         = _data._Number.ToString();

		_ePart = fcUIManager.m_GuildUI.p_ePart;

		switch(_ePart)
		{
			case fcE_GUILD_PART.Info :
				// Info part: the button is hidden first, so only the branches below can reveal it.
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, false);
				
				// On the player's own row, non-masters get a leave button labelled with the leave
				// text. A master gets none, and visiting oneself is hidden.
				if(_data._strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
				{
					if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade != (int)fcE_GUILD_MEMBER_GRADE.Master)
					{
						fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnOut, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_OutMember"));
						fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, true);
					}
					fcSingleton<fcUIManager>.Instance.SetActive(_goBtnVisit, false);
				}		
				else if(fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo == 0)
				{
					// In the player's own guild, other rows can be visited. A master may expel
					// anyone, a staff member may expel only Normal members, and other grades keep
					// the button hidden from the first step.
					fcSingleton<fcUIManager>.Instance.SetActive(_goBtnVisit, true);

					if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master)
					{
						fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnOut, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Out"));
						fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, true);
						
					} else if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
					{
						if(_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal)
						{
							fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnOut,fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Out"));
							
							fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, true); 
						} else {
							fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, false);
						}		
					}

				} else {
					// While visiting another guild, only the visit button appears.
					fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, false);
					fcSingleton<fcUIManager>.Instance.SetActive(_goBtnVisit, true);					
				}
				break;

			case fcE_GUILD_PART.Managment :
				// Managment part: both buttons are hidden first. The expel button returns on other
				// members' rows for a master, or for staff viewing a Normal member.
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnVisit, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, false);
				
				if(_data._strName != fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
				{
					if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master ||
						(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff && _data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal))
					{
							
						fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnOut,fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Out"));
						
						fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, true); 

					}
				}
				break;

			case fcE_GUILD_PART.Request :
				// Request part: every row but the player's own shows the button, keeping whatever
				// label it already has.
				if(_data._strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, false);
				} else 
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_goBtnOut, true);
				}
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnVisit, false);
				break;
		}
	
		// Offline rows show one sprite when the last time is more than seven days before the local
		// clock, and another otherwise. For example, 8.5 days gives 8.5 > 7 and
		// "UI_Friend_CardUserOut", while exactly 7.0 days gives "UI_Friend_CardUserOff". Online
		// rows keep their current sprite.
		if(_data._bOnline == false)
		{
			if((System.DateTime.Now - _data._dtTime).TotalDays > 7)
			{
				_scLogin.spriteName = "UI_Friend_CardUserOut";
			} else {
				_scLogin.spriteName = "UI_Friend_CardUserOff";
			
			}
		}

		if(_data._strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
		{
			// The player's own row is tinted warm. For example, 223/255 ≈ 0.875 and 188/255 ≈
			// 0.737. Other rows are not reset to a default colour.
			_scBG.color             = new Color((float)(255.0f/255.0f), (float)(223.0f/255.0f), (float)(188.0f/255.0f), 1.0f);
            _scBGGuildName.color    = new Color((float)(255.0f/255.0f), (float)(208.0f/255.0f), (float)(148.0f/255.0f), 1.0f);
            _scBGGuildPoint.color   = new Color((float)(255.0f/255.0f), (float)(223.0f/255.0f), (float)(188.0f/255.0f), 1.0f);
		}

		_scGuildPointCount.text = _data.m_iPoint.ToString();
	}

	public void UpdateState()
	{
		
	}
	
	/// <summary>
	/// Receives the name of the clicked button and compares it against the button-name strings to
	/// choose the action.
	/// </summary>
	void Event_Click(string strName)
	{
		if( strName == _strGuildBtnVisit)
		{
			// Builds a friend-info record for the visit screen. Photo, login, honour and help
			// fields are cleared because only level and name come from the guild row.
			fcUIM_Friend_FriendInfoData cData  = new fcUIM_Friend_FriendInfoData();
			cData.m_iLevel		= _data._iLevel;
			cData.m_strName  	= _data._strName;
			cData.m_strPhotoName = string.Empty;
			cData.m_bLogin		= false;
			cData.m_bCanHonor	= false;
			cData.m_bCanHelp	= false;
			// Guild details come from the visited guild when one is open, otherwise from the
			// player's own guild. The guild number is cast from ulong to long.
			if (fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo != 0)
			{
				cData.m_strGuildName	= fcSingleton<fcGuildManager>.Instance.m_cVisitGuildInfo._strName;
				cData.m_iGuildRanking	= fcSingleton<fcGuildManager>.Instance.m_cVisitGuildInfo.m_iRanking;
				cData.m_lGuildNo		= (long)fcSingleton<fcGuildManager>.Instance.m_cVisitGuildInfo._ulNo;
			} else {
				cData.m_strGuildName = fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName;
				cData.m_iGuildRanking = fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iRanking;
				cData.m_lGuildNo		= (long)fcSingleton<fcGuildManager>.Instance._cGuildInfo._ulNo;

			}
			cData.m_PrevUI		= (int)fcE_UI_TYPE.Guild;
			
			fcUIManager.m_VisitUI.GoToVisit(cData);
			
			// Clears the guild part after handing over to the visit screen.
			fcUIManager.m_GuildUI.p_ePart = fcE_GUILD_PART.none;
			
		} 
		else if( strName == _strGuildBtnOut)
		{
			// A master, or staff on someone else's row, gets an OK/Cancel expel prompt with {name}
			// filled in. Anyone else pressing the button gets the typed leave prompt, which
			// ConfirmGuildLeave checks.
			if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master ||
				(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff &&
					_data._strName != fcSingleton<fcPlayerInfo>.Instance.m_strNickName))
			{
				string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_ExpelMember");
				strMsg = strMsg.Replace("{name}", _data._strName);
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmExpelMember);
			} else {
				fcSingleton<fcUIManager>.Instance.ShowInputUI(fcSingleton<fcGameText>.Instance.GetText("Guild_Leave_Msg"), ConfirmGuildLeave, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_OutMember"));
			}
		}
		else if(strName == _strGuildAssistantmasterUp)
		{
			// Only a master can promote. A Normal member is offered staff rank, and a staff member
			// is offered the master handover.
			if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master)
			{
				string strMsg = string.Empty;

				if(_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal)
				{
					// Caps staff at three. With three staff already, GetStaffCount() returns 3,
					// and 3 >= 3 shows the failure box and stops.
					if(fcSingleton<fcGuildManager>.Instance.GetStaffCount() >= 3)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade_Staff_Failed"), fcE_MESSAGEBOX_TYPE.OK);
						return;
					}

					strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade_Staff");
	
				} else if( _data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
				{
					strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade_Master");
				}
				
				strMsg = strMsg.Replace("{name}", _data._strName);
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, GradeUp);
			}

		} else if(strName == _strGuildBtnAssistantmasterDown)
		{
			// Demotion is offered only to a master acting on a staff row.
			if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master &&
				_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
			{
				string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade_Normal");
				
				strMsg = strMsg.Replace("{name}", _data._strName);
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, GradeDown);
			}

		}
	
	}
	
	
	/// <summary>
	/// Left-pads a one-character string to two characters. For example, "7" becomes "07", "12" is
	/// returned unchanged, and an empty string becomes "0". A null argument throws on Length.
	/// </summary>
	public string ConvertDateTime(string Date)
	{
		if(Date.Length < 2)
		{
			return "0" + Date;
		} else {
			return Date;		
		}		
	}
	
	/// <summary>
	/// The typed text must equal the leave label text exactly, by case-sensitive string comparison.
	/// Only then is the leave request sent and the input UI closed. A mismatch shows an error box
	/// and leaves the input UI open from here.
	/// </summary>
	void ConfirmGuildLeave( string str)
	{
		if( str == fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_OutMember") )
		{			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_LeaveGuildReq();
			
			fcSingleton<fcUIManager>.Instance.CloseInputUI();
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("WrongIntpuKeyword"), fcE_MESSAGEBOX_TYPE.OK);
		}
	}

	/// <summary>
	/// Only OK sends the expel request, with the row's account number cast from ulong to long.
	/// </summary>
	void ConfirmExpelMember(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{

		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_ExpelFromGuildReq((long)_data._ulAccountNo);
		}
	}

	/// <summary>
	/// A Normal member is promoted to staff after one OK. Handing master to a staff member asks
	/// again through GradeUp2, so that change needs two OKs.
	/// </summary>
	void GradeUp(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			if(_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_PromoteGuildGradeReq((long)_data._ulAccountNo, (int)fcE_GUILD_MEMBER_GRADE.Staff);
			} else if( _data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
			{
				string strMsg = string.Empty;
			

				strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade_Master2");
				strMsg = strMsg.Replace("{name}", _data._strName);
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, GradeUp2);
			}
		}
	}

	void GradeUp2(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_PromoteGuildGradeReq((long)_data._ulAccountNo, (int)fcE_GUILD_MEMBER_GRADE.Master);
		}
	}

	/// <summary>
	/// Checks the grade again at confirmation time and sends the demotion to Normal only for a
	/// staff row.
	/// </summary>
	void GradeDown(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			if(_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_PromoteGuildGradeReq((long)_data._ulAccountNo, (int)fcE_GUILD_MEMBER_GRADE.Normal);
			}
		}

	}

	/// <summary>
	/// Writes the grade into _data, so _data must already be set. Both grade buttons are hidden,
	/// then shown only when the local player is master, not visiting another guild, and not on
	/// their own row. A Normal row gets promote only, a staff row gets promote and demote, and any
	/// other grade gets neither.
	/// </summary>
	public void SetGrade(int Grade)
	{
		_data._iGrade = Grade;
		
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeUp, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeDown, false);

		_scMemberGrade.text         = fcGAME_TYPE.GetGuildGradeName((fcE_GUILD_MEMBER_GRADE)(Grade));
				
		// 내가 길드장이다. 타인의  계급 설정가능
		if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master &&
			fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo == 0 &&  _data._strName != fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
		{
			if(_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeUp, true);
			} else if(_data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeUp, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_goBtnGradeDown, true);
			}
		} 
	}

}
