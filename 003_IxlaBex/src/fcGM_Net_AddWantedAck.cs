/*
 * Builds or replaces the player's wanted entry for one grade and planet from a server ack. SetData
 * does all the work: it reuses an existing entry object if one is found, fills it from the packet
 * and adds it back to the player info. Update only logs.
 */
using UnityEngine;

public class fcGM_Net_AddWantedAck : fcGameMessage
{
	public fcGM_Net_AddWantedAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.AddWantedAck				kAck = new IxlaBex.AddWantedAck();

		kAck.ByteToPacket(pData);

		fcWantedInfo					kWantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo((int)kAck.grade, (int)kAck.planet);
		// An existing entry is removed from the player info before it is refilled, so the
		// AddWantedInfo call at the end leaves one entry for that grade and planet rather than a
		// duplicate.
		if (kWantedInfo == null)
		{
            kWantedInfo = new fcWantedInfo();
		}
		else
		{
			// 새로 생성할 거니까 지운다.
			fcSingleton<fcPlayerInfo>.Instance.RemoveWantedInfo((int)kAck.grade, (int)kAck.planet);
		}

		kWantedInfo.m_iDifficult = kAck.grade;
		kWantedInfo.m_iContinent = kAck.planet;
		kWantedInfo.m_iMissionIndex = kAck.stage;
		kWantedInfo.p_iWantedMobKey = kAck.enemy;
		kWantedInfo.m_iCurWantedHP = (int)kAck.hp;
		// The expiry arrives in seconds and is turned into a DateTime by ConvertDateTime.
		kWantedInfo.m_dtRemainTime = fcGlobalObject.ConvertDateTime(kAck.expire_time_sec);
		
		fcSingleton<fcPlayerInfo>.Instance.AddWantedInfo(kWantedInfo);
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AddWantedAck");
        return false;
    }
}
