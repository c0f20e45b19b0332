/*
 * Holds one tutorial row from a data sheet: condition flags, level, tutorial index, sequence
 * number, data name and two lists of reward group keys. Load reads these after the base class
 * succeeds and stops with Fail at the first read that fails. It keeps only nonzero reward keys, so
 * each list holds zero to two entries. DoAfterLoad has nothing to resolve, and the properties
 * expose the stored values without changing them.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoTutorial : fcDataInfoBase
{
    int m_iConditionFlags;
    int m_iLevel;
    int m_iTutorialIndex;
    int m_iSequenceNum;
    string m_strDataName;

    List<int> m_listStartRewardGroupKey = new List<int>();
    List<int> m_listEndRewardGroupKey = new List<int>();


    #region property
    public int p_iConditionFlags
    {
        get
        {
            return m_iConditionFlags;
        }
    }

    public int p_iLevel
    {
        get
        {
            return m_iLevel;
        }
    }

    public int p_iTutorialIndex
    {
        get
        {
            return m_iTutorialIndex;
        }
    }

    public int p_iSequenceNum
    {
        get
        {
            return m_iSequenceNum;
        }
    }

    public string p_strDataName
    {
        get
        {
            return m_strDataName;
        }
    }

    /// <summary>
    /// Returns the stored list itself, so callers that change it change this row.
    /// </summary>
    public List<int> p_ListStartRewardGroupKey
    {
        get
        {
            return m_listStartRewardGroupKey;
        }
    }

    public List<int> p_ListEndRewardGroupKey
    {
        get
        {
            return m_listEndRewardGroupKey;
        }
    }
    #endregion

    //----------------------------------------------------------------------------------
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);

        if (fcE_DATA_LOAD_RESULT.Ok != eResult)
            return eResult;

        if (!dataSheet.GetData<int>("ConditionFlags", ref m_iConditionFlags)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("Level", ref m_iLevel)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("SequenceNum", ref m_iSequenceNum)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("TutorialIndex", ref m_iTutorialIndex)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<string>("DataName", ref m_strDataName)) return fcE_DATA_LOAD_RESULT.Fail;

        // Reads StartRewardGroupKey1/2 into the start list and RewardGroupKey1/2 into the end
        // list. For example, StartRewardGroupKey1 = 0 and StartRewardGroupKey2 = 501 give [501].
        // Keys are appended without clearing, so each further Load call on the same instance adds
        // more entries.
        for (int i = 1; i <= 2; ++i)
        {
            int iGroupKey = 0;
            if (!dataSheet.GetData<int>("StartRewardGroupKey" + i.ToString(), ref iGroupKey)) return fcE_DATA_LOAD_RESULT.Fail;
            if(iGroupKey != 0)
                m_listStartRewardGroupKey.Add(iGroupKey);

            if (!dataSheet.GetData<int>("RewardGroupKey" + i.ToString(), ref iGroupKey)) return fcE_DATA_LOAD_RESULT.Fail;
            if(iGroupKey != 0)
                m_listEndRewardGroupKey.Add(iGroupKey);
        }
        return eResult;
    }

    public override bool DoAfterLoad()
    {
        return true;
    }
}
