using System;

namespace jrVc
{
    /// <summary>
    /// Build B's gradient stop: a colour at an offset along the gradient's vector (the readable
    /// twin is ZenmeLix.Graphics.GradientStop). gnNW / qnNw read and write the offset, which is
    /// kept rounded to two decimals.
    /// </summary>
    public class SrVL
    {
        private double offset;

        private XrKJ.WrKo color;

        public SrVL(double offset, XrKJ.WrKo color)
        {
            Lraj.eraw.uYtZJ6();
            this.qnNw(offset);
            this.Color = color;
        }

        /// <summary>The offset.</summary>
        public double gnNW()
        {
            return this.offset;
        }

        /// <summary>
        /// Sets the offset rounded to two decimals, halves away from zero, so offsets stay
        /// comparable with the 0.01 tolerance of YnNZ.
        /// </summary>
        public void qnNw(double value)
        {
            this.offset = global::MathUtilities.MathExtensions.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        public XrKJ.WrKo Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        /// <summary>A new stop with the same offset and colour.</summary>
        public SrVL cnNP()
        {
            return new SrVL(this.offset, this.color);
        }

        /// <summary>
        /// Equal colours and offsets within 0.01; a null stop is unequal.
        /// </summary>
        public bool YnNZ(SrVL other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if (this.Color != other.Color)
            {
                return false;
            }
            return global::MathUtilities.MathExtensions.IsClose(this.offset, other.offset, 0.01);
        }

        public override bool Equals(object obj)
        {
            return this.YnNZ(obj as SrVL);
        }

        /// <summary>
        /// Uses the exact offset, so stops equal within the tolerance can hash apart.
        /// </summary>
        public override int GetHashCode()
        {
            return this.offset.GetHashCode() * 397 ^ this.color.GetHashCode();
        }
    }
}
