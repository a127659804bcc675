/*
 * Shows a small HUD strip for one dynamic panel, with its current state's name and back/next
 * arrows, and opens a popup listing its states. The outer control decides from the editor's state
 * which panel to show, either a single selected panel or the panel being edited, and passes it to
 * a DynamicPanelHUDHost. The nested PanelSwitchControl follows its Target panel's events and keeps
 * the title text and arrow enablement in step with that panel's current state. Clicking the title
 * opens a popup that holds a states tree, built on first open, above "add state" and "all states"
 * items. The tree is loaded each time the popup becomes visible and cleared each time it hides.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Widgets;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.WindowingSystem;
using Quaratia.Platform.Services;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Platform.Layout;
using DynamicPanel = Quaratia.DocumentModel.Objects.DynamicPanel;
using GridLength = global::GridSizing.GridSize;

namespace Quaratia.Editor.WindowlessControls
{
    /// <summary>
    /// HUD overlay that follows the editor's selection and view and shows the switch strip for at
    /// most one dynamic panel at a time, tracked as the host's Target.
    /// </summary>
    public class HUDDynamicPanelSwitchControl : HUDControl
    {
        /// <summary>
        /// One-row grid with four declared columns (Auto, Star, Auto, Auto) holding the title
        /// button, a select area and the back and next arrows.
        /// </summary>
        public class PanelSwitchControl : WindowlessGrid
        {
            #region private static fields/properties
            /// <summary>
            /// The constructor stores this control on its title button under this key.
            /// </summary>
            static readonly CachedKey<PanelSwitchControl> menu_key = new CachedKey<PanelSwitchControl>("ParentScreenMenu", null);

            /// <summary>
            /// Fixed height of the popup's bottom row, which holds the separator and the two menu
            /// items; MenuHeight and FitToScreen also add it in.
            /// </summary>
            private static readonly int MenuItemsHeight = 53;
            #endregion

            #region private fields/properties
            private readonly CustomDrawButton _add_state_button;
            private readonly WindowlessStackPanel _menu_panel;
            private readonly WindowlessScrollViewer _tree_scroller;
            private readonly WindowlessContainer<WindowlessGrid> _menu_panel_wrapper;
            private readonly EditorCommands _commands;

            /// <summary>
            /// Backing lists for the MenuVisibleChanged and StateSelected events.
            /// </summary>
            private readonly WeakEventList _menu_visible_changed = new WeakEventList();
            private readonly WeakEventList _state_selected = new WeakEventList();

            /// <summary>
            /// Clicking this area selects Target in the controller.
            /// </summary>
            private WindowlessButton _select_area;

            private bool _editable = false;
            private DynamicPanel _panel = null;

            private SketchController _controller;
            private HUDDynamicPanelSwitchControl _owner;

            private PopupHost MenuPopup { get; }
            private string TitleToolTip { get; } = AxStrings.Empty.Localize();
            private PanelStatesTree StatesTree { get; set; }
            private SketchClient ProjectClient => _controller.Client;
            #endregion

            #region public properties
            public PanelTitleButton TitleControl { get; }
            public CustomDrawButton BackButton { get; private set; }
            public CustomDrawButton NextButton { get; private set; }
            /// <summary>
            /// Managed through SetLoadingTree while LoadTree runs after the popup is shown.
            /// </summary>
            public bool IsLoadingTree { get; set; }
            #endregion

            #region Constructor
            public PanelSwitchControl(SketchController controller, EditorCommands commands, HUDDynamicPanelSwitchControl owner)
            {
                _controller = controller;
                _owner = owner;
                _commands = commands;

                // The strip's row is 26 high; MenuHeight also counts 26 per tree row.
                Height = 26;
                SetRows(GridLength.Fixed(Height, double.MinValue));
                SetColumns(GridLength.Auto, GridLength.Star, GridLength.Auto, GridLength.Auto);

                TitleControl = new PanelTitleButton("", true)
                {
                    ToolTip = ""
                };
                TitleControl.SetValue(menu_key, this);
                TitleControl.ToolTip = TitleToolTip;
                TitleControl.Clicked += TitleClicked;

                NextButton = new CustomDrawButton
                {
                    CustomDraw = CustomDrawType.NextArrow,
                    Size = ControlSize.Small,
                    CanFocus = false,
                    Context = ControlContext.PanelExt,
                    MinWidth = 22,
                    ToolTip = S.Controls.HUD.PanelSwitch.NextTip.Localize()
                };
                NextButton.Clicked += NextClicked;

                BackButton = new CustomDrawButton
                {
                    CustomDraw = CustomDrawType.PreviousArrow,
                    Size = ControlSize.Small,
                    CanFocus = false,
                    Context = ControlContext.PanelExt,
                    MinWidth = 22,
                    ToolTip = S.Controls.HUD.PanelSwitch.BackTip.Localize()
                };
                BackButton.Clicked += BackClicked;

                // Outer popup content; PaintMenuBorder draws its border along its border box.
                _menu_panel_wrapper = new WindowlessContainer<WindowlessGrid>(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default)
                {
                    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
                };
                _menu_panel_wrapper.Painting += PaintMenuBorder;

                WindowlessContainer addStateItem = CreateMenuItem(Images.add_state_alt, S.Controls.HUD.PanelSwitch.AddState, AddStateClicked);
                // The cast holds because CreateMenuItem always puts a CustomDrawButton in Content;
                // the reference is kept so Editable can enable or disable it.
                _add_state_button = (CustomDrawButton)addStateItem.Content;
                WindowlessContainer allStatesItem = CreateMenuItem(Images.all_states, S.Controls.HUD.PanelSwitch.AllStatesTitle, AllStatesClicked);

                // Stack panel with a 1-pixel separator followed by the add-state and all-states
                // items.
                _menu_panel = new WindowlessStackPanel(true, 0, true, null);
                _menu_panel.AddChildren(
                    new WindowlessElement
                    {
                        MinHeight = 1,
                        Height = 1,
                        StyleClass = StyleKeys.MenuSeparator
                    },
                    addStateItem,
                    allStatesItem);

                // Star row for the scrolling states tree on top, fixed MenuItemsHeight row for the
                // menu items below.
                WindowlessGrid menuGrid = new WindowlessGrid();
                menuGrid.SetColumns(GridLength.Star);
                menuGrid.SetRows(GridLength.Star, GridLength.Fixed(MenuItemsHeight, double.MinValue));
                menuGrid.StyleClass = StyleKeys.HUDPopup;

                _tree_scroller = new WindowlessScrollViewer
                {
                    HorizontalScrolling = false,
                    BorderStyle = Quaratia.Platform.BorderStyle.None
                };
                menuGrid.AddChildren(_tree_scroller, _menu_panel);
                _menu_panel_wrapper.Content = menuGrid;

                // Anchored to the title button; it closes on deactivation and on Escape, and
                // MenuPopupVisibleChanged loads or clears the tree as it shows or hides.
                MenuPopup = new PopupHost(true)
                {
                    CloseOnDeactivate = true,
                    Anchor = TitleControl,
                    Content = _menu_panel_wrapper,
                    HasShadow = true,
                    HideOnEscape = true
                };
                MenuPopup.VisibleChanged += MenuPopupVisibleChanged;

                _select_area = new WindowlessButton();
                _select_area.Clicked += SelectAreaClicked;

                AddChildren(TitleControl, _select_area, BackButton, NextButton);
            }
            #endregion

            #region Basic Events
            private void SelectAreaClicked(object sender, WindowlessMouseEventArgs args)
            {
                _controller.Select(Target, false, true);
            }

            /// <summary>
            /// Repaints the item once the pointer leaves so the hover fill drawn by PaintMenuItem
            /// goes away.
            /// </summary>
            private void MenuItemMouseLeave(object sender, EventArgs args)
            {
                ((WindowlessElement)sender).Invalidate(false, false);
            }

            /// <summary>
            /// Fills the item's bounds with the highlight colour only while the pointer is over it;
            /// otherwise nothing is drawn.
            /// </summary>
            private void PaintMenuItem(object sender, WindowlessPaintEventArgs args)
            {
                WindowlessElement item = (WindowlessElement)sender;
                if (!item.IsMouseOver)
                    return;

                var graphics = args.Graphics;
                var color = global::hOX.TOf.Uqam().HighlightColor;
                graphics.FillRectangle(color.ToBrush(), item.Bounds);
            }

            /// <summary>
            /// When Target is the panel being edited, the owner moves to the next diagram instead.
            /// Otherwise, only if the selection is exactly one dynamic panel, that selected panel's
            /// index moves up by one (clamped in ChangeIndex) and the title and arrows are
            /// refreshed.
            /// </summary>
            private void NextClicked(object sender, WindowlessMouseEventArgs args)
            {
                if (Target == _controller.EditingPanel)
                {
                    _owner.ChangeEditingState(1);
                    return;
                }

                if (_controller.Selection.TryGetSingle(out DynamicPanel selected))
                {
                    _owner.ChangeIndex(selected, 1);
                    ResetAll();
                }
            }

            /// <summary>
            /// Same as NextClicked with a step of -1: the editing panel moves to the previous
            /// diagram, or a single selected panel moves down one index, never below 0.
            /// </summary>
            private void BackClicked(object sender, WindowlessMouseEventArgs args)
            {
                if (Target == _controller.EditingPanel)
                {
                    _owner.ChangeEditingState(-1);
                    return;
                }

                if (_controller.Selection.TryGetSingle(out DynamicPanel selected))
                {
                    _owner.ChangeIndex(selected, -1);
                    ResetAll();
                }
            }

            /// <summary>
            /// The tree exists here, because these items live in the popup and ShowMenu creates the
            /// tree before it shows the popup.
            /// </summary>
            private void AddStateClicked(object sender, WindowlessMouseEventArgs args)
            {
                StatesTree.AddPanelState(Target);
            }

            /// <summary>
            /// Hides the popup before the controller switches Target into the all-states view.
            /// </summary>
            private void AllStatesClicked(object sender, WindowlessMouseEventArgs args)
            {
                MenuPopup.Hide();
                _controller.ShowAllStates(Target);
            }

            /// <summary>
            /// Pen width comes from the current theme; the path follows the wrapper's border box.
            /// </summary>
            private void PaintMenuBorder(object sender, WindowlessPaintEventArgs args)
            {
                var graphics = args.Graphics;
                var color = global::hOX.TOf.Uqam().PopupBorderColor;
                var pen = color.ToPen(ThemeManager.Current.BorderWidth);
                object box = _menu_panel_wrapper.GetBorderBox();
                graphics.DrawPath(pen, AxPath.FromBox(box, null, BoxModel.BorderBox, 0));
            }

            /// <summary>
            /// Closes the popup on activation unless a handler already marked the event handled.
            /// </summary>
            private void StatesTreeNodeActivated(object sender, TreeNodeEventArgs args)
            {
                if (!args.Handled)
                    MenuPopup.Hide();
            }

            private void TitleClicked(object sender, WindowlessMouseEventArgs args)
            {
                ShowMenu();
            }
            #endregion

            #region public element
            /// <summary>
            /// Stores the flag and enables or disables the add-state button. The tree gets CanEdit
            /// and ReadOnly only if it already exists; otherwise ShowMenu applies the stored flag
            /// when it creates the tree.
            /// </summary>
            public bool Editable
            {
                get => _editable;
                set
                {
                    _editable = value;
                    _add_state_button.Enabled = value;

                    if (StatesTree == null)
                        return;

                    StatesTree.CanEdit = value;
                    StatesTree.ReadOnly = !value;
                }
            }

            public event EventHandler MenuVisibleChanged
            {
                add => _menu_visible_changed.Add(value, true);
                remove => _menu_visible_changed.Remove(value);
            }

            public event EventHandler StateSelected
            {
                add => _state_selected.Add(value, true);
                remove => _state_selected.Remove(value);
            }

            /// <summary>
            /// Setting the same panel does nothing. The old panel's three handlers are removed
            /// before the field changes, so only the current Target feeds this control. ResetAll
            /// runs for the new value, including null, which hides the title, before the new
            /// panel's events are hooked.
            /// </summary>
            public DynamicPanel Target
            {
                get => _panel;
                set
                {
                    if (_panel == value)
                        return;

                    if (_panel != null)
                    {
                        _panel.PanelStateMoved -= PanelStateMoved;
                        _panel.PanelStatesEdit -= PanelStatesEdit;
                        _panel.CurrentPanelIndexChanged -= CurrentPanelIndexChanged;
                    }

                    _panel = value;
                    ResetAll();

                    if (_panel != null)
                    {
                        _panel.PanelStateMoved += PanelStateMoved;
                        _panel.PanelStatesEdit += PanelStatesEdit;
                        _panel.CurrentPanelIndexChanged += CurrentPanelIndexChanged;
                    }
                }
            }

            public void HideMenu()
            {
                MenuPopup.Hide();
            }

            /// <summary>
            /// Roots the tree at Target, filters it with Filter and selects the node of the current
            /// state; Target and its current state must be non-null.
            /// </summary>
            public void SearchTree()
            {
                StatesTree.SetRoot(Target);
                StatesTree.Search(Filter, "", false);
                StatesTree.SelectNode(Target.CurrentPanelState.PackageId);
            }

            /// <summary>
            /// Example with 3 states: at index 0 only Next is enabled, at index 2 only Back is, at
            /// index 1 both are. With one state or a null Target, both are disabled.
            /// </summary>
            public void UpdateBackwardButtons()
            {
                BackButton.Enabled = Target != null && Target.CurrentPanelIndex > 0;
                NextButton.Enabled = Target != null && Target.CurrentPanelIndex < Target.NumberOfPanelStates - 1;
            }

            public void ResetAll()
            {
                SetState(Target?.CurrentPanelState);
                UpdateBackwardButtons();
            }

            /// <summary>
            /// Width left for the title after both arrows and a 10-pixel margin; with a 200-wide
            /// strip and 22-wide arrows that is 200 - 22 - 22 - 10 = 146.
            /// </summary>
            public void UpdateTitleWidth()
            {
                double available = Width - BackButton.Width - NextButton.Width - 10;
                TitleControl.FitWidth(available);
            }

            public void EndTreeEdit()
            {
                StatesTree?.EndEdit();
            }
            #endregion

            #region private element
            /// <summary>
            /// The handler is attached both to the button and to its padded container, so a click
            /// on the container's 18-pixel left padding also runs it.
            /// </summary>
            private WindowlessContainer CreateMenuItem(AxImage image, string text, EventHandler<WindowlessMouseEventArgs> clicked)
            {
                CustomDrawButton button = CreateMenuButton(image, text);
                button.Clicked += clicked;

                WindowlessContainer item = new WindowlessContainer(LayoutAlignment.Start, LayoutAlignment.Fit, default)
                {
                    Padding = new Thickness(18, 0, 0, 0),
                    Content = button
                };
                item.Painting += PaintMenuItem;
                item.MouseLeave += MenuItemMouseLeave;
                item.Clicked += clicked;
                return item;
            }

            /// <summary>
            /// Localizes the text here, so callers pass unlocalized string keys.
            /// </summary>
            private CustomDrawButton CreateMenuButton(AxImage image, string text)
            {
                return new CustomDrawButton(image, text.Localize(), Position.Left, 5, ControlSize.Regular)
                {
                    Style = StyleKeys.MenuItem,
                    CanFocus = false,
                    DrawBackground = false
                };
            }

            /// <summary>
            /// Does nothing if the popup can't open. On first open the tree is created with the
            /// current Editable flag; then the content is sized, the popup is placed one title
            /// height below the title and shown, and the key handler is attached (it is detached
            /// when the popup hides).
            /// </summary>
            private void ShowMenu()
            {
                if (!MenuPopup.CanOpen)
                    return;

                if (StatesTree == null)
                {
                    StatesTree = new PanelStatesTree(null)
                    {
                        CanEdit = Editable,
                        ReadOnly = !Editable,
                        ShowRoot = false,
                        NodeFit = TreeNodeFit.Trim
                    };
                    StatesTree.NodeActivated += StatesTreeNodeActivated;
                    _tree_scroller.Content = StatesTree;
                }

                _menu_panel_wrapper.Content.Size = new AxSize(MenuWidth(), MenuHeight());
                MenuPopup.Offset = new AxPoint(0, TitleControl.Height);
                MenuPopup.Show();
                AttachKeyHandler();
            }

            /// <summary>
            /// Rows are clamped to 2..15 at 26 each, plus the menu row and 12. One state gives
            /// 2*26+53+12 = 117; twenty states give 15*26+53+12 = 455, before FitToScreen caps it.
            /// </summary>
            private double MenuHeight()
            {
                int rows = Math.Min(Math.Max(Target.NumberOfPanelStates, 2), 15);
                return FitToScreen(rows * 26 + MenuItemsHeight + 12);
            }

            /// <summary>
            /// Measures the longest state name in the menu font and adds 90, clamped to 150..270. A
            /// name 100 wide gives 190, a 30-wide name gives 150 and a 250-wide name gives 270.
            /// </summary>
            private double MenuWidth()
            {
                string longest = Target.PanelStateNames.OrderByDescending(name => name.Length).FirstOrDefault();
                AxSize size = WindowlessElement.MeasureText(longest, ThemeManager.Current.MenuFont, 10000, true);
                return Math.Min(Math.Max(size.Width + 90, 150), 270);
            }

            /// <summary>
            /// The cap is the screen height available from the popup's position minus 10, but never
            /// below 52 + 53 = 105. If 300 is available, a 455 request becomes 290; if only 80 is
            /// available, the menu still gets 105.
            /// </summary>
            protected double FitToScreen(double height)
            {
                int minimum = 52 + MenuItemsHeight;
                AxPoint location = TitleControl.PointToScreen(MenuPopup.Offset);
                double available = Math.Max(ScreenService.Instance.GetAvailableHeight(location, location.Y, TitleControl.Host) - 10, minimum);

                if (height > available)
                    height = available;

                return height;
            }

            /// <summary>
            /// Hooked on each show and removed on each hide, so handlers don't pile up on the popup
            /// window.
            /// </summary>
            private void AttachKeyHandler()
            {
                MenuPopup.Window.KeyDown += MenuKeyDown;
            }

            private void DetachKeyHandler()
            {
                MenuPopup.Window.KeyDown -= MenuKeyDown;
            }

            /// <summary>
            /// Matches the pressed key against undo shortcuts first, then redo. A match only counts
            /// if that command can execute; it sets the command's Info.Value to true and marks the
            /// key handled. Redo is checked only when undo didn't take the key.
            /// </summary>
            private void MenuKeyDown(object sender, WindowlessKeyEventArgs args)
            {
                AxKeys key = args.KeyData.ToAxKeys();

                if (_commands.Undo.CanExecute() && _commands.Undo.Info.Shortcuts.Any(shortcut => shortcut.Key == key))
                {
                    _commands.Undo.Info.Value = true;
                    args.Handled = true;
                    return;
                }

                if (_commands.Redo.CanExecute() && _commands.Redo.Info.Shortcuts.Any(shortcut => shortcut.Key == key))
                {
                    _commands.Redo.Info.Value = true;
                    args.Handled = true;
                }
            }

            /// <summary>
            /// Folder items are always kept. Items that are not state items are dropped when they
            /// have no widget or their widget is flagged HiddenInStatesTree. An item then passes if
            /// its widget is Target or it is a state item whose Panel is Target. A widget item for
            /// any other widget fails.
            /// </summary>
            private bool Filter(TreeItem node)
            {
                if (node is PanelStatesFolderItem)
                    return true;

                WidgetItem widgetItem = node as WidgetItem;
                PanelStateItem stateItem = node as PanelStateItem;

                Widget widget;
                if (widgetItem != null)
                    widget = widgetItem.Widget;
                else if (stateItem != null)
                    widget = stateItem.State.Owner;
                else
                    widget = null;

                if (!(node is PanelStateItem))
                {
                    if (widget == null || widget.IsFlagged(WidgetFlags.HiddenInStatesTree))
                        return false;
                }

                DynamicPanel panel = Target;
                if (widget == panel)
                    return true;

                PanelStateItem panelStateItem = node as PanelStateItem;
                return panelStateItem != null && ReferenceEquals(panelStateItem.Panel, panel);
            }

            /// <summary>
            /// On show the popup window takes focus and LoadTree runs inside a BoolScope built from
            /// SetLoadingTree. On hide the key handler is removed, edits end, and the tree is
            /// cleared and loses its client, so the next open reloads it. Subscribers are notified
            /// in both cases.
            /// </summary>
            private void MenuPopupVisibleChanged(object sender, EventArgs args)
            {
                if (MenuPopup.Visible)
                {
                    MenuPopup.Window.Focus();
                    using (BoolScope.Set(SetLoadingTree, IsLoadingTree))
                    {
                        LoadTree();
                    }
                }
                else
                {
                    DetachKeyHandler();
                    StatesTree.EndEdit();
                    StatesTree.Clear();
                    StatesTree.Client = null;
                }

                _menu_visible_changed.Invoke(sender, args);
            }

            /// <summary>
            /// The client is set before SearchTree and Refresh use the tree.
            /// </summary>
            private void LoadTree()
            {
                StatesTree.Client = ProjectClient;
                SearchTree();
                StatesTree.Refresh();
            }

            private void CurrentPanelIndexChanged(object sender, EventArgs args)
            {
                ResetAll();
            }

            /// <summary>
            /// After the panel's states are edited, the title and arrows are refreshed. An open
            /// popup's height is recomputed because MenuHeight depends on the state count.
            /// </summary>
            private void PanelStatesEdit(object sender, EventArgs args)
            {
                ResetAll();

                if (MenuPopup.Visible)
                {
                    _menu_panel_wrapper.Content.Height = MenuHeight();
                }
            }

            /// <summary>
            /// The tree has a client only while the popup is shown, so it is refreshed only then;
            /// the arrows are updated either way.
            /// </summary>
            private void PanelStateMoved(object sender, EventArgs args)
            {
                if (StatesTree?.Client != null)
                    StatesTree.Refresh();

                UpdateBackwardButtons();
            }

            /// <summary>
            /// A null state empties the title and hides it; the title width is re-fitted in both
            /// cases.
            /// </summary>
            private void SetState(PanelState state)
            {
                if (state != null)
                    TitleControl.Text = state.Name;
                else
                    TitleControl.Text = "";

                UpdateTitleWidth();
                TitleControl.Visible = state != null;
            }

            private void SetLoadingTree(bool value)
            {
                IsLoadingTree = value;
            }
            #endregion

            /// <summary>
            /// Title button that draws its text with an ellipsis in all but the last 15 pixels,
            /// which FitWidth reserves for an optional down-pointing arrow.
            /// </summary>
            public class PanelTitleButton : WindowlessButton
            {
                private bool _show_arrow;

                public PanelTitleButton(string text, bool showArrow = false)
                {
                    Text = text;
                    Font = ThemeManager.Current.DefaultFont;
                    _show_arrow = showArrow;
                }

                public override void OnPaint(WindowlessPaintEventArgs args)
                {
                    var graphics = args.Graphics;

                    // The initializer sets vertical centring and ellipsis trimming, in place of
                    // the Near and None passed to the constructor.
                    AxStringFormat format = new AxStringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None)
                    {
                        VerticalAlignment = AxStringAlignment.Center,
                        Trimming = AxStringTrimming.EllipsisCharacter
                    };

                    var font = Font;
                    var textColor = IsMouseOver ? ThemeManager.Colors.HoverTextColor : ThemeManager.Colors.TextColor;
                    var brush = ButtonColors.GetBrush(GetRenderState(), textColor, textColor, global::hOX.TOf.Uqam().DisabledTextColor);

                    AxRect textRect = new AxRect(Bounds.Location, Width - 15, Bounds.Height);
                    graphics.DrawString(Text, font, brush, textRect, format);

                    if (!_show_arrow)
                        return;

                    int arrowWidth = 7;
                    // The arrow area starts 4 pixels right of the text box and is 7 wide; the
                    // triangle inside it is 4 high, its top at the centre minus 3 (7/2 with
                    // integer division), turned 180 degrees.
                    AxRect arrowArea = new AxRect(textRect.TopRight + new AxPoint(4, 0), new AxSize(arrowWidth, Bounds.Height));
                    AxPath path = new AxPath(0, BoxModel.BorderBox);
                    AxRect arrowRect = new AxRect(new AxPoint(arrowArea.Left, arrowArea.CenterY - arrowWidth / 2), new AxSize(arrowArea.Width, 4));
                    path.AddTriangle(arrowRect, 180, TurnDirection.None);
                    graphics.FillPath(brush, path);
                }

                /// <summary>
                /// Text width plus the same 15 pixels OnPaint reserves, capped at maximum; both
                /// MinWidth and Width are set to the result.
                /// </summary>
                public void FitWidth(double maximum)
                {
                    AxSize size = MeasureText(Text, Font, 10000, true);
                    double width = Math.Min(size.Width + 15, maximum);
                    MinWidth = width;
                    Width = width;
                }

                /// <summary>
                /// Combines flags, so a hovered, disabled button yields MouseOver and Disabled
                /// together.
                /// </summary>
                protected ButtonRenderState GetRenderState()
                {
                    ButtonRenderState state = ButtonRenderState.Normal;

                    if (Focused)
                        state |= ButtonRenderState.Focused;
                    if (IsCaptured)
                        state |= ButtonRenderState.Capture;
                    if (IsMouseOver)
                        state |= ButtonRenderState.MouseOver;
                    if (!Enabled)
                        state |= ButtonRenderState.Disabled;

                    return state;
                }
            }
        }

        #region private fields
        private readonly DynamicPanelHUDHost _host;
        #endregion

        #region Constructor
        /// <summary>
        /// Starts hidden and hooks editor and team events at once.
        /// </summary>
        public HUDDynamicPanelSwitchControl(SketchController controller)
            : base(controller, true)
        {
            _host = new DynamicPanelHUDHost(this, controller);
            AddElement(_host.Element);
            HideAll();
            Attach();
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Returns false without touching the panel when it is already at index i. Otherwise the
        /// assignment is wrapped in BeginChange/EndChange, optionally followed by an invalidation,
        /// and true is returned. psc must be both a DynamicPanel and a Widget, or a cast fails.
        /// </summary>
        public static bool ChangePanelIndexWithoutUndo(object psc, int i, bool invalidate = true)
        {
            DynamicPanel panel = (DynamicPanel)psc;
            if (panel.CurrentPanelIndex == i)
            {
                return false;
            }

            Widget widget = (Widget)psc;
            widget.BeginChange();
            panel.CurrentPanelIndex = i;
            widget.EndChange(true, true);

            if (invalidate)
                widget.Invalidate();

            return true;
        }
        #endregion

        #region Public Element
        public override void Update(HUDLayoutArgs args)
        {
            _host.UpdateLayout();
        }

        /// <summary>
        /// Text editing, interaction and preview mode hide the strip but keep the target. Otherwise
        /// a single selected panel wins over the editing panel, and a panel in all-states mode is
        /// skipped. With neither, the strip hides and the target is cleared.
        /// </summary>
        public void UpdateVisibility()
        {
            if (Editor.IsEditingText || Editor.IsInteracting || Editor.IsPreviewMode)
            {
                HideAll();
                return;
            }

            if (Editor.Selection.TryGetSingle(out DynamicPanel selected) && !selected.InAllStatesMode)
            {
                ShowFor(selected);
                return;
            }

            DynamicPanel editing = Editor.EditingPanel;
            if (editing != null && !editing.InAllStatesMode)
            {
                ShowFor(editing);
                return;
            }

            HideAll();
            _host.Target = null;
        }

        /// <summary>
        /// Acts only if the panel is the current target.
        /// </summary>
        public void ReleasePanel(DynamicPanel panel)
        {
            if (panel != _host.Target)
                return;

            HideAll();
            _host.Target = null;
        }

        /// <summary>
        /// Detach removes the same three handlers before calling the base class.
        /// </summary>
        public override void Attach()
        {
            Editor.SelectionChanged += EditorChanged;
            Editor.ViewChanged += EditorChanged;
            iej.eew.diK().MF3x().Team.MembersChanged += TeamMembersChanged;
            base.Attach();
        }

        public override void Detach()
        {
            Editor.SelectionChanged -= EditorChanged;
            Editor.ViewChanged -= EditorChanged;
            iej.eew.diK().MF3x().Team.MembersChanged -= TeamMembersChanged;
            base.Detach();
        }

        /// <summary>
        /// Opens the diagram at delta from the editing panel's current one, then clears the
        /// selection.
        /// </summary>
        public void ChangeEditingState(int delta)
        {
            OpenStateDiagram(Editor.EditingPanel.GetDiagramAtOffset(delta));
        }

        public void OpenStateDiagram(Quaratia.DocumentModel.Objects.Diagram diagram)
        {
            Editor.OpenDiagram(diagram, null);
            // The selection is cleared inside an update scope opened right after the diagram
            // opens.
            using (Editor.BeginUpdate())
            {
                Editor.Select(null, false, true);
            }
        }
        #endregion

        #region Private Element
        /// <summary>
        /// Hides every hot zone and the host; the host's target is left as it was.
        /// </summary>
        private void HideAll()
        {
            foreach (HotZone zone in HotZones)
            {
                zone.Visible = false;
            }

            _host.Visible = false;
        }

        /// <summary>
        /// Skips the work when this panel is already shown.
        /// </summary>
        private void ShowFor(DynamicPanel panel)
        {
            if (panel == _host.Target && _host.Visible)
                return;

            _host.Target = panel;
            _host.Visible = true;
            HotZones.ForEach(zone => zone.Visible = true);
        }

        /// <summary>
        /// Re-fetches the current user's team member and passes that member's colour to the host.
        /// </summary>
        private void TeamMembersChanged(object sender, TeamChangedEventArgs args)
        {
            Guid userId = Client.UserId;
            TeamMember member = iej.eew.diK().MF3x().Team.GetMember(userId);
            _host.SetUserColor(member.GetColor());
        }

        private void EditorChanged(object sender, EventArgs args)
        {
            RefreshHost();
        }

        private void RefreshHost()
        {
            _host.Refresh();
        }

        /// <summary>
        /// Example with 4 states: index 3 plus 1 clamps to 3, nothing changes and no event is
        /// raised. Index 1 minus 1 gives 0, the index changes and Editor.OnPanelStateChanged is
        /// raised.
        /// </summary>
        private void ChangeIndex(DynamicPanel psc, int delta)
        {
            int newIndex = (psc.CurrentPanelIndex + delta).Clamp(0, psc.NumberOfPanelStates - 1);
            if (ChangePanelIndexWithoutUndo(psc, newIndex, true))
                Editor.OnPanelStateChanged(EventArgs.Empty);
        }
        #endregion
    }
}
