/*
 * Represents a 2D affine transform as the top two rows of a 3×3 matrix whose bottom row is always
 * 0 0 1. A point (x, y) maps to (M00·x + M01·y + Dx, M10·x + M11·y + Dy). Factory members build
 * identity, rotation and translation matrices, and Multiply and * combine them. Invert relies on
 * Determinant and IsSingular, and it returns the all-NaN Null when the matrix cannot be inverted.
 * The comparison helpers use a tolerance of 1e-5.
 */
using System;

namespace Geometry;

public partial struct Matrix {
    // 矩阵的前两行
    // 一行 3 列，表示一个矩阵，两行两个矩阵就是有 6 列

    // | m00 m01 dx |
    // | m10 m11 dy |
    // |  0   0   1 |

    private double m00;
    private double m01;
    /// <summary>
    /// 先行号，后列号
    /// </summary>
    private double m10;
    private double m11;
    private double dx;
    private double dy;

    /// <summary>
    /// Invert returns this value for a singular matrix, and HasInfinity reports true for it.
    /// </summary>
    public static readonly Matrix Null = new Matrix {
        M11 = double.NaN,
        Dy = double.NaN,
        M10 = double.NaN,
        M00 = double.NaN,
        M01 = double.NaN,
        Dx = double.NaN,
    };
    public double M00 { readonly get => m00; set => m00 = value; }
    public double M01 { readonly get => m01; set => m01 = value; }
    public double M10 { readonly get => m10; set => m10 = value; }
    public double M11 { readonly get => m11; set => m11 = value; }
    public double Dx { readonly get => dx; set => dx = value; }
    public double Dy { readonly get => dy; set => dy = value; }

    /// <summary>
    /// 单位矩阵
    /// </summary>
    public static Matrix Identity {
        get {
            // Fields that are not set stay 0 by struct default, so only the diagonal is set.
            return new Matrix {
                M00 = 1,
                M11 = 1,
            };
        }
    }
    public override string ToString() {
        return $"[[{M00}, {M01}, {M10}], [{M11}, {Dx}, {Dy}], [0, 0, 1]]";
    }
    /// <summary>
    /// 有无限大值
    /// </summary>
    public bool HasInfinity() {
        // True when any of the six stored values is NaN or infinite.
        return global::Utilities.Numerics.NumericExtensions.IsNaNOrInfinity(M00) ||
            global::Utilities.Numerics.NumericExtensions.IsNaNOrInfinity(M01) ||
            global::Utilities.Numerics.NumericExtensions.IsNaNOrInfinity(M10) ||
            global::Utilities.Numerics.NumericExtensions.IsNaNOrInfinity(M11) ||
            global::Utilities.Numerics.NumericExtensions.IsNaNOrInfinity(Dx) ||
            global::Utilities.Numerics.NumericExtensions.IsNaNOrInfinity(Dy);
    }
    public bool IsIdentity() {
        return
            global::Utilities.Numerics.NumericExtensions.IsOne(M00, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsZero(M01, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsZero(M10, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsOne(M11, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsZero(Dx, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsZero(Dy, 1e-5);
    }
    /// <summary>
    /// 逆时针旋转，theta 是弧度
    /// </summary>
    public static Matrix Rotation(double theta) {
        double sin  = Math.Sin(theta);
        double cos  = Math.Cos(theta);
        // At theta = π/2 this gives M00 = 0, M01 = -1, M10 = 1 and M11 = 0, which maps (1, 0) to
        // (0, 1).
        return new Matrix {
            M00 = cos,
            M11 = cos,
            M10 = sin,
            M01 = -sin,
        };
    }
    public bool NearlyEquals(Matrix a) {
        return
            global::Utilities.Numerics.NumericExtensions.IsNear(M00, a.M00, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsNear(M01, a.M01, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsNear(M10, a.M10, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsNear(M11, a.M11, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsNear(Dx, a.Dx, 1e-5) &&
            global::Utilities.Numerics.NumericExtensions.IsNear(Dy, a.Dy, 1e-5);
    }
    /// <summary>
    /// 平移矩阵
    /// </summary>
    public static Matrix Translation(double dx, double dy) {
        return new Matrix {
            M00 = 1,
            M11 = 1,
            Dx = dx,
            Dy = dy,
        };
    }
    /// <summary>
    /// 矩阵相乘
    /// </summary>
    public Matrix Multiply(Matrix a) {
        // Computes this·a, so the result applies a first and then this. For example,
        // Translation(1, 0) * Rotation(π/2) rotates a point before it shifts it.
        return new Matrix {
            M00 = M01 * a.M10 + M00 * a.M00,
            M11 = M11 * a.M11 + M10 * a.M01,
            Dy = M11 * a.Dy + M10 * a.Dx + Dy,
            M01 = M01 * a.M11 + M00 * a.M01,
            Dx = M01 * a.Dy + M00 * a.Dx + Dx,
            M10 = M11 * a.M10 + M10 * a.M00,
        };
    }
    /// <summary>
    /// 矩阵相乘
    /// <paramref name="a"/> 在左边
    /// <paramref name="b"/> 在右边
    /// </summary>
    public static Matrix operator *(Matrix a, Matrix b) {
        return a.Multiply(b);
    }
    /// <summary>
    /// 矩阵求逆矩阵
    /// </summary>
    public Matrix Invert() {
        // The translation columns do not affect the determinant because the bottom row is fixed.
        var determinant = Determinant();
        if (IsSingular(determinant)) {
            return Null;
        }
        else {
            // Uses the 2×2 inverse for the linear part and −A⁻¹·t for the translation. For
            // Translation(2, 3) the determinant is 1, so Dx = −2 and Dy = −3.
            return new Matrix {
                M00 = M11 / determinant,
                M11 = M00 / determinant,
                M01 = -M01 / determinant,
                M10 = -M10 / determinant,
                Dx = (Dy * M01 - Dx * M11) / determinant,
                Dy = (Dx * M10 - Dy * M00) / determinant,
            };
        }
    }
    /// <summary>
    /// 行列式值
    /// </summary>
    public double Determinant() {
        return M00 * M11 - M01 * M10;
    }
    /// <summary>
    /// 不可逆，就是行列式的值接近 0
    /// </summary>
    public bool IsSingular(double determinant = double.NaN) {
        // The NaN default means no determinant was passed, so one is computed here.
        if (global::Utilities.Numerics.NumericExtensions.IsNaN(determinant))
            determinant = Determinant();
        // The tolerance scales with the size of the linear part. For the identity it is 2/100000 =
        // 2e-5, so a determinant of 1 is not singular.
        var cutoff = (
            M00 * M00 +
            M11 * M11 +
            M01 * M01 +
            M10 * M10) / 100000;
        // Both tests must hold: the determinant is within the cutoff of zero and is also below
        // 0.01.
        return
            global::Utilities.Numerics.NumericExtensions.IsZero(determinant, cutoff) &&
            determinant < 0.01;
    }
}
