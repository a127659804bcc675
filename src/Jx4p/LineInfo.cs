/*
 * Holds a DirectWrite line's metrics with a Y value and a width; as a struct, each copy is
 * independent and every part is settable.
 */
using SharpDX.DirectWrite;

namespace Jx4p
{
	public struct LineInfo
	{
		private LineMetrics metrics;

		private float y;

		private float width;

		public LineMetrics Metrics
		{
			readonly get
			{
				return metrics;
			}
			set
			{
				metrics = value;
			}
		}

		public float Y
		{
			readonly get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		public float Width
		{
			readonly get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}
	}
}
