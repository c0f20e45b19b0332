/*
 * Shows one hero-collection group entry in the drag list. Awake caches the icon parent, the
 * complete and selected sprites, and a depth one above the BG sprite. SetData rebuilds the icon
 * texture at that depth, tinted white only when every hero is collected and gray otherwise, and
 * shows the complete mark from the player's state. Clicking hands this group to the collection
 * group panel, clears the selection on the other items, then marks this one.
 */
using UnityEngine;

public class fcUIM_Collection_GroupDragItem : MonoBehaviour
{	
	private fcDataInfoHeroCollection 	_info;
	private GameObject					_goIcon;
	private GameObject					_goInstIcon;
	private UISprite					_scComplete;
	private UISprite					_scSelect;
	
	private int							_iBGDepth;
	
	public fcDataInfoHeroCollection p_Info { get { return _info ; } }
	
	void Awake () {
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Icon");
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Complete", ref _scComplete, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Selected", ref _scSelect, false);
		_iBGDepth = fcUIManager.GetSpriteDepth(gameObject, "BG") + 1;
	}
	
	public void SetData(fcDataInfoHeroCollection info){
		_info = info;
		// The previous texture is destroyed so that repeated SetData calls don't stack icons.
		if(_goInstIcon != null) Destroy(_goInstIcon);
		_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, info.m_strImage + ".png", true);
		UITexture	tex_ = (UITexture)_goInstIcon.GetComponent<UITexture>();
		tex_.color = info.m_bAllCollection == true ? Color.white : Color.gray;
		tex_.depth = _iBGDepth;
		fcSingleton<fcUIManager>.Instance.SetActive(_scComplete.gameObject, false);
		bool bCollection = fcSingleton<fcPlayerInfo>.Instance.IsHeroCollectionComplete(info.m_iKey);
		fcSingleton<fcUIManager>.Instance.SetActive(_scComplete.gameObject, bCollection);
		ShowSelect(false);
	}
	
	public void OnClick(){
		fcUIManager.m_Collection.p_scHero.p_scGroup.SetData(_info, _scComplete.gameObject.activeInHierarchy);
		// ReleaseSelect must run before ShowSelect(true), or it would clear this item's mark as
		// well.
		fcUIManager.m_Collection.p_scHero.p_scGroup.p_scDragPanel.ReleaseSelect();
		ShowSelect(true);
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}
	
	public void ShowSelect(bool bShow){
		fcSingleton<fcUIManager>.Instance.SetActive(_scSelect.gameObject, bShow);
	}
	
	public bool IsSelect(){
		return _scSelect.gameObject.activeSelf;
	}
	
	public void Select(){
		OnClick();
	}
	
	/// <summary>
	/// SetData clears the selection, so the mark is restored afterwards.
	/// </summary>
	public void UpdateUI(){
		SetData(_info);
		ShowSelect(true);
	}
}
