/*
 * A fill made of one color, starting from XrKJ.WrKo.WnfR(), that compares only by color.
 */
using System;
using Fills;
using Streams;
using SzW;

namespace SolidFills
{
    public class SolidColorFill : FillBase
    {
        XrKJ.WrKo color;
        public XrKJ.WrKo Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        #region Constructors

        public SolidColorFill(rz2 parent, Guid id)
            : base(parent, id)
        {

            Color = XrKJ.WrKo.WnfR();
        }

        #endregion

        public override bool IsTransparent 
        {
            get
            {
                // The fill is transparent when the color equals the value from znLg, or when its
                // alpha is zero, whatever its other channels are.
                if (this.Color == XrKJ.WrKo.znLg())
                    return true;
                return this.Color.A == 0;
            }
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(300538); }
        }

        public override bool IsSameAs(FillBase k)
        {
            SolidColorFill other = k as SolidColorFill;
            // Any other fill type, including a gradient or null, never matches a solid fill.
            if (other == null)
                return false;
            return this.Color == other.Color;
        }

        public override string ToString()
        {
            XrKJ.WrKo tempColor = this.Color;
            // Builds the color's text, then a fixed separator string, then the base object's text.
            return tempColor.ToString() + fraD.xraI.qESJ(13712) + base.ToString();
        }
    }
}
