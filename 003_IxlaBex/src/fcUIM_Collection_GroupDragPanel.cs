/*
 * Drag list of collection groups. It spawns "GroupHeroItem" entries and hands each its data,
 * deletes every item when the UI closes, and walks its direct children to clear or refresh the
 * selected item.
 */
using UnityEngine;

public class fcUIM_Collection_GroupDragPanel : fcUIDragUIPanel {
	
	protected override void _Awake(){
		_strPrefab = "GroupHeroItem";
	}

	protected override void _Start(){
		// _Start sets the prefab name again by calling _Awake.
		_Awake();
	}
	
	protected override void _AddDragItem(GameObject goAddItem, object data){
			fcUIM_Collection_GroupDragItem	itemPanel_ = (fcUIM_Collection_GroupDragItem)goAddItem.GetComponent<fcUIM_Collection_GroupDragItem>();
			fcDataInfoHeroCollection info_ = (fcDataInfoHeroCollection)data;		
			 itemPanel_.SetData(info_);
	}
	
	protected override void _OnCloseUI(){
		AllDeleteItem(true);
	}
	
	public void ReleaseSelect(){
		// Only direct children are visited, and children without the item component are skipped.
		foreach(Transform _childItem in gameObject.transform){
			fcUIM_Collection_GroupDragItem script_ = _childItem.gameObject.GetComponent<fcUIM_Collection_GroupDragItem>();
			if(script_ && script_.IsSelect()){
				script_.ShowSelect(false);
			}
		}
	}
	
	public void UpdateUI(){
		foreach(Transform _childItem in gameObject.transform){
			fcUIM_Collection_GroupDragItem script_ = _childItem.gameObject.GetComponent<fcUIM_Collection_GroupDragItem>();
			if(script_ && script_.IsSelect()){
				script_.UpdateUI();
			}
		}		
	}
}
