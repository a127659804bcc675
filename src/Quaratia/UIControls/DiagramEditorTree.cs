/*
 * Shows the current project's diagram as an outline tree of widgets, states and a diagram root,
 * and supplies the context menus, actions and background messages for that tree. The Client setter
 * moves event subscriptions from the old client to the new one. Those events reload the tree,
 * clear the cached positions or clear thumbnail caches. Two update methods turn the selected ids
 * into IsOnSelectedPath and IsGroupHighlighted flags, and keep the flagged nodes in sets so the
 * next pass can clear stale flags. OnPaint reads the highlight set to draw group boxes behind the
 * tree rows.
 */
using System;
using System.Collections.Generic;
using Quaratia.Appearance.Colors;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Editor.Widgets.Trees;
using Quaratia.Localization;
using Quaratia.Shared;
using PointD = global::Quaratia.Geometry.Vector2D;
using TextHelper = global::MelsaVan.StringExtensions;
using AxPoint = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.UIControls
{
    public partial class DiagramEditorTree : EntityTree
    {
        private bool isLoadingTree = false;
        private IDiagramObjectOwner currentOwner;
        /// <summary>
        /// Cleared every time the project's change history executes, so no cached position outlives
        /// a document change.
        /// </summary>
        private readonly SafeDictionary<Guid, PointD> cachedPositions = new SafeDictionary<Guid, PointD>();
        private Guid cachedDocumentHash;
        private TreeContextMenu stateMenu;
        private MenuEntry menuEntry1;
        private MenuEntry menuEntry2;
        private MenuEntry menuEntry3;
        private MenuEntry menuEntry4;
        private MenuEntry menuEntry5;
        private MenuEntry menuEntry6;
        private DiagramRootNode diagramRoot;
        private List<DiagramNode> pendingNodes = new List<DiagramNode>();
        /// <summary>
        /// Holds every node whose IsGroupHighlighted flag this tree set. UpdateGroupHighlights uses
        /// it to clear flags on nodes that are no longer highlighted, and OnPaint skips its
        /// highlight pass when it is empty.
        /// </summary>
        private HashSet<DiagramNode> selectedHighlightRoots = new HashSet<DiagramNode>();
        /// <summary>
        /// Group nodes flagged IsOnSelectedPath by the last UpdateSelectedPathMarks call, kept so
        /// the next call can unflag the ones that drop out.
        /// </summary>
        private HashSet<DiagramNode> selectedPathNodes = new HashSet<DiagramNode>();
        private bool actionsCreated;
        private TreeAction unlimboAction;
        private TreeAction editContainerAction;
        private TreeAction expandAction;
        private TreeAction collapseAction;
        private TreeContextMenu rootMenu;
        private TreeContextMenu multiSelectMenu;
        private TreeContextMenu hiddenWidgetMenu;
        private bool scrollToSelection = true;
        private bool expandToSelection = true;
        private DynamicPanel editedPanel;
        private bool panelEditPending;
        private Quaratia.Platform.OrderSort sortOrder;
        private bool sortInProgress;
        private DiagramTreeFilter treeFilter;

        /// <summary>
        /// A PackagedProject supplies its own PackageId. Any other project falls back to the
        /// PackageId of its Package property.
        /// </summary>
        private Guid PackageId
        {
            get
            {
                var packagedProject = Client.CurrentProject as PackagedProject;
                if (packagedProject != null)
                    return packagedProject.PackageId;
                return Client.CurrentProject.Package.PackageId;
            }
        }

        private Guid ProjectId
        {
            get { return Client.CurrentProject.Id; }
        }

        /// <summary>
        /// Returns an 18-unit-wide strip along the right edge of the host view, as tall as the
        /// tree. For example, a 300-wide view gives a strip from x 282 to 300.
        /// </summary>
        public override UIElements.TreeMaskData SearchMask
        {
            get
            {
                var hostSize = Host.ViewSize;
                return new UIElements.TreeMaskData(hostSize.Width - 18d, 0d, 18d, Height);
            }
        }

        /// <summary>
        /// Detaches every handler from the old client before the base assignment and attaches them
        /// to the new one afterwards, so a replaced client no longer calls into this tree.
        /// DiagramEditor is read through Client, so its handlers follow the same switch. Setting
        /// null only detaches.
        /// </summary>
        public override IApplicationClient Client { get { return base.Client; }
            set
            {
                if (Client != null)
                {
                    Client.Project.ChangeHistoryExecuting -= document_ChangeHistory_Executing;
                    Client.ProjectClosed -= new EventHandler(client_ProjectClosed);
                    Client.Project.Team.UsersChanged -= Team_UsersChanged;
                    DiagramEditor.SelectedWidgetsChanged -= DiagramEditor_SelectedWidgetsChanged;
                    DiagramEditor.IsMarkingThatDiagramEditNoteChanged -= DiagramEditor_IsMarkingThatDiagramEditNoteChanged;
                    Client.Commands.AddStateInOutline.Info.Changed -= AddStateInOutline_InfoChanged;
                }
                base.Client = value;
                if (Client != null)
                {
                    Client.Project.ChangeHistoryExecuting += document_ChangeHistory_Executing;
                    Client.ProjectClosed += new EventHandler(client_ProjectClosed);
                    Client.Project.Team.UsersChanged += Team_UsersChanged;
                    DiagramEditor.SelectedWidgetsChanged += DiagramEditor_SelectedWidgetsChanged;
                    DiagramEditor.IsMarkingThatDiagramEditNoteChanged += DiagramEditor_IsMarkingThatDiagramEditNoteChanged;
                    Client.Commands.AddStateInOutline.Info.Changed += AddStateInOutline_InfoChanged;
                }
            }
        }

        /// <summary>
        /// Casts the client's editor directly, so an editor that is not a MainEditor throws
        /// InvalidCastException.
        /// </summary>
        public MainEditor DiagramEditor => (MainEditor)Client.DiagramEditor;

        private void DiagramEditor_IsMarkingThatDiagramEditNoteChanged(object a, EventArgs b)
        {
            ClearAllThumbnailCaches();
        }

        private void document_ChangeHistory_Executing(object a, ChangeHistoryEventArgs<DocumentChangeAction> b)
        {
            cachedPositions.Clear();
        }

        /// <summary>
        /// Reloading recomputes ReadOnly from the current lock state, so a change in team users can
        /// switch the tree between editable and read-only.
        /// </summary>
        private void Team_UsersChanged(object a, UsersChangedEventArgs b)
        {
            LoadTree();
        }

        /// <summary>
        /// The tree is read-only when CurrentAxPoint returns null or reports that diagrams cannot
        /// be edited. After that the whole tree is refreshed from diagramRoot.
        /// </summary>
        private void LoadTree()
        {
            AxPoint lockState = Client.CurrentAxPoint();
            ReadOnly = lockState == null || !lockState.CanEditDiagrams;
            RefreshNode(diagramRoot, -1);
        }

        /// <summary>
        /// Hides the background text first, so every early return leaves it hidden. Text appears
        /// only when there is exactly one root. With an empty filter it says so only when no row
        /// exists beyond that root. With a filter it shows a centered three-run message.
        /// </summary>
        protected override void UpdateBackDraw(string filterText)
        {
            bool filterEmpty = TextHelper.IsBlank(filterText);
            bool notSingleRoot = !(RootCount() == 1);
            // True when at least one visible node exists beyond the roots. For example, one root
            // and one visible node give 1 > 1, which is false, so the empty-tree message is shown.
            bool hasRows = CollectionHelper.Count(VisibleNodes()) > RootCount();
            HideBackDraw(treeBackDraw);
            if (notSingleRoot)
                return;
            if (filterEmpty)
            {
                if (hasRows)
                    return;
                treeBackDraw.Y = 46d;
                treeBackDraw.Text = StringStash.Get(66986);
                treeBackDraw.Width = Width;
                ShowBackDraw(treeBackDraw, true);
                return;
            }
            treeBackDraw.Y = 46d;
            // Medium-colored prefix, the filter text in bold primary color, then a medium-colored
            // suffix. A filter of "btn" sits bold between the two localized strings.
            var runs = new TextRun[3];
            var prefixRun = new TextRun(TextHelper.Localize(StringStash.Get(67032)), null);
            prefixRun.Typeface = treeBackDraw.Font.ToTypeface();
            prefixRun.Color = ColorStash.tree.MediumTextColor;
            runs[0] = prefixRun;
            var filterRun = new TextRun(filterText ?? "", null);
            filterRun.Typeface = treeBackDraw.Font.ToBold().ToTypeface();
            filterRun.Color = ColorStash.tree.PrimaryTextColor;
            runs[1] = filterRun;
            var suffixRun = new TextRun(TextHelper.Localize(StringStash.Get(37130)), null);
            suffixRun.Typeface = treeBackDraw.Font.ToTypeface();
            suffixRun.Color = ColorStash.tree.MediumTextColor;
            runs[2] = suffixRun;
            var paragraphs = new TextParagraph[1];
            paragraphs[0] = new TextParagraph(runs, Quaratia.Platform.AxStringAlignment.Center, 0d, default(ParagraphStyle));
            treeBackDraw.AttributedString = new AttributedString(paragraphs);
            treeBackDraw.Width = Width;
            ShowBackDraw(treeBackDraw, true);
        }

        /// <summary>
        /// Highlight boxes are drawn before base.OnPaint, so the normal row content paints over
        /// them. Only items whose node has IsGroupHighlighted get a box.
        /// </summary>
        public override void OnPaint(DrawingContext a)
        {
            if (!CollectionHelper.IsEmpty(selectedHighlightRoots))
            {
                foreach (var item in TreeItems)
                {
                    if (!item.Node.IsGroupHighlighted)
                        continue;
                    var boxGeometry = new BoxGeometry(null, Quaratia.Platform.BoxModel.BorderBox);
                    // Zero-width borders make the box cover exactly the item bounds.
                    boxGeometry.SetSidesEqual(new BorderWidth(0d));
                    boxGeometry.AddBox(item.Bounds);
                    a.Graphics.DrawBox(ColorStash.tree.GroupHighlightColor.DrawingColor, boxGeometry);
                }
            }
            base.OnPaint(a);
        }

        private ProjectDocumentSettings DocumentSettings
        {
            get { return Client.Project.DocumentSettings; }
        }

        /// <summary>
        /// Client is assigned before anything else, so the event handlers are attached before
        /// actions, menus and outline actions are set up. The vertical scroll bar is made
        /// permanently visible at the end.
        /// </summary>
        public DiagramEditorTree(IMainClient client)
        {
            _DrawingDisposeManager.Start();
            Client = client;
            SetShowRootLines(false);
            SetTreeFilter(new DiagramTreeFilter());
            SetupActions();
            SetupDesignAreaActions();
            SetupSortingActions();
            SetupTreeTraversal();
            BuildContextMenu();
            BuildStateMenus();
            SetAutoScroll(true);
            SetupOutlineActions();
            VerticalScrollBar.SetAlwaysVisible(true);
        }

        /// <summary>
        /// A compact layout never counts as docked right. Otherwise the screen X positions are
        /// compared; for example, a tree at x 900 and the editor at x 0 gives true.
        /// </summary>
        protected override bool IsDockedRight
        {
            get
            {
                if (Client != null && Client.IsCompactLayout)
                    return false;
                double treeX = ScreenLocationOf(this).X;
                return treeX > ScreenLocationOf(DiagramEditor).X;
            }
        }

        /// <summary>
        /// Chooses metadata by node type. Widget nodes go through MetadataForNode, and the root
        /// node uses the diagram of its client converted to a main client. Any other node type gets
        /// null.
        /// </summary>
        protected override OutlineRowMetadata CreateRowMetadata(DiagramNode node)
        {
            var widgetNode = node as WidgetNode;
            if (widgetNode != null)
                return MetadataForNode(widgetNode.Widget);
            var stateNode = node as StateNode;
            if (stateNode != null)
                return new StateOutlineRowMetadata(stateNode.State);
            var rootNode = node as DiagramRootNode;
            if (rootNode != null)
                return MetadataForTreeNode(MainClientHelper.AsMainClient(rootNode.Client).Diagram);
            return null;
        }

        /// <summary>
        /// Refreshes repeater rows first so the metadata sees current rows. Image map regions get
        /// their own metadata type. Anything else is cast to DiagramObject, which throws for other
        /// types.
        /// </summary>
        public static OutlineRowMetadata MetadataForNode(object a)
        {
            PrepareRepeaters(a);
            if (a is ImageMapRegion)
                return new ImageMapOutlineRowMetadata((DiagramObject)a);
            return new NormalOutlineRowMetadata((DiagramObject)a);
        }

        public static OutlineRowMetadata MetadataForTreeNode(object payload)
        {
            return new DiagramObjectTreeNodeMetadata((IDiagramObjectOwner)payload);
        }

        /// <summary>
        /// A repeater is refreshed and not searched further. A dynamic panel is searched
        /// recursively through the objects of its current panel diagram only, so nested panels in
        /// that diagram are reached.
        /// </summary>
        private static void PrepareRepeaters(object a)
        {
            var repeater = a as Repeater;
            var panel = a as DynamicPanel;
            if (repeater != null)
            {
                repeater.RefreshRows(true, null, false);
                return;
            }
            if (panel != null)
            {
                foreach (var child in panel.CurrentPanelDiagram.DiagramObjects)
                    PrepareRepeaters(child);
            }
        }

        public Quaratia.Platform.CommandContext ContextForKeyboardShortcuts
        {
            get { return Quaratia.Platform.CommandContext.DynamicPanel; }
        }

        /// <summary>
        /// Routes the shared cut, copy, paste, delete, rename and state actions to this tree's
        /// handlers. It also creates four tree-only actions with empty shortcuts. Calling it again
        /// would subscribe every handler twice.
        /// </summary>
        private void SetupActions()
        {
            Actions.Cut.Executed += CutSelected;
            Actions.Copy.Executed += CopySelected;
            Actions.Paste.Executed += PasteSelected;
            Actions.@delete.Executed += DeleteSelected;
            Actions.Rename.Executed += RenameSelected;
            Actions.DuplicateState.Executed += DuplicateState;
            Actions.EditState.Executed += EditState;
            unlimboAction = new TreeAction(StringStash.Get(67092), new ActionShortcut(null, null, Array.Empty<KeyStroke>()), null, null, null, null);
            unlimboAction.Executed += Unlimbo;
            editContainerAction = new TreeAction(StringStash.Get(67110), new ActionShortcut(null, null, Array.Empty<KeyStroke>()), null, null, null, null);
            editContainerAction.Executed += EditContainer;
            expandAction = new TreeAction(StringStash.Get(20026), new ActionShortcut(null, null, Array.Empty<KeyStroke>()), null, null, null, null);
            expandAction.Executed += ExpandSelected;
            collapseAction = new TreeAction(StringStash.Get(20036), new ActionShortcut(null, null, Array.Empty<KeyStroke>()), null, null, null, null);
            collapseAction.Executed += CollapseSelected;
            actionsCreated = true;
        }

        /// <summary>
        /// The checks run in a fixed order. No selection or the root node gives the root menu, a
        /// state gives the state menu, and any multi-selection node gives the multi-select menu.
        /// Otherwise the node is cast to WidgetNode, which throws for any other type.
        /// </summary>
        public override TreeContextMenu ContextMenuForNode(DiagramNode node)
        {
            if (CollectionHelper.IsNullOrEmpty(SelectedIds) || node is DiagramRootNode)
                return RootMenu;
            if (node is StateNode)
                return StateMenu;
            if (CollectionHelper.Any(SelectedNodes, IsMultiSelectionNode))
                return MultiSelectMenu;
            var widgetNode = (WidgetNode)node;
            var widget = widgetNode.Widget;
            var menuProvider = (WidgetMenuProvider)Client.CurrentAxPoint();
            // Inaccessible widgets get no menu. These checks run before SelectWidget, so a widget
            // that is inaccessible or hidden by settings is never selected in the provider.
            if (widgetNode.IsInaccessible)
                return null;
            if (!widgetNode.VisibleFromSettings)
                return HiddenWidgetMenu;
            menuProvider.SelectWidget(widget, true);
            return menuProvider.ContextMenus.Get(StringStash.Get(16560));
        }

        private TreeContextMenu RootMenu
        {
            get { return rootMenu; }
            set { rootMenu = value; }
        }

        /// <summary>
        /// Rename is visible only when exactly one id is selected. For example, two selected states
        /// hide it.
        /// </summary>
        private TreeContextMenu StateMenu
        {
            get
            {
                stateMenu.FindItem(Actions.Rename.Name).Visible = SelectedIds.Count == 1;
                return stateMenu;
            }
        }

        private TreeContextMenu MultiSelectMenu
        {
            get { return multiSelectMenu; }
            set { multiSelectMenu = value; }
        }

        private TreeContextMenu HiddenWidgetMenu
        {
            get { return hiddenWidgetMenu; }
            set { hiddenWidgetMenu = value; }
        }

        /// <summary>
        /// For each selected id, walks from the node up through its parents and flags every
        /// GroupNode found, including the selected node itself if it is a group. Ids with no node
        /// are skipped. Nodes in the previous set but not the new one are unflagged afterwards.
        /// Nodes still on a path are simply flagged again.
        /// </summary>
        private void UpdateSelectedPathMarks()
        {
            var previous = new HashSet<DiagramNode>(selectedPathNodes);
            selectedPathNodes.Clear();
            foreach (Guid id in SelectedIds)
            {
                DiagramNode node = FindNodeById(id);
                while (node != null)
                {
                    if (node is GroupNode)
                    {
                        selectedPathNodes.Add(node);
                        node.IsOnSelectedPath = true;
                    }
                    node = node.Parent;
                }
            }
            previous.ExceptWith(selectedPathNodes);
            foreach (var node in previous)
                node.IsOnSelectedPath = false;
        }

        /// <summary>
        /// A selected group, state, dynamic panel or repeater highlights its descendants but not
        /// itself. A widget below top level highlights its parent and all of the parent's
        /// descendants. For example, selecting a button inside group G flags G and G's children.
        /// Top-level widgets and the root add nothing.
        /// </summary>
        private void UpdateGroupHighlights()
        {
            var previous = new HashSet<DiagramNode>(selectedHighlightRoots);
            selectedHighlightRoots.Clear();
            foreach (Guid id in SelectedIds)
            {
                DiagramNode node = FindNodeById(id);
                if (node == null || node == RootNode)
                    continue;
                if (node is GroupNode || node is StateNode || node is DynamicPanelNode || node is RepeaterNode)
                {
                    HighlightDescendants(node);
                    continue;
                }
                if (!(node is WidgetNode))
                    continue;
                if (node.Parent != RootNode)
                {
                    DiagramNode parent = node.Parent;
                    parent.IsGroupHighlighted = true;
                    selectedHighlightRoots.Add(parent);
                    HighlightDescendants(parent);
                }
            }
            previous.ExceptWith(selectedHighlightRoots);
            foreach (var node in previous)
                node.IsGroupHighlighted = false;
        }

        /// <summary>
        /// Descendants whose Current is true are skipped, so they are neither added to the set nor
        /// flagged.
        /// </summary>
        private void HighlightDescendants(DiagramNode node)
        {
            foreach (var child in node.Descendants())
            {
                if (child.Current)
                    continue;
                selectedHighlightRoots.Add(child);
                child.IsGroupHighlighted = true;
            }
        }
    }
}
