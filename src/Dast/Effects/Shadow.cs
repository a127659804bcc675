/*
 * Describes a drop shadow as an on flag, an offset, a blur radius, a spread and a color. Only On
 * has a public setter, so other changes come as new instances from Scale, Rotate or Copy. The main
 * constructor clamps the blur radius to 0–200 and falls back to DefaultColor. Scale goes through
 * that constructor, while Copy and Rotate set fields directly on a member-wise clone. Equals
 * compares the doubles within 1e-05, and ExpandBounds and ToStyleString read the values to grow a
 * rectangle and to format text.
 */
using System;

namespace Dast.Effects
{
    public class Shadow : ICloneable
    {
        /// <summary>
        /// Instance field, read by the main constructor only when no color is passed.
        /// </summary>
        private readonly KABK.fABu DefaultColor = KABK.fABu.jABk(80, 0, 0, 0);

        private bool _on;
        public bool On
        {
            get => _on;
            set { _on = value; }
        }

        private double _offsetX;
        public double OffsetX
        {
            get => _offsetX;
            private set { _offsetX = value; }
        }

        private double _offsetY;
        public double OffsetY
        {
            get => _offsetY;
            private set { _offsetY = value; }
        }

        public global::Quaratia.Geometry.Vector2D Offset => new global::Quaratia.Geometry.Vector2D(OffsetX, OffsetY);

        private double _blurRadius;
        public double BlurRadius
        {
            get => _blurRadius;
            private set { _blurRadius = value; }
        }

        private double _spread;
        public double Spread
        {
            get => _spread;
            private set { _spread = value; }
        }

        private KABK.fABu _color;
        public KABK.fABu Color
        {
            get => _color;
            private set { _color = value; }
        }

        public Shadow(bool on = true, double offsetX = 0, double offsetY = 0, double blurRadius = 10,
                      double spread = 0, KABK.fABu? color = default)
        {
            On = on;
            OffsetX = offsetX;
            OffsetY = offsetY;
            // Clamps to [0, 200], so -5 becomes 0 and 250 becomes 200; results from both Scale
            // overloads pass through here and are clamped too.
            BlurRadius = Math.Min(Math.Max(blurRadius, 0), 200);
            Spread = spread;
            Color = color ?? DefaultColor;
        }

        public Shadow(Shadow other, bool forceOn = false)
        {
            // forceOn can turn the copy on but never off; the other values are taken as stored,
            // without re-clamping.
            On = forceOn || other.On;
            OffsetX = other.OffsetX;
            OffsetY = other.OffsetY;
            BlurRadius = other.BlurRadius;
            Spread = other.Spread;
            Color = other.Color;
        }

        /// <summary>
        /// Every field is a value type, so the member-wise clone shares no state with this
        /// instance.
        /// </summary>
        object ICloneable.Clone() { return this.MemberwiseClone(); }

        public Shadow Clone() { return (Shadow) MemberwiseClone(); }

        public Shadow Scale(double scaleX, double scaleY)
        {
            // Returns this when both factors are within 1e-05 of one; otherwise the result is
            // always on. Offsets scale by the absolute factors, so mirroring keeps their signs.
            // Blur scales by the diagonal length: scaleX 3 and scaleY 4 give factor 5, so blur 10
            // becomes 50, while blur 50 would become 250 and be clamped to 200.
            if (global::Utilities.Numerics.NumericExtensions.IsOne(scaleX, 1e-05) & global::Utilities.Numerics.NumericExtensions.IsOne(scaleY, 1e-05)) return this;
            var offsetX = OffsetX * Math.Abs(scaleX);
            var offsetY = OffsetY * Math.Abs(scaleY);
            var factor = Math.Sqrt(scaleX * scaleX + scaleY * scaleY);
            return new Shadow(true, offsetX, offsetY, BlurRadius * factor, Spread, Color);
        }

        public Shadow Scale(double factor)
        {
            // Unlike the two-axis overload, a negative factor flips the offsets' signs, and the
            // negative blur it yields is clamped to 0; spread stays unscaled in both overloads.
            if (global::Utilities.Numerics.NumericExtensions.IsOne(factor, 1e-05)) return this;
            return new Shadow(true, OffsetX * factor, OffsetY * factor,
                              BlurRadius * factor, Spread, Color);
        }

        public Shadow Copy(bool? on = null,
                       double? offsetX = null,
                       double? offsetY = null,
                       double? blurRadius = null,
                       double? spread = null,
                       KABK.fABu? color = null)
        {
            // Starts from a clone so omitted arguments keep this shadow's values; values given
            // here are set directly and skip the constructor's blur clamp.
            Shadow fElement = (Shadow) MemberwiseClone();
            if (on.HasValue) fElement.On = on.Value;
            if (offsetX.HasValue) fElement.OffsetX = offsetX.Value;
            if (offsetY.HasValue) fElement.OffsetY = offsetY.Value;
            if (blurRadius.HasValue) fElement.BlurRadius = blurRadius.Value;
            if (spread.HasValue) fElement.Spread = spread.Value;
            if (color.HasValue) fElement.Color = color.Value;
            return fElement;
        }

        public global::Geometry.Rect ExpandBounds(global::Geometry.Rect bounds)
        {
            // A switched-off shadow contributes an empty rectangle, whatever bounds are given.
            if (!On) return global::Geometry.Rect.Empty;
            // Relies on Rect's addition operators, first with the blur radius and then with the
            // offset vector.
            return bounds + BlurRadius + Offset;
        }

        public Shadow Rotate(double rotation)
        {
            // Rotation within 1e-05 of zero returns this. Otherwise the offset keeps its length
            // while its polar angle is reduced by the converted rotation. Copy keeps On, blur,
            // spread and color, so unlike Scale a switched-off shadow stays off.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(rotation, 1e-05)) return this;
            var cornerPosition = Offset.ToPolar();
            cornerPosition.Phi = cornerPosition.Phi -
                                global::Utilities.Numerics.NumericExtensions.ToRadians(rotation);
            var offsetPos = cornerPosition.ToVector();
            return Copy(offsetX: offsetPos.X,
                        offsetY: offsetPos.Y);
        }

        public override bool Equals(object obj)
        {
            var ellipseShadow = obj as Shadow;
            // op_Equality(x, null) is true only when x is null, which covers null and non-Shadow
            // arguments; for a non-null x it calls x.Equals(null), which lands back here and
            // returns false.
            if (op_Equality(ellipseShadow, null)) return false;
            if (On != ellipseShadow.On) return false;
            // Each double uses a 1e-05 tolerance, so offsets 1.000001 and 1.000009 count as equal.
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(OffsetX, ellipseShadow.OffsetX, 1e-05)) return false;
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(OffsetY, ellipseShadow.OffsetY, 1e-05)) return false;
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(BlurRadius, ellipseShadow.BlurRadius, 1e-05)) return false;
            if (!global::Utilities.Numerics.NumericExtensions.IsNear(Spread, ellipseShadow.Spread, 1e-05)) return false;
            return Color == ellipseShadow.Color;
        }

        public override int GetHashCode()
        {
            return OffsetX.GetHashCode();
        }

        public static bool op_Equality(object a, object b)
        {
            // Both parameters are typed object, so this comparison is by reference; a non-null a
            // then decides equality through its own Equals.
            if (a != null) return a.Equals(b);
            return b == null;
        }

        public static bool op_Inequality(object a, object b) =>
            !op_Equality(a, b);

        /// <summary>
        /// Passes On, both offsets, blur, spread and color as format arguments 0 to 5 to a
        /// looked-up format string.
        /// </summary>
        public override string ToString() =>
            string.Format(lLQ0.ELQe.ULf1(514510), On, OffsetX, OffsetY,
                          BlurRadius, Spread, Color);

        public string ToStyleString()
        {
            // Only a shadow that is on formats its values, with the color passed through cAYU; one
            // that is off yields a fixed looked-up string passed through UIVh.
            if (On)
                return string.Format(lLQ0.ELQe.ULf1(514596), OffsetX,
                                     OffsetY, BlurRadius, Spread,
                                     Color.cAYU());
            return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(514586));
        }

        // The accessors below carry the names build A's callers use for the members above.

        public global::Quaratia.Geometry.Vector2D TA2H()
        {
            // Builds a new vector from the current offsets on each call, as Offset does.
            return Offset;
        }

        public global::Geometry.Rect xA2O(global::Geometry.Rect bounds)
        {
            return ExpandBounds(bounds);
        }
    }
}
