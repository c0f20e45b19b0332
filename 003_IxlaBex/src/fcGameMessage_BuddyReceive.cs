/*
 * Turns friend-related server replies into game state and UI changes: the result of an invite
 * through the external messaging service, the list of ids already invited, and the outcomes of
 * giving help to all friends and receiving help from all friends at once. Each class follows the
 * same two-step pattern. SetData parses the raw bytes into the matching IxlaBex ack and copies the
 * fields it needs. Update must run afterwards; it applies those fields to the friend manager,
 * player info and friend UI, and returns false. List replies can arrive in several packets, and
 * the packet with sequence 255 is where the panels are refreshed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Security;
using System.Net.Sockets;
using IxlaBex;

public class fcGM_Net_InviteKakaoBuddyAck : fcGameMessage
{
    /// <summary>
    /// Server result code. Update sends the invite message for 0, shows a limit message for 1 or 2,
    /// and does nothing for any other value.
    /// </summary>
    private int _iResult = 0;

    /// <summary>
    /// Invitee id as received. _SendExternMessage turns it into the '-'-prefixed form used by the
    /// messaging call and the invite list, while the friend manager stores it without the prefix.
    /// </summary>
    private System.Int64 _lUserID;
    /// <summary>
    /// Seconds left until another invite may be sent; only result 2 reads it.
    /// </summary>
    private System.Int64 _remainTime;

    public fcGM_Net_InviteKakaoBuddyAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_InviteKakaoBuddyAck");

        InviteKakaoBuddyAck _ack = new InviteKakaoBuddyAck();
        _ack.ByteToPacket(pData);

        _iResult = _ack.result;

        _lUserID = _ack.buddy_publisher_no;

        _remainTime = _ack.next_invite_time_left;
    }

    /// <summary>
    /// Builds the invitation text from the Kakao_InvitationMessage template by replacing {Name}
    /// with the player's nickname and {Server} with the server name. For the KAKAO service type
    /// only, it then sends the text, records the invitee and disables the entry in the invite list.
    /// GLOBAL and any other service type send nothing.
    /// </summary>
    void _SendExternMessage()
    {
        string strMsg = fcGameText.Instance.GetText("Kakao_InvitationMessage");

        strMsg = strMsg.Replace("{Name}", fcPlayerInfo.Instance.m_strNickName);
        strMsg = strMsg.Replace("{Server}", fcPlayerInfo.Instance.m_strServerName);

        fcDebug.Log("fcGM_Net_InviteKakaoBuddyAck replace - " + strMsg);

        string sendSnsID = string.Empty;

        switch (fcGameServiceInfo.SERVICE_TYPE)
        {
            case fcE_SERVICE_TYPE.KAKAO:
                {
                    // The '-' prefix matches Packet_InviteKakaoBuddyReq, which strips every '-'
                    // before parsing the id, so both ends refer to the same number.
                    sendSnsID = "-" + _lUserID;
                    fcKakaoManager.Instance.SendKakaoMessage(sendSnsID, strMsg);
                    fcFriendManager.Instance.AddInviteeMessageID(_lUserID.ToString());

                    fcUIManager.m_FriendUI.p_scInviteList.DisableInvitationUserID(sendSnsID);
                }
                break;

            case fcE_SERVICE_TYPE.GLOBAL:
                break;
        }

        
    }

    public override bool Update()
    {
        switch (_iResult)
        {
            // 請求成功
            case 0:
                _SendExternMessage();
                break;

            // 초대 기간 
            case 1:
                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Kakao_Limit_Days_31"), fcE_MESSAGEBOX_TYPE.OK);
                break;

            case 2:

                System.String sMsg = String.Empty;

                // Adding the seconds to now and then subtracting now again turns the raw count
                // into a TimeSpan split into parts. For example, 90061 seconds gives roughly 1
                // day, 1 hour, 1 minute and 1 second for the Full_Remain_Time template. That
                // result then replaces {time} in the limit message.
                DateTime _remainDT = DateTime.Now.AddSeconds(_remainTime);
                TimeSpan _ts = _remainDT - DateTime.Now;

                sMsg = fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText("Full_Remain_Time"), _ts.Days, _ts.Hours, _ts.Minutes, _ts.Seconds);

                string sMessage = fcGameText.Instance.GetText("Kakao_Limit_Count_20");

                sMessage = sMessage.Replace("{time}", sMsg);

                fcUIManager.Instance.ShowMessageBox(sMessage, fcE_MESSAGEBOX_TYPE.OK);
                break;
        }

        return false;
    }
}

public class fcGM_Net_GetInvitedListAck : fcGameMessage
{

    private int _iResult = 0;
    /// <summary>
    /// Invited ids from this one packet, as strings. Each reply gets its own message object, so the
    /// list only holds this packet's entries.
    /// </summary>
    private List<string> _listInvited = new List<string>();

    private int _iSequence = 0;

    public fcGM_Net_GetInvitedListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetInvitedListAck");

        GetInvitedListAck _ack = new GetInvitedListAck();
        _ack.ByteToPacket(pData);

        // invited_count decides how many entries of invited_list are read. A count of 0 leaves the
        // list empty, but the sequence is still recorded.
        for (int i = 0; i < _ack.invited_count; i++)
        {
            _listInvited.Add(_ack.invited_list[i].ToString());
        }

        _iSequence = _ack.sequence;
    }

    public override bool Update()
    {
        if (_iResult != 0)
            return false;

        // The flag is set before any ids are added, even when this packet carries none.
        fcFriendManager.Instance.p_bGetInviteeMessage = true;

        foreach(var item in _listInvited)
        {
            fcFriendManager.Instance.AddInviteeMessageID(item);
        }

        // Only the sequence-255 packet calls RequestExternFriend, and only after its own ids have
        // been added. Earlier packets just add ids to the friend manager.
        if(_iSequence == 255)
        {
            fcUIManager.m_FriendUI.p_scInvitePanel.RequestExternFriend();
        }
        return false;
    }
}

public class fcGM_Net_AllGiveHelpBuddyAck : fcGameMessage
{
    /// <summary>
    /// Starts at -1, so Update shows the failure message unless SetData stored the server's result.
    /// </summary>
    private int _iResult = -1;
    /// <summary>
    /// SetData replaces this with the packet's own buddy_account_no array, so the 30-slot
    /// allocation is only the starting value. The loop reads just the first buddy_count entries.
    /// </summary>
    private ulong[] _ulAccountNo = new ulong[30];

    private int _iAccountCnt = 0;
    private int _iSequence = 0;

    public fcGM_Net_AllGiveHelpBuddyAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetInvitedListAck");

        AllGiveHelpBuddyAck _ack = new AllGiveHelpBuddyAck();
        _ack.ByteToPacket(pData);

        _ulAccountNo = _ack.buddy_account_no;
        _iAccountCnt = _ack.buddy_count;
        _iSequence = _ack.sequence;
        _iResult = _ack.result;
    }

    public override bool Update()
    {
        switch (_iResult)
        {
            case 0:
                for (int i = 0; i < _iAccountCnt; i++)
                {
                    fcUIM_Friend_FriendInfoData friendData = fcFriendManager.Instance.FindFriendData(fcE_FRIEND_PART.FriendList, _ulAccountNo[i]);

                    // Accounts not found in the friend list are skipped and are not reported as an
                    // error.
                    if (friendData == null)
                        continue;

                    // m_bCanHelp is cleared before UpdateFriendInfo so the honor list row redraws
                    // with help no longer available.
                    friendData.m_bCanHelp = false;

                    // 산타 갯수 갱신
                    fcUIManager.m_FriendUI.p_scMyHonorFriendList.UpdateFriendInfo(friendData.m_ulAccountNo);
                }

                // UpdateHonorAllExchangeStatus runs only for the sequence-255 packet, after that
                // packet's friends have been updated.
                if (_iSequence == 255)
                {
                    fcUIManager.m_FriendUI.p_scMyFriendPanel.UpdateHonorAllExchangeStatus();
                }

                break;

            default:

                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
                
                break;
        }

        return false;
    }
}

public class fcGM_Net_AllReceiveHelpBuddyAck : fcGameMessage
{

    private int _iResult = -1;
    private int _iBuddyCount = 0;
    private ulong[] _ulAccountNo = new ulong[30];

    /// <summary>
    /// The player's honor total after the exchange. It is applied only for the sequence-255 packet,
    /// and only when it is above the current value.
    /// </summary>
    private int _iResultHonor = 0;
    private int _iSequence = 0;
    private int _iHonor = 0;
    /// <summary>
    /// Honor credited per friend. Update splits _iHonor among the friends in steps of this amount.
    /// </summary>
    private int _iOnePersonHonor = 0;

    public fcGM_Net_AllReceiveHelpBuddyAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetInvitedListAck");

        AllReceiveHelpBuddyAck _ack = new AllReceiveHelpBuddyAck();
        _ack.ByteToPacket(pData);

        _ulAccountNo = _ack.buddy_account_no;
        _iBuddyCount = _ack.buddy_count;
        _iResultHonor = _ack.result_honor;
        _iSequence = _ack.sequence;
        _iHonor = _ack.honor;
        _iOnePersonHonor = _ack.one_person_honor;
        _iResult = _ack.result;
    }

    public override bool Update()
    {
        switch (_iResult)
        {
            case 0:
                int iOnePersonHonor = _iOnePersonHonor;
                int iRemainHonor = 0;

                for (int i = 0; i < _iBuddyCount; i++)
                {
                    fcUIM_Friend_FriendInfoData friendData = fcFriendManager.Instance.FindFriendData(fcE_FRIEND_PART.FriendList, _ulAccountNo[i]);

                    if (friendData == null)
                        continue;

                    friendData.m_bCanHonor = false;

                    // 산타 갯수 갱신
                    fcUIManager.m_FriendUI.p_scMyHonorFriendList.UpdateFriendInfo(friendData.m_ulAccountNo);

                    // Gives _iOnePersonHonor to each friend found until the running sum reaches
                    // _iHonor, and trims the last share so the sum never goes past it. Example
                    // with _iHonor 25 and 10 per person: the first friend gets 10 (sum 10) and the
                    // second gets 10 (sum 20). The third would reach 30, so iGetHonor becomes 10 +
                    // (25 - 30) = 5 (sum 25). Any later friend gets nothing, because the sum is no
                    // longer below 25.
                    if (iRemainHonor < _iHonor)
                    {
                        int iGetHonor = iOnePersonHonor;

                        if (iRemainHonor + iGetHonor > _iHonor)
                            iGetHonor += _iHonor - (iRemainHonor + iGetHonor);

                        iRemainHonor += iGetHonor;

                        // A share of 0, which happens when _iOnePersonHonor is 0, makes no
                        // ReceiveHonor call.
                        if (iGetHonor != 0)
                            fcUIManager.m_FriendUI.p_scMyHonorFriendList.ReceiveHonor(friendData.m_ulAccountNo, iGetHonor);
                    }
                }

                if (_iSequence == 255)
                {
                    // The stored honor is only raised here. A result_honor at or below the current
                    // value leaves m_iHonor and the info bar untouched.
                    if (_iResultHonor > fcPlayerInfo.Instance.m_BaseData.m_iHonor)
                    {
                        fcPlayerInfo.Instance.m_BaseData.m_iHonor = _iResultHonor;
                        fcUIManager.m_InfoUI.SetHonor(fcPlayerInfo.Instance.m_BaseData.m_iHonor, fcPlayerInfo.Instance.m_BaseData.m_iMaxHonor);
                    }

                    fcUIManager.m_FriendUI.p_scMyFriendPanel.UpdateHonorAllExchangeStatus();
                }

                break;

            default:

                fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);

                break;
        }

        return false;
    }
}
