/*
 * Specializes the shared drag list panel for guild buff rows. It keeps its own list of row
 * components alongside the base class's items. Rows are created from the "GuildBuffList" prefab
 * and bound in _AddDragItem. UpdateSlot and RemoveBuf find a row by buff key, and clearing all
 * base items also clears the local list.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUIM_Guild_Shop_DragPanel : fcUIDragUIPanel
{   
    List<fcUIM_Guild_Shop_DragItem> _listGuildBuffInfo = new List<fcUIM_Guild_Shop_DragItem>();
    
    protected override void _Awake()
    {
        _strPrefab = "GuildBuffList";
    }

    protected override void _Start()
    {
        // The prefab name is set again before the scroll view lookup.
        _Awake();

        // The scroll view is found under the guild shop window through the static guild UI
        // reference.
        _scScroll = fcUIManager.m_GuildUI.p_scGuildShop.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Guild_Shop_DragItem scItem = goAddItem.GetComponent<fcUIM_Guild_Shop_DragItem>();

        if (scItem == null)
        {
            // The component is added when the prefab instance does not already carry one.
            goAddItem.AddComponent<fcUIM_Guild_Shop_DragItem>();
            scItem = goAddItem.GetComponent<fcUIM_Guild_Shop_DragItem>();
        }

        scItem.SetData(data);
        _listGuildBuffInfo.Add(scItem);        

        // NGUI sends OnClick only to objects with a collider, so each row needs one to be
        // clickable.
        NGUITools.AddWidgetCollider(goAddItem);
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem();
    }

    public fcScroll_ListView GetSearchfriendPanelScroll()
    {
        return gameObject.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _DeleteItemAll()
    {
        _listGuildBuffInfo.Clear();
    }

    public void UpdateSlot(fcUIM_Guild_BuffList buff)
    {
        foreach (fcUIM_Guild_Shop_DragItem item in _listGuildBuffInfo)
        {
            // Only the first row with a matching key is updated.
            if (item.m_data.m_iKey == buff.m_iBuffKey)
            {
                item.m_scBuff = buff;
                item.SetBuffState();

                break;
            }
        }
    }

    public int GetListCount()
    {
        return _listGuildBuffInfo.Count;
    }

    public void RemoveBuf(int iBuffKey)
    {
        foreach (fcUIM_Guild_Shop_DragItem item in _listGuildBuffInfo)
        {
            if (item.m_data.m_iKey == iBuffKey)
            {
                DeleteItem(item.gameObject);
                // Removing from the list inside the foreach is allowed only because the loop
                // breaks right away; continuing would throw on the next iteration.
                _listGuildBuffInfo.Remove(item);
                
                break;
            }
        }
    }
}
