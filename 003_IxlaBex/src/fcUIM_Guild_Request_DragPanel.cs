/*
 * Fills the guild info screen's drag list with join-request rows. Each added row gets a
 * fcUIM_Guild_Request_Info component and is recorded in _listGuildRequest, so RemoveRequest can
 * find a row by account number. When the base deletes all items, _DeleteItemAll empties that list
 * so it stays in step with the displayed rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_Request_DragPanel : fcUIDragUIPanel
{
    List<fcUIM_Guild_Request_Info> _listGuildRequest = new List<fcUIM_Guild_Request_Info>();

    protected override void _Awake()
    {
        _strPrefab = "GuildRequestList";
    }
    protected override void _Start()
    {
        _Awake();

        _scScroll = fcUIManager.m_GuildUI.p_scGuildInfo.GetComponentInChildren< fcScroll_ListView>();
    }
    
    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Guild_Request_Info scInfo = goAddItem.GetComponent<fcUIM_Guild_Request_Info>();

        // The prefab may lack the row component, so it is added on demand before SetData is
        // called.
        if( scInfo == null )
        {
            goAddItem.AddComponent<fcUIM_Guild_Request_Info>();
            scInfo = goAddItem.GetComponent<fcUIM_Guild_Request_Info>();
        }

        scInfo.SetData(data);

        _listGuildRequest.Add(scInfo);

        // NGUI needs a collider sized to the row's widgets before the row's buttons can receive
        // clicks.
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
        _listGuildRequest.Clear();
    }

    /// <summary>
    /// Removes only the first row with this account number and does nothing if none matches. The
    /// break is required because removing from the list during foreach would throw on the next
    /// iteration.
    /// </summary>
    public void RemoveRequest( ulong ulRemoveNo )
    {
        foreach( fcUIM_Guild_Request_Info item in _listGuildRequest )
        {
            if( item.p_Data._ulAccountNo == ulRemoveNo )
            {
                DeleteItem(item.gameObject);
                _listGuildRequest.Remove(item);
                break;
            }
        }
    }
}
