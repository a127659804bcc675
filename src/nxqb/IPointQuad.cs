namespace nxqb
{
    /// <summary>
    /// Four-corner shape that can be rotated, so its bounding rectangle may be larger than its
    /// area.
    /// </summary>
    public interface IPointQuad
    {
        global::Geometry.Vector2D this[Quaratia.Platform.Position position] { get; }
        global::Geometry.Vector2D GetTopLeft();
        global::Geometry.Vector2D GetTopRight();
        global::Geometry.Vector2D GetBottomRight();
        global::Geometry.Vector2D GetBottomLeft();
        global::Geometry.Vector2D GetTopHalf();
        global::Geometry.Vector2D GetRight();
        global::Geometry.Vector2D GetRightHalf();
        global::Geometry.Vector2D GetBottom();
        global::Geometry.Vector2D Center { get; }
        global::Geometry.Vector2D GetBottomHalf();
        global::Geometry.Vector2D Location { get; }
        global::Quaratia.SizeD Size { get; }
        double Width { get; }
        double Height { get; }
        gxqi.Qxqy BoundingRect { get; }
        gxqi.Qxqy GetRect();
        bool IntersectsWith(gxqi.Qxqy rect);
        bool Contains(global::Geometry.Vector2D point);
        IPointQuad Translate(global::Geometry.Vector2D offset);
        IPointQuad Resize(global::Quaratia.SizeD size, Quaratia.Platform.Position anchor);
        global::Geometry.Vector2D MapPoint(global::Geometry.Vector2D point);
        double Rotation { get; }
        double GetRotationAngle();
        double GetArea();
        bool GetIsDegenerate();
        /// <summary>
        /// The inflate value grows the rotated rectangle; zero leaves it unchanged.
        /// </summary>
        SxqS.SxqM ToRotatedRect(double inflate = 0d);
        global::Geometry.AffineTransform GetToClient();
        global::Geometry.AffineTransform GetToWindow();
        gxqi.Qxqy GetCursorRect(global::Geometry.Vector2D start, global::Geometry.Vector2D end);
        /// <summary>
        /// Translate, Resize, Plus and Minus return a new quad rather than changing this one.
        /// </summary>
        IPointQuad GetClone();
        IPointQuad Plus(double delta);
        IPointQuad Minus(double delta);
    }
}
