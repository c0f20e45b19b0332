/*
 * Specializes the shared drag panel for guild ranking rows. It sets the prefab name, binds the
 * scroll view found under the guild UI's ranking screen, and fills each spawned row from ranking
 * data. It empties itself when the UI closes and can move the camera to a given guild's row.
 */
using UnityEngine;

public class fcUIM_Guild_RankingDragPanel : fcUIDragUIPanel
{
    protected override void _Awake()
    {
        _strPrefab = "RankingInfo";
    }
    protected override void _Start()
    {
        // Re-running _Awake means _strPrefab is set whenever _Start runs.
        _Awake();

        _scScroll = fcUIManager.m_GuildUI.p_scGuildRanking.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Raid_DragItemInfo scItemMissionInfo = goAddItem.GetComponent<fcUIM_Raid_DragItemInfo>();

        // The cast throws InvalidCastException if data is not fcUIM_RankingData, so all three
        // ranking sources must supply that type.
        scItemMissionInfo.SetData((fcUIM_RankingData)data);
    }
    protected override void _OnCloseUI()
    {
        AllDeleteItem();
    }

    /// <summary>
    /// Scans direct children in order and targets the first row whose guild number matches; if none
    /// matches, the camera does not move.
    /// </summary>
    public void SetCameraTargetGuildItem(ulong ulGuildNo)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Transform child = gameObject.transform.GetChild(i);
            if (child == null)
            {
                continue;
            }
            fcUIM_Raid_DragItemInfo itemInfo = child.gameObject.GetComponent<fcUIM_Raid_DragItemInfo>();
            if (itemInfo == null)
            {
                continue;
            }

            if (itemInfo.GetGuildNo() != ulGuildNo)
            {
                continue;
            }

            SetCameraTarget(itemInfo.transform.position);
            break;
        }
    }
}
