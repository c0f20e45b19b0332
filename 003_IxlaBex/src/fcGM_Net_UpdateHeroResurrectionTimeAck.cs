/*
 * Sets dark raid resurrection timing on up to five heroes. SetData copies the hero ids, a per-slot
 * attend count, and one shared resurrection delay in seconds. Update gives each owned hero its
 * slot's attend count and a resurrection time of now plus that delay.
 */
using System;
using IxlaBex;

public class fcGM_Net_UpdateHeroResurrectionTimeAck : fcGameMessage
{
	private ulong		resurrection_time;
	private ulong[]		hero_no = new ulong[5];
	private int[]		dark_raid_attend_cnt = new int[5];
	
	public fcGM_Net_UpdateHeroResurrectionTimeAck() { }
	
	public override void SetData( byte[] pData )
	{
		UpdateHeroResurrectionTimeAck ack = new UpdateHeroResurrectionTimeAck();
		ack.ByteToPacket(pData);
		this.hero_no = (ulong[])ack.hero_no.Clone();
		this.dark_raid_attend_cnt = (int[])ack.dark_raid_attend_cnt.Clone();
		this.resurrection_time = ack.resurrection_time;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_UpdateHeroResurrectionTimeAck", "None");
		
		int i_hero = 0;
		foreach (ulong heroUID in this.hero_no)
		{
			fcCharacterObject characterObject = (0ul < heroUID) ? fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(heroUID) : null;
			if (characterObject == null)
			{
				// The index still advances for a skipped slot so that it stays aligned with the
				// attend-count array; with ids {0, 42, ...}, hero 42 gets the count at index 1.
				++i_hero;
				continue;
			}
			characterObject.p_DarkRaidAttendCount = this.dark_raid_attend_cnt[i_hero];
			// Every listed hero gets the same absolute time, measured from when Update runs.
			characterObject.p_dtDarkRaidResurrectionTime = DateTime.Now.Add(TimeSpan.FromSeconds((double)this.resurrection_time));
			++i_hero;
		}
		return false;
	}
}
