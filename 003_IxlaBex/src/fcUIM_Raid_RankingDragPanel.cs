/*
 * Ranking list panel that spawns "RankingInfo" rows and fills each one through
 * fcUIM_Raid_DragItemInfo.SetData. It deletes all rows when the UI closes and can scroll the view
 * to a given guild's row.
 */
using UnityEngine;
public class fcUIM_Raid_RankingDragPanel : fcUIDragUIPanel
{

	//-------------------------------
	// Public Functions
	//	1. Start()
	//	2. AddDragItem()
	//  3. _OnCloseUI()
	//  4. SetCameraTargetGuildItem()
	//-------------------------------
	//=================================
	//	Overrides Function
	//=================================

	protected override void _Awake()
	{
		_strPrefab = "RankingInfo";
	}

	protected override void _Start() 
	{
		// Calls _Awake itself so the prefab name is set before the scroll list is looked up under
		// the mission UI's raid ranking panel.
		_Awake();
		_scScroll = fcUIManager.m_MissionUI.p_RaidPanel.p_scRankingPanel.GetComponentInChildren<fcScroll_ListView>();
	}

	protected override void _AddDragItem( GameObject goAddItem, object data )
	{
		fcUIM_Raid_DragItemInfo pGameInfo = goAddItem.GetComponent<fcUIM_Raid_DragItemInfo>();
		// The data must be an fcUIM_RankingData, and the spawned prefab must carry the row
		// component.
		pGameInfo.SetData((fcUIM_RankingData)data );	
	}

	protected override void _OnCloseUI()
	{
		AllDeleteItem(true); 
	}

	//=================================
	// Public Functions
	//  1. SetCameraTargetGuildItem()
	//=================================
	/// <summary>
	/// SetCameraTargetGuildItem()
	/// </summary>
	public void SetCameraTargetGuildItem(ulong ulGuildNo)
	{
		for (int i = 0; i < base.gameObject.transform.childCount; ++i)
		{
			Transform pScrollItem = base.gameObject.transform.GetChild(i);
			if (pScrollItem == null) continue;
			
			fcUIM_Raid_DragItemInfo pItemInfo = pScrollItem.gameObject.GetComponent<fcUIM_Raid_DragItemInfo>();
			if (pItemInfo == null) continue;

			// Only the first child with a matching guild number is used. A match among the first
			// three children returns without scrolling at all.
			if (pItemInfo.GetGuildNo() != ulGuildNo) continue;

			//	보스 아래의 상위 3명 ( 0, 1, 2 ) 은 Reward 에 가려지니 체크하지 않는다...
			if (i < 3) return;
			SetCameraTarget(pItemInfo.transform.position, true);
			break;
		}
	}
}
