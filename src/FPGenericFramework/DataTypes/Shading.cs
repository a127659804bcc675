/*
 * Holds a color with a separate alpha, stored rounded to two decimals, and gives shadings value
 * equality so they compare by content rather than by reference. The == operator and Equals both
 * route to EqualsColor, which requires equal colors and alphas within 0.01; GetHashCode mixes the
 * same two values. CloneColor and WithAlpha return new instances and leave this one unchanged.
 */
using System;
using System.Xml.Serialization;
using FPRPC;
using FPUtils;
using Newtonsoft.Json;
using QuaratiaRP.API;

namespace FPGenericFramework.DataTypes
{
    /// <summary>
    /// A solid color object which includes an embedded color, along with the alpha of that color.  Used for fill, line color, box shadows, etc
    /// </summary>
    public class Shading
    {
        private double _alpha;                             //0-1, 1 = opaque 
        private Color _color;

        public SolidShading[] shadings = null;

        public Shading(double alpha, Color inColor)
        {
            this.alpha = alpha;
            this.Color = inColor;
        }




        public double alpha
        {
            get
            {
                return this._alpha;
            }
            set
            {
                // Rounds half away from zero, so 0.125 is stored as 0.13 and 0.5 stays 0.5.
                _alpha = Math.Round(value, 2, MidpointRounding.AwayFromZero);
            }
        }

        public Color Color
        {
            get
            {
                return this._color;
            }
            set
            {
                this._color = value;
            }
        }


        public static bool operator ==(Shading a, Shading b)
        {
            // A null left side is equal only to a null right side; this also avoids calling a
            // method on null.
            if (!(a is null))
            {
                return a.EqualsColor(b);
            }
            
            return b is null;
        }

        public static bool operator !=(Shading a, Shading b)
        {
            return !(a == b);
        }


        public override bool Equals(Object a)
        {
            // An argument that is not a Shading becomes null through as, so the result is false.
            return this.EqualsColor(a as Shading);
        }

        /// <summary>
        /// Compares the color of the derived object
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public bool EqualsColor(Shading a)
        {
            if (a != null)
            {
                // The color must match exactly, while alphas differing by less than 0.01 still
                // count as equal.
                if (this.Color == a.Color && (Math.Abs(this.alpha - a.alpha) < .01))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        public override int GetHashCode()
        {
            unchecked
            {
                int hash = this.alpha.GetHashCode();
                // The multiplier 397 mixes in the color's hash, so swapping alpha and color hashes
                // changes the result.
                hash = hash * 397 ^ this.Color.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Creates a copy with the same alpha and color.
        /// </summary>
        /// <returns></returns>
        public Shading CloneColor()
        {
            return new Shading(this.alpha, this.Color);
        }

        public Shading WithAlpha(byte alpha = 255)
        {
            // The byte goes to Color.WithAlpha, while the copy keeps this shading's 0 to 1 alpha.
            return new Shading(this.alpha, Color.WithAlpha(alpha));
        }

        public override string ToString()
        {
            return this.GetType().Name + " Color:" + this.Color.ToString() + " Alpha:" + this.alpha.ToString();

        }



    }
}
