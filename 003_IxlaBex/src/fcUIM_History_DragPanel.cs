/*
 * Drag list for purchase history rows. It uses the HistoryItem prefab, hands each fcHistoryInfo to
 * its row's SetData, and deletes every row on close. _Start needs fcUIManager.m_HistoryUI already
 * set in order to find the scroll view.
 */
using UnityEngine;

public class fcUIM_History_DragPanel : fcUIDragUIPanel 
{
    protected override void _Awake()
    {
        _strPrefab = "HistoryItem";
    }

    protected override void _Start()
    {
        _Awake();
        
        _scScroll = fcUIManager.m_HistoryUI.gameObject.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_History_DragItem scDragItem = goAddItem.GetComponent<fcUIM_History_DragItem>();

        scDragItem.SetData(((fcHistoryInfo)data));
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }
}
