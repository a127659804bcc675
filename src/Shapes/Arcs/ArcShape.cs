/*
 * Stores an arc as start and end angles addressed through SmartPoint handles, and converts points
 * and angles between conventions. GetAngle and SetAngle share anglesSwapped, which records whether
 * Angle1 currently lives in EndAngle; SetAngle reads both handles through GetAngle before deciding
 * whether to flip it.
 */
namespace Shapes.Arcs {
    public class ArcShape : qxu8.vxua {
        public double StartAngle;
        public double EndAngle;
        private bool anglesSwapped;

        public override bool Equals(object a) {
            return IsEqual(a as ArcShape);
        }

        protected bool IsEqual(ArcShape other) {
            return other != null
                && global::Shared.Numerics.NumberExtensions.IsNear(other.StartAngle, StartAngle, 1E-05)
                && global::Shared.Numerics.NumberExtensions.IsNear(other.EndAngle, EndAngle, 1E-05)
                && kWBO(other);
        }

        public double GetAngle(Quaratia.Platform.Drawing.SmartPoint point, bool opposite = false) {
            // Angle1 maps to StartAngle unless exactly one of anglesSwapped and opposite flips it.
            if (point == Quaratia.Platform.Drawing.SmartPoint.Angle1 ^ anglesSwapped ^ opposite) {
                return StartAngle;
            }
            return EndAngle;
        }

        public void SetAngle(Quaratia.Platform.Drawing.SmartPoint point, double angle, ArcShape reference) {
            double current = GetAngle(point, false);
            double other = GetAngle(point, true);
            double delta = angle - current;
            // E.g. current 350, new 10: delta -340, so clockwise and wrapped past 0.
            bool clockwise = delta >= 0d ? delta <= 180d : delta <= -180d;
            bool wrapped = clockwise ? angle < current : angle > current;
            bool swap;
            if (reference != null) {
                swap = reference.anglesSwapped != anglesSwapped;
            }
            else if (clockwise) {
                // Swap when the other handle lies in the swept range, e.g. current 10, other 20,
                // new 30.
                swap = wrapped
                    ? other >= current || other < angle
                    : other >= current && other < angle;
            }
            else {
                swap = wrapped
                    ? other <= current || other > angle
                    : other <= current && other > angle;
            }
            if (swap) {
                // Copies the other handle's value into the moved handle's field; after the flip
                // the moved handle maps to the other field, which is set below.
                if (point == Quaratia.Platform.Drawing.SmartPoint.Angle1 ^ anglesSwapped) {
                    StartAngle = EndAngle;
                }
                else {
                    EndAngle = StartAngle;
                }
                anglesSwapped = !anglesSwapped;
            }
            if (point == Quaratia.Platform.Drawing.SmartPoint.Angle1 ^ anglesSwapped) {
                StartAngle = angle;
            }
            else {
                EndAngle = angle;
            }
        }

        public static double ToDrawingAngle(double angle) {
            // 90 becomes 0 and 0 becomes 270; C# % keeps the sign of negative inputs.
            return (angle + 270d) % 360d;
        }

        public static double PointToAngle(global::Geometry.Vector2D point) {
            // Edges are tested X first, so (0,0) yields 180.
            if (global::Shared.Numerics.NumberExtensions.IsZero(point.X, 1E-05)) {
                return 180d;
            }
            if (global::Shared.Numerics.NumberExtensions.IsOne(point.X, 1E-05)) {
                return 0d;
            }
            if (global::Shared.Numerics.NumberExtensions.IsZero(point.Y, 1E-05)) {
                return 270d;
            }
            if (global::Shared.Numerics.NumberExtensions.IsOne(point.Y, 1E-05)) {
                return 90d;
            }
            bool left = point.X < 0.5;
            bool top = point.Y < 0.5;
            // Acos of X rescaled to -1..1, folded to 0..90, e.g. (0.25,0.25): 120 folds to 30,
            // left gives 120, top gives 240.
            double angle = System.Math.Acos((point.X - 0.5) * 2d) * 180d / 3.141592653589793 % 90d;
            if (left) {
                angle = angle + 90d;
            }
            if (top) {
                angle = 360d - angle;
            }
            return angle;
        }
    }
}
