/*
 * Virtualizes a list of rows: YZD works out which rows fall inside the host's visible area,
 * disposes the item controls whose rows have left it, creates items for rows that came into view,
 * and eZC stacks them by summed row heights. Row heights come from hLXc, and oZZ, UZu and Cuv all
 * walk or sum those heights, so they must stay consistent with it. Mouse handlers hit-test with
 * oZZ to select, hover and drag rows, while PZX moves the selection by an offset through lLXN. A
 * refresh requested while one is running is recorded in wKJ and replayed when the lZa scope ends.
 * The attach and detach hooks subscribe and unsubscribe host events and set or clear each item's
 * Host.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using c1Rc = global::Quaratia.Loader.z1R7;
using MITEVEX = global::Quaratia.Adaptor.dDMU;
using eAZd = global::Quaratia.Expr.n3Zv;
using YVS5 = global::Quaratia.Loader.z1R7;
using Quaratia.Loader;

namespace SZF
{
        
    public partial class TZL : YOL6.TOLR
    {
        
        /// <summary>
        /// Splits rows into runs of consecutive FC8() indices within each Guid group from dZW, so a
        /// group with indices 3, 4, 6 yields [3, 4] and [6]. A run never spans two groups, because
        /// run and previousIndex are reset per group. The result is built eagerly into a list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<System.Collections.Generic.List<fD0.rDe>> uZ0(System.Collections.Generic.IEnumerable<fD0.rDe> rows)
        {
            System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.Guid, System.Collections.Generic.IEnumerable<fD0.rDe>>> groups = dZW(rows);
            System.Collections.Generic.List<System.Collections.Generic.List<fD0.rDe>> result = new System.Collections.Generic.List<System.Collections.Generic.List<fD0.rDe>>();
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.Guid, System.Collections.Generic.IEnumerable<fD0.rDe>>> groupEnumerator = groups.GetEnumerator();
            try
            {
                while (groupEnumerator.MoveNext())
                {
                    System.Collections.Generic.KeyValuePair<System.Guid, System.Collections.Generic.IEnumerable<fD0.rDe>> group = groupEnumerator.Current;
                    var members = group.Value;
                    int previousIndex = -1;
                    System.Collections.Generic.List<fD0.rDe> run = null;
                    System.Collections.Generic.IEnumerator<fD0.rDe> rowEnumerator = members.GetEnumerator();
                    try
                    {
                        while (rowEnumerator.MoveNext())
                        {
                            var row = rowEnumerator.Current;
                            int index = row.FC8();
                            // A new run starts on the first row of a group or whenever the index
                            // is not exactly one more than the previous row's index.
                            if ((((object)run) == null) || (previousIndex != (index - 1)))
                            {
                                run = new System.Collections.Generic.List<fD0.rDe>();
                                result.Add(run);
                            }
                        
                            run.Add(row);
                            previousIndex = index;
                        }
                    }
                    finally
                    {
                        if (((object)(rowEnumerator)) != null)
                        {
                            rowEnumerator.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (((object)(groupEnumerator)) != null)
                {
                    groupEnumerator.Dispose();
                }
            }
        
            return result;
        }
        
        public System.Collections.Generic.IEnumerable<fD0.rDe> Children
        {
            get
            {
                // Rows from SSl() for which HKbb() is true are left out.
                return System.Linq.Enumerable.Where(SSl(), c => !c.HKbb());
            }
        }

        protected virtual void rLXr()
        {
        }
        
        protected virtual void ELXg()
        {
        }
        
        /// <summary>
        /// Estimates how many rows fit in the viewport, using the height of HKn[0] as the row
        /// height and subtracting one. For example, a viewport height of 520 with a 26-high row
        /// gives 20 - 1 = 19.
        /// </summary>
        private int Huo()
        {
            global::Geometry.Size2D bounds = Host.ViewportSize;
            return ((int)((bounds.Height / hLXc(HKn[0])) - 1d));
        }
        
        /// <summary>
        /// Moves from the current selection by offset rows; extend is passed through to GZp.
        /// </summary>
        private void PZX(int offset, bool extend = false)
        {
            if (!eVaz.mVap.yV7Q(wub()))
            {
                return;
            }
        
            // Moving up or staying put (offset <= 0) anchors on the first entry of wub(), moving
            // down on the last, so the step is measured from the matching edge of the selection.
            fD0.rDe anchor = (offset <= 0) ? eVaz.mVap.First(wub()) : eVaz.mVap.Last(wub());
            int anchorIndex = JZH(anchor);
            System.Guid targetId = lLXN(offset, anchorIndex);
            // Focus is taken before the empty-Guid check, so the control gains focus even when no
            // target is found.
            Focus();
        
            if (targetId == System.Guid.Empty)
            {
                return;
            }
        
            fD0.rDe target = vZ9(targetId);
            ESg(target);
            // A synthesized left-button event at the origin is passed, so GZp handles the keyboard
            // move the same way as a click on the target row.
            GZp(target, new q1JU.P1J1(Quaratia.Platform.AxMouseButtons.Left, 0L, global::Quaratia.Geometry.Vector2D.Zero, 0d, 0d, 0d, 0d, false), extend);
        }
        
        /// <summary>
        /// Clamps index + offset to the range 0 to ySD() - 1 and returns that row's XLZw() value.
        /// With 10 rows, index 8 and offset 5, the sum 13 is at least 9, so row 9 is returned; with
        /// index 2 and offset -5, the sum -3 is not above 0, so row 0 is returned. An offset of 0
        /// falls into the lower branch and returns the row at index, or row 0 when index is 0.
        /// </summary>
        protected virtual System.Guid lLXN(int offset, int index)
        {
            if (offset > 0)
            {
                if ((index + offset) >= (ySD() - 1))
                {
                    return eZb(ySD() - 1).XLZw();
                }
        
                return eZb(index + offset).XLZw();
            }
        
            if ((index + offset) > 0)
            {
                return eZb(index + offset).XLZw();
            }
        
            return eZb(0).XLZw();
        }
        
        /// <summary>
        /// Height of one row in pixels. In wrap mode a row whose XLZD() is true has height 0, and
        /// any other row is at least 26 high. Otherwise, with Qu8() set, the height is the line
        /// count times MITEVEX.cDA.HDn plus 5, with a floor of 26: three lines at 15 give 50. In
        /// every remaining case rows are a fixed 26.
        /// </summary>
        protected virtual int hLXc(fD0.rDe row)
        {
            if (global::Quaratia.Platform.PlatformEnumExtensions.Wrap(TuO()))
            {
                if (!row.XLZD())
                {
                    return ((int)(System.Math.Max(26, row.KLZ7())));
                }
            
                return 0;
            }
        
            if (Qu8())
            {
                return System.Math.Max((row.Text.Split('\n').Length * MITEVEX.cDA.HDn) + 5, 26);
            }
        
            return 26;
        }
        
        /// <summary>
        /// Hit-tests a vertical position by walking SSl() and adding up hLXc heights, and returns
        /// JZH of the row whose band contains y. Returns -1 when y is past the limit or below every
        /// row. With heights 26, 50, 26, y = 60 falls in the second band (26 to 76).
        /// </summary>
        private int oZZ(double y, bool useContentHeight = false)
        {
            double top = 0;
            // The limit is normally Height; with useContentHeight, when Height is 0 or equals
            // BSP(), the full content height from Cuv() is used instead.
            double limit = ((useContentHeight && ((Height == 0d) || (Height == BSP()))) ? Cuv() : Height);
            if (y <= limit)
            {
                top = 0;
                System.Collections.Generic.IEnumerator<fD0.rDe> rowEnumerator = SSl().GetEnumerator();
                try
                {
                    while (rowEnumerator.MoveNext())
                    {
                        var row = rowEnumerator.Current;
                        if ((y >= top) && (y < (top + hLXc(row))))
                        {
                            return JZH(row);
                        }
        
                        top = (top + hLXc(row));
                    }
                }
                finally
                {
                    if (((object)(rowEnumerator)) != null)
                    {
                        rowEnumerator.Dispose();
                    }
                }
            }
        
            return -1;
        }
        
        /// <summary>
        /// Returns the row under y, or null when oZZ misses or its index is not below ySD().
        /// </summary>
        private fD0.rDe CZS(double y)
        {
            int index = oZZ(y);
            if (index != -1)
            {
                if (index < ySD())
                {
                    return eZb(index);
                }
            }
        
            return null;
        }
        
        /// <summary>
        /// Total content height. With Qu8() it sums hLXc over SSl(); otherwise it counts rows times
        /// 26, without calling hLXc.
        /// </summary>
        public int Cuv()
        {
            if (Qu8())
            {
                var total = 0d;
                System.Collections.Generic.IEnumerator<fD0.rDe> rowEnumerator = SSl().GetEnumerator();
                try
                {
                    while (rowEnumerator.MoveNext())
                    {
                        var row = rowEnumerator.Current;
                        total = (total + ((int)(hLXc(row))));
                    }
                }
                finally
                {
                    if (((object)(rowEnumerator)) != null)
                    {
                        rowEnumerator.Dispose();
                    }
                }
        
                return ((int)(total));
            }
        
            return (SSl().Count() * 26);
        }
        
        public int xue()
        {
            return KK5;
        }
        /// <summary>
        /// Raises XZd only when the value actually changes, so setting the same value twice fires
        /// one event.
        /// </summary>
        private void Cu0(int value)
        {
            if (KK5 != value)
            {
                KK5 = value;
                XZd(System.EventArgs.Empty);
            }
        }
        
        public virtual global::Geometry.Rect QLXV()
        {
            return global::Geometry.Rect.Empty;
        }
        
        /// <summary>
        /// Top offset of the row at position count, which is the summed height of rows 0 to count -
        /// 1 taken through eZb. With heights 26 and 50, UZu(2) is 76. Without Qu8() it is count *
        /// 26.
        /// </summary>
        protected int UZu(int count)
        {
            if (Qu8())
            {
                int total = 0;
                int index = 0;
                while (index < count)
                {
                    total = (total + hLXc(eZb(index)));
                    index = (index + 1);
                }
        
                return total;
            }
        
            return (count * 26);
        }
        
        /// <summary>
        /// Converts a control-relative point into item-relative coordinates by subtracting the
        /// item's Y; X is left unchanged.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D aZK(l7E.i7G item, global::Quaratia.Geometry.Vector2D location)
        {
            double y = (location.Y - item.Y);
            return new global::Quaratia.Geometry.Vector2D(location.X, y);
        }
        
        /// <summary>
        /// Mouse-down handler: hit-tests the press, clears the aKo flag, then either calls
        /// Cu9(null) when no row is hit or, when CO95() is true, selects the hit row through GZp
        /// without extending.
        /// </summary>
        public override void DL04(q1JU.P1J1 args)
        {
            Focus();
        
            global::Quaratia.Geometry.Vector2D location = args.Location;
            int index = oZZ(location.Y, false);
            aKo = false;
        
            if (index < 0)
            {
                Cu9(null);
            }
            else if (CO95())
            {
                fD0.rDe row = eZb(index);
                GZp(row, args, false);
            }
        
            // bK4 is captured before base.DL04 runs, and b1Jm(true) is applied to the args only
            // afterwards, when CO95() is true.
            bK4 = kZ4();
            base.DL04(args);
        
            if (CO95())
            {
                args.b1Jm(true);
            }
        }
        
        /// <summary>
        /// Mouse-move handler: keeps PKw as the hovered row index, sends OLZV to the previously
        /// hovered item when the row changes, and passes the item-relative position to BLZc of the
        /// current item on every move.
        /// </summary>
        public override void TL0C(q1JU.P1J1 args)
        {
            global::Quaratia.Geometry.Vector2D location = args.Location;
            int index = oZZ(location.Y, false);
        
            if (PKw != index)
            {
                // The mouse has moved to a different row. Tell the old
                // row that the mouse has left.
                if ((PKw > -1) && (PKw < ySD()))
                {
                    var previous = FZi(PKw);
                    if (previous != null)
                    {
                        previous.OLZV();
                    }
                }
            }
        
            // PKw is updated even when index is -1, which records that no row is hovered.
            PKw = index;
        
            // Find the new row.
            if (index != -1)
            {
                var current = FZi(index);
                if (current != null)
                {
                    global::Quaratia.Geometry.Vector2D relative = aZK(current, args.Location);
                    current.BLZc(relative);
                }
            }
        
            // With the left button held, a location different from bOLz and aKo set, base.TL0C
            // runs inside a dSX scope; aKo is cleared so this path runs once, and cKQ records
            // where it happened.
            if (global::Quaratia.Platform.PlatformEnumExtensions.Left(args.J1JM()))
            {
                if (bOLz != args.Location)
                {
                    if (aKo)
                    {
                        using var scope = YVS5.dVSP.lVSp<bool>(new bVak.tVal<bool>(dSX), fOsN(), false);
        
                        aKo = false;
                        cKQ = args.Location;
                        base.TL0C(args);
        
                        return;
                    }
                }
            }
            
            // Moves within 8 units of cKQ call base.TL0C inside an HSZ scope. The using
            // declaration disposes the scope only when the block ends, so the base call runs while
            // it is open.
            if (eAZd.PAZt.CASy(args.Location, cKQ) < 8d)
            {
                using var scope = YVS5.dVSP.lVSp<bool>(new bVak.tVal<bool>(HSZ), fOsN(), false);
        
                base.TL0C(args);
                return;
            }
        
            base.TL0C(args);
        }
        
        /// <summary>
        /// Mouse-leave handler: notifies the hovered item through OLZV, if its index is still in
        /// range, and resets PKw to -1.
        /// </summary>
        public override void iL06(System.EventArgs args)
        {
            if ((PKw != -1) && (PKw < ySD()))
            {
                var hovered = FZi(PKw);
                if (hovered != null)
                {
                    hovered.OLZV();
                }
            }
        
            PKw = -1;
            base.iL06(args);
        }
        
        /// <summary>
        /// Detach hook: unsubscribes from the host and clears the Host of every item in WKf. The
        /// Layout handler is removed only if HLWK() is true here, which matches the condition used
        /// when it was added in NLXy.
        /// </summary>
        protected override void KLXI(System.EventArgs args)
        {
            if (Host != null)
            {
                if (HLWK() == true)
                {
                    Host.Layout -= OZl;
                }
        
                Host.Scrolled -= kZ6;
            }
        
            System.Collections.Generic.List<l7E.i7G> items = WKf;
            System.Collections.Generic.List<l7E.i7G>.Enumerator itemEnumerator = items.GetEnumerator();
            try
            {
                while (itemEnumerator.MoveNext())
                {
                    itemEnumerator.Current.Host = null;
                }
        
            }
            finally
            {
                itemEnumerator.Dispose();
            }
        
            base.KLXI(args);
        }
        
        /// <summary>
        /// Attach hook: subscribes OZl to Layout (when HLWK() is true) and kZ6 to Scrolled, hands
        /// Host to every item, then refreshes with YZD(false) so the visible rows get items.
        /// </summary>
        protected override void NLXy(System.EventArgs args)
        {
            if (Host != null)
            {
                if (HLWK() == true)
                {
                    Host.Layout += OZl;
                }
        
                Host.Scrolled += kZ6;
            }
        
            var items = WKf;
            System.Collections.Generic.List<l7E.i7G>.Enumerator itemEnumerator = items.GetEnumerator();
            try
            {
                while (itemEnumerator.MoveNext())
                {
                    itemEnumerator.Current.Host = Host;
                }
            }
            finally
            {
                itemEnumerator.Dispose();
            }
        
            YZD(false);
            base.NLXy(args);
        }
        
        /// <summary>
        /// Layout changes request a forced refresh.
        /// </summary>
        private void OZl(object sender, System.EventArgs args)
        {
            YZD(true);
        }
        
        /// <summary>
        /// Opens a scope that blocks YZD: while HK8 is true, calls to YZD only record a request.
        /// Disposing the returned object calls TZk.
        /// </summary>
        protected internal System.IDisposable lZa()
        {
            HK8 = true;
            return new YVS5.dVSP(new rVaK.dVau(TZk), null);
        }
        
        /// <summary>
        /// Ends the blocking scope and replays a recorded refresh with YZD(false), but only when
        /// wKJ is true and neither vl1 nor fu5() blocks it.
        /// </summary>
        public void TZk()
        {
            HK8 = false;
            if (!wKJ || vl1 || fu5())
            {
                return;
            }
        
            wKJ = false;
            YZD(false);
        }
        /// <summary>
        /// Removes one item: lLZO, then removal from WKf, then ALWB, then Dispose. A tr9p item
        /// whose BrHq() is true is skipped entirely and stays in WKf.
        /// </summary>
        private void YZ7(l7E.i7G item)
        {
            if (item is Lr9z.tr9p pooled)
            {
                if (pooled.BrHq())
                {
                    return;
                }
            }
        
            item.lLZO();
            WKf.Remove(item);
            ALWB(item);
            item.Dispose();
        }
        
        /// <summary>
        /// Rebuilds the set of item controls to match the rows in view. No host or vl1 makes it a
        /// no-op.
        /// </summary>
        public void YZD(bool force = false)
        {
            if ((Host == null) || vl1)
            {
                return;
            }
        
            // Inside an lZa scope only the force flag is stored in wKJ, overwriting any earlier
            // value, so a later TZk replays the refresh only when the last blocked request was
            // forced.
            if (HK8)
            {
                wKJ = force;
                return;
            }
            // When fu5() is true the refresh is recorded as pending and replayed by TZk once fu5()
            // is false.
            if (fu5())
            {
                wKJ = true;
                return;
            }
        
            // The scope is disposed at the end of the method, after COF6, so any refresh requested
            // during this pass runs afterwards through TZk instead of re-entering.
            using var updateScope = lZa();
        
            using (Host.BeginUpdate())
            {
                zVPW.PVPe<fD0.rDe> visibleRows = new zVPW.PVPe<fD0.rDe>();
                // offsetY is negative when the content is scrolled up, so -offsetY is the content
                // position at the top of the host, and a negative value is clamped to 0.
                double offsetY = gOF3(global::Quaratia.Geometry.Vector2D.Zero, true).Y;
                int firstIndex = oZZ(System.Math.Max(0d, -offsetY), true);
                int firstHeight = 26;
            
                // When firstIndex is -1, visibleRows stays empty and every existing item is
                // treated as stale below.
                if (firstIndex > -1)
                {
                    double filled = 0;
                    int index = firstIndex;
                    for (; index < ySD(); index++)
                    {
                        var row = eZb(index);
                        visibleRows.Add(row);
                        var rowHeight = hLXc(row);
                        filled = (filled + rowHeight);
        
                        if (index == firstIndex)
                        {
                            // Without Qu8() the extra allowance is always 26, whatever hLXc
                            // returned for the first row.
                            firstHeight = (((!Qu8()) ? 26 : rowHeight));
                        }
        
                        var bounds = Host.Size;
                        // Rows are added until their total height exceeds the visible height plus
                        // one extra first-row height, so a partly visible row at the bottom is
                        // still covered. With a host height of 300, offsetY -40 and 26-high rows,
                        // the budget is 326, and the loop stops after 13 rows (338).
                        if (filled > (bounds.Height - System.Math.Max(0d, offsetY)) + firstHeight)
                        {
                            break;
                        }
                    }
                }
        
                // Find all objects that are no longer on screen.
                zVPW.PVPe<l7E.i7G> staleItems = new zVPW.PVPe<l7E.i7G>();
                System.Collections.Generic.List<l7E.i7G>.Enumerator itemEnumerator = WKf.GetEnumerator();
                try
                {
                    while (itemEnumerator.MoveNext())
                    {
                        var item = itemEnumerator.Current;
                        // Stale items are collected first and removed in a separate pass, because
                        // removing from WKf while its List enumerator is active would throw.
                        if (!visibleRows.Contains(item.h7t()))
                        {
                            staleItems.Add(item);
                        }
                    }
                }
                finally
                {
                    itemEnumerator.Dispose();
                }
        
                zVPW.PVPe<fD0.rDe> newRows = new zVPW.PVPe<fD0.rDe>();
                System.Collections.Generic.IEnumerator<fD0.rDe> rowEnumerator = visibleRows.GetEnumerator();
                try
                {
                    while (rowEnumerator.MoveNext())
                    {
                        var row = rowEnumerator.Current;
                        bool found = false;
                        itemEnumerator = WKf.GetEnumerator();
                        try
                        {
                            while (itemEnumerator.MoveNext())
                            {
                                var item = itemEnumerator.Current;
                                // An existing item counts as covering the row only if it refers to
                                // the same row object; rows without such an item go into newRows
                                // and are created after the stale pass.
                                if (object.ReferenceEquals(row, item.h7t()))
                                {
                                    found = true;
        
                                    break;
                                }
                            }
                        }
                        finally
                        {
                            itemEnumerator.Dispose();
                        }
                    
                        if (!found)
                        {
                            newRows.Add(row);
                        }
                    }
                }
                finally
                {
                    if (((object)(rowEnumerator)) != null)
                    {
                        rowEnumerator.Dispose();
                    }
                }

                // Remove elements no longer on screen:
                IEnumerator<l7E.i7G> staleEnumerator = staleItems.GetEnumerator();
                try
                {
                    while (staleEnumerator.MoveNext())
                    {
                        var stale = staleEnumerator.Current;
                        YZ7(stale);
                    }
                }
                finally
                {
                    if (((object)(staleEnumerator)) != null)
                    {
                        staleEnumerator.Dispose();
                    }
                }

                // Add elements appearing in new screen area:
                rowEnumerator = newRows.GetEnumerator();
                try
                {
                    while (rowEnumerator.MoveNext())
                    {
                        // Each new item comes from its row's BLZk(), takes the current CO95()
                        // state through nO94, is recorded in WKf, and is handed to vOFS.
                        l7E.i7G created = rowEnumerator.Current.BLZk();
                        created.nO94(CO95());
                        WKf.Add(created);
                        vOFS(created, true);
                    }
                }
                finally
                {
                    if (((object)(rowEnumerator)) != null)
                    {
                        rowEnumerator.Dispose();
                    }
                }

                // Positions all items, including the ones just created, while the host update
                // scope is still open.
                eZC();
            }

            COF6(false, false);
        }
        
        /// <summary>
        /// Lays out every item: Y becomes UZu of its row's index, then QLZI runs, and afterwards
        /// each item's Width is set to the control's Width. With Qu8() each UZu call sums heights
        /// from row 0, so the cost grows with the row's index.
        /// </summary>
        protected void eZC()
        {
            System.Collections.Generic.List<l7E.i7G> items = eVaz.mVap.lVD1(WKf);
            System.Collections.Generic.List<l7E.i7G>.Enumerator positionEnumerator = items.GetEnumerator();
            try
            {
                int top;
                while (positionEnumerator.MoveNext())
                {
                    l7E.i7G item = positionEnumerator.Current;
                    top = UZu(JZH(item.h7t()));
                    item.Y = top;
                    item.QLZI();
                }
            }
            finally
            {
                positionEnumerator.Dispose();
            }
        
            // VLWa receives IVC2 of the items with cUyP, or 0 when WKf is empty, followed by JZR.
            VLWa(((int)((WKf.Count > 0) ? eVaz.mVap.IVC2(WKf, cUyP) : 0)));
            JZR();
        
            System.Collections.Generic.List<l7E.i7G>.Enumerator widthEnumerator = items.GetEnumerator();
            try
            {
                while (widthEnumerator.MoveNext())
                {
                    widthEnumerator.Current.Width = Width;
                }
            }
            finally
            {
                widthEnumerator.Dispose();
            }
        
            COF6(false, false);
        }
    }
}
