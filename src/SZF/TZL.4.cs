/*
 * Adds tree-structure queries, scrolling, painting and expand/collapse to the tree control.
 * Ancestry helpers walk parent links through yLZt. Scrolling and invalidation turn a node into a
 * row index with JZH, turn that index into a vertical offset with UZu, and compare the result with
 * the Host viewport. Painting fills row backgrounds, draws separator lines and an optional marker
 * after row LKt. Expand and collapse update the HKn collection and let callers choose when YZD
 * refreshes, so batch operations refresh only once.
 */
using System;
using System.Collections.Generic;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xOim = Quaratia.UI.Controls.ControlHost;
using pA5n = global::Geometry.Rect;
using zVPW;
using zMdA;
using YoJc;
using fOkX;
using HOR_;
using i1Ki;
using IY25;
using KABK;
using uABq;
using AAfl;
using CjGp;
using AxShape;
using hfIU;
using cg7l;
using kCcf;
using BAW8;
using eU62;
using s6qB;
using gUig;
using JOX_;

using wU3B;
using xU3R;
using M3fK;
using NA5v;
using Size2D = global::Geometry.Size2D;
using FOcW;
using IOz2;
using oKdA;
using WAVp;
using xAkU;
using fD0;
using hfY9;
using f1JK;

namespace SZF
{
    public partial class TZL : YOL6.TOLR
    {
        /// <summary>
        /// Finds the nearest node that both arguments descend from, then lifts each argument to its
        /// child directly under that node, so FC8 compares siblings. For example, if first is A/B/C
        /// and second is A/D, the ancestor is A, and the test compares B against D.
        /// </summary>
        protected rDe kZz(rDe first, rDe second, out bool firstIsBefore)
        {
            var ancestor = first.yLZt();
            // The search starts at first's parent, so first itself is never returned as the
            // ancestor.
            while (ancestor != null)
            {
                if (FSx(ancestor, first) && FSx(ancestor, second))
                {
                    break;
                }

                ancestor = ancestor.yLZt();
            }

            // When the search finds no common node, ancestor is null and these loops climb to each
            // node's top-level node.
            while (first.yLZt() != ancestor)
            {
                first = first.yLZt();
            }

            while (second.yLZt() != ancestor)
            {
                second = second.yLZt();
            }

            firstIsBefore = first.FC8() < second.FC8();
            return ancestor;
        }

        /// <summary>
        /// A node counts as its own ancestor. Otherwise the method climbs from node until it meets
        /// ancestor or runs out of parents.
        /// </summary>
        protected bool FSx(rDe ancestor, rDe node)
        {
            if (ancestor == node) return true;

            var found = false;
            var current = node;
            while (!found && current != null)
            {
                current = current.yLZt();
                found = current == ancestor;
            }
            return found;
        }

        public void USr()
        {
            ESg(Sus());
        }

        /// <summary>
        /// Scrolls vertically by the least amount needed to show the node's row, and leaves the
        /// horizontal offset unchanged.
        /// </summary>
        protected internal void ESg(rDe node)
        {
            if (node == null)
            {
                return;
            }

            // While any of these states holds, the method only records node.XLZw() in olO and does
            // not scroll.
            if (fu5() || hly || vl1 || eVaz.mVap.yV7Q<rDe>(dlA))
            {
                olO = node.XLZw();
                return;
            }

            var index = JZH(node);

            if(index < 0)
            {
                return;
            }

            var viewport = new pA5n(Host.ScrollLocation, Host.ViewportSize);
            // uO9r().Y is added so the row offset lines up with the Host scroll coordinates.
            double top = UZu(index) + uO9r().Y;
            // If the row's top is outside the viewport, the method scrolls so the row starts at
            // the viewport's top edge.
            if (!viewport.Contains(new dAPE(Host.ScrollLocation.X, top)))
            {
                Host.ScrollLocation = new dAPE(Host.ScrollLocation.X, top);
                return;
            }

            var height = hLXc(node);

            // A row at least as tall as the viewport cannot fit, so the top alignment from the
            // earlier check is kept.
            if (!(viewport.Height > height))
            {
                return;
            }

            if (viewport.Contains(new dAPE(Host.ScrollLocation.X, top + height)))
            {
                return;
            }

            // Aligns the row's bottom with the viewport's bottom. With the viewport at Y=100,
            // height 200, a row top of 250 and height 80, the new Y is 250-200+80=130, which shows
            // 130 to 330.
            Host.ScrollLocation = new dAPE(Host.ScrollLocation.X, top - viewport.Height + height);
        }

        /// <summary>
        /// Checks only the row's top edge against the viewport, so a row that is partly cut off at
        /// the bottom still returns true.
        /// </summary>
        protected internal bool ASN(rDe node)
        {
            var index = JZH(node);
            if (index < 0)
            {
                return false;
            }

            var viewport = new pA5n(Host.ScrollLocation, Host.ViewportSize);
            double top = UZu(index) + uO9r().Y;
            return viewport.Contains(new dAPE(Host.ScrollLocation.X, top));
        }

        public override void OnPaint(i1Ju e)
        {
            var painter = e.a1Jl();

            // Background highlights are painted before the separators and the base content, so
            // they stay underneath both.
            if (!Euq() && !uLWk())
            {
                iLXq(painter);
            }

            var enumerator = WKf.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    var node = current.h7t();

                    // Draws a separator only for nodes where YCM holds. The last entry in HKn gets
                    // no separator.
                    if (!node.YCM() || JZH(node) == HKn.Count - 1)
                    {
                        continue;
                    }

                    var borderColor = gUig.yUir.zUBD().PopupBorderColor;
                    // The line ends 1 unit to the right of LA4T().
                    painter.GFgX(borderColor.VABz(1d), current.GO90().NA49(), current.GO90().LA4T() + new dAPE(1d, 0d));
                }
            }
            finally
            {
                enumerator.Dispose();
            }

            base.OnPaint(e);

            // The marker is drawn only when uKm is set and LKt is before the row count ySD().
            if (!uKm || LKt >= ySD())
            {
                return;
            }

            // By default the marker sits at the top of the row after LKt, 9 units from the left
            // edge.
            int markerTop = UZu(LKt + 1);
            int markerLeft = 9;

            if (OKd != -1)
            {
                var targetNode = eZb(OKd);
                var targetItem = LZs(targetNode);

                if (targetItem != null)
                {
                    int indent = targetNode.Indent;
                    // Lifts the marker by eZb(LKt).GLZC() unless LKt is -1 or less. markerLeft
                    // grows 18 per indent level, so indent 1 gives 54.
                    markerTop = UZu(LKt + 1) - (LKt <= -1 ? 0 : eZb(LKt).GLZC());
                    markerLeft = (indent + 2) * 18;

                    if (TLXM())
                    {
                        double top = UZu(OKd);
                        // When aLWW holds, the fill starts after the indentation. Indent 1 gives
                        // (1+1)*15+10=40. Otherwise it starts at 0.
                        double left = aLWW() ? (targetNode.Indent + 1) * 15 + 10 : 0;

                        var brush = gUig.yUir.zUBD().PUNe().VABz(1d);
                        painter.tFgK(brush, new pA5n(left, top, targetItem.Width - left, targetItem.Height));
                        // The brush is released right after the fill.
                        brush.QAnx();
                    }
                }
            }

            // When TLWX is false, the indent-based offset is replaced by a fixed left of 5.
            if (!TLWX())
            {
                markerLeft = 5;
            }

            gUig.yUir.RUij(painter, new dAPE(markerLeft, markerTop), Width, hlY, true);
        }

        protected virtual bool TLXM() => false;

        /// <summary>
        /// Fills the bounds of each node whose Current flag is set, then fills each entry marked by
        /// YOs7. When an entry is both, the second fill is painted over the first.
        /// </summary>
        protected virtual void iLXq(xAkU.PAk1 painter)
        {
            var enumerator = WKf.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;

                    if (current.h7t().Current)
                    {
                        var currentBox = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                        currentBox.XAvW(new BAW8.BoundingBox(0d));
                        currentBox.AddRectangle((NA5v.GA5f) current.GO90());
                        painter.QFgk(QuC(), currentBox);
                    }

                    if (current.YOs7())
                    {
                        var markedBox = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
                        markedBox.XAvW(new BAW8.BoundingBox(0d));
                        markedBox.AddRectangle((NA5v.GA5f) current.GO90());
                        painter.QFgk(Wu6(), markedBox);
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Builds the brush from the theme colour named by HLXL. Subclasses can change that name by
        /// overriding HLXL or setting it through XLXF.
        /// </summary>
        private uABq.BrushBase QuC()
        {
            KABK.fABu color = gUig.yUir.zUBD().zUru(HLXL());
            return color.pABp();
        }

        /// <summary>
        /// Works like QuC, but uses the colour name from OLXs and iLX9.
        /// </summary>
        private uABq.BrushBase Wu6()
        {
            KABK.fABu color = gUig.yUir.zUBD().zUru(OLXs());
            return color.pABp();
        }

        protected virtual string HLXL() => glc;

        protected virtual void XLXF(string value)
        {
            glc = value;
        }

        protected virtual string OLXs() => zlV;

        protected virtual void iLX9(string value)
        {
            zlV = value;
        }

        private void iSc(IEnumerable<rDe> nodes)
        {
            using var enumerator = nodes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var node = enumerator.Current;
                VSV(node);
            }
        }

        /// <summary>
        /// Invalidates the node's row so it is repainted. Passing an index saves the JZH lookup. -1
        /// means look it up.
        /// </summary>
        public void VSV(rDe node, int index = -1)
        {
            // The exception message carries diagnostic values: whether node is null, whether Host
            // is null, the index and the row count.
            if (Host == null)
                throw new NullReferenceException(string.Format("nP26J9RmyEKHb5OV5L {0}; fB0KE_PBv1oa1E8iSS {1}; {2}; {3}", node == null, Host == null, index, ySD()));

            if (node == null)
            {
                return;
            }

            var item = LZs(node);
            if (item == null)
            {
                return;
            }

            if (index == -1)
            {
                index = JZH(node);
            }

            Size2D size = Host.ViewportSize;
            double width;
            // The invalidated width is the larger of the viewport width and the control width, so
            // the whole visible row is covered.
            if (size.Width > Width)
            {
                size = Host.ViewportSize;
                width = size.Width;
            }
            else
            {
                width = Width;
            }
            double top = UZu(index);
            double height = item.Height;
            Host.InvalidateBounds(new pA5n(0.0, top, width, height), this);
        }

        /// <summary>
        /// Collapses every node from the list derived from wub() without refreshing each time, then
        /// refreshes once with YZD(false). Nothing happens when FuT() is empty.
        /// </summary>
        public void LSI()
        {
            if (eVaz.mVap.IsEmpty((object) FuT()))
                return;

            using (List<rDe>.Enumerator enumerator = eVaz.mVap.lVD1<rDe>(eVaz.mVap.JVRQ<rDe>(wub())).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Collapse(enumerator.Current, false, true);
                }
            }

            YZD(false);
        }

        /// <summary>
        /// The expand counterpart of LSI. Each node is expanded and saved with the filter applied,
        /// and the refresh also runs once at the end.
        /// </summary>
        public void tSy()
        {
            if (eVaz.mVap.IsEmpty((object) FuT()))
                return;

            using (List<rDe>.Enumerator enumerator = eVaz.mVap.lVD1<rDe>(wub()).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Expand(enumerator.Current, false, true, true);
                }
            }

            YZD(false);
        }

        /// <summary>
        /// Gathers KVxT of every node into one PVPe and clears each node's expanded flag. It then
        /// passes the whole set to HKn.fVxH in a single call instead of one call per node.
        /// </summary>
        private void Collapse(IEnumerable<rDe> nodes)
        {
            var pvpe = new PVPe<rDe>();
            using (var enumerator = nodes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var node = enumerator.Current;

                    pvpe.Add(HKn.KVxT(node));
                    node.CLZi(false);
                }
            }
            HKn.fVxH(pvpe);
        }

        /// <summary>
        /// Collapses nodes along with their child nodes in the tree view.
        /// </summary>
        /// <param name="node">The node to collapse.</param>
        public void Collapse(rDe node, bool updateNodesinScrollView = false, bool saveCollapsed = true)
        {
            // Returns early for a null node, for a node where uDl holds, or for a node not in HKn.
            if (node == null || node.uDl() || !eVaz.mVap.IVRU<rDe>(HKn, node))
            {
                return;
            }

            // The children from KVxT are passed to fVxH before the node's expanded flag is
            // cleared. The state is saved through wLXE only when saveCollapsed is true.
            HKn.fVxH(HKn.KVxT(node));
            node.CLZi(false);
            if (saveCollapsed)
            {
                 wLXE(node);
            }
            if (updateNodesinScrollView)
            {
                // aKo is set before YZD runs.
                aKo = true;
                YZD(false);
            }
        }

        public void Expand(rDe node, bool updateNodesInScrollView = false, bool saveExpanded = true, bool applyFilter = true)
        {
            // Expand uses the same guards as Collapse, plus bLX2.
            if (node == null || node.uDl() || node.bLX2() || !eVaz.mVap.IVRU<rDe>(HKn, node))
            {
                return;
            }

            // The expanded flag is set before KVxT is read. Each returned child is then added to
            // HKn through pVxb.
            node.CLZi(true);
            var pvpe = HKn.KVxT(node);
            using (IEnumerator<rDe> enumerator = pvpe.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    rDe child = enumerator.Current;
                    HKn.pVxb(child);
                }
            }
            if (saveExpanded)
            {
                 wLXG(node);
            }
            if (applyFilter)
            {
                // The filter cSs gets the newly added children together with the expanded node
                // itself.
                cSs(eVaz.mVap.lVD1<rDe>(eVaz.mVap.gV7p<rDe>(pvpe, new rDe[]
                {
                    node
                })));
            }
            if (updateNodesInScrollView)
            {
                aKo = true;
                YZD(false);
            }
        }
    }
}
