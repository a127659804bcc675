/*
 * Paints the editor's container decorations and gathers typed zones into level-keyed path lists.
 * JMNF is the entry point. After its guards it may save and adjust the context, then outlines the
 * other dynamic panels, then the current panel or the repeater markers. It can pass a union of fit
 * areas to IMSm, outlines a current layer and finally restores the context. Every rectangle comes
 * from kMNH, which converts each kind of container into scaled editor space, and QMN7 strokes any
 * chosen set of sides. OMNV and the zone helpers feeding uMNS do separate work: a brightness value
 * and the per-type zone collection.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Data;
using Position = Quaratia.Platform.Position;
using IContext = global::Ix7j.jx7C;
using Path = global::LSO.Zone;
using Rect = global::gxqi.Qxqy;
using Node = global::Strokes.StrokePen;
using PageDiag = global::yYd.cYx;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /***************************************************/
        // Detail Methods

        /// <summary>
        /// Outlines the open layer's bounds on all sides, half a pixel outside (build B's twin is
        /// sQP.HQ4.nGV7).
        /// </summary>
        private void IMNo(IContext context, Rect rect)
        {
            // The pen is built on each call from norratra.HtN.avcn(), with width 1, and every side
            // is stroked because Position.All is passed.
            QMN7(context, rect, new Node(norratra.HtN.avcn().PrimaryBorderColor, 1.0), -0.5, Position.All);
        }

        /// <summary>
        /// Adds dashed markers to the repeater's template rect, on the left and top sides only,
        /// when a placed object has a negative X or Y or the editor rect starts left of or above
        /// the template. Right and bottom are never marked here.
        /// </summary>
        private void WMN8(IContext context, Repeater repeater)
        {
            // Without kywA the editor rect is Rect.rWyH, and outsideItem is computed only when the
            // editor rect is not empty.
            var editorRect = kywA ? nMj9() * BMAA() : Rect.rWyH;
            var objectsRect = LJz.DiagramObjectExtensions.BoundingRect(repeater.PlacedObjects, false, false, false, false, true);
            // Only X and Y are tested, so an object reaching past the right or bottom of the
            // template does not trigger markers.
            var negativePosition = objectsRect.X < 0.0 || objectsRect.Y < 0.0;
            var itemRect = Rect.rWyH;
            var outsideItem = false;
            if (!editorRect.IsEmpty(false))
            {
                itemRect = kMNH(repeater);
                outsideItem = editorRect.X < itemRect.X || editorRect.Y < itemRect.Y;
            }
            if (!negativePosition && !outsideItem)
            {
                return;
            }
            // When itemRect tests empty, kMNH(repeater) is called now; otherwise the rect from the
            // editor-rect branch is reused.
            var markerRect = itemRect.IsEmpty(false) ? kMNH(repeater) : itemRect;
            // The dash pattern is 2 units on and 5 units off at width 1. The 0.5 offset passed to
            // QMN7 shrinks the outline by half a pixel on every side, unlike the -0.5 used for the
            // fit outline in tMNd, which grows it.
            var node = new Node(norratra.HtN.avcn().dvIi(), 1.0, Quaratia.Platform.AxDashStyle.Custom);
            node.fmSM(new[]
            {
                2.0,
                5.0
            });
            node.GmSR = 0.5;
            var position = Position.None;
            // && binds tighter than ||, so a negative object X marks the left side on its own,
            // while the editor comparison counts only when outsideItem is true. Example: objects
            // at X = -10 and Y = 5 with outsideItem false give Left only.
            if (objectsRect.X < 0.0 || outsideItem && editorRect.Left < markerRect.Left)
            {
                position |= Position.Left;
            }
            if (objectsRect.Y < 0.0 || outsideItem && editorRect.Top < markerRect.Top)
            {
                position |= Position.Top;
            }
            QMN7(context, markerRect, node, 0.5, position);
        }

        private void tMNd(IContext context, PageDiag diagram, bool isCurrent)
        {
            // Only the active diagram gets an editor rect, and only while kywA or IsHighlighted()
            // holds; other diagrams get Rect.rWyH, which decides whether the outside test below
            // runs.
            var editorRect = GetActiveDiagram() == diagram && (kywA || IsHighlighted()) ? nMj9() * BMAA() : Rect.rWyH;
            if (!FMzQ() || zMzx() != GetOpenDynamicPanel())
            {
                var fitColor = isCurrent ? norratra.HtN.avcn().kvEX() : norratra.HtN.avcn().evEj();
                var fitNode = new Node(fitColor, 1.0);
                // The fit outline is the union of the diagram's fit rect and the editor rect. It
                // is skipped only when FMzQ() holds and zMzx() equals GetOpenDynamicPanel().
                QMN7(context, exQj.dxQC.Em6r(kMNH(diagram, true), editorRect, true), fitNode, -0.5, Position.All);
            }
            // The code below maps Item1 to the left, Item2 to the top, Item3 to the right and
            // Item4 to the bottom side.
            var fitEdges = diagram.J0gu();
            var outside = false;
            var diagramRect = Rect.rWyH;
            if (!editorRect.IsEmpty(false))
            {
                diagramRect = kMNH(diagram);
                outside = !diagramRect.qWMp(editorRect);
            }
            if (!fitEdges.Item1 && !fitEdges.Item2 && !fitEdges.Item3 && !fitEdges.Item4 && !outside)
            {
                return;
            }
            var markerRect = diagramRect.IsEmpty(false) ? kMNH(diagram) : diagramRect;
            var node = new Node(norratra.HtN.avcn().evEr(), 1.0, Quaratia.Platform.AxDashStyle.Custom);
            node.fmSM(new[]
            {
                2.0,
                5.0
            });
            node.GmSR = 0.5;
            var position = Position.None;
            if (fitEdges.Item1 || outside && editorRect.Left < markerRect.Left)
            {
                position |= Position.Left;
            }
            if (fitEdges.Item2 || outside && editorRect.Top < markerRect.Top)
            {
                position |= Position.Top;
            }
            // A flag alone always sets its side. Editor overflow, however, marks the right and
            // bottom only when j0gK().FitToContent is false. Example: with no flags set, an editor
            // rect past the right edge of a fit-to-content diagram adds no Right marker.
            if (fitEdges.Item3 || outside && !diagram.j0gK().FitToContent && editorRect.Right > markerRect.Right)
            {
                position |= Position.Right;
            }
            if (fitEdges.Item4 || outside && !diagram.j0gK().FitToContent && editorRect.Bottom > markerRect.Bottom)
            {
                position |= Position.Bottom;
            }
            QMN7(context, markerRect, node, 0.5, position);
        }

        /// <summary>
        /// Returns the scaled editor rect of the container being edited. That is the open dynamic
        /// panel's current diagram when zMzx() is that panel, otherwise the open container widget.
        /// fitRect selects the fit variant in kMNH.
        /// </summary>
        public Rect RMN9(bool fitRect = false)
        {
            IEditContainer editContainer;
            if (GetOpenDynamicPanel() != null && zMzx() == GetOpenDynamicPanel())
            {
                editContainer = GetOpenDynamicPanel().CurrentPanelDiagram;
            }
            else
            {
                // The direct cast throws InvalidCastException if the widget is not an
                // IEditContainer.
                editContainer = (IEditContainer) GetOpenContainerWidget();
            }
            return kMNH(editContainer, fitRect);
        }

        /// <summary>
        /// The type tests run in the order Repeater, PageDiag, DynamicPanel, Layer, and the first
        /// match wins. Any other container keeps Rect.rWyH, and a Layer ignores fitRect. Each
        /// branch adds OffsetToEditorDiagram(Diagram) before multiplying by BMAA(), so the offset
        /// is scaled together with the bounds.
        /// </summary>
        private Rect kMNH(IEditContainer container, bool fitRect = false)
        {
            var result = Rect.rWyH;
            var repeater = container as Repeater;
            if (repeater != null)
            {
                if (!fitRect)
                {
                    var bounds = repeater.GetItemTemplateBounds();
                    result = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
                else
                {
                    var converter = global::Quaratia.SizeD.Ten;
                    // The repeater's fit rect is widened to include its location, converted
                    // through global::Quaratia.SizeD.Ten, so the outline always covers the origin.
                    var bounds = repeater.GetContentBounds();
                    result = exQj.dxQC.Em6r(converter.ToRect(((YJv.oJ2)repeater).Location), new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height), true);
                }
                return (result + container.OffsetToEditorDiagram(Diagram)) * BMAA();
            }
            var pageDiag = container as PageDiag;
            if (pageDiag != null)
            {
                if (!fitRect)
                {
                    result = pageDiag.Y0gO();
                }
                else
                {
                    result = pageDiag.j0gx();
                }
                return (result + container.OffsetToEditorDiagram(Diagram)) * BMAA();
            }
            var dynamicPanel = container as DynamicPanel;
            if (dynamicPanel != null)
            {
                if (!fitRect)
                {
                    result = dynamicPanel.BoundingRect;
                }
                else
                {
                    // A dynamic panel's fit rect comes from its current panel diagram, while its
                    // plain rect is the panel's own BoundingRect.
                    result = dynamicPanel.CurrentPanelDiagram.j0gx();
                }
                return (result + container.OffsetToEditorDiagram(Diagram)) * BMAA();
            }
            var layer = container as Layer;
            if (layer != null)
            {
                result = layer.BoundingRect;
            }
            return (result + container.OffsetToEditorDiagram(Diagram)) * BMAA();
        }

        /// <summary>
        /// Outlines the rect on the given sides (build A's twin is Lc1K.MoreVisualDecorators
        /// DrawBorderWithPosition, build B's sQP.HQ4.HGVj). The rect is taken into page units and
        /// shrunk by inset: -0.5 puts a solid outline half a pixel outside, 0.5 the dashed markers
        /// inside.
        /// </summary>
        private void QMN7(IContext context, Rect rect, Node pen, double inset, Position position = Position.All)
        {
            // An empty rect still gets a visible 100 by 100 outline at its location.
            if (rect.Size.IsEmpty())
            {
                rect = new Rect(rect.Location, new global::Quaratia.SizeD(100.0, 100.0));
            }
            // The four corners are read once from the inset outline and shared by every branch
            // below, so all segments drawn in one call meet at the same points.
            var outline = exQj.dxQC.Cmr0(rect, context).lWMF(false) - inset;
            var topLeft = outline[Position.TopLeft];
            var topRight = outline[Position.TopRight];
            var bottomRight = outline[Position.BottomRight];
            var bottomLeft = outline[Position.BottomLeft];
            // The using block ends the EnterContext scope even if a draw call throws.
            using (EnterContext(context, false))
            {
                // FillHorizontal and FillVertical draw two separate lines, never joined at a corner.
                if (position == Position.FillHorizontal)
                {
                    // FillHorizontal strokes the left and right sides, while FillVertical strokes
                    // the top and bottom sides.
                    context.tCyd(pen, new rxAc.PathData(topLeft, bottomLeft));
                    context.tCyd(pen, new rxAc.PathData(topRight, bottomRight));
                }
                else if (position == Position.FillVertical)
                {
                    context.tCyd(pen, new rxAc.PathData(topLeft, topRight));
                    context.tCyd(pen, new rxAc.PathData(bottomLeft, bottomRight));
                }
                else if (!G2e.a2K.HvxU(position))
                {
                    // Each open path starts just after its missing side, so the remaining sides
                    // join into one unbroken line.
                    var path = new rxAc.PathData(null, BoxModel.BorderBox);
                    // HvxU guards the bottomLeft-to-topLeft segment, Rvx6 topLeft-to-topRight,
                    // ivxp topRight-to-bottomRight and HvxA bottomRight-to-bottomLeft. The first
                    // of these tests that fails, in that order, picks the branch and so the point
                    // where the open path begins.
                    if (G2e.a2K.Rvx6(position))
                        path.AddLine(topLeft, topRight);
                    if (G2e.a2K.ivxp(position))
                        path.AddLine(topRight, bottomRight);
                    if (G2e.a2K.HvxA(position))
                        path.AddLine(bottomRight, bottomLeft);
                    context.tCyd(pen, path);
                }
                else if (!G2e.a2K.Rvx6(position))
                {
                    var path = new rxAc.PathData(null, BoxModel.BorderBox);
                    if (G2e.a2K.ivxp(position))
                        path.AddLine(topRight, bottomRight);
                    if (G2e.a2K.HvxA(position))
                        path.AddLine(bottomRight, bottomLeft);
                    if (G2e.a2K.HvxU(position))
                        path.AddLine(bottomLeft, topLeft);
                    context.tCyd(pen, path);
                }
                else if (!G2e.a2K.ivxp(position))
                {
                    // Example: when HvxU and Rvx6 pass but ivxp and HvxA fail, this branch adds
                    // only bottomLeft to topLeft to topRight, an L-shaped path.
                    var path = new rxAc.PathData(null, BoxModel.BorderBox);
                    if (G2e.a2K.HvxA(position))
                        path.AddLine(bottomRight, bottomLeft);
                    if (G2e.a2K.HvxU(position))
                        path.AddLine(bottomLeft, topLeft);
                    if (G2e.a2K.Rvx6(position))
                        path.AddLine(topLeft, topRight);
                    context.tCyd(pen, path);
                }
                else if (!G2e.a2K.HvxA(position))
                {
                    // This branch needs HvxU, Rvx6 and ivxp to pass, so all three of its segments
                    // are added in order from bottomLeft.
                    var path = new rxAc.PathData(null, BoxModel.BorderBox);
                    if (G2e.a2K.HvxU(position))
                        path.AddLine(bottomLeft, topLeft);
                    if (G2e.a2K.Rvx6(position))
                        path.AddLine(topLeft, topRight);
                    if (G2e.a2K.ivxp(position))
                        path.AddLine(topRight, bottomRight);
                    context.tCyd(pen, path);
                }
                else
                {
                    // With every side present the rect is one closed figure, so all four corners
                    // join.
                    var path = new rxAc.PathData(topLeft, topRight, bottomRight, bottomLeft, topLeft);
                    path.ClosePath();
                    context.tCyd(pen, path);
                }
            }
        }

        /// <summary>
        /// Every early return comes before context.Save(), so each saved state reaches kCyG.
        /// </summary>
        private void JMNF(IContext context)
        {
            if (Diagram == null || fMXv())
            {
                return;
            }
            if (hMzO() && !NMzu())
            {
                return;
            }
            if (GetCurrentEditContainer() == null)
            {
                return;
            }
            Qx74.Nx7L savedState = null;
            if (mMzW())
            {
                savedState = context.Save();
                // BCxN and LCxJ change the context using cyMw, aMjO().Location, ryhL and BMAA().
                // savedState is later handed to kCyG.
                context.BCxN(-cyMw + aMjO().Location * BMAA());
                context.LCxJ(ryhL / BMAA(), ryhL / BMAA());
            }
            // The panel and repeater decorations need an open container widget, while the layer
            // outline further down does not.
            if (GetOpenContainerWidget() != null)
            {
                var panels = GetOpenDynamicPanels();
                var showFitArea = aMre();
                var fitArea = Rect.rWyH;
                // Panels chosen by IsOtherDynamicPanel are drawn first with isCurrent false, so
                // the current panel's outlines, drawn afterwards, lie on top of them.
                foreach (var panel in Wgh.zgc.bTuF(panels, IsOtherDynamicPanel))
                {
                    tMNd(context, panel.CurrentPanelDiagram, false);
                    if (showFitArea)
                    {
                        fitArea = exQj.dxQC.Em6r(fitArea, panel.CurrentPanelDiagram.FitBoundingRectInEditor(), true);
                    }
                }
                var dynamicPanel = GetOpenContainerWidget() as DynamicPanel;
                if (dynamicPanel != null)
                {
                    tMNd(context, dynamicPanel.CurrentPanelDiagram, true);
                    if (showFitArea)
                    {
                        fitArea = exQj.dxQC.Em6r(fitArea, dynamicPanel.CurrentPanelDiagram.FitBoundingRectInEditor(), true);
                    }
                }
                else
                {
                    // When the edit container is not a dynamic panel, the repeater from GetOpenRepeater()
                    // gets the marker lines instead.
                    WMN8(context, GetOpenRepeater());
                }
                // The fit area union starts from Rect.rWyH and takes in each panel's
                // FitBoundingRectInEditor() and, when present, mMz1()'s. IMSm is called only when
                // PTqx holds for the rects derived from it.
                if (showFitArea)
                {
                    if (mMz1() != null)
                    {
                        fitArea = exQj.dxQC.Em6r(fitArea, mMz1().FitBoundingRectInEditor(), true);
                    }
                    var rects = Wgh.zgc.ITqD(yMrP(fitArea, nMj9()));
                    if (Wgh.zgc.PTqx(rects))
                    {
                        IMSm(rects, null);
                    }
                }
            }
            // This check sits outside the container-widget block, so a current layer is outlined
            // even when no widget is open.
            var layer = GetCurrentEditContainer() as Layer;
            if (layer != null)
            {
                IMNo(context, kMNH(layer));
            }
            // Both mMzW() and a saved state are required, so kCyG runs only for the Save made
            // above.
            if (mMzW() && savedState != null)
            {
                context.kCyG(savedState);
            }
        }

        /// <summary>
        /// Returns the brightness of MMNB() composited over white. Each channel is blended as c*a +
        /// 255*(1-a) with a = A/255, then weighted 0.299, 0.587 and 0.114, summed and divided by
        /// 256. The green term uses color.OmoQ(). Example: opaque black gives 0, a fully
        /// transparent color gives 255/256 ≈ 0.996, and opaque (255, 0, 0) gives 76.245/256 ≈
        /// 0.298.
        /// </summary>
        private double OMNV()
        {
            var color = MMNB();
            var alpha = color.A / 255.0;
            var inverseAlpha = 1.0 - alpha;
            var red = color.R * alpha + 255.0 * inverseAlpha;
            var green = color.OmoQ() * alpha + 255.0 * inverseAlpha;
            var blue = color.B * alpha + 255.0 * inverseAlpha;
            return (red * 0.299 + green * 0.587 + blue * 0.114) / 256.0;
        }

        /// <summary>
        /// Passes each enabled zone of oyw2 that ATu5 yields for UKd.SKx to uMNS together with the
        /// shared paths dictionary.
        /// </summary>
        private void OMN2(IContext context, IDictionary<int, List<Path>> paths)
        {
            foreach (var shape in Wgh.zgc.ATu5<UKd.SKx>(GS2.ZoneExtensions.Enabled(oyw2)))
            {
                uMNS(paths, shape, context);
            }
        }

        /// <summary>
        /// Same pattern as OMN2, for jSW.ISD zones.
        /// </summary>
        private void eMNf(IContext context, IDictionary<int, List<Path>> paths)
        {
            foreach (var shape in Wgh.zgc.ATu5<jSW.ISD>(GS2.ZoneExtensions.Enabled(oyw2)))
            {
                uMNS(paths, shape, context);
            }
        }

        /// <summary>
        /// Same pattern as OMN2, for eMb.qMR zones.
        /// </summary>
        private void JMN5(IContext context, IDictionary<int, List<Path>> paths)
        {
            foreach (var shape in Wgh.zgc.ATu5<eMb.qMR>(GS2.ZoneExtensions.Enabled(oyw2)))
            {
                uMNS(paths, shape, context);
            }
        }

        /// <summary>
        /// Same pattern as OMN2, for pM1.mM5 zones; vMND calls it with a sorted dictionary.
        /// </summary>
        private void XMNe(IContext context, IDictionary<int, List<Path>> paths)
        {
            foreach (var shape in Wgh.zgc.ATu5<pM1.mM5>(GS2.ZoneExtensions.Enabled(oyw2)))
            {
                uMNS(paths, shape, context);
            }
        }

        /// <summary>
        /// True only when sMjZ is false, the editor is selected or highlighted, and a dynamic
        /// panel is open.
        /// </summary>
        private bool aMre()
        {
            if (sMjZ())
            {
                return false;
            }
            if (!IsSelected() && !IsHighlighted())
            {
                return false;
            }
            return GetOpenDynamicPanel() != null;
        }

        /// <summary>
        /// Draws the zones of the pM1.mM5 modes: XMNe collects them by level, and the visible
        /// ones are drawn lowest level first.
        /// </summary>
        private void vMND(IContext context)
        {
            // A SortedDictionary keeps its int keys ascending, which gives the level order of the
            // loop below.
            var paths = new SortedDictionary<int, List<Path>>();
            XMNe(context, paths);
            foreach (Path item in GS2.ZoneExtensions.Visible(paths))
            {
                item.Render(context);
            }
        }

        /// <summary>
        /// Same pattern as OMN2, for pMg.WMU zones.
        /// </summary>
        private void IMNc(IContext context, IDictionary<int, List<Path>> paths)
        {
            foreach (var shape in Wgh.zgc.ATu5<pMg.WMU>(GS2.ZoneExtensions.Enabled(oyw2)))
            {
                uMNS(paths, shape, context);
            }
        }

        /// <summary>
        /// Same pattern as OMN2, for KKj.BKC zones.
        /// </summary>
        private void sMNN(IContext context, IDictionary<int, List<Path>> paths)
        {
            foreach (var shape in Wgh.zgc.ATu5<KKj.BKC>(GS2.ZoneExtensions.Enabled(oyw2)))
            {
                uMNS(paths, shape, context);
            }
        }
    }
}
