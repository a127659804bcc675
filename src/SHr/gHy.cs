/*
 * Finds the real roots of a cubic with the closed-form method built from two quantities of its
 * coefficients, recording each through the base solver's AddRoot. The constructor copies the
 * coefficients. b2EE sets the inherited completed flag so later calls do nothing. It handles a
 * near-zero discriminant directly with known multiplicities. Otherwise it builds two complex
 * seeds, combines every pair from their P2EF lists with fixed complex rotations, keeps the real
 * results, merges near-duplicates and keeps those IsRoot accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jHN;
using Numerics;

namespace SHr
{
	public class gHy : XUW.PolynomialRootSolver
	{
		private double a2Ip;

		private double z2Iv;

		private double t2IX;

		private double g2IB;

		public gHy(Polynomial equation) : base(equation)
		{
			// Index 3 acts as the leading coefficient a in the formulas below and index 0 as the
			// constant d, so the equation reads a x^3 + b x^2 + c x + d, with b and c from indices
			// 2 and 1.
			this.a2Ip = equation.Coefficients()[3];
			this.z2Iv = equation.Coefficients()[2];
			this.t2IX = equation.Coefficients()[1];
			this.g2IB = equation.Coefficients()[0];
		}

		public void b2EE()
		{
			bool unsolved = !this.completed;
			if (unsolved)
			{
				double delta0 = Polynomial.Square(this.z2Iv) - 3.0 * this.a2Ip * this.t2IX;
				double delta1 = 2.0 * Polynomial.Cube(this.z2Iv) - 9.0 * this.a2Ip * this.z2Iv * this.t2IX + 27.0 * Polynomial.Square(this.a2Ip) * this.g2IB;
				List<double> candidates = new List<double>();
				// A value within 1E-06 of zero signals a repeated root and is solved exactly
				// without complex arithmetic.
				double discriminant = Polynomial.Square(delta1) - 4.0 * Polynomial.Cube(delta0);
				bool isDiscriminantZero = global::MathUtilities.MathExtensions.IsClose(discriminant, 0.0, 1E-06);
				if (isDiscriminantZero)
				{
					bool isDelta0Zero = global::MathUtilities.MathExtensions.IsClose(delta0, 0.0, 1E-06);
					if (isDelta0Zero)
					{
						// When both quantities are near zero, all three roots coincide at -b/(3a);
						// x^3 gives 0 with multiplicity 3.
						this.AddRoot(-this.z2Iv / (3.0 * this.a2Ip), 3);
					}
					else
					{
						// For x^3 - 4x^2 + 5x - 2, delta0 = 1 and delta1 = -2, so this gives (-18
						// + 20)/2 = 1 as the double root and the next line gives (-80 + 18 + 64)/1
						// = 2 as the simple root.
						this.AddRoot((9.0 * this.a2Ip * this.g2IB - this.z2Iv * this.t2IX) / (2.0 * delta0), 2);
						this.AddRoot((4.0 * this.a2Ip * this.z2Iv * this.t2IX - 9.0 * Polynomial.Square(this.a2Ip) * this.g2IB - Polynomial.Cube(this.z2Iv)) / (this.a2Ip * delta0), 1);
					}
					this.completed = true;
					return;
				}

				List<jHe> firstRoots;
				List<jHe> secondRoots;
				// A negative value has an imaginary square root, so the two seeds are conjugates
				// sharing real part delta1/2.
				if (discriminant < 0.0)
				{
					double imaginary = global::MathUtilities.MathExtensions.IsClose(delta0, 0.0, 1E-06) ? delta1 / 2.0 : Math.Sqrt(-discriminant) / 2.0;
					firstRoots = new jHe(delta1 / 2.0, imaginary).P2EF();
					secondRoots = new jHe(delta1 / 2.0, -imaginary).P2EF();
				}
				else
				{
					firstRoots = new jHe((delta1 + Math.Sqrt(discriminant)) / 2.0, 0.0).P2EF();
					secondRoots = new jHe((delta1 - Math.Sqrt(discriminant)) / 2.0, 0.0).P2EF();
				}

				// Every pairing is tried in three forms, the plain sum and two sums rotated by the
				// constants below, so all combinations that can yield a real root are produced.
				foreach (jHe first in firstRoots)
				{
					foreach (jHe second in secondRoots)
					{
						jHe sum = second.Plus(first);
						jHe rotated = first.P2ER(gHy.CubeRootOfUnity).Plus(gHy.CubeRootOfUnityConjugate.P2ER(second));
						jHe counterRotated = first.P2ER(gHy.CubeRootOfUnityConjugate).Plus(gHy.CubeRootOfUnity.P2ER(second));
						// Only sums whose imaginary part is within 1E-06 of zero count as real and
						// map back to x = -(b + s)/(3a).
						if (global::MathUtilities.MathExtensions.IsClose(sum.J2E5, 0.0, 1E-06))
						{
							candidates.Add((sum.a2ES + this.z2Iv) / (-3.0 * this.a2Ip));
						}
						if (global::MathUtilities.MathExtensions.IsClose(rotated.J2E5, 0.0, 1E-06))
						{
							candidates.Add((rotated.a2ES + this.z2Iv) / (-3.0 * this.a2Ip));
						}
						if (global::MathUtilities.MathExtensions.IsClose(counterRotated.J2E5, 0.0, 1E-06))
						{
							candidates.Add((counterRotated.a2ES + this.z2Iv) / (-3.0 * this.a2Ip));
						}
					}
				}

				// Candidates are grouped on Round(value, 6, AwayFromZero), so values that agree
				// there are reported once, as the group key. That key is then checked with IsRoot,
				// and each survivor is added with multiplicity 1.
				IEnumerable<double> roots = candidates
					.GroupBy(value => global::MathUtilities.MathExtensions.Round(value, 6, MidpointRounding.AwayFromZero))
					.Select(group => group.Key)
					.Where(this.IsRoot);
				foreach (double root in roots)
				{
					this.AddRoot(root, 1);
				}
				this.completed = true;
			}
		}

		/// <summary>
		/// Accepts a value when the polynomial there is within 0.01 of zero, looser than the 1E-06
		/// used for the discriminant.
		/// </summary>
		private bool IsRoot(double value)
		{
			return global::MathUtilities.MathExtensions.IsClose(this.polynomial.Evaluate(value), 0.0, 0.01);
		}

		private static readonly double Sqrt3 = Math.Sqrt(3.0);

		/// <summary>
		/// -1/2 + i√3/2 and the conjugate below are the two complex cube roots of 1.
		/// </summary>
		private static readonly jHe CubeRootOfUnity = new jHe(-0.5, gHy.Sqrt3 / 2.0);

		private static readonly jHe CubeRootOfUnityConjugate = new jHe(-0.5, -gHy.Sqrt3 / 2.0);
	}
}
