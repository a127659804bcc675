/*
 * Builds and runs a dialog for editing one interaction case: a name box plus a list of condition
 * rows that are combined into the case's Condition expression. The outer class sets up the dialog,
 * picks defaults from the object the case's map belongs to, and swaps a hint panel for a summary
 * panel once rows exist. The nested ConditionEditor keeps Rows and _rowsTable in step, and builds
 * quick-condition buttons that add ready-made rows. Its change handlers all feed UpdateSummary.
 * The case is written back only when the dialog closes with OK, through ApplyToCase.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace NAW {

	public partial class InteractionCaseEditor2 : mEc.hEL {

		/// <summary>
		/// Holds _conditionEditor followed by either _hintSection or _summarySection;
		/// UpdateSections relies on the section always being the last child.
		/// </summary>
		private GridDefinitions.GridDefinition _mainTable;

		/// <summary>
		/// Shared with every row editor through AddRow, and queried by CreateQuickConditions, so it
		/// must track the same diagram and target as this dialog.
		/// </summary>
		private readonly uAj.lAw _targetProvider;

		public readonly IxCase Case;

		private readonly IxEvent _ixEvent;

		private ConditionEditor _conditionEditor;

		/// <summary>
		/// Set by any CaseChanged event while the dialog is subscribed; nothing here resets it to
		/// false.
		/// </summary>
		private bool _isModified;

		private eCr.MCy _summaryLabel;

		private GridDefinitions.GridDefinition _summarySection;

		private GridDefinitions.GridDefinition _hintSection;

		private iej.eew _client;

		private mRL.NRt _diagram;

		private ReadValueOperation _readValueOperation;

		private object _defaultTarget;

		private ExprDialogMode _exprDialogMode;

		public bool IsModified {
			get { return _isModified; }
			private set { _isModified = value; }
		}

		/// <summary>
		/// Reading builds a fresh expression from the current rows; writing rebuilds all rows from
		/// the given expression.
		/// </summary>
		public Expr Condition {
			get { return _conditionEditor.Expression; }
			set { _conditionEditor.Expression = value; }
		}

		public InteractionCaseEditor2(KEF.BlazorUCDialog context, IxCase ixCase, mRL.NRt diagram, iej.eew client, bool addEmptyRow) : base(context)
		{
			Lraj.eraw.uYtZJ6();
			// The backing field is set directly because the ExprDialogMode setter walks
			// _conditionEditor.Rows, and _conditionEditor does not exist until InitializeComponent
			// runs.
			_exprDialogMode = ExprDialogMode.Condition;
			Case = ixCase;
			Client = client;
			_targetProvider = new uAj.lAw(client);
			// Diagram is set before InitializeComponent so that _targetProvider already knows the
			// diagram when the editor is built.
			Diagram = diagram;

			InitializeComponent();

			// Now that _conditionEditor exists, the property setter can push the mode into its
			// rows.
			ExprDialogMode = ExprDialogMode.Condition;
			ReadValueOperation = ReadValueOperation.WidgetText;

			D7NI().Size = new xrnm.wrnp(860d, 400d);
			D7NI().MinimumSize = new xrnm.wrnp(800d, 350d);
			O7NJ(true);
			oYmb(_targetProvider);

			// The close handler writes the case back, and the shown handler focuses the name box.
			D7NI().N7CG(new EventHandler<f5i.F5X>(OnDialogClosed));
			D7NI().Shown += new EventHandler(OnDialogShown);

			Case.CaseChanged += new EventHandler(OnIxCaseChanged);

			Padding = NrVy.prKz.Enpm();

			// Must run before Condition is assigned, because AddRow(null) seeds empty rows with
			// ReadValueOperation and DefaultTarget. Case.IxMap must be non-null here, since
			// ApplyMapDefaults dereferences it without a check.
			ApplyMapDefaults(Case.IxMap);
			TargetObject = Case.IxMap.Ig1J();
			Condition = Case.Condition;

			// Runs after Condition is assigned, so its empty-row check sees the case's real
			// condition.
			_conditionEditor.LoadCase(addEmptyRow);
		}

		/// <summary>
		/// Focuses the name box and selects its text so that typing replaces the existing case
		/// name.
		/// </summary>
		private void OnDialogShown(object sender, EventArgs e) {
			_conditionEditor.CaseNameInput.Focus();
			_conditionEditor.CaseNameInput.SelectAll();
		}

		private void OnIxCaseChanged(object sender, EventArgs e) {
			IsModified = true;
		}

		/// <summary>
		/// Writes the edits only on an OK result, but unsubscribes from CaseChanged on every close,
		/// so the case no longer points at this dialog.
		/// </summary>
		private void OnDialogClosed(object sender, f5i.F5X e)
		{
			if (D7NI().m7CM() == AxDialogResult.OK) {
				_conditionEditor.ApplyToCase();
			}
			Case.CaseChanged -= new EventHandler(OnIxCaseChanged);
		}

		/// <summary>
		/// Builds the condition editor, the 3-to-1 weighted main grid, and the hint and summary
		/// sections. Only the hint section goes into the grid here; UpdateSummary later swaps it
		/// for the summary.
		/// </summary>
		private void InitializeComponent()
		{
			string title;

			_conditionEditor = new ConditionEditor(this);

			GridDefinitions.GridDefinition mainTable = new GridDefinitions.GridDefinition();
			mainTable.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Proportional(3d, double.MinValue, double.MaxValue), GridSizing.GridSize.Proportional(1d, double.MinValue, double.MaxValue) });
			mainTable.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			_mainTable = mainTable;

			y90.h9Q map = Case.IxMap;
			FRF.sR1 owner = (object)map?.Ig1J() as FRF.sR1;
			if (owner == null) {
				title = _conditionEditor.Event.EventTypeDescription;
			} else {
				string ownerName = hUM.aUs.Y2qf(owner.Name) ? owner.Name : owner.FriendlyTypeName;
				title = string.Concat(ownerName, fraD.xraI.qESJ(35694), _conditionEditor.Event.EventTypeDescription);
			}
			D7NI().Title = string.Concat(DfF.nf1.i2JE(fraD.xraI.qESJ(87646)), fraD.xraI.qESJ(87684), title);

			GridDefinitions.GridDefinition hintSection = new GridDefinitions.GridDefinition((IEnumerable<GridSizing.GridSize>)new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star }, (IEnumerable<GridSizing.GridSize>)new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			hintSection.PYL2(new NrVy.prKz(25d, 0d));
			_hintSection = hintSection;

			eCr.MCy hintTitle = CreateSmallLabel(DfF.nf1.i2JE(fraD.xraI.qESJ(87702)).ToUpper());
			hintTitle.FF7y(fraD.xraI.qESJ(32030));
			hintTitle.Font = B7o.O78.cq50().IqHu();
			hintTitle.PYL2(new NrVy.prKz(0d, 20d));

			cwp.AwM hintContent = new cwp.AwM(false, 10d, true, (IEnumerable<Qw3.kwG>)null);
			uC2.ImagePanel hintArt = new uC2.ImagePanel(t7O.c77.condition_case_art);
			eCr.MCy hintText = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(87716)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			hintContent.LYU6(new Qw3.kwG[] { hintArt, hintText });
			_hintSection.LYU6(new Qw3.kwG[] { hintTitle, hintContent });

			GridDefinitions.GridDefinition summarySection = new GridDefinitions.GridDefinition((IEnumerable<GridSizing.GridSize>)new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star }, (IEnumerable<GridSizing.GridSize>)new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			summarySection.PYL2(new NrVy.prKz(25d, 0d));
			_summarySection = summarySection;

			eCr.MCy summaryTitle = CreateSmallLabel(DfF.nf1.i2JE(fraD.xraI.qESJ(87986)));
			summaryTitle.PYL2(new NrVy.prKz(0d, 12d));

			_summaryLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

			kWb.uWV summaryExpander = new kWb.uWV(fraD.xraI.qESJ(88004), false, false, (s2d.o23)null);
			summaryExpander.Content = _summaryLabel;
			summaryExpander.UY3z(true);

			_summarySection.LYU6(new Qw3.kwG[] { summaryTitle, summaryExpander });

			_mainTable.LYU6(new Qw3.kwG[] { _conditionEditor, _hintSection });
			lYUx(_mainTable, true);
		}

		/// <summary>
		/// Centres the logic image in the control and draws three localized labels at fixed offsets
		/// from the image origin. For example, the first label sits at origin + (33, 21) in a 60x20
		/// box.
		/// </summary>
		private void OnPaintLogicArt(object sender, N7s.v7P e) {
			Qw3.kwG control = (Qw3.kwG)sender;
			DrxM.prxs artRect = lrVk.hrVA.Center(t7O.c77.condition_case_logic.Size, control.CYQ8());
			lrbk.FrbA graphics = e.OqSN();

			Yl3.ImageAsset art = uBJ.YBo.qO4k(t7O.c77.condition_case_logic, "", 0, true);
			art.Draw(graphics, artRect, 1d, true);

			DrxM.prxs firstLabelRect = new DrxM.prxs(artRect.OFWM() + new irxv.srxh(33d, 21d), 60d, 20d);
			graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(88030)), hOX.TOf.Current.EqHg(), hOX.TOf.Uqam().MediumTextColor.mnQn(), firstLabelRect);

			DrxM.prxs secondLabelRect = new DrxM.prxs(artRect.OFWM() + new irxv.srxh(166d, 2d), 20d, 20d);
			graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(88052)), hOX.TOf.Current.EqHg().UnWP(), XrKJ.WrKo.WnfR().mnQn(), secondLabelRect);

			DrxM.prxs thirdLabelRect = new DrxM.prxs(artRect.OFWM() + new irxv.srxh(159d, 41d), 40d, 20d);
			graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(88060)), hOX.TOf.Current.EqHg().UnWP(), XrKJ.WrKo.WnfR().mnQn(), thirdLabelRect);
		}

		/// <summary>
		/// showingHint is true when the hint section is the last child of _mainTable. The sections
		/// are swapped only when that state disagrees with HasRows, so repeated calls with no
		/// change do nothing.
		/// </summary>
		private void UpdateSections() {
			bool showingHint = ReferenceEquals(FHt.jHD.Last<Qw3.kwG>((IEnumerable<Qw3.kwG>)_mainTable), _hintSection);
			if (_conditionEditor.HasRows && showingHint) {
				_mainTable.nFrK(_hintSection);
				_mainTable.lYUx(_summarySection, true);
				_conditionEditor.UpdateLogicSelector();
				fYUd();
			} else if (!_conditionEditor.HasRows && !showingHint) {
				_mainTable.nFrK(_summarySection);
				_mainTable.lYUx(_hintSection, true);
				_conditionEditor.UpdateLogicSelector();
			}
		}

		/// <summary>
		/// Draws two vertical segments above and below the centre, leaving a 26-unit gap. Each
		/// segment is min(Height/3, 30) long; with Height 60, the upper one runs from Y-33 to Y-13.
		/// </summary>
		private void OnPaintConnector(object sender, N7s.v7P e) {
			Qw3.kwG control = (Qw3.kwG)sender;
			irxv.srxh center = control.CYQ8().Center;
			double length = global::MathUtilities.MathExtensions.Min(control.Height / 3d, 30d);

			lrbk.FrbA graphics = e.OqSN();
			double x = center.X - 1d;
			graphics.dF52(hOX.TOf.Uqam().MediumUiColor.cnQc(1d), new irxv.srxh(x, center.Y - 13d - length), new irxv.srxh(x, center.Y - 13d));
			graphics.dF52(hOX.TOf.Uqam().MediumUiColor.cnQc(1d), new irxv.srxh(x, center.Y + 13d + length), new irxv.srxh(x, center.Y + 13d));
		}

		/// <summary>
		/// Draws a full-width line at the top of whichever section currently sits beside the
		/// editor, plus an extra line along the editor's bounds when B7o.O78.yqy3() holds.
		/// </summary>
		public override void OnPaint(N7s.v7P args) {
			base.OnPaint(args);

			GridDefinitions.GridDefinition section = FHt.jHD.D21i<Qw3.kwG>(_conditionEditor, _hintSection) ? _hintSection : _summarySection;
			lrbk.FrbA graphics = args.OqSN();
			graphics.dF52(hOX.TOf.Uqam().MediumUiColor.cnQc(1d), new irxv.srxh(0d, section.xYLk().Top), new irxv.srxh(Width, section.xYLk().Top));

			if (B7o.O78.yqy3()) {
				lrbk.FrbA editorGraphics = args.OqSN();
				editorGraphics.dF52(hOX.TOf.Uqam().MediumUiColor.cnQc(1d), _conditionEditor.xYLk().OFWM(), _conditionEditor.xYLk().lFWF());
			}
		}

		/// <summary>
		/// Does nothing while aYLv() holds or no diagram is set. In Condition mode it first syncs
		/// the hint and summary sections, and it shows an empty summary when there are no rows.
		/// Action mode describes the block instead. Any other mode clears the text.
		/// </summary>
		private void UpdateSummary() {
			if (aYLv()) {
				return;
			}
			if (Diagram == null) {
				return;
			}

			string summary = "";
			if (ExprDialogMode == ExprDialogMode.Condition) {
				UpdateSections();
				if (_conditionEditor.HasRows) {
					summary = DfF.nf1.K2JI(fraD.xraI.qESJ(88072), new object[] { ExprFunctions.GetExprDescription(_conditionEditor.BuildCondition(), true, false, false) });
				} else {
					summary = "";
				}
			} else if (ExprDialogMode == ExprDialogMode.Action) {
				summary = DfF.nf1.K2JI(fraD.xraI.qESJ(88088), new object[] { ExprFunctions.GetBlockDescription(_conditionEditor.BuildBlock(), true, false) });
			}
			_summaryLabel.Text = summary;
		}

		/// <summary>
		/// Creates the label with empty text and sets Text afterwards, then drops it to Micro size.
		/// </summary>
		private static eCr.MCy CreateSmallLabel(string text) {
			eCr.MCy label = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			label.Text = text;
			label.fqBU(ControlSize.Micro);
			return label;
		}

		/// <summary>
		/// Hands the current Host to _targetProvider before the base handler runs.
		/// </summary>
		protected override void MFdD(EventArgs a) {
			_targetProvider.J7rs(Host);
			base.MFdD(a);
		}

		public iej.eew Client {
			get { return _client; }
			set { _client = value; }
		}

		/// <summary>
		/// Stored in _targetProvider rather than in this class, so row editors that share the
		/// provider see the same target.
		/// </summary>
		public gR7.TR5 TargetObject {
			get { return _targetProvider.v7rF(); }
			set { _targetProvider.V7rS(value); }
		}

		/// <summary>
		/// Also forwards the diagram to _targetProvider, keeping the provider's diagram in step
		/// with the one used to build expressions.
		/// </summary>
		public mRL.NRt Diagram {
			get { return _diagram; }
			set {
				_diagram = value;
				_targetProvider.h7rk(value);
			}
		}

		public ReadValueOperation ReadValueOperation {
			get { return _readValueOperation; }
			set { _readValueOperation = value; }
		}

		public object DefaultTarget {
			get { return _defaultTarget; }
			set { _defaultTarget = value; }
		}

		/// <summary>
		/// Setting the mode re-applies it to every existing row editor. Rows added later get the
		/// mode in AddRow.
		/// </summary>
		public ExprDialogMode ExprDialogMode
		{
			get
			{
				return _exprDialogMode;
			}
			set
			{
				_exprDialogMode = value;
				foreach (ConditionEditor.ConditionRow row in _conditionEditor.Rows)
				{
					row.Editor.J7jW(ExprDialogMode);
				}
			}
		}

		/// <summary>
		/// Picks how new empty rows read their target, chosen by the type name of the map's owner;
		/// unmatched types fall back to WidgetText. It also resets the mode to Condition and
		/// derives DefaultTarget from the map.
		/// </summary>
		public void ApplyMapDefaults(y90.h9Q map) {
			ExprDialogMode = ExprDialogMode.Condition;
			string typeName = map.Ig1J().TypeName;
			if (typeName == fraD.xraI.qESJ(16486)) {
				ReadValueOperation = ReadValueOperation.PanelState;
			} else if (typeName == fraD.xraI.qESJ(16612) || typeName == fraD.xraI.qESJ(16554)) {
				ReadValueOperation = ReadValueOperation.SelectedOption;
			} else if (typeName == fraD.xraI.qESJ(16738) || typeName == fraD.xraI.qESJ(16672)) {
				ReadValueOperation = ReadValueOperation.CheckState;
			} else {
				ReadValueOperation = ReadValueOperation.WidgetText;
			}
			DefaultTarget = J9E.k9T.ggcD(map.TngZ());
		}

		/// <summary>
		/// Any non-binary expression, including a single condition, is reported as And, so the
		/// logic selector defaults to its first entry.
		/// </summary>
		private static LogicalComparison GetLogicalOperator(Expr expression) {
			BinaryExpr binary = expression as BinaryExpr;
			if (binary != null) {
				return binary.Operation;
			}
			return LogicalComparison.And;
		}

		public partial class ConditionEditor : GridDefinitions.GridDefinition {
			/// <summary>
			/// Belongs to ConditionEditor, the nested grid that owns the rows, the logic selector
			/// and the quick-condition buttons. Its outer owner supplies the diagram, client,
			/// target provider and mode.
			/// </summary>
			public readonly IxEvent Event;

			public readonly sWC.MWO NameLabel;

			private GridDefinitions.GridDefinition _quickConditionsTable;

			private eCr.MCy _quickConditionsLabel;

			public readonly nCs.HCP CaseNameInput;

			private readonly sO9.UIBase _caseNameRow;

			/// <summary>
			/// Kept in the same order as the ConditionRow items in _rowsTable; AddRow inserts at
			/// matching indices, and OnRowsReordered rebuilds it from the table.
			/// </summary>
			internal List<ConditionRow> Rows;

			private readonly InteractionCaseEditor2 _owner;

			public readonly oWl.uWj LogicSelector;

			private readonly ConditionRowsTable _rowsTable;

			private readonly GridDefinitions.GridDefinition _headerTable;

			/// <summary>
			/// Maps each button's text to its expression; OnQuickConditionClicked looks buttons up
			/// by Text, so every key must be unique.
			/// </summary>
			private Dictionary<string, Expr> _quickConditions;

			/// <summary>
			/// Set in CreateQuickConditions only for the third owner-type branch, and changes what
			/// OnQuickConditionClicked does after adding a row.
			/// </summary>
			private bool _hasTargetConditions;

			private IxCase Case {
				get { return _owner.Case; }
			}

			public bool HasRows {
				get { return FHt.jHD.F2en<ConditionRow>(Rows); }
			}

			/// <summary>
			/// Action mode yields a Block and Condition mode a combined condition; any other mode
			/// yields null.
			/// </summary>
			public Expr Expression {
				get {
					ExprDialogMode mode = _owner.ExprDialogMode;
					if (mode == ExprDialogMode.Action) {
						return BuildBlock();
					}
					if (mode == ExprDialogMode.Condition) {
						return BuildCondition();
					}
					return null;
				}
				set {
					SetExpression(value);
				}
			}

			/// <summary>
			/// The returned text doubles as the selector value that BuildCondition compares
			/// against; any other comparison maps to an empty string.
			/// </summary>
			private static string GetLogicText(LogicalComparison comparison) {
				if (comparison == LogicalComparison.And) {
					return DfF.nf1.i2JE(fraD.xraI.qESJ(203828));
				}
				if (comparison == LogicalComparison.Or) {
					return DfF.nf1.i2JE(fraD.xraI.qESJ(203850));
				}
				return "";
			}

			/// <summary>
			/// Paints four grey placeholder bars only while there are no rows. Bar widths take 140,
			/// 95, 155 and 200 parts of 600 of the space left after NameLabel and four 20-unit
			/// gaps. With a width of 800 and NameLabel.Right at 120, that space is 600, so the bars
			/// are 140, 95, 155 and 200 wide, starting at 140.
			/// </summary>
			private void OnPaintPlaceholders(object sender, N7s.v7P e) {
				if (HasRows) {
					return;
				}

				Qw3.kwG control = (Qw3.kwG)sender;
				double top = (control.Height - 12d) / 2d;
				double width = control.Width - NameLabel.Right - 80d;

				DrxM.prxs first = new DrxM.prxs(NameLabel.Right + 20d, top, width * 140d / 600d, 12d);
				DrxM.prxs second = new DrxM.prxs(first.Right + 20d, top, width * 95d / 600d, 12d);
				DrxM.prxs third = new DrxM.prxs(second.Right + 20d, top, width * 155d / 600d, 12d);
				DrxM.prxs fourth = new DrxM.prxs(third.Right + 20d, top, width * 200d / 600d, 12d);

				PrKP.xrK4 brush = hOX.TOf.Uqam().DataGridLineColor.mnQn();
				e.OqSN().FFQD(brush, first);
				e.OqSN().FFQD(brush, second);
				e.OqSN().FFQD(brush, third);
				e.OqSN().FFQD(brush, fourth);
			}

			/// <summary>
			/// Fills CaseNameInput from the map entry for Event when hUM.aUs.D2qK(Case.Description)
			/// holds. It adds a blank row only when the case has no condition and the caller asked
			/// for one.
			/// </summary>
			public void LoadCase(bool addEmptyRow) {
				s9X.g9f mapEntry = Case.IxMap.SgJm(Event);
				if (hUM.aUs.D2qK(Case.Description)) {
					CaseNameInput.Text = fIG.OIq.NgJw(IxCase.CASE_TEXT, Case.IxMap.Kgea(mapEntry));
				}
				if (Case.Condition == null && addEmptyRow) {
					AddRow(null);
				}
			}

			public void UpdateLogicSelector() {
				LogicSelector.VYLW(HasRows);
			}

			private void OnRowsChanged(object sender, B5z.g5l e) {
				_owner.UpdateSummary();
			}

			/// <summary>
			/// Builds "functionName(argument) &lt;comparison&gt; right" as a BinaryExpr; the object
			/// parameters are cast directly, so wrong types throw InvalidCastException. For
			/// example, (diagram, f, target, Equals, Text("")) gives f(target) == "".
			/// </summary>
			public static Expr CreateComparison(object diagram, object functionName, object argument, LogicalComparison comparison, object right) {
				FCall call = new FCall((SzW.rz2)diagram, (string)functionName, new Expr[] { (Expr)argument });
				return new BinaryExpr((SzW.rz2)diagram)
				{
					Operation = comparison,
					LeftExpr = call,
					RightExpr = (Expr)right
				};
			}

			/// <summary>
			/// Requires an owner object on the map and at least one quick condition; otherwise the
			/// buttons and label stay hidden. Each dictionary entry becomes one button whose text
			/// is the key.
			/// </summary>
			private void BuildQuickConditions() {
				int buttonsPerRow = 3;

				y90.h9Q map = Case.IxMap;
				FRF.sR1 owner = (object)map?.Ig1J() as FRF.sR1;
				if (owner == null) {
					return;
				}

				E92.f9C diagram = (E92.f9C)(object)_owner.Diagram.TngZ();
				DiagramObjectPathLiteral target = new DiagramObjectPathLiteral((SzW.rz2)diagram, (J9E.k9T)_owner.DefaultTarget);
				_quickConditions = CreateQuickConditions(owner, diagram, target);
				if (!FHt.jHD.F2en<KeyValuePair<string, Expr>>(_quickConditions)) {
					return;
				}

				List<Ywq.Gwu> buttons = new List<Ywq.Gwu>();
				foreach (ValueTuple<string, Expr> item in FHt.jHD.Select<KeyValuePair<string, Expr>, ValueTuple<string, Expr>>((IEnumerable<KeyValuePair<string, Expr>>)_quickConditions, pair => (pair.Key, pair.Value))) {
					AWp.WWM button = new AWp.WWM(item.Item1);
					button.CornerRadius = 2d;
					button.eYmH(new EventHandler<P57.H55>(OnQuickConditionClicked));
					buttons.Add((Ywq.Gwu)button);
				}

				int remainder = buttons.Count % buttonsPerRow;
				GridSizing.GridSize[] columns = new GridSizing.GridSize[buttons.Count / buttonsPerRow + remainder > 0 ? 1 : 0];
				for (int i = 0; i < columns.Length; i++) columns[i] = GridSizing.GridSize.Fit;
				_quickConditionsTable.qYrN(columns);
				_quickConditionsTable.AddControlRange(buttons);

				// Pads the last row with empty controls; for example, 7 buttons at 3 per row leave
				// a remainder of 1, so 2 fillers are added.
				if (remainder != 0) {
					for (int missing = buttonsPerRow - remainder; missing > 0; missing--) {
						_quickConditionsTable.lYUx(new Qw3.kwG(), true);
					}
				}
				_quickConditionsLabel.Visible = true;
			}

			/// <summary>
			/// Chooses the condition set by the owner's type name, and returns an empty dictionary
			/// for unmatched types. Dictionary.Add throws on a duplicate key, so the labels within
			/// one branch must differ.
			/// </summary>
			private Dictionary<string, Expr> CreateQuickConditions(FRF.sR1 owner, E92.f9C diagram, Expr target) {
				Dictionary<string, Expr> conditions = new Dictionary<string, Expr>();

				StringLiteral Text(string value) {
					return new StringLiteral((SzW.rz2)diagram, value, (Q98.Q9a)null, (OR9.TRR)null, (OR9.TRR)null);
				}

				string typeName = owner.TypeName;
				if (typeName == fraD.xraI.qESJ(16166) || typeName == fraD.xraI.qESJ(16798)) {
					Quaratia.DocumentModel.Objects.TextBox textBox = (object)owner as Quaratia.DocumentModel.Objects.TextBox;
					// Text boxes whose input type has its own set use only that set; otherwise the
					// generic six text conditions below are added.
					if (textBox != null) {
						AddTextFieldConditions(diagram, target, conditions, textBox);
						if (!FHt.jHD.IsEmpty((object)conditions)) {
							return conditions;
						}
					}
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(203872)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(203930)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.NotEquals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(203996)), new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(88906), new Expr[] { new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(1810), new Expr[] { target }), Text(fraD.xraI.qESJ(204066)) }));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204076)), new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(88870), new Expr[] { new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(1810), new Expr[] { target }), Text(fraD.xraI.qESJ(204158)) }));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204164)), CreateComparison(diagram, fraD.xraI.qESJ(1840), target, LogicalComparison.LessThan, Text(fraD.xraI.qESJ(204268))));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204274)), CreateComparison(diagram, fraD.xraI.qESJ(1840), target, LogicalComparison.GreaterThanEqualTo, Text(fraD.xraI.qESJ(204268))));
				} else if (typeName == fraD.xraI.qESJ(16612) || typeName == fraD.xraI.qESJ(16554)) {
					// A direct cast: an owner with one of these type names that is not a
					// ListObject throws here.
					Quaratia.DocumentModel.Objects.ListObject listObject = (Quaratia.DocumentModel.Objects.ListObject)(object)owner;
					// Compares against the first option when the list has any, and against an
					// empty string otherwise.
					if (listObject.Options.Count != 0) {
						jryD.SelectableObject firstOption = FHt.jHD.Q2eO<jryD.SelectableObject>(listObject.Options);
						conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204374)), CreateComparison(diagram, fraD.xraI.qESJ(1772), target, LogicalComparison.Equals, new OptionLiteral((SzW.rz2)diagram, firstOption)));
						conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204474)), CreateComparison(diagram, fraD.xraI.qESJ(1772), target, LogicalComparison.NotEquals, new OptionLiteral((SzW.rz2)diagram, firstOption)));
					} else {
						conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204374)), CreateComparison(diagram, fraD.xraI.qESJ(1772), target, LogicalComparison.Equals, Text(string.Empty)));
						conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204474)), CreateComparison(diagram, fraD.xraI.qESJ(1772), target, LogicalComparison.NotEquals, Text(string.Empty)));
					}
				} else if (typeName == fraD.xraI.qESJ(17722) || typeName == fraD.xraI.qESJ(17840) || typeName == fraD.xraI.qESJ(17656)) {
					_hasTargetConditions = true;
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204582)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(string.Empty)));

					// The option condition is offered only when the provider finds a
					// SelectedOption target for this owner.
					J9E.k9T optionTarget = _owner._targetProvider.F7rR(ReadValueOperation.SelectedOption);
					if (optionTarget != null) {
						DiagramObjectPathLiteral optionPath = new DiagramObjectPathLiteral((SzW.rz2)diagram, optionTarget);
						Quaratia.DocumentModel.Objects.ListObject optionList = (object)optionTarget.vgct(null) as Quaratia.DocumentModel.Objects.ListObject;
						if (optionList != null && optionList.Options.Count != 0) {
							jryD.SelectableObject firstOption = FHt.jHD.Q2eO<jryD.SelectableObject>(optionList.Options);
							conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204634)), CreateComparison(diagram, fraD.xraI.qESJ(1772), optionPath, LogicalComparison.Equals, new OptionLiteral((SzW.rz2)diagram, firstOption)));
						} else {
							conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204634)), CreateComparison(diagram, fraD.xraI.qESJ(1772), optionPath, LogicalComparison.Equals, Text(string.Empty)));
						}
					}

					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204720)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(DfF.nf1.i2JE(fraD.xraI.qESJ(204066)))));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204812)), CreateComparison(diagram, fraD.xraI.qESJ(88936), target, LogicalComparison.Equals, new BooleanLiteral((SzW.rz2)diagram, true)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204882)), CreateComparison(diagram, fraD.xraI.qESJ(1706), target, LogicalComparison.Equals, new BooleanLiteral((SzW.rz2)diagram, true)));

					// The state condition is added only when the provider finds a PanelState
					// target.
					J9E.k9T stateTarget = _owner._targetProvider.F7rR(ReadValueOperation.PanelState);
					if (stateTarget != null) {
						DiagramObjectPathLiteral statePath = new DiagramObjectPathLiteral((SzW.rz2)diagram, stateTarget);
						conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(204932)), CreateComparison(diagram, fraD.xraI.qESJ(88142), statePath, LogicalComparison.Equals, statePath));
					}
				}
				return conditions;
			}

			/// <summary>
			/// Adds conditions only for Password, Email, Number and PhoneNumber inputs; other input
			/// types add nothing, so the caller falls back to the generic set. textField is cast
			/// directly to PlainTextObject.
			/// </summary>
			private static void AddTextFieldConditions(E92.f9C diagram, Expr target, Dictionary<string, Expr> conditions, object textField) {
				Quaratia.DocumentModel.Objects.InputType inputType = ((Quaratia.DocumentModel.Objects.PlainTextObject)textField).Type;

				StringLiteral Text(string value) {
					return new StringLiteral((SzW.rz2)diagram, value, (Q98.Q9a)null, (OR9.TRR)null, (OR9.TRR)null);
				}

				// Builds a fresh call node on each use, so no expression node is shared between
				// conditions.
				FCall TextOf() {
					return new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(1810), new Expr[] { target });
				}

				switch (inputType)
				{
				case Quaratia.DocumentModel.Objects.InputType.Password:
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205010)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205058)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.NotEquals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205528)), new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(88564), new Expr[] { TextOf(), Text(string.Empty) }));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205434)), CreateComparison(diagram, fraD.xraI.qESJ(1840), target, LogicalComparison.LessThan, Text(fraD.xraI.qESJ(204268))));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205630)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(fraD.xraI.qESJ(205716))));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205774)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(fraD.xraI.qESJ(205860))));
					break;
				case Quaratia.DocumentModel.Objects.InputType.Email:
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205010)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205058)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.NotEquals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205272)), new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(88870), new Expr[] { TextOf(), Text(fraD.xraI.qESJ(204158)) }));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205344)), CreateComparison(diagram, fraD.xraI.qESJ(1840), target, LogicalComparison.GreaterThanEqualTo, Text(fraD.xraI.qESJ(204268))));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205434)), CreateComparison(diagram, fraD.xraI.qESJ(1840), target, LogicalComparison.LessThan, Text(fraD.xraI.qESJ(204268))));
					break;
				case Quaratia.DocumentModel.Objects.InputType.Number:
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205010)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205058)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.NotEquals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205114)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.LessThan, Text(fraD.xraI.qESJ(130808))));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205190)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.GreaterThan, Text(fraD.xraI.qESJ(130808))));
					break;
				case Quaratia.DocumentModel.Objects.InputType.PhoneNumber:
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205010)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.Equals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205058)), CreateComparison(diagram, fraD.xraI.qESJ(1810), target, LogicalComparison.NotEquals, Text(string.Empty)));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(205918)), new FCall((SzW.rz2)diagram, fraD.xraI.qESJ(88686), new Expr[] { TextOf(), Text(string.Empty) }));
					conditions.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(206012)), CreateComparison(diagram, fraD.xraI.qESJ(1840), target, LogicalComparison.LessThan, Text(fraD.xraI.qESJ(130808))));
					break;
				}
			}

			/// <summary>
			/// Adds a row for the clicked entry, then chooses a follow-up on its editor.
			/// Target-condition owners always get B7rD. Rows comparing to an OptionLiteral get
			/// n7rX. String right sides matching the pattern get nothing. Everything else,
			/// including non-binary calls, gets C7rv.
			/// </summary>
			private void OnQuickConditionClicked(object sender, EventArgs e) {
				string key = ((Ywq.Gwu)sender).Text;
				Expr expression = _quickConditions[key];
				aAz.rAl editor = AddRow(expression);

				if (_hasTargetConditions) {
					editor.B7rD();
					return;
				}

				BinaryExpr binary = expression as BinaryExpr;
				if (binary != null && binary.RightExpr is OptionLiteral) {
					editor.n7rX();
					return;
				}

				StringLiteral literal = binary?.RightExpr as StringLiteral;
				if (literal != null && Regex.IsMatch(literal.LiteralTextValue, fraD.xraI.qESJ(206100))) {
					return;
				}
				editor.C7rv();
			}

			/// <summary>
			/// Fills a 10-wide strip in the case colour from the top-left corner down to the
			/// header's bottom, then draws a border line across the full width at that height.
			/// </summary>
			public override void OnPaint(N7s.v7P args) {
				base.OnPaint(args);

				lrbk.FrbA graphics = args.OqSN();
				DrxM.prxs bounds = CYQ8();
				double headerBottom = _headerTable.xYLk().sc7d() + _headerTable.dYLO().Bottom;

				graphics.FFQD(Case.MyColor.mnQn(), new DrxM.prxs(bounds.OFWM(), 10d, headerBottom));

				Rendering.Stroke pen = new Rendering.Stroke(hOX.TOf.Uqam().PrimaryBorderColor, 1d);
				graphics.dF52(pen, new irxv.srxh(0d, headerBottom), new irxv.srxh(Width, headerBottom));
			}

			/// <summary>
			/// Adds one sub-expression per row, in Rows order.
			/// </summary>
			public Block BuildBlock() {
				Block block = new Block(_owner.Diagram.TngZ());
				foreach (ConditionRow row in Rows) {
					block.AddSubExpression(row.Editor.W7jH());
				}
				return block;
			}

			/// <summary>
			/// Collects each row's expression and joins them all with a single operator: And when
			/// the selector shows the And text, otherwise Or.
			/// </summary>
			public Expr BuildCondition() {
				List<Expr> conditions = FHt.jHD.c2ed<Expr>(FHt.jHD.Select<ConditionRow, Expr>((IEnumerable<ConditionRow>)Rows, row => row.Editor.W7jH()));
				LogicalComparison logic = LogicSelector.WY6e().Text.Equals(GetLogicText(LogicalComparison.And)) ? LogicalComparison.And : LogicalComparison.Or;
				return ExprFunctions.BuildBinaryExprFromList(conditions, logic, _owner.Diagram.TngZ());
			}

			/// <summary>
			/// Rebuilds every row inside one update batch. A null expression leaves no rows, while
			/// an empty block or condition leaves one blank row. The summary refresh runs after the
			/// batch is disposed.
			/// </summary>
			private void SetExpression(Expr expression) {
				using (IDisposable update = cYUy(true)) {
					ClearRows();
					if (expression != null) {
						if (_owner.ExprDialogMode == ExprDialogMode.Action) {
							// A direct cast: in Action mode the expression must be a Block.
							Block block = (Block)expression;
							if (block.SubExpressionCount == 0) {
								AddRow(null);
							} else {
								foreach (Expr subExpression in block.SubExpressions) {
									AddRow(subExpression);
								}
							}
						} else if (_owner.ExprDialogMode == ExprDialogMode.Condition) {
							List<Expr> subExpressions = ExprFunctions.ToSubExprs(expression);
							if (subExpressions == null || subExpressions.Count == 0) {
								AddRow(null);
							} else {
								foreach (Expr subExpression in subExpressions) {
									AddRow(subExpression);
								}
								// Selector index 0 means And and 1 means Or, matching
								// GetLogicText.
								LogicSelector.vY6i(GetLogicalOperator(expression) != LogicalComparison.Or ? 0 : 1);
							}
						}
					}
				}
				_owner.UpdateSummary();
			}

			/// <summary>
			/// Creates an editor that shares the owner's target provider and mode, then loads the
			/// given expression or seeds a blank row with the owner's defaults. By default it
			/// inserts at GetItemCount() - 1, so with 3 table items the row goes in at index 2.
			/// Rows gets the same index, and List.Insert throws if that index exceeds Rows.Count.
			/// </summary>
			private aAz.rAl AddRow(Expr expression, int index = -1) {
				using (IDisposable update = _rowsTable.cYUy(true)) {
					aAz.rAl editor = new aAz.rAl((E92.f9C)(object)_owner.Diagram.TngZ(), _owner.Client, true, false, false, null);
					editor.m7jT(_owner._targetProvider);
					editor.J7jW(_owner.ExprDialogMode);

					if (expression != null) {
						editor.B7jV(expression);
					} else {
						editor.U7rC(_owner.ReadValueOperation, _owner.DefaultTarget);
					}

					if (index < 0) {
						index = _rowsTable.GetItemCount() - 1;
					}

					ConditionRow row = new ConditionRow(editor);
					_rowsTable.InsertItem(index, row);
					Rows.Insert(index, row);
					AttachRow(editor);
					_owner.UpdateSummary();
					Height = fYLJ();
					return editor;
				}
			}

			/// <summary>
			/// Must subscribe the same four handlers that DetachRow removes, so removed editors
			/// stop reaching this editor.
			/// </summary>
			private void AttachRow(aAz.rAl editor) {
				editor.m77j(new EventHandler(OnRowAddRequested));
				editor.h7jt(new EventHandler(OnRowChanged));
				editor.E77O(new EventHandler(OnRowRemoved));
				editor.e77q(new EventHandler(OnRowExpanded));
			}

			private void DetachRow(aAz.rAl editor) {
				editor.P7jz(new EventHandler(OnRowChanged));
				editor.S777(new EventHandler(OnRowAddRequested));
				editor.u772(new EventHandler(OnRowRemoved));
				editor.u77Y(new EventHandler(OnRowExpanded));
			}

			private void OnRowChanged(object sender, EventArgs e) {
				_owner.UpdateSummary();
			}

			/// <summary>
			/// With a known editor as sender, inserts a copy of its expression just after the
			/// requesting row, found through the editor's grandparent in _rowsTable. Otherwise it
			/// appends a blank row.
			/// </summary>
			private void OnRowAddRequested(object sender, EventArgs e) {
				aAz.rAl editor = sender as aAz.rAl;
				if (editor == null) {
					AddRow(null);
					return;
				}
				AddRow(editor.W7jH(), FHt.jHD.O21y<Qw3.kwG>(_rowsTable, editor.xYQN().xYQN()) + 1);
			}

			/// <summary>
			/// Rebuilds Rows in the table's new order, skipping any items that are not
			/// ConditionRows.
			/// </summary>
			private void OnRowsReordered(object sender, G7N.I7e e) {
				List<ConditionRow> rows = new List<ConditionRow>();
				foreach (y2p.X2s<Qw3.kwG> item in _rowsTable.ListData) {
					ConditionRow row = item.Content as ConditionRow;
					if (row != null) {
						rows.Add(row);
					}
				}
				Rows = rows;
				_owner.UpdateSummary();
			}

			/// <summary>
			/// Finds the ConditionRow that wraps the sender's editor, unhooks the editor, and
			/// removes that row from the table.
			/// </summary>
			private void OnRowRemoved(object sender, EventArgs e) {
				aAz.rAl removed = (aAz.rAl)sender;
				ICollection<ConditionRow> matches = FHt.jHD.b2eo<ConditionRow>(Rows, row => ReferenceEquals(row.Editor, removed));
				DetachRow(removed);
				_rowsTable.RemoveItem(FHt.jHD.First<ConditionRow>((IEnumerable<ConditionRow>)matches));
				_owner.UpdateSummary();
			}

			/// <summary>
			/// Calls P7rt on every row editor except the sender.
			/// </summary>
			private void OnRowExpanded(object sender, EventArgs e) {
				foreach (ConditionRow row in Rows) {
					if (!ReferenceEquals(row.Editor, sender)) {
						row.Editor.P7rt();
					}
				}
			}

			/// <summary>
			/// Rows is cleared only after the loop, because clearing a List while enumerating it
			/// throws.
			/// </summary>
			private void ClearRows() {
				using (IDisposable update = _rowsTable.cYUy(true)) {
					foreach (ConditionRow row in Rows) {
						DetachRow(row.Editor);
						_rowsTable.RemoveItem(row);
					}
				}
				Rows.Clear();
			}

			/// <summary>
			/// The condition written back depends on the current mode, through Expression.
			/// </summary>
			public void ApplyToCase() {
				Case.Description = CaseNameInput.Text;
				Case.Condition = Expression;
			}

			/// <summary>
			/// When the last item is selected, DFdI returns null instead of the base result, and
			/// drops whose index equals the item count are ignored.
			/// </summary>
			private class ConditionRowsTable : H29.T2R {
				protected override b5T.p5v DFdI() {
					if (ListData.SelectedIndex == FHt.jHD.Count((object)ListData) - 1) {
						return null;
					}
					return base.DFdI();
				}

				protected internal override void yFdj(G7N.I7e actionArgs) {
					if (DropIndex != FHt.jHD.Count((object)ListData)) {
						base.yFdj(actionArgs);
					}
				}
			}

			/// <summary>
			/// One row of the list: a fixed 25-wide cell for a move handle, which starts hidden,
			/// and a stretching cell holding the row's expression editor.
			/// </summary>
			public class ConditionRow : GridDefinitions.GridDefinition
			{
				private readonly aAz.rAl _editor;

				private readonly uC2.ImagePanel _moveHandle;

				public aAz.rAl Editor
				{
					get { return _editor; }
				}

				private uC2.ImagePanel MoveHandle
				{
					get { return _moveHandle; }
				}

				public ConditionRow(aAz.rAl editor)
				{
					Lraj.eraw.uYtZJ6();
					qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(46d, double.MinValue) });
					CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(25d, double.MinValue), GridSizing.GridSize.Star });
					_editor = editor;
					uC2.ImagePanel moveHandle = new uC2.ImagePanel(t7O.c77.move_handler);
					moveHandle.Visible = false;
					_moveHandle = moveHandle;
					sO9.UIBase editorCell = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Center, default(NrVy.prKz));
					editorCell.Content = Editor;
					LYU6(new Qw3.kwG[] { MoveHandle, editorCell });
				}

				/// <summary>
				/// Shows the move handle only while FYQh() holds.
				/// </summary>
				protected override void NFd4(EventArgs a) {
					MoveHandle.Visible = FYQh();
					WYUT(false, false);
				}

				/// <summary>
				/// Draws a full-width separator line at CYQ8().sc7d() after the base paint.
				/// </summary>
				public override void OnPaint(N7s.v7P args) {
					base.OnPaint(args);
					Rendering.Stroke pen = new Rendering.Stroke(hOX.TOf.Uqam().PrimaryBorderColor, 1d);
					lrbk.FrbA graphics = args.OqSN();
					graphics.dF52(pen, new irxv.srxh(0d, CYQ8().sc7d()), new irxv.srxh(Width, CYQ8().sc7d()));
				}
			}
		}
	}
}
