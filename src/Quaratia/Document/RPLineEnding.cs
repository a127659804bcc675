namespace Quaratia.Document
{
    /// <summary>
    /// The end of a line as the document API shows it; styles it has no name for come back as
    /// None.
    /// </summary>
    public enum RPLineEnding
    {
        None,
        SkinnyTriangle,
        CrossBar,
        Diamond,
        FilledTriangle,
        ReverseCrow
    }
}
