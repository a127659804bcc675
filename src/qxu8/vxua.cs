namespace qxu8
{
    using System.Collections.Generic;
    using Quaratia.Platform.Drawing;

    /// <summary>
    /// Smart-point data of a vector shape: the positions of its smart handles (speech bubble
    /// anchors and notch, arc angles), as fractions of the shape's bounds. Shapes with more data
    /// (Shapes.Speech.SpeechBubble, Shapes.Arcs.ArcShape) derive from it. Build A holds the same
    /// class as NMgO.IMgU.
    /// </summary>
    public partial class vxua
    {
        public readonly Dictionary<SmartPoint, global::Geometry.Vector2D> JWBG = new Dictionary<SmartPoint, global::Geometry.Vector2D>();

        /// <summary>
        /// The smart handles of each shape kind, in the order their positions are assigned (build
        /// A's IMgU.iMgi, whose ellipse kinds are C's arrow kinds: jxqo.yxqY reads these handles for them).
        /// </summary>
        private static readonly Dictionary<Quaratia.Platform.Shape, List<SmartPoint>> ShapeSmartPoints = new Dictionary<Quaratia.Platform.Shape, List<SmartPoint>>
        {
            [Quaratia.Platform.Shape.ArrowRight] = new List<SmartPoint> { SmartPoint.RightArrow },
            [Quaratia.Platform.Shape.ArrowLeft] = new List<SmartPoint> { SmartPoint.LeftArrow },
            [Quaratia.Platform.Shape.ArrowDouble] = new List<SmartPoint> { SmartPoint.LeftDoubleArrow, SmartPoint.RightDoubleArrow },
            [Quaratia.Platform.Shape.Pie] = new List<SmartPoint> { SmartPoint.Angle1, SmartPoint.Angle2 },
            [Quaratia.Platform.Shape.SpeechBubbleRight] = new List<SmartPoint> { SmartPoint.SpeechAnchor1, SmartPoint.SpeechAnchor2, SmartPoint.SpeechNotchPoint }
        };

        /// <summary>
        /// An unknown shape yields a new empty list. A known shape returns the shared list itself,
        /// so callers must not modify it (build A's IMgU.VMgA).
        /// </summary>
        public static List<SmartPoint> GetSmartControlPointsForShape(Quaratia.Platform.Shape shape)
        {
            List<SmartPoint> points;
            if (!ShapeSmartPoints.TryGetValue(shape, out points))
            {
                return new List<SmartPoint>();
            }
            return points;
        }

        /// <summary>
        /// Moves handle point to location. The two double-arrow handles share a Y, so moving one
        /// levels the other; the pie's angle handles set the arc's angle, following reference's
        /// swap state when one is given (build A's IMgU.AMgT).
        /// </summary>
        public void MoveSmartPoint(SmartPoint point, global::Geometry.Vector2D location, vxua reference)
        {
            JWBG[point] = location;
            switch (point)
            {
                case SmartPoint.LeftDoubleArrow:
                case SmartPoint.RightDoubleArrow:
                    {
                        SmartPoint partnerPoint = point == SmartPoint.LeftDoubleArrow ? SmartPoint.RightDoubleArrow : SmartPoint.LeftDoubleArrow;
                        global::Geometry.Vector2D partner = JWBG[partnerPoint];
                        JWBG[partnerPoint] = new global::Geometry.Vector2D(partner.X, location.Y);
                        return;
                    }
                case SmartPoint.Angle1:
                case SmartPoint.Angle2:
                    ((Shapes.Arcs.ArcShape)this).SetAngle(point, Shapes.Arcs.ArcShape.PointToAngle(location), reference as Shapes.Arcs.ArcShape);
                    return;
            }
        }

        /// <summary>
        /// Equal when every handle here exists in other at the same position. Extra handles in
        /// other are not checked.
        /// </summary>
        protected bool kWBO(vxua other)
        {
            foreach (KeyValuePair<SmartPoint, global::Geometry.Vector2D> handle in JWBG)
            {
                if (!other.JWBG.ContainsKey(handle.Key) || other.JWBG[handle.Key] != handle.Value)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
