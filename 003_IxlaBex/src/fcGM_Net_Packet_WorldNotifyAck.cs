/*
 * Builds a world chat announcement from a server notification. SetData copies the player name,
 * notification type, data key, acquisition reason and a raid reward grade. Update chooses a
 * localized template by type, fills in who, what and where, and posts the result to chat. Hero and
 * item names come from data lookups and are shown with their grade name and grade color. The where
 * text comes from the two reason helpers, which map reason codes to text keys.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_Packet_WorldNotifyAck : fcGameMessage
{
    /// <summary>
    /// The type code from the packet; the numeric meanings Update relies on are listed in the
    /// comment there.
    /// </summary>
    int _iNotifyType = 0;
    /// <summary>
    /// Holds the data key of the hero or item for most types, but for type 2 it is printed as a
    /// plain number in the mission message.
    /// </summary>
    int _iNotifyKey = 0;
    int _iReason = 0;
    /// <summary>
    /// Only grades above zero change how the name is shown.
    /// </summary>
    fcE_GRADE_TYPE _eDarkRaidRewardGrade = fcE_GRADE_TYPE.Normal;
    string _strName = string.Empty;

    public fcGM_Net_Packet_WorldNotifyAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_WorldNotifyAck ", "None");
        WorldNotifyAck packet = new WorldNotifyAck();
        packet.ByteToPacket(pData);

        _strName = fcNetManager.ConvertString(packet.name);
        _iNotifyType = packet.notify_type;
        _iNotifyKey = packet.notify_key;
        _iReason = packet.reason;
        _eDarkRaidRewardGrade = (fcE_GRADE_TYPE)packet.dark_raid_reward_grade;
    }

    public override bool Update()
    {
        // HERALD is the default chat type; only the dark raid branch changes it.
        fcE_CHATTING_TYPE type = fcE_CHATTING_TYPE.HERALD;
        
        // notify_type
        // Hero = 0,
        // Item = 1,
        // Mission = 2,
        // DarkRaid = 3,
        // Dungeon = 4,
        // Promotion = 5,
        // RandomBoxHero = 6,
        // RandomBoxItem = 7,
        // HeroTranscend = 8

        string strMsg = string.Empty;
        string strName = string.Empty;
        // A grade above zero wraps the name between that grade's color prefix and the [-] suffix;
        // zero or below uses the plain name.
        if (0 < (int)_eDarkRaidRewardGrade)
        {
            // 공습 명예등급 색 표현.
            strName = fcGAME_TYPE.GetColorForString(_eDarkRaidRewardGrade) + _strName + "[-]";
        }
        else strName = _strName;
                
        // Hero and item types share this branch; types 2 and 3 have their own branches, and any
        // other type leaves strMsg empty.
        if (_iNotifyType == 0 ||
            _iNotifyType == 1 ||
            _iNotifyType == 4 ||
            _iNotifyType == 5 ||
            _iNotifyType == 6 ||
            _iNotifyType == 7 ||
            _iNotifyType == 8)
        {
            // Type 8 is checked first, so it always takes the transcend template, and no {Where}
            // replacement is made for it.
            if (_iNotifyType == 8)
            {
                // 영입체 초월
                strMsg = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_HeroTranscend");
                strMsg = strMsg.Replace("{Who}", strName);
                fcDataInfoCharacter dCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNotifyKey, fcE_DATAINFO_TYPE.Character);
                // {What} becomes the grade name followed by the grade-colored character name
                // closed by [-].
                strMsg = strMsg.Replace("{What}", fcGAME_TYPE.GetGradeName(dCharacter.m_eGradeType) + fcGAME_TYPE.GetColorForString(dCharacter.m_eGradeType) + dCharacter.m_strName + "[-]");
            }
            else if (_iNotifyType == 0 ||
                     _iNotifyType == 4 ||
                     _iNotifyType == 6 ||
                     _iNotifyType == 7 ||
                     _iNotifyType == 8)
            {
                // 영입체
                strMsg = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Hero");
                strMsg = strMsg.Replace("{Who}", strName);
                // The character lookup result is used directly, so a data entry must exist for
                // _iNotifyKey.
                fcDataInfoCharacter dCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNotifyKey, fcE_DATAINFO_TYPE.Character);
                strMsg = strMsg.Replace("{What}", fcGAME_TYPE.GetGradeName(dCharacter.m_eGradeType) + fcGAME_TYPE.GetColorForString(dCharacter.m_eGradeType) + dCharacter.m_strName + "[-]");
                // Types 6 and 7 pass fixed reason codes instead of the packet's reason, so their
                // where text does not depend on _iReason.
                if (_iNotifyType == 6)
                {
                    strMsg = strMsg.Replace("{Where}", GetStringReasonHero(23));    // 보물창고(RandomBox_Hero)
                }
                else if (_iNotifyType == 7)
                {
                    strMsg = strMsg.Replace("{Where}", GetStringReasonHero(19));    // 보물창고(RandomBox_Item)
                }
                else strMsg = strMsg.Replace("{Where}", GetStringReasonHero(_iReason));
            }
            else
            {
                // 아이템
                strMsg = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Item");
                // Reached by types 1 and 5; the item is looked up in item data and shown the same
                // way as heroes, with grade name and color.
                strMsg = strMsg.Replace("{Who}", strName);
                fcDataInfoItem dItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_iNotifyKey, fcE_DATAINFO_TYPE.Item);
                strMsg = strMsg.Replace("{What}", fcGAME_TYPE.GetGradeName(dItem.m_eGradeType) + fcGAME_TYPE.GetColorForString(dItem.m_eGradeType) + dItem.m_strName + "[-]");
                // Type 5 uses a fixed item reason code, while type 1 uses the packet's reason.
                if (_iNotifyType == 5)
                {
                    strMsg = strMsg.Replace("{Where}", GetStringReasonItem(16));    // 보물창고(RandomBox_Item)
                }
                else
                {
                    strMsg = strMsg.Replace("{Where}", GetStringReasonItem(_iReason));
                }
            }
        }
        else if (_iNotifyType == 2)
        {
            strMsg = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Mission");
            strMsg = strMsg.Replace("{Who}", strName);
            // {n} is the raw key number, so a key of 12 shows 12.
            strMsg = strMsg.Replace("{n}", _iNotifyKey.ToString());
        }
        else if (_iNotifyType == 3)
        {
            strMsg = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_DarkRaid");
            // The dark raid message fills {IGN} with the uncolored name and is posted as NORMAL
            // chat rather than HERALD.
            strMsg = strMsg.Replace("{IGN}", _strName);
            type = fcE_CHATTING_TYPE.NORMAL;
        }
        
        // An unknown type still posts a HERALD line, with empty text because no template was
        // chosen.
        fcUIManager.m_ChatUI.AddChat(type, strMsg, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
        return false;
    }

    /// <summary>
    /// Casts the reason to the hero creation enum and returns its localized where text; reasons
    /// without a case return an empty string, which leaves {Where} blank.
    /// </summary>
    private string GetStringReasonHero(int iReason)
    {
        string strReason = string.Empty;
        switch ((AddHeroAck.CreateHeroReason)iReason)
        {
            case AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_WORLD_RAID:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Raid");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CARAT:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Carat");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Honor");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_MISSION:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Mission");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_COMBINE:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Combination");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_DUNGEON:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Dungeon");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_PROMOTION:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Promotion");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_RANDOM_PROMOTION:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_RandomPromotion");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CASH:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_BonusHeroShop");
                break;
            case AddHeroAck.CreateHeroReason.CREATE_HERO_LEGEND_HERO_RANDOMSHOP:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_LegendHeroRandomShop");
                break;
        }

        return strReason;
    }

    /// <summary>
    /// The same mapping for item creation reasons, with fewer cases than the hero version;
    /// unmatched reasons also give an empty string.
    /// </summary>
    private string GetStringReasonItem(int iReason)
    {
        string strReason = string.Empty;
        switch ((AddItemAck.CreateItemReason)iReason)
        {
            case AddItemAck.CreateItemReason.CREATE_ITEM_REWARD_WORLD_RAID:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Raid");
                break;
            case AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_CARAT:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Carat");
                break;
            case AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_HONOR:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Honor");
                break;
            case AddItemAck.CreateItemReason.CREATE_ITEM_REWARD_MISSION:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Mission");
                break;
            case AddItemAck.CreateItemReason.CREATE_ITEM_REWARD_DUNGEON:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Dungeon");
                break;
            case AddItemAck.CreateItemReason.CREATE_ITEM_PROMOTION:
                strReason = fcSingleton<fcGameText>.Instance.GetText("WorldNotify_Where_Promotion");
                break;
        }

        return strReason;
    }

}
