/*
 * Adapts fcUIDragUIPanel to the defense history. It names the row prefab, links the scroll list
 * found under the defense panel, and attaches a row component to each created item.
 * UpdateUI_History clears all rows, adds one for each non-empty entry among the first ten, then
 * schedules a scroll update.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_DarkDungeon_Defense_DragPanel : fcUIDragUIPanel
{
    List<fcUIM_DarkDungeon_Defense_DragItem> _dragItemList = new List<fcUIM_DarkDungeon_Defense_DragItem>();

    // Functions.
    protected override void _Awake()
    {
        _strPrefab = "DungeonDeckInfo";
    }

    protected override void _Start()
    {
        _Awake();

        // Reached through the mission UI, so the defense panel must exist by the time this runs.
        _scScroll = fcUIManager.m_MissionUI.p_DarkDungeonPanel.p_scDefensePanel.GetComponentInChildren<fcScroll_ListView>();
    }

    // Add item.
    protected override void _AddDragItem(GameObject goAddItem, System.Object data)
    {
        fcUIM_DarkDungeon_Defense_DragItem scItem = goAddItem.GetComponent<fcUIM_DarkDungeon_Defense_DragItem>();

        // Adds the row component when the prefab does not already have one.
        if (scItem == null)
        {
            goAddItem.AddComponent<fcUIM_DarkDungeon_Defense_DragItem>();
            scItem = goAddItem.GetComponent<fcUIM_DarkDungeon_Defense_DragItem>();
        }

        scItem.SetData((IxlaBex.DarkDungeonDeckHistoryInfo)data);
        // Kept in this list, which _DeleteItemAll empties.
        _dragItemList.Add(scItem);

        NGUITools.AddWidgetCollider(goAddItem);

    }

    public void UpdateUI_History(IxlaBex.DarkDungeonDeckHistoryInfo[] dark_dungeon_deck_history_info)
    {
        AllDeleteItem(true);

        // Reads exactly ten entries, so the array must hold at least ten.
        for (int i = 0; i < 10; ++i)
        {
            var data = dark_dungeon_deck_history_info[i];
            if (data.IsEmpty)
                continue;
            AddDragItem(data, false);
        }

        // The scroll list is refreshed after a 0.2 second delay.
        UpdateScrollDelay(0.2f, true);
    }

    protected override void _DeleteItemAll()
    {
        _dragItemList.Clear();
    }


}
