namespace zga
{
    /// <summary>
    /// A colour as four fractions (red UTu8, green LTud, blue PTu9, alpha CTuH) for the 5x5 colour
    /// matrices of build C: row i of a matrix gives output channel i from the four inputs, and
    /// column 4 is added as an offset.
    /// </summary>
    public struct agu
    {
        public readonly double UTu8;
        public readonly double LTud;
        public readonly double PTu9;
        public readonly double CTuH;

        public agu(double red, double green, double blue, double alpha)
        {
            UTu8 = red;
            LTud = green;
            PTu9 = blue;
            CTuH = alpha;
        }

        public static agu operator +(agu a, agu b)
        {
            return new agu(a.UTu8 + b.UTu8, a.LTud + b.LTud, a.PTu9 + b.PTu9, a.CTuH + b.CTuH);
        }

        public static agu operator *(double k, agu a)
        {
            return new agu(k * a.UTu8, k * a.LTud, k * a.PTu9, k * a.CTuH);
        }

        /// <summary>The colour put through the matrix.</summary>
        public static agu gTu7(double[][] matrix, agu color)
        {
            double[] input = { color.UTu8, color.LTud, color.PTu9, color.CTuH, 1.0 };
            double[] output = new double[4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    output[i] += matrix[i][j] * input[j];
                }
            }
            return new agu(output[0], output[1], output[2], output[3]);
        }

        /// <summary>The matrix product a·b: the result applies b first, then a.</summary>
        public static double[][] XTuD(double[][] a, double[][] b)
        {
            double[][] result = new double[5][];
            for (int i = 0; i < 5; i++)
            {
                result[i] = new double[5];
                for (int j = 0; j < 5; j++)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        result[i][j] += a[i][k] * b[k][j];
                    }
                }
            }
            return result;
        }
    }
}
