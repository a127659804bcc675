using System;
using System.Collections.Generic;
using System.Linq;
using Numerics;

namespace dgH
{
    /// <summary>
    /// Solves a cubic equation in closed form (build C's twin of build B's SHr.gHy). The
    /// coefficients are kept highest power first: kTJL for x^3 down to tTut for the constant.
    /// </summary>
    public class ngd : oUw.fUn
    {
        private static readonly double Sqrt3 = Math.Sqrt(3.0);

        /// <summary>The cube roots of unity are -1/2 ± (√3/2)i.</summary>
        private static readonly Complex CubeRootOfUnity = new Complex(-0.5, Sqrt3 / 2.0);

        private static readonly Complex CubeRootOfUnityConjugate = new Complex(-0.5, -Sqrt3 / 2.0);

        public ngd(Polynomial polynomial)
            : base(polynomial)
        {
            kTJL = polynomial.Coefficients()[3];
            JTJz = polynomial.Coefficients()[2];
            BTuw = polynomial.Coefficients()[1];
            tTut = polynomial.Coefficients()[0];
        }

        public void MTug()
        {
            if (OTu0)
            {
                return;
            }

            // delta0 = b² − 3ac and delta1 = 2b³ − 9abc + 27a²d.
            double delta0 = JTJz * JTJz - 3.0 * kTJL * BTuw;
            double delta1 = 2.0 * JTJz * JTJz * JTJz - 9.0 * kTJL * JTJz * BTuw + 27.0 * kTJL * kTJL * tTut;
            double discriminant = delta1 * delta1 - 4.0 * delta0 * delta0 * delta0;
            // A zero discriminant means repeated roots, reported with multiplicities 3, or 2 and 1.
            if (global::Shared.Numerics.NumberExtensions.IsNear(discriminant, 0.0, 1E-06))
            {
                if (global::Shared.Numerics.NumberExtensions.IsNear(delta0, 0.0, 1E-06))
                {
                    MC5v(-JTJz / (3.0 * kTJL), 3);
                }
                else
                {
                    MC5v((9.0 * kTJL * tTut - JTJz * BTuw) / (2.0 * delta0), 2);
                    MC5v((4.0 * kTJL * JTJz * BTuw - 9.0 * kTJL * kTJL * tTut - JTJz * JTJz * JTJz) / (kTJL * delta0), 1);
                }
                OTu0 = true;
                return;
            }

            List<Complex> firstRoots;
            List<Complex> secondRoots;
            if (discriminant < 0.0)
            {
                // When delta0 is near zero, delta1 / 2 is used as the imaginary part instead of
                // the square root of the negated discriminant.
                double imaginary = global::Shared.Numerics.NumberExtensions.IsNear(delta0, 0.0, 1E-06) ? delta1 / 2.0 : Math.Sqrt(-discriminant) / 2.0;
                firstRoots = new Complex(delta1 / 2.0, imaginary).CubeRoots();
                secondRoots = new Complex(delta1 / 2.0, -imaginary).CubeRoots();
            }
            else
            {
                firstRoots = new Complex((delta1 + Math.Sqrt(discriminant)) / 2.0, 0.0).CubeRoots();
                secondRoots = new Complex((delta1 - Math.Sqrt(discriminant)) / 2.0, 0.0).CubeRoots();
            }

            // Every pairing of the two sets of cube roots is tried; only combinations whose
            // imaginary part is within 1E-06 of zero give a real x = −(b + value) / 3a.
            List<double> candidates = new List<double>();
            foreach (Complex first in firstRoots)
            {
                foreach (Complex second in secondRoots)
                {
                    Complex sum = second.Plus(first);
                    Complex rotated = first.MultiplyParts(CubeRootOfUnity).Plus(CubeRootOfUnityConjugate.MultiplyParts(second));
                    Complex counterRotated = first.MultiplyParts(CubeRootOfUnityConjugate).Plus(CubeRootOfUnity.MultiplyParts(second));
                    foreach (Complex value in new[] { sum, rotated, counterRotated })
                    {
                        if (global::Shared.Numerics.NumberExtensions.IsNear(value.Imaginary, 0.0, 1E-06))
                        {
                            candidates.Add((value.Real + JTJz) / (-3.0 * kTJL));
                        }
                    }
                }
            }

            // Candidates that agree to six decimals are reported once, and only if the polynomial
            // is within 0.01 of zero there.
            foreach (double root in candidates
                .GroupBy(value => Math.Round(value, 6, MidpointRounding.AwayFromZero))
                .Select(group => group.Key)
                .Where(value => global::Shared.Numerics.NumberExtensions.IsNear(aTuy.Evaluate(value), 0.0, 0.01)))
            {
                MC5v(root, 1);
            }
            OTu0 = true;
        }
    }
}
