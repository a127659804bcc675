/*
 * Four-component vector, plus helpers that treat 4×5 jagged arrays as affine transforms, with
 * columns 0 to 3 as the linear part and column 4 as the translation. I2Ed composes two such
 * arrays, e2Ek applies one to a vector, and A2EA builds the identity transform.
 */
using System;
namespace yHx
{
    public struct rHb
    {
        public readonly double u2E6;
        public readonly double d2Es;
        public readonly double Q2Ex;
        public readonly double h2E9;
        /// <summary>
        /// Each result entry is left row i dotted with a right column, and the last column also
        /// adds left's translation, so the product applies right first and then left. Both arrays
        /// need at least 4 rows of at least 5 entries.
        /// </summary>
        public static double[][] I2Ed(double[][] left, double[][] right)
        {
            rHb row0 = new rHb(left[0]);
            rHb row1 = new rHb(left[1]);
            rHb row2 = new rHb(left[2]);
            rHb row3 = new rHb(left[3]);
            rHb col0 = new rHb(right[0][0], right[1][0], right[2][0], right[3][0]);
            rHb col1 = new rHb(right[0][1], right[1][1], right[2][1], right[3][1]);
            rHb col2 = new rHb(right[0][2], right[1][2], right[2][2], right[3][2]);
            rHb col3 = new rHb(right[0][3], right[1][3], right[2][3], right[3][3]);
            rHb col4 = new rHb(right[0][4], right[1][4], right[2][4], right[3][4]);
            return (new double[][]
            {
                new double[] { row0 * col0, row0 * col1, row0 * col2, row0 * col3, left[0][4] + row0 * col4 },
                new double[] { row1 * col0, row1 * col1, row1 * col2, row1 * col3, left[1][4] + row1 * col4 },
                new double[] { row2 * col0, row2 * col1, row2 * col2, row2 * col3, left[2][4] + row2 * col4 },
                new double[] { row3 * col0, row3 * col1, row3 * col2, row3 * col3, left[3][4] + row3 * col4 }
            });
        }
        /// <summary>
        /// Each output component is a row's first four entries dotted with the vector, plus that
        /// row's index-4 entry; for example, the row (1,0,0,0,5) turns (1,2,3,4) into a first
        /// component of 6.
        /// </summary>
        public static rHb e2Ek(double[][] matrix, rHb vector)
        {
            rHb row0 = new rHb(matrix[0]);
            rHb row1 = new rHb(matrix[1]);
            rHb row2 = new rHb(matrix[2]);
            rHb row3 = new rHb(matrix[3]);
            return (new rHb(
                row0 * vector + matrix[0][4],
                row1 * vector + matrix[1][4],
                row2 * vector + matrix[2][4],
                row3 * vector + matrix[3][4]));
        }
        /// <summary>
        /// Ignores this instance's components, and each call builds a new array, so callers may
        /// modify it.
        /// </summary>
        public double[][] A2EA()
        {
            double[][] arr = {
                new Double[] {1, 0, 0, 0, 0},
                new Double[] {0, 1, 0, 0, 0},
                new Double[] {0, 0, 1, 0, 0},
                new Double[] {0, 0, 0, 1, 0} };
            return (arr);
        }
        public rHb(double x, double y, double z, double w)
        {
            this.u2E6 = x;
            this.d2Es = y;
            this.Q2Ex = z;
            this.h2E9 = w;
        }
        /// <summary>
        /// Reads only the first four entries, so a 5-entry matrix row drops its translation.
        /// </summary>
        private rHb(double[] values)
        {
            this.u2E6 = values[0];
            this.d2Es = values[1];
            this.Q2Ex = values[2];
            this.h2E9 = values[3];
        }
        /// <summary>
        /// Dot product, which I2Ed and e2Ek use for their row-times-column sums.
        /// </summary>
        public static double operator *(rHb left, rHb right)
        {
            return (left.u2E6 * right.u2E6 + left.d2Es * right.d2Es + left.Q2Ex * right.Q2Ex + left.h2E9 * right.h2E9);
        }

        public static rHb operator +(rHb left, rHb right)
        {
            return (new rHb(left.u2E6 + right.u2E6, left.d2Es + right.d2Es, left.Q2Ex + right.Q2Ex, left.h2E9 + right.h2E9));
        }

        public static rHb operator *(double factor, rHb vector)
        {
            return (new rHb(factor * vector.u2E6, factor * vector.d2Es, factor * vector.Q2Ex, factor * vector.h2E9));
        }
    }
}
