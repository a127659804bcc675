/*
 * Base for path segments: each reports a reflected control point and serializes itself.
 */
namespace RP.Text.Shapes {
	public abstract class PathSegment
	{
		protected PathSegment()
		{
		}

		public abstract global::Quaratia.Geometry.Vector2D ReflectedControlPoint();
		public abstract string Serialize();
	}
}
