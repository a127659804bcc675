/*
 * Lets the user edit an expression as multiline text next to a grid of local variables, and insert
 * picked values at the caret. BuildLayout creates the editor, variable grid, insert link and
 * picker, so Expression, LocalVariables and every handler depend on it having run first. Clicking
 * the link fills the picker from the context's global variables, the local variables and both data
 * hosts, then shows it. A picked value is wrapped in one of two format strings, chosen by where
 * the caret sits. Renaming a variable in the grid rewrites the expression text through
 * ExpressionRenamer.
 */
using Theme = global::Quaratia.RP.Core.Theme;
using StackPanel = global::Quaratia.Platform.StackPanel;
namespace Quaratia
{
	using System;
	using Quaratia.Platform;
	using Quaratia.International;
	using Localizer = Quaratia.Localization.Localizer;
	using V0H;
	using StringUtil = global::MelsaVan.StringExtensions;
	using ClickEventArgs = global::C20.a2t;

	internal class ExpressionEditorPanel : BorderPanelBase
	{
		private TextEditor _editor;

		private LocalVariableGrid _variableGrid;

		private readonly ActionSource _source;

		private readonly ActionTarget _target;

		private ClickableElement _insertLink;

		private InsertPicker _insertPicker;

		private readonly global::pJE.tJh _diagram;

		private readonly Client _client;

		private bool _useTargetScope;

		private ExpressionContext _context;

		private global::pJE.tJh Diagram
		{
			get
			{
				return this._diagram;
			}
		}

		public Client Client
		{
			get
			{
				return this._client;
			}
		}

		/// <summary>
		/// The as-cast yields null when _source does not implement IDataHost, and Data then returns
		/// null instead of throwing; TargetDataHost and TargetData follow the same rule for
		/// _target.
		/// </summary>
		private IDataHost SourceDataHost
		{
			get
			{
				return this._source as IDataHost;
			}
		}

		private IDataHost TargetDataHost
		{
			get
			{
				return this._target as IDataHost;
			}
		}

		public TableData Data
		{
			get
			{
				if (this.SourceDataHost != null)
				{
					return this.SourceDataHost.Data;
				}
				return null;
			}
		}

		public TableData TargetData
		{
			get
			{
				if (this.TargetDataHost != null)
				{
					return this.TargetDataHost.Data;
				}
				return null;
			}
		}

		public bool UseTargetScope
		{
			get
			{
				return this._useTargetScope;
			}
			set
			{
				this._useTargetScope = value;
			}
		}

		public ExpressionContext Context
		{
			get
			{
				return this._context;
			}
			set
			{
				this._context = value;
			}
		}

		public string Expression
		{
			get
			{
				return this._editor.Text;
			}
			set
			{
				this._editor.Text = value;
			}
		}

		public LocalVariableList LocalVariables
		{
			get
			{
				return this._variableGrid.GetVariables();
			}
			private set
			{
				this._variableGrid.SetVariables(value);
			}
		}

		private void OnFocusEditor(object sender, EventArgs e)
		{
			this._editor.Focus();
		}

		/// <summary>
		/// Creates the child controls and wires their handlers; the picker is built last because
		/// its constructor takes the finished insert link.
		/// </summary>
		private void BuildLayout()
		{
			GridPanel grid = new GridPanel();
			// Four columns (two Auto, one at 40 percent, one Fill) match the four children added
			// below in the same order, all in a single filling row.
			grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Percent(0.4, double.MinValue, double.MaxValue), GridSizing.GridSize.Fill });
			grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
			grid.SetPadding(BorderPanelBase.GridPadding);

			TextLabel label = new TextLabel(Localizer.Get(StringResources.Get(79018)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

			StackPanel linkPanel = new StackPanel(true, 0.0, true, null);
			linkPanel.Vertical = false;
			linkPanel.SetSpacing(5.0);

			LinkElement link = new LinkElement();
			link.Link = true;
			link.Text = Localizer.Get(StringResources.Get(79510));
			link.SetUnderline(true);
			link.Font = Theme.Current.DefaultFont;
			this._insertLink = link;
			this._insertLink.AddClickHandler(new EventHandler<ClickEventArgs>(this.OnInsertLinkClicked));
			linkPanel.AddChild(this._insertLink, true);

			TextEditor editor = new TextEditor();
			editor.SetMultiline(true);
			editor.SetWordWrap(true);
			editor.SetName(StringResources.Get(79574));
			this._editor = editor;

			// The grid is given the same client, diagram, source and target as the panel.
			this._variableGrid = new LocalVariableGrid(this.Client, this.Diagram, this._source, this._target);
			this._variableGrid.SetMargin(new Thickness(0.0, BorderPanelBase.SectionSpacing, 0.0, 0.0));
			this._variableGrid.AddRowTextChangedHandler(new EventHandler<RowTextChangedEventArgs>(this.OnLocalVariableRenamed));

			grid.AddChild(label, true);
			grid.AddChild(linkPanel, true);
			grid.AddChild(this._editor, true);
			grid.AddChild(this._variableGrid, true);
			this.AddChild(grid, true);

			this._insertPicker = new InsertPicker(this._insertLink);
			this._insertPicker.AddSelectedHandler(new EventHandler<InsertPicker.SelectedEventArgs>(this.OnInsertPickerSelected));
		}

		/// <summary>
		/// Builds a one-entry map keyed by the event's text with the row's Name as its value, and
		/// passes it with the current expression and variables to ExpressionRenamer.Apply; the
		/// returned text replaces the editor's contents.
		/// </summary>
		private void OnLocalVariableRenamed(object sender, RowTextChangedEventArgs e)
		{
			LocalVariable row = e.Row;
			RenameMap renames = new RenameMap();
			renames.Add(e.Text, row.Name);
			string expression = ExpressionRenamer.Apply(this.Expression, this.LocalVariables, renames);
			this.Expression = expression;
		}

		private void OnInsertLinkClicked(object sender, EventArgs e)
		{
			// The picker is set up again on every click, so it reflects the current variables and
			// scope; Context must be non-null here because its GlobalVariableSet is read directly.
			this._insertPicker.Setup(this.Context.GlobalVariableSet, this.LocalVariables, this.Data, this.TargetData, this.UseTargetScope);
			this._insertPicker.Show();
		}

		private void OnInsertPickerSelected(object sender, InsertPicker.SelectedEventArgs e)
		{
			// Focus is restored before inserting so that InsertText works on the editor's current
			// selection.
			this._editor.Focus();
			string format;
			if (this.IsCaretInsideBrackets())
			{
				format = StringResources.Get(53090);
			}
			else
			{
				format = StringResources.Get(79630);
			}
			// The chosen format string receives the picked value as its first argument.
			this._editor.InsertText(string.Format(format, e.GetValue()));
		}

		/// <summary>
		/// Call the resource strings 1982 and 1990 A and B: returns true only when an A before the
		/// selection is not yet followed by a B, and a B comes after the selection before any
		/// further A. For "xA|yB" with the caret at |, before is "xA" (last A at 1, no B) and after
		/// is "yB" (B but no A), so the result is true.
		/// </summary>
		private bool IsCaretInsideBrackets()
		{
			string text = this._editor.Text;
			// Empty text can hold neither marker, so the caret cannot be between them.
			if (text.Length == 0)
			{
				return false;
			}

			long selectionStart = this._editor.GetSelectionStart();
			long selectionLength = this._editor.GetSelectionLength();
			string before = StringUtil.Substring(text, 0L, selectionStart);
			// The start of the after-text is clamped to the text length so that a selection
			// reaching the end yields an empty string.
			string after = StringUtil.SubstringFrom(text, Math.Min((long)text.Length, selectionStart + selectionLength));

			// Both LastIndexOf calls return -1 when the string is absent, so a before-text with no
			// A always fails here.
			if (before.LastIndexOf(StringResources.Get(1982)) <= before.LastIndexOf(StringResources.Get(1990)))
			{
				return false;
			}
			if (!after.Contains(StringResources.Get(1990)))
			{
				return false;
			}
			if (after.Contains(StringResources.Get(1982)))
			{
				// With both markers present, this is true only when the first B comes before the
				// first A.
				return after.IndexOf(StringResources.Get(1982)) >= after.IndexOf(StringResources.Get(1990));
			}
			return true;
		}
	}
}
