/*
 * Shows the confirmation popup for choosing an awakening skill. The awakening screen opens it with
 * Show and fills it through SetData with the skill, the hero and the slot index. Cancel only hides
 * the popup. OK passes the hero and index to the upgrade show panel's StartHeroAwakening, hides
 * the popup, and sets the awakening screen's p_bStartAwakening so that screen ignores further
 * buttons.
 */
using System;
using UnityEngine;

public class fcUIM_Hero_Awakening_ConfirmBox : MonoBehaviour
{
    #region       defines
    const string _strBtnClose = "CloseButton";
    const string _strBtnOK = "okButton";
    #endregion

    #region       variables	
    //필요 정보들
    private UILabel _scSkillName;

    private GameObject _goIcon;
    private GameObject _goInstIcon;
    private fcDataInfoSkill _Skill;
    private fcCharacterObject _co;
    private int _iIndex;

    private GameObject _goParent;

    #endregion

    // Use this for initialization
	void Awake () 
    {
        GameObject goObj = fcUIEventButtonClick.AddCompoent( gameObject,_strBtnClose, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_Cancel") );

		goObj = fcUIEventButtonClick.AddCompoent(gameObject,_strBtnOK, true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_OK") );
       
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, @"SkillNameLabel", ref _scSkillName);

        _goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, @"SkillIcon");

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, @"Desc", fcSingleton<fcGameText>.Instance.GetText(@"SetAwakeningSkill"));
        // The original parent is kept for ShowPopupUI when hiding; when showing, the temp UI panel
        // is passed instead.
        _goParent = gameObject.transform.parent.gameObject;
	}
	
	void Start () 
    {
		
	}



    public void Show(bool bShow)
    {
        // While the hero slot UI is active in the hierarchy, a request to show is turned into a
        // hide.
        if (fcUIManager.m_HeroUI.p_scHeroSlot.gameObject.activeInHierarchy)
        {
            bShow = false;
        }

        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, bShow, true, bShow ? fcSingleton<fcUIManager>.Instance.GetTempUIPanel() : _goParent);


    }

    ///확인창에 들어갈 정보들 입력
    public void SetData(fcDataInfoSkill skill, fcCharacterObject co, int Index)
    {
        _Skill = skill;
        _co = co;
        _iIndex = Index;
        // The old icon texture is destroyed before the new one is created, so reopening for
        // another skill leaves a single icon.
        if (_goInstIcon != null)
        {
            Destroy(_goInstIcon);
        }
        _goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, _Skill.m_strIconName + @".png");
        _scSkillName.text = skill.m_strName;
    }

    private void Event_Click( string strName )
    {
        if (strName == _strBtnClose)
        {
            Show(false);
        }
        else if (strName == _strBtnOK)
        {
            // The stored hero and slot index from SetData are what start the awakening, so SetData
            // must come before OK.
            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartHeroAwakening(_co,_iIndex);
            Show(false);
            fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening = true;
        }
    }
}
