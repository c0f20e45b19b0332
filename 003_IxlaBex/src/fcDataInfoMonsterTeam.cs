/*
 * Loads one monster-team row from a data sheet and later picks random monsters from it. Load reads
 * the planet, mission, sector count, user value, group flag, five monster keys, level, count and
 * reward key in that order. It stops with Fail on the first missing column or out-of-range value,
 * and resolves the reward key through fcDataManager. GetRandomMonsterList turns the five keys into
 * character entries, directly or through GetMonsterGroupData when m_bUseGroup is set, then draws
 * m_iCount of them with repetition allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoMonsterTeam : fcDataInfoBase
{
    public int          m_iPlanetKey     ;
    public int          m_iMission       ;

    public int          m_iSectorCount   ;
    public int          m_iUserValue     ;
    /// <summary>
    /// Five slots filled from columns Monster1 to Monster5; a key of 0 or less marks an empty slot
    /// that GetRandomMonsterList skips.
    /// </summary>
    public int[]        m_MonsterKey     = new int[5];

    public bool         m_bUseGroup      = false;
    public int          m_iLevel         = 1;

    /// <summary>
    /// Number of picks GetRandomMonsterList makes; a value of 0 or less makes it return an empty
    /// list.
    /// </summary>
    public int          m_iCount         = 1;
    public bool         m_bUseCount      = false;

    public fcDataRewardGroup m_RewardGroup;
    
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
        
        // The base fields must load first; any non-Ok result is passed back unchanged.
        if(eResult != fcE_DATA_LOAD_RESULT.Ok) return eResult;
        
        if(!dataSheet.GetData<int>("PlanetKey",ref m_iPlanetKey)) return fcE_DATA_LOAD_RESULT.Fail;
        if(!dataSheet.GetData<int>("Mission", ref m_iMission)) return fcE_DATA_LOAD_RESULT.Fail;
        if(!dataSheet.GetData<int>("SectorCount", ref m_iSectorCount)) return fcE_DATA_LOAD_RESULT.Fail;
        if(!dataSheet.GetData<int>("UserValue", ref m_iUserValue)) return fcE_DATA_LOAD_RESULT.Fail;
        
        // A sector count of 0 or less rejects the whole row.
        if(m_iSectorCount<=0)
        {
            fcDebug.LogError("Error!!! ( SectorCount is 0 )", "None");
            return fcE_DATA_LOAD_RESULT.Fail;            
        }
        
        if(!dataSheet.GetData<bool>("UseGroup", ref m_bUseGroup)) return fcE_DATA_LOAD_RESULT.Fail;
        
        {
            string strMonsterColumnName;
    
            for(int i=0; i<5; ++i)
            {
                strMonsterColumnName = "Monster" + (i+1).ToString();
                if(!dataSheet.GetData<int>(strMonsterColumnName, ref m_MonsterKey[i])) return fcE_DATA_LOAD_RESULT.Fail;
            }
        }
        
        if(!dataSheet.GetData<int>("Level", ref m_iLevel)) return fcE_DATA_LOAD_RESULT.Fail;
        
        // Levels below 1 reject the row.
        if(m_iLevel<1)
        {
            PrintError("Error!!! ( MonsterTeam level is 0 )");
            return fcE_DATA_LOAD_RESULT.Fail;
        }

        if (!dataSheet.GetData<int>("Count", ref m_iCount)) return fcE_DATA_LOAD_RESULT.Fail;
        
        // Any nonzero count, negative included, sets m_bUseCount.
        if( m_iCount != 0 )
        {
            m_bUseCount = true;
        }

        int iRewardGroupKey = 0;
        
        if(!dataSheet.GetData<int>("RewardKey", ref iRewardGroupKey)) return fcE_DATA_LOAD_RESULT.Fail;

        // The reward group must already be loaded in fcDataManager; an unknown key fails the row.
        m_RewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(iRewardGroupKey);
        
        if(m_RewardGroup==null)
        {
            PrintError("Error!!! ( Not found rewardkey : " + iRewardGroupKey + ")");
            return fcE_DATA_LOAD_RESULT.Fail;
        }
        
        return fcE_DATA_LOAD_RESULT.Ok;
    }

    /// <summary>
    /// Treats iGroupKey as a reward group key and returns a character only when that group reports
    /// the MonsterGroup reward type. The key it reports is then looked up as a character. A missing
    /// group or any other type gives null.
    /// </summary>
    public fcDataInfoCharacter GetMonsterGroupData( int iGroupKey )
    {
        fcDataRewardGroup monsterGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(iGroupKey);
        
        if( monsterGroup != null )
        {
            fcE_REWARD_TYPE   RewardType  = fcE_REWARD_TYPE.None;
            int               iChaKey     = 0;
            
            monsterGroup.GetRewardData(ref RewardType, ref iChaKey);
            
            if(RewardType==fcE_REWARD_TYPE.MonsterGroup)
            {
                fcDataInfoCharacter monsterInfo =
                    fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iChaKey, fcE_DATAINFO_TYPE.Character);
                
                return monsterInfo;
            }
        }

        return null;        
    }

    public List<fcDataInfoCharacter> GetRandomMonsterList()
    {
        List<fcDataInfoCharacter> destList = new List<fcDataInfoCharacter>();

        List<fcDataInfoCharacter> checkList = new List<fcDataInfoCharacter>();
        // Slots that resolve to null are dropped, so checkList holds only usable entries.
        foreach(int iKey in m_MonsterKey)
        {
            if(iKey>0)
            {
                fcDataInfoCharacter monsterInfo = null;
                
                if(m_bUseGroup)
                    monsterInfo = GetMonsterGroupData(iKey);
                else
                    monsterInfo =
                        fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iKey, fcE_DATAINFO_TYPE.Character);
                
                if(monsterInfo!=null) checkList.Add(monsterInfo);
            }
        }
        
        if( checkList.Count == 0 ) return destList;

        // Picks with replacement; Random.Range with int bounds excludes the upper bound, so iRand
        // runs from 0 to Count-1. With three valid monsters and m_iCount 4, there are four picks,
        // and the same monster may appear more than once.
        for( int i=0; i<m_iCount; ++i )
        {
            int iRand = Random.Range(0, checkList.Count);
                
            fcDataInfoCharacter monsterInfo = checkList[ iRand ];
            
            if( monsterInfo != null ) destList.Add(monsterInfo);
        }

        return destList;
    }
}
