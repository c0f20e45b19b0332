/*
 * Copies the player's expandable-info packet into fcPlayerInfo: hero slot cap, remaining booster
 * durations, time-attack buff, care count, shop timers and package step. Server times go through
 * fcGlobalObject.ConvertDateTime, except the chat nickname colour expiry, which is counted in
 * seconds from now. Update then re-checks the shop auto-open UIs and the recommended 30-carat
 * product and resets the content-open focus. It also switches off 4x speed and auto-repeat battle
 * once the 4x time has run out.
 */
using System;
using IxlaBex;
using UnityEngine;

public class fcGM_Net_GetPlayerExpandableInfoAck : fcGameMessage
{
    public fcGM_Net_GetPlayerExpandableInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        GetPlayerExpandableInfoAck getPlayerExpandableInfoAck = new GetPlayerExpandableInfoAck();
        getPlayerExpandableInfoAck.ByteToPacket(pData);
        fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax = getPlayerExpandableInfoAck.hero_slot;
        fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X = (int)getPlayerExpandableInfoAck.speed4X_expire;
        fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp = (int)getPlayerExpandableInfoAck.extra_exp_expire;
        fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 = (int)getPlayerExpandableInfoAck.extra_exp_expire_100;
        fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 = (int)getPlayerExpandableInfoAck.extra_exp_expire_200;
        fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 = (int)getPlayerExpandableInfoAck.extra_exp_expire_400;
        fcSingleton<fcPlayerInfo>.Instance.m_dtEndTimeAttackBuff = fcGlobalObject.ConvertDateTime(getPlayerExpandableInfoAck.timeattack_buff_time);
        fcSingleton<fcPlayerInfo>.Instance.p_iTimeAttackBuffKey = getPlayerExpandableInfoAck.timeattack_buff_key;
        fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount = getPlayerExpandableInfoAck.care_count;
        fcSingleton<fcPlayerInfo>.Instance.m_dtChangeCareRemainTime = fcGlobalObject.ConvertDateTime(getPlayerExpandableInfoAck.care_remain_time);
        fcSingleton<fcPlayerInfo>.Instance.m_dtRemainBigSaleShopTime = fcGlobalObject.ConvertDateTime(getPlayerExpandableInfoAck.special_shop_remain_time);
        fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint = getPlayerExpandableInfoAck.time_attack_point;
        fcSingleton<fcPlayerInfo>.Instance.m_bDarkDungeonDefenseTeamSetted = getPlayerExpandableInfoAck.is_set_dark_dungeon_defence_deck;
        fcSingleton<fcPlayerInfo>.Instance.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)getPlayerExpandableInfoAck.chat_nickname_color_grade;
        // This expiry is a number of seconds added to the local DateTime.Now, unlike the other
        // times, which are converted from server values.
        fcSingleton<fcPlayerInfo>.Instance.m_dtDarkRaidRewardExpireTime = DateTime.Now.Add(TimeSpan.FromSeconds((double)getPlayerExpandableInfoAck.chat_nickname_color_expire_time));
        fcSingleton<fcPlayerInfo>.Instance.m_dtRemainFreeBuyCountResetTime = fcGlobalObject.ConvertDateTime(getPlayerExpandableInfoAck.novice_hero_shop_next_day_remain_time);
        // Marks the free-buy reset time as received and clears the pending-request flag.
        fcSingleton<fcPlayerInfo>.Instance.m_isInitRemainFreeBuyCountResetTime = true;
        fcSingleton<fcPlayerInfo>.Instance.m_isRequestRemainFreeBuyCountResetTime = false;
        fcSingleton<fcPlayerInfo>.Instance.m_dtBonusHeroShopRemainTime = fcGlobalObject.ConvertDateTime(getPlayerExpandableInfoAck.bonus_hero_shop_remain_time);
        fcSingleton<fcPlayerInfo>.Instance.m_iBonusHeroShopCharacterKey = getPlayerExpandableInfoAck.bonus_hero_shop_hero_key;
        // Any nonzero value counts as bought.
        fcSingleton<fcPlayerInfo>.Instance.m_bBonusHeroShopBuy = ((getPlayerExpandableInfoAck.is_bonus_hero_shop_buy != 0) ? true : false);
        fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep = (int)getPlayerExpandableInfoAck.package_buy_step;
    }

    public override bool Update()
    {
        // These checks read the values SetData has just stored.
        fcSingleton<fcPlayerInfo>.Instance.UpdateEnableAutoOpenPackageShopUI();
        fcSingleton<fcPlayerInfo>.Instance.UpdateEnableAutoOpenShopBannerUI();
        fcSingleton<fcUserConfig>.Instance.CheckUpdateRecommend30CaratShopProduct(fcSingleton<fcPlayerInfo>.Instance.p_strIDHash);
        fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.Reset();
        // If no 4x time remains (0 or less) while the saved option is still on, both 4x speed and
        // auto-repeat battle are turned off and saved. This keeps the option from surviving
        // without time.
        if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X <= 0 && fcSingleton<fcUserConfig>.Instance.m_bSpeed4X)
        {
            fcSingleton<fcUserConfig>.Instance.m_bSpeed4X = false;
            fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle = false;
            fcSingleton<fcUserConfig>.Instance.SaveBattleOption();
        }
        return false;
    }
}
