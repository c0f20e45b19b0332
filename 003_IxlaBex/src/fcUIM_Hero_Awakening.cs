/*
 * Drives the hero awakening screen. Awake looks up its child widgets by name once and registers
 * click and press handlers. SetData fills the three awakening info panels, the awakening skill
 * slots, and the currency and material counts for one hero. Event_Click routes clicked object
 * names to actions. The skill slot panel is shown only when the player's recorded awakening hero
 * uid equals the shown hero's uid; otherwise the hero info panel is shown. Choosing a slot opens
 * the confirm box, whose OK sets p_bStartAwakening, and Event_Click then ignores every button
 * until Show clears the flag.
 */
using UnityEngine;
using System;

public class fcUIM_Hero_Awakening : MonoBehaviour 
{

    #region       definition
    //각성가능한 총 횟수
    private const int MAX_AWAKENING = 3;

    //포지션 스킬하나당 4개
    private const int MAX_SLOT = 4;

    //버튼
    private const string _strBtnBack = "Btn_Back";
    /// <summary>
    /// Skill slot objects are named "List1" to "List4", and Event_Click recognises them by this
    /// prefix plus the 1-based slot index.
    /// </summary>
    private const string _strSelectList = "List";
    private const string _strAwakenList = "AwakenList";
    private const string _strBtn_Close = "Btn_Close";
    /// <summary>
    /// Material slot objects are this prefix plus 1 to 6; Event_MouseButtonPress matches pressed
    /// names against the same strings.
    /// </summary>
    private const string _strMaterialsiInfo = "MaterialsiInfo";

    /// <summary>
    /// Sprite used for material slots past MAX_AWAKENING.
    /// </summary>
    private const string _strDisableIcon = "DisableSlot2";

    private const string _strBtn_Help = "Btn_Help";
    #endregion

    #region       variable
    private fcCharacterObject _co;

    private GameObject _goAwakeningList;

    /// <summary>
    /// 각성정보 Info들
    /// </summary>
    private fcUIM_Hero_Awakening_Info[] _goAwakenInfo = new fcUIM_Hero_Awakening_Info[MAX_AWAKENING];

    /// <summary>
    /// 각성 재료정보
    /// </summary>
    private const int MAX_MATERIAL = 6;

    /// <summary>
    /// Six material slots are built, but SetData writes counts only into the first three.
    /// </summary>
    private GameObject[] _goMaterialsInfo = new GameObject[MAX_MATERIAL];

    /// <summary>
    /// 각성재료 아이콘
    /// </summary>
    private UISprite[] _scMaterialsIcon = new UISprite[MAX_MATERIAL];

    /// <summary>
    /// 각성재료 갯수
    /// </summary>
    private UILabel[] _scMaterialCount = new UILabel[MAX_MATERIAL];

    /// <summary>
    /// 각성재료 갯수텍스트
    /// </summary>
    private UILabel[] _scLabel = new UILabel[MAX_MATERIAL];

    private UILabel _scMyCarat;
    private UILabel _scMyGold;

    private UnityEngine.GameObject _AwakeningTextList;

    private UITextList _scTextList;
    private UIScrollBar _scScroll;

    private fcUIM_Hero_Awakening_ConfirmBox _scConfirmBox;

    /// <summary>
    /// 각성 스킬슬롯
    /// </summary>
    private GameObject[] _goSkillList = new GameObject[MAX_SLOT];

    private GameObject[] _goIcon = new GameObject[MAX_SLOT];
    /// <summary>
    /// Textures created under _goIcon, kept so SetData can destroy the old icon before creating a
    /// new one in the same slot.
    /// </summary>
    private GameObject[] _goInstIcon = new GameObject[MAX_SLOT];

    /// <summary>
    /// Only one UI effect is kept; CreateEffect destroys the old one before making another.
    /// </summary>
    private fcEffectObject _scEffect;

    /// <summary>
    /// Set by the confirm box's OK and cleared by Show; while true, Event_Click returns at once.
    /// </summary>
    private bool _bStartAwakening = false;
    #endregion

    #region       property
    /// <summary>
    /// 각성화면을 보여주는 영웅의 정보
    /// </summary>
    public fcCharacterObject p_co { get { return _co; } }

    /// <summary>
    /// 각성목록 uiPanel
    /// </summary>
    public UnityEngine.GameObject p_goAwakeningList { get { return _goAwakeningList; } }

    /// <summary>
    /// 확인메시지박스
    /// </summary>
    public fcUIM_Hero_Awakening_ConfirmBox p_scConfirmBox { get { return _scConfirmBox; } }

    /// <summary>
    /// 각성이 시작되었는가. 다른버튼 연타 방지용.
    /// </summary>
    public bool p_bStartAwakening { get { return _bStartAwakening; } set { _bStartAwakening = value; } }
    #endregion


	// Use this for initialization
	void Awake () 
    {
        // The text list is given the scroll bar so the awakening skill text can scroll.
        fcSingleton<fcUIManager>.Instance.FindComponent<UITextList>(gameObject, @"AwakeningListPanel", ref _scTextList);
        fcSingleton<fcUIManager>.Instance.FindComponent<UIScrollBar>(gameObject, @"Scroll Bar", ref _scScroll);
        _scTextList.scrollBar = _scScroll;
        // Each registered button reports its object name to Event_Click, so these names must stay
        // in step with the constants.
        fcUIEventButtonClick.AddCompoent(gameObject, _strBtnBack, true, null);

        GameObject goObj = fcUIEventButtonClick.AddCompoent(gameObject,_strAwakenList,true,null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, fcSingleton<fcGameText>.Instance.GetText( @"UI_Label_Hero_Awakening_SkillList" ) );
       
        _goAwakeningList = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, @"AwakeningList" );

        // Info components are looked up as "Awaken1" to "Awaken3"; element i is filled later by
        // SetData with step index i.
        for (int i = 0; i < MAX_AWAKENING; i++)
        {
            fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Awakening_Info>(gameObject, @"Awaken" + (i+1).ToString(), ref _goAwakenInfo[i]);
        }


        for (int i = 0; i < MAX_MATERIAL; i++)
        {
            _goMaterialsInfo[i] = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strMaterialsiInfo + (i + 1));

            fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goMaterialsInfo[i], @"Count", ref _scMaterialCount[i]);
            fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goMaterialsInfo[i], @"Label", ref _scLabel[i]);
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goMaterialsInfo[i], @"Icon", ref _scMaterialsIcon[i]);

            // Only the first three slots get a press handler and a real icon from
            // GetAwakeningResourceIcon(1 to 3); slots 4 to 6 show the disabled sprite and get no
            // handler.
            if (i < MAX_AWAKENING)
            {
                fcUIEventButtonPressUP.AddCompoent(gameObject, _strMaterialsiInfo + (i + 1), true, null);

                _scMaterialsIcon[i].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon( i + 1 );
            }
            else
            {
                _scMaterialsIcon[i].spriteName = _strDisableIcon;
            }
            _scLabel[i].text = string.Empty;
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject,@"Title", fcSingleton<fcGameText>.Instance.GetText(@"HeroAwakening"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, @"Title", fcSingleton<fcGameText>.Instance.GetText(@"HeroAwakening"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, @"Label_Title", fcSingleton<fcGameText>.Instance.GetText(@"AwakeningSkillList"));
        
        // Each skill slot is a button "List1" to "List4", and its icon texture goes under that
        // slot's child "IconPosition1".
        for (int i = 0; i < MAX_SLOT; i++)
        {
            _goSkillList[i] = fcUIEventButtonClick.AddCompoent(gameObject, _strSelectList + (i+1), true, null);
            _goIcon[i] = fcSingleton<fcUIManager>.Instance.FindChild(_goSkillList[i], @"IconPosition1");
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, @"Carat", ref _scMyCarat);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, @"Gold", ref _scMyGold);

        _AwakeningTextList = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, @"AwakeningTextList");
        fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_Close, true, null);
        // The skill text list starts hidden and opens only from the skill list button.
        fcSingleton<fcUIManager>.Instance.SetActive(_AwakeningTextList, false);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Awakening_ConfirmBox>(gameObject, @"ConfirmMessageBoxUI", ref _scConfirmBox);

        fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_Help, true, null);
	}
	
	void Start () 
    {
		
	}


    /// <summary>
    /// Showing or hiding the screen always hides the confirm box and clears p_bStartAwakening, so
    /// buttons work again.
    /// </summary>
    public void Show(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
        p_scConfirmBox.Show(false);

        _bStartAwakening = false;
    }

    /// <summary>
    /// Must run before any click handler that reads _co. Each call re-fills every awakening step
    /// panel for the given hero.
    /// </summary>
    public void SetData(fcCharacterObject co)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_AwakeningTextList, false);
         
        _co = co;
        for( int i=0; i < MAX_AWAKENING; i++)
        {
            _goAwakenInfo[i].SetData(co, i);
        }
        // A nonzero m_ulHeroAwakeningNo equal to this hero's uid means the hero is waiting for a
        // skill choice, so the slot list replaces the hero info panel.
        if(fcSingleton<fcPlayerInfo>.Instance.m_ulHeroAwakeningNo == _co.p_iUid)
        {
            fcSingleton<fcUIManager>.Instance.SetActive( _goAwakeningList, true);
            fcUIManager.m_HeroUI.p_scHeroInfo.Show(false);

            //각성스킬정보.
            for (int i = 0; i < MAX_SLOT; i++)
            {
                // The previous icon is destroyed first so repeated SetData calls don't stack
                // textures in a slot.
                if (_goInstIcon[i] != null)
                {
                    Destroy(_goInstIcon[i]);
                }
                // Skill ids come from the player's awakening skill list; an id with no skill data
                // leaves the slot without an icon and with an empty label.
                fcDataInfoSkill info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(fcSingleton<fcPlayerInfo>.Instance.m_iHeroAwakeningSkillList[i], fcE_DATAINFO_TYPE.Skill);
                if (info != null)
                {
                    _goInstIcon[i] = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon[i], info.m_strIconName + @".png");
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSkillList[i],info.GetToolTip(co,false,true));
                }
                else
                {
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSkillList[i], string.Empty);
                }

            }
        }
        else
        {
            fcUIManager.m_HeroUI.p_scHeroInfo.Show(true);
            fcSingleton<fcUIManager>.Instance.SetActive( _goAwakeningList,false);
        }

        // Carat and gold are shown formatted by ConvertNumberToString.
        _scMyCarat.text = fcGAME_TYPE.ConvertNumberToString( fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat );
        _scMyGold.text = fcGAME_TYPE.ConvertNumberToString( fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold );

        // Slot 0 shows m_iTimeAttackCount and slots 1 and 2 show m_iMaterial[1] and [2]; for
        // example, m_iMaterial[1] = 5 gives "x 5". Slots 3 to 5 stay blank.
        _scMaterialCount[0].text = @"x " + fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackCount;
        _scMaterialCount[1].text = @"x " + fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[1];
        _scMaterialCount[2].text = @"x " + fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[2];

        _scMaterialCount[3].text = string.Empty;
        _scMaterialCount[4].text = string.Empty;
        _scMaterialCount[5].text = string.Empty;
    }

    private void Event_Click( string strName )
    {
        // Blocks every button while an awakening is running, so repeated presses don't start a
        // second one.
        if (_bStartAwakening)
        {
            return;
        }

        // Going back hides this screen and returns the hero UI to the Manage state with its
        // manager panel.
        if (strName == _strBtnBack)
        {
            Show(false);
            fcUIManager.m_HeroUI.p_scManagerPanel.Show(true);
            fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);
        }
        else if (strName == _strAwakenList)
        {
            fcUIManager.m_HeroUI.p_scHeroInfo.Show( false );
            fcSingleton<fcUIManager>.Instance.SetActive(_goAwakeningList,false);

            _scTextList.Clear();

            // Lists steps in order and stops at the first step above m_iAwakeningStep; with a step
            // value of 2 it lists headers and skills for steps 1 and 2 only.
            for (int i = 0; i < 3; i++)
            {
                if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAwakeningStep < (i + 1))
                {
                    break;
                }

                string strText = fcSingleton<fcGameText>.Instance.GetText(@"AwakeningStepSkillList");
                // The step header text takes the 1-based step number in place of {value}.
                strText = strText.Replace(@"{value}", (i+1).ToString());
                _scTextList.Add(strText);

                string[] strSkillList = _goAwakenInfo[i].p_strSkillList.ToArray();
                for (int k = 0; k < strSkillList.Length; k++)
                {
                    _scTextList.Add(strSkillList[k]);
                }
            }


            fcSingleton<fcUIManager>.Instance.SetActive(_AwakeningTextList, true);
        }
        else if (strName == _strBtn_Close)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_AwakeningTextList, false);

            // Closing the text list restores whichever panel SetData chose for this hero.
            if (fcSingleton<fcPlayerInfo>.Instance.m_ulHeroAwakeningNo == _co.p_iUid)
            {
                fcSingleton<fcUIManager>.Instance.SetActive(_goAwakeningList, true);
            }
            else
            {
                fcUIManager.m_HeroUI.p_scHeroInfo.Show(true);
            }
        }
        else if (strName == _strBtn_Help)
        {
            // Does nothing while a tooltip window is already open.
            if (fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow() == false)
            {
                const int _iAwakeingNeedLevel1 = 30;
                // The second required level is 30 plus m_iTranscendPlusMaxLevel; for example, 10
                // gives 40.
                int _iAwakeingNeedLevel2 = _iAwakeingNeedLevel1 + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel;
                string strToolTip = fcSingleton<fcGameText>.Instance.GetText("Help_Awakening");
                strToolTip = strToolTip.Replace(@"{Awakening1_Level}", _iAwakeingNeedLevel1.ToString());
                strToolTip = strToolTip.Replace(@"{Awakening2_Level}", _iAwakeingNeedLevel2.ToString());
                fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(strToolTip, fcSingleton<fcGameText>.Instance.GetText("Help_Awakening_TITLE"));
            }
        }
        else
        {
            for (int i = 0; i < MAX_SLOT; i++)
            {
                // A click on "List" plus n opens the confirm box for slot n-1, but only if that
                // slot's skill id has skill data.
                if (strName == _strSelectList + ( i + 1 ).ToString())
                {
                    fcDataInfoSkill Skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(fcSingleton<fcPlayerInfo>.Instance.m_iHeroAwakeningSkillList[i], fcE_DATAINFO_TYPE.Skill);
                    if (Skill != null)
                    {
                        p_scConfirmBox.Show(true);
                        p_scConfirmBox.SetData(Skill,_co,i);
                    }
                }
            }
        }


    }

    /// <summary>
    /// 각성할 영웅을 선택한다. 
    /// </summary>
    public void SetSelectHero(fcUIM_Hero_DragItemInfo hero)
    {
        // While any hero is recorded as awaiting an awakening skill choice, no other hero can be
        // selected; the player only gets a message.
        if (fcSingleton<fcPlayerInfo>.Instance.m_ulHeroAwakeningNo != 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(@"SelectAwakeningSkill2"), fcE_MESSAGEBOX_TYPE.OK, null);
            return;
        }

        // When CheckAwakening rejects the hero, nothing changes.
        if (!fcUIManager.m_HeroUI.CheckAwakening(hero.p_co))
        {
            return;
        }

        // The list item for the hero shown now (found by _co's uid) loses its selection mark
        // before the new hero is loaded.
        fcUIM_Hero_DragItemInfo co = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_co.p_iUid);
        if (co != null)
        {
            co.SetSelectHero(false);
        }

        // SetData runs first so _co points at the new hero; the drag panel's selection and the
        // hero info panel follow.
        SetData(hero.p_co);
        fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = hero;
        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(hero.p_info);
        hero.SetSelectHero(true);
    }




    void OnDisable()
    {
        // Hides the skill text list whenever the screen is disabled, so it doesn't reappear open
        // the next time.
        fcSingleton<fcUIManager>.Instance.SetActive(_AwakeningTextList, false);
    }

    public void CreateEffect(int iIndex)
    {
        // Replaces any effect still present, so only one plays at a time.
        if (_scEffect != null)
        {
            GameObject.Destroy(_scEffect.gameObject);
        }

        // iIndex picks an awakening step panel from 0 to 2; the effect is placed on that panel's
        // icon at z = -3.
        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIProvideCarat, _goAwakenInfo[iIndex].p_goIcon);
        _scEffect.gameObject.transform.localPosition = new Vector3(0, 0, -3);
    }

    public void DestroyEffect()
    {
        // The field still points at the destroyed effect afterwards; CreateEffect checks it again
        // the next time.
        if (_scEffect != null)
        {
            GameObject.Destroy(_scEffect.gameObject);
        }
    }

    /// <summary>
    /// 재료정보창에 마우스 버튼을 눌렀을때
    /// </summary>
    private void Event_MouseButtonPress( string strgoName )
    {
        // A pressed material slot n shows the text for "AwakeningMaterial_" plus n as a tooltip.
        for (int i = 0; i < MAX_MATERIAL; i++)
        {
            if (strgoName == _strMaterialsiInfo + (i + 1))
            {
                fcSingleton<fcUIManager>.Instance.ShowTooltip(fcSingleton<fcGameText>.Instance.GetText(@"AwakeningMaterial_" + (i + 1)));
                break;
            }
        }
    }


    /// <summary>
    /// 재료정보창에서 마우스 버튼을 땠을때
    /// </summary>
    private void Event_MouseButtonUp( string strGoName )
    {
        // Any release closes the tooltip, whichever object it came from.
        fcSingleton<fcUIManager>.Instance.CloseTooltip();
    }
}
