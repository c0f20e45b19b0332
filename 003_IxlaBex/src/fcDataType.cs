/*
 * Turns text names from data tables into enum values by comparing the string with each member's
 * ToString name, an exact case-sensitive match. Most converters walk the integers from 0 up to,
 * but not including, a sentinel member (Count, Max or None) and cast each one, so only members
 * numbered inside that range can match. The language and alignment converters walk Enum.GetValues
 * instead. A miss logs through fcDebug and returns a fallback that differs per enum, so each
 * caller has to test against its own enum's fallback.
 */
using UnityEngine;

public static class fcDataType
{
    #region service type
    public static fcE_SERVICE_TYPE GetServiceType(string strType)
    {
        // The loop stops before None, so the string "None" or the name of any member numbered
        // after it is never matched. Such a string falls through to the error log and still
        // returns None.
        for (int i = 0; i < (int)fcE_SERVICE_TYPE.None; i++)
        {
            fcE_SERVICE_TYPE tmpType = (fcE_SERVICE_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error Service Type : " + strType);

        return fcE_SERVICE_TYPE.None;
    }
    #endregion

    #region skill type
    public static fcE_SKILL_TYPE GetSkillType(string strType)
    {
        // Members 0 to Count-1 are tried. An unknown name logs and returns None rather than the
        // Count bound.
        for (int i = 0; i < (int)fcE_SKILL_TYPE.Count; i++)
        {
            fcE_SKILL_TYPE tmpType = (fcE_SKILL_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error Skill Type : " + strType);

        return fcE_SKILL_TYPE.None;
    }
    #endregion

    #region status abnormal type string to fcE_ABNORMAL_TYPE enum
    public static fcE_ABNORMAL_TYPE GetAbnoralType(string strType)
    { 
        for(int i = 0; i < (int)fcE_ABNORMAL_TYPE.Count; i++)
        {
            fcE_ABNORMAL_TYPE tmpType = (fcE_ABNORMAL_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error Abnoraml Type : " + strType);

        return fcE_ABNORMAL_TYPE.None;
    }
    #endregion

    #region character stat_id type string to fcE_STAT_TYPE enum
    public static fcE_STAT_TYPE GetStatType(string strType)
    {
        // An empty stat name means no stat and returns Count without logging. A non-empty unknown
        // name returns the same Count but also logs, so the return value alone can't tell the two
        // cases apart.
        if (strType == string.Empty)
            return fcE_STAT_TYPE.Count;

        for (int i = 0; i < (int)fcE_STAT_TYPE.Count; i++)
        {
            fcE_STAT_TYPE tmpType = (fcE_STAT_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error Stat Type : " + strType);

        return fcE_STAT_TYPE.Count;
    }
    #endregion

    #region ability target_type type string to fcE_USE_TARGET_TYPE enum
    public static fcE_USE_TARGET_TYPE GetTargetType(string strType)
    {
        for (int i = 0; i < (int)fcE_USE_TARGET_TYPE.Count; i++)
        {
            fcE_USE_TARGET_TYPE tmpType = (fcE_USE_TARGET_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        // A miss gives None here, as it does for the effect position and class converters below.
        fcDebug.LogError("Error Target Type : " + strType);

        return fcE_USE_TARGET_TYPE.None;
    }
    #endregion

    #region character effect position type string to fcE_CHARACTER_EFFECT_POSITION enum
    public static fcE_CHARACTER_EFFECT_POSITION GetCharacterEffectPos(string strType)
    {
        for (int i = 0; i < (int)fcE_CHARACTER_EFFECT_POSITION.Count; i++)
        {
            fcE_CHARACTER_EFFECT_POSITION kPosType = (fcE_CHARACTER_EFFECT_POSITION)i;
            if (kPosType.ToString() == strType)
                return kPosType;
        }

        fcDebug.LogError("Error character effect pos Type : " + strType);

        return fcE_CHARACTER_EFFECT_POSITION.None;
    }
    #endregion

    #region character grade type string to fcE_GRADE_TYPE enum
    public static fcE_GRADE_TYPE GetGradeType(string strType)
    {
        for (int i = 0; i < (int)fcE_GRADE_TYPE.Count; i++)
        {
            fcE_GRADE_TYPE tmpType = (fcE_GRADE_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }
        // An unmatched grade falls back to Normal, which is a real grade, so a misspelt grade
        // becomes Normal and only the log line shows it.
        fcDebug.LogError("Error grade Type : " + strType);

        return fcE_GRADE_TYPE.Normal;
    }
    #endregion

    #region character class type string to fcE_CLASS_TYPE enum
    public static fcE_CLASS_TYPE GetClassType(string strType)
    {
        for (int i = 0; i < (int)fcE_CLASS_TYPE.Count; i++)
        {
            fcE_CLASS_TYPE tmpType = (fcE_CLASS_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }
        fcDebug.LogError("Error class Type : " + strType);

        return fcE_CLASS_TYPE.None;
    }

    #endregion

    #region mission stage type string to fcE_MISSION_STAGE_TYPE enum
    public static fcE_MISSION_STAGE_TYPE GetMissionStageType(string strType)
    {
        for (int i = 0; i < (int)fcE_MISSION_STAGE_TYPE.Count; i++)
        {
            fcE_MISSION_STAGE_TYPE missionStage = (fcE_MISSION_STAGE_TYPE)i;
            if (missionStage.ToString() == strType)
                return missionStage;
        }

        // Unlike its neighbours, this converter logs nothing on a miss. An unknown stage name
        // quietly becomes Normal, which IsFrozenNewContentMissionStageType then reports as false.
        return fcE_MISSION_STAGE_TYPE.Normal;
    }

    #endregion

    #region Reward Type string to fcE_REWARD_TYPE enum

    public static fcE_REWARD_TYPE GetRewardType(string strType)
    {
        for (int i = 0; i < (int)fcE_REWARD_TYPE.Count; i++)
        {
            fcE_REWARD_TYPE tmpType = (fcE_REWARD_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error reward Type : " + strType);

        return fcE_REWARD_TYPE.None;
    }
    #endregion

    #region mission info type string to fcE_MISSION_MODE_TYPE enum
    public static fcE_MISSION_MODE_TYPE GetMissionType(string strType)
    {
        for (int i = 0; i < (int)fcE_MISSION_MODE_TYPE.Count; i++)
        {
            fcE_MISSION_MODE_TYPE missionModeType = (fcE_MISSION_MODE_TYPE)i;
            if (missionModeType.ToString() == strType)
                return missionModeType;
        }

        fcDebug.LogError("Error mission Type : " + strType);

        return fcE_MISSION_MODE_TYPE.None;
    }

    #endregion

    #region Quest Type string to fcE_QUEST_TYPE enum
    public static fcE_QUEST_TYPE GetQuestType(string strType)
    {
        for (int i = 0; i < (int)fcE_QUEST_TYPE.Count; i++)
        {
            fcE_QUEST_TYPE type = (fcE_QUEST_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }

        fcDebug.LogError("Error Quest Type : " + strType);

        // The quest, daily quest, shop category, shop item, other, event buff and present
        // converters all return their Count sentinel on a miss, so a caller detects a bad name by
        // comparing with Count.
        return fcE_QUEST_TYPE.Count;
    }
    #endregion

    #region Daily Quest Type string to fcE_DAILY_QUEST_TYPE enum
    public static fcE_DAILY_QUEST_TYPE GetDailyQuestType(string strType)
    {
        for (int i = 0; i < (int)fcE_DAILY_QUEST_TYPE.Count; i++)
        {
            fcE_DAILY_QUEST_TYPE type = (fcE_DAILY_QUEST_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }

        fcDebug.LogError("Error Daily Quest Type : " + strType);

        return fcE_DAILY_QUEST_TYPE.Count;
    }
    #endregion

    #region shopitem category string to fcE_SHOPITEM_CATEGORY enum
    public static fcE_SHOPITEM_CATEGORY GetShopItemCategory(string strCategory)
    {
        for (int i = 0; i < (int)fcE_SHOPITEM_CATEGORY.Count; i++)
        {
            fcE_SHOPITEM_CATEGORY type = (fcE_SHOPITEM_CATEGORY)i;
            if (type.ToString() == strCategory)
                return type;
        }

        fcDebug.LogError("Error ShoptItem Category : " + strCategory);

        return fcE_SHOPITEM_CATEGORY.Count;
    }
    #endregion

    #region shopitem type string to fcE_SHOPITEM_TYPE enum
    public static fcE_SHOPITEM_TYPE GetShopItemType(string strType)
    {
        for (int i = 0; i < (int)fcE_SHOPITEM_TYPE.Count; i++)
        {
            fcE_SHOPITEM_TYPE type = (fcE_SHOPITEM_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }

        fcDebug.LogError("Error ShopItem Type : " + strType);

        return fcE_SHOPITEM_TYPE.Count;
    }
    #endregion

    #region other type string to fcE_OTHER_TYPE enum
    public static fcE_OTHER_TYPE GetOtherType(string strType)
    {
        for (int i = 0; i < (int)fcE_OTHER_TYPE.Count; i++)
        {
            fcE_OTHER_TYPE type = (fcE_OTHER_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }
        fcDebug.LogError("Error Ohter Type : " + strType);

        return fcE_OTHER_TYPE.Count;
    }
    #endregion

    #region eventbuff_type string to fcE_EVENTBUFF_TYPE enum
    public static fcE_EVENTBUFF_TYPE GetEventBuffType(string strType)
    {
        for (int i = 0; i < (int)fcE_EVENTBUFF_TYPE.Count; i++)
        {
            fcE_EVENTBUFF_TYPE type = (fcE_EVENTBUFF_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }
        fcDebug.LogError("Error EventBuff Type : " + strType);

        return fcE_EVENTBUFF_TYPE.Count;
    }
    #endregion

    #region item type string to fcE_ITEM_TYPE enum
    public static fcE_ITEM_TYPE GetItemType(string strType)
    {
        for (int i = 0; i < (int)fcE_ITEM_TYPE.Max; i++)
        {
            fcE_ITEM_TYPE type = (fcE_ITEM_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }
        fcDebug.LogError("Error Item Type : " + strType);

        // Both item converters use Max as the scan bound and as the miss value.
        return fcE_ITEM_TYPE.Max;
    }
    #endregion

    #region item special type string to fcE_ITEM_SPECIAL_TYPE
    public static fcE_ITEM_SPECIAL_TYPE GetItemSpecialType(string strType)
    {
        for (int i = 0; i < (int)fcE_ITEM_SPECIAL_TYPE.Max; i++)
        {
            fcE_ITEM_SPECIAL_TYPE type = (fcE_ITEM_SPECIAL_TYPE)i;
            if (type.ToString() == strType)
                return type;
        }
        fcDebug.LogError("Error Item Special Type : " + strType);

        return fcE_ITEM_SPECIAL_TYPE.Max;
    }
    #endregion

    #region present_type string to fcE_PRESENT_TYPE enum
    public static fcE_PRESENT_TYPE GetPresentType(string strType)
    {
        for (int i = 0; i < (int)fcE_PRESENT_TYPE.Count; i++)
        {
            fcE_PRESENT_TYPE tmpType = (fcE_PRESENT_TYPE)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error Present Type : " + strType);

        return fcE_PRESENT_TYPE.Count;
    }
    #endregion

    #region Language type
    public static fcE_LANGUAGE_TYPE GetLanguageType(string strType)
    {
        // Enum.GetValues yields every defined member, so any defined name can match whatever
        // number it has, without a sentinel bound.
        System.Array arr = System.Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
        foreach (fcE_LANGUAGE_TYPE tmpType in arr)
        {
            if (strType == tmpType.ToString())
                return tmpType;
        }

        fcDebug.LogError("Error Language Type : " + strType);

        // An unknown language code logs and falls back to KOR, so the caller still receives a
        // usable language.
        return fcE_LANGUAGE_TYPE.KOR;
    }
    #endregion

    #region Scenario Align Type
    public static fcE_Scenario_Image_Align GetScenarioAlignType(string strType)
    {
        System.Array arr = System.Enum.GetValues(typeof(fcE_Scenario_Image_Align));
        foreach (fcE_Scenario_Image_Align tmpType in arr)
        {
            if (strType == tmpType.ToString())
                return tmpType;
        }

        fcDebug.LogError("Error Align Type : " + strType);

        // Unknown align names give Left.
        return fcE_Scenario_Image_Align.Left;
    }
    #endregion

    #region Carat Event Type
    public static fcE_Carat_Event_Type GetCaratEventType(string strType)
    {
        for (int i = 0; i < (int)fcE_Carat_Event_Type.Count; i++)
        {
            fcE_Carat_Event_Type tmpType = (fcE_Carat_Event_Type)i;
            if (tmpType.ToString() == strType)
                return tmpType;
        }

        fcDebug.LogError("Error Carat Event Type : " + strType);

        // A bad carat event name becomes None after logging.
        return fcE_Carat_Event_Type.None;
    }
    #endregion

    #region Frozen New Content Mission stage

    /// <summary>
    /// Splits mission stage types into two sets. ItemDrop, HeroDropEX and RandomDrop return true.
    /// Normal, HeroDrop, ExpDrop and Boss return false, and any member not listed also reaches the
    /// final return false.
    /// </summary>
    public static bool IsFrozenNewContentMissionStageType(fcE_MISSION_STAGE_TYPE eType)
    {
        switch (eType)
        {
            case fcE_MISSION_STAGE_TYPE.Normal:
            case fcE_MISSION_STAGE_TYPE.HeroDrop:
            case fcE_MISSION_STAGE_TYPE.ExpDrop:
            case fcE_MISSION_STAGE_TYPE.Boss:
                return false;

            case fcE_MISSION_STAGE_TYPE.ItemDrop:
            case fcE_MISSION_STAGE_TYPE.HeroDropEX:
            case fcE_MISSION_STAGE_TYPE.RandomDrop:
                return true;
        }
        return false;
    }
    #endregion
}
