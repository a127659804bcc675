/*
 * Draws editor overlays for this grid definition: an element rendered at its offset into the
 * editor diagram, visible indicators, and outlines of edit containers and repeaters, with dashed
 * markers on the sides where content is clipped or spills past the padded area. rGVg turns a
 * Repeater, G9z, DynamicPanel or Layer into bounds in editor space, and VGV2, VGVG and AGVO all
 * get their rectangles from it. VGVG and AGVO compare the nG87() rectangle, scaled by xGCy(), with
 * those padded bounds and collect the affected sides as Position flags. HGVj is the drawing
 * routine all the outlines go through: it turns a frame and a set of sides into paths on the
 * canvas.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using CRj;
using EIy;
using FRF;
using hOX;
using irxv;
using Rendering;
using l50;
using lrbk;
using lrVk;
using NrVy;
using p9P;
using s02;
using u05;
using ShapeGeometry;
using xrnm;
using zrxP;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Renders an element offset into the editor diagram
        /// </summary>
        /// <param name="element">The element to render</param>
        /// <param name="renderContext">The render context</param>
        private static void BGHz(object element, object renderContext)
        {

            // The scope from hrVA.vnvb is built from the context and the element's offset, and it
            // is disposed right after Lg79 returns, so the offset applies only while this one
            // element draws.
            using (hrVA.vnvb(((e94)(renderContext)).JgEr(), (((sR1)(element)).OffsetToEditorDiagram(null)), double.NaN,
                double.NaN))
            {
                { ((sR1)(element)).Lg79(((e94)(renderContext)), false); }
            }
        }



        /// <summary>
        /// Renders the visible indicators
        /// </summary>
        /// <param name="canvas"></param>
        private void qGVr(FrbA canvas)
        {
            // The SortedDictionary keeps its int keys in ascending order; hGVE fills the lists,
            // and c0F.Visible picks which indicators get drawn.
            SortedDictionary<int, List<u0C>> indicatorsPerId = new SortedDictionary<int, List<u0C>>();
            hGVE(canvas, indicatorsPerId);
            foreach (var indicator in c0F.Visible(indicatorsPerId))
            {
                indicator.Render(canvas);
            }
        }




        /// <summary>
        /// Outlines a frame on the given sides
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="frame"></param>
        /// <param name="stroke"></param>
        /// <param name="inset"></param>
        /// <param name="sides"></param>
        private void HGVj(FrbA canvas, Erx4 frame, Rendering.Stroke stroke, double inset, Position sides = Position.All)
        {
            //Make sure the frame has a size
            var size = frame.Size;
            // A frame with an empty size is swapped for a 100 by 100 one at the same location,
            // because the corner points below need a real width and height to form the rectangle.
            if (size.IsEmpty()) { frame = (Erx4)new DrxM.prxs(frame.Location, new wrnp(100d, 100d)); }//need the size too for the rectangles

            //Move the frame into canvas space
            var canvasBounds = (hrVA.VnXy((frame.pFWB()), canvas));
            // Callers pass -0.5 for solid outlines and 0.5 for dashed markers, half the 1.0 stroke
            // width they draw with.
            var outline = ((Erx4)(canvasBounds.wcj8(false) - inset));

            // All drawing happens inside the eGVt scope, which ends when the block exits.
            using (eGVt(canvas, false))
            {
                // FillHorizontal and FillVertical are compared with ==, so only those exact values
                // reach these two branches; any combination falls through to the side-flag tests
                // below.
                if (sides == Position.FillHorizontal)
                {
                    //Do the left and right
                    var line = new ShapeGeometry.ShapePath(new srxh[] { outline.OFWM(), outline.GFWh() });
                    // As the paths pair them, OFWM, lFWF, YFWe and GFWh are the top-left,
                    // top-right, bottom-right and bottom-left corners, the order the closed path
                    // in the last branch visits them.
                    canvas.yF5q(stroke, line);
                    line = new ShapeGeometry.ShapePath(new srxh[] { outline.lFWF(), outline.YFWe() });
                    canvas.yF5q(stroke, line);
                }
                else if (sides == Position.FillVertical)
                {
                    //Do the top and bottom
                    var line = new ShapeGeometry.ShapePath(new srxh[] { outline.OFWM(), outline.lFWF() });
                    canvas.yF5q(stroke, line);
                    line = new ShapeGeometry.ShapePath(new srxh[] { outline.GFWh(), outline.YFWe() });
                    canvas.yF5q(stroke, line);
                }
                else if (!i5Q.wqR9(sides))//No left side
                {
                    ShapeGeometry.ShapePath rectangle;
                    //Top Right Bottom
                    rectangle = new ShapeGeometry.ShapePath((prKz?)null, BoxModel.BorderBox);
                    // Each segment is added only if its side flag is set, so a missing side later
                    // in the order simply leaves the path shorter.
                    if (i5Q.VqRU(sides)) { rectangle.LineTo(outline.OFWM(), outline.lFWF()); }
                    if (i5Q.YqRL(sides)) { rectangle.LineTo(outline.lFWF(), outline.YFWe()); }
                    if (i5Q.JqRo(sides)) { rectangle.LineTo(outline.YFWe(), outline.GFWh()); }

                    canvas.yF5q(stroke, rectangle);
                }
                else if (!i5Q.VqRU(sides))//No top side
                {
                    //Right Bottom Left
                    ShapeGeometry.ShapePath rectangle = new ShapeGeometry.ShapePath((prKz?)null, BoxModel.BorderBox);
                    if (i5Q.YqRL(sides)) { rectangle.LineTo(outline.lFWF(), outline.YFWe()); }
                    if (i5Q.JqRo(sides)) { rectangle.LineTo(outline.YFWe(), outline.GFWh()); }
                    if (i5Q.wqR9(sides)) { rectangle.LineTo(outline.GFWh(), outline.OFWM()); }
                    canvas.yF5q(stroke, rectangle);
                }
                else if (!i5Q.YqRL(sides))//No right side
                {
                    //Bottom Left Top
                    ShapeGeometry.ShapePath rectangle = new ShapeGeometry.ShapePath((prKz?)null, BoxModel.BorderBox);
                    if (i5Q.JqRo(sides)) { rectangle.LineTo(outline.YFWe(), outline.GFWh()); }
                    if (i5Q.wqR9(sides)) { rectangle.LineTo(outline.GFWh(), outline.OFWM()); }
                    if (i5Q.VqRU(sides)) { rectangle.LineTo(outline.OFWM(), outline.lFWF()); }
                    canvas.yF5q(stroke, rectangle);
                }
                else if (!i5Q.JqRo(sides))//No bottom side
                {
                    //Left Top Right
                    ShapeGeometry.ShapePath rectangle = new ShapeGeometry.ShapePath((prKz?)null, BoxModel.BorderBox);
                    if (i5Q.wqR9(sides)) { rectangle.LineTo(outline.GFWh(), outline.OFWM()); }
                    if (i5Q.VqRU(sides)) { rectangle.LineTo(outline.OFWM(), outline.lFWF()); }
                    if (i5Q.YqRL(sides)) { rectangle.LineTo(outline.lFWF(), outline.YFWe()); }
                    canvas.yF5q(stroke, rectangle);
                }
                else
                {
                    //Do all the sides of the rectangle
                    ShapeGeometry.ShapePath rectangle = new ShapeGeometry.ShapePath(new srxh[] { outline.OFWM(), outline.lFWF(), outline.YFWe(), outline.GFWh(), outline.OFWM() });
                    // The point list already returns to the top-left corner; ClosePath also marks
                    // the figure as closed, so the last corner joins like the others.
                    rectangle.ClosePath();
                    canvas.yF5q(stroke, rectangle);
                }
            }
        }




        /// <summary>
        /// Outlines the given frame on all sides
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="frame"></param>
        private void nGV7(FrbA canvas, Erx4 frame)
        {
            // Solid 1.0-wide outline on all four sides, in the colour from TOf.Uqam().Xq6I().
            HGVj((canvas), (frame), new Rendering.Stroke(TOf.Uqam().Xq6I(), 1.0), -0.5, Position.All);
        }




        /// <summary>
        /// Marks the sides where a repeater's contents overflow its padded bounds
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="repeater"></param>
        private void VGVG(FrbA canvas, Repeater repeater)
        {
            DrxM.prxs objectBounds;
            // Without sOre there is no object rectangle, so only children placed above or left of
            // the origin can trigger a marker.
            if (!sOre) { objectBounds = DrxM.prxs.Pc7C; }
            else
            {
                objectBounds = ((nG87()) * xGCy());
            }

            //Calculate the union of all of the children's places
            DrxM.prxs childBounds = LogicExtensions.VisualBounds(repeater.PlacedObjects, false, false, false, false, true);
            // Negative child coordinates mean part of the repeated content sits left of or above
            // the repeater's origin.
            bool outsideOrigin = childBounds.X < 0d || childBounds.Y < 0d;

            //Get the padded bounds
            bool exceedsPadding = false;
            DrxM.prxs paddedBounds = DrxM.prxs.Pc7C;
            if (!objectBounds.IsEmpty(false))
            {
                paddedBounds = rGVg(repeater, false);
                // Only the left and top edges are compared, since this marker only ever flags
                // those two sides.
                exceedsPadding = (objectBounds.X < paddedBounds.X) || (objectBounds.Y < paddedBounds.Y);
            }

            if (!(outsideOrigin || exceedsPadding))
            {
                return;
            }

            //Get the correct padded rectangle
            DrxM.prxs frame;
            if (paddedBounds.IsEmpty(false))
            {
                // paddedBounds is still empty when no object rectangle existed, so the padded
                // frame is fetched here instead.
                frame = (rGVg(repeater, false));
            }
            else
            {
                frame = (paddedBounds);
            }

            var stroke = new Rendering.Stroke(TOf.Uqam().SelectionColor, 1.0, AxDashStyle.Custom);
            // Dash pattern of 2 on and 5 off; the 0.5 offset moves where the pattern starts along
            // each line.
            stroke.hnHF(new double[] { 2.0, 5.0 });
            stroke.DashOffset = 0.5;

            Position sides = Position.None;
            // Example: childBounds.X = -10, Y = 5 and sOre false give only Left; HGVj then takes
            // its no-top branch and draws just the left edge from bottom-left to top-left.
            if (childBounds.X < 0d || (exceedsPadding && objectBounds.Left < frame.Left)) { sides = sides | Position.Left; }
            if (childBounds.Y < 0d || (exceedsPadding && objectBounds.Top < frame.Top)) { sides = sides | Position.Top; }

            HGVj((canvas), ((Erx4)(frame)), stroke, 0.5, sides);
        }






        /// <summary>
        /// Renders an edit container
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="container"></param>
        /// <param name="isFirst"></param>
        private void AGVO(FrbA canvas, G9z container, bool isFirst)
        {
            //Get the rectangle
            DrxM.prxs objectBounds;
            // The object rectangle is used only when container is the one BG8H() returns and
            // either sOre or LGNj() holds; otherwise it stays empty and the padding test is
            // skipped.
            if (!MryA.pryg.op_Equality((object)BG8H(), (object)container)) { objectBounds = DrxM.prxs.Pc7C; }
            else if (sOre || LGNj()) { objectBounds = ((nG87()) * xGCy()); }
            else { objectBounds = DrxM.prxs.Pc7C; }

            //Outline the container itself
            if (!MGta() || MryA.pryg.op_Inequality((object)yGtZ(), (object)dG8D()))
            {
                // isFirst only picks between two colours from TOf.Uqam() for the solid outline.
                var color = isFirst ? TOf.Uqam().MqAh() : TOf.Uqam().DqAK();
                var containerStroke = new Rendering.Stroke(color, 1.0);
                // The outer container bounds are passed to hrVA.YnXc together with objectBounds,
                // and the result is outlined with the same -0.5 inset that nGV7 uses.
                HGVj(canvas, (Erx4)hrVA.YnXc(rGVg(container, true), objectBounds, true), containerStroke, -0.5, Position.All);
            }

            //Find which side to draw if any
            var clippedSides = container.Eg3z();
            bool exceedsPadding = false;
            DrxM.prxs paddedBounds = DrxM.prxs.Pc7C;
            if (!objectBounds.IsEmpty(false))
            {
                //Get the outside parent's padding
                paddedBounds = rGVg(container, false);
                // Any failure of Tc7I between the padded bounds and the object rectangle counts as
                // exceeding, which lets all four sides be tested below.
                exceedsPadding = !paddedBounds.Tc7I(objectBounds);
            }

            // Eg3z returns four clip flags that the tests below read as Left, Top, Right and
            // Bottom, in that order.
            var anyClipped = clippedSides.Item1 || clippedSides.Item2 || clippedSides.Item3 || clippedSides.Item4;
            if (!(anyClipped || exceedsPadding))
            {
                return;
            }

            DrxM.prxs frame;
            if (paddedBounds.IsEmpty(false))
            {
                frame = rGVg(container, false);
            }
            else
            {
                frame = paddedBounds;
            }

            var stroke = new Rendering.Stroke(TOf.Uqam().DynamicPanelColor, 1.0, AxDashStyle.Custom);
            stroke.hnHF(new double[] { 2.0, 5.0 });
            stroke.DashOffset = 0.5;

            Position sides = Position.None;
            if (clippedSides.Item1 || (exceedsPadding && objectBounds.Left < frame.Left)) { sides = sides | Position.Left; }
            if (clippedSides.Item2 || (exceedsPadding && objectBounds.Top < frame.Top)) { sides = sides | Position.Top; }
            // Overflow on the right or bottom is flagged only when the container's
            // PgFn().FitToContent is false, while clip flags mark a side regardless.
            if (clippedSides.Item3 || (exceedsPadding && !container.PgFn().FitToContent && objectBounds.Right > frame.Right)) { sides = sides | Position.Right; }
            if (clippedSides.Item4 || (exceedsPadding && !container.PgFn().FitToContent && objectBounds.Bottom > frame.Bottom)) { sides = sides | Position.Bottom; }

            HGVj(canvas, (Erx4)frame, stroke, 0.5, sides);
        }






        /// <summary>
        /// Gets the bounds of the current edit container
        /// </summary>
        public DrxM.prxs VGV2(bool a = false)
        {
            IEditContainer container;
            if (MryA.pryg.op_Inequality((object)dG8D(), (object)null) && MryA.pryg.op_Equality((object)yGtZ(), (object)dG8D()))
            {
                // The null test comes first so CurrentPanelDiagram is never read from a null
                // dG8D(), even when yGtZ() is null too and the equality would hold.
                container = dG8D().CurrentPanelDiagram;
            }
            else
            {
                // Otherwise the container from nG8B() is used, and a == (inner) bounds are
                // returned by default.
                container = (IEditContainer)(object)nG8B();
            }

            return rGVg(container, a);
        }




        /// <summary>
        /// Gets the bounds of a container in editor space
        /// </summary>
        /// <param name="container"></param>
        /// <param name="outer"></param>
        DrxM.prxs rGVg(IEditContainer container, bool outer = false)
        {
            DrxM.prxs bounds = DrxM.prxs.Pc7C;

            //Check for repeater
            Repeater repeater = container as Repeater;
            // Types are tried in the order Repeater, G9z, DynamicPanel, Layer; a container of any
            // other type keeps the empty Pc7C bounds.
            if (!(repeater is null))
            {
                if (outer)
                {
                    var origin = wrnp.HcIP;
                    // Outer bounds for a repeater are built from its Location, taken relative to
                    // the wrnp.HcIP origin, and its fit rectangle; the inner bounds are the item
                    // template's.
                    bounds = hrVA.YnXc(origin.hcIq(repeater.Location), repeater.GetFitRect(), true);
                }
                else
                {
                    bounds = repeater.GetItemTemplateBounds();
                }
            }
            else
            {
                var editContainer = container as G9z;
                if (!(editContainer is null))
                {
                    bounds = outer ? editContainer.zgFO() : editContainer.sgF7();
                }
                else
                {
                    var dynamicPanel = container as DynamicPanel;
                    if (!(dynamicPanel is null))
                    {
                        bounds = outer ? dynamicPanel.CurrentPanelDiagram.j0gx() : dynamicPanel.BoundingRect;
                    }
                    else
                    {
                        var layer = container as Layer;
                        if (!(layer is null))
                        {
                            // A layer uses its BoundingRect whether or not outer is set.
                            bounds = layer.BoundingRect;
                        }
                    }
                }
            }

            // The offset to the editor diagram is added first and the xGCy() factor is applied
            // last, the same factor VGVG and AGVO apply to nG87(), so the rectangles they compare
            // are in the same space.
            return (bounds + container.OffsetToEditorDiagram(Diagram)) * xGCy();
        }
    }
}
