/*
 * Runs drag-and-scroll for a grid: reorders columns or rows by dragging their headers, and extends
 * the cell selection while the pointer is held outside the visible area. A mouse-down on a header
 * records a pending drag. A timer started by StartAutoScroll then calls OnAutoScrollTick every 100
 * units; each tick moves the drag target or the selection by the pointer offset kh8R minus qh8O.
 * StopAutoScroll stops the timer and, when asked to commit, ends whichever drag is active.
 */
using System;
using System.Linq;
using Quaratia.Platform;
using Panel = pjm.ajw;
using Host = AppRuntime.AppHost;
using Properties = wxDc.FxDB;
using Linq = System.Linq.Enumerable;
using Vector = global::Geometry.Vector2D;
using Rect = gxqi.Qxqy;

namespace KLs {
    public partial class Ojz : G0o.j0F<E0c.G0B> {
        private void StartAutoScroll() {
            // Auto-scroll runs only when nsTm() holds or a column or row drag is active, and never
            // while nhoR() holds.
            if (!nsTm() && !IsColumnDragging() && !IsRowDragging()) {
                return;
            }

            if (nhoR()) {
                return;
            }

            Hsyk().qsgy();

            // The timer is created once and reused on later calls.
            if (nh84 == null) {
                nh84 = AppRuntime.AppHost.TimeoutInvoke(100d, true, OnAutoScrollTick, Properties.bJku(116876), false);
            }

            nh84.Start();
            jhox(true);
        }

        internal void StopAutoScroll(bool commit = false) {
            // A commit ends a column drag in preference to a row drag; without a commit the drag's
            // state is left in place.
            if (IsColumnDragging() && commit) {
                EndColumnDrag(true);
            } else if (IsRowDragging() && commit) {
                EndRowDrag(true);
            }

            if (commit) {
                esTW(false);
            }

            if (!Hsyk().RsoB()) {
                Hsyk().xsgT();
            }

            if (nh84 != null) {
                nh84.Stop();
            }

            jhox(false);
        }

        private void OnAutoScrollTick(object sender, EventArgs e) {
            // The vector from qh8O to the pointer sets both the scroll direction and the speed.
            var delta = kh8R - qh8O;

            if (IsColumnDragging()) {
                ScrollForColumnDrag(delta);
                return;
            }

            if (IsRowDragging()) {
                ScrollForRowDrag(delta);
                return;
            }

            ExtendSelection(delta);
        }

        private void ScrollForColumnDrag(Vector delta) {
            // No scrolling while the pointer is inside the area right of the 30-unit left margin
            // and within the height.
            if (kh8R.X > 30 && kh8R.X <= Hsyk().psgQ().Width && kh8R.Y > 0 && kh8R.Y <= Height) {
                return;
            }

            // Each tick moves a fifth of the horizontal offset, so a pointer 50 units past the
            // edge moves 10 units per tick.
            Vector step = (Vector)(delta.X / 5, 0d);
            // The clamp keeps ph8k + Ch8P, the dragged point's absolute position, between 0 and
            // Tsgl().Width.
            ph8k = global::Shared.Numerics.NumberExtensions.Clamp(ph8k + step.X, -Ch8P, Hsyk().Tsgl().Width - Ch8P);
            Th8i = ColumnIndexAt(ph8k + Ch8P);
            Hsyk().fsg1(Hsyk().Isg3() + step);
            jhb5();
        }

        private void ScrollForRowDrag(Vector delta) {
            // Rows use EsyL() as the top edge of the area where no scrolling happens.
            if (kh8R.X > 0 && kh8R.X <= Hsyk().psgQ().Width && kh8R.Y > EsyL() && kh8R.Y <= Height) {
                return;
            }

            Vector step = (Vector)(0d, delta.Y / 5);
            bh8I = global::Shared.Numerics.NumberExtensions.Clamp(bh8I + step.Y, -Kh8E, Hsyk().Tsgl().Height - Kh8E);
            Jh8Q = RowIndexAt(bh8I + Kh8E);
            Hsyk().fsg1(Hsyk().Isg3() + step);
            jhb5();
        }

        private void ExtendSelection(Vector delta) {
            // A row of -1 stands for the header row when esTl() holds.
            int row = esTl() ? -1 : bsv1.First;
            int column = bsv1.Second;

            Rect bounds = msMf(row, column).AbsoluteBounds;
            if (row != -1) {
                // Body cells are shifted down by EsyL() and by the negated osyp(), so they match
                // the pointer's coordinates.
                bounds.Y += EsyL();
                bounds.Location -= osyp();
            }

            Vector point = kh8R;
            // The pointer is moved 30 units left, matching the left margin used in the column
            // layout.
            point.X -= 30;

            int columnStep = 0;
            // The selection moves at most one cell per axis on each tick.
            if (point.X > bounds.Right || point.X > Width) {
                columnStep = 1;
            } else if (point.X < bounds.Left || point.X < 0) {
                columnStep = -1;
            }

            int rowStep = 0;
            if (point.Y > bounds.Bottom) {
                rowStep = 1;
            } else if (point.Y < bounds.Top) {
                rowStep = -1;
            }

            if (columnStep == 0 && rowStep == 0) {
                return;
            }

            column += columnStep;
            row += rowStep;

            // Clamps the row to -1 through qsTJ() and the column to 0 through Lh7S().
            if (row < -1) {
                row = -1;
            }

            if (row > qsTJ()) {
                row = qsTJ();
            }

            if (column < 0) {
                column = 0;
            }

            if (column > Lh7S()) {
                column = Lh7S();
            }

            var cell = msMf(row, column);
            if (cell == null) {
                return;
            }

            isTo(cell);
            // When the target is the header row, the body cell in row 0 of that column is passed
            // to qsMD.
            qsMD(row == -1 ? msMf(0, column) : cell, false);
        }

        internal bool IsColumnDragging() {
            if (jh81 == null) {
                return false;
            }

            return jh81.nhbx();
        }

        internal bool IsRowDragging() {
            if (ah8Z == null) {
                return false;
            }

            return ah8Z.Ky5p();
        }

        /// <summary>
        /// Pending means a header was pressed, but nhbx() has not yet reported an active drag.
        /// </summary>
        private bool IsColumnDragPending() {
            if (jh81 == null) {
                return false;
            }

            return !jh81.nhbx();
        }

        private bool IsRowDragPending() {
            if (ah8Z == null) {
                return false;
            }

            return !ah8Z.Ky5p();
        }

        private void BeginColumnDrag(Panel header, double offset) {
            jh81 = header;
            Fh8g = header.Width;
            lh8a = Th8i = header.gC1I();
            // Adds the widths of the columns before this one plus one XC4G() gap between each
            // pair. With widths 100 and 80, a gap of 2 and index 2, this gives 182.
            lh83 = Linq.Sum(zsy6().Take(lh8a)) + Math.Max(0, lh8a - 1) * XC4G();
            // Ch8P is where the pointer grabbed the header, in absolute coordinates. ph8k holds
            // the movement since then, starting at zero.
            Ch8P = 30 + lh83 + offset;
            ph8k = 0;
            Host.LsFN(bxT8.rxTa.aWbx(), false);
        }

        private void BeginRowDrag(nDD row, double offset) {
            ah8Z = row;
            bh8G = row.Height;
            Vh8K = Jh8Q = row.Sy5Y();
            // Assumes that every row has the height of the dragged row.
            Vh8l = Vh8K * bh8G;
            Kh8E = Vh8l + offset;
            bh8I = 0;
            Host.LsFN(bxT8.rxTa.aWbx(), false);
        }

        private void StartRowDrag() {
            JsTQ(null);
            ah8Z.My5X(true);
            jhb5();
        }

        private void EndRowDrag(bool commit = false) {
            // The rows are moved only when the target index differs from the starting one.
            if (commit && Vh8K != Jh8Q) {
                RhDp(Vh8K, Jh8Q);
                SsMb();
            }

            Host.BsFS();
            // Needs ah8Z to be set; it is cleared afterwards, so a second call without a new
            // BeginRowDrag would fail.
            ah8Z.My5X(false);
            ah8Z = null;
            jhb5();
        }

        private void StartColumnDrag() {
            jh81.Chba(true);

            if (fC43()) {
                if (Bs0Y.GetControl(jh81.gC1I()) is YL7.eLQ column) {
                    column.ThdI(true);
                }
            }

            JsTQ(null);
            jhb5();
        }

        private void EndColumnDrag(bool commit = false) {
            if (commit) {
                // When Vsy2() holds, the final column can't be a drop target.
                int columnLimit = Linq.Count(Columns) - (Vsy2() ? 1 : 0);
                if (lh8a != Th8i && Th8i < columnLimit) {
                    hhDL(lh8a, Th8i);
                } else {
                    // For a drag that does not move the column, JsTQ receives the header and the
                    // pair (qsTJ(), csTk()) is passed to NsM8.
                    JsTQ(jh81);
                    NsM8(new ValueTypes.ValuePair<int, int>(qsTJ(), csTk()));
                }
            }

            Host.BsFS();
            jh81.Chba(false);

            if (fC43()) {
                if (Bs0Y.GetControl(jh81.gC1I()) is YL7.eLQ column) {
                    column.ThdI(false);
                }
            }

            jh81 = null;
            jhb5();
        }

        private int ColumnIndexAt(double x) {
            double left = 30;
            int index = 0;
            foreach (double width in zsy6()) {
                // When Vsy2() holds, the walk stops at index count minus 2, so the final column is
                // never returned.
                if (Vsy2() && index + 1 == Linq.Count(zsy6()) - 1) {
                    break;
                }

                // Each column covers its width plus a trailing gap. With widths 100 and 80, a gap
                // of 2 and x = 150, column 0 ends at 130, so the result is 1.
                if (x < left + width) {
                    break;
                }

                left += width + XC4G();
                index++;
            }

            return Math.Min(index, Lh7S());
        }

        private int RowIndexAt(double y) {
            // Truncates toward zero: with a row height of 20, y = 65 gives row 3.
            return (int)global::Shared.Numerics.NumberExtensions.Clamp(y / ah8Z.Height, 0, qsTJ());
        }

        private void OnHeaderMouseDown(object sender, QvZ.Sv4 e) {
            if (e.HvP5() != AxMouseButtons.Left) {
                return;
            }

            Panel panel = sender as Panel;
            if (panel == null) {
                return;
            }

            if (panel != rsTK()) {
                return;
            }

            // A drag starts only when the left button is used on the rsTK() header, NvPc() is 1
            // and msyD() allows it.
            if (e.NvPc() != 1) {
                return;
            }

            if (!msyD()) {
                return;
            }

            if (Vsy2() && panel.gC1I() == Linq.Count(zsy6()) - 1) {
                return;
            }

            // Only records the pending drag. StartColumnDrag still has to be called once the
            // header reports the drag as active.
            BeginColumnDrag(panel, e.Location.X);
        }
    }
}
