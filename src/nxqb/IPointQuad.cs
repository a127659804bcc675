namespace nxqb
{
    /// <summary>
    /// Four-corner shape that can be rotated, so its bounding rectangle may be larger than its
    /// area.
    /// </summary>
    public interface IPointQuad
    {
        Vxq4.vxqL this[Quaratia.Platform.Position position] { get; }
        Vxq4.vxqL GetTopLeft();
        Vxq4.vxqL GetTopRight();
        Vxq4.vxqL GetBottomRight();
        Vxq4.vxqL GetBottomLeft();
        Vxq4.vxqL GetTopHalf();
        Vxq4.vxqL GetRight();
        Vxq4.vxqL GetRightHalf();
        Vxq4.vxqL GetBottom();
        Vxq4.vxqL Center { get; }
        Vxq4.vxqL GetBottomHalf();
        Vxq4.vxqL Location { get; }
        cxuS.UxuM Size { get; }
        double Width { get; }
        double Height { get; }
        gxqi.Qxqy BoundingRect { get; }
        gxqi.Qxqy GetRect();
        bool IntersectsWith(gxqi.Qxqy rect);
        bool Contains(Vxq4.vxqL point);
        IPointQuad Translate(Vxq4.vxqL offset);
        IPointQuad Resize(cxuS.UxuM size, Quaratia.Platform.Position anchor);
        Vxq4.vxqL MapPoint(Vxq4.vxqL point);
        double Rotation { get; }
        double GetRotationAngle();
        double GetArea();
        bool GetIsDegenerate();
        /// <summary>
        /// The inflate value grows the rotated rectangle; zero leaves it unchanged.
        /// </summary>
        SxqS.SxqM ToRotatedRect(double inflate = 0d);
        qU0.pUt GetToClient();
        qU0.pUt GetToWindow();
        gxqi.Qxqy GetCursorRect(Vxq4.vxqL start, Vxq4.vxqL end);
        /// <summary>
        /// Translate, Resize, Plus and Minus return a new quad rather than changing this one.
        /// </summary>
        IPointQuad GetClone();
        IPointQuad Plus(double delta);
        IPointQuad Minus(double delta);
    }
}
