using System;
using System.Collections.Generic;
using gxqi;

namespace exQj
{
    /// <summary>Image placement and drawing helpers that need the unbuilt style and drawing types.</summary>
    public static partial class dxQC
    {
        /// <summary>
        /// The image at the given size. With letterbox false it is the image services' copy at
        /// that size (qCxm); otherwise it is fitted inside as qmrg places it, re-read from its PNG
        /// encoding on the Mac, and an image already of that size comes back as the same
        /// instance, not a copy (build A's twin is eAZd.PAZt.kASq, B's lrVk.hrVA.XnXh).
        /// </summary>
        public static ox7b.IImage omri(object image, global::Quaratia.SizeD size, bool letterbox)
        {
            ox7b.IImage source = (ox7b.IImage)image;
            Qxqy target;
            if (!letterbox)
            {
                return AppRuntime.AppHost.DebugConsole.qCxm(source, size, true);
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
            if (!AppRuntime.AppHost.IsMac)
            {
                return result;
            }
            using (result)
            {
                return lvt.gvv.tvCF(result);
            }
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
        /// colour adjustments of filterStyle, and comes back re-read from its PNG encoding. An
        /// empty image gives null (build A's twin is eAZd.PAZt.gASt, B's lrVk.hrVA.ynXv).
        /// </summary>
        public static ox7b.IImage WmrD<T>(lxxt.cxx2<T> style, object filterStyle, bool applyFilter)
            where T : Rxx1.cxx5
        {
            BmV.ImageAsset asset = style.Image;
            if (asset.IsEmpty())
            {
                return null;
            }
            ox7b.IImage image = asset.GetNativeImage();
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
            using (strip)
            {
                return lvt.gvv.tvCF(strip);
            }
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
            global::Quaratia.SizeD size = style.Image.GetNativeImage().Size;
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
