/*
 * Holds active abnormal states, both buffs and debuffs, and defers their removal. Remove and the
 * RemoveBuff overloads only end the effect, flag it and queue it, so they can run while
 * m_AbnormalList is being enumerated. UpdateRemoveAbnormalList later takes the queued entries out
 * of the list. Clear sets a flag that makes that later call empty both lists. Update ticks only
 * effects whose m_bBeforeApply matches the caller's phase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상태이상 리스트
/// </summary>
public class fcServerAbnormalList
{
    public List<fcServerAbnormalType> m_AbnormalList = new List<fcServerAbnormalType>();
    private List<fcServerAbnormalType> _RemoveAbnormalList = new List<fcServerAbnormalType>();    // 현재 회차에 제거될 리스트
    private bool _bAbnormalClear;

    public fcServerAbnormalList() { }

    /// <summary>
    /// StartApply must succeed. Effects lasting one turn or less are applied but never stored, so
    /// this list never ticks them.
    /// </summary>
    public void Add(fcServerAbnormalType ab)
    {
        if (ab.StartApply())
        {
            if (ab.p_iTurn > 1)
            {
                m_AbnormalList.Add(ab);
            }
        }
    }

    public void Remove(fcServerAbnormalType ab, bool bRemoveBuff = false)
    {
        ab.EndApply(bRemoveBuff);
        ab.m_bRemove = true;
        _RemoveAbnormalList.Add(ab);
    }

    public void RemoveBuff(bool bIsBuff)
    {
        if (m_AbnormalList.Count > 0)
        {
            foreach (fcServerAbnormalType item in m_AbnormalList)
            {
                if (!item.m_bRemove && item.p_bIsBuff == bIsBuff)
                {
                    Remove(item, true);
                }
            }
        }
    }

    public void RemoveBuff(fcE_ABNORMAL_TYPE eAbnType)
    {
        if (m_AbnormalList.Count > 0)
        {
            foreach (fcServerAbnormalType item in m_AbnormalList)
            {
                if (!item.m_bRemove && item.m_DataSkill.m_eAbnormalType == eAbnType)
                {
                    Remove(item, true);
                }
            }
        }
    }

    /// <summary>
    /// Picks one matching effect not yet flagged for removal at random and takes it out of the list
    /// at once, without calling EndApply or queuing it. Returns null when none match.
    /// </summary>
    public fcServerAbnormalType RemoveBuffAndGet(bool bIsBuff)
    {
        if (m_AbnormalList.Count > 0)
        {
            List<fcServerAbnormalType> addRemoveBuffList = new List<fcServerAbnormalType>();
            foreach (fcServerAbnormalType item in m_AbnormalList)
            {
                if (!item.m_bRemove && item.p_bIsBuff == bIsBuff)
                {
                    addRemoveBuffList.Add(item);
                }
            }

            if (addRemoveBuffList.Count > 0)
            {
                int iIndex = UnityEngine.Random.Range(0, addRemoveBuffList.Count);
                fcServerAbnormalType ab = addRemoveBuffList[iIndex];
                m_AbnormalList.Remove(ab);
                return ab;
            }
        }
        return null;
    }

    public void Update(bool bBeforeApply)
    {
        if (m_AbnormalList.Count > 0)
        {
            foreach (fcServerAbnormalType item in m_AbnormalList)
            {
                if (!item.m_bRemove)
                {
                    if (item.m_DataSkill.m_bBeforeApply == bBeforeApply)
                    {
                        item.Update();
                    }
                }
            }
        }
    }

    /// <summary>
    /// With bImmediately set, both lists are emptied now. Otherwise only the flag is set and
    /// entries already queued are marked removed, and the lists are emptied at the next
    /// UpdateRemoveAbnormalList.
    /// </summary>
    public void Clear(bool bImmediately = false)
    {
        _bAbnormalClear = true;
        if (bImmediately)
        {
            UpdateRemoveAbnormalList();
        }
        else
        {
            foreach (fcServerAbnormalType item in _RemoveAbnormalList)
            {
                item.m_bRemove = true;
            }
        }
    }

    /// <summary>
    /// A pending clear takes priority over individual removals: both lists are emptied and the flag
    /// is reset. Otherwise every queued entry is taken out of m_AbnormalList.
    /// </summary>
    public void UpdateRemoveAbnormalList()
    {
        if (_bAbnormalClear)
        {
            m_AbnormalList.Clear();
            _RemoveAbnormalList.Clear();
            _bAbnormalClear = false;
        }
        else if (_RemoveAbnormalList.Count > 0)
        {
            foreach (fcServerAbnormalType item in _RemoveAbnormalList)
            {
                m_AbnormalList.Remove(item);
            }
            _RemoveAbnormalList.Clear();
        }
    }

    // bBuff : 버프인지 아닌지
    public bool IsBuff(bool bBuff)
    {
        // Unlike the removal methods, this also counts entries already flagged for removal but not
        // yet taken out.
        if (m_AbnormalList.Count > 0)
        {
            foreach (fcServerAbnormalType item in m_AbnormalList)
            {
                if (item.p_bIsBuff == bBuff)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only Ice and Stun effects are queued for removal here, with bRemoveBuff false, and other
    /// buffs and debuffs stay in the list.
    /// </summary>
    public void EndBattleRemoveAbnormal()
    {
        // 전투 끝나면 버프/디버프 다 지우기
        foreach (fcServerAbnormalType item in m_AbnormalList)
        {
            if (item.m_DataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Ice || item.m_DataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Stun)
            {
                Remove(item);
            }
        }
    }
}
