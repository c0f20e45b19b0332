/*
 * Hosts the hero list's sort and alignment controls and its page label, and adjusts the drag
 * camera's viewport when the list is expanded or collapsed. HeroListSort supplies the comparison
 * the drag panel uses to order heroes. Its result depends on the sort type and direction held by
 * the fcUIM_Hero_List_Align component found under "ListButtons". Methods other than ChangeState
 * expect Start to have found that component and the page label first.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class fcUIM_Hero_ListPanel_New : MonoBehaviour
{
	fcScroll_ListView							_scScroll = null;

	UILabel										_scPage = null;
	fcUIM_Hero_List_Align _Align = null;

	// Use this for initialization
	void Start()
	{
		if (_Align == null)
		{
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_List_Align>(fcUIManager.m_HeroNewUI.gameObject, "ListButtons", ref _Align);
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Page", ref _scPage);
		}
	}

	public void ChangeState(fcE_HEROUI_STATE ePart)
	{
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
		if (go == null)
			return;

		_Align.ChangeSort_Inc_Dec(go, bInc);

	}
	
	/// <summary>
	/// Expanded mode anchors the viewport to "TL" and keeps the scroll view's x scale at 1;
	/// collapsed mode uses "TL_2" and an x scale of 0.61, aligning the scroll view's x with the
	/// chosen anchor.
	/// </summary>
	public	void	Expended(bool bExpend)
	{
		if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.m_goDragCam == null)
			return;
		UIViewport	scDragCam = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.m_goDragCam.GetComponent<UIViewport>();
		GameObject	goTopLeft = null;
		float fExpandScale = 1f;

		if (bExpend)
			goTopLeft = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TL");
		else
		{
			goTopLeft = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TL_2");
			fExpandScale = 0.61f;
		}

		if (goTopLeft == null)
			return;
		scDragCam.topLeft = goTopLeft.transform;

		_scScroll = fcUIManager.m_HeroNewUI.p_scListPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
		if (_scScroll != null)
		{
			Vector3	v = _scScroll.transform.position;
			v.x = goTopLeft.transform.position.x;	
			_scScroll.transform.position = v;

			Vector3 v2 = _scScroll.transform.localScale;
			v2.x = fExpandScale;
			_scScroll.transform.localScale = v2;
		}
	}

	public	void	HeroListSort(ref List<fcCharacterObject> heroList)
	{
		heroList.Sort((x, y) => HeroSort(x, y));
	}


	private	int	HeroSort(fcCharacterObject x, fcCharacterObject y)
	{
		// Ascending order is made by swapping the arguments, which reverses every rule below,
		// tie-breaks included.
		if (_Align.m_bAlignIncrease == true)
		{
			fcCharacterObject Temp = x;
			x = y;
			y = Temp;
		}
		
		// Default order: new heroes first, then heroes that are not alive, then higher deck tag
		// (deck 2, PVP 1, other 0), with GetHeroOrder breaking ties inside each group.
		if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.Default)
		{
			if (x.m_bNewHero && y.m_bNewHero)
				return fcCharacterObject.GetHeroOrder(x, y);
			else if (x.m_bNewHero)
				return -1;
			else if (y.m_bNewHero)
				return 1;
			else if (x.p_eAliveState != fcE_HERO_ALIVE_STATE.Alive && y.p_eAliveState != fcE_HERO_ALIVE_STATE.Alive)
				return fcCharacterObject.GetHeroOrder(x, y);
			else if (x.p_eAliveState != fcE_HERO_ALIVE_STATE.Alive)
				return -1;
			else if (y.p_eAliveState != fcE_HERO_ALIVE_STATE.Alive)
				return 1;
			else if (x.m_iDecType == y.m_iDecType)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.m_iDecType - x.m_iDecType;
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.Attack)
		{
			// Stat sorts put the larger value first (y minus x) and fall back to GetHeroOrder on
			// equal values.
			if (y.p_iAttack == x.p_iAttack)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.p_iAttack - x.p_iAttack;
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.Defense)
		{
			if (y.p_iDefense == x.p_iDefense)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.p_iDefense - x.p_iDefense;
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.HP)
		{
			if (y.p_iHP == x.p_iHP)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.p_iHP - x.p_iHP;
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.AttackSpeed)
		{
			if (y.p_iAttackSpeed == x.p_iAttackSpeed)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.p_iAttackSpeed - x.p_iAttackSpeed;
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.Grade)
		{
			return fcCharacterObject.GetHeroOrder(x, y);
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.Level)
		{
			if (y.p_iLevel == x.p_iLevel)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.p_iLevel - x.p_iLevel;
		}
		else if (_Align.m_eSortType == fcUIM_Hero_List_Align.fcE_HeroList_Sort.Upgrade)
		{
			if (y.p_iUpgradeLevel == x.p_iUpgradeLevel)
				return fcCharacterObject.GetHeroOrder(x, y);
			else
				return y.p_iUpgradeLevel - x.p_iUpgradeLevel;
		}
		else
		{
			// Any other sort value orders by higher grade, then by lower character key.
			if (y.p_eGrade == x.p_eGrade)
				return x.p_iCharacterKey - y.p_iCharacterKey;
			else
				return y.p_eGrade - x.p_eGrade;
		}
	}

	public void SetPage(int iCur, int iMax)
	{
		// A single page or none shows no page text, e.g. 2 of 3 reads "2 / 3".
		if (iMax > 1)
			_scPage.text = iCur.ToString() + " / " + iMax.ToString();
		else
			_scPage.text = string.Empty;
	}
	public void ShowPage(bool bShow)
	{
		if (_scPage != null)
			fcSingleton<fcUIManager>.Instance.SetActive(_scPage.gameObject, bShow);
	}
}
