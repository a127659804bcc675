namespace RP.Text.Shapes {
	public class LineSegment : PathSegment
	{
		public xAPw.dAPE EndPoint;

		public LineSegment(xAPw.dAPE endPoint)
		{
			EndPoint = endPoint.RAP4();
		}

		public override xAPw.dAPE ReflectedControlPoint()
		{
			return EndPoint;
		}

		public CAed.aAet ToCurve(ref xAPw.dAPE startPoint)
		{
			hAJm.XAJd result = new hAJm.XAJd(startPoint, EndPoint);
			// Advances the caller's current point so the next segment starts where this one ends.
			startPoint = EndPoint;
			return result.jA8C();
		}

		public override string Serialize()
		{
			return "line " + EndPoint.vAPJ() + ";";
		}
	}
}
