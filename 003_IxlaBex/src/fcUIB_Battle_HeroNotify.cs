/*
 * Keeps a single static SkillNotify battle effect attached to one anchor transform. SetPos stores
 * the anchor and creates the effect under it at local zero with unit scale. SetShow(false)
 * destroys the effect and clears the anchor, and every call does nothing while no anchor is
 * stored.
 */
using UnityEngine;

/// <summary>
/// This is a part of fcUIB_Battle.cs. 
/// </summary>
public static class fcUIB_Battle_HeroNotify {
    static Transform _pos = null;
    static fcEffectObject _eo;

    public static void SetPos(Transform Pos) {
        _pos = Pos;
        SetShow(true);
    }

    public static void SetShow(bool bShow) {
        if (_pos == null) return;
        if (bShow == false) {
            GameObject.Destroy(_eo.gameObject);
            _pos = null;
        } else {
            // Any existing effect is destroyed first so that only one instance exists at a time.
            if(_eo != null) GameObject.Destroy(_eo.gameObject);
            _eo = g_EffectManager.CreateBattleEffect(fcE_BATTLE_EFFECT.SkillNotify, Vector3.zero, _pos.rotation, _pos.localScale.x);
            _eo.transform.parent = _pos.transform;
            _eo.transform.localPosition = Vector3.zero;
            _eo.transform.localScale = new Vector3(1, 1, 1);
            fcSingleton<fcUIManager>.Instance.SetActive(_eo.gameObject, true);
        }
    }
}
