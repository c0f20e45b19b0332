/*
 * Builds and tracks the rows of the Kakao invite list on top of fcUIDragUIPanel, so that later
 * calls can find a row by friend name or user ID and update its buttons. Each added row gets its
 * data and loses its Add Friend button if that account is already a friend. Closing the UI deletes
 * every row, and the deletion hook empties the tracking list.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Friend_Invite_DragUIPanel : fcUIDragUIPanel
{
	GameObject					_goMoreItems;

	List<fcUIM_Friend_Invite_DragItem> _listFriendSearchInfo			= new List<fcUIM_Friend_Invite_DragItem>();

	protected override void _Awake()
	{
		_strPrefab								= "InviteFriendInfo";
	}

	protected override void _Start()
	{
		_Awake();
		// _Awake is repeated here so the prefab name is set before the base class creates any
		// items.
		_scScroll   = fcUIManager.m_FriendUI.p_scInvitePanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
	}

	protected override void	_AddDragItem( GameObject goAddItem, object data )
	{
		fcUIM_Friend_Invite_DragItem scItem		= goAddItem.GetComponent<fcUIM_Friend_Invite_DragItem>();
		scItem.SetData( data );
		
		_listFriendSearchInfo.Add( scItem );
		
		// The friend check is by account number, while the lookup in HideButtonAddFriend is by
		// name.
		if ( fcFriendManager.Instance.HasFriend( scItem.p_Data.m_ulAccountNo ) )
		{
			scItem.HideButtonAddFriend();
		}
	}

	protected override void _OnCloseUI()
	{
		AllDeleteItem( true );
	}

	protected override void _DeleteItemAll()
	{
		_listFriendSearchInfo.Clear();
	}

	public void	HideButtonAddFriend( string strFriendName )
	{
		foreach( fcUIM_Friend_Invite_DragItem scInfo in _listFriendSearchInfo )
		{
			// Only the first row with this name is changed.
			if ( scInfo.p_Data.m_strName != strFriendName )		continue;
			scInfo.HideButtonAddFriend();
			break;
		}
	}
	
	public void DisableInvitationUserID( string strUserID )
	{
		foreach( fcUIM_Friend_Invite_DragItem scInfo in _listFriendSearchInfo )
		{
			if ( scInfo.p_Data.m_strUserID != strUserID )		continue;
			scInfo.DisableInvitation();
			break;
		}
	}

	public void DeleteMoreItems( bool bUpdateScroll=true )
	{
		// Stores the drag camera position before deleting, when a drag camera exists.
		if ( m_goDragCam != null )  _vTargetPos = m_goDragCam.transform.position;
		
		DeleteItem( _goMoreItems, bUpdateScroll );
	}
}
