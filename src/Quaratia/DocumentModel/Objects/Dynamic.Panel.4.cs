using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Utils;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using PanelDiagram = global::yYd.cYx;
using Localizer = global::Quaratia.Localization.Localizer;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using UpdateInfo = global::Qwt.awv;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of DynamicPanel that wait on pieces the tree lacks; out of build until those
    /// exist (moved from Dynamic.Panel.2.cs):
    /// - base members that build C's oJ2 (and its base pxsC.gxsT) does not have: OnPostImport,
    ///   Activate, RenderedSize, UnloadRecursively, ReloadRecursively, InspectorLoad,
    ///   ReplacePackageId, ApplyEdit (and the EditContext type);
    /// - members of the panel state diagram yYd.cYx: RefreshLayout, GetPinnedObjects,
    ///   GetFixedDimensionObjects, GetConstrainedObjects, BeginRender, RenderHighlights,
    ///   GetClipRegions (cYx's GetShapes and GetOutlineGeometry are build B's G9z.BgF2 and LgFj);
    /// - RenderContext.GetRenderMode and BoxRenderer (Render).
    /// Joined to C: the readable GetAccumulatedRect(footnote) is oJ2.InvalidRect (build B's
    /// panel state diagram G9z.InvalidRect(footnote) unions its objects' InvalidRect(footnote) as
    /// the readable one unions GetAccumulatedRect; cYx.InvalidRect is that body of B's); the
    /// state diagram's IncludesHiddenObjects is all-states mode (cYx.p0gZ; the readable "showing
    /// hidden objects" flag is declared nowhere); the dynamic panel mask is
    /// drawn as the master mask ReferenceDiagramObject.qy6C draws its own (JCyH with a pen of the
    /// theme's DynamicPanelColor, evEr); Color.Transparent() is NxAU.Lmoe();
    /// ObjectHelper.GetOwnerState is RFO.SF0.X0xG (the owner package as yFn.SFf) and its
    /// GetViewportSize SFf.m0iB (the current adaptive view's size, else the page size). The
    /// readable SetPanelStates was a duplicate of ApplyNewValues in Dynamic.Panel.cs (build C's
    /// form, which its callers use) and is left out.
    /// Bounds() and RefreshPanelDiagrams() only forward to members above.
    /// </summary>
    public partial class DynamicPanel
    {
        /// <summary>
        /// Resolves the references of all objects in the panel states after import.
        /// </summary>
        protected override void OnPostImport()
        {
            if (uCEn() != null)
            {
                // Nested objects of every non-null state diagram are flattened and their
                // references resolved. This happens only when the panel belongs to a document, and
                // before the layout refresh, so the layout sees the resolved targets.
                var references = PanelDiagrams
                    .Where(diagram => diagram != null)
                    .SelectMany(diagram => LJz.DiagramObjectExtensions.FlattenObjects(diagram.DiagramObjects, false, true, false, false, false, false, null))
                    .OfType<IContainsReference>();

                foreach (var reference in references)
                {
                    reference.ResolveReference();
                }

                // The layout is refreshed only when the owner diagram has a base diagram.
                if (M0TD().BaseDiagram != null)
                {
                    RefreshPanelDiagrams();
                }
            }
            base.OnPostImport();
        }

        /// <summary>
        /// Refreshes the layout of every panel diagram.
        /// </summary>
        public void RefreshPanelDiagrams()
        {
            foreach (var panelDiagram in PanelDiagrams)
            {
                panelDiagram.RefreshLayout();
            }
        }

        /// <summary>
        /// Activates all objects of the panel states, then this panel.
        /// </summary>
        public override void Activate()
        {
            foreach (var o in PanelDiagrams.SelectMany(PD => PD.DiagramObjects))
            {
                o.Activate();
            }
            base.Activate();
        }

        /// <summary>
        /// Gets the accumulated bounds of this panel and the objects it shows.
        /// </summary>
        public override Rect InvalidRect(bool footnote = true)
        {
            if (InAllStatesMode)
            {
                return CurrentPanelDiagram.InvalidRect(footnote);
            }

            // Content outside the panel is added to the bounds only when the panel fits to content
            // or the current diagram includes hidden objects. Objects count when they are placed
            // or have an unplaced override, and when they are visible unless hidden objects are
            // included.
            if ((CurrentPanelIndex >= 0 && CurrentPanelIndex < m_PanelStates.Count) && (FitToContent || CurrentPanelDiagram.p0gZ()))
            {
                return DiagramObjects
                    .Where(x => (x.UnplacedOverride || x.Placed) && (CurrentPanelDiagram.p0gZ() || x.Visible))
                    .Aggregate(base.InvalidRect(footnote), (current, diagramObj) => exQj.dxQC.Em6r(current, diagramObj.InvalidRect(footnote), true));
            }

            return base.InvalidRect(footnote);
        }

        /// <summary>
        /// Gets the bounds of the panel without footnotes.
        /// </summary>
        public Rect Bounds()
        {
            return InvalidRect(false);
        }

        /// <summary>
        /// Gets the shapes of this panel, enlarged by the outer shadow when requested.
        /// </summary>
        protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool shadow, bool includeStyles, bool includeText, bool includeBehavior, bool ignoreFixedPosition)
        {
            // A fixed panel has no shapes unless the fixed position is ignored.
            if (ignoreFixedPosition || !IsFixed)
            {
                // A fixed-size panel uses its own box, enlarged for the outer shadow. A
                // fit-to-content panel takes the shapes of the current diagram, without text or
                // behavior.
                if (!FitToContent)
                {
                    var outerShadow = ((yxda.Cxdq<Uxqk.uxqN>)CurrentPanelDiagram.HCcN().tmkA()).Value;
                    return base.EnclosingRectsInternal(shadow, includeStyles, includeText, includeBehavior, ignoreFixedPosition).Select(r => AdjustShapeForShadow(shadow, outerShadow, r));
                }
                return CurrentPanelDiagram.GetShapes(shadow, includeStyles, false, false, false);
            }

            return Enumerable.Empty<nxqb.IPointQuad>();
        }

        protected override Size RenderedSize(Size size)
        {
            if (FitToContent)
            {
                // A fit-to-content panel is always rendered at the size of state 0, whatever the
                // current state is, which matches the state that export draws.
                return GetFitSize(0, false, false, false, false, false, false);
            }
            return base.RenderedSize(size);
        }

        #region Object heirarchy operations

        /// <summary>
        /// Unloads this diagram object.
        /// </summary>
        protected internal override void UnloadRecursively()
        {
            base.UnloadRecursively();

            foreach (var o in AllPlacedObjects)
            {
                o.UnloadRecursively();
            }
        }

        /// <summary>
        /// Performs operations after reloading this diagram object.
        /// </summary>
        protected internal override void ReloadRecursively()
        {
            base.ReloadRecursively();

            foreach (var o in AllPlacedObjects)
            {
                o.ReloadRecursively();
            }
        }

        protected internal override void InspectorLoad()
        {
            base.InspectorLoad();

            foreach (var o in AllPlacedObjects)
            {
                o.InspectorLoad();
            }
        }
        #endregion

        /// <summary>
        /// Returns an enumeration of all pinned objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllPinnedObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.GetPinnedObjects());
            }
        }

        /// <summary>
        /// Returns an enumeration of all fixed dimension objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllFixedDimensionObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.GetFixedDimensionObjects());
            }
        }

        /// <summary>
        /// Returns an enumeration of all constrained objects in each state of this panel.
        /// </summary>
        public IEnumerable<YJv.oJ2> AllConstrainedObjects
        {
            get
            {
                return PanelDiagrams.SelectMany(p => p.GetConstrainedObjects());
            }
        }

        /// <summary>
        /// Renders the panel background, shadow, the current state and the scrollbars.
        /// </summary>
        public override void Render(RenderContext context)
        {
            // Export always renders state 0. The previous index is saved here and restored at the
            // end, so the editor's current state is unchanged after an export. Rendering is
            // invalidated on both switches so that cached output of the other state is not reused.
            int previousIndex = CurrentPanelIndex;

            if (context.w0uY() && previousIndex != 0)
            {
                CurrentPanelIndex = 0;
                u0hF(true, true);
            }

            var gfx = context.Document;
            Rect rect = Rect;
            var currentPanelDiagram = CurrentPanelDiagram;

            // An empty state is still drawn for exports and thumbnails, so that the panel keeps
            // its box there. In the live editor an empty state is skipped, and only the mask path
            // below may draw it.
            bool shouldDraw = !Wgh.zgc.IsEmpty(currentPanelDiagram.DiagramObjects) || context.w0uY() || context.T0uz();

            if (shouldDraw && (Visible || IsForcedVisible(context)))
            {
                // A panel with no states draws nothing of its own, not even the background. By
                // this point the current diagram has already been read above.
                if (m_PanelStates.Count == 0)
                {
                    return;
                }

                var style = currentPanelDiagram.HCcN();
                double borderWidth = style.dmkc().Value;

                using (exQj.dxQC.km68(gfx, default(Point), OverrideOpacity, double.NaN))
                {
                    Rect paddedRect = rect + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx);
                    var outline = CurrentPanelDiagram.GetOutlineGeometry(rect);
                    DrawOuterShadow(gfx, ((yxda.Cxdq<Uxqk.uxqN>)style.tmkA()).Value, outline, paddedRect);

                    var boxRenderer = BoxRenderer.Create(style, rect, borderWidth);
                    boxRenderer.Prepare();

                    var fill = context.CreateRenderOptions();
                    if (fill.MWvs.HasValue)
                    {
                        // The fill bounds come in absolute coordinates. They are shifted by this
                        // object's absolute offset so that gradients and images line up with the
                        // panel.
                        fill.MWvs = fill.MWvs.Value - OffsetToEditorDiagram(null);
                    }

                    boxRenderer.Render(fill, nxAg.NxAU.Lmoe().lm7n(1d), style.Rmkb().Value, null, false, true);

                    // The clip is replaced rather than intersected, so the saved state must be
                    // restored before the border is drawn. Otherwise the border would be cut by
                    // the content clip.
                    var savedState = gfx.Save();
                    // When the outline is shaped (rounded corners or a border), the content is
                    // clipped to the outline geometry. Otherwise it is clipped to the padded
                    // bounds, moved back into local space by the absolute offset.
                    if (HasShapedOutline(null))
                    {
                        gfx.UCx7(outline, Quaratia.Platform.Drawing.CombineMode.Replace);
                    }
                    else
                    {
                        gfx.UCx7(Bounds() + exQj.dxQC.jmrm(DYNAMIC_PANEL_PADDING, gfx) - OffsetToEditorDiagram(null), Quaratia.Platform.Drawing.CombineMode.Replace);
                    }

                    // The contents are drawn in panel-relative coordinates, so the target is moved
                    // to the panel origin first.
                    gfx.BCxN(rect.Location);
                    using (currentPanelDiagram.BeginRender(context.GetRenderMode()))
                    {
                        currentPanelDiagram.t0wi(context, false);
                    }
                    gfx.kCyG(savedState);

                    // The border is drawn in a second pass, after the contents. This keeps the
                    // border on top of the child objects instead of under them.
                    var border = y0Mw(rect, borderWidth, Quaratia.Platform.BoxModel.BorderBox, style.emkS().Value, LineStyle.Solid);
                    boxRenderer.Render(fill, border, style.Rmkb().Value, null, true, false);
                }

                RenderScrollbars(gfx, rect);
            }

            // This runs outside the visibility check above. A hidden panel that is not empty still
            // reaches RenderMaskedState, which draws the hidden-object mask when that is enabled.
            if (!Wgh.zgc.IsEmpty(currentPanelDiagram.DiagramObjects))
            {
                RenderMaskedState(context, rect, false);
            }

            base.Render(context);

            // This restores the state that was current before the export switch above. It runs
            // only when that switch happened: for an export with index 0 nothing was changed, so
            // nothing is restored.
            if (context.w0uY() && previousIndex != 0)
            {
                CurrentPanelIndex = previousIndex;
                u0hF(true, true);
            }
        }

        /// <summary>
        /// Renders the highlights of the current panel diagram.
        /// </summary>
        public void RenderHighlights(RenderContext context, Rect rect)
        {
            CurrentPanelDiagram.RenderHighlights(context, rect);
        }

        /// <summary>
        /// Gets an enumeration of rectangles describing the bounding box of clipping regions in order.
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="zoom"></param>
        public IEnumerable<Rect> GetClipRegions(Rect rect, double zoom)
        {
            return CurrentPanelDiagram.GetClipRegions(rect, zoom);
        }

        /// <summary>
        /// Renders the masks of this panel while it is hidden.
        /// </summary>
        public override void RenderInvisible(RenderContext context)
        {
            RenderMaskedState(context, Rect, true);
        }

        /// <summary>
        /// Draws the dynamic panel mask, or the hidden object mask when the panel is hidden.
        /// </summary>
        public void RenderMaskedState(RenderContext context, Rect rect, bool hidden = false)
        {
            if (!hidden && (Visible || IsForcedVisible(context)))
            {
                if (context.MaskDynamicPanels)
                {
                    context.U0uJ().JCyH(norratra.HtN.avcn().evEr().lm7n(1d), rect);
                }
            }
            else if (context.MaskHiddenObjects)
            {
                context.U0uJ().tCym(J0s1, rect + DYNAMIC_PANEL_PADDING);
            }

            if (a3j.f3C.kTEF)
            {
                // The debug overlay is drawn with a layer shifted by the negative location, so it
                // is placed in panel-relative space.
                using (exQj.dxQC.km68(context.Document, -Location, double.NaN, double.NaN))
                {
                    PaintBoxModel(context.Document);
                }
            }
        }

        /// <summary>
        /// Renders dynamic panel scrollbars.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="bounds">The bounds.</param>
        public void RenderScrollbars(Ix7j.jx7C gfx, Rect bounds)
        {
            var scrollbars = Scrollbars;

            if (PanelFunctions.None(scrollbars))
            {
                return;
            }

            // A fit-to-content panel draws no scrollbars, because its content is never larger than
            // the panel.
            if (FitToContent)
            {
                return;
            }

            bounds = bounds + DYNAMIC_PANEL_PADDING;
            int scrollbarWidth = AppRuntime.AppHost.Options.LCn2();
            int scrollbarHeight = AppRuntime.AppHost.Options.kCnR();
            var viewportSize = RFO.SF0.X0xG(this).m0iB();
            // When the owner state has a viewport height, full scrollbars are drawn. Otherwise
            // only a track and arrows stand in for them.
            bool hasViewport = viewportSize.Height > 0d;

            // vertical
            if (PanelFunctions.Vertical(scrollbars))
            {
                // With both scrollbars shown, the vertical bar stops one scrollbar height short of
                // the bottom, so the two bars do not overlap in the corner.
                int bottomOffset = PanelFunctions.Horizontal(scrollbars) ? scrollbarHeight : 0;
                var rect = new Rect(bounds.Right - scrollbarWidth, bounds.Y, (double)scrollbarWidth, bounds.Height - bottomOffset);

                if (hasViewport)
                {
                    RenderUtilities.DrawScrollbar(gfx, rect, false);
                }
                else
                {
                    RenderUtilities.DrawScrollTrack(gfx, rect, false, true);
                    rect.Height = scrollbarHeight;
                    RenderUtilities.DrawScrollArrow(gfx, rect, Direction.Up, false);
                    rect.Y = bounds.Bottom - bottomOffset - rect.Height;
                    RenderUtilities.DrawScrollArrow(gfx, rect, Direction.Down, false);
                }
            }

            // horizontal
            if (PanelFunctions.Horizontal(scrollbars))
            {
                int rightOffset = PanelFunctions.Vertical(scrollbars) ? scrollbarWidth : 0;
                var rect = new Rect(bounds.X, bounds.Bottom - scrollbarHeight, bounds.Width - rightOffset, (double)scrollbarHeight);

                if (hasViewport)
                {
                    RenderUtilities.DrawScrollbar(gfx, rect, true);
                    // This return ends the method after the horizontal bar. The white corner
                    // square below is drawn only when there is no viewport.
                    return;
                }

                RenderUtilities.DrawScrollTrack(gfx, rect, true, true);
                rect.Width = scrollbarWidth;
                RenderUtilities.DrawScrollArrow(gfx, rect, Direction.Left, false);
                rect.X = bounds.Right - rightOffset - rect.Width;
                RenderUtilities.DrawScrollArrow(gfx, rect, Direction.Right, false);

                // right corner rect
                if (PanelFunctions.Vertical(scrollbars))
                {
                    // At this point rect is the right arrow box, so rect.Right is the inner edge
                    // of the vertical bar. The square fills the corner below it.
                    gfx.tCym(new bxAi.MxAy(nxAg.NxAU.gmHA()), new Rect(rect.Right, rect.Top, (double)scrollbarWidth, (double)scrollbarHeight));
                }
            }
        }

        /// <summary>
        /// Replaces a package id in this panel and all its states.
        /// </summary>
        public override void ReplacePackageId(Guid oldId, Guid newId)
        {
            base.ReplacePackageId(oldId, newId);

            foreach (var state in m_PanelStates)
            {
                state.ReplacePackageId(oldId, newId);
            }
        }

        /// <summary>
        /// Applies the edit to this panel and the state of every panel diagram.
        /// </summary>
        public override void ApplyEdit(EditContext context, bool notify = true)
        {
            base.ApplyEdit(context, notify);

            foreach (var panelDiagram in PanelDiagrams)
            {
                panelDiagram.State.ApplyEdit(context);
            }
        }
    }
}
