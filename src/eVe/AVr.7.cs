/*
 * Handles row-positioned popups and text, and drag and drop of jVJ.OVo rows within the same panel.
 * Vertical placement comes from YfQ(Efn(widget)), the offset for the widget's row. DFdI packs the
 * selection into a b5T.p5v under one key, and lFdi checks incoming data during drag-over, setting
 * cP5 when it accepts it. On drop, yFdj uses cP5, the row indices kPF and SPS, and STS to choose a
 * parent and position before dT5 applies the edit. Virtual hooks with empty or null defaults
 * supply popup content, the edit object and handling of other data formats.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace eVe
{
    public partial class AVr
    {
        public void fT1(jVJ.OVo widget, irxv.srxh location, Vrk8.mrka context)
        {
            if (!XTH())
            {
                return;
            }
            // Moves the point down by the widget's row offset: location.Y 4 with offset 60 gives
            // 64.
            location.Y = location.Y + YfQ(Efn(widget));
            Host.tYTF(this, location, context);
        }

        private bool TZX() => UWe;

        /// <summary>
        /// Sets the flag TZX reads; while it is false, WFdN only hides the current popup.
        /// </summary>
        public void MZB(bool value) => UWe = value;

        /// <summary>
        /// The default places popups at the host's right edge; returning true places them to the
        /// left.
        /// </summary>
        protected virtual bool EFdd() => false;

        /// <summary>
        /// The default null means WFdN shows no popup unless an override supplies content.
        /// </summary>
        protected virtual Qw3.kwG XFdm(jVJ.OVo widget) => null;

        /// <summary>
        /// The old popup in CW1 is hidden and dropped first, even when no new one follows because
        /// the widget is null, UWe or qPp is false, or XFdm returns null.
        /// </summary>
        public virtual void WFdN(jVJ.OVo widget)
        {
            if (CW1 != null)
            {
                CW1.Visible = false;
                CW1 = null;
            }
            if (widget == null || !TZX() || !qPp)
            {
                return;
            }
            Qw3.kwG content = XFdm(widget);
            if (content == null)
            {
                return;
            }
            sO9.UIBase pane = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
            pane.VerticalAlignment = LayoutAlignment.Fit;
            pane.HorizontalAlignment = LayoutAlignment.Fit;
            pane.Content = content;

            nWe.TWr popup = new nWe.TWr(false);
            popup.LYRm(pane);
            bool openToLeft = EFdd();
            DrxM.prxs bounds = Host.hYZf();
            // Left placement subtracts the pane width from the host's left edge: Left 300 and
            // Width 120 give x 180. Y starts at 0 and wTu moves it to the row.
            double x = openToLeft ? bounds.Left - pane.Width : bounds.Right;
            popup.RYRn(new irxv.srxh(x, 0d));
            popup.MYlo(true);
            popup.LYir(false);
            // Stored before wTu so the next WFdN call can hide it.
            CW1 = popup;
            wTu(widget, popup);
        }

        /// <summary>
        /// Offsets the popup's current position by the widget's row offset, passes this panel
        /// through cYRs, then hands the popup to the host's vYTY.
        /// </summary>
        private void wTu(jVJ.OVo widget, nWe.TWr popup)
        {
            irxv.srxh location = popup.oYRY();
            location.Y = location.Y + YfQ(Efn(widget));
            popup.RYRn(location);
            popup.cYRs(this);
            Host.vYTY(popup);
        }

        internal void TTl(jVJ.OVo widget, string text, bool alignToOwner = false)
        {
            int row = Efn(widget);
            RVZ.eVB owner = (object)ufq(widget) as RVZ.eVB;
            // Row offset 40 and vFdo 20 give y 65.
            int y = YfQ(row) + vFdo(widget) + 5;
            double x;
            // Owner alignment needs both the flag and a ufq result that is an RVZ.eVB; otherwise x
            // is 15 left of the width RFxg reports.
            if (alignToOwner && owner != null)
            {
                DrxM.prxs bounds = owner.fa9;
                x = bounds.Right;
            }
            else
            {
                xrnm.wrnp size = Host.RFxg();
                x = size.Width - 15d;
            }
            Host.jFVI(this, new irxv.srxh(x, y), text);
        }

        internal void zTR()
        {
            Host.OFVw();
        }

        /// <summary>
        /// True only when ancestor lies on item's GetParent chain; an item is not its own ancestor,
        /// and a non-null item of another type makes the cast throw.
        /// </summary>
        public static bool vTi(object ancestor, object item)
        {
            if (ancestor.Equals(item))
            {
                return false;
            }
            for (jVJ.OVo parent = ((jVJ.OVo)item).GetParent(); parent != null; parent = parent.GetParent())
            {
                if (parent.Equals(ancestor))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same walk as vTi with the parameters in the opposite order.
        /// </summary>
        public static bool LT3(object item, object ancestor)
        {
            if (item.Equals(ancestor))
            {
                return false;
            }
            for (jVJ.OVo parent = ((jVJ.OVo)item).GetParent(); parent != null; parent = parent.GetParent())
            {
                if (parent.Equals(ancestor))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If sYUp is false, no row is at the pointer's Y, or wFdw refuses the list, the base
        /// class's data is returned instead.
        /// </summary>
        protected override b5T.p5v DFdI()
        {
            if (!sYUp())
            {
                return base.DFdI();
            }
            jVJ.OVo item = RfU(LYmp.Y);
            if (item == null)
            {
                return base.DFdI();
            }
            // When D21i is false for the row under the pointer and bZc(), jZY is called on that
            // row before c2ed copies the list.
            if (!FHt.jHD.D21i<jVJ.OVo>(bZc(), item))
            {
                jZY(item);
            }
            List<jVJ.OVo> selection = FHt.jHD.c2ed<jVJ.OVo>(bZc());
            if (!wFdw(selection))
            {
                return base.DFdI();
            }
            b5T.p5v data = new b5T.p5v(true);
            // lFdi and yFdj read the rows back under this same key. TFdE may add entries, and sTe
            // runs once the payload is complete.
            data.mqu0(fraD.xraI.qESJ(32518), selection);
            TFdE(selection, data);
            sTe();
            return data;
        }

        protected virtual bool wFdw(IEnumerable<jVJ.OVo> items) => true;

        protected virtual void TFdE(List<jVJ.OVo> items, b5T.p5v data)
        {
        }

        protected internal override void yFdj(G7N.I7e args)
        {
            // cP5 is set only by lFdi. NTd runs on kPF and SPS only when it is set, and the flag
            // is then cleared for the next drag.
            if (cP5)
            {
                NTd(kPF);
                NTd(SPS);
            }
            cP5 = false;
            if (!AcceptsInput())
            {
                return;
            }
            // An SPS of -1 gives a null target, so STS matches rows whose parent is null.
            jVJ.OVo target = SPS == -1 ? null : JfE(SPS);
            // Data recognised by zFdZ goes to IFdb, and no row move happens.
            if (KTp() && zFdZ(args.Data))
            {
                IFdb(args.Data, target, STS(target));
                return;
            }
            List<jVJ.OVo> items = args.Data.rquB<List<jVJ.OVo>>(fraD.xraI.qESJ(32518));
            if (items == null)
            {
                return;
            }
            // Only rows dragged from this same panel are handled here; rows whose GetTree is another
            // panel are ignored.
            if (items.Count > 0 && !ReferenceEquals(items[0].GetTree(), this))
            {
                return;
            }
            // When lFdk returns false, the effect becomes None and nothing moves.
            if (!lFdk(items, target))
            {
                args.UqFf(AxDragDropEffects.None);
                return;
            }
            // The id is kept instead of an index so efc can find the first row after dT5. If efc
            // returns -1, ufb is not called.
            Guid firstId = FHt.jHD.First<jVJ.OVo>((IEnumerable<jVJ.OVo>)items).GetId();
            dT5(items, target, STS(target));
            int index = efc(firstId);
            if (index == -1)
            {
                return;
            }
            ufb(JfE(index));
        }

        /// <summary>
        /// Returns the child index under parent where dropped rows go. That is just after row kPF
        /// if parent owns it, else just after the nearest earlier row parent owns, and 0 if kPF is
        /// -1 or nothing matches. Example: row 7 has another parent and row 5 has GetIndex 2, so
        /// the result is 3.
        /// </summary>
        private int STS(jVJ.OVo parent)
        {
            int insertIndex = 0;
            if (kPF == -1)
            {
                return insertIndex;
            }
            jVJ.OVo item = JfE(kPF);
            if (ReferenceEquals(item.GetParent(), parent))
            {
                return item.GetIndex() + 1;
            }
            // The scan stops at parent's own row, or at row 0 when there is no target.
            int lowest = SPS == -1 ? 0 : Efn(parent);
            for (int index = kPF - 1; index >= lowest; index--)
            {
                jVJ.OVo candidate = JfE(index);
                if (ReferenceEquals(candidate.GetParent(), parent))
                {
                    return candidate.GetIndex() + 1;
                }
            }
            return insertIndex;
        }

        protected virtual CL3.EditBase AFd8(List<jVJ.OVo> items, jVJ.OVo target, int index) => null;

        public virtual void iFd6(CL3.EditBase change)
        {
        }

        private void dT5(List<jVJ.OVo> items, jVJ.OVo target, int index)
        {
            if (FHt.jHD.pqo((object)items))
            {
                return;
            }
            CL3.EditBase change = AFd8(items, target, index);
            if (ML6.EditExtensions.IsValidEdit(change))
            {
                // Ids are copied before iFd6 applies the edit so wFrS can reselect the same items
                // afterwards.
                List<Guid> selectedIds = FHt.jHD.c2ed<Guid>(JZ1());
                iFd6(change);
                wFrS(selectedIds);
            }
            // Focus runs whether or not the edit was valid, but not when pqo ends the method
            // early.
            Focus();
        }

        protected virtual bool zFdZ(b5T.p5v data) => false;

        protected virtual void IFdb(b5T.p5v data, jVJ.OVo target, int index)
        {
        }

        /// <summary>
        /// aqFQ(true) is called on every pass. cP5 records acceptance so that yFdj knows whether to
        /// call NTd.
        /// </summary>
        protected internal override void lFdi(G7N.I7e args)
        {
            args.aqFQ(true);
            if (AcceptsInput())
            {
                cP5 = false;
                if (KTp() && zFdZ(args.Data))
                {
                    cP5 = true;
                    args.UqFf(AxDragDropEffects.Copy);
                }
                List<jVJ.OVo> items = args.Data.rquB<List<jVJ.OVo>>(fraD.xraI.qESJ(32518));
                if (items != null)
                {
                    // Rows from another panel get None, and the method returns before cP5 is set
                    // for them.
                    if (items.Count > 0 && !ReferenceEquals(items[0].GetTree(), this))
                    {
                        args.UqFf(AxDragDropEffects.None);
                        return;
                    }
                    cP5 = true;
                    args.UqFf(AxDragDropEffects.Move);
                }
            }
            args.UqFf(AxDragDropEffects.None);
        }
    }
}
