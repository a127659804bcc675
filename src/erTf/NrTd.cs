/*
 * Creates, loads and transforms bitmap images through the Krbg.lrbS interface. Most transforms
 * follow the same steps: they normalize the requested size with HcIe and return null when either
 * side is not positive. They then allocate a blank image and drawing context through dFWL, draw
 * through that context cast to FrTc.prTL, dispose the context in a finally block and return the
 * new image. JFW9 loads files instead, sending SVG through a conversion to PNG and other files to
 * a thumbnail call. BFWg erases a rectangle by copying only the image parts around it onto a
 * cleared canvas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.Win32;
using Quaratia.Platform;
using Qrvz;
namespace erTf
{
    public class NrTd : Krbg.lrbS
    {
        public static bool UIeK;
        private bool isInitialized;

        public NrTd()
        {
            // Runs Lraj.eraw.uYtZJ6 before the flag is set, so isInitialized becomes true only if
            // that call returns without throwing.
            Lraj.eraw.uYtZJ6();
            isInitialized = true;
        }

        public BrbP.Jrb4 vFWD(BrbP.Jrb4 image, xrnm.wrnp size, bool option = true)
        {
            size = size.HcIe();
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            // The canvas takes the normalized target size, not the source size, and qI1a then
            // draws the source with that size.
            var result = dFWL(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out lrbk.FrbA context, false, true);
            try
            {
                ((FrTc.prTL)context).qI1a(image, size);
            }
            finally
            {
                context.Dispose();
            }
            return result;
        }
        public BrbP.Jrb4 FIeh(BrbP.Jrb4 image, xrnm.wrnp size)
        {
            size = size.HcIe();
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            var result = dFWL(image.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out lrbk.FrbA context, false, true);
            try
            {
                // Unlike vFWD, the canvas keeps the source size and the context gets
                // source-to-target ratios; a 200 by 100 image with size 50 by 50 gives 4 and 2.
                context.NFQp(image.Width / size.Width, image.Height / size.Height);
                ((FrTc.prTL)context).qI1a(image, size);
            }
            finally
            {
                context.Dispose();
            }
            return result;
        }
        /// <summary>
        /// The context comes back to the caller, who must dispose it; the methods here do so in a
        /// finally block.
        /// </summary>
        public BrbP.Jrb4 dFWL(xrnm.wrnp size, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeight, out lrbk.FrbA context, bool option1 = false, bool option2 = true)
        {
            var image = new HrTj.VrTw(size, (SharpDX.Direct2D1.DeviceContext)null);
            context = image.sIRo(lineHeight);
            return image;
        }
        public BrbP.Jrb4 FFW1(System.IO.Stream stream, bool option1 = false, bool option2 = true) => new HrTj.VrTw(stream, option1);
        /// <summary>
        /// Works only on HrTj.VrTw images; any other Jrb4 makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public lrbk.FrbA TFWc(BrbP.Jrb4 image, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeight, irxv.srxh mode = default, bool option1 = false, bool option2 = true) =>
            ((HrTj.VrTw)image).sIRo(lineHeight);
        /// <summary>
        /// Returns a context that is not bound to any image, unlike dFWL and TFWc.
        /// </summary>
        public lrbk.FrbA nFWp(Quaratia.Platform.RichTextServices.LineHeightOptions lineHeight) => new MrnF.Trn1(lineHeight);
        public void AFQU()
        {
        }
        public BrbP.Jrb4 JFW9(string path, xrnm.wrnp size)
        {
            // The extension is lowercased, so .SVG and .Svg also take the SVG path; other files go
            // to a thumbnail call with the size truncated to whole pixels.
            if (Gfg.FileHelper.Extension(path).ToLower() != ".svg")
                return Qrvz.nrvl.uIqZ(path, (int)size.Width, (int)size.Height, Quaratia.Platform.Win32.WinApi.ThumbnailOptions.None);
            // The whole file is copied into memory and rewound to position 0, since after CopyTo
            // the stream sits at its end.
            var buffer = new System.IO.MemoryStream();
            using (var file = File.OpenRead(path))
            {
                file.CopyTo(buffer);
            }
            buffer.Seek(0L, SeekOrigin.Begin);
            // Converts the SVG to PNG at the requested size, and the PNG stream is then loaded as
            // an image.
            var rendered = B7o.O78.jq5V().jFRs(buffer, Quaratia.Platform.AxImageFormat.Svg, size, Quaratia.Platform.AxImageFormat.Png);
            return B7o.O78.oqyr().FFW1(rendered, false, true);
        }
        public BrbP.Jrb4 qFWu(Yl3.ImageAsset geometry, DrxM.prxs bounds)
        {
            xrnm.wrnp size = bounds.Size.HcIe();
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            var result = dFWL(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out lrbk.FrbA context, false, true);
            try
            {
                ((FrTc.prTL)context).lI1H(geometry.GetImage(), bounds);
            }
            finally
            {
                context.Dispose();
            }
            return result;
        }
        public BrbP.Jrb4 RFWC(Yl3.ImageAsset geometry, double ratio)
        {
            xrnm.wrnp size = geometry.Size.HcIe();
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            // The canvas size comes from the bounding rectangle that fcGq returns for the
            // geometry's rectangle and the ratio, not from the geometry size itself.
            DrxM.prxs bounds = qrxm.Irxp.fcGq(new DrxM.prxs(irxv.srxh.BcjK, size), ratio).BoundingRect;
            var result = dFWL(bounds.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out lrbk.FrbA context, false, true);
            try
            {
                ((FrTc.prTL)context).eI1D(geometry.GetImage(), ratio);
            }
            finally
            {
                context.Dispose();
            }
            return result;
        }
        public BrbP.Jrb4 BFWg(BrbP.Jrb4 image, DrxM.prxs region)
        {
            xrnm.wrnp size = image.Size.HcIe();
            DrxM.prxs cut = region.bc7r();
            xrnm.wrnp cutSize = cut.Size;
            // An empty cut returns the source image itself, not a new image.
            if (cutSize.Width <= 0 || cutSize.Height <= 0)
                return image;
            var result = dFWL(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out lrbk.FrbA context, false, true);
            try
            {
                if (size.Width > 0 && size.Height > 0)
                {
                    // When the cut covers the whole image, nothing is drawn and the blank canvas
                    // is returned.
                    if (cutSize.Height != image.Height || cutSize.Width != image.Width)
                    {
                        var target = (FrTc.prTL)context;
                        // The four strips cover everything outside the cut: for a 100 by 80 image
                        // and cut (20, 10, 30, 40) they are left (0,0,20,80), top (20,0,30,10),
                        // right (50,0,50,80) and bottom (20,50,30,30).
                        var left = new DrxM.prxs(0d, 0d, cut.Left, (double)image.Height);
                        var top = new DrxM.prxs(cut.Left, 0d, cut.Width, cut.Top);
                        var right = new DrxM.prxs(cut.Right, 0d, image.Width - cut.Right, (double)image.Height);
                        var bottom = new DrxM.prxs(cut.Left, cut.Bottom, cut.Width, image.Height - cut.Bottom);
                        var transparent = XrKJ.WrKo.znLg();
                        // Fills the whole canvas with the brush from znLg first; the cut area
                        // keeps this fill because no strip covers it.
                        target.FFQD(transparent.mnQn(), 0d, 0d, size.Width, size.Height);
                        DrawRegion(target, image, left);
                        DrawRegion(target, image, top);
                        DrawRegion(target, image, right);
                        DrawRegion(target, image, bottom);
                    }
                }
            }
            finally
            {
                context.Dispose();
            }
            return result;
        }
        private static void DrawRegion(object context, object image, DrxM.prxs region)
        {
            // Strips with no width or height are skipped, as when the cut touches an image edge;
            // the same rectangle is source and destination, so pixels stay in place.
            if (region.Width > 0 && region.Height > 0)
                ((FrTc.prTL)context).nI1V((BrbP.Jrb4)image, region, region);
        }
    }
}
