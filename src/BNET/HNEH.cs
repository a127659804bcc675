/*
 * Builds a settings panel that stacks an all-items check box, a scrollable item tree and two
 * option check boxes, and keeps each control in step with the configuration object inherited from
 * qNGJ. The Configuration setter loads the controls from a new configuration, and the toggle
 * handlers write changes back to that same object. Checking a tree item also checks its nearest
 * ancestor that is not an FrSR, and every tree check then saves the tree's ExpandedNodeIds.
 */
using System;
using AIVB;
using Quaratia.Platform;
using BAW8;
using CNFY;
using CNUY;
using dIDy;
using dLvA;
using eVaz;
using fD0;
using GNG2;
using hOM0;
using HUwh;
using krS6;
using L1LY;
using lLQ0;
using SZF.TZL;
using vUEa;
using XrSz;
using YUp2;

namespace BNET
{
    public class HNEH : qNGJ
    {
        private IUwm _firstOptionCheckBox;
        private IUwm _secondOptionCheckBox;
        private trSp _itemTree;
        private IUwm _allItemsCheckBox;

        public HNEH()
        {
            DLvO.MTTr();
            var rows = new wOMe(true);
            rows.IOM4(lNUB.pNU6);
            var allItemsCheckBox = new IUwm("");
            allItemsCheckBox.Text = sIVi.UIVh(ELQe.ULf1(150074));
            _allItemsCheckBox = allItemsCheckBox;
            _allItemsCheckBox.uUtw(OnAllItemsToggled);

            var tree = new XrSz.trSp();
            tree.gug(false);
            tree.zuV(true);
            tree.wKr(false);
            tree.grKe(false);
            tree.GSJ(false);
            _itemTree = tree;
            _itemTree.VKU(OnTreeItemChecked);

            var treeScroller = new YUp2.JUpJ();
            treeScroller.Content = _itemTree;
            treeScroller.BO9L(vNFB.PNsr);
            var treeHost = new vUEa.oUEl();
            treeHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            treeHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            treeHost.Padding = new BoundingBox(10, 0, 0, 0);
            treeHost.Content = treeScroller;
            var firstOptionCheckBox = new IUwm("");
            firstOptionCheckBox.Text = sIVi.UIVh(ELQe.ULf1(149882));
            _firstOptionCheckBox = firstOptionCheckBox;
            _firstOptionCheckBox.uUtw(OnFirstOptionToggled);
            var secondOptionCheckBox = new IUwm("");
            secondOptionCheckBox.Text = sIVi.UIVh(ELQe.ULf1(149982));
            _secondOptionCheckBox = secondOptionCheckBox;
            _secondOptionCheckBox.uUtw(OnSecondOptionToggled);
            rows.WOFX(_allItemsCheckBox, treeHost, _firstOptionCheckBox, _secondOptionCheckBox);

            var container = new vUEa.oUEl();
            container.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            container.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            container.Padding = lNUB.hNUR + new BoundingBox(-5, 0, 0, 0);
            container.Content = rows;
            Content = container;
        }

        private void OnFirstOptionToggled(object sender, System.EventArgs e)
        {
            Configuration.J1Lk(_firstOptionCheckBox.Selected);
        }

        private void OnSecondOptionToggled(object sender, System.EventArgs e)
        {
            // The check box shows the inverse of the stored flag, so it is negated here and again
            // when loaded in the setter; keep both negations together.
            Configuration.V1LC(!_secondOptionCheckBox.Selected);
        }

        private void OnAllItemsToggled(object sender, System.EventArgs e)
        {
            Configuration.C1LZ(_allItemsCheckBox.Selected);
            // The tree receives the opposite of the all-items box, so ticking it passes false; the
            // setter applies the same rule, also requiring CO95().
            _itemTree.nO94(!_allItemsCheckBox.Selected);
        }

        private void OnTreeItemChecked(object sender, BVxn e)
        {
            // The event may carry no item; the ids are still saved below.
            var item = e.MVxe();
            if (item != null)
            {
                // A checked item pulls its ancestor in, while an unchecked item is handed to the
                // tree's kLWp.
                if (item.BCb())
                {
                    CheckParent(item);
                }
                else
                {
                    _itemTree.kLWp(item);
                }
            }

            SaveSelection();
        }

        /// <summary>
        /// Climbs past FrSR ancestors by recursion and checks the first other ancestor found. For
        /// example, with item under an FrSR under node P, the FrSR is skipped and P is checked if
        /// it was not already; nothing above P is touched here.
        /// </summary>
        private void CheckParent(rDe item)
        {
            var parent = item.yLZt();
            // A null parent is not an FrSR, so this test is safe to run before the null check.
            if (parent is FrSR)
            {
                CheckParent(parent);
                return;
            }

            if (parent == null)
            {
                return;
            }

            if (!parent.BCb())
            {
                parent.YCi(true);
            }
        }

        private void SaveSelection()
        {
            // The ids are converted by mVap.lVD1<Guid> before storing; the setter reads them back
            // through V1Lu.
            Configuration.d1LK(mVap.lVD1<Guid>(_itemTree.ExpandedNodeIds));
        }

        public override R1LB Configuration
        {
            set
            {
                base.Configuration = value;
                _firstOptionCheckBox.Selected = value.c1La();
                _secondOptionCheckBox.Selected = !value.K1LD();
                // Both casts need rFrX() to return a DesignDocument; any other object throws
                // InvalidCastException.
                _itemTree.vrKX((DesignDocument) value.rFrX());
                _itemTree.Document = ((DesignDocument) value.rFrX()).GetPackageTree();
                _itemTree.ExpandedNodeIds = value.V1Lu();
                // Passes true only when CO95() holds and the all-items flag is off; with J1LX()
                // true the result is false whatever CO95() returns.
                _itemTree.nO94(CO95() && !value.J1LX());
                _allItemsCheckBox.Selected = value.J1LX();
            }
        }
    }
}
