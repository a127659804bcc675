using System;
using System.Collections.Generic;
using eVaz;
using fD0;

namespace SZF
{
    public partial class TZL : YOL6.TOLR
    {
        /// <summary>
        /// Keeps the topmost of the given rows: a row under another listed row is dropped, and a
        /// listed row that turns out to be under a later one is removed once all are checked.
        /// </summary>
        protected void GZe(IEnumerable<rDe> items, out List<rDe> unique)
        {
            List<rDe> removed = new List<rDe>();
            unique = new List<rDe>();
            foreach (rDe candidate in items)
            {
                bool add = true;
                foreach (rDe existing in unique)
                {
                    if (wSw(candidate, existing))
                    {
                        add = false;
                        break;
                    }
                    if (dSE(candidate, existing))
                    {
                        removed.Add(existing);
                    }
                }
                if (add)
                {
                    unique.Add(candidate);
                }
            }
            // Removal waits until every candidate has been checked, because unique can't change
            // inside its own foreach.
            foreach (rDe item in removed)
            {
                unique.Remove(item);
            }
        }

        protected virtual void IssueEdit(R1w1.D1wy edit)
        {
        }

        protected void OutdentNodes()
        {
            IndentInternal(MoveNodesDirection.Outdent, true);
        }

        protected void IndentNodes()
        {
            IndentInternal(MoveNodesDirection.Indent, true);
        }

        protected void MoveNodesDown()
        {
            IndentInternal(MoveNodesDirection.Down, true);
        }

        protected void MoveNodesUp()
        {
            IndentInternal(MoveNodesDirection.Up, true);
        }

        /// <summary>
        /// With apply false this only reports whether any selected group can move that way;
        /// with apply true all the moves are issued as one composite edit.
        /// </summary>
        protected virtual bool IndentInternal(MoveNodesDirection direction, bool apply = false)
        {
            List<rDe> nodes = FilterTreeMenu(mVap.lVD1(FuT()));
            if (mVap.owv(nodes))
            {
                return false;
            }
            // The ids are captured before the moves run so they can be selected again once the
            // tree has changed.
            List<Guid> nodeIds = mVap.lVD1(zuB());
            List<rDe> rootNodes;
            GZe(nodes, out rootNodes);
            IEnumerable<List<rDe>> groups = uZ0(rootNodes);
            List<R1w1.D1wy> moves = new List<R1w1.D1wy>();
            switch (direction)
            {
                case MoveNodesDirection.Up:
                    foreach (List<rDe> group in groups)
                    {
                        rDe first = mVap.First(group);
                        if (first.FC8() > 0)
                        {
                            R1w1.D1wy move = aLXW(group, first.yLZt(), first.FC8() - 1);
                            if (A1E2.e1EJ.s1Ep(move))
                            {
                                moves.Add(move);
                            }
                        }
                    }
                    break;
                case MoveNodesDirection.Down:
                    // Groups are taken last first, so each group's target index is worked out
                    // before an earlier group shifts it.
                    groups = mVap.vVRd(groups);
                    foreach (List<rDe> group in groups)
                    {
                        rDe parent = mVap.First(group).yLZt();
                        // Top-level groups have no parent, so Children gives the sibling count.
                        int siblingCount = parent != null ? parent.YRr() : mVap.Count(Children);
                        int lastIndex = mVap.Last(group).FC8();
                        if (lastIndex < siblingCount - 1)
                        {
                            // The index still counts the group's own slots: a group ending at 3
                            // goes to index 5, after the sibling at 4.
                            R1w1.D1wy move = aLXW(group, parent, lastIndex + 2);
                            if (A1E2.e1EJ.s1Ep(move))
                            {
                                moves.Add(move);
                            }
                        }
                    }
                    break;
                case MoveNodesDirection.Indent:
                    foreach (List<rDe> group in groups)
                    {
                        rDe first = mVap.First(group);
                        if (CanIndent(first))
                        {
                            // The group becomes the last children of its previous sibling.
                            rDe newParent = first.wCz();
                            R1w1.D1wy move = aLXW(group, newParent, newParent.YRr());
                            if (A1E2.e1EJ.s1Ep(move))
                            {
                                moves.Add(move);
                            }
                        }
                    }
                    // When SLWu holds and more than one group moved, only the first group stays
                    // selected.
                    if (SLWu() && moves.Count > 1)
                    {
                        nodeIds = mVap.lVD1(mVap.Select(mVap.First(groups), node => node.XLZw()));
                    }
                    break;
                case MoveNodesDirection.Outdent:
                    // Each group goes right after its parent, under the grandparent.
                    foreach (List<rDe> group in mVap.vVRd(groups))
                    {
                        rDe first = mVap.First(group);
                        if (CanOutdent(first))
                        {
                            rDe parent = first.yLZt();
                            R1w1.D1wy move = aLXW(group, parent.yLZt(), parent.FC8() + 1);
                            if (A1E2.e1EJ.s1Ep(move))
                            {
                                moves.Add(move);
                            }
                        }
                    }
                    break;
            }
            if (moves.Count > 0)
            {
                if (!apply)
                {
                    return true;
                }
                // All moves go into one composite edit, so the key press is a single change.
                IssueEdit(new v1Gq.CompositeEdit((IEnumerable<R1w1.D1wy>)moves));
                xLW7(nodeIds);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A row with no parent can't be outdented; qLXl decides whether it may move under its
        /// grandparent.
        /// </summary>
        private bool CanOutdent(rDe node)
        {
            if (node.yLZt() == null)
            {
                return false;
            }
            return qLXl(new List<rDe> { node }, node.yLZt().yLZt());
        }

        /// <summary>
        /// The first sibling has no previous sibling to become its parent.
        /// </summary>
        private bool CanIndent(rDe node)
        {
            rDe newParent = node.wCz();
            if (newParent == null)
            {
                return false;
            }
            return qLXl(new List<rDe> { node }, newParent);
        }

        protected virtual List<rDe> FilterTreeMenu(List<rDe> nodes)
        {
            return nodes;
        }
    }
}
