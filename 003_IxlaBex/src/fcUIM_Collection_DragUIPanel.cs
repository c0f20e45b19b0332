/*
 * Drag-list panel for the collection screen that switches between hero-collection and achievement
 * item prefabs. ChangePrefrab sets the mode, finds the scroll view again and moves the drag
 * camera's viewport bottom-right corner to the matching sub-panel's anchor. _AddDragItem casts
 * each item's data by that mode.
 */
using UnityEngine;

public class fcUIM_Collection_DragUIPanel : fcUIDragUIPanel {
	//%%PROPERTY_START%%//
	fcE_COLLECTION_PART _eType = fcE_COLLECTION_PART.HeroCollection;

	//%%PROPERTY_END%%//

	//%%EVENTTRIGGER_START%%//
	//%%EVENTTRIGGER_END%%//
	public fcE_COLLECTION_PART p_eType {
		get {
			return _eType;
		}
	}
	protected override void _Awake() {
		//%%UICODE_START%%//
		_strPrefab = "HeroCollectionInfo";
		//%%UICODE_END%%//
	}

	/// <summary>
	/// Runs _Awake again, which resets the prefab to "HeroCollectionInfo". It then takes the first
	/// fcScroll_ListView under the registered collection scene, so m_Collection must already be
	/// set.
	/// </summary>
	protected override void _Start() {
		_Awake();
		_scScroll = fcUIManager.m_Collection.GetComponentInChildren<fcScroll_ListView>();
	}


	/// <summary>
	/// Data must match _eType: a List&lt;fcDataInfoCharacter&gt; in hero mode, or an
	/// fcDataInfoQuest otherwise. A mismatch throws InvalidCastException at the cast.
	/// </summary>
	protected override void _AddDragItem(GameObject goAddItem, object data) {
		if(_eType == fcE_COLLECTION_PART.HeroCollection) {
			fcUIM_Collection_DragItem_HeroCollection	scItem = goAddItem.GetComponent<fcUIM_Collection_DragItem_HeroCollection>();
			scItem.SetData( (System.Collections.Generic.List<fcDataInfoCharacter>) data );
		} else {
			fcUIM_Collection_DragItem_Achievement	scItem = goAddItem.GetComponent<fcUIM_Collection_DragItem_Achievement>();
			scItem.SetData( (fcDataInfoQuest) data );
		}
	}

	/// <summary>
	/// Call this before adding items of the new kind, because the prefab name and clipping corner
	/// follow _eType.
	/// </summary>
	public void ChangePrefrab(fcE_COLLECTION_PART eType) {
		_eType = eType;
		_scScroll = fcUIManager.m_Collection.GetComponentInChildren<fcScroll_ListView>();
		if(_eType == fcE_COLLECTION_PART.HeroCollection) {
			_strPrefab = "HeroCollectionInfo";
			//드래그 카메라 클리핑 설정
			if(m_goDragCam != null) {
				UIViewport uiVP = m_goDragCam.GetComponent<UIViewport>();
				if(uiVP != null) {
					uiVP.bottomRight = fcUIManager.m_Collection.p_scHero.m_tfHeroListBR;
				}
			}
		} else {
			_strPrefab = "AchievementDragItem";
			//드래그 카메라 클리핑 설정
			if(m_goDragCam != null) {
				UIViewport uiVP = m_goDragCam.GetComponent<UIViewport>();
				if (uiVP != null) {
					uiVP.bottomRight = fcUIManager.m_Collection.p_scAchievement.m_tfBR;
				}
			}
		}
	}

	/// <summary>
	/// Deletes every item and drops the cached _goResObj along with them.
	/// </summary>
	protected override void _OnCloseUI() {
		AllDeleteItem(true);
		_goResObj = null;
	}
}
