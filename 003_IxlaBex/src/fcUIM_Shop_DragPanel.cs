/*
 * Specializes the drag panel for shop items. Each added item gets its fcUIM_Shop_DragItemInfo
 * filled from an fcUIM_Shop_ItemInfo and indexed by that item's m_iKey. Callers use this index to
 * refresh legend random hero entries or to move the camera to a product. Closing the UI deletes
 * all items, and the delete-all hook clears the index.
 */
using System.Collections.Generic;
using UnityEngine;

public class
fcUIM_Shop_DragPanel
: fcUIDragUIPanel
{
    private UIToggle _scChkNormalShop;
    private UIToggle _scChkCaratShop;
    private int      _productKey;
    private Dictionary<int, fcUIM_Shop_DragItemInfo> _dicDragShopItem
    = new Dictionary<int, fcUIM_Shop_DragItemInfo>();
    

    protected override void
    _Awake()
    {
        this._strPrefab = "ShopDragItem";
    }

    protected override void
    _Start()
    {
        this._Awake();
    }

    protected override void
    _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Shop_DragItemInfo script = goAddItem.GetComponent<fcUIM_Shop_DragItemInfo>();
        script.SetData((fcUIM_Shop_ItemInfo)data);
        // Dictionary.Add throws on a duplicate m_iKey, so each product key may appear only once
        // per fill.
        this._dicDragShopItem.Add(((fcUIM_Shop_ItemInfo)data).m_iKey, script); 
    }

    protected override void
    _OnCloseUI()
    {
        this.AllDeleteItem(true);
    }

    protected override void
    _DeleteItemAll()
    {
        this._dicDragShopItem.Clear();
    }

    private fcUIM_Shop_DragItemInfo
    FindShopItem(int productKey)
    {
        fcUIM_Shop_DragItemInfo info = null;
        if(this._dicDragShopItem.TryGetValue((int)productKey, out info) == false)
            return null;

        return info;
    }

    public void
    UpdateLegendRamdonHeroInfo(int productKey)
    {
        fcUIM_Shop_DragItemInfo shopItem = this.FindShopItem(productKey);
        if(shopItem != null)
        {
            shopItem.RefreshRandomShpoInfo();
        }
    }

    public void
    UpdateResetAllLegendRandomHeroInfo()
    {
        // The player's cached legend random shop info is cleared before every listed entry
        // refreshes.
        fcSingleton<fcPlayerInfo>.Instance.p_dicLegendRandomShopInfo.Clear();
        foreach(fcUIM_Shop_DragItemInfo info in this._dicDragShopItem.Values)
        {
            info.RefreshRandomShpoInfo();
        }
    }

    public void
    SetFocusShopItem(int productKey, float delay=0F)
    {
        this._productKey = productKey;
        // The key is kept in a field because Invoke calls by name with no arguments; a second call
        // before the delay ends overwrites the key.
        Invoke("UpdateFocusShopItem", delay);            
    }

    private void
    UpdateFocusShopItem()
    {
        var change = this.FindShopItem(this._productKey);                
        // Unity's bool conversion on the component skips the camera move when no item has the key.
        if(change)
            this.SetCameraTarget(change.transform.position);
    }
}
