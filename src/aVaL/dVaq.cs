namespace aVaL
{
    /// <summary>
    /// Matrix helpers for the colour matrices (rows of columns, e.g. the 5x5 ones of fABu).
    /// </summary>
    public static class dVaq
    {
        /// <summary>
        /// The product left * right, so applying the result to a colour applies right first and
        /// then left.
        /// </summary>
        public static double[][] sVaF(double[][] left, double[][] right)
        {
            int columns = right[0].Length;
            double[][] result = new double[left.Length][];
            for (int row = 0; row < left.Length; row++)
            {
                result[row] = new double[columns];
                for (int column = 0; column < columns; column++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < right.Length; k++)
                        sum += left[row][k] * right[k][column];
                    result[row][column] = sum;
                }
            }
            return result;
        }
    }
}
