/*
 * Stores a table by column, where each named column holds one object per row, and keeps a row
 * cursor. A caller sets the row count, calls Begin, loops on Next and reads the current row's
 * cells with GetData. GetColumIndexByKey looks up a row index by key and records which requesting
 * column names have already claimed that key.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataKeyValue
{
    public int m_iKey = 0;
    public int m_iIndex = 0;
    /// <summary>
    /// Keys are hashes of requesting column names; an entry means that name already took this row.
    /// </summary>
    public Dictionary<int, bool> m_Use = new Dictionary<int, bool>();
}

public class fcDataColum
{
    public string m_strName = null;
    public List<object> m_DataList = new List<object>();
    public List<fcDataKeyValue> m_DataKeyList = new List<fcDataKeyValue>();
}

public class fcDataSheet
{
    public string m_strName = null;
    public Dictionary<string, fcDataColum> m_ColumList = new Dictionary<string, fcDataColum>();

    int _iDataCount = 0;
    /// <summary>
    /// -1 places the cursor before the first row, so Next must run before GetData.
    /// </summary>
    int _iDataIndex = -1;

    public void SetDataCount(int iCount)
    {
        _iDataCount = iCount;
    }

    public void Begin()
    {
        _iDataIndex = -1;
    }

    public bool Next()
    {
        // With a count of 3, Next returns true for indices 0, 1 and 2, then false at 3.
        _iDataIndex++;
        if (_iDataIndex >= _iDataCount)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool GetData<T>(string strName, ref T dataValue)
    {
        fcDataColum culmDataList;
        // Find a ColumDataList
        if (!m_ColumList.TryGetValue(strName, out culmDataList))
        {
            fcDebug.LogError("Error DataSheet : Not found Colum Name ( " + strName + " )", "None");
            return false;
        }
        object dataTemp = culmDataList.m_DataList[_iDataIndex];
        try
        {
            // This is an unboxing cast, so the stored type must match exactly; reading a boxed int
            // as float throws, and the exception is logged here.
            dataValue = (T)dataTemp;
        }
        catch (System.Exception ex)
        {
            fcDebug.LogError("Error DataSheet : Not match datatype " + strName + " (" + ex.ToString() + ")", "None");
            return false;
        }
        return true;
    }

    public int GetColumIndexByKey(string strKeyColumName, string strColumName, int iKey)
    {
        fcDataColum culmDataList;
        if (!m_ColumList.TryGetValue(strKeyColumName, out culmDataList))
        {
            return -1;
        }

        // With duplicate keys, each call returns the first matching entry not yet claimed by this
        // column name, so repeated calls walk through the duplicates in order.
        foreach (fcDataKeyValue pKey in culmDataList.m_DataKeyList)
        {
            if (pKey.m_iKey == iKey)
            {
                bool bUse = false;
                if (!pKey.m_Use.TryGetValue(strColumName.GetHashCode(), out bUse))
                {
                    pKey.m_Use.Add(strColumName.GetHashCode(), true);
                    return pKey.m_iIndex;
                }
            }
        }

        return -1;
    }
}
