/*
 * Drives the overhead gauge of one character: an HP bar, a level label, a boss icon and a row of
 * abnormal-status icons. SetData binds the character, sets visibility and refreshes every part.
 * UpdateLevel, UpdateHP and UpdateAbnormal can also be called alone, and each finds its child
 * widgets on first use, so they work even before Start. LateUpdate places the gauge above the
 * character each frame by projecting from the world camera to the UI camera. Update pins the HP
 * bar and its background to the local positions recorded when they were found.
 */
using UnityEngine;

/// <summary>
/// This is a part of fcUIB_Battle.cs. 
/// </summary>
public class fcUIB_Battle_InGameGaugeInfo : MonoBehaviour {
    UISprite _scHP = null;
    UISprite _scHPBG = null;
    UISprite _scLvBG = null;

    UILabel _scLV = null;
    GameObject _goBossIcon;
    /// <summary>
    /// These are recorded when the sprites are first found, and Update restores them every frame.
    /// </summary>
    Vector3 _originalHPBarLocalPosition;
    Vector3 _originalHPBarBGLocalPosition;
    GameObject _goAbnormalList;
    fcCharacterObject _co;
    Camera _WorldCam = null;
    Camera _UICam = null;
    bool _bShow = true;
    public fcCharacterObject p_co {
        get {
            return _co;
        }
        set {
            _co = value;
        }
    }

    public bool p_bShow {
        get {
            return _bShow;
        }
        set {
            _bShow = value;
        }
    }

    private void Awake() {
		// The lookup runs only if the icon has not been found yet.
		if(_goBossIcon == null) {
			_goBossIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BossMonsterIcon");
		}
        fcSingleton<fcUIManager>.Instance.SetActive(_goBossIcon, false);
    }

	void _UpdateBossIcon() {
        // The icon shows only for a character outside the player team, of grade Legend or above,
        // when the battle's planet data exists and uses stamina; a null character hides it.
        fcSingleton<fcUIManager>.Instance.SetActive(_goBossIcon, _co != null && _co.p_bPlayerTeam == false && _co.p_eGrade >= fcE_GRADE_TYPE.Legend && fcBattleManager.Instance.p_DataPlanet != null && fcBattleManager.Instance.p_DataPlanet.m_bUseStamina);
	}

    private void Start() {
        // Start and UpdateHP share this lazy lookup, and whichever runs first records the original
        // position.
        if (_scHP == null) {
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "HP", ref _scHP);
            _originalHPBarLocalPosition = new Vector3(_scHP.transform.localPosition.x, _scHP.transform.localPosition.y, _scHP.transform.localPosition.z);
        }

        if (_scHPBG == null) {
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "HP_BG", ref _scHPBG);
            _originalHPBarBGLocalPosition = new Vector3(_scHPBG.transform.localPosition.x, _scHPBG.transform.localPosition.y, _scHPBG.transform.localPosition.z);
        }
        // Clearing the camera makes LateUpdate fetch Camera.main again on its next run.
        ResetCamera();
        _UICam = NGUITools.FindCameraForLayer(fcGAME_TYPE.Layer_UI);
        // The gauge starts hidden, and SetData later shows it for a live character.
        SetShow(false);
    }

    public void ResetCamera() {
        _WorldCam = null;
    }

    private void LateUpdate() {
        if (p_co == null || p_co.m_GameObject == null) return;
        
        // Camera.main is fetched only when the cached camera is null, which happens on the first
        // frame and after ResetCamera.
        if (_WorldCam == null) _WorldCam = Camera.main;
        Vector3 v = p_co.m_GameObject.transform.position;
        // The gauge sits 0.2 above the character's height, so a character at y 0 with height 1.5
        // gets a gauge at 1.7.
        v.y = v.y + p_co.p_fHeightSize + 0.2f;
        transform.position = fcWorldPosToScreenPos.GetWP2SP(_WorldCam, _UICam, v); 
    }

    public void UpdateLevel() {
        if (_scLV == null) {
            fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LEVEL", ref _scLV);
        }
        if (_scLvBG == null) {
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "LABEL_BG", ref _scLvBG);
        }
        if (p_co != null) {
            // In PVP and Wanted modes, characters whose team differs from the player's show "?"
            // instead of their level.
            if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.PVP || fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted) {
                if (p_co.p_iTeamID != fcSingleton<fcPlayerInfo>.Instance.m_iTeamID) {
                    _scLV.text = "?";
                } else {
                    _scLV.text = p_co.p_iLevel.ToString();
                }
            } else {
                _scLV.text = p_co.p_iLevel.ToString();
            }
        } else {
            // With no bound character, the label falls back to level 1.
            _scLV.text = "1";
        }

        // The background is two wider than the label, so a 30-wide label gets a 32-wide
        // background.
        _scLvBG.width = _scLV.width + 2;
    }

    public void UpdateHP() {
        if (_scHP == null) {
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "HP", ref _scHP);
            _originalHPBarLocalPosition = new Vector3(_scHP.transform.localPosition.x, _scHP.transform.localPosition.y, _scHP.transform.localPosition.z);
        }
        if (_scHPBG == null) {
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "HP_BG", ref _scHPBG);
            _originalHPBarBGLocalPosition = new Vector3(_scHPBG.transform.localPosition.x, _scHPBG.transform.localPosition.y, _scHPBG.transform.localPosition.z);
        }

        if (p_co != null) {
            // In a guild boss raid, the character matching the raid boss key also feeds its HP
            // ratio to the battle UI's raid display.
            if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid &&
                fcBattleManager.Instance.m_GuildRaidBossKey == p_co.p_iCharacterKey) {
                fcUIManager.m_BattleUI.p_scRaid.SetData((float)p_co.p_iHP / p_co.p_iMaxHP);
            }

            // The cast forces float division, so 750 of 1000 HP gives a fill of 0.75 rather than
            // the integer result 0.
            float fPercent = (float)p_co.p_iHP / p_co.p_iMaxHP;
            _scHP.fillAmount = fPercent;

        } else {
            _scHP.fillAmount = 0f;
        }
    }

    public void UpdateAbnormal() {
        if (_goAbnormalList == null) {
            _goAbnormalList = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ABNORMAL");
        }

        // The icons are cleared before the null check, so unbinding the character leaves the row
        // empty.
        foreach (Transform child in _goAbnormalList.transform) {
            Destroy(child.gameObject);
        }
        if (p_co == null) {
            return;
        }
        foreach (fcAbnormalType elem in p_co.p_AbnormalList.m_AbnormalList) {
            // The info list is indexed by the abnormal type's integer value.
            fcAbnormalInfo scAI = fcSingleton<fcDataManager>.Instance.m_AbnormalInfoList[(int)elem.p_eAbnType];
            if (scAI != null) {
                // Entries flagged m_bRemove get no icon.
                if(elem.m_bRemove == false) {
                    string strIcon = string.Empty;
                    if (elem.p_bIsBuff) {
                        strIcon = scAI.m_strBuffIcon;
                    } else {
                        strIcon = scAI.m_strDeBuffIcon;
                    }

                    // An empty icon name for the chosen buff or debuff variant means no icon is
                    // created.
                    if (0 < strIcon.Length) {
                        // Each icon is a clone of the battle UI's abnormal template sprite and
                        // takes the template's name.
                        GameObject myobj = GameObject.Instantiate(fcUIManager.m_BattleUI.p_scAbnormalsprite.gameObject) as GameObject;
                        myobj.name = fcUIManager.m_BattleUI.p_scAbnormalsprite.gameObject.name;
                        UISprite scSprite = myobj.GetComponent<UISprite>();
                        scSprite.spriteName = strIcon;
                        myobj.transform.parent = _goAbnormalList.transform;
                        myobj.transform.localScale = new Vector3(15, 15, 1);

                        // Giving the clone the gauge's layer lets the same camera render it.
                        myobj.layer = gameObject.layer;
                        // While the cutscene manager hides the UI, any UITexture on the new icon
                        // is disabled.
                        if(fcSingleton<fcCutSceneManager>.Instance.p_bUIVisible == false) {
                            UITexture scTexture = myobj.GetComponent<UITexture>();
                            if(scTexture != null) {
                                scTexture.enabled = false;
                            }
                        }
                    }
                }
            }
        }

        UITable scTable = _goAbnormalList.GetComponent<UITable>();
        // The table lays out the rebuilt row again.
        scTable.repositionNow = true;
    }

    public void SetData(fcCharacterObject co, bool bOurforce) {
        p_co = co;
        // A null character hides the gauge here, and SetShow also hides dead characters.
        SetShow(p_co != null);
        _UpdateBossIcon();
        UpdateLevel();
        UpdateHP();
        UpdateAbnormal();
        
        if (_scHP != null) {
            // The HP sprite is looked up in UpdateHP just above, so it normally exists by this
            // point.
            _scHP.spriteName = bOurforce ? "UI_HPbarOur" : "UI_HPbarEnemy";
        }
    }

    public void SetShow(bool bShow) {
        // Only a bound, live character can be shown, and any other state forces the gauge hidden
        // whatever bShow says.
        if (p_co != null && p_co.p_bLive) {
            _bShow = bShow;
            fcSingleton<fcUIManager>.Instance.ShowUI(gameObject, bShow);
        } else {
            _bShow = false;
            fcSingleton<fcUIManager>.Instance.ShowUI(gameObject, false);
        }
    }

    void Update() {
        if (_scHP != null) {
            // Any drift from the recorded position is logged with both positions and the current
            // time, and the bar is then snapped back in every case.
            if (_scHP.transform.localPosition.x != _originalHPBarLocalPosition.x || 
                _scHP.transform.localPosition.y != _originalHPBarLocalPosition.y || 
                _scHP.transform.localPosition.z != _originalHPBarLocalPosition.z) {
                fcDebug.LogError("different position. _scHP.localPositon(" + _scHP.transform.localPosition.x + ", " + _scHP.transform.localPosition.y + ", " + _scHP.transform.localPosition.z + ") _orgLocalPositon(" + _originalHPBarLocalPosition.x + ", " + _originalHPBarLocalPosition.y + ", " + _originalHPBarLocalPosition.z + ")" + System.DateTime.Now);
            }
            _scHP.transform.localPosition = _originalHPBarLocalPosition;
        }
        if (_scHPBG != null) {
            if (_scHPBG.transform.localPosition.x != _originalHPBarBGLocalPosition.x || 
                _scHPBG.transform.localPosition.y != _originalHPBarBGLocalPosition.y || 
                _scHPBG.transform.localPosition.z != _originalHPBarBGLocalPosition.z) {
                fcDebug.LogError("different position. _scHPBG.localPositon(" + _scHPBG.transform.localPosition.x + ", " + _scHPBG.transform.localPosition.y + ", " + _scHPBG.transform.localPosition.z + ") _orgLocalPositon(" + _originalHPBarBGLocalPosition.x + ", " + _originalHPBarBGLocalPosition.y + ", " + _originalHPBarBGLocalPosition.z + ")" + System.DateTime.Now);
            }
            _scHPBG.transform.localPosition = _originalHPBarBGLocalPosition;
        }
    }

}
