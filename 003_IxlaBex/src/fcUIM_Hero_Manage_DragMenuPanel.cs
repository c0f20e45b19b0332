/*
 * Fills the hero management drag menu for one character. UpdateManageMenuList clears the old
 * entries, walks a fixed list of actions, and drops each one the character or player does not
 * qualify for. The remaining actions are added as items built from the "HeroManagerItem" prefab,
 * and _AddDragItem hands each item's fcUIM_Hero_Manage_DragMenuInfo its data. Finally the drag
 * camera is set so that the menu scrolls only when there are more than five child transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Hero_Manage_DragMenuPanel : fcUIDragUIPanel
{
	protected override void _Awake()
	{
		this._strPrefab = "HeroManagerItem";
	}

	/// <summary>
	/// Sets the prefab name again at start.
	/// </summary>
	protected override void _Start()
	{
		this._Awake();
	}

	protected override void _OnCloseUI()
	{
		this.AllDeleteItem(true);
	}

	protected override void _AddDragItem(GameObject goAddItem, object data)
	{
		fcUIM_Hero_Manage_DragMenuInfo component = goAddItem.GetComponent<fcUIM_Hero_Manage_DragMenuInfo>();
		component.SetData((fcUIM_Hero_ManageInfo)data, true);
	}

	public void UpdateManageMenuList(fcCharacterObject co)
	{
		this.AllDeleteItem(true);
		// A null character leaves the menu empty.
		if (co == null)
		{
			return;
		}
		// Entries are added in this order, and Upgrade is always kept.
		List<fcE_HERO_UPGRADE_STATE> list = new List<fcE_HERO_UPGRADE_STATE>();
		list.Add(fcE_HERO_UPGRADE_STATE.Upgrade);
		list.Add(fcE_HERO_UPGRADE_STATE.Combination);
		list.Add(fcE_HERO_UPGRADE_STATE.Change);
		list.Add(fcE_HERO_UPGRADE_STATE.Transcend);
		list.Add(fcE_HERO_UPGRADE_STATE.Awakening);
		list.Add(fcE_HERO_UPGRADE_STATE.LevelUp);
		list.Add(fcE_HERO_UPGRADE_STATE.Promotion);
		foreach (fcE_HERO_UPGRADE_STATE eState in list)
		{
			switch (eState)
			{
			case fcE_HERO_UPGRADE_STATE.Upgrade:
				break;
			case fcE_HERO_UPGRADE_STATE.Combination:
				// Combination is left out from grade Master upward.
				if (co.p_eGrade >= fcE_GRADE_TYPE.Master)
				{
					continue;
				}
				break;
			case fcE_HERO_UPGRADE_STATE.Change:
			{
				// Change is kept only at or above the grade returned by EnableHeroChageGrade.
				fcE_GRADE_TYPE eEnableGrade = fcSingleton<fcDataManager>.Instance.m_OtherData.EnableHeroChageGrade();
				if (co.p_eGrade < eEnableGrade)
				{
					continue;
				}
				break;
			}
			case fcE_HERO_UPGRADE_STATE.Transcend:
				// Transcend is left out when the character's maximum transcendence is 0.
				if (co.p_iMaxTranscendence == 0)
				{
					continue;
				}
				break;
			case fcE_HERO_UPGRADE_STATE.Awakening:
				// Awakening is left out when the character data has an awakening group key of 0.
				if (co.p_CharacterData.m_CharacterData.m_iAwakeningGroupKey == 0)
				{
					continue;
				}
				break;
			case fcE_HERO_UPGRADE_STATE.LevelUp:
				// Level-up needs a nonzero GetHeroMasterCount and a grade no higher than
				// m_iHeroLevelUp_LimitHeroGrade.
				if (fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount() == 0 || (int)co.p_eGrade > fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroLevelUp_LimitHeroGrade)
				{
					continue;
				}
				break;
			case fcE_HERO_UPGRADE_STATE.Promotion:
				// Promotion needs at least one of the three content flags and a grade of at least
				// m_iHeroPromotionNeedGrade.
				if ((!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionHero && !fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionHero && !fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendenceHeroUseItem) || (int)co.p_eGrade < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedGrade)
				{
					continue;
				}
				break;
			}
			fcUIM_Hero_ManageInfo manageInfo = new fcUIM_Hero_ManageInfo();
			manageInfo._eMenuState = eState;
			this.AddDragItem(manageInfo, true);
		}
		if (null != this.m_goDragCam)
		{
			UIDraggableCamera component = this.m_goDragCam.GetComponent<UIDraggableCamera>();
			// Example: with six child transforms, scale (0, 1) allows vertical dragging only. With
			// five or fewer, scale (0, 0) scales drag movement to zero on both axes.
			if (base.gameObject.transform.childCount > 5)
			{
				component.scale = new Vector2(0f, 1f);
			}
			else
			{
				component.scale = new Vector2(0f, 0f);
			}
			component.dragEffect = UIDragObject.DragEffect.Momentum;
		}
	}
}
