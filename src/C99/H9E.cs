namespace C99
{
    /// <summary>
    /// Paragraph-level text properties. Each implementation gives its wrapping and trimming (net48
    /// has no default interface members; paragraphs of attributed text wrap and do not trim).
    /// </summary>
    public interface H9E : N90.Q9t
    {
        Quaratia.Platform.AxStringAlignment HorizontalAlignment { get; }

        double LineSpacing { get; }

        [System.Runtime.CompilerServices.SpecialName]
        a9v.l92 eCYb();

        string Text { get; }

        global::TextLists.TextListStyle ListInfo { get; }

        Quaratia.Platform.AxWordWrapping Wrapping { get; }

        Quaratia.Platform.AxStringTrimming Trimming { get; }
    }
}
