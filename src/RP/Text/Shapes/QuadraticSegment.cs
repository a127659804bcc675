namespace RP.Text.Shapes
{
	using Quaratia.Math2D;

	public class QuadraticSegment : PathSegment
	{
		public xAPw.dAPE Control;
		public xAPw.dAPE EndPoint;

		public QuadraticSegment(xAPw.dAPE c1, xAPw.dAPE c2)
		{
			Control = c1.RAP4();
			EndPoint = c2.RAP4();
		}

		public override xAPw.dAPE ReflectedControlPoint()
		{
			// Mirrors the control through the end point for a following smooth quadratic.
			var v = Control - EndPoint;
			return EndPoint - v;
		}

		public CAed.aAet ToCurve(ref xAPw.dAPE startPoint)
		{
			// Builds a cubic from the quadratic's start, control and end.
			var result = CAed.aAet.NAe0(startPoint, Control, EndPoint);
			startPoint = EndPoint;
			return result;
		}

		public override string Serialize()
		{
			return "squ " + Control.vAPJ() + ";" + EndPoint.vAPJ() + ";";
		}
	}
}
