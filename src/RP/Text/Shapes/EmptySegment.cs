/*
 * A segment with no geometry; asking it for a reflected control point throws
 * NotSupportedException.
 */
namespace RP.Text.Shapes
{
	using System;

	public class EmptySegment : PathSegment
	{
		public override global::Quaratia.Geometry.Vector2D ReflectedControlPoint()
		{
			throw new NotSupportedException();
		}

		public override string Serialize()
		{
			return "empty";
		}
	}
}
