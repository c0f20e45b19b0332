/*
 * A drag list of friend entries built from the "FriendInfo" prefab. Each added entry receives its
 * data and is stored by account number, so RemoveFriend, UpdateFriendInfo(ulong) and ReceiveHonor
 * can reach one entry directly. The close and delete-all hooks empty that index along with the
 * items. ChangeFriendState and the UpdateFriendInfo overload without a number walk the panel's
 * direct children instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Friend_DragUIPanel : fcUIDragUIPanel {
	/// <summary>
	/// Maps an account number to its entry object. Dictionary.Add throws on a repeated key, so each
	/// account may appear once per list.
	/// </summary>
	Dictionary<ulong, GameObject>		_mapFriendInfoObject	= new Dictionary<ulong, GameObject>();

	public bool							m_bUpdateFriendList;

	fcE_FRIEND_INFO_STATE				_eState;
	public fcE_FRIEND_INFO_STATE p_eState
	{
		get { return _eState; }
	}
	
	override protected void _Awake() {
		_strPrefab		= "FriendInfo";
	}

	/// <summary>
	/// Runs the _Awake setup again, setting the prefab name to "FriendInfo" once more.
	/// </summary>
	override protected void _Start() {
		_Awake();
	}
	
	override protected void _AddDragItem(GameObject goAddItem, System.Object data) {
		fcUIM_Friend_FriendInfo	fd 	= goAddItem.GetComponent<fcUIM_Friend_FriendInfo>();
		fd.SetData(data);
		
		_mapFriendInfoObject.Add(fd.p_Data.m_ulAccountNo, goAddItem);
	}

	/// <summary>
	/// Stores the state, then applies it to every direct child, whether or not it is in the index.
	/// </summary>
	public void ChangeFriendState(fcE_FRIEND_INFO_STATE eState) {		
		_eState		= eState;
		
		foreach(Transform trTransform in gameObject.transform)
		{
			fcUIM_Friend_FriendInfo fdInfo = trTransform.gameObject.GetComponent<fcUIM_Friend_FriendInfo>();
			fdInfo.ChangeState(eState);
		}
	}

	override protected void _OnEnable() {

	}
	
	/// <summary>
	/// Clears the index before AllDeleteItem(true) removes the entries.
	/// </summary>
	override protected void _OnCloseUI() {
		_mapFriendInfoObject.Clear();
		
		AllDeleteItem(true);
	}
	
	override protected void _DeleteItemAll() {
		_mapFriendInfoObject.Clear();
	}
	
	/// <summary>
	///	@Remove Friend
	/// </summary>
	/// <param name="ulRemoveNo"></param>
	public void RemoveFriend(ulong ulRemoveNo) {
		// Unknown account numbers are ignored.
		if(!_mapFriendInfoObject.ContainsKey(ulRemoveNo))
			return;

		GameObject goDel = _mapFriendInfoObject[ulRemoveNo];
		DeleteItem(goDel, true);
	}
	
	/// <summary>
	///	@Update Friend Info
	///	Search에서 리스트 정보 변경
	/// </summary>
	public void UpdateFriendInfo() {
		// Refreshes every direct child.
		foreach(Transform trTransform in gameObject.transform)
		{
			fcUIM_Friend_FriendInfo fdInfo = trTransform.gameObject.GetComponent<fcUIM_Friend_FriendInfo>();
			fdInfo.UpdateState();
		}
	}
	
	/// <summary>
	///	@Friend Info Update
	/// 내 친구 정보 변경(접속/Exp/Level)
	/// </summary>
	/// <param name="ulFriendNo"></param>
	public void UpdateFriendInfo(ulong ulFriendNo) {
		if(!_mapFriendInfoObject.ContainsKey(ulFriendNo))
			return;

		GameObject goUpdate = _mapFriendInfoObject[ulFriendNo];
		
		fcUIM_Friend_FriendInfo fdInfo = goUpdate.GetComponent<fcUIM_Friend_FriendInfo>();
		fdInfo.UpdateState();
	}
	
	/// <summary>
	///	@Receive Honor Point
	///	명예 포인트 받기/보내기/일괄받기
	/// </summary>
	/// <param name="ulFriendNo"></param>
	/// <param name="iAmount"></param>
	public void ReceiveHonor(ulong ulFriendNo, int iAmount) {
		// Ignores friends not in this list; otherwise the matching entry shows the received
		// amount.
		if(!_mapFriendInfoObject.ContainsKey(ulFriendNo))
			return;

		GameObject goUpdate = _mapFriendInfoObject[ulFriendNo];

		fcUIM_Friend_FriendInfo fdInfo = goUpdate.GetComponent<fcUIM_Friend_FriendInfo>();
		
		fdInfo.ShowReceiveHonor(iAmount);
	}
}
