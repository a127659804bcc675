/*
 * Draws an editor diagram view: widget outlines, selection and snap overlays, zones, the diagram's
 * background image, dynamic panel and repeater backgrounds, and the layer drawn when ShowGrid is
 * set. Two paint handlers pull a context from their event args: TMNs clears and paints the
 * background layers, and YMcL paints overlays, snap matches, zones and shapes that are not drawn
 * in the overlay. The background image uses shared state: LMNt builds the cached zywx, rMNh
 * computes the offsets aywR and Tywa, and yMcz reads all three when it draws. rMNh, iMNT and BMN0
 * share one early exit for an empty host size, hidden background styles, a null Diagram or fMXv.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// Returns the widget's rect in the editor diagram. A dynamic panel in all-states mode with
        /// a preview selection override instead returns that override's fitted bounding rect, and
        /// the caller's offset is not applied.
        /// </summary>
        private gxqi.Qxqy KMcX(YJv.oJ2 widget, global::Geometry.Vector2D offset)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = widget as Quaratia.DocumentModel.Objects.DynamicPanel;
            if (dynamicPanel != null && dynamicPanel.InAllStatesMode && dynamicPanel.PreviewSelectionDiagramOverride != null)
            {
                return dynamicPanel.PreviewSelectionDiagramOverride.FitBoundingRectInEditor();
            }
            // Offsets are summed: the widget's rect in its diagram, its offset into the editor
            // diagram, then the caller's extra offset.
            return widget.RectInDiagram + widget.OffsetToEditorDiagram(null) + offset;
        }

        /// <summary>
        /// Builds the outline from the KMcX bounds after MWMV(0). The rect is used as is unless
        /// Rotation is nonzero beyond a tolerance of 1e-05, in which case a rotated quad replaces
        /// it. The forced-visible flag is true only when j0yY() is false and ForceVisible is set.
        /// </summary>
        private void qMcA(Ix7j.jx7C context, YJv.oJ2 widget, bool isHighlighted, global::Geometry.Vector2D offset = default)
        {
            gxqi.Qxqy bounds = KMcX(widget, offset).MWMV(0);
            nxqb.IPointQuad outline = (nxqb.IPointQuad)bounds;
            if (!global::Shared.Numerics.NumberExtensions.IsZero(widget.Rotation, 1e-05))
            {
                outline = new SxqS.SxqM(bounds, widget.Rotation);
            }
            AMcj(context, outline, isHighlighted, widget.IsLocked, !widget.j0yY() && widget.ForceVisible, widget is Quaratia.DocumentModel.Objects.DynamicPanel, widget is Quaratia.DocumentModel.Objects.Repeater);
        }

        /// <summary>
        /// Picks the pen style in a fixed priority order. Locked wins in both branches, and the
        /// forced-visible style is only considered when not highlighted. Example: a highlighted,
        /// unlocked, forced-visible dynamic panel gets evEr, because the highlighted branch ignores
        /// isForcedVisible.
        /// </summary>
        private void AMcj(Ix7j.jx7C context, nxqb.IPointQuad outline, bool isHighlighted, bool isLocked, bool isForcedVisible, bool isDynamicPanel, bool isRepeater)
        {
            double halfPixelOffset = G2e.a2K.TvRF(Client.rCA5().BoxModel) ? 0.5 : 0.0;
            nxAg.NxAU style;
            if (isHighlighted)
            {
                if (isLocked)
                {
                    style = nxAg.NxAU.hmF7();
                }
                else if (isDynamicPanel)
                {
                    style = norratra.HtN.avcn().evEr();
                }
                else if (isRepeater)
                {
                    style = norratra.HtN.avcn().dvIi();
                }
                else
                {
                    style = norratra.HtN.avcn().lvEF();
                }
            }
            else
            {
                if (isLocked)
                {
                    style = nxAg.NxAU.hmF7();
                }
                else if (isForcedVisible)
                {
                    style = norratra.HtN.avcn().uvEc();
                }
                else if (isDynamicPanel)
                {
                    style = norratra.HtN.avcn().evEr();
                }
                else if (isRepeater)
                {
                    style = norratra.HtN.avcn().dvIi();
                }
                else
                {
                    style = norratra.HtN.avcn().EvE9();
                }
            }
            // Works from the outline's bounding rect, converted through Cmr0 for this context,
            // rather than from its corner points.
            gxqi.Qxqy bounds = exQj.dxQC.Cmr0(outline.RCh7(), context);
            gxqi.Qxqy adjustedBounds = bounds.lWMF(false) - halfPixelOffset;
            nxqb.IPointQuad shape = (nxqb.IPointQuad)adjustedBounds;
            // Rotated outlines are rebuilt as a rotated quad from the adjusted bounds and the
            // outline's aChq and kChT, then passed through InternalDisplaceSizingRectangle with
            // 0.0 and a Rectangle shape.
            if (!global::Shared.Numerics.NumberExtensions.IsZero(outline.Rotation, 1e-05))
            {
                shape = Quaratia.DocumentModel.Objects.VectorShape.InternalDisplaceSizingRectangle(0.0, Client.rCA5().BoxModel, new SxqS.SxqM(adjustedBounds, outline.aChq(), outline.kChT()), Quaratia.Platform.Shape.Rectangle);
            }
            using (EnterContext(context, false))
            {
                // Highlighted outlines are drawn 1.5 wide, all others 1.0.
                global::Strokes.StrokePen editorOutline = new global::Strokes.StrokePen(style, isHighlighted ? 1.5 : 1.0);
                // Five points in corner order, with the first repeated at the end so the path
                // returns to its start before ClosePath.
                rxAc.PathData fillPath = new rxAc.PathData(new global::Geometry.Vector2D[]
                {
                    shape.wChI(),
                    shape.dCh9(),
                    shape.QChL(),
                    shape.LChf(),
                    shape.wChI()
                });
                fillPath.ClosePath();
                context.tCyd(editorOutline, fillPath);
            }
        }

        /// <summary>
        /// The selection bounds start as BWy2 and are replaced by the first branch that applies. An
        /// overlay-drawing selection (option B or selected, both requiring Uyha) takes AMjF, option
        /// A takes the sizing rect of AMpW().OykG, and BytX takes the selection's g0W5.
        /// </summary>
        private void YMcL(object sender, rvy.pvb args)
        {
            Ix7j.jx7C context = args.uvkq();
            gxqi.Qxqy selectionBounds = gxqi.Qxqy.BWy2;
            if ((GetOptionB() || IsSelected()) && Uyha)
            {
                using (EnterContext(context, true))
                {
                    DrawOverlay(context);
                }
                selectionBounds = AMjF();
            }
            else if (GetOptionA())
            {
                vMSF(context);
                selectionBounds = LJz.DiagramObjectExtensions.SizingRectInEditorDiagram(AMpW().OykG).BoundingRect;
            }
            else if (BytX)
            {
                selectionBounds = Selection.g0W5();
            }
            // Snap matches are drawn only when LWyC is false for the chosen bounds.
            if (!selectionBounds.LWyC())
            {
                using (EnterContext(context, true))
                {
                    DrawSnapMatches(context, selectionBounds);
                }
            }
            SortedDictionary<int, List<LSO.Zone>> sortedDictionary = new SortedDictionary<int, List<LSO.Zone>>();
            if (jSk.DiagramModeExtMethods.pygw(cMjt()))
            {
                using (EnterContext(context, true))
                {
                    eMNf(context, sortedDictionary);
                }
            }
            // A fresh dictionary is used here, so the zones rendered below are only those AMNn
            // adds for each enabled mode.
            sortedDictionary = new SortedDictionary<int, List<LSO.Zone>>();
            foreach (cSr.DiagramMode item in GS2.ZoneExtensions.Enabled(oyw2))
            {
                AMNn(sortedDictionary, item, context);
            }
            // Zones are visited in ascending integer key order of the sorted dictionary, with only
            // the visible ones rendered.
            foreach (LSO.Zone item2 in GS2.ZoneExtensions.Visible(sortedDictionary))
            {
                item2.Render(context);
            }
            // Inside a km68 scope scaled by GMrN() times BMAA(), shapes whose DrawInOverlay is
            // false are passed to OsFb with the viewport converted through WWyQ.
            using (exQj.dxQC.km68(args.uvkq(), GMrN() * BMAA(), double.NaN, double.NaN))
            {
                IEnumerable<GnV.JnP> overlays = mywd.rs7e().Where((GnV.JnP overlay) => !overlay.Shape.DrawInOverlay);
                Ix7j.jx7C overlayContext = args.uvkq();
                gxqi.Qxqy viewport = mywd.Bounds;
                fnN.xn3.OsFb(overlays, overlayContext, viewport.WWyQ());
            }
        }

        /// <summary>
        /// Draws the diagram's background image and returns early when styles are hidden, there is
        /// no Diagram, FMzQ holds, or the image is empty. When jvxE is false for the Cmk8 value, it
        /// draws the cached zywx, building it through LMNt if needed, using source and target rects
        /// derived from the clip bounds, the scale BMAA and the aywR offset. Otherwise the image is
        /// drawn directly into the rect from fMNw.
        /// </summary>
        private void yMcz(Ix7j.jx7C context)
        {
            if (!ShowBackgroundStyles || Diagram == null || FMzQ())
            {
                return;
            }
            IxxO.hxx0 background = Diagram.F0tO();
            if (background == null || background.Image.IsEmpty())
            {
                return;
            }
            BmV.ImageAsset image = background.Image;
            using (EnterContext(context, true))
            {
                if (!G2e.a2K.jvxE(background.Cmk8().Value))
                {
                    if (zywx == null)
                    {
                        LMNt();
                    }
                    if (Diagram is OYs.oFz panelState)
                    {
                        // For a panel state diagram, the context is shifted by the negated
                        // document location of PCYZ() before the clip bounds are read.
                        context.BCxN(-panelState.PCYZ().GetLocationInDocument());
                    }
                    gxqi.Qxqy clipBounds = context.dCyR();
                    global::Quaratia.SizeD imageOffset = aywR.ToSize();
                    gxqi.Qxqy sourceBounds = clipBounds / BMAA() - imageOffset;
                    gxqi.Qxqy targetBounds = clipBounds - imageOffset / BMAA();
                    context.BCxN(aywR / BMAA());
                    XxQT.oxQG options = default(XxQT.oxQG);
                    options.zm6D = kxTj.XxTC.Default;
                    options.sm6o = background.Cmk8().Value;
                    options.ym67 = image.Size;
                    exQj.dxQC.rmro(context, zywx, sourceBounds, targetBounds, options);
                }
                else
                {
                    gxqi.Qxqy imageBounds = exQj.dxQC.AmrC<Rxx1.cxx5>(fMNw(background), background, image.Size);
                    image.Draw(FMNO(context), imageBounds, 1.0, false);
                }
            }
        }

        /// <summary>
        /// Starts from the OMpT bounds divided by BMAA. With a positive EMNW height, it returns a
        /// rect of that size whose Y is the bounds' Y clamped to at least zero: Y of -15 gives 0, Y
        /// of 12 gives 12.
        /// </summary>
        private gxqi.Qxqy fMNw(IxxO.hxx0 background)
        {
            gxqi.Qxqy bounds = OMpT().ss2q() / BMAA();
            global::Quaratia.SizeD imageSize = EMNW();
            if (imageSize.Height > 0.0)
            {
                double top = Math.Max(bounds.Y, 0.0);
                bounds = imageSize.ToRect();
                bounds.Y = top;
                return bounds;
            }
            // Left is 0 when qmkI is Center, else the bounds' X clamped to at most zero: X of -30
            // gives -30, X of 40 gives 0. The top offset is clamped the same way.
            double left = background.qmkI().Value == Quaratia.Platform.LayoutAlignment.Center ? 0.0 : Math.Min(bounds.X, 0.0);
            double topOffset = Math.Min(bounds.Y, 0.0);
            bounds = bounds + new gxqi.Qxqy(-left, -topOffset, left, topOffset);
            return bounds;
        }

        /// <summary>
        /// Clears zywx first so that a null Diagram leaves no stale cache. yMcz rebuilds it only
        /// while it is null.
        /// </summary>
        private void LMNt()
        {
            zywx = null;
            if (Diagram == null)
            {
                return;
            }
            IxxO.hxx0 background = Diagram.F0tO();
            zywx = exQj.dxQC.WmrD<Rxx1.cxx5>(background, Diagram.i0wY(), IsOwnerEnabled());
        }

        /// <summary>
        /// Recomputes the background offsets that yMcz reads. When jvxE is true for the Cmk8 value,
        /// both offsets are zeroed and AMSw(null) is called instead.
        /// </summary>
        private void rMNh()
        {
            global::Quaratia.SizeD hostSize = mywd.Host.SCGZ();
            if (hostSize.IsEmpty() || !ShowBackgroundStyles || Diagram == null || fMXv())
            {
                return;
            }
            IxxO.hxx0 background = Diagram.F0tO();
            if (background == null)
            {
                return;
            }
            BmV.ImageAsset image = background.Image;
            if (image.IsEmpty())
            {
                return;
            }
            if (G2e.a2K.jvxE(background.Cmk8().Value))
            {
                aywR = global::Geometry.Vector2D.Zero;
                Tywa = global::Geometry.Vector2D.Zero;
                AMSw(null);
                return;
            }
            gxqi.Qxqy rect = fMNw(background);
            // When the vertical alignment is at its default, the rect origin is clamped to at most zero so the image
            // never starts right of or below the canvas origin.
            if (background.umk7().Value.Vertical == default)
            {
                rect.X = Math.Min(rect.X, 0.0);
                rect.Y = Math.Min(rect.Y, 0.0);
            }
            // The rect is scaled back up by BMAA before Dmrd. Tywa is the returned offset plus the
            // relative position, so an offset of (5, 0) and a position of (100, 40) give (105,
            // 40).
            global::Geometry.Vector2D imageOffset = exQj.dxQC.Dmrd<Rxx1.cxx5>(background, rect * BMAA(), true, BMAA(), out global::Geometry.Vector2D relativePosition);
            aywR = imageOffset;
            Tywa = relativePosition + imageOffset;
        }

        /// <summary>
        /// Every property change event recomputes the offsets, whichever PName it carries.
        /// </summary>
        private void FMNM(object sender, uv8.Tvu<Quaratia.Constants.PName> args)
        {
            rMNh();
        }

        /// <summary>
        /// Only panel diagrams are painted here. Drawing is skipped only when the fill is missing
        /// or transparent and the image is also empty, so either one alone is enough to paint.
        /// </summary>
        private void lMNy(Ix7j.jx7C context)
        {
            if (!ShowBackgroundStyles)
            {
                return;
            }
            if (Diagram is yYd.cYx panelDiagram)
            {
                IxxO.hxx0 background = panelDiagram.y0wn();
                hxuX.Dxup fill = background.omkZ().Value as hxuX.Dxup;
                BmV.ImageAsset image = background.Rmkb().Value;
                if (fill == null || fill.IsTransparent)
                {
                    if (image.IsEmpty())
                    {
                        return;
                    }
                }
                Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = panelDiagram.j0gK();
                Ix7j.jx7C panelContext = FMNO(context);
                using (EnterContext(panelContext, true))
                {
                    gxqi.Qxqy rect;
                    // FitToContent panels use the scaled view bounds; others use the panel's own
                    // rect through WWyQ.
                    if (dynamicPanel.FitToContent)
                    {
                        rect = OMpT().ss2q() / BMAA();
                    }
                    else
                    {
                        rect = ((YJv.oJ2)dynamicPanel).Rect.WWyQ();
                    }
                    dynamicPanel.RenderBackground(panelContext, rect, panelDiagram);
                }
            }
        }

        /// <summary>
        /// Calls AMSw(null) only for a panel diagram with a non-empty image whose Cmk8 value
        /// satisfies jvxE; every other case returns without effect.
        /// </summary>
        private void iMNT()
        {
            global::Quaratia.SizeD hostSize = mywd.Host.SCGZ();
            if (hostSize.IsEmpty() || !ShowBackgroundStyles || Diagram == null || fMXv())
            {
                return;
            }
            if (!(Diagram is yYd.cYx panelDiagram))
            {
                return;
            }
            IxxO.hxx0 background = panelDiagram.y0wn();
            BmV.ImageAsset image = background.Rmkb().Value;
            if (image.IsEmpty())
            {
                return;
            }
            if (G2e.a2K.jvxE(background.Cmk8().Value))
            {
                AMSw(null);
            }
        }

        /// <summary>
        /// Calls AMSw(null) when the F0tO image has a stream. Otherwise only panel diagrams fall
        /// back to the aCcJ image, which must have a stream, and the call is skipped when Near
        /// holds for both the Horizontal and Vertical parts of its umk7 value.
        /// </summary>
        private void BMN0()
        {
            global::Quaratia.SizeD hostSize = mywd.Host.SCGZ();
            if (hostSize.IsEmpty() || !ShowBackgroundStyles || Diagram == null || fMXv())
            {
                return;
            }
            BmV.ImageAsset image = Diagram.F0tO().Rmkb().Value;
            if (!image.HasStream())
            {
                if (!(Diagram is yYd.cYx))
                {
                    return;
                }
                image = Diagram.aCcJ().Rmkb().Value;
                if (!image.HasStream())
                {
                    return;
                }
                if (G2e.a2K.Near(Diagram.aCcJ().umk7().Value.Horizontal) && G2e.a2K.Near(Diagram.aCcJ().umk7().Value.Vertical))
                {
                    return;
                }
            }
            AMSw(null);
        }

        /// <summary>
        /// Only repeater diagrams are painted, using the OMpT bounds divided by BMAA.
        /// </summary>
        private void dMNv(Ix7j.jx7C context)
        {
            if (!ShowBackgroundStyles)
            {
                return;
            }
            if (Diagram is zYA.yYH repeaterDiagram)
            {
                Ix7j.jx7C repeaterContext = FMNO(context);
                using (EnterContext(repeaterContext, true))
                {
                    repeaterDiagram.Repeater.PaintBackground(repeaterContext, OMpT().ss2q() / BMAA(), true, true);
                }
            }
        }

        /// <summary>
        /// True only when FMzQ holds and BMAA is at least 0.45: a scale of 0.5 gives true, 0.4
        /// gives false.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private bool tMrH()
        {
            if (!FMzQ())
            {
                return false;
            }
            return BMAA() >= 0.45;
        }

        /// <summary>
        /// Paints in a fixed order: clear with MMNB, EMNm, then stop if mMzW holds. After that come
        /// the background image, then either MMNa or, failing that, the ShowGrid layer (never
        /// both), and finally vMND when bytd is set.
        /// </summary>
        private void TMNs(object sender, rvy.pvb args)
        {
            Ix7j.jx7C context = args.uvkq();
            context.Clear(MMNB());
            EMNm(context, true);
            if (mMzW())
            {
                return;
            }
            yMcz(context);
            if (tMrH())
            {
                MMNa(context);
            }
            else if (ShowGrid)
            {
                AMNR(context);
            }
            if (bytd)
            {
                using (EnterContext(context, true))
                {
                    vMND(context);
                }
            }
        }
    }
}
