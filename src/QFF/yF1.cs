namespace QFF
{
    /// <summary>
    /// A run of text with one format: font, size, weight, style, stretch, decorations, colour,
    /// spacing and baseline (U5V.I5K is the run that implements it).
    /// </summary>
    public interface yF1
    {
        string Family { get; }

        double Size { get; }

        int Weight { get; }

        Quaratia.Platform.AxFontStyle Style { get; }

        int Stretch { get; }

        bool Underline { get; }

        bool Strikethrough { get; }

        XrKJ.WrKo Color { get; }

        double CharacterSpacing { get; }

        Quaratia.Platform.Baseline TextBaseline { get; }

        int Length { get; }

        /// <summary>The run's stored form.</summary>
        ElI.PersistMap HFZQ();
    }
}
