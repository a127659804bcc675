/*
 * Hosts a dialog for editing formatted text that can embed variable and function expressions. The
 * constructor sizes the window, creates a shared TextFormatter, builds a rich text editor beside a
 * style panel with an insert link, and adds a local variables grid beneath them. It then loads the
 * given local variables and focuses the editor once the window is shown. Selection changes feed
 * the selection's format into the formatter, which the style panel and the Ctrl+B/I/U shortcuts
 * both act on. Picking an expression from the insert menu writes it at the caret, and renaming a
 * local variable rewrites its references in the text.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Localization;
using V0H;
using StringUtils = global::MelsaVan.StringExtensions;
using Theme = global::Quaratia.RP.Core.Theme;
using AxKeyEventArgs = global::Cvq.gv7;

namespace Quaratia.Editor.Interactions
{
    /// <summary>
    /// Dialog content for editing formatted text that may reference variables and functions.
    /// </summary>
    public partial class RichTextExpressionEditor : DialogContent
    {
        private readonly TextFormatter m_formatter;
        private readonly Capabilities m_capabilities;
        private RichTextEditor m_textEditor;
        private TextStylePanel m_stylePanel;
        private readonly ActionTarget m_target;
        private readonly ActionContext m_context;
        private LocalVariablesGrid m_localVariablesGrid;
        private TextLabel m_insertLink;
        private InsertVariableMenu m_insertMenu;
        private readonly DiagramModel m_diagram;
        private readonly EditorClient m_client;
        private ProjectDocument m_document;
        private ControlBase m_fontSection;

        public RichTextExpressionEditor(DialogHost host, EditorClient client, DiagramModel diagram, LocalVariableCollection localVariables, ActionTarget target, ActionContext context)
            : base(host)
        {
            Window.Title = Localizer.Translate(StringTable.Get(144462));
            Window.MinimumSize = new SizeD(500d, 520d);
            Window.Size = new SizeD(600d, 520d);
            m_client = client;
            m_diagram = diagram;
            // The formatter must exist before BuildLayout, because the style panel built there
            // receives it.
            m_formatter = new TextFormatter(new FormatContext(null, StringTable.Get(52284), true), client.GetCommands().InsertLink);
            // The style panel gets every capability, while the editor itself gets the narrower set
            // chosen in BuildLayout.
            m_capabilities = Capabilities.All;
            m_target = target;
            m_context = context;
            // BuildLayout must run before the LocalVariables assignment, since that setter writes
            // into the grid it creates.
            BuildLayout();
            LocalVariables = localVariables;
            Window.Shown += OnWindowShown;
        }

        private void OnWindowShown(object sender, EventArgs e)
        {
            m_textEditor.Focus();
        }

        private DiagramModel Diagram
        {
            get { return m_diagram; }
        }

        private EditorClient Client
        {
            get { return m_client; }
        }

        private IDataSourceOwner TargetDataOwner
        {
            get { return m_target as IDataSourceOwner; }
        }

        private IDataSourceOwner ContextDataOwner
        {
            get { return m_context as IDataSourceOwner; }
        }

        public ItemData Data
        {
            get
            {
                // Yields null when the target is not an IDataSourceOwner, and the insert menu
                // receives that null as it stands.
                if (TargetDataOwner != null)
                    return TargetDataOwner.Data;
                return null;
            }
        }

        public ItemData ContextData
        {
            get
            {
                // Same rule as Data, but read from the action context instead of the target.
                if (ContextDataOwner != null)
                    return ContextDataOwner.Data;
                return null;
            }
        }

        /// <summary>
        /// This must be assigned before the insert link is clicked, because OnInsertLinkClick reads
        /// its GlobalVariableSet.
        /// </summary>
        public ProjectDocument Document
        {
            get { return m_document; }
            set { m_document = value; }
        }

        public AttributedString AttributedText
        {
            get
            {
                // Normalize is called on the editor's value before it is handed out, so callers
                // see the normalized form.
                AttributedString text = m_textEditor.AttributedString;
                text.Normalize();
                return text;
            }
            set { m_textEditor.AttributedString = value; }
        }

        public LocalVariableCollection LocalVariables
        {
            // Both accessors go through the grid, so the collection reflects any edits made in the
            // grid.
            get { return m_localVariablesGrid.GetLocalVariables(); }
            private set { m_localVariablesGrid.SetLocalVariables(value); }
        }

        public void BuildLayout()
        {
            var mainGrid = new GridPanel();
            mainGrid.Spacing = DefaultSpacing;
            // The rows hold, in order, the caption label, the editor with its side panel, and the
            // local variables grid; the last two share the remaining height.
            mainGrid.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Star });
            mainGrid.SetColumns(new[] { GridSizing.GridSize.Star });

            var label = new TextBlock("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = Localizer.Translate(StringTable.Get(144486));

            var editorGrid = new GridPanel();
            editorGrid.Spacing = 15d;
            editorGrid.SetRows(new[] { GridSizing.GridSize.Star });
            // The editor column stretches, while the second column sizes to the fixed-width scroll
            // panel.
            editorGrid.SetColumns(new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto });

            m_textEditor = new RichTextEditor();
            // The flags passed in include Links, and Links is also given as the second argument to
            // CapabilitiesHelper.Remove.
            m_textEditor.Capabilities = CapabilitiesHelper.Remove(
                Capabilities.AllFont | Capabilities.NumberedList | Capabilities.AllHorizontalAlign | Capabilities.Links |
                Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough,
                Capabilities.Links);
            m_textEditor.AcceptsReturn = true;
            m_textEditor.AcceptsTab = true;
            m_textEditor.AutomationId = StringTable.Get(79186);
            // Formatting changes refresh the style panel, and selection changes update the
            // formatter, so the panel tracks the caret.
            m_textEditor.FormattingChanged += OnEditorFormattingChanged;
            m_textEditor.SelectionChanged += OnEditorSelectionChanged;
            editorGrid.AddChild(m_textEditor, true);

            m_insertLink = new TextLabel();
            m_insertLink.Link = true;
            m_insertLink.Text = Localizer.Translate(StringTable.Get(79122));
            m_insertLink.Qs8T(true);
            m_insertLink.Font = Theme.GetCurrent().GetSmallFont();
            m_insertLink.Margin = new Thickness(5d, 20d, 0d, 0d);
            m_insertLink.Click += OnInsertLinkClick;

            // The menu is built around the link control, which OnInsertLinkClick later fills and
            // shows.
            m_insertMenu = new InsertVariableMenu(m_insertLink);
            m_insertMenu.ExpressionSelected += OnExpressionSelected;

            m_stylePanel = new TextStylePanel(Client, m_formatter, m_capabilities);
            m_fontSection = m_stylePanel.GetSection(0);
            m_stylePanel.AddItem(m_insertLink);

            var scrollPanel = new ScrollPanel();
            scrollPanel.VerticalScroll = true;
            // The fixed 260 width leaves room for the 230-wide style panel inside the scroll
            // panel.
            scrollPanel.Width = 260d;
            scrollPanel.FixedWidth = true;
            scrollPanel.Content = m_stylePanel;
            scrollPanel.BorderStyle = BorderStyle.None;
            scrollPanel.Padding = new Thickness(0d);
            editorGrid.AddChild(scrollPanel, true);

            m_localVariablesGrid = new LocalVariablesGrid(Client, Diagram, m_target, m_context);
            m_localVariablesGrid.Margin = new Thickness(0d, SectionSpacing, 0d, 0d);
            m_localVariablesGrid.VariableRenamed += OnLocalVariableRenamed;

            mainGrid.AddChildren(new ControlBase[] { label, editorGrid, m_localVariablesGrid });
            AddChild(mainGrid, true);
        }

        private void OnEditorSelectionChanged(object sender, EventArgs e)
        {
            // Loads the format at the current selection into the shared formatter, so its toggles
            // start from the caret's state.
            m_formatter.Update(m_textEditor.GetSelectionFormat());
        }

        private void OnEditorFormattingChanged(object sender, TextSelectionEventArgs e)
        {
            m_stylePanel.RefreshState();
        }

        protected internal override void OnKeyDown(AxKeyEventArgs e)
        {
            AxKeys keys = e.GetKeyData();
            // Each shortcut toggles a style through the formatter and marks the event handled, but
            // base.OnKeyDown still runs for every key.
            if (keys == (AxKeys.B | AxKeys.Control))
            {
                m_formatter.ToggleBold();
                e.SetHandled(true);
            }
            else if (keys == (AxKeys.I | AxKeys.Control))
            {
                m_formatter.ToggleItalic();
                e.SetHandled(true);
            }
            else if (keys == (AxKeys.U | AxKeys.Control))
            {
                m_formatter.ToggleUnderline();
                e.SetHandled(true);
            }
            base.OnKeyDown(e);
        }

        private void OnLocalVariableRenamed(object sender, VariableRenamedEventArgs e)
        {
            LocalVariableRow row = e.Row;
            // Builds a one-entry map from the event text and the row's current name, which
            // RenameVariables applies.
            var renames = new VariableRenameMap();
            renames.Add(e.Text, row.Name);
            // The name cache is reset before renaming so lookups see the new name.
            VariableNameCache.Reset(null);
            // Renaming works on a clone, and the result is written back in a single assignment
            // that replaces the editor's content.
            AttributedString text = AttributedText.Clone();
            text.RenameVariables(LocalVariables, renames);
            AttributedText = text;
        }

        private void OnInsertLinkClick(object sender, EventArgs e)
        {
            // The menu is refilled on every click from the document's globals, the current locals,
            // and the target and context data, so it reflects recent edits.
            m_insertMenu.Populate(Document.GlobalVariableSet, LocalVariables, Data, ContextData, false);
            m_insertMenu.Show();
        }

        private void OnExpressionSelected(object sender, InsertVariableMenu.ExpressionSelectedEventArgs e)
        {
            // One of two StringTable format strings is chosen, depending on IsCaretInsideBrackets;
            // the chosen string wraps the expression via string.Format.
            string format = IsCaretInsideBrackets() ? StringTable.Get(52726) : StringTable.Get(79242);
            m_textEditor.InsertText(string.Format(format, e.GetExpression()));
            // Focus returns to the editor so typing can continue after the menu closes.
            m_textEditor.Focus();
        }

        private bool IsCaretInsideBrackets()
        {
            string text = m_textEditor.Text;
            if (text.Length == 0)
                return false;

            // Splits the text at the selection: before ends at the selection start, and after
            // begins at its end, clamped to the text length.
            long start = m_textEditor.GetSelectionStart();
            long length = m_textEditor.GetSelectionLength();
            string before = StringUtils.Substring(text, 0L, start);
            string after = StringUtils.Substring(text, Math.Min((long)text.Length, start + length));

            // Returns false unless the last 1982 string before the selection comes after the last
            // 1990 string; when neither occurs, both indexes are -1 and the result is false.
            if (before.LastIndexOf(StringTable.Get(1982), StringComparison.Ordinal) <= before.LastIndexOf(StringTable.Get(1990), StringComparison.Ordinal))
                return false;
            if (!after.Contains(StringTable.Get(1990)))
                return false;
            // For example, with before "x" + s1982 + "y" and after "z" + s1990, the 1982 string is
            // open before the caret and after holds only the 1990 string, so the result is true.
            if (!after.Contains(StringTable.Get(1982)))
                return true;
            // With both strings present after the selection, the result is true when the first
            // 1990 string is not later than the first 1982 string.
            return after.IndexOf(StringTable.Get(1982), StringComparison.Ordinal) >= after.IndexOf(StringTable.Get(1990), StringComparison.Ordinal);
        }

        private partial class TextStylePanel : TextStylePanelBase
        {
            /// <summary>
            /// The panel shows only the font section; the insert link is appended afterwards
            /// through AddItem.
            /// </summary>
            protected override void BuildContent()
            {
                Vertical = true;
                Width = 230d;
                Spacing = 0d;
                AddChildren(new ControlBase[] { CreateFontSection() });
            }

            /// <summary>
            /// Both option groups are switched off, since this panel shows only the font section.
            /// </summary>
            protected override bool ShowsParagraphOptions
            {
                get { return false; }
            }

            protected override bool ShowsListOptions
            {
                get { return false; }
            }

            internal void AddItem(ControlBase control)
            {
                // A null control is ignored instead of being added.
                if (control != null)
                    AddChild(control, true);
            }

            private ControlBase CreateFontSection()
            {
                ControlBase section = CreateFontSectionBuilder(true).Build();
                // The section keeps its built height but gets a fixed 230 width, matching the
                // panel; the same size is set as the minimum so it cannot shrink below that.
                var size = new SizeD(230d, section.Size.Height);
                section.Size = size;
                section.MinimumSize = size;
                return section;
            }
        }
    }
}
