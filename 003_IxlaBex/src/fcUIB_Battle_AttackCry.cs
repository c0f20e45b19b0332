/*
 * Shows a short text callout that follows a given transform's local position, then removes itself
 * after one second. SetData activates the callout, moves it under the manager's temporary UI panel
 * and stores the transform that Update tracks each frame. SetString fits the background to the
 * text and schedules CloseUI. CloseUI moves the callout back under the parent recorded in Awake
 * and deactivates it.
 */
using UnityEngine;

/// <summary>
/// This is a part of fcUIB_Battle.cs. 
/// </summary>
public class fcUIB_Battle_AttackCry : MonoBehaviour {
    UILabel _Cry;
    fcUIFlexibleSizeBG3 _BG;
    
    Transform _tf;

    GameObject _goParent;

    // Use this for initialization
    private void Awake() {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Cry", ref _Cry);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG3>(gameObject, "BG", ref _BG);
    
        // The starting parent is kept so CloseUI can return the object there after it has been
        // moved to the temporary panel.
        _goParent = gameObject.transform.parent.gameObject;
    }
    
    public void SetData(string str, Transform tf) {
        if(tf == null) return;
        transform.localPosition = tf.localPosition;
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);
        fcSingleton<fcUIManager>.Instance.ChangeParent(gameObject, fcSingleton<fcUIManager>.Instance.GetTempUIPanel(), false);
        _tf = tf;

        SetString(str);
    }

    void SetString(string str) {
        _Cry.text = str;
        NGUITools.AddWidgetCollider(_Cry.gameObject);
        BoxCollider scBC = _Cry.gameObject.GetComponent<BoxCollider>();
        // The background width is the label's collider width times its scale, plus 35 of padding.
        // A 100-wide collider at scale 1 gives 135, and the background's m_Size acts as the
        // minimum.
        float fWidth = scBC.size.x * _Cry.gameObject.transform.localScale.x + 35f;
        if(fWidth <= _BG.m_Size) {
            fWidth = _BG.m_Size;
        }
        _BG.SetSize(fWidth);
        Invoke("CloseUI", 1f);
    }

    private void Update() {
        if(_tf == null) return;
        transform.localPosition = _tf.localPosition;
    }

    void CloseUI() {
        fcSingleton<fcUIManager>.Instance.ChangeParent(gameObject, _goParent, false);
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
    }
    
}
