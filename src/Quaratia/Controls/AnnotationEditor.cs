/*
 * Hosts the notes editor: a fields panel with the current target's annotation, a dropdown of
 * adaptive views, and a tree of the current diagram's annotated items, stacked in the order
 * InitializeComponents adds them. Client events drive it: focus changes set AnnotationTarget,
 * document changes rewire field-set handlers and rebuild the view list, and selection changes
 * refresh and filter the tree. Most paths end in ResetView, which reloads the fields view for
 * CurrentAnnotation and refills the tree from the diagram. ContentChanged is raised through a weak
 * handler list. The nested FormattingToolbar builds one row of font and style controls and hides
 * some of them as the width shrinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Annotation;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Localization;
using S2p;
using AdaptiveView = global::dln.ulx;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Controls
{

    /// <summary>
    /// This user control hosts the more top-level elements in the Notes editor:
    /// - The annotation fields
    /// - A selector of adaptive views
    /// - A tree of the annotated items of a diagram
    /// </summary>
    public class AnnotationEditor : StackPanel
    {
        /// <summary>
        /// Resource keys. DefaultViewKey and SpecialViewItemKey are looked up through Localizer and
        /// compared with the dropdown text, so the localized strings also serve as item values;
        /// FieldsViewNameKey goes to the fields view constructor and SeparatorStyleKey names the
        /// separator background style.
        /// </summary>
        const string FieldsViewNameKey = "FieldsViewName";
        const string SeparatorStyleKey = "SeparatorStyle";
        const string DefaultViewKey = "DefaultView";
        const string SpecialViewItemKey = "SpecialViewItem";

        /// <summary>
        /// Written only by the AnnotationTarget setter, which also clears focus, updates the
        /// enabled state and forces a page reset.
        /// </summary>
        IAnnotatable annotationTarget;
        AdaptiveView selectedView;
        readonly QueryClient client;
        IDocumentHost documentHost;
        /// <summary>
        /// Last document seen by Client_DocumentChanged; it stays null until the first call, and
        /// that tells the handler there are no earlier subscriptions to drop.
        /// </summary>
        IAnnotationDocument document;
        StackPanel fieldsPanel;
        DropDown viewSelector;
        StackPanel viewPanel;
        public AnnotationFieldsView FieldsView;
        public AnnotationTreeView AnnotationTree;
        /// <summary>
        /// Cached field collections, so the field-set Changed handlers can unsubscribe from the
        /// collection they hooked before subscribing to the one the document now returns.
        /// </summary>
        AnnotationFieldCollection pageFields;
        AnnotationFieldCollection diagramFields;
        /// <summary>
        /// Backing store for the ContentChanged event's add and remove accessors.
        /// </summary>
        readonly WeakEventList contentChangedHandlers;

        QueryClient Client
        {
            get { return client; }
        }

        void Client_EditModeChanged(object sender, EditModeEventArgs e)
        {
            SetEnabled(Client.CanEdit());
        }

        /// <summary>
        /// The tree is kept exactly as wide as the editor and laid out again before the base resize
        /// logic runs.
        /// </summary>
        protected override void OnResize(ResizeEventArgs ea)
        {
            if (AnnotationTree != null)
            {
                AnnotationTree.Width = Width;
                AnnotationTree.PerformLayout(false);
            }
            base.OnResize(ea);
        }

        /// <summary>
        /// Builds the three child areas. The order of the AddChild calls sets their vertical order:
        /// fields, view selector, tree. With no current diagram, the fields view starts with a null
        /// diagram.
        /// </summary>
        void InitializeComponents()
        {
            global::pJE.tJh currentDiagram = Client.GetCurrentDiagram();
            FieldsView = new AnnotationFieldsView(Client, FieldsViewNameKey, currentDiagram == null ? null : currentDiagram.BaseDiagram);
            FieldsView.ContentChanged += FieldsView_ContentChanged;

            fieldsPanel = new StackPanel(true, 0d, true, null);
            fieldsPanel.SetMargin(new Thickness(0d, 1d, 0d, 0d));

            Control fieldsSeparator = new Control();
            fieldsSeparator.SetMargin(new Thickness(0d, 27d, 0d, 0d));
            // Each separator is a one-unit-high control painted with the separator style; the
            // height is validated before it is assigned.
            double separatorHeight = 1d;
            ValidateSize(separatorHeight);
            fieldsSeparator.Height = separatorHeight;
            fieldsSeparator.SetBackgroundStyle(SeparatorStyleKey);
            fieldsPanel.AddChildren(new Control[] { FieldsView, fieldsSeparator });
            AddChild(fieldsPanel, true);

            viewSelector = new DropDown();
            // The dropdown is not editable, so user choices come from the item list built by
            // UpdateViewSelector.
            viewSelector.SetEditable(false);
            viewSelector.SetFitWidth(true);
            viewSelector.SetShowArrow(true);
            viewSelector.SetMargin(new Thickness(14d, 12d));
            viewSelector.SelectionChanged += ViewSelector_SelectionChanged;

            viewPanel = new StackPanel(true, 0d, true, null);
            viewPanel.SetMargin(new Thickness(0d, 0d, 0d, 0d));

            Control viewSeparator = new Control();
            viewSeparator.SetMargin(new Thickness(0d, 0d, 0d, 0d));
            separatorHeight = 1d;
            ValidateSize(separatorHeight);
            viewSeparator.Height = separatorHeight;
            viewSeparator.SetBackgroundStyle(SeparatorStyleKey);
            viewPanel.AddChildren(new Control[] { viewSelector, viewSeparator });
            AddChild(viewPanel, true);

            AnnotationTree = new AnnotationTreeView();
            AnnotationTree.Client = Client;
            AnnotationTree.SetAutoScroll(true);
            AnnotationTree.SetPadding(0d);
            AnnotationTree.SelectedNodeChanged += AnnotationTree_SelectedNodeChanged;
            AddChild(AnnotationTree, true);
        }

        /// <summary>
        /// Edits in the fields view are re-raised as this control's ContentChanged.
        /// </summary>
        void FieldsView_ContentChanged(object sender, EventArgs e)
        {
            OnContentChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Picking a node in the tree pushes the node's diagram item into the client selection
        /// service.
        /// </summary>
        void AnnotationTree_SelectedNodeChanged(object sender, ValueEventArgs<IDiagramItem> e)
        {
            Client.GetSelectionService().Select(e.Value, false);
        }

        /// <summary>
        /// Marks every input it receives as handled.
        /// </summary>
        void Toolbar_InputReceived(object sender, InputEventArgs e)
        {
            e.SetHandled(true);
        }

        /// <summary>
        /// Detaches from the previous view before switching, so its Changed event no longer
        /// triggers ResetView. Assigning SelectedView resets the view only when the value differs.
        /// With no view, the dropdown shows the localized default label.
        /// </summary>
        void Client_SelectedViewChanged(object sender, EventArgs e)
        {
            if (!Configurations.AllowAnnotations)
                return;

            AdaptiveView view = SelectedView;
            if (view != null)
                view.Changed -= SelectedView_Changed;

            view = Client.GetSelectedView();
            SelectedView = view;

            if (view == null)
            {
                viewSelector.SetText(Localizer.GetString(DefaultViewKey));
                return;
            }

            viewSelector.SetText(view.Name);
            view.Changed += SelectedView_Changed;
        }

        /// <summary>
        /// Drops the handlers attached to the previous document's field sets, then attaches
        /// handlers to the client's current document. The new document is stored last, so the
        /// detach step still sees the old one.
        /// </summary>
        void Client_DocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
        {
            if (!Configurations.AllowAnnotations)
                return;

            // On the first call no document is stored yet, so there is nothing to detach.
            if (document != null)
            {
                AnnotationFieldSet oldPageFieldSet = HostDocument.PageFragmentAnnotationFieldSet;
                oldPageFieldSet.Changed -= PageFragmentFieldSet_Changed;
                oldPageFieldSet.GetFields().Changed -= PageFragmentFields_Changed;

                AnnotationFieldSet oldDiagramFieldSet = document.DiagramObjectAnnotationFieldSet;
                oldDiagramFieldSet.Changed -= DiagramObjectFieldSet_Changed;
                oldDiagramFieldSet.GetFields().Changed -= DiagramObjectFields_Changed;
                oldDiagramFieldSet.ViewsChanged -= DiagramObjectFieldSet_ViewsChanged;

                AdaptiveView view = SelectedView;
                if (view != null)
                    view.Changed -= SelectedView_Changed;
            }

            ProjectDocument current = Client.GetDocument();

            AnnotationFieldSet pageFieldSet = current.PageFragmentAnnotationFieldSet;
            pageFields = pageFieldSet.GetFields();
            pageFieldSet.Changed += PageFragmentFieldSet_Changed;
            pageFieldSet.GetFields().Changed += PageFragmentFields_Changed;

            AnnotationFieldSet diagramFieldSet = current.DiagramObjectAnnotationFieldSet;
            diagramFields = pageFieldSet.GetFields();
            diagramFieldSet.ViewsChanged += DiagramObjectFieldSet_ViewsChanged;

            // The view list is rebuilt for the new document, and the dropdown falls back to the
            // default label.
            UpdateViewSelector();
            viewSelector.SetText(Localizer.GetString(DefaultViewKey));
            document = current;
        }

        /// <summary>
        /// Change notifications from views other than the client's selected view are ignored.
        /// </summary>
        void SelectedView_Changed(object sender, EventArgs e)
        {
            if (Client.GetSelectedView() == (AdaptiveView)sender)
                ResetView(false);
        }

        /// <summary>
        /// The field set may now hand out a different collection. The cached collection is
        /// unhooked, the view is refreshed, and the handler is attached to whatever collection the
        /// document returns now.
        /// </summary>
        void DiagramObjectFieldSet_Changed(object sender, EventArgs e)
        {
            diagramFields.Changed -= DiagramObjectFields_Changed;
            ResetView(false);
            document.DiagramObjectAnnotationFieldSet.GetFields().Changed += DiagramObjectFields_Changed;
        }

        void DiagramObjectFields_Changed(object sender, EventArgs e)
        {
            ResetView(false);
        }

        /// <summary>
        /// Same pattern as the diagram field set: unhook the cached page collection, refresh, then
        /// hook the collection the document currently returns.
        /// </summary>
        void PageFragmentFieldSet_Changed(object sender, EventArgs e)
        {
            pageFields.Changed -= PageFragmentFields_Changed;
            ResetView(false);
            document.PageFragmentAnnotationFieldSet.GetFields().Changed += PageFragmentFields_Changed;
        }

        void PageFragmentFields_Changed(object sender, EventArgs e)
        {
            ResetView(false);
        }

        /// <summary>
        /// After the view list changes, the selected view is looked up again by name in the current
        /// field set. Whatever FindView returns is handed back to the client.
        /// </summary>
        void DiagramObjectFieldSet_ViewsChanged(object sender, EventArgs e)
        {
            UpdateViewSelector();

            AdaptiveView current = Client.GetSelectedView();
            if (current == null)
                return;

            AdaptiveView view = Client.GetDocument().DiagramObjectAnnotationFieldSet.FindView(current.Name);
            Client.SetSelectedView(view);
        }

        /// <summary>
        /// Item zero is always the localized default label, followed by each view's name. The panel
        /// is shown only when at least one view exists: two views give three items and the panel is
        /// visible, no views give one item and it is hidden.
        /// </summary>
        void UpdateViewSelector()
        {
            List<string> items = new List<string>();
            items.Add(Localizer.GetString(DefaultViewKey));
            items.AddRange(Client.GetDocument().DiagramObjectAnnotationFieldSet.GetViews().Select(view => view.Name));

            viewSelector.SetItems(items);
            viewPanel.Visible = items.Count > 1;
        }

        /// <summary>
        /// Works from the displayed text. The special item only puts the default label back,
        /// without changing the selection. The default label clears the client's view. Any other
        /// text is matched by name, and names FindView cannot resolve change nothing.
        /// </summary>
        void ViewSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string text = viewSelector.GetText();

            if (text == Localizer.GetString(SpecialViewItemKey))
            {
                viewSelector.SetText(Localizer.GetString(DefaultViewKey));
                return;
            }

            if (text == Localizer.GetString(DefaultViewKey))
            {
                Client.SetSelectedView(null);
                return;
            }

            AdaptiveView view = Client.GetDocument().DiagramObjectAnnotationFieldSet.FindView(text);
            if (view != null)
                Client.SetSelectedView(view);
        }

        /// <summary>
        /// Applies the current selection filter to the annotation tree.
        /// </summary>
        public void ApplyFilter()
        {
            // Nothing is filtered until the tree has a root node.
            if (AnnotationTree.GetRootNode() == null)
                return;

            // With FilterWidgetAnn on, the fields panel is hidden while any object is selected.
            // With it off, the panel is always shown.
            fieldsPanel.Visible = ClientSettings.FilterWidgetAnn ? !Client.Editor.GetSelectedObjects().Any() : true;

            // Nodes that carry an annotation get zero indent while the search and layout run, then
            // get back the tree's standard IndentWidth before the final layout.
            List<AnnotationNode> nodes = AnnotationTree.GetNodes().OfType<AnnotationNode>().Where(node => node.HasAnnotation()).ToList();
            foreach (AnnotationNode node in nodes)
                node.Indent = 0;

            // Runs the tree search with FilterNode as the predicate and empty search text.
            AnnotationTree.Search(FilterNode, "", false);
            AnnotationTree.UpdateLayout();

            foreach (AnnotationNode node in nodes)
                node.Indent = AnnotationTree.IndentWidth;

            AnnotationTree.PerformLayout(false);
        }

        public void ApplySearch()
        {
            AnnotationTree.ApplySearch();
        }

        /// <summary>
        /// Decides whether a tree item stays visible. With FilterWidgetAnn on: two or more selected
        /// objects hide every item, and one selected object that cannot be annotated hides every
        /// item; otherwise a node with an annotation is kept, an empty selection keeps all, and any
        /// other node is kept only if a selected object's id equals the annotation's owner id. With
        /// FilterWidgetAnn off, every item is kept.
        /// </summary>
        bool FilterNode(TreeItem item)
        {
            SelectedObjectCollection selection = Client.Editor.GetSelectedObjects();

            if (ClientSettings.FilterWidgetAnn)
            {
                if (selection.Count > 1)
                    return false;
                if (selection.Count == 1 && !selection.Where(x => x.CanAnnotate).ToList().Any())
                    return false;
            }

            AnnotationNode annNode = (AnnotationNode)item;

            if (!ClientSettings.FilterWidgetAnn || annNode.HasAnnotation())
                return true;

            if (selection.IsEmpty())
                return true;

            return selection.Any(x => x.GetId() == annNode.Annotation.OwnerId);
        }

        /// <summary>
        /// ReadOnly is updated before the AllowPageNotes check, so it follows edit rights even when
        /// page notes are disabled. A focused IAnnotationHost is resolved through
        /// AnnotatableResolver; otherwise the focused object is used directly if it is
        /// IAnnotatable, and null if it is not.
        /// </summary>
        void Client_FocusChanged(object sender, EventArgs e)
        {
            ReadOnly = !Client.CanEdit();

            if (!Configurations.AllowPageNotes)
                return;

            IAnnotationHost host = Client.GetFocusedObject() as IAnnotationHost;
            IAnnotatable target;
            if (host == null)
                target = Client.GetFocusedObject() as IAnnotatable;
            else
                target = AnnotatableResolver.Resolve(host);

            AnnotationTarget = target;
        }

        void Client_ThemeChanged(object sender, ThemeChangedEventArgs e)
        {
            FieldsView.RefreshStyle();
            AnnotationTree.RefreshNodes();
        }

        /// <summary>
        /// Before the diagram switches, the current base diagram's s0tC receives
        /// Diagram_AnnotationsChanged; Client_DiagramChanged later passes the same handler to o0tZ
        /// on the new diagram.
        /// </summary>
        void Client_DiagramChanging(object sender, EventArgs e)
        {
            global::pJE.tJh diagram = Client.GetCurrentDiagram();
            if (diagram != null)
                diagram.BaseDiagram.s0tC(Diagram_AnnotationsChanged);
        }

        void Client_DiagramChanged(object sender, EventArgs e)
        {
            SetEnabled(Client.CanEdit());

            global::pJE.tJh diagram = Client.GetCurrentDiagram();
            if (diagram != null)
                diagram.BaseDiagram.o0tZ(Diagram_AnnotationsChanged);
        }

        /// <summary>
        /// Order matters: nodes are refreshed, then filtered for the new selection, then the
        /// selected items are marked in the filtered tree.
        /// </summary>
        void Client_SelectionChanged(object sender, EventArgs e)
        {
            SetEnabled(Client.CanEdit());
            AnnotationTree.RefreshNodes();
            ApplyFilter();
            AnnotationTree.SelectNodes(Client.Editor.GetSelectedItems());
        }

        public event EventHandler ContentChanged
        {
            add { contentChangedHandlers.Add(value, true); }
            remove { contentChangedHandlers.Remove(value); }
        }

        void OnContentChanged(EventArgs e)
        {
            contentChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// ContentChanged is always raised. The tree and fields are rebuilt only when the tree
        /// reports no edit in progress.
        /// </summary>
        void Diagram_AnnotationsChanged(object sender, EventArgs e)
        {
            OnContentChanged(EventArgs.Empty);

            if (AnnotationTree.IsEditing())
                return;

            ResetView(false);
        }

        /// <summary>
        /// Expands the tree down to the annotation with this id, focuses the text box for the given
        /// field, and selects the range of length characters starting at start.
        /// </summary>
        public void Select(Guid annId, AnnotationField propName, int start, int length)
        {
            TextBox box = generateSelection(annId, propName);
            box.Focus();
            box.Select(start, length);
        }
        
        public void Replace(Annotation ann, AnnotationField propName, int start, int length, string text)
        {
            TextBox box = generateSelection(ann.GetId(), propName);
            box.Focus();
            box.Replace(start, length, text);
        }

        /// <summary>
        /// Returns null when no AnnotationNode has this id, or when the field's control is not a
        /// TextBox. The node is expanded before the control is looked up.
        /// </summary>
        TextBox generateSelection(Guid a, AnnotationField b)
        {

            AnnotationNode annNode = this.AnnotationTree.FindNode(a) as AnnotationNode;

            if (annNode == null)
                return null;

            this.AnnotationTree.ExpandToNode(annNode);

            return annNode.FindControl(b) as TextBox;
        }

        /// <summary>
        /// Same lookup as generateSelection, but in the fields view for the current target rather
        /// than in the tree.
        /// </summary>
        TextBox GetAnnotationTextBox(AnnotationField a)
        {
            AnnotationFieldsView annotationNode = this.FieldsView;
            if (annotationNode == null)
                return null;

            return annotationNode.FindControl(a) as TextBox;
        }

        /// <summary>
        /// Fetch the text box control for this property, try to set the cursor position
        /// </summary>
        public void Select(AnnotationField a, int start, int length)
        {
            TextBox box = GetAnnotationTextBox(a);
            box.Focus();
            box.Select(start, length);
        }

        /// <summary>
        /// Fetch the text box control for this property, try to set the cursor position
        /// </summary>
        public void Replace(AnnotationField a, int start, int length, string text)
        {
            TextBox box = GetAnnotationTextBox(a);
            box.Focus();
            box.Replace(start, length, text);
        }

        /// <summary>
        /// The view is rebuilt only when the value actually changes.
        /// </summary>
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set 
            {
                if (base.ReadOnly != value)
                {
                    base.ReadOnly = value;
                    ResetView(false);
                }
            }
        }

        /// <summary>
        /// Focuses the first field of the fields view when it is visible; otherwise it focuses the
        /// editor of the first visible tree item, if there is one.
        /// </summary>
        internal void FocusFirst()
        {
            if (FieldsView.Visible)
            {
                FieldsView.FocusFirstField();
                return;
            }

            AnnotationTreeNode node = (AnnotationTreeNode)AnnotationTree.Items.FirstOrDefault(x => x.Visible);
            if (node != null)
                node.FocusEditor();
        }

        /// <summary>
        /// True only when the fields panel is shown, the target has an annotation, and that
        /// annotation is not empty.
        /// </summary>
        public bool HasVisibleAnnotation
        {
            get
            {
                if (!fieldsPanel.Visible)
                    return false;
                if (CurrentAnnotation == null)
                    return false;
                return !CurrentAnnotation.IsEmpty;
            }
        }

        /// <summary>
        /// Updates are wrapped in tree BeginUpdate and FieldsView SetUpdating. With forcePageReset,
        /// the annotation is first set to null, so SetAnnotation always receives a fresh assignment
        /// even for the same annotation. With no diagram, the tree gets null items.
        /// </summary>
        public void ResetView(bool forcePageReset = false)
        {
            global::pJE.tJh currentDiagram = Client.GetCurrentDiagram();
            global::pJE.tJh diagram = currentDiagram == null ? null : currentDiagram.BaseDiagram;

            using (AnnotationTree.BeginUpdate())
            {
                FieldsView.SetUpdating(true);
                if (forcePageReset)
                    FieldsView.SetAnnotation(null);
                FieldsView.Diagram = diagram;
                FieldsView.SetAnnotation(CurrentAnnotation);
                FieldsView.SetUpdating(false);
                FieldsView.ResetView((AdaptiveView)null);
            }

            AnnotatedItemCollection items = diagram == null ? null : diagram.GetAnnotatedItems();
            AnnotationTree.RefreshNodes();
            AnnotationTree.SetItems(items);
        }

        /// <summary>
        /// Assigning the same target does nothing. Otherwise focus is cleared before the swap, the
        /// control is enabled only if the new target can be annotated, and the view is rebuilt with
        /// a page reset.
        /// </summary>
        public IAnnotatable AnnotationTarget
        {
            get { return annotationTarget; }
            set
            {
                if (annotationTarget == value)
                    return;

                ClearFocus();
                annotationTarget = value;
                SetEnabled(annotationTarget != null ? annotationTarget.CanAnnotate : false);
                ResetView(true);
            }
        }

        Annotation CurrentAnnotation
        {
            get
            {
                if (AnnotationTarget == null)
                    return null;
                return AnnotationTarget.Annotation;
            }
        }

        /// <summary>
        /// ResetView runs only when the value changes.
        /// </summary>
        public AdaptiveView SelectedView
        {
            get { return selectedView; }
            set
            {
                if (selectedView == value)
                    return;

                selectedView = value;
                ResetView(false);
            }
        }

        IAnnotationDocument HostDocument
        {
            get { return DocumentHost.GetDocument(); }
        }

        /// <summary>
        /// Setting the host clears the selected view through the field, which bypasses the
        /// ResetView call in SelectedView.
        /// </summary>
        public IDocumentHost DocumentHost
        {
            get { return documentHost; }
            set
            {
                documentHost = value;
                selectedView = null;
            }
        }

        public void OnShown()
        {
        }

        /// <summary>
        /// Toolbar laid out vertically around one row: font name, typeface, bold/italic/underline,
        /// text color and bulleted list. It never collapses and has no overflow area.
        /// </summary>
        public class FormattingToolbar : ToolbarBase
        {
            const string DropDownStyleKey = "DropDownStyle";
            const string DefaultFontNameKey = "DefaultFontName";
            const string BoldTooltipKey = "BoldTooltip";
            const string ItalicTooltipKey = "ItalicTooltip";
            const string UnderlineTooltipKey = "UnderlineTooltip";
            const string TextColorTooltipKey = "TextColorTooltip";
            const string BulletedListTooltipKey = "BulletedListTooltip";

            static readonly Spacing NoSpacing = new Spacing(0d, 0d);
            DropDown typefaceDropDown;
            ToggleButton bulletsButton;
            DropDown fontNameDropDown;

            protected override void BuildLayout()
            {
                Vertical = true;
                SetSpacing(0d);
                AddChild(CreateContent(), true);
            }

            protected override bool CanCollapse
            {
                get { return false; }
            }

            protected override bool HasOverflow
            {
                get { return false; }
            }

            static ControlSize ToolbarControlSize
            {
                get { return ControlSize.Regular; }
            }

            static ControlContext ToolbarContext
            {
                get { return ControlContext.AnnEditor; }
            }

            /// <summary>
            /// Each control is registered in PropertyNames with the PName it edits. DisplayNames
            /// maps the annotation default font name to its localized label.
            /// </summary>
            Control CreateContent()
            {
                fontNameDropDown = ControlFactory.CreateFontDropDown(97d, ToolbarControlSize, ToolbarContext, false, true);
                fontNameDropDown.SetStyleKey(DropDownStyleKey);
                DisplayNames = new DisplayNameMap<string, string>();
                DisplayNames.Add(Annotation.DefaultFontName, Localizer.GetString(DefaultFontNameKey));
                PropertyNames[fontNameDropDown] = PName.FONT_NAME;

                typefaceDropDown = ControlFactory.CreateTypefaceDropDown(90d, ToolbarControlSize, ToolbarContext);
                typefaceDropDown.SetStyleKey(DropDownStyleKey);
                typefaceDropDown.SetMargin(new Thickness(1d, 0d, 0d, 0d));
                PropertyNames[typefaceDropDown] = PName.TYPEFACE;

                StackPanel styleButtons = new StackPanel(false, 0d, true, null);
                styleButtons.SetMargin(new Thickness(1d, 0d, 0d, 0d));
                styleButtons.AddChildren(new Control[]
                {
                    CreateToggleButton(PName.BOLD, PrepareIcon(Images.bold), true, false, NoSpacing,
                        Localizer.Format(BoldTooltipKey, new object[] { ShortcutManager.GetInstance().FormatShortcut(new KeyCombination(AxKeys.Control, AxKeys.B)) })),
                    CreateToggleButton(PName.ITALIC, PrepareIcon(Images.italic), true, false, NoSpacing,
                        Localizer.Format(ItalicTooltipKey, new object[] { ShortcutManager.GetInstance().FormatShortcut(new KeyCombination(AxKeys.Control, AxKeys.I)) })),
                    CreateToggleButton(PName.UNDERLINE, PrepareIcon(Images.underline), true, false, NoSpacing,
                        Localizer.Format(UnderlineTooltipKey, new object[] { ShortcutManager.GetInstance().FormatShortcut(new KeyCombination(AxKeys.Control, AxKeys.U)) }))
                });

                // The color picker is built with the PrimaryTextColor value as its color argument;
                // only its button is added to the row.
                ToggleButton textColorButton = CreateColorPicker(PrepareIcon(Images.text_color), global::hOX.TOf.Uqam().PrimaryTextColor, PName.FORE_GROUND_FILL, ToolbarControlSize, ToolbarContext, Localizer.GetString(TextColorTooltipKey)).GetButton();
                textColorButton.Image = Images.text_color;

                bulletsButton = CreateToggleButton(PName.BULLETED_LIST, PrepareIcon(Images.bullets), true, false, NoSpacing, Localizer.GetString(BulletedListTooltipKey));
                bulletsButton.SetControlSize(ToolbarControlSize);
                bulletsButton.SetContext(ToolbarContext);

                StackPanel row = new StackPanel(false, 0d, true, null);
                row.SetMargin(new Thickness(2d, 2d, 0d, 2d));
                row.AddChildren(new Control[] { fontNameDropDown, typefaceDropDown, styleButtons, textColorButton, bulletsButton });

                // A grid with one auto-sized column and one sized row holds the control row; it is
                // the content added by BuildLayout.
                GridPanel grid = new GridPanel();
                grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
                grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Create(30d, double.MinValue) });
                grid.SetMinHeight(17d);
                grid.AddChild(row, true);
                return grid;
            }

            /// <summary>
            /// Installs fill and stroke transforms on the icon and returns the same instance. The
            /// transforms read ThemeManager.Current each time they run: with darkening on, every
            /// color is mixed 20% toward black, otherwise it is passed through unchanged.
            /// </summary>
            IconImage PrepareIcon(IconImage image)
            {
                ThemedIcon icon = (ThemedIcon)image;
                icon.SetFillTransform(fill => ThemeManager.Current.ShouldDarkenIcons() ? new SolidFill(fill.Color.Mix(ColorValue.Black, 0.2)) : fill);
                icon.SetStrokeTransform(stroke => ThemeManager.Current.ShouldDarkenIcons() ? new Stroke(stroke.Color.Mix(ColorValue.Black, 0.2)) : stroke);
                return image;
            }

            /// <summary>
            /// Hides controls as the width shrinks: below 245 both bullets and typeface are hidden;
            /// from 245 to below 345 only typeface is hidden (for example, 300 shows bullets); 345
            /// and above shows both.
            /// </summary>
            public void AdjustToWidth(double width)
            {
                if (width < 245d)
                {
                    bulletsButton.Visible = false;
                    typefaceDropDown.Visible = false;
                }
                else if (width < 345d)
                {
                    bulletsButton.Visible = true;
                    typefaceDropDown.Visible = false;
                }
                else
                {
                    bulletsButton.Visible = true;
                    typefaceDropDown.Visible = true;
                }
            }

            /// <summary>
            /// Write-only; passes the same sample text to both the typeface and font-name
            /// dropdowns.
            /// </summary>
            public string SampleText
            {
                set
                {
                    typefaceDropDown.SetSampleText(value);
                    fontNameDropDown.SetSampleText(value);
                }
            }

            /// <summary>
            /// The border strip is filled after base painting, so it is drawn over the base content
            /// at the bottom-border bounds.
            /// </summary>
            public override void OnPaint(RenderEventArgs e)
            {
                Canvas canvas = e.GetCanvas();
                base.OnPaint(e);
                ColorValue borderColor = ThemeManager.GetTheme().GetBorderColor();
                canvas.FillRectangle(borderColor.ToBrush(1d), GetBottomBorderBounds());
            }
        }
    }
}
