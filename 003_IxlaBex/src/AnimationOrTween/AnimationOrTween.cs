/*
 * Enumerations for tweened animation: which way to play, whether to disable or enable the target,
 * and which input event starts playback.
 */
namespace AnimationOrTween
{
    /// <summary>
    /// Reverse is -1 and Forward is 1, so the sign of the value can serve as a playback direction
    /// multiplier.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle,
        Forward,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable,
        DisableAfterForward,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    public enum Trigger
    {
        OnClick = 0,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
