/*
 * Shows a hero from the collection in a popup: its name, grade, class, skill icons and stats, plus
 * a 3D model that a dedicated camera renders into a texture on the viewer. Awake caches widgets,
 * registers button events and builds the camera's render texture once. SetData must then run to
 * store the hero in _dc, spawn the model and its effects, and fill the labels. The up and down
 * buttons change simulated upgrade and transcendence counts, and SetState recomputes the stats
 * from them and swaps the transcendence effect. Dragging spins the model with a decaying speed,
 * and OnDisable destroys the model and effects so the next SetData starts over.
 */
using UnityEngine;

public class fcUIM_Collection_HeroPreview : MonoBehaviour {
	/// <summary>
	/// Stat calculator that SetState refills from the hero, the preview level and the upgrade
	/// count; the skill tooltips read its defense value.
	/// </summary>
	private fcCharacterStates _state = new fcCharacterStates();
	/// <summary>
	/// These child names are used both to find widgets in Awake and to match the name string passed
	/// to the click and press handlers.
	/// </summary>
	private const string _Grade = "GradeIcon";
	private const string _ClassType = "ClassIcon";
	private const string _Skill1 = "Skill1";
	private const string _Skill2 = "Skill2";
	private const string _CloseButton = "PreviewCloseButton";

    private const string _UpgradeUp = "Upgrade_UPBtn";
    private const string _UpgradeDown = "Upgrade_DownBtn";
    private const string _TranscendenceUp = "Transcendence_UPBtn";
    private const string _TranscendenceDown = "Transcendence_DownBtn";
    private const string _BuyHeroButton = "HeroBuyBtn";

	/// <summary>
	/// The labels, sprites and objects below are cached once in Awake, so every later method
	/// assumes those children exist under this object.
	/// </summary>
	private UILabel _scName;	
	private UILabel _scDesc;

    private UILabel _scState;
    private UILabel _scState1;
    private UILabel _scState2;
    private UILabel _scState3;
    private UILabel _scState4;

    private UILabel _scUpgradeCount;
    private UILabel _scTranscendCount;

	private UISprite _scGrade;
	private UISprite _scClass;

	private GameObject _goSkill1;
	private GameObject _goSkillIcon1;
	private GameObject _goSkill2;
	private GameObject _goSkillIcon2;
	private GameObject _goSpawn;
	private GameObject _goSpawnParent;
	private GameObject _goViewer;
	private GameObject _goInstViewer;
	private GameObject _goHero;
	private Camera _Camera;
	private fcDataInfoCharacter _dc;
	/// <summary>
	/// Spin speed set by OnDrag and eased back toward zero in Update.
	/// </summary>
	private float _fDelta;

	//업그레이드 수치
	private int _iUpgradeCount;
	//트런센던스 수치
	private int _iTrescendCount;
	//이펙트 체크용
	private int _iEffectTrascend;
    /// <summary>
    /// Third skill background, hidden in Awake because at most two skill slots are filled.
    /// </summary>
    private UnityEngine.GameObject _goSkillBG3;
    private GameObject _goTranscendence;
    /// <summary>
    /// Effect for the current transcendence count, parented under the hero model; it is destroyed
    /// by looking it up by name under that parent.
    /// </summary>
    private fcEffectObject _transcendEffect;
    /// <summary>
    /// Effect for the hero's grade, made in SetData when the grade has one.
    /// </summary>
    private fcEffectObject _classEffect;
    /// <summary>
    /// Optional container passed to SetData; it is shown on open and hidden and forgotten on close.
    /// </summary>
    private GameObject _goCustomParent;
    /// <summary>
    /// Picks which of the manager's two tooltip sets the press and release handlers use.
    /// </summary>
    private bool _isUsingToolTip2;
    private GameObject _goBuyHeroButton;

	void Awake() {
		// Looked up by scene name, so the spawn point and preview camera live outside this popup's
		// own hierarchy.
		GameObject goPreview = GameObject.Find("Preview");
		
		_goSpawnParent = fcSingleton<fcUIManager>.Instance.FindChild(goPreview, "CharacterPreview"); 
		_goSpawn = fcSingleton<fcUIManager>.Instance.FindChild(_goSpawnParent, "3DSpawn");
		_goViewer = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Viewer");

        // Fixed captions come from the text table once; the counts beside them are rewritten by
        // SetState.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "UpgradeLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Upgrade"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "TranscendenceLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Transcend"));

		//이벤트 등록...
		fcUIEventButtonClick.AddCompoent( gameObject, _CloseButton, true, null );
	
		fcUIEventButtonClick.AddCompoent( gameObject, _UpgradeUp, true, null );
		fcUIEventButtonClick.AddCompoent( gameObject, _UpgradeDown, true, null );
		fcUIEventButtonClick.AddCompoent( gameObject, _TranscendenceUp, true, null );
		fcUIEventButtonClick.AddCompoent( gameObject, _TranscendenceDown, true, null );
			
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Name", ref _scName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, _Grade, ref _scGrade);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, _ClassType, ref _scClass);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "desc", ref _scDesc);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "UpgradeCount", ref _scUpgradeCount);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "TranscendenceCount", ref _scTranscendCount);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "state", ref _scState);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "state1", ref _scState1);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "state2", ref _scState2);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "state3", ref _scState3);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "state4", ref _scState4);

		// Each skill slot gets a UIWidget sized from its local scale, truncated to int, so a scale
		// of 80.6 gives a width of 80.
		_goSkill1 = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _Skill1);
		_goSkill1.AddComponent<UIWidget>();
		UIWidget widget3 = _goSkill1.GetComponent<UIWidget>();
		widget3.width = (int)_goSkill1.transform.localScale.x;
		widget3.height = (int)_goSkill1.transform.localScale.y;

		_goSkill2 = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _Skill2);
		_goSkill2.AddComponent<UIWidget>();
		widget3 = _goSkill2.GetComponent<UIWidget>();
		widget3.width = (int)_goSkill2.transform.localScale.x;
		widget3.height = (int)_goSkill2.transform.localScale.y;
		
		// Grade, class and both skill slots react to press and release, which show and hide
		// tooltips rather than act as clicks.
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Grade, true, null );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _ClassType, true, null );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Skill1, true, null );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Skill2, true, null );


        // Only the first stat label is scaled through the font-size table; the other four copy its
        // result so all stat lines match.
        _scState.gameObject.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROCOLLECTION, _scState.gameObject.transform.localScale);
        _scState1.gameObject.transform.localScale = _scState.gameObject.transform.localScale;
        _scState2.gameObject.transform.localScale = _scState.gameObject.transform.localScale;
        _scState3.gameObject.transform.localScale = _scState.gameObject.transform.localScale;
        _scState4.gameObject.transform.localScale = _scState.gameObject.transform.localScale;
        _scDesc.gameObject.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROCOLLECTION, _scDesc.gameObject.transform.localScale);

		// The camera and its render texture are made once; the texture takes the viewer's local
		// scale as pixel size with an 8-bit depth buffer, and the camera stays off until SetData.
		if(_Camera == null)
		{
			fcSingleton<fcUIManager>.Instance.FindComponent<Camera>(_goSpawnParent, "CollectionCamera", ref _Camera);		
			fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, false);	
			_Camera.targetTexture = new RenderTexture((int)_goViewer.transform.localScale.x, (int)_goViewer.transform.localScale.y, 8, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
			_Camera.targetTexture.name = "Collection_TargetTexture";
            _Camera.backgroundColor = new Color(104 / 255.0f, 102 / 255.0f, 104 / 255.0f);
		}

		UILabel Label_Skill = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "SkillLabel", ref Label_Skill);
		Label_Skill.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_HeroItem_Skill");

		// A collider over the whole widget lets drags anywhere on the popup reach OnDrag; its z
		// center is zeroed to sit flat on the UI plane.
		NGUITools.AddWidgetCollider(gameObject);
		BoxCollider tempCollider = gameObject.GetComponent<BoxCollider>();
		tempCollider.center = new Vector3(tempCollider.center.x, tempCollider.center.y, 0.0f);

		_goSkillBG3 = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BG_Skill3");
		fcSingleton<fcUIManager>.Instance.SetActive(_goSkillBG3, false);

        _goTranscendence = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Transcendence");
        if (_goTranscendence != null)
        {
            // The transcendence controls show only when the player's content data has
            // transcendence unlocked; a missing child is skipped.
            fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendence, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendence);
        }

        // The buy button is registered here but stays hidden unless SetData is asked to enable it
        // and the checks in _UpdateEnableBuyHeroButton pass.
        _goBuyHeroButton = fcUIEventButtonClick.AddCompoent(gameObject, _BuyHeroButton, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBuyHeroButton, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_CollectionBuyHeroButton"));
	}



	/// <summary>
	/// Needs Awake to have run, because the camera and every cached widget are used directly. The
	/// upgrade and transcendence counts are not reset here, so they carry over from the previous
	/// hero.
	/// </summary>
	public void SetData(fcDataInfoCharacter dc, GameObject goParent = null, bool isUsingToolTip2 = false, bool isEnableBuyHero = false) {
		// With no parent passed, any container stored by an earlier call is kept.
		if(goParent != null) {
			_goCustomParent = goParent;
			goParent.SetActive(true);
		}
        _isUsingToolTip2 = isUsingToolTip2;

		fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, true);	
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true, true, goParent);			
		fcSingleton<fcUIManager>.Instance.SetActive(_goSpawnParent, true);
				
		_dc = dc;
		_scGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(_dc.m_eGradeType);
		_scClass.spriteName = fcUIManager.m_HeroUI.GetClassIcon(_dc.m_eClassType);
		_scName.text = fcGAME_TYPE.GetColorForString(_dc.m_eGradeType) + dc.m_strName + "[-]";

		// Icons from the previous hero are destroyed first; only the first two skills get icons,
		// and any further entries are ignored.
		if(_goSkillIcon1 != null)
		  GameObject.Destroy(_goSkillIcon1);
		if(_goSkillIcon2 != null)
		  GameObject.Destroy(_goSkillIcon2);

		//스킬 아이콘 생성...
		for( int i = 0 ; i < _dc.m_DataSkillList.Count ; ++i )
		{
			if( i == 0 )
			{
				_goSkillIcon1 = fcSingleton<fcUIManager>.Instance.CreateTexture( _goSkill1, _dc.m_DataSkillList[i].m_strIconName + ".png", true, false, false );
				UIWidget widget2 = _goSkillIcon1.GetComponent<UIWidget>();
				if( widget2 ){
					widget2.width = _goSkillIcon1.GetComponent<UIWidget>().width;
					widget2.height = _goSkillIcon1.GetComponent<UIWidget>().height;
					widget2.depth = 5;
				}
			}
			else if( i == 1 )
			{
				_goSkillIcon2 = fcSingleton<fcUIManager>.Instance.CreateTexture( _goSkill2, _dc.m_DataSkillList[i].m_strIconName + ".png", true, false, false );
				UIWidget widget2 = _goSkillIcon2.GetComponent<UIWidget>();
				if( widget2 ){
					widget2.width= _goSkillIcon2.GetComponent<UIWidget>().width;
					widget2.height= _goSkillIcon2.GetComponent<UIWidget>().height;
					widget2.depth = 5;
				}
			}
		} 

        // Effects left from an earlier SetData are removed before new ones are made, so two
        // heroes' effects never stack.
        if (_transcendEffect != null)
        {
            Transform tParent = _transcendEffect.gameObject.transform.parent.Find(_transcendEffect.name);
            GameObject.Destroy(tParent.gameObject);
            _transcendEffect = null;
        }

        if (_classEffect != null)
        {
            Transform tParent = _classEffect.gameObject.transform.parent.Find(_classEffect.name);
            GameObject.Destroy(tParent.gameObject);
            _classEffect = null;
        }

		// A fresh viewer texture is made on each call; Close and the close button destroy it.
		_goInstViewer = fcSingleton<fcUIManager>.Instance.CreateTexture(_goViewer, _Camera.targetTexture, false);

		// The spawn point is emptied before the new model loads, which also removes the shadow
		// made for the previous hero.
		foreach(Transform t in _goSpawn.transform)
			GameObject.Destroy(t.gameObject);

		_goHero = fcSingleton<fcGameManager>.Instance.LoadCharacter(_dc, _goSpawn.transform);
		g_EffectManager.CreateShadow(_goSpawn, _goHero.transform.localScale);
		
		// The camera is placed from per-hero setup data and raised 0.25 on y. The description is
		// filled only inside this branch, so a hero with no camera data keeps the previous text.
		fcDataInfoHeroCameraSetting heroCameraData = fcSingleton<fcMainSceneManager>.Instance.GetHeroCameraData(_dc.m_iKey);
		if (null != heroCameraData) {
			Vector3 vPos = heroCameraData.m_vPos;
			vPos.y += 0.25f;
			_Camera.transform.localPosition = vPos;
			_Camera.transform.rotation = Quaternion.identity;
			_Camera.transform.Rotate(heroCameraData.m_vRot);

			if (dc.m_strDesc.Length > 0) {
				_scDesc.text = dc.m_strDesc;
				_scDesc.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(_scDesc.text);
			} else {
				_scDesc.text = string.Empty;
			}
		}

		// MAX marks a grade that has no effect.
		fcE_BATTLE_EFFECT egradeEffect = g_EffectManager.GetHeroGradeEffect(_dc.m_eGradeType);
		if(egradeEffect != fcE_BATTLE_EFFECT.MAX) {				
			_classEffect = g_EffectManager.CreateBattleEffect(egradeEffect, _goHero.transform.position, _goHero.transform.localRotation, _goHero.transform.localScale.x);
			_classEffect.gameObject.transform.parent = _goHero.transform;
		}

		// Clamps a carried-over transcendence count to the new grade's limit; a count of 5 on a
		// grade whose limit is 3 becomes 3.
		int iMaxTrancenceCount = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence( _dc.m_eGradeType );
		_iTrescendCount = _iTrescendCount > iMaxTrancenceCount ? iMaxTrancenceCount : _iTrescendCount;


		// SetState runs after the model exists so it can attach the transcendence effect.
		SetState();
        if (isEnableBuyHero)
        {
            _UpdateEnableBuyHeroButton();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goBuyHeroButton, false);
        }
	}
	
	/// <summary>
	/// Does nothing if the popup is already hidden; otherwise it runs the same teardown as the
	/// close button.
	/// </summary>
	public void Close() {
    	if(!this.gameObject.activeInHierarchy)
			return;
		
		GameObject.Destroy(_goInstViewer);
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, false, true, fcUIManager.m_Collection.gameObject);
        fcSingleton<fcUIManager>.Instance.SetActive(_goSpawnParent, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, false);
		if(_goCustomParent != null) {
			_goCustomParent.SetActive(false);
			_goCustomParent = null;
		}
	}

	/// <summary>
	/// Receives the clicked child's name. Every count change clamps the value and then calls
	/// SetState to refresh the labels, stats and effect.
	/// </summary>
	void Event_Click(string strName) {
		if(strName == _CloseButton)
		{
			GameObject.Destroy(_goInstViewer);
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, false, true, fcUIManager.m_Collection.gameObject);
            fcSingleton<fcUIManager>.Instance.SetActive(_goSpawnParent, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_Camera.gameObject, false);
			if(_goCustomParent != null) {
				_goCustomParent.SetActive(false);
				_goCustomParent = null;
			}
		}
		else if(strName == _UpgradeUp)
		{
			// Upgrade preview stays between 0 and 5.
			_iUpgradeCount++;
			if(_iUpgradeCount > 5) _iUpgradeCount = 5;
			SetState();
		}
		else if(strName == _UpgradeDown)
		{
			_iUpgradeCount--;
			if(_iUpgradeCount < 0) _iUpgradeCount = 0;
			SetState();
		}
		else if(strName == _TranscendenceUp)
		{
			// The upper limit is read again for each click because it depends on the current
			// hero's grade.
			_iTrescendCount++;
			int iMaxTrancenceCount = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence( _dc.m_eGradeType );
			if(_iTrescendCount > iMaxTrancenceCount )  _iTrescendCount = iMaxTrancenceCount;
			SetState();
		}
		else if(strName == _TranscendenceDown)
		{
			_iTrescendCount--;
			if(_iTrescendCount < 0) _iTrescendCount = 0;
			SetState();
		}
        else if (strName == _BuyHeroButton)
        {
            _ShowMessageBuyCollectionHero();
        }
	}

	/// <summary>
	/// A press is ignored while the chosen tooltip set is already showing, so a second press does
	/// not replace the open tooltip.
	/// </summary>
	void Event_MouseButtonPress( string strgoName ) 
	{
        if (_isUsingToolTip2)
        {
            if (fcSingleton<fcUIManager>.Instance.IsShowTooltip2())
                return;
        }
        else
        {
            if (fcSingleton<fcUIManager>.Instance.IsShowTooltip())
                return;
        }

		if( strgoName == _Grade )
		{
			// The text looks like "<grade description> <grade string>[-]", and the trailing [-]
			// closes a color tag.
			string strText = fcSingleton<fcGameText>.Instance.GetText("Grade_Desc");
			strText += " ";
            strText += fcGAME_TYPE.GetGradeString(_dc.m_eGradeType, true);
			strText += "[-]";
			if (_isUsingToolTip2)
				fcSingleton<fcUIManager>.Instance.ShowTooltip2( strText, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None );
			else
				fcSingleton<fcUIManager>.Instance.ShowTooltip( strText, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None );
		}
		else if( strgoName == _ClassType )
		{
			string strText = fcGAME_TYPE.GetClassString( _dc.m_eClassType );
			if (_isUsingToolTip2)
                fcSingleton<fcUIManager>.Instance.ShowTooltip2(strText, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			else
                fcSingleton<fcUIManager>.Instance.ShowTooltip(strText, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
		}
		else if( strgoName == _Skill1 )
		{
			// The skill tooltip uses the preview level and the defense that SetState last stored
			// in _state, so it follows the current up and down settings.
			if(_dc.m_DataSkillList[0] != null) {
				int ibaseDefence = _state.p_iDefense;
				if (_isUsingToolTip2)
					fcSingleton<fcUIManager>.Instance.ShowTooltip2(_dc.m_DataSkillList[0].GetToolTip(p_iLevel, ibaseDefence), Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
				else
					fcSingleton<fcUIManager>.Instance.ShowTooltip(_dc.m_DataSkillList[0].GetToolTip(p_iLevel, ibaseDefence), Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			}
		}
		else if( strgoName == _Skill2 )
		{
			// The count is checked first because a hero may have only one skill.
			if(_dc.m_DataSkillList.Count > 1 && _dc.m_DataSkillList[1] != null) {
				int ibaseDefence = _state.p_iDefense;
                if (_isUsingToolTip2)
					fcSingleton<fcUIManager>.Instance.ShowTooltip2(_dc.m_DataSkillList[1].GetToolTip(p_iLevel, ibaseDefence), Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
				else
					fcSingleton<fcUIManager>.Instance.ShowTooltip(_dc.m_DataSkillList[1].GetToolTip(p_iLevel, ibaseDefence), Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			}
		}
	}

	/// <summary>
	/// Any release on a registered child closes the tooltip set in use, whichever child opened it.
	/// </summary>
	void Event_MouseButtonUp( string strGoName ) 
	{
        if (_isUsingToolTip2)
            fcSingleton<fcUIManager>.Instance.CloseTooltip2();
        else
		    fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}

	/// <summary>
	/// Clearing the click notification keeps a drag from also firing a click. Speed is the negative
	/// of horizontal movement times 0.02, so a drag of -50 gives 1.0.
	/// </summary>
	void OnDrag(Vector2 delta) {
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		_fDelta = -delta.x * 0.02f;
	}

	void Update() {	
		// Below 0.01 the spin stops, so Update does no work once the spring has settled.
		if( Mathf.Abs( _fDelta ) < 0.01f || _goSpawn == null )
			return;
		// The spring moves the speed toward zero each frame, and the speed is used as the turn
		// amount around the up axis.
		_fDelta = NGUIMath.SpringLerp( _fDelta, 0f, 10f, Time.deltaTime );
		_goSpawn.transform.RotateAround( Vector3.up, _fDelta );
	}

	/// <summary>
	/// Does nothing before SetData has set _dc.
	/// </summary>
	void SetState()
	{
		if( _dc == null ) {
			return;
		}
		//이펙트 생성
		if(_goHero != null) {
            // The effect is rebuilt only when the count differs from the one it was made for, so
            // upgrade clicks leave it alone. OnDisable resets the tracker to 0 so a reopened popup
            // rebuilds it.
            if(_iEffectTrascend != _iTrescendCount)
            {
				_iEffectTrascend = _iTrescendCount;
                if (_transcendEffect != null)
                {
                    Transform tParent = _transcendEffect.gameObject.transform.parent.Find(_transcendEffect.name);
                    GameObject.Destroy(tParent.gameObject);
                    _transcendEffect = null;
                }
                // Count 0 means no transcendence effect, and MAX from the lookup means none exists
                // for that count.
                if (_iTrescendCount > 0)
                {
                    fcE_BATTLE_EFFECT grade = g_EffectManager.GetTranscendEffect(_iTrescendCount);
                    if (fcE_BATTLE_EFFECT.MAX != grade)
                    {
                        _transcendEffect = g_EffectManager.CreateBattleEffect(grade, _goHero.transform.position, _goHero.transform.localRotation, _goHero.transform.localScale.x);
                        _transcendEffect.gameObject.transform.parent = _goHero.transform;
                    }
                }
            }
        }
			
        _scUpgradeCount.text = "+" + _iUpgradeCount.ToString();
        _scTranscendCount.text = "+" + _iTrescendCount.ToString();

		// Level comes from the transcendence count, and the stats are computed for that level with
		// the upgrade count.
		int iLevel = p_iLevel;
		_state.SetStates(_dc, iLevel, _iUpgradeCount);
        
        _scState.text = "LV. " + iLevel.ToString() + fcSingleton<fcGameText>.Instance.GetText("State");
		_scState1.text = fcSingleton<fcGameText>.Instance.GetText("Attack") + "   : " + _state.p_iAttack.ToString();
        _scState2.text = fcSingleton<fcGameText>.Instance.GetText("Defense") + "   : " + _state.p_iDefense.ToString();
		_scState3.text = fcSingleton<fcGameText>.Instance.GetText("HP") + "   : " + _state.p_iHP.ToString();
		// The attack speed line ends with a newline, unlike the other stat lines.
		_scState4.text = fcSingleton<fcGameText>.Instance.GetText("AttackSpeed") + " : " + _state.p_iAttackSpeed.ToString() + "\n";
	}

	/// <summary>
	/// Runs whenever the popup goes inactive. It destroys the model and both effects so the next
	/// SetData must load them again, but the two counts keep their values.
	/// </summary>
	void OnDisable()
	{		
		//이펙트 파괴....
        if (_transcendEffect != null)
        {
            Transform tParent = _transcendEffect.gameObject.transform.parent.Find(_transcendEffect.name);
            GameObject.Destroy(tParent.gameObject);
        }
        _transcendEffect = null;
        _iEffectTrascend = 0;

        if (_classEffect != null)
        {
            Transform tParent = _classEffect.gameObject.transform.parent.Find(_classEffect.name);
            GameObject.Destroy(tParent.gameObject);
        }
        _classEffect = null;
		
		GameObject.Destroy( _goHero );
		_goHero = null;
	}
	
	/// <summary>
	/// Preview level is 30 plus the transcendence count times the level cap gained per
	/// transcendence; with count 2 and 10 per step it is 50.
	/// </summary>
	private int p_iLevel {
		get {
			return ( _iTrescendCount * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel ) + 30;
		}
	}

    // 컬렉션에서 영웅 구매

    private void _UpdateEnableBuyHeroButton()
    {
        // The button stays hidden when the grade has no price entry, the player's collection entry
        // has a zero flag, or the hero's collection type is 99. The entry index is m_iPlayerIndex
        // minus 1, so that index starts at 1.
        fcDataInfoOtherType dataInfo = fcSingleton<fcDataManager>.Instance.m_OtherData.GetCollectionBuyHeroPrice(_dc.m_eGradeType);

        if (dataInfo == null || fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_dc.m_iPlayerIndex - 1].m_collectionFlag == 0 || _dc.m_iCollectionType == 99)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goBuyHeroButton, false);
            return;
        }
        fcSingleton<fcUIManager>.Instance.SetActive(_goBuyHeroButton, true);
    }

    private void _ShowMessageBuyCollectionHero()
    {
        // m_Param2 picks the currency, 0 for gold and 1 for carat, and m_Param3 is the price; any
        // other currency value returns without a message.
        fcDataInfoOtherType dataInfo = fcSingleton<fcDataManager>.Instance.m_OtherData.GetCollectionBuyHeroPrice(_dc.m_eGradeType);
        if (dataInfo == null)
        {
            fcDebug.LogError(gameObject.name + " : not found BuyCollectionHeroPriceInfo.");
            return;
        }

        bool bEnoughPrice = false;
        if (dataInfo.m_Param2 == 0)
        {
            bEnoughPrice = fcPaymentConfirm.CheckGold(dataInfo.m_Param3);
        }
        else if (dataInfo.m_Param2 == 1)
        {
            bEnoughPrice = fcPaymentConfirm.CheckCarat(dataInfo.m_Param3);
        }
        else
        {
            return;
        }

        // A failed balance check ends the flow here, with no confirm box.
        if (bEnoughPrice == false)
        {
            return;
        }
        
        // The message template's {name}, {color}, {price} and {pricetype} placeholders are filled
        // in; the color and the currency name follow the same 0 or 1 choice.
        string strText = fcSingleton<fcGameText>.Instance.GetText("UI_Collection_BuyHeroMessage");
        strText = strText.Replace("{name}", fcGAME_TYPE.GetGradeName(_dc.m_eGradeType) + fcGAME_TYPE.GetColorForString(_dc.m_eGradeType) + _dc.m_strName + "[-]");
        strText = strText.Replace("{color}", fcSingleton<fcGameText>.Instance.GetText(dataInfo.m_Param2 == 1 ? "CaratColor" : "GoldColor"));

        strText = strText.Replace("{price}", fcGAME_TYPE.ConvertNumberToString(dataInfo.m_Param3));
        strText = strText.Replace("{pricetype}", fcSingleton<fcGameText>.Instance.GetText(dataInfo.m_Param2 == 1 ? "Carat" : "Gold") + "[-]");

        // The purchase is sent only if the player confirms the box with OK, in
        // _ConfirmBuyCollectionHero.
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, (Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>)_ConfirmBuyCollectionHero);
    }

    /// <summary>
    /// The price entry is read again at confirm time, and the hero key, currency type and price are
    /// sent to the purchase packet handler; cancel does nothing.
    /// </summary>
    private void _ConfirmBuyCollectionHero(fcE_MESSAGEBOX_CONFIRM_TYPE type)
    {
        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcDataInfoOtherType dataInfo = fcSingleton<fcDataManager>.Instance.m_OtherData.GetCollectionBuyHeroPrice(_dc.m_eGradeType);
            if (dataInfo == null)
            {
                return;
            }

            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.BuyCollectionHero(_dc.m_iKey, dataInfo.m_Param2, dataInfo.m_Param3);
        }
    }
}
