/*
 * Turns game enum values into what the UI shows: sprite names, colour values, bracketed hex colour
 * tags that a later "[-]" closes, emoticon strings and localized text. Scene numbers and render
 * layer numbers are kept here as constants, along with two shared layer lists. Every method is a
 * stateless lookup and most end in a switch. The text and emoticon lookups call the fcGameText and
 * fcUIManager singletons, so those need to be usable before such a method runs. The plain
 * sprite-name lookups don't touch either singleton. An unmatched value usually gives an empty
 * string, but not in every method.
 */
using System;
using UnityEngine;

public static class fcGAME_TYPE
{
	/// <summary>
	/// Scene 정보
	/// </summary>
	public const int StartScene 			= 0;
	public const int LoginScene 			= 1;
	public const int MainScene 				= 2;
	public const int BattleLoadingScene 	= 3;
	public const int BattleScene 			= 4;
	public const int MainLoadingScene 		= 5;
	public const int EventScene 			= 6;
	/// <summary>
	/// The tutorial battle scenes are numbered after the regular scenes, so adding a scene in
	/// between would shift these two values.
	/// </summary>
	public const int TutorialBattleLoadingScene = 7;
	public const int TutorialBattleScene = 8;
	/// <summary>
	/// Level names some screens compare Application.loadedLevel with; the mission screens live in
	/// the main scene.
	/// </summary>
	public const int GAME_MAIN 				= MainScene;
	/// <summary>
	/// GAME_MAIN and GAME_MISSION both equal 2, so a level check can't tell them apart. A switch
	/// using both as case labels would not compile, because the two case values would be
	/// duplicates.
	/// </summary>
	public const int GAME_MISSION 			= MainScene;
	public const int GAME_BATTLE 			= BattleScene;

	/// <summary>
	/// fcUIManager.ChangeScene screen indices.
	/// </summary>
	public static class SCENE_TYPE
	{
		/// <summary>
		/// This const is allowed because converting an enum member to int is a compile-time
		/// constant. It changes whenever the value of fcE_UI_TYPE.Main changes.
		/// </summary>
		public const int TOWN0MAIN = (int)fcE_UI_TYPE.Main;
	}
	
	/// <summary>
	/// UI 그리기에 연관된 Layer 번호
	/// </summary>
	public const int Layer_UI 				= 8;
	/// <summary>
	/// Unity keeps layers 0 to 7 for built-in use and allows 32 layers in total, so these numbers
	/// must match the project's layer settings. Layer 15 is not named here, and the BG2 and Drag2
	/// layers continue at 16 and 17.
	/// </summary>
	public const int Layer_UI_Drag 			= 9;
	public const int Layer_UI_Global 		= 10;
	public const int Layer_UI_Message 		= 11;
	public const int Layer_UI_Chatting 		= 12;
	public const int Layer_UI_BG 			= 13;
	public const int Layer_UI_Front			= 14;
	
	public const int Layer_UI_BG2			= 16;
	public const int Layer_UI_Drag2			= 17;

	/// <summary>
	/// 월드 레이드 타입 별 연출
	/// </summary>
	public const int WORLDRAID_ALARM_1		= 3;
	public const int WORLDRAID_ALARM_2		= 0;

	/// <summary>
	/// A grade not listed in the switch falls through to opaque black. The channels are floats from
	/// 0 to 1 and roughly match the hex tags in GetColorForString. For Rare, 0x42 is 66, and 66/255
	/// is about 0.26, against 0.25 here.
	/// </summary>
	public static Color GetColor(fcE_GRADE_TYPE eType)
	{
		switch(eType) {
		case fcE_GRADE_TYPE.Normal:		return Color.white;
		case fcE_GRADE_TYPE.Rare:		return new Color(0.25f,1.0f,0.0f,1.0f);
		case fcE_GRADE_TYPE.Master:		return new Color(0.41f,0.89f,1.0f,1.0f);
		case fcE_GRADE_TYPE.Epic:		return new Color(0.99f,0.77f,0.30f,1.0f);
		case fcE_GRADE_TYPE.Unique:		return new Color(1.0f,0.20f,0.20f,1.0f);
		case fcE_GRADE_TYPE.Legend:		return new Color(1.0f,0.20f,1.0f,1.0f);
		case fcE_GRADE_TYPE.AncientEpic:	return new Color(0.0f,0.79f,0.64f,1.0f);
		case fcE_GRADE_TYPE.AncientUnique:	return new Color(0.97f,0.48f,1.0f,1.0f);
		case fcE_GRADE_TYPE.AncientLegend:return new Color(0.97f,0.50f,0.05f,1.0f);
		}
		// Like the "[000000]" fallback in GetColorForString, this black stands for any grade value
		// the switch doesn't cover.
		return new Color(0.0f,0.0f,0.0f,1.0f);
	}
	/// <summary>
	/// Returns only an opening colour tag, with no closing "[-]". The colour therefore applies to
	/// whatever text the caller appends after it, until a "[-]" closes it.
	/// </summary>
	public static string GetColorForString(fcE_GRADE_TYPE eType)
	{
		switch(eType) {
		case fcE_GRADE_TYPE.Normal:		    return "[ffffff]";
		case fcE_GRADE_TYPE.Rare:			return "[42ff00]";
		case fcE_GRADE_TYPE.Master:		    return "[6ae5ff]";
		case fcE_GRADE_TYPE.Epic:			return "[fec64f]";
		case fcE_GRADE_TYPE.Unique:		    return "[ff3333]";
		case fcE_GRADE_TYPE.Legend:		    return "[ff33ff]";
		case fcE_GRADE_TYPE.AncientEpic:	return "[00cea5]";
		case fcE_GRADE_TYPE.AncientUnique:	return "[F97CFF]";
		case fcE_GRADE_TYPE.AncientLegend:	return "[f9820d]";
		}
		return "[000000]";
	}
    /// <summary>
    /// Wraps the grade's emoticon in a yellow tag. The emoticon lookup goes through the fcUIManager
    /// singleton, once per call.
    /// </summary>
    public static string GetGradeName(fcE_GRADE_TYPE eType)
    {
        string strGrade = "[ffff00]";       // Yellow Color
        switch (eType)
        {
            case fcE_GRADE_TYPE.Normal: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_NORMAL); break;
            case fcE_GRADE_TYPE.Rare: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_RARE); break;
            case fcE_GRADE_TYPE.Master: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_MASTER); break;
            case fcE_GRADE_TYPE.Epic: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_EPIC); break;
            case fcE_GRADE_TYPE.Unique: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_UNIQUE); break;
            case fcE_GRADE_TYPE.Legend: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_LEGEND); break;
            case fcE_GRADE_TYPE.AncientEpic: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_ANCIENT_EPIC); break;
            case fcE_GRADE_TYPE.AncientUnique: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_ANCIENT_UNIQUE); break;
            case fcE_GRADE_TYPE.AncientLegend: strGrade += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_ANCIENT_LEGEND); break;
        }
        // Every path adds the closing tag, including an unlisted grade. In that case the result is
        // "[ffff00][-]", an empty yellow span, not an empty string.
        strGrade += "[-]";
        return strGrade;
    }
    /// <summary>
    /// Maps each grade to its star sprite. Only these nine grades have a sprite, and anything else
    /// gives an empty string.
    /// </summary>
    public static string GetGradeSpritename(fcE_GRADE_TYPE eType)
    {
        switch(eType) 
        {
		case fcE_GRADE_TYPE.Normal:		return "UI_StarNormal";
		case fcE_GRADE_TYPE.Rare:		return "UI_StarRare";
		case fcE_GRADE_TYPE.Master:		return "UI_StarMaster";
		case fcE_GRADE_TYPE.Epic:		return "UI_StarEpic";
		case fcE_GRADE_TYPE.Unique:		return "UI_StarUnique";
		case fcE_GRADE_TYPE.Legend:		return "UI_StarLegend";
		case fcE_GRADE_TYPE.AncientEpic:	return "UI_StarAncientEpic";
		case fcE_GRADE_TYPE.AncientUnique:	return "UI_StarAncientUnique";
		case fcE_GRADE_TYPE.AncientLegend:	return "UI_StarAncientLegend";
		}
        return string.Empty;
    }
	/// <summary>
	/// The text key is built from the enum member's name: Rare becomes "Grade_Rare". Renaming an
	/// enum member therefore changes the key that is looked up. With useColor the result starts
	/// with an open colour tag from GetColorForString, and no closing tag is added after the text.
	/// </summary>
	public static string GetGradeString(fcE_GRADE_TYPE eType, bool useColor = true)
	{
		string strValue = string.Empty;
		if(useColor) strValue = GetColorForString(eType);
		strValue += fcSingleton<fcGameText>.Instance.GetText("Grade_"+eType.ToString());
	
		return strValue;
	}
    /// <summary>
    /// The key is "Class_" plus the enum name. GetClassTypeString further down uses different
    /// "RewardType_" keys for the same enum.
    /// </summary>
    public static string GetClassString(fcE_CLASS_TYPE eType)
    {
        return fcSingleton<fcGameText>.Instance.GetText("Class_" + eType.ToString());
    }

	/// <summary>
	/// Several sprite names don't follow the enum names. CombineHero uses HeroMix,
	/// SpecialDungeonClear uses HeroChange, Awakening uses Awaken, and the Myth types use God01 to
	/// God03. Sprite names can't be built from the enum name, so each case has to stay explicit.
	/// </summary>
	public static string GetAchievementIconName(fcE_QUEST_TYPE eType)
	{
		switch(eType)
		{
		case fcE_QUEST_TYPE.KillMonster:		return "UI_Achieve_KillMonster";
		case fcE_QUEST_TYPE.KillBoss:			return "UI_Achieve_KillBoss";
		case fcE_QUEST_TYPE.ClearPlanet:		return "UI_Achieve_ClearPlanet";
		case fcE_QUEST_TYPE.ClearHell:			return "UI_Achieve_ClearHell";
		case fcE_QUEST_TYPE.WinPVP:				return "UI_Achieve_WinPVP";
		case fcE_QUEST_TYPE.LosePVP:			return "UI_Achieve_LosePVP";
		case fcE_QUEST_TYPE.EnterRaid:			return "UI_Achieve_EnterRaid";
		case fcE_QUEST_TYPE.HelpFriend:			return "UI_Achieve_HelpFriend";
		case fcE_QUEST_TYPE.UnionHero:			return "UI_Achieve_UnionHero";
		case fcE_QUEST_TYPE.EnterTimeAttack:	return "UI_Achieve_EnterTimeAttack";
		case fcE_QUEST_TYPE.NewHero:			return "UI_Achieve_NewHero";
		case fcE_QUEST_TYPE.EquipItem:			return "UI_Achieve_EquipItem";
		case fcE_QUEST_TYPE.MasterHero:			return "UI_Achieve_MasterHero";
		case fcE_QUEST_TYPE.ClearDungeon:		return "UI_Achieve_ClearDungeon";
		case fcE_QUEST_TYPE.CombineHero:		return "UI_Achieve_HeroMix";
		case fcE_QUEST_TYPE.Transcendence:		return "UI_Achieve_Transcendence";
		case fcE_QUEST_TYPE.AccessoryMake:		return "UI_Achieve_AccessoryMake";
		case fcE_QUEST_TYPE.SpecialDungeonClear: return "UI_Achieve_HeroChange";
		case fcE_QUEST_TYPE.Awakening:			return "UI_Achieve_Awaken";
		case fcE_QUEST_TYPE.Expedition:			return "UI_Achieve_Expedition";
		case fcE_QUEST_TYPE.ClearFrozen:		return "UI_Achieve_ClearFrozen";
		case fcE_QUEST_TYPE.ClearDarkDungeon:	return "UI_Achieve_ClearDarkDungeon";
		case fcE_QUEST_TYPE.ClearNightmareNormal: return "UI_Achieve_ClearNightmare01";
		case fcE_QUEST_TYPE.ClearNightmareHell: return "UI_Achieve_ClearNightmare02";
		case fcE_QUEST_TYPE.ClearNightmareFrozen: return "UI_Achieve_ClearNightmare03";
		case fcE_QUEST_TYPE.ClearHellNormal:	return "UI_Achieve_ClearHell01";
		case fcE_QUEST_TYPE.ClearHellHell:		return "UI_Achieve_ClearHell02";
		case fcE_QUEST_TYPE.ClearHellFrozen:	return "UI_Achieve_ClearHell03";
		case fcE_QUEST_TYPE.ClearMythNormal:	return "UI_Achieve_ClearGod01";
		case fcE_QUEST_TYPE.ClearMythHell:		return "UI_Achieve_ClearGod02";
		case fcE_QUEST_TYPE.ClearMythFrozen:	return "UI_Achieve_ClearGod03";
		}
		return string.Empty;
	}
	/// <summary>
	/// Several buff types share one icon. The All, Grade, Planet and Event variants of gold, exp,
	/// hero drop, item drop and stamina each collapse to a single sprite. The numbers in the sprite
	/// names don't follow the order of the cases.
	/// </summary>
	public static string GetTimeAttackBuffIcon(fcE_EVENTBUFF_TYPE eType)
	{
		switch(eType)
		{
		case fcE_EVENTBUFF_TYPE.Attack:			return "UI_TimeAttack01_Attack";
		case fcE_EVENTBUFF_TYPE.Defense:		return "UI_TimeAttack02_Defense";
		case fcE_EVENTBUFF_TYPE.HP:				return "UI_TimeAttack03_HP";
		case fcE_EVENTBUFF_TYPE.AttackSpeed:	return "UI_TimeAttack04_AttackSpeed";
		case fcE_EVENTBUFF_TYPE.Evade:			return "UI_TimeAttack05_Evade";
		case fcE_EVENTBUFF_TYPE.CounterAttack:	return "UI_TimeAttack06_CounterAttack";
		case fcE_EVENTBUFF_TYPE.Critical:		return "UI_TimeAttack07_Critical";
		case fcE_EVENTBUFF_TYPE.Concentration:	return "UI_TimeAttack08_Concentration";
		case fcE_EVENTBUFF_TYPE.ArenaHonor:		return "UI_TimeAttack12_ArenaHonor";
		case fcE_EVENTBUFF_TYPE.Energy:			return "UI_TimeAttack13_Energy";
		case fcE_EVENTBUFF_TYPE.AllGoldDrop:		
		case fcE_EVENTBUFF_TYPE.GradeGoldDrop:
		case fcE_EVENTBUFF_TYPE.PlanetGoldDrop:													
								// The return is indented on its own line, but it still ends the
								// three stacked gold-drop cases above it.
								return "UI_TimeAttack09_GoldDrop";
		case fcE_EVENTBUFF_TYPE.AllHeroExp:
		case fcE_EVENTBUFF_TYPE.GradeHeroExp:		
								return "UI_TimeAttack11_HeroExp";
		case fcE_EVENTBUFF_TYPE.AllHeroDrop:			
		case fcE_EVENTBUFF_TYPE.GradeHeroDrop:
		case fcE_EVENTBUFF_TYPE.PlanetHeroDrop:												
								return "UI_TimeAttack10_HeroDrop";
		case fcE_EVENTBUFF_TYPE.AllItemDrop:		
		case fcE_EVENTBUFF_TYPE.GradeItemDrop:		
		case fcE_EVENTBUFF_TYPE.EventItemDrop:
		case fcE_EVENTBUFF_TYPE.PlanetItemDrop:											
								return "UI_TimeAttack15_ItemDrop";
		case fcE_EVENTBUFF_TYPE.AllStamina:			
		case fcE_EVENTBUFF_TYPE.GradeStamina:
		case fcE_EVENTBUFF_TYPE.PlanetStamina:	
		case fcE_EVENTBUFF_TYPE.EventStamina:											
								return "UI_TimeAttack14_Stamina";
		}
		// Any buff type without an icon, including ones added to the enum later, gives an empty
		// string, and callers get no error.
		return string.Empty;
	}
	public static string GetTimeAttackBuffTypeString(fcE_EVENTBUFF_TYPE eType)
	{
		// Only enum members whose underlying value is below 30 get localized text. A member with
		// value 30 or more returns an empty string without a lookup. The key is
		// "TimeAttack_BuffType_" plus the member name, so renaming a member changes the key.
		if(30 > (int)eType)
			return fcSingleton<fcGameText>.Instance.GetText("TimeAttack_BuffType_"+eType.ToString());
		return string.Empty;
	}
	
	public static string GetRewardIconName_MailAtlas(fcE_REWARD_TYPE eType)
	{
		switch (eType)
		{
		// None is listed explicitly but gives the same empty string as the fallback at the end.
		case fcE_REWARD_TYPE.None: return string.Empty;											// 없음
		case fcE_REWARD_TYPE.Hero: 
		case fcE_REWARD_TYPE.HeroGrade:
		case fcE_REWARD_TYPE.HeroAttacker:
		case fcE_REWARD_TYPE.HeroDefender:
		case fcE_REWARD_TYPE.HeroSupporter:
		case fcE_REWARD_TYPE.HeroHyrid:		
        case fcE_REWARD_TYPE.HeroSummon:
        case fcE_REWARD_TYPE.HeroContinent:
                                   // All eight hero reward kinds, whether by grade, class, summon
                                   // or continent, share one gift sprite.
                                   return "UI_Gift_Hero"; // 영웅
		case fcE_REWARD_TYPE.Item:	
		case fcE_REWARD_TYPE.ItemGrade:
		case fcE_REWARD_TYPE.Accessory:
        case fcE_REWARD_TYPE.LegendItemPiece:
        // Item pieces use the generic item gift here. GetPresentIconName gives pieces their own
        // legend and unique sprites, so the two atlases don't match for these types.
        case fcE_REWARD_TYPE.UniqueItemPiece: return "UI_Gift_Item"; // 장비
        case fcE_REWARD_TYPE.Gold: return "UI_Gift_Gold";				// 골드
		case fcE_REWARD_TYPE.RewardGroup:													// 컨텐츠 보상
		case fcE_REWARD_TYPE.MonsterGroup:
		case fcE_REWARD_TYPE.EventBuff:
		case fcE_REWARD_TYPE.EventReward:
		case fcE_REWARD_TYPE.RandomBox:		
		case fcE_REWARD_TYPE.Wanted:
        case fcE_REWARD_TYPE.PlusHeroExp:                                   
		// These eight contents-style rewards all show the random box gift sprite.
		case fcE_REWARD_TYPE.GuildBoss:                                    return "UI_Gift_RandomBox";
        case fcE_REWARD_TYPE.Carat: return "UI_Gift_Carat";				// 별
        case fcE_REWARD_TYPE.Honor: return "UI_Gift_Honor";				// 명예
        case fcE_REWARD_TYPE.Stamina: return "UI_StaminaRecharge";		// 스태미나
        case fcE_REWARD_TYPE.Energy: return "UI_StaminaEnergy";			// 기력
		case fcE_REWARD_TYPE.HeroCollection: return "UI_Gift_RandomHero";	// 랜덤 영웅
		case fcE_REWARD_TYPE.HardniumDark: return "UI_HardniumDark";	// 다크 하드니움
		case fcE_REWARD_TYPE.HardniumGreen: return "UI_HardniumGreen";	// 그린 하드니움
		// Material5, Material6 and Material7 use the same sprites that GetPresentIconName uses for
		// the promotion and transcendence stones. ConvertRewardType maps those stones to these
		// three materials.
		case fcE_REWARD_TYPE.Material5: return "UI_Gift_Advancement";
		case fcE_REWARD_TYPE.Material6: return "UI_Gift_RandomAdvancement";
		case fcE_REWARD_TYPE.Material7: return "UI_Gift_Enhancement";
		case fcE_REWARD_TYPE.DarkCoin: return "UI_Gift_DarkCoin";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Present types map to gift sprites. Mission, PT and plain keys for the same thing are stacked
	/// onto one return, so a new alias only needs another case label.
	/// </summary>
	public static string GetPresentIconName(fcE_PRESENT_TYPE eType)
    {
        switch (eType)
        {
            // Honor and Gold give the same sprites as the matching reward types in
            // GetRewardIconName_MailAtlas, so a present and its converted reward show the same
            // icon.
            case fcE_PRESENT_TYPE.Honor: return "UI_Gift_Honor";			// 명예
            case fcE_PRESENT_TYPE.Gold: return "UI_Gift_Gold";				// 골드
            case fcE_PRESENT_TYPE.Carat: 		
            case fcE_PRESENT_TYPE.CaratReward: 		
            case fcE_PRESENT_TYPE.PT_CaratPresent: return "UI_Gift_Carat";				// 별
            case fcE_PRESENT_TYPE.Stamina: return "UI_StaminaRecharge";		// 스태미나
            case fcE_PRESENT_TYPE.Energy: return "UI_StaminaEnergy";		// 기력
            case fcE_PRESENT_TYPE.HeroKey: 	
            case fcE_PRESENT_TYPE.HeroGrade: 	
            case fcE_PRESENT_TYPE.PT_CaratHeroKey:	
            case fcE_PRESENT_TYPE.PT_CaratHeroListKey:	
            case fcE_PRESENT_TYPE.MisisonHeroKey:		
            // PT_CollectionHeroKey is grouped with the hero keys here. GetPresentTypeString does
            // not list it, so there it falls to its empty default.
            case fcE_PRESENT_TYPE.PT_CollectionHeroKey:	return "UI_Gift_Hero";				// 영웅
            case fcE_PRESENT_TYPE.ItemKey:
            case fcE_PRESENT_TYPE.ItemGrade:	
            case fcE_PRESENT_TYPE.MissionItemKey:		return "UI_Gift_Item";				// 아이템 & 장비
            case fcE_PRESENT_TYPE.HardniumDark: 	return "UI_HardniumDark";			// 다크 하드니움
            case fcE_PRESENT_TYPE.HardniumGreen: 	return "UI_HardniumGreen";			// 그린 하드니움
            case fcE_PRESENT_TYPE.TimeAttackPoint: 	return "UI_TimeAttackPoint";		// 숨겨진 사원 포인트
            case fcE_PRESENT_TYPE.RewardHero: 	return "UI_Gift_RandomHero";			// 랜덤 영웅
            case fcE_PRESENT_TYPE.RandomBox: 	return "UI_Gift_RandomBox";				// 랜덤 상자
            case fcE_PRESENT_TYPE.Speed4X: 	return "UI_Gift_Speed4X";				// 스피드 4X
            case fcE_PRESENT_TYPE.ExpandExp50:	return "UI_Gift_EXP50";				// 경험치 50%
            case fcE_PRESENT_TYPE.ExpandExp100: return "UI_Gift_EXP100";				// 경험치 100%
            case fcE_PRESENT_TYPE.PT_StrongPromotionStone: return "UI_Gift_Advancement";	// Advancement		
            case fcE_PRESENT_TYPE.PT_UnKnownPromotionStone: return "UI_Gift_RandomAdvancement";	// 랜덤 Advancement	
            case fcE_PRESENT_TYPE.PT_TranscendentalersStone: return "UI_Gift_Enhancement";	// Enhancement		
            case fcE_PRESENT_TYPE.PT_DarkCoin: return "UI_Gift_DarkCoin";		// 다크코인	
            case fcE_PRESENT_TYPE.ExpandExp200: return "UI_Gift_EXP200";		// EXP 200%
            case fcE_PRESENT_TYPE.ExpandExp400: return "UI_Gift_EXP400";		// EXP 400%
            case fcE_PRESENT_TYPE.MissionLegendItemPiece:  
            // Mission and PT pieces of the same grade share a sprite.
            case fcE_PRESENT_TYPE.PT_LegendItemPiece: return "UI_Gift_LegendItemPiece";		// 전설 장비 조각
            case fcE_PRESENT_TYPE.MissionUniqueItemPiece: 
            case fcE_PRESENT_TYPE.PT_UniqueItemPiece: return "UI_Gift_UniqueItemPiece";		// 유니크 장비 조각
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the small currency and resource icons. This is a separate set of six names, distinct
    /// from the "UI_Gift_" names used for presents and mail.
    /// </summary>
    public static string GetRewardIconName(fcE_UI_REWARD_TYPE eType)
    {
        switch (eType)
        {
            case fcE_UI_REWARD_TYPE.Gold: return "UI_Gold";
            case fcE_UI_REWARD_TYPE.Carat: return "UI_Carat";
            case fcE_UI_REWARD_TYPE.Honor: return "UI_Honor";
            case fcE_UI_REWARD_TYPE.Hero: return "UI_Hero";
            case fcE_UI_REWARD_TYPE.Stamina: return "UI_Stamina";
            case fcE_UI_REWARD_TYPE.Energy: return "UI_Energy";
        }
        return string.Empty;
    }

    /// <summary>
    /// Narrows present types to the six UI reward icons by delegating to GetRewardIconName. Item
    /// keys, Hardnium and the other present types are not mapped and give an empty string, even
    /// though GetPresentIconName has sprites for them.
    /// </summary>
    public static string GetDailyQuestRewardIconName(fcE_PRESENT_TYPE eType)
    {
        switch (eType)
        {
            case fcE_PRESENT_TYPE.Carat:
            case fcE_PRESENT_TYPE.CaratReward:
            case fcE_PRESENT_TYPE.PT_CaratPresent: return GetRewardIconName(fcE_UI_REWARD_TYPE.Carat);
            case fcE_PRESENT_TYPE.HeroKey:
            case fcE_PRESENT_TYPE.HeroGrade: return GetRewardIconName(fcE_UI_REWARD_TYPE.Hero);
            case fcE_PRESENT_TYPE.Honor: return GetRewardIconName(fcE_UI_REWARD_TYPE.Honor);
            case fcE_PRESENT_TYPE.Gold: return GetRewardIconName(fcE_UI_REWARD_TYPE.Gold);
            case fcE_PRESENT_TYPE.Stamina: return GetRewardIconName(fcE_UI_REWARD_TYPE.Stamina);
            case fcE_PRESENT_TYPE.Energy: return GetRewardIconName(fcE_UI_REWARD_TYPE.Energy);
        }
        return string.Empty;
    }

    public static string GetPVPGradeEmoticon(fcE_PVP_GRADE eType)
    {
        // GM2 is folded into GM1 before the switch, so both GM grades reach the single UI_UML_GM
        // case.
        if (eType == fcE_PVP_GRADE.GM1 || eType == fcE_PVP_GRADE.GM2) eType = fcE_PVP_GRADE.GM1;

        // Count is the starting value, so any grade the switch doesn't list, including None,
        // reaches the emoticon lookup below with Count.
        fcE_UI_EMOTICON_LIST eEmoticonType = fcE_UI_EMOTICON_LIST.Count;
        switch (eType)
        {
            case fcE_PVP_GRADE.Grade1:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_1;
                break;
            case fcE_PVP_GRADE.Grade2:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_2;
                break;
            case fcE_PVP_GRADE.Grade3:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_3;
                break;
            case fcE_PVP_GRADE.Grade4:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_4;
                break;
            case fcE_PVP_GRADE.Grade5:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_5;
                break;
            case fcE_PVP_GRADE.Grade6:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_6;
                break;
            case fcE_PVP_GRADE.Grade7:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_7;
                break;
            case fcE_PVP_GRADE.Grade8:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_8;
                break;
            case fcE_PVP_GRADE.Grade9:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_9;
                break;
            case fcE_PVP_GRADE.Grade10:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_10;
                break;
            case fcE_PVP_GRADE.Grade11:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_11;
                break;
            case fcE_PVP_GRADE.Grade12:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GRADE_12;
                break;
            case fcE_PVP_GRADE.GM1:
                eEmoticonType = fcE_UI_EMOTICON_LIST.UI_UML_GM;
                break;
        }
        string strEmoticon = fcSingleton<fcUIManager>.Instance.GetEmoticon(eEmoticonType);
        // For None the result is the balloon emoticon with no colour tag. The emoticon looked up
        // just above is not used in that case.
        if (eType == fcE_PVP_GRADE.None)
        {
            return fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_UI_EMOTICON_LIST.UI_UML_BALLOON);
        }

        // Every matched grade is wrapped in a gold colour tag and closed with "[-]".
        return "[f0b200]" + strEmoticon + "[-]";
    }
    /// <summary>
    /// Inserts commas from the right, using the length of the string before any insert. Each later
    /// insert lands further left, so it is not shifted by the commas already added. For 1234567,
    /// the inserts at 4 and then 1 give "1,234,567". For -1234567 the inserts are at 5 and 2,
    /// giving "-1,234,567".
    /// </summary>
    public static string ConvertNumberToString(int iNumber)
    {
        // 263402 -> 263,402
        string strValue = iNumber.ToString();
        // The minus sign is kept out of the digit count, so the number of groups and the break
        // test only look at digits.
        int iSign = (iNumber < 0) ? 1 : 0;
        int iLength = strValue.Length;
        // Three digits or fewer come back unchanged, sign or not. For example, -999 stays "-999".
        if (iLength - iSign <= 3) return strValue;

        int iCount = (iLength - iSign) / 3;
        for (int i = 0; i < iCount; i++)
        {
            int iLocation = (i + 1) * 3;
            // This stops a leading comma when the digit count is a multiple of three. For 263402
            // the second pass has location 6, which is not below 6, so the loop exits after one
            // comma.
            if (iLocation >= iLength - iSign) break;

            // The separator is always a literal comma, whatever the current culture.
            strValue = strValue.Insert(iLength - iLocation, ",");
        }

        return strValue;
    }

    /// <summary>
    /// Daily quests reuse achievement sprites. ContinueWinPVP and WinPVP show the same icon, and an
    /// unlisted quest type gives an empty string.
    /// </summary>
    public static string GetDailyQuestIcon(fcE_DAILY_QUEST_TYPE eType)
    {
        switch (eType)
        {
            case fcE_DAILY_QUEST_TYPE.KillMonster: return "UI_Achieve_KillMonster";
            case fcE_DAILY_QUEST_TYPE.KillBoss: return "UI_Achieve_KillBoss";
            case fcE_DAILY_QUEST_TYPE.ClearHell: return "UI_Achieve_ClearHell";
            case fcE_DAILY_QUEST_TYPE.WinPVP: return "UI_Achieve_WinPVP";
            case fcE_DAILY_QUEST_TYPE.HelpFriend: return "UI_Achieve_HelpFriend";
            case fcE_DAILY_QUEST_TYPE.EnterTimeAttack: return "UI_Achieve_EnterTimeAttack";
            case fcE_DAILY_QUEST_TYPE.GetHero: return "UI_Achieve_NewHero";
            case fcE_DAILY_QUEST_TYPE.GetItem: return "UI_Achieve_EquipItem";
            case fcE_DAILY_QUEST_TYPE.UpgradeHero: return "UI_Achieve_MasterHero";
            case fcE_DAILY_QUEST_TYPE.EnterDungeon: return "UI_Achieve_ClearDungeon";
            case fcE_DAILY_QUEST_TYPE.GetHeroKey: return "UI_Achieve_HeroMix";
            case fcE_DAILY_QUEST_TYPE.ContinueWinPVP: return "UI_Achieve_WinPVP";
            case fcE_DAILY_QUEST_TYPE.ClearFrozen: return "UI_Achieve_ClearFrozen";
        }

        return string.Empty;
    }

    // fcE_PRESENT_TYPE -> fcE_REWARD_TYPE 타입으로 바꾼다.
    public static fcE_REWARD_TYPE ConvertRewardType(fcE_PRESENT_TYPE eType)
    {
        // Only the present types listed below have a reward equivalent. The three stones become
        // Material5, Material6 and Material7, and all three carat variants become Carat.
        switch (eType)
        {
            case fcE_PRESENT_TYPE.Honor: return fcE_REWARD_TYPE.Honor;
            case fcE_PRESENT_TYPE.Gold: return fcE_REWARD_TYPE.Gold;
            case fcE_PRESENT_TYPE.Carat:
            case fcE_PRESENT_TYPE.CaratReward:
            case fcE_PRESENT_TYPE.PT_CaratPresent: return fcE_REWARD_TYPE.Carat;
            case fcE_PRESENT_TYPE.Stamina: return fcE_REWARD_TYPE.Stamina;
            case fcE_PRESENT_TYPE.Energy: return fcE_REWARD_TYPE.Energy;
            case fcE_PRESENT_TYPE.HeroKey: return fcE_REWARD_TYPE.Hero;
            case fcE_PRESENT_TYPE.ItemKey: return fcE_REWARD_TYPE.Item;
            case fcE_PRESENT_TYPE.HeroGrade: return fcE_REWARD_TYPE.HeroGrade;
            case fcE_PRESENT_TYPE.ItemGrade: return fcE_REWARD_TYPE.ItemGrade;
            case fcE_PRESENT_TYPE.HardniumDark: return fcE_REWARD_TYPE.HardniumDark;
            case fcE_PRESENT_TYPE.HardniumGreen: return fcE_REWARD_TYPE.HardniumGreen;
            case fcE_PRESENT_TYPE.RandomBox: return fcE_REWARD_TYPE.RandomBox;
            case fcE_PRESENT_TYPE.PT_StrongPromotionStone: return fcE_REWARD_TYPE.Material5;
            case fcE_PRESENT_TYPE.PT_UnKnownPromotionStone: return fcE_REWARD_TYPE.Material6;
            case fcE_PRESENT_TYPE.PT_TranscendentalersStone: return fcE_REWARD_TYPE.Material7;
            case fcE_PRESENT_TYPE.PT_DarkCoin: return fcE_REWARD_TYPE.DarkCoin;
            // Mission and PT hero keys, item pieces, time-attack points and the speed and exp
            // boosts all become None. GetRewardIconName_MailAtlas turns None into an empty sprite
            // name.
            default: return fcE_REWARD_TYPE.None;
        }
    }
	
    /// <summary>
    /// Returns localized names by fixed text keys. RandomBox uses the key "RandomBox2", and the
    /// stones use the numbered HeroPromotionMaterialName keys.
    /// </summary>
    public static string GetPresentTypeString(fcE_PRESENT_TYPE eType)
    {
        switch (eType)
        {
            case fcE_PRESENT_TYPE.Honor: return fcSingleton<fcGameText>.Instance.GetText("Honor");
            case fcE_PRESENT_TYPE.Gold: return fcSingleton<fcGameText>.Instance.GetText("Gold");
            case fcE_PRESENT_TYPE.Carat: 		
            case fcE_PRESENT_TYPE.CaratReward: 		
            case fcE_PRESENT_TYPE.PT_CaratPresent: return fcSingleton<fcGameText>.Instance.GetText("Carat");
            case fcE_PRESENT_TYPE.Stamina: return fcSingleton<fcGameText>.Instance.GetText("Stamina");
            case fcE_PRESENT_TYPE.Energy: return fcSingleton<fcGameText>.Instance.GetText("Energy");
            case fcE_PRESENT_TYPE.HeroKey: 		
            case fcE_PRESENT_TYPE.HeroGrade: 	
            case fcE_PRESENT_TYPE.PT_CaratHeroKey:	
            case fcE_PRESENT_TYPE.PT_CaratHeroListKey:	
            // PT_CollectionHeroKey and the item pieces are not listed in this method, so they
            // reach the default and return an empty string.
            case fcE_PRESENT_TYPE.MisisonHeroKey:	return fcSingleton<fcGameText>.Instance.GetText("Hero");
            case fcE_PRESENT_TYPE.ItemKey:
            case fcE_PRESENT_TYPE.ItemGrade:	
            case fcE_PRESENT_TYPE.MissionItemKey:		return fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Item");
            case fcE_PRESENT_TYPE.HardniumDark: 	return fcSingleton<fcGameText>.Instance.GetText("HardniumDark");
            case fcE_PRESENT_TYPE.HardniumGreen: 	return fcSingleton<fcGameText>.Instance.GetText("HardniumGreen");
            case fcE_PRESENT_TYPE.TimeAttackPoint: 	return fcSingleton<fcGameText>.Instance.GetText("TimeAttackPoint");
            case fcE_PRESENT_TYPE.RewardHero: 	return fcSingleton<fcGameText>.Instance.GetText("RewardHero");
            case fcE_PRESENT_TYPE.RandomBox: 	return fcSingleton<fcGameText>.Instance.GetText("RandomBox2");
            case fcE_PRESENT_TYPE.PT_StrongPromotionStone: return fcSingleton<fcGameText>.Instance.GetText("HeroPromotionMaterialName_1");	
            case fcE_PRESENT_TYPE.PT_UnKnownPromotionStone: return fcSingleton<fcGameText>.Instance.GetText("HeroPromotionMaterialName_2");	
            case fcE_PRESENT_TYPE.PT_TranscendentalersStone: return fcSingleton<fcGameText>.Instance.GetText("HeroPromotionMaterialName_3");	
            case fcE_PRESENT_TYPE.PT_DarkCoin: return fcSingleton<fcGameText>.Instance.GetText("DarkCoin");	

            case fcE_PRESENT_TYPE.Speed4X:
            case fcE_PRESENT_TYPE.ExpandExp50:
            case fcE_PRESENT_TYPE.ExpandExp100:
            case fcE_PRESENT_TYPE.ExpandExp200:
            case fcE_PRESENT_TYPE.ExpandExp400: return string.Empty; // 가차가 아니라 임시로 보내주는 것이기 때문에 GameText 없이 설명에 직접 표시함.
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Treats the input as a percent increase and returns it as a multiplier. For example, 50 gives
    /// 1.5 and is shown as "1.5", while 100 gives exactly 2 and is shown as "2".
    /// </summary>
    public static string ConvertRateByPercent(float fValue)
    {
        fValue = (fValue + 100.0f) / 100.0f;

        int iValue = (int)fValue;
        // A fractional multiplier is shown with one decimal place. A whole one is shown without
        // decimals.
        if (fValue - iValue > 0)
        {
            return string.Format("{0:0.0}", fValue);
        }

        // The cast cuts toward zero. For a negative multiplier with a fraction the test above
        // fails, so the integer part is returned: -150 gives -0.5, which is shown as "0".
        return iValue.ToString();
    }

	/// <summary>
	/// The size comes back exactly as passed in. eType is not read.
	/// </summary>
	public static Vector3 GetFontSize(fcE_UI_FONT_SIZE eType, Vector3 vSize)
	{
        return vSize;
	}
    /// <summary>
    /// Only Master and Staff have their own text. Every other member grade, including values added
    /// later, shows the plain member label.
    /// </summary>
    public static string GetGuildGradeName(fcE_GUILD_MEMBER_GRADE grade)
    {
        if (grade == fcE_GUILD_MEMBER_GRADE.Master) return fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Master");
        if (grade == fcE_GUILD_MEMBER_GRADE.Staff) return fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Staff");
        return fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Member");
    }


    /// <summary>
    /// Keys come from the reward type texts, not from the "Class_" keys used by GetClassString. A
    /// class not listed here gives an empty string.
    /// </summary>
    public static string GetClassTypeString(fcE_CLASS_TYPE eType)
    {
        switch (eType)
        {
            case fcE_CLASS_TYPE.Defender:
                return fcSingleton<fcGameText>.Instance.GetText("RewardType_HeroDefender");
            case fcE_CLASS_TYPE.Attacker:
                return fcSingleton<fcGameText>.Instance.GetText("RewardType_HeroAttacker");
            case fcE_CLASS_TYPE.Supporter:
                return fcSingleton<fcGameText>.Instance.GetText("RewardType_HeroSupporter");
            case fcE_CLASS_TYPE.Hybrid:
                return fcSingleton<fcGameText>.Instance.GetText("RewardType_HeroHyrid");
            case fcE_CLASS_TYPE.Summon:
                return fcSingleton<fcGameText>.Instance.GetText("RewardType_HeroSummon");
        }

        return string.Empty;
    }

    /// <summary>
    /// Index is a position from 0 to 6 in a fixed order of resources. A negative or larger index
    /// gives an empty string, so the order here must match whatever list the callers index.
    /// </summary>
    public static string GetAwakeningResourceName(int Index)
    {
        switch (Index)
        {
            case 0: return fcSingleton<fcGameText>.Instance.GetText("AwakeningMaterial1");
            case 1: return fcSingleton<fcGameText>.Instance.GetText("HardniumDark");
            case 2: return fcSingleton<fcGameText>.Instance.GetText("HardniumGreen");
            case 3: return fcSingleton<fcGameText>.Instance.GetText("RewardType_DarkCoin");
            case 4: return fcSingleton<fcGameText>.Instance.GetText("StrongPromotionStone");
            case 5: return fcSingleton<fcGameText>.Instance.GetText("UnknownPrmotionStone");
            case 6: return fcSingleton<fcGameText>.Instance.GetText("TranscendStone");
            default: return string.Empty;
        }
    }

    /// <summary>
    /// The icon suffix 1 to 4 follows the tier: base, nightmare, hell, god. The word in the name
    /// follows the Normal, Dark or Frozen variant.
    /// </summary>
    public static string GetMissionGradeIconResourceName(fcE_MISSION_GRADE_TYPE missionGrade)
    {
        switch (missionGrade)
        {
            case fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL:
                return "UI_Planet_Normal_1";
            case fcE_MISSION_GRADE_TYPE.fcEMG_DARK:
                return "UI_Planet_Dark_1";
            case fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN:
                return "UI_Planet_Frozen_1";
            case fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_NORMAL:
                return "UI_Planet_Normal_2";
            case fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_DARK:
                return "UI_Planet_Dark_2";
            case fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_FROZEN:
                return "UI_Planet_Frozen_2";
            case fcE_MISSION_GRADE_TYPE.fcEMG_HELL_NORMAL:
                return "UI_Planet_Normal_3";
            case fcE_MISSION_GRADE_TYPE.fcEMG_HELL_DARK:
                return "UI_Planet_Dark_3";
            case fcE_MISSION_GRADE_TYPE.fcEMG_HELL_FROZEN:
                return "UI_Planet_Frozen_3";
            case fcE_MISSION_GRADE_TYPE.fcEMG_GOD_NORMAL:
                return "UI_Planet_Normal_4";
            case fcE_MISSION_GRADE_TYPE.fcEMG_GOD_DARK:
                return "UI_Planet_Dark_4";
            case fcE_MISSION_GRADE_TYPE.fcEMG_GOD_FROZEN:
                return "UI_Planet_Frozen_4";
        }

        // Unlike most lookups here, an unknown grade falls back to the base normal planet icon
        // instead of an empty string.
        return "UI_Planet_Normal_1";
    }

    /// <summary>
    /// Five of the UI layers above are listed here. Message, BG, Front and BG2 are left out. The
    /// array is a public static field that is not readonly, so any caller can change its contents,
    /// and every later reader sees the change.
    /// </summary>
    public static int[] iMessageBox_DisableLayer = new int[]
    {
        fcGAME_TYPE.Layer_UI,
        fcGAME_TYPE.Layer_UI_Drag,
        fcGAME_TYPE.Layer_UI_Global,
        fcGAME_TYPE.Layer_UI_Chatting,
        fcGAME_TYPE.Layer_UI_Drag2,
    };

    /// <summary>
    /// This list is the message box list without the chatting layer. The two arrays are separate
    /// instances, so changing one does not affect the other.
    /// </summary>
    public static int[] iChatting_DisableLayer = new int[]
    {
        fcGAME_TYPE.Layer_UI,
        fcGAME_TYPE.Layer_UI_Drag,
        fcGAME_TYPE.Layer_UI_Global,
        fcGAME_TYPE.Layer_UI_Drag2,
    };
}
