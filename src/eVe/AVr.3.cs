/*
 * Implements list-row behaviour for a scrolling host: row heights, hit-testing a vertical position
 * to a row, content height, keyboard-style selection moves, hover tracking and mouse handling. Row
 * height comes from vFdo, and Ufm, cZk and YfQ all build on it, so any change to its rules changes
 * hit-testing and total height. The hovered row index lives in GP3; GFvf, PFvW and zFvX share the
 * PPJ and RP4 fields. MFdD and OFd9 are a matched pair: one subscribes to the host and hands it to
 * the owned items, the other reverses it.
 */
using Quaratia.DynamicVML;
using RemDRwYWcH9udbe3epr;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;
using X7B;
using ZXP;

namespace eVe
{
    public partial class AVr : Ywq.Gwu
    {
        // Methods
        protected void Mf6(IEnumerable<jVJ.OVo> items, out List<jVJ.OVo> unique)
        {
            var removed = new List<jVJ.OVo>();
            unique = new List<jVJ.OVo>();
            foreach (var candidate in items)
            {
                bool add = true;
                foreach (var existing in unique)
                {
                    // A rejection ends the scan for this candidate, so vTi is not tried against
                    // the remaining kept items.
                    if (LT3(candidate, existing))
                    {
                        add = false;
                        break;
                    }
                    if (vTi(candidate, existing))
                    {
                        removed.Add(existing);
                    }
                }
                if (add)
                {
                    unique.Add(candidate);
                }
            }
            foreach (var item in removed)
            {
                unique.Remove(item);
            }
        }
        protected virtual void WFYV(CL3.EditBase args)
        {
        }
        /// <summary>
        /// Splits each group from tfx into runs of consecutive GetIndex values in member order. For
        /// example, indices 3,4,5,8 give [3,4,5] and [8]. A falling index also starts a new run.
        /// </summary>
        private IEnumerable<List<jVJ.OVo>> qfs(IEnumerable<jVJ.OVo> items)
        {
            var groups = tfx(items);
            var runs = new List<List<jVJ.OVo>>();
            foreach (var group in groups)
            {
                var members = group.Value;
                int previousIndex = -1;
                // Reset for every group, so a run never spans two groups.
                List<jVJ.OVo> run = null;
                foreach (var member in members)
                {
                    int index = member.GetIndex();
                    if (run == null || previousIndex != index - 1)
                    {
                        run = new List<jVJ.OVo>();
                        runs.Add(run);
                    }
                    run.Add(member);
                    previousIndex = index;
                }
            }
            return runs;
        }
        protected virtual void RFrG()
        {
        }
        protected virtual void JFrq()
        {
        }
        private int WZJ()
        {
            var size = Host.RFxg();
            // Host height in rows of the first mPA item's height, minus one; a height of 260 with
            // 26-pixel rows gives 10 - 1 = 9.
            return (int)(size.Height / vFdo(mPA[0]) - 1.0);
        }
        /// <summary>
        /// Moves the selection by delta rows. The first selected item is the anchor when moving up
        /// or not at all, and the last one when moving down. The target is chosen as though it had
        /// been clicked with the left button.
        /// </summary>
        private void bf9(int delta, bool extend = false)
        {
            if (!FHt.jHD.F2en<jVJ.OVo>(pZE()))
            {
                return;
            }
            jVJ.OVo anchor;
            if (delta <= 0)
            {
                anchor = FHt.jHD.First<jVJ.OVo>(pZE());
            }
            else
            {
                anchor = FHt.jHD.Last<jVJ.OVo>(pZE());
            }
            int index = Efn(anchor);
            System.Guid id = NFrz(delta, index);
            Focus();
            if (id == System.Guid.Empty)
            {
                return;
            }
            var item = DfY(id);
            ufb(item);
            Rfp(item, new K7T.C7v(Quaratia.Platform.AxMouseButtons.Left, 0L, irxv.srxh.BcjK, 0.0, 0.0, 0.0, 0.0, false), extend);
        }
        /// <summary>
        /// Clamps index + delta to the item range. With 10 items, index 7 and delta 5 gives 12,
        /// which is past 9, so item 9 is used. With index 2 and delta -5 the result is item 0.
        /// </summary>
        protected virtual System.Guid NFrz(int delta, int index)
        {
            if (delta > 0)
            {
                if (index + delta < oTT() - 1)
                {
                    return JfE(index + delta).GetId();
                }
                return JfE(oTT() - 1).GetId();
            }
            if (index + delta <= 0)
            {
                return JfE(0).GetId();
            }
            return JfE(index + delta).GetId();
        }
        public System.Collections.Generic.IEnumerable<jVJ.OVo> Children
        {
            get
            {
                return FHt.jHD.G2Em<jVJ.OVo>(YTh(), (jVJ.OVo item) => item.IsExpanded());
            }
        }
        /// <summary>
        /// In Wrap mode headers take no height and other rows are at least 26. When uZH() holds,
        /// the height grows with the number of text lines, also at least 26. In every other case
        /// each row is 26.
        /// </summary>
        protected virtual int vFdo(jVJ.OVo item)
        {
            if (l50.i5Q.Wrap(JZj()))
            {
                if (item.GetIsHeader())
                {
                    return 0;
                }
                return (int)Math.Max(26.0, item.GetRowHeight());
            }
            if (uZH())
            {
                // Splitting "a\nb" gives 2 lines, so the height is 2 * Maz + 5 unless that is
                // below 26.
                return Math.Max(item.Text.Split(new[] { '\n' }, System.StringSplitOptions.None).Length * HV8.UVa.Maz + 5, 26);
            }
            return 26;
        }
        /// <summary>
        /// Walks the rows and adds up their heights to find the one whose band [offset, offset +
        /// height) holds y. With two 26-pixel rows, y = 30 is in the second. Returns -1 past the
        /// limit or below the last row; zero-height rows never match.
        /// </summary>
        private int Ufm(double y, bool useContentHeight = false)
        {
            double limit;
            // When the control has no height yet, or equals zTw(), the content height is used as
            // the limit instead.
            if (useContentHeight && (Height == 0.0 || Height == zTw()))
            {
                limit = cZk();
            }
            else
            {
                limit = Height;
            }
            if (y > limit)
            {
                return -1;
            }
            double offset = 0.0;
            foreach (var item in YTh())
            {
                if (y >= offset && y < offset + vFdo(item))
                {
                    return Efn(item);
                }
                offset += vFdo(item);
            }
            return -1;
        }
        private jVJ.OVo RfU(double y)
        {
            int index = Ufm(y, false);
            if (index == -1)
            {
                return null;
            }
            if (index >= oTT())
            {
                return null;
            }
            return JfE(index);
        }
        /// <summary>
        /// Outside uZH() mode every row counts as 26, even when Wrap mode gives rows other heights.
        /// </summary>
        public int cZk()
        {
            if (uZH())
            {
                double total = 0.0;
                foreach (var item in YTh())
                {
                    total += vFdo(item);
                }
                return (int)total;
            }
            object items = YTh();
            return FHt.jHD.Count(items) * 26;
        }
        public int YZ6()
        {
            return ePM;
        }
        /// <summary>
        /// Raises efS only when the value actually changes.
        /// </summary>
        private void FZs(int value)
        {
            if (ePM == value)
            {
                return;
            }
            ePM = value;
            efS(System.EventArgs.Empty);
        }
        public virtual DrxM.prxs xFdl()
        {
            return DrxM.prxs.Pc7C;
        }
        /// <summary>
        /// Height of the first count rows, such as 4 * 26 = 104 in fixed mode. In uZH() mode it
        /// adds each row's own height instead.
        /// </summary>
        protected int YfQ(int count)
        {
            if (!uZH())
            {
                return count * 26;
            }
            int total = 0;
            for (int i = 0; i < count; i++)
            {
                total += vFdo(JfE(i));
            }
            return total;
        }
        /// <summary>
        /// Makes the point relative to the item vertically; X is left unchanged.
        /// </summary>
        private irxv.srxh lfL(bV0.OwnedItem item, irxv.srxh location)
        {
            double offsetY = location.Y - item.Y;
            return new irxv.srxh(location.X, offsetY);
        }
        public override void GFvf(K7T.C7v args)
        {
            Focus();
            var location = args.Location;
            int index = Ufm(location.Y, false);
            // Cleared on every press before selection runs.
            PPJ = false;
            if (index >= 0)
            {
                if (yYLP())
                {
                    var item = JfE(index);
                    Rfp(item, args, false);
                }
            }
            else
            {
                // A press below the last row passes null to jZY.
                jZY(null);
            }
            tPa = Efa();
            base.GFvf(args);
            if (yYLP())
            {
                // Runs after the base handler and only when yYLP() holds.
                args.fqSw(true);
            }
        }
        public override void PFvW(K7T.C7v args)
        {
            var location = args.Location;
            int index = Ufm(location.Y, false);
            // Calls mFmo on the previously hovered row once the pointer leaves it, if its index is
            // still in range.
            if (GP3 != index && GP3 > -1 && GP3 < oTT())
            {
                var previous = Kfe(GP3);
                if (previous != null)
                {
                    previous.mFmo();
                }
            }
            GP3 = index;
            if (index != -1)
            {
                var item = Kfe(index);
                if (item != null)
                {
                    var offset = lfL(item, args.Location);
                    item.UFdz(offset);
                }
            }
            // Left-button drag with PPJ set: runs the base handler once with pT9 changed for the
            // scope, then clears PPJ and records the point in RP4.
            if (l50.i5Q.Left(args.CqSd()) && LYmp != args.Location && PPJ)
            {
                using (Disposal.DisposableAction.Change<bool>(pT9, MYUX(), false))
                {
                    PPJ = false;
                    RP4 = args.Location;
                    base.PFvW(args);
                }
                return;
            }
            // Moves within 8 units of RP4 run the base handler with xTm changed for the scope.
            if (lrVk.hrVA.snXx(args.Location, RP4) < 8.0)
            {
                using (Disposal.DisposableAction.Change<bool>(xTm, MYUX(), false))
                {
                    base.PFvW(args);
                }
                return;
            }
            base.PFvW(args);
        }
        public override void zFvX(System.EventArgs args)
        {
            // Clears the hover on the row the pointer was over before the index is reset.
            if (GP3 != -1 && GP3 < oTT())
            {
                var item = Kfe(GP3);
                if (item != null)
                {
                    item.mFmo();
                }
            }
            GP3 = -1;
            base.zFvX(args);
        }
        /// <summary>
        /// Reverses MFdD: drops the host subscriptions and takes the host away from every owned
        /// item, before the base handler runs.
        /// </summary>
        protected override void OFd9(System.EventArgs args)
        {
            if (Host != null)
            {
                if (nFrU())
                {
                    Host.QYPj(Tfh);
                }
                Host.Scrolled -= new System.EventHandler<X7B.M70>(PfW);
            }
            foreach (var item in IPd)
            {
                item.Host = null;
            }
            base.OFd9(args);
        }
        /// <summary>
        /// The Scrolled subscription here must match the removal in OFd9, or the handler would stay
        /// attached to an old host.
        /// </summary>
        protected override void MFdD(System.EventArgs args)
        {
            if (Host != null)
            {
                if (nFrU())
                {
                    Host.qYPr(Tfh);
                }
                Host.Scrolled += new System.EventHandler<X7B.M70>(PfW);
            }
            foreach (var item in IPd)
            {
                item.Host = Host;
            }
            kfT(false);
            base.MFdD(args);
        }
        private void Tfh(object sender, System.EventArgs args)
        {
            kfT(true);
        }
        /// <summary>
        /// Sets UPH and returns a disposable built around UfK, so callers can wrap work in a using
        /// block.
        /// </summary>
        protected internal System.IDisposable sfo()
        {
            UPH = true;
            return new Disposal.DisposableAction(UfK, null);
        }
    }
}
