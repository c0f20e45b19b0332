/*
 * Turns an announcement packet into a type, a nickname and a fixed-size parameter array in
 * SetData. Update then handles only the hero-purchase type: it fills a localized template and
 * shows it both as a game notice and as a NOTICE chat line. Update reads only what SetData stored,
 * so SetData must run first.
 */
using UnityEngine;
using System;
using IxlaBex;

public class fcGM_Net_AnnounceNotificationAck : fcGameMessage
{
	fcE_ANNOUNCE_NOTIFICATION_TYPE _eType;
	string _strName;
	/// <summary>
	/// Its length equals the Max member of the parameter enum, and SetData copies exactly that many
	/// packet entries.
	/// </summary>
	int[] _iParam = new int[(int)fcE_ANNOUNCE_PARAM_TYPE.Max];

	public fcGM_Net_AnnounceNotificationAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AnnounceNotificationAck ", "None");
		AnnounceNotificationAck packet = new AnnounceNotificationAck();
		packet.ByteToPacket(pData);

		_eType = (fcE_ANNOUNCE_NOTIFICATION_TYPE)packet.notification_type;
		_strName = fcNetManager.ConvertString(packet.nickname);
		for (int i=0; i<(int)fcE_ANNOUNCE_PARAM_TYPE.Max; ++i)
		{
			_iParam[i] = packet.parameters[i];
		}
	}
	
	public override bool Update()
	{
		if (_eType == fcE_ANNOUNCE_NOTIFICATION_TYPE.Buy_Hero)
		{
			string strMsg = fcSingleton<fcGameText>.Instance.GetText("WorldNotification_BuyHero");
			strMsg = strMsg.Replace("{name}", _strName);
			strMsg = strMsg.Replace("{n}", _iParam[0].ToString());
			fcUIManager.m_GameNotifyUI.Notice(strMsg);
			fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, strMsg, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
		}
		
		return false;
	}
}
