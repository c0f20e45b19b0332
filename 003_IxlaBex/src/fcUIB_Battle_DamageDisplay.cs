/*
 * Displays one floating damage number for a character and destroys itself when done. SetDamage
 * shows the absolute value, picks a colour and extra visuals by damage type, and calls _SetTarget.
 * _SetTarget projects the point above the character into UI space, centres and clamps the number,
 * and schedules _AddTweenPosition 0.3 s later. That method makes the number rise for one second,
 * after which DestroyDP removes it. For poison and other non-critical, non-miss types, Update
 * follows the character and shrinks the number during the first 0.3 s; critical and miss numbers
 * stay where they were placed.
 */
using UnityEngine;

/// <summary>
/// This is a part of fcUIB_Battle.cs. 
/// </summary>
public class fcUIB_Battle_DamageDisplay : MonoBehaviour {
    fcCharacterObject _co;
    fcUIShowNumber _ShowNum;

    /// <summary>
    /// The value is passed to ViewportToScreenPoint, so it is used as a viewport coordinate of the
    /// UI camera.
    /// </summary>
    Vector3 _vPos;          // screen pos
    Vector3 _vFromScale;    // scale difference
    Vector3 _vToScale;      // scale difference
    float _fAccTime = 0f;
    
    Camera _WorldCamera;
    Camera _uiCam;
    float _fDuration = 1.0f;
    
    GameObject _goCritical;
    GameObject _goMiss;

    bool _bNotNomalDame = false;
    UILabel _scTypeText;

    private void Awake() {
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIShowNumber>(gameObject, "Damage", ref _ShowNum);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "MissText", ref _scTypeText);
        
        _uiCam = NGUITools.FindCameraForLayer(fcGAME_TYPE.Layer_UI);

        _goCritical = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Critical");
        _goMiss = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Miss");
    }
    
    public void SetDamage(fcCharacterObject co, int iDamage, fcDAMAGE_TYPE eDamageType) {
        _fAccTime = 0f;
        _fDuration = 1.0f;
        _co = co;
        // The sign is dropped from the display, so -120 shows as 120; the sign only matters for
        // the green colour further down.
        _ShowNum.SetNumber(Mathf.Abs(iDamage));
        fcSingleton<fcUIManager>.Instance.SetActive(_goMiss, false);

        // _SetTarget runs for every type, including Miss, so each one counts toward the
        // character's m_iDpDamageCount and schedules its own rise and destroy.
        _SetTarget();

        _ShowNum.SetColor(Color.white);
        _scTypeText.color = Color.white;
        // While this is true, Update neither tracks nor scales the number; only the Poison branch
        // and the default branch clear it.
        _bNotNomalDame = true;
        if (eDamageType == fcDAMAGE_TYPE.Critical) {
            _ShowNum.SetColor(Color.red);
            fcEffectObject effectObj = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UICriticalDamage, _goCritical);
            if(effectObj != null) effectObj.transform.localPosition = new Vector3(0f, 2.83f, 0f);
        } else if (eDamageType == fcDAMAGE_TYPE.Miss) {
            _ShowNum.SetColor(Color.yellow);
            fcSingleton<fcUIManager>.Instance.SetActive(_goMiss, true);
            _scTypeText.text = "Miss";
            _scTypeText.color = Color.yellow;
        } else if (eDamageType == fcDAMAGE_TYPE.Poison) {
            _ShowNum.SetColor(Color.magenta);
            _bNotNomalDame = false;
        }
        else {
			// In the default branch a positive value is green and zero or negative stays white, so
			// 50 shows green and -50 shows white "50".
			if(iDamage > 0) {
				_ShowNum.SetColor(Color.green);
			}
            _bNotNomalDame = false;
        }
    }

    private void _SetTarget() {
        // Without a character or its game object, this returns before the counter increment and
        // before the tween is scheduled.
        if (_co == null || _co.m_GameObject == null) return;
        Vector3 vPos = _co.m_GameObject.transform.position;
        vPos.y += _co.p_fHeightSize;


        Camera WorldCam = fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera;
        _vPos = fcWorldPosToScreenPos.GetWP2SP(WorldCam, _uiCam, vPos);
        // The first number on a character is centred. While earlier numbers for it are still
        // alive, x gets a random offset in [-0.3, 0.3] so the numbers don't stack exactly.
        if(_co.m_iDpDamageCount > 0) {
            _vPos.x += Random.Range(-0.3f, 0.3f);
        }
        // This counter is shared by every damage number on the character, and DestroyDP decrements
        // it.
        ++_co.m_iDpDamageCount;
        _vFromScale = new Vector3(50, 50, 1);
        _vToScale = new Vector3(20, 20, 1);
        // This overrides the 1.0 set in SetDamage, so both the shrink in Update and the wait
        // before rising last 0.3 s.
        _fDuration = 0.3f;
        _ShowNum.SetSize(_vToScale);
        _ShowNum.SetReposition();

        // The point is converted to screen pixels, moved left by half the number's width, then
        // converted back. A number 40 wide shifts 20 pixels, which centres it over the character.
        Vector3 v = _uiCam.ViewportToScreenPoint(_vPos);
        float fWidth = _ShowNum.GetSize().x;
        v.x -= fWidth * 0.5f;
        transform.position = _uiCam.ScreenToViewportPoint(v);

        // Local x is clamped to ±40% of the screen width, which is [-512, 512] when Screen.width
        // is 1280.
        if (transform.localPosition.x < -Screen.width * 0.4f) {
            transform.localPosition = new Vector3(-Screen.width * 0.4f, transform.localPosition.y, transform.localPosition.z);
        } else if (transform.localPosition.x >= Screen.width * 0.4f) {
            transform.localPosition = new Vector3(Screen.width * 0.4f, transform.localPosition.y, transform.localPosition.z);
        }

        Invoke("_AddTweenPosition", _fDuration);
    }

    private void _AddTweenPosition() {
        TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		tp.duration = 1.0f;
        tp.from = transform.localPosition;
        // The number rises 100 local units over one second, and DestroyDP then runs after that
        // same duration.
        tp.to = tp.from + Vector3.up * 100f;
        tp.ignoreTimeScale = false;
        Invoke("DestroyDP", tp.duration);
    }

    void Update() {
        if (_bNotNomalDame) return;
        if (_co.m_GameObject == null) return;
        // Tracking stops once _fAccTime reaches _fDuration, which keeps Update from overwriting
        // the TweenPosition added at that time.
        if (_fAccTime < _fDuration) {
            Vector3 vPos = _co.m_GameObject.transform.position;
            vPos.y += _co.p_fHeightSize;
            
            Camera WorldCam = fcSingleton<fcCutSceneManager>.Instance.p_CurrentCamera;
            _vPos = fcWorldPosToScreenPos.GetWP2SP(WorldCam, _uiCam, vPos);
            _fAccTime += Time.deltaTime;
            // The interpolation factor goes from 0 to 1, so halfway through 0.3 s the scale is 35
            // on x and y.
            Vector3 vNowScale = Vector3.Lerp(_vFromScale, _vToScale, _fAccTime / _fDuration);
            _ShowNum.SetSize(vNowScale);
            Vector3 v = _uiCam.ViewportToScreenPoint(_vPos);
            float fWidth = _ShowNum.GetSize().x;
            v.x -= fWidth * 0.5f;
            transform.position = _uiCam.ScreenToViewportPoint(v);

            if (transform.localPosition.x < -Screen.width * 0.4f) {
                transform.localPosition = new Vector3(-Screen.width * 0.4f, transform.localPosition.y, transform.localPosition.z);
            } else if (transform.localPosition.x >= Screen.width * 0.4f) {
                transform.localPosition = new Vector3(Screen.width * 0.4f, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }
    
    public void DestroyDP() {
        --_co.m_iDpDamageCount;
        Destroy(gameObject);
    }
}
