/*
 * Solves a x^2 + b x + c, taking a, b and c from coefficient indices 2, 1 and 0. It reports real
 * roots with multiplicity through AddRoot and sets completed so repeated calls do nothing.
 */
using System;

namespace TUz
{
    public class cUl : XUW.PolynomialRootSolver
    {
		private double a2Ip;

		private double z2Iv;

		private double t2IX;

        public cUl(Numerics.Polynomial equation) : base(equation)
        {
			this.a2Ip = equation.Coefficients()[2];
			this.z2Iv = equation.Coefficients()[1];
			this.t2IX = equation.Coefficients()[0];
		}

		public void y2EI()
		{
			double discriminant;
			double root;
			double doubleRoot;
			if (!this.completed)
			{
				// A leading coefficient within 1E-05 of zero, with b not near zero, is solved as
				// the line b x + c = 0.
				bool isLinear = global::MathUtilities.MathExtensions.IsZero(this.a2Ip, 1E-05) && !global::MathUtilities.MathExtensions.IsZero(this.z2Iv, 1E-05);
				if (isLinear)
				{
					this.AddRoot(-this.t2IX / this.z2Iv, 1);
					this.completed = true;
					return;
				}
				else
				{
					discriminant = this.z2Iv * this.z2Iv - 4.0 * this.a2Ip * this.t2IX;
					bool hasNoRealRoot = discriminant < 0.0;
					// A negative discriminant means no real roots, so none are added but the
					// solver is still marked complete.
					if (hasNoRealRoot)
					{
						this.completed = true;
						return;
					}
					bool isDoubleRoot = global::MathUtilities.MathExtensions.IsClose(discriminant, 0.0, 1E-06);
					if (isDoubleRoot)
					{
						doubleRoot = -1.0 * this.z2Iv / (2.0 * this.a2Ip);
						this.AddRoot(doubleRoot, 2);
						this.completed = true;
						return;
					}
					root = Math.Sqrt(discriminant);
					// For x^2 - 3x + 2 the discriminant is 1, giving (3 - 1)/2 = 1 then (3 + 1)/2
					// = 2, smaller first when a is positive.
					this.AddRoot((-1.0 * this.z2Iv - root) / (2.0 * this.a2Ip), 1);
					this.AddRoot((-1.0 * this.z2Iv + root) / (2.0 * this.a2Ip), 1);
					this.completed = true;
				}
			}
		}
	}
}
