namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Handle of a gradient being edited: its centre, the end of its first or second axis, or
    /// none (Nada).
    /// </summary>
    public enum GradientPointType
    {
        Nada,
        Center,
        Axis1,
        Axis2
    }
}
