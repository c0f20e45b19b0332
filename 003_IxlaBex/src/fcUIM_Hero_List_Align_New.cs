/*
 * Drives the hero list's sort-and-filter popup. Awake wires the open button, twelve sort element
 * buttons, nine grade toggles and an OK button, and Event_Click routes each click either to
 * opening the popup or to OnSelectionChange. OnSelectionChange compares the chosen sort and the
 * live grade toggles with m_eSortType and the _bGradeCheck snapshot, and asks the hero drag panel
 * to rebuild its list only when something differs. Clicks are ignored while any hero process
 * checked in Event_Click is running on m_HeroUI. EnableFocusAlignListButton and
 * EnableAligntListButton switch colliders so that either one element or all of the popup's
 * controls accept input.
 */
using System;
using UnityEngine;

public class fcUIM_Hero_List_Align_New : MonoBehaviour
{
	private const string _BtnAlignList = "Btn_AlignList";

	private const string _BtnOK = "Btn_ok";

	private GameObject _goBtnAlignList;

	private GameObject _goAlignListPanel;

	private UISprite _scAlignButton;

	public bool m_bAlignIncrease;

	public fcUIM_Hero_List_Align_New.fcE_HeroList_Sort m_eSortType;

	/// <summary>
	/// Grade toggles 1 to 9, found in Awake by the child names "Grade1" to "Grade9".
	/// </summary>
	private UIToggle[] _scGrade = new UIToggle[9];

	/// <summary>
	/// Grade states as of the last applied sort; OnSelectionChange compares them with the live
	/// toggles to detect a filter change. The property below returns this same array, so callers
	/// see later updates.
	/// </summary>
	private bool[] _bGradeCheck = new bool[9];

	public GameObject p_goAlignListPanel
	{
		get
		{
			return this._goAlignListPanel;
		}
	}

	public bool[] p_bGradeCheck
	{
		get
		{
			return this._bGradeCheck;
		}
	}

	private void Awake()
	{
		GameObject original = null;
		this._goAlignListPanel = fcSingleton<fcUIManager>.Instance.FindChild(base.gameObject, "AlignListPanel");
		this._goBtnAlignList = fcUIEventButtonClick.AddCompoent(base.gameObject, "Btn_AlignList", true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this._goBtnAlignList, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Search"));
		// Without the open button, the rest of setup is skipped, including the grade toggles, the
		// OK button and the _InitAlign call.
		if (this._goBtnAlignList == null)
		{
			return;
		}
		int num;
		// Element buttons are numbered from 1, so Btn_AlignList_Element1 maps to fcE_HeroList_Sort
		// value 0 (Default). Each text key is built from the enum name, so element 2 gets
		// "HeroAlign_Attack".
		for (num = 0; num < 12; num++)
		{
			string elementName = "Btn_AlignList_Element" + (num + 1).ToString();
			original = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, elementName);
			fcUIEventButtonClick.AddCompoent(base.gameObject, elementName, true, null);
			if (original != null)
				this.SetButtonText(original, "HeroAlign_" + (fcUIM_Hero_List_Align_New.fcE_HeroList_Sort)num);
		}
		for (num = 0; num < 9; num++)
		{
			fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(base.gameObject, "Grade" + (num + 1).ToString(), ref this._scGrade[num], false);
			this._bGradeCheck[num] = this._scGrade[num].value;
			// Grades 7 to 9 (indices 6 to 8) are shown only when m_DataHeroCount at that index is
			// above zero; the visibility of the first six is not changed here.
			if (num >= 6)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._scGrade[num].gameObject, fcSingleton<fcDataManager>.Instance.m_DataHeroCount[num] > 0);
			}
		}
		original = fcUIEventButtonClick.AddCompoent(base.gameObject, "Btn_ok", true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(original, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
		this._InitAlign();
	}

	private void OnEnable()
	{
		this._InitAlign();
	}

	/// <summary>
	/// Runs from both Awake and OnEnable, so the popup starts closed and m_bAlignIncrease is reset
	/// each time the component is enabled.
	/// </summary>
	private void _InitAlign()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(this._goAlignListPanel, false);
		this.m_bAlignIncrease = false;
	}

	public void ChangeState(fcE_HEROUI_STATE ePart)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(this._goAlignListPanel, false);
		fcSingleton<fcUIManager>.Instance.SetActive(this._goBtnAlignList, true);
	}

	/// <summary>
	/// Sets the order label text and the sprite on go from bInc alone; m_bAlignIncrease is not
	/// changed.
	/// </summary>
	public void ChangeSort_Inc_Dec(GameObject go, bool bInc)
	{
		if (go == null)
		{
			return;
		}
		UILabel componentInChildren = go.GetComponentInChildren<UILabel>();
		if (componentInChildren != null)
		{
			componentInChildren.text = fcSingleton<fcGameText>.Instance.GetText((!bInc) ? "HeroAlign_Decrease" : "HeroAlign_Increase");
			componentInChildren.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_ALIGN, componentInChildren.transform.localScale);
		}
		UISprite componentInChildren2 = go.GetComponentInChildren<UISprite>();
		if (componentInChildren2 != null)
		{
			if (bInc)
			{
				componentInChildren2.spriteName = "UI_AscendingSortBT";
			}
			else
			{
				componentInChildren2.spriteName = "UI_DescendingOrderBT";
			}
		}
	}

	/// <summary>
	/// Looks for the element whose number matches the clicked name; OK counts as choosing the
	/// current m_eSortType again. A name that matches neither falls through the loop and only
	/// closes the popup.
	/// </summary>
	private void OnSelectionChange(string strClickObject)
	{
		bool flag = false;
		bool value = false;
		for (int i = 0; i < 12; i++)
		{
			string text = "Btn_AlignList_Element" + (i + 1).ToString();
			if (text == strClickObject || strClickObject == "Btn_ok")
			{
				if (strClickObject == "Btn_ok")
				{
					i = (int)this.m_eSortType;
				}
				// Value 9 is All. If any grade toggle is on, all of them are turned off; otherwise
				// all are turned on. The early return keeps the popup open and skips the list
				// update, and pressing OK while m_eSortType is All does the same.
				if (i == 9)
				{
					for (int num = 0; num < 9; num++)
					{
						if (this._scGrade[num].value)
						{
							value = true;
							break;
						}
					}
					for (int j = 0; j < 9; j++)
					{
						this._scGrade[j].value = !value;
					}
					return;
				}
				// Example: the sort stays Attack but Grade3 was unchecked since the last apply, so
				// flag becomes true and the list is rebuilt with a new snapshot.
				for (int k = 0; k < 9; k++)
				{
					if (this._bGradeCheck[k] != this._scGrade[k].value)
					{
						flag = true;
						break;
					}
				}
				if ((int)this.m_eSortType != i || flag)
				{
					this.m_eSortType = (fcUIM_Hero_List_Align_New.fcE_HeroList_Sort)i;
					for (int l = 0; l < 9; l++)
					{
						this._bGradeCheck[l] = this._scGrade[l].value;
					}
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
				}
				break;
			}
		}
		this.Show(false);
	}

	private void SetButtonText(GameObject go, string strLabel)
	{
		UILabel componentInChildren = go.GetComponentInChildren<UILabel>();
		if (componentInChildren != null)
		{
			componentInChildren.text = fcSingleton<fcGameText>.Instance.GetText(strLabel);
			componentInChildren.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_ALIGN, componentInChildren.transform.localScale);
		}
	}

	private void Event_Click(string strName)
	{
		// Ignores every click while an upgrade, combine, change, transcend, awakening, level-up or
		// promotion is running on the hero UI.
		if (fcUIManager.m_HeroUI.p_scUpgradePanel.p_bStartUpgrade || fcUIManager.m_HeroUI.p_scCombine.p_bStartCombine || fcUIManager.m_HeroUI.p_scChangePanel.p_bStartChangae || fcUIManager.m_HeroUI.p_scTranscend.p_bStartTranscend || fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening || fcUIManager.m_HeroUI.p_scHeroLevelUp.p_bStartLevelUp || fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion)
		{
			return;
		}
		if (strName == "Btn_AlignList")
		{
			// If the expedition panel is active, its deck request is sent before the popup opens.
			if (null != fcUIManager.m_HeroUI.p_scHeroExpedtion && fcUIManager.m_HeroUI.p_scHeroExpedtion.gameObject.activeInHierarchy)
			{
				fcUIManager.m_HeroUI.p_scHeroExpedtion.CheckAndSendPacket_SetExpeditionHeroDeckReq();
			}
			this.Show(true);
		}
		else
		{
			this.OnSelectionChange(strName);
		}
	}

	public void Show(bool bShow)
	{
		// The component's own game object is passed only when hiding.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this._goAlignListPanel, bShow, true, (!bShow) ? base.gameObject : null);
	}

	/// <summary>
	/// Resets the sort to Default and checks every grade toggle that was found. The snapshot is
	/// updated as well, so the next OnSelectionChange does not see a grade change.
	/// </summary>
	public void SetDefault()
	{
		this.m_eSortType = fcUIM_Hero_List_Align_New.fcE_HeroList_Sort.Default;
		for (int i = 0; i < 9; i++)
		{
			if (this._scGrade[i] != null)
			{
				this._scGrade[i].value = true;
				this._bGradeCheck[i] = true;
			}
		}
	}

	public void EnableAligntListButton()
	{
		for (int i = 0; i < 12; i++)
		{
			string name = "Btn_AlignList_Element" + (i + 1).ToString();
			GameObject gameObject = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, name);
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		for (int j = 0; j < 9; j++)
		{
			string name2 = "Grade" + (j + 1).ToString();
			GameObject gameObject2 = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, name2);
			gameObject2.GetComponent<BoxCollider>().enabled = true;
		}
		GameObject gameObject3 = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, "Btn_ok");
		gameObject3.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Leaves only the named element clickable and disables the grade toggles and OK;
	/// EnableAligntListButton turns all of them back on.
	/// </summary>
	public void EnableFocusAlignListButton(string strButtonName)
	{
		for (int i = 0; i < 12; i++)
		{
			string name = "Btn_AlignList_Element" + (i + 1).ToString();
			GameObject gameObject = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, name);
			if (name != strButtonName)
			{
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}
		for (int j = 0; j < 9; j++)
		{
			string name2 = "Grade" + (j + 1).ToString();
			GameObject gameObject2 = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, name2);
			gameObject2.GetComponent<BoxCollider>().enabled = false;
		}
		GameObject gameObject3 = fcSingleton<fcUIManager>.Instance.FindChild(this._goAlignListPanel, "Btn_ok");
		gameObject3.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Values 0 to 11 match the twelve element buttons in order; Count is their total.
	/// </summary>
	public enum fcE_HeroList_Sort
	{
		Default,
		Attack,
		Defense,
		HP,
		AttackSpeed,
		Grade,
		Level,
		Upgrade,
		Master,
		All,
		Type,
		ActionPoint,
		Count
	}
}
