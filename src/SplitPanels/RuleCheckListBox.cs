/*
 * Concrete split grid whose splitters are UK4.DockMarker controls built with !Vertical; the two
 * end markers get false, while each inserted cell gets its own marker with true and a dock side.
 * Pointer handlers give the first unlocked marker near the pointer its cursor and consume the
 * event. OnSplitterDragged turns a marker drag into new sizes for the cells on either side, then
 * calls the OnCellsResized hook.
 */
using System;

using Quaratia.Platform;
using SplitGrids;
using Cell = MC3.WCq<Qw3.kwG>.Trhu;

namespace SplitPanels {
    public class RuleCheckListBox : SplitGrid<UK4.DockMarker> {
        private bool cursorOverridden;

        public RuleCheckListBox(bool vertical) : base(vertical) {
        }

        public override fKQ.yKm CreateLeadingSplitter() {
            return new UK4.DockMarker(!this.Vertical, false, DockStyle.None);
        }

        public override fKQ.yKm CreateTrailingSplitter() {
            return new UK4.DockMarker(!this.Vertical, false, DockStyle.None);
        }

        public void AddCell(GridSizing.GridSize size, Qw3.kwG content, DockStyle dock = DockStyle.None) {
            // Count(this) - 1 targets the slot before the trailing marker; InsertCellAt then
            // places the content and its new marker.
            InsertCell(FHt.jHD.Count(this) - 1, size, content, dock);
        }

        public void InsertCell(int index, GridSizing.GridSize size, Qw3.kwG content, DockStyle dock = DockStyle.None) {
            InsertCellAt(index, size, content, new UK4.DockMarker(!this.Vertical, true, dock), true);
        }

        public override void VFrn(K7T.C7v e) {
            // Only the first unlocked marker near e.Location is handled: jYQP(true), its cursor
            // passed to dF7o and the event flagged through fqSw, skipping base.VFrn; with no match
            // the base handling runs.
            foreach (UK4.DockMarker splitter in FHt.jHD.S2Eh<UK4.DockMarker>(FYQI())) {
                if (splitter.IsNearMarker(e.Location) && !splitter.NFre()) {
                    splitter.jYQP(true);
                    B7o.O78.jq5V().dF7o(splitter.Cursor, false);
                    e.fqSw(true);
                    return;
                }
            }
            base.VFrn(e);
        }

        public override void PFvW(K7T.C7v e) {
            foreach (UK4.DockMarker splitter in FHt.jHD.S2Eh<UK4.DockMarker>(FYQI())) {
                if (splitter.IsNearMarker(e.Location) && !splitter.NFre()) {
                    B7o.O78.jq5V().AFRi(splitter.Cursor);
                    cursorOverridden = true;
                    e.fqSw(true);
                    return;
                }
            }

            // cursorOverridden makes Host.VYT1 run once after the pointer leaves the markers that
            // set a cursor, not on every later event.
            if (cursorOverridden) {
                Host.VYT1();
                cursorOverridden = false;
            }
            base.PFvW(e);
        }

        /// <summary>
        /// Empty hook; it is reached after every drag that finds cells on both sides, even when
        /// neither branch below changed a size.
        /// </summary>
        public virtual void OnCellsResized(Cell before, Cell after) {
        }

        public void OnSplitterDragged(object sender, K7T.C7v e) {
            UK4.DockMarker splitter = (UK4.DockMarker)sender;
            var pointer = splitter.JYU1(e.Location, true);
            var origin = JYU1(splitter.Location, true);
            // delta is the pointer's offset from the marker's origin along the grid's axis, both
            // converted with JYU1.
            double delta = this.Vertical ? pointer.Y - origin.Y : pointer.X - origin.X;
            int index = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(splitter, IndexProperty);

            Cell before;
            Cell after;
            // DockSide picks the neighbours: Left takes the cell directly before the marker and
            // searches later cells with Hc0a, Right mirrors that, other sides search both ways; a
            // search finding nothing ends the drag below.
            switch (splitter.DockSide) {
            case DockStyle.Left:
                before = Cells[index - 1];
                after = FHt.jHD.i2e2<Cell>(FHt.jHD.b2ev<Cell>(Cells, index + 1), cell => cell.Hc0a());
                break;
            case DockStyle.Right:
                before = FHt.jHD.j2ei<Cell>(FHt.jHD.Y2eX<Cell>(Cells, index), cell => cell.Hc0a());
                after = Cells[index + 1];
                break;
            default:
                before = FHt.jHD.j2ei<Cell>(FHt.jHD.Y2eX<Cell>(Cells, index), cell => cell.Hc0a());
                after = FHt.jHD.i2e2<Cell>(FHt.jHD.b2ev<Cell>(Cells, index + 1), cell => cell.Hc0a());
                break;
            }

            if (before == null || after == null) {
                return;
            }

            // When both cells pass Hc0a the change is shared: a before size rejected by Dc0U is
            // clamped to Kc00..yc0b and delta recomputed, after takes -delta, and if after must be
            // clamped the before size is redone and the drag dropped if it fails.
            if (before.Hc0a() && after.Hc0a()) {
                double beforeSize = before.Size;
                double newBeforeSize = beforeSize + delta;
                if (!before.Dc0U(newBeforeSize)) {
                    newBeforeSize = global::MathUtilities.MathExtensions.Clamp(newBeforeSize, before.Kc00(), before.yc0b());
                    delta = newBeforeSize - before.Size;
                }

                double afterSize = after.Size;
                double newAfterSize = afterSize - delta;
                if (!after.Dc0U(newAfterSize)) {
                    newAfterSize = global::MathUtilities.MathExtensions.Clamp(newAfterSize, after.Kc00(), after.yc0b());
                    delta = newAfterSize - after.Size;
                    newBeforeSize = beforeSize + delta;
                    if (!before.Dc0U(newBeforeSize)) {
                        return;
                    }
                }

                using (cYUy(true)) {
                    double beforeGridSize = before.GridSize.Size;
                    double afterGridSize = after.GridSize.Size;
                    // Each GridSize is scaled by the ratio of new to old size. Example: sizes 200
                    // and 300, grid sizes 1 and 1, delta 50 give 250 and 250, so 1.25 and about
                    // 0.833.
                    double scaledBefore = newBeforeSize / beforeSize * beforeGridSize;
                    double scaledAfter = newAfterSize / afterSize * afterGridSize;
                    before.GridSize = GridSizing.GridSize.Proportional(scaledBefore, before.Kc00(), before.yc0b());
                    after.GridSize = GridSizing.GridSize.Proportional(scaledAfter, after.Kc00(), after.yc0b());
                }
            } else if (before.Fc0p()) {
                double newSize = before.Size + delta;
                // Sizes within 8 of 260 snap to 260, e.g. 255 becomes 260, before clamping; the
                // move is abandoned unless after accepts the opposite change, and only before gets
                // a Fixed size.
                if (Math.Abs(newSize - 260d) < 8d) {
                    newSize = 260d;
                }
                if (!before.Dc0U(newSize)) {
                    newSize = global::MathUtilities.MathExtensions.Clamp(newSize, before.Kc00(), before.yc0b());
                    delta = newSize - before.Size;
                }
                if (!after.Dc0U(after.Size - delta)) {
                    return;
                }

                using (cYUy(true)) {
                    before.GridSize = GridSizing.GridSize.Fixed(newSize, before.Kc00());
                }
            } else if (after.Fc0p()) {
                double newSize = after.Size - delta;
                // Mirror of the branch above for a Fixed after cell, whose size moves against
                // delta.
                if (Math.Abs(newSize - 260d) < 8d) {
                    newSize = 260d;
                }
                if (!after.Dc0U(newSize)) {
                    newSize = global::MathUtilities.MathExtensions.Clamp(newSize, after.Kc00(), after.yc0b());
                    delta = newSize - after.Size;
                }
                if (!before.Dc0U(before.Size + delta)) {
                    return;
                }

                using (cYUy(true)) {
                    after.GridSize = GridSizing.GridSize.Fixed(newSize, after.Kc00());
                }
            }

            OnCellsResized(before, after);
        }
    }
}
