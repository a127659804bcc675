/*
 * Holds colour adjustments for saturation, brightness, contrast and hue rotation, plus an on
 * switch, and combines them into one matrix through xAZI. iAZc and cAZV report whether the non-hue
 * values or the hue value differ from neutral within a tolerance of 1e-5. The neutral values are 1
 * for saturation and contrast and 0 for brightness and hue. JAZ1 joins those tests with On to tell
 * whether the settings have no effect, and Equals compares with the same tolerance.
 */
#pragma warning disable 1591 // Ignore "Missing XML comment for publicly visible type or member"

using Utilities.Numerics;
using KABK;
using aVaL;
using System;

namespace yAZN
{
    public class mAZg : ICloneable
    {
        /// <summary>
        /// Defaults are the neutral values: saturation and contrast start at 1, brightness and hue
        /// rotation at 0, and on starts false.
        /// </summary>
        double saturation = 1, brightness, contrast = 1, hueRotation;
        bool on;

        /// <summary>
        /// Gets or sets the color saturation.
        /// </summary>
        /// <value>The color saturation.</value>
        public double ColorSaturation
        {
            get => saturation; set => saturation = value;
        }
        /// <summary>
        /// Gets or sets the color brightness.
        /// </summary>
        /// <value>The color brightness.</value>
        public double ColorBrightness
        {
            get => brightness; set => brightness = value;
        }
        /// <summary>
        /// Gets or sets the color contrast.
        /// </summary>
        /// <value>The color contrast.</value>
        public double ColorContrast
        {
            get => contrast; set => contrast = value;
        }
        /// <summary>
        /// Gets or sets the hue rotation.
        /// </summary>
        /// <value>The hue rotation.</value>
        public double HueRotation
        {
            get => hueRotation; set => hueRotation = value;
        }
        /// <summary>
        /// Gets or sets a value indicating whether this is on.
        /// </summary>
        public bool On
        {
            get => on; set => on = value;
        }

        /// <summary>
        /// Saturation and contrast are checked first and return early, so saturation 1.2 gives true
        /// without reading brightness, while 1, 1 and 0 gives false.
        /// </summary>
        public bool iAZc()
        {
            if (!NumericExtensions.IsOne(ColorSaturation, 1e-5) ||
                !NumericExtensions.IsOne(ColorContrast, 1e-5))
            {
                return true;
            }

            return !NumericExtensions.IsZero(ColorBrightness, 1e-5);
        }

        public bool cAZV() => !NumericExtensions.IsZero(HueRotation, 1e-5);

        public double[][] xAZI()
        {
            double[][] saturationMatrix, hueMatrix, contrastMatrix;

            saturationMatrix = fABu.JAYc(ColorSaturation);
            hueMatrix = fABu.RAYN(HueRotation);

            double[][] brightnessMatrix = fABu.tAYg(ColorBrightness);

            contrastMatrix = fABu.EAYr(ColorContrast);

            // The nesting fixes the order: hue and saturation are combined first, then contrast,
            // and brightness last as the outermost operand.
            return dVaq.sVaF(brightnessMatrix, dVaq.sVaF(contrastMatrix, dVaq.sVaF(saturationMatrix, hueMatrix)));
        }

        // Implementation of ICloneable
        object ICloneable.Clone() => base.MemberwiseClone();

        /// <summary>
        /// Every field is a value type, so the memberwise copy shares no state with this instance.
        /// </summary>
        public mAZg oAZy() => (mAZg)this.MemberwiseClone();

        public override bool Equals(object obj)
        {
            if (!(obj is mAZg other))
            {
                return false;
            }

            return NumericExtensions.IsNear(ColorSaturation, other.ColorSaturation, 1e-5) &&
                NumericExtensions.IsNear(ColorBrightness, other.ColorBrightness, 1e-5) &&
                NumericExtensions.IsNear(ColorContrast, other.ColorContrast, 1e-5) &&
                NumericExtensions.IsNear(HueRotation, other.HueRotation, 1e-5) &&
                On == other.On;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 0;

                hash = (hash * 397) ^ ColorSaturation.GetHashCode();
                hash = (hash * 397) ^ ColorBrightness.GetHashCode();
                hash = (hash * 397) ^ ColorContrast.GetHashCode();
                hash = (hash * 397) ^ HueRotation.GetHashCode();
                hash = (hash * 397) ^ On.GetHashCode();
                return hash;
            }
        }

        public bool JAZ1()
        {
            // && binds tighter than ||, so this reads !On || (!iAZc() && !cAZV()); with On false
            // it is true, and with On true and hue 30 it is false.
            return !On || !iAZc() && !cAZV();
        }
    }
}
