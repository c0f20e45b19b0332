/*
 * Builds and keeps the hero item list as children of this panel's transform, with one item per
 * hero plus a trailing dummy entry. UpdateHeroList copies heroes from the player's own collection
 * or the friend's collection. In own mode it removes unchecked grades and tags deck status. It
 * sorts the list through the list panel, and AddHerolist then either rebuilds every child or
 * rebinds the existing children. After loading, the current hero UI mode decides what happens
 * next: select the first hero 0.2 s later, or have its own panel refresh. Lookups by uid or index
 * scan the child transforms on every call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class fcUIM_Hero_DragUIPanel : fcUIDragUIPanel
{
    /// <summary>
    /// Selected item. SetSelectHero keeps its collider center at z 0 and moves the item it replaces
    /// back to z -10.
    /// </summary>
    fcUIM_Hero_DragItemInfo _SelectItem = null;
    /// <summary>
    /// Reset to 0 by UpdateHeroList and read by AddHerolist's rebind path. At 0 the index offset is
    /// zero, so each child maps to its own index.
    /// </summary>
    int _iHeroPage = 0; // 현재 페이지 번호

    public fcUIM_Hero_DragItemInfo p_SelectItem
    {
        get { return _SelectItem; }
        set { _SelectItem = value; }
    }

    /// <summary>
    /// Page stride in the rebind index: index + 200 * page, minus 1 after the first page. For
    /// example, page 1 with child index 5 gives 5 + 200 - 1 = 204.
    /// </summary>
    const int HERO_LIST_MAX_COUNT = 200;    //영웅 최대 수

    /// <summary>
    /// Replaced as a whole by UpdateHeroList. DeleteItem and DeleteItemFilter also remove entries
    /// from it.
    /// </summary>
    List<fcCharacterObject> _HeroList = new List<fcCharacterObject>();
    public List<fcCharacterObject> heroList
    {
        get { return _HeroList; }
    }
    public Vector3 m_vCenter = Vector3.zero;

    /// <summary>
    /// False while AddHerolist runs and true once the mode hand-off is issued. A selection queued
    /// with Invoke is still pending at that point.
    /// </summary>
    public bool m_bEndLoading = false;

    /// <summary>
    /// Usually the trailing dummy item. In friend mode it is the second-to-last hero's item, and
    /// SetNextCamera aims at it.
    /// </summary>
    fcUIM_Hero_DragItemInfo _goDummyItem = null;

    public fcUIM_Hero_DragItemInfo p_goDummyItem
    {
        get { return _goDummyItem; }
    }

    protected override void _Awake()
    {
        _strPrefab = "HeroList_Item_New";
    }
    protected override void _Start()
    {
        _Awake();
    }
    protected override void _OnCloseUI()
    {
        // Closing the UI removes every list item.
        AllDeleteItem();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        // The data must be a fcUIM_Main_Hero_Info, or the cast throws InvalidCastException.
        fcUIM_Hero_DragItemInfo scItem = goAddItem.GetComponent<fcUIM_Hero_DragItemInfo>();
        scItem.SetData((fcUIM_Main_Hero_Info)data);
    }

    public void SetScroll()
    {
        // Looked up again on each call, so UpdateHeroList picks up the current scroll view.
        _scScroll = fcUIManager.m_HeroUI.gameObject.GetComponentInChildren<fcScroll_ListView>();
    }

    void AddDummyItem()
    {
        // A null hero with index -1. Real items get indices from 0 upward, so GetItemByIndex(-1)
        // finds this dummy.
        fcUIM_Main_Hero_Info info = new fcUIM_Main_Hero_Info();
        info.m_co = null;
        info.m_iIndex = -1;
        AddDragItem(info);

        _goDummyItem = GetItemByIndex(info.m_iIndex);
        _goDummyItem.SetDummy();

        // Friend mode hides the dummy and retargets to the second-to-last hero. With fewer than
        // two heroes the hidden dummy is kept, and GetItem returns null if that hero got no item.
        if (fcUIManager.m_VisitUI.p_bFriendMode)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goDummyItem.gameObject, false);

            if (_HeroList.Count >= 2)
            {
                _goDummyItem = GetItem(_HeroList[_HeroList.Count - 2].p_iUid);
            }
        }
    }

    public void DeleteItemFilter()
    {
        // Removes heroes whose grade is unchecked in the align filter. The --i re-reads the slot
        // the removal shifted into: removing at 2 moves the old entry 3 to 2, which would
        // otherwise be skipped.
        for (int i = 0; i < _HeroList.Count; i++)
        {
            if (fcUIManager.m_HeroUI.p_Align.p_bGradeCheck[(int)_HeroList[i].p_eGrade] == false)
            {
                _HeroList.Remove(_HeroList[i]);
                --i;
            }
        }
    }


    public override void DeleteItem(ulong uID)
    {
        // Removes only the first child whose hero uid matches. The table then repositions even
        // when nothing matched.
        foreach (Transform trList in transform)
        {
            fcUIM_Hero_DragItemInfo child = trList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
            if (child != null && child.p_co != null && child.p_co.p_iUid == uID)
            {
                _HeroList.Remove(child.p_co);
                DeleteItem(trList.gameObject, false);
                break;
            }
        }

        UITable uiTable = gameObject.GetComponent<UITable>();
        if (uiTable != null)
        {
            uiTable.repositionNow = true;
        }
    }

    /// <summary>
    /// Linear scan over the children. Items with no hero, such as the dummy, never match, and null
    /// means no item has that uid.
    /// </summary>
    public fcUIM_Hero_DragItemInfo GetItem(ulong uID)
    {
        foreach (Transform trList in transform)
        {
            fcUIM_Hero_DragItemInfo child = trList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
            if (child != null && child.p_co != null && child.p_co.p_iUid == uID)
                return child;
        }
        return null;
    }

    /// <summary>
    /// Matches on the item's stored index rather than its hero, which is how the index -1 dummy is
    /// found.
    /// </summary>
    public fcUIM_Hero_DragItemInfo GetItemByIndex(int iIndex)
    {
        foreach (Transform trList in transform)
        {
            fcUIM_Hero_DragItemInfo child = trList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
            if (child != null && child.p_info.m_iIndex == iIndex)
                return child;
        }
        return null;
    }

    public void UpdateHeroList(bool bReset = false)
    {
        // The scroll reference is refreshed before the checks. The list is rebuilt only in loaded
        // scene 2 while this panel is active.
        SetScroll();
        if (Application.loadedLevel != 2)
            return;
        if (!gameObject.activeInHierarchy)
            return;

        _iHeroPage = 0;

        if (fcUIManager.m_VisitUI.p_bFriendMode == false)
        {
            _HeroList = new List<fcCharacterObject>(fcPlayerInfo.Instance.m_HavePlayerCharacterList.Values);
            DeleteItemFilter();

            // First match wins: 3 for a deck hero, 2 for a PVP deck hero, 1 for a hero on
            // expedition, 0 otherwise. The Default sort puts higher values first.
            foreach (fcCharacterObject co in _HeroList)
            {
                co.m_iDecType = 0;
                if (fcUIManager.m_HeroUI.IsDeckHero(co) > -1)
                    co.m_iDecType = 3;
                else if (fcUIManager.m_HeroUI.IsPVPDeckHero(co))
                    co.m_iDecType = 2;
                else if (co.p_eHeroState == fcE_HERO_STATE.Expedition)
                    co.m_iDecType = 1;
            }

            fcUIManager.m_HeroUI.p_scListPanel.HeroListSort(ref _HeroList);
        }
        else
        {
            // Friend heroes get no grade removal or deck tagging here. AddHerolist still skips
            // unchecked grades when it builds items.
            _HeroList = new List<fcCharacterObject>(fcFriendManager.Instance.m_HaveHeroList.Values);
            fcUIManager.m_HeroUI.p_scListPanel.HeroListSort(ref _HeroList);
        }
        AddHerolist(bReset);
    }

    /// <summary>
    /// Run by name through Invoke 0.2 s after loading. It selects the first hero, then centers the
    /// camera on whatever is selected.
    /// </summary>
    public void UpdateDelaySelectHero()
    {
        DelaySelectHero();

        if(_SelectItem != null)
            SetCameraTarget(_SelectItem.transform.position);
    }

    void AddHerolist(bool bReset = false)
    {
    	m_bEndLoading = false;
        
        // Full rebuild. Each item's index is its position in _HeroList, so skipped grades leave
        // gaps in the indices. The dummy goes last, then sizes are reset and the scroll updates
        // 0.2 s later.
        if (!bReset)
        {
            AllDeleteItem();
            for (int i = 0; i < _HeroList.Count; i++)
            {
                if (fcUIManager.m_HeroUI.p_Align.p_bGradeCheck[(int)_HeroList[i].p_eGrade] == false)
                    continue;

                fcUIM_Main_Hero_Info info = new fcUIM_Main_Hero_Info();
                info.m_co = _HeroList[i];
                info.m_iIndex = i;
                AddDragItem(info);
            }

            AddDummyItem();
            
            RefreshSize();
            UpdateScrollDelay(0.2f);
        }
        else
        {
            // Rebind path: existing children are kept and given the hero at the computed index. An
            // index past the end gets a null hero, and the child count never changes.
            foreach (Transform trList in transform)
            {
                fcUIM_Hero_DragItemInfo child = trList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
                if (child != null)
                {
                    int iBegin = child.p_info.m_iIndex;

                    int idx = child.p_info.m_iIndex + HERO_LIST_MAX_COUNT * _iHeroPage + (_iHeroPage > 0 ? -1 : 0);

                    fcUIM_Main_Hero_Info info = new fcUIM_Main_Hero_Info();
                    info.m_iIndex = iBegin;
                    if (idx < _HeroList.Count)
                    {                        
                        info.m_co = _HeroList[idx];
                    }
                    else
                    {
                        info.m_co = null;
                    }
                    child.SetData(info);
                    child.Refresh();
                }
            }
        }

        // Normal and the dark dungeon modes queue the first-hero selection. Invoke calls methods
        // by name, so renaming UpdateDelaySelectHero silently stops it. The other listed modes
        // have their panel rebuild, and unlisted modes do nothing.
        switch (fcUIManager.m_HeroUI.p_eState)
        {
            case fcE_HEROUI_STATE.Normal:
                {
                    Invoke("UpdateDelaySelectHero", 0.2f);
                }
                break;
            case fcE_HEROUI_STATE.Upgarde:
                {
                    fcUIManager.m_HeroUI.p_scUpgradePanel.UpdateList();
                }
                break;
            case fcE_HEROUI_STATE.Combination:
                {
                    fcUIManager.m_HeroUI.p_scCombine.UpdateList();
                }
                break;
            case fcE_HEROUI_STATE.Change:
                {
                    fcUIManager.m_HeroUI.p_scChangePanel.UpdateList();
                }
                break;
            case fcE_HEROUI_STATE.Transcend:
                {
                    fcUIManager.m_HeroUI.p_scTranscend.UpdateList();
                }
                break;
            case fcE_HEROUI_STATE.Expedition:
                {
                    fcUIManager.m_HeroUI.p_scHeroExpedtion.UpdateHeroList();
                }
                break;
            case fcE_HEROUI_STATE.DarkDungeonAttack:
            case fcE_HEROUI_STATE.DarkDungeonDefense:
            case fcE_HEROUI_STATE.DarkRaid:
                {
                    Invoke("UpdateDelaySelectHero", 0.2f);
                }
                break;
        }
        
        m_bEndLoading = true;

    }

    public void RefreshSize()
    {
        // Any child whose x scale is not 1 goes back to unit scale. For each such item, the info
        // panel is refreshed and cleared once.
        foreach (Transform trLList in transform)
        {
            if (trLList.localScale.x != 1)
            {
                trLList.localScale = new Vector3(1, 1, 1);
                fcUIM_Hero_DragItemInfo child = trLList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
                if (child != null)
                {
                    fcUIManager.m_HeroUI.p_scHeroInfo.Refresh();
                    fcUIManager.m_HeroUI.p_scHeroInfo.ClearHeroTexture();
                    fcUIManager.m_HeroUI.p_scHeroInfo.ShowSelectMark(false);
                    fcUIManager.m_HeroUI.p_scHeroInfo.ShowEqutpItemArrow(false);
                    fcUIManager.m_HeroUI.p_scHeroInfo.ShowTranscendBG(true);
                }
            }
        }
    }

    public void SetSelectHero(fcUIM_Hero_DragItemInfo hero)
    {
        // Ignored for null and while a change is in progress. Reselecting the current item only
        // reasserts its selected state and skips the panel refresh.
        if (hero == null)
            return;
        if (fcUIManager.m_HeroUI.p_scChangePanel.p_bStartChangae == true)
            return;
        if (_SelectItem != null)
        {
            if (_SelectItem == hero)
            {
                _SelectItem.SetSelectHero(true);
                return;
            }
            BoxCollider bCider = _SelectItem.gameObject.GetComponent<BoxCollider>();
            bCider.center = new Vector3(bCider.center.x, bCider.center.y, -10);

            _SelectItem.SetSelectHero(false);
        }

        _SelectItem = hero;
        BoxCollider bCiderSel = _SelectItem.gameObject.GetComponent<BoxCollider>();
        bCiderSel.center = new Vector3(bCiderSel.center.x, bCiderSel.center.y, 0);
        _SelectItem.SetSelectHero(true);

        // Refreshes the UI, then pushes the new hero to the info and manager panels. In Change
        // mode it also goes to the change panel.
        fcUIManager.m_HeroUI.RefreshUI();
        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(hero.p_info);
        fcUIManager.m_HeroUI.p_scManagerPanel.SetData();

        if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Change)
            fcUIManager.m_HeroUI.p_scChangePanel.SetData(hero.p_co);
    }

    public void SetSelectHero(fcCharacterObject co, bool bImediately)
    {
        // Only active children are checked. If the item is already selected, it returns before any
        // camera move. bImediately moves the camera before selecting.
        foreach (Transform trLList in transform)
        {
            if (trLList.gameObject.activeInHierarchy == false)
                continue;
            fcUIM_Hero_DragItemInfo child = trLList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
            if (child != null && child.p_co == co)
            {
                if (_SelectItem != null && _SelectItem == child)
                {
                    return;
                }

                if (bImediately == true)
                    SetCameraTarget(child.transform.position);

                SetSelectHero(child);
                break;
            }
        }
    }

    public void SetPrevCamera()
    {
        // Aims at the item of the first hero in the sorted list. Nothing moves when that hero has
        // no item.
        fcUIM_Hero_DragItemInfo scChild = GetItem(_HeroList[0].p_iUid);
        if (scChild != null)
            SetCameraTarget(scChild.transform.position);
    }

    public void SetNextCamera()
    {
        if(_goDummyItem != null)
            SetCameraTarget(_goDummyItem.transform.position);
    }

    public fcUIM_Hero_DragItemInfo GetFirstHero()
    {
        UITable uiTable = gameObject.GetComponent<UITable>();
        // Uses the UITable's child list order. Returns null when that list is empty or its first
        // entry is null.
        List<Transform> childList = uiTable.GetChildList();
        if (childList.Count > 0)
        {
            if (childList[0] == null)
                return null;
            return childList[0].gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
        }
        return null;
    }

    public void UpdateHero()
    {
        // Refreshes the info panel only in scene 2 while the current UI id is 10.
        if (Application.loadedLevel != 2)
            return;
        if (fcUIManager.Instance.m_iCurUI != 10)
            return;
        fcUIManager.m_HeroUI.p_scHeroInfo.Refresh();
    }

    public void DelaySelectHero()
    {
        // Skipped for an empty list and in Expedition mode. Otherwise it looks among active
        // children for the item of the first sorted hero.
        if (_HeroList.Count < 1)
            return;
        if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Expedition)
            return;

        fcCharacterObject co = _HeroList[0];

        foreach (Transform trLList in transform)
        {
            if (trLList.gameObject.activeInHierarchy == false)
                continue;

            fcUIM_Hero_DragItemInfo child = trLList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
            if (child != null && child.p_co == co)
            {
                // Info data is set here and again inside SetSelectHero. If the item is already
                // selected, SetSelectHero returns early and this call is the only refresh.
                fcUIManager.m_HeroUI.p_scHeroInfo.SetData(child.p_info);
                SetSelectHero(child);
                break;
            }
        }
    }

    public void UpdateDeckList(ulong[] decklist)
    {
        foreach (Transform trLList in transform)
        {
            if (trLList.gameObject.activeInHierarchy == false)
                continue;
            fcUIM_Hero_DragItemInfo child = trLList.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
            if (child != null)
            {
                // Reads the first five deck entries, so decklist needs at least five. An item
                // matching more than one entry refreshes once per match.
                for (int i = 0; i < 5; ++i)
                {
                    if (child.p_co != null && decklist[i] == child.p_co.p_iUid)
                        child.Refresh();
                }
            }
        }
    }
}
