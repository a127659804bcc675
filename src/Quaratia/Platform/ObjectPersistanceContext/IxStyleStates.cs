namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// The interaction style states a widget is scanned over. Alternates are the single states
    /// other than Normal, in flag order (the list IxStyleStateExt.CompositeStates holds); All is
    /// Normal followed by them. Combined, custom and Warning states are in neither.
    /// </summary>
    public static class IxStyleStates
    {
        public static readonly IxStyleState[] Alternates = { IxStyleState.MouseOver, IxStyleState.MouseDown, IxStyleState.Focused, IxStyleState.Selected, IxStyleState.Error, IxStyleState.Hint, IxStyleState.Disabled };

        public static readonly IxStyleState[] All = { IxStyleState.Normal, IxStyleState.MouseOver, IxStyleState.MouseDown, IxStyleState.Focused, IxStyleState.Selected, IxStyleState.Error, IxStyleState.Hint, IxStyleState.Disabled };
    }
}
