/*
 * Shows one entry of the hero management drag menu. SetData maps the entry's
 * fcE_HERO_UPGRADE_STATE to a background sprite, a localized label and the name of the matching
 * button on the manager panel. OnClick sends that name to the manager panel's Event_Click, so
 * pressing the entry acts like pressing that button, and Refresh replays SetData with the stored
 * info.
 */
using UnityEngine;

/// <summary>
/// Data for one menu entry; it carries only the action state.
/// </summary>
public class fcUIM_Hero_ManageInfo
{
	public fcE_HERO_UPGRADE_STATE _eMenuState;
}

public class fcUIM_Hero_Manage_DragMenuInfo : MonoBehaviour
{
	private UISprite _spBackground;

	private UILabel _scLabel;

	private fcUIM_Hero_ManageInfo _info;

	/// <summary>
	/// Button name forwarded on click, set by SetData from the manager panel's button name
	/// properties.
	/// </summary>
	private string _strEventButtonName = string.Empty;

	public fcUIM_Hero_ManageInfo p_Info
	{
		get
		{
			return this._info;
		}
	}

	/// <summary>
	/// SetData uses both components found here, so it depends on Awake having run first.
	/// </summary>
	private void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Background", ref this._spBackground, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "HeroManagerLabel", ref this._scLabel, false);
	}

	public void Start()
	{
	}

	public void SetData(fcUIM_Hero_ManageInfo manageInfo, bool bSelectUpdate = true)
	{
		this._info = manageInfo;
		// A state with no case keeps the previous sprite, label and button name, and the
		// background is still activated below.
		switch (manageInfo._eMenuState)
		{
		case fcE_HERO_UPGRADE_STATE.Upgrade:
			this._spBackground.spriteName = "Img_Upgrade";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroUpgrade");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strUpgrade;
			break;
		case fcE_HERO_UPGRADE_STATE.Combination:
			this._spBackground.spriteName = "Img_Fusion";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroCombine");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strCombineBtn;
			break;
		case fcE_HERO_UPGRADE_STATE.Transcend:
			this._spBackground.spriteName = "Img_Enhancement";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroTranscend");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strTranscendBtn;
			break;
		case fcE_HERO_UPGRADE_STATE.Change:
			this._spBackground.spriteName = "Img_Mutation";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroChange");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strChangeBtn;
			break;
		case fcE_HERO_UPGRADE_STATE.Awakening:
			this._spBackground.spriteName = "Img_Ascension";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroAwakening");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strAwakeningBtn;
			break;
		case fcE_HERO_UPGRADE_STATE.LevelUp:
			this._spBackground.spriteName = "Img_LevelUp";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroLevelUp");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strLevelUpBtn;
			break;
		case fcE_HERO_UPGRADE_STATE.Promotion:
			this._spBackground.spriteName = "Img_Advancement";
			this._scLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroAdvancement");
			this._strEventButtonName = fcUIManager.m_HeroUI.p_scManagerPanel.p_strAdvancementBtn;
			break;
		}
		fcSingleton<fcUIManager>.Instance.SetActive(this._spBackground.gameObject, true);
	}

	public void SetDummy()
	{
	}

	private void OnClick()
	{
		// With DontRequireReceiver, no error is raised if no component on the manager panel
		// handles Event_Click.
		fcUIManager.m_HeroUI.p_scManagerPanel.gameObject.SendMessage("Event_Click", this._strEventButtonName, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// SetData must have been called first, because UpdateUI reads the state from the stored _info.
	/// </summary>
	public void Refresh()
	{
		this.UpdateUI();
	}

	private void UpdateUI()
	{
		this.SetData(this._info, false);
	}
}
