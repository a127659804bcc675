namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// The kind of a step recorded on a transform matrix, so consumers can switch on it and cast
    /// the step to its class.
    /// </summary>
    public enum MatrixOperationType
    {
        Rotate,
        Translate,
        Scale
    }
}
