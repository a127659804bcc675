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
            QmAG(offset);
            this.color = color;
        }

        /// <summary>
        /// The offset of the stop along the gradient vector, rounded to two decimals.
        /// </summary>
        public double umAQ()
        {
            return offset;
        }

        /// <summary>
        /// Sets the offset, rounded to two decimals, which keeps offsets comparable with the 0.01
        /// tolerance of <see cref="DmA1"/>.
        /// </summary>
        public void QmAG(double value)
        {
            offset = Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        public nxAg.NxAU Color
        {
            get { return color; }
            set { color = value; }
        }

        public static bool operator ==(WxQE a, WxQE b)
        {
            if ((object)a == null)
                return (object)b == null;

            return a.DmA1(b);
        }

        public static bool operator !=(WxQE a, WxQE b) => !(a == b);

        public override bool Equals(object b)
        {
            return DmA1(b as WxQE);
        }

        /// <summary>
        /// Equal colours and offsets within 0.01.
        /// </summary>
        public bool DmA1(WxQE b)
        {
            if ((object)b == null)
            {
                return false;
            }
            if (Color != b.Color)
            {
                return false;
            }
            // Offsets less than 0.01 apart are equal, yet the hash uses the exact offset, so equal
            // stops can hash differently.
            return Math.Abs(offset - b.offset) < 0.01;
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
