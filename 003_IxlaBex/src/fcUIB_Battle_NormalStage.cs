/*
 * Stage progress bar with a moving marker for a normal mission stage. SetData sets the bar one
 * segment per battle, places it just short of the current battle's mark, picks the icon by stage
 * type and starts the animation. NextBattle moves the bar to the previous mark and aims at the
 * next one. Each frame, Update grows the scroll value toward the target and slides the Foreground
 * sprite across the Background sprite in proportion to it.
 */
using UnityEngine;
using System;

///Project/Scripts/Battle/UI/fcUIB_Battle_NormalStage
public class fcUIB_Battle_NormalStage : MonoBehaviour
{
    private UISprite        _MobIcon            = null;
    private UIScrollBar     _Progress           = null;
    private UILabel         _StageName          = null;

    private float           _fStep;
    private float           _fTargetValue;
    private bool            _bMove              = false;
    private UISprite		_spForeground;
    private UISprite        _spBackground;
    
    private int             _battleIndex;

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "MobIcon", ref _MobIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UIScrollBar>(gameObject, "Progress", ref _Progress);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Background", ref _spBackground);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Foreground", ref _spForeground);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "StageName", ref _StageName);
    }

    public void SetData(int iBattleIndex, int iBattleCount, fcE_MISSION_STAGE_TYPE eBossType, string strName)
    {
        _battleIndex = iBattleIndex;

        // Each battle is one equal segment of the 0–1 bar. With iBattleCount 0 the float division
        // gives infinity.
        _fStep = 1f / iBattleCount;

        _fTargetValue = _fStep * iBattleIndex;
        // The bar starts 0.01 below the target so Update has a small gap to animate. For example,
        // count 5 and index 2 give step 0.2, target 0.4 and a start value of 0.39.
        _Progress.value = _fTargetValue - 0.01f;

        _StageName.text = strName;

        _bMove = true;

        // Stage types not listed here keep whatever sprite the icon already had.
        switch (eBossType)
        {
        case fcE_MISSION_STAGE_TYPE.Normal:
            _MobIcon.spriteName = "UI_ProgressBarNormal";
            break;

        case fcE_MISSION_STAGE_TYPE.HeroDrop:
            _MobIcon.spriteName = "UI_ProgressBarNamed";
            break;

        case fcE_MISSION_STAGE_TYPE.ExpDrop:
            _MobIcon.spriteName = "UI_ProgressBarNamed";
            break;

        case fcE_MISSION_STAGE_TYPE.Boss:
            _MobIcon.spriteName = "UI_ProgressBarBoss";
            break;
       case fcE_MISSION_STAGE_TYPE.ItemDrop:
            _MobIcon.spriteName = "UI_ProgressBarNormal";
            break;
        case fcE_MISSION_STAGE_TYPE.HeroDropEX:
            _MobIcon.spriteName = "UI_ProgressBarNormal";
            break;
        case fcE_MISSION_STAGE_TYPE.RandomDrop:
            _MobIcon.spriteName = "UI_ProgressBarNormal";
            break;
        }
    }

    public void NextBattle()
    {
        _battleIndex++;

        _bMove = true;

        // For example, step 0.25 and an index going from 2 to 3 give a start value of 0.5 and a
        // target of 0.75. Targets past the last battle are clamped to 1.
        _Progress.value = _fStep * (_battleIndex - 1);

        _fTargetValue = _fStep* _battleIndex;
        if (_fTargetValue > 1)
        {
            _fTargetValue = 1;
        }
    }

    void Update()
    {
        if (_bMove == false)
        {
            return;
        }

        // Reaching the target clears _bMove, but this frame still adds its increment, so the value
        // can end slightly past the target.
        if (_Progress.value >= _fTargetValue)
        {
            _bMove = false;
        }

        // The bar fills at half a segment per second, so each battle's segment takes about two
        // seconds. With step 0.25 that is 0.125 per second.
        float offset = _fStep / 2;

        _Progress.value += offset * Time.deltaTime;

		// inside the stage name area.
        UIWidget foreGroundWidget = _spBackground.GetComponent<UIWidget>();
        UIWidget myWidget = _spForeground.GetComponent<UIWidget>();
        
        // The Foreground sprite sits at the Background position plus the width difference times
        // scrollValue, so it travels from the left edge to the right edge. For example, widths 300
        // and 40 at scrollValue 0.5 give an x offset of 130.
        _spForeground.transform.localPosition = _spBackground.transform.localPosition;

        Vector3 localPos = _spBackground.transform.localPosition;
        localPos.x += (foreGroundWidget.width - myWidget.width) * _Progress.scrollValue;
        _spForeground.transform.localPosition = localPos;
    }
}
