/*
 * Scrolling list of normal dungeon last-clear rows, built from the DungeonDeckInfo prefab through
 * the fcUIDragUIPanel base. UpdateUI_History rebuilds it from a reply array. _AddDragItem fills
 * and tracks each row's component, and _DeleteItemAll empties that tracking list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IxlaBex;

public class fcUIM_NormalDungeon_History_DragPanel : fcUIDragUIPanel
{
    private List<fcUIM_NormalDungeon_History_DragItem> _dragItemList = new List<fcUIM_NormalDungeon_History_DragItem>();
//////////////////////////////////////////////////////////////////////////

    protected override void _Awake()
    {
        _strPrefab = "DungeonDeckInfo";
    }

    protected override void _Start()
    {
        _Awake();
        // The scroll view is taken from the normal dungeon screen's history popup, reached through
        // the mission UI.
        _scScroll = fcUIManager.m_MissionUI.p_NormalDungeonPanel.p_scHistoryPanel.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, System.Object data)
    {
        fcUIM_NormalDungeon_History_DragItem scAddItem = goAddItem.GetComponent<fcUIM_NormalDungeon_History_DragItem>();
        if (null == scAddItem)
        {
            goAddItem.AddComponent<fcUIM_NormalDungeon_History_DragItem>();
            scAddItem = goAddItem.GetComponent<fcUIM_NormalDungeon_History_DragItem>();
        }
        // data must be a DungeonClearHistoryInfo for this cast.
        scAddItem.SetData((DungeonClearHistoryInfo)data);

        _dragItemList.Add(scAddItem);
        // A collider fitted to the row's widgets lets the row take touch and drag input.
        NGUITools.AddWidgetCollider(goAddItem);
    }

    public void UpdateUI_History(DungeonClearHistoryInfo[] historyArray)
    {
        AllDeleteItem(true);

        // Exactly the first three entries are read, so the array needs at least three. With [A,
        // empty, B], two rows are built and B becomes row 1.
        for(int i = 0; i < 3; ++i)
        {
            DungeonClearHistoryInfo info = historyArray[i];
            if(info.IsEmpty)
            {
                continue;
            }
        
            AddDragItem(info, false);
        }
        UpdateScrollDelay();
    }

    protected override void _DeleteItemAll()
    {
        _dragItemList.Clear();
    }


    public fcUIM_NormalDungeon_History_DragItem GetDragItem(Int16 slotNo)
    {
        // slotNo counts rows in add order, so skipped empty entries are not counted.
        return _dragItemList[slotNo];
    }
}
