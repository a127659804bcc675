namespace Quaratia.Client.ToolBoxes
{
    /// <summary>
    /// How far a tool button's label is shortened when the toolbox is narrow. The values are
    /// consecutive and ordered from the full label to no label, since the buttons step through
    /// them with + 1 and - 1.
    /// </summary>
    public enum TruncateLevels
    {
        None,
        ThreeLetters,
        TwoLetters,
        OneLetter
    }
}
