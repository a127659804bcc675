/*
 * Provides a style pane that switches between two scroll panels: one for editing the selected
 * shapes and one for editing the current page. Init builds both panels, attaches only the page
 * panel, and subscribes to client commands and display events. ShowWidgetStyle and ShowPageStyle
 * swap which panel is attached, with currentPanel recording the choice. OnSelectionChanged passes
 * the selection to the widget editor and shows the panel-diagram, repeater or reference sub-editor
 * only when exactly one object of that kind is selected. Init must run before any other member,
 * because every handler uses the editors it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Localization;
using S2p;

namespace QuaratiaPlugin
{
    public class ShapePropertyStyleEditor : BasePropertyStyleEditor
    {
        /// <summary>
        /// Holds whichever of the two scroll panels is attached as a child, so the show methods can
        /// return early when that view is already on screen.
        /// </summary>
        private ScrollPanel currentPanel;

        public override ToolBoxContext Context { get; }

        /// <summary>
        /// Stacks the widget header and the four widget-related editors in order, and becomes the
        /// content of WidgetStyleScrollPanel.
        /// </summary>
        private VerticalPanel WidgetStylePanel { get; set; }

        public WidgetStyleEditor WidgetStyleEditor { get; set; }

        public RepeaterStyleEditor RepeaterStyleEditor { get; set; }

        public ReferenceStyleEditor ReferenceStyleEditor { get; set; }

        public PanelDiagramStyleEditor PanelDiagramStyleEditor { get; set; }

        public WidgetStyleHeader WidgetStyleHeader { get; set; }

        public ScrollPanel WidgetStyleScrollPanel { get; set; }

        public PageStyleEditor PageStyleEditor { get; private set; }

        public ScrollPanel PageStyleScrollPanel { get; private set; }

        public PageStyleHeader PageStyleHeader { get; private set; }

        public SelectionHeader SelectionHeader { get; private set; }

        /// <summary>
        /// A one-unit-high line under SelectionHeader, shown and hidden together with it.
        /// </summary>
        private Panel HeaderSeparator { get; set; }

        public override string Title => Localizer.Translate(StringTable.Get(35792));

        public override string Key => StringTable.Get(7994);

        /// <summary>
        /// Sets the leading buttons to the title, a spacer and a separator, and the trailing
        /// buttons to a single separator.
        /// </summary>
        public override void InitButtons()
        {
            this.SetLeadingButtons(new List<PaneButton>()
            {
                PaneButton.Title,
                PaneButton.Space(1d, double.MinValue),
                PaneButton.Separator
            });
            this.SetTrailingButtons(new List<PaneButton>()
            {
                PaneButton.Separator
            });
        }

        #region Init
        /// <summary>
        /// Builds the pane in dependency order and attaches the page view first, then calls
        /// base.Init last.
        /// </summary>
        public override void Init()
        {
            this.SelectionHeader = new SelectionHeader(Client, false);
            this.SelectionHeader.Clicked += new EventHandler<PointerEventArgs>(OnPaneMouseDown);
            this.WidgetStyleEditor = new WidgetStyleEditor(Client);
            // The selection header displays the widget editor's tab headers, so WidgetStyleEditor
            // has to exist before this call.
            this.SelectionHeader.SetTabStrip(this.WidgetStyleEditor.Tabs.HeaderItems);
            this.PanelDiagramStyleEditor = new PanelDiagramStyleEditor(Client);
            this.RepeaterStyleEditor = new RepeaterStyleEditor(Client);
            // The corner radius and corner visibility editors come from the panel-diagram editor's
            // property editors but are placed inside the widget editor, so PanelDiagramStyleEditor
            // must be built before these two calls.
            this.WidgetStyleEditor.SetCornerRadiusEditor(this.PanelDiagramStyleEditor.PropertyEditors.CreateEditor(PName.CORNER_RADIUS, true, 29d));
            this.WidgetStyleEditor.SetCornerVisibilityEditor(this.PanelDiagramStyleEditor.PropertyEditors.CreateEditor(PName.CORNER_VISIBILITY, true, 22d));
            // The repeater's layout editor is placed inside the widget editor in the same way, so
            // RepeaterStyleEditor must already exist.
            this.WidgetStyleEditor.SetRepeaterLayoutEditor(this.RepeaterStyleEditor.LayoutEditor);
            this.ReferenceStyleEditor = new ReferenceStyleEditor(Client);
            this.WidgetStyleHeader = new WidgetStyleHeader(Client);

            this.WidgetStylePanel = new VerticalPanel(true, 0d, true, (IEnumerable<Panel>)null);
            this.WidgetStylePanel.SetChildren(new Panel[]
            {
                this.WidgetStyleHeader,
                this.WidgetStyleEditor,
                this.PanelDiagramStyleEditor,
                this.RepeaterStyleEditor,
                this.ReferenceStyleEditor
            });

            // Both scroll panels get the same look: no border, square corners, fill and back fill,
            // and a fixed width of 260.
            var panel1 = new ScrollPanel(StringTable.Get(35806), true, false, null);
            panel1.Content = this.WidgetStylePanel;
            panel1.SetBorderStyle(Quaratia.Platform.BorderStyle.None);
            panel1.SetBorderRadiusStyle(new Quaratia.Geometry.Corners(0));
            panel1.SetFillAll(true);
            panel1.SetBackFill(true);
            panel1.SetWidth(260d);
            this.WidgetStyleScrollPanel = panel1;
            // Mouse presses inside either view go to OnPaneMouseDown, which decides which element
            // receives focus.
            this.WidgetStylePanel.Host.MouseDown += new EventHandler<PointerEventArgs>(OnPaneMouseDown);

            this.PageStyleHeader = new PageStyleHeader(Client);
            this.PageStyleEditor = new PageStyleEditor(Client);
            var pagePanel = new VerticalPanel(true, 0d, true, (IEnumerable<Panel>)null);
            pagePanel.SetChildren(new Panel[]
            {
                this.PageStyleHeader,
                this.PageStyleEditor
            });

            var panel2 = new ScrollPanel(StringTable.Get(35840), true, false, null);
            panel2.Content = pagePanel;
            panel2.SetBorderStyle(Quaratia.Platform.BorderStyle.None);
            panel2.SetBorderRadiusStyle(new Quaratia.Geometry.Corners(0));
            panel2.SetFillAll(true);
            panel2.SetBackFill(true);
            panel2.SetWidth(260d);
            this.PageStyleScrollPanel = panel2;
            this.PageStyleEditor.Host.MouseDown += new EventHandler<PointerEventArgs>(OnPaneMouseDown);

            var separator = new Panel();
            // The same value is also stored in SeparatorHeight, so the separator panel and that
            // member agree on the height.
            separator.Height = SeparatorHeight = 1d;
            separator.SetStyleClass(StringTable.Get(32224));
            this.HeaderSeparator = separator;

            // The pane starts in page view, where the selection header and separator stay hidden,
            // and only the page scroll panel is attached.
            this.SelectionHeader.Visible = this.HeaderSeparator.Visible = false;
            this.SetChildren(new Panel[]
            {
                this.SelectionHeader,
                this.HeaderSeparator,
                this.PageStyleScrollPanel
            });
            this.currentPanel = this.PageStyleScrollPanel;

            // Either command can switch the view at any time. Display-setting changes refresh all
            // editors through OnDisplaySettingsChanged.
            Client.Commands.ShowStyleEditor.Info.Executed += new EventHandler(OnShowStyleEditor);
            Client.Commands.ShowPageStyleEditor.Info.Executed += new EventHandler(ShowPageStyleEditor);
            Client.DisplaySettingsChanged += new EventHandler<EditorEventArgs>(OnDisplaySettingsChanged);
            Client.Document.Changed += new EventHandler<ValueEventArgs<DocumentChangeAction>>(OnDocumentChanged);

            base.Init();
        }
        #endregion

        /// <summary>
        /// Only one scroll panel is a child at any moment, and the other is detached, so each is
        /// disposed here unless it is already marked disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (!this.WidgetStyleScrollPanel.IsDisposed)
            {
                this.WidgetStyleScrollPanel.Dispose();
            }
            if (!this.PageStyleScrollPanel.IsDisposed)
            {
                this.PageStyleScrollPanel.Dispose();
            }
        }

        /// <summary>
        /// A press inside the repeater editor's bounds focuses that editor's host and makes this
        /// pane the client's active pane. Any other press focuses the pane's own host and goes
        /// through the standard mouse-down handling.
        /// </summary>
        private void OnPaneMouseDown(object sender, PointerEventArgs e)
        {
            var bounds = this.RepeaterStyleEditor.Bounds;
            if (bounds.Contains(e.Location))
            {
                this.FocusElement(this.RepeaterStyleEditor.Host);
                Client.ActivePane = this;
            }
            else
            {
                this.FocusElement(Host);
                this.HandleMouseDown(sender, e);
            }
        }

        /// <summary>
        /// Losing focus clears the client's active pane, which OnPaneMouseDown may have set.
        /// </summary>
        public override void OnFocusLost(InputEvent input, EditorEventArgs.HandlingType handling = EditorEventArgs.HandlingType.None)
        {
            Client.ActivePane = null;
        }

        private void OnDocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
        {
        }

        private void ShowPageStyleEditor(object sender, EventArgs e)
        {
            this.ShowPageStyle();
        }

        /// <summary>
        /// WidgetStyleEditor is not in this refresh list. Every other header and editor built in
        /// Init is refreshed.
        /// </summary>
        private void OnDisplaySettingsChanged(object sender, EditorEventArgs e)
        {
            this.SelectionHeader.Refresh();
            this.PanelDiagramStyleEditor.Refresh();
            this.RepeaterStyleEditor.Refresh();
            this.ReferenceStyleEditor.Refresh();
            this.WidgetStyleHeader.Refresh();
            this.PageStyleEditor.Refresh();
            this.PageStyleHeader.Refresh();
        }

        private void OnShowStyleEditor(object sender, EventArgs e)
        {
            this.ShowWidgetStyle(true);
        }

        /// <summary>
        /// Reloads the page editor whenever the current page changes, whether or not the page view
        /// is showing.
        /// </summary>
        protected override void OnPageChanged()
        {
            this.PageStyleEditor.LoadCurrentPage();
        }

        /// <summary>
        /// The sub-editors are filled only when exactly one object is selected. With two or more
        /// objects, or none, each one gets null, is disabled and is hidden. Each sub-editor is
        /// enabled only when its object exists and the client can edit the document.
        /// </summary>
        protected override void OnSelectionChanged(List<DiagramObject> objects)
        {
            this.SelectionHeader.SetSelection(Client.Editor.SelectedObjects);
            this.WidgetStyleEditor.Visible = true;
            this.WidgetStyleEditor.DiagramObjects = objects;
            // FirstOrDefault returns null on an empty list. The casts below then give null, so an
            // empty selection hides every sub-editor.
            DiagramObject first = objects.FirstOrDefault();
            bool single = objects.Count == 1;

            DynamicPanel dynamicPanel = single ? first as DynamicPanel : null;
            this.PanelDiagramStyleEditor.SetPanelDiagram(dynamicPanel?.CurrentPanelDiagram);
            this.PanelDiagramStyleEditor.SetEnabled(dynamicPanel != null ? Client.CanEditDocument : false);
            this.PanelDiagramStyleEditor.Visible = dynamicPanel != null;

            Repeater repeater = single ? first as Repeater : null;
            this.RepeaterStyleEditor.Repeater = repeater;
            this.RepeaterStyleEditor.SetEnabled(repeater != null ? Client.CanEditDocument : false);
            this.RepeaterStyleEditor.Visible = repeater != null;

            ReferenceDiagramObject reference = single ? first as ReferenceDiagramObject : null;
            this.ReferenceStyleEditor.SetReference(reference);
            this.ReferenceStyleEditor.SetEnabled(reference != null ? Client.CanEditDocument : false);
            this.ReferenceStyleEditor.Visible = reference != null;

            // Example: one Repeater is selected, so only the repeater editor is visible. The
            // widget editor leaves its default layout, and all three sub-editors reload. Because
            // the panel-diagram editor is hidden, the else branch runs and selects the repeater
            // tab if it is not already selected.
            if (this.PanelDiagramStyleEditor.Visible || this.RepeaterStyleEditor.Visible || this.ReferenceStyleEditor.Visible)
            {
                this.WidgetStyleEditor.SetDefaultLayout(false);
                this.PanelDiagramStyleEditor.Reload();
                this.RepeaterStyleEditor.Reload();
                this.ReferenceStyleEditor.Reload();
                // The tab switch and scroll are grouped while updates are suspended.
                using (this.SuspendUpdates(true))
                {
                    // For a dynamic panel, this selects the style tab and scrolls to the corner
                    // section, where the corner editors from Init are placed.
                    if (this.PanelDiagramStyleEditor.Visible && this.WidgetStyleEditor.Tabs.SelectedTab != this.WidgetStyleEditor.StyleTab)
                    {
                        this.WidgetStyleEditor.Tabs.SelectedTab = this.WidgetStyleEditor.StyleTab;
                        this.WidgetStyleEditor.Tabs.ScrollTo(this.WidgetStyleEditor.CornerSection);
                    }
                    else if (this.RepeaterStyleEditor.Visible && this.WidgetStyleEditor.Tabs.SelectedTab != this.WidgetStyleEditor.RepeaterTab)
                    {
                        this.WidgetStyleEditor.Tabs.SelectedTab = this.WidgetStyleEditor.RepeaterTab;
                        // Entering the repeater tab this way disables the secondary tab button.
                        this.WidgetStyleEditor.Tabs.SecondaryTabButton.SetEnabled(false);
                    }
                }
            }
            else
            {
                this.WidgetStyleEditor.SetDefaultLayout(true);
            }
        }

        /// <summary>
        /// Attaches the widget scroll panel in place of the page panel and shows the selection
        /// header and separator. Nothing happens if the widget view is already current.
        /// </summary>
        protected override void ShowWidgetStyle(bool activate = true)
        {
            if (this.currentPanel != this.WidgetStyleScrollPanel)
            {
                this.SelectionHeader.Visible = this.HeaderSeparator.Visible = true;
                this.RemoveChild(this.PageStyleScrollPanel);
                this.AddChild(this.WidgetStyleScrollPanel, true);
                this.PageStyleScrollPanel.Visible = false;
                this.WidgetStyleScrollPanel.Visible = true;
                this.currentPanel = this.WidgetStyleScrollPanel;
            }
        }

        /// <summary>
        /// The reverse of ShowWidgetStyle: it attaches the page panel, hides the selection header
        /// and separator, and does nothing if the page view is already current.
        /// </summary>
        protected override void ShowPageStyle()
        {
            if (this.currentPanel != this.PageStyleScrollPanel)
            {
                this.SelectionHeader.Visible = this.HeaderSeparator.Visible = false;
                this.RemoveChild(this.WidgetStyleScrollPanel);
                this.AddChild(this.PageStyleScrollPanel, true);
                this.WidgetStyleScrollPanel.Visible = false;
                this.PageStyleScrollPanel.Visible = true;
                this.currentPanel = this.PageStyleScrollPanel;
            }
        }

        /// <summary>
        /// Status text is shown only while the widget view is attached. The base handler runs in
        /// both views.
        /// </summary>
        public override void OnMouseEnter(PointerEventArgs e)
        {
            if (this.currentPanel == this.WidgetStyleScrollPanel)
            {
                Client.ShowStatusText(Localizer.Translate(StringTable.Get(35870)));
            }
            base.OnMouseEnter(e);
        }
    }
}
