namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// Interaction style state of a widget. Normal is the base style; the others are the states a
    /// widget can carry its own style for (the order follows the IxStyleState.Name() table).
    /// </summary>
    public enum IxStyleState
    {
        Normal,
        MouseOver,
        MouseDown,
        Selected,
        Disabled,
        Hint,
        Focused,
        SelectedFocused,
        SelectedDisabled,
        Error,
        Custom1,
        Custom2,
        Custom3,
        Custom4,
        Custom5,
        HintSelected,
        HintDisabled,
        Warning
    }
}
