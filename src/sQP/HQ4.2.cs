/*
 * Draws editor overlays for a diagram view: outlines around items, the overlay pass and the
 * diagram or panel background image. Outlines flow from DrawItemOutlines to DrawItemOutline, which
 * gets bounds from GetOutlineBounds and wraps rotated items, and then to DrawOutline, which picks
 * a color from the item's flags and strokes a closed path. Background drawing shares the fields
 * RGzQ, WGzU and AGzL. UpdateImageSizing fills RGzQ, UpdateBackgroundOffset sets the two offsets,
 * and DrawBackgroundImage reads all three. The refresh methods call hGVk(null) or rerun these
 * updates when the host background and style allow it.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        private void DrawItemOutlines(lrbk.FrbA context, IReadOnlyCollection<FRF.sR1> items, bool nested = false)
        {
            if (nested && NGbj() != null)
            {
                // Every item but the connectors is outlined on this path, after passing through jgYs,
                // Placed and kgY4 (which leaves the connectors out).
                foreach (var item in CRj.LogicExtensions.OfKind<Connector>(CRj.LogicExtensions.Placed(CRj.LogicExtensions.ExpandLayers(items, false))))
                {
                    // The offset is rebuilt for each item by walking the ids in LGzm from the top
                    // diagram. Each step adds a reference object's location plus its offset to the
                    // editor diagram. For example, steps of (10,5) and (3,4) give BcjK plus
                    // (13,9).
                    var delta = irxv.srxh.BcjK;
                    if (LGzm != null && FHt.jHD.F2en<Guid>(LGzm))
                    {
                        var current = Diagram;
                        foreach (var id in LGzm)
                        {
                            // Each id must resolve to a ReferenceDiagramObject in the current
                            // diagram, because the result is cast directly.
                            var child = (ReferenceDiagramObject)current.DiagramObjects.Rgns(id, false);
                            delta += child.LocationInDiagram + child.OffsetToEditorDiagram(current);
                            // This steps into the child's diagram, so the next id is looked up
                            // there and the order of LGzm matters.
                            current = child.Diagram;
                        }
                    }
                    DrawItemOutline(context, item, true, delta);
                }
            }
            else
            {
                // Items on this path keep the caller's nested flag and get no extra offset.
                foreach (var item in FHt.jHD.G2Em<FRF.sR1>(CRj.LogicExtensions.ExpandLayers(items, false), zGBW))
                    DrawItemOutline(context, item, nested);
            }

            // Inline links are outlined on both paths. Each bounds rect is shifted by its parent's
            // qgO7(), and the locked, visible, panel and repeater flags are all false, so the
            // color is ComponentColor when nested and ComponentFadedColor otherwise.
            foreach (var inlineLink in FHt.jHD.S2Eh<InlineLink>(items))
            {
                foreach (var boundingRect in inlineLink.Bounds)
                    DrawOutline(context, boundingRect + inlineLink.GetParentObject().qgO7(), nested, false, false, false, false);
            }
        }

        private DrxM.prxs GetOutlineBounds(FRF.sR1 item, irxv.srxh offset)
        {
            // A dynamic panel in all-states mode with a preview override uses the override's
            // fitted rect, and the passed offset is ignored. Every other item is placed by its own
            // bounds plus its editor offset plus the offset.
            if (!(item is DynamicPanel dynamicPanel) || !dynamicPanel.InAllStatesMode || dynamicPanel.PreviewSelectionDiagramOverride == null)
                return item.dFbf() + item.OffsetToEditorDiagram(null) + offset;
            return dynamicPanel.PreviewSelectionDiagramOverride.FitBoundingRectInEditor();
        }

        private void DrawItemOutline(lrbk.FrbA context, FRF.sR1 item, bool nested, irxv.srxh offset = default(irxv.srxh))
        {
            var boundingRect = GetOutlineBounds(item, offset);
            var outline = (zrxP.Erx4)boundingRect.Vcjt(0);
            // Rotations within 1e-05 of zero count as none, so the outline stays an unrotated
            // rectangle.
            if (!global::MathUtilities.MathExtensions.IsZero(item.Rotation, 1e-05))
                outline = new qrxm.Irxp((DrxM.prxs)outline, item.Rotation);
            // The visible flag is set only when ogGT() is false and ForceVisible is true.
            DrawOutline(context, outline, nested, item.IsLocked, !item.ogGT() && item.ForceVisible, item is DynamicPanel, item is Repeater);
        }

        private void DrawOutline(lrbk.FrbA context, zrxP.Erx4 shape, bool nested, bool locked, bool visible, bool isPanel, bool isRepeater)
        {
            // A half-unit inset is taken off the transformed rect when Cql5 accepts the client box
            // model.
            double inset = l50.i5Q.Cql5(Client.bF35().BoxModel) ? 0.5 : 0.0;
            XrKJ.WrKo color;
            // Color precedence runs from locked through the type flags. A locked dynamic panel
            // gets Snf0(), not DynamicPanelColor. The nested branch ignores the visible flag.
            if (nested)
            {
                if (locked)
                    color = XrKJ.WrKo.Snf0();
                else if (isPanel)
                    color = hOX.TOf.Uqam().DynamicPanelColor;
                else if (isRepeater)
                    color = hOX.TOf.Uqam().SelectionColor;
                else
                    color = hOX.TOf.Uqam().ComponentColor;
            }
            else
            {
                if (locked)
                    color = XrKJ.WrKo.Snf0();
                else if (visible)
                    color = hOX.TOf.Uqam().ComponentLightColor;
                else if (isPanel)
                    color = hOX.TOf.Uqam().DynamicPanelColor;
                else if (isRepeater)
                    color = hOX.TOf.Uqam().SelectionColor;
                else
                    color = hOX.TOf.Uqam().ComponentFadedColor;
            }
            // The shape's bounds are mapped through the context transform before the inset is
            // subtracted, so the inset is in transformed units.
            var register = lrVk.hrVA.VnXy(shape.pFWB(), context).wcj8(false) - inset;
            var rect = (zrxP.Erx4)register;
            // A rotated shape is rebuilt as a rotated rect around the transformed bounds, using
            // the shape's dFWr() and nFWv(), and then resized by InternalDisplaceSizingRectangle.
            if (!global::MathUtilities.MathExtensions.IsZero(shape.Rotation, 1e-05))
                rect = VectorShape.InternalDisplaceSizingRectangle(0.0, Client.bF35().BoxModel, (zrxP.Erx4)new qrxm.Irxp(register, shape.dFWr(), shape.nFWv()), Quaratia.Platform.Shape.Rectangle);
            // eGVt may return null, hence the conditional Dispose. The finally block undoes the
            // push even if stroking throws.
            var transformPush = eGVt(context, false);
            try
            {
                var shapeStyle = new Rendering.Stroke(color, nested ? 1.5 : 1.0);
                // The first corner is repeated as a fifth point so the path returns to its start
                // before ClosePath.
                var rectangleGeometry = new ShapeGeometry.ShapePath(new irxv.srxh[] { rect.OFWM(), rect.lFWF(), rect.YFWe(), rect.GFWh(), rect.OFWM() });
                rectangleGeometry.ClosePath();
                context.yF5q(shapeStyle, rectangleGeometry);
            }
            finally
            {
                transformPush?.Dispose();
            }
        }

        private void OnRenderOverlay(object sender, N7s.v7P e)
        {
            var context = e.OqSN();
            var rect = DrxM.prxs.tc7z;
            // Only one overlay rect source is used, in priority order. An empty rect, as judged by
            // Sc7D, skips the AGD7 drawing below.
            if ((AGbt() || TGNO()) && lOjL)
            {
                using (eGVt(context, true))
                    DGDj(context);
                rect = iG8O();
            }
            else if (EGb0())
            {
                aGDg(context);
                rect = CRj.LogicExtensions.ControlRect(WGbh().sO5Z).BoundingRect;
            }
            else if (UOjE)
            {
                rect = Selection.YgnU();
            }

            if (!rect.Sc7D())
            {
                using (eGVt(context, true))
                    AGD7(context, rect);
            }

            var dictionary = new SortedDictionary<int, List<s02.u0C>>();
            if (q0Y.U0i.VOFl(dGCA()))
            {
                using (eGVt(context, true))
                    cGVc(context, dictionary);
            }

            dictionary = new SortedDictionary<int, List<s02.u0C>>();
            // Export shapes are grouped into a fresh dictionary, and the ones that u05.c0F.Visible
            // returns are then rendered.
            foreach (var exportShape in u05.c0F.iOSQ(TGzz))
            {
                AGVl(dictionary, exportShape, context);
            }

            foreach (var rendering in u05.c0F.Visible(dictionary))
            {
                rendering.Render(context);
            }

            // Child elements are painted under a scale of sGb1() times xGCy(). Elements whose
            // Type.Fhsh() is true are filtered out first.
            using (lrVk.hrVA.vnvb(e.OqSN(), sGb1() * xGCy(), double.NaN, double.NaN))
            {
                var items = FHt.jHD.n2EQ<Qw3.kwG>(aGzN.FYQI(), axElement => !axElement.Type.Fhsh());
                Quaratia.Platform.Controls.ControlExtensions.PaintChildren(items, e.OqSN(), aGzN.xYLk().Jc7W());
            }
        }

        private void DrawBackgroundImage(lrbk.FrbA context)
        {
            // Nothing is drawn when background styles are hidden, the diagram is null or MGta()
            // holds.
            if (!ShowBackgroundStyles || Diagram == null || MGta())
                return;

            var background = Diagram.dgrG();
            if (background == null)
                return;

            var image = background.Image;
            if (image.IsEmpty())
                return;

            using (eGVt(context, true))
            {
                // In the qqRn case the image is drawn straight into the computed area, and the
                // cached RGzQ sizing below is skipped.
                if (l50.i5Q.qqRn(background.CnS8().Value))
                {
                    var area = lrVk.hrVA.wnXD<errH.zrrU>(GetBackgroundImageArea(background), background, image.Size);
                    image.Draw(qGHP(context), area, 1.0, false);
                    return;
                }

                // RGzQ is computed lazily on the first draw after UpdateImageSizing has left it
                // null.
                if (RGzQ == null)
                    UpdateImageSizing();

                if (Diagram is E9l.U9j scrollableDiagram)
                    context.jFQu(-scrollableDiagram.EFsg().tgOO());

                var clip = context.gF5Z();
                var offset = WGzU.qcjG();
                var source = clip / xGCy() - offset;
                var target = clip - offset / xGCy();

                // The context is translated by the stored offset WGzU divided by the scale before
                // the cached sizing is drawn.
                context.jFQu(WGzU / xGCy());
                var options = default(xrVg.YrVS);
                options.Ynvv = Orkk.AlignmentPair.Default;
                options.AnvB = background.CnS8().Value;
                options.nnvX = image.Size;
                lrVk.hrVA.YnXB(context, RGzQ, source, target, options);
            }
        }

        private DrxM.prxs GetBackgroundImageArea(KrrO.Orr7 background)
        {
            // When UGHh() has a positive height, the area becomes that size with its top clamped
            // to zero or more, so a Y of -20 becomes 0. Otherwise the visible area is extended by
            // its negative X and Y, and X is left alone when the alignment is Center.
            var area = WGb9().hYZf() / xGCy();
            var size = UGHh();
            if (size.Height > 0.0)
            {
                var top = Math.Max(area.Y, 0.0);
                area = size.CcIg();
                area.Y = top;
                return area;
            }
            var left = background.dnSp().Value != LayoutAlignment.Center ? Math.Min(area.X, 0.0) : 0.0;
            var upper = Math.Min(area.Y, 0.0);
            area = area + new DrxM.prxs(-left, -upper, left, upper);
            return area;
        }

        private void UpdateImageSizing()
        {
            // Clearing RGzQ first means a null diagram leaves it null, so the next draw recomputes
            // it.
            RGzQ = null;
            if (Diagram == null)
                return;
            var background = Diagram.dgrG();
            RGzQ = lrVk.hrVA.ynXv<errH.zrrU>(background, Diagram.e2zf(), pG0I());
        }

        private void UpdateBackgroundOffset()
        {
            var hostBackground = aGzN.Host.RFxg();
            if (hostBackground.IsEmpty() || !ShowBackgroundStyles || Diagram == null || CGNU())
                return;

            var background = Diagram.dgrG();
            if (background == null || background.Image.IsEmpty())
                return;

            // The qqRn case matches DrawBackgroundImage's direct-draw branch, which needs no
            // offsets, so both offsets are reset to BcjK.
            if (l50.i5Q.qqRn(background.CnS8().Value))
            {
                WGzU = irxv.srxh.BcjK;
                AGzL = irxv.srxh.BcjK;
                hGVk(null);
                return;
            }

            var area = GetBackgroundImageArea(background);
            // When ocm4 is zero, the area's origin is clamped to zero or below.
            if ((int)background.VnS0().Value.ocm4 == 0)
            {
                area.X = Math.Min(area.X, 0.0);
                area.Y = Math.Min(area.Y, 0.0);
            }

            // The area is scaled into screen units by xGCy(). AGzL stores the rendered offset
            // added to the result.
            var result = lrVk.hrVA.wnXN<errH.zrrU>(background, area * xGCy(), true, xGCy(), out var rendered);
            WGzU = result;
            AGzL = rendered + result;
        }

        private void OnBackgroundPropertyChanged(object sender, u7n.R7b<PName> e)
        {
            UpdateBackgroundOffset();
        }

        private void RenderPanelBackground(lrbk.FrbA context)
        {
            // Only panel diagrams draw a panel background. A fill that is not an Xrna counts as
            // null here.
            if (!ShowBackgroundStyles || !(Diagram is EIy.G9z panelDiagram))
                return;
            var style = panelDiagram.mgFe();
            var fill = style.JnSX().Value as Mrn8.Xrna;
            if (!(fill == null || fill.IsTransparent) || !style.qnSb().Value.IsEmpty())
            {
                var panel = panelDiagram.PgFn();
                var itemContext = qGHP(context);
                using (eGVt(itemContext, true))
                {
                    // A fit-to-content panel uses the scaled visible area, and any other panel
                    // uses its own rect.
                    panel.RenderBackground(itemContext,
                        panel.FitToContent
                            ? WGb9().hYZf() / xGCy()
                            : panel.Rect.Jc7W(), panelDiagram);
                }
            }
        }

        private void RefreshPanelBackground()
        {
            var hostBackground = aGzN.Host.RFxg();
            if (hostBackground.IsEmpty() || !ShowBackgroundStyles || Diagram == null || CGNU())
                return;

            if (!(Diagram is EIy.G9z panelDiagram))
                return;
            var style = panelDiagram.mgFe();
            var image = style.qnSb().Value;
            if (image.IsEmpty())
                return;
            // hGVk(null) is called only for panel diagrams whose style image is non-empty and
            // whose CnS8 value passes qqRn.
            if (l50.i5Q.qqRn(style.CnS8().Value))
                hGVk(null);
        }

        private void RefreshDiagramBackground()
        {
            var hostBackground = aGzN.Host.RFxg();
            if (hostBackground.IsEmpty() || !ShowBackgroundStyles || Diagram == null || CGNU())
                return;

            // If the diagram's own image has no source, only a panel diagram falls back to IFbu().
            // Even then the refresh is skipped when both AcmJ and ocm4 pass Near.
            var image = Diagram.dgrG().qnSb().Value;
            if (!image.HasSource())
            {
                if (!(Diagram is EIy.G9z))
                    return;
                image = Diagram.IFbu().qnSb().Value;
                if (!image.HasSource())
                    return;
                if (l50.i5Q.Near(Diagram.IFbu().VnS0().Value.AcmJ) && l50.i5Q.Near(Diagram.IFbu().VnS0().Value.ocm4))
                    return;
            }
            hGVk(null);
        }
    }
}
