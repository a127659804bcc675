/*
 * Holds one set of color adjustment settings (saturation, brightness, contrast and hue rotation)
 * plus an on flag. It reports whether any setting departs from its neutral value within a 1e-05
 * tolerance, and it combines the four settings into one double[][] through nested yHx.rHb.I2Ed
 * calls. Equality compares the doubles within that tolerance and the flag exactly.
 */
using System;

namespace OrVn
{
    public class SrVx : ICloneable
    {
        private double colorSaturation;
        public double ColorSaturation  { 
            get => colorSaturation;
            set
            {
                colorSaturation = value;
            } }

        private double colorBrightness;
        public double ColorBrightness { 
            get => colorBrightness;
            set {
                colorBrightness = value;
            } }

        private double colorContrast;
        public double ColorContrast { 
            get => colorContrast;
            set {
                colorContrast = value;
            }
        }

        private double hueRotation;
        public double HueRotation { 
            get => hueRotation;
            set
            {
                hueRotation = value;
            }
        }

        private bool isOn;
        public bool On { get => isOn; set
            {
                isOn = value;
            }
        }

        /// <summary>
        /// Saturation and contrast start at 1 while brightness and hue rotation keep the default 0,
        /// so a new instance is neutral and both vnv9 and invm return false.
        /// </summary>
        public SrVx()
        {
            colorSaturation = 1d;
            colorContrast = 1d;
        }



        /// <summary>
        /// True when saturation or contrast is not 1, or brightness is not 0, each within 1e-05;
        /// hue rotation is checked on its own by invm.
        /// </summary>
        public bool vnv9()
        {
            return !global::MathUtilities.MathExtensions.IsOne(ColorSaturation, 1e-05) ||
                !global::MathUtilities.MathExtensions.IsZero(ColorBrightness, 1e-05) ||
                !global::MathUtilities.MathExtensions.IsOne(ColorContrast, 1e-05);
        }

        public bool invm()
        {
            return !global::MathUtilities.MathExtensions.IsZero(HueRotation, 1e-05);
        }


        /// <summary>
        /// Saturation and hue go into the innermost I2Ed call, contrast is applied to that result,
        /// and brightness is applied last, so reordering the nesting changes what I2Ed receives.
        /// </summary>
        public double[][] WnvU()
        {
            var saturation = XrKJ.WrKo.fnQu(ColorSaturation);
            var hue = XrKJ.WrKo.qnQ1(HueRotation);
            var brightness = XrKJ.WrKo.FnQe(ColorBrightness);
            var contrast = XrKJ.WrKo.OnQE(ColorContrast);
            return yHx.rHb.I2Ed(brightness, yHx.rHb.I2Ed(contrast, yHx.rHb.I2Ed(saturation, hue)));
        }

        //MemberwiseClone zum Kopieren verwenden
        object ICloneable.Clone()
        {
            // All fields are doubles and a bool, so the shallow copy shares no mutable state with
            // the original.
            return this.MemberwiseClone();
        }

        public SrVx snvQ()
        {
            var clone = (SrVx)this.MemberwiseClone();
            return clone;
        }

        public override bool Equals(object obj)
        {
            var other = obj as SrVx;
            if (other == null)
                return false;
            return global::MathUtilities.MathExtensions.IsClose(ColorSaturation, other.ColorSaturation, 1e-05) &&
                global::MathUtilities.MathExtensions.IsClose(HueRotation, other.HueRotation, 1e-05) &&
                global::MathUtilities.MathExtensions.IsClose(ColorBrightness, other.ColorBrightness, 1e-05) &&
                global::MathUtilities.MathExtensions.IsClose(ColorContrast, other.ColorContrast, 1e-05) &&
                On == other.On;
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 and XOR steps wrap on overflow instead of
            // throwing.
            unchecked
            {
                var hashCode = 0;
                hashCode = (hashCode * 397) ^ ColorSaturation.GetHashCode();
                hashCode = (hashCode * 397) ^ ColorBrightness.GetHashCode();
                hashCode = (hashCode * 397) ^ ColorContrast.GetHashCode();
                hashCode = (hashCode * 397) ^ HueRotation.GetHashCode();
                hashCode = (hashCode * 397) ^ On.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns false only when On is true and at least one setting, hue included, differs from
        /// neutral; instances that are off or neutral return true.
        /// </summary>
        public bool knvL()
        {
            return !(On &&
            (vnv9() || invm()));
        }
    }
}
