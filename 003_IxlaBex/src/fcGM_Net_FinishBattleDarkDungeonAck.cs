/*
 * Applies the outcome of a finished dark dungeon battle to the player's heroes. SetData copies the
 * win flag and three parallel five-slot arrays (hero id, dead flag, vitality), and it stores the
 * dark coin reward and bonus on the player straight away. Update then walks every owned hero and
 * either takes its slot's values or, after a win, heals it.
 */
using System;
using IxlaBex;

public class fcGM_Net_FinishBattleDarkDungeonAck : fcGameMessage
{
	private bool	is_win;
	private ulong[]	hero_no = new ulong[5];
	private bool[]	is_dead = new bool[5];
	private ushort[]vitality = new ushort[5];
	
	public fcGM_Net_FinishBattleDarkDungeonAck( ) {}
	
	public override void SetData( byte[] pData )
	{
		FinishBattleDarkDungeonAck ack = new FinishBattleDarkDungeonAck();
		ack.ByteToPacket(pData);
		this.is_win = ack.is_win;
		this.hero_no = (ulong[])ack.hero_no.Clone();
		this.is_dead = (bool[])ack.is_dead.Clone();
		this.vitality = (ushort[])ack.vitality.Clone();
		
		fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoin = ack.dark_coin;
		fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoinBonus = ack.dark_coin_bonus;
	}
	
	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_FinishBattleDarkDungeonAck", "None");
		int vit = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonRecoverVitality;
		int i_hero = -1;
		foreach (fcCharacterObject cb in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
		{
			// Slot of this hero in the id array, or -1 if it did not fight; the same index selects
			// its vitality and dead flag.
			i_hero = Array.IndexOf(this.hero_no, cb.p_iUid);
			if (0 <= i_hero)
			{
				cb.p_iDarkDungeonVitality = this.vitality[i_hero];
				cb.p_bDarkDungeonDead = this.is_dead[i_hero];
			}
			else if (this.is_win && (false == cb.p_bDarkDungeonDead))
			{
				// Living heroes that sat out a won battle regain the configured vitality, capped
				// at 100; for example 90 + 20 gives 100.
				cb.p_iDarkDungeonVitality = Math.Min(100, cb.p_iDarkDungeonVitality + vit);
			}
		}
		return false;
	}
}
