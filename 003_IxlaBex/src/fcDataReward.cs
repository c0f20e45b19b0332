/*
 * Picks a random reward in two weighted stages. fcDataRewardGroup sorts reward rows into
 * fcDataRewardSubGroup buckets by each row's m_iGroup. A draw first rolls 0..99 against the
 * subgroups' group rates, then the chosen subgroup rolls against the summed per-row rates of its
 * own rows. Grade and group reward types are then resolved through fcDataManager into a concrete
 * hero, a concrete item or a nested group draw, and gold amounts are randomised around their base
 * value.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataRewardGroup
{
    public List<fcDataRewardSubGroup> _RewardGroupList = new List<fcDataRewardSubGroup>();

    // Functions..
    public fcDataRewardGroup() { }

    public int p_RewardGroupCount
    {
        get { return _RewardGroupList.Count; }
    }

    public fcE_REWARD_TYPE p_eFirstRewardType
    {
        get { return _RewardGroupList.Count > 0 ? _RewardGroupList[0].p_eFirstRewardType : fcE_REWARD_TYPE.None; }
    }

    /// <summary>
    /// Searches linearly for a subgroup whose first row has the same m_iGroup. A new subgroup is
    /// appended only when none matches, so rows of one group land together and subgroup order
    /// follows first appearance.
    /// </summary>
    public void AddRewardData(fcDataInfoReward reward)
    {
        fcDataRewardSubGroup temp = null;

        foreach (var subGroup in _RewardGroupList)
        {
            if (subGroup.p_iGroupIndex == reward.m_iGroup)
            {
                temp = subGroup;
                break;
            }
        }

        if (temp == null)
        {
            temp = new fcDataRewardSubGroup();
            _RewardGroupList.Add(temp);
        }

        temp.AddRewardData(reward);
    }

    /// <summary>
    /// reward only selects the subgroup by its m_iGroup, and deleteReward is the row actually
    /// removed. If no subgroup matches, nothing changes.
    /// </summary>
    public void DeleteRewardData(fcDataInfoReward reward, fcDataInfoReward deleteReward)
    {
        for (int i = 0; i < _RewardGroupList.Count; i++)
        {
            if (_RewardGroupList[i].p_iGroupIndex == reward.m_iGroup)
            {
                _RewardGroupList[i].DeleteRewardData(deleteReward);
                break;
            }
        }
    }

    public void GetRewardData(ref fcE_REWARD_TYPE rewardType, ref int rewardValue)
    {
        // Unity's integer Random.Range excludes the max, so the roll is 0..99 and each subgroup's
        // group rate works as a percentage slice. Example: with rates 20 and 80 the slices are
        // 0..19 and 20..99, and a roll of 35 skips the first sum (20), reaches 100 and picks the
        // second subgroup.
        int randValue = UnityEngine.Random.Range(0, 100);
        int sum = 0;
        fcDataRewardSubGroup rewardGroup = null;

        foreach (var subGroup in _RewardGroupList)
        {
            sum += subGroup.p_iGroupRate;

            if (randValue < sum)
            {
                rewardGroup = subGroup;
                break;
            }
        }

        rewardGroup.GetRewardData(ref rewardType, ref rewardValue);
    }
}

public class fcDataRewardSubGroup
{
    public List<fcDataInfoReward> _RewardList = new List<fcDataInfoReward>();

    private int _iRateSum = 0;

    // Functions..
    public fcDataRewardSubGroup() { }

    public int p_RateSum
    {
        get { return _iRateSum; }
    }

    public int p_RewardKey
    {
        get { return _RewardList.Count > 0 ? _RewardList[0].m_iGroupKey : 0; }
    }

    /// <summary>
    /// Group-level values come only from the first row, so a differing value on a later row of the
    /// same subgroup is ignored.
    /// </summary>
    public int p_iGroupRate
    {
        get { return _RewardList.Count > 0 ? _RewardList[0].m_iGroupRate : 0; }
    }

    public int p_iGroupIndex
    {
        get { return _RewardList.Count > 0 ? _RewardList[0].m_iGroup : 0; }
    }

    public fcE_REWARD_TYPE p_eFirstRewardType
    {
        get { return _RewardList.Count > 0 ? _RewardList[0].GetRewardType() : fcE_REWARD_TYPE.None; }
    }

    public void AddRewardData(fcDataInfoReward reward)
    {
        _iRateSum += reward.m_iRate;

        _RewardList.Add(reward);
    }

    public void DeleteRewardData(fcDataInfoReward reward)
    {
        if (reward != null)
        {
            _iRateSum -= reward.m_iRate;
            _RewardList.Remove(reward);
        }
    }

    public void GetRewardData(ref fcE_REWARD_TYPE rewardType, ref int rewardValue)
    {
        // Both outputs are reset first, so an empty list or a miss leaves None and 0.
        rewardType = fcE_REWARD_TYPE.None;
        rewardValue = 0;

        // Rolls in 0.._iRateSum-1, then picks the first row whose cumulative rate exceeds the
        // roll. Example: rates 5, 15 and 80 (sum 100) with a roll of 12 give sums 5 then 20, which
        // chooses the second row.
        int randValue = UnityEngine.Random.Range(0, _iRateSum);
        int sum = 0;
        fcDataInfoReward rewardData = null;
        foreach (fcDataInfoReward reward in _RewardList)
        {
            sum += reward.m_iRate;

            if (randValue < sum)
            {
                rewardData = reward;
                break;
            }
        }
        
        if (rewardData == null)
            return;
        
        rewardType = rewardData.m_eRewardType;
        rewardValue = rewardData.m_iRewardKey;

        switch (rewardType)
        {
            case fcE_REWARD_TYPE.Gold:
                // The float overload of Random.Range includes both ends, and the (int) cast
                // truncates. Example: a base of 100 gives 70.0..150.0, so the result is 70..150
                // gold.
                rewardValue = (int)UnityEngine.Random.Range(rewardValue * 0.7f, rewardValue * 1.5f);
                break;

            case fcE_REWARD_TYPE.HeroGrade:
                // For grade rows m_iRewardKey holds a grade value. The manager returns a hero of
                // that grade, and the result becomes a Hero reward with that character's key, or
                // None when nothing comes back.
                fcDataInfoCharacter characterData = fcDataManager.Instance.GetRewardHeroGrade((fcE_GRADE_TYPE)rewardValue);
                if (characterData != null)
                {
                    rewardType = fcE_REWARD_TYPE.Hero;
                    rewardValue = characterData.m_iKey;
                }
                else
                {
                    rewardType = fcE_REWARD_TYPE.None;
                    rewardValue = 0;
                }
                break;

            case fcE_REWARD_TYPE.ItemGrade:
                fcDataInfoItem itemData = fcDataManager.Instance.GetRewardItemGrade((fcE_GRADE_TYPE)rewardValue);
                if (itemData != null)
                {
                    rewardType = fcE_REWARD_TYPE.Item;
                    rewardValue = itemData.m_iKey;
                }
                else
                {
                    rewardType = fcE_REWARD_TYPE.None;
                    rewardValue = 0;
                }
                break;

            case fcE_REWARD_TYPE.RewardGroup:
                // Here the key names another reward group, and the whole two-stage draw runs again
                // on it, overwriting both outputs with that group's result.
                fcDataRewardGroup group = fcDataManager.Instance.GetDataRewardGroup(rewardValue);
                if (group != null)
                {
                    group.GetRewardData(ref rewardType, ref rewardValue);
                }
                else
                {
                    rewardType = fcE_REWARD_TYPE.None;
                    rewardValue = 0;
                }
                break;
        }
    }
}
