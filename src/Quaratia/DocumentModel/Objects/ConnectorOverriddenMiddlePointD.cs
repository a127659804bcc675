using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// A curved connector's middle point with the two cubic control points worked out from it
    /// (Connector.GetControlPoints), and whether the point was set rather than left unset.
    /// </summary>
    public struct ConnectorOverriddenMiddlePointD
    {
        public ConnectorOverriddenMiddlePointD(PointD point, bool isOverridden)
            : this(point, point, point, isOverridden)
        {
        }

        public ConnectorOverriddenMiddlePointD(PointD point, PointD firstControlPoint, PointD secondControlPoint, bool isOverridden)
        {
            Point = point;
            FirstControlPoint = firstControlPoint;
            SecondControlPoint = secondControlPoint;
            IsOverridden = isOverridden;
        }

        public PointD Point { get; }

        public PointD FirstControlPoint { get; }

        public PointD SecondControlPoint { get; }

        public bool IsOverridden { get; }
    }
}
