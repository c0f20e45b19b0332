/*
 * Keeps the player's hero collection flags and maximum honor in step with the server. SetData
 * rebuilds every one of the 1024 collection entries from a packet. The three-argument constructor
 * instead updates one hero's flag locally and announces any shown, not yet complete collection
 * that this character finishes. Both paths recompute max honor and set _bUpdatHonor only when it
 * changed. Update then refreshes the honor display only in that case, and only if the info UI
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcGM_Net_CollectionInfoAck : fcGameMessage
{
	private bool _bUpdatHonor;

	public fcGM_Net_CollectionInfoAck()
	{
	}

	public fcGM_Net_CollectionInfoAck(int iHeroIndex, int iMasterFlag, int iCharaterKey)
	{
		// Hero indexes are 1-based. An index of 0 or less skips the flag update and the collection
		// check, but max honor is still recomputed below.
		if (iHeroIndex - 1 >= 0 && fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[iHeroIndex - 1] != null)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[iHeroIndex - 1].m_collectionFlag = (byte)iMasterFlag;
			using (Dictionary<int, fcDataInfoBase>.ValueCollection.Enumerator enumerator = fcSingleton<fcDataManager>.Instance.m_DataList[13].Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					fcDataInfoBase current = enumerator.Current;
					fcDataInfoHeroCollection fcDataInfoHeroCollection = (fcDataInfoHeroCollection)current;
					if (!fcSingleton<fcPlayerInfo>.Instance.IsHeroCollectionComplete(fcDataInfoHeroCollection.m_iKey) && fcDataInfoHeroCollection.IsShow())
					{
						int num = 0;
						bool flag = false;
						// Only the first eight heroes of a collection are examined, and a hero
						// counts when its flag is 2. Example: three heroes all at flag 2, one
						// matching iCharaterKey, give num 3 and flag true, so the reward notice
						// fires.
						for (int i = 0; i < 8; i++)
						{
							if (i < fcDataInfoHeroCollection.m_HeroList.Count && 2 == fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[fcDataInfoHeroCollection.m_HeroList[i].m_iPlayerIndex - 1].m_collectionFlag)
							{
								if (fcDataInfoHeroCollection.m_HeroList[i].m_iKey == iCharaterKey)
								{
									flag = true;
								}
								num++;
							}
						}
						if (num == fcDataInfoHeroCollection.m_HeroList.Count && flag)
						{
							fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.HeroCollection, current.m_iKey, "Collection", false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null);
							fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
						}
					}
				}
			}
		}
		int heroMasterCount = fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount();
		// Max honor is the start value plus hero master count times the increment; for example,
		// start 100, increment 10 and 3 masters give 130.
		int num2 = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iStartMaxHonor + heroMasterCount * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iIncMaxHonor;
		if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor != num2)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor = num2;
			this._bUpdatHonor = true;
		}
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.CollectionInfoAck collectionInfoAck = new IxlaBex.CollectionInfoAck();
		collectionInfoAck.ByteToPacket(pData);
		// Each slot gets a fresh fcHeroCollectionInfo, so no earlier per-hero state survives. The
		// packet's collection array must hold at least 1024 entries.
		for (int i = 0; i < 1024; i++)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[i] = new fcHeroCollectionInfo();
			fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[i].m_collectionFlag = collectionInfoAck.collection[i];
		}
		int heroMasterCount = fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount();
		int num = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iStartMaxHonor + heroMasterCount * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iIncMaxHonor;
		if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor != num)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor = num;
			this._bUpdatHonor = true;
		}
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CollectionInfoAck", "None");
	}

	public override bool Update()
	{
		if (this._bUpdatHonor && fcUIManager.m_InfoUI != null)
		{
			fcUIManager.m_InfoUI.SetHonor(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor);
		}
		return false;
	}
}
