/*
 * Value type wrapping a geometry size, with component-wise arithmetic and equality on X and Y.
 */
using GeometrySize = global::Geometry.Size2D;

namespace MelsaVan.Framework.RPInformation
{
	public struct Size
	{
		private GeometrySize m_size;

		public Size(double x, double y)
		{
			m_size = new GeometrySize(x, y);
		}
		public bool IsEmpty => m_size.IsEmpty();
		public double X
		{
			get => m_size.X;
			set
			{
				m_size.X = value;
			}
		}
		public double Y
		{
			get => m_size.Y;
			set
			{
				m_size.Y = value;
			}
		}
		public static Size Empty => Make(GeometrySize.Empty);
		public override string ToString() => m_size.ToString();
		internal static Size Make(GeometrySize from) => new Size(from.X, from.Y);
		/// <summary>
		/// Works per component: (3, 4) + (1, 2) gives (4, 6), and (3, 4) - (1, 2) gives (2, 2).
		/// </summary>
		public static Size operator +(Size a, Size b) => new Size(a.X + b.X, a.Y + b.Y);
		public static Size operator -(Size a, Size b) => new Size(a.X - b.X, a.Y - b.Y);
		/// <summary>
		/// Unboxing to Size throws for null or for any other type, and the catch turns that into
		/// false instead of an exception.
		/// </summary>
		public override bool Equals(object obj)
		{
			try
			{
				Size other = (Size)obj;
				return m_size == other.m_size;
			}
			catch
			{
				return false;
			}
		}
		public override int GetHashCode() => m_size.GetHashCode();
		public static bool operator ==(Size a, Size b) => a.m_size == b.m_size;
		public static bool operator !=(Size a, Size b) => a.m_size != b.m_size;
	}
}
