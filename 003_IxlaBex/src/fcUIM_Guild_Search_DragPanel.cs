/*
 * Fills the search screen's drag list with guild rows built from the "GuildInfo" prefab. Each
 * spawned row gets a fcUIM_Guild_Search_Info component, added if missing, which receives the row's
 * data. The row is also recorded in _listGuildSearchInfo and given a collider so it can take
 * clicks. Closing the UI deletes all rows, and _DeleteItemAll empties the tracking list to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_Search_DragPanel : fcUIDragUIPanel
{
    List<fcUIM_Guild_Search_Info> _listGuildSearchInfo = new List<fcUIM_Guild_Search_Info>();

    protected override void _Awake()
    {
        _strPrefab = "GuildInfo";
    }
    protected override void _Start()
    {
        _Awake();

        _scScroll = fcUIManager.m_GuildUI.p_scGuildSearch.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Guild_Search_Info scInfo = goAddItem.GetComponent<fcUIM_Guild_Search_Info>();

        // The prefab may lack the row component, so it is added before SetData is called.
        if (scInfo == null)
        {
            goAddItem.AddComponent<fcUIM_Guild_Search_Info>();
            scInfo = goAddItem.GetComponent<fcUIM_Guild_Search_Info>();
        }

        scInfo.SetData(data);

        _listGuildSearchInfo.Add(scInfo);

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
        _listGuildSearchInfo.Clear();
    }
}
