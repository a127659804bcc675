namespace Quaratia.Platform.ObjectPersistanceContext.Legacy
{
    /// <summary>
    /// Style properties of the old file format, read back as integers. Each maps to the PName
    /// that replaces it (see the readers of legacy styles).
    /// </summary>
    public enum LegacyStyleProperty
    {
        BorderFill,
        Fill,
        BorderWidth,
        VerticalAlignment,
        HorizontalAlignment,
        FontName,
        FontSize,
        Bold,
        Italic,
        Underline,
        ForeGroundFill,
        LinePattern,
        LineEnds
    }
}
