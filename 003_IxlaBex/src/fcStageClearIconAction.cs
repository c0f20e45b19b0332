/*
 * Cross-fades a stage icon into its cleared look. Awake puts a dummy object beside this icon under
 * the same parent. PlayAction dresses and shows the dummy, then dresses and hides this icon, waits
 * a second, and fades this icon in while the dummy fades out. isRunAnimation lets callers poll for
 * the end, and the component disables itself when done.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcStageClearIconAction : MonoBehaviour {

    #region member variables
    private UISprite _sprTarget = null;
    /// <summary>
    /// The dummy is parented to this icon's parent, not to this icon, so OnDestroy has to remove it
    /// explicitly.
    /// </summary>
    private GameObject _goDummy = null;

    private bool _isRunAnimation = false;
    public bool isRunAnimation {
        get { return _isRunAnimation; }
    }
    #endregion

    #region control methods
    void Awake()
    {
        _sprTarget = gameObject.GetComponent<UISprite>();

        // Awake needs this object to have a parent, because transform.parent is used without a
        // check.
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
    #endregion

    #region custom methods

    public void SetPlayAction(fcE_MISSION_STAGE_TYPE type, bool isUpdateScale)
    {
        // Stopping first means two sequences never drive the same tweens at once.
        StopAllCoroutines();
        StartCoroutine(PlayAction(type, isUpdateScale));
    }

    private System.Collections.IEnumerator PlayAction(fcE_MISSION_STAGE_TYPE type, bool isUpdateScale)
    {
        // Motion 처리에 필요한 조작 부분은 UIWindow 쪽에서 제공하려 한다. coroutine 관련 조작이 이 클래스의 스크립트에서 일어나면
        // 외부에서 Motion 이 끝난 시점을 알 수 없는 구조가 되기 때문. 
        _isRunAnimation = true;
        fcSingleton<fcUIManager>.Instance.SetIconStageClear(_goDummy, type, false, true, isUpdateScale);
        _goDummy.GetComponent<UISprite>().depth = gameObject.GetComponent<UISprite>().depth;
        TweenAlpha ta_dummy = TweenAlpha.Begin(_goDummy, 0.001f, 1f);
        yield return new WaitForEndOfFrame();

        fcSingleton<fcUIManager>.Instance.SetIconStageClear(gameObject, type, true, true, isUpdateScale);
        TweenAlpha ta_target = TweenAlpha.Begin(gameObject, 0.001f, 0f);
        yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1.0f);
        // The tween starts with a 1 s duration toward alpha 1, then value and from are forced to 0
        // so the fade starts fully transparent whatever the current alpha is.
        ta_target = TweenAlpha.Begin(gameObject, 1f, 1f);
        ta_target.value = ta_target.from = 0f;
        ta_dummy = TweenAlpha.Begin(_goDummy, 1f, 0f);
        ta_dummy.value = ta_dummy.from = 1f;
        while( ta_dummy.value != ta_dummy.to) {
            yield return new WaitForEndOfFrame();
        }
        _isRunAnimation = false;

        this.enabled = false;
    }
    #endregion
}
