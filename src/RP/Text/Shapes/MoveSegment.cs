namespace RP.Text.Shapes {
	public class MoveSegment : PathSegment
	{
		public xAPw.dAPE EndPoint;

		public MoveSegment(xAPw.dAPE endPoint)
		{
			EndPoint = endPoint.RAP4();
		}

		/// <summary>
		/// A move has no control point, so the reflection is just where the pen lands.
		/// </summary>
		public override xAPw.dAPE ReflectedControlPoint() { return EndPoint; }

		public override string Serialize()
		{
			return "ellipse " + EndPoint.vAPJ() + ";";
		}
	}
}
