/*
 * Builds a font-editing window with a rich text box for formatted text, a side panel of formatting
 * controls with an insert-variable link, and a grid of local variables below. The constructor
 * creates the shared TextFormatter before building the controls, then fills the variable grid.
 * Text edits push the selection's attributes into the formatter, selection changes refresh the
 * panel, and key shortcuts toggle styles through the same formatter. Picking a variable inserts
 * formatted text at the cursor, using a different format when the cursor sits inside an <i>…</i>
 * run, and editing a grid cell renames that variable throughout the text.
 */
using System;
using System.Collections.Generic;
using Quaratia.Core.Message;
using Quaratia.Core.Common;
using Quaratia.Package.Widget;
using Quaratia.Constants;
using Quaratia.Controls;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Utils.Collections;
using V0H;
using TextUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;

namespace B4B
{
    public partial class FontControl : PrototypeFontControl
    {
        private readonly TextFormatter m_formatter;
        /// <summary>
        /// Passed to the FormatPanel to decide which formatting controls it offers.
        /// </summary>
        private readonly Capabilities m_capabilities = Capabilities.All;
        private RichTextBox m_label = null;
        private FormatPanel m_container = null;
        /// <summary>
        /// Read back through the Handler property, which casts it to IFontEditingHandler and yields
        /// null when it does not implement that interface.
        /// </summary>
        private readonly IEditorContext m_handler = null;
        /// <summary>
        /// Read back through WidgetHandler, with the same cast-or-null behaviour as m_handler.
        /// </summary>
        private readonly INode m_widget = null;
        private VariableGrid m_variableGrid = null;
        private ButtonControl m_insertVariableLink = null;
        private VariablePicker m_variablePicker = null;
        private readonly IDiagram m_diagram = null;
        private readonly IClientFileProvider m_clientFileProvider = null;
        private IVariableManagement m_project = null;
        private PlatformControl m_firstItem = null;

        public FontControl(IWindowHost owner, IClientFileProvider clientFileProvider, IDiagram diagram,
            VariableSet localVariables, IEditorContext handler, INode widget)
            : base(owner)
        {
            Window.Title = MessageCenter.XmlTemplate.GetString("FontEditorWindow");
            Window.Size = new CSize(500, 520);
            Window.MinimumSize = new CSize(600, 520);

            m_clientFileProvider = clientFileProvider;
            m_diagram = diagram;
            // The formatter must exist before InitializeComponents runs, because the FormatPanel
            // built there is handed this instance.
            m_formatter = new TextFormatter(new FormatCommandSet((ICommandOwner)null, ResourceStrings.Get(52648), true),
                clientFileProvider.GetFeatures().InsertLink);
            m_handler = handler;
            m_widget = widget;

            // Controls are built before LocalVariables is assigned, since that setter writes
            // straight into m_variableGrid, which InitializeComponents creates.
            InitializeComponents();
            LocalVariables = localVariables;

            // Focus is moved to the text box only once the window is shown.
            Window.Shown += new EventHandler(FontControl_Shown);
        }

        public void InitializeComponents()
        {
            GridPanel mainGrid = new GridPanel();
            mainGrid.Spacing = PrototypeFontControl.DefaultSpacing;
            // Three rows: the auto-sized caption, then the editor row and the variable grid, which
            // share the remaining height.
            mainGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Fill });
            mainGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });

            TextLabel textLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            textLabel.Text = MessageCenter.XmlTemplate.GetString(ResourceStrings.Get(144836));

            GridPanel editorGrid = new GridPanel();
            editorGrid.Spacing = 15d;
            editorGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            // The text box fills the width and the auto-sized column holds the scrolling format
            // panel.
            editorGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Auto });

            RichTextBox label = new RichTextBox();
            // Starts from a set of font, list, alignment, link, spacing, baseline and
            // strikethrough capabilities and strips Links from it, so the box allows the rest but
            // not hyperlinks.
            label.Capabilities = CapabilityHelper.Remove(Capabilities.AllFont | Capabilities.NumberedList | Capabilities.AllHorizontalAlign | Capabilities.Links | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough, Capabilities.Links);
            label.SetMultiline(true);
            label.SetAcceptsReturn(true);
            label.SetAccessibleName(ResourceStrings.Get(79574));
            m_label = label;

            m_label.SelectionChanged += new EventHandler<SelectionChangedEventArgs>(Label_SelectionChanged);
            m_label.TextChanged += new EventHandler(Label_TextChanged);
            editorGrid.AddChild(m_label, true);

            LinkButton link = new LinkButton();
            link.Link = true;
            link.Text = MessageCenter.XmlTemplate.GetString(ResourceStrings.Get(79510));
            link.SetAutoSize(true);
            link.Font = FontManager.GetInstance().GetSmallFont();
            link.Margin = new Thickness(5d, 20d, 0d, 0d);
            m_insertVariableLink = link;

            m_insertVariableLink.Click += new EventHandler<ClickEventArgs>(InsertVariableLink_Click);
            m_variablePicker = new VariablePicker(m_insertVariableLink);
            m_variablePicker.VariableSelected += new EventHandler<VariablePicker.VariableSelectedEventArgs>(VariablePicker_VariableSelected);

            m_container = new FormatPanel(Client, m_formatter, m_capabilities);
            // Taken before the insert-variable link is appended, so index 0 refers to a child the
            // panel already held rather than the link.
            m_firstItem = m_container.GetChild(0);
            m_container.AddItem(m_insertVariableLink);

            ScrollPanel scrollPanel = new ScrollPanel();
            scrollPanel.SetAutoScroll(true);
            // Fixed at 260 so the 230-wide FormatPanel fits beside a vertical scrollbar.
            scrollPanel.Width = 260d;
            scrollPanel.SetVerticalScroll(true);
            scrollPanel.Content = m_container;
            scrollPanel.SetBorderStyle(BorderStyle.None);
            scrollPanel.Padding = new Thickness(0d);
            editorGrid.AddChild(scrollPanel, true);

            m_variableGrid = new VariableGrid(Client, Diagram, m_handler, m_widget);
            m_variableGrid.Margin = new Thickness(0d, PrototypeFontControl.SectionSpacing, 0d, 0d);
            m_variableGrid.CellEdited += new EventHandler<CellEditedEventArgs>(VariableGrid_CellEdited);

            mainGrid.AddChildren(new PlatformControl[] { textLabel, editorGrid, m_variableGrid });
            AddChild(mainGrid, true);
        }

        #region Private Members

        private IDiagram Diagram
        {
            get
            {
                return m_diagram;
            }
        }

        private IFontEditingHandler Handler
        {
            get
            {
                return m_handler as IFontEditingHandler;
            }
        }

        private IFontEditingHandler WidgetHandler
        {
            get
            {
                return m_widget as IFontEditingHandler;
            }
        }

        private IClientFileProvider Client
        {
            get
            {
                return m_clientFileProvider as IClientFileProvider;
            }
        }

        #endregion

        #region Public Members
        public IFontData Data
        {
            get
            {
                // Null when the editor context does not implement IFontEditingHandler.
                if (Handler != null)
                {
                    return Handler.Data;
                }
                else
                    return null;
            }
        }
        public IFontData InitialValue
        {
            get
            {
                // Null when the widget does not implement IFontEditingHandler; otherwise its data
                // serves as the picker's initial value.
                if (WidgetHandler != null)
                {
                    return WidgetHandler.Data;
                }
                else
                    return null;
            }
        }
        public IVariableManagement Project
        {
            get
            {
                return m_project;
            }
            set
            {
                m_project = value;
            }
        }
        public AxString Text
        {
            get
            {
                // The attributed string is normalized before being returned, so every reader,
                // including the rename in VariableGrid_CellEdited, works on normalized text.
                AxString text = m_label.AttributedString;
                text.Normalize();
                return text;
            }
            set
            {
                m_label.AttributedString = value;
            }
        }
        public VariableSet LocalVariables
        {
            get
            {
                return m_variableGrid.Variables;
            }
            // Private because the grid is filled once, from the constructor.
            private set
            {
                m_variableGrid.Variables = value;
            }
        }

        #endregion

        #region Event Handlers
        private void FontControl_Shown(object sender, EventArgs e)
        {
            m_label.Focus();
        }

        private void Label_TextChanged(object sender, EventArgs e)
        {
            // Each text change copies the attributes at the current selection into the formatter,
            // keeping the format controls in line with what was typed.
            m_formatter.UpdateAttributes(m_label.GetSelectionAttributes());
        }

        private void Label_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_container.RefreshValues();
        }

        private void VariableGrid_CellEdited(object sender, CellEditedEventArgs e)
        {
            VariableRow row = e.Row;
            VariableRenameMap renames = new VariableRenameMap();
            // Maps the edited cell text to the row's name for RenameVariables to apply.
            renames.Add(e.Text, row.Name);
            VariableCache.SetCurrent(null);

            // The text is cloned, rewritten and assigned back through the Text setter, so the box
            // receives a whole new attributed string rather than edits in place.
            AxString text = Text.Clone();
            text.RenameVariables(LocalVariables, renames);
            Text = text;
        }

        private void InsertVariableLink_Click(object sender, EventArgs e)
        {
            // Project must be assigned before this link is clicked, because its GlobalVariableSet
            // is read with no null check.
            m_variablePicker.Load(Project.GlobalVariableSet, LocalVariables, Data, InitialValue, false);
            m_variablePicker.Show();
        }

        private void VariablePicker_VariableSelected(object sender, VariablePicker.VariableSelectedEventArgs e)
        {
            string format;
            // Inside an existing <i>…</i> run a different format string is used than at a plain
            // position.
            if (IsCursorInsideVariable())
            {
                format = ResourceStrings.Get(53090);
            }
            else
            {
                format = ResourceStrings.Get(79630);
            }
            // The selected variable is formatted in, inserted at the cursor, and focus is returned
            // to the text box so typing can continue.
            m_label.InsertText(string.Format(format, (object)e.SelectedVariable));
            m_label.Focus();
        }
        #endregion

        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            AxKeys key = e.KeyData;
            // One fixed key combination toggles bold; the Handled flag is set, yet base.OnKeyDown
            // still runs for every key.
            if (key == (AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control))
            {
                m_formatter.ToggleBold();
                e.Handled = true;
            }
            else if (key == (AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
            {
                m_formatter.ToggleItalic();
                e.Handled = true;
            }
            else if (key == (AxKeys.U | AxKeys.Control))
            {
                m_formatter.ToggleUnderline();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        private bool IsCursorInsideVariable()
        {
            string text = m_label.Text;
            // An empty text cannot contain a tag, so there is nothing to test.
            if (text.Length == 0)
            {
                return false;
            }

            long start = m_label.CursorStart;
            long len = m_label.CursorLength;

            // Text before the selection start and text after the selection end; Math.Min keeps the
            // second start index within the string.
            string beforeTag = TextUtil.Substring(text, 0L, start);
            string afterTag = TextUtil.Substring(text, Math.Min((long)text.Length, start + len));

            // we should have an start tag after the latest end tag
            int lastIndexOfLeftStartTag = beforeTag.LastIndexOf("<i>", StringComparison.Ordinal);
            int lastIndexOfLeftEndTag = beforeTag.LastIndexOf("</i>", StringComparison.Ordinal);
            // If no "<i>" comes after the last "</i>" before the cursor, no italic run is still
            // open there.
            if (lastIndexOfLeftStartTag <= lastIndexOfLeftEndTag)
            {
                return false;
            }
            else if (!afterTag.Contains("</i>"))
            {
                return false;
            }
            else if (!afterTag.Contains("<i>"))
            {
                return true;
            }

            // Inside only when the next "</i>" comes no later than the next "<i>". For afterTag
            // "</i> c <i>y</i>", "</i>" is at 0 and "<i>" at 7, so 7 >= 0 gives true.
            return afterTag.IndexOf("<i>", StringComparison.Ordinal) >= afterTag.IndexOf("</i>", StringComparison.Ordinal);
        }

        private partial class FormatPanel : PrototypeFontControlMetric
        {
            protected override void InitializeComponents()
            {
                // Stacks items vertically at 230 wide with no gap between them, starting with the
                // standard attribute controls.
                Vertical = true;
                Width = 230d;
                ItemSpacing = 0d;
                AddChildren(new PlatformControl[] { CreateStandardAttributes() });
            }

            protected override bool ShowHeader
            {
                get
                {
                    return false;
                }
            }

            protected override bool IsCollapsible
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Null controls are ignored rather than added.
            /// </summary>
            internal void AddItem(PlatformControl control)
            {
                if (control != null)
                {
                    AddChild(control, true);
                }
            }

            private PlatformControl CreateStandardAttributes()
            {
                PlatformControl item = GetStandardAttributesMetric(true).CloneStandardAttributesMetric();
                // Keeps the clone's own height but forces the width to the panel's 230; both the
                // size and the desired size are set so layout keeps it.
                CSize size = new CSize(230d, item.Size.Height);
                item.Size = size;
                item.SetDesiredSize(size);
                return item;
            }
        }
    }
}
