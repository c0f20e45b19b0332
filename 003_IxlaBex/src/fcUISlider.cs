/*
 * Adds one randomly chosen loading bar effect at a slider's ThumbPos child. Awake finds the
 * UISlider and ThumbPos. Update waits until g_EffectManager.m_bInit is true, then creates the
 * effect on that frame through fcUIManager.
 */
using UnityEngine;

public class fcUISlider : MonoBehaviour {

    UISlider _slider;
    GameObject _goThumb;    //ThumbPos 物件
    bool _bStart = false;

	// Use this for initialization
    void Awake ()
    {
        //取得優勢條
        _slider = gameObject.GetComponent<UISlider>();
        if (_slider == null)
        {
            fcDebug.LogError("UISlider not Exist!", "None");
        }

        //取得ThumbPos物件
        _goThumb = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ThumbPos");
	}
    void Start()
    {
        _bStart = false;
    }
    void Update()
    {
        //只會執行一次
        if (_bStart || !g_EffectManager.m_bInit)
        {
            return;
        }
        // Setting the flag before creating the effect makes every later frame return at once.
        _bStart = true;
        
        fcE_BATTLE_EFFECT eType = fcE_BATTLE_EFFECT.UILoadingBar1;
        // Random.Range with ints excludes the upper bound, so iType is 1, 2 or 3, and 1 keeps
        // UILoadingBar1.
        int iType = UnityEngine.Random.Range(1,4);
        if (iType == 2)
        {
            eType = fcE_BATTLE_EFFECT.UILoadingBar2;
        }
        else if (iType == 3 )
        {
            eType = fcE_BATTLE_EFFECT.UILoadingBar3;
        }

        //產生凸起點
        fcEffectObject scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(eType, _goThumb);
        Vector3 vpos = scEffect.gameObject.transform.localPosition;
        // Zeroing x and y puts the effect on ThumbPos itself, with only z offset.
        vpos.x = 0.0f;
        vpos.y = 0.0f;
        vpos.z = -3.0f;
        scEffect.gameObject.transform.localPosition = vpos;
    }
}
