/*
 * Builds rows of dark dungeon shop rewards on the drag list base class. It names the row prefab,
 * fills each created row with its reward, and keeps the rows in a list. The list lets sold-out
 * updates find a row by sequence number, and it is cleared when the base deletes all items.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_DarkDungeon_Reward_DragPanel : fcUIDragUIPanel 
{
    List<fcUIM_DarkDungeon_Reward_DragItem> _dragItemList = new List<fcUIM_DarkDungeon_Reward_DragItem>();

    protected override void _Awake()
	{
		_strPrefab = "DarkShopDragItem";
	}
    protected override void _Start()
    {
        // Runs _Awake again at start, so the prefab name is set in both phases.
        _Awake();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_DarkDungeon_Reward_DragItem item = goAddItem.GetComponent<fcUIM_DarkDungeon_Reward_DragItem>();
        // Adds the row component if the prefab lacks it, so SetData always has a target.
        if (item == null)
        { 
            goAddItem.AddComponent<fcUIM_DarkDungeon_Reward_DragItem>();
            item = goAddItem.GetComponent<fcUIM_DarkDungeon_Reward_DragItem>();
        }
        item.SetData((IxlaBex.DarkDungeonShopReward)data);

        _dragItemList.Add(item);

        // NGUI needs a collider on the row for OnClick to reach it.
        NGUITools.AddWidgetCollider(goAddItem);
    }

    public void UpdateUI_ShopInfo(List<IxlaBex.DarkDungeonShopReward> dark_dungeon_shop_rewards)
    {
        foreach(IxlaBex.DarkDungeonShopReward data in dark_dungeon_shop_rewards)
            AddDragItem(data, false);

        UpdateScrollDelay(0.2f, true);
    }

    public void UpdateUI_SoldOut(int seqNo)
    {
        // Stops at the first row with a matching sequence number; if none matches, nothing
        // changes.
        foreach (fcUIM_DarkDungeon_Reward_DragItem item in _dragItemList)
        {
            if (item.p_iSeqNo == seqNo)
            {
                item.UpdateUI_SoldOut(true);
                break;
            }
        }
    }
    protected override void _DeleteItemAll()
    {
        // Keeps the tracking list in step when all rows are deleted, so sold-out lookups never
        // search destroyed rows.
        _dragItemList.Clear();
    }
}
