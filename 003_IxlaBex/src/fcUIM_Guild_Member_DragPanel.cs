/*
 * Scroll list of guild members for the Info part, built like the management list: GuildMemberInfo
 * prefab rows, each with a fcUIM_Guild_Member_Info component, tracked in _listGuildMember. That
 * list lets RemoveMember drop a row and UpdateGuildMemberGrade change a row's grade, both by
 * account number.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_Member_DragPanel : fcUIDragUIPanel
{
    List<fcUIM_Guild_Member_Info> _listGuildMember = new List<fcUIM_Guild_Member_Info>();

    protected override void _Awake()
    {
        _strPrefab = "GuildMemberInfo";
    }

    protected override void _Start()
    {
        _Awake();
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
                // Stops at the first match; leaving the foreach right after Remove avoids the
                // exception a changed list would raise on the next step.
                DeleteItem(scInfo.gameObject,true);
                _listGuildMember.Remove(scInfo);
                break;
            }
        }
    }

    public void UpdateGuildMemberGrade(long Account,int Grade)
    {
        foreach (fcUIM_Guild_Member_Info scInfo in _listGuildMember)
        {
            // The stored ulong account number is cast to long for the comparison; only the first
            // matching row gets SetGrade.
            if ((long)scInfo.p_Data._ulAccountNo == Account)
            {
                scInfo.SetGrade(Grade);
                break;
            }
        }
    }
}
