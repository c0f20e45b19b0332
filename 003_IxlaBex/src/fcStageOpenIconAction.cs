/*
 * Plays a stage-open effect on an icon. Awake creates a dummy sibling under the same parent.
 * PlayAction dresses the dummy through fcUIManager.SetIconStageClear and shows it over this icon,
 * which is dressed with other flags and hidden. After half a second the dummy shakes, rests for
 * 0.3 s, and then this icon fades in while the dummy fades out over one second. isRunAnimation
 * stays true from start to finish so callers can poll for the end, and the component disables
 * itself afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcStageOpenIconAction : MonoBehaviour {

    #region member variables
    private UISprite _sprTarget = null;
    private GameObject _goDummy = null;

    private bool _isRunAnimation = false;
    public bool isRunAnimation {
        get { return _isRunAnimation; }
    }

    /// <summary>
    /// Shake amplitude in local units: x within ±4 and y within ±2.
    /// </summary>
    Vector2 _shakePower = new Vector2(4f, 2f);
    #endregion

    #region control methods
    void Awake()
    {
        _sprTarget = gameObject.GetComponent<UISprite>();

        _goDummy = new GameObject("StageIconDummy");
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goDummy, gameObject.transform.parent.gameObject);
        _goDummy.transform.localPosition = Vector3.zero;
        _goDummy.transform.localScale = Vector3.one;
    }

    void OnDestroy()
    {
        if (_goDummy)
            GameObject.Destroy(_goDummy);
    }

    public void SetPlayAction(fcE_MISSION_STAGE_TYPE type, bool isUpdateScale)
    {
        StopAllCoroutines();
        StartCoroutine(PlayAction(type, isUpdateScale));
    }

    private System.Collections.IEnumerator PlayAction(fcE_MISSION_STAGE_TYPE missionType, bool isUpdateScale)
    {
        // Motion 처리에 필요한 조작 부분은 UIWindow 쪽에서 제공하려 한다. coroutine 관련 조작이 이 클래스의 스크립트에서 일어나면
        // 외부에서 Motion 이 끝난 시점을 알 수 없는 구조가 되기 때문. 
        _isRunAnimation = true;
        fcSingleton<fcUIManager>.Instance.SetIconStageClear(_goDummy, missionType, false, false, isUpdateScale);
        _goDummy.GetComponent<UISprite>().depth = gameObject.GetComponent<UISprite>().depth;
        TweenAlpha ta_dummy = TweenAlpha.Begin(_goDummy, 0.001f, 1f);
        yield return new WaitForEndOfFrame();

        fcSingleton<fcUIManager>.Instance.SetIconStageClear(gameObject, missionType, false, true, isUpdateScale);
        TweenAlpha ta_target = TweenAlpha.Begin(gameObject, 0.001f, 0f);
        yield return new WaitForSeconds(0.5f);

        Vector3 shakePosition = Vector3.zero;

        // Ten offsets, each held for two FixedUpdate steps; at Unity's default 0.02 s fixed step
        // that is about 0.4 s of shaking.
        for (int ii = 0; ii < 10; ii++)
        {
            shakePosition.Set(UnityEngine.Random.Range(-_shakePower.x, _shakePower.x), UnityEngine.Random.Range(-_shakePower.y, _shakePower.y), 0f);
            _goDummy.transform.localPosition = shakePosition;
            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();
        }
        // Snaps the dummy back so it ends exactly over the real icon before the fade.
        _goDummy.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.3f);

        ta_target = TweenAlpha.Begin(gameObject, 1f, 1f);
        ta_target.value = ta_target.from = 0f;
        ta_dummy = TweenAlpha.Begin(_goDummy, 1f, 0f);
        ta_dummy.value = ta_dummy.from = 1f;
        while (ta_dummy.value != ta_dummy.to)
        {
            yield return new WaitForEndOfFrame();
        }
        _isRunAnimation = false;

        this.enabled = false;
    }
    #endregion
}
