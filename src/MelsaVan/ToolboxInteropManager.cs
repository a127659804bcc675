/*
 * Manages the application's toolbox windows: it builds the toolbox instances and the docked layout
 * around the canvas from saved window infos, and keeps the ToolboxWindowInfos list as the model
 * that opening, hiding, floating, docking and toggling read and update. Dragging a window flows
 * through DragOver, which tracks the current drop target and shows a shared drop indicator, and
 * then CompleteDrop, which hands the window to that target. Layout changes run inside
 * SuspendLayoutSaving, so SaveLayout requests made meanwhile are deferred and written once
 * suspension ends; the layout is also saved before exit. Hotkey presses from the command manager
 * are re-emitted through its own CommandKeyPressed event.
 */
using Quaratia.Client;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaVan
{
    public class ToolboxInteropManager : IToolboxInteropManager
    {
        /// <summary>
        /// Static, so every instance shares it; it guards the add, remove and snapshot operations
        /// on ToolboxWindowInfos.
        /// </summary>
        private static readonly object LockObject = new object();
        /// <summary>
        /// One drop indicator window shared by all instances, created lazily by ShowDropIndicator
        /// and reused on every drag.
        /// </summary>
        private static DropIndicatorWindow _dropIndicator;
        /// <summary>
        /// Bounds the indicator was last shown at, compared in ShowDropIndicator to skip redundant
        /// re-showing.
        /// </summary>
        private static AxShellRect _dropIndicatorBounds;

        private readonly ToolboxDockPanel _dockPanel;
        /// <summary>
        /// Persisted description of every toolbox window (dock side, column, row, state, contained
        /// toolboxes); replaced wholesale by ResetLayout.
        /// </summary>
        public List<ToolboxWindowInfo> ToolboxWindowInfos;
        private bool _isLayoutSuspended;
        /// <summary>
        /// Set when SaveLayout is called during suspension so the save runs once IsLayoutSuspended
        /// goes back to false.
        /// </summary>
        private bool _layoutSavePending;
        /// <summary>
        /// Toolbox instances keyed by their string-table key, filled once by CreateToolboxes.
        /// </summary>
        private readonly Dictionary<string, ToolboxType> _toolboxes;
        private readonly Signal<CommandKeyPressedEventArgs> _commandKeyPressed;
        private ApplicationClient _client;
        public readonly MainToolbar Toolbar;
        /// <summary>
        /// Target under the pointer during a drag; set only through the CurrentDropTarget property
        /// so the old target's preview is cleared.
        /// </summary>
        private DropTarget _currentDropTarget;

        public ToolboxInteropManager(IMainLayout mainLayout, ApplicationClient client)
        {
            _toolboxes = new Dictionary<string, ToolboxType>();
            _commandKeyPressed = new Signal<CommandKeyPressedEventArgs>();
            // Set first because the command handler, CreateToolboxes and the canvas stack lookup
            // below all read _client.
            Client = client;
            var commandHandler = new ToolboxCommandHandler();
            commandHandler.Attach(client);
            Client.GetCommandHandlers().Add(commandHandler);
            // Window infos must be loaded before CreateToolboxes, which derives each toolbox's
            // Visible flag from them.
            ToolboxWindowInfos = ToolboxWindowInfo.LoadFromSettings();
            CreateToolboxes();

            var toolbar = new MainToolbar();
            toolbar.Client = client;
            Toolbar = toolbar;
            var secondaryToolbar = new SecondaryToolbar();
            secondaryToolbar.Client = client;

            _dockPanel = new ToolboxDockPanel();
            // Stacks are added inside one update scope so the panel lays out once rather than
            // after every AddStack.
            using (_dockPanel.BeginUpdate(true))
            {
                // Left-hand columns come out of the SortedDictionary in ascending column order and
                // are added in that order before the canvas.
                foreach (var column in GetStackedToolboxWindows(ToolboxWindowInfos.Where(l => l.DockStyle == DockStyle.Left && l.IsOpen())))
                {
                    _dockPanel.AddStack(column.Value.Item2, column.Value.Item1, DockStyle.Left);
                }
                // The canvas stack sits between the left and right columns and takes the remaining
                // space proportionally.
                _dockPanel.AddStack(DockLength.Proportional(1d, 100d, double.MaxValue), _client.GetCanvasStack(), DockStyle.Left);
                // Right-hand columns are added in descending column order, after the canvas.
                foreach (var column in GetStackedToolboxWindows(ToolboxWindowInfos.Where(l => l.DockStyle == DockStyle.Right && l.IsOpen())).Reverse())
                {
                    _dockPanel.AddStack(column.Value.Item2, column.Value.Item1, DockStyle.Right);
                }
            }

            mainLayout.SetChildren(new ILayoutElement[] { Toolbar, secondaryToolbar, _dockPanel });
            // Attaches the insert-menu callout to the toolbar's insert button, placed by the given
            // point offsets.
            new Callout(Toolbar.InsertButton.GetElement(), Callout.CalloutId.InsertMenu, new AxShellPoint(85d, 3d), new AxShellPoint(0d, 20d), CalloutPlacement.Default());

            ((HotkeyManager)Client.GetCommandManager()).CommandKeyPressed += OnHotkeyCommandKeyPressed;
            ((HotkeyManager)Client.GetCommandManager()).BeforeClosed += OnBeforeExit;

            // The toggle commands open or close every toolbox window on one side at once.
            Client.GetCommands().ToggleLeftToolboxes.Info.AddValueChanged(OnToggleLeftToolboxes);
            Client.GetCommands().ToggleRightToolboxes.Info.AddValueChanged(OnToggleRightToolboxes);
        }

        public IApplicationClient Client
        {
            get
            {
                return _client;
            }
            set
            {
                // The setter casts, so only an ApplicationClient can be assigned; any other
                // implementation throws InvalidCastException.
                _client = (ApplicationClient)value;
            }
        }

        public bool IsLayoutSuspended
        {
            get
            {
                return _isLayoutSuspended;
            }
            set
            {
                // Repeated assignment of the same value does nothing, so a pending save is not
                // flushed twice by redundant sets.
                if (_isLayoutSuspended == value)
                {
                    return;
                }
                _isLayoutSuspended = value;
                // Leaving suspension flushes a save that was requested while suspended.
                if (!_isLayoutSuspended && _layoutSavePending)
                {
                    SaveLayout();
                }
            }
        }

        public LibrariesToolbox LibrariesToolbox
        {
            get
            {
                // Indexes by the string-table key used in CreateToolboxes; throws
                // KeyNotFoundException if that key was never added.
                return (LibrariesToolbox)_toolboxes[StringTable.Get(7872)];
            }
        }

        private DropTarget CurrentDropTarget
        {
            get
            {
                return _currentDropTarget;
            }
            set
            {
                // Reassigning the same target is ignored, so its preview is not cleared while the
                // pointer stays over it.
                if (ReferenceEquals(_currentDropTarget, value))
                {
                    return;
                }
                if (_currentDropTarget != null)
                {
                    // The previous target's preview is removed before switching, so only the
                    // current target shows one.
                    _currentDropTarget.SetPreview(null);
                }
                _currentDropTarget = value;
            }
        }

        public IDisposable SuspendLayoutSaving()
        {
            // Hands ValueScope the setter and the current flag; callers wrap layout work in a
            // using block so SaveLayout calls inside it only mark a save as pending.
            return ValueScope.Enter(new ValueSetter<bool>(SetLayoutSuspended), IsLayoutSuspended);
        }

        private void SetLayoutSuspended(bool suspended)
        {
            IsLayoutSuspended = suspended;
        }

        public void SaveLayout()
        {
            if (IsLayoutSuspended)
            {
                // Deferred rather than dropped; the IsLayoutSuspended setter calls SaveLayout
                // again on release.
                _layoutSavePending = true;
                return;
            }
            List<ToolboxWindowInfo> infos;
            lock (LockObject)
            {
                // Copies the list under the lock and writes the copy outside it, so concurrent
                // adds or removes cannot change what is being saved.
                infos = ToolboxWindowInfos.ToList();
            }
            ClientSettings.SaveToolboxLayout(infos);
        }

        public void RemoveToolboxWindowInfo(ToolboxWindowInfo info)
        {
            lock (LockObject)
            {
                ToolboxWindowInfos.Remove(info);
            }
        }

        public void AddToolboxWindowInfo(ToolboxWindowInfo info)
        {
            lock (LockObject)
            {
                ToolboxWindowInfos.Add(info);
            }
        }

        public bool IsToolboxVisible(string toolboxKey)
        {
            // Uses the first window info that contains the key; a toolbox in no window counts as
            // not visible.
            ToolboxWindowInfo info = ToolboxWindowInfos.FirstOrDefault(l => l.ContainsToolbox(toolboxKey));
            if (info == null)
            {
                return false;
            }
            return info.IsToolboxVisible(toolboxKey);
        }

        private void OnToggleRightToolboxes(object sender, EventArgs e)
        {
            using (SuspendLayoutSaving())
            {
                // If any right-docked window is open, the toggle closes all of them; only when
                // none are open does it open every right-docked window info.
                var openWindows = ToolboxWindowInfos.Where(l => l.DockStyle == DockStyle.Right && l.IsOpen());
                if (openWindows.Any())
                {
                    // Windows are closed through their null-conditional reference, so an info
                    // reporting open but without a window is skipped.
                    openWindows.ForEach(l => l.GetWindow()?.Close(true));
                    return;
                }
                // Opens every right-docked info, not only those open before, through
                // OpenRightToolboxWindow.
                ToolboxWindowInfos.Where(l => l.DockStyle == DockStyle.Right).ForEach(OpenRightToolboxWindow);
            }
        }

        private void OnToggleLeftToolboxes(object sender, EventArgs e)
        {
            using (SuspendLayoutSaving())
            {
                // Same toggle rule as the right side: any open left window means close all,
                // otherwise open every left-docked window info.
                var openWindows = ToolboxWindowInfos.Where(l => l.DockStyle == DockStyle.Left && l.IsOpen());
                if (openWindows.Any())
                {
                    openWindows.ForEach(l => l.GetWindow()?.Close(true));
                    return;
                }
                ToolboxWindowInfos.Where(l => l.DockStyle == DockStyle.Left).ForEach(OpenLeftToolboxWindow);
            }
        }

        private void OnBeforeExit(object sender, EventArgs e)
        {
            SaveLayout();
        }

        public void VisitToolboxItems()
        {
            foreach (var info in ToolboxWindowInfos)
            {
                foreach (var item in info.Items)
                {
                }
            }
        }

        /// <summary>
        /// Closes every registered toolbox, created or not.
        /// </summary>
        public void CloseToolboxes()
        {
            foreach (var toolbox in _toolboxes.Values)
            {
                toolbox.Close(true, false);
            }
        }

        private void CreateToolboxes()
        {
            string pagesKey = StringTable.Get(7922);
            var pages = new PagesToolbox();
            // Each toolbox's initial visibility comes from whether a loaded window info contains
            // its key; the same key string is also the dictionary key.
            pages.Visible = IsToolboxVisible(StringTable.Get(7922));
            pages.Client = _client;
            // Dictionary.Add throws on a duplicate key, so each key is registered once per
            // manager.
            _toolboxes.Add(pagesKey, pages);

            string librariesKey = StringTable.Get(7872);
            var libraries = new LibrariesToolbox();
            libraries.Visible = IsToolboxVisible(StringTable.Get(7872));
            libraries.Client = _client;
            _toolboxes.Add(librariesKey, libraries);

            string outlineKey = StringTable.Get(7952);
            var outline = new OutlineToolbox();
            outline.Visible = IsToolboxVisible(StringTable.Get(7952));
            outline.Client = _client;
            _toolboxes.Add(outlineKey, outline);

            string mastersKey = StringTable.Get(8006);
            var masters = new MastersToolbox();
            masters.Visible = IsToolboxVisible(StringTable.Get(8006));
            masters.Client = _client;
            _toolboxes.Add(mastersKey, masters);

            string styleKey = StringTable.Get(8054);
            var style = new StyleToolbox();
            style.Visible = IsToolboxVisible(StringTable.Get(8054));
            style.Client = _client;
            _toolboxes.Add(styleKey, style);

            string interactionsKey = StringTable.Get(8084);
            var interactions = new InteractionsToolbox();
            interactions.Visible = IsToolboxVisible(StringTable.Get(8084));
            interactions.Client = _client;
            _toolboxes.Add(interactionsKey, interactions);

            string notesKey = StringTable.Get(8116);
            var notes = new NotesToolbox();
            notes.Visible = IsToolboxVisible(StringTable.Get(8116));
            notes.Client = _client;
            _toolboxes.Add(notesKey, notes);
        }

        public ToolboxType GetToolbox(string key)
        {
            // Throws KeyNotFoundException for a key not registered in CreateToolboxes.
            return _toolboxes[key];
        }

        public void ShowFloatingWindows()
        {
            // Recreates a window only for infos that are both floating and open, placing each at
            // its saved floating bounds.
            foreach (var info in ToolboxWindowInfos.Where(l => l.IsFloating() && l.IsOpen()))
            {
                var window = new ShellToolboxWindow(this, info);
                _client.ShowFloatingWindow(window, info.FloatingBounds, false, AxShellPoint.Zero);
            }
        }

        public void ResetLayout()
        {
            using (SuspendLayoutSaving())
            {
                // The toolbar is forced visible only outside compact mode; rulers are always shown
                // and presentation mode is always turned off.
                if (!UiSettings.IsCompactMode())
                {
                    _client.GetCommands().GetShowToolbarCommand().Info.Value = true;
                }
                _client.GetCommands().GetShowRulersCommand().Info.Value = true;
                ViewCommands.GetPresentationModeCommand().Info.Value = false;
                // Open windows are snapshotted with ToList before closing, then the list is
                // replaced by the defaults and the default open windows are shown.
                ToolboxWindowInfos.Where(l => l.IsOpen()).ToList().ForEach(info => info.GetWindow()?.Close(false));
                ToolboxWindowInfos = ToolboxWindowInfo.CreateDefaults();
                ToolboxWindowInfos.Where(l => l.IsOpen()).ForEach(OpenToolboxWindow);
            }
        }

        /// <summary>
        /// Groups window infos by Column into a SortedDictionary, so callers enumerate columns in
        /// ascending order; each column gets one stack whose width comes from the first info seen
        /// in that column.
        /// </summary>
        public SortedDictionary<int, (ToolboxStack, DockLength)> GetStackedToolboxWindows(IEnumerable<ToolboxWindowInfo> boxWindows)
        {
            var dictionary = new SortedDictionary<int, (ToolboxStack, DockLength)>();
            foreach (var item in boxWindows)
            {
                var column = item.Column;
                (ToolboxStack, DockLength) location;
                if (!dictionary.TryGetValue(column, out location))
                {
                    location = (new ToolboxStack(), DockLength.FromWidth(item.GetWidth(), UiScale.Current.GetScale()));
                    dictionary[column] = location;
                }

                var row = item.Row;
                // Finds where this row belongs among the stack's children. Example: children with
                // attached indices 1 and 2 holding rows 0 and 2, new row 1: after the first child
                // insertIndex becomes 2, then 1 < 2 stops the loop and the window goes in at index
                // 2, between them. An empty stack inserts at 1.
                int insertIndex = 1;
                var stack = location.Item1;
                foreach (var element in stack.GetChildren())
                {
                    int thisRow = AttachedProperties.GetValue<int>(element, stack.GetIndexProperty());
                    // The first child with a larger Row decides the position; equal rows go after
                    // the existing one.
                    if (row < ((ShellToolboxWindow)element).GetInfo().Row)
                    {
                        insertIndex = thisRow;
                        break;
                    }
                    insertIndex = thisRow + 1;
                }
                var window = new ShellToolboxWindow(this, item);
                stack.Insert(insertIndex, window.GetPreferredSize(), window, DockStyle.None);
            }
            return dictionary;
        }

        public bool CompleteDrop(ShellToolboxWindow window)
        {
            if (CurrentDropTarget == null)
            {
                return false;
            }
            // The floating window is closed before the target takes the window so the window is
            // free to be re-parented.
            window.GetFloatingWindow().CloseWindow();
            bool dropped = CurrentDropTarget.Drop(window);
            _dropIndicator?.Hide();
            // Clearing the target also clears its preview through the property setter.
            CurrentDropTarget = null;
            return dropped;
        }

        public void DragOver(ShellToolboxWindow window, AxShellPoint screenPoint)
        {
            CurrentDropTarget = FindDropTarget(window, screenPoint);
            var floatingWindow = window.GetFloatingWindow();
            if (floatingWindow != null)
            {
                // The dragged window becomes more transparent while over a valid target (0.4) and
                // less while over nothing (0.8).
                floatingWindow.SetOpacity(CurrentDropTarget != null ? 0.4 : 0.8);
            }
            if (CurrentDropTarget == null)
            {
                _dropIndicator?.Hide();
                return;
            }
            // The target supplies both where to draw the indicator and which side it marks.
            var (bounds, dockStyle) = CurrentDropTarget.GetIndicator().GetBoundsAndDock();
            ShowDropIndicator(bounds, dockStyle);
        }

        public DropTarget FindDropTarget(ShellToolboxWindow currentContainer, AxShellPoint screenPoint)
        {
            // Floating windows are checked before the dock panel, excluding the dragged window's
            // own floating window and windows that do not allow drop and snap.
            var candidates = _client.GetFloatingWindowManager().GetWindows()
                .Where(w => !ReferenceEquals(w, currentContainer.GetFloatingWindow()) && w.CanDropAndSnap);
            foreach (var floatingWindow in candidates)
            {
                AxShellRect rect = floatingWindow.Rect;
                // The first candidate whose screen rectangle contains the point wins; its
                // container converts the point to local coordinates to pick the target.
                if (rect.Contains(screenPoint))
                {
                    return floatingWindow.ToolboxContainer.GetDropTarget(floatingWindow.ToolboxContainer.PointFromScreen(screenPoint));
                }
            }
            var localPoint = _dockPanel.PointFromScreen(screenPoint);
            var bounds = _dockPanel.GetBounds();
            // Outside every candidate floating window and outside the dock panel there is no
            // target, so the drop indicator is hidden.
            if (!bounds.Contains(localPoint))
            {
                return null;
            }
            return _dockPanel.GetDropTarget(localPoint);
        }

        public void FloatWindow(ShellToolboxWindow window, AxShellPoint location, AxShellPoint offset, AxShellSize size)
        {
            // Marks the info as floating and clears its docked position, with Column and Row set
            // to -1 and DockStyle to None.
            window.GetInfo().State = ToolBoxLayoutState.FloatingWindow;
            window.GetInfo().DockStyle = DockStyle.None;
            window.GetInfo().Column = -1;
            window.GetInfo().Row = -1;
            _client.ShowFloatingWindow(window, new AxShellRect(location, size), true, offset);
        }

        public void DisposeToolboxes()
        {
            // Only toolboxes that have been created are disposed; the canvas stack is disposed
            // afterwards.
            foreach (var toolbox in _toolboxes.Values.Where(box => box.IsCreated()))
            {
                toolbox.Dispose();
            }
            _client.GetCanvasStack().Dispose();
        }

        public event EventHandler<CommandKeyPressedEventArgs> CommandKeyPressed
        {
            add
            {
                // Subscribers are stored in the Signal and invoked by OnCommandKeyPressed with
                // this manager as sender.
                _commandKeyPressed.Add(value, true);
            }
            remove
            {
                _commandKeyPressed.Remove(value);
            }
        }

        private void OnCommandKeyPressed(CommandKeyPressedEventArgs e)
        {
            _commandKeyPressed.Emit(this, e);
        }

        public ToolBoxLayoutState GetToolboxState(IToolboxIdentifier toolboxIdentifier)
        {
            return ToolBoxLayoutState.DockedExpanded;
        }

        public void ShowToolbox(IToolboxIdentifier toolboxIdentifier, bool activate = false)
        {
            var toolbox = (ToolboxType)toolboxIdentifier;
            // Looks up the first window info holding the toolbox's key and shows the toolbox
            // there.
            ToolboxWindowInfo info = ToolboxWindowInfos.FirstOrDefault(l => l.ContainsToolbox(toolbox.GetToolboxKey()));
            ShowToolboxInWindow(toolbox, info, true);
        }

        public bool IsToolboxActive(IToolboxIdentifier toolboxIdentifier)
        {
            return IsToolboxActive(toolboxIdentifier.GetToolboxKey());
        }

        public bool IsToolboxActive(string toolboxKey)
        {
            ToolboxWindowInfo info = ToolboxWindowInfos.FirstOrDefault(l => l.ContainsToolbox(toolboxKey));
            if (info == null)
            {
                return false;
            }
            // Active means the toolbox is the selected tab of the first window info that contains
            // it.
            return info.GetSelectedToolboxKey() == toolboxKey;
        }

        private void ShowToolboxInWindow(ToolboxType toolbox, ToolboxWindowInfo info, bool activate)
        {
            using (SuspendLayoutSaving())
            {
                // If the info already has a window, the toolbox is shown in it; otherwise the
                // toolbox is added to the info and a new window is created.
                if (info.GetWindow() != null)
                {
                    info.GetWindow().ShowToolbox(toolbox, activate);
                    return;
                }
                info.AddToolbox(toolbox, true);
                var window = new ShellToolboxWindow(this, info);
                // Floating infos get their own floating window at the saved bounds; docked infos
                // are marked expanded and placed in the dock panel.
                if (info.IsFloating())
                {
                    _client.ShowFloatingWindow(window, info.FloatingBounds, false, AxShellPoint.Zero);
                    return;
                }
                info.State = ToolBoxLayoutState.DockedExpanded;
                ToolboxStack stack;
                if (info.DockStyle == DockStyle.Left)
                {
                    // On the left, the first left stack whose column is at least the info's column
                    // is chosen.
                    stack = _dockPanel.GetChildren().OfType<ToolboxStack>()
                        .FirstOrDefault(t => t.GetDockStyle() == DockStyle.Left && t.GetColumn() >= info.Column);
                }
                else
                {
                    // On the right, the last right stack whose column is at least the info's
                    // column is chosen.
                    stack = _dockPanel.GetChildren().OfType<ToolboxStack>()
                        .LastOrDefault(t => t.GetDockStyle() == DockStyle.Right && t.GetColumn() >= info.Column);
                }
                if (stack == null)
                {
                    // With no such stack the window is placed next to the canvas stack, on the
                    // side given by the dock style.
                    _dockPanel.InsertNextTo(window, _client.GetCanvasStack(), info.DockStyle == DockStyle.Left);
                    return;
                }
                // An exact column match joins that stack; otherwise a new column is inserted next
                // to the stack found.
                if (stack.GetColumn() == info.Column)
                {
                    stack.Add(window);
                    return;
                }
                _dockPanel.InsertNextTo(window, stack, info.DockStyle == DockStyle.Right);
            }
        }

        public void HideToolbox(IToolboxIdentifier toolboxIdentifier)
        {
            using (SuspendLayoutSaving())
            {
                var toolbox = (ToolboxType)toolboxIdentifier;
                ToolboxWindowInfo info = ToolboxWindowInfos.FirstOrDefault(l => l.ContainsToolbox(toolbox.GetToolboxKey()));
                // Only an info that already has a window is changed; otherwise nothing happens.
                if (info.GetWindow() != null)
                {
                    info.GetWindow().HideToolbox(toolbox, true, null);
                }
            }
        }

        private void OnHotkeyCommandKeyPressed(object sender, CommandKeyPressedEventArgs e)
        {
            OnCommandKeyPressed(e);
        }

        public void ShowToolbox(string toolboxKey)
        {
            ShowToolbox((IToolboxIdentifier)GetToolbox(toolboxKey), false);
        }

        public void ToggleToolbox(ShellToolboxWindow window)
        {
            // The window's parent is assumed to be a ToolboxStack; the cast throws for any other
            // parent.
            var stack = (ToolboxStack)window.GetParent();
            // A collapsed window always expands and is resized to its preferred size.
            if (window.IsCollapsed())
            {
                window.GetInfo().State = ToolBoxLayoutState.DockedExpanded;
                stack.SetChildSize(window, window.GetPreferredSize(), true);
                return;
            }
            // Collapsing is allowed only while at least two rows are expanded, so the last
            // expanded window in a stack stays open.
            if (stack.Rows.Count(r => r.IsExpanded()) >= 2)
            {
                window.GetInfo().State = ToolBoxLayoutState.DockedCollapsed;
                stack.SetChildSize(window, window.GetPreferredSize(), true);
            }
        }

        public static void ShowDropIndicator(AxShellRect bounds, DockStyle dockStyle)
        {
            if (_dropIndicator == null)
            {
                _dropIndicator = new DropIndicatorWindow();
            }
            // An indicator already visible at the same bounds is left as is; otherwise it is
            // hidden, resized, re-docked and shown again.
            if (_dropIndicator.GetForm().Visible && !(bounds != _dropIndicatorBounds))
            {
                return;
            }
            _dropIndicator.Hide();
            _dropIndicator.Size = bounds.Size;
            _dropIndicator.SetDockStyle(dockStyle);
            _dropIndicator.Visible = true;
            _dropIndicator.Show(bounds.Location);
            _dropIndicatorBounds = bounds;
        }

        private void OpenRightToolboxWindow(ToolboxWindowInfo info)
        {
            foreach (var item in info.Items)
            {
                // Each toolbox is made visible first; the first call to ShowToolboxInWindow
                // creates the window and later calls add tabs to it.
                _toolboxes[item.GetToolboxKey()].Visible = true;
                ShowToolboxInWindow(GetToolbox(item.GetToolboxKey()), info, false);
            }
            // After all items are shown the first tab is selected; this relies on the info having
            // at least one item so that a window exists.
            info.GetWindow().GetTabs().SelectFirst();
        }

        private void OpenLeftToolboxWindow(ToolboxWindowInfo info)
        {
            foreach (var item in info.Items)
            {
                // Same sequence as OpenRightToolboxWindow: mark visible, show each item, then
                // select the first tab.
                _toolboxes[item.GetToolboxKey()].Visible = true;
                ShowToolboxInWindow(GetToolbox(item.GetToolboxKey()), info, false);
            }
            info.GetWindow().GetTabs().SelectFirst();
        }

        private void OpenToolboxWindow(ToolboxWindowInfo info)
        {
            // Unlike the side toggles, only items already marked Visible are shown, and no tab
            // selection is forced.
            foreach (var item in info.Items.Where(ti => ti.Visible))
            {
                ShowToolboxInWindow(GetToolbox(item.GetToolboxKey()), info, false);
            }
        }
    }
}
