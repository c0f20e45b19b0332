/*
 * Scrolling list of mission clear-history rows, built from the DungeonDeckInfo prefab through the
 * fcUIDragUIPanel base. UpdateUI_History clears the list and adds one row per non-empty record.
 * Each row's component is filled in _AddDragItem and kept in _dragItemList for lookup by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IxlaBex;

public class fcUIM_Mission_History_DragPanel : fcUIDragUIPanel
{
    private List<fcUIM_Mission_History_DragItem> _dragItemList = new List<fcUIM_Mission_History_DragItem>();
//////////////////////////////////////////////////////////////////////////

    protected override void _Awake()
    {
        _strPrefab = "DungeonDeckInfo";
    }

    protected override void _Start()
    {
        _Awake();
        // The scroll view comes from the history popup under the battle-start message UI, not from
        // this object's own children.
        _scScroll = fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.p_scHistoryPanel.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, System.Object data)
    {
        fcUIM_Mission_History_DragItem scAddItem = goAddItem.GetComponent<fcUIM_Mission_History_DragItem>();
        if (null == scAddItem)
        {
            goAddItem.AddComponent<fcUIM_Mission_History_DragItem>();
            scAddItem = goAddItem.GetComponent<fcUIM_Mission_History_DragItem>();
        }
        // The cast requires data to be a NormalClearHistoryInfo.
        scAddItem.SetData((IxlaBex.NormalClearHistoryInfo)data);

        _dragItemList.Add(scAddItem);
        // Adds a collider fitted to the row's widgets, so the row can take touch and drag input.
        NGUITools.AddWidgetCollider(goAddItem);
    }

    public void UpdateUI_History(ref List<IxlaBex.NormalClearHistoryInfo> lstHistory)
    {
        AllDeleteItem(true);

		foreach(var hInfo in lstHistory)
        {
			// Skipped records leave no gap: for [A, empty, B], B becomes row 1.
			if(hInfo.IsEmpty)
            {
                continue;
            }

			AddDragItem(hInfo, false);
        }
        UpdateScrollDelay();
    }

    protected override void _DeleteItemAll()
    {
        _dragItemList.Clear();
    }

    public fcUIM_Mission_History_DragItem GetDragItem(Int16 slotNo)
    {
        // slotNo is a row index in add order, counting only rows actually added, not a position in
        // the server list.
        return _dragItemList[slotNo];
    }
}
