/*
 * Handles dropping elements into a grid splitter between its cells. FCM4 hit-tests a point against
 * the dividers, whose zones are widened horizontally, and then passes it to child drop hosts. It
 * records the matched divider and a highlight rectangle in two fields. MCM6 reads that divider,
 * wraps the dropped element in a new t7U panel, inserts it beside the divider and renumbers the
 * columns of other layout entries with the same dock. yttK inserts an element next to a given
 * target instead, and MCM6 returns false unless a hit test has first recorded a divider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.RP.Pages.Common;

namespace q71
{
    public class J75 : YAR.GridSplitter, fHp.KHW
    {
        /// <summary>
        /// Divider chosen by the last FCM4 hit test; null means there is no drop spot, and MCM6
        /// then refuses the drop.
        /// </summary>
        private FAK.GridDividerBase dropTarget;
        /// <summary>
        /// Set together with dropTarget, and reset to gxqi.Qxqy.rWyH whenever the target is
        /// cleared.
        /// </summary>
        private gxqi.Qxqy dropHighlight;

        public J75() : base(false)
        {
        }

        /// <summary>
        /// MCM6 and yttK read this Left dock style back to choose the side of the divider a new
        /// cell goes on and the dock given to the cell.
        /// </summary>
        public override UAM.sAi aC2f()
        {
            return new qAZ.GridSplitterDivider(true, false, Quaratia.Platform.DockStyle.Left);
        }

        public override UAM.sAi KC2L()
        {
            return new qAZ.GridSplitterDivider(true, false, Quaratia.Platform.DockStyle.Right);
        }

        public void yttK(v7X.A7p element, GnV.JnP target, bool insertBefore)
        {
            int targetIndex = fnN.xn3.AsF1<int>(target, Nom());
            // The neighbour on the insertion side supplies the dock style. With targetIndex 3,
            // insertBefore reads item 2 and inserts at 3; otherwise it reads item 4 and inserts at
            // 4. The neighbour must be a GridSplitterDivider, or the cast throws.
            qAZ.GridSplitterDivider dockContainer = (qAZ.GridSplitterDivider)Wgh.zgc.uT4I<GnV.JnP>(rs7e(), insertBefore ? (targetIndex - 1) : (targetIndex + 1));
            w7g.t7U panel = new w7g.t7U();
            panel.AddCell(element.atwp(), element, Quaratia.Platform.DockStyle.None);
            int insertIndex = 0;
            if (insertBefore)
            {
                insertIndex = targetIndex;
            }
            else
            {
                insertIndex = targetIndex + 1;
            }

            InsertCell(insertIndex, panel.caltevexR(), panel, dockContainer.GetDockStyle());
        }

        public bool MCM6(GnV.JnP dropped)
        {
            if (uCMs() == null)
            {
                return false;
            }

            v7X.A7p element = dropped as v7X.A7p;
            if (element == null)
            {
                GCMU(null);
                RttE(gxqi.Qxqy.rWyH);
                return false;
            }

            element.Ltwy(false);
            // The disposable is released in the finally block, so it spans every layout change
            // below even if one of them throws.
            IDisposable disposable = element.Rtwz.A4W();
            try
            {
                qAZ.GridSplitterDivider dockContainer = (qAZ.GridSplitterDivider)uCMs();
                w7g.t7U panel = new w7g.t7U();
                panel.AddCell(element.atwp(), element, Quaratia.Platform.DockStyle.None);
                element.Ptwn().Row = 0;
                int index = fnN.xn3.AsF1<int>(dockContainer, Nom());
                int column = 0;

                // Left divider: the cell goes after it, one column past the panel before it. For
                // example, a previous column of 2 gives column 3 at index+1. With nothing before
                // it, column stays 0.
                if (dockContainer.GetDockStyle() == Quaratia.Platform.DockStyle.Left)
                {
                    if (index > 0)
                    {
                        w7g.t7U previous = (w7g.t7U)Wgh.zgc.uT4I<GnV.JnP>(rs7e(), index - 1);
                        column = previous.Tttq() + 1;
                    }
                    index++;
                }
                else if (dockContainer.GetDockStyle() == Quaratia.Platform.DockStyle.Right)
                {
                    // Right divider: the cell takes the divider's own index, so it lands before
                    // the divider. Its column is one past the following panel's, unless the
                    // divider is last.
                    if (index < Wgh.zgc.Count(rs7e()) - 1)
                    {
                        w7g.t7U next = (w7g.t7U)Wgh.zgc.uT4I<GnV.JnP>(rs7e(), index + 1);
                        column = next.Tttq() + 1;
                    }
                }

                InsertCell(index, panel.caltevexR(), panel, dockContainer.GetDockStyle());
                // Existing entries at or beyond the chosen column are pushed right first, so the
                // new panel can take that column without a clash.
                ShiftColumns(element.Rtwz, column, dockContainer.GetDockStyle());
                panel.Htt4(column);
                element.Ptwn().State = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded;
                element.Ptwn().Dock = dockContainer.GetDockStyle();
                GCMU(null);
                RttE(gxqi.Qxqy.rWyH);
                return true;
            }
            finally
            {
                disposable?.Dispose();
            }
        }

        /// <summary>
        /// Takes holder's layout entries with the same dock and Column &gt;= column, groups them by
        /// Column, and numbers the groups consecutively from column + 1 in the order orderedGroups
        /// yields them. Example: with column 2, groups 2, 3 and 5 become 3, 4 and 5, leaving column
        /// 2 free. holder must be a cd9.ydE.
        /// </summary>
        private static void ShiftColumns(object holder, int column, Quaratia.Platform.DockStyle dockStyle)
        {
            IEnumerable<ToolboxLayoutInfo> items = Wgh.zgc.bTuF<ToolboxLayoutInfo>(((cd9.ydE)holder).E4Y,
                (ToolboxLayoutInfo l) => l.Dock == dockStyle && l.Column >= column);
            frU.Orp<DrW.grK<int, ToolboxLayoutInfo>> orderedGroups = items != null
                ? Wgh.zgc.XTqv<DrW.grK<int, ToolboxLayoutInfo>, int>(
                    Wgh.zgc.GTqW<ToolboxLayoutInfo, int, ToolboxLayoutInfo>(items, (ToolboxLayoutInfo l) => l.Column, (ToolboxLayoutInfo l) => l),
                    (DrW.grK<int, ToolboxLayoutInfo> g) => g.Key)
                : null;

            // Nothing is renumbered when orderedGroups is null or tTqa rejects it.
            if (Wgh.zgc.tTqa<DrW.grK<int, ToolboxLayoutInfo>>(orderedGroups))
            {
                int current = column;
                foreach (DrW.grK<int, ToolboxLayoutInfo> group in (IEnumerable<DrW.grK<int, ToolboxLayoutInfo>>)orderedGroups)
                {
                    current++;
                    foreach (ToolboxLayoutInfo item in group.Group)
                    {
                        item.Column = current;
                    }
                }
            }
        }

        public FAK.GridDividerBase uCMs()
        {
            return dropTarget;
        }

        public void GCMU(FAK.GridDividerBase value)
        {
            dropTarget = value;
        }

        /// <summary>
        /// Each divider's drop zone extends 10 units past it on both sides, so a divider at X 100
        /// with width 4 accepts X 90 to 114. Both scans stop once the point lies left of a zone or
        /// child, so they rely on rs7e() running left to right.
        /// </summary>
        public fHp.KHW FCM4(global::Geometry.Vector2D pt)
        {
            foreach (qAZ.GridSplitterDivider dockContainer in Wgh.zgc.ATu5<qAZ.GridSplitterDivider>(rs7e()))
            {
                gxqi.Qxqy dropZone = new gxqi.Qxqy(dockContainer.Location - new global::Geometry.Vector2D(10d, 0d), dockContainer.Size + new global::Quaratia.SizeD(20d, 0d));
                if (dropZone.Contains(pt))
                {
                    GCMU(dockContainer);
                    RttE(dockContainer.AbsoluteBounds);
                    return this;
                }
                if (pt.X < dropZone.X)
                {
                    break;
                }
            }

            // A child drop host under the point receives the point in its own coordinates. This
            // splitter's target and highlight are cleared first, and a null result from the child
            // ends the search.
            foreach (GnV.JnP child in Wgh.zgc.bTuF<GnV.JnP>(rs7e(), (GnV.JnP c) => c is fHp.KHW))
            {
                if (child.Bounds.Contains(pt))
                {
                    GCMU(null);
                    RttE(gxqi.Qxqy.rWyH);
                    fHp.KHW result = ((fHp.KHW)child).FCM4(pt - child.Bounds.Location);
                    if (result != null)
                    {
                        return result;
                    }
                    break;
                }
                if (pt.X < child.X)
                {
                    break;
                }
            }

            // No hit: clearing the target makes a following MCM6 return false.
            GCMU(null);
            RttE(gxqi.Qxqy.rWyH);
            return null;
        }

        public gxqi.Qxqy wttG()
        {
            return dropHighlight;
        }

        public void RttE(gxqi.Qxqy value)
        {
            dropHighlight = value;
        }

    }
}
