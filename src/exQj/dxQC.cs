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
            return new global::Geometry.Vector2D(point.X * cosine - point.Y * sine, point.X * sine + point.Y * cosine);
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
        /// Union of two rects. An empty or NaN side is ignored and the other is returned unchanged;
        /// ignoreEmpty also treats zero-area rects as empty.
        /// </summary>
        public static Qxqy Em6r(Qxqy a, Qxqy b, bool ignoreEmpty = true)
        {
            if (a == Qxqy.rWyH || a.jWyl())
            {
                return b;
            }
            if (ignoreEmpty && a.IsEmpty(false))
            {
                return b;
            }
            if (b == Qxqy.rWyH || b.jWyl())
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
            return global::Geometry.Vector2D.CreateRotation(pivot, Math.Sin(radians), Math.Cos(radians)) * point;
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

        /// <summary>
        /// The image at the given size. With letterbox false it is drawn stretched onto a new
        /// image of that size; otherwise it is fitted inside as qmrg places it, and an image
        /// already of that size comes back as the same instance, not a copy (build B's twin is
        /// lrVk.hrVA.XnXh).
        /// </summary>
        public static ox7b.IImage omri(object image, global::Quaratia.SizeD size, bool letterbox)
        {
            ox7b.IImage source = (ox7b.IImage)image;
            Qxqy target;
            if (!letterbox)
            {
                target = size.ToRect();
            }
            else
            {
                if (source.Size == size)
                {
                    return source;
                }
                target = qmrg(source, size);
            }
            Ix7j.jx7C graphics;
            ox7b.IImage result = AppRuntime.AppHost.DebugConsole.iCx8(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphics, false, true);
            graphics.yCxI(source, target);
            // The graphics must be disposed before the image is used.
            graphics.Dispose();
            return result;
        }

        /// <summary>
        /// Where the style's background image of the given natural size goes inside area, by the
        /// style's image alignment and repeat (build B's twin is lrVk.hrVA.wnXD).
        /// </summary>
        public static Qxqy AmrC<T>(Qxqy area, lxxt.cxx2<T> style, global::Quaratia.SizeD imageSize)
            where T : Rxx1.cxx5
        {
            kxTj.XxTC alignment = style.umk7().Value;
            Quaratia.Platform.ImageRepeat repeat = style.Cmk8().Value;
            return PlaceImage(area, imageSize, alignment.Horizontal, alignment.Vertical, repeat);
        }

        /// <summary>
        /// Places an image of the given size in area. Stretch fills the area; StretchCover scales
        /// the image to cover the area and aligns the overflow; every other mode scales it to fit
        /// the area keeping its aspect ratio and aligns it on the side with room. Fit and
        /// FitCenter are not alignments an image takes.
        /// </summary>
        private static Qxqy PlaceImage(Qxqy area, global::Quaratia.SizeD size, Quaratia.Platform.LayoutAlignment horizontal, Quaratia.Platform.LayoutAlignment vertical, Quaratia.Platform.ImageRepeat repeat)
        {
            if (horizontal == Quaratia.Platform.LayoutAlignment.Fit || horizontal == Quaratia.Platform.LayoutAlignment.FitCenter)
            {
                throw new ArgumentOutOfRangeException(nameof(horizontal));
            }
            if (vertical == Quaratia.Platform.LayoutAlignment.Fit || vertical == Quaratia.Platform.LayoutAlignment.FitCenter)
            {
                throw new ArgumentOutOfRangeException(nameof(vertical));
            }
            if (repeat == Quaratia.Platform.ImageRepeat.Stretch)
            {
                return area;
            }
            if (repeat == Quaratia.Platform.ImageRepeat.StretchCover)
            {
                double scale = Math.Max(area.Width / size.Width, area.Height / size.Height);
                double coverWidth = size.Width * scale;
                double coverHeight = size.Height * scale;
                double offsetX = coverWidth > area.Width ? AlignOffset(horizontal, area.Width - coverWidth) : 0;
                double offsetY = coverHeight > area.Height ? AlignOffset(vertical, area.Height - coverHeight) : 0;
                return new Qxqy(area.Left + offsetX, area.Top + offsetY, coverWidth, coverHeight);
            }
            if (size == area.Size)
            {
                return area;
            }
            // Fit by width first; if the height then overflows, fit by height.
            double ratio = size.Width / size.Height;
            double width = area.Width;
            double height = area.Width / ratio;
            if (height > area.Height)
            {
                width = area.Height * ratio;
                height = area.Height;
            }
            double x = width < area.Width ? AlignOffset(horizontal, area.Width - width) : 0;
            double y = height < area.Height ? AlignOffset(vertical, area.Height - height) : 0;
            return new Qxqy(area.X + x, area.Y + y, width, height);
        }

        /// <summary>The offset that aligns a span within the slack: none for near, half for centre and fill, all for far.</summary>
        private static double AlignOffset(Quaratia.Platform.LayoutAlignment alignment, double slack)
        {
            switch (alignment)
            {
                case Quaratia.Platform.LayoutAlignment.Center:
                case Quaratia.Platform.LayoutAlignment.Fill:
                    return slack / 2;
                case Quaratia.Platform.LayoutAlignment.Far:
                    return slack;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Pre-renders the style's background image as a tile strip at least 300 pixels across
        /// on each axis (a whole number of tiles, never below one tile), shrunk to a single tile
        /// on an axis that does not repeat. With applyFilter the strip is drawn through the
        /// colour adjustments of filterStyle. An empty image gives null (build B's twin is
        /// lrVk.hrVA.ynXv).
        /// </summary>
        public static ox7b.IImage WmrD<T>(lxxt.cxx2<T> style, object filterStyle, bool applyFilter)
            where T : Rxx1.cxx5
        {
            BmV.ImageAsset asset = style.Image;
            if (asset.IsEmpty())
            {
                return null;
            }
            ox7b.IImage image = asset.GetImage();
            int width = image.Width;
            int height = image.Height;
            Quaratia.Platform.ImageRepeat repeat = style.Cmk8().Value;
            Qxqy area = new Qxqy(0, 0, Math.Max(300 - 300 % width, width), Math.Max(300 - 300 % height, height));
            if (repeat == Quaratia.Platform.ImageRepeat.RepeatX)
            {
                area.Height = height;
            }
            if (repeat == Quaratia.Platform.ImageRepeat.RepeatY)
            {
                area.Width = width;
            }
            Ix7j.jx7C graphics;
            ox7b.IImage strip = AppRuntime.AppHost.DebugConsole.iCx8(area.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out graphics, false, true);
            TileImage(ixuW.hxuD.LWuE(graphics, filterStyle, applyFilter), image, area, repeat);
            graphics.Dispose();
            return strip;
        }

        /// <summary>
        /// Tiles image from the top-left of area in the repeating directions. A tile that starts
        /// before Right or Bottom is drawn in full, so the last one can overhang the area.
        /// </summary>
        private static void TileImage(Ix7j.jx7C graphics, ox7b.IImage image, Qxqy area, Quaratia.Platform.ImageRepeat repeat)
        {
            int width = image.Width;
            int height = image.Height;
            global::Geometry.Vector2D location = area.Location;
            if (repeat == Quaratia.Platform.ImageRepeat.None)
            {
                graphics.yCxI(image, location);
                return;
            }
            // Zero-width or zero-height images never move the location forward, so these loops
            // would not end.
            if (repeat == Quaratia.Platform.ImageRepeat.Repeat)
            {
                while (location.X < area.Right)
                {
                    while (location.Y < area.Bottom)
                    {
                        graphics.yCxI(image, location);
                        location.Y += height;
                    }
                    location.Y = area.Y;
                    location.X += width;
                }
                return;
            }
            if (repeat == Quaratia.Platform.ImageRepeat.RepeatX)
            {
                while (location.X < area.Right)
                {
                    graphics.yCxI(image, location);
                    location.X += width;
                }
                return;
            }
            if (repeat == Quaratia.Platform.ImageRepeat.RepeatY)
            {
                while (location.Y < area.Bottom)
                {
                    graphics.yCxI(image, location);
                    location.Y += height;
                }
            }
        }

        /// <summary>
        /// The origin of the style's background image scaled by scale in area. phase gets the
        /// area's location rounded down to whole tiles on the repeating axes; on those axes the
        /// result is moved back by whole tiles so tiling starts at or before the area (relative to
        /// the area when relative is set). A stretched image starts at the origin (build B's twin
        /// is lrVk.hrVA.wnXN).
        /// </summary>
        public static global::Geometry.Vector2D Dmrd<T>(lxxt.cxx2<T> style, Qxqy area, bool relative, double scale, out global::Geometry.Vector2D phase)
            where T : Rxx1.cxx5
        {
            phase = default(global::Geometry.Vector2D);
            Quaratia.Platform.ImageRepeat repeat = style.Cmk8().Value;
            if (repeat == Quaratia.Platform.ImageRepeat.Stretch || repeat == Quaratia.Platform.ImageRepeat.StretchContain || repeat == Quaratia.Platform.ImageRepeat.StretchCover)
            {
                return global::Geometry.Vector2D.Zero;
            }
            global::Quaratia.SizeD size = style.Image.Size;
            double tileWidth = size.Width * scale;
            double tileHeight = size.Height * scale;
            global::Geometry.Vector2D location = area.Location;
            bool repeatsX = repeat == Quaratia.Platform.ImageRepeat.RepeatX || repeat == Quaratia.Platform.ImageRepeat.Repeat;
            bool repeatsY = repeat == Quaratia.Platform.ImageRepeat.RepeatY || repeat == Quaratia.Platform.ImageRepeat.Repeat;
            if (repeatsX)
            {
                phase.X = location.X - location.X % tileWidth;
            }
            if (repeatsY)
            {
                phase.Y = location.Y - location.Y % tileHeight;
            }
            global::Geometry.Vector2D result = global::Geometry.Vector2D.Zero;
            kxTj.XxTC alignment = style.umk7().Value;
            switch (alignment.Horizontal)
            {
                case Quaratia.Platform.LayoutAlignment.Near:
                    result.X = area.X;
                    break;
                case Quaratia.Platform.LayoutAlignment.Center:
                    result.X = (area.Width - tileWidth) / 2 + area.X;
                    break;
                case Quaratia.Platform.LayoutAlignment.Far:
                    result.X = area.Width - tileWidth + area.X;
                    break;
            }
            switch (alignment.Vertical)
            {
                case Quaratia.Platform.LayoutAlignment.Near:
                    result.Y = area.Y;
                    break;
                case Quaratia.Platform.LayoutAlignment.Center:
                    result.Y = (area.Height - tileHeight) / 2 + area.Y;
                    break;
                case Quaratia.Platform.LayoutAlignment.Far:
                    result.Y = area.Height - tileHeight + area.Y;
                    break;
            }
            // Only Y is clamped to 0; X can stay negative.
            if (result.Y < 0)
            {
                result.Y = 0;
            }
            if (repeatsX)
            {
                double anchor = result.X;
                double start = relative ? anchor - area.X % tileWidth : anchor;
                result.X = anchor - Math.Ceiling(start / tileWidth) * tileWidth;
            }
            if (repeatsY)
            {
                double anchor = result.Y;
                double start = relative ? anchor - area.Y % tileHeight : anchor;
                result.Y = anchor - Math.Ceiling(start / tileHeight) * tileHeight;
            }
            return result;
        }

        /// <summary>
        /// Draws image into target the way the options say: with no repeat once at the aligned
        /// offset, otherwise tiled outward from that anchor in the repeating directions until the
        /// clip rectangle clip is covered. The anchor is clamped so an image larger than target
        /// still starts at its left or top edge (build B's twin is lrVk.hrVA.YnXB).
        /// </summary>
        public static void rmro(object graphics, object image, Qxqy target, Qxqy clip, XxQT.oxQG options)
        {
            Ix7j.jx7C gfx = (Ix7j.jx7C)graphics;
            ox7b.IImage img = (ox7b.IImage)image;
            global::Quaratia.SizeD size = img.Size;
            double tileWidth = size.Width;
            double tileHeight = size.Height;
            double anchorWidth = tileWidth;
            double anchorHeight = tileHeight;
            if (options.ym67.HasValue)
            {
                anchorWidth = options.ym67.Value.Width;
                anchorHeight = options.ym67.Value.Height;
            }
            int x;
            Quaratia.Platform.LayoutAlignment alignment = options.zm6D.Horizontal;
            if (alignment == Quaratia.Platform.LayoutAlignment.Center)
            {
                x = (int)((target.Width - anchorWidth) / 2);
            }
            else if (alignment == Quaratia.Platform.LayoutAlignment.Far)
            {
                x = (int)(target.Width - anchorWidth);
            }
            else
            {
                x = 0;
            }
            int y;
            alignment = options.zm6D.Vertical;
            if (alignment == Quaratia.Platform.LayoutAlignment.Center)
            {
                y = (int)((target.Height - anchorHeight) / 2);
            }
            else if (alignment == Quaratia.Platform.LayoutAlignment.Far)
            {
                y = (int)(target.Height - anchorHeight);
            }
            else
            {
                y = 0;
            }
            if (x < 0)
            {
                x = 0;
            }
            if (y < 0)
            {
                y = 0;
            }
            gfx.yCxI(img, x, y, (int)tileWidth, (int)tileHeight);
            double column;
            switch (options.sm6o)
            {
                case Quaratia.Platform.ImageRepeat.Repeat:
                    DrawTileColumn(gfx, img, tileWidth, tileHeight, x, y, clip);
                    // Steps left from the anchor while any part of the tile is still right of
                    // clip.X, then right until clip.Right.
                    column = x - tileWidth;
                    while (column + tileWidth > clip.X)
                    {
                        gfx.yCxI(img, column, y, tileWidth, tileHeight);
                        DrawTileColumn(gfx, img, tileWidth, tileHeight, column, y, clip);
                        column -= tileWidth;
                    }
                    column = x + tileWidth;
                    while (column < clip.Right)
                    {
                        gfx.yCxI(img, column, y, tileWidth, tileHeight);
                        DrawTileColumn(gfx, img, tileWidth, tileHeight, column, y, clip);
                        column += tileWidth;
                    }
                    break;
                case Quaratia.Platform.ImageRepeat.RepeatX:
                    column = x - tileWidth;
                    while (column + tileWidth > clip.X)
                    {
                        gfx.yCxI(img, column, y, tileWidth, tileHeight);
                        column -= tileWidth;
                    }
                    column = x + tileWidth;
                    while (column < clip.Right)
                    {
                        gfx.yCxI(img, column, y, tileWidth, tileHeight);
                        column += tileWidth;
                    }
                    break;
                case Quaratia.Platform.ImageRepeat.RepeatY:
                    DrawTileColumn(gfx, img, tileWidth, tileHeight, x, y, clip);
                    break;
            }
        }

        /// <summary>
        /// Draws one column of tiles above and below the anchor tile at (x, y), leaving out the
        /// anchor itself.
        /// </summary>
        private static void DrawTileColumn(Ix7j.jx7C gfx, ox7b.IImage image, double width, double height, double x, double y, Qxqy clip)
        {
            double row = y - height;
            while (row + height > clip.Y)
            {
                gfx.yCxI(image, x, row, width, height);
                row -= height;
            }
            row = y + height;
            while (row < clip.Bottom)
            {
                gfx.yCxI(image, x, row, width, height);
                row += height;
            }
        }
    }
}
