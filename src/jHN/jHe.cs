/*
 * Immutable complex number with real part a2ES and imaginary part J2E5, where each operation
 * returns a new instance and P2EF goes through CHK to form cube roots.
 */
using System;
using System.Collections.Generic;
namespace jHN
{
    public class jHe
    {
        public readonly double a2ES;
        public readonly double J2E5;
        public jHe(double real, double imaginary)
        {
            a2ES = real;
            J2E5 = imaginary;
        }
        public jHe Plus(jHe other)
        {
            return new jHe(a2ES + other.a2ES, J2E5 + other.J2E5);
        }
        /// <summary>
        /// Multiplies the real parts and negates the product of the imaginary parts, with no cross
        /// terms.
        /// </summary>
        public jHe P2ER(jHe other)
        {
            return new jHe(a2ES * other.a2ES, -J2E5 * other.J2E5);
        }
        public jHe X2Ei()
        {
            return new jHe(a2ES, -J2E5);
        }
        public jHe Q2E3(double factor)
        {
            return new jHe(a2ES * factor, J2E5 * factor);
        }
        /// <summary>
        /// The first result has the cube root of the magnitude and one third of the angle, so 8
        /// gives (2,0); the other two shift that angle by the constant in each direction.
        /// </summary>
        public List<jHe> P2EF()
        {
            nHV.CHK polar = new nHV.CHK(this);
            var pow = Math.Pow(polar.F2EJ, 1.00 / 3);
            var res = new List<jHe>()
            {
                new nHV.CHK(pow, polar.R2E4 / 3).E2Ey(),
                new nHV.CHK(pow, polar.R2E4 / 3 + 2.0943951023931953).E2Ey(),
                new nHV.CHK(pow, polar.R2E4 / 3 - 2.0943951023931953).E2Ey()
            };
            return (res);
        }
    }
}
