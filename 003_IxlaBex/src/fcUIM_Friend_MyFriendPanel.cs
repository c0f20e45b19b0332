/*
 * Controls the my-friends screen, which switches between a plain friend list and an honor list
 * with its exchange panel, each in its own drag panel. Awake finds the two drag panels by scene
 * name and caches their parts. Show picks which list, background and viewport bounds are active.
 * UpdateFriendList sorts the manager's data, shows a count against a fixed cap, and refills the
 * chosen panel. Both panels are emptied on every refill, so only one list holds rows at a time.
 */
using UnityEngine;
using System.Collections.Generic;

// my friend UI
public class fcUIM_Friend_MyFriendPanel : MonoBehaviour
{
	// member variable
	fcUIM_Friend_DragUIPanel	_scFriendListPanel;
	fcUIM_Friend_DragUIPanel    _scHonorFriendListPanel;
	
	fcUIM_Friend_HonorExchangePanel	_scHonorExchangePanel;
	GameObject					_goHonorExchangePanel;
	
	GameObject					_goDragHonorFriendList;
	GameObject					_goDragFriendList;					
	UILabel						_scFriendCount;
	GameObject					_goFriendBgInside;
	
	// get
	public fcUIM_Friend_DragUIPanel p_scFriendListPanel { get { return _scFriendListPanel; } }
	public fcUIM_Friend_DragUIPanel p_scHonorFriendListPanel { get { return _scHonorFriendListPanel; } }
	
	// event method
	public void Awake () 
	{
		// store object
		_goDragFriendList = GameObject.Find("DragFriendList");
		// Without the friend drag list, the rest of Awake is skipped and every other field stays
		// null.
		if( null == _goDragFriendList )
		{
			fcDebug.LogError ( "Failed find DragFriendList", "None" );
			return;
		}
		
		_goFriendBgInside = fcSingleton<fcUIManager>.Instance.FindRealChild(gameObject, "FriendBG_InSide");
		
		_goDragHonorFriendList = GameObject.Find("DragHonorFriendList");
		_goHonorExchangePanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HonorExchangePanel");

		if( null != _goHonorExchangePanel )
		{
			// The exchange panel component is created here and kept hidden until Show selects the
			// honor list.
			_scHonorExchangePanel = _goHonorExchangePanel.AddComponent<fcUIM_Friend_HonorExchangePanel>();		
			_goHonorExchangePanel.SetActive(false);
		}
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_DragUIPanel> ( _goDragHonorFriendList, "DragUIPanel", ref _scHonorFriendListPanel );
		// Each drag panel is given its root object so it works inside the right drag list.
		_scHonorFriendListPanel.m_DragUI = _goDragHonorFriendList;
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_DragUIPanel> ( _goDragFriendList, "DragUIPanel", ref _scFriendListPanel );
		_scFriendListPanel.m_DragUI = _goDragFriendList;
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel> ( gameObject, "FriendCount", ref _scFriendCount );
	}

	// show hide
	public void Show( bool bShow, fcE_FRIEND_PART eFriendPart )
	{
		fcSingleton<fcUIManager>.Instance.SetActive( gameObject, bShow );
		
		// Hiding empties both lists and hides both drag areas and the exchange panel; the inner
		// background is left as it is.
		if( false == bShow )
		{
			p_scFriendListPanel.AllDeleteItem();
			p_scHonorFriendListPanel.AllDeleteItem();
			
			fcSingleton<fcUIManager>.Instance.SetActive( _goHonorExchangePanel, bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goDragHonorFriendList, bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goDragFriendList, bShow );
		}

		// honor friend list
		else if ( fcE_FRIEND_PART.HonorFriendList == eFriendPart )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goHonorExchangePanel, bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goDragHonorFriendList, bShow );
			// Honor view: the friend list and its inner background are hidden, and the honor
			// list's viewport corners come from the exchange panel's LTPos and RBPos markers.
			fcSingleton<fcUIManager>.Instance.SetActive( _goDragFriendList, !bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goFriendBgInside, !bShow );
			
			GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild( _goDragHonorFriendList, "DragCam" );
			UIViewport vpViewPort = goDragCam.GetComponent<UIViewport>();
			
			GameObject goLTPos = fcSingleton<fcUIManager>.Instance.FindChild ( _goHonorExchangePanel, "LTPos" );
			vpViewPort.topLeft = goLTPos.transform;
			
			GameObject goRBPos = fcSingleton<fcUIManager>.Instance.FindChild ( _goHonorExchangePanel, "RBPos" );
			vpViewPort.bottomRight = goRBPos.transform;
		}
		
		// friend list
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goHonorExchangePanel, !bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goDragHonorFriendList, !bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goDragFriendList, bShow );
			fcSingleton<fcUIManager>.Instance.SetActive( _goFriendBgInside, bShow );
			
			GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild( _goDragFriendList, "DragCam" );
			UIViewport vpViewPort = goDragCam.GetComponent<UIViewport>();
			
			// Friend view: the viewport corners come from this panel's own LTPos and RBPos
			// markers.
			GameObject goLTPos = fcSingleton<fcUIManager>.Instance.FindChild ( gameObject, "LTPos" );
			vpViewPort.topLeft = goLTPos.transform;
			
			GameObject goRBPos = fcSingleton<fcUIManager>.Instance.FindChild ( gameObject, "RBPos" );
			vpViewPort.bottomRight = goRBPos.transform;
		}

		// init count
		_scFriendCount.text = string.Empty;
	}
	
	// 친구리스트(배열) 업데이트
	public void UpdateFriendList( fcE_FRIEND_PART ePart )
	{
		// 전체친구 / 하트선물보내기
		if( fcE_FRIEND_PART.HonorFriendList == ePart ||
			fcE_FRIEND_PART.ReceiveList == ePart ||
			fcE_FRIEND_PART.RequestList == ePart)
		{
			fcUIM_Friend_FriendInfoData[] dataList = fcSingleton<fcFriendManager>.Instance.GetFriendDataList( ePart );
			List<fcUIM_Friend_FriendInfoData> sortDataList = new List<fcUIM_Friend_FriendInfoData>();
			foreach (fcUIM_Friend_FriendInfoData data in dataList)
			{
				sortDataList.Add(data);
			}
				
			// Sort order puts rows with m_bCanHonor first, then m_bCanHelp, then logged in, then
			// the rest. Inside the first group either row belongs to, the higher level comes
			// first. For two honorable rows at levels 5 and 9, the comparison gives 9 - 5 = 4, so
			// the level 9 row sorts ahead. Later flags are not compared once an earlier one
			// decides.
			sortDataList.Sort(delegate(fcUIM_Friend_FriendInfoData p1, fcUIM_Friend_FriendInfoData p2)
			{
				if( p1.m_bCanHonor == true && p2.m_bCanHonor == true )
					return p2.m_iLevel - p1.m_iLevel;
				else if( p1.m_bCanHonor == true ) return -1;
				else if( p2.m_bCanHonor == true ) return 1;
				
				if( p1.m_bCanHelp == true && p2.m_bCanHelp == true )
					return p2.m_iLevel - p1.m_iLevel;
				else if( p1.m_bCanHelp == true ) return -1;
				else if( p2.m_bCanHelp == true ) return 1;
				
				if( p1.m_bLogin == true && p2.m_bLogin == true )
					return p2.m_iLevel - p1.m_iLevel;
				else if( p1.m_bLogin == true ) return -1;
				else if( p2.m_bLogin == true ) return 1;
				
				
				return p2.m_iLevel - p1.m_iLevel;
			});
			
			dataList = sortDataList.ToArray();
			
			// The cap appears only in the count label; for example, 12 received requests show "12
			// / 10". It does not limit how many rows are added.
			int max = 30;
			
			if( ePart == fcE_FRIEND_PART.ReceiveList )
			{
				max = 10;
			}
			else if ( ePart == fcE_FRIEND_PART.RequestList )
			{
				max = 10;
			}

			// 갯수 표시
			SetFriendCount ( dataList.Length, max );
			
			// show item
			fcUIM_Friend_DragUIPanel panel = null;
			
			// The honor list goes into the honor panel, while received and sent requests share the
			// plain friend panel.
			if( ePart == fcE_FRIEND_PART.HonorFriendList )
				panel = _scHonorFriendListPanel;
			else
				panel = _scFriendListPanel;

			// Both panels are cleared, so switching parts leaves no stale rows in the panel that
			// is not being filled.
			_scFriendListPanel.AllDeleteItem();
			_scHonorFriendListPanel.AllDeleteItem();
			// show item
			foreach( fcUIM_Friend_FriendInfoData data in dataList )
			{
				panel.AddDragItem( data, false );
			}
			
			// Scroll is refreshed with a 0.2 delay once all rows are added.
			panel.UpdateScrollDelay(0.2f);
		}
	}
	
	// 친구숫자 지정
	void SetFriendCount( int iCount, int iMax )
	{
		// Skipped when Awake returned early before finding the label.
		if( null != _scFriendCount )
			_scFriendCount.text = iCount.ToString() + " / " + iMax.ToString();
	}
	
	public void UpdateHonorAllExchangeStatus()
	{
		// Does nothing while the exchange panel, or any of its parents, is inactive.
		if( _goHonorExchangePanel.activeInHierarchy == false )
			return;	
		
		_scHonorExchangePanel.UpdateButtonStatus();
	}
}
