/*
 * Fills the invite scroll list with rows, attaching a row component where the prefab lacks one. It
 * keeps a list of the created rows so that buttons can be hidden or disabled, and check boxes set,
 * across rows after creation. The base drag panel calls the underscore-prefixed hooks. _Start
 * re-runs _Awake so the prefab name is set before the scroll view is fetched from the invite
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Friend_Invite_Facebook_DragUIPanel : fcUIDragUIPanel
{
	GameObject _goMoreItems;
	List<fcUIM_Friend_Invite_Facebook_DragItem> _listFriendSearchInfo = new List<fcUIM_Friend_Invite_Facebook_DragItem>();

	protected override void _Awake()
	{
		_strPrefab = "List_InviteFriendList_Facebook2";
	}
	
	protected override void _Start()
	{
		_Awake();
		_scScroll = fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
	}
	
	// 드래그뷰에 생성하면서 리스트에 추가(친구)
	protected override void _AddDragItem( GameObject goAddItem, object data )
	{
		// Adds the row component when missing, then hands it the data before its Start runs.
		fcUIM_Friend_Invite_Facebook_DragItem dragItem = goAddItem.GetComponent<fcUIM_Friend_Invite_Facebook_DragItem>();
		if (dragItem == null)
		{
			goAddItem.AddComponent<fcUIM_Friend_Invite_Facebook_DragItem>();
			dragItem = goAddItem.GetComponent<fcUIM_Friend_Invite_Facebook_DragItem>();
		}
		dragItem.SetData(data);
		_listFriendSearchInfo.Add(dragItem);
		
		// Rows for existing friends, matched by account number, lose the add-friend button.
		if (fcSingleton<fcFriendManager>.Instance.HasFriend(dragItem.p_Data.m_ulAccountNo))
		{
			dragItem.HideButtonAddFriend();
		}
	}
	
	// 화면에 보이는 UI 닫음	
	protected override void _OnCloseUI()
	{
		AllDeleteItem();
	}
	
	// 생성되어 있는 아이템 전체 삭제
	protected override void _DeleteItemAll()
	{
		// Empties the tracked row list so that later name or user ID lookups no longer reach
		// removed rows.
		_listFriendSearchInfo.Clear();
	}
	
	public void HideButtonAddFriend( string strFriendName )
	{
		// Only the first row whose name matches is changed; any later duplicates are left as they
		// are.
		foreach( fcUIM_Friend_Invite_Facebook_DragItem i in _listFriendSearchInfo )
		{
			if( i.p_Data.m_strName != strFriendName )
				continue;
			
			i.HideButtonAddFriend();
			break;
		}
	}
	
	// 친구 유저 ID 버튼 비활성화
	public void DisableInvitationUserID( string strUserID )
	{
		foreach( fcUIM_Friend_Invite_Facebook_DragItem i in _listFriendSearchInfo )
		{
			if( i.p_Data.m_strUserID != strUserID )
				continue;
			
			i.DisableInvitation();
			break;
		}
	}
	
	// 친구 더보기 아이템 삭제
	public void DeleteMoreItems( bool bUpdateScroll = true )
	{
		// Records the drag camera's current position as the target before the extra items are
		// deleted.
		if( m_goDragCam != null )
			_vTargetPos = m_goDragCam.transform.position;
		
		DeleteItem( _goMoreItems, bUpdateScroll );
	}
	
	// 모두 체크
	public void AllCheck( bool bCheck )
	{
		// Each row both updates its toggle and adds or removes its user ID on the invite panel.
		foreach( fcUIM_Friend_Invite_Facebook_DragItem i in _listFriendSearchInfo)
		{
			i.SetCheck(bCheck);
		}
	}
}
