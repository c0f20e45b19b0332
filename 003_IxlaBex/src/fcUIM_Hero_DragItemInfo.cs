/*
 * Drives one hero slot in a draggable hero list. Awake binds the slot's child sprites and labels
 * by name, and SetData fills them from a fcUIM_Main_Hero_Info. OnClick sends a tap to whichever
 * hero panel matches the current hero-UI state. SetData picks a status caption and colour from the
 * active scene part (dark dungeon attack, dark dungeon defense, dark raid, or anything else), and
 * the first rule that matches wins. SetDummy turns the slot into a tile that shows owned heroes
 * against the slot limit. Refresh re-runs SetData with the stored info and leaves the selection
 * highlight untouched.
 */
using System;
using UnityEngine;

public class fcUIM_Hero_DragItemInfo : MonoBehaviour
{
	// Player indices start at 1; the hero collection list starts at 0.
	public const int Index_Correction_Value = 1;
	/// <summary>
	/// Mirrors the m_co of the last info passed to SetData and is null for an empty slot; the p_co
	/// setter changes only this field, not _info.
	/// </summary>
	private fcCharacterObject _co;

	/// <summary>
	/// Kept so Refresh can call SetData again; OnClick reads its m_iIndex, and a value of -1 opens
	/// the hero slot panel instead of selecting a hero.
	/// </summary>
	private fcUIM_Main_Hero_Info _info;

	private UISprite _spDeckBG;

	private UISprite _spSelect;

	private UISprite _spCheck;

	private UISprite _spClass;

	private UISprite _spMaster;

	private UISprite _spGrade;

	private UISprite _scNew;

	private UILabel _scLevel;

	private UILabel _scDesc;

	private UILabel _scUpgrade;

	private GameObject _goHeroIcon;

	/// <summary>
	/// Texture object that SetData creates under the Icon child; SetData destroys it and builds a
	/// new one on every call, so repeated refreshes do not pile up textures.
	/// </summary>
	private GameObject _goHeroTex;

	/// <summary>
	/// Uid of the last hero shown; SetData updates it only when the slot holds a hero, so an empty
	/// slot keeps the previous value.
	/// </summary>
	public ulong m_iHeroID;

	public fcCharacterObject p_co
	{
		get
		{
			return this._co;
		}
		set
		{
			this._co = value;
		}
	}

	public fcUIM_Main_Hero_Info p_info
	{
		get
		{
			return this._info;
		}
	}

	/// <summary>
	/// Binds every widget that SetData, SetDummy and the select and check setters use, looking each
	/// one up by child name under this object, so Awake must run before any of them.
	/// </summary>
	private void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "DeckBG", ref this._spDeckBG, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Select", ref this._spSelect, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Check", ref this._spCheck, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Class", ref this._spClass, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Master", ref this._spMaster, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Grade", ref this._spGrade, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "New", ref this._scNew, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Level", ref this._scLevel, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Desc", ref this._scDesc, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Upgrade", ref this._scUpgrade, false);
		// The Icon child is the parent of the hero texture, and its localScale gives that
		// texture's size in SetData.
		this._goHeroIcon = fcSingleton<fcUIManager>.Instance.FindChild(base.gameObject, "Icon");
	}

	public void Start()
	{
	}

	/// <summary>
	/// Stores the info, rebuilds the icon texture and refreshes every indicator. With bSelectUpdate
	/// false, as Refresh passes it, the select sprite is left as it is, so refreshing the selected
	/// slot keeps it highlighted.
	/// </summary>
	public void SetData(fcUIM_Main_Hero_Info heroinfo, bool bSelectUpdate = true)
	{
		this._info = heroinfo;
		fcCharacterObject co = heroinfo.m_co;
		this._co = co;
		if (this._goHeroTex != null)
		{
			UnityEngine.Object.Destroy(this._goHeroTex);
		}
		// Apart from the icon texture destroyed above, an empty slot keeps its earlier sprites and
		// labels; only its collider is switched off, so it cannot be clicked.
		if (co == null)
		{
			base.gameObject.GetComponent<Collider>().enabled = false;
		}
		else
		{
			base.gameObject.GetComponent<Collider>().enabled = true;
			fcSingleton<fcUIManager>.Instance.ShowUI(base.gameObject, true);
			this.m_iHeroID = this._co.p_iUid;
			// The file name is p_StrIconTexture with ".png" appended.
			this._goHeroTex = fcSingleton<fcUIManager>.Instance.CreateTexture(this._goHeroIcon, this._co.p_StrIconTexture + ".png", true, true, true);
			UITexture component = this._goHeroTex.GetComponent<UITexture>();
			component.depth = 1;
			UIWidget component2 = this._goHeroTex.GetComponent<UIWidget>();
			if (component2)
			{
				// Size is copied from the Icon child's local scale and truncated to int, e.g. a
				// scale x of 96.7 gives a width of 96.
				component2.width = (int)this._goHeroIcon.transform.localScale.x;
				component2.height = (int)this._goHeroIcon.transform.localScale.y;
			}
			this._spClass.spriteName = fcUIManager.m_HeroUI.GetClassIcon(this._co.p_eClassType);
			this._spGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(this._co.p_CharacterData.m_CharacterData.m_eGradeType);
			this._scLevel.text = " Lv." + this._co.p_iLevel.ToString();
			// Collection flag 2 shows the Master mark and hides New. Otherwise, or in friend-visit
			// mode, Master is hidden and New follows m_bNewHero. The same flag 2 lifts the level
			// cap in the level-up popup.
			if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[this._co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag == 2 && !fcUIManager.m_VisitUI.p_bFriendMode)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._spMaster.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(this._scNew.gameObject, false);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._spMaster.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(this._scNew.gameObject, this._co.m_bNewHero);
			}
			// Each SetData on a hero clears the check mark, so a caller that wants a check must
			// call SetCheckHero after it.
			fcSingleton<fcUIManager>.Instance.SetActive(this._spCheck.gameObject, false);
			if (bSelectUpdate)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(this._spSelect.gameObject, false);
			}
			this._scUpgrade.text = this._co.NameModifier();
			// In the dark dungeon attack view the first true condition in this chain sets the
			// caption, so the order sets the priority; e.g. a hero on expedition that is also dead
			// shows the expedition text.
			if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack)
			{
				if (this.p_co.p_eHeroState == fcE_HERO_STATE.Expedition)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateExpedition");
					this._scDesc.color = new Color(0f, 1f, 0.2f);
				}
				else if (this._co.p_bDarkDungeonDead)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonDead");
					this._scDesc.color = new Color(1f, 0f, 0f);
				}
				else if (this._co.p_bDarkDungeonVitalityNeedRest)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonNoVitality");
					this._scDesc.color = new Color(1f, 0.7f, 0f);
				}
				else if (!this._co.p_bIsDarkDungeonConditions)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonConditionsBelow");
					this._scDesc.color = new Color(1f, 0f, 0f);
				}
				else if (fcUIManager.m_HeroUI.IsDarkDungeonAttackHero(this._co))
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonAttack");
					this._scDesc.color = new Color(0.4f, 0.4f, 1f);
				}
				else if (this._co.p_bDarkDungeonAttended)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonAttended");
					this._scDesc.color = new Color(1f, 1f, 1f);
				}
				else if (!fcSingleton<fcPlayerInfo>.Instance.CanHeroAttendDarkDungeon(this._co))
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonCantAttend");
					this._scDesc.color = new Color(1f, 0f, 0f);
				}
				else if (fcUIManager.m_HeroUI.IsDarkDungeonDefenseHero(this._co))
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonDefense");
					this._scDesc.color = new Color(0.4f, 1f, 0.4f);
				}
				else
				{
					// With no match the caption is emptied, and the label keeps the colour set by
					// an earlier call.
					this._scDesc.text = string.Empty;
				}
			}
			else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense)
			{
				// The defense view tests defense membership before attack membership. The role
				// that matches the current view is always blue and the other role green, which
				// reverses the colours used in the attack view.
				if (fcUIManager.m_HeroUI.IsDarkDungeonDefenseHero(this._co))
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonDefense");
					this._scDesc.color = new Color(0.4f, 0.4f, 1f);
				}
				else if (fcUIManager.m_HeroUI.IsDarkDungeonAttackHero(this._co))
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonAttack");
					this._scDesc.color = new Color(0.4f, 1f, 0.4f);
				}
				else if (!this._co.p_bIsDarkDungeonConditions)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonConditionsBelow");
					this._scDesc.color = new Color(1f, 0f, 0f);
				}
				else
				{
					this._scDesc.text = string.Empty;
				}
			}
			else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid)
			{
				// Raid members show need-rest or party text; a hero outside the raid who needs
				// rest shows the resting text.
				if (fcUIManager.m_HeroUI.IsDarkRaidHero(this._co))
				{
					if (this._co.p_bNeedDarkRaidRest)
					{
						this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkRaidNeedRest");
						this._scDesc.color = new Color(1f, 0.4f, 1f);
					}
					else
					{
						this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkRaidParty");
						this._scDesc.color = new Color(0.4f, 0.4f, 1f);
					}
				}
				else if (this._co.p_bNeedDarkRaidRest)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkRaidResting");
					this._scDesc.color = new Color(1f, 0f, 0f);
				}
				else
				{
					this._scDesc.text = string.Empty;
				}
			}
			else
			{
				// IsDeckHero returns a deck index, and -1 means the hero is in no deck. Deck
				// membership outranks PVP, expedition and both dark dungeon parties.
				int num = fcUIManager.m_HeroUI.IsDeckHero(this.p_co);
				if (num > -1)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateInParty");
					this._scDesc.color = new Color(0f, 1f, 1f);
				}
				else if (fcUIManager.m_HeroUI.IsPVPDeckHero(this.p_co))
				{
					// This branch sets no colour, so the label keeps whatever colour it last had.
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateInPVP");
				}
				else if (this.p_co.p_eHeroState == fcE_HERO_STATE.Expedition)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateExpedition");
					this._scDesc.color = new Color(0f, 1f, 0.2f);
				}
				else if (fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonAttackPartyHero(co) >= 0)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonAttackParty");
					this._scDesc.color = new Color(0.4f, 0.4f, 1f);
				}
				else if (fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonDefensePartyHero(co) >= 0)
				{
					this._scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateDarkDungeonDefenseParty");
					this._scDesc.color = new Color(0.4f, 0.4f, 1f);
				}
				else
				{
					this._scDesc.text = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Calls ShowUI with false on the slot and reuses the DeckBG sprite and the Desc label as a
	/// tile reading owned heroes over the slot cap, e.g. 12 owned and 30 slots gives "12/30". The
	/// collider is enabled so the tile still receives taps.
	/// </summary>
	public void SetDummy()
	{
		fcSingleton<fcUIManager>.Instance.ShowUI(base.gameObject, false);
		base.gameObject.GetComponent<Collider>().enabled = true;
		this._spDeckBG.enabled = true;
		this._spDeckBG.spriteName = "Img_07";
		this._scDesc.enabled = true;
		this._scDesc.text = fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Count.ToString() + "/" + fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax.ToString();
		fcSingleton<fcUIManager>.Instance.SetActive(this._spDeckBG.gameObject, true);
	}

	/// <summary>
	/// Ignores taps while any of seven hero operations is running: upgrade, combine, change,
	/// transcend, awakening, level up or promotion.
	/// </summary>
	public void OnClick()
	{
		if (fcUIManager.m_HeroUI.p_scUpgradePanel.p_bStartUpgrade || fcUIManager.m_HeroUI.p_scCombine.p_bStartCombine || fcUIManager.m_HeroUI.p_scChangePanel.p_bStartChangae || fcUIManager.m_HeroUI.p_scTranscend.p_bStartTranscend || fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening || fcUIManager.m_HeroUI.p_scHeroLevelUp.p_bStartLevelUp || fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion)
		{
			return;
		}
		// A tap on a slot other than the list's selected item is sent by hero-UI state. In Change,
		// LevelUp and Promotion a failed eligibility check returns before the button sound plays.
		if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != this)
		{
			if (!fcUIManager.m_VisitUI.p_bFriendMode)
			{
				if (this.p_info.m_iIndex == -1)
				{
					fcUIManager.m_HeroUI.p_scHeroSlot.Show(true);
				}
				else
				{
					switch (fcUIManager.m_HeroUI.p_eState)
					{
					case fcE_HEROUI_STATE.Upgarde:
						fcUIManager.m_HeroUI.p_scUpgradePanel.SetSelectHero(this);
						break;
					case fcE_HEROUI_STATE.Combination:
						fcUIManager.m_HeroUI.p_scCombine.SetSelectHero(this);
						break;
					case fcE_HEROUI_STATE.Transcend:
						fcUIManager.m_HeroUI.p_scTranscend.SetSelectHero(this);
						break;
					case fcE_HEROUI_STATE.Change:
						if (!fcUIManager.m_HeroUI.p_scManagerPanel.IsChange(this.p_co))
						{
							return;
						}
						fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(this);
						break;
					case fcE_HEROUI_STATE.Awakening:
						fcUIManager.m_HeroUI.p_scHeroAwakening.SetSelectHero(this);
						break;
					case fcE_HEROUI_STATE.Expedition:
						fcUIManager.m_HeroUI.p_scHeroExpedtion.SetSelectHero(this._co, true);
						break;
					case fcE_HEROUI_STATE.LevelUp:
						if (!fcUIManager.m_HeroUI.CheckLevelUp(this.p_co))
						{
							return;
						}
						fcUIManager.m_HeroUI.p_scHeroLevelUp.SetSelectHero(this);
						break;
					case fcE_HEROUI_STATE.Promotion:
						if (!fcUIManager.m_HeroUI.CheckPromotion(this.p_co))
						{
							return;
						}
						fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.SetSelectHero(this);
						break;
					default:
						fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(this);
						break;
					}
				}
			}
			else
			{
				// In friend-visit mode a tap always goes to the list panel, whatever the hero-UI
				// state.
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(this);
			}
		}
		else if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Upgarde)
		{
			// A second tap on the selected slot reaches only the upgrade and transcend panels, and
			// the transcend panel gets the character object rather than this item.
			fcUIManager.m_HeroUI.p_scUpgradePanel.SetSelectHero(this);
		}
		else if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Transcend)
		{
			fcUIManager.m_HeroUI.p_scTranscend.SetSelectHero(this._co);
		}
		// Reached on every path except the early returns, including a repeated tap in states that
		// do nothing.
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}

	/// <summary>
	/// Toggles only the highlight sprite; it does not change the list panel's p_SelectItem, which
	/// OnClick compares against.
	/// </summary>
	public void SetSelectHero(bool bSelect)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(this._spSelect.gameObject, bSelect);
	}

	/// <summary>
	/// Unlike SetSelectHero, this one allows the Check child to be missing.
	/// </summary>
	public void SetCheckHero(bool bSelect)
	{
		if (this._spCheck != null)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(this._spCheck.gameObject, bSelect);
		}
	}

	/// <summary>
	/// Does nothing for an empty slot; otherwise it repeats SetData with the stored info, keeping
	/// the highlight, so the caption shows the hero's current state.
	/// </summary>
	public void Refresh()
	{
		if (this._co == null)
		{
			return;
		}
		this.UpdateUI();
	}

	private void UpdateUI()
	{
		this.SetData(this._info, false);
	}
}
