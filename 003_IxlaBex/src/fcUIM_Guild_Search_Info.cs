/*
 * Defines the data for one guild search result and the row component that displays it. Awake
 * registers the visit button and finds the labels. SetData fills them from a
 * fcUIM_Guild_GuildInfoData, which must be set before a visit click because the click reads _data.
 * A visit click is ignored within 1 second of the previous one. For the player's own guild it
 * opens the guild info screen directly; for any other guild it requests that guild's info from the
 * server. Both branches then close the input UI.
 */
using UnityEngine;
using System;

public class fcUIM_Guild_GuildInfoData
{
    public ulong _ulGuildNo;
    public string _strGuildName;
    public int _iMemberCount;
    /// <summary>
    /// Compared against fcE_GUILD_JOIN_TYPE.Confirm in SetData to choose the quick-join text.
    /// </summary>
    public int _iJoinState;
    public int m_iLevel;
    public int m_iLimit_level;
    public fcUIM_Guild_GuildInfoData(ulong GuildNo, string GuildName, int MemberCount, int JoinState, int iLevel, int iLimit_level)
    {
        _ulGuildNo = GuildNo;
        _strGuildName = GuildName;
        _iMemberCount = MemberCount;
        _iJoinState = JoinState;
        m_iLevel = iLevel;
        m_iLimit_level = iLimit_level;
    }
}

public class fcUIM_Guild_Search_Info : fcUIScene
{
    //--------------------------------------------------
    const string _strGuildBtnVisit = "BTN_GuildVisit";

    fcUIM_Guild_GuildInfoData _data;

    UILabel _scGuildMember;         
    UILabel _scGuildMemberCount;

    UILabel _scGuildQuickJoin;     
    UILabel _scGuildQuickJoinState;

    UILabel _scGuildName;

	/// <summary>
	/// Starts at DateTime.MinValue, so the first visit click always passes the 1-second check.
	/// </summary>
	System.DateTime _RequestTime;
    
    public fcUIM_Guild_GuildInfoData p_Data
    {
        get { return _data; }
        set { _data = value; }
    }
    void Awake()
    {
        GameObject goGuildBtnVisit = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnVisit);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goGuildBtnVisit, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_GuildVisit"));
 
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_GuildMember", ref _scGuildMember);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_GuildMemberLabel", ref _scGuildMemberCount);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_GuildQuickJoin", ref _scGuildQuickJoin);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_GuildQuickJoinLabel", ref _scGuildQuickJoinState);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_MemberName", ref _scGuildName);

        _scGuildMemberCount.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_MemberCount");
        _scGuildQuickJoinState.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_QuickJoinState");
    }
    void Start()
    {
        
    }
    public void SetData(object data)
    {
        // The as-cast gives null for any other type, and the next line then throws
        // NullReferenceException.
        _data = data as fcUIM_Guild_GuildInfoData;
        // The denominator is the fixed 50 in this line, not a value from the data; 12 members
        // display as "12 / 50".
        _scGuildMember.text = _data._iMemberCount.ToString() + " / " + 50.ToString();

        _scGuildName.text = "Lv." + _data.m_iLevel.ToString() + " " + _data._strGuildName;
        // Only the Confirm join type shows the "impossible" quick-join text; every other value
        // shows the "possible" text.
        if (_data._iJoinState == (int)fcE_GUILD_JOIN_TYPE.Confirm)
        {
            _scGuildQuickJoin.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_QuickJoinImpossibility");
        }
        else
        {
            _scGuildQuickJoin.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_QuickJoinPossibility");
        }

        // The level limit is appended after the join text; a limit of 15 adds " / Lv.15".
        _scGuildQuickJoin.text += " / Lv." + _data.m_iLimit_level.ToString();

    }

    void Event_Click(string strObjectName)
    {
        if (strObjectName == _strGuildBtnVisit)
        {
			// Example: after a click at 10:00:00.0, a click at 10:00:00.6 is dropped, and the
			// timestamp is only refreshed when a click passes.
			if ((DateTime.Now - _RequestTime).TotalSeconds < 1)
				return;

			_RequestTime = DateTime.Now;

            // For the player's own guild no request is sent: the visit guild number is reset to 0
            // and the Guild UI switches to its Info part.
            if (_data._ulGuildNo == fcSingleton<fcGuildManager>.Instance._ulGuildNo)
            {
                fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo = 0;
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_UI_TYPE.Guild, (int)fcE_GUILD_PART.Info);
            }
            else
            {
                // The ulong guild number is cast to long for the request; values above
                // long.MaxValue wrap to negative.
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.GetGuildInfoReq((long)_data._ulGuildNo);
            }

            // Runs after either branch, so the input UI closes whether or not a request was sent.
            fcSingleton<fcUIManager>.Instance.CloseInputUI();
        }

    }
}
