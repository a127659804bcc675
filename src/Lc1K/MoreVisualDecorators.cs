/*
 * Draws selection and boundary outlines for edit containers on a grid surface. The selection
 * indicators for a repeater and for a widget each get a zoomed bounding rectangle from
 * GetBoundingRectNotNegative. They then decide which edges overflow or are crossed by the visible
 * area and pass the result as Position flags to DrawBorderWithPosition. DrawBorderWithPosition
 * turns those flags into open or closed line paths and strokes them with the given pen on the
 * output. GetEditingBoundingRect returns the same zoomed rectangle for whichever container is
 * currently being edited.
 */
namespace Lc1K {
    public partial class MoreVisualDecorators : WUWq.GridDefinition
    {
        /// <summary>
        /// Strokes some or all of the four edges of boundingRect with pen. The rectangle is first
        /// mapped through WAZz against the output, then has lineWidthAdjustment subtracted. The
        /// selection indicators pass 0.5 and the outer border passes -0.5.
        /// </summary>
        private void DrawBorderWithPosition(xAkU.PAk1 output, NA5v.GA5f boundingRect, AxShape.AxLinePen pen, double lineWidthAdjustment, Quaratia.Platform.Position position = Quaratia.Platform.Position.All)
        {
            global::Geometry.Size2D size = boundingRect.Size;
            // An empty size is replaced by a 100 by 100 rectangle at the same location, so a
            // container with no size still gets a non-degenerate border.
            if (size.IsEmpty())
            {
                boundingRect = (NA5v.GA5f)new global::Geometry.Rect(boundingRect.Location, new global::Geometry.Size2D(100d, 100d));
            }

            global::Geometry.Rect localRect = eAZd.PAZt.WAZz(boundingRect.mFcV(), output);
            NA5v.GA5f rectangle = (NA5v.GA5f)(localRect.WA5K(false) - lineWidthAdjustment);
            // All drawing below happens inside the scope returned by vcOf, which is disposed once
            // the chosen path has been stroked, even if drawing throws.
            using (vcOf(output, false))
            {
                // FillHorizontal and FillVertical each stroke two separate two-point paths rather
                // than one joined path, so the two lines are never connected at the corners.
                if (position == Quaratia.Platform.Position.FillHorizontal)
                {
                    output.nFgu(pen, new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[] { rectangle.rFN8(), rectangle.SFN2() }));
                    output.nFgu(pen, new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[] { rectangle.lFNJ(), rectangle.WFNp() }));
                }
                else if (position == Quaratia.Platform.Position.FillVertical)
                {
                    output.nFgu(pen, new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[] { rectangle.rFN8(), rectangle.lFNJ() }));
                    output.nFgu(pen, new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[] { rectangle.SFN2(), rectangle.WFNp() }));
                }
                else if (!global::Quaratia.Platform.PlatformEnumExtensions.M163(position))
                {
                    // A BorderBox path with no bounding box; a segment is appended only for each
                    // predicate that holds, so fewer than three segments may be drawn.
                    var path = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                    if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(position))
                        path.AddLine(rectangle.rFN8(), rectangle.lFNJ());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
                        path.AddLine(rectangle.lFNJ(), rectangle.WFNp());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
                        path.AddLine(rectangle.WFNp(), rectangle.SFN2());
                    output.nFgu(pen, path);
                }
                else if (!global::Quaratia.Platform.PlatformEnumExtensions.A16E(position))
                {
                    var path = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                    if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
                        path.AddLine(rectangle.lFNJ(), rectangle.WFNp());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
                        path.AddLine(rectangle.WFNp(), rectangle.SFN2());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.M163(position))
                        path.AddLine(rectangle.SFN2(), rectangle.rFN8());
                    output.nFgu(pen, path);
                }
                else if (!global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
                {
                    var path = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                    if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
                        path.AddLine(rectangle.WFNp(), rectangle.SFN2());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.M163(position))
                        path.AddLine(rectangle.SFN2(), rectangle.rFN8());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(position))
                        path.AddLine(rectangle.rFN8(), rectangle.lFNJ());
                    output.nFgu(pen, path);
                }
                else if (!global::Quaratia.Platform.PlatformEnumExtensions.K16m(position))
                {
                    var path = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                    if (global::Quaratia.Platform.PlatformEnumExtensions.M163(position))
                        path.AddLine(rectangle.SFN2(), rectangle.rFN8());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(position))
                        path.AddLine(rectangle.rFN8(), rectangle.lFNJ());

                    if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(position))
                        path.AddLine(rectangle.lFNJ(), rectangle.WFNp());
                    output.nFgu(pen, path);
                }
                else
                {
                    // All four predicates hold, so the full loop is built from five points that
                    // return to the start, and the path is closed.
                    var path = new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[] { rectangle.rFN8(), rectangle.lFNJ(), rectangle.WFNp(), rectangle.SFN2(), rectangle.rFN8() });
                    path.Close();
                    output.nFgu(pen, path);
                }
            }
        }

        private void DrawOuterBorder(xAkU.PAk1 output, NA5v.GA5f boundingRect)
        {
            // Solid one-unit border around the whole rectangle in the zUBD().BUcm() colour; it
            // passes -0.5 as the adjustment where the selection indicators pass 0.5.
            DrawBorderWithPosition(output, boundingRect, new AxShape.AxLinePen(gUig.yUir.zUBD().BUcm(), 1d), -0.5, Quaratia.Platform.Position.All);
        }

        /// <summary>
        /// Draws dashed edges for a repeater only where its content spills past the placed items or
        /// the visible area crosses it; otherwise it returns without drawing.
        /// </summary>
        private void DrawSelectionIndicator(xAkU.PAk1 output, Quaratia.DocumentModel.Objects.Repeater repeater)
        {
            // The visible area is used only when GcB1 is set; otherwise it stays Empty, which
            // turns off the clipping test below.
            global::Geometry.Rect visibleRect = GcB1 ? PcTR() * Zoom : global::Geometry.Rect.Empty;
            global::Geometry.Rect itemsRect = eIpl.DiagramObjectExtensions.VisualBounds(repeater.PlacedObjects, false, false, false, false, true);
            global::Geometry.Rect repeaterRect = repeater.GetContentBounds(false, true);

            // Left and top overflow when either rectangle starts at a negative coordinate; right
            // and bottom overflow when the repeater reaches past the items. For example, items
            // ending at x=200 and a repeater ending at x=250 set showRight.
            bool showLeft = itemsRect.X < 0d || repeaterRect.X < 0d;
            bool showTop = itemsRect.Y < 0d || repeaterRect.Y < 0d;
            bool showRight = repeaterRect.Right > itemsRect.Right;
            bool showBottom = repeaterRect.Bottom > itemsRect.Bottom;
            bool overflows = showLeft || showTop || showRight || showBottom;

            bool clipped = false;
            global::Geometry.Rect boundingRect = global::Geometry.Rect.Empty;
            if (!visibleRect.IsEmpty(false))
            {
                boundingRect = GetBoundingRectNotNegative(repeater, false);
                // Only left and top count for clipping here: the visible area must start before
                // the bounding rectangle on at least one axis.
                clipped = visibleRect.X < boundingRect.X || visibleRect.Y < boundingRect.Y;
            }
            if (!(overflows || clipped))
                return;

            // Reuses the rectangle computed for the clip test when there was one, so
            // GetBoundingRectNotNegative runs at most once.
            global::Geometry.Rect borderRect = !boundingRect.IsEmpty(false) ? boundingRect : GetBoundingRectNotNegative(repeater, false);
            // The dashed pen uses a custom dash array of {2, 5}, and AAnk is set to 0.5 before
            // drawing.
            var dash = new AxShape.AxLinePen(gUig.yUir.zUBD().HUcs(), 1d, Quaratia.Platform.AxDashStyle.Custom);
            dash.iAnQ(new double[] { 2d, 5d });
            dash.AAnk = 0.5;

            // Edges start from None and are OR'd in. A clipped left or top edge is added only when
            // the visible area lies beyond it, while right and bottom depend only on overflow.
            var position = Quaratia.Platform.Position.None;
            if (showLeft || (clipped && visibleRect.Left < borderRect.Left))
            {
                position |= Quaratia.Platform.Position.Left;
            }
            if (showTop || (clipped && visibleRect.Top < borderRect.Top))
            {
                position |= Quaratia.Platform.Position.Top;
            }
            if (showRight)
            {
                position |= Quaratia.Platform.Position.Right;
            }
            if (showBottom)
            {
                position |= Quaratia.Platform.Position.Bottom;
            }
            DrawBorderWithPosition(output, (NA5v.GA5f)borderRect, dash, 0.5, position);
        }

        /// <summary>
        /// Draws a solid outline unless IyMt() holds, then dashed edges for the flags from hyMO()
        /// or for the sides the visible area crosses.
        /// </summary>
        private void DrawSelectionIndicator(xAkU.PAk1 output, SyMy.ByMI currentWidget, bool selected)
        {
            // The visible area is used only when this widget is Ccjf() and either GcB1 or AcsC()
            // holds; otherwise it is Empty and clipping is never reported.
            global::Geometry.Rect visibleRect = Ccjf() == currentWidget && (GcB1 || AcsC())
                ? PcTR() * Zoom
                : global::Geometry.Rect.Empty;

            if (!currentWidget.IyMt())
            {
                // Selected widgets use the GUNC() colour, the same colour as the dashed lines
                // below; other widgets use zUBD().mUN5().
                KABK.fABu borderColor = selected ? OUrW.oUr0.GUNC() : gUig.yUir.zUBD().mUN5();
                // The solid outline uses the content bounds (useContentBounds true), combined with
                // the visible area through zAZk.
                var outlineRect = eAZd.PAZt.zAZk(GetBoundingRectNotNegative(currentWidget, true), visibleRect, true);
                DrawBorderWithPosition(output, (NA5v.GA5f)outlineRect, new AxShape.AxLinePen(borderColor, 1d), 0.5, Quaratia.Platform.Position.All);
            }

            var (left, top, right, bottom) = currentWidget.hyMO();
            bool clipped = false;
            global::Geometry.Rect boundingRect = global::Geometry.Rect.Empty;
            if (!visibleRect.IsEmpty(false))
            {
                boundingRect = GetBoundingRectNotNegative(currentWidget, false);
                // Unlike the repeater case, clipping is set whenever WA52 returns false for the
                // bounding rectangle against the visible area, so any side can count.
                clipped = !boundingRect.WA52(visibleRect);
            }
            if (!(left || top || right || bottom || clipped))
                return;

            global::Geometry.Rect selectionRect = !boundingRect.IsEmpty(false) ? boundingRect : GetBoundingRectNotNegative(currentWidget, false);
            var dash = new AxShape.AxLinePen(OUrW.oUr0.GUNC(), 1d, Quaratia.Platform.AxDashStyle.Custom);
            dash.iAnQ(new double[] { 2d, 5d });
            dash.AAnk = 0.5;

            var position = Quaratia.Platform.Position.None;
            if (left || (clipped && visibleRect.Left < selectionRect.Left))
            {
                position |= Quaratia.Platform.Position.Left;
            }
            if (top || (clipped && visibleRect.Top < selectionRect.Top))
            {
                position |= Quaratia.Platform.Position.Top;
            }
            // Right and bottom are added for clipping only when FitToContent is off in dyMB() and
            // the visible area reaches past that side.
            if (right || (clipped && !currentWidget.dyMB().FitToContent && visibleRect.Right > selectionRect.Right))
            {
                position |= Quaratia.Platform.Position.Right;
            }
            if (bottom || (clipped && !currentWidget.dyMB().FitToContent && visibleRect.Bottom > selectionRect.Bottom))
            {
                position |= Quaratia.Platform.Position.Bottom;
            }
            DrawBorderWithPosition(output, (NA5v.GA5f)selectionRect, dash, 0.5, position);
        }

        /// <summary>
        /// Returns the zoomed rectangle of the container being edited: the current panel diagram
        /// when Ucjn() is non-null and equals zcbQ(), otherwise jcjX().
        /// </summary>
        public global::Geometry.Rect GetEditingBoundingRect(bool useContentBounds = false)
        {
            Quaratia.DocumentModel.Objects.IEditContainer editContainer;
            if (Ucjn() != null && zcbQ() == Ucjn())
            {
                editContainer = Ucjn().CurrentPanelDiagram;
            }
            else
            {
                // An explicit cast, so an object that does not implement IEditContainer throws
                // InvalidCastException here.
                editContainer = (Quaratia.DocumentModel.Objects.IEditContainer)jcjX();
            }
            return GetBoundingRectNotNegative(editContainer, useContentBounds);
        }

        /// <summary>
        /// Chooses the source rectangle by container type; useContentBounds switches to content
        /// bounds for the types that offer them.
        /// </summary>
        private global::Geometry.Rect GetBoundingRectNotNegative(Quaratia.DocumentModel.Objects.IEditContainer editContainer, bool useContentBounds = false)
        {
            global::Geometry.Rect rect = global::Geometry.Rect.Empty;
            // Type tests run in order, so a Repeater match takes precedence over the later tests.
            // Layer ignores useContentBounds, and any other type keeps Rect.Empty before the
            // offset and zoom are applied.
            if (editContainer is Quaratia.DocumentModel.Objects.Repeater repeater)
            {
                rect = useContentBounds ? repeater.GetContentBounds(true, false) : repeater.fyP2();
            }
            else if (editContainer is SyMy.ByMI widget)
            {
                rect = useContentBounds ? widget.GyMF() : widget.EyMq();
            }
            else if (editContainer is Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel)
            {
                rect = useContentBounds ? dynamicPanel.CurrentPanelDiagram.GyMF() : dynamicPanel.BoundingRect;
            }
            else if (editContainer is Quaratia.DocumentModel.Objects.Layer layer)
            {
                rect = layer.BoundingRect;
            }
            // The rectangle is offset by the container's position relative to Diagram and then
            // scaled by Zoom. For example, with a rect at (10,10), an offset of (5,0) and a scale
            // of 2, the result is at (30,20).
            return (rect + editContainer.FLRY(Diagram)) * Zoom;
        }
    }
}
