using System;
using System.Collections.Generic;
using Quaratia.Platform;
using CeV;
using drV1;
using ErVo;
using FoP;
using grNJ;
using Jes;
using Size2D = global::Geometry.Size2D;
using pA5n = global::Geometry.Rect;
using Qn4;
using RL0;
using Prototype.Library.Core;
using sVPy;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using zeL;

namespace mrVY
{
    /// <summary>
    /// Represents a docked container inside toolbox.
    /// </summary>
    public class drVB : iec, Bo6
    {
        /// <summary>
        /// Gets or sets the render fill.
        /// </summary>
        private AeF renderFill;

        /// <summary>
        /// Gets the desired size for pan.
        /// </summary>
        private pA5n panDesiredSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="drVB"/> class.
        /// </summary>
        public drVB() : base(false)
        {
        }

        /// <summary>
        /// Gets padding for left container.
        /// </summary>
        /// <returns>The padding.</returns>
        public override Neq tLWH()
        {
            return new kn5(true, false, DockStyle.Left);
        }

        /// <summary>
        /// Gets padding for right container.
        /// </summary>
        /// <returns>The padding.</returns>
        public override Neq NLWT()
        {
            return new kn5(true, false, DockStyle.Right);
        }

        /// <summary>
        /// Inserts the dock group beside the given item.
        /// </summary>
        /// <param name="dockGroup">The dock group.</param>
        /// <param name="grid">The item to insert beside.</param>
        /// <param name="isRight">If set to <c>true</c> is right.</param>
        public void MrV3(ToolBoxPanel dockGroup, YOFg grid, bool isRight)
        {
            // The neighbour is the item across the insertion point from the grid: after it for the
            // left side, before it for the right side.
            int index = ControlExtensions.GetValue<int>(grid, Uem());
            IEnumerable<YOFg> items = mOsB();
            int neighbourIndex;
            if (!isRight)
            {
                neighbourIndex = index + 1;
            }
            else
            {
                neighbourIndex = index - 1;
            }

            kn5 neighbour = (kn5)eVaz.mVap.yVRs<YOFg>(items, neighbourIndex);
            CrVy dockItem = new CrVy();
            dockItem.neI(dockGroup.PrcC(), dockGroup, DockStyle.None);

            int insertIndex;
            if (!isRight)
            {
                insertIndex = index + 1;
            }
            else
            {
                // For the right side, insert at the grid's own index so the new item lands in
                // front of it.
                insertIndex = index;
            }

            cey(insertIndex, dockItem.qrVL(), dockItem, neighbour.Tn2());
        }

        /// <summary>
        /// Docks the sender at the current render fill.
        /// </summary> 
        /// <param name="sender">The item to dock.</param> 
        /// <returns><c>true</c> if the sender was docked.</returns>
        public bool HL0u(YOFg sender)
        {
            // Without a highlighted drop zone there is nowhere to dock, so the state is left as it
            // is.
            if (rL0l() == null)
            {
                return false;
            }

            ToolBoxPanel dockGroup = sender as ToolBoxPanel;
            if (dockGroup != null)
            {
                dockGroup.ShowHeader(false);
                // The disposable is released in the finally block, so it is disposed even if
                // docking throws.
                IDisposable disposable = dockGroup.MainWindow.zLW();
                try
                {
                    kn5 dropTarget = (kn5)rL0l();
                    CrVy dockItem = new CrVy();
                    dockItem.neI(dockGroup.PrcC(), dockGroup, DockStyle.None);
                    // by default, add as new row
                    dockGroup.Definition.Row = 0;
                    int containerColumn;
                    int targetIndex = ControlExtensions.GetValue<int>(dropTarget, Uem());
                    containerColumn = 0;
                    // A left zone inserts after itself, so the new group takes the column after
                    // the item before the zone, or column 0 at the start; the zone index is moved
                    // past the zone.
                    if (dropTarget.Tn2() == DockStyle.Left)
                    {
                        if (targetIndex > 0)
                        {
                            containerColumn = ((CrVy)eVaz.mVap.yVRs<YOFg>(mOsB(), targetIndex - 1)).BrVA() + 1;
                        }

                        targetIndex++;
                    }
                    else if (dropTarget.Tn2() == DockStyle.Right && targetIndex < eVaz.mVap.Count(mOsB()) - 1)
                    {
                        containerColumn = ((CrVy)eVaz.mVap.yVRs<YOFg>(mOsB(), targetIndex + 1)).BrVA() + 1;
                    }

                    // insert it in the list at the index
                    cey(targetIndex, dockItem.qrVL(), dockItem, dropTarget.Tn2());

                    // reorient docked groups to conform with new configuration
                    ReorientDockedGroups(dockGroup.MainWindow, containerColumn, dropTarget.Tn2());

                    dockItem.urVM(containerColumn);

                    dockGroup.Definition.erIF = ToolBoxLayoutState.DockedExpanded;
                    dockGroup.Definition.grIs = dropTarget.Tn2();

                    // and note no render fill
                    vL0a(null);
                    TrVw(pA5n.Empty);
                }
                finally
                {
                    disposable?.Dispose();
                }

                return true;
            }

            // A sender that is not a dock group is refused, but the highlight is still cleared.
            vL0a(null);
            TrVw(pA5n.Empty);
            return false;
        }

        /// <summary>
        /// Re-arranges docked groups to conform to dock group boundaries/columns.
        /// </summary>
        /// <param name="container">The container holding the docked groups.</param>
        /// <param name="containerColumn">The container column.</param>
        /// <param name="dockStyle">The dock style.</param>
        private static void ReorientDockedGroups(object container, int containerColumn, DockStyle dockStyle)
        {
            // Only groups on the same side at or beyond the chosen column move; other sides keep
            // their numbers.
            IEnumerable<DataDocker> source = eVaz.mVap.CVkx<DataDocker>(((CLe)container).xFb, l => l.grIs == dockStyle && l.Column >= containerColumn);
            CommonTypes.IOrderedSequence<lVPc<int, DataDocker>> groups;
            if (source != null)
            {
                IEnumerable<lVPc<int, DataDocker>> byColumn = eVaz.mVap.rV7O<DataDocker, int, DataDocker>(source, l => l.Column, l => l);
                // Columns are sorted so they are renumbered in order; groups that share a column
                // keep sharing one.
                groups = Quaratia.Linq.Query.OrderBy<lVPc<int, DataDocker>, int>(byColumn, g => g.Key);
            }
            else
            {
                groups = null;
            }

            if (eVaz.mVap.jV7v<lVPc<int, DataDocker>>(groups))
            {
                // Renumbering starts one past the chosen column, leaving it free: with column 2
                // chosen, old columns 2, 3 and 5 become 3, 4 and 5.
                int column = containerColumn;
                foreach (lVPc<int, DataDocker> group in (IEnumerable<lVPc<int, DataDocker>>)groups)
                {
                    column++;
                    foreach (DataDocker dockItem in group.Group)
                    {
                        dockItem.Column = column;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the render fill.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public AeF rL0l()
        {
            return renderFill;
        }

        /// <summary>
        /// Gets or sets the render fill.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void vL0a(AeF a)
        {
            renderFill = a;
        }

        /// <summary>
        /// Hits the test against dock items.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The visual item that was hit or null</returns>
        public Bo6 vL0K(dAPE point)
        {
            foreach (kn5 fill in eVaz.mVap.qVk1<kn5>(mOsB()))
            {
                // Widen the drop zone by 10 on each side so a thin zone stays easy to hit; a zone
                // 4 wide at X=100 accepts points from X=90 to X=114.
                pA5n fillBounds = new pA5n(fill.Location - new dAPE(10.0, 0.0), fill.Size + new Size2D(20.0, 0.0));
                if (fillBounds.Contains(point))
                {
                    vL0a(fill);
                    TrVw(fill.rOs2());
                    return this;
                }

                // Zones are taken in list order; once the point lies left of a zone, no later zone
                // is checked.
                if (point.X < fillBounds.X)
                {
                    break;
                }
            }

            // Only children that can hit-test themselves are searched, and any drop zone highlight
            // is cleared when one contains the point.
            foreach (YOFg child in eVaz.mVap.CVkx<YOFg>(mOsB(), c => c is Bo6))
            {
                pA5n childBounds = child.GO90();
                if (childBounds.Contains(point))
                {
                    vL0a(null);
                    TrVw(pA5n.Empty);
                    // The point is made relative to the child before it is passed on, so the child
                    // tests in its own coordinates.
                    Bo6 hit = ((Bo6)child).vL0K(point - child.GO90().Location);
                    if (hit != null)
                    {
                        return hit;
                    }

                    // Only the first child containing the point is asked; if it reports no hit,
                    // the search ends with no result.
                    break;
                }

                if (point.X < child.X)
                {
                    break;
                }
            }

            vL0a(null);
            TrVw(pA5n.Empty);
            return null;
        }

        /// <summary>
        /// Gets or sets the desired size for pan.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public pA5n ErVE()
        {
            return panDesiredSize;
        }

        /// <summary>
        /// Gets or sets the desired size for pan.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void TrVw(pA5n a)
        {
            panDesiredSize = a;
        }
    }
}
