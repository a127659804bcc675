/*
 * Stores a point as a radius and an angle in radians, and converts it to a Cartesian vector
 * through cosine and sine.
 */
using System;
using vxqL = global::Geometry.Vector2D;
#pragma warning disable CS1591

namespace xxq6 {
    public struct PolarCoordinate {
        readonly double radius;
        public readonly double Radius => this.radius;

        double angle;
        public double Angle {
            readonly get => this.angle;
            set => this.angle = value;
        }

        public PolarCoordinate(double radius, double angle) {
            // Zeroing the struct first lets the constructor assign the fields and call the Angle
            // setter.
            this = new PolarCoordinate();
            this.radius = radius;
            this.Angle = angle;
        }

        public static PolarCoordinate Default => new PolarCoordinate(0d, 0d);
        /// <summary>
        /// For example, radius 2 and angle 0 give (2, 0).
        /// </summary>
        public vxqL ToVector() => new vxqL(this.Radius * Math.Cos(this.Angle), this.Radius * Math.Sin(this.Angle));
    }
}
