using System;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Tells whether a rotation in degrees is (to within Tolerance) one of the quarter turns.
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
            double d = ((degrees - quarter) % 360 + 360) % 360;
            return d < Tolerance || 360 - d < Tolerance;
        }
    }
}
