/*
 * Applies a dark raid deck change. SetData copies the result code and the five hero ids. On
 * success, Update refills the player's dark raid team slot by slot from those ids.
 */
using IxlaBex;

public class fcGM_Net_SetDarkRaidHeroDeckAck : fcGameMessage
{
	private byte 			result;
	private	ulong[]			hero_no = new ulong[5];
	
	public fcGM_Net_SetDarkRaidHeroDeckAck() { }
	
	public override void SetData( byte[] pData )
	{
		SetDarkRaidHeroDeckAck ack = new SetDarkRaidHeroDeckAck();
		ack.ByteToPacket(pData);
		this.result = ack.result;
		this.hero_no = (ulong[])ack.hero_no.Clone();
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetDarkRaidHeroDeckAck", "None");
		// Any failure leaves the team as it was; only the same-hero code shows a message box.
		if (result != (int)fcE_RESULTCODE.RESULT_SUCCESS)
		{
			if (result == (int)fcE_RESULTCODE.SAME_HERO)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("EQUAL_ADVANCEMENT_HERO_IN_DECK"),fcE_MESSAGEBOX_TYPE.OK, null, 0, false,false);
			}
			return false;
		}
		fcTeam result_team = fcSingleton<fcPlayerInfo>.Instance.m_DarkRaidTeam;
		for (int res_i = 0; res_i < (int)fcE_STATIC.TEAM_CHARACTER_MAXCOUNT; ++res_i)
		{
			// An id of 0 empties its slot, and every slot is overwritten, so the team matches the
			// packet exactly.
			fcCharacterObject characterObject = (0 < this.hero_no[res_i])
				? fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(this.hero_no[res_i]) : null;
			result_team.SetCharacter(res_i, characterObject);
		}
		return false;
	}
}
