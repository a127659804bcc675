/*
 * Holds a vector's components as a direction that compares by angle. Directions compare first by
 * quadrant, numbered counterclockwise from positive X and Y, then by slope within the quadrant, so
 * away from the axes a larger value is further counterclockwise.
 */
using System;
using Shared.Numerics;
using VxDz;
namespace bxAr {
    public class DirectionAngle : IComparable {
        internal readonly double X;
        
        internal readonly double Y;
        
        public DirectionAngle(global::Geometry.Vector2D vector) {
            txDm.oWct5B();
            this.X = vector.X;
            this.Y = vector.Y;
        }
        
        public int CompareTo(object obj) {
            if (!(obj is DirectionAngle)) {
                // Any object that is not a DirectionAngle compares as equal.
                return 0;
            }
            DirectionAngle other = (DirectionAngle)obj;
            int quadrant = this.GetQuadrant(this);
            int otherQuadrant = this.GetQuadrant(other);
            if (quadrant != otherQuadrant) {
                return quadrant > otherQuadrant ? 1 : -1;
            }
            // Within a quadrant a larger Y/X counts as the larger angle. Slopes within 1E-05 of
            // each other are equal, and so are two directions whose X are both near zero.
            double slope = this.Y / this.X;
            double otherSlope = other.Y / other.X;
            if (NumberExtensions.IsNear(slope, otherSlope, 1E-05)) {
                return 0;
            }
            if (NumberExtensions.IsZero(this.X, 1E-05) && NumberExtensions.IsZero(other.X, 1E-05)) {
                return 0;
            }
            return slope > otherSlope ? 1 : -1;
        }
        
        private int GetQuadrant(DirectionAngle angle) {
            if (angle.X > 0.0) {
                if (angle.Y > 0.0) {
                    return 0;
                }
                return 3;
            }
            if (angle.Y > 0.0) {
                return 1;
            }
            return 2;
        }
    }
}
