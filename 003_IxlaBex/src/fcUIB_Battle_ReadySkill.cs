/*
 * Animates a skill icon in two tween legs. Run activates the object, sets the icon and raises it
 * 50 units over 30% of READY_SKILL_RUNTIME. RiseSkillEnd then moves it from that raised point to
 * vTo over the remaining 70%, and ReadySkillEnd hides it. With 0.8 s the legs are 0.24 s and 0.56
 * s.
 */
using UnityEngine;

/// Skill Position 변경 스크립트
///Script/Battle/UI/fcUIB_Battle_ReadySkill
public class fcUIB_Battle_ReadySkill : MonoBehaviour
{
    public static float READY_SKILL_RUNTIME = 0.8f;

    private UISprite _scSprite              = null;
    TweenPosition _tp                       = null;
    
    Vector3 _vFrom;
    Vector3 _vTo;

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Sprite", ref _scSprite);
        
        _tp = gameObject.GetComponent<TweenPosition>();
    }

    void Start()
    {
        // Starts hidden so nothing shows until Run is called.
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
    }

    public void Run( string strSkillIcon, Vector3 vFrom, Vector3 vTo )
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);

        _scSprite.spriteName = strSkillIcon;

        _tp.ResetToBeginning();
        
        _tp.from = vFrom;
        _tp.to = vFrom + Vector3.up * 50f;
        _tp.duration = READY_SKILL_RUNTIME * 0.3f;
        _tp.Play(true);

        // The raised point is kept as the start of the second leg.
        _vFrom = _tp.to;
        _vTo = vTo;

        // Invoke calls the method by its string name, so renaming RiseSkillEnd or ReadySkillEnd
        // breaks this chain.
        Invoke("RiseSkillEnd", _tp.duration);
    }

    private void RiseSkillEnd()
    {
        _tp.ResetToBeginning();

        _tp.from = _vFrom;
        _tp.to = _vTo;
        _tp.duration = READY_SKILL_RUNTIME * 0.7f;
        _tp.Play(true);

        Invoke("ReadySkillEnd", _tp.duration);
    }

    private void ReadySkillEnd()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
    }
}
