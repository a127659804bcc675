/*
 * Shows the team status of one page of a document model as a status icon with text, beside a
 * button that runs the current check-in or check-out action. Setting Client subscribes to document
 * and team status changes. SetTeamStatus then looks up the page, subscribes to its Changed event
 * and rebuilds the panel's children, and each of those events calls it again. The button's main
 * area runs PerformAction. Its arrow area opens TeamContextMenu, which enables items from the
 * package status and sends the chosen command back into PerformAction. PerformAction raises the
 * cancelable ActionStarting, calls TeamOperations, and on success raises CheckedIn, CheckedOut or
 * ChangesReceived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Common;
using Quaratia.Client.Common.Controls;
using Quaratia.Client.Common.Localization;
using Quaratia.Client.Common.Team;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;
using S2p;
using Theme = global::Quaratia.RP.Core.Theme;
using Padding = global::Quaratia.Platform.Thickness;


namespace Quaratia.RP.Panels
{
    /// <summary>
    /// Grid with one fixed-height row and two columns: the status display fills the first column
    /// and the check-in button sits in the second.
    /// </summary>
    public class TeamPanel : GridPanel
    {
        private readonly TeamContextMenu _contextMenu;
        /// <summary>
        /// Guid.Empty means no page is shown; DetachPage, ClientDocumentChanged and ShowNoPage rely
        /// on that value.
        /// </summary>
        private Guid _pageID;
        private readonly CheckInButton _checkInButton;
        private Quaratia.Client.Common.Controls.Label _nameLabel;
        private Quaratia.Client.Common.Document.DocumentModel _quaratiaClient;
        private readonly bool _showBottomBorder;
        /// <summary>
        /// Handler stores for the public events further down; their add and remove accessors
        /// forward here, and the private On* methods raise through these fields.
        /// </summary>
        private readonly global::lIy9.WeakEvent<CancelableEventArgs> _actionStartingHandlers;
        private readonly global::pIyO.SimpleWeakEvent _checkedInHandlers;
        private readonly global::pIyO.SimpleWeakEvent _checkedOutHandlers;
        private readonly global::pIyO.SimpleWeakEvent _changesReceivedHandlers;

        public bool ShowBottomBorder => _showBottomBorder;

        /// <summary>
        /// The button is built before Columns is set, because the fixed second column takes its
        /// width from the button (100).
        /// </summary>
        public TeamPanel()
        {
            _actionStartingHandlers = new global::lIy9.WeakEvent<CancelableEventArgs>();
            _checkedInHandlers = new global::pIyO.SimpleWeakEvent();
            _checkedOutHandlers = new global::pIyO.SimpleWeakEvent();
            _changesReceivedHandlers = new global::pIyO.SimpleWeakEvent();
            _showBottomBorder = false;

            _checkInButton = new CheckInButton();
            _checkInButton.Width = 100;
            _checkInButton.Margin = new Padding(0, 7, 10, 7);
            _checkInButton.Action = Quaratia.Client.Common.Team.CheckInAction.CheckIn;
            _checkInButton.OwnerPanel = this;

            _contextMenu = new TeamContextMenu(this);
            // Keeps the button's arrow in step with whether the context menu is open.
            _contextMenu.VisibleChanged += ContextMenuVisibleChanged;
            Title = Strings.TEAM_PANEL_TITLE;
            Margin = new Padding(0, 0, 0, 5);
            Rows = new GridSizing.GridSize[]{GridSizing.GridSize.Fixed(34, double.MinValue)};
            // columns = fill, fixed
            Columns = new GridSizing.GridSize[]{GridSizing.GridSize.Fill, GridSizing.GridSize.Fixed(_checkInButton.Width, double.MinValue)};
        }

        private void ContextMenuVisibleChanged(object sender, EventArgs args)
        {
            if (_checkInButton != null)
                _checkInButton.ShowArrow = _contextMenu.Visible;
        }

        public Quaratia.Client.Common.Document.DocumentModel Client
        {
            get => _quaratiaClient;
            // Old subscriptions are removed before the field is replaced, so events from a
            // previous document stop reaching this panel; setting null only unsubscribes.
            set
            {
                if (_quaratiaClient != null)
                {
                    _quaratiaClient.Components.Remove(_contextMenu);
                    _quaratiaClient.Document.DocumentChanged -= ClientDocumentChanged;
                    Client.Document.Team.StatusChanged -= ClientTeamStatusChanged;
                }
                _quaratiaClient = value;
                if (_quaratiaClient != null)
                {
                    _quaratiaClient.Components.Add(_contextMenu);
                    _quaratiaClient.Document.DocumentChanged += ClientDocumentChanged;
                    Client.Document.Team.StatusChanged += ClientTeamStatusChanged;
                }
            }
        }

        /// <summary>
        /// Refreshes only when the change concerns the page on show and the team session has been
        /// entered.
        /// </summary>
        private void ClientTeamStatusChanged(object sender, TeamStatusChangedEventArgs e)
        {
            if (Client.Document.Team.HasEntered && e.Contains(_pageID))
                SetTeamStatus(_pageID);
        }

        /// <summary>
        /// DetachPage runs while Client is still set, because it looks the page up through
        /// Client.Packages; Client = null then removes the menu component and both document
        /// subscriptions.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            DetachPage();
            _contextMenu.Dispose();
            Client = null;
            ObjectTracker.Release(this);
        }

        /// <summary>
        /// Any document change rebuilds the display for the current page, unless no page is shown
        /// or the team session has not been entered.
        /// </summary>
        void ClientDocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
        {
            if (Client.Document.Team.HasEntered && _pageID != Guid.Empty)
                SetTeamStatus(_pageID);
        }

        /// <summary>
        /// sets the team status for the indicated page
        /// </summary>
        public void SetTeamStatus(Guid pageId)
        {
            if (Client == null)
                return;
            if (pageId == Guid.Empty)
                return;

            DetachPage();
            _pageID = pageId;
            var page = Client.Packages.Find(pageId);
            if (page == null)
                return;

            ClearChildren();
            page.Changed += PageChanged;
            var teamStatus = Client.Document.Team.GetPageStatus(pageId);

            // A page that can be checked in gets the CheckIn action; every other status gets
            // CheckOut.
            _checkInButton.Action = teamStatus.CanCheckIn ? CheckInAction.CheckIn : CheckInAction.CheckOut;

            var generationIcon = new ImageControl
            {
                Size = new SizeD(10, 13),
                Image = ImageLoader.Load(Icons.generation, "", 0, true),
                IsFocusable = false,
                IsHitTestVisible = false
            };
            string pageName = page.Name;
            _nameLabel = new Quaratia.Client.Common.Controls.Label(pageName, Colors.Theme.PrimaryTextColor, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, bTrimmed: true)
            {
                Trimming = AxStringTrimming.EllipsisCharacter
            };
            new WrapContentsPanel(false, 5, false, new Control[] { generationIcon, _nameLabel });

            var statusIcon = new ImageControl
            {
                IsFocusable = false,
                IsHitTestVisible = false,
                Image = ImageLoader.Load(Theme.Current.GetStatusIcon(teamStatus.StatusIcon), "", 0, true)
            };

            string statusText = "";
            // The branches are tested in this order, so a page checked out by me that is also out
            // of date shows the checked-out text. If no flag matches, the label is empty.
            if (teamStatus.IsNew || teamStatus.CanSendChanges || teamStatus.IsCheckedOutByMe)
            {
                statusText = Strings.TEAM_STATUS_CHECKED_OUT;
            }
            else if (teamStatus.IsCheckedOutByOther)
            {
                statusText = string.Format(Strings.TEAM_STATUS_CHECKED_OUT_BY_OTHER, pageName);
            }
            else if (teamStatus.IsOutOfDate)
            {
                statusText = string.Format(Strings.TEAM_STATUS_OUT_OF_DATE, pageName);
            }
            else if (teamStatus.IsUpToDate)
            {
                statusText = string.Format(Strings.TEAM_STATUS_UP_TO_DATE, pageName);
            }

            var statusLabel = new Quaratia.Client.Common.Controls.Label(statusText, Colors.Theme.PrimaryTextColor, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, bTrimmed: true);
            var statusStack = new WrapContentsPanel(false, 3, false, new Control[] { statusIcon, statusLabel })
            {
                Margin = new Padding(0, 0, 15, 0)
            };
            // The status stack comes before the button, matching the fill column followed by the
            // fixed button column.
            AddChildren(new Control[] { statusStack, _checkInButton });
        }

        /// <summary>
        /// Unsubscribes from the page held in _pageID. It returns early when no page is set, and
        /// skips the unsubscribe when the page is no longer found.
        /// </summary>
        private void DetachPage()
        {
            if (_pageID == Guid.Empty)
                return;

            var page = Client.Packages.Find(_pageID);
            if (page != null)
                page.Changed -= PageChanged;
        }

        /// <summary>
        /// Any change to the page rebuilds the whole panel rather than updating single controls.
        /// </summary>
        private void PageChanged(object sender, EventArgs e)
        {
            SetTeamStatus(_pageID);
        }

        // shows a label in place of the status when no page is shown
        public void ShowNoPage()
        {
            _pageID = Guid.Empty;
            ClearChildren();
            AddChild(new Quaratia.Client.Common.Controls.Label(
                Strings.TEAM_STATUS_UNKNOWN,
                Colors.Theme.SecondaryTextColor, AxStringAlignment.Near, AxStringAlignment.Center,
                ControlSize.Regular, true), true);
        }


        // paints a line at the bottom of the panel
        public override void OnPaint(IGraphics g)
        {
            // The base panel paints first, so the border line is drawn on top of it.
            base.OnPaint(g);

            DrawContext dc = g.GetDrawContext();

            if (!ShowBottomBorder) return;

            //underline
            dc.DrawLine(new DrawPen(Theme.Current.PrimaryBorderColor), 0, Height - 1, Width - 1, Height - 1);
        }

        /// <summary>
        /// The name label's width follows the second column minus 20; with the 100-wide column set
        /// in the constructor that gives 80.
        /// </summary>
        protected override void OnResize(ResizeEventArgs args)
        {
            base.OnResize(args);
            if (Columns.Any() && _nameLabel != null)
                _nameLabel.Width = Columns[1].Size - 20;
        }

        /// <summary>
        /// Acts on a one-element list holding the shown page, and does nothing if the page is no
        /// longer in Client.Packages.
        /// </summary>
        private void PerformAction(CheckInAction action)
        {
            if (Client.Packages.Find(_pageID) == null)
                return;

            var pageIds = new List<Guid> { _pageID };
            var args = new CancelableEventArgs(false);
            // Handlers may set Cancel to true to stop the action before any team operation runs.
            OnActionStarting(args);
            if (args.Cancel)
                return;

            // Success events are raised only when the operation returns true. UndoCheckOut reports
            // through CheckedIn, and SendChanges raises no event.
            switch (action)
            {
                case CheckInAction.CheckIn:
                    if (TeamOperations.SendChanges(Client, pageIds, true))
                        OnCheckedIn(EventArgs.Empty);
                    break;

                case CheckInAction.CheckOut:
                    if (TeamOperations.CheckOut(Client, pageIds))
                        OnCheckedOut(EventArgs.Empty);
                    break;

                case CheckInAction.UndoCheckOut:
                    if (TeamOperations.UndoCheckOut(Client, pageIds))
                        OnCheckedIn(EventArgs.Empty);
                    break;

                case CheckInAction.SendChanges:
                    TeamOperations.SendChanges(Client, pageIds, false);
                    break;

                case CheckInAction.GetChanges:
                    if (TeamOperations.GetChanges(Client, pageIds))
                        OnChangesReceived(EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Public entry point that runs the check-in path, including the cancelable ActionStarting
        /// step.
        /// </summary>
        public void CheckIn()
        {
            PerformAction(CheckInAction.CheckIn);
        }

        /// <summary>
        /// The second argument passed to Add is the same for all four events.
        /// </summary>
        public event EventHandler<CancelableEventArgs> ActionStarting
        {
            add => _actionStartingHandlers.Add(value, true);
            remove => _actionStartingHandlers.Remove(value);
        }

        public event EventHandler CheckedIn
        {
            add => _checkedInHandlers.Add(value, true);
            remove => _checkedInHandlers.Remove(value);
        }

        public event EventHandler CheckedOut
        {
            add => _checkedOutHandlers.Add(value, true);
            remove => _checkedOutHandlers.Remove(value);
        }

        public event EventHandler ChangesReceived
        {
            add => _changesReceivedHandlers.Add(value, true);
            remove => _changesReceivedHandlers.Remove(value);
        }

        private void OnActionStarting(CancelableEventArgs args) => _actionStartingHandlers.Raise(this, args);

        private void OnChangesReceived(EventArgs args) => _changesReceivedHandlers.Raise(this, args);

        private void OnCheckedIn(EventArgs args) => _checkedInHandlers.Raise(this, args);

        private void OnCheckedOut(EventArgs args) => _checkedOutHandlers.Raise(this, args);

        /// <summary>
        /// Split button. The left part runs the current Action, the right part opens the team
        /// context menu, and it paints its own text and arrow.
        /// </summary>
        class CheckInButton : Button
        {
            private TeamPanel _panel;

            public CheckInButton()
            {
            }

            /// <summary>
            /// Must be set before the first click, because OnClick dereferences it without a null
            /// check.
            /// </summary>
            public TeamPanel OwnerPanel
            {
                private get => _panel;
                set => _panel = value;
            }

            CheckInAction _action;
            /// <summary>
            /// Invalidates on assignment because Text is derived from Action, so the button
            /// repaints with the new label.
            /// </summary>
            public CheckInAction Action {
                private get => _action;
                set 
                {
                    _action = value;
                    Invalidate(false, false);
                }
            }
            
            /// <summary>
            /// Computed on every read from Action; nothing is stored, so Action is the only input.
            /// </summary>
            public override string Text
            {
                get
                {
                    return CheckInActionText.Get(Action);
                }
            }

            bool _showArrow;
            public bool ShowArrow
            {
                private get => _showArrow;
                set
                {
                    _showArrow = value;
                    Invalidate(false, false);
                }
            }

            /// <summary>
            /// Repaints on hover so OnPaint can add the MouseOver state.
            /// </summary>
            protected override void OnMouseOver(EventArgs args)
            {
                Invalidate(false, false);
                base.OnMouseOver(args);
            }

            /// <summary>
            /// The boundary is Width - 20 + Margin.Width. With the 100-wide button, a click at X
            /// below 79 + Margin.Width runs the action, and one above 81 + Margin.Width opens the
            /// menu. Clicks within one pixel either side of the boundary do neither.
            /// </summary>
            protected override void OnClick(MouseEventArgs args)
            {
                base.OnClick(args);

                if (args.Location.X < Width - 20 + Margin.Width - 1)
                {
                    OwnerPanel.PerformAction(Action);
                    return;
                }

                if (args.Location.X > Width - 20 + Margin.Width + 1)
                {
                    OwnerPanel._contextMenu.Show(this);
                }
            }

            //paint the glyph on the button
            public override void OnPaint(IGraphics g2)
            {
                base.OnPaint(g2);
                DrawContext dc = g2.GetDrawContext();

                // The flags combine, so a focused button under the mouse renders as Focused |
                // MouseOver.
                ButtonRenderState renderState = ButtonRenderState.Normal;
                Theme theme = Theme.Current;

                if (HasFocus)
                {
                    renderState |= ButtonRenderState.Focused;
                }
                if (IsPressed)
                {
                    renderState |= ButtonRenderState.Capture;
                }
                if (MouseOver)
                {
                    renderState |= ButtonRenderState.MouseOver;
                }
                if (!IsEnabled)
                {
                    renderState |= ButtonRenderState.Disabled;
                }

                // renderState and ShowArrow are passed here, so hover, press and the open-menu
                // arrow all appear in the drawn background.
                global::hOX.TOf.Current.qqMl(dc, renderState, true, null, PointD.Zero, BackgroundColor, ControlSize.Regular, ControlContext.Panel, global::hOX.TOf.Current.rqVO(), ShowArrow, false);

                // Text area inset by 3 on the left and 2 on the top, with extra room kept on the
                // right. A 100 by 20 button gives a rectangle 82 wide and 16 high.
                DrawRect buttonRect = new DrawRect(3, 2, Width - 14 - 4, Height - 4);
                DrawFont drawFont = Colors.Theme.SmallFont;
                // Disabled buttons draw their text in the medium text colour instead of the
                // primary one.
                DrawBrush textBrush = IsEnabled ? new DrawBrush(Theme.Current.PrimaryTextColor) : new DrawBrush(Theme.Current.MediumTextColor);

                dc.DrawString(Text, drawFont, textBrush, buttonRect, AxStringFormat.NoWrap);
            }

        }

        /// <summary>
        /// Menu component for the panel. It builds five team commands once, enables them from the
        /// current package status when shown, and passes the chosen one back into the owning
        /// panel's PerformAction.
        /// </summary>
        private class TeamContextMenu : ClientComponent, IDisposable
        {
            private Menu _rightClickMenu;

            private readonly global::pIyO.SimpleWeakEvent _visibleChangedHandlers;

            private MenuItem _GetChangesButton;
            private MenuItem _CheckOutButton;
            private MenuItem _CheckInButton;
            private MenuItem _SendChangesButton;
            private MenuItem _UndoCheckOutButton;
            private TeamPanel _checkInTeamPanel;

            public event EventHandler VisibleChanged
            {
                add => _visibleChangedHandlers.Add(value, true);
                remove => _visibleChangedHandlers.Remove(value);
            }

            void OnVisibleChanged(EventArgs args) => _visibleChangedHandlers.Raise(this, args);

            /// <summary>
            /// Reports false until the menu has been built.
            /// </summary>
            public bool Visible
            {
                get
                {
                    if (_rightClickMenu == null)
                        return false;
                    return _rightClickMenu.Visible;
                }
            }

            /// <summary>
            /// The handler store is created before InitContextMenu, because the menu's
            /// VisibleChanged is wired to raise through it.
            /// </summary>
            public TeamContextMenu(TeamPanel teamPanel)
            {
                _visibleChangedHandlers = new global::pIyO.SimpleWeakEvent();
                _checkInTeamPanel = teamPanel;
                InitContextMenu();
            }

            /// <summary>
            /// Drops only the back-reference to the panel; the registered commands and menu remain.
            /// </summary>
            public void Dispose()
            {
                _checkInTeamPanel = null;
                ObjectTracker.Release(this);
            }

            #region Context Menu

            /// <summary>
            /// names, events and commands are parallel arrays matched by index, so an entry added
            /// to one must go in the same position in the other two. The menu items then fetch each
            /// command by the same name string.
            /// </summary>
            private void InitContextMenu()
            {
                string[] names = new string[] {
                    ProTeamStrings.Get_Changes,
                    ProTeamStrings.Check_Out,
                    ProTeamStrings.Undo_Check_Out,
                    ProTeamStrings.Send_Changes,
                    ProTeamStrings.Check_In,
                };

                EventHandler[] events = new EventHandler[]
                {
                    new EventHandler(GetChangesButton_Click),
                    new EventHandler(CheckOutbutton_Click),
                    new EventHandler(UndoCheckOutbutton_Click),
                    new EventHandler(SendChangesButton_Click),
                    new EventHandler(CheckInButton_Click),
                };

                CommandBase[] commands = new CommandBase[]
                {
                    new Command(null, null, Array.Empty<Shortcut>()),
                    new Command(null, null, Array.Empty<Shortcut>()),
                    new Command(null, null, Array.Empty<Shortcut>()),
                    new Command(null, null, Array.Empty<Shortcut>()),
                    new Command(null, null, Array.Empty<Shortcut>()),
                };

                // Binds each command to the click handler at the same index, for example
                // commands[2] to UndoCheckOutbutton_Click.
                for (int i = 0; i < events.Length; i++)
                    commands[i].Executed += events[i];

                // Registration must happen before the GetCommand lookups below, which find the
                // commands by name.
                Commands.Register(CommandMap.Create(names, commands));

                this._GetChangesButton = new MenuItem(Commands.GetCommand(ProTeamStrings.Get_Changes), ProTeamStrings.Get_Changes_Popup, null);
                this._GetChangesButton.Icon = Icons.team_get_changes_directory;

                this._CheckOutButton = new MenuItem(Commands.GetCommand(ProTeamStrings.Check_Out), ProTeamStrings.Check_Out_Popup, null);
                this._CheckOutButton.Icon = Icons.team_check_out;

                this._UndoCheckOutButton = new MenuItem(Commands.GetCommand(ProTeamStrings.Undo_Check_Out), ProTeamStrings.Undo_Check_Out_Popup, null);

                this._SendChangesButton = new MenuItem(Commands.GetCommand(ProTeamStrings.Send_Changes), ProTeamStrings.Send_Changes_Popup, null);
                this._SendChangesButton.Icon = Icons.team_send_changes_directory;

                this._CheckInButton = new MenuItem(Commands.GetCommand(ProTeamStrings.Check_In), ProTeamStrings.Check_In_Popup, null);
                this._CheckInButton.Icon = Icons.team_check_in;

                // The display order (Get Changes, Send Changes, Check Out, Check In, Undo Check
                // Out) differs from the registration order, and only Undo Check Out has no icon.
                var menu = new Menu(ProTeamStrings.Team_Options);
                menu.AddItems(new MenuItem[] {
                    this._GetChangesButton, this._SendChangesButton, this._CheckOutButton, this._CheckInButton, this._UndoCheckOutButton });
                _rightClickMenu = menu;

                // Forwards the menu's visibility changes to the panel, which uses them to toggle
                // the button arrow.
                _rightClickMenu.VisibleChanged += RightClickMenu_VisibleChanged;
                Commands.RegisterMenu(_rightClickMenu);
            }

            private void RightClickMenu_VisibleChanged(object sender, EventArgs e)
            {
                OnVisibleChanged(e);
            }

            /// <summary>
            /// Shows nothing when the panel's page cannot be found. Otherwise it enables each item
            /// from the package's current status right before opening, so the enabled state is
            /// never carried over from an earlier showing.
            /// </summary>
            public void Show(Control sender)
            {
                var package = Client.Packages.Find(_checkInTeamPanel._pageID);
                if (package == null)
                    return;

                var teamStatus = Client.Document.Team.GetPackageStatus(package.PackageId);
                _GetChangesButton.Command.Enabled = teamStatus.CanGetChanges;
                _CheckOutButton.Command.Enabled = teamStatus.CanCheckOut;
                _UndoCheckOutButton.Command.Enabled = teamStatus.CanUndoCheckOut;
                _CheckInButton.Command.Enabled = teamStatus.CanCheckIn;
                _SendChangesButton.Command.Enabled = teamStatus.CanSendChanges;
                sender.ShowContextMenu(_rightClickMenu);
            }

            /// <summary>
            /// Each menu handler goes through PerformAction, so ActionStarting and the missing-page
            /// check apply to menu actions as they do to button clicks.
            /// </summary>
            private void GetChangesButton_Click(object s, EventArgs e)
            {
                _checkInTeamPanel.PerformAction(CheckInAction.GetChanges);
            }

            private void CheckOutbutton_Click(object s, EventArgs e)
            {
                _checkInTeamPanel.PerformAction(CheckInAction.CheckOut);
            }

            private void UndoCheckOutbutton_Click(object s, EventArgs e)
            {
                _checkInTeamPanel.PerformAction(CheckInAction.UndoCheckOut);
            }

            private void CheckInButton_Click(object s, EventArgs e)
            {
                _checkInTeamPanel.PerformAction(CheckInAction.CheckIn);
            }

            private void SendChangesButton_Click(object s, EventArgs e)
            {
                _checkInTeamPanel.PerformAction(CheckInAction.SendChanges);
            }

            #endregion

        }

    }


}
