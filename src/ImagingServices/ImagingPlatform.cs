/*
 * Creates, resizes and loads bitmaps and renders master-shape previews. Each drawing method gets a
 * new GraphicsWrapper from GetGraphics, which is both the returned Bitmap and the source of its
 * Graphics. It draws through the IDrawingContext view of that Graphics and disposes the Graphics
 * in a finally block, while the bitmap goes back to the caller. Sizes pass through NotEmpty first,
 * and a non-positive width or height ends the call early.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Quaratia.Platform;
using Quaratia.Platform.ExtendedDXGI;
using Quaratia.Platform.ShapeDrawing;
using Quaratia.Platform.Standard;
using Quaratia.Platform.Win32;

using Newtonsoft.Json;
using SizeD = global::Geometry.Size2D;
using AxColor = global::XrKJ.WrKo;
using PointD = global::Quaratia.Geometry.Vector2D;
using RectangleD = global::Geometry.Rect;

namespace ImagingServices
{
    public class ImagingPlatform : IImagingPlatform
    {
        public static bool Enabled;
        private bool initialized;

        public ImagingPlatform()
        {
            initialized = true;
        }

        /// <summary>
        /// The new canvas has the target size, so the source is drawn stretched to fill it; a zero
        /// or negative target yields null instead of a bitmap.
        /// </summary>
        public Bitmap ResizeBitmap(Bitmap a, SizeD b, bool c = true)
        {
            b = b.NotEmpty();
            if (b.Width <= 0 || b.Height <= 0)
                return null;

            Graphics i;
            var f = GetGraphics(b, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out i);
            try
            {
                ((IDrawingContext)i).DrawImage(a, b);
            }
            finally
            {
                i.Dispose();
            }
            return f;
        }

        public Bitmap ScaleBitmap(Bitmap a, SizeD b)
        {
            b = b.NotEmpty();
            if (b.Width <= 0 || b.Height <= 0)
                return null;

            Graphics c;
            // The canvas keeps the source size rather than the target size.
            var d = GetGraphics(a.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out c);
            try
            {
                // The transform is the ratio of source to target, e.g. a 200x100 source with a
                // 100x50 target gives a scale of 2 on both axes before drawing.
                c.Scale(a.Width / b.Width, a.Height / b.Height);
                ((IDrawingContext)c).DrawImage(a, b);
            }
            finally
            {
                c.Dispose();
            }
            return d;
        }

        /// <summary>
        /// The returned wrapper and the out Graphics share one surface; the caller owns both and
        /// must dispose the Graphics when drawing is done.
        /// </summary>
        public Bitmap GetGraphics(SizeD a, Quaratia.Platform.RichTextServices.LineHeightOptions b, out Graphics c, bool d = false, bool e = true)
        {
            GraphicsWrapper f = new GraphicsWrapper(a, (SharpDX.Direct2D1.DeviceContext)null);
            c = f.GetGraphics(b);
            return f;
        }
        public Bitmap LoadImage(Stream a, bool b = false, bool c = true)
        {
            return new GraphicsWrapper(a, b);
        }
        public Graphics GetGraphics(Bitmap a, Quaratia.Platform.RichTextServices.LineHeightOptions b, PointD c = new PointD(), bool d = false, bool e = true)
        {
            // The cast succeeds only for bitmaps made by this class as GraphicsWrapper; any other
            // Bitmap makes it throw InvalidCastException.
            return ((GraphicsWrapper)a).GetGraphics(b);
        }
        public Graphics GetGraphics(Quaratia.Platform.RichTextServices.LineHeightOptions a)
        {
            return new GraphicsImpl(a);
        }

        public void InitTempFolder()
        {
        }

        public Bitmap LoadImage(string a, SizeD b)
        {
            // ToLower makes the extension test case-insensitive, so ".SVG" also takes this path.
            if (Path.GetExtension(a).ToLower() == ".svg")
            {
                Stream c = new MemoryStream();
                using (Stream d = File.OpenRead(a))
                {
                    d.CopyTo(c);
                }
                // Rewinding is required because CopyTo leaves the position at the end, and the
                // renderer would otherwise read nothing.
                c.Seek(0, SeekOrigin.Begin);

                Stream f = RenderingPlatform.GetDefaultInstance().RenderImage(c, AxImageFormat.Svg, b, AxImageFormat.Png);

                return RenderingPlatform.GetInstance().LoadImage(f, false, true);
            }

            // Non-SVG files become thumbnails; the fractional part of the requested size is
            // truncated by the int casts.
            return ThumbnailServices.HtmlThumbnail(a, (int)b.Width, (int)b.Height, Quaratia.Platform.Win32.WinApi.ThumbnailOptions.None);
        }

        public Bitmap PrepareMasterPreview(IMasterIdProvider a, RectangleD b)
        {
            // The preview canvas takes the size of the target rectangle, and the shape is drawn
            // into that rectangle.
            SizeD c = b.Size;
            SizeD d = c.NotEmpty();

            if (d.Width <= 0 || d.Height <= 0)
            {
                return null;
            }

            Graphics i;
            var f = GetGraphics(d, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out i);
            try
            {
                ((IDrawingContext)i).DrawShape(a.CreateMasterShape(), b);
            }
            finally
            {
                i.Dispose();
            }

            return f;
        }

        public Bitmap PrepareMasterPreview(IMasterIdProvider a, double b)
        {
            SizeD h = a.Size;
            SizeD g = h.NotEmpty();

            if (g.Width <= 0 || g.Height <= 0)
                return null;

            // The canvas size is the bounding box of the shape's own size scaled by b, so the
            // scaled drawing fits it.
            RectangleD d = ShapeGeometry.Scale(new RectangleD(PointD.Empty, g), b).BoundingRect;

            Graphics j;
            var c = GetGraphics(d.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out j);
            try
            {
                ((IDrawingContext)j).DrawShapeScaled(a.CreateMasterShape(), b);
            }
            finally
            {
                j.Dispose();
            }
            return c;
        }

        public Bitmap GenerateMasterWithPads(Bitmap a, RectangleD b)
        {
            SizeD c = a.Size.NotEmpty();
            RectangleD e = b.Normalized();
            SizeD d = e.Size;

            // An empty inner rectangle leaves nothing to pad, so the input bitmap is returned as
            // is.
            if (d.Width <= 0 || d.Height <= 0)
                return a;

            Graphics h;
            var f = GetGraphics(c, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out h);
            try
            {
                // The canvas is cleared to transparent and the four strips around e are copied
                // from the source. With a 100x80 image and e=(10,20,50,40), the strips are left
                // (0,0,10,80), top (10,0,50,20), right (60,0,40,80) and bottom (10,60,50,20), and
                // the inside of e stays transparent.
                if (c.Width > 0 && c.Height > 0 && (d.Height != a.Height || d.Width != a.Width))
                {
                    var s = (IDrawingContext)h;
                    var n = AxColor.Transparent();
                    s.FillRectangle(n.ToBrush(), 0, 0, c.Width, c.Height);
                    DrawPad(s, a, new RectangleD(0, 0, e.Left, (double)a.Height));
                    DrawPad(s, a, new RectangleD(e.Left, 0, e.Width, e.Top));
                    DrawPad(s, a, new RectangleD(e.Right, 0, a.Width - e.Right, (double)a.Height));
                    DrawPad(s, a, new RectangleD(e.Left, e.Bottom, e.Width, a.Height - e.Bottom));
                }
            }
            finally
            {
                h.Dispose();
            }

            return f;
        }

        static void DrawPad(object a, object b, RectangleD c)
        {
            // Strips with no area are skipped, e.g. when e touches an image edge.
            if (c.Width <= 0) return;
            if (c.Height <= 0) return;
            ((IDrawingContext)a).DrawImage((Bitmap)b, c, c);
        }
    }
}
