/*
 * Holds the hero list's sort and layout controls: the sort-button component, the page label, and
 * the drag viewport's width. HeroListSort hides the scroll bar, forces full-width layout and
 * refreshes the drag panel's scroll reference. It then sorts the given list in place with
 * HeroSort. That order depends on the align component's sort type and direction, and on the
 * current hero scene part. ShowListAlignUI and HeroSort need _Align found by Start first, while
 * ChangeState runs Start itself when _Align is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Hero_ListPanel : MonoBehaviour
{
    private fcScroll_ListView _scScroll;
	private UILabel _scPage;
    private fcUIM_Hero_List_Align_New _Align = null;
    private GameObject _goScrollBar = null;

    void Awake()
    {
        // The scroll bar starts hidden, and each sort hides it again.
        _goScrollBar = fcUIManager.Instance.FindChild(gameObject, "Scroll Bar");
        fcUIManager.Instance.SetActive(_goScrollBar, false);
    }

	void Start()
	{
		// Lookups run only while _Align is missing, and each time the page label is cleared.
		if(_Align == null)
		{
            fcUIManager.Instance.FindComponent<fcUIM_Hero_List_Align_New>(fcUIManager.m_HeroUI.gameObject, "ListButtons", ref _Align, false);
            fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Page", ref _scPage, false);
            _scPage.text = string.Empty;
		}
	}
	public void ChangeState(fcE_HEROUI_STATE ePart)
	{
        // Runs Start itself so a state change can come before Unity calls Start.
        if (_Align == null)
            Start();
        _Align.ChangeState(ePart);
	}

	public void ShowListAlignUI(bool bShow)
	{
        _Align.Show(bShow);
	}

    public void ChangeSort_Inc_Dec(GameObject go, bool bInc)
    {
        // A null object is ignored, and nothing happens without an align component.
        if (go == null)
            return;

        if (_Align != null)
        {
            _Align.ChangeSort_Inc_Dec(go, bInc);
        }
    }

    public void Expended(bool bExpend)
    {
        // Stops if there is no drag camera or the chosen top-left anchor is missing.
        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_goDragCam == null)
            return;

        UIViewport view = fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_goDragCam.GetComponent<UIViewport>();

        GameObject bgTL = null;
        float xSc = 1;      //왼쪽 기준으로 축소
        if (bExpend)
        {
            bgTL = fcUIManager.Instance.FindChild(fcUIManager.m_HeroUI.p_scListPanel.gameObject, "TL");
        }
        else
        {
            bgTL = fcUIManager.Instance.FindChild(fcUIManager.m_HeroUI.p_scListPanel.gameObject, "TL_2");
            xSc = 0.61f;
        }
        if (bgTL == null)
            return;
        // Expanded uses "TL" at scale 1, collapsed uses "TL_2" at 0.61. The bottom-right is always
        // "BR" when found.
        view.topLeft = bgTL.transform;

        GameObject bgBR = fcUIManager.Instance.FindChild(fcUIManager.m_HeroUI.p_scListPanel.gameObject, "BR");
        if (bgBR != null)
            view.bottomRight = bgBR.transform;

        _scScroll = fcUIManager.m_HeroUI.p_scListPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
        if (_scScroll != null)
        {
            Vector3 pos = _scScroll.transform.position;
            // Snaps the scroll's x to the top-left anchor, so the narrowed list keeps its left
            // edge aligned.
            pos.x = bgTL.transform.position.x;
            _scScroll.transform.position = pos;
            
            Vector3 vSc = _scScroll.transform.localScale;
            vSc.x = xSc;
            _scScroll.transform.localScale = vSc;
        }
    }

    public void HeroListSort(ref List<fcCharacterObject> heroList)
    {
        fcUIManager.Instance.SetActive(_goScrollBar, false);

        Expended(true);
        fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetScroll();
        // List.Sort is unstable, so heroes that compare equal can swap places. Ties fall through
        // to GetHeroOrder to keep the order set.
        heroList.Sort(delegate(fcCharacterObject x, fcCharacterObject y)
        {
            return HeroSort(x, y);
        });
    }

    int HeroSort(fcCharacterObject x, fcCharacterObject y)
    {
        // Example: Attack 10 vs 20 in descending order returns 20 - 10 = 10, so 20 comes first.
        // After the swap it returns 10 - 20 = -10, so 10 comes first.
        if (_Align.m_bAlignIncrease)
        {
            fcCharacterObject temp = x;     //순서가 반대는 오름차순의 경우로 GetHeroOrder(x,y) 비교조건이 뒤집힘. ascending이면 이렇게 순서뻐꿈
            x = y;
            y = temp;
        }

        switch (_Align.m_eSortType)
        {
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Default:
                {
                    if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack)
                    {
                        return fcCharacterObject.GetHeroOrder_DarkDungeonAttack(x, y);
                    }
                    else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense)
                    {
                        return fcCharacterObject.GetHeroOrder_DarkDungeonDefense(x, y);
                    }
                    else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid)
                    {
                        return fcCharacterObject.GetHeroOrder_DarkRaid(x, y);
                    }
                    else
                    {
                        // In the normal scene part, new heroes come first, then a higher deck
                        // type. For example, types 3 vs 1 give 1 - 3 = -2, so the deck hero leads.
                        // GetHeroOrder breaks the remaining ties.
                        if (x.m_bNewHero != y.m_bNewHero)
                            return x.m_bNewHero ? -1 : 1;

                        if (x.m_iDecType != y.m_iDecType)
                            return y.m_iDecType - x.m_iDecType;

                        return fcCharacterObject.GetHeroOrder(x, y);
                    }
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Attack:
                {
                    // Each stat case returns y - x, so higher values come first and equal values
                    // fall back to GetHeroOrder.
                    if (y.p_iAttack == x.p_iAttack)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return y.p_iAttack - x.p_iAttack;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Defense:
                {
                    if (y.p_iDefense == x.p_iDefense)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return y.p_iDefense - x.p_iDefense;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.HP:
                {
                    if (y.p_iHP == x.p_iHP)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return y.p_iHP - x.p_iHP;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.AttackSpeed:
                {
                    if (y.p_iAttackSpeed == x.p_iAttackSpeed)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return y.p_iAttackSpeed - x.p_iAttackSpeed;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Grade:
                {
                    return fcCharacterObject.GetHeroOrder(x, y);
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Level:
                {
                    if (y.p_iLevel == x.p_iLevel)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return y.p_iLevel - x.p_iLevel;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Upgrade:
                {
                    if (y.p_iUpgradeLevel == x.p_iUpgradeLevel)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return y.p_iUpgradeLevel - x.p_iUpgradeLevel;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Master:
                {
                    // The player index counts from 1, so the collection is read at index minus 1.
                    // A higher collection flag sorts first.
                    if (fcPlayerInfo.Instance.p_HeroCollection[y.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag ==
                        fcPlayerInfo.Instance.p_HeroCollection[x.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag)
                        return fcCharacterObject.GetHeroOrder(x, y);
                    return fcPlayerInfo.Instance.p_HeroCollection[y.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag -
                        fcPlayerInfo.Instance.p_HeroCollection[x.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Type:
                {
                    // Returns cx - cy, so a lower class value comes first. This runs opposite to
                    // the stat cases.
                    int cx = (int)x.p_eClassType;
                    int cy = (int)y.p_eClassType;

                    if (cx == cy)
                        return fcCharacterObject.GetHeroOrder(x, y);

                    return cx - cy;
                }
            case fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.ActionPoint:
                {
                    // A higher arena point comes first.
                    int px = x.GetArenaPoint();
                    int py = y.GetArenaPoint();

                    if (px == py)
                        return fcCharacterObject.GetHeroOrder(x, y);

                    return py - px;
                }
            default:
                {
                    // A higher grade comes first, and equal grades go by lower character key.
                    if (y.p_eGrade == x.p_eGrade)
                        return x.p_iCharacterKey - y.p_iCharacterKey;
                    return y.p_eGrade - x.p_eGrade;
                }
        }
    }

    /// <summary>
    /// Both arguments are ignored and the label is cleared.
    /// </summary>
    public void SetPage(int iCur, int iMax)
    {
    	_scPage.text = string.Empty;
    }

    public void ShowPage(bool bShow)
    {
        // Does nothing when no page label was found.
        if (_scPage != null)
            fcUIManager.Instance.SetActive(_scPage.gameObject, bShow);
    }
}
