/*
 * Drives one collapsible row for a single collection type in the hero collection list. SetData
 * takes the heroes that share that type, shows the type's name and background from OtherType data,
 * and shows "New" if any of those heroes has m_bNew set. The first click instantiates a "HeroItem"
 * cell for each hero, fills it through fcUIM_Collection_DragItem_Hero.SetData, reparents it under
 * HeroList and lays the cells out with UITable. 0.2 seconds later, UpdateList reveals the list,
 * refits the collider and moves the drag camera. The up and down sprites swap when the row
 * expands.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Collection_DragItem_HeroCollection : MonoBehaviour
{
	private GameObject					_goHeroList;
	private List<fcDataInfoCharacter>	_dataList;

	private UILabel _Name;
	private UISprite _BG;
	private UISprite _new;
	private UISprite _scUp;
	private UISprite _scDown;

	private int	_iCollectionType;

	void Awake()
	{
		_goHeroList = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroList");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RegionName", ref _Name);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _BG);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "New", ref _new);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "UpBtn", ref _scUp);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "DownBtn", ref _scDown);

		NGUITools.AddWidgetCollider(gameObject);

	}

	public void SetData(List<fcDataInfoCharacter> dataList)
	{
		_dataList = dataList; 
		// If the list is empty or its first entry has collection type 0, the row's label, sprites
		// and _iCollectionType are left unchanged.
		if(_dataList.Count > 0)
		{
			if(_dataList[0].m_iCollectionType > 0)
			{
				// Only the first hero's type is read. AddHeroCollection groups the lists by this
				// type, so every entry shares it.
				_iCollectionType = _dataList[0].m_iCollectionType;
				fcDataInfoOtherType ot = fcDataManager.Instance.GetDataInfo<fcDataInfoOtherType>(_dataList[0].m_iCollectionType, fcE_DATAINFO_TYPE.OtherType);
				_Name.text = ot.m_strName;

				fcSingleton<fcUIManager>.Instance.SetActive(_scUp.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scDown.gameObject, false);

				_BG.spriteName = ot.m_strIcon;

				fcSingleton<fcUIManager>.Instance.SetActive(_new.gameObject, IsNewHero());
			}
		}
		
		// The widget collider is rebuilt after the label and sprites change, so the click area
		// matches the row's current widgets.
		NGUITools.AddWidgetCollider(gameObject);
	}

	void SetHero()
	{
		if(_Name != null)
		{
			fcDataInfoOtherType ot = fcDataManager.Instance.GetDataInfo<fcDataInfoOtherType>(_iCollectionType, fcE_DATAINFO_TYPE.OtherType);
			_Name.text = ot.m_strName;

			fcSingleton<fcUIManager>.Instance.SetActive(_scUp.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scDown.gameObject, true);
		}

		GameObject pre = fcResourceManager.Instance.LoadPrefab("HeroItem");
		for(int i=0; i<_dataList.Count; i++)
		{
			GameObject ins = Instantiate(pre, Vector3.zero, Quaternion.identity) as GameObject;
			ins.name = pre.name;

			fcUIM_Collection_DragItem_Hero item = ins.GetComponent<fcUIM_Collection_DragItem_Hero>();
			item.SetData(_dataList[i]);
			fcUIManager.m_Collection.p_scDragPanel.SetDragCamera(ins);
			
			fcSingleton<fcUIManager>.Instance.ChangeParent(ins, _goHeroList);
			ins.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		UITable scTable = _goHeroList.GetComponent<UITable>();
		scTable.Reposition();

		// UpdateList runs 0.2 seconds after Reposition. The list is revealed and the collider is
		// refit only at that point.
		Invoke("UpdateList", 0.2f);
	}

	void UpdateList()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_goHeroList, true);

		NGUITools.AddWidgetCollider(gameObject);
		BoxCollider col = gameObject.GetComponent<BoxCollider>();
		if(col != null)
		{
			Vector3 vPos = col.center;
			// The row's collider centre goes to z 25. The hero cells use z -3.
			vPos.z = 25.0f;
			col.center = vPos;
		}

		// For every collection type except 1, the drag camera is recentred on this row.
		if(_iCollectionType != 1)
		{
			fcUIManager.m_Collection.p_scDragPanel.SetCameraTarget(gameObject.transform.position, false);
		}
	}

	bool IsNewHero()
	{
		for(int i=0; i<_dataList.Count; i++)
		{
			// Returns true at the first hero whose player entry is still new. It uses the same
			// 1-based index offset as the hero cell.
			if(fcPlayerInfo.Instance.p_HeroCollection[_dataList[i].m_iPlayerIndex - 1].m_bNew == true)
				return true;
		}

		return false;
	}

	void OnClick()
	{
		// The row expands only while HeroList has no children, so later clicks do nothing once the
		// cells exist.
		if(_goHeroList.transform.childCount == 0)
		{
			SetHero();
			fcUIManager.m_Collection.p_scDragPanel.UpdateScroll();
		}
	}
}
