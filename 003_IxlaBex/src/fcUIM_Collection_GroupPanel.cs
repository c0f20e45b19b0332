/*
 * Detail panel for one hero-collection group. Awake finds the scene object DragGroupHeroList and
 * its drag panel, hides it, sets labels, and caches the reward widgets and the eight hero slots
 * HeroItem1 to HeroItem8. UpdateGroupHeroInfo fills the drag panel with visible groups in sorted
 * order and selects the first one; that item's OnClick calls back into SetData. SetData fills the
 * slots and the reward preview. The reward button sends a request only when every hero in the
 * group has collection flag 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Collection_GroupPanel : MonoBehaviour {
	
	private const string 					_BUTTON_REWARD = "RewardBtn";
	
	private fcUIM_Collection_GroupDragPanel _scDragPanel;
	/// <summary>
	/// Fixed at eight slots. SetData and IsAllCollection both loop to 8, so a group is shown with
	/// at most its first eight heroes.
	/// </summary>
	private fcUIM_Collection_DragItem_Hero[]	_GroupHeroList = new fcUIM_Collection_DragItem_Hero[8];
	private GameObject						_DraggablelUI;
	private GameObject						_goRewardBtn;
	private GameObject						_goInstTex;
	private UISprite						_scComplete;
	private UISprite						_scRewardIcon;
	private UILabel							_scGroupName;
	private UILabel							_scRewardValue;
	private int								_iKey;
	private bool							_bEnableReward;
	private fcDataInfoHeroCollection		_info;
	private Color							_color;
	
	public fcUIM_Collection_GroupDragPanel	p_scDragPanel { get { return _scDragPanel; }}
	public GameObject			p_DraggableUI { get { return _DraggablelUI; } }
	
	void Awake () {
		_DraggablelUI = GameObject.Find("DragGroupHeroList");
		// If the object is missing, Awake returns early and every later field stays null.
		if(_DraggablelUI == null){
			fcDebug.LogError("Faild find DragGroupHeroList!", "None"); 
			return; 
		}
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Collection_GroupDragPanel>(_DraggablelUI, "DragUIPanel", ref _scDragPanel,false);
		_scDragPanel.m_DragUI = _DraggablelUI;
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);
		_goRewardBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BUTTON_REWARD, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goRewardBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_GetReward"));
		
		GameObject rewardItem_ = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Reward");
		fcSingleton<fcUIManager>.Instance.SetUILabel(rewardItem_, "RewardLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_RewardPanel"));
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(rewardItem_, "RewardMoney", ref _scRewardValue,false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(rewardItem_, "CompleteIcon", ref _scComplete, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(rewardItem_, "RewardIcon", ref _scRewardIcon, false);
		// The label's starting colour is kept so SetData can restore it after a grade colour was
		// applied.
		_color = _scRewardValue.color;
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Title" , ref _scGroupName, false);
		
		for(int i = 0; i < 8; i++) {
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Collection_DragItem_Hero>(gameObject, "HeroItem" + (i+1).ToString() , ref _GroupHeroList[i], false);
		}
	}
	
	public void Show(bool bShow){
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, bShow);
		if(!bShow) _scDragPanel.OnCloseUI();
	}
	
	/// <summary>
	/// bComplete means the reward was already taken. It disables the reward button and shows the
	/// complete icon.
	/// </summary>
	public void SetData(fcDataInfoHeroCollection info, bool bComplete){		
		_info = info;
		_scGroupName.text = info.m_strName;
		
		bool bFindUnknown_ = false;
		for(int i = 0; i < 8; ++i){
			if(i < info.m_HeroList.Count){
				// A hero with collection type 0 is passed true. Any such hero makes the reward
				// preview unknown.
				_GroupHeroList[i].SetData(info.m_HeroList[i], info.m_HeroList[i].m_iCollectionType == 0);
				if( !bFindUnknown_ && info.m_HeroList[i].m_iCollectionType == 0) bFindUnknown_ = true;
			}else{
				// Slots beyond the group's hero count are cleared with null.
				_GroupHeroList[i].SetData(null, false);
			}
		}
		_iKey = info.m_iKey;
		// The reward is allowed only when every hero has flag 2; see IsAllCollection with bMaster.
		_bEnableReward = IsAllCollection(_info, true);
		fcSingleton<fcUIManager>.Instance.EnableButton(_goRewardBtn, bComplete == false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scComplete.gameObject, bComplete);
		
		_scRewardValue.color = _color;
		
		fcSingleton<fcUIManager>.Instance.SetActive(_scRewardIcon.gameObject, true);
		// The previous reward texture is destroyed before a new one is made.
		if(_goInstTex != null) Destroy(_goInstTex);
		// For an unknown reward, the panel shows a question-mark texture and "?". The sprite is
		// hidden so the texture shows in its place.
		if(bFindUnknown_){
			_goInstTex = fcSingleton<fcUIManager>.Instance.CreateTexture(_scRewardIcon.gameObject, "UI_Mark.png", true);
			_scRewardValue.text = "?";		
			fcSingleton<fcUIManager>.Instance.SetActive(_scRewardIcon.gameObject, false);
		}else{
			_scRewardIcon.spriteName = fcGAME_TYPE.GetPresentIconName(info.m_ePresentType);			
			// Hero and item rewards look up their record by m_iPresentValue. The label gets grade
			// and name in the grade colour, and a created icon texture replaces the sprite.
			if( info.m_ePresentType == fcE_PRESENT_TYPE.HeroKey){
				fcDataInfoCharacter present_ = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(info.m_iPresentValue, fcE_DATAINFO_TYPE.Character);
				if(present_ != null){
					_scRewardValue.text = fcGAME_TYPE.GetGradeName(present_.m_eGradeType) +  " " + present_.m_strName;
					_scRewardValue.color = fcGAME_TYPE.GetColor(present_.m_eGradeType);
					_goInstTex = fcSingleton<fcUIManager>.Instance.CreateTexture(_scRewardIcon.gameObject, present_.m_strIconName + ".png", true);
					fcSingleton<fcUIManager>.Instance.SetActive(_scRewardIcon.gameObject, false);
				}
			}else if( info.m_ePresentType == fcE_PRESENT_TYPE.ItemKey){
				fcDataInfoItem present_ = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(info.m_iPresentValue, fcE_DATAINFO_TYPE.Item);
				if(present_ != null){
					_scRewardValue.text = fcGAME_TYPE.GetGradeName(present_.m_eGradeType) +  " " + present_.m_strName;
					_scRewardValue.color = fcGAME_TYPE.GetColor(present_.m_eGradeType);
					_goInstTex = fcSingleton<fcUIManager>.Instance.CreateTexture(_scRewardIcon.gameObject, present_.m_strIconName + ".png", true);
					fcSingleton<fcUIManager>.Instance.SetActive(_scRewardIcon.gameObject, false);
					fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(present_.m_eGradeType, _goInstTex);
				}
			}else if( info.m_ePresentType == fcE_PRESENT_TYPE.HeroGrade || info.m_ePresentType == fcE_PRESENT_TYPE.ItemGrade){
				// For grade rewards, m_iPresentValue holds the grade itself.
				fcE_GRADE_TYPE grade = (fcE_GRADE_TYPE)info.m_iPresentValue;
				_scRewardValue.text = fcGAME_TYPE.GetGradeName(grade) +  " " + fcGAME_TYPE.GetGradeString(grade, true);
				_scRewardValue.color = fcGAME_TYPE.GetColor(grade);
			}else{
				// Any other present type shows its raw value as a number.
				_scRewardValue.text = info.m_iPresentValue.ToString();
			}
		}
	}
	
	public void UpdateGroupHeroInfo(){
		List<fcDataInfoHeroCollection> list_ = new List<fcDataInfoHeroCollection>();
		
		foreach(fcDataInfoBase data_ in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.HeroCollection].Values) {
			fcDataInfoHeroCollection collectionInfo_ = (fcDataInfoHeroCollection)data_;

			bool isIgnore_ = false;
			// Any hero of type Ignore excludes the whole group. The continue does not end the
			// loop, so one log line is written per ignored hero.
			for(int i = 0; i < collectionInfo_.m_HeroList.Count; ++i){
				if(collectionInfo_.m_HeroList[i].m_iCollectionType == (int)fcE_HERO_COLLECTION.Ignore){
					fcDebug.Log("[fcUIM_Collection_GroupPanel] UpdateGroupHeroInfo collection is ignore " + collectionInfo_.m_iKey, "None");
					isIgnore_ = true;
					continue;
				} 
			}			
			
			if(collectionInfo_.IsShow() && isIgnore_ == false){
				// This caches whether every hero's flag is non-zero. The sort below and the item
				// tint both read it.
				collectionInfo_.m_bAllCollection = IsAllCollection(collectionInfo_);
				list_.Add(collectionInfo_);
			}
		}
		
		// Sort order: groups whose reward is not yet taken come first. Within the same state,
		// fully collected groups come before the rest, and ties go by m_iOrder ascending. A
		// completed group x against an open group y returns 1, so x goes after y.
		list_.Sort(delegate(fcDataInfoHeroCollection x, fcDataInfoHeroCollection y) {
			bool isCompleteX = fcSingleton<fcPlayerInfo>.Instance.IsHeroCollectionComplete(x.m_iKey);
			bool isCompleteY = fcSingleton<fcPlayerInfo>.Instance.IsHeroCollectionComplete(y.m_iKey);
			
			if( isCompleteX == isCompleteY){
				if(x.m_bAllCollection == y.m_bAllCollection){
					return x.m_iOrder.CompareTo(y.m_iOrder);
				} else{
					if(x.m_bAllCollection) return -1;
					return 1;
				}
			}

			if(isCompleteX) return 1;
			
			return -1;
		});
		
		
		foreach(fcDataInfoHeroCollection info in list_){
			p_scDragPanel.AddDragItem(info, false);
		}
		// Selects the panel's first child if there is one. Its OnClick then fills this panel
		// through SetData.
		Transform child_ = p_scDragPanel.transform.childCount > 0 ? p_scDragPanel.transform.GetChild(0) : null;
		 if(child_ != null){
			fcUIM_Collection_GroupDragItem item_ = child_.gameObject.GetComponent<fcUIM_Collection_GroupDragItem>();
			if(item_ != null)item_.Select();
		}
		p_scDragPanel.UpdateScrollDelay(0.2f, true);
	}

	void Event_Click(string strName){
		if(strName == _BUTTON_REWARD){
			// Not every hero has flag 2, so the panel shows a message instead of sending the
			// request.
			if(_bEnableReward == false){
				string strMsg = fcSingleton<fcGameText>.Instance.GetText("MASTER_HERO_DESC2");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);  	
				return;
			}
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_HeroCollectionRewardReq(_iKey);
		}
	}
	
	/// <summary>
	/// Refreshes the panel as completed, which disables the button, then refreshes the selected
	/// drag item.
	/// </summary>
	public void UpdateUI() { 
		SetData(_info, true);
		p_scDragPanel.UpdateUI();
	}
		
	/// <summary>
	/// Counts heroes whose entry in p_HeroCollection, indexed by m_iPlayerIndex minus 1, has flag 2
	/// (bMaster) or any non-zero flag. With flags 2, 1, 2, bMaster gives 2 of 3 and false, while
	/// the plain check gives 3 of 3 and true. With more than eight heroes, the count cannot reach
	/// Count, so the result is false.
	/// </summary>
	public bool IsAllCollection(fcDataInfoHeroCollection info, bool bMaster = false){
		int iIndex = 0;
		for(int i = 0; i < 8; ++i){
			if(i < info.m_HeroList.Count){
				if(bMaster){
					if(fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[info.m_HeroList[i].m_iPlayerIndex-1].m_collectionFlag == 2) iIndex++;
				}else{
					if(fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[info.m_HeroList[i].m_iPlayerIndex-1].m_collectionFlag != 0){
						iIndex++;
					}
				}
			} 
		}
		return (iIndex == info.m_HeroList.Count);  
	}
	
	/// <summary>
	/// True if any visible group has every hero at flag 2 and its reward not yet taken.
	/// </summary>
	public bool IsAnythingReward(){
		foreach(fcDataInfoBase data_ in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.HeroCollection].Values) {
			fcDataInfoHeroCollection collectionInfo_ = (fcDataInfoHeroCollection)data_;
			if(collectionInfo_.IsShow() && IsAllCollection(collectionInfo_, true) && fcSingleton<fcPlayerInfo>.Instance.IsHeroCollectionComplete(collectionInfo_.m_iKey) == false)
				return true;
		}
		return false;
	}
	
	public void EnableDragPanelItems(){
		// GetComponentsInChildren without arguments returns colliders on active objects only, so
		// colliders under inactive children are left as they are.
		BoxCollider[] coliders_ = p_scDragPanel.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider collider_ in coliders_){
			collider_.enabled = true;
		}
	}
	
	public void DisableDragPanelItems(){ 
		BoxCollider[] coliders_ = p_scDragPanel.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider collider_ in coliders_){
			collider_.enabled = false;
		}
	}
}
