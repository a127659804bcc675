/*
 * Hosts a set of keyed toolbox panels around a central panel, arranging them into docked left and
 * right columns or client-managed windows according to a list of layout records. The constructor
 * loads the layouts, creates the toolboxes, builds the dock container and subscribes to client
 * events. Layout changes go through ShowToolbox, the toggle handlers, drag-and-drop (Cu4, Cud,
 * vuJ, Euk) and fFKw, and these run inside an ouc scope. During that scope UuI only records that a
 * save is pending. The layout list is changed and copied under one static lock, while the drop
 * indicator and its last bounds are static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using FHt;
using Gei;
using B7o;

namespace reF
{
    public class Je1 : nJT.eJv {
        /// <summary>
        /// Holds the docked columns on both sides of the central panel. It is filled in the
        /// constructor, hit-tested by Cud and extended by ShowToolbox.
        /// </summary>
        private readonly Ubu.Db6 dockContainer;
        
        /// <summary>
        /// The lock object is static, so list edits and snapshots in any instance exclude each
        /// other across all instances.
        /// </summary>
        private static object GetSyncRoot() {
            return Je1.syncRoot;
        }
        
        private static readonly object syncRoot = new object();
        
        public bool euZ() {
            return this.saveSuspended;
        }
        
        /// <summary>
        /// Acts only when the flag actually changes. If suspension is lifted while a save is
        /// pending, UuI runs at once, so the deferred save still happens.
        /// </summary>
        public void WuP(bool suspended) {
            if ((this.saveSuspended != suspended)) {
                this.saveSuspended = suspended;
                if ((suspended == false) && this.savePending) {
                    this.UuI();
                }
            }
        }
        
        /// <summary>
        /// Layout records. CuE, kue and UuI touch the list under the static lock, but fFKw replaces
        /// the reference wholesale.
        /// </summary>
        public List<QbG.Wbq> yuX;
        
        /// <summary>
        /// Hands the private setter and the flag's present value to DisposableAction.Set. Every
        /// caller here opens this before a multi-step layout change and disposes it in a finally
        /// block.
        /// </summary>
        public System.IDisposable ouc() {
            return Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.SetSaveSuspended), this.euZ());
        }
        
        /// <summary>
        /// While suspended, the call only marks a save as pending. Otherwise jHD.c2ed builds a list
        /// from yuX while the lock is held, and deX.unr receives that list after the lock is
        /// released, so the lock is not held during the save.
        /// </summary>
        public void UuI() {
            if (this.euZ()) {
                this.savePending = true;
            }
            else {
                List<QbG.Wbq> layouts;
                object syncObject = Je1.GetSyncRoot();
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(syncObject, ref lockTaken);
                    layouts = jHD.c2ed(this.yuX);
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(syncObject);
                    }
                }
                deX.unr(layouts);
            }
        }
        
        private bool saveSuspended;
        
        private bool savePending;
        
        /// <summary>
        /// List.Remove returns false for a layout that is not present, so removing an unknown
        /// layout has no effect.
        /// </summary>
        public void CuE(QbG.Wbq layout) {
            object syncObject = Je1.GetSyncRoot();
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(syncObject, ref lockTaken);
                this.yuX.Remove(layout);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(syncObject);
                }
            }
        }
        
        /// <summary>
        /// List.Add does not check for duplicates, so adding the same layout twice stores it twice.
        /// </summary>
        public void kue(QbG.Wbq layout) {
            object syncObject = Je1.GetSyncRoot();
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(syncObject, ref lockTaken);
                this.yuX.Add(layout);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(syncObject);
                }
            }
        }
        
        /// <summary>
        /// Finds the layout whose RjjA accepts the key and asks that layout through xjjd. The
        /// result is false when no layout matches. CreateToolboxes uses it to set each toolbox's
        /// initial Visible value.
        /// </summary>
        public bool xu1(string toolboxKey) {
            QbG.Wbq layout = jHD.i2e2(this.yuX, new rHg.wHn<QbG.Wbq>(l => l.RjjA(toolboxKey)));
            if ((layout != null)) {
                return layout.xjjd(toolboxKey);
            }
            return false;
        }
        
        /// <summary>
        /// Order matters here. Client must be set and yuX loaded before CreateToolboxes, because
        /// that method reads both through this.client and xu1.
        /// </summary>
        public Je1(GridDefinitions.GridDefinition host, iej.eew client) {
            this.toolboxes = new Dictionary<string, yb0.pbQ>();
            this.commandKeyPressedHandlers = new WeakEvents.WeakEvent<P7V.y7K>();
            this.Client = client;
            BNr.nNy clientExtension = new BNr.nNy();
            clientExtension.ASI(client);
            this.Client.hF34().Add(clientExtension);
            this.yuX = QbG.Wbq.Jjj9();
            this.CreateToolboxes();
            iNB.iN0 topPanel = new iNB.iN0();
            topPanel.Client = client;
            this.Ru8 = topPanel;
            VbY.ibi toolbarPanel = new VbY.ibi();
            toolbarPanel.Client = client;
            this.dockContainer = new Ubu.Db6();
            // Columns are added inside the cYUy(true) scope, which is disposed in the finally
            // block even if adding a column throws.
            System.IDisposable layoutScope = this.dockContainer.cYUy(true);
            try {
                // Nuy returns columns keyed in ascending column index, so the left columns are
                // added in index order before the central panel.
                foreach (KeyValuePair<int, ValueTuple<CbH.YbU, GridSizing.GridSize>> column in this.Nuy(jHD.G2Em(this.yuX, l => l.Oj77 == Quaratia.Platform.DockStyle.Left && l.cjjB()))) {
                    this.dockContainer.ELM(column.Value.Item2, column.Value.Item1, Quaratia.Platform.DockStyle.Left);
                }
                this.dockContainer.ELM(GridSizing.GridSize.Proportional(1, 100, double.MaxValue), this.client.riH(), Quaratia.Platform.DockStyle.Left);
                // The right columns pass through jHD.B21A before they are added, after the central
                // panel.
                foreach (KeyValuePair<int, ValueTuple<CbH.YbU, GridSizing.GridSize>> column in jHD.B21A(this.Nuy(jHD.G2Em(this.yuX, l => l.Oj77 == Quaratia.Platform.DockStyle.Right && l.cjjB())))) {
                    this.dockContainer.ELM(column.Value.Item2, column.Value.Item1, Quaratia.Platform.DockStyle.Right);
                }
            }
            finally {
                if ((layoutScope != null)) {
                    layoutScope.Dispose();
                }
            }
            // The host receives the top panel, the toolbar panel and the dock container, in that
            // order.
            host.LYU6(new Qw3.kwG[] {
                        this.Ru8,
                        toolbarPanel,
                        this.dockContainer});
            ((s2d.o23)(this.Client.CF3A())).CommandKeyPressed += this.OnClientCommandKeyPressed;
            ((s2d.o23)(this.Client.CF3A())).BeforeClosed += this.OnBeforeClosed;
            this.Client.KF3R().ToggleLeftToolboxes.Info.ncof(this.OnToggleLeftToolboxes);
            this.Client.KF3R().ToggleRightToolboxes.Info.ncof(this.OnToggleRightToolboxes);
        }
        
        /// <summary>
        /// If jHD.F2en reports any right layout that passes cjjB, the container of each such layout
        /// is closed with Close(true). Otherwise every right layout, whether or not it passes cjjB,
        /// is reopened through ShowRightToolboxes. Saving is deferred for the whole toggle.
        /// </summary>
        private void OnToggleRightToolboxes(object sender, EventArgs e) {
            System.IDisposable scope = this.ouc();
            try {
                IEnumerable<QbG.Wbq> visibleLayouts = jHD.G2Em(this.yuX, l => l.Oj77 == Quaratia.Platform.DockStyle.Right && l.cjjB());
                if (jHD.F2en(visibleLayouts)) {
                    jHD.y21F(visibleLayouts, l => {
                        rbJ.jbo container = l.CjjM();
                        if (container != null) {
                            container.Close(true);
                        }
                    });
                }
                else {
                    jHD.y21F(jHD.G2Em(this.yuX, l => l.Oj77 == Quaratia.Platform.DockStyle.Right), this.ShowRightToolboxes);
                }
            }
            finally {
                if ((scope != null)) {
                    scope.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Same as OnToggleRightToolboxes, but applied to the left-docked layouts.
        /// </summary>
        private void OnToggleLeftToolboxes(object sender, EventArgs e) {
            System.IDisposable scope = this.ouc();
            try {
                IEnumerable<QbG.Wbq> visibleLayouts = jHD.G2Em(this.yuX, l => l.Oj77 == Quaratia.Platform.DockStyle.Left && l.cjjB());
                if (jHD.F2en(visibleLayouts)) {
                    jHD.y21F(visibleLayouts, l => {
                        rbJ.jbo container = l.CjjM();
                        if (container != null) {
                            container.Close(true);
                        }
                    });
                }
                else {
                    jHD.y21F(jHD.G2Em(this.yuX, l => l.Oj77 == Quaratia.Platform.DockStyle.Left), this.ShowLeftToolboxes);
                }
            }
            finally {
                if ((scope != null)) {
                    scope.Dispose();
                }
            }
        }
        
        private void OnBeforeClosed(object sender, EventArgs e) {
            this.UuI();
        }
        
        public void iui() {
            foreach (QbG.Wbq layout in this.yuX) {
                foreach (QbG.Wbq.gZG item in layout.Lj72) {
                }
            }
        }
        
        public void eu3() {
            foreach (yb0.pbQ toolbox in this.toolboxes.Values) {
                toolbox.WYUT(true, false);
            }
        }
        
        private readonly Dictionary<string, yb0.pbQ> toolboxes;
        
        /// <summary>
        /// The cast relies on CreateToolboxes storing a Jb5.qbF under "Outline".
        /// </summary>
        public Jb5.qbF kuw() {
            return ((Jb5.qbF)(this.toolboxes["Outline"]));
        }
        
        /// <summary>
        /// Creates the seven toolboxes. Dictionary.Add throws on a duplicate key, so this can run
        /// only once per instance, which is why the constructor calls it.
        /// </summary>
        private void CreateToolboxes() {
            this.toolboxes.Add("Interaction", new eb1.fbc { Visible = this.xu1("Interaction"), Client = this.client });
            this.toolboxes.Add("Outline", new Jb5.qbF { Visible = this.xu1("Outline"), Client = this.client });
            this.toolboxes.Add("Preview", new ubD.fbI { Visible = this.xu1("Preview"), Client = this.client });
            this.toolboxes.Add("Page", new jbd.bb3 { Visible = this.xu1("Page"), Client = this.client });
            this.toolboxes.Add("Masters", new fbE.NotesPanel { Visible = this.xu1("Masters"), Client = this.client });
            this.toolboxes.Add("Widgets", new CbM.wbs { Visible = this.xu1("Widgets"), Client = this.client });
            this.toolboxes.Add("NotesList", new fb9.ybR { Visible = this.xu1("NotesList"), Client = this.client });
        }
        
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for any key that CreateToolboxes did
        /// not add.
        /// </summary>
        public yb0.pbQ UuS(string key) {
            return this.toolboxes[key];
        }
        
        /// <summary>
        /// Opens a new container for each layout that passes both zjjW and cjjB, placing it at the
        /// layout's TjjC bounds through client.vFKa.
        /// </summary>
        public void Vu5() {
            foreach (QbG.Wbq layout in jHD.G2Em(this.yuX, l => l.zjjW() && l.cjjB())) {
                rbJ.jbo container = new rbJ.jbo(this, layout);
                this.client.vFKa(container, layout.TjjC, false, irxv.srxh.BcjK);
            }
        }
        
        private iej.eew client;
        
        /// <summary>
        /// Inside a suspended-save scope, this sets three client options, closes the open container
        /// of every layout that passes cjjB and replaces yuX with QbG.Wbq.Tjjm(). It then reopens
        /// the visible items of each new layout that passes cjjB. The closed layouts are copied
        /// into a list by c2ed first, so closing works on a fixed set.
        /// </summary>
        public void fFKw() {
            System.IDisposable scope = this.ouc();
            try {
                if (!O78.HqyR()) {
                    this.client.KF3R().ycf4().Info.Value = true;
                }
                this.client.KF3R().Ecf5().Info.Value = true;
                Wrkl.irkj.bcfx().Info.Value = false;
                jHD.c2ed(jHD.G2Em(this.yuX, l => l.cjjB())).ForEach(l => {
                    rbJ.jbo container = l.CjjM();
                    if (container != null) {
                        container.Close(false);
                    }
                });
                this.yuX = QbG.Wbq.Tjjm();
                jHD.y21F(jHD.G2Em(this.yuX, l => l.cjjB()), this.RestoreToolboxes);
            }
            finally {
                if ((scope != null)) {
                    scope.Dispose();
                }
            }
        }
        
        private void SetSaveSuspended(bool suspended) {
            this.WuP(suspended);
        }
        
        /// <summary>
        /// Groups layouts into columns keyed by Column. The first layout seen for an index creates
        /// the column, with a fixed width from sjjh(). Each layout gets a new container inserted in
        /// ascending Row order.
        /// </summary>
        public SortedDictionary<int, ValueTuple<CbH.YbU, GridSizing.GridSize>> Nuy(IEnumerable<QbG.Wbq> layouts) {
            SortedDictionary<int, ValueTuple<CbH.YbU, GridSizing.GridSize>> columns = new SortedDictionary<int, ValueTuple<CbH.YbU, GridSizing.GridSize>>();
            foreach (QbG.Wbq layout in layouts) {
                int columnIndex = layout.Column;
                ValueTuple<CbH.YbU, GridSizing.GridSize> column;
                // The tuple is a copy, but Item1 is the same column object that is stored in the
                // dictionary, so the inserts below update the stored entry.
                if ((columns.TryGetValue(columnIndex, out column) == false)) {
                    column = new ValueTuple<CbH.YbU, GridSizing.GridSize>(new CbH.YbU(), GridSizing.GridSize.Fixed(layout.sjjh(), hOX.TOf.Current.VqVt()));
                    columns[columnIndex] = column;
                }
                int row = layout.Row;
                // The walk stops before the first child whose Row is greater than this row, or
                // else the insert goes after the last child. For example, with children at rows 0
                // (index 1) and 3 (index 2), a row-2 layout passes the row-0 child (insertIndex
                // 2), then stops at the row-3 child, giving insertIndex 2. An empty column keeps
                // 1.
                int insertIndex = 1;
                foreach (Qw3.kwG child in column.Item1.nhr()) {
                    int childIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(child, column.Item1.TLC());
                    if ((row < ((rbJ.jbo)(child)).qjro().Row)) {
                        insertIndex = childIndex;
                        break;
                    }
                    insertIndex = (childIndex + 1);
                }
                rbJ.jbo container = new rbJ.jbo(this, layout);
                column.Item1.gLa(insertIndex, container.hjrP(), container, Quaratia.Platform.DockStyle.None);
            }
            return columns;
        }
        
        /// <summary>
        /// Reads the target before clearing it. The dragged window is closed, the target decides
        /// through cFvR whether the container is taken, the shared indicator is hidden and the
        /// target is reset. The result is false when there is no target.
        /// </summary>
        public bool vuJ(rbJ.jbo container) {
            if ((this.GetDropTarget() != null)) {
                container.DjrQ().CloseWindow();
                bool dropped = this.GetDropTarget().cFvR(container);
                if ((Je1.dropIndicator != null)) {
                    Je1.dropIndicator.Hide();
                }
                this.SetDropTarget(null);
                return dropped;
            }
            return false;
        }
        
        private iNo.lN8 GetDropTarget() {
            return this.dropTarget;
        }
        
        /// <summary>
        /// The drop target belongs to this instance, but dropIndicator and dropIndicatorBounds are
        /// static and shared by every instance.
        /// </summary>
        private iNo.lN8 dropTarget;
        
        private static uxE.IxT dropIndicator;
        
        /// <summary>
        /// When the target changes, the old target is called with yFvx(null) before it is replaced.
        /// Setting the same target again does nothing.
        /// </summary>
        private void SetDropTarget(iNo.lN8 target) {
            if ((this.dropTarget != target)) {
                if ((this.dropTarget != null)) {
                    this.dropTarget.yFvx(null);
                }
                this.dropTarget = target;
            }
        }
        
        private static DrxM.prxs dropIndicatorBounds;
        
        /// <summary>
        /// Runs during a drag. It recomputes the target, sets the dragged window's opacity to 0.4
        /// over a target or 0.8 elsewhere, and hides the indicator or moves it to the target's
        /// bounds and dock side.
        /// </summary>
        public void Cu4(rbJ.jbo container, irxv.srxh location) {
            this.SetDropTarget(this.Cud(container, location));
            MNA.vNg window = container.DjrQ();
            if ((window != null)) {
                window.SetOpacity(((this.GetDropTarget() == null) ? 0.8 : 0.4));
            }
            if ((this.GetDropTarget() == null)) {
                if ((Je1.dropIndicator != null)) {
                    Je1.dropIndicator.Hide();
                }
                return;
            }
            ValueTuple<DrxM.prxs, Quaratia.Platform.DockStyle> indicator = this.GetDropTarget().kFvS().kFrh();
            Je1.kuQ(indicator.Item1, indicator.Item2);
        }
        
        /// <summary>
        /// Other client windows that allow CanDropAndSnap take precedence, and the first whose Rect
        /// contains the point wins. The dock container is checked only after them, using the point
        /// converted by yYUi into its local coordinates. The result is null when nothing contains
        /// the point.
        /// </summary>
        public iNo.lN8 Cud(rbJ.jbo container, irxv.srxh location) {
            foreach (MNA.vNg window in jHD.G2Em(this.client.Xi4().Bsb(), w => ((object)w != (object)container.DjrQ()) && w.CanDropAndSnap)) {
                if (window.Rect.Contains(location)) {
                    return window.ToolboxContainer.PFv7(window.ToolboxContainer.yYUi(location));
                }
            }
            irxv.srxh localLocation = this.dockContainer.yYUi(location);
            DrxM.prxs bounds = this.dockContainer.CYQ8();
            if (bounds.Contains(localLocation)) {
                return this.dockContainer.PFv7(localLocation);
            }
            return null;
        }
        
        /// <summary>
        /// Marks the layout as a FloatingWindow with DockStyle.None, clearing its Column and Row to
        /// -1. It then passes the container to client.vFKa with the given location, size and
        /// offset.
        /// </summary>
        public void Euk(rbJ.jbo container, irxv.srxh location, irxv.srxh offset, xrnm.wrnp size) {
            container.qjro().Tj7j = Quaratia.Platform.ToolBoxLayoutState.FloatingWindow;
            container.qjro().Oj77 = Quaratia.Platform.DockStyle.None;
            container.qjro().Column = (-1);
            container.qjro().Row = (-1);
            this.client.vFKa(container, new DrxM.prxs(location, size), true, offset);
        }
        
        /// <summary>
        /// Toolboxes the filter rejects are disposed, followed by the central panel.
        /// </summary>
        public void FuA() {
            foreach (yb0.pbQ toolbox in jHD.n2EQ(this.toolboxes.Values, box => box.CYQ4())) {
                toolbox.Dispose();
            }
            this.client.riH().Dispose();
        }
        
        /// <summary>
        /// Handlers go into a WeakEvent rather than a delegate field. Client key presses reach them
        /// through OnClientCommandKeyPressed, with this instance as the sender.
        /// </summary>
        private readonly WeakEvents.WeakEvent<P7V.y7K> commandKeyPressedHandlers;
        
        public event EventHandler<P7V.y7K> CommandKeyPressed {
            add {
                this.commandKeyPressedHandlers.Add(value, true);
            }
            remove {
                this.commandKeyPressedHandlers.Remove(value);
            }
        }
        
        private void OnCommandKeyPressed(P7V.y7K args) {
            this.commandKeyPressedHandlers.Raise(this, args);
        }
        
        /// <summary>
        /// Returns DockedExpanded for every toolbox, whatever is passed in.
        /// </summary>
        public Quaratia.Platform.ToolBoxLayoutState zFK8(qJV.qJK toolbox) {
            return Quaratia.Platform.ToolBoxLayoutState.DockedExpanded;
        }
        
        /// <summary>
        /// The cast throws if the toolbox is not a yb0.pbQ. The layout is found by the toolbox's
        /// FFvi key, and ShowToolbox is called with activate true.
        /// </summary>
        public void LFK6(qJV.qJK toolbox, bool activate = false) {
            yb0.pbQ box = ((yb0.pbQ)(toolbox));
            this.ShowToolbox(box, jHD.i2e2(this.yuX, new rHg.wHn<QbG.Wbq>(l => l.RjjA(box.FFvi()))), true);
        }
        
        public bool Dus(qJV.qJK toolbox) {
            return this.Dux(toolbox.FFvi());
        }
        
        /// <summary>
        /// True only when a layout accepts the key and its QjjV returns that same key.
        /// </summary>
        public bool Dux(string toolboxKey) {
            QbG.Wbq layout = jHD.i2e2(this.yuX, new rHg.wHn<QbG.Wbq>(l => l.RjjA(toolboxKey)));
            if ((layout == null)) {
                return false;
            }
            return (layout.QjjV() == toolboxKey);
        }
        
        /// <summary>
        /// Three cases are tried in order. If the layout already has a container, the toolbox is
        /// added to it through pzb. If the layout passes zjjW, a new container opens through
        /// client.vFKa. Otherwise the layout is docked expanded into an existing column or a new
        /// one. A null layout throws at the first CjjM call.
        /// </summary>
        private void ShowToolbox(yb0.pbQ toolbox, QbG.Wbq layout, bool activate) {
            System.IDisposable scope = this.ouc();
            try {
                if ((layout.CjjM() != null)) {
                    layout.CjjM().pzb(toolbox, activate);
                    return;
                }
                layout.ijj4(toolbox, true);
                rbJ.jbo container = new rbJ.jbo(this, layout);
                if (layout.zjjW()) {
                    this.client.vFKa(container, layout.TjjC, false, irxv.srxh.BcjK);
                    return;
                }
                layout.Tj7j = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded;
                // On the left, i2e2 picks a left column whose index kjjj is at least
                // layout.Column. On the right, j2ei is used with the same test. For example, with
                // left columns 0 and 2 and layout.Column 1, column 2 is selected. It does not
                // equal 1, so the container is inserted next to column 2 through ojje instead of
                // being added to it.
                CbH.YbU column = ((layout.Oj77 == Quaratia.Platform.DockStyle.Left) ? jHD.i2e2(jHD.S2Eh<CbH.YbU>(this.dockContainer.nhr()), new rHg.wHn<CbH.YbU>(t => t.vjjg() == Quaratia.Platform.DockStyle.Left && t.kjjj() >= layout.Column)) : jHD.j2ei(jHD.S2Eh<CbH.YbU>(this.dockContainer.nhr()), new rHg.wHn<CbH.YbU>(t => t.vjjg() == Quaratia.Platform.DockStyle.Right && t.kjjj() >= layout.Column)));
                if ((column != null)) {
                    if ((column.kjjj() == layout.Column)) {
                        column.qjrz(container);
                        return;
                    }
                    this.dockContainer.ojje(container, column, (layout.Oj77 == Quaratia.Platform.DockStyle.Right));
                    return;
                }
                // When no column qualifies, the container is inserted next to the central panel,
                // with the flag true for left docking.
                this.dockContainer.ojje(container, this.client.riH(), (layout.Oj77 == Quaratia.Platform.DockStyle.Left));
            }
            finally {
                if ((scope != null)) {
                    scope.Dispose();
                }
            }
        }
        
        /// <summary>
        /// If no layout matches the toolbox key, layout is null and CjjM throws. When the layout
        /// has an open container, the toolbox is passed to that container's qz8.
        /// </summary>
        public void uFKZ(qJV.qJK toolbox) {
            System.IDisposable scope = this.ouc();
            try {
                yb0.pbQ box = ((yb0.pbQ)(toolbox));
                QbG.Wbq layout = jHD.i2e2(this.yuX, new rHg.wHn<QbG.Wbq>(l => l.RjjA(box.FFvi())));
                if ((layout.CjjM() != null)) {
                    layout.CjjM().qz8(box, true, null);
                }
            }
            finally {
                if ((scope != null)) {
                    scope.Dispose();
                }
            }
        }
        
        /// <summary>
        /// The setter casts to iej.eew and throws for any other implementation.
        /// </summary>
        public doC.coO Client {
            get {
                return this.client;
            }
            set {
                this.client = ((iej.eew)(value));
            }
        }
        
        private void OnClientCommandKeyPressed(object sender, P7V.y7K args) {
            this.OnCommandKeyPressed(args);
        }
        
        public void LFK6(string key) {
            this.LFK6(((qJV.qJK)(this.UuS(key))), false);
        }
        
        /// <summary>
        /// If IjrT holds, the container is set to DockedExpanded. Otherwise it is set to
        /// DockedCollapsed only when at least two of the column's rows pass Hc0a. For example, with
        /// one such row, nothing changes. Both changed branches re-apply the container to the
        /// column through NLX.
        /// </summary>
        public void ruU(rbJ.jbo container) {
            CbH.YbU column = ((CbH.YbU)(container.xYQN()));
            if (container.IjrT()) {
                container.qjro().Tj7j = Quaratia.Platform.ToolBoxLayoutState.DockedExpanded;
                column.NLX(container, container.hjrP(), true);
            }
            else if ((jHD.Count(column.IYjl, r => r.Hc0a()) >= 2)) {
                container.qjro().Tj7j = Quaratia.Platform.ToolBoxLayoutState.DockedCollapsed;
                column.NLX(container, container.hjrP(), true);
            }
        }
        
        /// <summary>
        /// Creates the shared indicator on first use. It is hidden, resized and re-shown only when
        /// it is not visible or the bounds differ from the last shown ones, so repeated calls with
        /// the same bounds do nothing.
        /// </summary>
        public static void kuQ(DrxM.prxs bounds, Quaratia.Platform.DockStyle dock) {
            if ((Je1.dropIndicator == null)) {
                Je1.dropIndicator = new uxE.IxT();
            }
            if ((Je1.dropIndicator.Pj1E().Visible == false) || (bounds != Je1.dropIndicatorBounds)) {
                Je1.dropIndicator.Hide();
                Je1.dropIndicator.Size = bounds.Size;
                Je1.dropIndicator.wj1u(dock);
                Je1.dropIndicator.Visible = true;
                Je1.dropIndicator.Show(bounds.Location);
                Je1.dropIndicatorBounds = bounds;
            }
        }
        
        public readonly iNB.iN0 Ru8;
        
        /// <summary>
        /// Marks each item's toolbox visible and shows it in this layout without activating it.
        /// After the loop, HOLI is called on the xjrS of the layout's container.
        /// </summary>
        private void ShowRightToolboxes(QbG.Wbq layout) {
            foreach (QbG.Wbq.gZG item in layout.Lj72) {
                this.toolboxes[item.WOLV()].Visible = true;
                this.ShowToolbox(this.UuS(item.WOLV()), layout, false);
            }
            layout.CjjM().xjrS().HOLI();
        }
        
        private void ShowLeftToolboxes(QbG.Wbq layout) {
            foreach (QbG.Wbq.gZG item in layout.Lj72) {
                this.toolboxes[item.WOLV()].Visible = true;
                this.ShowToolbox(this.UuS(item.WOLV()), layout, false);
            }
            layout.CjjM().xjrS().HOLI();
        }
        
        /// <summary>
        /// Unlike the toggle helpers, this shows only the items whose Visible is already set and
        /// leaves each toolbox's own Visible flag unchanged.
        /// </summary>
        private void RestoreToolboxes(QbG.Wbq layout) {
            foreach (QbG.Wbq.gZG item in jHD.G2Em(layout.Lj72, ti => ti.Visible)) {
                this.ShowToolbox(this.UuS(item.WOLV()), layout, false);
            }
        }
    }
}
