/*
 * Builds undoable edits over diagram objects for style application, alignment and even
 * distribution. Align and Distribute group the objects through the diagram's wIRg and derive one
 * offset per group from outline bounds. They move each object of a group by that offset and return
 * null when nothing moved. Consecutive edits fold into one through Combine while CanCombine holds,
 * and undo clears that flag.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace DiagramObjectEdits
{
    public class DiagramObjectsEdit : F1oi.K1ob
    {
        /// <summary>
        /// Seeded from Y1pD.T1p7.f1zR, and turned off when a Combine fails or the edit is undone.
        /// </summary>
        public bool CanCombine;

        public DiagramObjectsEdit(IEnumerable<eI6b.FI6j> diagramObjects, bool flag = false) : base(diagramObjects, flag)
        {
            CanCombine = Y1pD.T1p7.f1zR;
        }

        public DiagramObjectsEdit(bool flag, zVPW.PVPe<Connector> connectors) : base(flag, connectors)
        {
            CanCombine = Y1pD.T1p7.f1zR;
        }

        /// <summary>
        /// Absorbs edit via Y1tS and returns this only when Y1pD.T1p7.P1zs() is false and both
        /// edits still have CanCombine. A null argument, or one that is not a DiagramObjectsEdit,
        /// fails the cast and falls through. In every other case this edit stops combining and the
        /// base Combine decides.
        /// </summary>
        public override R1w1.D1wy Combine(R1w1.D1wy edit)
        {
            if (!Y1pD.T1p7.P1zs() && CanCombine)
            {
                var other = edit as DiagramObjectsEdit;
                if (other != null && other.CanCombine)
                {
                    Y1tS(other);
                    return this;
                }
            }

            CanCombine = false;
            return base.Combine(edit);
        }

        public override void Commit()
        {
            // Runs before the base commit; subclasses such as DiagramStyleEdit reach it only after
            // their own commit work.
            Y1pD.T1p7.e1z9(false);
            base.Commit();
        }

        public override void vLCy()
        {
            // Keeps later edits from folding into one that has been undone.
            CanCombine = false;
            base.vLCy();
        }

        public override X1tj.t1tT WLkz(eI6b.FI6j diagramObject)
        {
            return new L1oF.L1oL(diagramObject);
        }

        /// <summary>
        /// The edit is built before OIPr and PLR2(props, false) change the object. It is returned
        /// even when the props change nothing, unlike Align and Distribute.
        /// </summary>
        public static DiagramObjectsEdit ApplyStyleProps(object diagramObject, IEnumerable<tA1v.lA1f> props)
        {
            var editDiagramStyleTreeCmdEdit = new DiagramObjectsEdit(eVaz.mVap.yVDZ(diagramObject as eI6b.FI6j), false);
            (diagramObject as eI6b.FI6j).OIPr();
            (diagramObject as eI6b.FI6j).PLR2(props, false);
            return editDiagramStyleTreeCmdEdit;
        }

        public static DiagramObjectsEdit Align(IEnumerable<eI6b.FI6j> diagramObjects, object diagram, Quaratia.Platform.Alignment vertical, Quaratia.Platform.Alignment horizontal)
        {
            diagramObjects = eVaz.mVap.lVD1(diagramObjects);
            var editDiagramStyleTreeCmdEdit = new DiagramObjectsEdit(diagramObjects, false);
            List<List<eI6b.FI6j>> groups = eVaz.mVap.lVD1((diagram as SIDp.xID2).wIRg(diagramObjects));
            if (!eVaz.mVap.yV7Q(groups))
            {
                return null;
            }

            // The first group is the reference, so its own offset is zero and it stays put.
            global::Geometry.Rect bounds = eIpl.DiagramObjectExtensions.OutlineBounds(groups.First());
            bool moved = false;
            foreach (List<eI6b.FI6j> group in groups)
            {
                global::Quaratia.Geometry.Vector2D offset = GetAlignOffset(eIpl.DiagramObjectExtensions.OutlineBounds(group), bounds, vertical, horizontal);
                if (!offset.IsZero)
                {
                    moved = true;
                    foreach (eI6b.FI6j diagramObject in group)
                    {
                        // All objects of a group share its offset; the whole selection and the
                        // EditAllAdaptive setting are passed to Move.
                        diagramObject.Move(offset, diagramObjects, (diagram as wORE.RORG).rFrX().EditAllAdaptive, false, true);
                    }
                }
            }

            if (!moved)
            {
                return null;
            }

            return editDiagramStyleTreeCmdEdit;
        }

        /// <summary>
        /// The offset on each axis is target minus group; for example, Top with target.Top 10 and
        /// bounds.Top 40 gives Y = 10 - 40 = -30. An alignment with no case on an axis, such as
        /// Left passed as vertical, leaves that component 0. Middle compares NFNz().Y, and
        /// horizontally AFcx().X, instead of edges.
        /// </summary>
        private static global::Quaratia.Geometry.Vector2D GetAlignOffset(global::Geometry.Rect bounds, global::Geometry.Rect target, Quaratia.Platform.Alignment vertical, Quaratia.Platform.Alignment horizontal)
        {
            var result = global::Quaratia.Geometry.Vector2D.Zero;
            switch (vertical)
            {
                case Quaratia.Platform.Alignment.Top:
                    result.Y = target.Top - bounds.Top;
                    break;
                case Quaratia.Platform.Alignment.Middle:
                    result.Y = target.NFNz().Y - bounds.NFNz().Y;
                    break;
                case Quaratia.Platform.Alignment.Bottom:
                    result.Y = target.Bottom - bounds.Bottom;
                    break;
            }

            switch (horizontal)
            {
                case Quaratia.Platform.Alignment.Middle:
                    result.X = target.AFcx().X - bounds.AFcx().X;
                    break;
                case Quaratia.Platform.Alignment.Left:
                    result.X = target.Left - bounds.Left;
                    break;
                case Quaratia.Platform.Alignment.Right:
                    result.X = target.Right - bounds.Right;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Spaces the groups evenly along the orientation, while the first and last group after
        /// sorting by center keep their places.
        /// </summary>
        public static DiagramObjectsEdit Distribute(IEnumerable<eI6b.FI6j> diagramObjects, object diagram, Orientation orientation)
        {
            diagramObjects = eVaz.mVap.lVD1(diagramObjects);
            var editDiagramStyleTreeCmdEdit = new DiagramObjectsEdit(diagramObjects, false);
            List<List<eI6b.FI6j>> groups =
                SortByCenter((diagram as SIDp.xID2).wIRg(diagramObjects), orientation);
            global::Geometry.Rect firstBounds = eIpl.DiagramObjectExtensions.OutlineBounds(groups[0]);
            global::Geometry.Rect lastBounds = eIpl.DiagramObjectExtensions.OutlineBounds(groups[groups.Count - 1]);
            // The free span between the outer groups runs from the first group's bottom to the
            // last group's top when vertical, and from right to left when horizontal.
            double space = !global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation)
                ? lastBounds.Top - firstBounds.Bottom
                : lastBounds.Left - firstBounds.Right;
            // Only the inner groups, indices 1 to Count - 2, use up that span.
            for (int i = 1; i <= groups.Count - 2; i += 1)
            {
                global::Geometry.Rect bounds = eIpl.DiagramObjectExtensions.OutlineBounds(groups[i]);
                double remaining = !global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation) ? space - bounds.Height : space - bounds.Width;
                space = remaining;
            }

            // Example, horizontal: A spans 0 to 10, B spans 12 to 22 and C spans 50 to 60. space =
            // 50 - 10 = 40, less B's width 10 leaves 30, so gap = 30 / 2 = 15. A stays, B moves to
            // 25 (offset 13), and C lands at 25 + 10 + 15 = 50 with offset 0. With one group the
            // divisor is 0, but that group never moves, so null is returned.
            double gap = space / (groups.Count - 1);
            // position is the far edge of the last placed group. While it is 0.0 the current group
            // counts as the first: it records its edge and does not move.
            double position = 0.0;
            bool moved = false;
            foreach (List<eI6b.FI6j> group in groups)
            {
                global::Geometry.Rect groupBounds = eIpl.DiagramObjectExtensions.OutlineBounds(group);
                global::Quaratia.Geometry.Vector2D offset;
                if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
                {
                    if (position == 0.0)
                    {
                        position = groupBounds.Right;
                        offset = global::Quaratia.Geometry.Vector2D.Zero;
                    }
                    else
                    {
                        // Each later group starts one gap past the previous group's far edge.
                        double left = position + gap;
                        offset = new global::Quaratia.Geometry.Vector2D(left - groupBounds.X, 0.0);
                        position = left + groupBounds.Width;
                    }
                }
                else if (position == 0.0)
                {
                    position = groupBounds.Bottom;
                    offset = global::Quaratia.Geometry.Vector2D.Zero;
                }
                else
                {
                    double top = position + gap;
                    offset = new global::Quaratia.Geometry.Vector2D(0.0, top - groupBounds.Y);
                    position = top + groupBounds.Height;
                }

                if (!offset.IsZero)
                {
                    moved = true;
                    foreach (eI6b.FI6j diagramObject in group)
                    {
                        diagramObject.Move(offset, diagramObjects, (diagram as wORE.RORG).rFrX().EditAllAdaptive, false, true);
                    }
                }
            }

            if (!moved)
            {
                return null;
            }

            return editDiagramStyleTreeCmdEdit;
        }

        /// <summary>
        /// Insertion sort by outline center, using Y when vertical and X when horizontal. A group
        /// goes before the first sorted group with a strictly larger center, otherwise at the end,
        /// so groups with equal centers keep their input order.
        /// </summary>
        private static List<List<eI6b.FI6j>> SortByCenter(IEnumerable<List<eI6b.FI6j>> groups, Orientation orientation)
        {
            var list = new List<List<eI6b.FI6j>>();
            foreach (List<eI6b.FI6j> group in groups)
            {
                global::Quaratia.Geometry.Vector2D center = eIpl.DiagramObjectExtensions.OutlineBounds(group).Center;
                foreach (List<eI6b.FI6j> sorted in list)
                {
                    global::Quaratia.Geometry.Vector2D sortedCenter = eIpl.DiagramObjectExtensions.OutlineBounds(sorted).Center;
                    if (!global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
                    {
                        if (center.Y >= sortedCenter.Y)
                        {
                            continue;
                        }

                        // The list being enumerated has just changed, so the break below must
                        // follow or the foreach throws InvalidOperationException.
                        list.Insert(list.IndexOf(sorted), group);
                    }
                    else
                    {
                        if (!(center.X < sortedCenter.X))
                        {
                            continue;
                        }

                        list.Insert(list.IndexOf(sorted), group);
                    }

                    break;
                }

                // Groups the loop did not insert, such as the first one, are appended.
                if (!list.Contains(group))
                {
                    list.Add(group);
                }
            }

            return list;
        }
    }
}
