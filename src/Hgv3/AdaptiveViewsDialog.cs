/*
 * Shows a modal editor for a set of adaptive views. It lists the set's default view and its other
 * views, arranged by base view, next to fields for the selected view. Each of the three static
 * entry points builds the dialog around a set and runs it. Only when the result is OK does it
 * write the edited default view and view list back inside one editor transaction, then refresh the
 * document or page. Inside the dialog, each field handler writes straight into the selected copy
 * and calls RefreshViewList, which reorders views, rebuilds the list, restores the selection and
 * refills the fields.
 */
namespace Hgv3 {
    using System;
    
    
    public partial class AdaptiveViewsDialog : CNUY.lNUB {
        
        /// <summary>
        /// Preset table read by the preset combo box. Keys that contain the string from ULf1(53624)
        /// become plain labels in the combo, not selectable presets (see CreatePresetItem). The
        /// static constructor fills it once per process.
        /// </summary>
        public static readonly global::TwoWayCollections.TwoWayDictionary<string, Qy7.Uyl<double, double>> DevicePresets;
        
        /// <summary>
        /// True when editing a page's own view set. BuildLayout then shows only the name and
        /// base-view rows, without the preset, width and height rows.
        /// </summary>
        private bool pageMode;
        
        /// <summary>
        /// The set passed in. It is only read while the dialog is open; the static entry points
        /// write the edited copies back to it after OK.
        /// </summary>
        private readonly iOnT.AdaptiveViewSet viewSet;
        
        private WUWq.GridDefinition toolbarPanel;
        
        /// <summary>
        /// The code treats list index 0 as the default view entry and index i+1 as views[i].
        /// SelectedView, RefreshViewList and OnSelectedViewChanged all depend on this offset of
        /// one.
        /// </summary>
        private CU60.GU6n<NOvD.wOv7> viewList;
        
        /// <summary>
        /// Copy of the set's default view. It is kept apart from views, so it is never in that list
        /// and never gets deleted.
        /// </summary>
        private readonly COnD.eOn7 defaultView;

        /// <summary>
        /// The dialog edits copies of the set's default view and views; the callers write them
        /// back to the set only when the dialog closes with OK. The given view, when there is
        /// one, starts selected (matched by id).
        /// </summary>
        public AdaptiveViewsDialog(iOnT.AdaptiveViewSet viewSet, COnD.eOn7 selectedView, bool pageMode) {
            // Runs before any field is set or any control is built.
            dLvA.DLvO.MTTr();
            this.viewSet = viewSet;
            this.pageMode = pageMode;
            // BuildLayout must run before RefreshViewList, because the refresh and ShowViewDetails
            // use viewList and the detail controls that BuildLayout creates.
            this.defaultView = ((COnD.eOn7)(((object)(viewSet.DefaultAdaptiveView.Copy()))));
            this.views = eVaz.mVap.lVD1<COnD.eOn7>(eVaz.mVap.Select<COnD.eOn7, COnD.eOn7>(viewSet.AdaptiveViews, new LVaf.gVah<COnD.eOn7, COnD.eOn7>(view => ((COnD.eOn7)(((object)(view.Copy())))))));
            this.BuildLayout();
            this.TNUd().CNAt(new global::System.EventHandler<O155.J15P>(this.OnAccepting));
            // The first refresh has no selection, so newIndex and previousIndex decide which row
            // gets selected.
            this.RefreshViewList(null);
            // Selecting by the given view only works after the refresh has filled the list.
            if ((selectedView != null)) {
                this.SelectedView = selectedView;
            }
        }
        
        /// <summary>
        /// Copies of the set's non-default views. RefreshViewList replaces this list with the
        /// hierarchy's order on every refresh, so positions can change after any edit.
        /// </summary>
        private global::System.Collections.Generic.List<COnD.eOn7> views;
        
        private WUWq.GridDefinition detailsPanel;
        
        private Quaratia.Components.ComboBox presetComboBox;
        
        private KUQl.PUQK nameTextBox;
        
        private mUmu.NumericTextBox widthBox;
        
        private mUmu.NumericTextBox heightBox;
        
        private nUd5.yUdP baseViewLabel;
        
        private Quaratia.Components.ComboBox baseViewComboBox;
        
        private nUd5.yUdP hintLabel;
        
        private oOIL.zOIq duplicateButton;
        
        private oOIL.zOIq deleteButton;
        
        /// <summary>
        /// Fills DevicePresets in a fixed order. Each value pair is handed to CreatePresetItem,
        /// which clamps the second value to at least zero.
        /// </summary>
        static AdaptiveViewsDialog() {
            DevicePresets = new global::TwoWayCollections.TwoWayDictionary<string, Qy7.Uyl<double, double>>();

            // The key is the ULf1(53624) marker string plus a text. CreatePresetItem strips the
            // marker and shows the rest as a label, so the value pair is not used for these
            // entries.
            DevicePresets[lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98294))] = new Qy7.Uyl<double, double>(-2, -2);

            // For an entry like this one, CreatePresetItem uses 1200 as the first value and
            // Math.Max(0, -1) = 0 as the second.
            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98304))] = new Qy7.Uyl<double, double>(1200, -1);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98334))] = new Qy7.Uyl<double, double>(1024, -1);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98370))] = new Qy7.Uyl<double, double>(768, -1);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98404))] = new Qy7.Uyl<double, double>(480, -1);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98438))] = new Qy7.Uyl<double, double>(320, -1);

            // Another marker-prefixed entry; it becomes a label in the combo, like the one above.
            DevicePresets[lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(52992))] = new Qy7.Uyl<double, double>(-3, -3);

            // Both values are positive here, so both pass through CreatePresetItem unchanged.
            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53006))] = new Qy7.Uyl<double, double>(375, 667);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53026))] = new Qy7.Uyl<double, double>(414, 736);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53056))] = new Qy7.Uyl<double, double>(375, 812);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53124))] = new Qy7.Uyl<double, double>(414, 896);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53174))] = new Qy7.Uyl<double, double>(390, 844);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53208))] = new Qy7.Uyl<double, double>(428, 926);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53246))] = new Qy7.Uyl<double, double>(768, 1024);

            // Marker-prefixed entry; it starts the next group of sized entries below.
            DevicePresets[lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53262))] = new Qy7.Uyl<double, double>(-4, -4);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53280))] = new Qy7.Uyl<double, double>(360, 740);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53302))] = new Qy7.Uyl<double, double>(360, 760);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98470))] = new Qy7.Uyl<double, double>(412, 869);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53390))] = new Qy7.Uyl<double, double>(411, 731);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53408))] = new Qy7.Uyl<double, double>(412, 824);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53450))] = new Qy7.Uyl<double, double>(393, 830);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53426))] = new Qy7.Uyl<double, double>(412, 847);

            DevicePresets[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(53468))] = new Qy7.Uyl<double, double>(800, 1280);
        }
        
        private iOnT.AdaptiveViewSet ViewSet {
            get {
                return this.viewSet;
            }
        }
        
        /// <summary>
        /// Reached through the set's rFrX(), so it depends on ViewSet being set, which the
        /// constructor does first.
        /// </summary>
        private uODH.DOD9 Document {
            get {
                return this.ViewSet.rFrX();
            }
        }
        
        private oOIL.zOIq DuplicateButton {
            get {
                return this.duplicateButton;
            }
            set {
                this.duplicateButton = value;
            }
        }
        
        private oOIL.zOIq DeleteButton {
            get {
                return this.deleteButton;
            }
            set {
                this.deleteButton = value;
            }
        }
        
        /// <summary>
        /// Returns the view held by the selected list item, or null when nothing is selected.
        /// </summary>
        private COnD.eOn7 SelectedView {
            get {
                NOvD.wOv7 item = this.viewList.FUPi();
                if ((item != null)) {
                    return item.lOvC();
                }
                return null;
            }
            set {
                // The setter matches by Id, not by reference, because callers pass views from the
                // real set while the list holds copies.
                global::System.Guid id = cOvH.nOv9.jOvj(value);
                // Adds one to the position in views to skip the default view entry at index 0. For
                // example, views[2] is selected as list row 3.
                this.viewList.EUPH((this.views.IndexOf(eVaz.mVap.vV7G<COnD.eOn7>(this.views, new pVaY.jVai<COnD.eOn7>(view => view.Id == id))) + 1));
            }
        }
        
        /// <summary>
        /// Edits an existing set. The set changes only if the dialog returns OK; on cancel the
        /// copies are dropped and nothing is written.
        /// </summary>
        public static void EditViewSet(object editor, object viewSet, object selectedView) {
            ((rVnT.aVnH)(editor)).CommitOuterObject(true);
            AdaptiveViewsDialog dialog = new AdaptiveViewsDialog(((iOnT.AdaptiveViewSet)(viewSet)), ((COnD.eOn7)(selectedView)), false);
            // Puts the editor into the dialog's TNUd() store under a fixed key, before cNUw() runs
            // the dialog.
            dialog.TNUd()[lLQ0.ELQe.ULf1(98600)] = editor;
            if ((dialog.cNUw() == Quaratia.Platform.AxDialogResult.OK)) {
                // Both properties are assigned inside one BeginEdit transaction. The finally block
                // disposes it even if an assignment throws.
                global::System.IDisposable transaction = ((qsM.MsA)(editor)).BeginEdit(true, null);
                try {
                    ((iOnT.AdaptiveViewSet)(viewSet)).DefaultAdaptiveView = dialog.defaultView;
                    ((iOnT.AdaptiveViewSet)(viewSet)).AdaptiveViews = dialog.views;
                }
                finally {
                    if ((transaction != null)) {
                        transaction.Dispose();
                    }
                }
                // The document view is only resynced when the edited set is the document's current
                // set (JOCI()); otherwise the method stops here.
                iOnT.AdaptiveViewSet currentSet = ((rVnT.aVnH)(editor)).hLn7().JOCI();
                bool isCurrentSet = false;
                if ((currentSet != null)) {
                    isCurrentSet = (currentSet == ((iOnT.AdaptiveViewSet)(viewSet)));
                }
                if (!isCurrentSet) {
                    return;
                }
                global::System.Guid currentViewId = ((rVnT.aVnH)(editor)).hLn7().CurrentAdaptiveView.Id;
                dIDy.DesignDocument document = ((rVnT.aVnH)(editor)).hLn7();
                // The current view is looked up again by Id, because the set now holds the
                // dialog's copies. If that view was deleted in the dialog, the default view is
                // used instead.
                COnD.eOn7 view = ((iOnT.AdaptiveViewSet)(viewSet)).FindView(currentViewId, null);
                if ((view == null)) {
                    view = ((iOnT.AdaptiveViewSet)(viewSet)).DefaultAdaptiveView;
                }
                document.RODo(view, null, true);
                // RL6h(true) runs only when fLer() returns a GOad page.
                cOam.GOad page = (((rVnT.aVnH)(editor)).fLer() as cOam.GOad);
                if ((page == null)) {
                    return;
                }
                page.RL6h(true);
            }
        }
        
        /// <summary>
        /// Creates a new set for the editor's document. The set is only added to the document if
        /// the dialog returns OK, so on cancel it is simply dropped.
        /// </summary>
        public static void CreateViewSet(object editor, object page) {
            if ((page != null)) {
                ((rVnT.aVnH)(editor)).CommitOuterObject(true);
            }
            dIDy.DesignDocument document = ((rVnT.aVnH)(editor)).hLn7();
            iOnT.AdaptiveViewSet viewSet = new iOnT.AdaptiveViewSet(((cOam.GOad)(document)));
            COnD.eOn7 defaultView = viewSet.DefaultAdaptiveView;
            if ((page != null)) {
                // With a page, the new default view starts at that page's size. Without one, it
                // keeps the size the set constructor gives it.
                defaultView.Size = ((oyUQ.gyUo)(page)).Size;
            }
            AdaptiveViewsDialog dialog = new AdaptiveViewsDialog(viewSet, null, false);
            dialog.TNUd()[lLQ0.ELQe.ULf1(98600)] = editor;
            if ((dialog.cNUw() == Quaratia.Platform.AxDialogResult.OK)) {
                global::System.IDisposable transaction = ((qsM.MsA)(editor)).BeginEdit(true, null);
                try {
                    viewSet.DefaultAdaptiveView = dialog.defaultView;
                    viewSet.AdaptiveViews = dialog.views;
                    // EOD0 adds the set and, when a page is given, ycM1 is called with an x13K
                    // built from the page and the set's Id. Both happen in the same transaction as
                    // the view assignments.
                    document.EOD0(viewSet);
                    if ((page != null)) {
                        ((qsM.MsA)(editor)).Editor.ycM1(new y13l.x13K(((qyUr.IyUx)(page)), viewSet.Id), false);
                    }
                }
                finally {
                    if ((transaction != null)) {
                        transaction.Dispose();
                    }
                }
            }
        }
        
        /// <summary>
        /// Edits the views of one page in page mode. If no set is passed, a new one is built for
        /// the page; it is written back only after OK.
        /// </summary>
        public static void EditPageViews(object editor, object page, iOnT.AdaptiveViewSet viewSet = null, COnD.eOn7 selectedView = null) {
            ((rVnT.aVnH)(editor)).CommitOuterObject(true);
            if ((viewSet == null)) {
                viewSet = new iOnT.AdaptiveViewSet(((cOam.GOad)(page)));
            }
            AdaptiveViewsDialog dialog = new AdaptiveViewsDialog(viewSet, selectedView, true);
            dialog.TNUd()[lLQ0.ELQe.ULf1(98600)] = editor;
            if ((dialog.cNUw() == Quaratia.Platform.AxDialogResult.OK)) {
                global::System.IDisposable transaction = ((qsM.MsA)(editor)).BeginEdit(true, null);
                try {
                    viewSet.DefaultAdaptiveView = dialog.defaultView;
                    viewSet.AdaptiveViews = dialog.views;
                    ((qsM.MsA)(editor)).Editor.ycM1(new x135.v13P(((oyUQ.gyUo)(page)), viewSet), false);
                }
                finally {
                    if ((transaction != null)) {
                        transaction.Dispose();
                    }
                }
                ((cOam.GOad)(page)).RL6h(true);
            }
        }
        
        /// <summary>
        /// Accept handler registered in the constructor. It calls COF5(), then passes
        /// viewList.zLXd() to args.d158.
        /// </summary>
        private void OnAccepting(object sender, O155.J15P args) {
            this.COF5();
            args.d158(this.viewList.zLXd());
        }
        
        private void BuildLayout() {
            WUWq.GridDefinition root = new WUWq.GridDefinition();
            // The root grid gets two equal proportional parts (0.5 each): the list panel first,
            // then the details panel.
            root.bUWD(new iU02.GridSize[] {
                        iU02.GridSize.PUWI});
            root.iUWR(new iU02.GridSize[] {
                        iU02.GridSize.Proportional(0.5, double.MinValue, double.MaxValue),
                        iU02.GridSize.Proportional(0.5, double.MinValue, double.MaxValue)});
            root.pUWp(15);
            root.KO99(new BAW8.BoundingBox(0, 0, 0, 10));
            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10);
            toolbar.bUWD(new iU02.GridSize[] {
                        iU02.GridSize.VUWy});
            // Three toolbar slots: add, duplicate, and a holder that pushes the delete button to
            // the far side.
            toolbar.iUWR(new iU02.GridSize[] {
                        iU02.GridSize.VUWy,
                        iU02.GridSize.VUWy,
                        iU02.GridSize.PUWI});
            this.toolbarPanel = toolbar;
            iOII.mOIV addButton = new iOII.mOIV(pU1q.HU1M.add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), 5);
            addButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
            addButton.GOLJ(new global::System.EventHandler<b14t.c14w>(this.OnAddClicked));
            iOII.mOIV copyButton = new iOII.mOIV(pU1q.HU1M.duplicate, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98616)), 5);
            copyButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98616));
            this.DuplicateButton = copyButton;
            this.DuplicateButton.GOLJ(new global::System.EventHandler<b14t.c14w>(this.OnDuplicateClicked));
            iOII.mOIV removeButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5);
            removeButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654));
            // Delete starts with nO94(false). OnSelectedViewChanged and OnListStateChanged later
            // set it from the selection and list state.
            removeButton.nO94(false);
            this.DeleteButton = removeButton;
            vUEa.oUEl deleteHolder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            deleteHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteHolder.Content = this.DeleteButton;
            this.DeleteButton.GOLJ(new global::System.EventHandler<b14t.c14w>(this.OnDeleteClicked));
            this.toolbarPanel.WOFX(new XOFN.YOFg[] {
                        addButton,
                        this.DuplicateButton,
                        deleteHolder});
            WUWq.GridDefinition listPanel = new WUWq.GridDefinition();
            listPanel.KO99(new BAW8.BoundingBox(0, 1, 0, 0));
            listPanel.bUWD(new iU02.GridSize[] {
                        iU02.GridSize.VUWy,
                        iU02.GridSize.PUWI});
            listPanel.iUWR(new iU02.GridSize[] {
                        iU02.GridSize.PUWI});
            this.viewList = new CU60.GU6n<NOvD.wOv7>(lLQ0.ELQe.ULf1(98638));
            this.viewList.gLp4(lLQ0.ELQe.ULf1(14132));
            // Selection changes refresh the details. List state changes set nO94 on the duplicate
            // and delete buttons.
            this.viewList.PU5m(new global::System.EventHandler(this.OnSelectedViewChanged));
            this.viewList.vU57(new global::System.EventHandler(this.OnListStateChanged));
            listPanel.WOFX(new XOFN.YOFg[] {
                        this.toolbarPanel,
                        this.viewList});
            this.presetComboBox = new Quaratia.Components.ComboBox();
            this.presetComboBox.AutoSizeDropDownWidth = true;
            this.presetComboBox.OpenOnClick = true;
            this.presetComboBox.IsEditable = false;
            this.presetComboBox.ItemPadding = new BAW8.BoundingBox(10, 5, 10, 5);
            // One combo item per DevicePresets entry, built by CreatePresetItem. Marker-prefixed
            // keys therefore appear as labels among the presets.
            this.presetComboBox.Items = eVaz.mVap.Select<global::System.Collections.Generic.KeyValuePair<string, Qy7.Uyl<double, double>>, nUd5.yUdP>(DevicePresets, new LVaf.gVah<global::System.Collections.Generic.KeyValuePair<string, Qy7.Uyl<double, double>>, nUd5.yUdP>(CreatePresetItem));
            this.presetComboBox.KO99(new BAW8.BoundingBox(0, 0, 0, 5));
            this.presetComboBox.nON7(new global::System.EventHandler<B148.r144>(this.OnPresetSelected));
            // Width and height edits write straight into the selected view through OnWidthChanged
            // and OnHeightChanged.
            this.widthBox = new mUmu.NumericTextBox(true);
            this.widthBox.VUvY(Quaratia.Platform.ControlSize.Regular);
            this.widthBox.AddTextEdited(new global::System.EventHandler(this.OnWidthChanged));
            this.heightBox = new mUmu.NumericTextBox(true);
            this.heightBox.VUvY(Quaratia.Platform.ControlSize.Regular);
            this.heightBox.AddTextEdited(new global::System.EventHandler(this.OnHeightChanged));
            this.nameTextBox = new KUQl.PUQK();
            this.nameTextBox.VUvY(Quaratia.Platform.ControlSize.Regular);
            this.nameTextBox.OOjM(new global::System.EventHandler(this.OnNameChanged));
            this.baseViewComboBox = new Quaratia.Components.ComboBox();
            this.baseViewComboBox.AutoSizeDropDownWidth = true;
            this.baseViewComboBox.OpenOnClick = true;
            this.baseViewComboBox.IsEditable = false;
            this.baseViewComboBox.nON7(new global::System.EventHandler<B148.r144>(this.OnBaseViewSelected));
            WUWq.GridDefinition details = new WUWq.GridDefinition();
            details.bUWD(new iU02.GridSize[] {
                        iU02.GridSize.VUWy,
                        iU02.GridSize.VUWy});
            details.iUWR(new iU02.GridSize[] {
                        iU02.GridSize.PUWI});
            // The details start at viewList.Top, so the first field lines up with the top of the
            // list rather than the toolbar.
            details.KO99(new BAW8.BoundingBox(0, this.viewList.Top, 0, 0));
            details.EUW5(10);
            this.detailsPanel = details;
            this.baseViewLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98658)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            WUWq.GridDefinition fields = new WUWq.GridDefinition();
            // Page mode has two rows: name, then base view. The other mode has five rows: preset,
            // name, width, height, base view. Both use a fixed 72-wide label column.
            if (this.pageMode) {
                fields.bUWD(new iU02.GridSize[] {
                            iU02.GridSize.VUWy,
                            iU02.GridSize.VUWy});
                fields.iUWR(new iU02.GridSize[] {
                            iU02.GridSize.Fixed(72, double.MinValue),
                            iU02.GridSize.PUWI});
                fields.EUW5(17);
                fields.WOFX(new XOFN.YOFg[] {
                            new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(73560)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                            this.nameTextBox,
                            this.baseViewLabel,
                            this.baseViewComboBox});
            }
            else {
                fields.bUWD(new iU02.GridSize[] {
                            iU02.GridSize.VUWy,
                            iU02.GridSize.VUWy,
                            iU02.GridSize.VUWy,
                            iU02.GridSize.VUWy,
                            iU02.GridSize.VUWy});
                fields.iUWR(new iU02.GridSize[] {
                            iU02.GridSize.Fixed(72, double.MinValue),
                            iU02.GridSize.PUWI});
                fields.EUW5(17);
                nUd5.yUdP presetLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98686)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                // The preset label gets an all-zero margin.
                presetLabel.KO99(new BAW8.BoundingBox(0, 0, 0, 0));
                fields.WOFX(new XOFN.YOFg[] {
                            presetLabel,
                            this.presetComboBox,
                            new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(73560)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                            this.nameTextBox,
                            new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98704)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                            this.widthBox,
                            new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98718)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                            this.heightBox,
                            this.baseViewLabel,
                            this.baseViewComboBox});
            }
            this.hintLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98734)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            this.hintLabel.Visible = false;
            this.detailsPanel.WOFX(new XOFN.YOFg[] {
                        fields,
                        this.hintLabel});
            root.WOFX(new XOFN.YOFg[] {
                        listPanel,
                        this.detailsPanel});
            // The root grid is set as the dialog's content, so every control must be created
            // before this line.
            this.vOFS(root, true);
        }
        
        /// <summary>
        /// Sets nO94 on duplicate and delete from the list's TU5s().
        /// </summary>
        private void OnListStateChanged(object sender, global::System.EventArgs e) {
            bool canEdit = this.viewList.TU5s();
            this.DuplicateButton.nO94(canEdit);
            this.DeleteButton.nO94(canEdit);
        }
        
        private void OnPresetSelected(object sender, B148.r144 e) {
            // A null selection, for example while the list is being rebuilt, is ignored.
            if ((e.o147() == null)) {
                return;
            }
            // Applies the chosen preset item's BOvl() value to the selected copy, then refreshes
            // so the list and fields show the result.
            this.SelectedView.Apply(((qOvK.oOvu)(((object)(e.o147())))).BOvl());
            this.RefreshViewList(null);
        }
        
        private void OnWidthChanged(object sender, global::System.EventArgs e) {
            // Writes the box value into the selected copy at once; nothing reaches the real set
            // until OK.
            this.SelectedView.Width = this.widthBox.Value;
            this.RefreshViewList(null);
        }
        
        private void OnHeightChanged(object sender, global::System.EventArgs e) {
            this.SelectedView.Height = this.heightBox.Value;
            this.RefreshViewList(null);
        }
        
        private void OnNameChanged(object sender, global::System.EventArgs e) {
            // Each keystroke renames the copy and rebuilds the list, which can move the view to a
            // new position.
            this.SelectedView.Name = this.nameTextBox.Text;
            this.RefreshViewList(null);
        }
        
        private void OnBaseViewSelected(object sender, B148.r144 e) {
            // Passes the chosen entry's view to HOeG on the selected copy. The refresh then
            // rebuilds the hierarchy, so the view may move under its new base.
            this.SelectedView.HOeG(((NOvD.wOv7)(((object)(e.o147())))).lOvC());
            this.RefreshViewList(null);
        }
        
        private void OnSelectedViewChanged(object sender, global::System.EventArgs e) {
            // KUP9() of -1 means no selection. The details are then left as they are, not
            // reloaded.
            if ((this.viewList.KUP9() != -1)) {
                this.ShowViewDetails(this.SelectedView);
            }
            // Index 0 is the default view. It cannot be deleted or given a base, so the delete
            // button and base-view controls are set only for indexes above 0.
            bool isDerivedView = (this.viewList.KUP9() > 0);
            this.DeleteButton.nO94(isDerivedView);
            this.baseViewComboBox.nO94(isDerivedView);
            this.baseViewLabel.nO94(isDerivedView);
        }
        
        /// <summary>
        /// Rebuilds the list after any edit and keeps a sensible selection. The view argument names
        /// the view to select; null means the current one.
        /// </summary>
        private void RefreshViewList(COnD.eOn7 view = null) {
            if ((view == null)) {
                view = this.SelectedView;
            }
            // Saved before the list is rebuilt, because reading SelectedView afterwards would use
            // the new items.
            int previousIndex = this.viewList.KUP9();
            COvE.KOvG hierarchy = new COvE.KOvG(this.defaultView, this.views);
            // The hierarchy reorders views; pOvo()'s order becomes the new list order. Later list
            // indexes depend on it.
            this.views = eVaz.mVap.lVD1<COnD.eOn7>(hierarchy.pOvo());
            // Each hierarchy entry becomes an item indented by its gMpk() level; the default view
            // entry uses level 0.
            this.viewList.Items = eVaz.mVap.dVDx<NOvD.wOv7>(eVaz.mVap.Select<COvE.KOvG.EMpZ, NOvD.wOv7>(hierarchy.tOvm(), new LVaf.gVah<COvE.KOvG.EMpZ, NOvD.wOv7>(this.CreateEntryItem)), new NOvD.wOv7[] {
                            new NOvD.wOv7(this.defaultView, 0, this.pageMode)});
            // Plus one accounts for the default entry at index 0.
            int newIndex = (this.views.IndexOf(view) + 1);
            CU60.GU6n<NOvD.wOv7> list = this.viewList;
            int index;
            // Zero means the view is not in views, for example the default view or a view just
            // removed. The old index is then kept. Example: deleting views[2] leaves the row index
            // at 3, which now shows the entry that followed it.
            if ((newIndex == 0)) {
                index = previousIndex;
            }
            else {
                index = newIndex;
            }
            list.EUPH(index);
            this.viewList.AU6l(false, false);
            // Refills the fields from whatever ended up selected, which can differ from the view
            // argument.
            this.ShowViewDetails(this.SelectedView);
        }
        
        /// <summary>
        /// Loads one view into the fields, or clears and turns off the details panel when view is
        /// null.
        /// </summary>
        private void ShowViewDetails(COnD.eOn7 view) {
            if ((view == null)) {
                this.detailsPanel.nO94(false);
                this.widthBox.Text = "";
                this.heightBox.Text = "";
                this.nameTextBox.Text = "";
                this.baseViewComboBox.Items = null;
            }
            else {
                this.detailsPanel.nO94(true);
                // A width or height of 0 is shown as an empty box, not as 0.
                if ((view.Width == 0)) {
                    this.widthBox.Text = "";
                }
                else {
                    this.widthBox.Value = view.Width;
                }
                if ((view.Height == 0)) {
                    this.heightBox.Text = "";
                }
                else {
                    this.heightBox.Value = view.Height;
                }
                this.nameTextBox.Text = view.Name;
                // Only non-default views get a base-view choice. The candidates come from a
                // hierarchy on which TOvd(SelectedView) is called first, plus the default view.
                if ((this.SelectedView != this.defaultView)) {
                    COvE.KOvG hierarchy = new COvE.KOvG(this.defaultView, this.views);
                    hierarchy.TOvd(this.SelectedView);
                    global::System.Collections.Generic.List<NOvD.wOv7> items = eVaz.mVap.lVD1<NOvD.wOv7>(eVaz.mVap.Select<COnD.eOn7, NOvD.wOv7>(eVaz.mVap.dVDx<COnD.eOn7>(hierarchy.pOvo(), new COnD.eOn7[] {
                                this.defaultView}), new LVaf.gVah<COnD.eOn7, NOvD.wOv7>(this.CreateViewItem)));
                    this.baseViewComboBox.Items = items;
                    // The base is found by matching SelectedView.BaseViewId against view Ids. If
                    // nothing matches, the default view is treated as the base.
                    COnD.eOn7 baseView = eVaz.mVap.vV7G<COnD.eOn7>(this.views, new pVaY.jVai<COnD.eOn7>(this.IsBaseOfSelectedView));
                    if (((object)(baseView) == null)) {
                        baseView = this.defaultView;
                    }
                    Quaratia.Components.ComboBox comboBox = this.baseViewComboBox;
                    NOvD.wOv7 selectedItem = eVaz.mVap.vV7G<NOvD.wOv7>(items, new pVaY.jVai<NOvD.wOv7>(item => item.lOvC() == baseView));
                    // If the base view is not among the candidates, the combo falls back to the
                    // first candidate.
                    if ((selectedItem == null)) {
                        selectedItem = eVaz.mVap.First<NOvD.wOv7>(items);
                    }
                    comboBox.dOrf(selectedItem);
                }
                else {
                    this.baseViewComboBox.ClearItems();
                    this.baseViewComboBox.Text = "";
                }
            }
            // Sets the preset combo text to the same fixed string on every call, whatever preset
            // was last applied.
            this.presetComboBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99082));
        }
        
        private void OnAddClicked(object sender, b14t.c14w e) {
            // The new view gets its id from the set's FORD() and the set as owner.
            COnD.eOn7 view = new COnD.eOn7(this.ViewSet.FORD(), this.ViewSet);
            // The name comes from lUiN, given a base string and the names already in views.
            view.Name = gUig.yUir.lUiN(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99116)), eVaz.mVap.Select<COnD.eOn7, string>(this.views, new LVaf.gVah<COnD.eOn7, string>(existing => existing.Name)), false, false);
            // The new view is based on the current selection, so the default view is its base when
            // that entry is selected.
            view.HOeG(this.SelectedView);
            this.views.Add(view);
            // Passing the new view makes the refresh select it. Its name is then focused and
            // selected so the user can type over it.
            this.RefreshViewList(view);
            this.nameTextBox.Focus();
            this.nameTextBox.SelectAll();
        }
        
        private void OnDuplicateClicked(object sender, b14t.c14w e) {
            COnD.eOn7 source = this.SelectedView;
            COnD.eOn7 copy = ((COnD.eOn7)(((object)(source.Copy()))));
            // A fresh Guid keeps Ids unique. SelectedView, the base-view lookup and delete's
            // reparenting all match views by Id.
            copy.Id = global::System.Guid.NewGuid();
            // Set explicitly so the duplicate shares the source's base and ends up beside it in
            // the hierarchy.
            copy.BaseViewId = source.BaseViewId;
            if (string.IsNullOrEmpty(copy.Name)) {
                copy.Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99116));
            }
            this.views.Add(copy);
            this.RefreshViewList(copy);
        }
        
        private void OnDeleteClicked(object sender, b14t.c14w e) {
            // Nothing is removed unless the S12e confirmation returns true.
            if ((B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99136)), null) == false)) {
                return;
            }
            global::System.Guid id = this.SelectedView.Id;
            // Views whose base is the deleted view are moved up to its base, so none is left
            // pointing at a missing Id. Example: A is the base of B and B of C; deleting B makes
            // C's base A.
            foreach (COnD.eOn7 view in eVaz.mVap.CVkx<COnD.eOn7>(this.views, new LVaf.gVah<COnD.eOn7, bool>(child => child.BaseViewId == id))) {
                view.BaseViewId = this.SelectedView.BaseViewId;
            }
            // Removed after reparenting, because the loop reads SelectedView's BaseViewId and Id
            // while the view is still selected.
            this.views.Remove(this.SelectedView);
            // The removed view is no longer in views, so RefreshViewList keeps the previous row
            // index.
            this.RefreshViewList(null);
        }
        
        /// <summary>
        /// Turns a hierarchy entry into a list item indented by the entry's gMpk() level.
        /// </summary>
        private NOvD.wOv7 CreateEntryItem(COvE.KOvG.EMpZ entry) {
            return new NOvD.wOv7(entry.View, entry.gMpk(), this.pageMode);
        }
        
        /// <summary>
        /// Turns a view into a combo item at level 0, so the base-view combo shows a flat list.
        /// </summary>
        private NOvD.wOv7 CreateViewItem(COnD.eOn7 view) {
            return new NOvD.wOv7(view, 0, this.pageMode);
        }
        
        /// <summary>
        /// Predicate for the base-view lookup in ShowViewDetails; it compares each view's Id with
        /// the selection's BaseViewId.
        /// </summary>
        private bool IsBaseOfSelectedView(COnD.eOn7 view) {
            return (view.Id == this.SelectedView.BaseViewId);
        }
        
        /// <summary>
        /// Turns one preset entry into a combo item. Keys without the marker become selectable
        /// presets; keys with it become plain labels with the marker removed.
        /// </summary>
        private static nUd5.yUdP CreatePresetItem(global::System.Collections.Generic.KeyValuePair<string, Qy7.Uyl<double, double>> preset) {
            if ((preset.Key.Contains(lLQ0.ELQe.ULf1(53624)) == false)) {
                // The second value is clamped at zero: (1200, -1) gives 1200 and 0, while (375,
                // 667) passes through unchanged. Each preset uses the LessThanEqualTo comparison.
                return new qOvK.oOvu(new nOvn.lOvv(preset.Key, preset.Value.Vy4, global::System.Math.Max(0, preset.Value.Oy8), Quaratia.Platform.LogicalComparison.LessThanEqualTo));
            }
            return Quaratia.Components.ComboBox.CreateItemLabel(preset.Key.Replace(lLQ0.ELQe.ULf1(53624), ""));
        }
    }
}
