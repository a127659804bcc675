/*
 * Keeps a sortable grid's header rows, column list and scrolling view in step with each other.
 * Setting Header rebuilds the ColumnInfo list and the header panel and row, and optionally a
 * second row built by YUXu, then places one header cell per title through NUXS. Sorting records
 * the column in sUKR so HUX0 can reapply it, and rebuilds the view's item order through a
 * comparer. Scroll and resize handlers move or widen the header rows by the same amounts as the
 * content so the columns stay lined up.
 */
using System;
using System.Collections.Generic;
using AIVB;
using B12G;
using BAW8;
using eVaz;
using f1JK;
using hOM0;
using lLQ0;
using pA5n = global::Geometry.Rect;
using qUXb;
using Prototype.Library.Core;
using S18i;
using WUWq;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YOL6;
using yU6B;
namespace hUXG
{
    public abstract partial class TUXY<kUX3> : GridDefinition where kUX3 : TOLR, EUXj
    {
        private void IUXn(object sender, EventArgs e)
        {
            // The grid's EO9n gets the view's yO9v value plus iLlx, the header row height used in
            // Header, while OUK0 gets yO9v alone.
            EO9n(cUSV().yO9v() + iLlx());
            OUK0.EO9n(cUSV().yO9v());
        }
        public void Sort(int column)
        {
            // Passes the column's current flag, so fUXe inverts it and each call on the same
            // column flips the direction.
            fUXe(column, eVaz.mVap.yVRs<ColumnInfo>(Columns, column).SortAscending);
        }
        public void fUXe(int columnIndex, bool currentOrder)
        {
            ColumnInfo column = eVaz.mVap.yVRs<ColumnInfo>(Columns, columnIndex);
            // Clears every column's flag first, so at most the chosen column is left marked
            // ascending.
            foreach (ColumnInfo other in Columns)
            {
                other.SortAscending = false;
            }
            column.SortAscending = !currentOrder;
            Sort((IComparer<wOMe>)column.Sorter);
            // Stored even when the Sorter is null and no reorder happens, so HUX0 can later
            // reapply this column.
            sUKR = columnIndex;
        }
        private void Sort(IComparer<wOMe> comparer)
        {
            if (comparer == null)
            {
                return;
            }
            cUSV().dU6k();
            YOFg focused = cUSV().FUPi();
            // The rows are taken into a separate list, emptied out of the view, sorted there and
            // added back one by one, so the view's order becomes the sorted order.
            List<wOMe> rows = mVap.lVD1<wOMe>(Items);
            foreach (wOMe row in rows)
            {
                cUSV().RemoveItem(row);
            }
            mVap.RVDH<wOMe>(rows, comparer);
            foreach (wOMe row in rows)
            {
                cUSV().HU6J(row);
            }
            // The item that had focus before the removals is handed back to the view after the
            // re-add.
            cUSV().kUPB(focused);
            cUSV().AU6l(false, false);
            cUSV().dU67();
        }
        public void HUX0()
        {
            // A negative sUKR means no column has been sorted yet.
            if (sUKR < 0)
            {
                return;
            }
            // Skips a stale index: with sUKR 3 and iUZl() returning 3, 3 < 4 and nothing happens.
            if (iUZl() < sUKR + 1)
            {
                return;
            }
            ColumnInfo column = eVaz.mVap.yVRs<ColumnInfo>(Columns, sUKR);
            if (column.IsSorted)
            {
                // Passing the negated flag makes fUXe set SortAscending back to its current value,
                // so the same direction is reapplied, not toggled.
                fUXe(sUKR, !column.SortAscending);
            }
        }
        private void tUXW(object sender, EventArgs e)
        {
            dAPE scroll = cUSV().ScrollLocation;
            // Rows are shifted opposite to the scroll offset: scrolled 120 to the right gives x =
            // -120, keeping header cells over their columns.
            double x = -scroll.X;
            scroll = cUSV().ScrollLocation;
            double y = -scroll.Y;
            if (lUKQ != null)
            {
                // Each row is moved and COF6 called only when its offset actually changed.
                if (lUKQ.X != x)
                {
                    lUKQ.X = x;
                    lUKQ.COF6(false, false);
                }
            }
            if (hLlA())
            {
                if (qUKf.X != x)
                {
                    qUKf.X = x;
                    qUKf.COF6(false, false);
                }
            }
            // tUKW follows vertical scrolling, but the COF6 call goes to OUK0.
            if (aUSL())
            {
                if (tUKW.Y != y)
                {
                    tUKW.Y = y;
                    OUK0.COF6(false, false);
                }
            }
            cUSV().Content.COF6(false, false);
        }
        private void CUXX(object sender, i1Ju e)
        {
            if (!CUSA())
            {
                return;
            }
            PAk1 graphics = e.a1Jl();
            YOFg firstItem = eVaz.mVap.WV7Y<YOFg>(cUSV().Items);
            // Row height comes from the first item, or from OLKz() when the view has no items.
            double rowHeight = firstItem != null ? firstItem.vO9I().Height : OLKz();
            pA5n bounds = new pA5n(dAPE.Zero, cUSV().WUz0());
            B12G.C123.v128().UUBN(graphics, bounds, rowHeight, JLly());
            // The extra zUBc pass runs only for a positive sLlg().
            if (sLlg() > 0d)
            {
                B12G.C123.v128().zUBc(graphics, bounds, TUSv(), sLlg());
            }
        }
        protected void AUXZ(object sender, i1Ju e)
        {
            if (!(sLlg() > 0d))
            {
                return;
            }
            // Paints the same zUBc pass over a single sender's wO9U bounds; sender must be a YOFg,
            // since this handler is hooked to the header rows.
            B12G.C123.v128().zUBc(e.a1Jl(), (sender as YOFg).wO9U(), TUSv(), sLlg());
        }
        public IEnumerable<string> Header
        {
            set
            {
                if (lUKQ != null)
                {
                    // An existing header is reset through bUZT(-1, -1) before anything is rebuilt.
                    bUZT(-1, -1);
                }
                List<string> titles = eVaz.mVap.lVD1<string>(value);
                if (aUSG())
                {
                    // When aUSG() holds, rUKa is appended as an extra trailing column, which later
                    // gets the isLast treatment.
                    titles.Add(rUKa);
                }
                int count = titles.Count;
                List<ColumnInfo> columns = new List<ColumnInfo>(count);
                for (int i = 0; i < count; i++)
                {
                    ColumnInfo column = new ColumnInfo();
                    column.Width = gLlr();
                    column.uM8S(false);
                    column.Index = i;
                    column.tM8R(sUKZ);
                    columns.Add(column);
                }
                eUZK();
                // Columns must be replaced before the title loop below, because NUXS reads and
                // writes entries by index.
                Columns = columns;
                if (wUKv != null)
                {
                    // The old panel has ULlU passed to oOHP before it is disposed further down.
                    wUKv.oOHP(new EventHandler<i1Ju>(ULlU));
                }
                // The CUKe button is created only once and reused across later Header assignments.
                if (CUKe == null)
                {
                    TOLR cornerButton = new TOLR();
                    cornerButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189202));
                    CUKe = cornerButton;
                    CUKe.OOH6(new EventHandler<i1Ju>(ULlU));
                    // The corner button gets 0 and 0 for bUW9 and gUWs; wUKv gets 1 and 0, and
                    // YUXu's pieces get 0/1 and 1/1.
                    global::Prototype.Library.Core.ControlExtensions.SetValue<int>(CUKe, eUWF.ConnectionSettings.bUW9, 0);
                    global::Prototype.Library.Core.ControlExtensions.SetValue<int>(CUKe, eUWF.ConnectionSettings.gUWs, 0);
                    vOFS(CUKe, true);
                }
                if (wUKv != null)
                {
                    wUKv.Dispose();
                }
                YOFg headerPanel = new YOFg();
                headerPanel.rOsq(true);
                headerPanel.EO9n(iLlx());
                wUKv = headerPanel;
                global::Prototype.Library.Core.ControlExtensions.SetValue<int>(wUKv, eUWF.ConnectionSettings.bUW9, 1);
                global::Prototype.Library.Core.ControlExtensions.SetValue<int>(wUKv, eUWF.ConnectionSettings.gUWs, 0);
                wUKv.OOH6(new EventHandler<i1Ju>(ULlU));
                wOMe headerRow = new wOMe(true, 0d, true, (IEnumerable<YOFg>)null);
                headerRow.Vertical = false;
                headerRow.Height = iLlx();
                dAPE scroll = cUSV().ScrollLocation;
                // Starts aligned to the current horizontal scroll, matching the offset tUXW keeps
                // applying.
                headerRow.X = -scroll.X;
                headerRow.IOM4(sLlg());
                lUKQ = headerRow;
                if (sLlg() > 0d)
                {
                    lUKQ.OOH6(new EventHandler<i1Ju>(AUXZ));
                }
                wUKv.vOFS(lUKQ, true);
                // YUXu has to run before NUXS, which fills qUKf cell by cell when hLlA() is true.
                if (hLlA())
                {
                    YUXu();
                }
                int lastIndex = titles.Count - 1;
                for (int i = 0; i < titles.Count; i++)
                {
                    bool isLast;
                    if (aUSG())
                    {
                        // Only the rUKa column appended above can be last; without aUSG() no title
                        // gets the last-column treatment.
                        isLast = i == lastIndex;
                    }
                    else
                    {
                        isLast = false;
                    }
                    NUXS(i, titles[i], isLast);
                }
                // The grid and its view both take the finished header row's AO9o() value.
                RO9Q(lUKQ.AO9o());
                cUSV().RO9Q(lUKQ.AO9o());
                vOFS(wUKv, true);
            }
        }
        protected void NUXS(int index, string title, bool isLast)
        {
            ColumnInfo column = OUSm()[index];
            // Header cells come from nLK5, which receives the title, width, index, this grid and
            // the CUSA() flag.
            kUX3 header = nLK5(title, column.Width, index, this, CUSA());
            if (hLlA())
            {
                // The second row gets a matching cell from ELlM at the same index and width.
                qUKf.jOFu(index, ELlM(column.Width, index), true);
            }
            if (isLast)
            {
                ((YOFg)header).Font = ((YOFg)header).Font.uAoD();
                ((EUXj)header).SLzr(false);
            }
            LUZV((TOLR)header);
            lUKQ.jOFu(index, (YOFg)header, true);
            // The ColumnInfo keeps a link to its header cell.
            eVaz.mVap.yVRs<ColumnInfo>(Columns, index).Header = header;
        }
        private void YUXu()
        {
            YOFg corner = new YOFg();
            corner.OOH6(new EventHandler<i1Ju>(cLlq));
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(corner, eUWF.ConnectionSettings.bUW9, 0);
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(corner, eUWF.ConnectionSettings.gUWs, 1);
            vOFS(corner, true);
            if (KUKn != null)
            {
                // Rebuilding replaces the previous second panel, disposing it first.
                KUKn.Dispose();
            }
            YOFg secondPanel = new YOFg();
            secondPanel.rOsq(true);
            secondPanel.EO9n(iLlx());
            KUKn = secondPanel;
            KUKn.OOH6(new EventHandler<i1Ju>(cLlq));
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(KUKn, eUWF.ConnectionSettings.bUW9, 1);
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(KUKn, eUWF.ConnectionSettings.gUWs, 1);
            wOMe secondRow = new wOMe(true, 0d, true, (IEnumerable<YOFg>)null);
            secondRow.Vertical = false;
            secondRow.Height = iLlx();
            dAPE scroll = cUSV().ScrollLocation;
            // Uses the current scroll offset so the new row starts where tUXW would place it.
            secondRow.X = -scroll.X;
            secondRow.IOM4(sLlg());
            qUKf = secondRow;
            if (sLlg() > 0d)
            {
                qUKf.OOH6(new EventHandler<i1Ju>(AUXZ));
            }
            KUKn.vOFS(qUKf, true);
            vOFS(KUKn, true);
        }
        protected void BUXK(EventHandler handler)
        {
            // Passes the handler to sLzg on each kUX3 cell that qVkl returns for the header row;
            // yUXa does the same through zLzN.
            foreach (kUX3 header in eVaz.mVap.qVkl<kUX3>(lUKQ))
            {
                ((EUXj)header).sLzg(handler);
            }
        }
        protected void bUXl(EventHandler handler, int index)
        {
            ((EUXj)((object)lUKQ.mOFa(index) as kUX3)).sLzg(handler);
        }
        protected void yUXa(EventHandler handler)
        {
            foreach (kUX3 header in eVaz.mVap.qVkl<kUX3>(lUKQ))
            {
                ((EUXj)header).zLzN(handler);
            }
        }
        protected void fUXk(EventHandler handler, int index)
        {
            ((EUXj)((object)lUKQ.mOFa(index) as kUX3)).zLzN(handler);
        }
        public void PUX7(IEnumerable<double> widths)
        {
            int index = 0;
            foreach (double width in widths)
            {
                // A width of -1 leaves that column unchanged, but the index still advances.
                if (width != -1d)
                {
                    // The delta is the difference from the header cell's current width: 80 wide
                    // and asked for 100 gives 20.
                    double delta = width - lUKQ.mOFa(index).Width;
                    aUXD(index, delta, false);
                }
                index = index + 1;
            }
        }
        public void aUXD(int index, double delta, bool headerResized)
        {
            if (delta == 0d)
            {
                return;
            }
            // With headerResized true the header cell and ColumnInfo are left alone; otherwise
            // both grow by delta.
            if (!headerResized)
            {
                YOFg header = lUKQ.mOFa(index);
                header.RO9Q(header.AO9o() + delta);
                ColumnInfo column = eVaz.mVap.yVRs<ColumnInfo>(Columns, index);
                column.Width = column.Width + delta;
            }
            if (hLlA())
            {
                YOFg secondCell = qUKf.mOFa(index);
                secondCell.RO9Q(secondCell.AO9o() + delta);
            }
            RO9Q(lUKQ.AO9o());
            // A resize of the trailing aUSG() column skips the view adjustment below.
            if (!aUSG() || index != lUKQ.SOFl() - 1)
            {
                if (aUSG())
                {
                    YOFg content = cUSV().vO9I();
                    content.RO9Q(content.AO9o() + delta);
                }
                OU6i view = cUSV();
                double height = cUSV().Height;
                BoundingBox size = cUSV().WO9s();
                // The view's height is set to its Height plus WO9s().Height.
                view.EO9n(height + size.Height);
                OU6i shrinkView = cUSV();
                // The view's width changes by delta in two steps, delta minus 1 and then 1: 300
                // with delta 20 becomes 319, then 320, and Width takes the final value.
                shrinkView.RO9Q(shrinkView.AO9o() + (delta - 1d));
                OU6i growView = cUSV();
                double width = growView.AO9o();
                growView.RO9Q(width + 1d);
                cUSV().Width = cUSV().AO9o();
            }
            COF6(false, false);
            UUZY();
        }
        protected internal override void OL0r(p18b e)
        {
            // When CO95() is false the event reaches neither the row handler nor the base class.
            if (!CO95())
            {
                return;
            }
            if (CUSA())
            {
                OnRowKeyDown(e);
            }
            // The base handler runs only if e.L18v() is false after any row handling.
            if (!e.L18v())
            {
                base.OL0r(e);
            }
        }
    }
}
