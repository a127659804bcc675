/*
 * Handles keyboard-driven editing on the diagram canvas. Arrow keys nudge the selected widgets, or
 * scroll the view when every selected widget is locked. A selection can be stepped forward or
 * backward through the diagram's widgets, wrapping at the ends. A snapping routine computes the
 * offset that pulls a point onto guides, diagram segments, print-page edges or the grid. After a
 * nudge, a reusable timer is restarted; its handler clears the BytX flag and calls sM6S again, so
 * the flag stays set while key presses keep arriving.
 */
using System;
using System.Collections.Generic;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        // moves selected widgets according to the arrow key direction
        private bool IMUA(Quaratia.Platform.Direction direction)
        {
            // Returning false reports the key as not handled while text editing is active, so no
            // widget moves.
            if (IsTextEditing()) return false;

            // Either of the two checked keys counts as shift.
            bool shiftKey = AppRuntime.AppHost.Services.eCtG(Quaratia.Constants.AxKeys.Shift) || AppRuntime.AppHost.Services.eCtG(AppRuntime.AppHost.SitePageFileLookup.FCnw());

            // When the selection resolves to an inline link, the object that W0TY returns for the
            // first selected item is selected instead, and that object is the one moved.
            if (Wgh.zgc.RTqu(Selection) is Quaratia.DocumentModel.Objects.InlineLink)
            {
                SelectOnlyObject(Wgh.zgc.First<YJv.oJ2>(Selection).W0TY(), false, true);
            }

            var widgets = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.FlattenLayers(Selection, false));
            // If this check on the flattened widgets succeeds, the key is reported as handled
            // without moving anything.
            if (Wgh.zgc.WTqi<YJv.oJ2>(widgets, si.faa.feh)) return true;

            // With all widgets locked the view scrolls instead. For example, Right with shift adds
            // 100 times the right direction vector to WMjv's value, and without shift it adds 10
            // times.
            if (LJz.DiagramObjectExtensions.AllLocked(widgets, true))
            {
                // if shift key is pressed, use larger move factor
                double mul = shiftKey ? 100d : 10d;
                var scroll = global::Geometry.Vector2D.DirectionVectors[direction] * mul;
                cMjs(WMjv() + scroll);
                return true;
            }

            using (var keyboard = CreateContext(true))
            {
                // Without shift each press moves one unit along the direction vector; with shift
                // the step comes from SMYt, based on the widgets' sizing bounds.
                var position = shiftKey
                    ? SMYt(LJz.DiagramObjectExtensions.SizingBounds(widgets), direction, keyboard)
                    : global::Geometry.Vector2D.DirectionVectors[direction];

                // move widgets
                using (DvI.Yv1.Nv1u())
                {
                    // Only unlocked widgets are moved, inside the scope opened by Nv1u and closed
                    // when the using block ends.
                    gM61(Wgh.zgc.jTqX(LJz.DiagramObjectExtensions.Unlocked(widgets, true)), position, true, true);
                }

                // The timer is created once and reused. Stopping and restarting it on each press
                // means IMUj runs only after presses stop for its interval.
                if (NytA == null)
                    NytA = AppRuntime.AppHost.TimeoutInvoke(1000d, false, new EventHandler(IMUj), wxDc.FxDB.bJku(189752), false);

                BytX = true;
                NytA.Stop();
                NytA.Start();
                tMYK(true);
                AMY0(LJz.DiagramObjectExtensions.SizingBounds(widgets), Quaratia.Platform.Position.None, keyboard, true, true);
                sM6S();
            }

            return true;
        }

        /// <summary>
        /// Ends the post-move state started by IMUi: clears BytX, refreshes through sM6S, and stops
        /// the timer so it does not fire again.
        /// </summary>
        private void IMUj(object sender, System.EventArgs e)
        {
            BytX = false;
            sM6S();
            NytA.Stop();
        }

        /// <summary>
        /// Changes the selection by giving new index of new selected widget.
        /// </summary>
        /// <param name="change">Change in selection. Affects currently selected widget.</param>
        public bool AMUL(int change, bool withEdit = false)
        {
            if (Diagram == null) return true;

            // Any open edit is ended before the selection changes.
            EndEdit(true);

            // get all widgets in current active diagram
            var widgetsZ = LJz.DiagramObjectExtensions.ToObjectSet(LJz.DiagramObjectExtensions.FlattenContainers(WMXM()));
            if (widgetsZ.IsEmpty()) return true;

            List<YJv.oJ2> widgets = withEdit ? widgetsZ.l0WK() : Wgh.zgc.ITqD<YJv.oJ2>(widgetsZ);

            // empty selection - select first widget
            var current = Wgh.zgc.First<YJv.oJ2>(widgets);
            if (Selection.Count > 0)
            {
                // If no current widget is found, IndexOf gives -1, so a change of +1 lands on
                // index 0. Bounds are checked against widgetsZ.Count. With 5 widgets, index 4 plus
                // 1 wraps to 0 and index 0 minus 1 wraps to 4. Overshoot jumps to the opposite end
                // rather than wrapping modulo: index 3 plus 3 becomes 0.
                var currentIndex = widgets.IndexOf(Wgh.zgc.STqQ<YJv.oJ2>(widgets, Selection.j0Wm)) + change;

                // set into boundaries - new index is higher than widgets count
                if (currentIndex > widgetsZ.Count - 1)
                    currentIndex = 0;
                // new index is lower than zero
                else if (currentIndex < 0)
                    currentIndex = widgetsZ.Count - 1;

                current = widgets[currentIndex];
            }

            SelectOnlyObject(current, true, true);
            Focus();

            return true;
        }

        /// <summary>
        /// Returns whether grid or guide snapping applies; holding the configured key turns it off.
        /// </summary>
        public bool gMUz()
        {
            // Holding the key from VCnX turns snapping off, whatever the settings say.
            if (AppRuntime.AppHost.Services.eCtG(AppRuntime.AppHost.SitePageFileLookup.VCnX()))
                return false;

            return SnapToGuides || SnapToGrid;
        }

        /// <summary>
        /// Computes the offset that snaps the given point to guides, diagram segments, print guides or the grid.
        /// </summary>
        public global::Geometry.Vector2D bMYw(global::Geometry.Vector2D position, Ix7j.jx7C withKeyboard)
        {
            // Any axis that finds no snap target keeps a zero offset.
            global::Geometry.Vector2D delta = global::Geometry.Vector2D.Zero;

            // disable all snaps if angle shapes
            if (Selection.Count == 1 && Wgh.zgc.uT4I<YJv.oJ2>(Selection, 0).Rotation % 90d != 0d)
            {
                // For example, one widget rotated 45 degrees gives 45 % 90 = 45 and gets no
                // snapping, while 180 degrees still snaps. A multi-widget selection is never
                // exempted.
                return delta;
            }

            var diagram = vMjj() as lMo.IMY.TWP;
            // Only the Width of the converted size is used, as a single distance limit for both
            // axes.
            double threshold = exQj.dxQC.jmrm(new global::Quaratia.SizeD(OMAr(), 0d), withKeyboard).Width;

            // snap to guides, grid
            bool snapX = false, snapY = false;

            // snap vertically to guides
            if (SnapToGuides)
            {
                // Y candidates are tried in the order guides, diagram segments, print guides,
                // grid. Once snapY is set, every later Y candidate is skipped.
                double diffY = IMYy(GetGuidePositions(false), position.Y, "") - position.Y;
                if (Math.Abs(diffY) <= threshold)
                {
                    snapY = true;
                    delta.Y = diffY;
                }
            }

            // snap vertically to diagram segments
            if (diagram != null && G2e.a2K.Horizontal(diagram.Gy6c().Direction) && !snapY)
            {
                // Segment values are used for Y only when the diagram's direction is horizontal.
                List<int> segments = diagram.Jy6d().GetSegmentValues(diagram.Gy6c().Direction);
                double diffY = IMYy(segments, position.Y, "") - position.Y;
                if (Math.Abs(diffY) <= threshold)
                {
                    snapY = true;
                    delta.Y = diffY;
                }
            }

            // snap vertically to print guides
            if (ShowPrintGuides && !snapY)
            {
                // Printable height 1000 and Y 1990 give 1.99, which rounds to 2, so the offset is
                // 2000 - 1990 = 10. It applies only if 10 is within the threshold.
                double diffY = global::Shared.Numerics.NumberExtensions.Round(position.Y / GetPrintableHeight(), 0, MidpointRounding.AwayFromZero) * GetPrintableHeight() - position.Y;
                if (Math.Abs(diffY) <= threshold)
                {
                    snapY = true;
                    delta.Y = diffY;
                }
            }

            // calculate delta according to grid snapping
            if (SnapToGrid && !snapY)
            {
                // Grid height 20 and Y 47 give 2.35, which rounds to 2, for an offset of -7. Y 50
                // gives 2.5, which rounds away from zero to 3, for an offset of +10.
                double diffY = global::Shared.Numerics.NumberExtensions.Round(position.Y / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height - position.Y;
                if (Math.Abs(diffY) <= threshold)
                {
                    snapY = true;
                    delta.Y = diffY;
                }
            }

            // snap horizontally to guides
            if (SnapToGuides)
            {
                // The X axis is handled independently, with the same priority order and the snapX
                // flag.
                double diffX = IMYy(GetGuidePositions(true), position.X, "") - position.X;
                if (Math.Abs(diffX) <= threshold)
                {
                    snapX = true;
                    delta.X = diffX;
                }
            }

            // snap horizontally to diagram segments
            if (diagram != null && G2e.a2K.Vertical(diagram.Gy6c().Direction) && !snapX)
            {
                List<int> segments = diagram.Jy6d().GetSegmentValues(diagram.Gy6c().Direction);
                double diffX = IMYy(segments, position.X, "") - position.X;
                if (Math.Abs(diffX) <= threshold)
                {
                    snapX = true;
                    delta.X = diffX;
                }
            }

            // snap horizontally to print guides
            if (ShowPrintGuides && !snapX)
            {
                double diffX = global::Shared.Numerics.NumberExtensions.Round(position.X / GetPrintableWidth(), 0, MidpointRounding.AwayFromZero) * GetPrintableWidth() - position.X;
                if (Math.Abs(diffX) <= threshold)
                {
                    snapX = true;
                    delta.X = diffX;
                }
            }

            // calculate delta according to grid snapping
            if (SnapToGrid && !snapX)
            {
                double diffX = global::Shared.Numerics.NumberExtensions.Round(position.X / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width - position.X;
                if (Math.Abs(diffX) <= threshold)
                {
                    snapX = true;
                    delta.X = diffX;
                }
            }

            // The result may move only one axis, both axes or neither.
            return delta;
        }

        private global::Geometry.Vector2D SMYt(gxqi.Qxqy withKeyboard, Quaratia.Platform.Direction rawDirection, Ix7j.jx7C absolutePointF)
        {
            bool useExistingSnap;
            // Forwards the bounds and direction to XMYh and discards its out flag.
            return XMYh(withKeyboard, rawDirection, out useExistingSnap);
        }
    }
}
