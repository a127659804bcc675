using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The drawing of Screenshot, moved onto build C's RenderContext and surface (jx7C). Out of
    /// build until build C has what the SVG export path and a few helpers need: vxu2 has no
    /// merge of a nested document (A's RM1o; its group and namespace names are strings build C
    /// hides), no constructor that shares a target document (A's fM1T(options, target)) and no
    /// public current transform (A's WMUx). Also missing in C: jx7C's on-screen flag (A's
    /// GFgt) and RenderContext's iyND. The image (Image, DisplayImage) is C's BmV.ImageAsset
    /// (A's SOWk.CacheableImageSource) and DrawErrorImage paints on jx7C. The
    /// export mark below still uses build A's hidden string id, for which C's id is unknown.
    /// </summary>
    public partial class Screenshot
    {
        /// <summary>
        /// Draws the snapshot, rotated and faded with the element, and adds a shadow when one is
        /// on. renderParent is only set for the length of this call so that nested renders can see
        /// it.
        /// </summary>
        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext a)
        {
            renderParent = a.TextStyleWriter;
            Ix7j.jx7C renderContext = a.z0uW();
            nxqb.IPointQuad screeshotrect = SizingRect;
            ixuW.hxuD wrapper = renderContext as ixuW.hxuD;
            Nxuv.vxu2 rc = renderContext.pCy5() as Nxuv.vxu2;
            global::Geometry.AffineTransform baseRenderEnv = global::Geometry.AffineTransform.Identity();
            if (a.IsForkedForMerge)
                baseRenderEnv = rc.WMUx();

            IDisposable outerState = exQj.dxQC.km68(renderContext, default(global::Geometry.Vector2D), double.NaN, double.NaN);
            try
            {
                IxxO.hxx0 fillStyle = wrapper != null ? wrapper.Style : null;
                gxqi.Qxqy pA5n3;
                ox7b.IImage diplayImage = UpdateDisplayAsBitmap(fillStyle, AllowCornerRadius ? CornerRadius : 0d, CornerVisibility,
                    renderContext.GFgt(), out pA5n3, rc);
                // On the direct path, a missing image means there is nothing to draw, so the
                // element body and base rendering are skipped.
                if (diplayImage == null && !a.IsForkedForMerge)
                    return;

                gxqi.Qxqy rect = screeshotrect.RCh7();
                global::Quaratia.SizeD size = rect.Size;
                global::Geometry.Vector2D halfSize = size.ToPoint() / 2.0;
                global::Geometry.Vector2D center = halfSize.Floor();
                renderContext.BCxN(screeshotrect.RCh7().Location + center);
                renderContext.SetOpacity(Opacity);
                System.IDisposable context2 = exQj.dxQC.km68(renderContext, default(global::Geometry.Vector2D), double.NaN, Rotation);
                try
                {
                    var shadow = OuterShadow;
                    if (shadow.On)
                        renderContext.HCxV(shadow.OffsetX, shadow.OffsetY, shadow.BlurRadius,
                            shadow.Color, true);
                    var imageRenderer = new gxqi.Qxqy(-center, screeshotrect.Size) + pA5n3;
                    // On the deferred path the commands recorded by CreateCachedImage are
                    // replayed, then dropped so they are never replayed twice.
                    if (a.IsForkedForMerge)
                    {
                        if (renderParent != null)
                            rc.RWOz(new StringBuilder(lLQ0.ELQe.ULf1(337572)));
                        rc.RM1o(deferredContext, screeshotrect.Size, screeshotrect.RCh7(), baseRenderEnv);
                        deferredContext = null;
                    }
                    else
                        renderContext.yCxI(diplayImage, imageRenderer);
                }
                finally
                {
                    if (context2 != null)
                        context2.Dispose();
                }
                if (diplayImage != null)
                    diplayImage.Dispose();
            }
            finally
            {
                if (outerState != null)
                    outerState.Dispose();
            }
            base.Render(a);
            PaintBoxModel(renderContext);
            renderParent = null;
        }

        /// <summary>
        /// Redraws the cached image only when ImageInvalid says so, then composes the image, clip
        /// and border. With no renderContext it draws into a new surface that the caller must
        /// dispose. Otherwise it draws into deferredContext and returns null.
        /// </summary>
        private ox7b.IImage UpdateDisplayAsBitmap(IxxO.hxx0 hA1L, double c, Quaratia.Platform.Position quaratiaCornerVisibility,
            bool renderForCanvas, out gxqi.Qxqy rect, Nxuv.vxu2 renderContext)
        {
            if (ReferredPackageInfo != null)
            {
                if (ImageInvalid)
                {
                    UpdateDisplay(renderContext);
                    SaveStateForLazyCheck();
                }
            }
            else
                Image = default(BmV.ImageAsset);

            rect = u0hj(hA1L, false, false);
            global::Geometry.Vector2D origin = new global::Geometry.Vector2D(0d, 0d);
            gxqi.Qxqy r = new gxqi.Qxqy(origin, Rect.Size);
            gxqi.Qxqy pA5n4 = r + rect.Size;
            double num = BorderWidth;

            ox7b.IImage screenshotSurface;
            Ix7j.jx7C surfaceContext;
            Ix7j.jx7C C;
            if (renderContext == null)
            {
                screenshotSurface = AppRuntime.AppHost.DebugConsole.iCx8(pA5n4.Size,
                    Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out surfaceContext, false, true);
                C = ixuW.hxuD.LWuE(surfaceContext, hA1L, true);
            }
            else
            {
                C = deferredContext;
                screenshotSurface = null;
                surfaceContext = null;
            }
            C.BCxN(-rect.Location);

            IDisposable outerState = exQj.dxQC.km68(C, default(global::Geometry.Vector2D), double.NaN, double.NaN);
            try
            {
                var brdrFillAttrs = rxAc.PathData.FromRoundedCorners(pA5n4, c, new global::Quaratia.RectD(num), BoxModel, quaratiaCornerVisibility);

                var hideBorder = r00O().gmx7(renderForCanvas);
                IDisposable clipState = exQj.dxQC.km68(C, default(global::Geometry.Vector2D), double.NaN, double.NaN);
                try
                {
                    rxAc.PathData cliptofittedrectattr = new rxAc.PathData(
                        new global::Quaratia.RectD(hideBorder ? 0 : 1),
                        Quaratia.Platform.BoxModel.BorderBox);

                    cliptofittedrectattr.AddRoundedRectangle(r, c, quaratiaCornerVisibility);
                    C.UCx7(cliptofittedrectattr, Quaratia.Platform.Drawing.CombineMode.Replace);

                    // The grey fill and error icon appear only on the direct path when there is no
                    // image to show.
                    if (DisplayImage != null)
                        C.yCxI(DisplayImage, r);
                    else if (renderContext == null)
                    {
                        C.gCy3(new bxAi.MxAy(nxAg.NxAU.Um7F(204, 204, 204)), brdrFillAttrs);
                        DrawErrorImage(C, r);
                    }
                }
                finally
                {
                    if (clipState != null)
                        clipState.Dispose();
                }
                if (!hideBorder)
                {
                    IDisposable borderState = exQj.dxQC.km68(C, default(global::Geometry.Vector2D), double.NaN, double.NaN);
                    try
                    {
                        Nxuv.vxu2 fM1T = deferredContext;
                        if (fM1T != null)
                        {
                            fM1T.mCxC();
                        }
                        C.tCyd(w0hz(r, null), brdrFillAttrs);
                    }
                    finally
                    {
                        if (borderState != null)
                            borderState.Dispose();
                    }
                }
            }
            finally
            {
                if (outerState != null)
                    outerState.Dispose();
            }
            if (renderContext == null)
                surfaceContext.Dispose();
            return screenshotSurface;
        }

        /// <summary>
        /// Renders the referred diagram under preview overrides. With no rc it returns a new
        /// surface that the caller must dispose. With an rc it stores the draw commands in
        /// deferredContext and returns null.
        /// </summary>
        ox7b.IImage CreateCachedImage(bool scale, int verticalAlignment, Nxuv.vxu2 rc)
        {
            gxqi.Qxqy size = new gxqi.Qxqy(0d, 0d, Rect.Size);
            IxEvaluator evaluator = new IxEvaluator();
            IDisposable trap = GetPreviewOverridesIfPossible(evaluator);
            try
            {
                // Each repeater is refreshed inside the scope of its own reference path, so a
                // repeater nested in a reference object reads the right data.
                foreach (var g in GetRepeaterStates())
                {
                    IDisposable stateTrap = RepeaterPathHelper(evaluator, g.First);
                    try
                    {
                        g.Second.CalculateItemRects(true, evaluator, true);
                    }
                    finally
                    {
                        if (stateTrap != null)
                            stateTrap.Dispose();
                    }
                }

                gxqi.Qxqy pageInvalidParameter = Diagram.S0w0(true);
                double pageWidth = pageInvalidParameter.Width;
                double pageHeight = pageInvalidParameter.Height;
                gxqi.Qxqy size2 = size;
                // The padding is taken off the available area before any fitting. For example, a
                // 420x320 element with 10 padding on each side leaves 400x300.
                size2.Width -= Padding.Left + Padding.Right;
                size2.Height -= Padding.Top + Padding.Bottom;
                double zoom;
                // Fitting uses the tighter axis. For example, a 800x600 page in a 400x400 area
                // gives 2 > 1.5, so zoom is 0.5 and the height shrinks to 300.
                if (ScaleToFit)
                {
                    if (pageWidth / size2.Width > pageHeight / size2.Height)
                    {
                        zoom = size2.Width / pageWidth;
                        size2.Height = pageHeight * zoom;
                    }
                    else
                    {
                        zoom = size2.Height / pageHeight;
                        size2.Width = pageWidth * zoom;
                    }
                }
                else
                    zoom = Zoom;
                // The fitted area never drops below 2x2, even when the padding meets or exceeds
                // the element size.
                if (size2.Height < 2)
                    size2.Height = 2;
                if (size2.Width < 2)
                    size2.Width = 2;

                Ix7j.jx7C context;
                ox7b.IImage result;
                if (rc == null)
                    result = AppRuntime.AppHost.DebugConsole.iCx8(size.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out context,
                        false, true);
                else
                {
                    context = new Nxuv.vxu2(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, rc);
                    result = null;
                }

                GxQJ.NxQk fill;
                // A master page with its own non-transparent fill uses that fill. Otherwise the
                // referred diagram's background is used.
                if (!r00O().Fill.IsTransparent)
                {
                    fill = !IsMaster ? Diagram.Fill : r00O().Fill;
                }
                else
                    fill = Diagram.Fill;
                GxQJ.NxQk backgroundFill = fill;
                context.gCy3(backgroundFill.aCxG(size), rxAc.PathData.FromRectangle(size, 0d, Quaratia.Platform.BoxModel.BorderBox));
                Diagram.i0wx(context, size);
                context.LCxJ(zoom, zoom);
                if (scale)
                {
                    // Negative page origins are clamped to zero, so only positive offsets are
                    // shifted away.
                    double con = Math.Max(pageInvalidParameter.X, 0d);
                    double con1 = Math.Max(pageInvalidParameter.Y, 0d);
                    context.BCxN(-con, -con1);
                    // Centers horizontally in page units. For example, a width of 400 with no
                    // padding at zoom 0.5 against a 600-wide page gives (800-600)/2 = 100.
                    var pa = new global::Geometry.Vector2D(((size.Width + Padding.Left - Padding.Right) / zoom -
                                           pageInvalidParameter.Width) / 2.0, 0.0);
                    // verticalAlignment 0 aligns to the top padding, 1 centers and 2 aligns to the
                    // bottom. Any other value leaves Y at 0.
                    switch (verticalAlignment)
                    {
                        case 0:
                            pa.Y = Padding.Top / zoom;
                            break;
                        case 1:
                            pa.Y = ((size.Height + Padding.Top - Padding.Bottom) / zoom - pageInvalidParameter.Height) / 2.0d;
                            break;
                        case 2:
                            pa.Y = (size.Height - Padding.Bottom) / zoom - pageInvalidParameter.Height;
                            break;
                    }
                    context.BCxN(pa);
                }
                else
                    context.BCxN(Pan.X + Padding.Left, Pan.Y + Padding.Top);

                Ix7j.jx7C wrap = ixuW.hxuD.LWuE(context, Diagram.i0wY(), true);
                var renderer = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(wrap, false, false, evaluator);
                renderer.TextStyleWriter = renderParent;
                renderer.iyND(rc == null);
                wrap.CCye(zoom);
                Diagram.t0wi(renderer, false);
                if (rc == null)
                {
                    context.Dispose();
                    return result;
                }
                // The deferred context is kept until Render replays it with RM1o and then clears it.
                deferredContext = (Nxuv.vxu2)context;
                return null;
            }
            finally
            {
                if (trap != null)
                    trap.Dispose();
            }
        }


        /// <summary>
        /// Clears the image when the reference is missing or circular. Otherwise it rebuilds the
        /// image, which stays empty on the deferred path because only the command list is produced
        /// there.
        /// </summary>
        private void UpdateDisplay(Nxuv.vxu2 renderContext)
        {
            if (IsNullOrBadScreenshot || ReferredPage == null)
            {
                Image = default(BmV.ImageAsset);
                return;
            }
            ox7b.IImage surface = CreateCachedImage(ScaleToFit, 1, renderContext);
            try
            {
                if (renderContext == null)
                    Image = lvt.gvv.LvCe(surface, "", -1d, true);
            }
            finally
            {
                if (surface != null)
                    surface.Dispose();
            }
        }
    }
}
