/*
 * Nested editor handles for a vector shape owned by Yc09. rVYZ maps a dragged smart point into
 * fractions of WVYk.Size and limits it by the kind of point, and it picks an angle for drawing
 * from the point's direction. VVYP is the base that exposes the owning Yc09 and the shape. oVYz
 * covers the shape body, choosing a cursor from the hit test, which FLae, sLkx and JLke then read
 * back through VLaW. PV3x is a path point handle that builds two hV3Q sub-handles and keeps them
 * and its neighbours' handles updated.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
namespace sc0H
{
public partial class Yc09 : dctP.uct6
{
    public partial class rVYZ : wcdI.zcdV
    {
        /// <summary>
        /// Maps a through FASn with the shape rect's center and the negated shape rotation, then
        /// limits it by the kind of smart point in JVY7. The result is divided by WVYk.Size, so it
        /// comes back in fractions of that size rather than absolute units.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D eVYS(global::Quaratia.Geometry.Vector2D a)
        {
            global::Geometry.Rect rect = HcdF().Rect.mA4m();
            global::Quaratia.Geometry.Vector2D point;
            point = eAZd.PAZt.FASn(a, rect.Center, -HcdF().Rotation);
            switch (JVY7)
            {
                // Arrow points are only kept inside iVYD.
                case SmartPoint.RightArrow:
                case SmartPoint.LeftArrow:
                case SmartPoint.LeftDoubleArrow:
                case SmartPoint.RightDoubleArrow:
                    point = point.Clamp(iVYD);
                    break;
                case SmartPoint.SpeechAnchor1:
                case SmartPoint.SpeechAnchor2:
                    point = jVYu(point);
                    break;
                // A notch point inside iVYD is pushed to its nearest edge; a point already outside
                // is left where it is. Example: iVYD from 0 to 1 on both axes and point (0.2,
                // 0.5): toLeft 0.2 beats min(toTop, toBottom) 0.5, so X becomes 0 and the point is
                // (0, 0.5).
                case SmartPoint.SpeechNotchPoint:
                    {
                        double toLeft = Math.Abs(point.X - iVYD.Left);
                        double toRight = Math.Abs(point.X - iVYD.Right);
                        double toTop = Math.Abs(point.Y - iVYD.Top);
                        double toBottom = Math.Abs(point.Y - iVYD.Bottom);
                        if (point.X <= iVYD.Right && point.X >= iVYD.Left && point.Y <= iVYD.Bottom && point.Y >= iVYD.Top)
                        {
                            // The comparison is strict, so a tie between horizontal and vertical
                            // distance snaps to the top or bottom edge.
                            if (global::Utilities.Numerics.NumericExtensions.Min(toLeft, toRight) < global::Utilities.Numerics.NumericExtensions.Min(toTop, toBottom))
                            {
                                point.X = (toLeft < toRight) ? iVYD.Left : iVYD.Right;
                            }
                            else
                            {
                                point.Y = (toTop < toBottom) ? iVYD.Top : iVYD.Bottom;
                            }
                        }
                        break;
                    }
                case SmartPoint.Angle1:
                case SmartPoint.Angle2:
                    {
                        // Angle points are moved onto the circle of radius 0.5 around the middle
                        // of the normalized size. Example: normalized (0.75, 0.5) gives offset
                        // (0.25, 0), scale 2, and the result (1, 0.5), which is then scaled back
                        // to WVYk.Size.
                        point = point / WVYk.Size;
                        global::Quaratia.Geometry.Vector2D center = new global::Quaratia.Geometry.Vector2D(0.5, 0.5);
                        global::Quaratia.Geometry.Vector2D offset = point - center;
                        double scale = 0.5 / offset.Length();
                        point = center + offset * scale;
                        point = point * WVYk.Size;
                        break;
                    }
                // Any other point kind is not supported by this handle and throws.
                default:
                    throw new ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(95358), JVY7, string.Format(lLQ0.ELQe.ULf1(214098), JVY7));
            }
            return point / WVYk.Size;
        }

        /// <summary>
        /// Snaps a speech anchor onto one edge of iVYD, picking the side from the flags read from
        /// vVYC. Left or right is only possible when n1Rf or q1Rn holds; otherwise top or bottom is
        /// used.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D jVYu(global::Quaratia.Geometry.Vector2D a)
        {
            bool snapHorizontally = global::Quaratia.Platform.PlatformEnumExtensions.n1Rf(vVYC) || global::Quaratia.Platform.PlatformEnumExtensions.q1Rn(vVYC);
            double edgeX = global::Quaratia.Platform.PlatformEnumExtensions.n1Rf(vVYC) ? iVYD.Left : iVYD.Right;
            double edgeY = global::Quaratia.Platform.PlatformEnumExtensions.o1Rv(vVYC) ? iVYD.Top : iVYD.Bottom;
            if (snapHorizontally)
            {
                // Both distances are multiplied by WVYk's width and height so they are compared in
                // the same units even though a is normalized.
                double distanceX = Math.Abs(a.X - edgeX) * WVYk.Width;
                double distanceY = Math.Abs(a.Y - edgeY) * WVYk.Height;
                // When iVYD has no width, a left or right snap is forced whatever the distances
                // are.
                snapHorizontally = distanceX < distanceY || global::Utilities.Numerics.NumericExtensions.IsNear(iVYD.Left, iVYD.Right, 1E-05);
            }
            // Clamping first keeps the coordinate that is not snapped inside the rectangle.
            a = a.Clamp(iVYD);
            if (snapHorizontally)
            {
                if (global::Quaratia.Platform.PlatformEnumExtensions.n1Rf(vVYC))
                {
                    a.X = iVYD.Left;
                }
                else if (global::Quaratia.Platform.PlatformEnumExtensions.q1Rn(vVYC))
                {
                    a.X = iVYD.Right;
                }
            }
            else
            {
                if (global::Quaratia.Platform.PlatformEnumExtensions.o1Rv(vVYC))
                {
                    a.Y = iVYD.Top;
                }
                else if (global::Quaratia.Platform.PlatformEnumExtensions.q1Re(vVYC))
                {
                    a.Y = iVYD.Bottom;
                }
            }
            return a;
        }

        /// <summary>
        /// Turns the direction from iVYl into an angle for MASH: Left 270, Right 90, Down 180, and
        /// 0 for anything else such as Up. None falls back to an angle derived from the info object
        /// for JVY7.
        /// </summary>
        public override void KLZy(xAkU.PAk1 a)
        {
            double rotationAngle;
            switch (iVYl())
            {
                case Direction.None:
                    rotationAngle = MMgv.JMgf.lMgW(((MMgv.JMgf)Info).VMge(JVY7, false));
                    break;
                case Direction.Left:
                    rotationAngle = 270;
                    break;
                case Direction.Right:
                    rotationAngle = 90;
                    break;
                case Direction.Down:
                    rotationAngle = 180;
                    break;
                default:
                    rotationAngle = 0;
                    break;
            }
            eAZd.PAZt.MASH(a, this.ccl3(), rotationAngle, this.Editor.Zoom, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private Direction iVYl()
        {
            switch (JVY7)
            {
                case SmartPoint.RightArrow:
                case SmartPoint.LeftArrow:
                case SmartPoint.LeftDoubleArrow:
                case SmartPoint.RightDoubleArrow:
                    return Direction.Down;
                case SmartPoint.SpeechAnchor1:
                case SmartPoint.SpeechAnchor2:
                    return ((kMgE.bMgG)this.Info).CMgh(this.JVY7 == SmartPoint.SpeechAnchor1);
                case SmartPoint.SpeechNotchPoint:
                    global::Quaratia.Geometry.Vector2D a = Info.hMgY[SmartPoint.SpeechNotchPoint];
                    global::Geometry.Rect bounds = ((kMgE.bMgG)this.Info).JMgQ;
                    if (a.Y < bounds.Top)
                    {
                        return Direction.Down;
                    }
                    else if (a.Y > bounds.Height)
                    {
                        return Direction.Up;
                    }
                    else if (a.X < bounds.Left)
                    {
                        return Direction.Right;
                    }
                    else if (a.X > bounds.Width)
                    {
                        return Direction.Left;
                    }
                    else
                    {
                        return Direction.Up;
                    }
                default:
                    return Direction.None;
            }
        }
    }
    public abstract partial class VVYP
        : KcdQ.Fcdo
    {
        [System.Runtime.CompilerServices.SpecialName]
        internal Yc09 FVY4()
        {
            return BVY2;
        }

        #region Public
        /// <summary>
        /// Vector shape currently operated on.
        /// </summary>
        internal Quaratia.DocumentModel.Objects.VectorShape Shape
        {
            get
            {
                return XVYp;
            }
        }
        #endregion
        /// <summary>
        /// Calls AcWw and pc0t on the owner before returning the disposable from acdM. sLkx uses it
        /// in a using block around the point change.
        /// </summary>
        internal System.IDisposable EVY5(bool a = true)
        {
            FVY4().AcWw();
            FVY4().pc0t();
            return acdM(a);
        }

        #region Private
        /// <summary>
        /// Owning Yc09 returned by FVY4.
        /// </summary>
        private readonly Yc09 BVY2;
        private readonly Quaratia.DocumentModel.Objects.VectorShape XVYp;
        #endregion
    }
    public class oVYz
        : Yc09.VVYP
    {
        #region Con-/Destructors
        public oVYz(Yc09 a)
            : base(a)
        {
            dLvA.DLvO.MTTr();
            Gclj(false);
            LclB(80);
        }
        #endregion


        #region VVYP
        [System.Runtime.CompilerServices.SpecialName]
        public override Quaratia.Platform.MovementFreedom KLkQ()
        {
            if (ucdG().Contains(Editor.ScjF()))
            {
                return MovementFreedom.None;
            }
            else
            {
                return MovementFreedom.All;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool kLap()
        {
            if (base.kLap())
            {
                return Editor.IcAi(HcdF());
            }
            return false;
        }

        /// <summary>
        /// Widens ucdG by a margin tied to zoom. At zoom 2 the margin is 3 / 2 = 1.5, which is 3
        /// once scaled by the zoom. At zoom 1 or less it stays at 3.
        /// </summary>
        protected override void oLa2()
        {
            double snapDistance;
            snapDistance = Editor.Zoom;
            double minSnapDistance;
            if (global::Utilities.Numerics.NumericExtensions.IsOne(snapDistance, 1E-05) || snapDistance < 1)
            {
                minSnapDistance = 3;
            }
            else
            {
                minSnapDistance = 3 / snapDistance;
            }
            lclq(ucdG().Plus(minSnapDistance));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override int tLaQ()
        {
            return 2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool wLaf()
        {
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override Quaratia.Platform.ScalingMode gLav()
        {
            return ScalingMode.Scalable;
        }

        /// <summary>
        /// A locked or otherwise QyzF shape leaves the cursor unchanged. Otherwise a is made
        /// relative to Ncdj() and passed through TyzO, and hit is true when that gives NaN. When
        /// mcuo holds for Pcl9(), hit uses OcX3 only if the owner's CcWS is true, and every other
        /// case uses icXB. When mcuo does not hold, hit clears the cursor to null and a miss uses
        /// GcXt.
        /// </summary>
        public override bool HLaX(global::Quaratia.Geometry.Vector2D a)
        {
            if (!Shape.QyzF())
            {
                global::Quaratia.Geometry.Vector2D localPoint = Shape.TyzO(a - Ncdj(), Editor.Zoom);
                bool hit = localPoint.IsNaN;
                BMwZ.mMwX cursor;
                if (Bcum.mcud.mcuo(Pcl9()))
                {
                    if (!hit)
                    {
                        cursor = vcX9.pcXs.icXB();
                    }
                    else
                    {
                        cursor = FVY4().CcWS() ? vcX9.pcXs.OcX3() : vcX9.pcXs.icXB();
                    }
                }
                else
                {
                    cursor = hit ? null : vcX9.pcXs.GcXt();
                }
                qLaz(cursor);
            }
            return base.HLaX(a);
        }

        /// <summary>
        /// Points inside ucdG and invisible handles never count. Beyond that, the result depends
        /// only on the cursor that HLaX last chose.
        /// </summary>
        public override bool FLae(global::Quaratia.Geometry.Vector2D a)
        {
            if (ucdG().Contains(a))
            {
                return false;
            }
            if (!Visible)
            {
                return false;
            }
            if (VLaW() == vcX9.pcXs.GcXt())
            {
                return true;
            }
            return VLaW() == vcX9.pcXs.icXB();
        }

        /// <summary>
        /// Acts only when HLaX chose the icXB cursor. QyzA fills points, and a negative range.First
        /// means there is nothing to apply, so false is returned.
        /// </summary>
        public override bool sLkx(Quaratia.Platform.AxMouseButtons a = Quaratia.Platform.AxMouseButtons.Left)
        {
            if (VLaW() == vcX9.pcXs.icXB())
            {
                global::Quaratia.Geometry.Vector2D[] points;
                ValueTypes.ValuePair<int, int> range = Shape.QyzA(out points);
                if (range.First >= 0)
                {
                    using (EVY5(true))
                    {
                        FVY4().mcWx(points, range);
                    }
                    // Runs after the EVY5 scope has been disposed.
                    HcdF().lI6G(false, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With the GcXt cursor, the click is handed to XcXH with the editor and counted as
        /// handled.
        /// </summary>
        public override bool JLke()
        {
            if (VLaW() == vcX9.pcXs.GcXt())
            {
                ycus().rcS5().FcKC.XcXH(true, Editor);
                return true;
            }
            return false;
        }

        public override R1w1.D1wy ALkN()
        {
            // The cast throws if Shape is not an eI6b.FI6j.
            return new Quaratia.DocumentModel.Objects.VectorShapeEdit((eI6b.FI6j)Shape);
        }

        public override void KLZy(xAkU.PAk1 a)
        {
            // Drawing is delegated entirely to the owner's wc0n.
            FVY4().wc0n(a);
        }

        /// <summary>
        /// Outside the mcuo mode, an unlocked shape is passed to the editor's CcLh before the base
        /// handling runs.
        /// </summary>
        public override void VLan(double a, double b, global::Quaratia.Geometry.Vector2D c)
        {
            if (!Bcum.mcud.mcuo(Pcl9()) && !Shape.IsLocked)
            {
                Editor.CcLh(Shape);
            }
            base.VLan(a, b, c);
        }
        #endregion
    }
    public partial class PV3x
        : Yc09.VVYP
    {
        #region Con-/Destructors
        /// <summary>
        /// Both hV3Q sub-handles are created here with true and false, registered through fcSK and
        /// stored in the readonly fields. They therefore exist for the handle's whole life.
        /// </summary>
        public PV3x(Yc09 a)
            : base(a)
        {
            dLvA.DLvO.MTTr();
            BV3o = global::Quaratia.Geometry.Vector2D.NaN;
            qLaz(vcX9.pcXs.UcXm());
            Gclj(true);
            dLkf(Quaratia.Platform.MovementFreedom.All);
            NLkg(Ocmk.Hcma.scnU);
            LclB(256);
            this.ycus().fcSK(this.xV3E = new Yc09.hV3Q(this.FVY4(), this, true));
            this.ycus().fcSK(this.jV3w = new Yc09.hV3Q(this.FVY4(), this, false));
        }
        #endregion

        #region Public
        /// <summary>
        /// Path point data. Location, Hidden and HigherSegmentExists all read it, so it must be set
        /// before they are used.
        /// </summary>
        internal zAia.PathAdjuster dV3G;

        internal readonly Yc09.hV3Q xV3E;
        internal readonly Yc09.hV3Q jV3w;
        internal int xV3t;
        internal global::Quaratia.Geometry.Vector2D zV3m;
        [System.Runtime.CompilerServices.SpecialName]
        internal global::Quaratia.Geometry.Vector2D LV3s()
        {
            return dV3G.Start;
        }

        /// <summary>
        /// Start of dV3G moved by Ncdj(), giving the point's absolute position.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D Location
        {
            get
            {
                return dV3G.Start + Ncdj();
            }
        }

        internal bool HigherSegmentExists
        {
            get
            {
                return dV3G.HigherSegmentExists;
            }
        }
        private bool DV3d;
        /// <summary>
        /// Whether the drag point is selected.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        internal bool Selected
        {
            get
            {
                return DV3d;
            }
            // Setting the same value does nothing; a change calls Update.
            set
            {
                if (DV3d == value)
                {
                    return;
                }
                DV3d = value;
                Update();
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal bool FV3i()
        {
            if (DV3d)
            {
                return true;
            }
            if (xV3E.Selected && xV3E.Visible)
            {
                return true;
            }
            if (!jV3w.Selected)
            {
                return false;
            }
            return jV3w.Visible;
        }
        #endregion

        #region VVYP
        [System.Runtime.CompilerServices.SpecialName]
        public override bool kLap()
        {
            if (base.kLap())
            {
                if (Bcum.mcud.mcuo(Pcl9()))
                {
                    return !Hidden;
                }
            }
            return false;
        }
        /// <summary>
        /// Places an 8-unit square centered on Location. It also updates this point's sub-handles,
        /// the xV3E of the handle that GcWU returns and the jV3w of the one that dcWy returns. BV3o
        /// is reset to NaN when a higher segment exists.
        /// </summary>
        protected override void oLa2()
        {
            global::Quaratia.Geometry.Vector2D f;
            f = Location;
            this.jclM(f.SquareAt(8, Quaratia.Platform.Position.Center));
            xV3E.Update();
            jV3w.Update();
            FVY4().GcWU(this).xV3E.Update();
            FVY4().dcWy(this).jV3w.Update();
            if (dV3G.HigherSegmentExists)
            {
                BV3o = global::Quaratia.Geometry.Vector2D.NaN;
            }
        }

        /// <summary>
        /// True when the path point data reports IsZero; kLap then disables the handle.
        /// </summary>
        internal bool Hidden
        {
            get
            {
                return dV3G.IsZero();
            }
        }
        #endregion
        #region Private
        private bool JV3h;
        private global::Quaratia.Geometry.Vector2D BV3o;
        #endregion
    }
}
}
