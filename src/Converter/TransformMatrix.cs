/*
 * Stores six numbers alongside a separate, ordered list of scale, translate and rotate records.
 * Rotate, Translate and Scale only append records and never touch the six numbers, so a consumer
 * has to read both Elements and Operations to get the full transform. Reset empties the list and
 * writes 1,0,0,1,0,0 into the same array. No method combines the recorded operations into the
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
namespace Converter
{
    public class TransformMatrix
    {
        /// <summary>
        /// Base type for the recorded steps. OperationType lets a consumer switch on the kind of
        /// step instead of testing the concrete class.
        /// </summary>
        public abstract class MatrixOperation
        {
            public abstract MatrixOperationType OperationType { get; }

            protected MatrixOperation()
            {
            }
        }

        public class ScaleOperation : TransformMatrix.MatrixOperation
        {
            private readonly double scaleX;

            private readonly double scaleY;

            public override MatrixOperationType OperationType
            {
                get
                {
                    return MatrixOperationType.Scale;
                }
            }

            public double ScaleX
            {
                get
                {
                    return this.scaleX;
                }
            }

            public double ScaleY
            {
                get
                {
                    return this.scaleY;
                }
            }

            /// <summary>
            /// a becomes ScaleX and b becomes ScaleY. There is no validation, so zero or negative
            /// factors are kept as given.
            /// </summary>
            public ScaleOperation(double a, double b)
            {
                this.scaleX = a;
                this.scaleY = b;
            }
        }

        public class TranslateOperation : TransformMatrix.MatrixOperation
        {
            private readonly double offsetX;

            private readonly double offsetY;

            public override MatrixOperationType OperationType
            {
                get
                {
                    return MatrixOperationType.Translate;
                }
            }

            public double OffsetX
            {
                get
                {
                    return this.offsetX;
                }
            }

            public double OffsetY
            {
                get
                {
                    return this.offsetY;
                }
            }

            public TranslateOperation(double a, double b)
            {
                this.offsetX = a;
                this.offsetY = b;
            }
        }

        public class RotateOperation : TransformMatrix.MatrixOperation
        {
            private readonly double angle;

            public override MatrixOperationType OperationType
            {
                get
                {
                    return MatrixOperationType.Rotate;
                }
            }

            public double Angle
            {
                get
                {
                    return this.angle;
                }
            }

            /// <summary>
            /// The angle is stored as passed in, with no unit conversion or normalisation.
            /// </summary>
            public RotateOperation(double a)
            {
                this.angle = a;
            }
        }


        /// <summary>
        /// Every method here appends to the end of this list, so it keeps the order in which the
        /// calls were made.
        /// </summary>
        private readonly List<TransformMatrix.MatrixOperation> operations;

        private readonly double[] elements;

        /// <summary>
        /// Returns the live array, not a copy, so writes through it change the stored values and
        /// what ToString prints.
        /// </summary>
        public double[] Elements
        {
            get
            {
                return this.elements;
            }
        }

        public TransformMatrix(double a, double b, double c, double d, double e, double f)
        {
            this.operations = new List<TransformMatrix.MatrixOperation>();
            // The list starts empty even when the six arguments differ from 1,0,0,1,0,0.
            this.elements = new double[6];
            this.Elements[0] = a;
            this.Elements[1] = b;
            this.Elements[2] = c;
            this.Elements[3] = d;
            this.Elements[4] = e;
            this.Elements[5] = f;
        }

        public override string ToString()
        {
            // For example, the elements 1,0,0,1,5,7 produce "Matrix:[1,0,0,1,5,7]". Each number is
            // formatted with the current culture.
            return string.Concat(new string[]
            {
                "Matrix:[",
                string.Join(",", from a in this.Elements
                                 select a.ToString()),
                "]"
            });
        }

        /// <summary>
        /// Exposes the internal list itself. Calling Rotate, Translate or Scale while enumerating
        /// it makes the enumeration throw.
        /// </summary>
        public IEnumerable<TransformMatrix.MatrixOperation> Operations
        {
            get
            {
                return this.operations;
            }
        }

        public void Rotate(double angle)
        {
            this.operations.Add(new TransformMatrix.RotateOperation(angle));
        }

        public void Translate(double a, double b)
        {
            this.operations.Add(new TransformMatrix.TranslateOperation(a, b));
        }

        public void Scale(double dx, double dy)
        {
            this.operations.Add(new TransformMatrix.ScaleOperation(dx, dy));
        }

        /// <summary>
        /// Afterwards Elements reads 1,0,0,1,0,0 and Operations is empty, whatever the constructor
        /// received.
        /// </summary>
        public void Reset()
        {
            this.operations.Clear();
            this.Elements[0] = 1.0;
            this.Elements[1] = 0.0;
            this.Elements[2] = 0.0;
            this.Elements[3] = 1.0;
            this.Elements[4] = 0.0;
            this.Elements[5] = 0.0;
        }
    }
}
