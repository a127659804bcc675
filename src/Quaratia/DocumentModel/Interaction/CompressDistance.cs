namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// How far a compressing show or hide pushes the widgets around it. The value is the index of
    /// the choice in the distance drop-down: 0 (the default) is the widget's own height or width,
    /// Custom (1) a distance given by the user, which is the only case that writes a value.
    /// </summary>
    public enum CompressDistance
    {
        Custom = 1
    }
}
