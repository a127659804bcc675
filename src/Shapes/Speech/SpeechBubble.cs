/*
 * Describes a speech bubble by its bounds and computes its notch geometry. GetSpeechPoints derives
 * two anchor points and a notch tip as fractions of the shape's width and height, using
 * GetNotchHeight and ClampCornerRadius; GetAnchorSide and GetNotchSide classify points read from
 * JWBG against Bounds. Equality needs exact Bounds equality plus kWBO.
 */
namespace Shapes.Speech {
    public class SpeechBubble : qxu8.vxua {
        public gxqi.Qxqy Bounds;

        public override bool Equals(object a) {
            return IsEqual(a as SpeechBubble);
        }

        protected bool IsEqual(SpeechBubble other) {
            return other != null && other.Bounds == Bounds && kWBO(other);
        }

        public static double GetNotchHeight(double height) {
            // Notch is 30% of the height capped at 20, e.g. 50 gives 15 and 100 gives 20.
            return System.Math.Min(0.3 * height, 20d);
        }

        public static System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.SmartPoint, global::Geometry.Vector2D> GetSpeechPoints(object shape, double cornerRadius, bool alignLeft, out double radius) {
            // Throws InvalidCastException unless shape implements nxqb.IPointQuad.
            nxqb.IPointQuad bounds = (nxqb.IPointQuad) shape;
            double notchHeight = GetNotchHeight(bounds.Height);
            double anchorY = 1d - notchHeight / bounds.Height;
            radius = ClampCornerRadius(bounds.RCh7(), cornerRadius, notchHeight, 0d);
            double radiusFraction = radius / bounds.Width;
            // E.g. 200 by 100, radius 10: notch 20, anchorY 0.8, radius 10, notchStart 0.2,
            // notchWidth 0.15; right-aligned, start moves to 0.65 and the tip to 0.725.
            double notchStart = System.Math.Max(radiusFraction, System.Math.Min(50d / bounds.Width, 0.2));
            // Width stays within the space between both corner radii and never goes negative.
            double notchWidth = System.Math.Max(0d, System.Math.Min(1d - 2d * radiusFraction, System.Math.Min(0.5, 30d / bounds.Width)));
            if (!alignLeft) {
                notchStart = 1d - notchStart - notchWidth;
            }
            System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.SmartPoint, global::Geometry.Vector2D> points =
                new System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.SmartPoint, global::Geometry.Vector2D>();
            points[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1] = new global::Geometry.Vector2D(notchStart, anchorY);
            points[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2] = new global::Geometry.Vector2D(notchStart + notchWidth, anchorY);
            points[Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint] = new global::Geometry.Vector2D(notchStart + notchWidth / 2d, 1d);
            return points;
        }

        internal static double ClampCornerRadius(gxqi.Qxqy bounds, double radius, double heightInset, double widthInset) {
            // Radius is at most half the smaller inset dimension, e.g. height 100 minus 20 allows
            // at most 40.
            return System.Math.Min(radius, System.Math.Min(bounds.Height - heightInset, bounds.Width - widthInset) * 0.5);
        }

        public Quaratia.Platform.Direction GetAnchorSide(bool firstAnchor) {
            global::Geometry.Vector2D anchor = JWBG[firstAnchor
                ? Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1
                : Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2];
            // Edges are tested bottom, top, left, so a bottom-left corner yields Down and any
            // other point yields Right.
            if (global::Shared.Numerics.NumberExtensions.IsNear(anchor.Y, Bounds.Bottom, 1E-05)) {
                return Quaratia.Platform.Direction.Down;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNear(anchor.Y, Bounds.Top, 1E-05)) {
                return Quaratia.Platform.Direction.Up;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNear(anchor.X, Bounds.Left, 1E-05)) {
                return Quaratia.Platform.Direction.Left;
            }
            return Quaratia.Platform.Direction.Right;
        }

        public Quaratia.Platform.Direction GetNotchSide() {
            return rxqt.axqv.BWWv(JWBG[Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint], Bounds);
        }
    }
}
