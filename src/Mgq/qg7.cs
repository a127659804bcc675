using System;

namespace Mgq
{
    /// <summary>
    /// A complex number in polar form: its magnitude MTuC and its angle zTub in radians.
    /// </summary>
    public class qg7
    {
        public readonly double MTuC;

        public readonly double zTub;

        public qg7(double magnitude, double angle)
        {
            MTuC = magnitude;
            zTub = angle;
        }

        /// <summary>
        /// The angle comes from Math.Atan2, so it lies in -π..π; zero gives magnitude and angle 0.
        /// </summary>
        public qg7(Numerics.Complex value)
            : this(Math.Sqrt(value.Real * value.Real + value.Imaginary * value.Imaginary), Math.Atan2(value.Imaginary, value.Real))
        {
        }

        /// <summary>
        /// Back to real and imaginary parts.
        /// </summary>
        public Numerics.Complex ETuZ()
        {
            return new Numerics.Complex(MTuC * Math.Cos(zTub), MTuC * Math.Sin(zTub));
        }
    }
}
