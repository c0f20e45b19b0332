/*
 * Base event set that turns the server's list of reward terms into fcGEReward objects. SetData
 * records the category and calls AllocReward for each of the first reward_count terms. AllocReward
 * maps the term's type number to one reward subclass, hands it the term's value and keeps it in
 * _rewardList, which GetDesc and Release then walk in order. SetData, GetDesc, Release and
 * GetNotify are virtual, and fcGameEvent keeps a set only when SetData returns true.
 */
using System.Collections.Generic;

public class fcGameEventSet
{    
    /// <summary>
    /// MAP_MISSION is only a default until SetData copies the real category.
    /// </summary>
    public fcE_GAME_EVENT_CATEGORY_TYPE p_eType = fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION;
    
    protected List<fcGEReward> _rewardList = new List<fcGEReward>();
    public List<fcGEReward> p_RewardList { get { return _rewardList; } }

    public int m_iNotify;
    /// <summary>
    /// Every AllocReward call overwrites this field, so after SetData it holds the type of the last
    /// term read, even a term that had no matching reward class.
    /// </summary>
    public fcE_GAME_EVENT_REWARD_TYPE p_eRewardType;
    
    /// <summary>
    /// The base version returns m_iNotify, which the base SetData never assigns.
    /// </summary>
    public virtual int GetNotify()
    {
        return m_iNotify;
    }
    
    protected void AllocReward(IxlaBex.GameEventTerm info)
    {
        fcGEReward reward = null;

        // The type number is cast without a range check. A value with no case below leaves reward
        // null, is logged and skipped, and the remaining terms are still read.
        p_eRewardType = (fcE_GAME_EVENT_REWARD_TYPE)info.type;
        
        switch(p_eRewardType)
        {
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_DROP_RATE : reward = new fcGEReward_Hero_Drop_Rate(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_ITEM_DROP_RATE : reward = new fcGEReward_Item_Drop_Rate(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_GOLD_DROP_RATE : reward = new fcGEReward_Gold_Drop_Rate(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.RARE_HERO_ONE_MORE_IN_SHOP : reward = new fcGEReward_RareHeroOneMore(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.HONOR_PRICE_DISCOUNT : reward = new fcGEReward_HonorPriceDiscount(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.CHANGE_HERO_PRICE_DISCOUNT : reward = new fcGEReward_ChangeHeroPriceDiscount(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ACCESSORY_PRICE_DISCOUNT : reward = new fcGEReward_AccessoryPriceDiscount(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_REINFORCEMENT_POINT : reward = new fcGEReward_AddReinforcementPoint(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.SET_REINFORCEMENT_RATE_AS_POINT : reward = new fcGEReward_SetReinforcementRateAsPoint(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.REDUCE_CONSUME_STAMINA_MINUS_1 : reward = new fcGEReward_ReduceConsumeStamina(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.REDUCE_CONSUME_ENERGY_MINUS_1 : reward = new fcGEReward_ReduceConsumeEnergy(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_EXP : reward = new fcGEReward_IncreaseHeroExp(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_FUSING : reward = new fcGEReward_HeroFusing(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_FUSING_ONCE : reward = new fcGEReward_HeroFusingOnce(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ENABLE_HERO : reward = new fcGEReward_EnableHero(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.RANDOMBOX_FOR_BATTLE_REWARD : reward = new fcGEReward_RandomBox_Drop_Rate(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HONOR_EXCHANGE_BONUS : reward = new fcGEReward_AddHonorExchangeBonus(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_CARAT : reward = new fcGEReward_Add_Carat(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_LEGEND : reward = new fcGEReward_AddHero_Rate_Legend(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_UNIQUE : reward = new fcGEReward_AddHero_Rate_Unique(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_EPIC : reward = new fcGEReward_AddHero_Rate_EPIC(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_KEY : reward = new fcGEReward_AddHero_Rate_KEY(); break;
            // The NOTIFY and plain cases here are paired with swapped class names for hero
            // and hero grade. Keep the pairing as written unless the reward classes change too.
            case fcE_GAME_EVENT_REWARD_TYPE.NOTIFY_ADD_GOLD : reward = new fcGEReward_Notify_Add_Gold(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_GOLD : reward = new fcGEReward_Add_Gold(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.NOTIFY_ADD_HERO : reward = new fcGEReward_Notify_Add_Reserved_Hero(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO : reward = new fcGEReward_Add_Reserved_Hero(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.NOTIFY_ADD_HERO_GRADE : reward = new fcGEReward_Notify_Add_Hero(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_GRADE : reward = new fcGEReward_Add_Hero(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_RANDOM_BOX : reward = new fcGEReward_Add_RandomBox(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.NOTIFY_ADD_RANDOM_BOX : reward = new fcGEReward_Notify_Add_RandomBox(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.NOTIFY_ADD_CARAT : reward = new fcGEReward_Notify_Add_Carat(); break;
            case fcE_GAME_EVENT_REWARD_TYPE.ADD_DARK_COIN_DROP : reward = new fcGEReward_DarkCoin_Drop_Rate(); break;
        }

        if (reward == null)
        {
            fcDebug.LogError("Failed Alloc Game Event Reward[" + p_eRewardType.ToString() + "]");
            return;
        }

        // The term's value is passed to the reward before the reward is stored.
        reward.SetData(info.value);
        _rewardList.Add(reward);
    }

    public virtual bool SetData(IxlaBex.GameEventSet eventSet)
    {
        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;

        for (int i = 0; i < eventSet.reward_count; ++i)
        {
            AllocReward(eventSet.rewards[i]);
        }

        // Always true here. An override that returns false makes fcGameEvent drop the set.
        return true;
    }

    public virtual string GetDesc()
    {
        string strDesc = string.Empty;
        for (int i = 0; i < _rewardList.Count; ++i)
        {
            strDesc += _rewardList[i].GetDesc();
            // Descriptions are joined with ", ", so three rewards yield "a, b, c".
            if (i != _rewardList.Count - 1)
                strDesc += ", ";
        }
        return strDesc;
    }

    /// <summary>
    /// Releases each reward without emptying _rewardList.
    /// </summary>
    public virtual void Release()
    {
        for (int i = 0; i < _rewardList.Count; ++i)
        {
            _rewardList[i].Release();
        }
    }

}
