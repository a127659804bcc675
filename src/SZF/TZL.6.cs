/*
 * Handles inline text editing, context menus, hover preview popups, tool tips and drag-and-drop
 * for this control's nodes, and places each of them vertically by passing a node's JZH value
 * through UZu. dST puts the WlT editor over a node and records that node in IlH. ASj writes the
 * edited text back through CLZn, and LSi then removes the editor. LLXf replaces any preview popup
 * held in mlB. GetDataObject stores the selected nodes under one data key, and sLXu and LLX0 read
 * that key back, with uKm carrying the drag-over result to the drop.
 */
using System;
using System.Collections.Generic;

namespace SZF
{
    public partial class TZL : YOL6.TOLR
    {
        private void dST(
          fD0.rDe node,
          string text,
          global::Geometry.Rect bounds)
        {
            // The editor rectangle is the given bounds moved by a vector whose Y is the node's
            // vertical offset, then adjusted by a Size2D of -3 in width.
            this.WlT.JO9W(bounds + new global::Quaratia.Geometry.Vector2D(0.0, (double)this.UZu(this.JZH(node))) + new global::Geometry.Size2D(-3.0, 0.0));
            this.Ulj.Text = text;
            this.Ulj.Font = B12G.C123.v128().iUY9();
            this.Ulj.wLz6(gUig.yUir.zUBD().NodeTextColor);
            // Collapsing the selection before SelectAll leaves the whole text selected when the
            // editor opens.
            this.Ulj.Select(0L, 0L);
            this.Ulj.SelectAll();
            this.Ulj.VLzJ();
            this.Ulj.iLz7(false, true, false, true);
            this.vOFS(this.WlT, true);
            this.WlT.Focus();
            // IlH is set last, after the editor has focus, and ASj reads it to know which node
            // gets the text.
            this.IlH = node;
        }

        private void ASj(object sender, EventArgs e)
        {
            // When no node was recorded, the text is dropped but the editor is still closed.
            fD0.rDe editedNode = this.IlH;
            if (editedNode != null)
            {
                editedNode.CLZn(this.Ulj.Text);
            }
            this.LSi();
        }

        /// <summary>
        /// Public entry point that closes the editor without writing its text back.
        /// </summary>
        public void RSb() => this.LSi();

        /// <summary>
        /// Removes WlT only when qLXm reports true, but always calls VSV with Sus() and -1. Both
        /// ASj and GetDataObject end here.
        /// </summary>
        private void LSi()
        {
            if (this.qLXm())
                this.ALWB(this.WlT);
            this.VSV(this.Sus(), -1);
        }

        public virtual void tLXh(fD0.rDe node, string text)
        {
        }

        public void RSB(fD0.rDe node, global::Quaratia.Geometry.Vector2D location, lMoT.MMoH options)
        {
            // Does nothing unless RS8 allows it. The caller's location is moved down by the node's
            // offset so the menu opens relative to that node.
            if (!this.RS8())
                return;
            location.Y += (double)this.UZu(this.JZH(node));
            this.Host.ShowContextMenu(this, location, options);
        }

        /// <summary>
        /// yli turns hover previews on or off; LLXf checks it before building one.
        /// </summary>
        private bool HKx() => this.yli;

        public void wKr(bool value) => this.yli = value;

        /// <summary>
        /// When overridden to return true, previews open on the left side of the viewport instead
        /// of the right.
        /// </summary>
        protected virtual bool xLXo() => false;

        /// <summary>
        /// Returning null, as the default does, means a node has no preview.
        /// </summary>
        protected virtual XOFN.YOFg pLXQ(fD0.rDe node) => (XOFN.YOFg) null;

        public virtual void LLXf(fD0.rDe node)
        {
            // The old popup is hidden and released first, so a null node or any failed check below
            // leaves no preview open.
            if (this.mlB != null)
            {
                this.mlB.Visible = false;
                this.mlB = (JU8a.Popup) null;
            }
            if (node == null)
                return;
            if (!this.HKx())
                return;
            if (!eKp)
                return;
            XOFN.YOFg preview = this.pLXQ(node);
            if (preview == null)
                return;
            vUEa.oUEl frame = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            frame.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            frame.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            frame.Content = preview;
            JU8a.Popup popup = new JU8a.Popup(false);
            popup.Content = frame;
            global::Geometry.Rect hostBounds;
            double left;
            // With xLXo true, the popup's left edge is the viewport's Left minus the frame width;
            // otherwise it is the viewport's Right. For a viewport from 100 to 500 and a 200-wide
            // frame, that gives -100 or 500.
            if (this.xLXo())
            {
                hostBounds = this.Host.ViewportBounds;
                left = hostBounds.Left - frame.Width;
            }
            else
            {
                hostBounds = this.Host.ViewportBounds;
                left = hostBounds.Right;
            }
            popup.Position = new global::Quaratia.Geometry.Vector2D(left, 0.0);
            popup.IsDetached = true;
            // A detached popup with hit testing off is placed beside the viewport.
            popup.HitTestEnabled = false;
            this.mlB = popup;
            this.vSY(node, popup);
        }

        /// <summary>
        /// Adds the node's vertical offset to the popup's Y, which LLXf set to 0, attaches the
        /// popup to this control and passes it to Host.BeginDrag.
        /// </summary>
        private void vSY(fD0.rDe node, JU8a.Popup popup)
        {
            global::Quaratia.Geometry.Vector2D location = popup.Position;
            location.Y += (double)this.UZu(this.JZH(node));
            popup.Position = location;
            popup.Host = this;
            this.Host.BeginDrag(popup);
        }

        internal void kS3(fD0.rDe node, string message, bool anchorToNode = false)
        {
            int level = this.JZH(node);
            z7f.D7Q element = this.LZs(node) as z7f.D7Q;
            // The tip's y is the node's offset plus hLXc(node) plus 5.
            int y = this.UZu(level) + this.hLXc(node) + 5;
            double x;
            // x is the right edge of the node's D7Q element, but only when anchorToNode is set and
            // LZs returns such an element. Otherwise x is 15 units in from the viewport's right
            // edge, for example 785 for an 800-wide viewport.
            if (anchorToNode && element != null)
            {
                global::Geometry.Rect elementBounds = element.bDI;
                x = elementBounds.Right;
            }
            else
            {
                global::Geometry.Size2D hostSize = this.Host.ViewportSize;
                x = hostSize.Width - 15.0;
            }
            this.Host.ShowToolTip(this, new global::Quaratia.Geometry.Vector2D(x, (double) y), message);
        }

        internal void nSG()
        {
            this.Host.Refresh();
        }

        /// <summary>
        /// Returns true when walking up through yLZt() from descendant reaches ancestor, and a node
        /// never counts as its own ancestor. Both arguments must be non-null, and descendant must
        /// be an fD0.rDe or the cast throws.
        /// </summary>
        public static bool dSE(object ancestor, object descendant)
        {
            if (ancestor.Equals(descendant))
                return false;
            fD0.rDe current = ((fD0.rDe) descendant).yLZt();
            while (current != null)
            {
                if (current.Equals(ancestor))
                    return true;
                current = current.yLZt();
            }
            return false;
        }

        /// <summary>
        /// Makes the same walk up through yLZt() as dSE, with the arguments in the opposite order.
        /// </summary>
        public static bool wSw(object descendant, object ancestor)
        {
            if (descendant.Equals(ancestor))
                return false;
            for (fD0.rDe current = ((fD0.rDe) descendant).yLZt(); current != null; current = current.yLZt())
            {
                if (current.Equals(ancestor))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the base data object when jOsr is false, when CZS finds no node, or when cLXn
        /// rejects the list.
        /// </summary>
        protected override G1Ch.m1Cm GetDataObject()
        {
            if (!this.jOsr())
                return base.GetDataObject();
            fD0.rDe node = this.CZS(bOLz.Y);
            if (node == null)
                return base.GetDataObject();
            // When IVRU returns false for FuT() and the node, Cu9 is called before lVD1 copies
            // FuT() into the list.
            if (!eVaz.mVap.IVRU<fD0.rDe>(this.FuT(), node))
                this.Cu9(node);
            List<fD0.rDe> nodes = eVaz.mVap.lVD1<fD0.rDe>(this.FuT());
            if (!this.cLXn((IEnumerable<fD0.rDe>) nodes))
                return base.GetDataObject();
            G1Ch.m1Cm data = new G1Ch.m1Cm(true);
            // The list goes under the key from ULf1(31638), the same key LLX0 and sLXu read.
            data.Q1CZ(lLQ0.ELQe.ULf1(31638), nodes);
            this.CLXe(nodes, data);
            // Any open editor is closed before the drag begins.
            this.LSi();
            return data;
        }

        protected virtual bool cLXn(IEnumerable<fD0.rDe> nodes) => true;

        protected virtual void CLXe(List<fD0.rDe> nodes, G1Ch.m1Cm data)
        {
        }

        protected internal override void LLX0(k18N.u18g args)
        {
            // When the drag-over accepted the data, YSf is called for rows LKt and OKd. The flag
            // is then cleared for the next drag.
            if (this.uKm)
            {
                this.YSf(this.LKt);
                this.YSf(this.OKd);
            }
            this.uKm = false;
            if (!this.bOsI())
                return;
            // An OKd of -1 means there is no target node, so null is passed on.
            fD0.rDe target = this.OKd != -1 ? this.eZb(this.OKd) : (fD0.rDe) null;
            // Data that aLXZ accepts goes to KLXS instead of being moved as nodes.
            if (this.PSp() && this.aLXZ(args.Data))
            {
                this.KLXS(args.Data, target, this.sSd(target));
                return;
            }
            List<fD0.rDe> nodes = args.Data.p1Cv<List<fD0.rDe>>(lLQ0.ELQe.ULf1(31638));
            if (nodes == null)
                return;
            // Only the first node's nCS() is compared with this control; an empty list passes this
            // check.
            if (nodes.Count > 0 && !ReferenceEquals(nodes[0].nCS(), this))
                return;
            if (!this.qLXl(nodes, target))
            {
                args.P18L(Quaratia.Platform.AxDragDropEffects.None);
                return;
            }
            // The first node's Guid is kept so that DZT can find its row again after zSm. ESg is
            // applied to that row unless DZT returns -1.
            Guid firstId = eVaz.mVap.First<fD0.rDe>((IEnumerable<fD0.rDe>) nodes).XLZw();
            this.zSm(nodes, target, this.sSd(target));
            int index = this.DZT(firstId);
            if (index == -1)
                return;
            this.ESg(this.eZb(index));
        }

        /// <summary>
        /// Finds the child position for a drop under parent, starting at row LKt. No row gives 0,
        /// and a row whose node is a direct child of parent gives its FC8() plus 1. Otherwise the
        /// rows above are scanned upward for the nearest child of parent. For example, if the LKt
        /// row holds a grandchild and the row above holds a child with FC8() of 2, the result is 3.
        /// </summary>
        private int sSd(fD0.rDe parent)
        {
            if (this.LKt == -1)
                return 0;
            fD0.rDe dropNode = this.eZb(this.LKt);
            if (ReferenceEquals(dropNode.yLZt(), parent))
                return dropNode.FC8() + 1;
            // The scan stops at JZH(parent) when OKd is set and at row 0 otherwise.
            int lowest = this.OKd != -1 ? this.JZH(parent) : 0;
            for (int index = this.LKt - 1; index >= lowest; --index)
            {
                fD0.rDe candidate = this.eZb(index);
                if (ReferenceEquals(candidate.yLZt(), parent))
                    return candidate.FC8() + 1;
            }
            return 0;
        }

        protected virtual R1w1.D1wy aLXW(List<fD0.rDe> nodes, fD0.rDe target, int index) => (R1w1.D1wy) null;

        public virtual void gLXX(R1w1.D1wy change)
        {
        }

        private void zSm(List<fD0.rDe> nodes, fD0.rDe target, int index)
        {
            // Returns early when owv reports the list. Otherwise the change from aLXW is applied
            // only when s1Ep accepts it, and the zuB() Guids are copied before gLXX runs so xLW7
            // can restore them afterwards.
            if (eVaz.mVap.owv((object) nodes))
                return;
            R1w1.D1wy change = this.aLXW(nodes, target, index);
            if (A1E2.e1EJ.s1Ep(change))
            {
                List<Guid> selection = eVaz.mVap.lVD1<Guid>(this.zuB());
                this.gLXX(change);
                this.xLW7(selection);
            }
            this.Focus();
        }

        protected virtual bool aLXZ(G1Ch.m1Cm data) => false;

        protected virtual void KLXS(G1Ch.m1Cm data, fD0.rDe target, int index)
        {
        }

        protected internal override void sLXu(k18N.u18g args)
        {
            args.j18U(true);
            if (!this.bOsI())
            {
                args.P18L(Quaratia.Platform.AxDragDropEffects.None);
                return;
            }
            // uKm is reset here and set again when aLXZ accepts the data or when a node list from
            // this control is found; LLX0 reads it at drop time.
            this.uKm = false;
            if (this.PSp() && this.aLXZ(args.Data))
            {
                this.uKm = true;
                args.P18L(Quaratia.Platform.AxDragDropEffects.Copy);
            }
            List<fD0.rDe> nodes = args.Data.p1Cv<List<fD0.rDe>>(lLQ0.ELQe.ULf1(31638));
            if (nodes != null)
            {
                // A list whose first node belongs to another control is refused with None.
                if (nodes.Count > 0 && !ReferenceEquals(nodes[0].nCS(), this))
                {
                    args.P18L(Quaratia.Platform.AxDragDropEffects.None);
                    return;
                }
                this.uKm = true;
                args.P18L(Quaratia.Platform.AxDragDropEffects.Move);
            }
            args.P18L(Quaratia.Platform.AxDragDropEffects.None);
        }
    }
}
