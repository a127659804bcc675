using System;
using System.Collections.Generic;
using System.Linq;

namespace AVl4
{
    /// <summary>
    /// Real roots of a cubic ax³ + bx² + cx + d in closed form; repeated roots are added once with
    /// their multiplicity. Build B's twin is SHr.gHy.
    /// </summary>
    public class GVl5 : XVl9.AxisTicks
    {
        private readonly double a;
        private readonly double b;
        private readonly double c;
        private readonly double d;

        public GVl5(global::Algebra.Polynomial equation) : base(equation)
        {
            // Coefficient i belongs to x^i: index 3 is the cubic term, 0 the constant.
            a = equation.Coeffs[3];
            b = equation.Coeffs[2];
            c = equation.Coeffs[1];
            d = equation.Coeffs[0];
        }

        /// <summary>Finds the roots once; later calls do nothing.</summary>
        public void jVl8()
        {
            if (IsReady)
            {
                return;
            }
            IsReady = true;
            // delta0 = b² − 3ac and delta1 = 2b³ − 9abc + 27a²d; for example, x³ − 1 gives
            // delta0 = 0 and delta1 = 27.
            double delta0 = b * b - 3.0 * a * c;
            double delta1 = 2.0 * b * b * b - 9.0 * a * b * c + 27.0 * a * a * d;
            double discriminant = delta1 * delta1 - 4.0 * delta0 * delta0 * delta0;
            // A zero discriminant means repeated roots: one of multiplicity 3, or one of 2 and
            // one of 1.
            if (global::Utilities.Numerics.NumericExtensions.IsNear(discriminant, 0.0, 1e-06))
            {
                if (global::Utilities.Numerics.NumericExtensions.IsNear(delta0, 0.0, 1e-06))
                {
                    AddTick(-b / (3.0 * a), 3);
                }
                else
                {
                    AddTick((9.0 * a * d - b * c) / (2.0 * delta0), 2);
                    AddTick((4.0 * a * b * c - 9.0 * a * a * d - b * b * b) / (a * delta0), 1);
                }
                return;
            }
            List<double> candidates = new List<double>();
            if (discriminant > 0.0)
            {
                // One real root: x = −(b + C + delta0 / C) / 3a with C the real cube root of
                // (delta1 ± √discriminant) / 2, the sign picked so that C is not zero.
                double sum = delta1 < 0.0 ? delta1 - Math.Sqrt(discriminant) : delta1 + Math.Sqrt(discriminant);
                double cube = sum / 2.0;
                double root = Math.Sign(cube) * Math.Pow(Math.Abs(cube), 1.0 / 3.0);
                candidates.Add(-(b + root + delta0 / root) / (3.0 * a));
            }
            else
            {
                // Three real roots: the complex cube roots C have modulus √delta0, so C + delta0 / C
                // is 2√delta0·cos of a third of their angle, turned by 0, 120 and 240 degrees.
                double modulus = Math.Sqrt(delta0);
                double angle = Math.Acos(Math.Max(-1.0, Math.Min(1.0, delta1 / (2.0 * modulus * modulus * modulus))));
                for (int k = 0; k < 3; k++)
                {
                    candidates.Add(-(b + 2.0 * modulus * Math.Cos((angle + 2.0 * Math.PI * k) / 3.0)) / (3.0 * a));
                }
            }
            // As B's gHy: roots that agree to six decimals are added once, as the rounded value,
            // and only where the polynomial is within 0.01 of zero.
            foreach (double root in candidates.GroupBy(value => global::Utilities.Numerics.NumericExtensions.Round(value, 6, MidpointRounding.AwayFromZero)).Select(group => group.Key).Where(value => global::Utilities.Numerics.NumericExtensions.IsNear(Axis.Evaluate(value), 0.0, 0.01)))
            {
                AddTick(root, 1);
            }
        }
    }
}
