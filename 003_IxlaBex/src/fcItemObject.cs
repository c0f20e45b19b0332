/*
 * Represents one owned item instance: a unique ID paired with its item data, plus new, traded,
 * state, remaining-time and unequip-count fields. The constructor looks up the data by key from
 * fcDataManager. When the key is not found, it logs an error and falls back to the entry with key
 * 1.
 */
using UnityEngine;

public class fcItemObject
{
    ulong                   _iId;
    public fcDataInfoItem   m_DataItem;
    public bool             m_bNew;
    public bool             m_bTraded;
    public System.DateTime  m_dtRemainTime;
    public int              m_iState;
    public int              m_unEquipCnt;


    public ulong    p_ID 
    {
        get { return _iId;  }
    }


    public fcE_GRADE_TYPE p_eGrade
    {
        // Reads the grade from the resolved item data instead of storing a copy.
        get { return m_DataItem.m_eGradeType; }
    }


    public fcItemObject(ulong iId, int iKey, bool bNew = false, bool bTraded = false, long remainTime = 0L, int iState = (int)ITEM_STATE.NORMAL, int iunEquipCnt = 0)
    {
        m_DataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(iKey, fcE_DATAINFO_TYPE.Item);
        if(m_DataItem == null)
        {
            fcDebug.LogError("Not found Item data!!! key(" + iKey.ToString() +")","None");
            m_DataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(1, fcE_DATAINFO_TYPE.Item);
        }
        _iId = iId;
        m_bNew = bNew;
        m_bTraded = bTraded;
        m_dtRemainTime = fcGlobalObject.ConvertDateTime(remainTime);
        m_iState = iState;
        m_unEquipCnt = iunEquipCnt;
    }

}
