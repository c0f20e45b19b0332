/*
 * Handles guild replies from the server: guild details, member lists sent over one or more
 * packets, guild creation, guild search pages, join requests and guild invitations. Each class
 * parses its IxlaBex ack in SetData. Guild info, member lists and search results are written into
 * fcGuildManager right there, in SetData. Update runs afterwards to show messages or switch the
 * guild screen, and always returns false. Data for the player's own guild is kept apart from data
 * for a visited guild; which one is filled depends on whether the received guild number matches
 * fcGuildManager's _ulGuildNo.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using UnityEngine;
using IxlaBex;


public class fcGM_Net_GetGuildInfoAck : fcGameMessage
{
    //길드 정보 가져오기
    private bool _myGuild;
    /// <summary>
    /// Result code. SetData stores guild data only when it is 0. Update shows Guild_Not_Exist for 1
    /// and FailedMessage for any other non-zero value.
    /// </summary>
    private byte _byResult = 0;

    public fcGM_Net_GetGuildInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        GetGuildInfoAck _ack = new GetGuildInfoAck();
        _ack.ByteToPacket(pData);

        _byResult = _ack.result;
	
        // On a non-zero result nothing is stored, so the managers keep whatever guild data they
        // held before.
        if(_byResult != 0)
            return;

        string notice = fcNetManager.ConvertString(_ack.guild_info.notice);
        string name = fcNetManager.ConvertString(_ack.guild_info.public_info.name);
        string master_name = fcNetManager.ConvertString(_ack.guild_info.public_info.master_name);
        string intro = fcNetManager.ConvertString(_ack.guild_info.public_info.introduction);
        // True only when the received guild number equals the player's own guild number. This
        // decides whether _cGuildInfo or the visit info is filled, and the flag is also passed
        // into SetGuildInfo.
        _myGuild = fcGuildManager.Instance._ulGuildNo == (ulong)_ack.guild_info.public_info.no ? true : false;
		
        if (_myGuild)
        {
            fcGuildManager.Instance._cGuildInfo.SetGuildInfo(notice, (ulong)_ack.guild_info.public_info.no, name, _ack.guild_info.public_info.level, 
                _ack.guild_info.public_info.member_count, master_name, intro, _ack.guild_info.public_info.join_type, 
                _myGuild, _ack.guild_info.public_info.limit_level, _ack.guild_info.point,
                _ack.guild_info.public_info.ranking, _ack.guild_info.public_info.planet_grade, _ack.guild_info.public_info.planet_index,_ack.guild_info.public_info.raid_expire_sec);
        }
        else
        {
            // The visited guild's number is recorded in m_VisitGuildNo alongside its info.
            // fcGM_Net_GetGuildMemberListAck writes the same field for visited member lists.
            fcGuildManager.Instance.m_VisitGuildNo = _ack.guild_info.public_info.no;
            fcGuildManager.Instance.m_cVisitGuildInfo.SetGuildInfo(notice, (ulong)_ack.guild_info.public_info.no, name, _ack.guild_info.public_info.level, 
                _ack.guild_info.public_info.member_count, master_name, intro, _ack.guild_info.public_info.join_type, 
                _myGuild, _ack.guild_info.public_info.limit_level, _ack.guild_info.point,
                _ack.guild_info.public_info.ranking, _ack.guild_info.public_info.planet_grade, _ack.guild_info.public_info.planet_index,_ack.guild_info.public_info.raid_expire_sec);
        }
    }

    /// <summary>
    /// Logs the reply, then handles the error codes. On success, if scene level 2 is loaded and the
    /// guild UI is showing the visit-member part, it switches that screen to the GUILD_INFO part.
    /// In every other state the data simply stays stored with no screen change.
    /// </summary>
    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGuildInfoAck");

        if (_byResult == 1)
        {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Not_Exist"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
            return false;
        }
        else if (_byResult != 0)
        {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
            return false;
        }

        // 방문 길드원 UI
        if (fcUIManager.m_GuildUI != null &&
            (Application.loadedLevel == 2 && fcUIManager.Instance.m_iCurUI == (int)eGBL.Scene_UI.GUILD_UI_IDX &&
            fcUIManager.Instance.p_iPart == (int)eGBL.GuildUI_UIPart.VISIT_GUILD_MEMBER))
            fcUIManager.Instance.ChangeScene((int)eGBL.Scene_UI.GUILD_UI_IDX, (int)eGBL.GuildUI_UIPart.GUILD_INFO);

        return false;
    }
}


public class fcGM_Net_GetGuildMemberListAck : fcGameMessage
{
    /// <summary>
    /// Set for each packet by comparing its guild_no with the player's guild number. It decides
    /// which member list receives the entries and is copied into _bMyGuildInfo.
    /// </summary>
    private bool is_my_guild;
    /// <summary>
    /// Packet sequence. A value of 0 resets the target member list before adding, and 255 lets
    /// Update refresh the guild screen.
    /// </summary>
    private int _sequence;

    public fcGM_Net_GetGuildMemberListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        GetGuildMemberListAck _ack = new GetGuildMemberListAck();
        _ack.ByteToPacket(pData);

        is_my_guild = (long)fcGuildManager.Instance._ulGuildNo == _ack.guild_no ? true : false;
        _sequence = _ack.sequence;

        if (is_my_guild)
        {
            // Receiving the own guild's member list marks the player as joined.
            fcGuildManager.Instance._JoinGuild = true;

            if (_sequence == 0)
            {
                fcGuildManager.Instance.GuildMemberReset();
            }
        }
        else
        {
            fcUIM_Guild_GuildMemberData[] visitMemberInfo = fcGuildManager.Instance.GetVisitGuildMember();

            bool bReset = false;

            // If any stored visit member has a different guild number, the list is reset. This
            // keeps members of a previously visited guild from mixing with the new one, even when
            // the packet's sequence is not 0.
            foreach (fcUIM_Guild_GuildMemberData item in visitMemberInfo)
            {
                if((long)item.m_GuildNo != _ack.guild_no)
                {
                    bReset = true;
                    break;
                }
            }

            if (_sequence == 0 || bReset)
            {
                fcGuildManager.Instance.VisitGuildMemberReset();
            }

            fcGuildManager.Instance.m_VisitGuildNo = _ack.guild_no; 
        }

        fcGuildManager.Instance._bMyGuildInfo = is_my_guild;

        string strName = string.Empty;

        for (int i = 0; i < _ack.member_count; i++)
        {
            strName = fcNetManager.ConvertString(_ack.member_infos[i].name);

            // The player's grade is taken from the member entry whose name equals the player's
            // nickname. The match is by name, not by account number.
            if (is_my_guild && fcPlayerInfo.Instance.m_strNickName == strName)
            {
                fcGuildManager.Instance.m_iMyGrade = _ack.member_infos[i].grade;
            }

            if (is_my_guild)
            {
                // i + 1 is the entry's position within this packet, counted from 1.
                fcGuildManager.Instance.AddGuildMemberData(new fcUIM_Guild_GuildMemberData((ulong)_ack.member_infos[i].account_no, strName, _ack.member_infos[i].level, _ack.member_infos[i].grade, fcNetManager.ConvertString(_ack.member_infos[i].buddy_message), _ack.member_infos[i].is_online, (ulong)_ack.member_infos[i].time_seconds_after_disconnect, i + 1, (ulong)_ack.guild_no, _ack.member_infos[i].point));
            }
            else
            {
                fcGuildManager.Instance.AddVisitGuildMemberData(new fcUIM_Guild_GuildMemberData((ulong)_ack.member_infos[i].account_no, strName, _ack.member_infos[i].level, _ack.member_infos[i].grade, fcNetManager.ConvertString(_ack.member_infos[i].buddy_message), _ack.member_infos[i].is_online, (ulong)_ack.member_infos[i].time_seconds_after_disconnect, i + 1, (ulong)_ack.guild_no, _ack.member_infos[i].point));
            }
        }
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGuildMemberListAck");

        // Only the sequence-255 packet goes on to the UI, so the screen refresh happens once,
        // after the earlier packets have filled the list.
        if (_sequence != 255)
            return false;

        if (!_CheckGuildUI())
            return false;

        fcUIManager.Instance.ChangeScene((int)eGBL.Scene_UI.GUILD_UI_IDX, (int)eGBL.GuildUI_UIPart.GUILD_INFO);
        fcUIManager.m_GuildUI.p_scGuildInfo.SetGuildInfo();
        fcUIManager.m_GuildUI.p_scGuildInfo.UpdateGuildMember();

        // Clearing p_bShowGuildUI after the switch makes _CheckGuildUI reject the main-UI path for
        // later member lists until the flag is set again.
        fcUIManager.m_MainUI.p_bShowGuildUI = false;

        return false;
    }

    /// <summary>
    /// Allows the refresh only when scene level 2 is loaded and one of two cases holds. Either the
    /// guild UI is current, in any part, or the main UI is current with p_bShowGuildUI set and the
    /// part is VISIT_GUILD_MEMBER, GUILD_SEARCH or GUILD_MAIN.
    /// </summary>
    private bool _CheckGuildUI()
    {
        //메인접속시
        if (Application.loadedLevel != 2)
            return false;
        //길드화면이 아닐경우 
        if (fcUIManager.Instance.m_iCurUI != (int)eGBL.Scene_UI.GUILD_UI_IDX && fcUIManager.Instance.m_iCurUI != (int)eGBL.Scene_UI.MAIN_UI_IDX)
            return false;
        if (fcUIManager.Instance.m_iCurUI == (int)eGBL.Scene_UI.MAIN_UI_IDX)
        {
            if ((fcUIManager.Instance.p_iPart != (int)eGBL.GuildUI_UIPart.VISIT_GUILD_MEMBER && 
                fcUIManager.Instance.p_iPart != (int)eGBL.GuildUI_UIPart.GUILD_SEARCH && 
                fcUIManager.Instance.p_iPart != (int)eGBL.GuildUI_UIPart.GUILD_MAIN) || 
                !fcUIManager.m_MainUI.p_bShowGuildUI)
                return false;
        }

        return true;
    }
}


public class fcGM_Net_CreateGuildAck : fcGameMessage
{
    //길드 생성 받음
    private int _iResult;
    /// <summary>
    /// Player gold after creation, as sent by the server. On success it replaces the stored gold
    /// outright; nothing is subtracted on the client.
    /// </summary>
    private int _resultGold;
    private ulong _ulGuildNo;

    public fcGM_Net_CreateGuildAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        CreateGuildAck _ack = new CreateGuildAck();
        _ack.ByteToPacket(pData);
        _iResult = _ack.result;
        _resultGold = _ack.result_gold;
        _ulGuildNo = (ulong)_ack.guild_no;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_CreateGuildAck");
        switch (_iResult)
        {
            // Success stores the new guild number, sets the player's grade to 2 and registers the
            // player with guild chat. Results 2, 4 and 20 have their own messages, and any other
            // code shows FailedMessage.
            case 0:
                fcPlayerInfo.Instance.m_BaseData.m_iGold = _resultGold;
                fcUIManager.m_InfoUI.SetGold(_resultGold);
                fcGuildManager.Instance._ulGuildNo = _ulGuildNo;
                fcGuildManager.Instance.m_iMyGrade = 2;
                fcNetManager.Instance.m_PacketHandler_Chat.Packet_RegisterGuildPlayerChatReq();
                break;
            case 2:
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Create_Faile_Name"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
            case 4:
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Create_Request"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
            case 20: //이름에 금칙어가 포함인된경우
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Create_Wrong_Name"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
            default:
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
        }
        return false;
    }
}


public class fcGM_Net_GetGuildListAck : fcGameMessage
{
    //길드 검색
    int _GuildCount = 0;

    /// <summary>
    /// Packet sequence. A value of 0 starts a new result set, and 255 triggers the search screen
    /// refresh.
    /// </summary>
    int _sequence;
    public fcGM_Net_GetGuildListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        GetGuildListAck _ack = new GetGuildListAck();
        _ack.ByteToPacket(pData);
        _GuildCount = _ack.guild_count;
        _sequence = _ack.sequence;

        // On the first packet, NextGuildList runs before GuildListClear empties the stored list.
        // Later packets append to that list.
        if (_sequence == 0)
        {
            fcGuildManager.Instance.NextGuildList();
            fcGuildManager.Instance.GuildListClear();
        }

        for (int i = 0; i < _GuildCount; i++)
        {
            // Null entries within guild_count are skipped rather than stored.
            if (_ack.guild_infos[i] == null)
                continue;

            fcGuildManager.Instance.AddGuildListData(new fcUIM_Guild_GuildInfoData((ulong)_ack.guild_infos[i].no, fcNetManager.ConvertString(_ack.guild_infos[i].name), _ack.guild_infos[i].member_count, _ack.guild_infos[i].join_type, _ack.guild_infos[i].level, _ack.guild_infos[i].limit_level));
        }
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGuildListAck");

        if (fcUIManager.m_GuildUI != null)
        {
            // The refresh happens only for the sequence-255 packet, and only while the guild
            // search part is open on scene level 2. Otherwise the list stays stored for later
            // display.
            if (_sequence == 255 &&
                Application.loadedLevel == 2 && fcUIManager.Instance.m_iCurUI == (int)eGBL.Scene_UI.GUILD_UI_IDX
                && fcUIManager.Instance.p_iPart == (int)eGBL.GuildUI_UIPart.GUILD_SEARCH)
            {
                fcUIManager.m_GuildUI.p_scGuildSearch.UpdatePage();
                fcUIManager.m_GuildUI.p_scGuildSearch.UpdateGuildList();
            }
        }
        return false;
    }
}

public class fcGM_Net_RequestToJoinGuildAck : fcGameMessage
{
    //길드 가입신청 결과
    public byte _bresult;
	public int _iTime;

    public fcGM_Net_RequestToJoinGuildAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        RequestToJoinGuildAck _ack = new RequestToJoinGuildAck();
        _ack.ByteToPacket(pData);
        _bresult = _ack.result;
        // Minutes until joining is allowed again; only result 11 reads it.
        _iTime = _ack.guild_join_limit_min;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_RequestToJoinGuildAck");

        switch (_bresult)
        {
            case 0:   //신청성공
                // On success, the join button is hidden only if the guild info part is open.
                // Results 6 and 2 share one failure message.
                if (Application.loadedLevel == 2 && fcUIManager.Instance.m_iCurUI == (int)eGBL.Scene_UI.GUILD_UI_IDX && fcUIManager.Instance.p_iPart == (int)eGBL.GuildUI_UIPart.GUILD_INFO)
                {
                    fcUIManager.m_GuildUI.p_scGuildInfo.ShowRequestBtn(false); //가입버튼 가린다
                }
                break;
            case 6:  //이미 신청했음
            case 2:  //실패때리니까 이리오셈
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Join_Request_Faile"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false); //신청접수에 실패했습니다.
                break;
            case 8:  //레벨 낮음
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Join_Level"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
            case 11: //가입 제한 시간
                string text = fcGameText.Instance.GetText("Guild_Limit_One_Day");
                // A wait of zero or less is raised to 1 minute, so the message never shows zero or
                // a negative time. The span is then split into parts for GetTimeString; for
                // example, 90 minutes gives roughly 0 days, 1 hour and 30 minutes.
                if (_iTime <= 0)
                {
                    _iTime = 1;
                }

                DateTime now = DateTime.Now.AddMinutes(_iTime);
                TimeSpan span1 = now - DateTime.Now;

                text = fcGameText.Instance.GetTimeString(text, span1.Days, span1.Hours, span1.Minutes, span1.Seconds);

                fcUIManager.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
            default:  //실패때리니까 이리오셈
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
                break;
        }

        return false;
    }

}


public class fcGM_Net_InviteToGuildAck : fcGameMessage
{
    public fcGM_Net_InviteToGuildAck()
    {
    }

    /// <summary>
    /// The reply carries nothing the client reads; Update only logs it.
    /// </summary>
    public override void SetData(byte[] pData)
    {
    }


    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_InviteToGuildAck");
        return false;
    }
}
