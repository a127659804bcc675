using System;
using System.Collections.Generic;
using gxqi;

namespace exQj
{
    /// <summary>
    /// Build C's geometry helpers for points and rects (build A's twin is eAZd.PAZt): blending,
    /// distances, unions and bounds, centring and turning.
    /// </summary>
    public static partial class dxQC
    {
        /// <summary>
        /// Linear interpolation: t = 0 gives a, t = 1 gives b, and 0.5 gives the midpoint.
        /// </summary>
        public static global::Geometry.Vector2D hmr4(global::Geometry.Vector2D a, global::Geometry.Vector2D b, double t = 0.5)
        {
            return new global::Geometry.Vector2D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        }

        /// <summary>
        /// Turns point about pivot by the angle whose sine and cosine are given; no turn (sine 0,
        /// cosine 1) gives the point back (build A's PAZt.zASv).
        /// </summary>
        public static global::Geometry.Vector2D umr9(global::Geometry.Vector2D point, global::Geometry.Vector2D pivot, double sine, double cosine)
        {
            if (Math.Abs(sine) <= 0.00001 && Math.Abs(cosine - 1d) <= 0.00001)
            {
                return point;
            }
            double x = point.X - pivot.X;
            double y = point.Y - pivot.Y;
            return new global::Geometry.Vector2D(pivot.X + x * cosine - y * sine, pivot.Y + x * sine + y * cosine);
        }

        /// <summary>
        /// Where the image sits when fitted into size: scaled down only, never up, and centred; a
        /// null image fills all of size (build A's PAZt.YASL).
        /// </summary>
        public static Qxqy qmrg(ox7b.IImage image, global::Quaratia.SizeD size)
        {
            if (image == null)
            {
                return size.ToRect();
            }
            double xRatio = image.Width / size.Width;
            double yRatio = image.Height / size.Height;
            Qxqy area = size.ToRect();
            if (xRatio > 1 || yRatio > 1)
            {
                return xRatio > yRatio ? Center(new global::Quaratia.SizeD(size.Width, image.Height / xRatio), area) : Center(new global::Quaratia.SizeD(image.Width / yRatio, size.Height), area);
            }
            return Center(new global::Quaratia.SizeD(image.Width, image.Height), area);
        }

        /// <summary>The distance between the two points.</summary>
        public static double xmrq(global::Geometry.Vector2D a, global::Geometry.Vector2D b)
        {
            global::Geometry.Vector2D difference = a - b;
            return difference.Length();
        }

        /// <summary>
        /// True when the two points are closer than tolerance, measured as the Manhattan length of
        /// their difference and compared strictly.
        /// </summary>
        public static bool Im6z(global::Geometry.Vector2D a, global::Geometry.Vector2D b, double tolerance)
        {
            global::Geometry.Vector2D difference = a - b;
            return difference.ManhattanLength() < tolerance;
        }

        /// <summary>True when a is shorter than b, by Manhattan length.</summary>
        public static bool Qmrw(global::Geometry.Vector2D a, global::Geometry.Vector2D b)
        {
            return a.ManhattanLength() < b.ManhattanLength();
        }

        /// <summary>
        /// Point-in-triangle test for point against the triangle a, b, c. A point on an edge counts
        /// as inside; it is outside only when the orientation signs disagree.
        /// </summary>
        public static bool WmrO(global::Geometry.Vector2D point, global::Geometry.Vector2D a, global::Geometry.Vector2D b, global::Geometry.Vector2D c)
        {
            double first = Orientation(point, a, b);
            double second = Orientation(point, b, c);
            double third = Orientation(point, c, a);
            bool negative = first < 0 || second < 0 || third < 0;
            bool positive = first > 0 || second > 0 || third > 0;
            return !(negative && positive);
        }

        private static double Orientation(global::Geometry.Vector2D a, global::Geometry.Vector2D b, global::Geometry.Vector2D c)
        {
            return Math.Sign((a.X - c.X) * (b.Y - c.Y) - (b.X - c.X) * (a.Y - c.Y));
        }

        /// <summary>
        /// Turns the vector about the origin by the angle in degrees. Angles near zero leave it as
        /// it is.
        /// </summary>
        public static global::Geometry.Vector2D Rotate(global::Geometry.Vector2D point, double angle)
        {
            if (global::Shared.Numerics.NumberExtensions.IsZero(angle, 1e-05))
            {
                return point;
            }
            double radians = global::Shared.Numerics.NumberExtensions.ToRadians(angle);
            double sine = Math.Sin(radians);
            double cosine = Math.Cos(radians);
            return umr9(point, new global::Geometry.Vector2D(0d, 0d), sine, cosine);
        }

        /// <summary>
        /// Keeps rect's size and moves it so its centre matches outsideRect's centre.
        /// </summary>
        public static Qxqy Center(Qxqy rect, Qxqy outsideRect)
        {
            return Center(rect.Size, outsideRect);
        }

        /// <summary>
        /// A rect of the size centred in rect. The offsets go negative when the size is larger, so
        /// the result overhangs evenly: size 20x10 in (0,0,10,10) gives location (-5,0).
        /// </summary>
        public static Qxqy Center(global::Quaratia.SizeD size, Qxqy rect)
        {
            return new Qxqy(new global::Geometry.Vector2D(rect.X + (rect.Width - size.Width) / 2d, rect.Y + (rect.Height - size.Height) / 2d), size);
        }

        /// <summary>
        /// Union of two rects. An empty side or the NaN rect (every component NaN) is ignored and the
        /// other is returned unchanged; ignoreEmpty also treats zero-area rects as empty.
        /// </summary>
        public static Qxqy Em6r(Qxqy a, Qxqy b, bool ignoreEmpty = true)
        {
            if (a == Qxqy.rWyH || a.LWyC())
            {
                return b;
            }
            if (ignoreEmpty && a.IsEmpty(false))
            {
                return b;
            }
            if (b == Qxqy.rWyH || b.LWyC())
            {
                return a;
            }
            if (ignoreEmpty && b.IsEmpty(false))
            {
                return a;
            }
            double left = Math.Min(a.Left, b.Left);
            double top = Math.Min(a.Top, b.Top);
            return new Qxqy(left, top, Math.Max(a.Right, b.Right) - left, Math.Max(a.Bottom, b.Bottom) - top);
        }

        /// <summary>
        /// Union of all the rects (see Em6r); an empty sequence gives the empty rect.
        /// </summary>
        public static Qxqy sm6X(IEnumerable<Qxqy> rects, bool ignoreEmpty = true)
        {
            bool first = true;
            Qxqy union = Qxqy.rWyH;
            foreach (Qxqy rect in rects)
            {
                union = first ? rect : Em6r(union, rect, ignoreEmpty);
                first = false;
            }
            return union;
        }

        /// <summary>
        /// Axis-aligned bounds of the points; no points give the NaN rect.
        /// </summary>
        public static Qxqy Nm6A(IEnumerable<global::Geometry.Vector2D> points)
        {
            double left = double.NaN;
            double top = double.NaN;
            double right = double.NaN;
            double bottom = double.NaN;
            bool any = false;
            foreach (global::Geometry.Vector2D point in points)
            {
                if (!any)
                {
                    left = right = point.X;
                    top = bottom = point.Y;
                    any = true;
                    continue;
                }
                left = Math.Min(left, point.X);
                right = Math.Max(right, point.X);
                top = Math.Min(top, point.Y);
                bottom = Math.Max(bottom, point.Y);
            }
            return new Qxqy(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Bilinear point inside the shape: u runs along the top and bottom edges, then v blends
        /// between those two points. With 0.5 and 0.5 it gives the centre; a rotated shape gives
        /// the point turned with it.
        /// </summary>
        public static global::Geometry.Vector2D Imrt(nxqb.IPointQuad shape, double u, double v)
        {
            global::Geometry.Vector2D top = hmr4(shape.wChI(), shape.dCh9(), u);
            global::Geometry.Vector2D bottom = hmr4(shape.LChf(), shape.QChL(), u);
            return hmr4(top, bottom, v);
        }

        /// <summary>The point of the shape at the unit location (0,0 top-left, 1,1 bottom-right).</summary>
        public static global::Geometry.Vector2D Jmrh(nxqb.IPointQuad shape, global::Geometry.Vector2D unit)
        {
            return Imrt(shape, unit.X, unit.Y);
        }

        /// <summary>
        /// Where a line through the centre of the frame at angle degrees meets the frame's edges:
        /// start comes out on the side the angle points away from (0 gives left to right, 90 top
        /// to bottom), both in page space, so a turned frame turns them too.
        /// </summary>
        public static void tm6f(object frame, double angle, out global::Geometry.Vector2D start, out global::Geometry.Vector2D end)
        {
            nxqb.IPointQuad quad = (nxqb.IPointQuad)frame;
            Qxqy e = quad.RCh7();
            double f = angle % 360;
            if (f < 0)
            {
                f += 360;
            }
            global::Geometry.Vector2D g = e.Center;
            global::Geometry.Vector2D i, j;
            if (f == 0)
            {
                i = new global::Geometry.Vector2D(e.Left, g.Y);
                j = new global::Geometry.Vector2D(e.Right, g.Y);
            }
            else if (f == 90)
            {
                i = new global::Geometry.Vector2D(g.X, e.Top);
                j = new global::Geometry.Vector2D(g.X, e.Bottom);
            }
            else if (f == 180)
            {
                i = new global::Geometry.Vector2D(e.Right, g.Y);
                j = new global::Geometry.Vector2D(e.Left, g.Y);
            }
            else if (f == 270)
            {
                i = new global::Geometry.Vector2D(g.X, e.Bottom);
                j = new global::Geometry.Vector2D(g.X, e.Top);
            }
            else
            {
                // The perpendiculars through the two corners on the line's ends cut the line at
                // the start and end points.
                double k = f * Math.PI / 180;
                global::Geometry.Vector2D l = e.wChI(), m = e.QChL();
                if (f > 270)
                {
                    l = e.LChf();
                    m = e.dCh9();
                }
                else if (f > 180)
                {
                    l = e.QChL();
                    m = e.wChI();
                }
                else if (f > 90)
                {
                    l = e.dCh9();
                    m = e.LChf();
                }
                double n = Math.Tan(k);
                double o = g.Y - n * g.X;
                double w = Math.Tan(k - Math.PI / 2);
                double r = l.Y - w * l.X;
                double s = Math.Tan(Math.PI / 2 + k);
                double t = m.Y - s * m.X;
                i = IntersectLines(n, o, w, r);
                j = IntersectLines(n, o, s, t);
            }
            if (Shared.Numerics.NumberExtensions.IsZero(quad.Rotation, 0.00001) || e.Width == 0 || e.Height == 0)
            {
                start = i;
                end = j;
                return;
            }
            // Rect points go to unit coordinates, which the frame's transform maps onto the page.
            global::Geometry.AffineTransform toPage = quad.RChr();
            start = toPage * new global::Geometry.Vector2D((i.X - e.Left) / e.Width, (i.Y - e.Top) / e.Height);
            end = toPage * new global::Geometry.Vector2D((j.X - e.Left) / e.Width, (j.Y - e.Top) / e.Height);
        }

        /// <summary>The point turned by angle degrees about pivot.</summary>
        public static global::Geometry.Vector2D CmrH(global::Geometry.Vector2D point, global::Geometry.Vector2D pivot, double angle)
        {
            double radians = Shared.Numerics.NumberExtensions.ToRadians(angle);
            return umr9(point, pivot, Math.Sin(radians), Math.Cos(radians));
        }

        /// <summary>
        /// Separating-axis test: true as soon as one of a's four edges has all of b's corners
        /// strictly on the far side, meaning the two turned rects do not overlap.
        /// </summary>
        public static bool am6n(object a, object b)
        {
            nxqb.IPointQuad q = (nxqb.IPointQuad)a;
            return IsSeparatingEdge(q.wChI(), q.LChf(), q.dCh9(), b)
                || IsSeparatingEdge(q.wChI(), q.dCh9(), q.LChf(), b)
                || IsSeparatingEdge(q.dCh9(), q.QChL(), q.wChI(), b)
                || IsSeparatingEdge(q.LChf(), q.QChL(), q.wChI(), b);
        }

        /// <summary>
        /// Edge a-b separates when every corner of d lies on the opposite side from c, a's own
        /// corner off that edge. A degenerate edge (a equals b) never separates.
        /// </summary>
        private static bool IsSeparatingEdge(global::Geometry.Vector2D a, global::Geometry.Vector2D b, global::Geometry.Vector2D c, object d)
        {
            if (a == b)
            {
                return false;
            }
            nxqb.IPointQuad q = (nxqb.IPointQuad)d;
            global::Geometry.Vector2D[] corners = { q.wChI(), q.dCh9(), q.LChf(), q.QChL() };
            double e = SideOfLine(a, b, c);
            // If the reference corner lies on the edge line, all four corners of d must lie on one
            // common side.
            if (e == 0)
            {
                double f = SideOfLine(a, b, corners[0]);
                return Array.TrueForAll(corners, corner => SideOfLine(a, b, corner) == f);
            }
            // Any corner of d that touches the line or sits on c's side means the shapes can still
            // overlap.
            return Array.TrueForAll(corners, corner =>
            {
                double side = SideOfLine(a, b, corner);
                return side != 0 && side != e;
            });
        }

        /// <summary>-1, 0 or 1: the side of the line through a and b that c lies on.</summary>
        private static double SideOfLine(global::Geometry.Vector2D a, global::Geometry.Vector2D b, global::Geometry.Vector2D c)
        {
            global::Geometry.Vector2D d = a - b;
            return Math.Sign(-d.Y * (c.X - b.X) + d.X * (c.Y - b.Y));
        }

        /// <summary>The crossing of the lines y = a x + b and y = c x + d.</summary>
        private static global::Geometry.Vector2D IntersectLines(double a, double b, double c, double d)
        {
            double x = (d - b) / (a - c);
            return new global::Geometry.Vector2D(x, a * x + b);
        }

        /// <summary>
        /// Union of the bounding rectangles of all shapes; an empty sequence gives the empty
        /// rectangle (build B's twin is lrVk.hrVA.mnXI).
        /// </summary>
        public static gxqi.Qxqy em6p(System.Collections.Generic.IEnumerable<nxqb.IPointQuad> shapes)
        {
            var list = new System.Collections.Generic.List<nxqb.IPointQuad>(shapes);
            if (list.Count == 0)
            {
                return gxqi.Qxqy.rWyH;
            }
            gxqi.Qxqy result = list[0].BoundingRect;
            for (int i = 1; i < list.Count; i++)
            {
                result = Em6r(result, list[i].BoundingRect, true);
            }
            return result;
        }

        /// <summary>
        /// A thumbnail size for content of the given size: scaled down to fit maxSize, a thin side
        /// stretched up to minSize (never past maxSize) while the other keeps at least 1, 2 or 4
        /// as the original was under 2, under 10 or larger; rounded up. An empty size gives
        /// minSize square (build A's PAZt.YASM).
        /// </summary>
        public static global::Quaratia.SizeD Xmra(global::Quaratia.SizeD size, double maxSize = 256, double minSize = 16)
        {
            if (size.IsEmpty())
            {
                return new global::Quaratia.SizeD(minSize, minSize);
            }
            int minWidth = size.Width >= 10d ? 4 : size.Width >= 2d ? 2 : 1;
            int minHeight = size.Height >= 10d ? 4 : size.Height >= 2d ? 2 : 1;
            if (size.Width > maxSize)
            {
                size.Height = size.Height * (maxSize / size.Width);
                size.Width = maxSize;
            }
            if (size.Height > maxSize)
            {
                size.Width = size.Width * (maxSize / size.Height);
                size.Height = maxSize;
            }
            if (size.Width < minSize)
            {
                double height = Math.Min(size.Height * minSize / size.Width, maxSize);
                size.Width = Math.Max(size.Width * height / size.Height, minWidth);
                size.Height = height;
            }
            if (size.Height < minSize)
            {
                double width = Math.Min(size.Width * minSize / size.Height, maxSize);
                size.Height = Math.Max(size.Height * width / size.Width, minHeight);
                size.Width = width;
            }
            return size.Ceiling();
        }

        /// <summary>
        /// Gives radius on each side whose flag is set in the position and 0 on every other side
        /// (left, top, right, bottom; build A's PAZt.WAZ6).
        /// </summary>
        public static global::Quaratia.RectD Um6L(Quaratia.Platform.Position position, double radius)
        {
            return new global::Quaratia.RectD(
                (position & Quaratia.Platform.Position.Left) != 0 ? radius : 0.0,
                (position & Quaratia.Platform.Position.Top) != 0 ? radius : 0.0,
                (position & Quaratia.Platform.Position.Right) != 0 ? radius : 0.0,
                (position & Quaratia.Platform.Position.Bottom) != 0 ? radius : 0.0);
        }
    }
}
