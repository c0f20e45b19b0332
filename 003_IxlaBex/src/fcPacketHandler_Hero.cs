/// <summary>
/// Builds outgoing hero requests and turns incoming hero acknowledgement types into game message
/// objects. FindPaketMessage handles incoming packets: it maps each listed PacketType to a fresh
/// fcGM_Net_ message and tags it with m_bCloseBox. Each Packet_...Req method handles one outgoing
/// request: it logs a _NET_SEND_ line, fills one IxlaBex request object from its arguments,
/// serializes it with PacketToByte and hands the bytes to the fcNetManager singleton. The class
/// keeps no fields, so these methods share no state and need no call order.
/// </summary>
public class fcPacketHandler_Hero : fcPacketHandler
{
	/// <summary>
	/// Maps an incoming packet type to a new message instance. A type that no case lists falls
	/// through the switch and yields null, so the caller receives null rather than an exception.
	/// The local flag records, per case, the value that ends up in m_bCloseBox. For example,
	/// Packet_AddHeroAck sets it true while Packet_SetHeroDeckAck leaves it false.
	/// </summary>
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case IxlaBex.PacketType.Packet_GetHeroListAck:
			fcGameMessage = new fcGM_Net_GetHeroListAck();
			break;
		case IxlaBex.PacketType.Packet_GetHeroDeckAck:
			fcGameMessage = new fcGM_Net_GetHeroDeckAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_SetHeroDeckAck:
			fcGameMessage = new fcGM_Net_SetHeroDeckAck();
			break;
		case IxlaBex.PacketType.Packet_UpdateHeroLevelAndExpAck:
			fcGameMessage = new fcGM_Net_UpdateHeroLevelAndExpAck();
			break;
		case IxlaBex.PacketType.Packet_UpdateHeroesLevelAndExpAck:
			fcGameMessage = new fcGM_Net_UpdateHeroesLevelAndExpAck();
			break;
		case IxlaBex.PacketType.Packet_AddHeroAck:
			fcGameMessage = new fcGM_Net_AddHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_DeleteHeroAck:
			fcGameMessage = new fcGM_Net_DeleteHeroAck();
			break;
		case IxlaBex.PacketType.Packet_UpdateHeroStateAck:
			fcGameMessage = new fcGM_Net_UpdateHeroStateAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ResurrectHeroAck:
			fcGameMessage = new fcGM_Net_ResurrectHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_CompleteResurrectionAck:
			fcGameMessage = new fcGM_Net_CompleteResurrectionAck();
			break;
		case IxlaBex.PacketType.Packet_SellHeroAck:
			fcGameMessage = new fcGM_Net_SellHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ReinforceHeroAck:
			fcGameMessage = new fcGM_Net_ReinforceHeroAck();
			break;
		case IxlaBex.PacketType.Packet_ExpandHeroSlotAck:
			fcGameMessage = new fcGM_Net_Packet_ExpandHeroSlotAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_SetPvpHeroDeckAck:
			fcGameMessage = new fcGM_Net_Packet_SetPvpHeroDeckAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_CombineHeroAck:
			fcGameMessage = new fcGM_Net_Packet_CombineHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_TranscendHeroAck:
			fcGameMessage = new fcGM_Net_Packet_TranscendHeroAck();
			break;
		case IxlaBex.PacketType.Packet_ChangeHeroAck:
			fcGameMessage = new fcGM_Net_ChangeHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_AddHeroListAck:
			fcGameMessage = new fcGM_Net_AddHeroListAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_HeroCollectionRewardListAck:
			fcGameMessage = new fcGM_Net_HeroCollectionRewardListAck();
			break;
		case IxlaBex.PacketType.Packet_HeroCollectionRewardAck:
			fcGameMessage = new fcGM_Net_HeroCollectionRewardAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_HeroAwakeningRandomAck:
			fcGameMessage = new fcGM_Net_HeroAwakeningRandomAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_HeroAwakeningSelectAck:
			fcGameMessage = new fcGM_Net_HeroAwakeningSelectAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_HeroLockAck:
			fcGameMessage = new fcGM_Net_HeroLockAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_PromotionHeroAck:
			fcGameMessage = new fcGM_Net_PromotionHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_RandomPromotionHeroAck:
			fcGameMessage = new fcGM_Net_RandomPromotionHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_SetCombineHeroAck:
			fcGameMessage = new fcGM_Net_SetCombineHeroAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_TranscendItemHeroAck:
			fcGameMessage = new fcGM_Net_TranscendItemHeroAck();
			flag = true;
			break;
		}
		// The flag is written only when a case matched; with no match there is no object to tag
		// and null is returned as is.
		if (fcGameMessage != null)
		{
			fcGameMessage.m_bCloseBox = flag;
		}
		return fcGameMessage;
	}
	/// <summary>
	/// The request carries no fields. Unlike most requests here, it passes false as the second
	/// argument to Send, as do Packet_CompleteRevivalHeroReq and Packet_SendNotifyHeroReq.
	/// </summary>
	public void Packet_GetHeroListReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetHeroListReq", "None");
		IxlaBex.GetHeroListReq getHeroListReq = new IxlaBex.GetHeroListReq();
		fcSingleton<fcNetManager>.Instance.Send(getHeroListReq.PacketToByte(), false);
	}
	public void Packet_SetHeroDeckReq(ulong[] declist)
	{
		fcDebug.Log("_NET_SEND_ : Packet_SetHeroDeckReq", "None");
		IxlaBex.SetHeroDeckReq setHeroDeckReq = new IxlaBex.SetHeroDeckReq();
		// Clone gives the packet its own copy of the ids, so later edits to declist by the caller
		// do not change this request. A null declist throws here before anything is sent.
		setHeroDeckReq.hero_id = (ulong[])declist.Clone();
		fcSingleton<fcNetManager>.Instance.Send(setHeroDeckReq.PacketToByte(), true);
	}
	public void Packet_SellHeroReq(ulong iID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_SellHeroReq", "None");
		IxlaBex.SellHeroReq sellHeroReq = new IxlaBex.SellHeroReq();
		sellHeroReq.id = iID;
		fcSingleton<fcNetManager>.Instance.Send(sellHeroReq.PacketToByte(), true);
	}
	public void Packet_RevivalHeroReq(ulong iID, fcE_HERO_REVIVE_MONEY_TYPE eMoneyType)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RevivalHeroReq", "None");
		IxlaBex.ResurrectHeroReq resurrectHeroReq = new IxlaBex.ResurrectHeroReq();
		resurrectHeroReq.hero_id = iID;
		// The enum is narrowed to a byte, so only its low eight bits reach the server.
		resurrectHeroReq.money_type = (byte)eMoneyType;
		fcSingleton<fcNetManager>.Instance.Send(resurrectHeroReq.PacketToByte(), true);
	}
	public void Packet_CompleteRevivalHeroReq(ulong iID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_CompleteRevivalHeroReq", "None");
		IxlaBex.CompleteResurrectionReq completeResurrectionReq = new IxlaBex.CompleteResurrectionReq();
		completeResurrectionReq.hero_id = iID;
		fcSingleton<fcNetManager>.Instance.Send(completeResurrectionReq.PacketToByte(), false);
	}
	public void Packet_ReinforceHeroReq(ulong iMainID, ulong iSubID, int iPoint)
	{
		// The log label says UpgradeHero, not ReinforceHero, so log searches for this request must
		// use that text.
		fcDebug.Log("_NET_SEND_ : Packet_UpgradeHeroReq", "None");
		IxlaBex.ReinforceHeroReq reinforceHeroReq = new IxlaBex.ReinforceHeroReq();
		reinforceHeroReq.master_hero_id = iMainID;
		reinforceHeroReq.slave_hero_id = iSubID;
		reinforceHeroReq.point = iPoint;
		fcSingleton<fcNetManager>.Instance.Send(reinforceHeroReq.PacketToByte(), true);
	}
	public void Packet_ExpandHeroSlotReq(int AddSlot = 1)
	{
		fcDebug.Log("_NET_SEND_ : Packet_ExpandHeroSlotReq", "None");
		IxlaBex.ExpandHeroSlotReq expandHeroSlotReq = new IxlaBex.ExpandHeroSlotReq();
		// slot_count is a byte: the default of 1 sends 1, while in an unchecked context 256 would
		// wrap to 0 and 300 to 44.
		expandHeroSlotReq.slot_count = (byte)AddSlot;
		fcSingleton<fcNetManager>.Instance.Send(expandHeroSlotReq.PacketToByte(), true);
	}
	public void Packet_SetPvpHeroDeckReq(ulong[] hero)
	{
		fcDebug.Log("_NET_SEND_ : Packet_SetPvpHeroDeckReq", "None");
		IxlaBex.SetPvpHeroDeckReq setPvpHeroDeckReq = new IxlaBex.SetPvpHeroDeckReq();
		// Copies exactly five ids into the request's own hero_id array, which is written into
		// rather than replaced, so it must already hold at least five slots. A hero array shorter
		// than five throws IndexOutOfRangeException before sending, and ids past the fifth are
		// ignored.
		for (int i = 0; i < 5; i++)
		{
			setPvpHeroDeckReq.hero_id[i] = hero[i];
		}
		fcSingleton<fcNetManager>.Instance.Send(setPvpHeroDeckReq.PacketToByte(), true);
	}
	public void Packet_CombineHeroReq(ulong uID1, ulong uID2, int selectHeroKey = 0)
	{
		fcDebug.Log("_NET_SEND_ : Packet_CombineHeroReq", "None");
		IxlaBex.CombineHeroReq combineHeroReq = new IxlaBex.CombineHeroReq();
		combineHeroReq.first_hero_no = uID1;
		combineHeroReq.second_hero_no = uID2;
		// The default key 0 sends 0. The key is narrowed to ushort, so values above 65535 wrap,
		// and 65536 becomes 0.
		combineHeroReq.select_hero_Key = (ushort)selectHeroKey;
		fcSingleton<fcNetManager>.Instance.Send(combineHeroReq.PacketToByte(), true);
	}
	public void Packet_TranscendHeroReq(ulong iMainID, ulong iSubID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_TranscendHeroReq", "None");
		IxlaBex.TranscendHeroReq transcendHeroReq = new IxlaBex.TranscendHeroReq();
		transcendHeroReq.transcend_hero_no = iMainID;
		transcendHeroReq.material_hero_no = iSubID;
		fcSingleton<fcNetManager>.Instance.Send(transcendHeroReq.PacketToByte(), true);
	}
	/// <summary>
	/// carat defaults to 0, so callers paying only gold can omit it. Both amounts are sent as given
	/// with no local check.
	/// </summary>
	public void Packet_ChangeHeroReq(ulong ID, int gold, int carat = 0)
	{
		fcDebug.Log("_NET_SEND_ : Packet_ChangeHeroReq", "None");
		IxlaBex.ChangeHeroReq changeHeroReq = new IxlaBex.ChangeHeroReq();
		changeHeroReq.change_hero_no = ID;
		changeHeroReq.gold = gold;
		changeHeroReq.carat = carat;
		fcSingleton<fcNetManager>.Instance.Send(changeHeroReq.PacketToByte(), true);
	}
	/// <summary>
	/// Sends only for a character whose data entry exists and whose grade is Legend or above in
	/// enum order. Otherwise it returns silently with nothing logged or sent.
	/// </summary>
	public void Packet_SendNotifyHeroReq(int iKey)
	{
		fcDataInfoCharacter dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iKey, fcE_DATAINFO_TYPE.Character);
		if (dataInfo != null && dataInfo.m_eGradeType >= fcE_GRADE_TYPE.Legend)
		{
			fcDebug.Log("_NET_SEND_ : Packet_NotifyHeroReq", "None");
			IxlaBex.NotifyHeroReq notifyHeroReq = new IxlaBex.NotifyHeroReq();
			// The key is narrowed to short, so a key of 40000 would go out as -25536, while keys
			// up to 32767 pass unchanged.
			notifyHeroReq.key = (short)iKey;
			fcSingleton<fcNetManager>.Instance.Send(notifyHeroReq.PacketToByte(), false);
		}
	}
	public void Packet_HeroCollectionRewardReq(int iKey)
	{
		fcDebug.Log("_NET_SEND_ : Packet_HeroCollectionRewardReq", "None");
		IxlaBex.HeroCollectionRewardReq heroCollectionRewardReq = new IxlaBex.HeroCollectionRewardReq();
		// Cast to uint: a key of -1 would become 4294967295, while any non-negative int passes
		// unchanged.
		heroCollectionRewardReq.collection_key = (uint)iKey;
		fcSingleton<fcNetManager>.Instance.Send(heroCollectionRewardReq.PacketToByte(), true);
	}
	public void Packet_HeroAwakeningRandomReq(ulong hero_id, byte step)
	{
		fcDebug.Log("_NET_SEND_ : Packet_HeroAwakeningRandomReq", "None");
		IxlaBex.HeroAwakeningRandomReq heroAwakeningRandomReq = new IxlaBex.HeroAwakeningRandomReq();
		heroAwakeningRandomReq.hero_id = hero_id;
		// step is already a byte and is sent as given.
		heroAwakeningRandomReq.step = step;
		fcSingleton<fcNetManager>.Instance.Send(heroAwakeningRandomReq.PacketToByte(), true);
	}
	public void Packet_HeroAwakeningSelectReq(ulong hero_id, int skill_key)
	{
		fcDebug.Log("_NET_SEND_ : Packet_HeroAwakeningSelectReq", "None");
		IxlaBex.HeroAwakeningSelectReq heroAwakeningSelectReq = new IxlaBex.HeroAwakeningSelectReq();
		heroAwakeningSelectReq.hero_id = hero_id;
		// Same uint cast as the collection key, so a negative skill_key wraps to a large unsigned
		// value.
		heroAwakeningSelectReq.skill_key = (uint)skill_key;
		fcSingleton<fcNetManager>.Instance.Send(heroAwakeningSelectReq.PacketToByte(), true);
	}
	public void Packet_HeroLockReq(ulong hero_id, bool do_lock)
	{
		fcDebug.Log("_NET_SEND_ : Packet_HeroLockReq", "None");
		IxlaBex.HeroLockReq heroLockReq = new IxlaBex.HeroLockReq();
		heroLockReq.hero_id = hero_id;
		// Both locking and unlocking go through this one request, selected only by do_lock.
		heroLockReq.do_lock = do_lock;
		fcSingleton<fcNetManager>.Instance.Send(heroLockReq.PacketToByte(), true);
	}
	public void Packet_SetCombineHeroReq(ulong uID1, ulong uID2)
	{
		fcDebug.Log("_NET_SEND_ : Packet_SetCombineHeroReq", "None");
		IxlaBex.SetCombineHeroReq setCombineHeroReq = new IxlaBex.SetCombineHeroReq();
		// The two ids are sent in argument order as hero_no1 and hero_no2.
		setCombineHeroReq.hero_no1 = uID1;
		setCombineHeroReq.hero_no2 = uID2;
		fcSingleton<fcNetManager>.Instance.Send(setCombineHeroReq.PacketToByte(), true);
	}
	/// <summary>
	/// Same shape as Packet_RandomPromotionHeroReq and Packet_TranscendHeroItemReq: materialType is
	/// narrowed to a byte (256 becomes 0), while materialCount stays a full int.
	/// </summary>
	public void Packet_PromotionHeroReq(ulong hero_id, int materialType, int materialCount)
	{
		fcDebug.Log("_NET_SEND_ : PromotionHeroReq", "None");
		IxlaBex.PromotionHeroReq promotionHeroReq = new IxlaBex.PromotionHeroReq();
		promotionHeroReq.hero_no = hero_id;
		promotionHeroReq.material_no = (byte)materialType;
		promotionHeroReq.material_value = materialCount;
		fcSingleton<fcNetManager>.Instance.Send(promotionHeroReq.PacketToByte(), true);
	}
	public void Packet_RandomPromotionHeroReq(ulong hero_id, int materialType, int materialCount)
	{
		// This log label omits the Packet_ prefix used by most requests in this class, as do the
		// promotion and transcend item sends.
		fcDebug.Log("_NET_SEND_ : RandomPromotionHeroReq", "None");
		IxlaBex.RandomPromotionHeroReq randomPromotionHeroReq = new IxlaBex.RandomPromotionHeroReq();
		randomPromotionHeroReq.hero_no = hero_id;
		randomPromotionHeroReq.material_no = (byte)materialType;
		randomPromotionHeroReq.material_value = materialCount;
		fcSingleton<fcNetManager>.Instance.Send(randomPromotionHeroReq.PacketToByte(), true);
	}
	public void Packet_TranscendHeroItemReq(ulong hero_id, int materialType, int materialCount)
	{
		fcDebug.Log("_NET_SEND_ : TranscendItemHeroReq", "None");
		IxlaBex.TranscendItemHeroReq transcendItemHeroReq = new IxlaBex.TranscendItemHeroReq();
		// The hero id goes into transcend_hero_no, the same field Packet_TranscendHeroReq uses for
		// its main hero.
		transcendItemHeroReq.transcend_hero_no = hero_id;
		transcendItemHeroReq.material_no = (byte)materialType;
		transcendItemHeroReq.material_value = materialCount;
		fcSingleton<fcNetManager>.Instance.Send(transcendItemHeroReq.PacketToByte(), true);
	}
}
