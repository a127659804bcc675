namespace R6i {
    /// <summary>
    /// Pane for choosing the pages to include from the sitemap tree, or all pages (the second pane
    /// of Preferences.PreferencesDialog). Build B: IPm.GPp, the second page of IPk.jPA (its title
    /// id is 364 below this pane's, as for the third pane); it is the page-tree version of
    /// PageSelection.PageSelectionPane (B's qPP.HP4), which does the same over the masters tree.
    /// </summary>
    /// <remarks>
    /// The all-pages check box text (build B: qESJ(153344)) is a hidden string whose build C id
    /// is not known, so it is left unset.
    /// B's static instance with HasNoInstance/GetInstance is left out as no build C file
    /// calls it.
    /// </remarks>
    public class u6y : PreferencePanes.PreferencePane {
        private QaQ.maA pageTree;
        private Htz.utm allPagesCheck;

        public u6y() {
            VxDz.txDm.oWct5B();
            QaQ.maA tree = new QaQ.maA();
            tree.XF0(false);
            tree.iFm(true);
            tree.bVT(false);
            tree.Yt8s(false);
            tree.kFw(false);
            pageTree = tree;
            pageTree.iVu(OnPageSelectionChanged);

            allPagesCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            allPagesCheck.Av6m(OnAllPagesChanged);

            var treeDecorator = new wfu.Ofq {
                Content = pageTree
            };
            treeDecorator.MinimumSize = JZb.cZR.YMwF;
            var treeHost = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Padding = new global::Quaratia.RectD(10d, 5d, 0d, 10d),
                Content = treeDecorator,
            };

            VnM.jni layout = new VnM.jni(true, 0d, true, null);
            layout.zsCZ(H4h.k4c.thXy);
            layout.AddControls(new GnV.JnP[] {
                allPagesCheck,
                treeHost
            });

            Content = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
                Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d),
                Content = layout,
            };
        }

        /// <summary>
        /// While all pages is ticked, the tree is disabled.
        /// </summary>
        private void OnAllPagesChanged(object sender, System.EventArgs e) {
            Configuration.J0n2(allPagesCheck.Selected);
            pageTree.SetActive(!allPagesCheck.Selected);
        }

        /// <summary>
        /// Checking a node checks its ancestors; unchecking passes the node to the tree. The
        /// checked set is saved after every change.
        /// </summary>
        private void OnPageSelectionChanged(object sender, fQd.wQx.Pee e) {
            tQX.ElementBase node = e.ayD2();
            if (node != null) {
                if (node.IsSelected())
                    UpdateParent(node);
                else
                    pageTree.jC2G(node);
            }
            SaveSelectedPages();
        }

        /// <summary>
        /// Ancestors of type Fu0.Yut are skipped. The walk stops at the root or at an ancestor that
        /// is already checked.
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

        /// <summary>
        /// The tree's checked items are stored as returned; the setter copies them.
        /// </summary>
        private void SaveSelectedPages() {
            Configuration.b0nY(pageTree.Qt7w());
        }

        public override jcQ.vcA Configuration {
            // The tree must be filled before its checked items are restored. It stays disabled
            // when the pane itself is disabled, whatever the all-pages flag says.
            set {
                base.Configuration = value;
                pageTree.Rt8B((VJc.ProjectDocument)value.uCEn());
                pageTree.QCDk(((VJc.ProjectDocument)value.uCEn()).Sitemap);
                pageTree.ot7t(value.w0nU());
                pageTree.SetActive(IsEffectivelyActive() && !value.X0nV());
                allPagesCheck.Selected = value.X0nV();
            }
        }
    }
}
