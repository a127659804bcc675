using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace bxAt
{
    /// <summary>
    /// Text layout settings: horizontal and vertical alignment plus trimming (the readable
    /// TextFormatting.TextFormat). Each preset returns a new instance.
    /// </summary>
    public class VxAv
    {
        /// <summary>
        /// Top-left with word trimming, unlike the constructor's default of no trimming.
        /// </summary>
        public static VxAv Default
        {
            get { return new VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.Word); }
        }

        /// <summary>
        /// The flags are accepted but not stored.
        /// </summary>
        public VxAv(AxStringAlignment horizontalAlignment = AxStringAlignment.Near, AxStringAlignment verticalAlignment = AxStringAlignment.Near, AxStringTrimming trimming = AxStringTrimming.None, AxStringFormatFlags flags = AxStringFormatFlags.None)
        {
            HorizontalAlignment = horizontalAlignment;
            VerticalAlignment = verticalAlignment;
            Trimming = trimming;
        }

        /// <summary>Top centre, word trimming.</summary>
        public static VxAv jmSa() => new VxAv(AxStringAlignment.Center, AxStringAlignment.Near, AxStringTrimming.Word);

        /// <summary>Middle left, word trimming.</summary>
        public static VxAv DmSg() => new VxAv(AxStringAlignment.Near, AxStringAlignment.Center, AxStringTrimming.Word);

        /// <summary>Centred both ways with no trimming.</summary>
        public static VxAv cmSk() => new VxAv(AxStringAlignment.Center, AxStringAlignment.Center, AxStringTrimming.None);

        public AxStringAlignment HorizontalAlignment { get; set; }
        public AxStringAlignment VerticalAlignment { get; set; }
        public AxStringTrimming Trimming { get; set; }
    }
}
