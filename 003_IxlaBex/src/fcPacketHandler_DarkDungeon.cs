/*
 * Pairs the dark-dungeon reply packet types with the message objects that carry them, and sends
 * the matching dark-dungeon requests to the server. FindPaketMessage turns an incoming packet type
 * into a new fcGameMessage and records on it whether the box should be closed. Each request method
 * builds one request object and copies the caller's values into it. It then logs the send and
 * passes the bytes from PacketToByte to the fcNetManager singleton. No state is kept between
 * calls, so the request methods can be called in any order.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_DarkDungeon : fcPacketHandler
{
    /// <summary>
    /// 타입에 따른 결과 메시지 매칭
    /// </summary>
    public override fcGameMessage FindPaketMessage(PacketType eType)
    {
        // Stays null for any packet type the switch does not list, so packets outside this group
        // come back as null.
        fcGameMessage gmAck = null;
        // Starts false. The finish, hero-deck, battle-finish and battle-info replies never set it,
        // so their messages do not ask for the box to be closed.
        bool bCloseBox = false;

        // 메시지 매칭 
        switch (eType)
        {
            case PacketType.Packet_FinishDarkDungeonAck:
                gmAck = new fcGM_Net_FinishDarkDungeonAck();
                break;
            case PacketType.Packet_GetDarkDungeonInfoAck:
                gmAck = new fcGM_Net_GetDarkDungeonInfoAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_SetDarkDungeonHeroDeckAck:
                gmAck = new fcGM_Net_SetDarkDungeonHeroDeckAck();
                break;
            case PacketType.Packet_SetDarkDungeonBuffAck:
                gmAck = new fcGM_Net_SetDarkDungeonBuffAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_GetDarkDungeonDefenceHistoryAck:
                gmAck = new fcGM_Net_GetDarkDungeonDefenceHistoryAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_ReceiveDarkDungeonDefenceCoinAck:
                gmAck = new fcGM_Net_ReceiveDarkDungeonDefenceCoinAck();
                bCloseBox = true;
                break;
			case PacketType.Packet_GetDarkDungeonShopInfoAck:
				gmAck = new fcGM_Net_GetDarkDungeonShopInfoAck();
				bCloseBox = true;
				break;
			case PacketType.Packet_BuyDarkDungeonShopRewardAck:
				gmAck = new fcGM_Net_BuyDarkDungeonShopRewardAck();
				bCloseBox = true;
				break;
		    case PacketType.Packet_ResurrectDarkDungeonHeroAck:
			    gmAck = new fcGM_Net_ResurrectDarkDungeonHeroAck();
			    bCloseBox = true;
			    break;
		    case PacketType.Packet_RecoveryDarkDungeonHeroAck:
			    gmAck = new fcGM_Net_RecoveryDarkDungeonHeroAck();
			    bCloseBox = true;
			    break;
            case PacketType.Packet_FinishBattleDarkDungeonAck:
                gmAck = new fcGM_Net_FinishBattleDarkDungeonAck();
                break;
			case PacketType.Packet_GetDarkDungeonSeasonInfoAck:
				gmAck = new fcGM_Net_GetDarkDungeonSeasonInfoAck();
				bCloseBox = true;
				break;
            case PacketType.Packet_NotifyDarkDungeonBattleInfoAck:
                gmAck = new fcGM_Net_NotifyDarkDungeonBattleInfoAck();
                break;
        }

        // 창닫기 여부 
        if (gmAck != null) { gmAck.m_bCloseBox = bCloseBox; }

        // A new object is built on every call, so two replies of the same type never share a
        // message.
        return gmAck;
    }

    /// <summary>
    /// 무한의 탑 정보 요청
    /// </summary>
    public void GetDarkDungeonInfoReq(bool isRematching)
    {
        fcDebug.Log("_NET_SEND_ : GetDarkDungeonInfoReq");

        GetDarkDungeonInfoReq req = new GetDarkDungeonInfoReq();
        req.is_rematching = isRematching;
        // The serialized request is handed straight to the network manager. The answer arrives as
        // a separate Packet_GetDarkDungeonInfoAck packet, which FindPaketMessage turns into its
        // message.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 무한의 탑 덱 설정 요청
    /// </summary>
    public void SetDarkDungeonHeroDeckReq(bool isAttackDeck, ulong[] heroNo)
    {
        fcDebug.Log("_NET_SEND_ : SetDarkDungeonHeroDeckReq");

        SetDarkDungeonHeroDeckReq req = new SetDarkDungeonHeroDeckReq();
        req.is_attack_deck = isAttackDeck;
        // Clone copies the array, so the caller can reuse or change heroNo after this call without
        // touching the request. A null heroNo throws here, before anything is sent.
        req.hero_no = (ulong[])(heroNo.Clone());

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

	/// <summary>
	/// 무한의 탑 버프 효과 적용 요청
	/// </summary>
	public void SetDarkDungeonBuffReq(fcE_DARK_DUNGEON_BUFF_TYPE buffType)
	{
		fcDebug.Log("_NET_SEND_ : SetDarkDungeonBuffReq");
		
		SetDarkDungeonBuffReq req = new SetDarkDungeonBuffReq();
        // The enum is cast to ushort. In the default unchecked context, a value outside 0..65535
        // keeps only its low 16 bits; for example, 65537 would be sent as 1.
        req.buff_type = (ushort)buffType;

		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
	}

	    /// <summary>
    /// 무한의 탑 방어 이력 요청
    /// </summary>
    public void GetDarkDungeonDefenceHistoryReq()
    {
        fcDebug.Log("_NET_SEND_ : GetDarkDungeonDefenceHistoryReq");

        GetDarkDungeonDefenceHistoryReq req = new GetDarkDungeonDefenceHistoryReq();
        // The request carries no fields; it is created and serialized as is.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 무한의 탑 방어코인 받기 요청
    /// </summary>
    public void ReceiveDarkDungeonDefenceCoinReq()
    {
        fcDebug.Log("_NET_SEND_ : ReceiveDarkDungeonDefenceCoinReq");

        ReceiveDarkDungeonDefenceCoinReq req = new ReceiveDarkDungeonDefenceCoinReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

	/// <summary>
	/// 무한의 탑 교환상점 정보 요청
	/// </summary>
	public void GetDarkDungeonShopInfoReq()
	{
		fcDebug.Log("_NET_SEND_ : GetDarkDungeonShopInfoReq");
		
		GetDarkDungeonShopInfoReq req = new GetDarkDungeonShopInfoReq();

		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
	}

	/// <summary>
	/// 무한의 탑 교환
	/// </summary>
	public void BuyDarkDungeonShopRewardReq(int seqNo)
	{
		fcDebug.Log("_NET_SEND_ : BuyDarkDungeonShopRewardReq");
		
		BuyDarkDungeonShopRewardReq req = new BuyDarkDungeonShopRewardReq();
		// seqNo is sent as given. No range check is done here, so zero or a negative value goes
		// out unchanged.
		req.seq_no = seqNo;
		
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
	}

	/// <summary>
	/// 무한의 탑 영웅 부활
	/// </summary>
	public void ResurrectDarkDungeonHeroReq(ulong heroNo)
	{
		fcDebug.Log("_NET_SEND_ : ResurrectDarkDungeonHeroReq");

		ResurrectDarkDungeonHeroReq req = new ResurrectDarkDungeonHeroReq();
		// heroNo is copied into the request unchanged and is not checked, so any ulong is sent.
		req.hero_no = heroNo;
		
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
	}

	/// <summary>
	/// 무한의 탑 체력 회복
	/// </summary>
	public void RecoveryDarkDungeonHeroReq(ulong heroNo)
	{
		fcDebug.Log("_NET_SEND_ : RecoveryDarkDungeonHeroReq");
		
		RecoveryDarkDungeonHeroReq req = new RecoveryDarkDungeonHeroReq();
		req.hero_no = heroNo;
		
		// Like the resurrect request, this sends only the hero number. The two are told apart by
		// the request type alone.
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
	}

	/// <summary>
	/// 무한의 탑 시즌정보 요청
	/// </summary>
	public void GetDarkDungeonSeasonInfoReq()
	{
		fcDebug.Log("_NET_SEND_ : GetDarkDungeonSeasonInfoReq");
		
		GetDarkDungeonSeasonInfoReq req = new GetDarkDungeonSeasonInfoReq();
		
		// The answer is Packet_GetDarkDungeonSeasonInfoAck, which FindPaketMessage marks to close
		// the box.
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
	}
}
