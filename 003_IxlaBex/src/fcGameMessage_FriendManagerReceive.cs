/*
 * Receives the friend list and friend-removal replies. The list can arrive split over several
 * packets. Each SetData builds its own list of fcUIM_Friend_FriendInfoData, a sequence of 0 clears
 * fcFriendManager, Update appends the entries, and only the packet with sequence 0xFF refreshes
 * the friend screens and closes the message box. The removal reply keeps the server result and, in
 * Update, either removes the friend from the honor list and fcFriendManager or reports the error.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcGM_Net_GetFriendListAck : fcGameMessage
{
    private List<fcUIM_Friend_FriendInfoData> _listFriendData = null;
    private bool _bEndPacket = false;

    public fcGM_Net_GetFriendListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetFriendListAck");

        // A fresh list for each packet, so each chunk's Update adds only its own entries.
        _listFriendData = new List<fcUIM_Friend_FriendInfoData>();

        IxlaBex.BuddyListAck pBuddyList = new IxlaBex.BuddyListAck();
        pBuddyList.ByteToPacket(pData);

        for (int i = 0; i < pBuddyList.buddy_count; ++i)
        {
            int nLv = pBuddyList.buddy_data[i].level;
            string strName = fcNetManager.ConvertString(pBuddyList.buddy_data[i].name);
            string strImage = fcSingleton<fcUIManager>.Instance.GetHeroIcon(pBuddyList.buddy_data[i].image);
            System.DateTime last_logout_time = fcGlobalObject.ConvertDateTime(pBuddyList.buddy_data[i].last_logout_time);

            // Byte flags count as true only when they are exactly 0x01; publisher_no is passed as
            // text, and dark_raid_reward_grade is cast to fcE_GRADE_TYPE.
            fcUIM_Friend_FriendInfoData pFriendData = new fcUIM_Friend_FriendInfoData(nLv, strName,
                pBuddyList.buddy_data[i].account_no, pBuddyList.buddy_data[i].can_help == 0x01, pBuddyList.buddy_data[i].can_get_honor == 0x01,
                strImage, (int)pBuddyList.buddy_data[i].image, pBuddyList.buddy_data[i].is_login == 0x01,
                pBuddyList.buddy_data[i].guild_info.guild_no, fcE_FRIEND_PART.FriendList, pBuddyList.buddy_data[i].publisher_no.ToString(),
                last_logout_time, (fcE_GRADE_TYPE)pBuddyList.buddy_data[i].dark_raid_reward_grade);

            pFriendData.m_strGuildName = fcNetManager.ConvertString(pBuddyList.buddy_data[i].guild_info.guild_name);
            pFriendData.m_iGuildRanking = pBuddyList.buddy_data[i].guild_info.guild_ranking;
            _listFriendData.Add(pFriendData);

        }

        // The reset happens in SetData, before this packet's Update adds its entries, so the first
        // chunk's friends are not wiped by it.
        if (0 == pBuddyList.sequence)
        {
            fcSingleton<fcFriendManager>.Instance.Reset();
        }

        // 마지막 패킷
        if (0xFF == pBuddyList.sequence)
        {
            _bEndPacket = true;
        }
    }

    public override bool Update()
    {
        foreach (fcUIM_Friend_FriendInfoData pData in _listFriendData)
        {
            fcSingleton<fcFriendManager>.Instance.AddFriendData(pData);
        }

        if (_bEndPacket)
        {
            // The carat present panel takes priority when it is active in the hierarchy; the
            // friend UI is refreshed only otherwise.
            if (true == fcUIManager.m_MailUI.p_scCaratPresentPanel.gameObject.activeInHierarchy)
            {
                fcUIManager.m_MailUI.p_scCaratPresentPanel.UpdateFriendList();
            }
            else if (null != fcUIManager.m_FriendUI)
            {
                fcUIManager.m_FriendUI.UpdateFriendList(fcE_FRIEND_PART.FriendList);
            }

            fcSingleton<fcUIManager>.Instance.CloseMessageBox();
        }

        return false;
    }
}

public class fcGM_Net_RemoveFriendAck : fcGameMessage
{
    private ulong _ulRemoveNo = 0;
    private int _iResult = 0;

    public fcGM_Net_RemoveFriendAck()
    {
    }

    public fcGM_Net_RemoveFriendAck(ulong ulRemoveNo)
    {
        // Set by this constructor and replaced only when the reply succeeds, so on failure the
        // value given here is kept.
        _ulRemoveNo = ulRemoveNo;
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_RemoveFriendAck");

        IxlaBex.DeleteBuddyAck pDeleteBuddy = new IxlaBex.DeleteBuddyAck();
        pDeleteBuddy.ByteToPacket(pData);
        _iResult = pDeleteBuddy.result;

        if (0 == _iResult)   // 성공
        {
            _ulRemoveNo = pDeleteBuddy.buddy_account_no;
        }
    }

    public override bool Update()
    {
        // Result 4 shows the one-day friend limit message; any other nonzero result is only
        // logged.
        switch (_iResult)
        {
            case 0:     // 성공
                fcUIManager.m_FriendUI.p_scMyHonorFriendList.RemoveFriend(_ulRemoveNo);
                fcSingleton<fcFriendManager>.Instance.RemoveFriendData(fcE_FRIEND_PART.FriendList, _ulRemoveNo);
                fcUIManager.m_FriendUI.p_scMyFriendPanel.UpdateHonorAllExchangeStatus();
                break;
            case 4:
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_One_Day"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
                break;
            default:
                fcDebug.LogError("Error! fcGM_Net_RemoveFriendAck Result - " + _iResult);
                break;
        }
        return false;
    }
}
