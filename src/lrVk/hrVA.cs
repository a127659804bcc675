using System;
using System.Collections.Generic;
using System.Linq;
using DrxM;
using irxv;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using xrnm;

namespace lrVk
{
    /// <summary>
    /// Build B's drawing and geometry helpers: graphics scopes (offset, opacity, rotation, clip,
    /// colour filter) that are undone on Dispose, rectangle and point maths, page and world
    /// conversions through a render target, and the placement of background images. Build A
    /// holds the same helpers in eAZd.PAZt.
    /// </summary>
    public static partial class hrVA
    {
        /// <summary>
        /// A rectangle large enough to stand for "everything": the bounds a target reports when
        /// nothing clips it.
        /// </summary>
        public static readonly prxs EnBO = new prxs(-1000, -1000, 65000, 65000);

        /// <summary>
        /// Saves the graphics state, then moves the origin by offset (unless it is the zero
        /// point), sets the opacity and rotates by rotation degrees (each unless NaN). Dispose puts
        /// the saved state back.
        /// </summary>
        public static IDisposable vnvb(object graphics, srxh offset = default(srxh), double opacity = double.NaN, double rotation = double.NaN)
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            var state = gfx.Save();

            if (offset != default(srxh))
            {
                gfx.jFQu(offset);
            }

            if (!double.IsNaN(opacity))
            {
                gfx.SetOpacity(opacity);
            }

            if (!double.IsNaN(rotation))
            {
                gfx.vFQc(rotation);
            }

            return new Disposal.DisposableAction(() => gfx.MF5f(state), null);
        }

        /// <summary>
        /// Saves the graphics state and resets the transform, so drawing happens in page (device)
        /// units; offset, unless zero, then moves the origin. Dispose puts the saved state back.
        /// </summary>
        public static IDisposable vnvN(object graphics, srxh offset = default(srxh))
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            var state = gfx.Save();
            gfx.MFQ1();

            if (offset != default(srxh))
            {
                gfx.jFQu(offset);
            }

            return new Disposal.DisposableAction(() => gfx.MF5f(state), null);
        }

        /// <summary>
        /// Saves the graphics state and clips to rect with the given mode; offset, unless zero,
        /// then moves the origin. Dispose puts the saved state back.
        /// </summary>
        public static IDisposable lnv0(object graphics, prxs rect, CombineMode mode = CombineMode.Intersect, srxh offset = default(srxh))
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            var state = gfx.Save();

            gfx.gFQB(rect, mode);

            if (offset != default(srxh))
            {
                gfx.jFQu(offset);
            }

            return new Disposal.DisposableAction(() => gfx.MF5f(state), null);
        }

        /// <summary>
        /// The scope a control paints in: the state is saved and painting is clipped to the
        /// control's own area (CYQ8); Dispose puts the saved state back.
        /// </summary>
        public static IDisposable LnvC(object graphics, Qw3.kwG control)
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            var state = gfx.Save();
            gfx.gFQB(control.CYQ8(), CombineMode.Intersect);
            return new Disposal.DisposableAction(() => gfx.MF5f(state), null);
        }

        /// <summary>
        /// Sets the colour filter used for what is drawn next; Dispose puts the previous filter
        /// back.
        /// </summary>
        public static IDisposable znvz(object graphics, object filter)
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            OrVn.SrVx oldFilter = gfx.kF5y();
            gfx.NF5a((OrVn.SrVx)filter);
            return new Disposal.DisposableAction(() => gfx.NF5a(oldFilter), null);
        }

        /// <summary>
        /// The two points where a line through the centre of shape at angle degrees meets the
        /// edge of its rectangle (from is where the line enters, to where it leaves), turned with
        /// the shape when it is rotated.
        /// </summary>
        public static void InXr(object shape, double angle, out srxh from, out srxh to)
        {
            zrxP.Erx4 bounds = (zrxP.Erx4)shape;
            prxs rect = bounds.pFWB();
            double normalized = angle % 360;

            if (normalized < 0)
            {
                normalized += 360;
            }

            srxh center = rect.Center;
            srxh start;
            srxh end;

            if (normalized == 0)
            {
                start = new srxh(rect.Left, center.Y);
                end = new srxh(rect.Right, center.Y);
            }
            else if (normalized == 90)
            {
                start = new srxh(center.X, rect.Top);
                end = new srxh(center.X, rect.Bottom);
            }
            else if (normalized == 180)
            {
                start = new srxh(rect.Right, center.Y);
                end = new srxh(rect.Left, center.Y);
            }
            else if (normalized == 270)
            {
                start = new srxh(center.X, rect.Bottom);
                end = new srxh(center.X, rect.Top);
            }
            else
            {
                double radians = normalized * Math.PI / 180;

                // The corners the perpendiculars pass through: top-left and bottom-right in the
                // first quadrant, turned a corner further for each further quadrant.
                srxh first = rect.OFWM();
                srxh second = rect.YFWe();

                if (normalized > 270)
                {
                    first = rect.GFWh();
                    second = rect.lFWF();
                }
                else if (normalized > 180)
                {
                    first = rect.YFWe();
                    second = rect.OFWM();
                }
                else if (normalized > 90)
                {
                    first = rect.lFWF();
                    second = rect.GFWh();
                }

                double slope = Math.Tan(radians);
                double intercept = GetIntercept(center.X, center.Y, slope, 0);
                double firstSlope = Math.Tan(radians - Math.PI / 2);
                double firstIntercept = GetIntercept(first.X, first.Y, firstSlope, 0);
                double secondSlope = Math.Tan(Math.PI / 2 + radians);
                double secondIntercept = GetIntercept(second.X, second.Y, secondSlope, 0);

                start = IntersectLines(slope, intercept, firstSlope, firstIntercept);
                end = IntersectLines(slope, intercept, secondSlope, secondIntercept);
            }

            if (Math.Abs(bounds.Rotation) < 0.00001)
            {
                from = start;
                to = end;
            }
            else
            {
                NU7.LU5 rotation = bounds.qFWI();
                from = rotation * start;
                to = rotation * end;
            }
        }

        private static double GetIntercept(double x, double y, double slope, double origin)
        {
            return y - slope * (x - origin);
        }

        private static srxh IntersectLines(double slope1, double intercept1, double slope2, double intercept2)
        {
            double x = (intercept2 - intercept1) / (slope1 - slope2);
            double y = slope1 * x + intercept1;
            return new srxh(x, y);
        }

        /// <summary>True when one of the rectangles contains the point.</summary>
        public static bool WnXO(IEnumerable<prxs> rects, srxh point)
        {
            return rects.Where(r => r.Contains(point)).Any();
        }

        /// <summary>
        /// Keeps rect's size and moves it so its centre matches outsideRect's centre.
        /// </summary>
        public static prxs Center(prxs rect, prxs outsideRect)
        {
            return Center(rect.Size, outsideRect);
        }

        /// <summary>
        /// A rect of the given size centred in rect. A size larger than rect overhangs evenly on
        /// both sides.
        /// </summary>
        public static prxs Center(wrnp size, prxs rect)
        {
            return new prxs(new srxh(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2), size);
        }

        /// <summary>
        /// Union of two rectangles. An empty or unset side is ignored and the other is returned
        /// unchanged; ignoreEmpty also treats zero-area rectangles as empty.
        /// </summary>
        public static prxs YnXc(prxs a, prxs b, bool ignoreEmpty = true)
        {
            if (a == prxs.Pc7C || IsNaN(a))
            {
                return b;
            }

            if (ignoreEmpty && a.IsEmpty(false))
            {
                return b;
            }

            if (b == prxs.Pc7C || IsNaN(b))
            {
                return a;
            }

            if (ignoreEmpty && b.IsEmpty(false))
            {
                return a;
            }

            double left = Math.Min(a.Left, b.Left);
            double top = Math.Min(a.Top, b.Top);
            return new prxs(left, top, Math.Max(a.Right, b.Right) - left, Math.Max(a.Bottom, b.Bottom) - top);
        }

        private static bool IsNaN(prxs r)
        {
            return double.IsNaN(r.X) && double.IsNaN(r.Y) && double.IsNaN(r.Width) && double.IsNaN(r.Height);
        }

        /// <summary>
        /// Union of the bounding rectangles of all shapes; an empty sequence gives the empty
        /// rectangle.
        /// </summary>
        public static prxs mnXI(IEnumerable<zrxP.Erx4> shapes)
        {
            List<zrxP.Erx4> list = shapes.ToList();
            if (list.Count > 0)
            {
                return list.Skip(1).Aggregate(list[0].BoundingRect, (current, other) => YnXc(current, other.BoundingRect, true));
            }

            return prxs.Pc7C;
        }

        /// <summary>Union of all rectangles; an empty sequence gives the empty rectangle.</summary>
        public static prxs vnXE(IEnumerable<prxs> rects, bool ignoreEmpty = true)
        {
            List<prxs> list = rects.ToList();
            if (list.Count > 0)
            {
                return list.Skip(1).Aggregate(list[0], (current, other) => YnXc(current, other, ignoreEmpty));
            }

            return prxs.Pc7C;
        }

        /// <summary>Axis-aligned bounds of the points.</summary>
        public static prxs dnXe(IEnumerable<srxh> points)
        {
            List<srxh> list = points.ToList();

            double left = list.Min(p => p.X);
            double right = list.Max(p => p.X);
            double top = list.Min(p => p.Y);
            double bottom = list.Max(p => p.Y);

            return new prxs(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Gives value on each side whose flag is set in the position and 0 on every other side.
        /// </summary>
        public static NrVy.prKz pnXu(Position position, double value)
        {
            double left = (position & Position.Left) != 0 ? value : 0.0;
            double top = (position & Position.Top) != 0 ? value : 0.0;
            double right = (position & Position.Right) != 0 ? value : 0.0;
            double bottom = (position & Position.Bottom) != 0 ? value : 0.0;
            return new NrVy.prKz(left, top, right, bottom);
        }

        /// <summary>
        /// True when the two points are closer than distance, measured as the sum of the
        /// horizontal and vertical differences and compared strictly.
        /// </summary>
        public static bool pnXl(srxh a, srxh b, double distance)
        {
            srxh d = a - b;
            return ManhattanLength(d) < distance;
        }

        /// <summary>True when vector a is shorter than vector b (by the same measure as pnXl).</summary>
        public static bool qnXR(srxh a, srxh b)
        {
            return ManhattanLength(a) < ManhattanLength(b);
        }

        private static double ManhattanLength(srxh v)
        {
            return Math.Abs(v.X) + Math.Abs(v.Y);
        }

        /// <summary>
        /// Bilinear point inside the shape: u interpolates along the top and bottom edges, then v
        /// blends between those two points. With 0.5 and 0.5 it gives the centre.
        /// </summary>
        public static srxh onXi(object shape, double u, double v)
        {
            zrxP.Erx4 s = (zrxP.Erx4)shape;
            srxh top = HnX9(s.OFWM(), s.lFWF(), u);
            srxh bottom = HnX9(s.GFWh(), s.YFWe(), u);
            return HnX9(top, bottom, v);
        }

        /// <summary>The point of the shape at the unit location (0,0 top-left, 1,1 bottom-right).</summary>
        public static srxh HnX3(object shape, srxh unit)
        {
            return onXi(shape, unit.X, unit.Y);
        }

        /// <summary>
        /// Transforms only the top-left and bottom-right corners between the two spaces and
        /// rebuilds a rectangle from them, so a rotation in the transform is not carried over.
        /// </summary>
        private static prxs TransformRect(prxs rect, AxCoordinateSpace from, AxCoordinateSpace to, object graphics)
        {
            srxh[] points = new[]
            {
                rect.Location,
                new srxh(rect.Right, rect.Bottom)
            };

            ((lrbk.FrbA)graphics).MFQg(to, from, points);
            return points[0].LcjO(points[1]);
        }

        /// <summary>The rect in page units turned into world units.</summary>
        public static prxs WnX5(prxs rect, object graphics)
        {
            return TransformRect(rect, AxCoordinateSpace.Page, AxCoordinateSpace.World, graphics);
        }

        /// <summary>The rect in world units turned into page units.</summary>
        public static prxs VnXy(prxs rect, object graphics)
        {
            return TransformRect(rect, AxCoordinateSpace.World, AxCoordinateSpace.Page, graphics);
        }

        /// <summary>The rect in world units turned into page units, rounded to whole units.</summary>
        public static prxs bnXJ(prxs rect, object graphics)
        {
            return VnXy(rect, graphics).Vcjt(0);
        }

        /// <summary>
        /// The size in page units turned into world units. It is transformed as a vector from the
        /// origin, so only the scale applies.
        /// </summary>
        public static wrnp lnXd(wrnp size, object graphics)
        {
            srxh[] points = new[]
            {
                srxh.BcjK,
                new srxh(size.Width, size.Height)
            };

            ((lrbk.FrbA)graphics).MFQg(AxCoordinateSpace.World, AxCoordinateSpace.Page, points);
            return (points[1] - points[0]).qcjG();
        }

        private static srxh TransformPoint(srxh point, AxCoordinateSpace from, AxCoordinateSpace to, object graphics)
        {
            srxh[] points = new[] { point };
            ((lrbk.FrbA)graphics).MFQg(to, from, points);
            return points[0];
        }

        /// <summary>The point in page units turned into world units.</summary>
        public static srxh MnX6(srxh point, object graphics)
        {
            return TransformPoint(point, AxCoordinateSpace.Page, AxCoordinateSpace.World, graphics);
        }

        /// <summary>The point in world units turned into page units.</summary>
        public static srxh mnXs(srxh point, object graphics)
        {
            return TransformPoint(point, AxCoordinateSpace.World, AxCoordinateSpace.Page, graphics);
        }

        /// <summary>The distance between the two points.</summary>
        public static double snXx(srxh a, srxh b)
        {
            return (a - b).VcjF();
        }

        /// <summary>
        /// Linear interpolation: t=0 gives a, t=1 gives b, and 0.5 gives the midpoint.
        /// </summary>
        public static srxh HnX9(srxh a, srxh b, double t = 0.5)
        {
            return new srxh(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        }

        /// <summary>
        /// Thumbnail size: scale down to at most max on the longer side and up to at least min on
        /// the shorter side, keeping the aspect ratio. An empty size gives a min x min square.
        /// </summary>
        public static wrnp anXL(wrnp size, double max = 256, double min = 16)
        {
            int minWidth;
            int minHeight;

            if (size.Width <= 0 || size.Height <= 0)
            {
                return new wrnp(min, min);
            }

            // The smallest size allowed on the other axis when a thin edge is stretched up to
            // min, picked from the size before scaling.
            if (size.Width >= 10d)
            {
                minWidth = 4;
            }
            else if (size.Width >= 2d)
            {
                minWidth = 2;
            }
            else
            {
                minWidth = 1;
            }

            if (size.Height >= 10d)
            {
                minHeight = 4;
            }
            else if (size.Height >= 2d)
            {
                minHeight = 2;
            }
            else
            {
                minHeight = 1;
            }

            // The width clamp runs first and can leave the height still above max, which is why
            // the height is checked on its own afterwards.
            if (size.Width > max)
            {
                size.Height = size.Height * (max / size.Width);
                size.Width = max;
            }

            if (size.Height > max)
            {
                size.Width = size.Width * (max / size.Height);
                size.Height = max;
            }

            if (size.Width < min)
            {
                double height = Math.Min(size.Height * min / size.Width, max);
                size.Width = Math.Max(size.Width * height / size.Height, minWidth);
                size.Height = height;
            }

            if (size.Height < min)
            {
                double width = Math.Min(size.Width * min / size.Height, max);
                size.Height = Math.Max(size.Height * width / size.Width, minHeight);
                size.Width = width;
            }

            return size.CcIu();
        }

        /// <summary>
        /// Fits the image inside size: it scales down only and never up, then centres; a null
        /// image fills all of size.
        /// </summary>
        public static prxs inXo(object image, wrnp size)
        {
            if (image == null)
            {
                return size.CcIg();
            }

            double width = size.Width;
            double height = size.Height;
            double imageWidth = ((BrbP.Jrb4)image).Width;
            double imageHeight = ((BrbP.Jrb4)image).Height;
            double ratioX = imageWidth / width;
            double ratioY = imageHeight / height;
            prxs imageRect = new prxs(0, 0, imageWidth, imageHeight);
            prxs target = new prxs(0, 0, width, height);

            // The ratio that goes over most decides the fit. Example: a 400x100 image into
            // 200x200 gives 200x50 centred at y=75.
            if (ratioX > 1 || ratioY > 1)
            {
                return ratioX > ratioY ? Center(new wrnp(width, imageHeight / ratioX), target) : Center(new wrnp(imageWidth / ratioY, height), target);
            }

            return Center(imageRect, target);
        }

        /// <summary>
        /// Where the style's background image of the given natural size goes inside area, by the
        /// style's image alignment and repeat.
        /// </summary>
        public static prxs wnXD<T>(prxs area, Crr5.Err1<T> style, wrnp imageSize)
            where T : errH.zrrU
        {
            Orkk.AlignmentPair alignment = style.VnS0().Value;
            ImageRepeat repeat = style.CnS8().Value;
            return PlaceImage(area, imageSize, alignment.Horizontal, alignment.Vertical, repeat);
        }

        /// <summary>
        /// Places an image of the given size in area. Stretch fills the area; StretchCover scales
        /// the image to cover the area and aligns the overflow; every other mode scales it to fit
        /// the area keeping its aspect ratio and aligns it on the side with room. Fit and
        /// FitCenter are not alignments an image takes.
        /// </summary>
        private static prxs PlaceImage(prxs area, wrnp size, LayoutAlignment horizontal, LayoutAlignment vertical, ImageRepeat repeat)
        {
            if (horizontal == LayoutAlignment.Fit || horizontal == LayoutAlignment.FitCenter)
            {
                throw new ArgumentOutOfRangeException(nameof(horizontal));
            }

            if (vertical == LayoutAlignment.Fit || vertical == LayoutAlignment.FitCenter)
            {
                throw new ArgumentOutOfRangeException(nameof(vertical));
            }

            if (repeat == ImageRepeat.Stretch)
            {
                return area;
            }

            if (repeat == ImageRepeat.StretchCover)
            {
                double scale = Math.Max(area.Width / size.Width, area.Height / size.Height);
                double coverWidth = size.Width * scale;
                double coverHeight = size.Height * scale;
                double offsetX = coverWidth > area.Width ? AlignOffset(horizontal, area.Width - coverWidth) : 0;
                double offsetY = coverHeight > area.Height ? AlignOffset(vertical, area.Height - coverHeight) : 0;
                return new prxs(area.Left + offsetX, area.Top + offsetY, coverWidth, coverHeight);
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
            return new prxs(area.X + x, area.Y + y, width, height);
        }

        /// <summary>The offset that aligns a span within the slack: none for near, half for centre and fill, all for far.</summary>
        private static double AlignOffset(LayoutAlignment alignment, double slack)
        {
            switch (alignment)
            {
                case LayoutAlignment.Center:
                case LayoutAlignment.Fill:
                    return slack / 2;
                case LayoutAlignment.Far:
                    return slack;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Draws image into target the way the options say: with no repeat once at the aligned
        /// offset, otherwise tiled outward from that anchor in the repeating directions until the
        /// clip rectangle clip is covered. The anchor is clamped so an image larger than target
        /// still starts at its left or top edge.
        /// </summary>
        public static void YnXB(object graphics, object image, prxs target, prxs clip, xrVg.YrVS options)
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            BrbP.Jrb4 img = (BrbP.Jrb4)image;
            wrnp size = img.Size;
            double tileWidth = size.Width;
            double tileHeight = size.Height;
            double anchorWidth = tileWidth;
            double anchorHeight = tileHeight;

            if (options.nnvX.HasValue)
            {
                anchorWidth = options.nnvX.Value.Width;
                anchorHeight = options.nnvX.Value.Height;
            }

            int x;
            LayoutAlignment alignment = options.Ynvv.Horizontal;
            if (alignment == LayoutAlignment.Center)
            {
                x = (int)((target.Width - anchorWidth) / 2);
            }
            else if (alignment == LayoutAlignment.Far)
            {
                x = (int)(target.Width - anchorWidth);
            }
            else
            {
                x = 0;
            }

            int y;
            alignment = options.Ynvv.Vertical;
            if (alignment == LayoutAlignment.Center)
            {
                y = (int)((target.Height - anchorHeight) / 2);
            }
            else if (alignment == LayoutAlignment.Far)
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

            gfx.YFQM(img, x, y, (int)tileWidth, (int)tileHeight);

            double column;
            switch (options.AnvB)
            {
                case ImageRepeat.Repeat:
                    DrawTileColumn(gfx, img, tileWidth, tileHeight, x, y, clip);

                    // Steps left from the anchor while any part of the tile is still right of
                    // clip.X, then right until clip.Right.
                    column = x - tileWidth;
                    while (column + tileWidth > clip.X)
                    {
                        gfx.YFQM(img, column, y, tileWidth, tileHeight);
                        DrawTileColumn(gfx, img, tileWidth, tileHeight, column, y, clip);
                        column -= tileWidth;
                    }

                    column = x + tileWidth;
                    while (column < clip.Right)
                    {
                        gfx.YFQM(img, column, y, tileWidth, tileHeight);
                        DrawTileColumn(gfx, img, tileWidth, tileHeight, column, y, clip);
                        column += tileWidth;
                    }

                    break;
                case ImageRepeat.RepeatX:
                    column = x - tileWidth;
                    while (column + tileWidth > clip.X)
                    {
                        gfx.YFQM(img, column, y, tileWidth, tileHeight);
                        column -= tileWidth;
                    }

                    column = x + tileWidth;
                    while (column < clip.Right)
                    {
                        gfx.YFQM(img, column, y, tileWidth, tileHeight);
                        column += tileWidth;
                    }

                    break;
                case ImageRepeat.RepeatY:
                    DrawTileColumn(gfx, img, tileWidth, tileHeight, x, y, clip);
                    break;
            }
        }

        /// <summary>
        /// Draws one column of tiles above and below the anchor tile at (x, y), leaving out the
        /// anchor itself.
        /// </summary>
        private static void DrawTileColumn(lrbk.FrbA gfx, BrbP.Jrb4 image, double width, double height, double x, double y, prxs clip)
        {
            double row = y - height;
            while (row + height > clip.Y)
            {
                gfx.YFQM(image, x, row, width, height);
                row -= height;
            }

            row = y + height;
            while (row < clip.Bottom)
            {
                gfx.YFQM(image, x, row, width, height);
                row += height;
            }
        }

        /// <summary>
        /// The origin of the style's background image scaled by scale in area. phase gets the
        /// area's location rounded down to whole tiles on the repeating axes; on those axes the
        /// result is moved back by whole tiles so tiling starts at or before the area (relative to
        /// the area when relative is set). A stretched image starts at the origin.
        /// </summary>
        public static srxh wnXN<T>(Crr5.Err1<T> style, prxs area, bool relative, double scale, out srxh phase)
            where T : errH.zrrU
        {
            phase = default(srxh);
            ImageRepeat repeat = style.CnS8().Value;

            if (repeat.IsStretched())
            {
                return srxh.BcjK;
            }

            wrnp size = style.Image.Size;
            double tileWidth = size.Width * scale;
            double tileHeight = size.Height * scale;
            srxh location = area.Location;
            bool repeatsX = repeat == ImageRepeat.RepeatX || repeat == ImageRepeat.Repeat;
            bool repeatsY = repeat == ImageRepeat.RepeatY || repeat == ImageRepeat.Repeat;

            if (repeatsX)
            {
                phase.X = location.X - location.X % tileWidth;
            }

            if (repeatsY)
            {
                phase.Y = location.Y - location.Y % tileHeight;
            }

            srxh result = srxh.BcjK;
            Orkk.AlignmentPair alignment = style.VnS0().Value;

            switch (alignment.Horizontal)
            {
                case LayoutAlignment.Near:
                    result.X = area.X;
                    break;
                case LayoutAlignment.Center:
                    result.X = (area.Width - tileWidth) / 2 + area.X;
                    break;
                case LayoutAlignment.Far:
                    result.X = area.Width - tileWidth + area.X;
                    break;
            }

            switch (alignment.Vertical)
            {
                case LayoutAlignment.Near:
                    result.Y = area.Y;
                    break;
                case LayoutAlignment.Center:
                    result.Y = (area.Height - tileHeight) / 2 + area.Y;
                    break;
                case LayoutAlignment.Far:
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

                // Example: with an anchor of 30 and a tile of 20, ceil(1.5)=2 tiles back, so X
                // becomes -10 and tiling begins left of the origin.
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
        /// Rotates point about center using the precomputed sine and cosine; with no rotation
        /// (sine 0 and cosine 1) the point comes back unchanged.
        /// </summary>
        public static srxh knX0(srxh point, srxh center, double sin, double cos)
        {
            if (Math.Abs(sin) < 0.00001 && Math.Abs(cos - 1) < 0.00001)
            {
                return point;
            }

            srxh d = new srxh(point.X - center.X, point.Y - center.Y);
            double x = d.X * cos - d.Y * sin;
            double y = d.X * sin + d.Y * cos;
            return new srxh(center.X + x, center.Y + y);
        }

        /// <summary>
        /// Rotates point about center by angle degrees. Angles near zero skip the trigonometry.
        /// </summary>
        public static srxh vnXC(srxh point, srxh center, double angle)
        {
            if (Math.Abs(angle) < 0.00001)
            {
                return point;
            }

            double radians = angle * Math.PI / 180;
            return knX0(point, center, Math.Sin(radians), Math.Cos(radians));
        }

        /// <summary>
        /// A square handle (build A: eAZd.PAZt.sASb, build C: exQj.dxQC.hmrG); dynamicPanel
        /// outlines it in the dynamic-panel colour.
        /// </summary>
        public static void qnXw(object graphics, prxs rect, bool inactive, bool selected = false, bool dynamicPanel = false)
        {
            global::Quaratia.RP.Core.Theme theme = hOX.TOf.Uqam();
            DrawHandle(graphics, rect, HandleFill(inactive, selected, 1), dynamicPanel ? theme.DynamicPanelColor : theme.SelectionBorderColor, 1);
        }

        /// <summary>A diamond handle (build A: eAZd.PAZt.hASi, build C: exQj.dxQC.hmrE).</summary>
        public static void snXa(object graphics, prxs rect, bool inactive, bool selected = false)
        {
            DrawHandle(graphics, rect, HandleFill(inactive, selected, 2), hOX.TOf.Uqam().SelectionBorderColor, 2);
        }

        /// <summary>
        /// A marker turned with the shape: the rect is centred on the shape's bounds, taken to page
        /// units and turned by angle degrees more; round when round is set, else a triangle (build
        /// A: eAZd.PAZt.MASH, build C: exQj.dxQC.vmr1; the zoom is not used).
        /// </summary>
        public static void pnXZ(object graphics, object shape, double angle, double zoom, bool round = false)
        {
            qrxm.Irxp quad = (qrxm.Irxp)shape;
            quad = new qrxm.Irxp(quad.pcG6() + (quad.BoundingRect.Center - quad.pcG6().Center), quad.Rotation);
            shape = new qrxm.Irxp(bnXJ(quad.pcG6(), graphics), quad.Rotation + angle);
            DrawHandle(graphics, shape, hOX.TOf.Uqam().SelectionHandleColor, hOX.TOf.Uqam().SelectionBorderColor, round ? 3 : 4);
        }

        /// <summary>
        /// inactive takes priority over selected. Only style 1 uses a separate colour when selected.
        /// </summary>
        private static XrKJ.WrKo HandleFill(bool inactive, bool selected, int style)
        {
            if (inactive)
            {
                return XrKJ.WrKo.GnKQ();
            }
            if (!selected)
            {
                return hOX.TOf.Uqam().PrimaryBackgroundColor;
            }
            return style == 1 ? hOX.TOf.Uqam().SelectionHandleColor : hOX.TOf.Uqam().SelectionColor;
        }

        /// <summary>
        /// Fills and outlines the handle in page units; style picks the shape: 1 rectangle, 2
        /// diamond, 3 ellipse, 4 triangle.
        /// </summary>
        private static void DrawHandle(object graphics, object shape, XrKJ.WrKo fill, XrKJ.WrKo outline, int style)
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            using (vnvN(graphics))
            {
                ShapeGeometry.ShapePath path;
                switch (style)
                {
                    case 1:
                        path = ShapeGeometry.ShapePath.PlainRectangle(shape, 1d, BoxModel.BorderBox);
                        break;
                    case 2:
                        path = ShapeGeometry.ShapePath.Diamond(shape, 1d, BoxModel.BorderBox);
                        break;
                    case 3:
                        path = ShapeGeometry.ShapePath.Ellipse(shape, 1d, BoxModel.BorderBox);
                        break;
                    default:
                        path = ShapeGeometry.ShapePath.Triangle(shape, 1d, null);
                        break;
                }

                gfx.kFQ9(fill.mnQn(), path);
                gfx.yF5q(new Rendering.Stroke(outline, 1d), path);
            }
        }

        /// <summary>
        /// Fills rect with fill and outlines it with a line of the given colour and width.
        /// </summary>
        public static void jnXV(object graphics, prxs rect, PrKP.xrK4 fill, XrKJ.WrKo lineColor, double lineWidth)
        {
            lrbk.FrbA gfx = (lrbk.FrbA)graphics;
            gfx.FFQD(fill, rect);
            gfx.rF5z(new Rendering.Stroke(lineColor, lineWidth), rect);
        }
    }
}
