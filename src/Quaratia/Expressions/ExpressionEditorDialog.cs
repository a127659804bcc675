/*
 * Hosts a dialog for editing an expression string next to a panel of local variables. The
 * constructor builds the layout first and only then loads the variables and text, because the text
 * box and panel exist only after BuildLayout. Clicking the insert link fills a popup from the
 * variable scope, the local variables and any repeater data, and inserts the chosen value using
 * one of two format strings picked by where the caret sits. Renaming a local variable resets
 * ExpressionCache and rewrites the expression text with ExpressionRewriter.
 */
using Quaratia.Translation;
using Quaratia.Utilities;
using System;
using System.Collections.Generic;
using Quaratia.Localization;
using V0H;
using AxSize = global::Geometry.Size2D;
using AxThickness = global::NrVy.prKz;
using StackPanel = global::Quaratia.Platform.StackPanel;
using GridPanel = global::MelsaVan.Models.Grid.GridTrackSizeList;

namespace Quaratia.Expressions
{
	internal class ExpressionEditorDialog : DialogBase
	{
		private CodeTextBox m_expressionBox;

		private LocalVariablesPanel m_localVariablesPanel;

		private readonly IActionTarget m_target;

		private readonly IActionContainer m_container;

		private ClickableControl m_insertLink;

		private InsertVariablePopup m_insertPopup;

		private readonly DiagramDocument m_diagram;

		private readonly ProjectClient m_client;

		private bool m_includeLocalScope;

		private VariableScope m_variableScope;

		private DiagramDocument Diagram
		{
			get
			{
				return m_diagram;
			}
		}

		public ProjectClient Client
		{
			get
			{
				return m_client;
			}
		}

		/// <summary>
		/// Null whenever the target is not a RepeaterWidget, which makes Data null as well;
		/// ContainerRepeater and ContainerData behave the same way for the container.
		/// </summary>
		private RepeaterWidget TargetRepeater
		{
			get
			{
				return m_target as RepeaterWidget;
			}
		}

		private RepeaterWidget ContainerRepeater
		{
			get
			{
				return m_container as RepeaterWidget;
			}
		}

		public RepeaterData Data
		{
			get
			{
				if (TargetRepeater != null)
				{
					return TargetRepeater.Data;
				}
				return null;
			}
		}

		public RepeaterData ContainerData
		{
			get
			{
				if (ContainerRepeater == null)
				{
					return null;
				}
				return ContainerRepeater.Data;
			}
		}

		/// <summary>
		/// Read only when the popup is populated, so a change takes effect on the next insert-link
		/// click.
		/// </summary>
		public bool IncludeLocalScope
		{
			get
			{
				return m_includeLocalScope;
			}
			set
			{
				m_includeLocalScope = value;
			}
		}

		/// <summary>
		/// OnInsertLinkClicked reads GlobalVariableSet from this value without a null check, so it
		/// has to be set before the link is clicked.
		/// </summary>
		public VariableScope VariableScope
		{
			get
			{
				return m_variableScope;
			}
			set
			{
				m_variableScope = value;
			}
		}

		public string ExpressionText
		{
			get
			{
				return m_expressionBox.Text;
			}
			set
			{
				m_expressionBox.Text = value;
			}
		}

		/// <summary>
		/// Reads from the panel on each access, so it reflects edits made in the panel; the private
		/// setter is used only by the constructor.
		/// </summary>
		public LocalVariableList LocalVariables
		{
			get
			{
				return m_localVariablesPanel.GetVariables();
			}
			private set
			{
				m_localVariablesPanel.SetVariables(value);
			}
		}

		/// <summary>
		/// The expression object is cast directly to string, so a null value is accepted but any
		/// other non-string type throws. Leaving the container out makes ContainerData null.
		/// </summary>
		public ExpressionEditorDialog(DialogOwner owner, ProjectClient client, DiagramDocument diagram, LocalVariableList localVariables, object expression, IActionTarget target, IActionContainer container = null)
			: base(owner)
		{
			Window.SetMinimumSize(new AxSize(700.0, 400.0));
			Window.SetSize(new AxSize(700.0, 400.0));
			m_client = client;
			m_diagram = diagram;
			m_target = target;
			m_container = container;
			BuildLayout();
			LocalVariables = localVariables;
			m_expressionBox.Text = (string)expression;
			Window.Shown += new EventHandler(OnWindowShown);
		}

		private void OnWindowShown(object sender, EventArgs e)
		{
			m_expressionBox.Focus();
		}

		private void BuildLayout()
		{
			GridPanel layout = new GridPanel();
			// Four rows: the title and link panel size to their content, the expression box takes
			// a 0.4 proportional share with no bounds, and the variables panel fills the rest.
			// Children are added later in that same row order.
			layout.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Proportional(0.4, double.MinValue, double.MaxValue), GridSizing.GridSize.Fill });
			layout.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
			layout.SetPadding(DialogBase.DialogPadding);
			TextLabel titleLabel = new TextLabel(Localizer.Translate(StringTable.Get(78630)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			StackPanel linkPanel = new StackPanel(true, 0.0, true, (IEnumerable<IPanelChild>)null);
			linkPanel.Vertical = false;
			linkPanel.SetSpacing(5.0);
			LinkLabelControl insertLink = new LinkLabelControl();
			insertLink.Link = true;
			insertLink.Text = Localizer.Translate(StringTable.Get(79122));
			insertLink.SetAutoSize(true);
			insertLink.Font = ApplicationServices.Instance.Fonts.LinkFont;
			m_insertLink = insertLink;
			m_insertLink.Click += OnInsertLinkClicked;
			linkPanel.AddChild(m_insertLink, true);
			CodeTextBox expressionBox = new CodeTextBox();
			expressionBox.SetMultiline(true);
			expressionBox.SetWordWrap(true);
			expressionBox.SetFontFamily(StringTable.Get(79186));
			m_expressionBox = expressionBox;
			m_localVariablesPanel = new LocalVariablesPanel(Client, Diagram, m_target, m_container);
			m_localVariablesPanel.SetMargin(new AxThickness(0.0, DialogBase.ControlSpacing, 0.0, 0.0));
			m_localVariablesPanel.VariableRenamed += OnLocalVariableRenamed;
			layout.AddChild(titleLabel, true);
			layout.AddChild(linkPanel, true);
			layout.AddChild(m_expressionBox, true);
			layout.AddChild(m_localVariablesPanel, true);
			AddChild(layout, true);
			// The popup is anchored to the insert link, so it can only be created after the link
			// exists.
			m_insertPopup = new InsertVariablePopup(m_insertLink);
			m_insertPopup.ValueInserted += OnValueInserted;
		}

		private void OnLocalVariableRenamed(object sender, VariableRenamedEventArgs e)
		{
			LocalVariableRow row = e.Row;
			// One-entry map from the event's text to the row's current name, applied across the
			// whole expression together with the current variable list.
			NameMap renames = new NameMap();
			renames.Add(e.Text, row.Name);
			ExpressionCache.Reset(null);
			string text = ExpressionRewriter.RenameVariables(ExpressionText, LocalVariables, renames);
			ExpressionText = text;
		}

		private void OnInsertLinkClicked(object sender, EventArgs e)
		{
			m_insertPopup.Populate(VariableScope.GlobalVariableSet, LocalVariables, Data, ContainerData, IncludeLocalScope);
			m_insertPopup.Show();
		}

		private void OnValueInserted(object sender, InsertVariablePopup.ValueInsertedEventArgs e)
		{
			// Focus comes first so that the inserted text lands at the box's caret.
			m_expressionBox.Focus();
			CodeTextBox expressionBox = m_expressionBox;
			string format;
			if (IsCaretInsideBrackets())
			{
				format = StringTable.Get(52726);
			}
			else
			{
				format = StringTable.Get(79242);
			}
			expressionBox.InsertText(string.Format(format, (object)e.Value));
		}

		/// <summary>
		/// Splits the text around the selection, with the after part starting at the selection end
		/// clamped to the text length. The result is true only when the last 1982 string before the
		/// selection comes after the last 1990 string there, and the after part contains a 1990
		/// string. Any 1982 string in the after part must also start no earlier than its first 1990
		/// string. If the 1982 string is missing from the before part, LastIndexOf gives -1, which
		/// is never greater, so the result is false.
		/// </summary>
		private bool IsCaretInsideBrackets()
		{
			string text = m_expressionBox.Text;
			if (text.Length == 0)
			{
				return false;
			}
			long selectionStart = m_expressionBox.SelectionStart;
			long selectionLength = m_expressionBox.SelectionLength;
			string before = LongString.Substring(text, 0L, selectionStart);
			string after = LongString.Substring(text, Math.Min((long)text.Length, selectionStart + selectionLength));
			if (before.LastIndexOf(StringTable.Get(1982)) <= before.LastIndexOf(StringTable.Get(1990)))
			{
				return false;
			}
			if (!after.Contains(StringTable.Get(1990)))
			{
				return false;
			}
			if (!after.Contains(StringTable.Get(1982)))
			{
				return true;
			}
			return after.IndexOf(StringTable.Get(1982)) >= after.IndexOf(StringTable.Get(1990));
		}
	}
}
