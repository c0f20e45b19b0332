/*
 * Applies a guild text change from the server. SetData writes the new introduction or notice into
 * the shared guild info held by the guild manager singleton and keeps a copy. Update builds a
 * localized chat line from that copy and raises the guild notify flag.
 */
using UnityEngine;
using System;
using IxlaBex;

public class fcGM_Net_NotifyGuildMessageAck : fcGameMessage
{
    byte _ackType;
    string _strMsg = string.Empty;

    public fcGM_Net_NotifyGuildMessageAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyGuildMessageAck ", "None");
        NotifyGuildMessageAck packet = new NotifyGuildMessageAck();
        packet.ByteToPacket(pData);
        
        _ackType = packet.ack_type;
        // Any type other than these two leaves guild info untouched and _strMsg empty.
        fcE_GUILD_NOTIFY_TYPE type = (fcE_GUILD_NOTIFY_TYPE)_ackType;
        if (type == fcE_GUILD_NOTIFY_TYPE.CHANGE_INTRODUCTION)
        {
            fcSingleton<fcGuildManager>.Instance._cGuildInfo._strIntroduction = fcNetManager.ConvertString(packet.message);
            _strMsg = fcSingleton<fcGuildManager>.Instance._cGuildInfo._strIntroduction;
        }
        else if (type == fcE_GUILD_NOTIFY_TYPE.CHANGE_NOTICE)
        {
            fcSingleton<fcGuildManager>.Instance._cGuildInfo._strNotice = fcNetManager.ConvertString(packet.message);
            _strMsg = fcSingleton<fcGuildManager>.Instance._cGuildInfo._strNotice;
        }
    }

    public override bool Update()
    {
        fcE_GUILD_NOTIFY_TYPE type = (fcE_GUILD_NOTIFY_TYPE)_ackType;
        // The text key comes from the enum member name, so CHANGE_NOTICE gives
        // Guild_NotifyMessage_CHANGE_NOTICE; a byte with no enum member puts its number in the key
        // instead.
        string strMsg = "Guild_NotifyMessage_" + type.ToString();
        strMsg = fcSingleton<fcGameText>.Instance.GetText(strMsg);
        strMsg = strMsg.Replace("{msg}", _strMsg);

        fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strMsg, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
        // Runs for every type, including ones whose message SetData did not store.
        fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Guild, true);

        return false;
    }
}
