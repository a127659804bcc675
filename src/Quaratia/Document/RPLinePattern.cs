namespace Quaratia.Document
{
    /// <summary>
    /// Line pattern as the document API shows it; the mapping from Quaratia.Platform.LineStyle is
    /// by name, not by value.
    /// </summary>
    public enum RPLinePattern
    {
        None,
        Solid,
        Dot,
        ShortDash,
        MediumDash,
        LongDash,
        DashDot,
        DashDotDot,
        LongDashShortDash
    }
}
