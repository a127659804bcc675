namespace EAnD
{
    /// <summary>
    /// Text layout settings of build A: horizontal and vertical alignment plus trimming (the twin
    /// of the readable TextFormatting.TextFormat). Each preset returns a new instance, so callers
    /// may change the result freely.
    /// </summary>
    public class cAn7
    {
        /// <summary>
        /// Top-left with word trimming, unlike the constructor's default of no trimming.
        /// </summary>
        public static cAn7 Default
        {
            get { return new cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.Word); }
        }

        /// <summary>
        /// The flags are accepted but not stored, so they have no effect on the instance.
        /// </summary>
        public cAn7(Quaratia.Platform.AxStringAlignment horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment verticalAlignment = Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming trimming = Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags formatFlags = Quaratia.Platform.Drawing.AxStringFormatFlags.None)
        {
            HorizontalAlignment = horizontalAlignment;
            VerticalAlignment = verticalAlignment;
            Trimming = trimming;
        }

        /// <summary>Top-centre with word trimming.</summary>
        public static cAn7 wAnR()
        {
            return new cAn7(Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.Word);
        }

        /// <summary>Middle-left with word trimming.</summary>
        public static cAn7 TAnP()
        {
            return new cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringTrimming.Word);
        }

        /// <summary>Centred both ways with no trimming.</summary>
        public static cAn7 IAn4()
        {
            return new cAn7(Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringTrimming.None);
        }

        public Quaratia.Platform.AxStringAlignment HorizontalAlignment { get; set; }

        public Quaratia.Platform.AxStringAlignment VerticalAlignment { get; set; }

        public Quaratia.Platform.AxStringTrimming Trimming { get; set; }
    }
}
