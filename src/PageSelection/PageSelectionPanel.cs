/*
 * Builds a panel with a check box above a page tree, and keeps both in step with an action object
 * assigned through Action. Setting Action loads the tree from the action's design document sitemap
 * and restores its expanded node ids and toggle state. After that, toggling the check box writes
 * its state back to the action and passes the opposite value to the tree's nO94. Each tree
 * selection change reshapes the tree and pushes its expanded node ids back to the action.
 */
namespace PageSelection
{
    public class PageSelectionPanel : vUEa.oUEl
    {
        private urKz.OrKp pageTree;
        private HUwh.IUwm toggleCheckBox;
        private D1Fz.b1Fp action;

        /// <summary>
        /// Must run before Action is assigned, since the setter dereferences pageTree and
        /// toggleCheckBox.
        /// </summary>
        private void BuildLayout()
        {
            toggleCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            toggleCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147586));
            toggleCheckBox.uUtw(OnToggleChanged);

            urKz.OrKp tree = new urKz.OrKp();
            tree.gug(false);
            tree.zuV(true);
            tree.wKr(false);
            tree.grKe(false);
            tree.GSJ(false);
            pageTree = tree;
            pageTree.VKU(OnTreeSelectionChanged);

            MZg.eZr treeFilter = new MZg.eZr(pageTree, 10d, 5d);
            YUp2.JUpJ treeHost = new YUp2.JUpJ();
            treeHost.NUzB(false);
            treeHost.Content = pageTree;

            // bUWD gets two sizes for the two children added below: treeFilter first, treeHost
            // second; mainGrid repeats the pattern with the check box placed before this grid.
            WUWq.GridDefinition treeGrid = new WUWq.GridDefinition();
            treeGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            treeGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            treeGrid.WOFX(new XOFN.YOFg[] { treeFilter, treeHost });

            WUWq.GridDefinition mainGrid = new WUWq.GridDefinition();
            mainGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            mainGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            mainGrid.pUWp(CNUY.lNUB.pNU6);
            mainGrid.WOFX(new XOFN.YOFg[] { toggleCheckBox, treeGrid });

            Padding = CNUY.lNUB.hNUR;
            Content = mainGrid;
        }

        private void OnToggleChanged(object sender, System.EventArgs e)
        {
            // Both event handlers dereference the action field, so Action must be set before
            // either event fires.
            action.E1st(toggleCheckBox.Selected);
            pageTree.nO94(!toggleCheckBox.Selected);
        }

        private void OnTreeSelectionChanged(object sender, SZF.TZL.BVxn e)
        {
            fD0.rDe node = e.MVxe();
            if (node != null)
            {
                // A node for which BCb returns true has its ancestors handled by ExpandParent; any
                // other node goes to the tree's kLWp instead.
                if (node.BCb())
                    ExpandParent(node);
                else
                    pageTree.kLWp(node);
            }
            // Runs even when the event carries no node, so the action is refreshed on every
            // selection change.
            UpdateTargetPage();
        }

        private void ExpandParent(fD0.rDe node)
        {
            fD0.rDe parent = node.yLZt();
            // Ancestors of type krS6.FrSR are passed through: the walk continues above them
            // without calling YCi on them. For example, a node whose parent is FrSR and whose
            // grandparent reports BCb false ends with YCi(true) on the grandparent.
            if (parent is krS6.FrSR)
            {
                ExpandParent(parent);
                return;
            }
            // Stops at the root or at the first parent whose BCb already returns true.
            if (parent == null || parent.BCb())
                return;
            parent.YCi(true);
        }

        private void UpdateTargetPage()
        {
            Action.p1sv(pageTree.ExpandedNodeIds);
        }

        public D1Fz.b1Fp Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                // The tree receives the design document through vrKX before its Sitemap becomes
                // the tree's Document; the expanded ids from O1sf are restored only after that.
                pageTree.vrKX((dIDy.DesignDocument)action.rFrX());
                pageTree.Document = ((dIDy.DesignDocument)action.rFrX()).Sitemap;
                pageTree.ExpandedNodeIds = action.O1sf();
                pageTree.nO94(!action.x1sw());
                // The check box and the tree's nO94 get opposite values from x1sw, matching what
                // OnToggleChanged does on a toggle.
                toggleCheckBox.Selected = action.x1sw();
            }
        }
    }
}
