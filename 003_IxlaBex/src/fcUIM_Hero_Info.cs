/*
 * Drives the hero detail panel of the hero management screen. Awake finds and caches the labels,
 * sprites, icon slots and buttons under this object, clones the equip notify arrow, and gives the
 * preview camera a render texture. SetData takes a fcUIM_Main_Hero_Info, clears the panel, then
 * fills in name, grade, class, level cap, the gauge for the current scene part, skill and
 * awakening icons and buttons, and ends by calling Refresh, which redraws equipment icons and stat
 * lines. Event_MouseButtonPress, Event_MouseButtonUp and Event_Click receive an object name and
 * compare it with the name constants to open tooltips, the item disarm window, lock and leader
 * requests, or the item set swap. The 3D view loads the character model under a spawn point, spins
 * it in Update from drag input, and is torn down by the close button or OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//영웅 관리창 상태창.
public class fcUIM_Hero_Info : MonoBehaviour
{
    /// <summary>
    /// These name constants serve two purposes: Awake uses them to find child objects and register
    /// event components, and Event_Click and Event_MouseButtonPress match incoming names against
    /// them. Renaming a child object therefore means changing the constant too.
    /// </summary>
    private const string _strBtn_Lock   = "Btn_Lock";   //잠금 버튼. 영웅을 잠근다. 잠금된 영웅은 해고 못한다.
    private const string _strBtn_UnLock   = "Btn_UnLock";   //잠금해제 버튼. 영웅의 잠금을 푼다.
    private const string _strBtn_Reader = "Btn_Reader"; //리더 버튼. 리더를 변경한다.
    private const string _strBtn_3D = "Btn_3D"; //3D 버튼. 캐릭터 보기를 가능하게 해준다.
    /// <summary>
    /// The 3D close button is named "Btn_Close" and the plain close button "Btn_Close2".
    /// Event_Click tells them apart only by these names, so the two must stay different.
    /// </summary>
    private const string _strBtn_3DClose    = "Btn_Close";  //3DBtn_Close버튼. 3D View를 닫는다.
    private const string _strBtn_Close        =     "Btn_Close2";   //닫기
    private const string _Item1 = "Item1";  //장비1 이름
    private const string _Item2  = "Item2";//장비2 이름
    private const string _Item3 = "Item3"; //장비3 이름
    private const string _Skill1    = "Skill1"; //스킬1.
    private const string _Skill2    = "Skill2"; //스킬2.
    private const string _Skill3    = "Skill3"; //스킬3.
    private const string _Awakening1    = "Awakening1"; //각성스킬1.
    private const string _Awakening2    = "Awakening2"; //각성스킬2.
    private const string _Awakening3    = "Awakening3"; //각성스킬3.
    /// <summary>
    /// Awake looks up _Grade and _ClassType twice, filling both _scGradeIcon/_scGrade and
    /// _scClassIcon/_scClassType. It also registers press events on them, which
    /// Event_MouseButtonPress turns into the grade and class tooltips.
    /// </summary>
    private const string _Grade = "GradeIcon";      //등급 바탕
    private const string _ClassType = "ClassIcon"; //직업 , 리더보너스.
    /// <summary>
    /// These are the two item-set toggles, which pick m_iItemIndex 0 or 1. UpdateUI shows them only
    /// for Epic grade or higher when not in friend mode.
    /// </summary>
    private const string _CheckSkill1= "CheckSkill1";
    private const string _CheckSkill2 = "CheckSkill2";

    /// <summary>
    /// SetData copies the shown character's p_iUid here.
    /// </summary>
    public ulong                m_iHeroID;

    //-------------------------
    //--  일러스트
    //-------------------------
    private GameObject      _goHeroTex             = null;
    /// <summary>
    /// SetHeroTexture creates this transparent overlay texture under _goDummyHeroIcon.
    /// ClearHeroTexture does nothing while it is null.
    /// </summary>
    private GameObject _goCreateHeroTex             = null;
    /// <summary>
    /// This is the parent that SetHeroTexture creates the overlay texture under.
    /// </summary>
    private GameObject      _goDummyHeroIcon    = null;

    /// <summary>
    /// UpdateUI hides this marker first, then shows it again when IsDeckHero returns an index above
    /// -1 or IsPVPDeckHero is true.
    /// </summary>
    private GameObject _goHeroState                 = null;

    /// <summary>
    /// ShowTranscendBG shows this background when the hero's transcendence count is above zero.
    /// </summary>
    private GameObject      _goTranscendBg      = null;

    //-------------------------
    //--	기본 정보
    //-------------------------
    public GameObject       m_goCenter          = null;
    private UILabel         _scName             = null;     // 캐릭터 이름
    private GameObject      _goHeroIcon         = null;     // 캐릭터 아이콘
    private UILabel         _scStatusAttack     = null;     // 공격력
    private UILabel         _scStatusDefense    = null;     // 방어력
    private UILabel         _scStatusHP         = null;     // 체력
    private UILabel         _scStatusATKSpeed   = null;     // 공격속도
    private UILabel         _scStatusUpgradeSuccessPoint = null;    // 강화 포인트(설계도 강화 성공률에 영향을 준다.)
    private UILabel         _scUILevel          = null;    // 현재 레벨

    private UISprite        _scClassIcon        = null;     // 분류 아이콘
    private UISprite        _scGradeIcon        = null;     // 직급 아이콘
    private UISprite        _scNewHero          = null;     // 새로운 영웅
    private UISprite        _scReader           = null;     // 리더
    private UISprite        _scCardBG           = null;     // 카드 바탕
    private UISprite        _scMaster           = null;     // 마스터 표시
    private UISprite        _scAccessoryBG          = null; // 악세사리 바탕.
    /// <summary>
    /// ShowTranscendBG sets the sprite name to "UI_Numeral_" plus the transcendence count.
    /// </summary>
    private UISprite        _scTranscendCount = null;       //초월 횟수 Sprite.

    /// <summary>
    /// SetData hides this icon and the exp bar in the DarkDungeonAttack and DarkRaid scene parts.
    /// </summary>
    private UISprite        _spExpIcon      = null;         // 경험치 아이콘 스프라이트
    /// <summary>
    /// Below the level cap the fill is p_iExp / p_iMaxExp. At or above the cap it is forced to 1.
    /// </summary>
    private UISprite        _scExpGauge = null;             // Exp 게이지.

    //다크 던전 스태미너 게이지
    private UISprite _spVitalityGauge = null;          // 생명력 아이콘 스프라이트
    /// <summary>
    /// Awake sets this label once to the localized "Vitality" text. SetData only toggles whether it
    /// is visible.
    /// </summary>
    private UILabel _lbVitalLabel = null;               //생명력 텍스트
    /// <summary>
    /// In DarkDungeonAttack this shows the vitality number followed by "%". In DarkRaid, Update
    /// rewrites it every frame with the resurrection time or the attendance count.
    /// </summary>
    private UILabel _lbVitalPercent = null;             //생명력 퍼센트

    //-------------------------
    //--    장비및 각성.
    //-------------------------
    //장비.
    private GameObject      _goItem1                = null;
    /// <summary>
    /// Each _goItemInstN holds the texture that SetItemSkillData created under _goItemN. The field
    /// is passed by ref, so the old instance is destroyed and the field then points at the new one,
    /// or at the destroyed object when the key is -1.
    /// </summary>
    private GameObject      _goItemInst1            = null;
    private GameObject      _goItem2                = null;
    private GameObject      _goItemInst2            = null;
    private GameObject      _goItem3                = null;
    private GameObject      _goItemInst3            = null;

    //각성 스킬.
    private UISprite[]      _scAwakeningBG          = new UISprite[3];

    //-------------------------
    //--	스킬창①
    //-------------------------
    private GameObject      _goSkill3BG             = null;
    /// <summary>
    /// Slots 0 to 2 match the children Skill1 to Skill3. Their created icon textures live in
    /// _goSkillIconInst at the same index.
    /// </summary>
    private GameObject[]    _goSkillIcon            = new GameObject[3];
    private GameObject[]    _goSkillIconInst        = new GameObject[3];
    /// <summary>
    /// Slots 0 to 2 match the children Awakening1 to Awakening3, filled from
    /// p_CharacterData.m_AwakeningSkill at the same index.
    /// </summary>
    private GameObject[] _goAwakeningIcon = new GameObject[3];
    private GameObject[] _goAwakeningIconInst = new GameObject[3];

    //-------------------------
    //--	버튼 모드
    //-------------------------
    private GameObject _goBtnLock = null; // 아군 캐릭잠금 버튼.
    /// <summary>
    /// SetLockButton shows the unlock button when its argument is false and the lock button when it
    /// is true, so only one of the two is shown at a time.
    /// </summary>
    private GameObject _goBtnUnLock = null; // 아군 캐릭잠금해제 버튼.
    private GameObject _goBtnReader = null; // 아군 캐릭리더 버튼.
    private GameObject _goBtn3D = null; // 아군 캐릭터 보는 뷰 버튼.
    /// <summary>
    /// Hidden in Awake. SetData turns it on only in the Expedition scene part, where Event_Click
    /// uses it to return to the expedition list.
    /// </summary>
    private GameObject _goBtnClose = null; // Close 

    //-------------------------
    //--	등급, 분류 정보
    //-------------------------
    private UISprite        _scGrade                = null;     // 등급
    /// <summary>
    /// Found with the same name as _scClassIcon, so both fields refer to the ClassIcon sprite.
    /// </summary>
    private UISprite        _scClassType            = null;     // 분류

    //-------------------------
    //--	캐릭터 데이터 저장
    //-------------------------
    private fcCharacterObject _co = null;

    //-------------------------
    //--	장비 관리 오픈 관련
    //-------------------------
    private int[]           _iSkillKey              = new int[3];    // 아이콘 정보 리스트 체크에 사용


    //-------------------------
    //--	장착 화살표 관련
    //-------------------------
    private GameObject      _goEquipArrowParent     = null;
    /// <summary>
    /// While an inventory item is selected, ShowEqutpItemArrow moves this arrow's parent next to
    /// the equip button. When nothing is selected, it moves it back under _goEquipArrowParent.
    /// </summary>
    private UISprite        _scEquipArrow           = null;
    /// <summary>
    /// This is the clone of the arrow made in Awake. ShowEqutpItemArrow places it over the item
    /// slot that matches the selected item's type.
    /// </summary>
    private UISprite        _scEquipArrowSlot           = null;

    //-------------------------
    //--	외부 윈도우 오픈
    //-------------------------
    private fcUIM_Main_Hero_Info _info = null;

    //-------------------------
    //--	장비창 현재 데이터
    //-------------------------
    private int[]           _itemList               = new int[3]; // 현재 들고 있는 아이템 정보

    /// <summary>
    /// Awake and UpdateUI start these toggles hidden. Event_Click resets their value when a swap is
    /// refused.
    /// </summary>
    private UIToggle        _scChkSkill1            = null;
    private UIToggle        _scChkSkill2            = null;

    //-------------------------
    //--	등급 이펙트
    //-------------------------
    private fcEffectObject  _eo                     = null;

    //-------------------------
    //--	클래스 이펙트
    //-------------------------
    private fcEffectObject  _classEffect            = null;

    //-------------------------
    //--	캐릭터 표시
    //-------------------------
    private bool _PrevCharcter = false;                  //보고 있으면 true
    /// <summary>
    /// The character model is loaded as a child of this object, and Update rotates it from drag
    /// input. PrevCharcter destroys all of its children before loading a new model.
    /// </summary>
    private GameObject      _goSpawn                = null;         // 캐릭터 스폰되는 오브젝트
    /// <summary>
    /// This parent holds the spawn point and the preview camera. PrevCharcter activates it.
    /// </summary>
    private GameObject      _goSpawnParent          = null;         // 캐릭터 스폰되는 오브젝트
    /// <summary>
    /// Awake uses this object's localScale x and y, truncated to int, as the render texture size.
    /// PrevCharcter creates the viewer texture under it.
    /// </summary>
    private GameObject      _goViewer               = null;         // 캐릭터 비추는 오브젝트
    /// <summary>
    /// This UITexture shows the camera's render texture. PrevCharcter recreates it each time, and
    /// DestroyHero destroys it.
    /// </summary>
    private GameObject      _goInstViewer           = null;     // 캐릭터 비추는 오브젝트, 인스턴스
    /// <summary>
    /// PrevCharcter and DestroyHero swap the visibility of the 3D group and the HeroInfo group, so
    /// only one of them shows at a time.
    /// </summary>
    private GameObject      _goViewrGroup           = null;
    private GameObject      _goHeroInfoGroup        = null;
    /// <summary>
    /// Awake finds this camera once under _goSpawnParent, leaves it inactive, and points it at a
    /// new RenderTexture.
    /// </summary>
    private Camera          _Camera                 = null;
    /// <summary>
    /// This is the model returned by LoadCharacter. Transcend and grade effects are parented to it.
    /// </summary>
    private GameObject _goHero = null;		// 생성된 캐릭터

    /// <summary>
    /// OnDrag sets the per-frame spin angle. Update eases it toward zero and stops rotating once
    /// its absolute value is 0.01 or less.
    /// </summary>
    float                   _fDelta                 = 0;

    //-------------------------
    //--    영웅 리스트 공통 색상
    //-------------------------
    static Color _ItemColor = new Color(1f, 1f, 1f);
    /// <summary>
    /// These are the dark variants that SetBGColor uses for an unselected card. The plain colors
    /// mark a selected card, with the friend colors used in friend mode.
    /// </summary>
    static Color _ItemColorDark = new Color(167 / 255.0f, 169 / 255.0f, 171 / 255.0f);
    static Color _FriendItemColor = new Color(169 / 255.0f, 219 / 255.0f, 1f);
    static Color _FriendItemColorDark = new Color(78 / 255.0f, 148 / 255.0f, 198 / 255.0f);

    /// <summary>
    /// 요청할 잠금 상태.
    /// </summary>
    private bool _bLock = false;
    /// <summary>
    /// This is one less than the depth of the 3D close button's Background sprite. The viewer
    /// texture is drawn at this depth.
    /// </summary>
    private int _3DCloseDepth;

    /// <summary>
    /// SetData assigns this, and UpdateUI and ShowDescSkillItem read it. Setting it from outside
    /// does not redraw the panel until Refresh is called.
    /// </summary>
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

    /// <summary>
    /// 상태,설계도,아이템 교체 창.
    /// </summary>
    public fcUIM_Main_Hero_Info p_info
    {
        get
        {
            return this._info;
        }
    }

    ///.............................................
    ///..  초기화
    ///.............................................
    void    Awake( )
    {
        // The preview hierarchy lives outside this panel, so it is found with a scene-wide search
        // for the object named "Preview".
        GameObject      goPreview                   = GameObject.Find( "Preview");
        _goSpawnParent                              = fcUIManager.Instance.FindChild(goPreview, "CharacterPreview" );
        _goSpawn                                    = fcUIManager.Instance.FindChild( _goSpawnParent, "3DSpawn" );   // 캐릭터가 스폰되는 곳
        // The viewer is looked up before the camera block below, which reads its scale to size the
        // render texture.
        _goViewer                                   = fcUIManager.Instance.FindChild( this.gameObject, "Viewer" ); // 캐릭터를 비춰줄 곳을 체크해 둔다

        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Name",                     ref this._scName );
        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Status_Attack",            ref this._scStatusAttack );
        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Status_Defence",           ref this._scStatusDefense );
        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Status_HP",                ref this._scStatusHP );
        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Status_ATKSpeed",          ref this._scStatusATKSpeed ); 
        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Status_UpgradeSuccessPoint", ref this._scStatusUpgradeSuccessPoint );
        fcUIManager.Instance.FindComponent<UILabel>( this.gameObject,		    "Status_Level",             ref this._scUILevel );
       
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,           "ExpIcon",                  ref this._spExpIcon);
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,           "EXPBar",                   ref this._scExpGauge);

        //다크 던전 생존력 UI
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject, "VitalityBar", ref this._spVitalityGauge);
        fcUIManager.Instance.FindComponent<UILabel>(this.gameObject, "VitalLabel", ref this._lbVitalLabel);
        fcUIManager.Instance.FindComponent<UILabel>(this.gameObject, "VitalPercentLabel", ref this._lbVitalPercent);

        //레이드 출격 숫자는 사용안함.
        _lbVitalPercent.text = string.Empty;
        _lbVitalLabel.text = fcGameText.Instance.GetText("Vitality");

        
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,		    _ClassType,                 ref this._scClassIcon );
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,		    _Grade,                     ref this._scGradeIcon );
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,		    "NewHero",                  ref this._scNewHero );
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,		    "Reader",                   ref this._scReader );
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,		    "HeroCardBG",               ref this._scCardBG );
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,            "Master",                   ref this._scMaster);
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,           "AccessoryBG",              ref this._scAccessoryBG);
        // The accessory background starts hidden. SetData shows it only when the hero's grade is
        // Rare or higher.
        fcUIManager.Instance.SetActive(_scAccessoryBG.gameObject, false);

        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject,		    "TranscendCount",           ref this._scTranscendCount );
        fcUIManager.Instance.FindComponent<UIToggle>( this.gameObject,		    _CheckSkill1,               ref this._scChkSkill1);
        fcUIManager.Instance.FindComponent<UIToggle>( this.gameObject,		    _CheckSkill2,               ref this._scChkSkill2);

        // The toggles start hidden and are shown later only by UpdateUI.
        if (_scChkSkill1 != null)
	        fcUIManager.Instance.SetActive( _scChkSkill1.gameObject, false );

        if (_scChkSkill2 != null)
	        fcUIManager.Instance.SetActive( _scChkSkill2.gameObject, false );

        this._goHeroIcon                            = fcUIManager.Instance.FindChild( this.gameObject, "HeroIcon" );
        this._goDummyHeroIcon                       = fcUIManager.Instance.FindChild( this.gameObject, "DummyHeroIcon" );
        _goHeroState                                = fcUIManager.Instance.FindChild( this.gameObject, "State" );
        
        _goTranscendBg                              = fcUIManager.Instance.FindChild( this.gameObject, "HeroTranscend" );

        // m_goCenter is public so that other code can reach the panel's Center object.
        this.m_goCenter                             = fcUIManager.Instance.FindChild( this.gameObject, "Center" );

		// 장비.
        this._goItem1                               = fcUIManager.Instance.FindChild( this.gameObject, _Item1 );
        this._goItem2                               = fcUIManager.Instance.FindChild( this.gameObject, _Item2 );
        this._goItem3                               = fcUIManager.Instance.FindChild( this.gameObject, _Item3 );

		// 스킬.
        this._goSkillIcon[0]                        = fcUIManager.Instance.FindChild( this.gameObject, _Skill1 );
        this._goSkillIcon[1]                        = fcUIManager.Instance.FindChild( this.gameObject, _Skill2 );
        this._goSkillIcon[2]                        = fcUIManager.Instance.FindChild( this.gameObject, _Skill3 );
        
        //각성.
        _goAwakeningIcon[0] = fcUIManager.Instance.FindChild(this.gameObject, _Awakening1);
        _goAwakeningIcon[1] = fcUIManager.Instance.FindChild(this.gameObject, _Awakening2);
        _goAwakeningIcon[2] = fcUIManager.Instance.FindChild(this.gameObject, _Awakening3);
        
        //-------------------------
        //--	등급, 분류 정보
        //-------------------------
        fcUIManager.Instance.FindComponent<UISprite>( this.gameObject,		    _Grade,                     ref this._scGrade);
        fcUIManager.Instance.FindComponent<UISprite>( this.gameObject,		    _ClassType,                 ref this._scClassType );

        //-------------------------
        //--	장착 화살표 정보
        //-------------------------
        fcUIManager.Instance.FindComponent<UISprite>( this.gameObject,		    "NotifyArrow",              ref this._scEquipArrow );	// 장비 아이템이 부족할 시 뜨는 Notify Arrow Sprite
        // This is the container two levels above the arrow sprite. ShowEqutpItemArrow re-parents
        // the arrow back here when no inventory item is selected.
        _goEquipArrowParent = _scEquipArrow.transform.parent.gameObject.transform.parent.gameObject;

        // The arrow's parent is cloned so that the equip slot has its own arrow. The clone and its
        // sprite get the "EquipSlot" suffix so both can be told apart by name.
        GameObject goArrow  = GameObject.Instantiate( _scEquipArrow.transform.parent.gameObject ) as GameObject;
        fcUIManager.Instance.ChangeParent( goArrow, _goEquipArrowParent );
        goArrow.name = _scEquipArrow.transform.parent.gameObject.name + "EquipSlot";
        fcUIManager.Instance.FindComponent<UISprite>(goArrow, "NotifyArrow", ref this._scEquipArrowSlot);	// 장비 아이템이 부족할 시 뜨는 Notify Arrow Sprite
        _scEquipArrowSlot.name = _scEquipArrow.name + "EquipSlot";

        // Both arrow parents are reset to unit scale, since the clone may not keep the scale of
        // its original.
        Vector3 vAnglSet = new Vector3( 1f, 1f, 1f );
        _scEquipArrow.transform.parent.gameObject.transform.localScale = vAnglSet;
        _scEquipArrowSlot.transform.parent.gameObject.transform.localScale = vAnglSet;

        // Both arrows start hidden and appear only through ShowEqutpItemArrow.
        fcUIManager.Instance.SetActive( _scEquipArrow.gameObject, false );
        fcUIManager.Instance.SetActive( _scEquipArrowSlot.gameObject, false );

        //-------------------------
        //--	각각의 아이템 이벤트 전달자
        //-------------------------
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _Item1,     true, null );
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _Item2,     true, null );
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _Item3,     true, null );
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _Skill1,    true, null );
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _Skill2,    true, null );
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _Skill3,    true, null );
        fcUIEventButtonPressUP.AddCompoent(this.gameObject, _Awakening1, true, null);
        fcUIEventButtonPressUP.AddCompoent(this.gameObject, _Awakening2, true, null);
        fcUIEventButtonPressUP.AddCompoent(this.gameObject, _Awakening3, true, null);
        fcUIEventButtonPressUP.AddCompoent(this.gameObject, _Grade, true, null);
        fcUIEventButtonPressUP.AddCompoent( this.gameObject,    _ClassType, true, null );

        fcUIEventButtonClick.AddCompoent(this.gameObject, _CheckSkill1, true, null);
        fcUIEventButtonClick.AddCompoent(this.gameObject, _CheckSkill2, true, null);

        this._goBtnLock     = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBtn_Lock, true, null);
        this._goBtnUnLock   = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBtn_UnLock, true, null);
        this._goBtnReader   = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBtn_Reader, true, null);
        this._goBtn3D       = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBtn_3D, true, null);

        // The 3D close button itself is not stored. Only its Background child's sprite depth is
        // read, so the viewer texture can be drawn one step below it.
        GameObject BackGround = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBtn_3DClose, true, null);
        BackGround = fcUIManager.Instance.FindChild(BackGround, "Background");
        UISprite BackBaGroundSprite = BackGround.GetComponent<UISprite>();
        // For example, a Background depth of 10 gives the viewer texture depth 9.
        _3DCloseDepth = BackBaGroundSprite.depth - 1;
        _goBtnClose = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBtn_Close, true, null);
        // The close button stays hidden until SetData enters the Expedition scene part. Its label
        // text is localized here.
        fcUIManager.Instance.SetActive(_goBtnClose, false);
        fcUIManager.Instance.SetUILabel(_goBtnClose, "Label", fcGameText.Instance.GetText("UI_Label_Event_Close") );

        fcUIManager.Instance.SetUILabel(this.gameObject, "SkillLabel", fcGameText.Instance.GetText("UI_Label_HeroItem_Skill"));
        fcUIManager.Instance.SetUILabel(this.gameObject, "ItemLabel", fcGameText.Instance.GetText("UI_Label_HeroItem_Item"));
        fcUIManager.Instance.SetUILabel(this.gameObject, "AwakeningLabel", fcGameText.Instance.GetText("UI_Label_Hero_Awakening_Skill"));

        // Each stat label is scaled by the UI_HEROLIST_STATE font size, computed from the attack
        // label's current scale.
        _scStatusAttack.transform.localScale            = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
        _scStatusDefense.transform.localScale           = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
        _scStatusATKSpeed.transform.localScale          = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
        _scStatusUpgradeSuccessPoint.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
        _scUILevel.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale);

        //-------------------------
        //--	스킬A BG.
        //-------------------------
        _goSkill3BG = fcUIManager.Instance.FindChild(this.gameObject, "SkillBG3");
        fcUIManager.Instance.SetActive(_goSkill3BG, false);

        // The render texture is created once per component. For example, a viewer scale of 512 by
        // 512 gives a 512x512 texture with an 8-bit depth buffer.
        if( this._Camera == null )
        {
            fcUIManager.Instance.FindComponent<Camera>(_goSpawnParent, "HeroListCamera", ref this._Camera );

            fcUIManager.Instance.SetActive( _Camera.gameObject, false );
            this._Camera.targetTexture  = new RenderTexture( (int)_goViewer.transform.localScale.x, (int)_goViewer.transform.localScale.y, 8 );
            _Camera.targetTexture.name  = "HeroList_TargetTexture";
        }

        // The 3D info group starts hidden, and PrevCharcter turns it on.
        _goViewrGroup       = fcUIManager.Instance.FindChild( this.gameObject, "3DInfo" );
        fcUIManager.Instance.SetActive( _goViewrGroup, false );
        _goHeroInfoGroup    = fcUIManager.Instance.FindChild( this.gameObject, "HeroInfo" );  // 영웅 상세릚 표시하는 그룹

        //각성 스킬.
        for (int i = 0; i < 3; i++)
        {
            // Finds the sprites "AwakeningBG1" to "AwakeningBG3" and hides them. SetData later
            // shows only as many as the awakening step allows.
            fcUIManager.Instance.FindComponent<UISprite>(this.gameObject, "AwakeningBG"+(i+1).ToString(), ref this._scAwakeningBG[i] );
            fcUIManager.Instance.SetActive(_scAwakeningBG[i].gameObject, false);
        }
    }

    /// <summary>
    /// Start does no work; all lookups are done in Awake.
    /// </summary>
    public void Start( )
    {
    }

    ///.............................................
    ///..  캐릭터 리스트 보유 캐릭터를 출력한다.
    ///.............................................
    public void SetData( fcUIM_Main_Hero_Info heroinfo )
    {
        // _info is stored even when null and is exposed through p_info.
        _info = heroinfo;

        // The previous hero icon texture is destroyed before any new one is made, so icons do not
        // pile up across calls.
        if( _goHeroTex != null )
	        Destroy( _goHeroTex );

        // Without a hero object the panel is only cleared, and it is not shown here.
        if( heroinfo == null  ||  heroinfo.m_co == null)
	        _Clear();
        else
        {
            fcCharacterObject co        = heroinfo.m_co;
            this._co                    = co;

            // The panel is shown before _Clear so that every step below runs on an active
            // hierarchy.
            fcUIManager.Instance.ShowUI( this.gameObject, true );

            // _Clear empties the texts and icons and resets _itemList to -1, so Refresh redraws
            // all three item slots.
            _Clear();

            m_iHeroID                   = _co.p_iUid;
            _scName.color               = fcGAME_TYPE.GetColor( _co.p_CharacterData.m_CharacterData.m_eGradeType );
            // The icon texture is built from p_StrIconTexture plus ".png" and drawn at depth 1,
            // above the depth-0 overlay that SetHeroTexture adds.
            _goHeroTex                  = fcUIManager.Instance.CreateTexture( _goHeroIcon, _co.p_StrIconTexture + ".png" );
            UITexture ut                = _goHeroTex.GetComponent<UITexture>( );
            ut.depth                    = 1;

            // The class icon and grade icon sprite names come from the hero's class type and
            // grade.
            _scClassIcon.spriteName     = fcUIManager.m_HeroUI.GetClassIcon( _co.p_eClassType );
            _scGradeIcon.spriteName     = fcGAME_TYPE.GetGradeSpritename( _co.p_CharacterData.m_CharacterData.m_eGradeType );

            //생존력 게이지
            //던전의 경우에만 표시.
            if(fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack)
            {
                // Dark dungeon attack replaces the exp bar with the vitality gauge. A vitality
                // rate of 0.75 fills three quarters of the bar, and a vitality value of 75 shows
                // as "75%".
                _spExpIcon.gameObject.SetActive(false);
                _scExpGauge.gameObject.SetActive(false);

                _spVitalityGauge.gameObject.SetActive(true);
                _lbVitalLabel.gameObject.SetActive(true);
                _lbVitalPercent.gameObject.SetActive(true);
                _spVitalityGauge.fillAmount = _co.p_fDarkDungeonVitalityRate;
                _lbVitalPercent.text = _co.p_iDarkDungeonVitality.ToString() + "%";
            }
            //레이드.
            else if(fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid)                
            {
                // Dark raid shows only the percent label, left blank here. Update fills it every
                // frame.
                _spExpIcon.gameObject.SetActive(false);
                _scExpGauge.gameObject.SetActive(false);
                _spVitalityGauge.gameObject.SetActive(false);
                _lbVitalLabel.gameObject.SetActive(false);
                _lbVitalPercent.gameObject.SetActive(true);
                _lbVitalPercent.text = string.Empty;
            }
            else
            {
                // Every other scene part shows the exp icon and bar and hides the vitality
                // widgets.
                _spExpIcon.gameObject.SetActive(true);
                _scExpGauge.gameObject.SetActive(true);
                _spVitalityGauge.gameObject.SetActive(false);
                _lbVitalLabel.gameObject.SetActive(false);
                _lbVitalPercent.gameObject.SetActive(false);
            }

            //악세사리 표시
            //고급 이상.
            fcUIManager.Instance.SetActive(_scAccessoryBG.gameObject, _co.p_eGrade >= fcE_GRADE_TYPE.Rare ? true : false);

            // The level label is built from "HeroLevelDP", with {n} replaced by the level cap. For
            // example, m_iTranscendPlusMaxLevel 5 and transcendence 2 give 30 + 10 = 40. UpdateUI
            // uses the same cap for the exp bar.
            _scUILevel.text = fcGameText.Instance.GetText("HeroLevelDP");
            int iCurTranseMax = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel * _co.p_iTranscendence;
            _scUILevel.text = _scUILevel.text.Replace("{n}", (30 + iCurTranseMax).ToString());

            //마스터 보너스 표시.
            if (fcPlayerInfo.Instance.p_HeroCollection[_co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag == 2 &&
                fcUIManager.m_VisitUI.p_bFriendMode == false)
            {
                // The master mark needs a collection flag of 2 and not friend mode. The collection
                // is indexed by m_iPlayerIndex - 1, so that index must be at least 1.
                fcUIManager.Instance.SetActive( this._scMaster.gameObject, true);
            }
            else
            {
                fcUIManager.Instance.SetActive( this._scMaster.gameObject, false);
            }

            // Skill and awakening slots are reset to key -1 first, so any slot the loops below do
            // not reach stays empty and unclickable.
            _ClearSkill( );

            {
                // 스킬 체크
                int     iSelect = 0;
                // Skills fill slots in list order, and iSelect indexes arrays of three.
                // p_SkillList must therefore hold at most three entries.
                foreach( fcDataInfoSkill infoSkill in _co.p_SkillList )
                {
                    SetItemSkillData(_goSkillIcon[iSelect], ref _goSkillIconInst[iSelect], infoSkill.m_iKey, false );
                    // _iSkillKey keeps the shown key per slot, so Event_MouseButtonPress can open
                    // the matching skill tooltip later.
                    _iSkillKey[iSelect] = infoSkill.m_iKey;
                    ++iSelect;
                }

                //각성 스킬 체크.
                for (int i = 0; i < 3; ++i)
                {
                    // A null awakening skill is passed as -1, which leaves the slot without an
                    // icon and with its collider disabled.
                    SetItemSkillData(_goAwakeningIcon[i], ref _goAwakeningIconInst[i], (co.p_CharacterData.m_AwakeningSkill[i] == null) ? -1 : co.p_CharacterData.m_AwakeningSkill[i].m_iKey, false);
                }

                // 스킬이 없는 스킬칸은 갯수 카운팅 스킵
                for (int i = iSelect; i < 3; ++i)
                {
                    _iSkillKey[iSelect] = -1;
                }
            }

            // Both arrows are hidden first. ShowEqutpItemArrow then shows them again only if an
            // inventory item is currently selected.
            fcUIManager.Instance.SetActive( this._scEquipArrow.gameObject, false );
	        fcUIManager.Instance.SetActive( this._scEquipArrowSlot.gameObject, false);
            ShowEqutpItemArrow( true );

            _scNewHero.gameObject.SetActive( _co.m_bNewHero );

            // ShowSelectMark(false) applies the dark card color. The branch below then sets the
            // light color for normal or friend mode, so the light color is what remains.
            ShowSelectMark( false );

            if (fcUIManager.m_VisitUI.p_bFriendMode == false)
            {
                _scCardBG.color = _ItemColor;
            }
            else
            {
                _scCardBG.color = _FriendItemColor;
            }

            // Shows the transcend background and numeral when the hero has been transcended at
            // least once.
            ShowTranscendBG(true);

            // Refresh runs only because _co was set above, and it goes on to UpdateUI.
            Refresh();  // 장비 정보 갱신

            // If the 3D preview is open, the model is rebuilt for the newly selected hero.
            if (_PrevCharcter)
                PrevCharcter();

            // Expedition hides the lock and leader buttons and shows the close button. The other
            // listed parts show the lock button matching m_bLock plus the leader button. Scene
            // parts not listed leave the buttons as they were.
            switch (fcUIManager.m_HeroUI.p_scenePart)
            {
                case fcE_HERO_PART.List:
                    {
                        this.SetLockButton(_co.p_CharacterData.m_bLock);
                        fcUIManager.Instance.SetActive(_goBtnReader, true);
                        fcUIManager.Instance.SetActive(_goBtnClose, false);

                        break;
                    }

                case fcE_HERO_PART.Expedition:
                    {
                        fcUIManager.Instance.SetActive(this._goBtnUnLock, false);
                        fcUIManager.Instance.SetActive(this._goBtnLock, false);
                        fcUIManager.Instance.SetActive(this._goBtnReader, false);
                        fcUIManager.Instance.SetActive(this._goBtnClose, true);

                        break;
                    }
                case fcE_HERO_PART.DarkDungeonAttack:
                    {
                        this.SetLockButton(_co.p_CharacterData.m_bLock);
                        fcUIManager.Instance.SetActive(_goBtnReader, true);
                        fcUIManager.Instance.SetActive(_goBtnClose, false);                     

                        break;
                    }
                case fcE_HERO_PART.DarkDungeonDefense:
                    {
                        this.SetLockButton(_co.p_CharacterData.m_bLock);
                        fcUIManager.Instance.SetActive(_goBtnReader, true);
                        fcUIManager.Instance.SetActive(_goBtnClose, false);

                        break;
                    }
                case fcE_HERO_PART.DarkRaid:
                    {
                        this.SetLockButton(_co.p_CharacterData.m_bLock);
                        fcUIManager.Instance.SetActive(_goBtnReader, true);
                        fcUIManager.Instance.SetActive(_goBtnClose, false);

                        break;
                    }
            }

            //각성 스킬.
            for (int i = 0; i < 3; i++)
            {
                // Only the first m_iAwakeningStep background slots are shown. For example, a step
                // of 2 shows slots 0 and 1 and hides slot 2. Heroes below Epic grade get the
                // "DisableSlot" sprite in those slots.
                if (i < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAwakeningStep)
                {
                    //비활성.
                    if (co.p_eGrade < fcE_GRADE_TYPE.Epic)
                        _scAwakeningBG[i].spriteName = "DisableSlot";
                    else
                        _scAwakeningBG[i].spriteName = "UI_FrameBG";

                    fcUIManager.Instance.SetActive(_scAwakeningBG[i].gameObject, true);
                }
                else
                {
                    fcUIManager.Instance.SetActive(_scAwakeningBG[i].gameObject, false);
                }
            }

            // When the deck panel is open, it is told to select the same hero so the two views
            // stay in step.
            if(fcUIManager.m_HeroUI.p_scDeckPanel.gameObject.activeInHierarchy)
            {
                fcUIManager.m_HeroUI.p_scDeckPanel.SelectHero(_co);
            }
        }
    }

    ///.............................................
    /// ..  초월단계 초월 영웅을 보여줍니다.
    ///.............................................
    public void ShowTranscendBG( bool bShow )
    {
        // Without a hero, neither the background nor the numeral is touched.
        if( _co == null )
        {
	        return;
        }

        if( bShow )
        {
	        // A count of 3, for example, shows the background and the sprite "UI_Numeral_3". A
	        // count of 0 hides both.
	        if( 0 < _co.p_iTranscendence )
	        {
                fcUIManager.Instance.SetActive( _goTranscendBg, true );
                fcUIManager.Instance.SetActive(_scTranscendCount.gameObject, true);
                _scTranscendCount.spriteName = "UI_Numeral_" + _co.p_iTranscendence.ToString();
	        }
	        else
	        {
                fcUIManager.Instance.SetActive( _goTranscendBg, false );
                fcUIManager.Instance.SetActive(_scTranscendCount.gameObject, false);
	        }
        }
        else
        {
            // Hiding also turns off SkillBG3, which the show branch never turns on.
            fcUIManager.Instance.SetActive( _goTranscendBg, false );
            fcUIManager.Instance.SetActive(_scTranscendCount.gameObject, false);
            fcUIManager.Instance.SetActive( this._goSkill3BG, false );
        }
    }

    // 장비 또는 스킬 정보 채우기
    void SetItemSkillData(GameObject goIcon, ref GameObject goIconInst, int iKey, bool bItem)   
    {
        // The previous instance is removed first, so each slot holds at most one icon texture.
        Destroy( goIconInst );

        // Key -1 turns off the slot's collider so presses no longer reach it, and no texture is
        // made. Every slot object must carry a Collider.
        if( iKey == -1 )
        {
	        goIcon.GetComponent<Collider>( ).enabled = false;
        }
        else
        {
	        string      strPath     = string.Empty;
	        goIcon.GetComponent<Collider>( ).enabled = true;

            // Items use their data grade for the grade effect. Normal is used when the item data
            // is missing.
            fcE_GRADE_TYPE gradeType = fcE_GRADE_TYPE.Normal;

	        if( bItem )
	        {
		        fcDataInfoItem      infoItem    = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( iKey, fcE_DATAINFO_TYPE.Item );
		        if( infoItem != null )
		        {
			        strPath     = infoItem.m_strIconName + ".png";
                    gradeType = infoItem.m_eGradeType;
		        }
	        }
	        else
	        {
		        fcDataInfoSkill     infoSkill    = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( iKey, fcE_DATAINFO_TYPE.Skill );
		        if( infoSkill != null )
			        strPath     = infoSkill.m_strIconName + ".png";
	        }

	        // The texture is named "Icon" so that ClearHeroTexture's sweep skips it. Depth 6 draws
	        // it above the card art.
	        goIconInst = fcUIManager.Instance.CreateTexture( goIcon , strPath);
	        goIconInst.name = "Icon";
	        UITexture ut = goIconInst.GetComponent<UITexture>( );
	        ut.depth = 6;

            if (bItem)
            {
                // Only item icons get a grade effect; skill icons do not.
                fcUIManager.Instance.CreateUIEffectItemGrade(gradeType, goIconInst);
            }
        }
    }

    /// <summary>
    /// For example, ("Attack", 120, 15) gives "Attack : 120[009900](+15)", where [009900] is an
    /// NGUI color tag. An iAddState of 0 or less gives just "Attack : 120".
    /// </summary>
    string _makeStateString( string strState, int iState, int iAddState )
    {
        return strState + " : " + iState.ToString( ) + ( 0 < iAddState ? "[009900](+" + iAddState.ToString( ) + ")" : string.Empty );
    }

    /// <summary>
    /// Sets all three skill and all three awakening slots to key -1 and marks every _iSkillKey as
    /// -1.
    /// </summary>
    void _ClearSkill( )
    {
        // 스킬 체크
        for( int iSelect = 0 ; iSelect < 3 ; ++iSelect )
        {
	        SetItemSkillData( _goSkillIcon[iSelect], ref _goSkillIconInst[iSelect], -1, false );
	        _iSkillKey[iSelect] = -1;
        }

        //각성 스킬 체크.
        for (int i = 0; i < 3; ++i)
        {
            SetItemSkillData(_goAwakeningIcon[i], ref _goAwakeningIconInst[i], -1, false);
        }

    }

    ///.............................................
    ///..  초기화
    ///.............................................
    void    OnEnable( )
    {
    }

    /// <summary>
    /// Blanks the text labels, empties every item, skill and awakening slot, hides the toggles and
    /// new-hero mark, and resets _itemList. The toggles are used without null checks here, so they
    /// must exist.
    /// </summary>
    void    _Clear( )
    {
        _scName.text                    = string.Empty;
        _scStatusAttack.text            = string.Empty;
        _scStatusDefense.text           = string.Empty;
        _scStatusHP.text                = string.Empty;
        _scStatusATKSpeed.text          = string.Empty;
        _scStatusUpgradeSuccessPoint.text = string.Empty;
        _scUILevel.text                 = string.Empty;

        SetItemSkillData( _goItem1, ref _goItemInst1, -1, true );
        SetItemSkillData( _goItem2, ref _goItemInst2, -1, true );
        SetItemSkillData( _goItem3, ref _goItemInst3, -1, true );
        SetItemSkillData( _goSkillIcon[0], ref _goSkillIconInst[0], -1, true );
        SetItemSkillData( _goSkillIcon[1], ref _goSkillIconInst[1], -1, true );
        SetItemSkillData( _goSkillIcon[2], ref _goSkillIconInst[2], -1, true );

        fcUIManager.Instance.SetActive(_scChkSkill1.gameObject, false);
        fcUIManager.Instance.SetActive(_scChkSkill2.gameObject, false);
        // SetDesc is called with an empty string, so only its length check runs.
        this.SetDesc( string.Empty );

        //각성 스킬 체크.
        SetItemSkillData(_goAwakeningIcon[0], ref _goAwakeningIconInst[0], -1,  false);
        SetItemSkillData(_goAwakeningIcon[1], ref _goAwakeningIconInst[1], -1,  false);
        SetItemSkillData(_goAwakeningIcon[2], ref _goAwakeningIconInst[2], -1,  false);

        _scNewHero.gameObject.SetActive( false );
        // Resetting _itemList to -1 forces UpdateUI to rebuild each equipped item icon.
        this.ClearItemData( );
    }

    public void SetDesc( string strDesc )
    {
        if( 0 == strDesc.Length )
        {
        }
    }

    /// <summary>
    /// Presses are ignored while a tooltip is open or no hero is set, so at most one tooltip is
    /// open at a time.
    /// </summary>
    void Event_MouseButtonPress( string strgoName )
    {
        // 툴팁창이 열릴 때는 툴팁이 열려진 상태에서 버튼을 누를 수 없게 수정.
        if (fcUIManager.Instance.IsShowTooltip() || _co == null)
            return;

        // An empty item slot does nothing. The item type passed per slot (Weapon, Armor,
        // Accessory) later picks the unequip counter in ShowDescSkillItem.
        if (strgoName == _Item1)
        {
            if (_co.m_Item[0] == null)
                return;

            //장비1 (무기)
            ShowDescSkillItem(_goItem1, _co.m_Item[0].m_iKey, true, true, false, fcE_ITEM_TYPE.Weapon);
            return;
        }

        if (strgoName == _Item2)
        {
            if (_co.m_Item[1] == null)
                return;

            //장비2 (방어구)
            ShowDescSkillItem(_goItem2, _co.m_Item[1].m_iKey, true, true, false, fcE_ITEM_TYPE.Armor);
            return;
        }

        if (strgoName == _Item3)
        {
            if (_co.m_Item[2] == null)
                return;

            //장비 (골동품)
            ShowDescSkillItem(_goItem3, _co.m_Item[2].m_iKey, true, true, false, fcE_ITEM_TYPE.Accessory);
            return;
        }

        // Skill slots use the cached _iSkillKey values. A key of -1 makes ShowDescSkillItem return
        // without a tooltip.
        if (strgoName == _Skill1)
        {
            ShowDescSkillItem(_goSkillIcon[0], _iSkillKey[0], false);
            return;
        }

        if (strgoName == _Skill2)
        {
            ShowDescSkillItem(_goSkillIcon[1], _iSkillKey[1], false);
            return;
        }

        if (strgoName == _Skill3)
        {
            ShowDescSkillItem(_goSkillIcon[2], _iSkillKey[2], false);
            return;
        }

        // Awakening tooltips are called with showNameAndCoolTime false and bshowName true, unlike
        // the regular skill slots.
        if (strgoName == _Awakening1)
        {
            if (_co.p_CharacterData.m_AwakeningSkill[0] != null)
                ShowDescSkillItem(_goAwakeningIcon[0], _co.p_CharacterData.m_AwakeningSkill[0].m_iKey, false, false, true);

            return;
        }

        if (strgoName == _Awakening2)
        {
            if (_co.p_CharacterData.m_AwakeningSkill[1] != null)
                ShowDescSkillItem(_goAwakeningIcon[1], _co.p_CharacterData.m_AwakeningSkill[1].m_iKey, false, false, true);

            return;
        }

        if (strgoName == _Awakening3)
        {
            if (_co.p_CharacterData.m_AwakeningSkill[2] != null)
                ShowDescSkillItem(_goAwakeningIcon[2], _co.p_CharacterData.m_AwakeningSkill[2].m_iKey, false, false, true);

            return;
        }

        // The grade tooltip is the "Grade_Desc" text plus the grade string, followed by "[-]",
        // which closes the color tag.
        if (strgoName == _Grade)
        {
            string strDesc = fcGameText.Instance.GetText("Grade_Desc");
            strDesc += " ";
            strDesc += fcGAME_TYPE.GetGradeString(_co.p_eGrade, true);
            strDesc += "[-]";
            fcUIManager.Instance.ShowTooltip(strDesc, Vector3.zero);
        }

        // The class tooltip puts the class name on the first line and the "ReaderBuff" text, with
        // {buff} replaced by the leader buff string, on the second.
        if (strgoName == _ClassType)
        {
            string strDesc = fcGAME_TYPE.GetClassString(_co.p_eClassType);
            string strReader = fcGameText.Instance.GetText("ReaderBuff");
            strReader = strReader.Replace("{buff}", _co.GetLeaderBuffString());
            strDesc = strDesc + '\n' + strReader;
            fcUIManager.Instance.ShowTooltip(strDesc, Vector3.zero);
        }
    }

    //아이템 툴팁 끄기.
    void Event_MouseButtonUp( string strGoName )
    {
        // Every release closes the tooltip, whichever object was pressed.
        fcUIManager.Instance.CloseTooltip();
    }

    /// <summary>
    /// 아이템 정보 초기화
    /// </summary>
    void ClearItemData()
    {
        // -1 marks a slot as not drawn, so UpdateUI's key comparison treats it as changed.
        for (int i = 0; i < 3; i++)
        {
            _itemList[i] = -1;
        }
    }

    /// <summary>
    /// 버튼 동작.
    /// </summary>
    /// <param name="strName"></param>
    public void Event_Click( string strName )
    {
        // 잠금 버튼
        if( strName == _strBtn_Lock )
        {
	        // 방문 시 버튼 동작 금지.
	        if( fcUIManager.m_VisitUI.p_bFriendMode == true )
	        {
		        // Visiting a friend's heroes disables all these buttons.
		        return;
	        }

            // A hero must be selected in the list drag panel before the lock state can be changed.
            if( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem == null )
            {
                // 아군 캐릭터 슬롯이 비어있지 않도록 예외처리
                return;
            }

	        // The Lock button calls SetLock(false) and the UnLock button calls SetLock(true).
	        // SetLock passes that same value to Packet_HeroLockReq after confirmation, and picks
	        // the unlock or lock confirm text from it.
	        this.SetLock( false );
        }
        //잠금 해제 버튼
        else if (strName == _strBtn_UnLock)
        { 
            // 방문 시 버튼 동작 금지.
            if (fcUIManager.m_VisitUI.p_bFriendMode == true)
            {
                return;
            }

            if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem == null)
            {
                // 아군 캐릭터 슬롯이 비어있지 않도록 예외처리
                return;
            }
            
            this.SetLock(true);
        }
        //리더 버튼 
        else if( strName == _strBtn_Reader )
        {
            // 방문 시 버튼 동작 금지.
	        if( fcUIManager.m_VisitUI.p_bFriendMode == true )
	        {
		        return;
	        }

	        // The leader checks run in this order: not selected in the upgrade panel, grade above
	        // Normal, not already the leader (except in the Upgarde state), not in the change
	        // panel, and an allowed UI state. The grade and leader checks read the drag panel's
	        // selected hero, while the request sends _co's uid.
	        if( _co != null )
	        {
                if( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem == null )
                {
                    // 아군 캐릭터 슬롯이 비어있지 않도록 예외처리
                    return;
                }

                if (fcUIManager.m_HeroUI.p_scUpgradePanel.CheckSelectHero(_co))
                {
                    // A hero selected in the upgrade panel cannot become leader.
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Leader_HeroUpgrade"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return;
                }

                // 노멀 등급은 리더를 할 수 없다.
                if( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_CharacterData.m_CharacterData.m_eGradeType <= fcE_GRADE_TYPE.Normal )
                {
                    // Normal grade heroes cannot become leader.
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Leader_RareGrade"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return;
                }

                // 지금 리더인 캐릭터에게 리더변경을 하지 않는다.
                if( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID && fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Upgarde )
                {
			        // The hero is already the leader; this check is skipped while the UI state is
			        // Upgarde.
			        fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Already_Leader"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return;
                }

                // 지금 교체중에 캐릭터에게 리더변경을 하지 않는다.
                if( fcUIManager.m_HeroUI.p_scChangePanel.p_co != null && fcUIManager.m_HeroUI.p_scChangePanel.p_co.p_iUid == fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid )
                {
					// A hero open in the change panel cannot become leader.
					fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Leader_HeroChage"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return;
                }

                // 캐릭터가 사용중일 때는 리더변경을 하지 않는다.
                if( fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.NONE && 
                    fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Normal &&
                    fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.InParty &&
                    fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage &&
                    fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.DarkDungeonAttack &&
                    fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.DarkDungeonDefense &&
                    fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.DarkRaid)
                {
                    // Outside the listed idle or management states the hero counts as in use, and
                    // the request is refused with the same message SetLock uses.
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Hero_Lock_Use"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return;
                }

                // 리더변경 패킷을 보낸다
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.SetReaderHero(_co.p_iUid);
	        }
        }
        // 새머리 장착 Btn.
        else if( strName == _CheckSkill1 )
        {
            // The item set swap needs Epic grade. The error text gets the Epic grade name in place
            // of {Grade}.
            if (_co.p_eGrade < fcE_GRADE_TYPE.Epic)
            {
                string strText = fcGameText.Instance.GetText("Switching_Item_Error");
                strText = strText.Replace("{Grade}", fcGAME_TYPE.GetGradeName(fcE_GRADE_TYPE.Epic));
                fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // Clicking the set that is already active just keeps its toggle on, with no request.
            if (_co.p_CharacterData.m_iItemIndex == 0)
            {
                _scChkSkill1.value = true;
                return;
            }

            //차출중.
            if (fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_co.p_iUid) == null)
            {
                // A hero missing from the player's own roster cannot swap. The toggle is turned
                // back off to undo the click.
                _scChkSkill1.value = false;
                return;
            }

            // _itemList is cleared and m_iItemIndex changed locally before the swap request is
            // sent, so the next Refresh redraws every item slot.
            ClearItemData();
            _co.p_CharacterData.m_iItemIndex = 0;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SwapItemSlotReq(_co.p_iUid);
        }
        else if( strName == _CheckSkill2 )
        {
            if (_co.p_eGrade < fcE_GRADE_TYPE.Epic)
            {
                string strText = fcGameText.Instance.GetText("Switching_Item_Error");
                strText = strText.Replace("{Grade}", fcGAME_TYPE.GetGradeName(fcE_GRADE_TYPE.Epic));
                fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // Same checks as the first toggle, but for set index 1.
            if (_co.p_CharacterData.m_iItemIndex == 1)
            {
                _scChkSkill2.value = true;
                return;
            }

            //차출중.
            if (fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_co.p_iUid) == null)
            {
                _scChkSkill2.value = false;
                return;
            }

            ClearItemData();
            _co.p_CharacterData.m_iItemIndex = 1;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SwapItemSlotReq(_co.p_iUid);
        }
        // 카메라 타입
        else if( strName == _strBtn_3D )
        {
            // 카메라로 영웅 보여주기 기능 추가
	        switch( fcUIManager.m_HeroUI.p_scenePart )
	        {
                // The List part needs a hero selected in the drag panel, and Expedition needs a
                // selected expedition hero. The dark dungeon and raid parts go straight to the
                // preview.
                case fcE_HERO_PART.List:
                    {
                        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem == null)
                        {
                            return;
                        }

                        break;
                    }
                case fcE_HERO_PART.Expedition:
                    {
                        if (fcUIManager.m_HeroUI.p_scHeroExpedtion.p_selectedHero == null)
                        {
                            return;
                        }

                        break;
                    }
                case fcE_HERO_PART.DarkDungeonAttack:
                case fcE_HERO_PART.DarkDungeonDefense:
                case fcE_HERO_PART.DarkRaid:
                    {
                        break;
                    }
	        }

            // The flag is set before building, so a later SetData rebuilds the preview for the
            // next hero.
            this._PrevCharcter = true;
            PrevCharcter( );
        }
        else if( strName == _strBtn_3DClose )
        {
            // Clearing the flag stops SetData from reopening the preview. DestroyHero removes the
            // model and shows the info group again.
            _PrevCharcter = false;
            DestroyHero( );
        }
        //Expedition 장착. 영웅 리스트로 복귀
        else if (strName == _strBtn_Close)
        {
            // The close button acts only in Expedition, where it hides this panel and shows the
            // expedition list again.
            if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.Expedition)
            {
                //리스트로 돌아가자.
                this.Show(false);
                fcUIManager.m_HeroUI.p_scHeroExpedtion.ShowExpeditionList(true);
            }
        }
    }

    /// <summary>
    /// 영웅 잠금.
    /// </summary>
    /// <param name="bLock"></param>
    private void SetLock( bool bLock )
    {
        // 캐릭터 정보가 없으면 리턴
        if( _co == null )
        {
            // Without a hero there is nothing to lock.
            return;
        }

        // 캐릭터가 사용중일 때는 동작하지 않도록 한다.
        if( fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.NONE && 
            fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Normal && 
            fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.InParty &&
            fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage &&
            fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.DarkDungeonAttack &&
            fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.DarkDungeonDefense &&
            fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.DarkRaid)
        {
            // The same in-use states as the leader check block locking.
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Hero_Lock_Use"), fcE_MESSAGEBOX_TYPE.OK, null);
            return;
        }

        string strText = string.Empty;
        if( bLock )
        {
            // 잠금.
            strText = fcGameText.Instance.GetText("Hero_Lock_Confirm");
        }
        else
        {
            // 잠금 해제.
            strText = fcGameText.Instance.GetText("Hero_UnLock_Confirm");
        }
        // The name is the grade name, a grade color tag, the character name and "[-]". It replaces
        // {name} in the confirm text.
        string      strNameColer    = fcGAME_TYPE.GetColorForString( _co.p_eGrade );
	    string      strGradeName    = fcGAME_TYPE.GetGradeName( _co.p_eGrade );
	    string      strName = strGradeName + strNameColer + _co.p_strCharacterName + "[-]";
        strText = strText.Replace( "{name}", strName );

        // _bLock is kept because the message box callback HeroLock only receives the confirm type.
        _bLock = bLock;
        fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, HeroLock, 0f, false, false);
    }

    /// <summary>
    /// The lock request goes out only on OK, using the value saved in _bLock and the current _co.
    /// Cancel does nothing.
    /// </summary>
    private void HeroLock( fcE_MESSAGEBOX_CONFIRM_TYPE type )
    {
        // 확인버튼을 눌렸을 때만 진행
        if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            // 잠금 패킷을 보낸다
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_HeroLockReq(_co.p_iUid, _bLock );
        }
    }

    /// <summary>
    /// Shows the unlock button when bLock is false and the lock button when it is true.
    /// </summary>
    public void SetLockButton(bool bLock)
    {
        fcUIManager.Instance.SetActive(_goBtnUnLock, !bLock);
        fcUIManager.Instance.SetActive(_goBtnLock, bLock);
    }

    private void _EquipmentItem( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
    {
    }

    /// <summary>
    /// Key -1 does nothing. Items show the disarm window or a tooltip, and skills show a tooltip
    /// built from p_co and the two name flags.
    /// </summary>
    private void ShowDescSkillItem(GameObject goIcon, int iKey, bool bItem, bool showNameAndCoolTime = true, bool bshowName = false, fcE_ITEM_TYPE eItemType = fcE_ITEM_TYPE.Weapon)
    {
        if (iKey == -1)
        {
            return;
        }

        // 상세창 열기
        if (bItem)
        {
            fcDataInfoItem infoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(iKey, fcE_DATAINFO_TYPE.Item);
            if (infoItem != null)
            {
                // In friend mode items only show a tooltip, never the disarm window.
                if (fcUIManager.m_VisitUI.p_bFriendMode == true)
                {
                    fcUIManager.Instance.ShowTooltip(infoItem.GetToolTip(true), Vector3.zero);
                    return;
                }

                // 아이템 해제
                int iItemDisarmGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetItemDisarmGold(infoItem.m_eGradeType, infoItem.m_eItemType);

                // The hero is looked up in the player's own roster. A null result rules out the
                // disarm window.
                fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(this._co.p_iUid);
                // The disarm window opens when the cost is above zero, the grade is Unique to
                // Legend inclusive, the hero is owned, and the unequip count for that item type is
                // below the allowed count. For example, an allowed count of 3 with 2 used opens
                // the window, and 3 used shows the tooltip.
                if (iItemDisarmGold > 0 && infoItem.m_eGradeType >= fcE_GRADE_TYPE.Unique &&
                    infoItem.m_eGradeType <= fcE_GRADE_TYPE.Legend &&
                    co != null &&
                    co.p_CharacterData.m_ItemUnEquipCnt[(int)eItemType] <
                        fcSingleton<fcDataManager>.Instance.m_OtherData.GetItemDisarmCount(infoItem.m_eGradeType, infoItem.m_eItemType))
                {
                    fcUIManager.m_HeroUI.p_scItemDisarm.Show(true);
                    // The item type is passed as a byte, the same value that indexes
                    // m_ItemUnEquipCnt above.
                    fcUIManager.m_HeroUI.p_scItemDisarm.SetData(this._co.p_iUid, iKey, (byte)eItemType);
                }
                else
                {
                    fcUIManager.Instance.ShowTooltip(infoItem.GetToolTip(true), Vector3.zero);
                }
            }
        }
        else
        {
            fcDataInfoSkill infoSkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(iKey, fcE_DATAINFO_TYPE.Skill);
            if (infoSkill != null)
            {
                fcUIManager.Instance.ShowTooltip(infoSkill.GetToolTip(p_co, showNameAndCoolTime, bshowName), Vector3.zero);
            }
        }
    }

    /// <summary>
    /// 현재 캐릭터의 상태를 갱신해준다.
    /// </summary>
    public void Refresh( )
    {
        // Without a hero nothing is redrawn.
        if( _co == null )
        {
            return;
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        // After this reset every _itemList entry is -1, so each equipped slot below is redrawn.
        ClearItemData();

        // For Epic or higher outside friend mode, toggle 1 is on when m_iItemIndex is 0. Toggle 2
        // always gets the opposite value.
        if (_co.p_eGrade >= fcE_GRADE_TYPE.Epic && fcUIManager.m_VisitUI.p_bFriendMode == false )
        {
            fcUIManager.Instance.SetActive( _scChkSkill1.gameObject, true );
            fcUIManager.Instance.SetActive(_scChkSkill2.gameObject, true);
            _scChkSkill1.value = _co.p_CharacterData.m_iItemIndex == 0 ? true : false;
            _scChkSkill2.value = !_scChkSkill1.value;
        }
        else
        {
            fcUIManager.Instance.SetActive( _scChkSkill1.gameObject, false );
            fcUIManager.Instance.SetActive(_scChkSkill2.gameObject, false);
        }

        if (_co.m_Item[0] != null)
        {
            // The slot is rebuilt only when its key differs from the last drawn key. An empty slot
            // is always reset to -1.
            if (_co.m_Item[0].m_iKey != _itemList[0])
            {
                SetItemSkillData(_goItem1, ref _goItemInst1, _co.m_Item[0].m_iKey	, true);
                _itemList[0] = _co.m_Item[0].m_iKey;
            }
        }
        else
        {
            SetItemSkillData(_goItem1, ref _goItemInst1, -1, true);
        }

        if (_co.m_Item[1] != null)
        {
            if (_co.m_Item[1].m_iKey != _itemList[1])
            {
                SetItemSkillData(_goItem2, ref _goItemInst2, _co.m_Item[1].m_iKey, true);
                _itemList[1] = _co.m_Item[1].m_iKey;
            }
        }
        else
        {
            SetItemSkillData(_goItem2, ref _goItemInst2, -1, true);
        }

        if (_co.m_Item[2] != null)
        {
            if (_co.m_Item[2].m_iKey != _itemList[2])
            {
                SetItemSkillData(_goItem3, ref _goItemInst3, _co.m_Item[2].m_iKey, true);
                _itemList[2] = _co.m_Item[2].m_iKey;
            }
        }
        else
        {
            SetItemSkillData(_goItem3, ref _goItemInst3, -1, true);
        }

        //각성 스킬.
        for (int e = 0; e < 3; e++)
        {
            // Awakening icons are rebuilt on every refresh, with -1 for empty entries.
            SetItemSkillData(_goAwakeningIcon[e], ref _goAwakeningIconInst[e], (_co.p_CharacterData.m_AwakeningSkill[e] == null) ? -1 : _co.p_CharacterData.m_AwakeningSkill[e].m_iKey, false);
        }

        _scName.text = _co.p_strCharacterName_LvUpgrade;
        _scStatusAttack.text = _makeStateString(fcGameText.Instance.GetText("Attack"), _co.p_iAttack, _co.m_ItemStates.p_iAttack);
        _scStatusDefense.text = _makeStateString(fcGameText.Instance.GetText("Defense"), _co.p_iDefense, _co.m_ItemStates.p_iDefense);
        _scStatusHP.text = _makeStateString(fcGameText.Instance.GetText("HP"), _co.p_iMaxHP, _co.m_ItemStates.p_iHP);
        _scStatusATKSpeed.text = _makeStateString(fcGameText.Instance.GetText("AttackSpeed"), _co.p_iAttackSpeed, _co.m_ItemStates.p_iAttackSpeed);
        // For example, an upgrade point of 40 shows as "UpgradePoint : 40/100".
        _scStatusUpgradeSuccessPoint.text = fcGameText.Instance.GetText("UpgradePoint") + " : " + _co.p_iUpgradePoint.ToString() + "/100";
        fcUIManager.Instance.SetActive(_scNewHero.gameObject, _co.m_bNewHero);
        // The leader mark shows when this hero's uid matches the player's m_iReaderHeroUID.
        fcUIManager.Instance.SetActive(_scReader.gameObject, _co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID);

        // The state marker is hidden first and shown only when one of the deck checks below
        // passes.
        fcUIManager.Instance.SetActive(_goHeroState, false);

        int iCurTranseMax = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel * _co.p_iTranscendence;

        //만렙 상태인 경우는 무조건 경험치바를 차게 표시해준다.
        if (_co.p_iLevel < (30 + iCurTranseMax))
        {
            // The float casts avoid integer division. For example, exp 50 of max 200 fills a
            // quarter of the bar.
            _scExpGauge.fillAmount = (float)_co.p_iExp / (float)_co.p_iMaxExp;
        }
        else
        {
            _scExpGauge.fillAmount = 1f;
        }

        // IsDeckHero returns a deck index, or -1 when the hero is in no deck.
        int iDeckIndex = fcUIManager.m_HeroUI.IsDeckHero(p_co);
        if (iDeckIndex > -1)
        {
            fcUIManager.Instance.SetActive(_goHeroState, true);
        }

        //영웅 출전 중인 상태 표시.
        if (fcUIManager.m_HeroUI.IsPVPDeckHero(p_co))
        {
            fcUIManager.Instance.SetActive(_goHeroState, true);
        }
    }

    /// <summary>
    /// UITexture폼 
    /// </summary>
    /// <param name="tex"></param>
    public void SetHeroTexture( Texture tex )
    {
        // The overlay is drawn at depth 0, below the depth-1 hero icon. _goHeroTex must exist,
        // which SetData ensures when it has a hero.
        _goCreateHeroTex = fcUIManager.Instance.CreateTextureTransparent( _goDummyHeroIcon, tex );
        UITexture  uit = _goCreateHeroTex.GetComponent<UITexture>( );
        uit.depth = 0;

        //TweenColor Color 조정
        TweenColor tc = _goHeroTex.GetComponent<TweenColor>( );
        // The fade tween is added once and then reused. It fades from opaque white to transparent
        // over 0.5 seconds.
        if( tc == null )
        {
            tc = _goHeroTex.AddComponent<TweenColor>( );
            tc.from = Color.white;
            tc.to = new Color( 1f, 1f, 1f, 0f );
            tc.duration = 0.5f;
        }
        // The tween is rewound before each play, so repeated calls restart the fade.
        tc.ResetToBeginning( );
        tc.enabled = true;
        tc.Play( true );
    }

    /// <summary>
    /// 이펙트 끝난 후 매니저 클래스로 넘겨줌
    /// </summary>
    public void ClearHeroTexture( )
    {
        // Without an overlay there is nothing to clear.
        if( _goCreateHeroTex == null )
        {
            return;
        }

        // 이펙트 끝난 후 Color 원복
        if( _goHeroTex != null )
        {
            // The fade tween is stopped and the icon color set back to white, so the hero icon is
            // visible again.
            TweenColor tc = _goHeroTex.GetComponent<TweenColor>( );
            if(null != tc )
            {
                tc.enabled = false;
            }

            UITexture  uit = _goHeroTex.GetComponent<UITexture>( );
            uit.color = Color.white;
        }

        // 모든 텍스쳐를 삭제한다.
        UITexture[]        uits = base.gameObject.GetComponentsInChildren<UITexture>( );
        // Destroys every active child UITexture except those named "Icon" and the hero icon, which
        // includes the overlay made by SetHeroTexture.
        foreach( UITexture uit in uits )
        {
            if (uit.gameObject.name != "Icon" && uit.gameObject != _goHeroTex)
	            Destroy( uit.gameObject );
        }

        // Shows the transcend background and numeral again for the current hero.
        ShowTranscendBG(true);
    }

    public void ShowEqutpItemArrow( bool bShow )
    {
        if (_co == null) return;

        // Both arrows are shown only while an inventory item is selected. Otherwise they are
        // hidden and returned to their home parent.
        if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem != null)
        {
            fcE_ITEM_TYPE eItemType = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;

            //악세 사리 착용 상황 체크
            if (eItemType == fcE_ITEM_TYPE.Accessory && _co.p_eGrade < fcE_GRADE_TYPE.Rare)
            {
                // Accessories cannot go on heroes below Rare grade, so neither arrow is shown.
                fcUIManager.Instance.SetActive(this._scEquipArrow.gameObject, false);
                fcUIManager.Instance.SetActive(this._scEquipArrowSlot.gameObject, false);
                return;
            }

            //튜토리얼 착용 타입 체크.
            if( fcSingleton<fcTutorialManager>.Instance.IsRun()
                && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 9)
            {
                // While the tutorial with index 9 is running, the arrows stay hidden.
                fcUIManager.Instance.SetActive( this._scEquipArrow.gameObject, false );
	            fcUIManager.Instance.SetActive( this._scEquipArrowSlot.gameObject, false );
	            return;
            }

            // A traded item hides the arrow at the equip button, but the slot arrow still follows
            // bShow.
            if( fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_bTraded == false )
            {
                fcUIManager.Instance.SetActive( this._scEquipArrow.gameObject, bShow );
            }
            else
            {
                fcUIManager.Instance.SetActive( this._scEquipArrow.gameObject, false );
            }

            fcUIManager.Instance.SetActive( this._scEquipArrowSlot.gameObject, bShow );

            // Both arrows must carry a TweenPosition, which is used without null checks below.
            TweenPosition tp = _scEquipArrow.gameObject.GetComponent<TweenPosition>( );
            TweenPosition tp2 = _scEquipArrowSlot.gameObject.GetComponent<TweenPosition>( );
            // The button arrow's parent moves under the equip button's parent, so it is positioned
            // with the button.
            fcUIManager.Instance.ChangeParent( _scEquipArrow.transform.parent.gameObject, fcUIManager.m_HeroUI.p_goBtnEquipItem.transform.parent.gameObject );

            // The slot arrow is placed over item slot 1, 2 or 3 to match Weapon, Armor or
            // Accessory.
            if( eItemType == fcE_ITEM_TYPE.Weapon )
            {
                _scEquipArrowSlot.gameObject.transform.parent.position = _goItem1.transform.position;
            }
            else if( eItemType == fcE_ITEM_TYPE.Armor )
            {
                _scEquipArrowSlot.gameObject.transform.parent.position = _goItem2.transform.position;
            }
            else if( eItemType == fcE_ITEM_TYPE.Accessory )
            {
                _scEquipArrowSlot.gameObject.transform.parent.position = _goItem3.transform.position;
            }

            // The slot arrow is raised 18 units in local y so it sits above the slot.
            _scEquipArrowSlot.gameObject.transform.parent.localPosition = _scEquipArrowSlot.gameObject.transform.parent.localPosition + new Vector3(0, 18, 0);

            // The tween moves the arrow between y 15 and 25 at z -10.
            tp2.from = new Vector3( 0f, 15f, -10f );
            tp2.to = new Vector3( 0f, 25f, -10f );
            tp2.Play( true );

            // The button arrow is positioned and animated only for the three equipment types.
            if( eItemType == fcE_ITEM_TYPE.Weapon  ||  eItemType == fcE_ITEM_TYPE.Armor  ||  eItemType == fcE_ITEM_TYPE.Accessory )
            {
                _scEquipArrow.gameObject.transform.parent.position = fcUIManager.m_HeroUI.p_goBtnEquipItem.transform.position;

                tp.from = new Vector3( 0f, 15f, -10f );
                tp.to = new Vector3( 0f, 25f, -10f );
                tp.Play( true );
            }
        }
        else
        {
            // With no selection, both arrows hide and the button arrow returns under
            // _goEquipArrowParent.
            fcUIManager.Instance.SetActive( this._scEquipArrow.gameObject, false );
            fcUIManager.Instance.SetActive( this._scEquipArrowSlot.gameObject, false );
            fcUIManager.Instance.ChangeParent( _scEquipArrow.transform.parent.gameObject, _goEquipArrowParent );
        }
    }

    /// <summary>
    /// True applies the plain card color and false the dark one, each with a friend-mode variant.
    /// </summary>
    public void ShowSelectMark( bool bShow )      // 선택되어 있는지 표시
    {
        SetBGColor( bShow );
    }

    void SetBGColor( bool bSelect )
    {
        if( bSelect )
        {
            _scCardBG.color = fcUIManager.m_VisitUI.p_bFriendMode == true ? _FriendItemColor : _ItemColor;
        }
        else
        {
            _scCardBG.color = fcUIManager.m_VisitUI.p_bFriendMode == true ? _FriendItemColorDark : _ItemColorDark;
        }
    }

    //------------------> Pre-view
    private void PrevCharcter( )
    {
        // The info group and the 3D group are swapped. _co must be set, since its character key
        // picks the model data.
        fcUIManager.Instance.SetActive( this._goHeroInfoGroup, false );
        fcUIManager.Instance.SetActive( this._goViewrGroup, true );
        fcDataInfoCharacter dataInfoCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( this._co.p_iCharacterKey, fcE_DATAINFO_TYPE.Character );

        // The camera and spawn parent are activated before the viewer texture shows the camera's
        // output.
        fcUIManager.Instance.SetActive( this._Camera.gameObject, true );
        fcUIManager.Instance.SetActive( this._goSpawnParent, true );

        if( this._goInstViewer != null )
	        Destroy( this._goInstViewer );

        // The viewer texture shows the camera's target texture at _3DCloseDepth, under the 3D
        // close button.
        this._goInstViewer                          = fcUIManager.Instance.CreateTexture( _goViewer, _Camera.targetTexture, false );
        UITexture ut                                = this._goInstViewer.GetComponent<UITexture>();
        ut.depth                                    = _3DCloseDepth;

        // Any previous model is removed before loading, so only one model stands at the spawn
        // point.
        foreach( Transform child in _goSpawn.transform )
        {
	        GameObject.Destroy( child.gameObject );
        }

        _goHero = fcGameManager.Instance.LoadCharacter( dataInfoCharacter, _goSpawn.transform );
        
        // A shadow is created at the spawn point, sized by the model's local scale.
        g_EffectManager.CreateShadow(_goSpawn, _goHero.transform.localScale);

        // Per-character camera data, if present, sets the camera position raised by 0.25 in y.
        fcDataInfoHeroCameraSetting worldSpawn = fcSingleton<fcMainSceneManager>.Instance.GetHeroCameraData(dataInfoCharacter.m_iKey);
        if (worldSpawn != null)
        {
            Vector3 pos = worldSpawn.m_vPos;
            //파티클 없애면서 생겼던 버그로 일단 살짝 올려둔다.
            pos.y += 0.25f;
            _Camera.transform.localPosition = pos;
            // Rotation is reset to identity before applying m_vRot, so the angles are absolute
            // rather than added to the last hero's.
            _Camera.transform.rotation = Quaternion.identity;
            _Camera.transform.Rotate(worldSpawn.m_vRot);
        }

        // 기존의 구현되어 있던 이펙트를 제거
        if ( this._eo != null )
            Destroy( this._eo );

        // 초월 이펙트 생성
        if ( 0 < _co.p_iTranscendence )
        {
            // The effect is chosen by transcendence count. MAX means there is no effect for that
            // count.
            fcE_BATTLE_EFFECT effect = g_EffectManager.GetTranscendEffect(_co.p_iTranscendence);
            if (effect != fcE_BATTLE_EFFECT.MAX)
            {
                this._eo = g_EffectManager.CreateBattleEffect(effect, _goHero.transform.position, _goHero.transform.localRotation, _goHero.transform.localScale.x);
                // Parenting the effect to the model makes it follow the model's spin.
                this._eo.gameObject.transform.parent = _goHero.transform;
            }
        }

        // 기존의 구현되어 있던 이펙트를 제거
        if (this._classEffect != null)
            Destroy(this._classEffect);

        // 클래스 이펙트 필요시 생성.
        fcE_BATTLE_EFFECT classEffect = g_EffectManager.GetHeroGradeEffect(_co.p_eGrade);
        // The grade effect is created only when the grade has one (not MAX), and is also parented
        // to the model.
        if ( classEffect != fcE_BATTLE_EFFECT.MAX )
        {
            this._classEffect = g_EffectManager.CreateBattleEffect(classEffect, _goHero.transform.position, _goHero.transform.localRotation, _goHero.transform.localScale.x);
            this._classEffect.gameObject.transform.parent = _goHero.transform;
        }
    }

    /// <summary>
    /// Disabling the panel removes the preview and clears the flag, so re-enabling starts without a
    /// model.
    /// </summary>
    void OnDisable( )
    {
        DestroyHero( );
        _PrevCharcter = false;
    }

    /// <summary>
    /// Removes the viewer texture, model and both effects, then swaps back to the info group.
    /// </summary>
    private void DestroyHero( )
    {
        Destroy( this._goInstViewer );
        Destroy( this._goHero );
        _goHero = null;

        // 이펙트 제거
        if ( this._eo != null )
            Destroy( this._eo );
        if (this._classEffect != null)
            Destroy(this._classEffect);

        fcUIManager.Instance.SetActive(this._goViewrGroup, false);
        fcUIManager.Instance.SetActive(this._goHeroInfoGroup, true);
    }

    /// <summary>
    /// Marking the touch as no-click stops a drag from also counting as a click. The angle is -0.02
    /// times the horizontal drag, so 50 pixels right gives -1.
    /// </summary>
    void    OnDrag( Vector2 delta )
    {
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
        this._fDelta = -delta.x * 0.02f;
    }

    /// <summary>
    /// 업데이트
    /// </summary>
    void Update()
    {
        // In dark raid the label is rebuilt each frame, showing the remaining resurrection time
        // while the hero needs rest and the attendance count otherwise.
        if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid)
        {
            _lbVitalPercent.text = string.Empty;

            if (_co != null)
            {
                if (_co.p_bNeedDarkRaidRest)
                {
                    // Remaining time is measured against local DateTime.Now. Once it reaches zero
                    // the label stays empty.
                    System.TimeSpan remainTime = _co.p_dtDarkRaidResurrectionTime - System.DateTime.Now;
                    if (System.TimeSpan.Zero < remainTime)
                        _lbVitalPercent.text = fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText("UI_Label_DarkRaid_Info_HeroResurrectRemainTime"), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
                }
                else
                {
                    // The attendance text replaces {cur} with the hero's count and {max} with
                    // m_iDarkRaidBattleCount.
                    string attendCount = fcGameText.Instance.GetText("UI_Label_DarkRaid_Battle_AttendCount");
                    attendCount = attendCount.Replace("{cur}", _co.p_DarkRaidAttendCount.ToString());
                    attendCount = attendCount.Replace("{max}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkRaidBattleCount.ToString());
                    _lbVitalPercent.text = attendCount;
                }
            }
        }

        // The spin eases toward zero through SpringLerp with strength 10, scaled by frame time,
        // and stops once its magnitude is 0.01 or less.
        if( null != this._goSpawn  &&  0.01f < Mathf.Abs( this._fDelta ) )
        {
            this._fDelta = NGUIMath.SpringLerp( this._fDelta, 0f, 10f, Time.deltaTime );
            this._goSpawn.transform.RotateAround( Vector3.up, this._fDelta );
        }
    }

    /// <summary>
    /// Turns the whole panel on or off. Turning it off also runs OnDisable, which clears the
    /// preview.
    /// </summary>
    public void Show( bool bShow )
    {
        fcUIManager.Instance.SetActive(gameObject, bShow);
    }
}
