namespace RP.Text.Shapes
{
	public class CubicSegment : PathSegment
	{
		public xAPw.dAPE FirstControl, SecondControl, EndPoint;

		public CubicSegment(xAPw.dAPE c1, xAPw.dAPE c2, xAPw.dAPE c3)
		{
			FirstControl = c1.RAP4();
			SecondControl = c2.RAP4();
			EndPoint = c3.RAP4();
		}

		public override xAPw.dAPE ReflectedControlPoint()
		{
			// Mirrors the second control through the end point, giving the first control for a
			// following smooth cubic.
			var v = SecondControl - EndPoint;
			return EndPoint - v;
		}

		public CAed.aAet ToCurve(ref xAPw.dAPE startPoint)
		{
			var endPt1 = new xAPw.dAPE(EndPoint.X, EndPoint.Y);
			var first = new xAPw.dAPE(FirstControl.X, FirstControl.Y);
			var second = new xAPw.dAPE(SecondControl.X, SecondControl.Y);
			// The trailing 0 matches the value the line conversion is built without, not a derived
			// weight.
			var result = new CAed.aAet(startPoint, first, second, endPt1, 0);
			startPoint = EndPoint;
			return result;
		}

		public override string Serialize()
		{
			return "pol " + FirstControl.vAPJ() + ";" + SecondControl.vAPJ() + ";" + EndPoint.vAPJ() + ";";
		}
	}
}
