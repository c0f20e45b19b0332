/// <summary>
/// Holds one typed row of miscellaneous settings, made of a type, an icon, three int parameters and
/// a float parameter. Load runs the base load, reads the row's columns in a fixed order and
/// converts the Type text through fcDataType.GetOtherType. Only after every column has been read
/// does it pass the row to m_OtherData on the fcDataManager singleton, which is chosen by type. A
/// row that fails part way through is therefore never registered, and that singleton must exist
/// while rows are loading. Types with no case in the switch, such as WorldBossInfo, are only found
/// later by scanning the OtherType data list, as fcDataInfoPlanet does.
/// </summary>
public class fcDataInfoOtherType : fcDataInfoBase {
	/// <summary>
	/// Starts as Count, which no case of the registration switch handles, until Load sets it from
	/// the Type column.
	/// </summary>
	public fcE_OTHER_TYPE m_eType = fcE_OTHER_TYPE.Count;
	public string m_strIcon = string.Empty;
	public int m_Param1;
	public int m_Param2;
	public int m_Param3;
	public string m_strParam1 = string.Empty;
	public string m_strParam2 = string.Empty;
	/// <summary>
	/// Unlike Param1 to Param3 this one is a float, and Load reads it from the Param4 column.
	/// </summary>
	public float m_Param4;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet) {
		var rc = base.Load(dataSheet);
		if (rc != fcE_DATA_LOAD_RESULT.Ok) return rc;

		if (dataSheet.GetData("Name", ref this.m_strName) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// The type is read as text and mapped to the enum. Whatever GetOtherType returns for text
		// it does not recognise decides which case of the switch below runs, if any.
		string sType = string.Empty;
		if (dataSheet.GetData("Type", ref sType) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		this.m_eType = fcDataType.GetOtherType(sType);

		if (dataSheet.GetData("Icon", ref this.m_strIcon) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Param1", ref this.m_Param1) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Param2", ref this.m_Param2) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Param3", ref this.m_Param3) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Param4", ref this.m_Param4) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Registration happens last, so the object handed to m_OtherData already has all of its
		// columns filled. Each Add or Set method receives this same instance.
		switch(this.m_eType)
		{
		case fcE_OTHER_TYPE.RaidPrice:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddWorldRaidPrice(this);
			break;
		case fcE_OTHER_TYPE.RaidGrade:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddWorldRaidGrade(this);
			break;
		case fcE_OTHER_TYPE.UpgradeFailed:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetUpdateFailedRate(this);
			break;
		case fcE_OTHER_TYPE.MaxTranscendence:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetMaxTranscendence(this);
			break;
		case fcE_OTHER_TYPE.ArenaPrice:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddArenaPrice(this);
			break;
		case fcE_OTHER_TYPE.HeroChangeGold:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetHeroChangePrice(this);
			break;
		case fcE_OTHER_TYPE.AccessoryMakeGold:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetAccessoryMakeGold(this);
			break;
		case fcE_OTHER_TYPE.ContinentInfo:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetContinentInfo(this);
			break;
		case fcE_OTHER_TYPE.HeroInviteReward:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetHeroInviteReward(this);
			break;
		case fcE_OTHER_TYPE.WorldBossLuckyEvent:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddWorldBossLuckyEvent(this);
			break;
		// These two types are stored straight into a field rather than passed through a method, so
		// a later row of the same type replaces an earlier one.
		case fcE_OTHER_TYPE.UpgradeHeroTutorialReward:
			fcSingleton<fcDataManager>.Instance.m_OtherData.m_UpgradeHeroRewardData = this;
			break;
		case fcE_OTHER_TYPE.CombineHeroTutorialReward:
			fcSingleton<fcDataManager>.Instance.m_OtherData.m_CombineHeroRewardData = this;
			break;
		case fcE_OTHER_TYPE.BigEventShopValue:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetBigEventShopValue(this);
			break;
		case fcE_OTHER_TYPE.GlobalChattingLanguage:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetGlobalChattingLanguage(this);
			break;

		case fcE_OTHER_TYPE.WantedPoint:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetWantedPoint(this);
			break;

		case fcE_OTHER_TYPE.MineLevelSection:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddMineLevelSection(this);
			break;

		case fcE_OTHER_TYPE.GuildBossInfo:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddGuildBossInfo(this);
			break;

		case fcE_OTHER_TYPE.GuildRaidReward:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddGuildRaidRewardInfo(this);
			break;

		case fcE_OTHER_TYPE.ItemPeacePoint:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetItemPeacePoint(this);
			break;

		case fcE_OTHER_TYPE.ItemDisarm:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetItemDisarmGold(this);
			break;

		case fcE_OTHER_TYPE.ItemDisarmCount:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetItemDisarmCount(this);
			break;

		case fcE_OTHER_TYPE.DarkBossReward:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetDarkRaidReward(this);
			break;

		case fcE_OTHER_TYPE.DarkCoinBuy:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetDarkCoinBuyCaratCost(this);
			break;

		case fcE_OTHER_TYPE.LegendRandomHeroBuyCost:
			fcSingleton<fcDataManager>.Instance.m_OtherData.SetLegendRandomHeroBuyCost(this);
			break;

		case fcE_OTHER_TYPE.MaterialBuyCost:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddMaterialBuyCostData(this);
			break;

		case fcE_OTHER_TYPE.DarkDungeonHP:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddDarkDungeonPVPEnemyHp(this);
			break;

		case fcE_OTHER_TYPE.IceQueenItemDropCount:
			fcSingleton<fcDataManager>.Instance.m_OtherData.AddIceQueenDropItemCount(this);
			break;

        case fcE_OTHER_TYPE.CollectionBuyHero:
            fcSingleton<fcDataManager>.Instance.m_OtherData.AddCollectionBuyHeroPrice(this);
            break;

		}

		// Ok is returned for every type, including types the switch does not register.
		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
