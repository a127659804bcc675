/*
 * Holds a real polynomial as a coefficient array indexed by power, so coefficients[i] multiplies
 * x^i and Degree is the array length minus one. Evaluate uses Horner's scheme, and Derivative,
 * Multiply, Plus, Minus and Scale each return a new Polynomial over a fresh array. The constructor
 * and Coefficients share the array they are given. Degree is never trimmed, so leading zero
 * coefficients remain and IsZero is the test for the zero polynomial.
 */
using System.Linq;
using System.Text;
using Shared.Numerics;

namespace Numerics
{
    public class Polynomial
    {
        /// <summary>
        /// Fixed at construction as coefficients.Length - 1; an empty array gives -1.
        /// </summary>
        private readonly int degree;
        private readonly double[] coefficients;

        public int Degree
        {
            get
            {
                return this.degree;
            }
        }

        public double[] Coefficients()
        {
            return this.coefficients;
        }

        /// <summary>
        /// Stores the array by reference, so later writes by the caller change this polynomial; a
        /// null array throws NullReferenceException on Length.
        /// </summary>
        public Polynomial(double[] coefficients)
        {
            this.coefficients = coefficients;
            this.degree = coefficients.Length - 1;
        }

        /// <summary>
        /// Starts at the highest power and multiplies the running sum by x before adding each lower
        /// coefficient. For [1, 2, 3] at x = 2: 3, then 3·2+2 = 8, then 8·2+1 = 17, which equals 1
        /// + 2·2 + 3·4. An empty array returns 0.
        /// </summary>
        public double Evaluate(double x)
        {
            double result = 0.0;
            int i = this.Degree;
            while (i >= 0)
            {
                result *= x;
                result += this.Coefficients()[i];
                i--;
            }
            return result;
        }

        /// <summary>
        /// Each coefficient i moves to index i-1 multiplied by i, and the constant term is dropped;
        /// [1, 2, 3] becomes [2, 6]. A degree-0 polynomial yields an empty array of degree -1.
        /// </summary>
        public Polynomial Derivative()
        {
            double[] values = new double[this.Degree];
            int i = this.Degree;
            while (i >= 1)
            {
                values[i - 1] = this.Coefficients()[i] * (double)i;
                i--;
            }
            return new Polynomial(values);
        }

        /// <summary>
        /// Convolution: values[i] sums this[j]·other[i-j] over each j that lies within both arrays.
        /// Example: (1 + x)(1 - x), i.e. [1,1] × [1,-1], gives [1, 0, -1].
        /// </summary>
        public Polynomial Multiply(Polynomial other)
        {
            double[] values = new double[this.Degree + other.Degree + 1];
            int i = 0;
            while (i <= this.Degree + other.Degree)
            {
                int j = 0;
                while (j <= i)
                {
                    if (j <= this.Degree)
                    {
                        if (i - j <= other.Degree)
                        {
                            values[i] += this.Coefficients()[j] * other.Coefficients()[i - j];
                        }
                    }
                    j++;
                }
                i++;
            }
            return new Polynomial(values);
        }

        /// <summary>
        /// Lists coefficients from the lowest power up, each followed by the text x^.
        /// </summary>
        public override string ToString()
        {
            double[] values = this.Coefficients();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            int i = 0;
            while (i < values.Length)
            {
                double value = values[i];
                stringBuilder.Append(value);
                stringBuilder.Append("x^");
                i++;
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// An empty polynomial becomes the constant x; otherwise the array is cloned so this
        /// polynomial is left unchanged.
        /// </summary>
        public Polynomial Plus(double x)
        {
            double[] values;
            if (this.Coefficients().Length == 0)
            {
                values = new double[]
                {
                    x
                };
                return new Polynomial(values);
            }
            values = (double[])this.Coefficients().Clone();
            values[0] += x;
            return new Polynomial(values);
        }

        public Polynomial Minus(double x)
        {
            return this.Plus(-x);
        }

        /// <summary>
        /// The result takes the longer length, copies this in, then adds other term by term; e.g.
        /// [1, 2] + [3] gives [4, 2].
        /// </summary>
        public Polynomial Plus(Polynomial other)
        {
            double[] values = (this.Coefficients().Length > other.Coefficients().Length) ? new double[this.Coefficients().Length] : new double[other.Coefficients().Length];
            int i = 0;
            while (i < this.Coefficients().Length)
            {
                values[i] = this.Coefficients()[i];
                i++;
            }
            int j = 0;
            while (j < other.Coefficients().Length)
            {
                values[j] += other.Coefficients()[j];
                j++;
            }
            return new Polynomial(values);
        }

        /// <summary>
        /// Works like Plus but subtracts; [1, 2] - [1, 2] gives [0, 0], which still has degree 1.
        /// </summary>
        public Polynomial Minus(Polynomial other)
        {
            double[] values = (this.Coefficients().Length > other.Coefficients().Length) ? new double[this.Coefficients().Length] : new double[other.Coefficients().Length];
            int i = 0;
            while (i < this.Coefficients().Length)
            {
                values[i] = this.Coefficients()[i];
                i++;
            }
            int j = 0;
            while (j < other.Coefficients().Length)
            {
                values[j] -= other.Coefficients()[j];
                j++;
            }
            return new Polynomial(values);
        }

        public Polynomial Scale(double factor)
        {
            return new Polynomial(this.Coefficients().Select((double x) => x * factor).ToArray<double>());
        }

        /// <summary>
        /// Static helpers that use no polynomial state.
        /// </summary>
        public static double Square(double x)
        {
            return x * x;
        }

        public static double Cube(double x)
        {
            return x * x * x;
        }

        /// <summary>
        /// Each coefficient must be within 1E-05 of zero; an empty array counts as zero because All
        /// is true on an empty sequence.
        /// </summary>
        public bool IsZero()
        {
            return this.Coefficients().All((double coeff) => NumberExtensions.IsZero(coeff, 1E-05));
        }
    }
}
