/*
 * Client side of debug commands: Packet_AdminReq turns a command enum and up to two integers into
 * an AdminCommandReq and sends it, while some commands only drive local UI effects and send
 * nothing. The switch copies the parameters into whichever of value_int8, value_int16 or
 * value_int32 that command uses, and sets isSend. The single Send at the end runs only when isSend
 * is true. The message lookup override yields no messages.
 */
using IxlaBex;

public class fcPacketHandler_Admin : fcPacketHandler
{
	public fcPacketHandler_Admin()
	{
	}

	public override fcGameMessage FindPaketMessage(PacketType eType)
	{
		fcGameMessage result = null;
		bool bCloseMessageBox = false;
		// result is never assigned, so this branch never runs and the method returns null for
		// every type.
		if (result != null)
		{
			result.m_bCloseBox = bCloseMessageBox;
		}
		return result;
	}

	/// <summary>
	/// iParam2 is optional and defaults to 0; only heroexp, item, material, planet and mission read
	/// it.
	/// </summary>
	public void Packet_AdminReq(AdminCommandReq.fcE_ADMIN_COMMAND eAdminType, int iParam1, int iParam2 = 0)
	{
		bool isSend = false;
		AdminCommandReq adminCommandReq = new AdminCommandReq();
		adminCommandReq.adminType = (byte)eAdminType;
		// Fields that a case does not set keep whatever the new AdminCommandReq holds; level,
		// heroupgrade and clear, for example, fill in only adminType.
		switch (eAdminType)
		{
		case AdminCommandReq.fcE_ADMIN_COMMAND.level:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.exp:
			adminCommandReq.value_int32 = iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.energy:
		case AdminCommandReq.fcE_ADMIN_COMMAND.stamina:
			adminCommandReq.value_int32 = iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.honor:
			// Narrowing casts keep only the low bits: an iParam1 of 70000 becomes (short)4464, and
			// 300 cast to byte becomes 44.
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.gold:
		case AdminCommandReq.fcE_ADMIN_COMMAND.cash:
			adminCommandReq.value_int32 = iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.hero:
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.herolevel:
			adminCommandReq.value_int8 = (byte)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.heroexp:
		{
			// iParam1 indexes the team's character list from 0 to 4; an index outside that range
			// or an empty slot leaves isSend false, so no packet goes out.
			if (iParam1 >= 0 && iParam1 < 5)
			{
				fcCharacterObject fcCharacterObject = fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[iParam1];
				if (fcCharacterObject != null)
				{
					// The hero's p_iUid goes into the 8-bit field, so a uid of 257 is sent as 1;
					// iParam2 goes into value_int32.
					adminCommandReq.value_int8 = (byte)fcCharacterObject.p_iUid;
					adminCommandReq.value_int32 = iParam2;
					isSend = true;
				}
			}
			break;
		}
		case AdminCommandReq.fcE_ADMIN_COMMAND.heroupgrade:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.item:
			adminCommandReq.value_int16 = (short)iParam1;
			// item and material use the same two fields with the parameters swapped: item puts
			// iParam1 in value_int16 and iParam2 in value_int8, and material does the reverse.
			adminCommandReq.value_int8 = (byte)iParam2;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.material:
			adminCommandReq.value_int8 = (byte)iParam1;
			adminCommandReq.value_int16 = (short)iParam2;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.heroremove:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.speed:
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.clear:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.planet:
		case AdminCommandReq.fcE_ADMIN_COMMAND.mission:
			adminCommandReq.value_int16 = (short)iParam1;
			adminCommandReq.value_int32 = iParam2;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.tscore:
		case AdminCommandReq.fcE_ADMIN_COMMAND.tlevel:
		case AdminCommandReq.fcE_ADMIN_COMMAND.tkill:
			adminCommandReq.value_int32 = iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.dungeon:
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.autobattle:
			adminCommandReq.value_int8 = (byte)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.die:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.buff:
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.tutorialclearall:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.tutorialreset:
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.tutorialclear:
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.tutorialremove:
			adminCommandReq.value_int16 = (short)iParam1;
			isSend = true;
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.dd_info:
			// The dd_ and dr_notify cases, like bn1 to bn6, only act on the local UI and leave
			// isSend false, so the server is not contacted.
			fcSingleton<fcUIManager>.Instance.ChangeScene(2, 5);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.dd_att:
			fcSingleton<fcUIManager>.Instance.ChangeScene(10, 2);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.dd_def:
			fcSingleton<fcUIManager>.Instance.ChangeScene(10, 3);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.dr_notify:
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Carat, 100, string.Empty, false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null);
			fcUIManager.m_EffectNotifyMessage.ShowNotify(false, fcE_BATTLE_EFFECT.UICelebrate, fcSingleton<fcGameText>.Instance.GetText("Msg_DarkRaidAttendable"));
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.bn1:
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.AchievementComplete, 10);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.bn2:
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.AchievementComplete, 10);
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.DailyQuestComplete, 0);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.bn3:
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.AchievementComplete, 10);
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.DailyQuestComplete, 0);
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.WeeklyQuestComplete, 0);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.bn4:
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.PlayerLevelUp, 10);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.bn5:
			fcUIManager.m_GameNotifyUI.Notice("[E][L][U][M][R][E][L][U]");
			// The same text is shown as a notice and also added to chat as a NOTICE line.
			fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, "[E][L][U][M][R][E][L][U]", string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
			break;
		case AdminCommandReq.fcE_ADMIN_COMMAND.bn6:
		{
			// Queues four invite-bonus reward notices with energy/stamina pairs of 10/10, 0/10,
			// 10/0 and 4/6, each with a reward amount of 0.
			fcKakaoInviteBonusInfo fcKakaoInviteBonusInfo = new fcKakaoInviteBonusInfo();
			fcKakaoInviteBonusInfo.reward_energy = 10;
			fcKakaoInviteBonusInfo.reward_stamina = 10;
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.KakaoInviteBonus, 0, "KakaoInviteBonus", false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, fcKakaoInviteBonusInfo);
			fcKakaoInviteBonusInfo fcKakaoInviteBonusInfo2 = new fcKakaoInviteBonusInfo();
			fcKakaoInviteBonusInfo2.reward_energy = 0;
			fcKakaoInviteBonusInfo2.reward_stamina = 10;
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.KakaoInviteBonus, 0, "KakaoInviteBonus", false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, fcKakaoInviteBonusInfo2);
			fcKakaoInviteBonusInfo fcKakaoInviteBonusInfo3 = new fcKakaoInviteBonusInfo();
			fcKakaoInviteBonusInfo3.reward_energy = 10;
			fcKakaoInviteBonusInfo3.reward_stamina = 0;
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.KakaoInviteBonus, 0, "KakaoInviteBonus", false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, fcKakaoInviteBonusInfo3);
			fcKakaoInviteBonusInfo fcKakaoInviteBonusInfo4 = new fcKakaoInviteBonusInfo();
			fcKakaoInviteBonusInfo4.reward_energy = 4;
			fcKakaoInviteBonusInfo4.reward_stamina = 6;
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.KakaoInviteBonus, 0, "KakaoInviteBonus", false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, fcKakaoInviteBonusInfo4);
			break;
		}
		default:
			// Unlisted commands are logged and not sent, since isSend stays false.
			fcDebug.LogError("not support admin type - " + eAdminType.ToString(), new object[0]);
			break;
		}
		if (isSend)
		{
			// Serialization happens here, after the switch, so everything the chosen case set is
			// included.
			fcSingleton<fcNetManager>.Instance.Send(adminCommandReq.PacketToByte(), false);
		}
	}
}
