using System;

namespace QxQ9
{
    /// <summary>
    /// A stop within a gradient (build C): a colour at an offset along the gradient's vector. The
    /// readable twin is <c>ZenmeLix.Graphics.GradientStop</c>.
    /// </summary>
    public class WxQE
    {
        private double offset;
        private nxAg.NxAU color;

        public WxQE(double offset, nxAg.NxAU color)
        {
            // Rounded to two decimals, which keeps offsets comparable with the 0.01 tolerance of
            // Equals.
            this.offset = Math.Round(offset, 2, MidpointRounding.AwayFromZero);
            this.color = color;
        }

        /// <summary>
        /// The offset of the stop along the gradient vector, rounded to two decimals.
        /// </summary>
        public double umAQ()
        {
            return offset;
        }

        public nxAg.NxAU Color
        {
            get { return color; }
        }

        public override bool Equals(object b)
        {
            return Equals(b as WxQE);
        }

        public bool Equals(WxQE b)
        {
            if ((object)b == null)
            {
                return false;
            }
            if (Color != b.Color)
            {
                return false;
            }
            // Offsets within 0.01 are equal, yet the hash uses the exact offset, so equal stops can
            // hash differently.
            return Math.Abs(offset - b.offset) <= 0.01;
        }

        public override int GetHashCode()
        {
            return offset.GetHashCode() * 397 ^ Color.GetHashCode();
        }

        /// <summary>
        /// A copy of the stop.
        /// </summary>
        public WxQE ImAK()
        {
            return new WxQE(offset, Color);
        }

        public WxQE WithAlpha(byte alpha = byte.MaxValue)
        {
            return new WxQE(offset, Color.WithAlpha(alpha));
        }

        public override string ToString()
        {
            return GetType().Name + ">\r\nColor: " + Color.ToString() + " <\r\nOffset: " + offset.ToString();
        }
    }
}
