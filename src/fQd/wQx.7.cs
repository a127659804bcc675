/*
 * Moves the selected outline nodes up, down, in or out, and works out row heights, hit-tested rows
 * and keyboard row stepping. A move first reduces the selection to its top-most nodes with
 * GetRootNodes. OrderRanges then splits those nodes into runs of adjacent siblings. GCRQ turns
 * each run into one edit, and only edits that pass NcI.Tc1.IsValid are kept. For a major change
 * the kept edits are wrapped in one gcD.wce, handed to CommitMove, and the saved selection is
 * passed to bC25. Row geometry rests on UC2H, which feeds RowsPerPage, the hit test in p95 and
 * k9e, and the total height in zF9.
 */
using System;
using System.Collections.Generic;

namespace fQd
{
	public partial class wQx : Gnl.Unr
    {
        protected virtual bool MoveNodes(MoveNodesDirection moveNodesDirection, bool majorChange = false)
        {
            List<tQX.ElementBase> selected = this.InsertIntoOrderList(Wgh.zgc.ITqD<tQX.ElementBase>(this.nFk()));
            // If Wgh.zgc.prs reports true for the selection, nothing is tried and the method
            // returns false.
            if (Wgh.zgc.prs(selected))
            {
                return false;
            }
            // Ids are saved before any edit is built so that bC25 can restore this selection after
            // the commit.
            List<Guid> selectedIds = Wgh.zgc.ITqD<Guid>(this.xFQ());
            List<tQX.ElementBase> roots;
            this.GetRootNodes(selected, out roots);
            IEnumerable<List<tQX.ElementBase>> ranges = this.OrderRanges(roots);
            List<global::MelsaVanLib.Edits.CommandEditBase> changes = new List<global::MelsaVanLib.Edits.CommandEditBase>();
            if (moveNodesDirection == MoveNodesDirection.Up)
            {
                foreach (List<tQX.ElementBase> range in ranges)
                {
                    tQX.ElementBase first = Wgh.zgc.First<tQX.ElementBase>(range);
                    if (first.GetIndex() > 0)
                    {
                        // Each run is placed one slot above its first node, so a run at indexes 3
                        // to 4 is sent to index 2 under the same parent; a run already at index 0
                        // is skipped.
                        global::MelsaVanLib.Edits.CommandEditBase change = this.GCRQ(range, first.GetParent(), first.GetIndex() - 1);
                        if (NcI.Tc1.IsValid(change))
                        {
                            changes.Add(change);
                        }
                    }
                }
            }
            else if (moveNodesDirection == MoveNodesDirection.Down)
            {
                ranges = Wgh.zgc.JT4o<List<tQX.ElementBase>>(ranges);
                foreach (List<tQX.ElementBase> range in ranges)
                {
                    tQX.ElementBase parent = Wgh.zgc.First<tQX.ElementBase>(range).GetParent();
                    // Nodes with no parent are counted against the top-level Children, not against
                    // a parent's child count.
                    int siblingCount = parent != null ? parent.GetChildCount() : Wgh.zgc.Count(this.Children);
                    if (Wgh.zgc.Last<tQX.ElementBase>(range).GetIndex() < siblingCount - 1)
                    {
                        // The target is two past the last index: a run ending at index 3 among 6
                        // siblings is sent to index 5, and a run ending at the last index (5 of 6)
                        // is skipped.
                        global::MelsaVanLib.Edits.CommandEditBase change = this.GCRQ(range, parent, Wgh.zgc.Last<tQX.ElementBase>(range).GetIndex() + 2);
                        if (NcI.Tc1.IsValid(change))
                        {
                            changes.Add(change);
                        }
                    }
                }
            }
            else if (moveNodesDirection == MoveNodesDirection.Indent)
            {
                foreach (List<tQX.ElementBase> range in ranges)
                {
                    tQX.ElementBase first = Wgh.zgc.First<tQX.ElementBase>(range);
                    if (this.BulidLastPageDep(first))
                    {
                        tQX.ElementBase newParent = first.GetPreviousSibling();
                        // The run is appended as the last child of the previous sibling, at that
                        // sibling's current child count.
                        global::MelsaVanLib.Edits.CommandEditBase change = this.GCRQ(range, newParent, newParent.GetChildCount());
                        if (NcI.Tc1.IsValid(change))
                        {
                            changes.Add(change);
                        }
                    }
                }
                // When tC26 is true and more than one run was indented, only the ids of the first
                // run are kept for the selection restored after the commit.
                if (this.tC26() && Wgh.zgc.Count<global::MelsaVanLib.Edits.CommandEditBase>(changes) > 1)
                {
                    List<tQX.ElementBase> firstRange = Wgh.zgc.First<List<tQX.ElementBase>>(ranges);
                    selectedIds = Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<tQX.ElementBase, Guid>(firstRange, new YgM.igb<tQX.ElementBase, Guid>(node => node.GetId())));
                }
            }
            else if (moveNodesDirection == MoveNodesDirection.Outdent)
            {
                foreach (List<tQX.ElementBase> range in Wgh.zgc.JT4o<List<tQX.ElementBase>>(ranges))
                {
                    tQX.ElementBase first = Wgh.zgc.First<tQX.ElementBase>(range);
                    if (this.AnslestPageDep(first))
                    {
                        tQX.ElementBase parent = first.GetParent();
                        // The run goes to the grandparent just after its old parent, so a parent
                        // at index 4 sends the run to index 5.
                        global::MelsaVanLib.Edits.CommandEditBase change = this.GCRQ(range, parent.GetParent(), parent.GetIndex() + 1);
                        if (NcI.Tc1.IsValid(change))
                        {
                            changes.Add(change);
                        }
                    }
                }
            }
            if (changes.Count == 0)
            {
                return false;
            }
            // Without majorChange the built edits are dropped and true only reports that at least
            // one valid move exists.
            if (!majorChange)
            {
                return true;
            }
            this.CommitMove(new gcD.wce(changes));
            this.bC25(selectedIds);
            return true;
        }

        /// <summary>
        /// Outdent needs a parent; BCR6 then judges the node against its grandparent, which is null
        /// for a node one level down.
        /// </summary>
        private bool AnslestPageDep(tQX.ElementBase node)
        {
            if (node.GetParent() == null)
            {
                return false;
            }
            wQx outlinePanel = this;
            List<tQX.ElementBase> list = new List<tQX.ElementBase>();
            list.Add(node);
            return outlinePanel.BCR6(list, node.GetParent().GetParent());
        }

        /// <summary>
        /// Indent needs a previous sibling, which will become the new parent, and BCR6 must accept
        /// the node under it.
        /// </summary>
        private bool BulidLastPageDep(tQX.ElementBase node)
        {
            tQX.ElementBase vqp = node.GetPreviousSibling();
            if (vqp != null)
            {
                wQx outlinePanel = this;
                List<tQX.ElementBase> list = new List<tQX.ElementBase>();
                list.Add(node);
                return outlinePanel.BCR6(list, vqp);
            }
            return false;
        }

        protected virtual List<tQX.ElementBase> InsertIntoOrderList(List<tQX.ElementBase> orderChangeList)
        {
            return orderChangeList;
        }

        /// <summary>
        /// Each node is checked only against the roots kept so far: if OHZ is true for the node and
        /// a root, the node is dropped. If DHl is true, that root is marked to be removed once the
        /// loop ends. Input order is kept among the surviving roots.
        /// </summary>
        protected void GetRootNodes(IEnumerable<tQX.ElementBase> nodeList, out List<tQX.ElementBase> onlyRoots)
        {
            List<tQX.ElementBase> covered = new List<tQX.ElementBase>();
            onlyRoots = new List<tQX.ElementBase>();
            foreach (tQX.ElementBase node in nodeList)
            {
                bool isRoot = true;
                foreach (tQX.ElementBase root in onlyRoots)
                {
                    if (OHZ(node, root))
                    {
                        isRoot = false;
                        break;
                    }
                    if (DHl(node, root))
                    {
                        covered.Add(root);
                    }
                }
                if (isRoot)
                {
                    onlyRoots.Add(node);
                }
            }
            foreach (tQX.ElementBase node in covered)
            {
                onlyRoots.Remove(node);
            }
        }

        protected virtual void CommitMove(global::MelsaVanLib.Edits.CommandEditBase change)
        {
        }

        /// <summary>
        /// Runs are cut in the order N92 yields each group: indexes 1, 2, 4 give the runs [1, 2]
        /// and [4]. A new run starts at the first node of a group or wherever an index is not one
        /// more than the one before.
        /// </summary>
        private IEnumerable<List<tQX.ElementBase>> OrderRanges(IEnumerable<tQX.ElementBase> nodes)
        {
            IEnumerable<KeyValuePair<Guid, IEnumerable<tQX.ElementBase>>> siblingGroups = this.N92(nodes);
            List<List<tQX.ElementBase>> list2 = new List<List<tQX.ElementBase>>();
            foreach (KeyValuePair<Guid, IEnumerable<tQX.ElementBase>> current in siblingGroups)
            {
                IEnumerable<tQX.ElementBase> value = current.Value;
                int num = -1;
                List<tQX.ElementBase> list3 = null;
                foreach (tQX.ElementBase current2 in value)
                {
                    int num2 = current2.GetIndex();
                    if (list3 == null || num != num2 - 1)
                    {
                        list3 = new List<tQX.ElementBase>();
                        list2.Add(list3);
                    }
                    list3.Add(current2);
                    num = num2;
                }
            }
            return list2;
        }

        protected virtual void ExecuteMove()
        {
        }

        protected virtual void PostMoveCheck()
        {
        }

        private int RowsPerPage
        {
            get
            {
                global::Quaratia.SizeD size = Host.SCGZ();
                // The host height is divided by the first entry of hVH's row height, less one row
                // and truncated: a height of 520 with 26-pixel rows gives 19.
                return (int)(size.Height / this.UC2H(this.hVH[0]) - 1.0);
            }
        }

	    private void SetCurrentIndex(int direction, bool extend = false)
        {
            // Unless Wgh.zgc.PTqx accepts KF1, nothing moves.
            if (!Wgh.zgc.PTqx<tQX.ElementBase>(this.KF1()))
            {
                return;
            }
            tQX.ElementBase anchor;
            if (direction <= 0)
            {
                // Moving up or by zero steps from the first entry of KF1, and moving down from the
                // last, lets an extended selection grow from the matching edge.
                anchor = Wgh.zgc.First<tQX.ElementBase>(this.KF1());
            }
            else
            {
                anchor = Wgh.zgc.Last<tQX.ElementBase>(this.KF1());
            }
            int currentIndex = this.m9P(anchor);
            Guid guid = this.GuidForRow(direction, currentIndex);
            // Focus is taken even when no target row is found.
            this.Focus();
            if (guid == Guid.Empty)
            {
                return;
            }
            tQX.ElementBase node = this.y9g(guid);
            this.TH0(node);
            // A synthetic left-button event with zeroed values selects the target row through the
            // same path as a click, and extend is passed through.
            this.qHh(node, new QvZ.Sv4(Quaratia.Platform.AxMouseButtons.Left, 0L, global::Geometry.Vector2D.Zero, 0.0, 0.0, 0.0, 0.0, false), extend);
        }

        /// <summary>
        /// The target row is clamped to 0 through GH6() - 1: from row 5, a step of 10 with 12 rows
        /// ends at row 11, and from row 3, a step of -5 ends at row 0.
        /// </summary>
        protected virtual Guid GuidForRow(int direction, int currentIndex)
        {
            Guid result;
            if (direction > 0)
            {
                if (currentIndex + direction >= this.GH6() - 1)
                {
                    result = this.F91(this.GH6() - 1).GetId();
                }
                else
                {
                    result = this.F91(currentIndex + direction).GetId();
                }
            }
            else if (currentIndex + direction <= 0)
            {
                result = this.F91(0).GetId();
            }
            else
            {
                result = this.F91(currentIndex + direction).GetId();
            }
            return result;
        }

        public IEnumerable<tQX.ElementBase> Children
        {
            get
            {
                return Wgh.zgc.bTuF<tQX.ElementBase>(this.zHS(), new YgM.igb<tQX.ElementBase, bool>(node => node.GetParent() == null));
            }
        }

        /// <summary>
        /// Without wrapping, rows are 26 high, or, when HFz is true, 5 plus ycJ per text line with
        /// a floor of 26. With wrapping, hidden nodes take no height and the rest use their own row
        /// height, also floored at 26.
        /// </summary>
        protected virtual int UC2H(tQX.ElementBase node)
        {
            if (!G2e.a2K.Wrap(this.PFq()))
            {
                if (this.HFz())
                {
                    return Math.Max(node.Text.Split(new[] { '\n' }, StringSplitOptions.None).Length * tQW.oQD.ycJ + 5, 26);
                }
                return 26;
            }
            if (node.IsHidden())
            {
                return 0;
            }
            return (int)Math.Max(26.0, node.GetRowHeight());
        }

        private int p95(double y, bool addingPage = false)
        {
            // While a page is being added and Height is 0 or equal to pHA, the full content height
            // from zF9 is the limit instead of the control height.
            double num = (addingPage && (this.Height == 0.0 || this.Height == this.pHA())) ? this.zF9() : this.Height;
            if (y > num)
            {
                return -1;
            }
            double num2 = 0.0;
            foreach (tQX.ElementBase node in this.zHS())
            {
                // Heights are summed top-down until y falls in a node's band: with heights 26, 26
                // and 40, y = 60 lies in [52, 92) and maps to the third node.
                if (y >= num2 && y < num2 + this.UC2H(node))
                {
                    return this.m9P(node);
                }
                num2 += this.UC2H(node);
            }
            return -1;
        }

        private tQX.ElementBase k9e(double y)
        {
            int num = this.p95(y, false);
            if (num == -1)
            {
                return null;
            }
            // An index at or past GH6 yields null, as a miss does.
            if (num >= this.GH6())
            {
                return null;
            }
            return this.F91(num);
        }

        public int zF9()
        {
            // When HFz is false every row counts as 26 high, even if UC2H would give another
            // height.
            if (!this.HFz())
            {
                return Wgh.zgc.Count(this.zHS()) * 26;
            }
            double num = 0.0;
            foreach (tQX.ElementBase node in this.zHS())
            {
                num += this.UC2H(node);
            }
            return (int)num;
        }

        public int OrderRevision
        {
            get
            {
                return this.jVj;
            }
        }
    }
}
