/*
 * Builds a panel where the user picks items from a document tree and sets placement options,
 * keeping each choice in a private field that callers read through public getters and properties.
 * BuildLayout creates the controls, fills them from those fields, and only then attaches change
 * handlers. After that, each check box or spin box edit is copied straight back into its field.
 * The four selection buttons act on itemTree directly, and OnTreeSelectionChanged copies the
 * tree's current selection into selectedIds. The document, header text and group-visibility flag
 * are readonly and are only read here.
 */
namespace Fvs {
    public class PagePlacementPanel : mEc.hEL {
        /// <summary>
        /// BuildLayout uses this in two ways: it passes it to itemTree.dFIp, and it casts the
        /// result of its pFVH() to CRD.DesignDocument for itemTree.Jjhv.
        /// </summary>
        private readonly fIG.OIq document;
        private readonly string headerText;
        /// <summary>
        /// Sets the Visible flag of both placementGroup and extraGroup, so the two option groups
        /// are always shown or hidden together.
        /// </summary>
        private readonly bool showOptionGroups;
        /// <summary>
        /// Holds whatever enumerable itemTree.RjQT() returned at the last selection change. It is
        /// stored as given, not copied here.
        /// </summary>
        private System.Collections.Generic.IEnumerable<System.Guid> selectedIds;
        private bool extraOption;
        private bool placeInBackground;
        private bool sendToBack;
        /// <summary>
        /// locationX and locationY are updated on every text change of their spin boxes. They keep
        /// their values whatever state customLocationCheckBox gives locationPanel.
        /// </summary>
        private double locationX;
        private double locationY;
        private GridDefinitions.GridDefinition selectionGrid;
        private GSV.ESK itemTree;
        private sWC.MWO selectAllButton;
        private sWC.MWO selectNoneButton;
        private sWC.MWO selectAllChildrenButton;
        private sWC.MWO deselectAllChildrenButton;
        private wOW.HO2 placeInBackgroundCheckBox;
        private wOW.HO2 customLocationCheckBox;
        private cwp.AwM locationPanel;
        private Quaratia.NumericSpinBox locationXBox;
        private Quaratia.NumericSpinBox locationYBox;
        private LOj.XOw sendToBackCheckBox;
        private LOj.XOw extraOptionCheckBox;

        /// <summary>
        /// Replaces the stored selection with the tree's current one, so GetSelectedIds reflects
        /// the latest selection change.
        /// </summary>
        private void OnTreeSelectionChanged(object sender, f5i.F5X e) {
            this.SetSelectedIds(this.itemTree.RjQT());
        }

        private void OnTreeNodeChanged(object sender, System.EventArgs e) {
        }

        private void OnTreeChanged(object sender, System.EventArgs e) {
        }

        private void OnSelectAllClicked(object sender, P57.H55 e) {
            this.itemTree.tFry();
        }

        private void OnSelectNoneClicked(object sender, P57.H55 e) {
            this.itemTree.iFra();
        }

        /// <summary>
        /// Works on the node returned by itemTree.fZq(). When that is null, the click does nothing.
        /// </summary>
        private void OnSelectAllChildrenClicked(object sender, P57.H55 e) {
            jVJ.OVo node = this.itemTree.fZq();
            if (node != null) {
                this.itemTree.yFrf(node);
            }
        }

        /// <summary>
        /// Follows the same pattern as the select-all-children handler, with the same null guard,
        /// but calls tFr4 instead of yFrf on the node.
        /// </summary>
        private void OnDeselectAllChildrenClicked(object sender, P57.H55 e) {
            jVJ.OVo node = this.itemTree.fZq();
            if (node != null) {
                this.itemTree.tFr4(node);
            }
        }

        public fIG.OIq GetDocument() {
            return this.document;
        }

        public string GetHeaderText() {
            return this.headerText;
        }

        public bool GetShowOptionGroups() {
            return this.showOptionGroups;
        }

        /// <summary>
        /// Returns the stored reference itself, so callers get the enumerable exactly as the tree
        /// produced it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetSelectedIds() {
            return this.selectedIds;
        }

        private void SetSelectedIds(System.Collections.Generic.IEnumerable<System.Guid> value) {
            this.selectedIds = value;
        }

        public bool GetExtraOption() {
            return this.extraOption;
        }

        private void SetExtraOption(bool value) {
            this.extraOption = value;
        }

        /// <summary>
        /// Public read, private write. After layout, only OnPlaceInBackgroundChanged sets it,
        /// copying the check box state.
        /// </summary>
        public bool PlaceInBackground {
            get {
                return this.placeInBackground;
            }
            private set {
                this.placeInBackground = value;
            }
        }

        /// <summary>
        /// Follows the same pattern as PlaceInBackground. Only OnSendToBackChanged writes it, from
        /// sendToBackCheckBox.
        /// </summary>
        public bool SendToBack {
            get {
                return this.sendToBack;
            }
            private set {
                this.sendToBack = value;
            }
        }

        public double GetLocationX() {
            return this.locationX;
        }

        private void SetLocationX(double value) {
            this.locationX = value;
        }

        public double GetLocationY() {
            return this.locationY;
        }

        private void SetLocationY(double value) {
            this.locationY = value;
        }

        /// <summary>
        /// Builds the whole control tree and assigns it to Content. It runs in four stages: create
        /// and configure each control, seed the controls from the fields, attach change handlers,
        /// then nest the children from the innermost stacks out to root. The child lists passed to
        /// LYU6 are ordered to line up with the row and column size arrays given earlier.
        /// </summary>
        private void BuildLayout() {
            GridDefinitions.GridDefinition root = new GridDefinitions.GridDefinition();
            // There are five rows, and only the second is Star. selectionGrid is the second of the
            // five children added to root at the end, so the selection area takes the leftover
            // height while the header, both groups and the footer fit their content.
            root.qYrN(new GridSizing.GridSize[] {
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Star,
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit});
            root.CYrC(new GridSizing.GridSize[] {
                        GridSizing.GridSize.Star});
            root.eYjO(mEc.hEL.L7Nx);
            eCr.MCy headerLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            headerLabel.Text = this.GetHeaderText();
            this.selectionGrid = new GridDefinitions.GridDefinition();
            // A Fit row for buttonGrid and a Star row for treeHost, matching the order the two are
            // added to selectionGrid.
            this.selectionGrid.qYrN(new GridSizing.GridSize[] {
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Star});
            this.selectionGrid.CYrC(new GridSizing.GridSize[] {
                        GridSizing.GridSize.Star});
            kWb.uWV treeHost = new kWb.uWV();
            treeHost.YY3C(false);
            treeHost.xFEv(fraD.xraI.qESJ(31478));
            this.itemTree = new GSV.ESK();
            this.itemTree.uTC(true);
            // This explicit cast through object throws InvalidCastException at run time if pFVH()
            // returns anything other than a CRD.DesignDocument.
            this.itemTree.Jjhv(((CRD.DesignDocument)(((object)(this.GetDocument().pFVH())))));
            this.itemTree.PPr(new System.EventHandler<eVe.AVr.NZ0>(this.OnTreeNodeChanged));
            this.itemTree.NZN(new System.EventHandler(this.OnTreeChanged));
            GridDefinitions.GridDefinition buttonGrid = new GridDefinitions.GridDefinition();
            buttonGrid.PYL2(hOX.TOf.Current.rqVU());
            buttonGrid.tYj7(5);
            // One row and four Fit columns, one for each of the four selection buttons added to
            // buttonGrid later.
            buttonGrid.qYrN(new GridSizing.GridSize[] {
                        GridSizing.GridSize.Fit});
            buttonGrid.CYrC(new GridSizing.GridSize[] {
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit,
                        GridSizing.GridSize.Fit});
            this.selectAllButton = new aWF.aW1(t7O.c77.select_all, DfF.nf1.i2JE(fraD.xraI.qESJ(100128)), 5);
            this.selectAllButton.eYmH(new System.EventHandler<P57.H55>(this.OnSelectAllClicked));
            this.selectNoneButton = new aWF.aW1(t7O.c77.select_none, DfF.nf1.i2JE(fraD.xraI.qESJ(100152)), 5);
            this.selectNoneButton.eYmH(new System.EventHandler<P57.H55>(this.OnSelectNoneClicked));
            this.selectAllChildrenButton = new aWF.aW1(t7O.c77.select_all_children, DfF.nf1.i2JE(fraD.xraI.qESJ(32168)), 5);
            this.selectAllChildrenButton.eYmH(new System.EventHandler<P57.H55>(this.OnSelectAllChildrenClicked));
            this.deselectAllChildrenButton = new aWF.aW1(t7O.c77.deselect_all_children, DfF.nf1.i2JE(fraD.xraI.qESJ(32202)), 5);
            this.deselectAllChildrenButton.eYmH(new System.EventHandler<P57.H55>(this.OnDeselectAllChildrenClicked));
            hC1.YCc placementGroup = new hC1.YCc();
            placementGroup.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100178));
            placementGroup.Visible = this.GetShowOptionGroups();
            placementGroup.PYL2(new NrVy.prKz(0, mEc.hEL.j7N9, 0, 0));
            cwp.AwM placementStack = new cwp.AwM(true, 0, true, null);
            placementStack.NYxC(mEc.hEL.L7Nx);
            // Wraps checkBoxStack, which holds the place-in-background and custom-location check
            // boxes.
            lCS.RadioButtonSet placementOptions = new lCS.RadioButtonSet();
            cwp.AwM checkBoxStack = new cwp.AwM(true, 0, true, null);
            checkBoxStack.NYxC(mEc.hEL.L7Nx);
            this.placeInBackgroundCheckBox = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.placeInBackgroundCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100198));
            this.customLocationCheckBox = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.customLocationCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100260));
            this.locationPanel = new cwp.AwM(true, 0, true, null);
            // With Vertical false, the six location controls sit side by side: label, box and unit
            // for X, then the same for Y.
            this.locationPanel.Vertical = false;
            this.locationPanel.NYxC(((double)(5)));
            eCr.MCy locationXLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            locationXLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100296));
            locationXLabel.PYL2(new NrVy.prKz(23, 0, 0, 0));
            this.locationXBox = new Quaratia.NumericSpinBox(true);
            // Both spin boxes accept -1000 to 10000. A Y value of 12000, for example, is outside
            // the range set on locationYBox.
            this.locationXBox.SetMaximum(((double)(10000)));
            this.locationXBox.SetMinimum(((double)(-1000)));
            this.locationXBox.eYL5(((double)(40)));
            eCr.MCy locationXUnitLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            locationXUnitLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100310));
            eCr.MCy locationYLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            locationYLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100318));
            locationYLabel.PYL2(new NrVy.prKz(5, 0, 0, 0));
            this.locationYBox = new Quaratia.NumericSpinBox(true);
            this.locationYBox.SetMaximum(((double)(10000)));
            this.locationYBox.SetMinimum(((double)(-1000)));
            this.locationYBox.eYL5(((double)(40)));
            eCr.MCy locationYUnitLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // Both unit labels use the same text resource, so X and Y show an identical unit.
            locationYUnitLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100310));
            this.sendToBackCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.sendToBackCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100330));
            hC1.YCc extraGroup = new hC1.YCc();
            extraGroup.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100358));
            extraGroup.Visible = this.GetShowOptionGroups();
            extraGroup.PYL2(new NrVy.prKz(0, mEc.hEL.j7N9, 0, 0));
            this.extraOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.extraOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100376));
            sO9.UIBase footer = new sO9.UIBase(
                        Quaratia.Platform.LayoutAlignment.Fit,
                        Quaratia.Platform.LayoutAlignment.Fit,
                        default(NrVy.prKz));
            footer.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            footer.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            eCr.MCy footerLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            footerLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100498));
            footerLabel.PYL2(new NrVy.prKz(0, 5, 0, 0));
            // From here the controls are filled from the fields and then assembled. Nothing built
            // above is visible until Content is set at the end.
            treeHost.Content = this.itemTree;
            this.itemTree.dFIp(this.GetDocument());
            // Seeding from the fields makes the controls open with the caller-visible state, for
            // example SendToBack starting true if the field was already true.
            this.placeInBackgroundCheckBox.Selected = this.PlaceInBackground;
            // The location panel's state follows customLocationCheckBox. That check box is not
            // seeded from any field, so it starts with whatever its constructor set.
            this.locationPanel.VYLW(this.customLocationCheckBox.Selected);
            this.locationXBox.Value = this.GetLocationX();
            this.locationYBox.Value = this.GetLocationY();
            this.sendToBackCheckBox.Selected = this.SendToBack;
            this.extraOptionCheckBox.Selected = this.GetExtraOption();
            // Handlers are attached only after the seeding above, so setting Selected and Value
            // there does not call back into the field setters.
            this.placeInBackgroundCheckBox.eqvX(new System.EventHandler(this.OnPlaceInBackgroundChanged));
            this.customLocationCheckBox.eqvX(new System.EventHandler(this.OnCustomLocationChanged));
            // The spin boxes report through text-changed events, so each text change rewrites the
            // matching location field from Value.
            this.locationXBox.AddTextChangedHandler(new System.EventHandler(this.OnLocationXChanged));
            this.locationYBox.AddTextChangedHandler(new System.EventHandler(this.OnLocationYChanged));
            this.sendToBackCheckBox.eqvX(new System.EventHandler(this.OnSendToBackChanged));
            this.extraOptionCheckBox.eqvX(new System.EventHandler(this.OnExtraOptionChanged));
            footer.lYUx(footerLabel, true);
            extraGroup.lYUx(this.extraOptionCheckBox, true);
            this.locationPanel.LYU6(new Qw3.kwG[] {
                        locationXLabel,
                        this.locationXBox,
                        locationXUnitLabel,
                        locationYLabel,
                        this.locationYBox,
                        locationYUnitLabel});
            checkBoxStack.LYU6(new Qw3.kwG[] {
                        this.placeInBackgroundCheckBox,
                        this.customLocationCheckBox});
            // The RadioButtonSet receives the whole check box stack as one child, not the two
            // check boxes separately.
            placementOptions.lYUx(checkBoxStack, true);
            placementStack.LYU6(new Qw3.kwG[] {
                        placementOptions,
                        this.locationPanel,
                        this.sendToBackCheckBox});
            placementGroup.lYUx(placementStack, true);
            buttonGrid.LYU6(new Qw3.kwG[] {
                        this.selectAllButton,
                        this.selectNoneButton,
                        this.selectAllChildrenButton,
                        this.deselectAllChildrenButton});
            this.selectionGrid.LYU6(new Qw3.kwG[] {
                        buttonGrid,
                        treeHost});
            // This order must match the five row sizes set on root, so that selectionGrid lands in
            // the single Star row.
            root.LYU6(new Qw3.kwG[] {
                        headerLabel,
                        this.selectionGrid,
                        placementGroup,
                        extraGroup,
                        footer});
            // Assigning root as Content is the last step, after every child has been nested.
            this.Content = root;
        }

        private void OnPlaceInBackgroundChanged(object sender, System.EventArgs e) {
            this.PlaceInBackground = this.placeInBackgroundCheckBox.Selected;
        }

        /// <summary>
        /// Only re-applies the location panel's state. No field records whether a custom location
        /// was chosen, so callers cannot read that choice from this panel.
        /// </summary>
        private void OnCustomLocationChanged(object sender, System.EventArgs e) {
            this.locationPanel.VYLW(this.customLocationCheckBox.Selected);
        }

        /// <summary>
        /// Copies the box's current Value on each text change, so GetLocationX follows every edit
        /// rather than only committed ones.
        /// </summary>
        private void OnLocationXChanged(object sender, System.EventArgs e) {
            this.SetLocationX(this.locationXBox.Value);
        }

        private void OnLocationYChanged(object sender, System.EventArgs e) {
            this.SetLocationY(this.locationYBox.Value);
        }

        private void OnSendToBackChanged(object sender, System.EventArgs e) {
            this.SendToBack = this.sendToBackCheckBox.Selected;
        }

        /// <summary>
        /// Copies extraOptionCheckBox into the field that GetExtraOption returns, the same way the
        /// other check box handlers do.
        /// </summary>
        private void OnExtraOptionChanged(object sender, System.EventArgs e) {
            this.SetExtraOption(this.extraOptionCheckBox.Selected);
        }
    }
}
