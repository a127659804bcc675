using System;
using DrxM;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using xrnm;

namespace lrVk
{
    public static partial class hrVA
    {
        /// <summary>
        /// The image at the given size. With letterbox false it is drawn stretched onto a new
        /// bitmap of that size; otherwise it is fitted inside (scaled down only, centred) and an
        /// image already of that size comes back as the same instance, not a copy.
        /// </summary>
        public static BrbP.Jrb4 XnXh(object image, wrnp size, bool letterbox)
        {
            BrbP.Jrb4 source = (BrbP.Jrb4)image;
            prxs target;

            if (!letterbox)
            {
                target = size.CcIg();
            }
            else
            {
                if (source.Size == size)
                {
                    return source;
                }

                target = inXo(source, size);
            }

            lrbk.FrbA graphics;
            BrbP.Jrb4 result = B7o.O78.oqyr().dFWL(size, LineHeightOptions.Default, out graphics, false, true);
            graphics.YFQM(source, target);
            // The graphics must be disposed before the bitmap is used.
            graphics.Dispose();
            return result;
        }

        /// <summary>
        /// Pre-renders the style's background image as a tile strip at least 300 pixels across
        /// on each axis (a whole number of tiles, never below one tile), shrunk to a single tile
        /// on an axis that does not repeat. With applyFilter the strip is drawn through the
        /// colour adjustments of filterStyle. An empty image gives null.
        /// </summary>
        public static BrbP.Jrb4 ynXv<T>(Crr5.Err1<T> style, object filterStyle, bool applyFilter)
            where T : errH.zrrU
        {
            Yl3.ImageAsset asset = style.Image;
            if (asset.IsEmpty())
            {
                return null;
            }

            BrbP.Jrb4 image = asset.GetImage();
            int width = image.Width;
            int height = image.Height;
            ImageRepeat repeat = style.CnS8().Value;

            prxs area = new prxs(0, 0, Math.Max(300 - 300 % width, width), Math.Max(300 - 300 % height, height));
            if (repeat == ImageRepeat.RepeatX)
            {
                area.Height = height;
            }

            if (repeat == ImageRepeat.RepeatY)
            {
                area.Width = width;
            }

            lrbk.FrbA graphics;
            BrbP.Jrb4 strip = B7o.O78.oqyr().dFWL(area.Size, LineHeightOptions.Browser, out graphics, false, true);
            TileImage(applyFilter ? qrnZ.BrnB.YcIM(graphics, filterStyle, true) : graphics, image, area, repeat);
            graphics.Dispose();
            return strip;
        }

        /// <summary>
        /// Tiles image from the top-left of area in the repeating directions. A tile that starts
        /// before Right or Bottom is drawn in full, so the last one can overhang the area.
        /// </summary>
        private static void TileImage(lrbk.FrbA graphics, BrbP.Jrb4 image, prxs area, ImageRepeat repeat)
        {
            int width = image.Width;
            int height = image.Height;
            irxv.srxh location = area.Location;

            if (repeat == ImageRepeat.None)
            {
                graphics.YFQM(image, location);
                return;
            }

            // Zero-width or zero-height images never move the location forward, so these loops
            // would not end.
            if (repeat == ImageRepeat.Repeat)
            {
                while (location.X < area.Right)
                {
                    while (location.Y < area.Bottom)
                    {
                        graphics.YFQM(image, location);
                        location.Y += height;
                    }

                    location.Y = area.Y;
                    location.X += width;
                }

                return;
            }

            if (repeat == ImageRepeat.RepeatX)
            {
                while (location.X < area.Right)
                {
                    graphics.YFQM(image, location);
                    location.X += width;
                }

                return;
            }

            if (repeat == ImageRepeat.RepeatY)
            {
                while (location.Y < area.Bottom)
                {
                    graphics.YFQM(image, location);
                    location.Y += height;
                }
            }
        }
    }
}
