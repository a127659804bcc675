/*
 * Holds a complex value in polar form: a magnitude and an angle. It is built either from a jHe's
 * real and imaginary parts or given directly, and E2Ey converts it back.
 */
using System;
namespace nHV
{
    public class CHK
    {
        public readonly double F2EJ;
        public readonly double R2E4;
        public CHK(jHN.jHe value)
        {
			this.F2EJ = Math.Sqrt(Numerics.Polynomial.Square(value.a2ES) + Numerics.Polynomial.Square(value.J2E5));
			// Atan2 uses the signs of both parts, giving angles in -π to π.
			this.R2E4 = Math.Atan2(value.J2E5, value.a2ES);
        }
        public CHK(double magnitude, double angle)
        {
            this.F2EJ = magnitude;
            this.R2E4 = angle;
        }
        public jHN.jHe E2Ey()
        {
            return new jHN.jHe(F2EJ * Math.Cos(R2E4), F2EJ * Math.Sin(R2E4));
        }
    }
}
