namespace jVl6
{
    /// <summary>
    /// Roots of a quadratic in closed form, e.g. the derivative of a cubic bezier coordinate; a
    /// double root is added once with multiplicity 2. Build B's twin is TUz.cUl.
    /// </summary>
    public class UVlR : XVl9.AxisTicks
    {
        private readonly double a;
        private readonly double b;
        private readonly double c;

        public UVlR(global::Algebra.Polynomial equation) : base(equation)
        {
            // Coefficient i belongs to x^i: index 2 is the squared term, 0 the constant.
            a = equation.Coeffs[2];
            b = equation.Coeffs[1];
            c = equation.Coeffs[0];
        }

        /// <summary>Finds the roots once; later calls do nothing.</summary>
        public void tVlP()
        {
            if (IsReady)
            {
                return;
            }
            IsReady = true;
            // With a negligible leading coefficient the equation is solved as bx + c = 0.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(a, 1e-05) && !global::Utilities.Numerics.NumericExtensions.IsZero(b, 1e-05))
            {
                AddTick(-c / b, 1);
                return;
            }
            double discriminant = b * b - 4.0 * a * c;
            if (discriminant < 0.0)
            {
                return;
            }
            // A discriminant within 1E-06 of zero is one root of multiplicity 2.
            if (global::Utilities.Numerics.NumericExtensions.IsNear(discriminant, 0.0, 1e-06))
            {
                AddTick(-b / (2.0 * a), 2);
                return;
            }
            double root = System.Math.Sqrt(discriminant);
            AddTick((-b - root) / (2.0 * a), 1);
            AddTick((-b + root) / (2.0 * a), 1);
        }
    }
}
