/*
 * Shows the player's heroes, or a visited friend's heroes, as a paged, draggable strip of cards,
 * 50 heroes per page. UpdateHeroList rebuilds and sorts _HeroList, and AddHerolist turns the
 * current page into item objects framed by a leading and a trailing dummy card. Selecting a hero
 * by object or by character may first switch pages, then points the drag camera at the card's
 * center. A reset either rebinds the existing card objects to new list entries in place or
 * recreates every card, so the page number and _HeroList must agree before either path runs.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class fcUIM_Hero_DragUIPanel_New : fcUIDragUIPanel
{
	private const int	HERO_LIST_MAX_COUNT = 50;

	/// <summary>
	/// Whole sorted hero list across all pages; card objects only show one page's slice of it,
	/// chosen by _iHeroPage.
	/// </summary>
	private List<fcCharacterObject> _HeroList = new List<fcCharacterObject>();
	public	Vector3				m_vCenter = Vector3.zero;
	private fcUIM_Hero_DragItemInfo_New _SelectItem = null;
	private int			_iHeroPage = 0; 
	/// <summary>
	/// Set true once UpdateHeroList finishes a build and cleared again when the UI closes.
	/// </summary>
	public	bool 		m_bEndLoading = false;

	public fcUIM_Hero_DragItemInfo_New p_SelectItem
	{
		get {return  _SelectItem; }
	}

	protected override void _Awake ()
	{
		_strPrefab	=  "HeroListItem";
	}

	protected override void _Start ()
	{
		// _Awake sets the card prefab name, so it is called here as well before any card is
		// created.
		_Awake();
		UITable Table = gameObject.GetComponent<UITable>();
		if (Table != null)
		{
			Table.padding = new Vector2(30f, 0);
		}
	}

	protected	override	void _OnCloseUI ()
	{
		AllDeleteItem();
		m_bEndLoading = false;
	}

	protected override void _AddDragItem(GameObject goAddItem, object data)
	{
		fcUIM_Hero_DragItemInfo_New	HeroItem = goAddItem.GetComponent<fcUIM_Hero_DragItemInfo_New>();
		HeroItem.SetData((fcUIM_Main_Hero_Info)data);
		// The collider makes the card receive clicks; SetSelectHero later moves its center on the
		// z axis.
		NGUITools.AddWidgetCollider(goAddItem);
	}

	private void SetScroll()
	{
		if (!fcUIManager.m_VisitUI.p_bFriendMode)
			 _scScroll = fcUIManager.m_HeroNewUI.gameObject.GetComponentInChildren<fcScroll_ListView>();			 
		else
			 _scScroll = fcUIManager.m_VisitUI.p_VistHeroPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();		
	}
	/// <summary>
	/// Adds a non-clickable "MoreItems" placeholder card, sized from the HeroCardBG sprite of the
	/// hero card prefab, either before the cards or after them.
	/// </summary>
	private	 void	AddDummyItem(bool bFirst)
	{
		UISprite 			Sprite1 = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(fcSingleton<fcResourceManager>.Instance.LoadPrefab(_strPrefab), "HeroCardBG", ref Sprite1);
		GameObject obj = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MoreItems");
		GameObject goItem = (GameObject)GameObject.Instantiate(obj);
		goItem.name = obj.name;
		
		fcSingleton<fcUIManager>.Instance.ChangeParent(goItem, gameObject);
		fcUIFlexibleSizeBG 	SizeBG = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(goItem, "BG", ref SizeBG);
		SizeBG.SetColor(Color.white);

		goItem.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		if (bFirst)
			goItem.name = "000Dummy";
		else
			goItem.name = _iAddItemCount.ToString() + "Dummy";

		fcUIMoreItems	MoreItem = goItem.AddComponent<fcUIMoreItems>();
		MoreItem.SetSprite("UI_FlexibleOffBG_TopLeft");
		MoreItem.SetData(Sprite1.transform.localScale, string.Empty);
		// Removing the collider keeps clicks from selecting the placeholder.
		UnityEngine.Object.Destroy(goItem.GetComponent<BoxCollider>());

		// The leading dummy keeps scale 1 here; RefreshSize later brings it to 0.8 with the rest.
		if (!bFirst)
		{
			goItem.transform.localScale = new Vector3	(0.8f, 0.8f, 0.8f);
			if (fcUIManager.m_VisitUI.p_bFriendMode)
				UpdateScrollDelay(0.1f, false);
			else		
				UpdateScroll();
		}
	}
	public	   void		SetSelectHero(fcUIM_Hero_DragItemInfo_New hero)
	{
		// Clicking the card that is already selected returns early, so the camera and UI are not
		// refreshed again.
		if (hero == null)
			return;
		if (_SelectItem != null)
		{
			if (_SelectItem == hero)
				return;
			
			// The card losing selection gets its description cleared and a collider pushed back to
			// z -10, while the new selection's collider is moved to z 0.
			_SelectItem.SetDesc(string.Empty);
			BoxCollider Collider1 = NGUITools.AddWidgetCollider(_SelectItem.gameObject);
			Collider1.center = new Vector3(Collider1.center.x, Collider1.center.y, -10f);

		}
		_SelectItem = hero;
		BoxCollider	Collider = _SelectItem.gameObject.GetComponent<BoxCollider>();
		Collider.center = new Vector3(Collider.center.x, Collider.center.y, 0f);

		m_vCenter = hero.m_goCenter.transform.position;
		SetCameraTarget(m_vCenter);
	
		fcUIManager.m_HeroNewUI.RefreshUI();
		_SelectItem.Refresh();
	}

	/// <summary>
	/// Selects the card bound to co, switching pages first if co lies on another page, e.g. index
	/// 73 gives page 73 / 50 = 1.
	/// </summary>
	public void	SetSelectHero(fcCharacterObject co, bool bImediately)
	{
		bool	bPaged = false;

		for (int i = 0; i < _HeroList.Count; ++i)
		{
			if (_HeroList[i] == co)
			{
				if (_iHeroPage != i / HERO_LIST_MAX_COUNT)
				{
					_iHeroPage = i / HERO_LIST_MAX_COUNT;
					// Rebinds the existing cards in place rather than recreating them, so the card
					// objects found below stay valid.
					AddHerolist(true);
					bPaged = true;
				}
				break;
			}
		}

		foreach(Transform child in transform)
		{
			if (child.gameObject.activeInHierarchy == false)
				continue;
			fcUIM_Hero_DragItemInfo_New	HeroItem = child.gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();
			if (HeroItem != null && HeroItem.p_co == co)
			{
				if (_SelectItem != null)
				{
					if (_SelectItem == HeroItem)
						return;
				}

				if (bImediately)
				{
					m_vCenter = HeroItem.m_goCenter.transform.position;
					if (!bPaged)
					{
						// fRate is Screen.width / 800 clamped to 1, so on this branch it is always
						// 1: 1024 wide gives 614.4 / 480 = 1.28, clamped to 1. The target then
						// moves 0.5 units toward the camera's side.
						if (Screen.width >= 800)
						{
							UnityEngine.Vector3 vPosCam = m_goDragCam.transform.position;
							float x = vPosCam.x - m_vCenter.x;
							float	fOrthographicSize	=	Screen.width*480.0f/800.0f;
							float	fRate	=	fOrthographicSize/480.0f;
							if ( fRate > 1.0f )
							{
								fRate	=	1.0f;
							}
							if (x > 0)
							{
								m_vCenter.x += 0.5f * fRate;
							}
							else
							{
								m_vCenter.x -= 0.5f * fRate;
							}
						}
					}
					SetCameraTarget(m_vCenter, true);
				}
				SetSelectHero(HeroItem);

				break;
			}
		}
	}

	public	void	MoveList(bool bfirst = true, bool bCallCenterReset = false)
	{
		if (_HeroList.Count <= 0)
			return;
		fcCharacterObject	co = _HeroList[0];
		if (!bfirst)
			co = _HeroList[_HeroList.Count-1];

		if (bCallCenterReset)
		{
			fcUIM_Hero_List_Center	CenterComponent = m_goDragCam.GetComponent<fcUIM_Hero_List_Center>();
			if (CenterComponent != null)
				CenterComponent.Reset();
		}

		// Clearing the selection stops SetSelectHero from returning early when the first or last
		// hero is already selected.
		_SelectItem = null;
		SetSelectHero(co, true);
	}
	public	void	UpdateHeroList(bool bReset = false)
	{
		// The scroll view is chosen before the scene and activity checks, so it is updated even
		// when the rebuild is skipped.
		SetScroll();
		if (Application.loadedLevel != (int)fcE_SCENE.MainScene)
			return;

		if (!gameObject.activeInHierarchy)
			return;

		_iHeroPage = 0;
		if (!fcUIManager.m_VisitUI.p_bFriendMode)
		{
			_HeroList = new List<fcCharacterObject>(fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values);
			foreach(var childArray in _HeroList)
			{
				// Deck tag used by the default sort: 2 for a deck hero, 1 for a PVP deck hero, 0
				// otherwise.
				childArray.m_iDecType = 0;
				if (fcUIManager.m_HeroNewUI.IsDeckHero(childArray) > -1)
				{
					childArray.m_iDecType = 2;
				}
				else if (fcUIManager.m_HeroNewUI.IsPVPDeckHero(childArray))
				{
					childArray.m_iDecType = 1;
				}
			}
			fcUIManager.m_HeroNewUI.p_scListPanel.HeroListSort(ref _HeroList);
		}
		else
		{
			_HeroList = new List<fcCharacterObject>(fcSingleton<fcFriendManager>.Instance.m_HaveHeroList.Values);
			_HeroList.Sort((x, y) => fcCharacterObject.GetHeroOrder(x, y));
		}
			
		AddHerolist(bReset);

		// A reset rebinds the existing cards, then selects the first hero and resets the camera
		// centering.
		if (bReset == true)
			MoveList(true, true);

		m_bEndLoading = true;
	}
	private	void	AddHerolist(bool bReset = false)
	{
		// Page count rounds up: 120 heroes give 2.4, shown as 3 pages; 100 give exactly 2; no
		// heroes give 0, which blanks the label.
		float	fPageCount = _HeroList.Count / (HERO_LIST_MAX_COUNT - 0.0f);
		uint	iPage = (uint)fPageCount;
		if (!fcUIManager.m_VisitUI.p_bFriendMode)
			fcUIManager.m_HeroNewUI.p_scListPanel.SetPage(_iHeroPage + 1, fPageCount > iPage ? (int)(iPage + 1) : (int)iPage);
		else
			fcUIManager.m_VisitUI.p_VistHeroPanel.SetPage(_iHeroPage + 1, fPageCount > iPage ? (int)(iPage + 1) : (int)iPage);

		if (!bReset)
		{
			AllDeleteItem();

			AddDummyItem(true);

			int		iPageOffset	=  HERO_LIST_MAX_COUNT * _iHeroPage;

			// Binds up to 52 entries from the page offset, e.g. page 1 covers indexes 50 to 101
			// where they exist; m_iIndex stores the position on the page.
			for (int i =0; i < 50 + 2; ++i)
			{
				int	iCurPagedIndex = i + iPageOffset;
				if (iCurPagedIndex >= _HeroList.Count)
					break;
				
				fcUIM_Main_Hero_Info	info = new fcUIM_Main_Hero_Info();
				info.m_co		= _HeroList[iCurPagedIndex];
				info.m_iIndex	= i;
				AddDragItem(info);
			}

			fcUIManager.m_HeroNewUI.p_scDeckPanel.ChangeDeckInfo();

			RefreshSize();

			AddDummyItem(false);
		}
		else
		{
			foreach(Transform child in transform)
			{
				fcUIM_Hero_DragItemInfo_New	HeroItem = child.gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();
				if (HeroItem != null)
				{
					int	iUIIndex		=	HeroItem.p_info.m_iIndex;
					// Maps a card's page position back to the list, e.g. page 1, position 0 gives
					// 0 + 50 - 1 = 49; positions past the end bind a null hero.
					int	iHeroListIndex	=	HeroItem.p_info.m_iIndex + HERO_LIST_MAX_COUNT * _iHeroPage + (_iHeroPage > 0 ? -1 : 0);
					fcUIM_Main_Hero_Info	info = new fcUIM_Main_Hero_Info();
					info.m_iIndex			=	iUIIndex;
					if (iHeroListIndex < _HeroList.Count)
					{
						info.m_co		=	_HeroList[iHeroListIndex];
					}
					else
						info.m_co		=	null;

					HeroItem.SetData(info);
					HeroItem.Refresh();
				}
			}
		}
	}
	/// <summary>
	/// Only acts in the main scene while the hero UI is the current UI, and expects a card to be
	/// selected.
	/// </summary>
	public	void	UpdateHero()
	{
		if (Application.loadedLevel != (int)fcE_SCENE.MainScene)
			return;
		if (fcSingleton<fcUIManager>.Instance.m_iCurUI != (int)fcE_UI_TYPE.Hero)
			return;
		p_SelectItem.Refresh();
		fcUIManager.m_HeroNewUI.p_scDeckPanel.ChangeDeckInfo();

		fcUIManager.m_HeroNewUI.RefreshUI();
	}

	public	void	RefreshSize()
	{

		foreach(Transform child in transform)
		{
			Vector3	vscale = child.localScale;
			// Any child not already at 0.8 scale is shrunk and, if it is a hero card, reset to its
			// unselected look with its hero texture cleared.
			if ( vscale.x!=0.8f )
			{
				child.localScale = new Vector3(0.8f, 0.8f, 0.8f);

				fcUIM_Hero_DragItemInfo_New	HeroItem = child.gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();
				if (HeroItem != null)
				{
					HeroItem.Refresh();
					HeroItem.ClearHeroTexture();
					HeroItem.ShowSelectMark(false);
					HeroItem.ShowEqutpItemArrow(false);
					HeroItem.ShowTranscendBG(true);
				}
			}
		}		
	}

	public fcUIM_Hero_DragItemInfo_New GetFirstHero()
	{
		UITable Table = gameObject.GetComponent<UITable>();

		// Needs more than two table children and returns the hero component of the second one, or
		// null.
		if (Table.children.Count > 2)
		{
			if(null == Table.children[1])
			{
				return null;
			}
			return Table.children[1].gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();
		}
		return null;
	}

	public void DeleteItem(ulong uID)
	{
		foreach (Transform child in transform)
		{
			fcUIM_Hero_DragItemInfo_New	HeroItem = child.gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();
			// Only the first card whose hero uid matches is removed, from both _HeroList and the
			// panel; the table is repositioned either way.
			if (HeroItem != null && HeroItem.p_co.p_iUid == uID)
			{
				_HeroList.Remove(HeroItem.p_co);
				DeleteItem(child.gameObject, false);
				break;
			}
		}

		UITable Table = gameObject.GetComponent<UITable>();
		if (Table != null)
		{
			Table.repositionNow = true;
		}
	}

	public void AddHero(ulong uID)
	{
	}
}
