/*
 * Fills the search result list with rows and keeps them so add-friend buttons can later be hidden
 * by friend name. The base drag panel calls its hooks. _Start sets the prefab name and fetches the
 * scroll view through the friend UI's search panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Friend_Search_DragUIPanel : fcUIDragUIPanel
{
	GameObject _goMoreItems;
	List<fcUIM_Friend_SearchInfo> _listFriendSearchInfo = new List<fcUIM_Friend_SearchInfo>();
	
	protected override void _Awake()
	{
		_strPrefab = "SearchFriendInfo";
	}
	
	protected override void _Start()
	{
		_Awake();
		_scScroll = fcUIManager.m_FriendUI.p_scSearchPanel.GetSearchfriendPanelScroll();
	}
	
	// 드래그뷰에 생성하면서 리스트에 추가(친구)
	protected override void _AddDragItem( GameObject goAddItem, object data )
	{
		// The prefab must already carry fcUIM_Friend_SearchInfo; unlike the invite panel, this
		// method adds none.
		fcUIM_Friend_SearchInfo searchInfo = goAddItem.GetComponent<fcUIM_Friend_SearchInfo>();
		searchInfo.SetData(data);
		
		_listFriendSearchInfo.Add(searchInfo);
		
		// Rows for existing friends, matched by account number, start without the add-friend
		// button.
		if (fcSingleton<fcFriendManager>.Instance.HasFriend( searchInfo.p_Data.m_ulAccountNo ))
		{
			searchInfo.HideButtonAddFriend();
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
		_listFriendSearchInfo.Clear();
	}
	
	public void HideButtonAddFriend( string strFriendName )
	{
		// Only the first row with a matching name is changed.
		foreach( fcUIM_Friend_SearchInfo i in _listFriendSearchInfo )
		{
			if( i.p_Data.m_strName != strFriendName )
				continue;
			
			i.HideButtonAddFriend();
			break;
		}
	}
	
	// 친구 더보기 아이템 삭제
	public void DeleteMoreItems( bool bUpdateScroll = true )
	{
		// Records the drag camera's position as the target before the extra items are deleted.
		if( m_goDragCam != null )
			_vTargetPos = m_goDragCam.transform.position;
		
		DeleteItem( _goMoreItems, bUpdateScroll );
	}
}
