using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of Screenshot that still call build A's names with no twin in the tree (the
    /// capability adjuster MI6Z, Repeater.pyPS, the paint override KLZy, which is C's Render,
    /// with A's RenderContext (its TextExporter is A's RichTextExporter) and member iyND, the fM1T
    /// members WMUx, lM1e, RM1o and TFNN, tJh's NICv, cI5c, zIPU, dIPB,
    /// qIP3, and A's Geometry.Size2D/Geometry.Rect where C passes SizeD/Qxqy); out of build until
    /// those are joined to build C.
    /// </summary>
    public partial class Screenshot
    {
        public override Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                Quaratia.Platform.Controls.Capabilities capabilities = IsMaster
                    ? (Quaratia.Platform.Controls.Capabilities)288541538999828736L
                    : (Quaratia.Platform.Controls.Capabilities)288541538999828480L;
                MI6Z(capabilities);
                return capabilities;
            }
        }

        /// <summary>
        /// Evaluates the preview map with overrideId under the selected repeater states, then runs
        /// each repeater's per-item cases. The returned disposables end with one that calls
        /// evaluator.Finish.
        /// </summary>
        private IEnumerable<IDisposable> PushRepeaterOverrides(IxEvaluator evaluator,
            IEnumerable<MV8j.aV89<List<ReferenceDiagramObject>, Repeater>> onStates)
        {
            // The selection trap is only needed while the map is evaluated, so the finally block
            // releases it before the per-item cases run.
            IDisposable disposable = RepeaterFunctions.WithTemporaryCachePermission(
                eVaz.mVap.Select<MV8j.aV89<List<ReferenceDiagramObject>, Repeater>, Repeater>(onStates, pair => pair.BV8v()));
            try
            {
                evaluator.E1gX(
                    Diagram,
                    PreviewMap.M0qN(),
                    null,
                    0,
                    overrideId,
                    true,
                    false,
                    true,
                    this,
                    true,
                    true);
            }
            finally
            {
                if (disposable != null)
                    disposable.Dispose();
            }
            return eVaz.mVap.gV7p<IDisposable>(
                PreviewRepeaterOverrides(onStates, evaluator),
                new IDisposable[] { new RUk.lUN(new Lg5.Ogg(evaluator.Finish), null) });
        }

        /// <summary>
        /// For each repeater, saves its cache flag and state into disposables that the caller owns,
        /// then evaluates two event types per item inside that item's scope, calling Finish after
        /// each.
        /// </summary>
        private IEnumerable<IDisposable> PreviewRepeaterOverrides(IEnumerable<MV8j.aV89<List<ReferenceDiagramObject>, Repeater>>
            repeaters, IxEvaluator evaluator)
        {
            var disposables = new List<IDisposable>();
            foreach (var pair in repeaters)
            {
                var repeater = pair.BV8v();
                disposables.Add(repeater.pyPS());
                disposables.Add(RepeaterCacheHelper(repeater));
                IDisposable rdoPathTrap = RepeaterPathHelper(evaluator, pair.First);
                try
                {
                    foreach (var index in evaluator.n1VH(repeater))
                    {
                        IDisposable repeaterItemTrap = evaluator.u1Vw(repeater, index);
                        try
                        {
                            IxEvent firstEvent = repeater.jCaS().s0qV((Constants.IxEventType)291, new System.Guid(), new System.Guid());
                            // A repeater with no case for the event is still evaluated, with null
                            // cases, so the item scope is still passed through.
                            evaluator.E1gX(
                                repeater.BaseDiagram,
                                firstEvent == null ? null : eVaz.mVap.QVDO<IxCase>(firstEvent.GetCaseEvents()),
                                repeater,
                                index,
                                -1,
                                false,
                                true,
                                true,
                                null,
                                true,
                                true);
                            evaluator.Finish();
                            IxEvent secondEvent = repeater.jCaS().s0qV((Constants.IxEventType)289, new System.Guid(), new System.Guid());
                            evaluator.E1gX(
                                repeater.BaseDiagram,
                                secondEvent == null ? null : eVaz.mVap.QVDO<IxCase>(secondEvent.GetCaseEvents()),
                                repeater,
                                index,
                                -1,
                                false,
                                true,
                                true,
                                null,
                                true,
                                true);
                            evaluator.Finish();
                        }
                        finally
                        {
                            if (repeaterItemTrap != null)
                                repeaterItemTrap.Dispose();
                        }
                    }
                }
                finally
                {
                    if (rdoPathTrap != null)
                        rdoPathTrap.Dispose();
                }
                // Caching is turned on only after all items are evaluated. The saved value is
                // restored when the RepeaterCacheHelper disposable is released.
                repeater.ShouldCache = true;
            }
            return disposables;
        }

        /// <summary>
        /// Draws the snapshot, rotated and faded with the element, and adds a shadow when one is
        /// on. renderParent is only set for the length of this call so that nested renders can see
        /// it.
        /// </summary>
        public override void KLZy(cyNs.RenderContext a)
        {
            renderParent = a.TextExporter;
            xAkU.PAk1 renderContext = a.GetRenderModel();
            NA5v.GA5f screeshotrect = SizingRect;
            VMcZ.XMcX wrapper = renderContext as VMcZ.XMcX;
            oM1j.fM1T rc = renderContext.pFgw() as oM1j.fM1T;
            global::Geometry.Matrix baseRenderEnv = global::Geometry.Matrix.BVK6();
            if (a.IsParentOutputDocument())
                baseRenderEnv = rc.WMUx();

            IDisposable outerState = eAZd.PAZt.iAZm(renderContext, default(global::Quaratia.Geometry.Vector2D), double.NaN, double.NaN);
            try
            {
                iA1F.HA1L fillStyle = wrapper != null ? wrapper.Style : null;
                global::Geometry.Rect pA5n3;
                EAkj.xAkT diplayImage = UpdateDisplayAsBitmap(fillStyle, cI5c(), CornerVisibility,
                    renderContext.GFgt(), out pA5n3, rc);
                // On the direct path, a missing image means there is nothing to draw, so the
                // element body and base rendering are skipped.
                if (diplayImage == null && !a.IsParentOutputDocument())
                    return;

                global::Geometry.Rect rect = screeshotrect.mFcV();
                global::Geometry.Size2D size = rect.Size;
                global::Quaratia.Geometry.Vector2D halfSize = size.ToPoint() / 2.0;
                global::Quaratia.Geometry.Vector2D center = halfSize.Truncate();
                renderContext.jFgP(screeshotrect.mFcV().rFN8() + center);
                renderContext.SetOpacity(Opacity);
                System.IDisposable context2 = eAZd.PAZt.iAZm(renderContext, default(global::Quaratia.Geometry.Vector2D), double.NaN, Rotation);
                try
                {
                    var shadow = OuterShadow;
                    if (shadow.On)
                        renderContext.NFNc(shadow.OffsetX, shadow.OffsetY, shadow.BlurRadius,
                            shadow.Color, true);
                    var imageRenderer = new global::Geometry.Rect(-center, screeshotrect.Size) + pA5n3;
                    // On the deferred path the commands recorded by CreateCachedImage are
                    // replayed, then dropped so they are never replayed twice.
                    if (a.IsParentOutputDocument())
                    {
                        if (renderParent != null)
                            rc.lM1e(new StringBuilder(lLQ0.ELQe.ULf1(337572)));
                        rc.RM1o(deferredContext, screeshotrect.Size, screeshotrect.mFcV(), baseRenderEnv);
                        deferredContext = null;
                    }
                    else
                        renderContext.bFg8(diplayImage, imageRenderer);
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
            base.KLZy(a);
            zIPU(renderContext);
            renderParent = null;
        }

        /// <summary>
        /// Redraws the cached image only when ImageInvalid says so, then composes the image, clip
        /// and border. With no renderContext it draws into a new surface that the caller must
        /// dispose. Otherwise it draws into deferredContext and returns null.
        /// </summary>
        private EAkj.xAkT UpdateDisplayAsBitmap(iA1F.HA1L hA1L, double c, Quaratia.Platform.Position quaratiaCornerVisibility,
            bool renderForCanvas, out global::Geometry.Rect rect, oM1j.fM1T renderContext)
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
                Image = default(SOWk.CacheableImageSource);

            rect = dIPB(hA1L, false, false);
            global::Quaratia.Geometry.Vector2D origin = new global::Quaratia.Geometry.Vector2D(0d, 0d);
            global::Geometry.Rect r = new global::Geometry.Rect(origin, Rect.Size);
            global::Geometry.Rect pA5n4 = r + rect.Size;
            double num = BorderWidth;

            EAkj.xAkT screenshotSurface;
            xAkU.PAk1 surfaceContext;
            xAkU.PAk1 C;
            if (renderContext == null)
            {
                screenshotSurface = B12G.C123.D1px().QFND(pA5n4.Size,
                    Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out surfaceContext, false, true);
                C = VMcZ.XMcX.zMcS(surfaceContext, hA1L, true);
            }
            else
            {
                C = deferredContext;
                screenshotSurface = null;
                surfaceContext = null;
            }
            C.jFgP(-rect.Location);

            IDisposable outerState = eAZd.PAZt.iAZm(C, default(global::Quaratia.Geometry.Vector2D), double.NaN, double.NaN);
            try
            {
                var brdrFillAttrs = AAfl.ShapePath.CreateRoundedCornersRectangle(pA5n4, c, new BAW8.BoundingBox(num), BoxModel, quaratiaCornerVisibility);

                var hideBorder = r00O().gmx7(renderForCanvas);
                IDisposable clipState = eAZd.PAZt.iAZm(C, default(global::Quaratia.Geometry.Vector2D), double.NaN, double.NaN);
                try
                {
                    AAfl.ShapePath cliptofittedrectattr = new AAfl.ShapePath(
                        new BAW8.BoundingBox(hideBorder ? 0 : 1),
                        Quaratia.Platform.BoxModel.BorderBox);

                    cliptofittedrectattr.AddRoundedRectangle((NA5v.GA5f)r, c, quaratiaCornerVisibility);
                    C.YFNV(cliptofittedrectattr, Quaratia.Platform.Drawing.CombineMode.Replace);

                    // The grey fill and error icon appear only on the direct path when there is no
                    // image to show.
                    if (DisplayImage != null)
                        C.bFg8(DisplayImage, r);
                    else if (renderContext == null)
                    {
                        C.QFgk(new oABs.ColorBrush(KABK.fABu.iABR(204, 204, 204)), brdrFillAttrs);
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
                    IDisposable borderState = eAZd.PAZt.iAZm(C, default(global::Quaratia.Geometry.Vector2D), double.NaN, double.NaN);
                    try
                    {
                        oM1j.fM1T fM1T = deferredContext;
                        if (fM1T != null)
                        {
                            fM1T.TFNN();
                        }
                        C.nFgu(qIP3((NA5v.GA5f)r, null), brdrFillAttrs);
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
        EAkj.xAkT CreateCachedImage(bool scale, int verticalAlignment, oM1j.fM1T rc)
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
                        g.BV8v().CalculateItemRects(true, evaluator, true);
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

                xAkU.PAk1 context;
                EAkj.xAkT result;
                if (rc == null)
                    result = B12G.C123.D1px().QFND(size.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out context,
                        false, true);
                else
                {
                    context = new oM1j.fM1T(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, rc);
                    result = null;
                }

                gAlY.qAlB fill;
                // A master page with its own non-transparent fill uses that fill. Otherwise the
                // referred diagram's background is used.
                if (!r00O().Fill.IsTransparent)
                {
                    fill = !IsMaster ? Diagram.Fill : r00O().Fill;
                }
                else
                    fill = Diagram.Fill;
                gAlY.qAlB backgroundFill = fill;
                context.QFgk(backgroundFill.gFN0(size), AAfl.ShapePath.CreateRectangle(size, 0d, Quaratia.Platform.BoxModel.BorderBox));
                Diagram.NICv(context, size);
                context.DFg6(zoom, zoom);
                if (scale)
                {
                    // Negative page origins are clamped to zero, so only positive offsets are
                    // shifted away.
                    double con = Math.Max(pageInvalidParameter.X, 0d);
                    double con1 = Math.Max(pageInvalidParameter.Y, 0d);
                    context.jFgP(-con, -con1);
                    // Centers horizontally in page units. For example, a width of 400 with no
                    // padding at zoom 0.5 against a 600-wide page gives (800-600)/2 = 100.
                    var pa = new global::Quaratia.Geometry.Vector2D(((size.Width + Padding.Left - Padding.Right) / zoom -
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
                    context.jFgP(pa);
                }
                else
                    context.jFgP(Pan.X + Padding.Left, Pan.Y + Padding.Top);

                xAkU.PAk1 wrap = VMcZ.XMcX.zMcS(context, Diagram.i0wY(), true);
                var renderer = new cyNs.RenderContext(wrap, false, false, evaluator);
                renderer.TextExporter = renderParent;
                renderer.iyND(rc == null);
                wrap.aFgQ(zoom);
                Diagram.t0wi(renderer, false);
                if (rc == null)
                {
                    context.Dispose();
                    return result;
                }
                // The deferred context is kept until KLZy replays it with RM1o and then clears it.
                deferredContext = (oM1j.fM1T)context;
                return null;
            }
            finally
            {
                if (trap != null)
                    trap.Dispose();
            }
        }

        /// <summary>
        /// Applies the preview interaction state and the repeater data of the referred page for one
        /// render, and returns a disposable that undoes it all. Returns null when overrides are
        /// already active, so nested renders reuse the outer overrides instead of stacking them.
        /// </summary>
        protected IDisposable GetPreviewOverridesIfPossible(IxEvaluator evaluator)
        {
            if (previewOverridesActive)
                return null;
            previewOverridesActive = true;

            IDisposable renderTrap = EnterPreviewRendering(evaluator);
            if (renderTrap == null)
                return renderTrap;
            if (Diagram == null)
                return renderTrap;

            // Global variables are overridden under this element's own overrideId, so the Disable
            // call in the teardown removes only the values pushed here.
            uCEn().GlobalVariableSet.OnFullReevaluated(new BUW.DUD(Quaratia.Utils.OverridableAction.Override, overrideId, false, true));
            var onStates = LoadSelectedStates();
            IDisposable pathTrap = AVSI.pVSV.mVS1("");
            pan.TVSQ(new KVZ4.bVZ5(Quaratia.Utils.OverridableAction.Override, overrideId, false, true), null);
            // Build C's page keeps no overridable style of its own, so the page trap overrides its
            // diagram's objects and disables them again on dispose (build A: the page's TrapOverrides).
            yFn.SFf trappedPage = ReferredPage;
            trappedPage.Diagram.kTz5(new BUW.DUD(Quaratia.Utils.OverridableAction.Override, overrideId, true, true));
            IDisposable pageTrap = new RUk.lUN(() => trappedPage.Diagram.kTz5(new BUW.DUD(Quaratia.Utils.OverridableAction.Disable, overrideId, true, true)));
            IEnumerable<IDisposable> repeaterTraps = eVaz.mVap.DVkI<IDisposable>(PushRepeaterOverrides(evaluator, onStates));
            // Evaluates the preview map's load cases against the referred diagram with the
            // overrides in place, so the snapshot shows the page after its load interactions.
            evaluator.E1gX(Diagram, PreviewMap.M0qN(), null, 0, -1, false, false, false, this, true, true);

            // Teardown runs in roughly the reverse order of setup. Repeater traps come before the
            // global variables, and the page and path traps come before pan.
            // previewOverridesActive is cleared before the states are reloaded so they are read
            // without overrides.
            return new RUk.lUN(new Lg5.Ogg(() =>
            {
                evaluator.Finish();
                eVaz.mVap.VVkz<IDisposable>(repeaterTraps);
                uCEn().GlobalVariableSet.OnFullReevaluated(new BUW.DUD(Quaratia.Utils.OverridableAction.Disable, overrideId, true, true));

                pageTrap.Dispose();
                pathTrap.Dispose();
                pan.TVSQ(new KVZ4.bVZ5(Quaratia.Utils.OverridableAction.Disable, overrideId, true, true), null);
                previewOverridesActive = false;
                LoadSelectedStates();
            }), renderTrap);
        }

        /// <summary>
        /// Clears the image when the reference is missing or circular. Otherwise it rebuilds the
        /// image, which stays empty on the deferred path because only the command list is produced
        /// there.
        /// </summary>
        private void UpdateDisplay(oM1j.fM1T renderContext)
        {
            if (IsNullOrBadScreenshot || ReferredPage == null)
            {
                Image = default(SOWk.CacheableImageSource);
                return;
            }
            EAkj.xAkT surface = CreateCachedImage(ScaleToFit, 1, renderContext);
            try
            {
                if (renderContext == null)
                    Image = VUyP.qUy6.YUyp(surface, "", -1d, true);
            }
            finally
            {
                if (surface != null)
                    surface.Dispose();
            }
        }
    }
}
