/*
 * Represents a cubic Bézier path segment with two control points and an end point. ToCurve takes
 * its start from the caller and advances it, and Serialize writes the three points after "pol".
 */
namespace RP.Text.Shapes
{
	public class CubicSegment : PathSegment
	{
		public global::Quaratia.Geometry.Vector2D FirstControl, SecondControl, EndPoint;

		public CubicSegment(global::Quaratia.Geometry.Vector2D c1, global::Quaratia.Geometry.Vector2D c2, global::Quaratia.Geometry.Vector2D c3)
		{
			FirstControl = c1.Fix();
			SecondControl = c2.Fix();
			EndPoint = c3.Fix();
		}

		public override global::Quaratia.Geometry.Vector2D ReflectedControlPoint()
		{
			// Mirrors the second control point through the end point; for example, end (10,0) and
			// second control (8,2) give (12,-2).
			var v = SecondControl - EndPoint;
			return EndPoint - v;
		}

		public CAed.aAet ToCurve(ref global::Quaratia.Geometry.Vector2D startPoint)
		{
			var endPt1 = new global::Quaratia.Geometry.Vector2D(EndPoint.X, EndPoint.Y);
			var first = new global::Quaratia.Geometry.Vector2D(FirstControl.X, FirstControl.Y);
			var second = new global::Quaratia.Geometry.Vector2D(SecondControl.X, SecondControl.Y);
			var result = new CAed.aAet(startPoint, first, second, endPt1, 0);
			startPoint = EndPoint;
			return result;
		}

		public override string Serialize()
		{
			return "pol " + FirstControl.FormatInvariant() + ";" + SecondControl.FormatInvariant() + ";" + EndPoint.FormatInvariant() + ";";
		}
	}
}
