/*
 * Builds and manages a docked toolbox layout. The constructor loads the layout entries into E4Y,
 * registers the toolboxes and fills dockPanel with left columns, a centre cell for the client area
 * and right columns. J4k builds those columns. Showing, hiding, toggling, floating and
 * drag-to-dock (G41, V4K, L43) then change the containers and their entries. Work that changes the
 * layout runs inside the A4W guard, and c4B defers the save while suspended. E4Y is added to,
 * removed from and copied for saving under one static lock shared by every instance.
 */
namespace cd9
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Quaratia.Platform;
    using Quaratia.RP.Pages.Common;

    public partial class ydE : dXZ.QX4
    {
        /// <summary>
        /// Handlers are held in a WeakEvent. They are raised through RaiseCommandKeyPressed
        /// whenever the client's own CommandKeyPressed fires, as wired at the end of the
        /// constructor.
        /// </summary>
        public event EventHandler<Cvq.gv7> CommandKeyPressed
        {
            add
            {
                this.commandKeyPressedHandlers.Add(value, true);
            }
            remove
            {
                this.commandKeyPressedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Setup order matters: the client, then the layout, then the toolboxes, then the dock
        /// cells, and only then the event hooks.
        /// </summary>
        public ydE(global::MelsaVan.Models.Grid.GridTrackSizeList initMainForm, hdw.Xdn initClient)
        {
            this.toolboxes = new Dictionary<string, v7S.s7M>();
            this.commandKeyPressedHandlers = new global::Events.WeakEvent<Cvq.gv7>();
            // Set first: the setter fills the client field, which AddToolbox hands to each box and
            // which supplies the centre cell below.
            this.Client = initClient;
            iHx.QHs clientExtension = new iHx.QHs();
            clientExtension.NgB(initClient);
            this.Client.hCAt().Add(clientExtension);
            // Must come before CreateToolboxes, because AddToolbox reads E4Y through p4q to set
            // each box's starting visibility.
            this.E4Y = ToolboxLayoutInfo.Load();
            this.CreateToolboxes();
            this.d4j = new sHK.ReferencePlus { Client = initClient };
            P7k.o7N node = new P7k.o7N { Client = initClient };
            this.dockPanel = new q71.J75();
            // All cell additions run inside the panel's update scope. The finally block disposes
            // the scope even if an add throws.
            IDisposable disposableCore = this.dockPanel.BeginUpdateScope(true);
            try
            {
                // J4k returns a SortedDictionary, so left columns are added in ascending Column
                // order. Only visible left-docked entries take part.
                foreach (KeyValuePair<int, ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>> left in this.J4k(Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Dock == DockStyle.Left && l.Visible)))
                {
                    this.dockPanel.AddCell(left.Value.Item2, left.Value.Item1, DockStyle.Left);
                }
                // The client area takes the centre cell between the left and right columns, with a
                // proportional track.
                this.dockPanel.AddCell(global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1.0, 100.0, double.MaxValue), this.client.Ixc(), DockStyle.Left);
                // Right-docked visible entries go through J4k as well, but the result passes
                // through JT4o before the cells are added.
                foreach (KeyValuePair<int, ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>> right in Wgh.zgc.JT4o<KeyValuePair<int, ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>>>(this.J4k(Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Dock == DockStyle.Right && l.Visible))))
                {
                    this.dockPanel.AddCell(right.Value.Item2, right.Value.Item1, DockStyle.Right);
                }
            }
            finally
            {
                if (!ReferenceEquals(disposableCore, null))
                {
                    disposableCore.Dispose();
                }
            }
            // The d4j control, the node and the dock panel are added to the main form in this
            // order.
            initMainForm.AddControls(new GnV.JnP[] { this.d4j, node, this.dockPanel });
            ((EO3.kOV) this.Client.RCAD()).CommandKeyPressed += new EventHandler<Cvq.gv7>(this.OnCommandKeyPressed);
            ((EO3.kOV) this.Client.RCAD()).BeforeClosed += new EventHandler(this.OnBeforeClosed);
            // The two toggle commands are hooked to OnToggleLeftToolboxes and
            // OnToggleRightToolboxes.
            this.Client.DCA6().ToggleLeftToolboxes.Info.uW9Q(new EventHandler(this.OnToggleLeftToolboxes));
            this.Client.DCA6().ToggleRightToolboxes.Info.uW9Q(new EventHandler(this.OnToggleRightToolboxes));
        }

        /// <summary>
        /// Returns the static syncLock, so every instance locks on the same object.
        /// </summary>
        private static object SyncRoot
        {
            get
            {
                return syncLock;
            }
        }

        /// <summary>
        /// Getter for the suspended flag, read by c4B and passed to the A4W guard.
        /// </summary>
        [SpecialName]
        public bool m4F()
        {
            return this.suspended;
        }

        [SpecialName]
        public void E4V(bool value)
        {
            if (this.suspended != value)
            {
                this.suspended = value;
                if (!this.suspended && this.saveRequested)
                {
                    this.c4B();
                }
            }
        }

        /// <summary>
        /// Builds a disposable guard from SetSuspended and the current flag. Every layout-changing
        /// method here takes it first and disposes it in a finally block.
        /// </summary>
        public IDisposable A4W()
        {
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetSuspended), this.m4F());
        }

        /// <summary>
        /// Works as a toggle. If PTqx reports true for the visible right-docked entries, each one's
        /// container is closed with Close(true). Otherwise every right-docked entry is restored
        /// through RestoreRightToolboxes.
        /// </summary>
        private void OnToggleRightToolboxes(object sender, EventArgs e)
        {
            IDisposable disposableCore = this.A4W();
            try
            {
                IEnumerable<ToolboxLayoutInfo> openInfos = Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Dock == DockStyle.Right && l.Visible);
                if (Wgh.zgc.PTqx<ToolboxLayoutInfo>(openInfos))
                {
                    Wgh.zgc.IT4E<ToolboxLayoutInfo>(openInfos, delegate (ToolboxLayoutInfo l) {
                        v7X.A7p container = l.Owner;
                        if (container != null)
                        {
                            // Entries without an Owner have no open container, so they are
                            // skipped.
                            container.Close(true);
                        }
                    });
                }
                else
                {
                    Wgh.zgc.IT4E<ToolboxLayoutInfo>(Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Dock == DockStyle.Right), new Action<ToolboxLayoutInfo>(this.RestoreRightToolboxes));
                }
            }
            finally
            {
                if (!ReferenceEquals(disposableCore, null))
                {
                    disposableCore.Dispose();
                }
            }
        }

        /// <summary>
        /// Same toggle as OnToggleRightToolboxes, applied to left-docked entries.
        /// </summary>
        private void OnToggleLeftToolboxes(object sender, EventArgs e)
        {
            IDisposable disposableCore = this.A4W();
            try
            {
                IEnumerable<ToolboxLayoutInfo> openInfos = Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Dock == DockStyle.Left && l.Visible);
                if (Wgh.zgc.PTqx<ToolboxLayoutInfo>(openInfos))
                {
                    Wgh.zgc.IT4E<ToolboxLayoutInfo>(openInfos, delegate (ToolboxLayoutInfo l) {
                        v7X.A7p container = l.Owner;
                        if (container != null)
                        {
                            container.Close(true);
                        }
                    });
                }
                else
                {
                    Wgh.zgc.IT4E<ToolboxLayoutInfo>(Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Dock == DockStyle.Left), new Action<ToolboxLayoutInfo>(this.RestoreLeftToolboxes));
                }
            }
            finally
            {
                if (!ReferenceEquals(disposableCore, null))
                {
                    disposableCore.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs c4B when the client is about to close. If suspension is on at that moment, this
        /// only sets saveRequested.
        /// </summary>
        private void OnBeforeClosed(object sender, EventArgs e)
        {
            this.c4B();
        }

        public void U4x()
        {
            foreach (ToolboxLayoutInfo info in this.E4Y)
            {
                foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo tab in info.Tabs)
                {
                }
            }
        }

        /// <summary>
        /// Calls Invalidate(true, false) on every registered toolbox.
        /// </summary>
        public void i4a()
        {
            foreach (v7S.s7M box in this.toolboxes.Values)
            {
                box.Invalidate(true, false);
            }
        }

        /// <summary>The library pane, found by its type (the panes are keyed by their own keys).</summary>
        [SpecialName]
        public H72.E79 I4f() => 
            System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<H72.E79>(this.toolboxes.Values));

        /// <summary>
        /// Each toolbox is registered under its own key (UCMM, the key the layout entries and V4g
        /// callers use), and its starting visibility comes from the saved layout. A key with no
        /// layout entry starts hidden.
        /// </summary>
        private void CreateToolboxes()
        {
            this.AddToolbox(new M7E.J7h());
            this.AddToolbox(new H72.E79());
            this.AddToolbox(new C7o.i7Y());
            this.AddToolbox(new A7P.H7l());
            this.AddToolbox(new y74.H7L());
            this.AddToolbox(new d7b.s7R());
            this.AddToolbox(new T7F.R7J());
        }

        /// <summary>
        /// Visible is set before Client, because the Client setter seeds the pane's setting from it.
        /// </summary>
        private void AddToolbox(v7S.s7M box)
        {
            // UCMM gives the dictionary key. A second box with the same key makes Dictionary.Add
            // throw ArgumentException.
            string key = box.UCMM();
            box.Visible = this.p4q(key);
            box.Client = this.client;
            this.toolboxes.Add(key, box);
        }

        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for a key that was never registered.
        /// </summary>
        public v7S.s7M V4g(string boxKey) => 
            this.toolboxes[boxKey];

        /// <summary>
        /// Returns false when no layout entry holds the key. Otherwise the entry decides through
        /// IsVisible.
        /// </summary>
        public bool p4q(string toolboxKey)
        {
            ToolboxLayoutInfo info = Wgh.zgc.dTqq<ToolboxLayoutInfo>(this.E4Y, l => l.Contains(toolboxKey));
            if (info == null)
            {
                return false;
            }
            return info.IsVisible(toolboxKey);
        }

        /// <summary>
        /// Opens a floating window for each layout entry that passes IsFloating and Visible, placing it at
        /// the entry's stored bounds with offset LWMP.
        /// </summary>
        public void A4P()
        {
            // Uses the entries as they stand in E4Y. The panes are opened unactivated, with the
            // bool argument false.
            foreach (ToolboxLayoutInfo info in Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.IsFloating && l.Visible))
            {
                v7X.A7p container = new v7X.A7p(this, info);
                this.client.iCve(container, info.Bounds, false, global::Geometry.Vector2D.Zero);
            }
        }

        /// <summary>
        /// Resets to the default layout. It closes every open container, replaces E4Y with the
        /// result of Default, and then reopens the visible tabs of each open entry. The copy taken
        /// with ITqD keeps the closing loop off the list that Close may change.
        /// </summary>
        public void PCv0()
        {
            IDisposable disposableCore = this.A4W();
            try
            {
                // On Mac hosts the pWFJ setting is left untouched. The other two settings are set
                // on every platform.
                if (!AppRuntime.AppHost.IsMac)
                {
                    this.client.DCA6().pWFJ().Info.Value = true;
                }
                this.client.DCA6().oWFm().Info.Value = true;
                uxCs.jxTz.CWFx().Info.Value = false;
                Wgh.zgc.ITqD<ToolboxLayoutInfo>(Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Visible)).ForEach(delegate (ToolboxLayoutInfo info) {
                    v7X.A7p container = info.Owner;
                    if (container != null)
                    {
                        container.Close(false);
                    }
                });
                // Default() replaces the list object itself, so anyone still holding the old E4Y
                // reference keeps the old entries.
                this.E4Y = ToolboxLayoutInfo.Default();
                Wgh.zgc.IT4E<ToolboxLayoutInfo>(Wgh.zgc.bTuF<ToolboxLayoutInfo>(this.E4Y, l => l.Visible), new Action<ToolboxLayoutInfo>(this.RestoreVisibleToolboxes));
            }
            finally
            {
                if (!ReferenceEquals(disposableCore, null))
                {
                    disposableCore.Dispose();
                }
            }
        }

        /// <summary>
        /// Groups entries into one vertical table per Column. The result is keyed by column and
        /// sorted ascending. A column's fixed width comes from the first entry met in that column;
        /// later entries in the same column do not change it.
        /// </summary>
        public SortedDictionary<int, ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>> J4k(IEnumerable<ToolboxLayoutInfo> infos)
        {
            SortedDictionary<int, ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>> columns = new SortedDictionary<int, ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>>();
            foreach (ToolboxLayoutInfo info in infos)
            {
                int column = info.Column;
                ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize> entry;
                if (!columns.TryGetValue(column, out entry))
                {
                    entry = new ValueTuple<w7g.t7U, global::MelsaVan.Models.Grid.GridTrackSize>(new w7g.t7U(), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(info.Width, norratra.HtN.Current.ovnO()));
                    columns[column] = entry;
                }
                int row = info.Row;
                // The search starts at 1, so an empty table gets its first cell at 1. Each child
                // whose Row is not greater than the new row pushes the index past it. The first
                // child with a greater Row stops the search. Example: children with rows 0 (index
                // 1) and 2 (index 2) and a new row of 1 give index 2, so the new cell lands
                // between them.
                int index = 1;
                w7g.t7U table = entry.Item1;
                foreach (GnV.JnP child in table.Vou())
                {
                    int childIndex = fnN.xn3.AsF1<int>(child, table.Nom());
                    if (row < ((v7X.A7p) child).Ptwn().Row)
                    {
                        index = childIndex;
                        break;
                    }
                    index = childIndex + 1;
                }
                v7X.A7p container = new v7X.A7p(this, info);
                table.InsertCell(index, container.atwp(), container, DockStyle.None);
            }
            return columns;
        }

        /// <summary>
        /// Completes a drag. With no drop target it returns false and leaves the container as it
        /// is. Otherwise it closes the container's tool window and lets the target take the
        /// container through MCM6, whose result it returns. It also hides the indicator and clears
        /// the target.
        /// </summary>
        public bool L43(v7X.A7p container)
        {
            if (this.DropTarget == null)
            {
                return false;
            }
            container.Utwc().CloseWindow();
            bool docked = this.DropTarget.MCM6(container);
            qq4.OqL indicator = dropIndicator;
            if (indicator != null)
            {
                indicator.Hide();
            }
            // Clearing through the property calls GCMU(null) on the target that was just used.
            this.DropTarget = null;
            return docked;
        }

        private fHp.KHW DropTarget
        {
            get
            {
                return this.dropTarget;
            }
            // On a real change, the outgoing target is cleared with GCMU(null) before the field is
            // replaced. Setting the same target again does nothing, and a new target gets no call
            // here.
            set
            {
                if (!ReferenceEquals(this.dropTarget, value))
                {
                    if (this.dropTarget != null)
                    {
                        this.dropTarget.GCMU(null);
                    }
                    this.dropTarget = value;
                }
            }
        }

        /// <summary>
        /// Called while a container is dragged. The window drops to 0.4 opacity over a valid target
        /// and goes back to 0.8 elsewhere. The shared indicator follows the target's bounds and
        /// dock side, or is hidden.
        /// </summary>
        public void G41(v7X.A7p container, global::Geometry.Vector2D location)
        {
            this.DropTarget = this.V4K(container, location);
            Prototyping.Windows.IToolWindow window = container.Utwc();
            if (window != null)
            {
                window.SetOpacity(this.DropTarget != null ? 0.4 : 0.8);
            }
            if (this.DropTarget != null)
            {
                ValueTuple<gxqi.Qxqy, DockStyle> target = this.DropTarget.uCMs().OC2Z();
                M4D(target.Item1, target.Item2);
            }
            else
            {
                qq4.OqL indicator = dropIndicator;
                if (indicator != null)
                {
                    indicator.Hide();
                }
            }
        }

        /// <summary>
        /// Other tool windows are checked first, in the order oIr returns them. The dragged
        /// container's own window and windows without CanDropAndSnap are skipped. The first window
        /// whose screen Rect contains the point answers. The dock panel is checked only after that,
        /// in its own client coordinates. Null means no target.
        /// </summary>
        public fHp.KHW V4K(v7X.A7p currentContainer, global::Geometry.Vector2D location)
        {
            foreach (Prototyping.Windows.IToolWindow window in Wgh.zgc.bTuF<Prototyping.Windows.IToolWindow>(this.client.sx1().oIr(), w => !ReferenceEquals(w, currentContainer.Utwc()) && w.CanDropAndSnap))
            {
                gxqi.Qxqy windowBounds = window.Rect;
                if (windowBounds.Contains(location))
                {
                    return window.ToolboxContainer.FCM4(window.ToolboxContainer.PointFromScreen(location));
                }
            }
            global::Geometry.Vector2D panelLocation = this.dockPanel.PointFromScreen(location);
            gxqi.Qxqy panelBounds = this.dockPanel.ClientRectangle;
            if (panelBounds.Contains(panelLocation))
            {
                return this.dockPanel.FCM4(panelLocation);
            }
            return null;
        }

        /// <summary>
        /// Turns the container's entry into a floating one. Dock None keeps it out of the left and
        /// right filters, Column and Row are set to -1, and the window opens at the given location
        /// and size with the drag offset.
        /// </summary>
        public void G4Q(v7X.A7p container, global::Geometry.Vector2D location, global::Geometry.Vector2D offset, global::Quaratia.SizeD size)
        {
            container.Ptwn().State = ToolBoxLayoutState.FloatingWindow;
            container.Ptwn().Dock = DockStyle.None;
            container.Ptwn().Column = -1;
            container.Ptwn().Row = -1;
            this.client.iCve(container, new gxqi.Qxqy(location, size), true, offset);
        }

        /// <summary>
        /// Disposes each toolbox that Ls7z rejects and then the client area.
        /// </summary>
        public void B4G()
        {
            using (IEnumerator<v7S.s7M> enumerator = Wgh.zgc.aTu2<v7S.s7M>(this.toolboxes.Values, box => box.Ls7z()).GetEnumerator())
            {
                while (true)
                {
                    if (!enumerator.MoveNext())
                    {
                        break;
                    }
                    enumerator.Current.Dispose();
                }
            }
            // The client area is disposed after the toolbox loop finishes.
            this.client.Ixc().Dispose();
        }

        private void RaiseCommandKeyPressed(Cvq.gv7 e)
        {
            this.commandKeyPressedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Returns DockedExpanded for any toolbox, whatever its layout entry says.
        /// </summary>
        public ToolBoxLayoutState yCvr(AXq.IX7 toolbox)
        {
            return ToolBoxLayoutState.DockedExpanded;
        }

        /// <summary>
        /// The toolbox must be a v7S.s7M, or the cast throws. Its key must belong to some layout
        /// entry, because ShowToolbox reads info without a null check.
        /// </summary>
        public void oCvv(AXq.IX7 toolbox, bool activate = false)
        {
            v7S.s7M box = (v7S.s7M) toolbox;
            ToolboxLayoutInfo info = Wgh.zgc.dTqq<ToolboxLayoutInfo>(this.E4Y, l => l.Contains(box.UCMM()));
            this.ShowToolbox(box, info, true);
        }

        /// <summary>
        /// Passes the toolbox's UCMM key to D4l.
        /// </summary>
        public bool d4I(AXq.IX7 toolbox)
        {
            return this.D4l(toolbox.UCMM());
        }

        public bool D4l(string toolboxKey)
        {
            ToolboxLayoutInfo info = Wgh.zgc.dTqq<ToolboxLayoutInfo>(this.E4Y, l => l.Contains(toolboxKey));
            if (info == null)
            {
                return false;
            }
            // True only when this key is the entry's PageName value, not merely one of its tabs.
            return info.PageName == toolboxKey;
        }

        /// <summary>
        /// An entry that already has an open container just receives the toolbox there, through
        /// wtw0. Otherwise the toolbox is marked visible in the entry and a new container is either
        /// floated at Bounds or docked.
        /// </summary>
        private void ShowToolbox(v7S.s7M toolbox, ToolboxLayoutInfo info, bool select)
        {
            IDisposable disposableCore = this.A4W();
            try
            {
                if (info.Owner != null)
                {
                    info.Owner.wtw0(toolbox, select);
                    return;
                }
                info.SetVisibility(toolbox, true);
                v7X.A7p container = new v7X.A7p(this, info);
                if (info.IsFloating)
                {
                    this.client.iCve(container, info.Bounds, false, global::Geometry.Vector2D.Zero);
                    return;
                }
                info.State = ToolBoxLayoutState.DockedExpanded;
                w7g.t7U table;
                // Any Dock other than Left, None included, takes the right-side branch. A right
                // table is picked with STqQ and a left one with dTqq, among tables whose Tttq() is
                // at least the entry's Column.
                if (info.Dock != DockStyle.Left)
                {
                    table = Wgh.zgc.STqQ<w7g.t7U>(Wgh.zgc.ATu5<w7g.t7U>(this.dockPanel.Vou()), t => t.Ptta() == DockStyle.Right && t.Tttq() >= info.Column);
                }
                else
                {
                    table = Wgh.zgc.dTqq<w7g.t7U>(Wgh.zgc.ATu5<w7g.t7U>(this.dockPanel.Vou()), t => t.Ptta() == DockStyle.Left && t.Tttq() >= info.Column);
                }
                // No matching table means the container is placed next to the client area. A table
                // with exactly this column takes the container as a cell. Otherwise the container
                // goes next to the found table. Example: left tables at columns 0 and 2 and an
                // entry in column 1 means table 2 passes the filter but does not match, so yttK
                // places the container beside it.
                if (table == null)
                {
                    this.dockPanel.yttK(container, this.client.Ixc(), info.Dock == DockStyle.Left);
                }
                else if (table.Tttq() == info.Column)
                {
                    table.UttJ(container);
                }
                else
                {
                    this.dockPanel.yttK(container, table, info.Dock == DockStyle.Right);
                }
            }
            finally
            {
                if (!ReferenceEquals(disposableCore, null))
                {
                    disposableCore.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs under the A4W guard. The key must be held by some entry, because info is read
        /// without a null check. An entry with no open container is left alone.
        /// </summary>
        public void JCvA(AXq.IX7 toolbox)
        {
            IDisposable disposableCore = this.A4W();
            try
            {
                v7S.s7M box = (v7S.s7M) toolbox;
                ToolboxLayoutInfo info = Wgh.zgc.dTqq<ToolboxLayoutInfo>(this.E4Y, l => l.Contains(box.UCMM()));
                if (info.Owner != null)
                {
                    info.Owner.VtwW(box, true, null);
                }
            }
            finally
            {
                if (!ReferenceEquals(disposableCore, null))
                {
                    disposableCore.Dispose();
                }
            }
        }

        public Ppf.opO Client
        {
            get
            {
                return this.client;
            }
            // The cast throws InvalidCastException for any Ppf.opO that is not an hdw.Xdn.
            set
            {
                this.client = (hdw.Xdn) value;
            }
        }

        private void OnCommandKeyPressed(object sender, Cvq.gv7 e)
        {
            this.RaiseCommandKeyPressed(e);
        }

        /// <summary>
        /// Looks the box up by key through V4g, which throws for an unknown key, and shows it
        /// without activation.
        /// </summary>
        public void oCvv(string boxKey)
        {
            this.oCvv((AXq.IX7) this.V4g(boxKey), false);
        }

        /// <summary>
        /// The container's Parent must be a w7g.t7U. When otw6() is true the container is expanded.
        /// Otherwise it is collapsed only if at least two rows of the table pass XWjb; with fewer,
        /// the method returns before Goy and nothing changes.
        /// </summary>
        public void j4b(v7X.A7p container)
        {
            w7g.t7U table = (w7g.t7U) container.Parent;
            if (container.otw6())
            {
                container.Ptwn().State = ToolBoxLayoutState.DockedExpanded;
            }
            else
            {
                if (Wgh.zgc.Count<e0V.k0l<GnV.JnP>.zxCr>(table.gshb, new YgM.igb<e0V.k0l<GnV.JnP>.zxCr, bool>(r => r.XWjb())) < 2)
                {
                    return;
                }
                container.Ptwn().State = ToolBoxLayoutState.DockedCollapsed;
            }
            table.Goy(container, container.atwp(), true);
        }

        /// <summary>
        /// The indicator is one static instance shared by every instance of this class, created on
        /// first use. If it is already visible at equal bounds the call returns early. Otherwise it
        /// is hidden, resized, given the dock side, shown at the bounds' location, and the bounds
        /// are recorded.
        /// </summary>
        public static void M4D(gxqi.Qxqy bounds, DockStyle dock)
        {
            if (dropIndicator == null)
            {
                dropIndicator = new qq4.OqL();
            }
            if (dropIndicator.wtqC().Visible && bounds == dropIndicatorBounds)
            {
                return;
            }
            dropIndicator.Hide();
            dropIndicator.Size = bounds.Size;
            dropIndicator.Ktq7(dock);
            dropIndicator.Visible = true;
            dropIndicator.Show(bounds.Location);
            dropIndicatorBounds = bounds;
        }

        /// <summary>
        /// While suspended, this only sets saveRequested, which E4V acts on later. Otherwise E4Y is
        /// copied through ITqD under the static lock, and the list is handed to pdN.Yd3.nmw after
        /// the lock is released.
        /// </summary>
        public void c4B()
        {
            if (this.m4F())
            {
                this.saveRequested = true;
            }
            else
            {
                List<ToolboxLayoutInfo> layout;
                object lockObject = SyncRoot;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lockObject, ref lockTaken);
                    layout = Wgh.zgc.ITqD<ToolboxLayoutInfo>(this.E4Y);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
                pdN.Yd3.nmw(layout);
            }
        }

        /// <summary>
        /// Removes the entry under the same static lock that c4B holds while copying E4Y.
        /// </summary>
        public void J4J(ToolboxLayoutInfo info)
        {
            object lockObject = SyncRoot;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                this.E4Y.Remove(info);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        /// <summary>
        /// Adds the entry under the same static lock that c4B holds while copying E4Y.
        /// </summary>
        public void w4u(ToolboxLayoutInfo info)
        {
            object lockObject = SyncRoot;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                this.E4Y.Add(info);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
        }

        /// <summary>
        /// Adapts E4V to the Callback&lt;bool&gt; that the A4W guard needs.
        /// </summary>
        private void SetSuspended(bool value)
        {
            this.E4V(value);
        }

        /// <summary>
        /// Marks every tab's toolbox visible and shows it in the entry, then calls xyoR on the
        /// entry's Owner. Each tab key must be registered in toolboxes.
        /// </summary>
        private void RestoreRightToolboxes(ToolboxLayoutInfo info)
        {
            foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo tab in info.Tabs)
            {
                this.toolboxes[tab.Key].Visible = true;
                this.ShowToolbox(this.V4g(tab.Key), info, false);
            }
            info.Owner.ttwb().xyoR();
        }

        /// <summary>
        /// Same steps as RestoreRightToolboxes, used by the left toggle.
        /// </summary>
        private void RestoreLeftToolboxes(ToolboxLayoutInfo info)
        {
            foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo tab in info.Tabs)
            {
                this.toolboxes[tab.Key].Visible = true;
                this.ShowToolbox(this.V4g(tab.Key), info, false);
            }
            info.Owner.ttwb().xyoR();
        }

        /// <summary>
        /// Unlike the toggle restores, only tabs already marked Visible are shown, and the
        /// toolbox's Visible property is not set here.
        /// </summary>
        private void RestoreVisibleToolboxes(ToolboxLayoutInfo info)
        {
            foreach (ToolboxLayoutInfo.ToolboxTabLayoutInfo tab in Wgh.zgc.bTuF<ToolboxLayoutInfo.ToolboxTabLayoutInfo>(info.Tabs, ti => ti.Visible))
            {
                this.ShowToolbox(this.V4g(tab.Key), info, false);
            }
        }

        /// <summary>
        /// Static, so the lock is shared across all instances.
        /// </summary>
        private static readonly object syncLock = new object();
        private static qq4.OqL dropIndicator;
        /// <summary>
        /// Bounds the indicator was last shown at, compared in M4D to skip a redraw.
        /// </summary>
        private static gxqi.Qxqy dropIndicatorBounds;
        /// <summary>
        /// Toolboxes keyed by their UCMM value, filled once by CreateToolboxes.
        /// </summary>
        private readonly Dictionary<string, v7S.s7M> toolboxes;
        public List<ToolboxLayoutInfo> E4Y;
        private bool suspended;
        /// <summary>
        /// Set by c4B while suspended and checked by E4V when suspension ends.
        /// </summary>
        private bool saveRequested;
        private readonly q71.J75 dockPanel;
        private readonly global::Events.WeakEvent<Cvq.gv7> commandKeyPressedHandlers;
        private hdw.Xdn client;
        private fHp.KHW dropTarget;
        public readonly sHK.ReferencePlus d4j;
    }
}
