/*
 * Applies a dark dungeon deck change. SetData copies the attack-deck flag, result code, five hero
 * ids, and whether a defence deck is now set. On success, Update keeps the player's defence-deck
 * flag in step, refills either the attack team or the defence team from the ids, notifies the dark
 * dungeon panel and closes the message box.
 */
using IxlaBex;

public class fcGM_Net_SetDarkDungeonHeroDeckAck : fcGameMessage
{
	private bool			is_attack_deck;
	private byte 			result;
	private ulong[]			hero_no = new ulong[5];
	private bool			is_set_dark_dungeon_defence_deck;
	
	public fcGM_Net_SetDarkDungeonHeroDeckAck() { }
	
	public override void SetData( byte[] pData )
	{
		SetDarkDungeonHeroDeckAck ack = new SetDarkDungeonHeroDeckAck();
		ack.ByteToPacket(pData);
		this.is_attack_deck = ack.is_attack_deck;
		this.result = ack.result;
		this.hero_no = (ulong[])ack.hero_no.Clone();
		this.is_set_dark_dungeon_defence_deck = ack.is_set_dark_dungeon_defence_deck;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetDarkDungeonHeroDeckAck", "None");
		// On failure no team changes and the message box is not closed; only the same-hero code
		// shows a message.
		if (result != (int)fcE_RESULTCODE.RESULT_SUCCESS)
		{
			if (result == (int)fcE_RESULTCODE.SAME_HERO)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("EQUAL_ADVANCEMENT_HERO_IN_DECK"),fcE_MESSAGEBOX_TYPE.OK, null, 0, false,false);
			}
			return false;
		}
		// The flag is written only when it differs, and only a change to true requests the dark
		// dungeon info again.
		if (is_set_dark_dungeon_defence_deck != fcSingleton<fcPlayerInfo>.Instance.m_bDarkDungeonDefenseTeamSetted)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_bDarkDungeonDefenseTeamSetted = is_set_dark_dungeon_defence_deck;
			if (is_set_dark_dungeon_defence_deck)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonInfoReq(false);
			}
		}
		// The attack flag selects which of the two teams receives the ids.
		fcTeam result_team = is_attack_deck ? fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonAttackTeam : fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonDefenseTeam;
		for (int res_i = 0; res_i < (int)fcE_STATIC.TEAM_CHARACTER_MAXCOUNT; ++res_i)
		{
			// Every slot up to TEAM_CHARACTER_MAXCOUNT is overwritten, and an id of 0 empties its
			// slot; ids {12, 0, 0, 0, 0} leave only slot 0 filled.
			fcCharacterObject characterObject = (0 < this.hero_no[res_i])
				? fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(this.hero_no[res_i]) : null;
			result_team.SetCharacter(res_i, characterObject);
		}
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_SetDarkDungeonHeroDeckAck();
		}
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();
		return false;
	}
}
