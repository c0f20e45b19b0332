 /*
  * Builds the dark raid ranking list on the fcUIDragUIPanel base. Each server batch is converted
  * into fcUIM_RankingData and appended to _RankingDataList. UpdateUI_Ranking sorts the whole list
  * and passes each entry to AddDragItem, and the base hands each row back through _AddDragItem to
  * fill its prefab. The _DeleteItemAll override clears the list, so AllDeleteItem resets both the
  * rows and the stored data.
  */
 using System;
using IxlaBex;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 다크 레이드 랭킹 드래그 팹 클래스
/// </summary>
public class fcUIM_DarkRaid_Ranking_DragPanel : fcUIDragUIPanel
{
    /// <summary>
    /// Grows across batches until _DeleteItemAll clears it.
    /// </summary>
    List<fcUIM_RankingData> _RankingDataList = new List<fcUIM_RankingData>();

    protected override void _Awake()
    {
        _strPrefab = "RankingInfo";
    }

    /// <summary>
    /// _Awake is called again here to set the prefab name. The scroll list is taken from the
    /// defense panel under the mission UI's dark dungeon panel.
    /// </summary>
    protected override void _Start()
    {
        _Awake();
        GameObject go = fcUIManager.m_MissionUI.p_DarkDungeonPanel.p_scDefensePanel.gameObject;
        _scScroll = go.GetComponentInChildren<fcScroll_ListView>();
    }

    /// <summary>
    /// 랭킹 정보를 커스텀
    /// </summary>
    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        // Each created row gets the fcUIM_RankingData passed to AddDragItem.
        fcUIM_Raid_DragItemInfo CS = goAddItem.GetComponent<fcUIM_Raid_DragItemInfo>();
        CS.SetData((fcUIM_RankingData)data);
    }

    //UI 가 닫힐때 데이타를 지운다
    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }

    /// <summary>
    /// Only the first count entries of the array are read, so count must not exceed the array
    /// length.
    /// </summary>
    public void AddRankingData(DarkRaidRankInfo[] darkRaidRankInfoArray, byte count)
    {
        fcUIM_RankingData rankingData = null;


        for (int i = 0; i < count; i++)
        {
            DarkRaidRankInfo data = darkRaidRankInfoArray[i];

            rankingData = new fcUIM_RankingData();
            rankingData.m_iLevel = data.level;
            rankingData.m_iRanking = data.rank;
            // The score is the damage cast to int, and the sort below orders by this int.
            rankingData.m_iScore = (int)data.damage;
            rankingData.m_strName = fcNetManager.ConvertString(data.name);
            rankingData.m_strGuildName = fcNetManager.ConvertString(data.guild_info.guild_name);
            rankingData.m_iGuildRanking = data.guild_info.guild_ranking;
            rankingData.m_ulGuildNo = (UInt64)data.guild_info.guild_no;
            rankingData.m_eRankingType = fcE_RANKINGTYPE.DarkRaid;
            rankingData.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)data.dark_raid_reward_grade;

            // The icon is set only when the image key resolves to a character entry. Otherwise
            // m_strIcon keeps its default.
            fcDataInfoCharacter characterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(data.image, fcE_DATAINFO_TYPE.Character);
            if (null != characterInfo)
            {
                rankingData.m_strIcon = characterInfo.m_strIconName;
            }
            
            _RankingDataList.Add(rankingData);
        }
    }

    public void UpdateUI_Ranking()
    {
        // 해당 랭킹은 클라이언트내에서도 재 정렬 한다
        // 1. 점수를 기준으로 정렬
        // 2. 만약 점수가 같을시 월드 랭킹을 기준으로 정렬
        _RankingDataList.Sort(
            delegate(fcUIM_RankingData x, fcUIM_RankingData y)
            {
                // Higher score comes first, and equal scores are ordered by lower m_iWorldRanking.
                // For example, scores 500 with world rank 3, 900, and 500 with world rank 1 sort
                // as 900, 500 (rank 1), then 500 (rank 3).
                if (x.m_iScore > y.m_iScore) return -1;
                else if (x.m_iScore < y.m_iScore) return 1;
                else if (x.m_iWorldRanking < y.m_iWorldRanking) return -1;
                else if (x.m_iWorldRanking > y.m_iWorldRanking) return 1;
                else
                    return 0;
            }
        );

        foreach (fcUIM_RankingData rankingData in _RankingDataList)
        {
            // Every stored entry is added as a row, so the list must be cleared before data is
            // added again.
            AddDragItem(rankingData, false);
        }

        UpdateScrollDelay(0.2f, true);
    }

    /// <summary>
    /// Clearing the data list here makes the base's delete-all drop stored entries as well as rows.
    /// </summary>
    protected override void _DeleteItemAll()
    {
        _RankingDataList.Clear();
    }
}
