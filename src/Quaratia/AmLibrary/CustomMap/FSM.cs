/*
 * A list-style viewer built on RepeaterViewer that shows the page, state and widget items of a
 * diagram and keeps them tied to the diagram editor. The Client setter moves event handlers from
 * the old client to the new one. Document changes clear cached item positions, team status changes
 * recompute read-only mode, and editor selection or active-diagram changes feed back into the
 * viewer. The constructor prepares collections and flags, then assigns Client, registers command
 * handlers and builds menus. Context menus and selection targets are picked by item kind.
 * Container ancestors of selected items are tracked so their highlight can be switched on and off
 * as the selection changes.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using RectangleD = global::Geometry.Rect;
using TextHelper = global::MelsaVan.StringExtensions;
using S2p;

namespace Quaratia.AmLibrary.CustomMap
{
    public partial class FSM : RepeaterViewer
    {
        #region Object properties

        private bool _layoutPending;

        private global::pJE.tJh _diagram;

        /// <summary>
        /// Cached positions keyed by Guid; every document change empties it through
        /// Project_DocumentChanged.
        /// </summary>
        private readonly Dictionary<Guid, Point2D> _itemPositions;

        private Guid lastRepeater = Guid.Empty;

        private PopupMenu _stateMenu;

        private ToolItem _toolItem1;

        private ToolItem _toolItem2;

        private ToolItem _toolItem3;

        private ToolItem _toolItem4;

        private ToolItem _toolItem5;

        private ToolItem _toolItem6;

        private PageItem _pageItem;

        private List<ViewerItem> _activeItems;

        /// <summary>
        /// While this set holds any item, OnPaint fills the active highlight regions.
        /// </summary>
        private HashSet<ViewerItem> _highlightedItems;

        /// <summary>
        /// Container items currently highlighted as ancestors of a selection;
        /// UpdateSelectedAncestors compares against it to know which highlights to turn off.
        /// </summary>
        private HashSet<ViewerItem> _selectedAncestors;

        /// <summary>
        /// Set to true as the last step of InitContainerCommands.
        /// </summary>
        private bool _commandsInitialized;

        private Command _unlimboCommand;

        private Command _editContainerCommand;

        private Command _expandAllCommand;

        private Command _collapseAllCommand;

        private bool _autoExpand;

        private bool _autoScroll;

        private DynamicPanel _dynamicPanel;

        private bool _isUpdating;

        private OrderSort _sortOrder;

        private bool _isScrolling;

        private DragDropHandler _dragHandler;

        #endregion

        #region Protected properties

        /// <summary>
        /// A LocalDocument supplies its own package id; any other document falls back to its root
        /// package's id.
        /// </summary>
        private Guid PackageId
        {
            get
            {
                if (Client.Document is LocalDocument localDocument)
                    return localDocument.PackageId;

                return Client.Document.GetRootPackage().PackageId;
            }
        }

        private Guid DiagramLocation => Client.Document.GetCurrentDiagramId();

        /// <summary>
        /// An 18-unit strip on the right edge of the host with this viewer's full height; for a
        /// host 300 wide the strip starts at x 282.
        /// </summary>
        public override RectangleD ScrollBounds
        {
            get
            {
                var hostSize = Host.GetSize();
                return new RectangleD(hostSize.Width - 18d, 0d, 18d, Height);
            }
        }

        /// <summary>
        /// Returns false during client shutdown without measuring anything. Otherwise only the X of
        /// the two screen locations is compared, so equal X also gives false.
        /// </summary>
        protected override bool IsRightOfEditor
        {
            get
            {
                if (Client != null && Client.IsShuttingDown())
                    return false;

                var location = GetScreenLocation(this);
                var x = location.X;
                location = GetScreenLocation(DiagramEditor);
                return x > location.X;
            }
        }

        #endregion

        #region Public properties

        public override Client Client
        {
            get => base.Client;
            // The six handlers must be removed before base.Client changes, because DiagramEditor
            // and the project are read through Client; the removals hit the old client's objects
            // and the additions the new one's. Without the removals the old client would keep
            // calling into this viewer.
            set
            {
                if (Client != null)
                {
                    Client.GetProject().DocumentChanged -= Project_DocumentChanged;
                    Client.ViewerNameChanged -=
                        Client_ViewerNameChanged;
                    Client.GetProject().Team.StatusChanged -= Team_StatusChanged;
                    DiagramEditor.SelectionChanged -= DiagramEditor_SelectionChanged;
                    DiagramEditor.ActiveDiagramChanged -= DiagramEditor_ActiveDiagramChanged;
                    Client.Commands.AddStateInOutline.Info.NameChanged -= Info_ChangedEvent;
                }
                base.Client = value;
                if (Client != null)
                {
                    Client.GetProject().DocumentChanged += Project_DocumentChanged;
                    Client.ViewerNameChanged +=
                        Client_ViewerNameChanged;
                    Client.GetProject().Team.StatusChanged += Team_StatusChanged;
                    DiagramEditor.SelectionChanged += DiagramEditor_SelectionChanged;
                    DiagramEditor.ActiveDiagramChanged += DiagramEditor_ActiveDiagramChanged;
                    Client.Commands.AddStateInOutline.Info.NameChanged += Info_ChangedEvent;
                }
            }
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the client's editor is of another
        /// type.
        /// </summary>
        public DiagramEditor DiagramEditor => (DiagramEditor) Client.DiagramEditor;

        public CommandContext CommandContext => Quaratia.Platform.CommandContext.DynamicPanel;

        #endregion

        private PopupMenu PageMenu { get; set; }

        /// <summary>
        /// Rename visibility is recomputed each time the menu is fetched: it is shown only when
        /// exactly one id is selected.
        /// </summary>
        private PopupMenu StateMenu
        {
            get
            {
                _stateMenu.FindItem(StandardCommands.Rename.Name).Visible = GetSelectedIds().Count == 1;
                return _stateMenu;
            }
        }

        private PopupMenu DefaultMenu { get; set; }

        private PopupMenu HiddenWidgetMenu { get; set; }

        private void DiagramEditor_ActiveDiagramChanged(object sender, EventArgs e)
        {
            reset();
        }

        private void Project_DocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
        {
            _itemPositions.Clear();
        }

        private void Team_StatusChanged(object sender, TeamStatusEventArgs e)
        {
            UpdateReadOnly();
        }

        /// <summary>
        /// ReadOnly is true when there is no active editor or it refuses edits; the page item is
        /// then refreshed so it reflects the new mode.
        /// </summary>
        private void UpdateReadOnly()
        {
            var editor = Client.GetActiveEditor();
            ReadOnly = editor == null || !editor.CanEdit();

            RefreshItem(_pageItem, -1);
        }

        /// <summary>
        /// The popup is always hidden first, and a new one is shown only when MaxRowsPerState is 1.
        /// </summary>
        protected override void OnDocumentTextChanged(string newDocumentText)
        {
            var isBlank = TextHelper.IsBlank(newDocumentText);
            var oldBehavior = MaxRowsPerState == 1;
            // Counts visible items against MaxRowsPerState; with MaxRowsPerState 1 and two visible
            // items this is true.
            var limited = CollectionHelper.Count(GetVisibleItems()) > MaxRowsPerState;

            HidePopup(PopupLabel);

            if (!oldBehavior)
                return;

            // Blank text shows the right-click hint unless the list is limited. In that case the
            // method returns with the popup left hidden.
            if (isBlank)
            {
                if (limited)
                    return;

                PopupLabel.Y = 46;
                PopupLabel.Text = CustomTranslation.RightClickForMoreInfo;
                PopupLabel.Width = Width;
                CenterPopup(PopupLabel, true);
                return;
            }

            // Non-blank text becomes three centred spans, with the document text in bold primary
            // colour between two medium-colour messages.
            PopupLabel.Y = 46;
            PopupLabel.AttributedString =
                new AttributedString(new[]
                {
                    new AttributedParagraph(new[]
                        {
                            new AttributedTextSpan(CustomTranslation.Unlimbo, null)
                            {
                                Typeface = PopupLabel.Font.GetTypeface(),
                                Color = Colors.GetUIColors().MediumTextColor
                            },
                            new AttributedTextSpan(newDocumentText ?? "", null)
                            {
                                Typeface = PopupLabel.Font.ToBold().GetTypeface(),
                                Color = Colors.GetUIColors().PrimaryTextColor
                            },
                            new AttributedTextSpan(CustomTranslation.PleaseCopyThisText, null)
                            {
                                Typeface = PopupLabel.Font.GetTypeface(),
                                Color = Colors.GetUIColors().MediumTextColor
                            }
                        },
                        AxStringAlignment.Center, 0d, default(ParagraphMargins))
                });
            PopupLabel.Width = Width;
            CenterPopup(PopupLabel, true);
        }

        /// <summary>
        /// Highlight fills are drawn before base.OnPaint, so the regular content paints over them.
        /// Inactive regions are skipped, and each fill uses a square-cornered box shaped to the
        /// region's geometry.
        /// </summary>
        public override void OnPaint(ICanvas canvas)
        {
            if (!CollectionHelper.IsEmpty(_highlightedItems))
                foreach (var region in HighlightRegions)
                {
                    if (!region.GetState().IsActive())
                        continue;

                    var rect2 = new BoxShape((Length?) null, Quaratia.Platform.BoxModel.BorderBox);
                    rect2.SetCornerRadius(new Length(0d));
                    rect2.SetGeometry(region.GetGeometry());
                    var painter = canvas.GetPainter();
                    var color = Colors.GetUIColors().GroupHighlightColor;
                    painter.FillShape(color.ToBrush(), rect2);
                }

            base.OnPaint(canvas);
        }

        private DocumentSettings DocumentSettings => Client.GetProject().DocumentSettings;

        /// <summary>
        /// Collections and flags are created before Client is assigned, so the handlers the Client
        /// setter attaches find them ready. Auto-expand and auto-scroll start on.
        /// </summary>
        public FSM(ClientBase client)
        {
            _itemPositions = new Dictionary<Guid, Point2D>();
            _activeItems = new List<ViewerItem>();
            _highlightedItems = new HashSet<ViewerItem>();
            _selectedAncestors = new HashSet<ViewerItem>();
            _autoExpand = true;
            _autoScroll = true;

            Client = (Client) client;

            CanHaveSelection = false;
            SetDragHandler(new DragDropHandler());
            InitContainerCommands();
            InitRepeaterCommands();
            InitStateCommands();
            InitPopupCommands();
            InitMouseCommands();
            InitOtherCommands();
            EnableScrollIntoView(true);
            InitMenus();
            richWebViewer.UpdateContextMenuItems(true);
        }

        /// <summary>
        /// Widgets, states and the page each map to their own target type; any other item kind
        /// yields null. A page item reaches its diagram through DiagramLookup.
        /// </summary>
        protected override ISelectionTarget CreateSelectionTarget(ViewerItem item)
        {
            if (item is WidgetItem widgetItem)
                return CreateWidgetTarget(widgetItem.Widget);

            if (item is StateItem stateItem)
                return new StateTarget(stateItem.State);

            if (item is PageItem pageItem)
                return CreateDiagramTarget(DiagramLookup.Find(pageItem.Client).Diagram);

            return null;
        }

        /// <summary>
        /// Item rectangles are computed before the target is built. Image map regions get a
        /// dedicated target, and anything else must be a DiagramObject or the cast throws.
        /// </summary>
        public static ISelectionTarget CreateWidgetTarget(object widget)
        {
            PrepareItemRects(widget);
            if (widget is ImageMapRegion)
                return new ImageMapRegionTarget((DiagramObject) widget);

            return new WidgetTarget((DiagramObject) widget);
        }

        public static ISelectionTarget CreateDiagramTarget(object diagram)
        {
            return new DiagramTarget((global::pJE.tJh) diagram);
        }

        /// <summary>
        /// Recursive: a repeater computes its item rects and stops. A dynamic panel recurses into
        /// the objects of its current panel diagram only, so nested panels and repeaters inside it
        /// are reached as well. Other objects are left untouched.
        /// </summary>
        private static void PrepareItemRects(object widget)
        {
            var repeater = widget as Repeater;
            var dynamicPanel = widget as DynamicPanel;
            if (repeater != null)
            {
                repeater.CalculateItemRects(true, null, false);
                return;
            }

            if (dynamicPanel != null)
            {
                foreach (var child in dynamicPanel.CurrentPanelDiagram.DiagramObjects)
                    PrepareItemRects(child);
            }
        }

        /// <summary>
        /// Handlers are added to the shared StandardCommands events, so each instance adds its own
        /// subscriptions. The four local commands get empty shortcuts and titles from string
        /// resources.
        /// </summary>
        private void InitContainerCommands()
        {
            StandardCommands.Copy.Executed += CopyItems;
            StandardCommands.Cut.Executed += CutItems;
            StandardCommands.Paste.Executed += PasteItems;
            StandardCommands.delete.Executed += DeleteItems;
            StandardCommands.Rename.Executed += RenameItem;
            StandardCommands.Duplicate.Executed += DuplicateState;

            _unlimboCommand = new Command(StringResources.Get(67680),
                new CommandShortcut(null, null, Array.Empty<ShortcutKey>()), null, null, null, null);
            _unlimboCommand.Executed += Unlimbo;

            _editContainerCommand = new Command(StringResources.Get(67698),
                new CommandShortcut(null, null, Array.Empty<ShortcutKey>()), null, null, null, null);
            _editContainerCommand.Executed += EditContainer;

            _expandAllCommand = new Command(StringResources.Get(20972),
                new CommandShortcut(null, null, Array.Empty<ShortcutKey>()), null, null, null, null);
            _expandAllCommand.Executed += ExpandAll;

            _collapseAllCommand = new Command(StringResources.Get(20982),
                new CommandShortcut(null, null, Array.Empty<ShortcutKey>()), null, null, null, null);
            _collapseAllCommand.Executed += CollapseAll;

            _commandsInitialized = true;
        }

        /// <summary>
        /// Checks run in order: an empty selection or a page item gives the page menu, and a state
        /// item gives the state menu. Any non-widget in the selection gives the default menu.
        /// Otherwise the item is treated as a widget: placeholders get no menu, widgets hidden by
        /// settings get the hidden-widget menu, and any other widget is selected in the editor and
        /// the editor's menu is returned.
        /// </summary>
        public override PopupMenu GetContextMenu(ViewerItem item)
        {
            if (CollectionHelper.IsNullOrEmpty(GetSelectedIds()))
                return PageMenu;

            if (item is PageItem)
                return PageMenu;

            if (item is StateItem)
                return StateMenu;

            if (CollectionHelper.Exists(GetSelectedItems(), IsNonWidgetItem))
                return DefaultMenu;

            var widgetItem = (WidgetItem) item;
            var widget = widgetItem.Widget;
            var editor = (DiagramEditorController) Client.GetActiveEditor();
            if (widgetItem.IsPlaceholder())
                return null;

            if (!widgetItem.VisibleFromSettings)
                return HiddenWidgetMenu;

            editor.Select(widget, true);
            return editor.GetMenus().GetMenu(StringResources.Get(17506));
        }

        /// <summary>
        /// Walks the parent chain of each selected item, including the item itself. Non-container
        /// items are skipped, but the walk still climbs past them. Ids with no item contribute
        /// nothing.
        /// </summary>
        private void UpdateSelectedAncestors()
        {
            var previous = new HashSet<ViewerItem>(_selectedAncestors);
            _selectedAncestors.Clear();
            foreach (var id in GetSelectedIds())
            {
                for (var item = FindItem(id); item != null; item = item.GetParent())
                {
                    if (!(item is ContainerItem))
                        continue;

                    _selectedAncestors.Add(item);
                    item.SetAncestorHighlight(true);
                }
            }

            // Only items that lost ancestor status are cleared. If the old set is {A, B} and the
            // new one {B, C}, A is turned off while B and C stay on.
            previous.ExceptWith(_selectedAncestors);
            foreach (var item in previous)
                item.SetAncestorHighlight(false);
        }
    }
}
