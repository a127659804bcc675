/*
 * Holds six numbers a to f together with an ordered list of rotate, translate and scale requests.
 * Only the constructor and Reset write the element array. Rotate, Translate and Scale just append
 * an Operation and leave the elements alone, so a consumer needs both Elements() and Operations()
 * and must apply the list in insertion order. Each Operation subclass reports its kind through
 * OperationType, so a consumer can switch on it and then cast to read the values.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;

namespace AxGeometry
{
    public class AxMatrix
    {
        /// <summary>
        /// Entries are appended in call order; only Reset empties the list, and nothing here
        /// removes single entries.
        /// </summary>
        readonly List<Operation> operations;
        readonly double[] elements;

        /// <summary>
        /// Returns the live array rather than a copy, so writes through it change this matrix. The
        /// constructor and Reset rely on that to fill it.
        /// </summary>
        public double[] Elements()
        {
            return elements;
        }

        public AxMatrix(double a, double b, double c, double d, double e, double f)
        {
            operations = new List<Operation>();
            elements = new double[6];
            Elements()[0] = a;
            Elements()[1] = b;
            Elements()[2] = c;
            Elements()[3] = d;
            Elements()[4] = e;
            Elements()[5] = f;
        }

        public override string ToString()
        {
            // Joins the six values with commas, so the identity gives "AxMatrix {1,0,0,1,0,0 }".
            // The number format follows the current culture.
            return "AxMatrix {" + string.Join(",", Elements().Select(x => x.ToString())) + " }";
        }

        /// <summary>
        /// Exposes the same list that later calls append to, so an enumeration in progress fails if
        /// Rotate, Translate, Scale or Reset runs meanwhile.
        /// </summary>
        public IEnumerable<Operation> Operations()
        {
            return operations;
        }

        public void Rotate(double angle)
        {
            operations.Add(new RotateOperation(angle));
        }

        public void Translate(double a, double b)
        {
            operations.Add(new TranslateOperation(a, b));
        }

        public void Scale(double dx, double dy)
        {
            operations.Add(new ScaleOperation(dx, dy));
        }

        public void Reset()
        {
            operations.Clear();
            // Together with clearing the operations, this restores 1,0,0,1,0,0, the same state a
            // fresh matrix has when built with those arguments.
            Elements()[0] = 1;
            Elements()[1] = 0;
            Elements()[2] = 0;
            Elements()[3] = 1;
            Elements()[4] = 0;
            Elements()[5] = 0;
        }

        public abstract class Operation
        {
            public abstract MatrixOperationType OperationType();
        }

        public class RotateOperation : Operation
        {
            readonly double angle;

            public override MatrixOperationType OperationType()
            {
                return MatrixOperationType.Rotate;
            }

            public double Angle()
            {
                return angle;
            }

            public RotateOperation(double a)
            {
                angle = a;
            }
        }

        public class TranslateOperation : Operation
        {
            readonly double offsetX;
            readonly double offsetY;

            public override MatrixOperationType OperationType()
            {
                return MatrixOperationType.Translate;
            }

            public double OffsetX()
            {
                return offsetX;
            }

            public double OffsetY()
            {
                return offsetY;
            }

            public TranslateOperation(double a, double b)
            {
                offsetX = a;
                offsetY = b;
            }
        }

        public class ScaleOperation : Operation
        {
            readonly double scaleX;
            readonly double scaleY;

            public override MatrixOperationType OperationType()
            {
                return MatrixOperationType.Scale;
            }

            public double ScaleX()
            {
                return scaleX;
            }

            public double ScaleY()
            {
                return scaleY;
            }

            public ScaleOperation(double a, double b)
            {
                scaleX = a;
                scaleY = b;
            }
        }
    }
}
