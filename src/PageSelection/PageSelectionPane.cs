/*
 * Builds a page-selection pane with a checkbox that switches the page tree off when ticked, the
 * page tree itself, and two option checkboxes. Each control writes its state into the assigned
 * Configuration as soon as it changes. Any change in the tree first adjusts the tree's own
 * selection and then saves the whole selected set again. Assigning a configuration loads the
 * project document, its default configuration and the stored selection into the tree, and sets
 * every checkbox from the configuration.
 */
namespace PageSelection {
    public class PageSelectionPane : PreferencePanes.PreferencePane {
        private Htz.utm optionCheck;
        private Htz.utm inverseOptionCheck;
        private uuw.Oun pageTree;
        private Htz.utm selectPagesCheck;

        public PageSelectionPane() {
            VxDz.txDm.oWct5B();
            VnM.jni layout = new VnM.jni(true, 0d, true, null);
            layout.zsCZ(H4h.k4c.thXy);

            selectPagesCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            selectPagesCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(152032));
            selectPagesCheck.Av6m(OnSelectPagesChanged);

            pageTree = new uuw.Oun();
            pageTree.XF0(false);
            pageTree.iFm(true);
            pageTree.bVT(false);
            pageTree.Yt8s(false);
            pageTree.kFw(false);
            pageTree.iVu(OnPageSelectionChanged);
            var treeDecorator = new wfu.Ofq {
                Content = pageTree
            };
            // The decorator takes the dialog base class's minimum size, and the host indents the
            // tree 10 units from the left under the checkbox above it.
            treeDecorator.MinimumSize = JZb.cZR.YMwF;
            var treeHost = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Padding = new global::Quaratia.RectD(10d, 0d, 0d, 0d),
                Content = treeDecorator,
            };

            optionCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            optionCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(151840));
            optionCheck.Av6m(OnOptionChanged);

            inverseOptionCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            inverseOptionCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(151940));
            inverseOptionCheck.Av6m(OnInverseOptionChanged);

            layout.AddControls(new GnV.JnP[] {
                selectPagesCheck,
                treeHost,
                optionCheck,
                inverseOptionCheck
            });

            Content = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
                Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d),
                Content = layout,
            };
        }

        private void OnOptionChanged(object sender, System.EventArgs e) {
            Configuration.W0Uw(optionCheck.Selected);
        }

        private void OnInverseOptionChanged(object sender, System.EventArgs e) {
            // The stored flag is the negation of the checkbox: ticked stores false. The
            // Configuration setter negates p0Uh() back, so a round trip keeps the box in the same
            // state.
            Configuration.M0UM(!inverseOptionCheck.Selected);
        }

        private void OnSelectPagesChanged(object sender, System.EventArgs e) {
            // Ticking this box disables the tree, and clearing it enables the tree again. The flag
            // and the tree's active state are always set together here.
            Configuration.S0np(selectPagesCheck.Selected);
            pageTree.SetActive(!selectPagesCheck.Selected);
        }

        /// <summary>
        /// Runs for every selection change in the tree. It handles the node the event reports, then
        /// saves the full selection even when that node is null.
        /// </summary>
        private void OnPageSelectionChanged(object sender, fQd.wQx.Pee e) {
            tQX.ElementBase node = e.ayD2();
            if (node != null) {
                // A newly selected node pulls its parent into the selection through UpdateParent.
                // A deselected node is passed to the tree's jC2G instead.
                if (node.IsSelected())
                    UpdateParent(node);
                else
                    pageTree.jC2G(node);
            }
            SaveSelectedPages();
        }

        /// <summary>
        /// Climbs past any parent of type Fu0.Yut without selecting it, and selects the first other
        /// ancestor if it is not already selected. For example, with node → Yut → P, the Yut level
        /// is skipped and P is selected. A node with no parent changes nothing.
        /// </summary>
        private void UpdateParent(tQX.ElementBase node) {
            tQX.ElementBase parent = node.GetParent();
            if (parent is Fu0.Yut) {
                UpdateParent(parent);
                return;
            }
            if (parent != null && !parent.IsSelected())
                parent.SetSelected(true);
        }

        private void SaveSelectedPages() {
            // Saves the tree's current selection as Guid values, replacing whatever set was stored
            // before rather than adding to it.
            Configuration.c0nj(Wgh.zgc.ITqD<System.Guid>(pageTree.Qt7w()));
        }

        public override jcQ.vcA Configuration {
            set {
                base.Configuration = value;
                optionCheck.Selected = value.O0nz();
                // Negated to match OnInverseOptionChanged, which stores the opposite of the
                // checkbox.
                inverseOptionCheck.Selected = !value.p0Uh();
                // value.uCEn() must be a VJc.ProjectDocument, or both casts throw. The document is
                // loaded before its default configuration and the stored selection.
                pageTree.Rt8B((VJc.ProjectDocument)value.uCEn());
                pageTree.QCDk(((VJc.ProjectDocument)value.uCEn()).DefaultConfiguration);
                pageTree.ot7t(value.L0nA());
                // The tree is active only when the pane itself is effectively active and the
                // stored select-pages flag is false. This mirrors OnSelectPagesChanged, which also
                // disables the tree when the flag is set.
                pageTree.SetActive(IsEffectivelyActive() && !value.s0nr());
                selectPagesCheck.Selected = value.s0nr();
            }
        }
    }
}
