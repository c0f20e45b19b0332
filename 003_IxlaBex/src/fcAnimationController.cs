/*
 * Plays and chains clips on this object's Animation component by short name, and runs frame event
 * data alongside them. Awake indexes every AnimationState by the text after its last underscore,
 * and Play, FindAnimation and the chaining in Update all look clips up through that index. Play
 * records the current state and any follow-up clip, and hands the full state name to the frame
 * event object. It then takes the clip speed from that object unless the stop flag is set. Update
 * starts the follow-up once nothing is playing, ticks the frame event each frame, and restores a
 * speed saved by SetStopDelay when its timer runs out.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 컷신 캐릭터 및 오브젝트들의 Animation 컨트롤 클래스
/// </summary>
public class fcAnimationController : MonoBehaviour
{
    /// <summary>
    /// Root handed in by SetCurrentCutSceneRoot; the damage and activation handlers read it, and
    /// the activation handler does nothing while it is null.
    /// </summary>
    private fcCutSceneRoot              _CurrentCutSceneRoot    = null;

    /// <summary>
    /// Keyed by the hash of the short clip name, so "Hero_Attack" is stored and found as "Attack";
    /// when a short name repeats, the first state is kept.
    /// </summary>
    private Dictionary<int, AnimationState> _AnimationList      
            = new Dictionary<int, AnimationState>();

    /// <summary>
    /// Short name last passed to a successful Play, or the suffix of the default clip found in
    /// Awake.
    /// </summary>
    private string                      _strCurrentAnimation    = string.Empty;

    /// <summary>
    /// Kept between LoadData calls, so a later call with an empty name reloads the same file.
    /// </summary>
    public string                       m_LoadFileName          = string.Empty;
    /// <summary>
    /// Follow-up clip that Update starts once the component stops playing; each successful Play
    /// replaces it, and an empty string means no chain.
    /// </summary>
    private string                      _strNextAnimation       = string.Empty;
    private AnimationState              _CurrentAnimState       = null;
    /// <summary>
    /// While true, every Play leaves the new clip at speed 0; Play never clears it.
    /// </summary>
    private bool                        _bNextAnimationStop     = false;

    /// <summary>
    /// State paused by SetStopDelay, held until Update gives its speed back.
    /// </summary>
    private AnimationState              _animStateBackup        = null;
    private float                       _fStopDelayTime         = 0.0f;
    /// <summary>
    /// Speed to give back when the delay ends; reset to 1 afterwards.
    /// </summary>
    private float                       _fBackupSpeed           = 1.0f;

    private fcCharacterFrameEvent       _FrameEvent           
            = new fcCharacterFrameEvent();

    /// <summary>
    /// 현재 클립 이름
    /// </summary>
    public string p_CurrentAnimationName
    {
        get
        {
            return _strCurrentAnimation;
        }
    }

    /// <summary>
    /// 현재 엔진 클립 객체가 아닌 AnimationState 를 리턴
    /// </summary>
    public AnimationState p_CurrentAnimationState
    {
        get
        {
            return _CurrentAnimState;
        }
    }

    public bool p_bNextAnimationStop
    {
        set
        {
            _bNextAnimationStop = value;
        }
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 애니메이션 리스트를 등록
    /// </summary>
    private void Awake()
    {
        foreach (AnimationState animState in gameObject.GetComponent<Animation>())
        {
            string strOrgName   = animState.name;

            // With no underscore the index is -1, so Substring(0) keeps the whole name.
            int iNamePos        = strOrgName.LastIndexOf("_");
            string strAnim      = strOrgName.Substring(iNamePos + 1);

            AnimationState findAnimState;
            // Short names are compared through their hash; a repeated one is logged and the
            // earlier state stays in the list.
            if (_AnimationList.TryGetValue(strAnim.GetHashCode(), out findAnimState))
            {
                fcDebug.LogError("Duplicate animation : " + strAnim + "(" + 
                    gameObject.name + ")", "None");
            }
            else
            {
                _AnimationList.Add(strAnim.GetHashCode(), animState);
            }

            // 시작 클립 진입
            if (null != gameObject.GetComponent<Animation>().clip
                && gameObject.GetComponent<Animation>().clip.name == strOrgName)
            {
                // The default clip is matched on its full name, but the current name is stored
                // short so it agrees with what Play and FindAnimation take.
                _strCurrentAnimation    = strAnim;
                _CurrentAnimState       = animState;
            }
        }
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 저장한 FrameEvent 불러오기
    /// </summary>
    /// <param name="strFileName"></param>
    public void LoadData(string strFileName)
    {
        // A non-empty name replaces the remembered file and an empty one falls back to it; if
        // neither is set, nothing loads.
        if (0 < strFileName.Length)
        {
            m_LoadFileName      = strFileName;
        }

        if (0 == m_LoadFileName.Length)
        {
            return;
        }

        _FrameEvent.LoadData(m_LoadFileName);

        // 별일 없으면 load 된 데이터는 바로 사용하는게 좋지만,
        // 후의 확장성을 대비해서 frame 리스트화
        _FrameEvent.MakeFrameList();
    }

    public void SetFrameEventData(fcCharacterFrameEvent frameEvent)
    {
        // Replaces the frame event object outright, so data loaded by LoadData is no longer used
        // by Play or Update.
        _FrameEvent = frameEvent;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 애니메이션을 플레이 시킴 
    /// fFadeTime = CrossFade 시간 (0일 경우 실행 전 완전 정지)
    /// </summary>
    /// <param name="strAniName"></param>
    /// <param name="fFadeTime"></param>
    /// <returns></returns>
    public AnimationState Play(string strAniName, string strNextAniName = "",
        float fFadeTime = 0.3f)
    {
        AnimationState animState    = FindAnimation(strAniName);
        // An unknown name logs and returns null before any field changes, so the previous clip,
        // its chain and its frame events stay in effect.
        if (null == animState)
        {
            fcDebug.LogError("Not found animation : " + strAniName + "(" +
                             gameObject.name + ")", "None");
            return null;
        }

        // The next name assigned after these defaults to empty, so a call without one cancels any
        // pending chain.
        _strCurrentAnimation        = strAniName;
        _CurrentAnimState           = animState;

        // 지연 연결형 클립 처리
        _strNextAnimation           = strNextAniName;

        // 프레임 이벤트 설정
        _FrameEvent.SetFrameEvent(animState.name);

        // fFadeTime 이 0이면 정지 후 즉시 재생, 
        // 그 외에는 CrossFade 로 전환
        if (0 == fFadeTime)
        {
            // Stopping first rewinds the clip, so a zero fade restarts it from its start instead
            // of blending in.
            GetComponent<Animation>().Stop(animState.name);
            GetComponent<Animation>().Play(animState.name);
        }
        else
        {
            GetComponent<Animation>().CrossFade(animState.name, fFadeTime);
        }

        // The flag freezes the clip at speed 0 as soon as it starts; otherwise the speed comes
        // from the frame event data under the full state name.
        if (_bNextAnimationStop)
        {
            animState.speed         = 0;
        }
        else
        {
            animState.speed         = _FrameEvent.GetAnimSpeed(animState.name);
        }
        
        return animState;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 애니메이션 리스트에서 찾아 AnimationState 객체를 리턴
    /// </summary>
    /// <param name="strAniName"></param>
    /// <returns></returns>
    public AnimationState FindAnimation(string strAniName)
    {
        AnimationState findAnimState;
        // Looks up by the hash of the short name built in Awake, so a full state name such as
        // "Hero_Attack" returns null.
        if (_AnimationList.TryGetValue(strAniName.GetHashCode(), 
            out findAnimState))
        {
            return findAnimState;
        }

        return null;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 애니메이션이 종료되는 시점에서 애니메이션을 연결함.
    /// </summary>
    private void Update()
    {
        // The follow-up is played with the default 0.3 fade and an empty next name, so a chain
        // runs one step and then clears itself.
        if (false == GetComponent<Animation>().isPlaying
            && 0 < _strNextAnimation.Length)
        {
            Play(_strNextAnimation);
        }

        // execute data in frame
        _FrameEvent.Update(gameObject, _CurrentAnimState);

        // A delay of zero or less never starts this countdown, so a clip paused that way keeps
        // speed 0.
        if (0.0f < _fStopDelayTime)
        {
            _fStopDelayTime         -= Time.deltaTime;
            // Example: a clip at speed 1.5 paused with SetStopDelay(0.5) gets 1.5 back on the
            // first frame the timer reaches 0 or below, and the saved speed resets to 1.
            if (_fStopDelayTime <= 0.0f && null != _animStateBackup)
            {
                _animStateBackup.speed  = _fBackupSpeed;
                _animStateBackup        = null;
                _fBackupSpeed           = 1.0f;
            }
        }
    }

    //--------------------------------------------------------------------------
    private void _Event_FrameData(string strIndex)
    {
        // Passes the index string with this GameObject to the frame event object, the same as
        // ExecuteData.
        _FrameEvent.Execute_FrameData(strIndex, gameObject);
    }

    //--------------------------------------------------------------------------
    private void _Event_Damage()
    {
        // Reads the damage percent queued on the cut scene manager.
        int iPercent = fcSingleton<fcCutSceneManager>.Instance.p_QueueDamage;
        fcDebug.Log("[XML_EVENT]Damage - " + iPercent.ToString(), "CutScene");

        // A zero percent is logged, and neither the percent nor the root is published.
        if (0 == iPercent)
        {
            fcDebug.LogError("CutScene Error!! Damage set 0!!!(" 
                + _strCurrentAnimation + ")", "None");
            return;
        }

        fcSingleton<fcCutSceneManager>.Instance.p_iDamagePercent 
            = iPercent;
        
        // Publishes this controller's cut scene root along with the percent; it is null if no root
        // was set.
        fcSingleton<fcCutSceneManager>.Instance.p_DamageCutSceneRoot 
            = _CurrentCutSceneRoot;
    }

    //--------------------------------------------------------------------------
    // frame data를 통한 바인드된 자식 오브젝트 처리
    private void _Event_Active(string strFindName)
    {
        if (null == _CurrentCutSceneRoot)
        {
            return;
        }

        _CurrentCutSceneRoot.ActiveChild(strFindName);
    }

    //--------------------------------------------------------------------------
    // E_UTIL_MESH_ON (이름)
    private void _Event_EnableMesh(string strFineName)
    {
        // Both mesh handlers do nothing when no child of that name is found.
        Transform findTransform
            = fcCutSceneUtil.GetChildTransform(transform, strFineName);
        if (null == findTransform)
        {
            return;
        }

        // Toggles the whole child object, so its children and components go with it; the render
        // handlers instead leave the object active.
        findTransform.gameObject.SetActive(true);
    }

    // E_UTIL_MESH_OFF (이름)
    private void _Event_DisableMesh(string strFineName)
    {
        Transform findTransform
            = fcCutSceneUtil.GetChildTransform(transform, strFineName);
        if (null == findTransform)
        {
            return;
        }

        findTransform.gameObject.SetActive(false);
    }

    //--------------------------------------------------------------------------
    // E_UTIL_RENDER_ON (이름)
    private void _Event_EnableRender(string strFineName)
    {
        Transform findTransform
            = fcCutSceneUtil.GetChildTransform(transform, strFineName);
        if (null == findTransform)
        {
            return;
        }

        // GetComponentsInChildren skips inactive objects by default, so renderers under an
        // inactive descendant keep their state.
        Renderer[] childRenderers
            = findTransform.gameObject.GetComponentsInChildren<Renderer>();
        foreach(Renderer renderer in childRenderers)
        {
            renderer.enabled    = true;
        }
    }

    // E_UTIL_RENDER_OFF (이름)
    private void _Event_DisableRender(string strFineName)
    {
        Transform findTransform
            = fcCutSceneUtil.GetChildTransform(transform, strFineName);
        if (null == findTransform)
        {
            return;
        }

        Renderer[] childRenderers
            = findTransform.gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in childRenderers)
        {
            renderer.enabled    = false;
        }
    }

    //--------------------------------------------------------------------------
    // 특정 프레임 인덱스 값을 강제 실행
    public void ExecuteData(string strIndex)
    {
        _FrameEvent.Execute_FrameData(strIndex, this.gameObject);
    }

    //--------------------------------------------------------------------------
    // 프레임 인덱스에 해당하는 데이터를 리턴
    public fcCutSceneDataBase GetData(string strIndex)
    {
        return _FrameEvent.GetData(strIndex);
    }

    //--------------------------------------------------------------------------
    // 특정 애니메이션의 speed를 리턴
    public float GetAnimationSpeed(AnimationState animState)
    {
        // Gives the speed that Play applies when the stop flag is off.
        return _FrameEvent.GetAnimSpeed(animState.name);
    }

    //--------------------------------------------------------------------------
    public void SetCurrentCutSceneRoot(fcCutSceneRoot cutSceneRoot)
    {
        _CurrentCutSceneRoot        = cutSceneRoot;
    }

    //--------------------------------------------------------------------------
    // 현재 애니메이션을 멈추고, fTime 경과되면 원래 속도로 복귀
    public void SetStopDelay(float fTime)
    {
        // With no current state the call does nothing.
        if (null != _CurrentAnimState)
        {
            // A second call on the same paused state keeps the speed saved first instead of saving
            // 0. Example: at speed 1.5, SetStopDelay(0.5) and then SetStopDelay(0.3) while still
            // paused keep 1.5 saved and restart the timer at 0.3.
            if (_animStateBackup != _CurrentAnimState || 0.0f != _CurrentAnimState.speed)
            {
                _fBackupSpeed           = _CurrentAnimState.speed;
            }
            _animStateBackup            = _CurrentAnimState;
            _fStopDelayTime             = fTime;

            _CurrentAnimState.speed     = 0.0f;
        }
    }
}
