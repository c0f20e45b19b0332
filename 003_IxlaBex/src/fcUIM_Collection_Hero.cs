/*
 * Runs the hero collection screen, which has two parts. Part 1 lists heroes grouped by collection
 * type in the shared drag panel, and part 2 shows the group panel. Awake wires the count labels,
 * the two tab toggles and the help icons. Init(part) hides both views, turns on the chosen one,
 * and refreshes the collected and master counts. Clicks reach Init through Event_Click by child
 * name, and help icon presses show tooltips until release. AddHeroCollection builds the grouped
 * hero lists once, caches them in _collectionFinalList and the total count, and feeds every group
 * to the drag panel each time part 1 opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Collection_Hero : MonoBehaviour
{
	private const string	_BtnGroup = "BtnClass";
	private const string	_BtnList = "BtnStage";

	// 우측 도움말 , 버튼 눌러서 나오는 도움말
	private const string	_HelpIcon1 = "HelpIcon2";
	private const string	_HelpIcon2 = "HelpIcon1";

	private UILabel			_scCollectionCount;
	private UILabel			_scMasterCount;
	private UIToggle		_scChkGroup;
	private UIToggle		_scChkList;
	private GameObject		_goHeroList;

	public Transform		m_tfHeroListBR;				// 백그라운드 width height set

	private int				_iHeroCollectionCount;

	public int				m_iOpenHeroIndex = 1;

	/// <summary>
	/// Each inner list holds the heroes of one collection type sorted by m_iOrder, and the outer
	/// list is sorted by collection type. It is built once and reused.
	/// </summary>
	List< List<fcDataInfoCharacter> >					_collectionFinalList = new List< List<fcDataInfoCharacter> >();

	/// <summary>
	/// Hero cells read this value to decide the last argument they pass to the preview.
	/// </summary>
	private int				_iCollectionPart = 1;
	public int p_iCollectionPart { get { return _iCollectionPart; } }
	private fcUIM_Collection_GroupPanel			_scGroup;
	public fcUIM_Collection_GroupPanel p_scGroup { get { return _scGroup; } }
	void Awake()
	{
		GameObject go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroCollectionCount");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(go, "Count", ref _scCollectionCount);
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Label", fcSingleton<fcGameText>.Instance.GetText("COLLECTION_HERO_COUNT"));

		go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroMasterCount");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(go, "Count", ref _scMasterCount);
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Label", fcSingleton<fcGameText>.Instance.GetText("COLLECTION_HERO_MASTER"));

		// These child names are the strings Event_Click compares, so renaming either side breaks
		// the tab switching.
		go = fcUIEventButtonClick.AddCompoent(gameObject, _BtnGroup);
		_scChkGroup = go.GetComponent<UIToggle>();
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Collection_Group"));

		go = fcUIEventButtonClick.AddCompoent(gameObject, _BtnList);
		_scChkList = go.GetComponent<UIToggle>();
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Collection_Continent"));

		// 대륙별 가진 영웅 리스트
		_goHeroList = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroCollection_StageTab");
		go = fcSingleton<fcUIManager>.Instance.FindChild(_goHeroList, "BR");
		m_tfHeroListBR = go.transform;

		// The help icon child names are the strings Event_MouseButtonPress compares.
		go = fcUIEventButtonPressUP.AddCompoent(gameObject, _HelpIcon1);
		NGUITools.AddWidgetCollider(go);

		go = fcUIEventButtonPressUP.AddCompoent(gameObject, _HelpIcon2);
		NGUITools.AddWidgetCollider(go);

		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Collection_GroupPanel>(gameObject, "HeroCollection_ClassTab", ref _scGroup);

		go = fcSingleton<fcUIManager>.Instance.FindChild(_goHeroList, "Scroll Bar");
		if(null != go)
		{
			go.SetActive(false);
		}
	}

	/// <summary>
	/// Hiding the screen also tells the drag panel to close. The group panel follows bShow either
	/// way.
	/// </summary>
	public void Show(bool bShow)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		if(bShow == false)
		{
			fcUIManager.m_Collection.p_scDragPanel.OnCloseUI();
		}

		_scGroup.Show(bShow);
	}

	/// <summary>
	/// Both views are hidden first, and only part 1 or part 2 turns one back on. Any other value
	/// leaves both hidden but is still stored, and the counts are still refreshed.
	/// </summary>
	public void Init(int iPart)
	{
		fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.CollectHero, false);

		fcUIManager.m_Collection.ShowDragUI(false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goHeroList, false);
		
		_scGroup.Show(false);

		_scChkList.value = false;

		if(iPart == 1)
		{
			_scChkList.value = true;
			_scChkGroup.value = false;
			fcUIManager.m_Collection.ShowDragUI(true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goHeroList, true);
			AddHeroCollection();
		}
		else if(iPart == 2)
		{
			_scChkList.value = false;
			_scChkGroup.value = true;
			_scGroup.Show(true);
			_scGroup.UpdateGroupHeroInfo();
		}

		_iCollectionPart = iPart;

		// Shows collected over total, for example "12/40". The total is filled only by
		// AddHeroCollection, so it reads 0 until part 1 has been opened once.
		_scCollectionCount.text = fcSingleton<fcPlayerInfo>.Instance.GetHeroCollectionCount().ToString() + "/" + _iHeroCollectionCount.ToString();
		_scMasterCount.text = fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount().ToString();
	}

	void Event_Click(string strName)
	{
		if(strName == _BtnGroup)
		{
			Init(2);
		}
		else if(strName == _BtnList)
		{
			Init(1);
		}

		return;
	}

	void Event_MouseButtonPress(string strName)
	{
		if(strName == _HelpIcon1)
		{
			string strDesc = fcSingleton<fcGameText>.Instance.GetText("MASTER_HERO_DESC1");
			// The placeholders are filled from the shared other data before the tooltip is shown.
			strDesc = strDesc.Replace("{IncMaxHonor}", fcDataManager.Instance.m_OtherData.m_iIncMaxHonor.ToString());
			strDesc = strDesc.Replace("{RewardCarat}", fcDataManager.Instance.m_OtherData.m_iMasterHeroCarat.ToString());
			fcSingleton<fcUIManager>.Instance.ShowTooltip(strDesc, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			return;
		}

		if(strName == _HelpIcon2)
		{
			string strDesc = fcSingleton<fcGameText>.Instance.GetText("MASTER_HERO_DESC2");
			fcSingleton<fcUIManager>.Instance.ShowTooltip(strDesc, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			return;
		}
	}

	void Event_MouseButtonUp(string strName)
	{
		// Any release closes the tooltip, whatever the name.
		fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}

	void AddHeroCollection()
	{
		// The drag panel switches to the hero collection prefab before any groups are added.
		fcUIManager.m_Collection.p_scDragPanel.ChangePrefrab(fcE_COLLECTION_PART.HeroCollection);

		// The filter and count below run only on the first build. Later calls reuse the cached
		// groups and the count.
		if(_collectionFinalList.Count == 0)
		{
			Dictionary<int, List<fcDataInfoCharacter>> tDataList = new Dictionary<int, List<fcDataInfoCharacter>>();

			_iHeroCollectionCount = 0;
			foreach(fcDataInfoBase info in fcDataManager.Instance.m_DataList[(int)(fcE_DATAINFO_TYPE.Character)].Values)
			{
				fcDataInfoCharacter dc = (fcDataInfoCharacter)info;
				// Only start players with a positive collection type are kept. Their type's
				// OtherType m_Param3 must also pass IsContinentLimit, and heroes that fail it are
				// skipped and not counted.
				if(dc.m_bStartPlayer && dc.m_iCollectionType > 0)
				{
					fcDataInfoOtherType otherType = fcDataManager.Instance.GetDataInfo<fcDataInfoOtherType>(dc.m_iCollectionType, fcE_DATAINFO_TYPE.OtherType);
					if(fcPlayerInfo.Instance.m_ContentsDataLevel.IsContinentLimit(otherType.m_Param3) == false)
					{
						continue;
					}

					List<fcDataInfoCharacter>	dataList = null;
					// Heroes are grouped by collection type, and a new list is created the first
					// time a type is seen.
					if(tDataList.TryGetValue(dc.m_iCollectionType, out dataList) == false)
					{
						dataList = new List<fcDataInfoCharacter>();
						tDataList.Add(dc.m_iCollectionType, dataList);
					}

					dataList.Add(dc);

					_iHeroCollectionCount += 1;
				}
			}

			foreach(List<fcDataInfoCharacter> list in tDataList.Values)
			{
				// Sorts by ascending m_iOrder. For example, orders 5, 2, 9 become 2, 5, 9.
				list.Sort((x, y) => x.m_iOrder - y.m_iOrder);

				_collectionFinalList.Add(list);
			}

			// Groups are ordered by their first hero's collection type, so types 3, 1, 2 become 1,
			// 2, 3. Every list has at least one entry because it is created only when a hero is
			// added.
			_collectionFinalList.Sort(delegate(List<fcDataInfoCharacter> heroList1, List<fcDataInfoCharacter> heroList2)
			{
				return heroList1[0].m_iCollectionType - heroList2[0].m_iCollectionType;
			});
		}

		foreach(List<fcDataInfoCharacter> list in _collectionFinalList)
		{
			// Every cached group is added to the drag panel each time part 1 opens.
			fcUIManager.m_Collection.p_scDragPanel.AddDragItem(list, false);
		}

		fcUIManager.m_Collection.p_scDragPanel.UpdateScrollDelay();
	}
}
