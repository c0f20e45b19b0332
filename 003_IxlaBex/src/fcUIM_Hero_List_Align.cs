/*
 * Runs the sort-order controls of the hero list: a direction toggle button and a button that opens
 * a popup listing one entry per sort type. Picking a different entry or toggling the direction
 * stores the new choice in m_eSortType or m_bAlignIncrease and asks the drag panel for a reset
 * rebuild. The list panel's comparer reads those two fields. Each enable restores descending
 * default order and closes the popup.
 */
using UnityEngine;

public class fcUIM_Hero_List_Align : MonoBehaviour
{
	const	string	_BtnAlign = "Btn_Align";
	const	string	_BtnAlignList = "Btn_AlignList";

	GameObject	_goBtnAlign = null;
	GameObject	_goBtnAlignList = null;
	GameObject	_goAlignListPanel = null;


	UISprite	_scAlignButton = null;
	public	bool	m_bAlignIncrease = false;

	public enum fcE_HeroList_Sort
	{
		Default = 0,
		Attack,
		Defense,
		HP,
		AttackSpeed,
		Grade,
		Level,
		Upgrade,
		Count,
	}

	/// <summary>
	/// Read by the list panel's comparer; an entry index i maps to the enum value i.
	/// </summary>
	public fcE_HeroList_Sort m_eSortType = fcE_HeroList_Sort.Default;

	private void Awake()
	{
		_goAlignListPanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "AlignListPanel");

		_goBtnAlign = fcUIEventButtonClick.AddCompoent(gameObject, _BtnAlign, true);
		if (_goBtnAlign == null)
			return;

		_goBtnAlignList = fcUIEventButtonClick.AddCompoent(gameObject, _BtnAlignList, true);
		if (_goBtnAlignList == null)
			return;

		// Registers clicks for entries "Btn_AlignList_Element1" to "Element8", one per sort type
		// before Count, labeled by text key, e.g. element 2 gets "HeroAlign_Attack".
		for (int i = 0; i < (int)fcE_HeroList_Sort.Count; ++i)
		{
			string strEvent = "Btn_AlignList_Element" + (i + 1).ToString();

			GameObject go = fcSingleton<fcUIManager>.Instance.FindChild(_goAlignListPanel, strEvent);
				fcUIEventButtonClick.AddCompoent(gameObject, strEvent, true);
			
			if (go != null)
				SetButtonText(go, "HeroAlign_"+(fcE_HeroList_Sort)i);
		}

		_InitAlign();
	}

	/// <summary>
	/// Resets the sort each time the object is enabled, so a reopened hero UI starts in descending
	/// default order.
	/// </summary>
	void OnEnable()
	{
		_InitAlign();
	}

	private	void	_InitAlign()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_goAlignListPanel, false);

		if (_goBtnAlignList != null)
			SetButtonText(_goBtnAlignList.gameObject, "HeroAlign_"+ fcE_HeroList_Sort.Default);

		m_bAlignIncrease = false;
		ChangeSort_Inc_Dec(_goBtnAlign, m_bAlignIncrease);

		m_eSortType = fcE_HeroList_Sort.Default;
	}

	public void ChangeState(fcE_HEROUI_STATE ePart)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_goAlignListPanel, false);

		// The sort buttons are hidden during the Combination, Upgarde, ReaderHero, Transcend and
		// Change states and shown in any other state.
		if (ePart != fcE_HEROUI_STATE.Combination && ePart != fcE_HEROUI_STATE.Upgarde 
			&& ePart != fcE_HEROUI_STATE.ReaderHero && ePart != fcE_HEROUI_STATE.Transcend
			&& ePart != fcE_HEROUI_STATE.Change)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goBtnAlignList, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goBtnAlign, true);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goBtnAlignList, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_goBtnAlign, false);
		}
	}

	public	void	ChangeSort_Inc_Dec(GameObject go, bool bInc)
	{
		if (go == null)
			return;

		UILabel Label = go.GetComponentInChildren<UILabel>();
		if (Label != null)
		{
			Label.text = fcSingleton<fcGameText>.Instance.GetText(bInc ? "HeroAlign_Increase" : "HeroAlign_Decrease");
			Label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_ALIGN, Label.transform.localScale);
		}

		UISprite	Sprite = go.GetComponentInChildren<UISprite>();
		if (Sprite != null)
		{
			// The sprite shows the direction that is currently in effect, not the one a click will
			// switch to.
			if (bInc)
				Sprite.spriteName = "UI_AscendingSortBT";
			else
				Sprite.spriteName = "UI_DescendingOrderBT";
		}
	}


	void OnSelectionChange(string strClickObject)
	{
		for (int i = 0; i < (int)fcE_HeroList_Sort.Count; ++i)
		{
			string strEvent = "Btn_AlignList_Element" + (i + 1).ToString();
			if (strEvent == strClickObject)
			{
				// Re-picking the current sort type skips the rebuild, but the popup still closes.
				if (m_eSortType != (fcE_HeroList_Sort)i)
				{
					m_eSortType = (fcE_HeroList_Sort)i;
					SetButtonText(_goBtnAlignList, "HeroAlign_" + (fcE_HeroList_Sort)i);
					// A reset rebuild rebinds the existing cards in the new order and selects the
					// first hero.
					fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.UpdateHeroList(true);
				}
				break;
			}
		}

		Show(false);
	}

	void SetButtonText(GameObject go, string strLabel)
	{
		UILabel Label = go.GetComponentInChildren<UILabel>();
		if (Label != null)
		{
			Label.text = fcSingleton<fcGameText>.Instance.GetText(strLabel);
			Label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_ALIGN, Label.transform.localScale);
		}
	}



	void	Event_Click(string strName)
	{
		if (strName == _BtnAlign)
		{
			// ascending
			m_bAlignIncrease = !m_bAlignIncrease;

			ChangeSort_Inc_Dec(_goBtnAlign, m_bAlignIncrease);

			fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.UpdateHeroList(true);

			return;
		}
		if (strName == _BtnAlignList)
		{
			Show(true);
		}
		else
		{
			// Any name other than the two main buttons is treated as a popup entry.
			OnSelectionChange(strName);
		}

	}

	public	void	Show(bool bShow)
	{
		// The last argument is this object only when hiding and null when showing.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goAlignListPanel, bShow, true, bShow ? null : gameObject);
	}


}
