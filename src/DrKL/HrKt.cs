using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace DrKL
{
    /// <summary>
    /// Six transform values plus the rotate, move and scale steps recorded on it, in call order;
    /// recording a step leaves the six values as they are.
    /// </summary>
    public class HrKt
    {
        private readonly double[] elements;

        private readonly List<KeyValuePair<MatrixOperationType, double[]>> operations = new List<KeyValuePair<MatrixOperationType, double[]>>();

        public HrKt(double a, double b, double c, double d, double e, double f)
        {
            elements = new[] { a, b, c, d, e, f };
        }

        public void Rotate(double angle)
        {
            operations.Add(new KeyValuePair<MatrixOperationType, double[]>(MatrixOperationType.Rotate, new[] { angle }));
        }

        public void inaT(double dx, double dy)
        {
            operations.Add(new KeyValuePair<MatrixOperationType, double[]>(MatrixOperationType.Translate, new[] { dx, dy }));
        }

        public void Scale(double dx, double dy)
        {
            operations.Add(new KeyValuePair<MatrixOperationType, double[]>(MatrixOperationType.Scale, new[] { dx, dy }));
        }
    }
}
