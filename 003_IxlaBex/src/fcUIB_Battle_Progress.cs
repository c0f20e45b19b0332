/*
 * Simpler mission progress bar without a moving marker. SetData jumps the scroll value to
 * index/count and picks the icon by stage type. NextBattle sets a target one step ahead of the
 * current value, clamped to 1. Update raises the value toward that target at half a step per
 * second.
 */
using UnityEngine;
using System;

public class fcUIB_Battle_Progress : MonoBehaviour
{
    private UISprite        _MobIcon            = null;
    private UIScrollBar     _Progress           = null;

    private float           _fStep;
    private float           _fTargetValue;
    private bool            _bMove              = false;

	void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "MobIcon", ref _MobIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UIScrollBar>(gameObject, "Progress", ref _Progress);
    }

    public void SetData(int iBattleIndex, int iBattleCount, fcE_MISSION_STAGE_TYPE eBossType)
    {
        // For example, count 4 and index 1 give step 0.25 and a starting value of 0.25.
        _fStep = 1f / iBattleCount;

        _Progress.scrollValue = _fStep * iBattleIndex;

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
        _bMove = true;

        // The target is built from the current value, so a call made mid-animation adds to the
        // partial position. For example, 0.3 + 0.25 = 0.55.
        _fTargetValue = _Progress.scrollValue + _fStep;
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

        // The check comes before the increment, so the final frame can push the value slightly
        // past the target.
        if (_Progress.scrollValue >= _fTargetValue)
        {
            _bMove = false;
        }

        float offset = _fStep / 2;

        // Half a step per second means each segment takes about two seconds.
        _Progress.scrollValue += offset * Time.deltaTime;
    }
}
