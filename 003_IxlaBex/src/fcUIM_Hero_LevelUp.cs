/*
 * Runs the hero level-up popup. SetData chooses a hero, and _InitData takes the hero's current
 * level as the minimum and sets the target one level above it. The left and right buttons step the
 * target and wrap between minimum+1 and p_MaxLevel, and _UpdatePrice recalculates the gold cost
 * after each change. The start button checks eligibility and gold, then a confirmation box calls
 * ConfirmLevelUp, which sets p_bStartLevelUp and passes the hero and target to the upgrade show
 * panel. While that flag is set, every button here and every tap in the hero list is ignored.
 */
using System;
using UnityEngine;

public class fcUIM_Hero_LevelUp : MonoBehaviour
{
	private const int _LIMITED_MAX_LEVEL = 30;

	private const string _strPrevLevelButton = "Btn_Left";

	private const string _strNextLevelButton = "Btn_Right";

	private const string _strBackButton = "Btn_Back";

	private const string _strHelpButton = "Btn_Help";

	private const string _strUpgradeButton = "BtnCombine";

	private GameObject _goBtnUpgrade;

	private fcUIM_Hero_DeckInfo _scHeroDeckInfo;

	/// <summary>
	/// The hero's current level, at least 1; the target is kept above it whenever the cap allows.
	/// </summary>
	private int _iMinUpgradeLevel = 1;

	/// <summary>
	/// Target level, clamped into [minimum+1, p_MaxLevel] after every change, with the cap applied
	/// last. E.g. a level-30 hero with cap 30 gets Max(31, x) = 31 and then Min(30, 31) = 30.
	/// </summary>
	private int _iUpgradeLevel = 2;

	private UILabel _scUpgradeLevelLabel;

	private UILabel _scPriceGoldLabel;

	private UILabel _scCurrentGoldLabel;

	/// <summary>
	/// Cost of the current target; the gold check in Event_Click reads it.
	/// </summary>
	private int _iPriceGold;

	private fcCharacterObject _coSelectedHero;

	/// <summary>
	/// Set true by ConfirmLevelUp, and nothing in this class resets it, so the buttons stay ignored
	/// until it is cleared through the setter.
	/// </summary>
	private bool _bStartLevelUp;

	private GameObject _goParent;

	public bool p_bStartLevelUp
	{
		get
		{
			return this._bStartLevelUp;
		}
		set
		{
			this._bStartLevelUp = value;
		}
	}

	/// <summary>
	/// The cap is 30 when no hero is selected or the hero's collection flag is not 2; flag 2 uses
	/// the hero's own p_iMaxLevel.
	/// </summary>
	public int p_MaxLevel
	{
		get
		{
			if (this._coSelectedHero != null)
			{
				if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[this._coSelectedHero.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag != 2)
				{
					return 30;
				}
				return this._coSelectedHero.p_iMaxLevel;
			}
			else
			{
				return 30;
			}
		}
	}

	private void Awake()
	{
		fcUIEventButtonClick.AddCompoent(base.gameObject, "Btn_Left", true, null);
		fcUIEventButtonClick.AddCompoent(base.gameObject, "Btn_Right", true, null);
		fcUIEventButtonClick.AddCompoent(base.gameObject, "Btn_Back", true, null);
		fcUIEventButtonClick.AddCompoent(base.gameObject, "Btn_Help", true, null);
		// The start button is the BtnCombine child; its object is kept so its label can be set
		// below.
		this._goBtnUpgrade = fcUIEventButtonClick.AddCompoent(base.gameObject, "BtnCombine", true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("HeroLevelUp"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "HeroLevelDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_HeroLevelUp_TargetLevel"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "PriceDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_GoldCost2"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "CurrentGoldDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Possession2"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(this._goBtnUpgrade.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_HeroLevelUp_Start"));
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "UpgradeLevelLabel", ref this._scUpgradeLevelLabel, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "PriceLabel", ref this._scPriceGoldLabel, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "CurrentGoldLabel", ref this._scCurrentGoldLabel, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(base.gameObject, "DeckInfo", ref this._scHeroDeckInfo, false);
		// Stored for ShowPopupUI in Show, so this object must have a parent.
		this._goParent = base.gameObject.transform.parent.gameObject;
	}

	public void SetData(fcCharacterObject co)
	{
		this._coSelectedHero = co;
		this._InitData();
	}

	private void _InitData()
	{
		this._scHeroDeckInfo.SetData(this._coSelectedHero);
		// E.g. a level-7 hero gives minimum 7, and SetUpgradeLevel(7) then clamps the target to 8.
		this._iMinUpgradeLevel = Mathf.Max(1, (this._coSelectedHero != null) ? this._coSelectedHero.p_iLevel : 1);
		this.SetUpgradeLevel(this._iMinUpgradeLevel);
		this._scCurrentGoldLabel.text = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);
	}

	private void _UpdatePrice()
	{
		if (this._coSelectedHero == null)
		{
			this._iPriceGold = 0;
			this._scPriceGoldLabel.text = "0";
			return;
		}
		// Unit price: the base gold cost times the grade multiplier indexed by p_eGrade.
		int num = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroLevelUp_GoldCost * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroLevelUp_HeroGradeConstant[(int)this._coSelectedHero.p_eGrade];
		// This is the sum of the levels from minimum+1 to the target, times the unit price. E.g.
		// minimum 7 and target 10 give (110 - 56) / 2 = 27 = 8+9+10 units. n(n+1) is always even,
		// so the division is exact, and a target clamped down to the minimum costs 0.
		this._iPriceGold = (this._iUpgradeLevel * (this._iUpgradeLevel + 1) - this._iMinUpgradeLevel * (this._iMinUpgradeLevel + 1)) / 2 * num;
		// While tutorial 24 runs and is not yet completed, the label shows tutorial text, yet
		// _iPriceGold still holds the computed cost.
		if (!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(24) && fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 24)
		{
			this._scPriceGoldLabel.text = fcSingleton<fcGameText>.Instance.GetText("TutorialCostText");
		}
		else
		{
			this._scPriceGoldLabel.text = fcGAME_TYPE.ConvertNumberToString(this._iPriceGold);
		}
	}

	/// <summary>
	/// Stepping down onto the minimum wraps to the cap, e.g. minimum 7 and target 8: 7 &lt;= 7, so
	/// the target jumps to p_MaxLevel.
	/// </summary>
	public void SetUpgradeLevelMinus()
	{
		if (this._iUpgradeLevel - 1 <= this._iMinUpgradeLevel)
		{
			this._iUpgradeLevel = this.p_MaxLevel;
		}
		else
		{
			this._iUpgradeLevel--;
		}
		this._iUpgradeLevel = Mathf.Max(this._iMinUpgradeLevel + 1, this._iUpgradeLevel);
		this._iUpgradeLevel = Mathf.Min(this.p_MaxLevel, this._iUpgradeLevel);
		this._scUpgradeLevelLabel.text = this._iUpgradeLevel.ToString();
		this._UpdatePrice();
	}

	/// <summary>
	/// Stepping above the cap wraps to minimum+1; the clamps below keep the target in range if the
	/// cap has changed.
	/// </summary>
	public void SetUpgradeLevelPlus()
	{
		if (this._iUpgradeLevel + 1 > this.p_MaxLevel)
		{
			this._iUpgradeLevel = this._iMinUpgradeLevel + 1;
		}
		else
		{
			this._iUpgradeLevel++;
		}
		this._iUpgradeLevel = Mathf.Max(this._iMinUpgradeLevel + 1, this._iUpgradeLevel);
		this._iUpgradeLevel = Mathf.Min(this.p_MaxLevel, this._iUpgradeLevel);
		this._scUpgradeLevelLabel.text = this._iUpgradeLevel.ToString();
		this._UpdatePrice();
	}

	/// <summary>
	/// Sets and clamps the target, then refreshes the label and the price; _InitData passes the
	/// current level, so the default target is one level higher.
	/// </summary>
	public void SetUpgradeLevel(int iLevel)
	{
		this._iUpgradeLevel = iLevel;
		this._iUpgradeLevel = Mathf.Max(this._iMinUpgradeLevel + 1, this._iUpgradeLevel);
		this._iUpgradeLevel = Mathf.Min(this.p_MaxLevel, this._iUpgradeLevel);
		this._scUpgradeLevelLabel.text = this._iUpgradeLevel.ToString();
		this._UpdatePrice();
	}

	/// <summary>
	/// Dispatches on the clicked child's name; every branch first returns while a level-up is
	/// running.
	/// </summary>
	private void Event_Click(string strName)
	{
		if (strName == "BtnCombine")
		{
			if (this._bStartLevelUp)
			{
				return;
			}
			if (!fcUIManager.m_HeroUI.CheckLevelUp(this._coSelectedHero))
			{
				return;
			}
			// While tutorial 24 runs, the gold check is skipped. Otherwise, e.g. 5,000 gold
			// against a 6,000 cost opens a not-enough-gold box whose OK goes through ConfirmGold.
			if (!fcSingleton<fcTutorialManager>.Instance.IsRun() || fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex != 24)
			{
				if (this._iPriceGold > fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold)
				{
					string text = fcSingleton<fcGameText>.Instance.GetText("NotEnoughGold");
					text = text.Replace("{CostGold}", fcGAME_TYPE.ConvertNumberToString(this._iPriceGold));
					text = text.Replace("{HaveGold}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this.ConfirmGold), 0f, false, false);
					return;
				}
			}
			string text2;
			// The tutorial 24 confirmation fills in only the gold held, not the cost.
			if (fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 24)
			{
				text2 = fcSingleton<fcGameText>.Instance.GetText("ConfirmHeroLevelUp2");
				text2 = text2.Replace("{possession}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
			}
			else
			{
				text2 = fcSingleton<fcGameText>.Instance.GetText("ConfirmHeroLevelUp");
				text2 = text2.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(this._iPriceGold));
				text2 = text2.Replace("{possession}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
			}
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text2, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this.ConfirmLevelUp), 0f, false, false);
		}
		else if (strName == "Btn_Left")
		{
			if (this._bStartLevelUp)
			{
				return;
			}
			this.SetUpgradeLevelMinus();
		}
		else if (strName == "Btn_Right")
		{
			if (this._bStartLevelUp)
			{
				return;
			}
			this.SetUpgradeLevelPlus();
		}
		else if (strName == "Btn_Back")
		{
			if (this._bStartLevelUp)
			{
				return;
			}
			// Closing returns to the manager panel and puts the hero UI back in Manage state.
			this.Show(false);
			fcUIManager.m_HeroUI.p_scManagerPanel.Show(true);
			fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);
		}
		else if (strName == "Btn_Help")
		{
			if (this._bStartLevelUp)
			{
				return;
			}
			// An open tooltip window stops a second one from opening.
			if (fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow())
			{
				return;
			}
			fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("HeroLevelUp_DESC1"), fcSingleton<fcGameText>.Instance.GetText("HeroLevelUp_DESC_TITLE"));
		}
	}

	public void Show(bool bShow)
	{
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(base.gameObject, bShow, false, this._goParent);
	}

	public void RefreshUI()
	{
		this._InitData();
	}

	/// <summary>
	/// Only OK starts the level-up: the flag blocks this popup and taps in the hero list, and the
	/// show panel gets the hero and the target level.
	/// </summary>
	private void ConfirmLevelUp(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			this.p_bStartLevelUp = true;
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartHeroLevelUp(this._coSelectedHero, this._iUpgradeLevel);
		}
	}

	/// <summary>
	/// OK calls ChangeScene(1, 3); cancel leaves the popup as it is.
	/// </summary>
	private void ConfirmGold(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(1, 3);
		}
	}

	/// <summary>
	/// The hero list's OnClick calls this in LevelUp state once CheckLevelUp passes; it highlights
	/// the item and reloads this popup for its hero.
	/// </summary>
	public void SetSelectHero(fcUIM_Hero_DragItemInfo hero)
	{
		fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(hero);
		this.SetData(hero.p_co);
	}

	/// <summary>
	/// Picks a hero to level automatically. It first looks through decks 0 to 4 for the first deck
	/// hero below its max level. If none is found, it takes the first listed hero with m_iDecType 0
	/// that is below max level, in neither dark dungeon party, not in the dark raid and not on
	/// expedition. Every path except the empty-list return re-enables UICamera input and cancels
	/// any pending Invoke of this method.
	/// </summary>
	public void UpdateReserveLevelUpHero()
	{
		if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.heroList.Count == 0)
		{
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			if (fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i] != null)
			{
				for (int j = 0; j < fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i].Count; j++)
				{
					// A uid of 0 marks an empty deck position; a uid with no owned hero is skipped
					// below.
					if (fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i][j] != 0uL)
					{
						fcCharacterObject deckHero = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i][j]);
						if (deckHero != null && deckHero.p_iLevel < deckHero.p_iMaxLevel)
						{
							fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(deckHero.p_iUid);
							fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(item);
							this.SetData(deckHero);
							UICamera.useInput = true;
							base.CancelInvoke("UpdateReserveLevelUpHero");
							return;
						}
					}
				}
			}
		}
		foreach (fcCharacterObject current in fcUIManager.m_HeroUI.p_scHeroListDragPanel.heroList)
		{
			if (current.m_iDecType == 0 && current.p_iLevel < current.p_iMaxLevel && fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonAttackPartyHero(current) == -1 && fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonDefensePartyHero(current) == -1 && !fcUIManager.m_HeroUI.IsDarkRaidHero(current) && current.p_eHeroState != fcE_HERO_STATE.Expedition)
			{
				fcUIM_Hero_DragItemInfo item2 = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(current.p_iUid);
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(item2);
				this.SetData(current);
				break;
			}
		}
		// Reached whether or not a fallback hero was found; with none, the popup keeps its
		// previous hero.
		UICamera.useInput = true;
		base.CancelInvoke("UpdateReserveLevelUpHero");
	}
}
