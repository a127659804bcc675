using System;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Tells whether a rotation in degrees is (to within Tolerance) one of the quarter turns. As in
    /// MathUtil.IsAngle90 and the builds' Is90Degrees, the remainder of a full turn keeps the sign of
    /// the angle, so a negative angle only matches 0 (-90 is not 270).
    /// </summary>
    public static class XAMath
    {
        private const double Tolerance = 1E-05;

        public static bool IsRotation0(double degrees) => IsRotation(degrees, 0);
        public static bool IsRotation90(double degrees) => IsRotation(degrees, 90);
        public static bool IsRotation180(double degrees) => IsRotation(degrees, 180);
        public static bool IsRotation270(double degrees) => IsRotation(degrees, 270);

        private static bool IsRotation(double degrees, double quarter)
        {
            double rest = degrees % 360;
            return Math.Abs(rest - quarter) < Tolerance || Math.Abs(rest - quarter - 360) < Tolerance;
        }
    }
}
