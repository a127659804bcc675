/*
 * Holds a polynomial as an array of coefficients where index i multiplies x to the power i, so {1,
 * 2, 3} means 1 + 2x + 3x². Every arithmetic method builds a new Polynomial from a fresh array and
 * leaves its operands unchanged. Callers can evaluate, differentiate, multiply, add, subtract,
 * scale, print and test the result for zero.
 */
using System.Linq;
using System.Text;

namespace Algebra;

/// <summary>
/// 多项式
/// </summary>
public class Polynomial {
    // 几阶多项式，几阶贝塞尔曲线
    private readonly int degree;
    /// <summary>
    /// Equals the array length minus one, so an empty array gives -1.
    /// </summary>
    public int Degree => degree;
    private readonly double[] coeffs;
    /// <summary>
    /// Returns the stored array itself, so writes through it change this polynomial.
    /// </summary>
    public double[] Coeffs => coeffs;
    public Polynomial(double[] coeffs) {
        degree = coeffs.Length - 1;
        // The passed array is kept as is, not copied.
        this.coeffs = coeffs;
    }
    /// <summary>
    /// 从指数最高段系数开始算起
    /// </summary>
    public double Evaluate(double x) {
        // Horner's rule. For {1, 2, 3} at x = 2 it goes 3, then 3·2+2 = 8, then 8·2+1 = 17. An
        // empty array returns 0.
        var result = 0.0;
        var i = Degree;
        while (true) {
            if (i < 0)
                break;
            result *= x;
            result += Coeffs[i];
            i -= 1;
        }
        return result;
    }
    /// <summary>
    /// Derivative
    /// 求导
    /// </summary>
    public Polynomial Derivative() {
        var result = new double[Degree];
        var i = Degree;
        while (true) {
            if (i < 1)
                break;
            // The x^i term becomes i·x^(i-1), so {1, 2, 3} turns into {2, 6}; the constant term is
            // dropped.
            result[i - 1] = Coeffs[i] * i;
            i -= 1;
        }
        return new Polynomial(result);
    }
    /// <summary>
    /// 多项式相乘
    /// </summary>
    public Polynomial Multiply(Polynomial a) {
        int degrees;
        double[] newCoeffs;
        int i, j;

        degrees = Degree + a.Degree;
        newCoeffs = new double[degrees + 1];

        for (i = 0; i <= Degree; ++i)
            for (j = 0; j <= a.Degree; ++j) {
                // Each product of terms i and j adds into power i+j, so {1, 1}·{1, 1} gives {1, 2,
                // 1}.
                newCoeffs[i + j] += Coeffs[i] * a.Coeffs[j];
            }
        return new Polynomial(newCoeffs);
    }
    /// <summary>
    /// 不同阶数的几个项要换行才能得到易理解的样式
    /// </summary>
    public override string ToString() {
        var coeffs = Coeffs;
        var sb = new StringBuilder();
        sb.Append("▣[");
        var ii = 0;
        while (true) {
            if (ii >= coeffs.Length) {
                sb.Append(";0]");
                break;
            }
            var e = coeffs[ii];
            sb.Append(e);
            // Writes the coefficients from the lowest power up, one per line.
            sb.Append(";\n       ");
            ii += 1;
        }
        return sb.ToString();

    }
    public Polynomial Plus(double x) {
        if (Coeffs.Length == 0)
            return new Polynomial(new double[] { x });
        else {
            // The clone keeps this polynomial's array unchanged while the constant term moves.
            double[] coeffs = (double[])Coeffs.Clone();
            coeffs[0 + 0] += x;
            return new Polynomial(coeffs);
        }
    }
    public Polynomial Minus(double a) {
        return Plus(-a);
    }
    /// <summary>
    /// 多项式相加
    /// </summary>
    public Polynomial Plus(Polynomial other) {
        double[] newCoeffs;
        int i, j;

        // The result is as long as the longer operand. Indices beyond the shorter one count as
        // zero, so {1, 2} + {3} gives {4, 2}.
        if (Coeffs.Length > other.Coeffs.Length)
            newCoeffs = new double[Coeffs.Length];
        else
            newCoeffs = new double[other.Coeffs.Length];
        i = 0;
        while (true) {
            if (i >= Coeffs.Length)
                break;
            newCoeffs[i + 0] = Coeffs[i + 0];
            i += 1;
        }
        j = 0;
        while (true) {
            if (j >= other.Coeffs.Length)
                break;
            newCoeffs[j + 0] += other.Coeffs[j + 0];
            j += 1;
        }
        return new Polynomial(newCoeffs);
    }
    /// <summary>
    /// 多项式相减
    /// </summary>
    public Polynomial Minus(Polynomial a) {
        double[] result;
        int i, j;

        // Works like Plus(Polynomial) but subtracts, so {1} − {0, 2} gives {1, -2}.
        if (Coeffs.Length > a.Coeffs.Length)
            result = new double[Coeffs.Length];
        else
            result = new double[a.Coeffs.Length];
        i = 0;
        while (true) {
            if (i >= Coeffs.Length)
                break;
            result[i + 0] = Coeffs[i + 0];
            i += 1;
        }
        j = 0;
        while (true) {
            if (j >= a.Coeffs.Length)
                break;
            result[j + 0] -= a.Coeffs[j + 0];
            j += 1;
        }
        return new Polynomial(result);
    }
    /// <summary>
    /// 多项式缩小
    /// </summary>
    public Polynomial Scale(double a) {
        return new Polynomial(coeffs: Coeffs.Select(x => x * a).ToArray());
    }
    static public double Square(double a) {
        return a * a;
    }
    static public double Cube(double a) {
        return a * a * a;
    }
    public bool IsZero() {
        // Checks each coefficient against zero with tolerance 1e-5. An empty array counts as zero.
        return Coeffs.All(coeff => global::Utilities.Numerics.NumericExtensions.IsZero(coeff, 1e-5));
    }
}
