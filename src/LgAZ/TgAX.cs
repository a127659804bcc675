/*
 * Edits one interaction expression, made of a left operand, an operator and either a right operand
 * or a set of validation options, all laid out in a grid. In Action mode it builds a function call
 * whose name depends on the left read operation. In Condition mode it builds a binary comparison,
 * a text or area function call, or a validation call. xgMl does the reverse and spreads an
 * expression back over the controls. Each change to the left operand runs UpdateOperators and then
 * UpdateRightEditor, which narrow the operator list and the right editor's allowed read operations
 * and pick its default value. The two operand editors share Client, scope and the expression
 * editor.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;

namespace LgAZ
{
	public class TgAX : WUWq.GridDefinition
	{
		/// <summary>
		/// The full operator list, used for text, length and variable operands and as the combo
		/// box's first item list. Picking IS or NOT_IS swaps the right editor for the validation
		/// options.
		/// </summary>
		private static readonly string[] AllOperators = new string[]
		{
			IxConstants.EQUAL,
			IxConstants.NOT_EQUAL,
			IxConstants.CONTAINS,
			IxConstants.NOT_CONTAINS,
			IxConstants.LESS_THAN,
			IxConstants.GREATER_THAN,
			IxConstants.LESS_THAN_EQUAL,
			IxConstants.GREATER_THAN_EQUAL,
			IxConstants.IS,
			IxConstants.NOT_IS
		};

		/// <summary>
		/// Equality-only operators, used for operands that are boolean-like states.
		/// </summary>
		private static readonly string[] EqualityOperators = new string[]
		{
			IxConstants.EQUAL,
			IxConstants.NOT_EQUAL
		};

		/// <summary>
		/// PanelStateOperators, KeyOperators and AdaptiveViewOperators all point to this same array
		/// instance, so changing its contents changes every one of them.
		/// </summary>
		private static readonly string[] PanelStateOperators = EqualityOperators;

		private static readonly string[] KeyOperators = EqualityOperators;

		private static readonly string[] AdaptiveViewOperators = EqualityOperators;

		/// <summary>
		/// Operators offered for a WidgetRectangle left operand. GetAreaFunctionName turns each one
		/// into a function name.
		/// </summary>
		private static readonly string[] AreaOperators = new string[]
		{
			IxConstants.ENTERS,
			IxConstants.LEAVES,
			IxConstants.OVER,
			IxConstants.NOT_OVER
		};

		/// <summary>
		/// Operators offered for a DragCursor left operand.
		/// </summary>
		private static readonly string[] OverlapOperators = new string[]
		{
			IxConstants.OVER,
			IxConstants.NOT_OVER
		};

		/// <summary>
		/// Right-hand read operations for text literal and length operands. Unlike ValueReadValues,
		/// this set has no check, disabled or error states.
		/// </summary>
		private static readonly zVPW.PVPe<ReadValueOperation> TextReadValues = new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[]
		{
			ReadValueOperation.TextLiteral,
			ReadValueOperation.ValueOfVariable,
			ReadValueOperation.LengthOfVariable,
			ReadValueOperation.WidgetText,
			ReadValueOperation.FocusedWidgetText,
			ReadValueOperation.LengthOfObject,
			ReadValueOperation.SelectedOption,
			ReadValueOperation.PanelState
		});

		/// <summary>
		/// Right-hand read operations for variable and widget-text operands. Besides the text set,
		/// it includes CheckDisabled, CheckState and ErrorState.
		/// </summary>
		private static readonly zVPW.PVPe<ReadValueOperation> ValueReadValues = new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[]
		{
			ReadValueOperation.TextLiteral,
			ReadValueOperation.ValueOfVariable,
			ReadValueOperation.LengthOfVariable,
			ReadValueOperation.WidgetText,
			ReadValueOperation.FocusedWidgetText,
			ReadValueOperation.LengthOfObject,
			ReadValueOperation.SelectedOption,
			ReadValueOperation.CheckDisabled,
			ReadValueOperation.CheckState,
			ReadValueOperation.PanelState,
			ReadValueOperation.ErrorState
		});

		/// <summary>
		/// The ValueReadValues set plus RichTextLiteral. It is chosen only in Action mode, when the
		/// left WidgetText widget is not a PlainTextObject.
		/// </summary>
		private static readonly zVPW.PVPe<ReadValueOperation> RichValueReadValues = new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[]
		{
			ReadValueOperation.TextLiteral,
			ReadValueOperation.RichTextLiteral,
			ReadValueOperation.ValueOfVariable,
			ReadValueOperation.LengthOfVariable,
			ReadValueOperation.WidgetText,
			ReadValueOperation.FocusedWidgetText,
			ReadValueOperation.LengthOfObject,
			ReadValueOperation.SelectedOption,
			ReadValueOperation.CheckDisabled,
			ReadValueOperation.CheckState,
			ReadValueOperation.PanelState,
			ReadValueOperation.ErrorState
		});

		/// <summary>
		/// Every expression node built here receives this value cast to cOam.GOad, so the importer
		/// must be of that type at runtime or building throws InvalidCastException.
		/// </summary>
		private readonly oyUQ.gyUo scope;

		private readonly bool showEvents;

		private readonly bool showExpressionOptions;

		/// <summary>
		/// This can be true only when showExpressionOptions is also true (see the constructor).
		/// </summary>
		private readonly bool showPrimaryFunctions;

		/// <summary>
		/// Operator picker. Its gOra() value is compared with the IxConstants operator strings to
		/// decide how the expression is built.
		/// </summary>
		private Quaratia.Components.ComboBox operatorTabs;

		private nUd5.yUdP titleLabel;

		private ggqZ.mgqX leftEditor;

		private ExprDialogMode dialogMode;

		private ggAc.pgAN expressionEditor;

		/// <summary>
		/// Shown in place of the right editor while the operator is IS or NOT_IS. It supplies the
		/// validation kind and the OneOf item list.
		/// </summary>
		private cgsW.Ags0 validationOptions;

		private ggqZ.mgqX rightEditor;

		private readonly pIyO.SimpleWeakEvent selectionChangedHandlers;

		private readonly pIyO.SimpleWeakEvent addClickedHandlers;

		private readonly pIyO.SimpleWeakEvent deleteClickedHandlers;

		private readonly pIyO.SimpleWeakEvent editorActivatedHandlers;

		private RIkh.WIkm data;

		private hOM0.wOMe buttonPanel;

		/// <summary>
		/// True when the right value is empty or equals the left widget's current text.
		/// UpdateRightEditor only pre-fills the widget's text while this holds, so a value the user
		/// typed is not overwritten.
		/// </summary>
		private bool rightValueMatchesWidget;

		/// <summary>
		/// When true, BuildCondition lowers the case of both compared operands and of every OneOf
		/// item.
		/// </summary>
		private bool ignoreCase;

		private qsM.MsA client;

		public qsM.MsA Client
		{
			get
			{
				return client;
			}
			// Forwards the client to both editors. The constructor sets Client before the editors
			// exist, so the null checks skip here, and CreateControls and CreateLeftEditor copy
			// Client into the editors themselves.
			set
			{
				client = value;
				if (leftEditor != null)
				{
					leftEditor.Client = Client;
				}
				if (rightEditor != null)
				{
					rightEditor.Client = Client;
				}
			}
		}

		public event EventHandler SelectionChanged
		{
			add
			{
				selectionChangedHandlers.Add(value, true);
			}
			remove
			{
				selectionChangedHandlers.Remove(value);
			}
		}

		public event EventHandler AddClicked
		{
			add
			{
				addClickedHandlers.Add(value, true);
			}
			remove
			{
				addClickedHandlers.Remove(value);
			}
		}

		public event EventHandler DeleteClicked
		{
			add
			{
				deleteClickedHandlers.Add(value, true);
			}
			remove
			{
				deleteClickedHandlers.Remove(value);
			}
		}

		public event EventHandler EditorActivated
		{
			add
			{
				editorActivatedHandlers.Add(value, true);
			}
			remove
			{
				editorActivatedHandlers.Remove(value);
			}
		}

		private void OnSelectionChanged()
		{
			selectionChangedHandlers.Raise(this, EventArgs.Empty);
		}

		private void OnDeleteClicked()
		{
			deleteClickedHandlers.Raise(this, EventArgs.Empty);
		}

		private void OnAddClicked()
		{
			addClickedHandlers.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Both editors' Activated handlers call this after resetting the other editor, passing on
		/// the original event arguments.
		/// </summary>
		protected void wgAl(EventArgs e)
		{
			editorActivatedHandlers.Raise(this, e);
		}

		/// <summary>
		/// The weak-event holders are created first so that the events exist before CreateControls
		/// wires up the controls. With expression options the grid is one column of rows; without
		/// them it is one row of columns. With showEvents it has four tracks: flexible, fixed 130,
		/// flexible, and fixed 50 (rows) or 76 (columns). The editor starts in Action mode. A null
		/// allowedReadValues gives an empty set, which SetRightReadValues treats as no restriction.
		/// </summary>
		public TgAX(oyUQ.gyUo importer, qsM.MsA client, bool showEvents = true, bool showExpressionOptions = false, bool showPrimaryFunctions = false, IEnumerable<ReadValueOperation> allowedReadValues = null)
		{
			selectionChangedHandlers = new pIyO.SimpleWeakEvent();
			addClickedHandlers = new pIyO.SimpleWeakEvent();
			deleteClickedHandlers = new pIyO.SimpleWeakEvent();
			editorActivatedHandlers = new pIyO.SimpleWeakEvent();
			WUX9 = true;
			Client = client;
			scope = importer;
			this.showEvents = showEvents;
			this.showExpressionOptions = showExpressionOptions;
			// The non-short-circuit & on two bools acts as a logical AND here, so primary
			// functions need expression options.
			this.showPrimaryFunctions = this.showExpressionOptions & showPrimaryFunctions;
			if (this.showExpressionOptions)
			{
				iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
				iU02.GridSize[] rows;
				if (this.showEvents)
				{
					rows = new iU02.GridSize[]
					{
						iU02.GridSize.PUWI,
						iU02.GridSize.Fixed(130d, double.MinValue),
						iU02.GridSize.PUWI,
						iU02.GridSize.Fixed(50d, double.MinValue)
					};
				}
				else if (this.showPrimaryFunctions)
				{
					rows = new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy };
				}
				else
				{
					rows = new iU02.GridSize[] { iU02.GridSize.VUWy };
				}
				bUWD(rows);
			}
			else
			{
				bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
				iU02.GridSize[] columns;
				if (this.showEvents)
				{
					columns = new iU02.GridSize[]
					{
						iU02.GridSize.PUWI,
						iU02.GridSize.Fixed(130d, double.MinValue),
						iU02.GridSize.PUWI,
						iU02.GridSize.Fixed(76d, double.MinValue)
					};
				}
				else
				{
					columns = new iU02.GridSize[] { iU02.GridSize.PUWI };
				}
				iUWR(columns);
			}
			CreateControls();
			HgMX(ExprDialogMode.Action);
			zVPW.PVPe<ReadValueOperation> allowed = (allowedReadValues != null) ? eVaz.mVap.hVCN<ReadValueOperation>(allowedReadValues) : null;
			// Falls back to an empty set if the conversion returns null as well.
			if (allowed == null)
			{
				allowed = new zVPW.PVPe<ReadValueOperation>();
			}
			AllowedReadValues = allowed;
		}

		/// <summary>
		/// Only a true argument has an effect; false leaves both editors unchanged.
		/// </summary>
		public void dgMo(bool showProperties)
		{
			if (showProperties)
			{
				leftEditor.xgLK(true);
				rightEditor.xgLK(true);
			}
		}

		public RIkh.WIkm Data
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}

		public ggAc.pgAN FgMn()
		{
			return expressionEditor;
		}

		/// <summary>
		/// Stores the editor and hands it to both operand editors. ResolveWidget and the PanelState
		/// branch resolve relative paths through FgMn().BgAF(), so this must be called before such
		/// paths are loaded.
		/// </summary>
		public void NgMe(ggAc.pgAN editor)
		{
			expressionEditor = editor;
			leftEditor.DgLk(editor);
			rightEditor.DgLk(editor);
		}

		public void RgAa()
		{
			leftEditor.bgLs();
		}

		public void rgAk()
		{
			rightEditor.vgLL();
		}

		public void TgA7()
		{
			rightEditor.DgLF();
		}

		public void VgAD()
		{
			rightEditor.IgL9();
		}

		public ExprDialogMode lgMW()
		{
			return dialogMode;
		}

		/// <summary>
		/// Action mode narrows the left editor to the readable widget and variable states and shows
		/// the title label in place of the operator box. Condition mode offers every left read
		/// operation, including key, drag, rectangle and adaptive view, and shows the operator box.
		/// Any other mode leaves the left list and layout as they are, but it still calls
		/// wgFL(false) on the right editor.
		/// </summary>
		public void HgMX(ExprDialogMode value)
		{
			dialogMode = value;
			if (dialogMode == ExprDialogMode.Action)
			{
				leftEditor.ugLC(new ReadValueOperation[]
				{
					ReadValueOperation.CheckState,
					ReadValueOperation.CheckDisabled,
					ReadValueOperation.SelectedOption,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.WidgetText,
					ReadValueOperation.FocusedWidgetText,
					ReadValueOperation.ErrorState
				});
				ShowActionLayout();
			}
			else if (lgMW() == ExprDialogMode.Condition)
			{
				leftEditor.ugLC(new ReadValueOperation[]
				{
					ReadValueOperation.TextLiteral,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.LengthOfVariable,
					ReadValueOperation.WidgetText,
					ReadValueOperation.FocusedWidgetText,
					ReadValueOperation.LengthOfObject,
					ReadValueOperation.SelectedOption,
					ReadValueOperation.CheckDisabled,
					ReadValueOperation.ErrorState,
					ReadValueOperation.CheckState,
					ReadValueOperation.PanelState,
					ReadValueOperation.WidgetVisibility,
					ReadValueOperation.KeyPressed,
					ReadValueOperation.DragCursor,
					ReadValueOperation.WidgetRectangle,
					ReadValueOperation.AdaptiveView
				});
				ShowConditionLayout();
			}
			rightEditor.wgFL(lgMW() == ExprDialogMode.Action);
		}

		/// <summary>
		/// The expression is complete once the left editor has both a read operation and a value.
		/// Outside Action mode, with the operator IS, the validation options stand in for the right
		/// side, so the left side alone is enough. Otherwise the right editor also needs a read
		/// operation and a value.
		/// </summary>
		public bool GgMS()
		{
			if (leftEditor.pgL6() == ReadValueOperation.None || leftEditor.egL4() == null)
			{
				return false;
			}
			if (dialogMode != ExprDialogMode.Action && operatorTabs.gOra() == IxConstants.IS && operatorTabs.gOra() != IxConstants.NOT_IS)
			{
				return true;
			}
			return rightEditor.pgL6() != ReadValueOperation.None && rightEditor.egL4() != null;
		}

		/// <summary>
		/// Returns null for any mode other than Condition or Action.
		/// </summary>
		public Expr fgMK()
		{
			if (lgMW() == ExprDialogMode.Condition)
			{
				return BuildCondition();
			}
			if (lgMW() == ExprDialogMode.Action)
			{
				return BuildAction();
			}
			return null;
		}

		/// <summary>
		/// In Action mode the expression is cast to FCall, so any other expression type throws
		/// InvalidCastException. A null passes through and makes LoadAction reset the left editor.
		/// </summary>
		public void xgMl(Expr expr)
		{
			ExprDialogMode mode = lgMW();
			if (mode == ExprDialogMode.Action)
			{
				LoadAction((FCall)expr);
			}
			else if (mode == ExprDialogMode.Condition)
			{
				LoadCondition(expr);
			}
		}

		/// <summary>
		/// The operator box and the title label get the same two placement values, so each can
		/// replace the other in the same grid cell (see ShowActionLayout and ShowConditionLayout).
		/// The left editor must exist before ShowRightEditor runs, because that call reads the left
		/// editor through UpdateRightEditor.
		/// </summary>
		private void CreateControls()
		{
			using (VOFf(true))
			{
				Quaratia.Components.ComboBox tabs = new Quaratia.Components.ComboBox();
				tabs.AutoSizeDropDownWidth = true;
				tabs.IsEditable = false;
				tabs.OpenOnClick = true;
				tabs.PONF(AllOperators);
				// Selecting the first item here can raise OperatorTabs_SelectedChanged before
				// validationOptions exists. That handler's null guard covers this case.
				tabs.MOrh(0);
				tabs.RO9Q(150d);
				// The margin side depends on whether the controls are stacked in rows or laid out
				// side by side.
				tabs.KO99(showExpressionOptions ? new BAW8.BoundingBox(0d, 0d, 0d, 18d) : new BAW8.BoundingBox(0d, 0d, 18d, 0d));
				operatorTabs = tabs;
				operatorTabs.nON7(new EventHandler<B148.r144>(OperatorTabs_SelectedChanged));
				global::Prototype.Library.Core.ControlExtensions.SetValue<int>(operatorTabs, eUWF.ConnectionSettings.gUWs, 0);
				global::Prototype.Library.Core.ControlExtensions.SetValue<int>(operatorTabs, eUWF.ConnectionSettings.bUW9, showExpressionOptions ? 0 : 1);
				pOFV(operatorTabs);
				nUd5.yUdP label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
				label.UO9S(false);
				label.RO9Q(40d);
				label.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(87686));
				titleLabel = label;
				global::Prototype.Library.Core.ControlExtensions.SetValue<int>(titleLabel, eUWF.ConnectionSettings.gUWs, 0);
				global::Prototype.Library.Core.ControlExtensions.SetValue<int>(titleLabel, eUWF.ConnectionSettings.bUW9, showExpressionOptions ? 0 : 1);
				pOFV(titleLabel);
				// Unlike the left editor, which always gets true, the right editor's second
				// argument is the inverse of showPrimaryFunctions.
				ggqZ.mgqX editor = new ggqZ.mgqX(showExpressionOptions, !showPrimaryFunctions);
				editor.Data = Data;
				editor.Client = Client;
				editor.kgFx(scope);
				editor.DgLk(FgMn());
				rightEditor = editor;
				rightEditor.MgFT(new EventHandler(RightEditor_SelectionChanged));
				rightEditor.LgFs(new EventHandler(RightEditor_Activated));
				pOFV(rightEditor);
				validationOptions = new cgsW.Ags0();
				validationOptions.tgsC(new EventHandler(ValidationOptions_Changed));
				pOFV(validationOptions);
				CreateLeftEditor();
				ShowConditionLayout();
				ShowRightEditor();
				CreateButtons();
			}
		}

		/// <summary>
		/// The add and delete buttons are created only when showEvents is set. Each button does
		/// nothing but raise the matching public event.
		/// </summary>
		private void CreateButtons()
		{
			if (!showEvents)
			{
				return;
			}
			hOM0.wOMe panel = new hOM0.wOMe(false, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			panel.IOM4(8d);
			panel.BOM2(false);
			buttonPanel = panel;
			oOIL.zOIq addButton = new oOIL.zOIq(pU1q.HU1M.@add, global::Geometry.Size2D.Zero, false, false, (Func<uABq.BrushBase, uABq.BrushBase>)null);
			addButton.rOyC(true);
			addButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(87706));
			addButton.Size = new global::Geometry.Size2D(26d, 26d);
			addButton.GOLJ(new EventHandler<b14t.c14w>(AddButton_Click));
			addButton.BO9L(new global::Geometry.Size2D(26d, 26d));
			oOIL.zOIq deleteButton = new oOIL.zOIq(pU1q.HU1M.delete, global::Geometry.Size2D.Zero, false, false, (Func<uABq.BrushBase, uABq.BrushBase>)null);
			deleteButton.JOyk(false);
			deleteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86402));
			deleteButton.GOLJ(new EventHandler<b14t.c14w>(DeleteButton_Click));
			global::Geometry.Size2D size = new global::Geometry.Size2D(26d, 26d);
			deleteButton.BO9L(size);
			deleteButton.Size = size;
			buttonPanel.WOFX(new XOFN.YOFg[] { addButton, deleteButton });
			vOFS(buttonPanel, true);
			pOFV(buttonPanel);
		}

		/// <summary>
		/// The override has an empty body, so nothing runs for cLWe in this class.
		/// </summary>
		protected override void cLWe(EventArgs e)
		{
		}

		private void AddButton_Click(object sender, b14t.c14w e)
		{
			OnAddClicked();
		}

		private void DeleteButton_Click(object sender, b14t.c14w e)
		{
			OnDeleteClicked();
		}

		public void kgA5(ReadValueOperation readValue, object value)
		{
			leftEditor.ygq8(readValue, value);
		}

		public void jgA4(ReadValueOperation readValue, object value)
		{
			rightEditor.ygq8(readValue, value);
		}

		public void JgA8()
		{
			leftEditor.igqC();
			rightEditor.igqC();
		}

		/// <summary>
		/// The first read-operation list matches the one HgMX sets for Action mode.
		/// </summary>
		private void CreateLeftEditor()
		{
			ggqZ.mgqX editor = new ggqZ.mgqX(showExpressionOptions, true);
			editor.Data = Data;
			editor.Client = Client;
			editor.kgFx(scope);
			editor.ugLC(new ReadValueOperation[]
			{
				ReadValueOperation.CheckState,
				ReadValueOperation.SelectedOption,
				ReadValueOperation.CheckDisabled,
				ReadValueOperation.ValueOfVariable,
				ReadValueOperation.WidgetText,
				ReadValueOperation.FocusedWidgetText,
				ReadValueOperation.ErrorState
			});
			leftEditor = editor;
			leftEditor.MgFT(new EventHandler(LeftEditor_SelectionChanged));
			leftEditor.LgFs(new EventHandler(LeftEditor_Activated));
			leftEditor.DgLk(FgMn());
			if (showEvents)
			{
				vOFS(leftEditor, true);
			}
			pOFV(leftEditor);
		}

		private void LeftEditor_Activated(object sender, EventArgs e)
		{
			rightEditor.igqC();
			wgAl(e);
		}

		/// <summary>
		/// The operators are updated before the right editor, and SelectionChanged is raised only
		/// after both are consistent with the new left operand.
		/// </summary>
		private void LeftEditor_SelectionChanged(object sender, EventArgs e)
		{
			UpdateOperators();
			UpdateRightEditor();
			OnSelectionChanged();
		}

		/// <summary>
		/// A missing or NullLiteral left value disables the operator box. A read operation with no
		/// case here, such as None, leaves the item list untouched but still enables the box. The
		/// current text is read before PONF replaces the items, so the choice can survive when it
		/// exists in the new list; otherwise the first item is taken. Example: CONTAINS is selected
		/// and the left side changes to CheckState, so the list becomes EQUAL and NOT_EQUAL and
		/// EQUAL is selected.
		/// </summary>
		private void UpdateOperators()
		{
			if (leftEditor.egL4() == null || leftEditor.egL4() is NullLiteral)
			{
				operatorTabs.nO94(false);
				return;
			}
			string[] operators = null;
			switch (leftEditor.pgL6())
			{
			case ReadValueOperation.ValueOfVariable:
			case ReadValueOperation.WidgetText:
			case ReadValueOperation.SelectedOption:
			case ReadValueOperation.TextLiteral:
			case ReadValueOperation.LengthOfVariable:
			case ReadValueOperation.LengthOfObject:
			case ReadValueOperation.FocusedWidgetText:
				operators = AllOperators;
				break;
			case ReadValueOperation.CheckState:
			case ReadValueOperation.ErrorState:
			case ReadValueOperation.WidgetVisibility:
			case ReadValueOperation.CheckDisabled:
				operators = EqualityOperators;
				break;
			case ReadValueOperation.PanelState:
				operators = PanelStateOperators;
				break;
			case ReadValueOperation.WidgetRectangle:
				operators = AreaOperators;
				break;
			case ReadValueOperation.DragCursor:
				operators = OverlapOperators;
				break;
			case ReadValueOperation.KeyPressed:
				operators = KeyOperators;
				break;
			case ReadValueOperation.AdaptiveView:
				operators = AdaptiveViewOperators;
				break;
			}
			if (operators != null && operators.Length != 0)
			{
				string selected = operatorTabs.Text;
				operatorTabs.PONF(operators);
				string toSelect = eVaz.mVap.IVRU<string>(operators, selected) ? selected : operators[0];
				operatorTabs.MOrh(eVaz.mVap.eVRb<string>(operatorTabs.ItemTexts, toSelect));
			}
			operatorTabs.nO94(true);
		}

		/// <summary>
		/// A non-null vO9I() is treated as the control being placed in the grid. The title label is
		/// removed and the operator box is added only if it is missing, so repeated calls do
		/// nothing.
		/// </summary>
		private void ShowConditionLayout()
		{
			if (!showEvents && !showPrimaryFunctions)
			{
				return;
			}
			if (titleLabel.vO9I() != null)
			{
				ALWB(titleLabel);
			}
			if (operatorTabs.vO9I() == null)
			{
				vOFS(operatorTabs, true);
			}
		}

		/// <summary>
		/// SelectionChanged is raised before the guard, so listeners hear about the change even
		/// during construction, when the other controls do not exist yet.
		/// </summary>
		private void OperatorTabs_SelectedChanged(object sender, EventArgs e)
		{
			OnSelectionChanged();
			if (validationOptions == null || rightEditor == null)
			{
				return;
			}
			if (operatorTabs.gOra() == IxConstants.IS || operatorTabs.gOra() == IxConstants.NOT_IS)
			{
				ShowValidationOptions();
			}
			else
			{
				ShowRightEditor();
			}
		}

		private void ShowActionLayout()
		{
			if (!showEvents)
			{
				return;
			}
			if (operatorTabs.vO9I() != null)
			{
				ALWB(operatorTabs);
			}
			if (titleLabel.vO9I() == null)
			{
				vOFS(titleLabel, true);
			}
		}

		/// <summary>
		/// Calls UpdateRightEditor only when the right editor is actually re-added, not when it is
		/// already shown.
		/// </summary>
		private void ShowRightEditor()
		{
			if (validationOptions.vO9I() != null)
			{
				ALWB(validationOptions);
			}
			if (rightEditor.vO9I() == null)
			{
				vOFS(rightEditor, true);
				UpdateRightEditor();
			}
		}

		private void RightEditor_Activated(object sender, EventArgs e)
		{
			leftEditor.igqC();
			wgAl(e);
		}

		private void RightEditor_SelectionChanged(object sender, EventArgs e)
		{
			UpdateRightValueMatch();
			OnSelectionChanged();
		}

		/// <summary>
		/// This applies only to a WidgetText left operand. A relative path (Uyg0) that does not
		/// resolve falls back to the left editor's XgLv() widget. With no widget or no right value,
		/// the right side counts as matching. Attributed text is compared with ==, and plain
		/// strings by text. An empty right value always counts as matching. A widget that does not
		/// implement IHasText makes the cast throw.
		/// </summary>
		private void UpdateRightValueMatch()
		{
			if (leftEditor.pgL6() != ReadValueOperation.WidgetText)
			{
				return;
			}
			iygO.AygU path = (iygO.AygU)leftEditor.egL4();
			eI6b.FI6j widget = null;
			if (path != null)
			{
				widget = path.fygi(null);
				if ((object)widget == null && path.Uyg0())
				{
					widget = leftEditor.XgLv() as eI6b.FI6j;
				}
			}
			if (widget == null || rightEditor.egL4() == null)
			{
				rightValueMatchesWidget = true;
				return;
			}
			IHasText hasText = (IHasText)widget;
			c17M.P17A attributedText = rightEditor.egL4() as c17M.P17A;
			if ((object)attributedText != null)
			{
				rightValueMatchesWidget = attributedText.IsEmpty() || attributedText == hasText.AttributedString;
				return;
			}
			string text = rightEditor.egL4() as string;
			rightValueMatchesWidget = !EVXj.StringExtensions.IsNotNullOrEmpty(text) || text == hasText.Text;
		}

		public bool ngMk()
		{
			return ignoreCase;
		}

		public void hgM7(bool value)
		{
			ignoreCase = value;
		}

		private void ShowValidationOptions()
		{
			if (rightEditor.vO9I() != null)
			{
				ALWB(rightEditor);
			}
			if (validationOptions.vO9I() != null)
			{
				return;
			}
			vOFS(validationOptions, true);
			UpdateRightEditor();
		}

		private void ValidationOptions_Changed(object sender, EventArgs e)
		{
			OnSelectionChanged();
		}

		/// <summary>
		/// A lazy iterator: it runs when the right editor enumerates it. It yields one literal per
		/// panel diagram, each made from the given path and the diagram's bORZ() id.
		/// </summary>
		private IEnumerable<DynamicPanelDiagramLiteral> GetPanelDiagramLiterals(iygO.AygU path, DynamicPanel panel)
		{
			foreach (SyMy.ByMI panelDiagram in panel.PanelDiagrams)
			{
				yield return new DynamicPanelDiagramLiteral((cOam.GOad)scope, path, panelDiagram.bORZ());
			}
		}

		/// <summary>
		/// An empty set means no restriction; otherwise the right editor's choices are intersected
		/// with it.
		/// </summary>
		private zVPW.PVPe<ReadValueOperation> AllowedReadValues { get; set; }

		private IEnumerable<ReadValueOperation> RightReadValues
		{
			get
			{
				return rightEditor.kgLD();
			}
		}

		private void SetRightReadValues(IEnumerable<ReadValueOperation> validReadValues)
		{
			// The right editor's choices are the valid read operations, intersected with
			// AllowedReadValues when that set is not empty.
			rightEditor.ugLC(!eVaz.mVap.IsEmpty((object)AllowedReadValues) ? eVaz.mVap.Intersect<ReadValueOperation>(AllowedReadValues, validReadValues) : validReadValues);
			if (leftEditor.pgL6() == ReadValueOperation.WidgetText || leftEditor.pgL6() == ReadValueOperation.FocusedWidgetText)
			{
				rightEditor.ygqP();
			}
		}

		/// <summary>
		/// Rebuilds the right editor for the current left operand. It sets the allowed read
		/// operations, works out a default value, sets the owner widget, and then either resets the
		/// right editor to the first allowed operation or keeps its current operation and updates
		/// the value.
		/// </summary>
		private void UpdateRightEditor()
		{
			// Clears the owner first; it is set again further down only for path-based left
			// values.
			rightEditor.PgLX(null);
			// With no usable left value, the right editor is emptied and disabled, and no read
			// operations are set.
			if (leftEditor.egL4() == null || leftEditor.egL4() is NullLiteral)
			{
				rightEditor.ygq8(ReadValueOperation.None, null);
				rightEditor.nO94(false);
				return;
			}
			object value = null;
			iygO.AygU path;
			switch (leftEditor.pgL6())
			{
			case ReadValueOperation.ValueOfVariable:
			case ReadValueOperation.FocusedWidgetText:
				SetRightReadValues(ValueReadValues);
				break;
			// Condition mode always compares plain text. Action mode offers rich text when the
			// widget is not a PlainTextObject, and seeds the value with the widget's attributed
			// text.
			case ReadValueOperation.WidgetText:
			{
				path = (iygO.AygU)leftEditor.egL4();
				// A relative path is resolved through the left editor's sgLa().BgAF() instead of
				// fygi.
				eI6b.FI6j widget = !path.Uyg0() ? path.fygi(null) : leftEditor.sgLa().BgAF() as eI6b.FI6j;
				if (widget == null)
				{
					break;
				}
				try
				{
					IHasText hasText = (IHasText)widget;
					if (lgMW() == ExprDialogMode.Condition)
					{
						SetRightReadValues(ValueReadValues);
						value = hasText.Text;
					}
					else if (hasText is PlainTextObject)
					{
						SetRightReadValues(ValueReadValues);
						value = hasText.Text;
					}
					else
					{
						SetRightReadValues(RichValueReadValues);
						c17M.P17A attributedText = hasText.AttributedString;
						value = ((object)attributedText == null) ? null : attributedText.M179();
					}
				}
				catch (Exception ex)
				{
					eI6b.FI6j actual = leftEditor.sgLa().BgAF() as eI6b.FI6j;
					ThrowWidgetTextError(ex, actual, path, widget);
				}
				// The widget's text stays as the proposed value while the right side still matches
				// the widget. If the user has changed it and the right editor's operation is still
				// allowed, the value is dropped so the edit is kept.
				if (rightValueMatchesWidget)
				{
					break;
				}
				if (!eVaz.mVap.IVRU<ReadValueOperation>(RightReadValues, rightEditor.pgL6()))
				{
					break;
				}
				value = null;
				break;
			}
			// The right editor receives the list's options. The proposed value is the first
			// option, or an empty string when the list has none. A widget that is not a ListObject
			// makes the cast throw, while a null widget stops here.
			case ReadValueOperation.SelectedOption:
			{
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[]
				{
					ReadValueOperation.OptionLiteral,
					ReadValueOperation.TextLiteral,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.LengthOfVariable,
					ReadValueOperation.WidgetText,
					ReadValueOperation.FocusedWidgetText,
					ReadValueOperation.LengthOfObject,
					ReadValueOperation.SelectedOption
				}));
				path = (iygO.AygU)leftEditor.egL4();
				eI6b.FI6j widget = !path.Uyg0() ? path.fygi(null) : leftEditor.sgLa().BgAF() as eI6b.FI6j;
				ListObject listObject = (ListObject)widget;
				if (!(listObject != null))
				{
					break;
				}
				rightEditor.Options = listObject.Options;
				if (listObject.Options.Count > 0)
				{
					value = listObject.Options[0];
				}
				else
				{
					value = string.Empty;
				}
				break;
			}
			case ReadValueOperation.CheckState:
			case ReadValueOperation.CheckDisabled:
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[]
				{
					ReadValueOperation.BooleanLiteral,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.CheckState,
					ReadValueOperation.CheckDisabled
				}));
				break;
			case ReadValueOperation.ErrorState:
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[]
				{
					ReadValueOperation.BooleanLiteral,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.ErrorState
				}));
				value = lLQ0.ELQe.ULf1(1678);
				break;
			case ReadValueOperation.LengthOfVariable:
			case ReadValueOperation.LengthOfObject:
				SetRightReadValues(TextReadValues);
				break;
			// Only panel diagram literals are allowed. For a relative path, the panel comes from
			// the expression editor, and the literals use a copy of the path with the panel's id
			// appended through Wygn. The default value pairs the original path with the first
			// diagram's id; a panel with no diagrams leaves the value null.
			case ReadValueOperation.PanelState:
			{
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.PanelDiagramLiteral }));
				path = (iygO.AygU)leftEditor.egL4();
				DynamicPanel panel;
				if (path.Uyg0())
				{
					panel = FgMn().BgAF() as DynamicPanel;
				}
				else
				{
					panel = (DynamicPanel)path.fygi(null);
				}
				if (!(panel != null))
				{
					break;
				}
				iygO.AygU panelPath = path;
				if (panelPath.Uyg0())
				{
					panelPath = (iygO.AygU)panelPath.Copy();
					panelPath.Wygn(panel.bORZ());
				}
				rightEditor.dgFV(GetPanelDiagramLiterals(panelPath, panel));
				foreach (SyMy.ByMI panelDiagram in panel.PanelDiagrams)
				{
					value = new ValueTypes.ValuePair<iygO.AygU, Guid>(path, panelDiagram.bORZ());
					break;
				}
				break;
			}
			case ReadValueOperation.WidgetVisibility:
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.BooleanLiteral }));
				break;
			case ReadValueOperation.WidgetRectangle:
			case ReadValueOperation.DragCursor:
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.WidgetRectangle }));
				break;
			case ReadValueOperation.TextLiteral:
				SetRightReadValues(TextReadValues);
				value = string.Empty;
				break;
			case ReadValueOperation.KeyPressed:
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.KeyPressCombo }));
				break;
			case ReadValueOperation.AdaptiveView:
				SetRightReadValues(new zVPW.PVPe<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.AdaptiveViewList }));
				break;
			}
			// For any path-based left operand, the right editor's owner is the resolved widget, or
			// the right editor's own XgLv() for a relative path.
			iygO.AygU target = leftEditor.egL4() as iygO.AygU;
			if ((object)target != null)
			{
				YAA2.NAAJ owner;
				if (!target.Uyg0())
				{
					owner = target.fygi(null);
				}
				else
				{
					owner = rightEditor.XgLv() as YAA2.NAAJ;
				}
				rightEditor.PgLX(owner);
			}
			if (eVaz.mVap.yV7Q<ReadValueOperation>(RightReadValues))
			{
				// The current right operation is kept only if it is still allowed and is not an
				// option or panel diagram literal, because those are tied to the previous left
				// widget. A value that is an SOPd.IOPt always forces a reset.
				bool keepCurrent = eVaz.mVap.IVRU<ReadValueOperation>(RightReadValues, rightEditor.pgL6()) && rightEditor.pgL6() != ReadValueOperation.PanelDiagramLiteral && rightEditor.pgL6() != ReadValueOperation.OptionLiteral;
				if (!keepCurrent || value is SOPd.IOPt)
				{
					ReadValueOperation readValue = eVaz.mVap.First<ReadValueOperation>(RightReadValues);
					c17M.P17A attributedText = value as c17M.P17A;
					if (attributedText != null)
					{
						attributedText = attributedText.M179();
					}
					object newValue;
					// If the reset lands on TextLiteral, attributed text is reduced to its plain
					// Text.
					if (readValue == ReadValueOperation.TextLiteral && attributedText != null)
					{
						newValue = attributedText.Text;
					}
					else
					{
						newValue = value;
					}
					rightEditor.ygq8(readValue, newValue);
				}
				else if (value != null)
				{
					rightEditor.Lgq4(value);
				}
				else
				{
					// Nothing was proposed, so only the match flag is recomputed against the
					// current right value.
					UpdateRightValueMatch();
				}
			}
			rightEditor.nO94(true);
		}

		/// <summary>
		/// Reloads the right editor's options only when the given list is the very widget the left
		/// operand points to; any other list is ignored.
		/// </summary>
		internal void KgMA(ListObject list)
		{
			iygO.AygU path = (iygO.AygU)leftEditor.egL4();
			eI6b.FI6j widget = !path.Uyg0() ? path.fygi(null) : leftEditor.sgLa().BgAF() as eI6b.FI6j;
			ListObject current = widget as ListObject;
			if ((object)current == null || current != list)
			{
				return;
			}
			rightEditor.agL1(current.Options);
			OnSelectionChanged();
		}

		/// <summary>
		/// Always throws. The message combines the widget's type name and LI8Q(), the path, the
		/// type of the actual resolved widget or a note that none exists, and the current
		/// expression's type name and mode, with the original exception kept as the inner
		/// exception.
		/// </summary>
		private void ThrowWidgetTextError(Exception exception, eI6b.FI6j actual, iygO.AygU path, eI6b.FI6j widget)
		{
			string message = string.Concat(lLQ0.ELQe.ULf1(87724), widget.ActualTypeName, lLQ0.ELQe.ULf1(87758), widget.LI8Q(), lLQ0.ELQe.ULf1(2700));
			if (actual != null)
			{
				message += string.Format(lLQ0.ELQe.ULf1(87768), path, actual.ActualTypeName, actual.LI8Q());
			}
			else
			{
				message += string.Format(lLQ0.ELQe.ULf1(87840), path);
			}
			if (fgMK() != null)
			{
				message += string.Format(lLQ0.ELQe.ULf1(87872), fgMK().TypeName, lgMW());
			}
			throw new Exception(message, exception);
		}

		/// <summary>
		/// Maps the left read operation to the Action function name. For WidgetText, a TextBox or
		/// TextArea gets its own name; any other widget, or a non-path operand, gets the second
		/// name. An unresolved path falls back to the left editor's XgLv() widget. Read operations
		/// not listed here, such as None, yield an empty string.
		/// </summary>
		private string GetActionFunctionName(ReadValueOperation readValue, object value)
		{
			switch (readValue)
			{
			case ReadValueOperation.ValueOfVariable:
				return lLQ0.ELQe.ULf1(58794);
			case ReadValueOperation.WidgetText:
			{
				DiagramObjectPathLiteral pathLiteral = value as DiagramObjectPathLiteral;
				if (!(pathLiteral != null))
				{
					return lLQ0.ELQe.ULf1(1640);
				}
				BIpd.yIpt widget = ((iygO.AygU)pathLiteral.LiteralValue).fygi(null);
				if (widget == null)
				{
					widget = leftEditor.XgLv();
				}
				if (widget is TextBox || widget is TextArea)
				{
					return lLQ0.ELQe.ULf1(1602);
				}
				return lLQ0.ELQe.ULf1(1640);
			}
			case ReadValueOperation.SelectedOption:
				return lLQ0.ELQe.ULf1(1564);
			case ReadValueOperation.CheckState:
				return lLQ0.ELQe.ULf1(1534);
			case ReadValueOperation.ErrorState:
				return lLQ0.ELQe.ULf1(58842);
			}
			if (readValue == ReadValueOperation.FocusedWidgetText)
			{
				return lLQ0.ELQe.ULf1(87930);
			}
			return string.Empty;
		}

		/// <summary>
		/// The inverse of GetActionFunctionName, used when loading an action. Both widget-text
		/// names map back to WidgetText, and any unknown name maps to None. The cast throws
		/// InvalidCastException if the argument is not a string.
		/// </summary>
		public static ReadValueOperation vgML(object function)
		{
			string text = (string)function;
			if (text == lLQ0.ELQe.ULf1(1602) || text == lLQ0.ELQe.ULf1(1640))
			{
				return ReadValueOperation.WidgetText;
			}
			if (text == lLQ0.ELQe.ULf1(58794))
			{
				return ReadValueOperation.ValueOfVariable;
			}
			if (text == lLQ0.ELQe.ULf1(58842))
			{
				return ReadValueOperation.ErrorState;
			}
			if (text == lLQ0.ELQe.ULf1(1534))
			{
				return ReadValueOperation.CheckState;
			}
			if (text == lLQ0.ELQe.ULf1(1564))
			{
				return ReadValueOperation.SelectedOption;
			}
			if (text == lLQ0.ELQe.ULf1(87930))
			{
				return ReadValueOperation.FocusedWidgetText;
			}
			return ReadValueOperation.None;
		}

		/// <summary>
		/// Each validation kind has two names, and isType picks the second. BuildCondition passes
		/// true for NOT_IS, and LoadValidationFunction maps the second name back to NOT_IS. Any
		/// other kind returns null.
		/// </summary>
		private string GetValidationFunctionName(bool isType)
		{
			switch (validationOptions.Sgsl())
			{
			case ValidationOperations.Numeric:
				return isType ? lLQ0.ELQe.ULf1(88158) : lLQ0.ELQe.ULf1(88126);
			case ValidationOperations.Alpha:
				return isType ? lLQ0.ELQe.ULf1(88002) : lLQ0.ELQe.ULf1(87974);
			case ValidationOperations.AlphaNumeric:
				return isType ? lLQ0.ELQe.ULf1(88078) : lLQ0.ELQe.ULf1(88036);
			case ValidationOperations.OneOf:
				return isType ? lLQ0.ELQe.ULf1(88224) : lLQ0.ELQe.ULf1(88196);
			default:
				return null;
			}
		}

		private string GetAreaFunctionName()
		{
			if (operatorTabs.gOra() == IxConstants.ENTERS)
			{
				return lLQ0.ELQe.ULf1(88258);
			}
			if (operatorTabs.gOra() == IxConstants.LEAVES)
			{
				return lLQ0.ELQe.ULf1(88282);
			}
			if (operatorTabs.gOra() == IxConstants.OVER)
			{
				return lLQ0.ELQe.ULf1(88304);
			}
			if (operatorTabs.gOra() == IxConstants.NOT_OVER)
			{
				return lLQ0.ELQe.ULf1(88320);
			}
			return null;
		}

		private string GetTextFunctionName()
		{
			if (operatorTabs.gOra() == IxConstants.CONTAINS)
			{
				return lLQ0.ELQe.ULf1(88378);
			}
			if (operatorTabs.gOra() == IxConstants.NOT_CONTAINS)
			{
				return lLQ0.ELQe.ULf1(88342);
			}
			return null;
		}

		/// <summary>
		/// IS and NOT_IS become a validation call on the left operand, without checking that it
		/// exists. Otherwise both sides are required, or the result is null. Area operators build a
		/// function call on the raw operands. Text operators and comparisons use the case-lowered
		/// operands when ignoreCase is set. Example: with ignoreCase and CONTAINS, the result is
		/// FCall(containsName, ToLowerCase(left), ToLowerCase(right)).
		/// </summary>
		private Expr BuildCondition()
		{
			string operation = operatorTabs.gOra();
			Expr left = leftEditor.AgLY();
			Expr comparedLeft = ngMk() ? ExprFunctions.ToLowerCase(left) : left;
			if (operation == IxConstants.IS || operation == IxConstants.NOT_IS)
			{
				FCall validation = new FCall((cOam.GOad)scope, GetValidationFunctionName(operation == IxConstants.NOT_IS), new Expr[] { comparedLeft });
				// For OneOf, each configured string becomes a StringLiteral, case-lowered if
				// needed, and all of them are added as a single array argument.
				if (validationOptions.Sgsl() == ValidationOperations.OneOf && validationOptions.igsk() != null)
				{
					ArrayExpr items = new ArrayExpr((cOam.GOad)scope);
					items.Items = eVaz.mVap.Select<StringLiteral, Expr>(eVaz.mVap.Select<string, StringLiteral>((IEnumerable<string>)validationOptions.igsk(), new LVaf.gVah<string, StringLiteral>(CreateStringLiteral)), new LVaf.gVah<StringLiteral, Expr>(ApplyIgnoreCase));
					validation.AddArg(items);
				}
				return validation;
			}
			Expr right = rightEditor.AgLY();
			if (left == null || right == null)
			{
				return null;
			}
			if (operation == IxConstants.ENTERS || operation == IxConstants.LEAVES || operation == IxConstants.OVER || operation == IxConstants.NOT_OVER)
			{
				return new FCall((cOam.GOad)scope, GetAreaFunctionName(), new Expr[] { left, right });
			}
			Expr comparedRight = ngMk() ? ExprFunctions.ToLowerCase(right) : right;
			if (operation == IxConstants.CONTAINS || operation == IxConstants.NOT_CONTAINS)
			{
				return new FCall((cOam.GOad)scope, GetTextFunctionName(), new Expr[] { comparedLeft, comparedRight });
			}
			BinaryExpr binaryExpr = new BinaryExpr((cOam.GOad)scope);
			binaryExpr.Operation = IxConstants.DisplayStringToLogicalComparison(operation);
			binaryExpr.LeftExpr = comparedLeft;
			binaryExpr.RightExpr = comparedRight;
			return binaryExpr;
		}

		/// <summary>
		/// The first argument is a NullLiteral when the left side is empty, a variable literal for
		/// ValueOfVariable, or a path literal for widget states. Any other read operation leaves
		/// the operand null. The right expression is added only when it exists.
		/// </summary>
		private FCall BuildAction()
		{
			ReadValueOperation readValue = leftEditor.pgL6();
			FCall call = new FCall((cOam.GOad)scope);
			LiteralExpr operand = null;
			if (leftEditor.egL4() == null)
			{
				operand = new NullLiteral((cOam.GOad)scope);
			}
			else
			{
				ReadValueOperation current = leftEditor.pgL6();
				if (current == ReadValueOperation.ValueOfVariable)
				{
					GlobalVariableLiteral variable = new GlobalVariableLiteral((cOam.GOad)scope);
					variable.LiteralValue = (Guid)leftEditor.egL4();
					operand = variable;
				}
				else if (current == ReadValueOperation.WidgetText)
				{
					operand = new DiagramObjectPathLiteral((cOam.GOad)scope, NgMw((iygO.AygU)leftEditor.egL4()));
				}
				else if (current == ReadValueOperation.SelectedOption || current == ReadValueOperation.CheckState || current == ReadValueOperation.ErrorState || current == ReadValueOperation.CheckDisabled)
				{
					operand = new DiagramObjectPathLiteral((cOam.GOad)scope, (iygO.AygU)leftEditor.egL4());
				}
			}
			call.FunctionName = GetActionFunctionName(readValue, operand);
			call.AddArg(operand);
			Expr value = rightEditor.AgLY();
			if (value != null)
			{
				call.AddArg(value);
			}
			// The function name used for widget text on non-TextBox/TextArea widgets gets one more
			// boolean argument, which is false only when the right value is a RichTextLiteral.
			if (call.FunctionName == lLQ0.ELQe.ULf1(1640))
			{
				call.AddArg(new BooleanLiteral(call.Vmsi(), !(value is RichTextLiteral)));
			}
			return call;
		}

		/// <summary>
		/// The expression is first passed through h1YG. A string literal that is not a call loads
		/// as a TextLiteral with its scope, and any other non-call is ignored. A call's name
		/// selects the read operation, and an unknown name gives None. The first argument supplies
		/// the value, from a path literal or from a global variable's bLCT().
		/// </summary>
		private void LoadLeftOperand(Expr expr)
		{
			expr = ExprFunctions.h1YG(expr);
			ReadValueOperation readValue = ReadValueOperation.None;
			object value = null;
			FCall call = expr as FCall;
			if ((object)call == null)
			{
				StringLiteral stringLiteral = expr as StringLiteral;
				if ((object)stringLiteral != null)
				{
					leftEditor.ygq8(ReadValueOperation.TextLiteral, stringLiteral.LiteralValue);
					leftEditor.VgF1(stringLiteral.Scope);
				}
				return;
			}
			string functionName = call.FunctionName;
			if (functionName == lLQ0.ELQe.ULf1(1884))
			{
				readValue = ReadValueOperation.ValueOfVariable;
			}
			else if (functionName == lLQ0.ELQe.ULf1(1810))
			{
				readValue = ReadValueOperation.WidgetText;
			}
			else if (functionName == lLQ0.ELQe.ULf1(88438))
			{
				readValue = ReadValueOperation.FocusedWidgetText;
			}
			else if (functionName == lLQ0.ELQe.ULf1(1772))
			{
				readValue = ReadValueOperation.SelectedOption;
			}
			else if (functionName == lLQ0.ELQe.ULf1(1706))
			{
				readValue = ReadValueOperation.CheckState;
			}
			else if (functionName == lLQ0.ELQe.ULf1(1736))
			{
				readValue = ReadValueOperation.CheckDisabled;
			}
			else if (functionName == lLQ0.ELQe.ULf1(88408))
			{
				readValue = ReadValueOperation.ErrorState;
			}
			else if (functionName == lLQ0.ELQe.ULf1(87614))
			{
				readValue = ReadValueOperation.PanelState;
			}
			else if (functionName == lLQ0.ELQe.ULf1(88482))
			{
				readValue = ReadValueOperation.WidgetVisibility;
			}
			else if (functionName == lLQ0.ELQe.ULf1(87644))
			{
				readValue = ReadValueOperation.WidgetRectangle;
			}
			else if (functionName == lLQ0.ELQe.ULf1(88524))
			{
				readValue = ReadValueOperation.DragCursor;
			}
			else if (functionName == lLQ0.ELQe.ULf1(1932))
			{
				readValue = ReadValueOperation.LengthOfVariable;
			}
			else if (functionName == lLQ0.ELQe.ULf1(1840))
			{
				readValue = ReadValueOperation.LengthOfObject;
			}
			else if (functionName == lLQ0.ELQe.ULf1(88566))
			{
				readValue = ReadValueOperation.KeyPressed;
			}
			else if (functionName == lLQ0.ELQe.ULf1(88596))
			{
				readValue = ReadValueOperation.AdaptiveView;
			}
			if (call.ArgCount > 0)
			{
				Expr argument = call.GetArg(0);
				DiagramObjectPathLiteral pathLiteral = argument as DiagramObjectPathLiteral;
				if ((object)pathLiteral != null)
				{
					value = pathLiteral.LiteralValue;
				}
				GlobalVariableLiteral variable = argument as GlobalVariableLiteral;
				if ((object)variable != null && variable.LiteralValue != null)
				{
					value = ((NOWU.GOW1)variable.LiteralValue).bLCT();
				}
			}
			leftEditor.ygq8(readValue, value);
		}

		/// <summary>
		/// A binary expression loads the left side first, then rebuilds the right editor so its
		/// allowed read operations fit, and only then loads the right expression and the operator.
		/// A non-call, non-binary expression only resets the operator to the first item. Any call
		/// name that is not an area or text function is treated as a validation function.
		/// </summary>
		private void LoadCondition(Expr expr)
		{
			BinaryExpr binaryExpr = expr as BinaryExpr;
			if ((object)binaryExpr != null)
			{
				if (binaryExpr.LeftExpr != null)
				{
					LoadLeftOperand(binaryExpr.LeftExpr);
				}
				UpdateRightEditor();
				if (binaryExpr.RightExpr != null)
				{
					rightEditor.ygL3(binaryExpr.RightExpr, leftEditor.pgL6(), ResolveWidget(leftEditor.egL4() as iygO.AygU));
				}
				operatorTabs.sOrk(IxConstants.ToDisplayString(binaryExpr.Operation));
				ShowRightEditor();
				return;
			}
			FCall call = expr as FCall;
			if ((object)call == null)
			{
				operatorTabs.MOrh(0);
				return;
			}
			string functionName = call.FunctionName;
			if (functionName == lLQ0.ELQe.ULf1(88320) || functionName == lLQ0.ELQe.ULf1(88304) || functionName == lLQ0.ELQe.ULf1(88282) || functionName == lLQ0.ELQe.ULf1(88258))
			{
				LoadAreaFunction(call);
				ShowRightEditor();
			}
			else if (functionName == lLQ0.ELQe.ULf1(88342) || functionName == lLQ0.ELQe.ULf1(88378))
			{
				LoadTextFunction(call);
				ShowRightEditor();
			}
			else
			{
				LoadValidationFunction(call);
				ShowValidationOptions();
			}
		}

		/// <summary>
		/// Loads the left operand from the first argument, selects the matching text operator, and
		/// loads the right side from the second argument, if any, with no widget context.
		/// </summary>
		private void LoadTextFunction(FCall expr)
		{
			if (expr.ArgCount > 0)
			{
				LoadLeftOperand(expr.GetArg(0));
			}
			string functionName = expr.FunctionName;
			if (functionName == lLQ0.ELQe.ULf1(88378))
			{
				operatorTabs.sOrk(IxConstants.CONTAINS);
			}
			else if (functionName == lLQ0.ELQe.ULf1(88342))
			{
				operatorTabs.sOrk(IxConstants.NOT_CONTAINS);
			}
			if (expr.ArgCount > 1)
			{
				rightEditor.ygL3(expr.GetArg(1), leftEditor.pgL6(), null);
			}
		}

		/// <summary>
		/// Loads the left operand from the first argument, selects the matching area operator, and
		/// loads the second argument, if present, into the right editor with no widget context.
		/// </summary>
		private void LoadAreaFunction(FCall expr)
		{
			if (expr.ArgCount > 0)
			{
				LoadLeftOperand(expr.GetArg(0));
			}
			string functionName = expr.FunctionName;
			if (functionName == lLQ0.ELQe.ULf1(88258))
			{
				operatorTabs.sOrk(IxConstants.ENTERS);
			}
			else if (functionName == lLQ0.ELQe.ULf1(88282))
			{
				operatorTabs.sOrk(IxConstants.LEAVES);
			}
			else if (functionName == lLQ0.ELQe.ULf1(88304))
			{
				operatorTabs.sOrk(IxConstants.OVER);
			}
			else if (functionName == lLQ0.ELQe.ULf1(88320))
			{
				operatorTabs.sOrk(IxConstants.NOT_OVER);
			}
			if (expr.ArgCount > 1)
			{
				rightEditor.ygL3(expr.GetArg(1), leftEditor.pgL6(), null);
			}
		}

		/// <summary>
		/// Each validation kind has two accepted names, and the second sets isType, which selects
		/// NOT_IS instead of IS. For OneOf, the items come from an ArrayExpr second argument. An
		/// item that is not a StringLiteral after h1YG maps to null before DVkI is applied. Any
		/// other name leaves the validation options as they were.
		/// </summary>
		private void LoadValidationFunction(FCall expr)
		{
			if (expr.ArgCount > 0)
			{
				LoadLeftOperand(expr.GetArg(0));
			}
			bool isType = false;
			string functionName = expr.FunctionName;
			if (functionName == lLQ0.ELQe.ULf1(88126) || functionName == lLQ0.ELQe.ULf1(88158))
			{
				validationOptions.QgsZ(ValidationOperations.Numeric, null);
				if (expr.FunctionName == lLQ0.ELQe.ULf1(88158))
				{
					isType = true;
				}
			}
			else if (functionName == lLQ0.ELQe.ULf1(87974) || functionName == lLQ0.ELQe.ULf1(88002))
			{
				validationOptions.QgsZ(ValidationOperations.Alpha, null);
				if (expr.FunctionName == lLQ0.ELQe.ULf1(88002))
				{
					isType = true;
				}
			}
			else if (functionName == lLQ0.ELQe.ULf1(88036) || functionName == lLQ0.ELQe.ULf1(88078))
			{
				validationOptions.QgsZ(ValidationOperations.AlphaNumeric, null);
				if (expr.FunctionName == lLQ0.ELQe.ULf1(88078))
				{
					isType = true;
				}
			}
			else if (functionName == lLQ0.ELQe.ULf1(88196) || functionName == lLQ0.ELQe.ULf1(88224))
			{
				List<string> options = new List<string>();
				if (expr.ArgCount > 1)
				{
					ArrayExpr items = (ArrayExpr)expr.GetArg(1);
					options.AddRange(eVaz.mVap.DVkI<string>(eVaz.mVap.Select<Expr, string>(items.Items, new LVaf.gVah<Expr, string>(delegate(Expr item)
					{
						StringLiteral stringLiteral = ExprFunctions.h1YG(item) as StringLiteral;
						if ((object)stringLiteral == null)
						{
							return null;
						}
						return stringLiteral.LiteralValue as string;
					}))));
				}
				validationOptions.QgsZ(ValidationOperations.OneOf, options);
				if (expr.FunctionName == lLQ0.ELQe.ULf1(88224))
				{
					isType = true;
				}
			}
			operatorTabs.MOrh(eVaz.mVap.eVRb<string>(operatorTabs.ItemTexts, AIVB.sIVi.UIVh(isType ? IxConstants.NOT_IS : IxConstants.IS)));
		}

		/// <summary>
		/// A null expression clears the left editor. For a variable, the first argument must be a
		/// GlobalVariableLiteral, or the cast throws. For a widget state, a path literal is passed
		/// through y1yV, another literal gives its value, and anything else becomes a NullLiteral.
		/// The right editor is rebuilt before the second argument is loaded into it.
		/// </summary>
		private void LoadAction(FCall expr)
		{
			if (expr == null)
			{
				leftEditor.ygq8(ReadValueOperation.None, null);
				OnSelectionChanged();
				return;
			}
			ReadValueOperation readValue = vgML(expr.FunctionName);
			object value = null;
			if (expr.ArgCount > 0)
			{
				if (readValue == ReadValueOperation.ValueOfVariable)
				{
					NOWU.GOW1 variable = (NOWU.GOW1)((GlobalVariableLiteral)expr.GetArg(0)).LiteralValue;
					if (variable != null)
					{
						value = variable.bLCT();
					}
				}
				else if (readValue == ReadValueOperation.WidgetText || readValue == ReadValueOperation.SelectedOption || readValue == ReadValueOperation.CheckState || readValue == ReadValueOperation.ErrorState || readValue == ReadValueOperation.CheckDisabled)
				{
					DiagramObjectPathLiteral pathLiteral = expr.GetArg(0) as DiagramObjectPathLiteral;
					if (pathLiteral != null)
					{
						value = Quaratia.DocumentModel.Interaction.IxExprAction.y1yV((iygO.AygU)pathLiteral.LiteralValue);
					}
					else if (expr.GetArg(0) is LiteralExpr)
					{
						value = ((LiteralExpr)expr.GetArg(0)).LiteralValue;
					}
					else
					{
						value = new NullLiteral(expr.Vmsi());
					}
				}
			}
			leftEditor.ygq8(readValue, value);
			UpdateRightEditor();
			if (expr.ArgCount > 1)
			{
				rightEditor.ygL3(expr.GetArg(1), leftEditor.pgL6(), ResolveWidget(value as iygO.AygU));
			}
			OnSelectionChanged();
		}

		/// <summary>
		/// A relative path resolves through the expression editor, so NgMe must have set it first.
		/// An absolute path resolves through fygi. A null path gives null.
		/// </summary>
		private eI6b.FI6j ResolveWidget(iygO.AygU actualPath)
		{
			if (actualPath == null)
			{
				return null;
			}
			if (actualPath.Uyg0())
			{
				return FgMn().BgAF() as eI6b.FI6j;
			}
			return actualPath.fygi(null);
		}

		/// <summary>
		/// A path for which QygS() holds, or one that resolves to no widget, is returned as is. If
		/// the widget's selectable widget is a different widget, a copy of the path is returned
		/// with that widget's id appended; the original path is left unchanged.
		/// </summary>
		public static iygO.AygU vgME(object value)
		{
			iygO.AygU path = (iygO.AygU)value;
			if (path.QygS())
			{
				return path;
			}
			eI6b.FI6j widget = path.fygi(null);
			if (widget == null)
			{
				return path;
			}
			eI6b.FI6j master = qIpQ.WidgetTreeExtensions.GetSelectableWidget(widget, false);
			if (master == null || !(master != widget))
			{
				return path;
			}
			iygO.AygU copy = (iygO.AygU)((wORE.RORG)value).Copy(((wORE.RORG)value).FORD());
			copy.Wygn(master.bORZ());
			return copy;
		}

		internal static iygO.AygU NgMw(object expr)
		{
			return (iygO.AygU)expr;
		}

		private StringLiteral CreateStringLiteral(string text)
		{
			return new StringLiteral((cOam.GOad)scope, text, (lyIT.IyIH)null, (RIkh.WIkm)null, (RIkh.WIkm)null);
		}

		/// <summary>
		/// Lowers the case of the literal only while ignoreCase is set, so OneOf items are compared
		/// in the same way as the left operand.
		/// </summary>
		private Expr ApplyIgnoreCase(StringLiteral literal)
		{
			if (ngMk())
			{
				return ExprFunctions.ToLowerCase(literal);
			}
			return literal;
		}
	}
}
