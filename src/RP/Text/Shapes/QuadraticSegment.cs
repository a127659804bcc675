/*
 * Represents a quadratic Bézier path segment with one control point. ToCurve builds the curve
 * through aAet.NAe0 from the caller's start point, then advances that point to EndPoint.
 */
namespace RP.Text.Shapes
{

	public class QuadraticSegment : PathSegment
	{
		public global::Quaratia.Geometry.Vector2D Control;
		public global::Quaratia.Geometry.Vector2D EndPoint;

		public QuadraticSegment(global::Quaratia.Geometry.Vector2D c1, global::Quaratia.Geometry.Vector2D c2)
		{
			Control = c1.Fix();
			EndPoint = c2.Fix();
		}

		public override global::Quaratia.Geometry.Vector2D ReflectedControlPoint()
		{
			// Mirrors the control point through the end point; for example, control (2,4) and end
			// (4,0) give (6,-4).
			var v = Control - EndPoint;
			return EndPoint - v;
		}

		public CAed.aAet ToCurve(ref global::Quaratia.Geometry.Vector2D startPoint)
		{
			var result = CAed.aAet.NAe0(startPoint, Control, EndPoint);
			startPoint = EndPoint;
			return result;
		}

		public override string Serialize()
		{
			return "squ " + Control.FormatInvariant() + ";" + EndPoint.FormatInvariant() + ";";
		}
	}
}
