/*
 * Shows the friend search screen and fills its drag list from the friend manager's recommended or
 * searched data. Awake finds the drag list by scene name and wires its panel and the close button.
 * Show toggles both and tells the panel to close when hiding. The close button clears recommended
 * data and returns to scene 0 of the friend UI.
 */
using UnityEngine;

// friend search UI
public class fcUIM_Friend_SearchPanel : MonoBehaviour
{
	// member variable
	fcUIM_Friend_Search_DragUIPanel	_scSearchFriendListPanel;
	GameObject					_goDragSearchFriendList;
	
	const string				_BtnSerachClose = "SearchPanelCloseButton";
	
	// get
	public fcUIM_Friend_Search_DragUIPanel p_scSearchFriendListPanel { get { return _scSearchFriendListPanel; } }
	
	void Awake () 
	{
		_goDragSearchFriendList = GameObject.Find( "DragSearchFriendList" );
		// Without the drag list, the panel and close button are never set up.
		if( null == _goDragSearchFriendList )
		{
			fcDebug.LogError ( "Failed find DragSearchFriendList", "None" );
			return;
		}
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_Search_DragUIPanel> ( _goDragSearchFriendList, "DragUIPanel", ref _scSearchFriendListPanel );
		_scSearchFriendListPanel.m_DragUI = _goDragSearchFriendList;
		
		fcUIEventButtonClick.AddCompoent( gameObject, _BtnSerachClose );
	}

	// show hide
	public void Show( bool bShow )
	{
		fcSingleton<fcUIManager>.Instance.SetActive( gameObject, bShow );
		fcSingleton<fcUIManager>.Instance.SetActive( _goDragSearchFriendList, bShow );
		
		if( false == bShow )
		{
			_scSearchFriendListPanel.OnCloseUI();
		}
	}
	
	void Event_Click( string strName )
	{
		if( strName == _BtnSerachClose )
		{
			// For this service type, the global image loading flag is cleared before leaving.
			if( fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO )
				fcGlobalObject.p_GlobalObject.p_bImageLoading = false;
			
			fcSingleton<fcFriendManager>.Instance.ClearFriendList( fcE_FRIEND_PART.RecommendFriendList );
			fcUIManager.m_FriendUI.ChangeScene( 0 );
		}
	}
		
	// 친구리스트(배열) 업데이트
	public void UpdateFriendList( fcE_FRIEND_PART ePart )
	{
		// 검색 결과
		if( fcE_FRIEND_PART.RecommendFriendList == ePart || fcE_FRIEND_PART.SearchFriendList == ePart )
		{
			// Only recommended or searched parts reach here. The list is emptied and refilled in
			// the manager's order, without sorting.
			fcUIM_Friend_FriendInfoData[] dataList = fcSingleton<fcFriendManager>.Instance.GetFriendDataList( ePart );

			_scSearchFriendListPanel.AllDeleteItem();
			
			foreach( fcUIM_Friend_FriendInfoData data in dataList )
			{
				_scSearchFriendListPanel.AddDragItem( data, false );
			}
			
			_scSearchFriendListPanel.UpdateScrollDelay(0.2f);
		}
	}

	public fcScroll_ListView GetSearchfriendPanelScroll()
	{
		// Called by the search drag panel in its _Start to find its scroll view.
		return this.gameObject.GetComponentInChildren<fcScroll_ListView>();
	}
	
}
