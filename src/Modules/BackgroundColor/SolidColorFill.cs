/*
 * A fill made of a single color. It counts as transparent for a zero alpha or for one particular
 * color value, and it is equal only to another solid fill with the same color.
 */
using System;
using Basic.Common;

namespace Modules.BackgroundColor
{
    public class SolidColorFill : Fill
    {
        private KABK.fABu color;

        public SolidColorFill(cOam.GOad a, Guid b)
            : base(a, b)
        {
            // Every new fill starts with the color that fABu.jAt1() returns.
            Color = KABK.fABu.jAt1();
        }

        public KABK.fABu Color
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

        public override bool IsTransparent
        {
            get
            {
                var current = Color;
                // Any color with A == 0 is transparent whatever its other channels are, and so is
                // a color equal to the QAY8() value.
                return Color == KABK.fABu.QAY8() || current.A == 0;
            }
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(308620);
            }
        }

        public override bool IsSameAs(Fill a)
        {
            // A fill of another type, or null, is never the same as this one.
            var other = a as SolidColorFill;
            if (other == null)
            {
                return false;
            }

            return Color == other.Color;
        }

        public override string ToString()
        {
            KABK.fABu current = Color;
            return current.ToString() + lLQ0.ELQe.ULf1(12766) + base.ToString();
        }

    }
}
