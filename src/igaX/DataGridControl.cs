/*
 * Implements auto-scrolling and drag-to-reorder for the grid's columns and rows, and extends the
 * selection while the pointer is held outside the current cell. A drag starts with BeginColumnDrag
 * or BeginRowDrag, which set PgC7 or qgC4. ActivateColumnDrag or ActivateRowDrag then turns the
 * pending drag into an active one. While a drag or uUS4() holds, StartAutoScroll runs a reusable
 * timer whose ticks nudge the drag offset or selection toward the pointer. StopAutoScroll halts
 * the timer and, with apply, commits the move.
 */
namespace igaX {
    using System;
    using System.Linq;

    public partial class DataGridControl : hUXG.TUXY<YUlT.KUlH> {
        /// <summary>
        /// Returns early unless uUS4() holds or a drag is active, and also whenever JgDe() is true.
        /// </summary>
        private void StartAutoScroll() {
            if (!uUS4() && !IsColumnDragging && !IsRowDragging) {
                return;
            }
            if (JgDe()) {
                return;
            }
            cUSV().tUzq();
            // The timer is created on the first start and reused afterwards, so later starts only
            // restart it.
            if (HgC0 == null) {
                HgC0 = B12G.C123.h12m(100d, true, new EventHandler(OnAutoScrollTick), lLQ0.ELQe.ULf1(115984), false);
            }
            HgC0.Start();
            lgD0(true);
        }

        /// <summary>
        /// With apply, an active column drag is committed first; a row drag is committed only when
        /// no column drag is active. Without apply, any drag is left as it is and only the timer
        /// stops.
        /// </summary>
        internal void StopAutoScroll(bool apply = false) {
            if (IsColumnDragging & apply) {
                EndColumnDrag(true);
            } else if (IsRowDragging & apply) {
                EndRowDrag(true);
            }
            if (apply) {
                BUS8(false);
            }
            if (!cUSV().YOs7()) {
                cUSV().IUzL();
            }
            // HgC0 is still null if StartAutoScroll never got past its early returns, hence the
            // check.
            zUR5.xURP timer = HgC0;
            if (timer != null) {
                timer.Stop();
            }
            lgD0(false);
        }

        private void OnAutoScrollTick(object sender, EventArgs e) {
            // The tick reacts to the distance between ngCX and FgCW, routed to the active drag or
            // else to the selection.
            global::Quaratia.Geometry.Vector2D diff = ngCX - FgCW;
            if (IsColumnDragging) {
                AutoScrollColumnDrag(diff);
            } else if (IsRowDragging) {
                AutoScrollRowDrag(diff);
            } else {
                AutoScrollSelection(diff);
            }
        }

        private void AutoScrollColumnDrag(global::Quaratia.Geometry.Vector2D change) {
            // No scroll while the pointer is inside X in (30, viewport width] and Y in (0,
            // Height]; the 30 matches the column origin used by GetColumnIndexAt.
            if (ngCX.X > 30d && ngCX.X <= cUSV().DUzf().Width && ngCX.Y > 0d && ngCX.Y <= Height) {
                return;
            }
            // Each tick moves one fifth of the horizontal distance, e.g. a distance of 50 moves
            // 10.
            global::Quaratia.Geometry.Vector2D xyDiff = (global::Quaratia.Geometry.Vector2D)(change.X / 5d, 0d);
            // Keeps UgCa + RgCl within [0, WUz0().Width]; with RgCl 130 and width 1000, UgCa stays
            // in [-130, 870].
            UgCa = global::Utilities.Numerics.NumericExtensions.Clamp(UgCa + xyDiff.X, -RgCl, cUSV().WUz0().Width - RgCl);
            QgCu = GetColumnIndexAt(UgCa + RgCl);
            yU6B.OU6i viewport = cUSV();
            viewport.ScrollLocation = viewport.ScrollLocation + xyDiff;
            Ngkg();
        }

        private void AutoScrollRowDrag(global::Quaratia.Geometry.Vector2D change) {
            // Like the column case, but the top edge is iUSZ() rather than 0 and the left edge is
            // 0 rather than 30.
            if (ngCX.X > 0d && ngCX.X <= cUSV().DUzf().Width && ngCX.Y > iUSZ() && ngCX.Y <= Height) {
                return;
            }
            global::Quaratia.Geometry.Vector2D xyDiff = (global::Quaratia.Geometry.Vector2D)(0d, change.Y / 5d);
            // Keeps jgCP + EgC6 within [0, WUz0().Height], then ogCC is the row under that
            // position.
            jgCP = global::Utilities.Numerics.NumericExtensions.Clamp(jgCP + xyDiff.Y, -EgC6, cUSV().WUz0().Height - EgC6);
            ogCC = GetRowIndexAt(jgCP + EgC6);
            yU6B.OU6i viewport = cUSV();
            viewport.ScrollLocation = viewport.ScrollLocation + xyDiff;
            Ngkg();
        }

        private void AutoScrollSelection(global::Quaratia.Geometry.Vector2D change) {
            // Row -1 is used when SUus() holds, and the clamp below also allows -1.
            int row = SUus() ? -1 : yUl1.First;
            int column = yUl1.Second;
            global::Geometry.Rect bounds = eUZw(row, column).rOs2();
            if (row != -1) {
                bounds.Y = bounds.Y + iUSZ();
                bounds.Location = bounds.Location - bUSe();
            }
            global::Quaratia.Geometry.Vector2D point = ngCX;
            // Shifts the pointer left by the same 30 used as the column origin.
            point.X = point.X - 30d;
            int deltaX = 0;
            // Moving right needs the pointer past the cell or past Width. Moving left needs it
            // both left of the cell and left of 0.
            if (point.X > bounds.Right || point.X > Width) {
                deltaX = 1;
            } else if (point.X < bounds.Left && point.X < 0d) {
                deltaX = -1;
            }
            int deltaY = 0;
            if (point.Y > bounds.Bottom) {
                deltaY = 1;
            } else if (point.Y < bounds.Top) {
                deltaY = -1;
            }
            if (deltaX == 0 && deltaY == 0) {
                return;
            }
            // A tick moves at most one cell per axis. The result is clamped to row [-1, cUS2()]
            // and column [0, qgDM()]; e.g. row 0 with the pointer above the cell becomes -1.
            column += deltaX;
            row += deltaY;
            if (row < -1) {
                row = -1;
            }
            if (row > cUS2()) {
                row = cUS2();
            }
            if (column < 0) {
                column = 0;
            }
            if (column > qgDM()) {
                column = qgDM();
            }
            XOFN.YOFg cell = eUZw(row, column);
            if (cell == null) {
                return;
            }
            qUui(cell);
            // For row -1 the cell in row 0 of that column is passed instead.
            nUZH(row == -1 ? eUZw(0, column) : cell, false);
        }

        #region Special
        /// <summary>
        /// Active only when PgC7 is set and wgaQ() is true; set but inactive counts as pending.
        /// </summary>
        internal bool IsColumnDragging {
            get {
                hga3.KgaY column = PgC7;
                return column != null && column.wgaQ();
            }
        }

        internal bool IsRowDragging {
            get {
                cVMk row = qgC4;
                return row != null && row.nVM5();
            }
        }

        private bool IsColumnDragPending {
            get {
                return PgC7 != null && !PgC7.wgaQ();
            }
        }

        private bool IsRowDragPending {
            get {
                return qgC4 != null && !qgC4.nVM5();
            }
        }

        /// <summary>
        /// Requires exactly one entry in lMJX() and exactly one in DMJQ().
        /// </summary>
        public bool HasSingleRowSelection {
            get {
                return VUKo.lMJX().Count() == 1 && VUKo.DMJQ().Count == 1;
            }
        }

        public bool HasSingleColumnSelection {
            get {
                return VUKo.lMJX().Count() == 1 && VUKo.fMJo().Count == 1;
            }
        }
        #endregion

        /// <summary>
        /// Ignored unless exactly one column is selected. fgCk sums the preceding widths plus one
        /// sLlg() per gap between them; widths 80 and 100 with sLlg 1 give 181, so RgCl = 211 +
        /// offset.
        /// </summary>
        private void BeginColumnDrag(hga3.KgaY column, double offset) {
            if (!HasSingleColumnSelection) {
                return;
            }
            PgC7 = column;
            RgCK = column.Width;
            int index = column.vLzc();
            LgCS = index;
            QgCu = index;
            fgCk = TUSv().Take(LgCS).Sum() + Math.Max(0, LgCS - 1) * sLlg();
            RgCl = 30d + fgCk + offset;
            UgCa = 0d;
            Host.SetCursor(BMwZ.mMwX.KMtL(), false);
        }

        private void BeginRowDrag(cVMk row, double offset) {
            if (!HasSingleRowSelection) {
                return;
            }
            qgC4 = row;
            QgCR = row.Height;
            int index = row.hVMR();
            cgCD = index;
            ogCC = index;
            // Row start is index times the dragged row's height, e.g. index 3 and height 20 give
            // 60.
            jgC5 = cgCD * QgCR;
            EgC6 = jgC5 + offset;
            jgCP = 0d;
            Host.SetCursor(BMwZ.mMwX.KMtL(), false);
        }

        /// <summary>
        /// qgC4 must already be set by BeginRowDrag, since it is dereferenced here.
        /// </summary>
        private void ActivateRowDrag() {
            IUuM(null);
            qgC4.OVM4(true);
            Ngkg();
        }

        private void EndRowDrag(bool apply = false) {
            // The row is moved only when committing and the target differs; cursor and drag state
            // are reset in every case.
            if (apply && cgCD != ogCC) {
                Rg7U(cgCD, ogCC, false);
                bUZ9();
            }
            Host.ResetCursor();
            qgC4.OVM4(false);
            qgC4 = null;
            Ngkg();
        }

        private void ActivateColumnDrag() {
            PgC7.sgaf(true);
            if (hLlA()) {
                wgRC.lgRD feedback = qUKf.mOFa(PgC7.vLzc()) as wgRC.lgRD;
                if (feedback != null) {
                    feedback.Ag6I(true);
                }
            }
            IUuM(null);
            Ngkg();
        }

        private void EndColumnDrag(bool apply = false) {
            if (apply) {
                // The move is made only to a different target; when aUSG() holds, it must also lie
                // before the last column. Otherwise IUuM(PgC7) and RUZb are called instead.
                if (LgCS != QgCu && QgCu < Columns.Count() - (aUSG() ? 1 : 0)) {
                    lg7s(LgCS, QgCu, false);
                } else {
                    IUuM(PgC7);
                    RUZb(new ValueTypes.ValuePair<int, int>(cUS2(), tUu1()));
                }
            }
            Host.ResetCursor();
            PgC7.sgaf(false);
            if (hLlA()) {
                wgRC.lgRD feedback = qUKf.mOFa(PgC7.vLzc()) as wgRC.lgRD;
                if (feedback != null) {
                    feedback.Ag6I(false);
                }
            }
            // Clearing PgC7 ends both the active and the pending column states.
            PgC7 = null;
            Ngkg();
        }

        /// <summary>
        /// Walks the widths from 30, adding width plus sLlg(). With widths 80 and 100, sLlg 1 and x
        /// 150, the check fails at 110 and passes at 211, giving index 1. With aUSG() the walk
        /// stops before the last entry.
        /// </summary>
        private int GetColumnIndexAt(double x) {
            double position = 30d;
            int index = 0;
            foreach (double width in TUSv()) {
                if (aUSG() && index + 1 == TUSv().Count() - 1) {
                    break;
                }
                if (x < position + width) {
                    break;
                }
                position += width + sLlg();
                index++;
            }
            return Math.Min(index, qgDM());
        }

        private int GetRowIndexAt(double y) {
            // Truncates y divided by the dragged row's height, e.g. 65 / 20 gives 3, clamped to
            // [0, cUS2()].
            return (int)global::Utilities.Numerics.NumericExtensions.Clamp(y / qgC4.Height, 0d, cUS2());
        }
    }
}
