/*
 * Represents a polynomial as an array of coefficients where index i holds the coefficient of x^i,
 * so the degree is the array length minus one. Arithmetic methods build new Polynomial instances
 * from fresh arrays. GetCoefficients returns the internal array itself, so writes to it change the
 * polynomial.
 */
using System.Linq;
using System.Text;

namespace pUC
{
	public class Polynomial
	{
		private readonly int degree;

		private readonly double[] coefficients;

		public int Degree => degree;

		public double[] GetCoefficients()
		{
			return coefficients;
		}

		public Polynomial(double[] coefficients)
		{
			// An empty array gives degree -1, which is what Derivative produces from a constant.
			degree = coefficients.Length - 1;
			this.coefficients = coefficients;
		}

		public double Evaluate(double x)
		{
			double num = 0.0;
			// Horner's scheme runs from the highest coefficient down: for [1, 2, 3] at x = 2, num
			// goes 3, then 3*2+2 = 8, then 8*2+1 = 17.
			for (int num2 = Degree; num2 >= 0; num2--)
			{
				num = num * x + GetCoefficients()[num2];
			}
			return num;
		}

		public Polynomial Derivative()
		{
			double[] array = new double[Degree];
			for (int num = Degree; num >= 1; num--)
			{
				// Each term c*x^n becomes n*c*x^(n-1), so [5, 2, 3] gives [2, 6].
				array[num - 1] = GetCoefficients()[num] * (double)num;
			}
			return new Polynomial(array);
		}

		public Polynomial Multiply(Polynomial other)
		{
			int num = Degree + other.Degree;
			double[] array = new double[num + 1];
			for (int i = 0; i <= Degree; i++)
			{
				for (int j = 0; j <= other.Degree && i + j <= num; j++)
				{
					array[i + j] += GetCoefficients()[i] * other.GetCoefficients()[j];
				}
			}
			return new Polynomial(array);
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(fraD.xraI.qESJ(218270));
			double[] array = GetCoefficients();
			for (int i = 0; i < array.Length; i++)
			{
				double num = array[i];
				stringBuilder.Append(num);
				stringBuilder.Append(fraD.xraI.qESJ(3172));
			}
			stringBuilder.Append(fraD.xraI.qESJ(45786));
			return stringBuilder.ToString();
		}

		public Polynomial Plus(double x)
		{
			if (GetCoefficients().Length == 0)
			{
				return new Polynomial(new double[]{ x });
			}
			// Cloning keeps the original polynomial's array unchanged, so only the new
			// polynomial's constant term shifts.
			double[] array = (double[])GetCoefficients().Clone();
			array[0] += x;
			return new Polynomial(array);
		}

		public Polynomial Minus(double x)
		{
			return Plus(-x);
		}

		public Polynomial Plus(Polynomial other)
		{
			// The result is as long as the longer operand, and the missing coefficients of the
			// shorter one count as zero.
			int num = ((GetCoefficients().Length <= other.GetCoefficients().Length) ? other.GetCoefficients().Length : GetCoefficients().Length);
			double[] array = new double[num];
			for (int j = 0; j < GetCoefficients().Length; j++)
			{
				array[j] = GetCoefficients()[j];
			}
			for (int i = 0; i < other.GetCoefficients().Length; i++)
			{
				array[i] += other.GetCoefficients()[i];
			}
			return new Polynomial(array);
		}

		public Polynomial Minus(Polynomial other)
		{
			int num = ((GetCoefficients().Length <= other.GetCoefficients().Length) ? other.GetCoefficients().Length : GetCoefficients().Length);
			double[] array = new double[num];
			for (int j = 0; j < GetCoefficients().Length; j++)
			{
				array[j] = GetCoefficients()[j];
			}
			for (int i = 0; i < other.GetCoefficients().Length; i++)
			{
				array[i] -= other.GetCoefficients()[i];
			}
			return new Polynomial(array);
		}

		public Polynomial Scale(double factor)
		{
			return new Polynomial((from coeff in GetCoefficients()
				select coeff * factor).ToArray());
		}

		public static double Square(double x)
		{
			return x * x;
		}

		public static double Cube(double x)
		{
			return x * x * x;
		}

		public bool IsZero()
		{
			// Each coefficient is compared to zero with tolerance 1e-05, so an empty coefficient
			// array also counts as zero.
			return GetCoefficients().All((double coeff) => global::MathUtilities.MathExtensions.IsZero(coeff, 1e-05));
		}
	}
}
