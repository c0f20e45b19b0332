/*
 * Lists inventory entries in a draggable panel built on fcUIDragUIPanel, whose hooks it fills: the
 * prefab name, the scroll view and passing each item to its entry's SetData. The other methods
 * walk the child transforms to find entries by item ID, then release or set highlights and refresh
 * trade timers. p_SelectItem holds the item last clicked in the list, and the accessory panel and
 * item entries call in here to keep highlights in step with the crafting slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Hero_InventoryDragUIPanel_New : fcUIDragUIPanel {
    fcItemObject _itemObject;
    public fcItemObject p_SelectItem
    {
        get { return _itemObject; }
        // Setting null also hides the equip arrow on the selected hero entry. A non-null value
        // does not show the arrow; OnSelectItem does that.
        set
        {
            _itemObject = value;

            if (value == null)
            {
                if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel != null && fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
                {
                    fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.ShowEqutpItemArrow(false);
                }
            }
        }
    }

    protected override void _Awake()
    {
        _strPrefab = "ItemInfoPrefabNew";
    }

    protected override void _Start()
    {
        // _Awake runs again here to set the prefab name before the scroll view is looked up under
        // the inventory panel.
        _Awake();
        _scScroll = fcUIManager.m_HeroNewUI.p_scInventoryPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
    }

    public override void FinishAddItem(bool bUpdateScroll = true)
    {
        // Points the drag camera's viewport at the camera that renders the UI front layer.
        if (m_goDragCam != null)
        {
            UIViewport ViewPort = m_goDragCam.GetComponent<UIViewport>();
            ViewPort.sourceCamera = NGUITools.FindCameraForLayer(fcGAME_TYPE.Layer_UI_Front);
        }
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        // The data must be an fcItemObject, or the cast throws. A null passes through to SetData,
        // which then keeps only a null reference.
        fcItemObject item = (fcItemObject)data;
        fcUIM_Hero_InventoryDragItemInfo_New panel = goAddItem.GetComponent<fcUIM_Hero_InventoryDragItemInfo_New>();
        panel.SetData(item);
    }

    protected override void _DeleteItemAll()
    {
    }

    /// <summary>
    /// An ID of 0 means "all": every entry not in the Normal state is released. Any other ID
    /// releases only entries holding that item. Clear and Clear-style calls use the default, and
    /// slot clicks pass one ID.
    /// </summary>
    public void OnReleaseSelect(ulong iID = 0)
    {
        foreach (Transform trans in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo_New scNewItem = trans.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo_New>();

            if (scNewItem == null)
                continue;
            else if (iID == 0)
            {
                if (scNewItem.m_eState != fcE_INVENITEM_STATE.Normal)
                    scNewItem.OnReleaseSelect();
            }
            else if (scNewItem.p_itemObject.p_ID == iID)
            {
                scNewItem.OnReleaseSelect();
            }
        }
    }

    public void OnSelectFromAccessory(ulong iID)
    {
        fcUIM_Hero_InventoryDragItemInfo_New scItem = _findItem(iID);
        if (scItem == null)
            return;
        scItem.OnSelectFromAccessory();
    }

    public void OnSelectItem(ulong iID)
    {
        fcUIM_Hero_InventoryDragItemInfo_New scItem = _findItem(iID);
        if (scItem == null)
            return;
        scItem.OnSelectItem();
    }

    public bool IsNewItem()
    {
        // Scans the player's owned items rather than the displayed entries, and returns true at
        // the first item flagged new.
        List<fcItemObject> items = new List<fcItemObject>(fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Values);
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                if (items[i].m_bNew == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the new flag on each displayed entry that has one.
    /// </summary>
    public void HideNewMarking()
    {
        foreach (Transform trans in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo_New scNewItem = trans.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo_New>();
            if (scNewItem != null)
            {
                if (scNewItem.p_itemObject.m_bNew == true)
                {
                    scNewItem.HideNew();
                }
            }
        }
    }

    public void UpdateItem(ulong itemNo)
    {
        fcUIM_Hero_InventoryDragItemInfo_New item = _findItem(itemNo);
        if (item == null) return;
        item.UpdateItem();
    }

    public void UpdateItems()
    {
        // Only traded entries are refreshed, since only they show a countdown.
        foreach (Transform trans in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo_New scNewItem = trans.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo_New>();
            if (scNewItem == null) continue;

            if (scNewItem.p_itemObject.m_bTraded == true)
            {
                scNewItem.UpdateItem();
            }
        }
    }

    fcUIM_Hero_InventoryDragItemInfo_New _findItem(ulong itemNO)
    {
        // Returns the first child entry whose item has the ID, or null when none has it. Children
        // without the entry component are skipped.
        foreach (Transform trans in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo_New scNewItem = trans.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo_New>();

            if (scNewItem == null)
                continue;

            if (scNewItem.p_itemObject.p_ID == itemNO)
            {
                return scNewItem;
            }
        }

        return null;
    }
}
