/*
 * Holds a 2D affine matrix as six numbers, together with an ordered list of rotate, translate and
 * scale operations recorded by the caller. Recording an operation only appends to the list and
 * does not recompute Elements, so readers need both Elements and Operations. Reset empties the
 * list and restores the identity values.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
namespace Transforms
{
	public partial class TransformMatrix
	{
		/// <summary>
		/// Kept in call order. Each Rotate, Translate or Scale call adds one entry, and duplicates
		/// are kept.
		/// </summary>
		private readonly List<MatrixOperation> operations;
		private readonly double[] elements;
		/// <summary>
		/// Returns the live array, so writes through it change this matrix.
		/// </summary>
		public double[] Elements
		{
			get
			{
				return elements;
			}
		}
		/// <summary>
		/// Arguments a to f fill Elements[0] to Elements[5] in order, and the operation list starts
		/// empty.
		/// </summary>
		public TransformMatrix(double a, double b, double c, double d, double e, double f)
		{
			VxDz.txDm.oWct5B();
			operations = new List<MatrixOperation>();
			elements = new double[6];
			Elements[0] = a;
			Elements[1] = b;
			Elements[2] = c;
			Elements[3] = d;
			Elements[4] = e;
			Elements[5] = f;
		}
		public override string ToString()
		{
			return "Matrix(" + string.Join(",", Wgh.zgc.vTqL<string>(Wgh.zgc.UTqt<double>(Elements))) + ")";
		}
		public IEnumerable<MatrixOperation> Operations
		{
			get
			{
				return operations;
			}
		}
		public void Rotate(double angle)
		{
			operations.Add(new RotateOperation(angle));
		}
		public void Translate(double dx, double dy)
		{
			operations.Add(new TranslateOperation(dx, dy));
		}
		public void Scale(double dx, double dy)
		{
			operations.Add(new ScaleOperation(dx, dy));
		}
		public void Reset()
		{
			operations.Clear();
			// Identity values: 1 in slots 0 and 3 and 0 elsewhere, so Elements becomes
			// 1,0,0,1,0,0.
			Elements[0] = 1.0;
			Elements[1] = 0.0;
			Elements[2] = 0.0;
			Elements[3] = 1.0;
			Elements[4] = 0.0;
			Elements[5] = 0.0;
		}
		/// <summary>
		/// OperationType tells which subclass an entry is, so a reader can cast to that subclass to
		/// get its values.
		/// </summary>
		public abstract class MatrixOperation
		{
			public abstract MatrixOperationType OperationType { get; }
			protected MatrixOperation()
			{
				VxDz.txDm.oWct5B();
			}
		}
		public class RotateOperation : MatrixOperation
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
					return angle;
				}
			}
			public RotateOperation(double a)
			{
				VxDz.txDm.oWct5B();
				angle = a;
			}
		}
		public partial class TranslateOperation : MatrixOperation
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
					return offsetX;
				}
			}
			public double OffsetY
			{
				get
				{
					return offsetY;
				}
			}
			public TranslateOperation(double a, double b)
			{
				VxDz.txDm.oWct5B();
				offsetX = a;
				offsetY = b;
			}
		}
		public class ScaleOperation : MatrixOperation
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
					return scaleX;
				}
			}
			public double ScaleY
			{
				get
				{
					return scaleY;
				}
			}
			public ScaleOperation(double a, double b)
			{
				VxDz.txDm.oWct5B();
				scaleX = a;
				scaleY = b;
			}
		}
	}
}
