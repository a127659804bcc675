/*
 * Holds values for an SVG element subclass and maps an overflow keyword string onto the platform
 * Overflow enum stored in dAK5.
 */
namespace UAK7
{
    public class nAKk : SvgElements.SvgElement
    {
        internal void GAKD(string value)
        {
            // dAK5 is reset to Hidden first, so null or any unmatched string ends up Hidden.
            // Matching is exact and case-sensitive, so "Visible" with a capital letter also gives
            // Hidden.
            dAK5 = Quaratia.Platform.Drawing.Overflow.Hidden;
            if (value == null)
            {
                return;
            }
            if (value == "hidden")
            {
                dAK5 = Quaratia.Platform.Drawing.Overflow.Hidden;
                return;
            }
            if (value == "inherit")
            {
                dAK5 = Quaratia.Platform.Drawing.Overflow.Inherit;
                return;
            }
            if (value == "visible")
            {
                dAK5 = Quaratia.Platform.Drawing.Overflow.Visible;
                return;
            }
            if (value == "auto")
            {
                dAK5 = Quaratia.Platform.Drawing.Overflow.Auto;
                return;
            }
            if (value == "scroll")
            {
                dAK5 = Quaratia.Platform.Drawing.Overflow.Scroll;
            }
        }

        public string gAKC;

        public EAkj.xAkT xAKR;

        public int kAK6;

        public yMqd.kMqt nAKP;

        public Quaratia.Platform.Drawing.Overflow dAK5;
    }
}
