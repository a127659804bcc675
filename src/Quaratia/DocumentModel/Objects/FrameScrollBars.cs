namespace Quaratia.DocumentModel.Objects
{
    public enum FrameScrollBars
    {
        /// <summary>
        /// The zeroed value: no scroll bar setting given.
        /// </summary>
        None = 0,
        Auto = 1,
        Scroll,
        Hidden
    }
}
