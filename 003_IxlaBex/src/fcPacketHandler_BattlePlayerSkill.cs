/*
 * Turns player-skill packets into game messages, and sends requests to use or cancel a player
 * skill. Using a skill is checked first by the tutorial or normal battle manager. A rejection is
 * posted as a local Nak message, so the caller gets it the same way as a server reply. In the
 * single-play tutorial, use and cancel run on the tutorial battle room with player 0, and no
 * packet is sent.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_BattlePlayerSkill : fcPacketHandler
{
	public fcPacketHandler_BattlePlayerSkill() : base()
	{
	}

	/// <summary>
	/// Neither ack closes the message box.
	/// </summary>
	public override fcGameMessage FindPaketMessage( IxlaBex.PacketType eType )
	{
		fcGameMessage pkMessage = null;
		bool				bCloseMBox = false;			

		switch( eType )
		{
		case PacketType.Packet_BattleSetPlayerSkillListAck:		pkMessage = new fcGM_Net_BattleSetPlayerSkillListAck();		break;
		case PacketType.Packet_BattleUsePlayerSkillAck:			pkMessage = new fcGM_Net_BattleUsePlayerSkillAck();			break;
		}

		if( pkMessage != null )
			pkMessage.m_bCloseBox = bCloseMBox;

		return pkMessage;
	}

	// 플레이어 스킬사용 패킷 보내기
	public void Packet_BattleUsePlayerSkillReq( fcCharacterObject attacker, int iIndex )
	{
		// A null attacker returns with no Nak message.
		if( attacker == null )
			return;

		// 사용가능인지 체크
		fcE_USESKILL_NAK_TYPE		eUseSkillNakType	= fcE_USESKILL_NAK_TYPE.None;
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			eUseSkillNakType = fcTutorialBattleManager.Instance.CheckUseEnableSkill( attacker );
		}
		else
		{
			eUseSkillNakType = fcBattleManager.Instance.CheckUseEnableSkill( attacker );
		}

		if( eUseSkillNakType != fcE_USESKILL_NAK_TYPE.None )
		{
			// A rejected check posts a Nak with the caller's index, and the reason is cast to int.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.Nak, iIndex, (int)eUseSkillNakType ) );
			return;
		}

		// 튜토리얼
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			eUseSkillNakType = fcTutorialBattleManager.Instance.p_BattleRoom.UsePlayerSkill( 0, iIndex, false );
			if( eUseSkillNakType != fcE_USESKILL_NAK_TYPE.None )
			{
				// The tutorial's Nak carries index 0, not iIndex.
				fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.Nak, 0, (int)eUseSkillNakType ) );
			}
			return;
		}

		fcDebug.Log("_NET_SEND_ : Packet_BattleUsePlayerSkillReq iIndex(" + iIndex.ToString() + ")");
		BattleUsePlayerSkillReq		packet = new BattleUsePlayerSkillReq();
		// The index goes out as a byte.
		packet.use_index		= (byte)iIndex;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	// 플레이어 스킬 사용취소 패킷 보내기
	public void Packet_BattleCancelPlayerSkillReq( int iIndex )
	{
		// 튜토리얼
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			// The tutorial cancels locally as player 0.
			fcTutorialBattleManager.Instance.p_BattleRoom.CancelPlayerSkill( 0, iIndex );
			return;
		}
		
		fcDebug.Log("_NET_SEND_ : Packet_BattleCancelPlayerSkillReq iIndex(" + iIndex.ToString() + ")");
		BattleCancelPlayerSkillReq		packet = new BattleCancelPlayerSkillReq();
		packet.cancel_index		= (byte)iIndex;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}
}
