/*
 * Scroll list of guild members for the management part. Each row uses the GuildMemberInfo prefab
 * and a fcUIM_Guild_Member_Info component filled from the passed data. Rows are also kept in
 * _listGuildMember so RemoveMember can find one by account number, and _DeleteItemAll empties that
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_Management_DragPanel : fcUIDragUIPanel
{
    List<fcUIM_Guild_Member_Info> _listGuildMember = new List<fcUIM_Guild_Member_Info>();

    protected override void _Awake()
    {
        _strPrefab = "GuildMemberInfo";
    }

    protected override void _Start()
    {
        _Awake();
        // _Awake runs again here; the scroll view is the first fcScroll_ListView under the guild
        // info panel, while GetSearchfriendPanelScroll searches this panel's own children.
        _scScroll = fcUIManager.m_GuildUI.p_scGuildInfo.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Guild_Member_Info scItem = goAddItem.GetComponent<fcUIM_Guild_Member_Info>();

        if (scItem == null)
        {
            goAddItem.AddComponent<fcUIM_Guild_Member_Info>();
            scItem = goAddItem.GetComponent<fcUIM_Guild_Member_Info>();
        }

        scItem.SetData(data);

        _listGuildMember.Add(scItem);

        //NGUI는 Drag를 할려면 Widger에 Collider를 붙여줘야 한다.
        NGUITools.AddWidgetCollider(goAddItem);
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }

    public fcScroll_ListView GetSearchfriendPanelScroll()
    {
        return gameObject.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _DeleteItemAll()
    {
        _listGuildMember.Clear();
    }

    public void RemoveMember(ulong ulRemoveNo)
    {
        foreach (fcUIM_Guild_Member_Info scInfo in _listGuildMember)
        {
            if (scInfo.p_Data._ulAccountNo == ulRemoveNo)
            {
                // Only the first matching row is removed, and the break is required because
                // changing the list while foreach continues would throw.
                DeleteItem(scInfo.gameObject,true);
                _listGuildMember.Remove(scInfo);
                break;
            }
        }
    }
}
