/*
 * Fits the shared drag-list base to event dungeon rows: it sets the row prefab name, takes its
 * scroll view from the mission UI's event dungeon panel, fills each added row with SetData and
 * gives it a collider, and deletes all rows on close.
 */
using UnityEngine;

public class fcUIM_EventDungeon_DragPanel : fcUIDragUIPanel
{
    protected override void _Awake()
    {
        _strPrefab = "EventDungeonItem";
    }

    protected override void _Start()
    {
        _Awake();
        _scScroll = fcUIManager.m_MissionUI.p_EventDungeonPanel.GetComponentInChildren< fcScroll_ListView >();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_EventDungeon_DragItem item = goAddItem.GetComponent<fcUIM_EventDungeon_DragItem>();

        item.SetData((fcEventDungeonInfo)data);
        NGUITools.AddWidgetCollider(goAddItem);
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }
}
