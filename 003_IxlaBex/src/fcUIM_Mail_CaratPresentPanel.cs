/*
 * Shows a panel for sending a present to a friend. Show stores the present, fits the drag camera's
 * viewport to this panel's LTPos and RBPos corners, puts the shared friend drag list into
 * CaratPresent state, requests the friend list from the server and hides the gift list.
 * UpdateFriendList refills the drag list from the friend manager's data. Close reverses the
 * visibility changes and empties the list, and CloseAndDeleteGiftItem first removes the present
 * from the mail UI. Awake has to find DragFriendList before Show or Close run, since both use what
 * it looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Mail_CaratPresentPanel : MonoBehaviour 
{
	private const string _strCloseButton = "ListPanelCloseButton";

	private fcUIM_Friend_DragUIPanel	_scDragUI;
	private fcUIM_PresentDataInfo		_scPresentDataInfo;
	private fcUIM_Mail_GiftDragItemInfo _scGiftInfo;
	private GameObject					_goDragUI;
	private UILabel						_scDesc;
	private UILabel						_scFriendCount;
	
	public fcUIM_Friend_DragUIPanel		p_scDragUI				{get {return _scDragUI;}}
	public fcUIM_PresentDataInfo		p_scPresentDataInfo		{get {return _scPresentDataInfo;}}
	
	public void Awake()
	{
		// Searched across the whole scene, not under this object; if it is missing, Awake returns
		// early and every later lookup stays unset.
		_goDragUI = GameObject.Find("DragFriendList");
		if(_goDragUI == null)
		{
			fcDebug.LogError("Failed find DragFriendList");
			return;
		}
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_DragUIPanel>(_goDragUI, "DragUIPanel", ref _scDragUI);
		_scDragUI.m_DragUI = _goDragUI;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Desc", ref _scDesc);
		_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Gift_CaratPresentDesc");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "FriendCount", ref _scFriendCount);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Mail_GiftDragItemInfo>(gameObject, "GiftItemInfo", ref _scGiftInfo);
		// Event_Click compares the clicked object's name against this same constant to call Close.
		fcUIEventButtonClick.AddCompoent(gameObject, _strCloseButton);		
	}
	
	public void Show(fcUIM_PresentDataInfo presentDataInfo)
	{
		_scPresentDataInfo = presentDataInfo;
		GameObject _goDragCamera = fcSingleton<fcUIManager>.Instance.FindChild(_goDragUI, "DragCam");
 		UIViewport camViewport = _goDragCamera.GetComponent<UIViewport>();
		GameObject goViewLT = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "LTPos");
		camViewport.topLeft = goViewLT.transform;
		GameObject goViewRB = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "RBPos");
		camViewport.bottomRight = goViewRB.transform;
		_scDragUI.ChangeFriendState(fcE_FRIEND_INFO_STATE.CaratPresent);
		// Only a request is sent here; the count label is cleared below and UpdateFriendList
		// writes the real count.
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_GetFriendListReq();
		_scGiftInfo.SetData(presentDataInfo, false);
		// Gift rows stay hidden while this panel is open, and Close shows them again.
		fcUIManager.m_MailUI.p_scDragGiftPanel.ShowAllItem(false);
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goDragUI, true);
		_scFriendCount.text = string.Empty;
	}
	
	public void Close()
	{
		fcUIManager.m_MailUI.p_scDragGiftPanel.ShowAllItem(true);
		_scDragUI.AllDeleteItem();
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goDragUI, false);
	}
	
	public void CloseAndDeleteGiftItem()
	{
		// A null present or a UID of 0 skips the mail UI deletion, so only the panel closes.
		if(_scPresentDataInfo != null && _scPresentDataInfo.m_iUID != 0)
		{
			fcUIManager.m_MailUI.DeleteItem(_scPresentDataInfo.m_iUID, false);
		}
		Close();
	}
	
	public void UpdateFriendList()
	{
		fcUIM_Friend_FriendInfoData[] dataList = fcSingleton<fcFriendManager>.Instance.GetFriendDataList(fcE_FRIEND_PART.FriendList);
		List<fcUIM_Friend_FriendInfoData> friendList = new List<fcUIM_Friend_FriendInfoData>();
		
		foreach(fcUIM_Friend_FriendInfoData data in dataList)
		{
			// Each entry's data type is overwritten to CaratPresentFriendList before it goes into
			// the drag list.
			data.m_eDataType = fcE_FRIEND_PART.CaratPresentFriendList;
			friendList.Add(data);
		}
		
		// Orders friends in groups: honor first, then help, then logged in, then the rest, with
		// higher level first inside a group. For example, two honor friends with p1 level 10 and
		// p2 level 30 give 30 - 10 = 20, which is positive, so the level 30 friend comes first.
		friendList.Sort((p1, p2) => 
		{
			if(p1.m_bCanHonor && p2.m_bCanHonor)	return p2.m_iLevel -p1.m_iLevel;
			else if(p1.m_bCanHonor)				return -1;
			else if(p2.m_bCanHonor)				return 1;
			
			else if(p1.m_bCanHelp && p2.m_bCanHelp)	return p2.m_iLevel -p1.m_iLevel;
			else if(p1.m_bCanHelp)					return -1;
			else if(p2.m_bCanHelp)					return 1;
			
			else if(p1.m_bLogin && p2.m_bLogin)		return p2.m_iLevel -p1.m_iLevel;
			else if(p1.m_bLogin)					return -1;
			else if(p2.m_bLogin)					return 1;
			
			else									return p2.m_iLevel -p1.m_iLevel;
		});
		
		dataList = friendList.ToArray();
		
		if(_scFriendCount != null)
		{
			_scFriendCount.text = friendList.Count.ToString();
		}
		
		// Old rows are removed before the sorted rows are added, so repeated calls do not
		// duplicate friends.
		_scDragUI.AllDeleteItem(true);
		foreach(fcUIM_Friend_FriendInfoData data in dataList)
		{
			_scDragUI.AddDragItem(data, false);
		}
		_scDragUI.UpdateScrollDelay(0.2f);
	}
	
	private void Event_Click(string strObjectName)
	{
		if(strObjectName == _strCloseButton)
		{
			Close();
		}
	}
}
