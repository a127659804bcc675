/*
 * Builds TextFormat values holding horizontal alignment, vertical alignment and trimming, either
 * from optional constructor arguments or from four named presets.
 */
namespace TextFormatting
{
    /// <summary>
    /// Preset text layout settings: horizontal and vertical alignment plus trimming. Each preset
    /// returns a new instance, so callers may change the result freely. The settings themselves
    /// and Default are in the other half (Rendering/MelsaVan.cs).
    /// </summary>
    public partial class TextFormat
    {
        /// <summary>
        /// Every argument is optional, so new TextFormat() yields Near horizontal, Near vertical
        /// and no trimming.
        /// </summary>
        public TextFormat(Quaratia.Platform.AxStringAlignment HorizontalAlignment_ = Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment VerticalAlignment_ = Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming Trimming_ = Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags FormatFlags_ = Quaratia.Platform.Drawing.AxStringFormatFlags.None)
        {
            HorizontalAlignment = HorizontalAlignment_;
            VerticalAlignment = VerticalAlignment_;
            Trimming = Trimming_;
        }
   
        /// <summary>
        /// Each preset starts from the default constructor and then sets all three values itself,
        /// so a change to the constructor defaults doesn't alter any preset. This one centers
        /// horizontally at the top with Word trimming.
        /// </summary>
        public static TextFormat TopCenter()
        {
            var retVal = new TextFormat();
            retVal.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            retVal.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            retVal.Trimming = Quaratia.Platform.AxStringTrimming.Word;
            return retVal;
        }

        /// <summary>
        /// Near horizontally, centered vertically, with the same Word trimming as TopCenter.
        /// </summary>
        public static TextFormat MiddleLeft()
        {
            var retVal = new TextFormat();
            retVal.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            retVal.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            retVal.Trimming = Quaratia.Platform.AxStringTrimming.Word;
            return retVal;
        }

        /// <summary>
        /// Centered on both axes; unlike TopCenter and MiddleLeft, it leaves trimming at None.
        /// </summary>
        public static TextFormat Centered()
        {
            var retVal = new TextFormat();
            retVal.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            retVal.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            retVal.Trimming = Quaratia.Platform.AxStringTrimming.None;
            return retVal;
        }

        /// <summary>
        /// Sets the same three values as the constructor defaults, spelled out so this preset stays
        /// Near, Near and untrimmed even if those defaults change.
        /// </summary>
        public static TextFormat TopLeftUntrimmed()
        {
            var retVal = new TextFormat();
            retVal.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            retVal.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            retVal.Trimming = Quaratia.Platform.AxStringTrimming.None;
            return retVal;
        }
    }
    
}
