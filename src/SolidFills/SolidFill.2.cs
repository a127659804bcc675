/*
 * Wraps one WrKo color as a Fill whose equality and hash depend only on that color; opacity
 * changes and the factory return new instances.
 */
using OrVn;

using Fills;

using XrKJ;

namespace SolidFills
{
    public partial class SolidFill : Fill
    {
        private readonly WrKo color;

        public SolidFill(WrKo color)
        {
            this.color = color;
        }

        public override WrKo Color => color;

        /// <summary>
        /// Returns a new fill built from hnQI applied with the opacity; this one is unchanged.
        /// </summary>
        protected override Fill CreateWithOpacity(double opacity)
        {
            WrKo current = Color;
            return new SolidFill(current.hnQI(opacity));
        }

        public override bool Equals(object obj)
        {
            SolidFill right = obj as SolidFill;
            // Null or non-SolidFill arguments yield false.
            if (right != null)
            {
                return Color == right.Color;
            }
            return false;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            WrKo current = Color;
            // hash is 0, and 0 * 397 is 0, so this equals the color's own hash code.
            return hash * 397 ^ current.GetHashCode();
        }

        public static SolidFill Create(WrKo color, object modifier, bool applyModifier)
        {
            WrKo result;
            // modifier is cast to SrVx only on this branch; otherwise it is ignored.
            if (applyModifier)
            {
                result = color.snQi((SrVx)modifier);
            }
            else
            {
                result = color;
            }
            return new SolidFill(result);
        }
    }
}
