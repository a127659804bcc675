using System;

namespace VrxX
{
    /// <summary>
    /// Build B's drop-shadow settings (build A's twin is Dast.Effects.Shadow). Setters other than
    /// On are private, so values change only through the constructors, Copy and TcO8, which
    /// return new instances or this one.
    /// </summary>
    public class brxf
    {
        /// <summary>Black at alpha 80.</summary>
        private readonly XrKJ.WrKo DefaultColor = XrKJ.WrKo.FromArgb(80, 0, 0, 0);

        private bool on;

        private double offsetX;

        private double offsetY;

        private double blurRadius;

        private double spread;

        private XrKJ.WrKo color;

        /// <summary>
        /// The blur is clamped to 0..200 here only; Copy takes the value as given. A null colour
        /// gives black at alpha 80.
        /// </summary>
        public brxf(bool on = true, double offsetX = 0, double offsetY = 0, double blurRadius = 10, double spread = 0, XrKJ.WrKo? color = default(XrKJ.WrKo?))
        {
            Lraj.eraw.uYtZJ6();
            this.On = on;
            this.OffsetX = offsetX;
            this.OffsetY = offsetY;
            this.BlurRadius = Math.Min(Math.Max(blurRadius, 0), 200);
            this.Spread = spread;
            this.Color = color ?? this.DefaultColor;
        }

        public bool On
        {
            get { return this.on; }
            set { this.on = value; }
        }

        public double OffsetX
        {
            get { return this.offsetX; }
            private set { this.offsetX = value; }
        }

        public double OffsetY
        {
            get { return this.offsetY; }
            private set { this.offsetY = value; }
        }

        public double BlurRadius
        {
            get { return this.blurRadius; }
            private set { this.blurRadius = value; }
        }

        public double Spread
        {
            get { return this.spread; }
            private set { this.spread = value; }
        }

        public XrKJ.WrKo Color
        {
            get { return this.color; }
            private set { this.color = value; }
        }

        /// <summary>The offset as a point.</summary>
        public irxv.srxh kc2q()
        {
            return new irxv.srxh(this.OffsetX, this.OffsetY);
        }

        /// <summary>
        /// The shadow scaled by the two factors. When both are within 1e-05 of 1 this same
        /// instance is returned. Offsets take the absolute factors, so mirroring never flips the
        /// shadow; the blur grows with the length of the scale vector (3 and 4 give 5) and is
        /// clamped again; the spread is not scaled; the result is always on.
        /// </summary>
        public brxf TcO8(double scaleX, double scaleY)
        {
            if (global::MathUtilities.MathExtensions.IsOne(scaleX, 1e-05) & global::MathUtilities.MathExtensions.IsOne(scaleY, 1e-05))
            {
                return this;
            }
            double newOffsetX = this.OffsetX * Math.Abs(scaleX);
            double newOffsetY = this.OffsetY * Math.Abs(scaleY);
            double factor = Math.Sqrt(scaleX * scaleX + scaleY * scaleY);
            return new brxf(true, newOffsetX, newOffsetY, this.BlurRadius * factor, this.Spread, this.Color);
        }

        /// <summary>
        /// A copy with the given values replaced; this instance is never changed.
        /// </summary>
        public brxf Copy(bool? on = null, double? offsetX = null, double? offsetY = null, double? blurRadius = null, double? spread = null, XrKJ.WrKo? color = null)
        {
            brxf copy = (brxf)this.MemberwiseClone();
            if (on.HasValue)
            {
                copy.On = on.Value;
            }
            if (offsetX.HasValue)
            {
                copy.OffsetX = offsetX.Value;
            }
            if (offsetY.HasValue)
            {
                copy.OffsetY = offsetY.Value;
            }
            if (blurRadius.HasValue)
            {
                copy.BlurRadius = blurRadius.Value;
            }
            if (spread.HasValue)
            {
                copy.Spread = spread.Value;
            }
            if (color.HasValue)
            {
                copy.Color = color.Value;
            }
            return copy;
        }

        /// <summary>
        /// The bounds grown by the blur on every side and moved by the offset; a switched-off
        /// shadow gives the zero rect instead.
        /// </summary>
        public DrxM.prxs NcOz(DrxM.prxs bounds)
        {
            if (!this.On)
            {
                return DrxM.prxs.Pc7C;
            }
            return bounds + this.BlurRadius + this.kc2q();
        }

        /// <summary>
        /// Numbers compare within 1e-05, the colour exactly; null or another type is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            brxf other = obj as brxf;
            if ((object)other == null)
            {
                return false;
            }
            if (this.On != other.On)
            {
                return false;
            }
            if (!global::MathUtilities.MathExtensions.IsClose(this.OffsetX, other.OffsetX, 1e-05))
            {
                return false;
            }
            if (!global::MathUtilities.MathExtensions.IsClose(this.OffsetY, other.OffsetY, 1e-05))
            {
                return false;
            }
            if (!global::MathUtilities.MathExtensions.IsClose(this.BlurRadius, other.BlurRadius, 1e-05))
            {
                return false;
            }
            if (!global::MathUtilities.MathExtensions.IsClose(this.Spread, other.Spread, 1e-05))
            {
                return false;
            }
            return this.Color == other.Color;
        }

        /// <summary>
        /// Hashes only OffsetX, so shadows equal within the tolerance may still hash apart.
        /// </summary>
        public override int GetHashCode()
        {
            return this.OffsetX.GetHashCode();
        }
    }
}
