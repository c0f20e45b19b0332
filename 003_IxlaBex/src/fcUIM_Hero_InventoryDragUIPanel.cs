/*
 * Holds the inventory drag slots and finds each one by walking direct children for a
 * fcUIM_Hero_InventoryDragItemInfo whose item p_ID matches. It keeps the currently selected item
 * object in p_SelectItem, which slots set when clicked. Base class hooks set the slot prefab name,
 * pass each added data object to the new slot's SetData and delete every item when the UI closes.
 * Bulk helpers release selections, clear new flags and refresh trade info across the slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Hero_InventoryDragUIPanel : fcUIDragUIPanel
{
	fcItemObject _itemObject;

    public fcItemObject p_SelectItem
    {
        get { return _itemObject; }

        set
        {
            _itemObject = value;
            // The equip arrow is hidden only when the selection is cleared to null and the hero
            // list panel exists with its own selection.
            if (value == null && fcUIManager.m_HeroUI.p_scHeroListDragPanel != null && fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null)
            {
                fcUIManager.m_HeroUI.p_scHeroInfo.ShowEqutpItemArrow(false);
            }
        }
    }

	protected override void _Awake()
    {
		_strPrefab = "ItemInfo_New";
	}

	protected override void _Start()
    {
		// Runs _Awake again, then takes the first fcScroll_ListView under the inventory panel;
		// SetScroll can replace it later.
		_Awake();
        _scScroll = fcUIManager.m_HeroUI.p_scInventoryPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
	}

    public override void FinishAddItem(bool bUpdateScroll = true)
    {
        if (m_goDragCam != null)
        {
            UIViewport scView = m_goDragCam.GetComponent<UIViewport>();
            // Points the drag camera's viewport at the camera NGUI finds for layer 14.
            scView.sourceCamera = NGUITools.FindCameraForLayer(14);		
        }
    }

	protected override void _OnCloseUI()
    {
		AllDeleteItem(true);
	}
	
	protected override void _AddDragItem(GameObject goAddItem, object data)
    {
		// The cast throws if the data is not an fcItemObject.
		fcItemObject item = (fcItemObject)data;
        fcUIM_Hero_InventoryDragItemInfo itemInfo = goAddItem.GetComponent<fcUIM_Hero_InventoryDragItemInfo>();
		itemInfo.SetData(item);
	}

	protected override void _DeleteItemAll()
	{
	}
	
	/// <summary>
	/// With the default ID 0, every slot not in the Normal state is released. With a nonzero ID,
	/// only the slot holding that item is released. For example, OnReleaseSelect() clears all
	/// selections, while OnReleaseSelect(42) clears only item 42.
	/// </summary>
	public void OnReleaseSelect(ulong iID = 0)
	{
		foreach (Transform objChild in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo item = objChild.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo>();

            if (item == null)
                continue;

            if (item.m_eState != fcE_INVENITEM_STATE.Normal && iID == 0)
            {
                item.OnReleaseSelect();
                continue;
            }

            if (item.p_itemObject.p_ID == iID)
            {
                item.OnReleaseSelect();
                continue;
            }
        }
			

	}

	public void OnSelectFromAccessory(ulong iID)
	{
        fcUIM_Hero_InventoryDragItemInfo item = _findItem(iID);

		if(item == null)
			return;
		
        item.OnSelectFromAccessory();
	}

    public void OnSelectItem(ulong iID)
    {
        fcUIM_Hero_InventoryDragItemInfo item = _findItem(iID);

        if (item == null)
            return;

        item.OnSelectItem();
    }

    public bool IsNewItem()
    {
        // Checks the player's whole owned item list, not just the slots in this panel, and skips
        // null entries.
        List<fcItemObject> listHave = new List<fcItemObject>(fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Values);
        for (int i = 0; i < listHave.Count; ++i)
        {
            if (listHave[i] == null)
                continue;

            if (listHave[i].m_bNew)
                return true;
        }

        return false;
    }

    public void HideNewMarking()
    {
        foreach (Transform objChild in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo item = objChild.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo>();
            if (item == null)
                continue;

            // Clears only the item flags; the New sprites stay until the slots are refreshed with
            // SetData.
            if (item.p_itemObject.m_bNew == true)
                item.HideNew();
        }
    }

    public void UpdateItem(ulong itemNo)
    {
        fcUIM_Hero_InventoryDragItemInfo item = _findItem(itemNo);

        if (item == null)
            return;

        item.UpdateItem();
    }

    public void UpdateItems()
    {
        foreach (Transform objChild in transform)
        {
            fcUIM_Hero_InventoryDragItemInfo item = objChild.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo>();
            if (item == null)
                continue;

            // Only traded slots are refreshed, for example to advance their countdown text.
            if (item.p_itemObject.m_bTraded)
                item.UpdateItem();
        }
    }

    fcUIM_Hero_InventoryDragItemInfo _findItem(ulong itemNO)
	{
		foreach (Transform objChild in transform)
		{
            fcUIM_Hero_InventoryDragItemInfo item = objChild.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo>();
            if (item == null)
                continue;

            // Returns the first slot whose item ID matches, or null when none does.
            if (item.p_itemObject.p_ID == itemNO)
                return item;
		}

		return null;
	}

    public void SetScroll(fcScroll_ListView Scroll)
    {
        _scScroll = Scroll;
    }
}
