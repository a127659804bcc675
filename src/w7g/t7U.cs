/*
 * A grid splitter that stacks A7p items in rows, keeps each item's layout record (row, column,
 * dock, weight) in step, and acts as a drop target. FCM4 hit-tests a point: it first hands the
 * point to a nested KHW child that contains it, otherwise it widens each splitter divider into a
 * band and stores the divider and its absolute bounds as the drop target through GCMU and CttP.
 * MCM6 then inserts a dropped A7p at that divider's index and shifts later rows down. OnSplit
 * recomputes weights from current heights.
 */
namespace w7g
{
    using System;
    using System.Collections.Generic;
    using Wgh;
    using global::MelsaVan.Models.Grid;
    using YgM;
    using Quaratia.RP.Pages.Common;

    public class t7U : YAR.GridSplitter, fHp.KHW
    {
        private FAK.GridDividerBase dropSplitter;
        private gxqi.Qxqy dropBounds;

        public t7U() : base(true)
        {
        }

        /// <summary>
        /// Inserts the container just before the divider in front of an item whose Row is greater
        /// than the container's, or after the last divider when no such item is found, so display
        /// order follows Row.
        /// </summary>
        public void UttJ(v7X.A7p a)
        {
            v7X.A7p container = a;
            v7X.A7p next = Wgh.zgc.dTqq<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(Vou()), tbc => tbc.Ptwn().Row > container.Ptwn().Row);
            qAZ.GridSplitterDivider splitter;
            if (next == null)
            {
                splitter = (qAZ.GridSplitterDivider)Wgh.zgc.Last<GnV.JnP>(rs7e());
            }
            else
            {
                // The divider index is one less than the next item's index, so it is the divider
                // directly above that item.
                splitter = (qAZ.GridSplitterDivider)Wgh.zgc.uT4I<GnV.JnP>(rs7e(), fnN.xn3.AsF1<int>(next, Nom()) - 1);
            }
            int iDefaultInsertIndex = fnN.xn3.AsF1<int>(splitter, Nom());
            InsertCell(iDefaultInsertIndex, container.atwp(), container, Quaratia.Platform.DockStyle.None);
        }

        /// <summary>
        /// Gives -1 when there are no items or none has a non-negative column.
        /// </summary>
        public int Tttq()
        {
            IEnumerable<GnV.JnP> collection34 = Vou();
            v7X.A7p obj1 = collection34 != null ? Wgh.zgc.dTqq<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(collection34), tbc => tbc.Ptwn().Column >= 0) : null;
            if (obj1 == null)
            {
                return -1;
            }
            return obj1.Ptwn().Column;
        }

        /// <summary>
        /// Does nothing when Vou returns null; otherwise writes the column into the layout of the
        /// items.
        /// </summary>
        public void Htt4(int a)
        {
            IEnumerable<GnV.JnP> collection35 = Vou();
            if (collection35 != null)
            {
                Wgh.zgc.IT4E<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(collection35), tc => tc.Ptwn().Column = a);
            }
        }

        public global::MelsaVan.Models.Grid.GridTrackSize caltevexR()
        {
            IEnumerable<GnV.JnP> collection36 = Vou();
            v7X.A7p obj2 = collection36 != null ? Wgh.zgc.RTqu<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(collection36)) : null;
            double? num = obj2 != null ? (double?)obj2.Ptwn().Width : null;
            // Falls back to a width of 260 when there is no item to read a width from.
            return global::MelsaVan.Models.Grid.GridTrackSize.Fixed(num.HasValue ? num.GetValueOrDefault() : 260.0, norratra.HtN.Current.ovnO());
        }

        public Quaratia.Platform.DockStyle Ptta()
        {
            IEnumerable<GnV.JnP> collection37 = Vou();
            v7X.A7p obj3 = collection37 != null ? Wgh.zgc.RTqu<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(collection37)) : null;
            Quaratia.Platform.DockStyle? nullable = obj3 != null ? (Quaratia.Platform.DockStyle?)obj3.Ptwn().Dock : null;
            // With no items this yields the default DockStyle value.
            return nullable.GetValueOrDefault();
        }

        public override void OnSplit(e0V.k0l<GnV.JnP>.zxCr e, e0V.k0l<GnV.JnP>.zxCr c)
        {
            int num = 0;
            int num2 = 0;
            foreach (v7X.A7p p in Wgh.zgc.ATu5<v7X.A7p>(Vou()))
            {
                num++;
                if (p.otw6())
                {
                    num2++;
                }
            }
            // Items with otw6 true each take a fixed Avnq height, and the rest share what remains.
            // Example: Height 600, four items, one with otw6, Avnq 30: num3 = 570 / 3 = 190, so a
            // 380-high item gets weight 2.
            double num3 = (this.Height - num2 * norratra.HtN.Current.Avnq()) / (num - num2);
            v7X.A7p p2 = (v7X.A7p)Wgh.zgc.First<GnV.JnP>(e.zWLw);
            v7X.A7p p3 = (v7X.A7p)Wgh.zgc.First<GnV.JnP>(c.zWLw);
            // Only the two items on either side of the split get new weights.
            p2.Ptwn().Weight = p2.Height / num3;
            p3.Ptwn().Weight = p3.Height / num3;
        }

        /// <summary>
        /// After cC2p, if items remain and otw6 is true for all of them, etwJ is called on the
        /// first.
        /// </summary>
        public void nttu(v7X.A7p a)
        {
            this.cC2p(a);
            if (Wgh.zgc.tTqa<GnV.JnP>(Vou()))
            {
                if (Wgh.zgc.All<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(Vou()), c => c.otw6()))
                {
                    Wgh.zgc.First<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(Vou())).etwJ();
                }
            }
        }

        /// <summary>
        /// Returns false unless FCM4 has stored a divider and the dropped control is an A7p.
        /// </summary>
        public bool MCM6(GnV.JnP a)
        {
            if (this.uCMs() == null)
            {
                return false;
            }
            v7X.A7p tc = a as v7X.A7p;
            if (tc == null)
            {
                return false;
            }
            tc.Ltwy(false);
            int iDefaultInsertIndex = fnN.xn3.AsF1<int>(this.uCMs(), Nom());
            // Dock and column are read before tc is inserted, so they come from the existing
            // items.
            Quaratia.Platform.DockStyle dockStyle = this.Ptta();
            int column = this.Tttq();
            this.InsertCell(iDefaultInsertIndex, tc.atwp(), tc, Quaratia.Platform.DockStyle.None);
            int num = 0;
            // The new row is one past the row of the item before the insert index, or 0 at the
            // top. Example: the item before has Row 2, so num is 3 and items with Row 3 or more
            // move down by one.
            if (iDefaultInsertIndex > 0)
            {
                v7X.A7p p2 = (v7X.A7p)Wgh.zgc.uT4I<GnV.JnP>(rs7e(), iDefaultInsertIndex - 1);
                num = p2.Ptwn().Row + 1;
            }
            foreach (v7X.A7p a1 in Wgh.zgc.bTuF<v7X.A7p>(Wgh.zgc.ATu5<v7X.A7p>(Vou()), c => c.Ptwn().Row >= num))
            {
                ToolboxLayoutInfo layout = a1.Ptwn();
                int row = layout.Row;
                layout.Row = row + 1;
            }
            tc.Ptwn().Column = column;
            tc.Ptwn().State = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded;
            tc.Ptwn().Dock = dockStyle;
            // Set after the shift loop, so tc ends with row num whatever the loop did to it.
            tc.Ptwn().Row = num;
            return true;
        }

        public FAK.GridDividerBase uCMs()
        {
            return this.dropSplitter;
        }

        public void GCMU(FAK.GridDividerBase a)
        {
            this.dropSplitter = a;
        }

        public fHp.KHW FCM4(global::Geometry.Vector2D a)
        {
            // Children are scanned in order, and the scan stops at the first child whose Y is
            // below the point.
            foreach (GnV.JnP v in Wgh.zgc.bTuF<GnV.JnP>(rs7e(), c => c is fHp.KHW))
            {
                gxqi.Qxqy r = v.Bounds;
                if (r.Contains(a))
                {
                    // Clears this splitter's own target before delegating; if the child returns
                    // null, the divider check below still runs.
                    this.GCMU(null);
                    this.CttP(gxqi.Qxqy.rWyH);
                    fHp.KHW f = ((fHp.KHW)v).FCM4(a - v.Bounds.Location);
                    if (f != null)
                    {
                        return f;
                    }
                    break;
                }
                if (a.Y < v.Y)
                {
                    break;
                }
            }
            for (int index = 0; index < GetControlCount(); index++)
            {
                qAZ.GridSplitterDivider splitter = GetControl(index) as qAZ.GridSplitterDivider;
                if (splitter == null)
                {
                    continue;
                }
                gxqi.Qxqy a2 = splitter.Bounds;
                // The first divider's band reaches 15 above and a third of the next control below,
                // the last one a third of the previous control above and 15 below, and middle ones
                // a third of each neighbour. Example: neighbours 90 and 60 high give 30 above and
                // 20 below.
                if (index == 0)
                {
                    GnV.JnP below = GetControl(1);
                    a2 = a2 + new gxqi.Qxqy(0d, -15d, 0d, 15d + below.Height / 3d);
                }
                else if (index == GetControlCount() - 1)
                {
                    GnV.JnP above = GetControl(index - 1);
                    a2 = a2 + new gxqi.Qxqy(0d, -above.Height / 3d, 0d, above.Height / 3d + 15d);
                }
                else
                {
                    GnV.JnP above = GetControl(index - 1);
                    GnV.JnP below = GetControl(index + 1);
                    a2 = a2 + new gxqi.Qxqy(0d, -above.Height / 3d, 0d, above.Height / 3d + below.Height / 3d);
                }
                if (a2.Contains(a))
                {
                    this.GCMU(splitter);
                    this.CttP(splitter.AbsoluteBounds);
                    return this;
                }
            }
            // No hit clears both the stored divider and the drop bounds.
            this.GCMU(null);
            this.CttP(gxqi.Qxqy.rWyH);
            return null;
        }

        public gxqi.Qxqy Vttg()
        {
            return dropBounds;
        }

        /// <summary>
        /// Vttg returns the bounds stored here.
        /// </summary>
        public void CttP(gxqi.Qxqy a)
        {
            this.dropBounds = a;
        }
    }
}
