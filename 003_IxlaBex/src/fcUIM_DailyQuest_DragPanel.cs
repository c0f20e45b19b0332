/*
 * Drag-list panel for the quest popup. It uses the "DailyQuestItem" prefab and the main UI daily
 * panel's scroll view. It fills each added item with an fcUIM_DailyQuestInfo and gives it a widget
 * collider, and deletes every item on close.
 */
using UnityEngine;

public class fcUIM_DailyQuest_DragPanel : fcUIDragUIPanel {

	protected override void _Awake() {
		//%%UICODE_START%%//
		_strPrefab	= "DailyQuestItem";
		//%%UICODE_END%%//
	}

	protected override void _Start() {
		_Awake();

		_scScroll = fcUIManager.m_MainUI.p_scDailyPanel.GetComponentInChildren<fcScroll_ListView>();
	}


	protected override void _AddDragItem(GameObject goAddItem, object data) {
		fcUIM_DailyQuest_DragItem	scItem = goAddItem.GetComponent<fcUIM_DailyQuest_DragItem>();
		scItem.SetData( (fcUIM_DailyQuestInfo) data );
		NGUITools.AddWidgetCollider(goAddItem);
	}

	protected override void _OnCloseUI() {
		AllDeleteItem(true);
	}
}
