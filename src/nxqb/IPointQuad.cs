namespace nxqb
{
    /// <summary>
    /// Four-corner shape that can be rotated, so its bounding rectangle may be larger than its
    /// area.
    /// </summary>
    public interface IPointQuad
    {
        global::Geometry.Vector2D this[Quaratia.Platform.Position position] { get; }
        global::Geometry.Vector2D wChI();
        global::Geometry.Vector2D dCh9();
        global::Geometry.Vector2D QChL();
        global::Geometry.Vector2D LChf();
        global::Geometry.Vector2D hCho();
        global::Geometry.Vector2D yChj();
        global::Geometry.Vector2D eChK();
        global::Geometry.Vector2D kChp();
        global::Geometry.Vector2D Center { get; }
        global::Geometry.Vector2D GetBottomHalf();
        global::Geometry.Vector2D Location { get; }
        global::Quaratia.SizeD Size { get; }
        double Width { get; }
        double Height { get; }
        gxqi.Qxqy BoundingRect { get; }
        gxqi.Qxqy RCh7();
        bool MChw(gxqi.Qxqy rect);
        bool Contains(global::Geometry.Vector2D point);
        IPointQuad Translate(global::Geometry.Vector2D offset);
        IPointQuad gChX(global::Quaratia.SizeD size, Quaratia.Platform.Position anchor);
        global::Geometry.Vector2D PChB(global::Geometry.Vector2D point);
        double Rotation { get; }
        double kChT();
        double aChq();
        bool UCh0();
        /// <summary>
        /// The quad as a rotated rect, turned by the angle in degrees; zero leaves the turn unchanged.
        /// </summary>
        SxqS.SxqM gChW(double angle = 0d);
        global::Geometry.AffineTransform aChg();
        global::Geometry.AffineTransform RChr();
        gxqi.Qxqy LChv(global::Geometry.Vector2D start, global::Geometry.Vector2D end);
        /// <summary>
        /// Translate, gChX, Plus and qChQ return a new quad rather than changing this one.
        /// </summary>
        IPointQuad eChA();
        IPointQuad Plus(double delta);
        IPointQuad qChQ(double delta);
    }
}
