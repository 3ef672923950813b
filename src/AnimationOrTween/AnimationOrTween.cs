/*
 * Shared enums for playing animations or tweens: play direction, whether to enable or disable the
 * target around playback, and which input event starts it.
 */
namespace AnimationOrTween
{

    public enum Direction
    {
        Reverse = -1,
        /// <summary>
        /// Toggle and Forward follow implicitly as 0 and 1.
        /// </summary>
        Toggle,
        Forward,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    public enum Trigger
    {
        OnClick,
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
