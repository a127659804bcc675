using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;

namespace aGz
{
	/// <summary>
	/// Build C's condition/expression row box: a left value picker (what is read or set), and a
	/// right value picker (the value). Build C's callers (sye.lyK, yb2.Gb9) use it in action mode,
	/// as a set-value editor.
	/// Ported from build A's LgAZ.TgAX (B: MelsaVan.Interaction.ExprDialogHandler, readable:
	/// Quaratia.Client.Views.VulcanExpressionDialog, whose string ids are build C's) with only the
	/// members build C's callers use. The title label and the add/delete buttons are not ported.
	/// </summary>
	public class cGm : MelsaVan.Models.Grid.GridTrackSizeList
	{
		// A's ctor applies action mode right after creating the controls, so a built box is in
		// action mode until told otherwise.
		private ExprDialogMode dialogMode = ExprDialogMode.Action;

		private yFn.SFf scope;

		private Quaratia.Windows.Widgets.StyleEditor.WidgetStyleComboBox leftEditor;

		private Quaratia.Windows.Widgets.StyleEditor.WidgetStyleComboBox rightEditor;

		private static readonly List<ReadValueOperation> TextReadValues = new List<ReadValueOperation>(new ReadValueOperation[]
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

		private static readonly List<ReadValueOperation> ValueReadValues = new List<ReadValueOperation>(new ReadValueOperation[]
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

		private static readonly List<ReadValueOperation> RichValueReadValues = new List<ReadValueOperation>(new ReadValueOperation[]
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

		// A's ctor turns a null list of allowed read values into an empty set, which means "no
		// extra restriction" for the right picker.
		private readonly List<ReadValueOperation> allowedReadValues = new List<ReadValueOperation>();

		private bool rightValueMatchesWidget;

		private readonly rVz.qVm valueChangedHandlers = new rVz.qVm();

		private readonly rVz.qVm editorActivatedHandlers = new rVz.qVm();

		/// <summary>Raised whenever the expression the box builds changes.</summary>
		public event EventHandler ValueChanged
		{
			add
			{
				valueChangedHandlers.Add(value, true);
			}
			remove
			{
				valueChangedHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Raised when a value picker reports an activation (A's editors refresh the other side's
		/// variables first, so this follows a variable being added); set-variable editors reload
		/// their variable list on it.
		/// </summary>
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

		private hdw.Xdn client;

		private bool showEvents;

		private bool showExpressionOptions;

		private bool showPrimaryFunctions;

		private bool ignoreCase;

		private EGw.qGn expressionContext;

		// A's operator lists (TgAX.AllOperators and the rest); the readable VulcanExpressionDialog
		// holds the same lists as TEXT_OPERATORS, EQ_OPERATORS, LOCATION_EVENTS and AT_OPERATORS.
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

		private static readonly string[] EqualityOperators = new string[]
		{
			IxConstants.EQUAL,
			IxConstants.NOT_EQUAL
		};

		private static readonly string[] PanelStateOperators = EqualityOperators;

		private static readonly string[] KeyOperators = EqualityOperators;

		private static readonly string[] AdaptiveViewOperators = EqualityOperators;

		private static readonly string[] AreaOperators = new string[]
		{
			IxConstants.ENTERS,
			IxConstants.LEAVES,
			IxConstants.OVER,
			IxConstants.NOT_OVER
		};

		private static readonly string[] OverlapOperators = new string[]
		{
			IxConstants.OVER,
			IxConstants.NOT_OVER
		};

		// A's operatorTabs (Quaratia.Components.ComboBox, build C's Qf6.QfZ): the condition's
		// operator, read by its text.
		private Qf6.QfZ operatorTabs;

		// A's validationOptions (cgsW.Ags0, build C's ETa.xTu): shown instead of the right picker
		// for the two validation operators.
		private ETa.xTu validationOptions;

		/// <summary>
		/// A's constructor (build C's callers so far only hold a built box; yii.niy builds one in
		/// condition mode). Ported: the grid tracks, the two value pickers, the operator choice,
		/// the validation options and action mode. Not ported: the title label and the add/delete
		/// buttons (A's CreateControls and CreateButtons).
		/// </summary>
		public cGm(yFn.SFf scope, hdw.Xdn client, bool showEvents = true, bool showExpressionOptions = false, bool showPrimaryFunctions = false, IEnumerable<ReadValueOperation> allowedReadValues = null)
		{
			this.client = client;
			this.scope = scope;
			this.showEvents = showEvents;
			this.showExpressionOptions = showExpressionOptions;
			// Primary functions are only honoured when expression options are shown.
			this.showPrimaryFunctions = this.showExpressionOptions & showPrimaryFunctions;
			// With expression options the box stacks its parts in rows, otherwise it lays them
			// out side by side in columns.
			if (this.showExpressionOptions)
			{
				Oshq(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion });
				MelsaVan.Models.Grid.GridTrackSize[] rows;
				if (this.showEvents)
				{
					rows = new MelsaVan.Models.Grid.GridTrackSize[]
					{
						MelsaVan.Models.Grid.GridTrackSize.OneProportion,
						MelsaVan.Models.Grid.GridTrackSize.Fixed(130d, double.MinValue),
						MelsaVan.Models.Grid.GridTrackSize.OneProportion,
						MelsaVan.Models.Grid.GridTrackSize.Fixed(50d, double.MinValue)
					};
				}
				else if (this.showPrimaryFunctions)
				{
					rows = new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fit, MelsaVan.Models.Grid.GridTrackSize.Fit };
				}
				else
				{
					rows = new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fit };
				}
				nshJ(rows);
			}
			else
			{
				nshJ(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fit });
				MelsaVan.Models.Grid.GridTrackSize[] columns;
				if (this.showEvents)
				{
					columns = new MelsaVan.Models.Grid.GridTrackSize[]
					{
						MelsaVan.Models.Grid.GridTrackSize.OneProportion,
						MelsaVan.Models.Grid.GridTrackSize.Fixed(130d, double.MinValue),
						MelsaVan.Models.Grid.GridTrackSize.OneProportion,
						MelsaVan.Models.Grid.GridTrackSize.Fixed(76d, double.MinValue)
					};
				}
				else
				{
					columns = new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion };
				}
				Oshq(columns);
			}
			CreateEditors();
			CreateConditionControls();
			// Action mode is applied right after the controls exist, so the left picker's read
			// values are narrowed.
			SetDialogMode(ExprDialogMode.Action);
			// A null list leaves the allowed set empty, which SetRightReadValues treats as "no
			// extra restriction".
			if (allowedReadValues != null)
			{
				this.allowedReadValues.AddRange(allowedReadValues.Distinct());
			}
		}

		/// <summary>
		/// The right picker, then the left one, as A's CreateControls and CreateLeftEditor make
		/// them. Placing the left picker first and the right one after it, on the box's one
		/// stacking axis, is a guess (A places them by its layout switches, not ported).
		/// </summary>
		private void CreateEditors()
		{
			rightEditor = new Quaratia.Windows.Widgets.StyleEditor.WidgetStyleComboBox(showExpressionOptions, !showPrimaryFunctions);
			rightEditor.Client = client;
			rightEditor.EditorContext = scope;
			rightEditor.WidgetPicker = expressionContext;
			rightEditor.ValueChanged += new EventHandler(RightEditor_ValueChanged);
			rightEditor.VariableAdded += new EventHandler(Editor_VariableAdded);
			leftEditor = new Quaratia.Windows.Widgets.StyleEditor.WidgetStyleComboBox(showExpressionOptions, true);
			leftEditor.Client = client;
			leftEditor.EditorContext = scope;
			leftEditor.Operations = new ReadValueOperation[]
			{
				ReadValueOperation.CheckState,
				ReadValueOperation.SelectedOption,
				ReadValueOperation.CheckDisabled,
				ReadValueOperation.ValueOfVariable,
				ReadValueOperation.WidgetText,
				ReadValueOperation.FocusedWidgetText,
				ReadValueOperation.ErrorState
			};
			leftEditor.ValueChanged += new EventHandler(LeftEditor_ValueChanged);
			leftEditor.VariableAdded += new EventHandler(Editor_VariableAdded);
			leftEditor.WidgetPicker = expressionContext;
			pnc.hno<int> axis = showExpressionOptions ? global::Quaratia.RP.Native.Grid.GridLayout.RowProperty : global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty;
			fnN.xn3.TsF3<int>(leftEditor, axis, 0);
			fnN.xn3.TsF3<int>(rightEditor, axis, 1);
			AddControls(new GnV.JnP[] { leftEditor, rightEditor });
		}

		private void LeftEditor_ValueChanged(object sender, EventArgs e)
		{
			UpdateOperators();
			UpdateRightEditor();
			OnValueChanged();
		}

		private void RightEditor_ValueChanged(object sender, EventArgs e)
		{
			UpdateRightValueMatch();
			OnValueChanged();
		}

		private void Editor_VariableAdded(object sender, EventArgs e)
		{
			(sender == leftEditor ? rightEditor : leftEditor).RefreshVariables();
			editorActivatedHandlers.Raise(this, e);
		}

		/// <summary>
		/// The widget picker both value pickers use (A's NgMe).
		/// </summary>
		public void SetExpressionContext(EGw.qGn context)
		{
			expressionContext = context;
			leftEditor.WidgetPicker = context;
			rightEditor.WidgetPicker = context;
		}

		/// <summary>
		/// A's HgMX: narrows the left picker's read values to the mode's and shows or hides the
		/// operator choice (A also swaps in its title label, not ported).
		/// </summary>
		public void SetDialogMode(ExprDialogMode value)
		{
			dialogMode = value;
			if (dialogMode == ExprDialogMode.Action)
			{
				leftEditor.Operations = new ReadValueOperation[]
				{
					ReadValueOperation.CheckState,
					ReadValueOperation.CheckDisabled,
					ReadValueOperation.SelectedOption,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.WidgetText,
					ReadValueOperation.FocusedWidgetText,
					ReadValueOperation.ErrorState
				};
				ShowActionLayout();
			}
			else if (dialogMode == ExprDialogMode.Condition)
			{
				leftEditor.Operations = new ReadValueOperation[]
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
				};
				ShowConditionLayout();
			}
		}

		/// <summary>
		/// A's hgM7: whether a built condition compares text without case (read by
		/// BuildCondition).
		/// </summary>
		public void SetIgnoreCase(bool value)
		{
			ignoreCase = value;
		}

		private void OnValueChanged()
		{
			valueChangedHandlers.Raise(this, EventArgs.Empty);
		}

		public void yhhi(EventHandler handler)
		{
			ValueChanged -= handler;
		}

		public void YhhE(EventHandler handler)
		{
			EditorActivated -= handler;
		}

		/// <summary>
		/// A condition in condition mode, a set-value call in action mode.
		/// </summary>
		public Expr Vhhv()
		{
			if (dialogMode == ExprDialogMode.Condition)
			{
				return BuildCondition();
			}
			if (dialogMode == ExprDialogMode.Action)
			{
				return BuildAction();
			}
			return null;
		}

		/// <summary>
		/// Action mode casts to FCall, so loading anything other than a function call throws
		/// InvalidCastException. A null is passed on, and LoadAction treats it as an empty action.
		/// </summary>
		public void lhhs(Expr expr)
		{
			if (dialogMode == ExprDialogMode.Action)
			{
				LoadAction((FCall)expr);
			}
			else if (dialogMode == ExprDialogMode.Condition)
			{
				LoadCondition(expr);
			}
		}

		public void ahtR(ReadValueOperation readValue, object value)
		{
			leftEditor.SetValue(readValue, value);
		}

		public void Ghtx(ReadValueOperation readValue, object value)
		{
			rightEditor.SetValue(readValue, value);
		}

		public void ihta()
		{
			leftEditor.RefreshVariables();
			rightEditor.RefreshVariables();
		}

		/// <summary>
		/// Options of a list changed: when the left value refers to that very list, the right
		/// picker gets its new options and the expression counts as changed.
		/// </summary>
		internal void VhtD(ListObject list)
		{
			CF6.oFZ path = (CF6.oFZ)leftEditor.Value;
			object widget = !path.q0JQ() ? (object)path.j0JW(null) : leftEditor.WidgetPicker.OhwH();
			ListObject current = widget as ListObject;
			// Other lists are ignored, so editing an unrelated list never changes this box's
			// choices.
			if ((object)current == null || current != list)
			{
				return;
			}
			rightEditor.UpdateOptions(current.Options);
			OnValueChanged();
		}

		/// <summary>
		/// Rethrows a failure to read a widget's text with the widget's type and description, the
		/// path, and the expression with the mode (A's ThrowWidgetTextError; the texts are the ids
		/// the readable VulcanExpressionDialog.ThrowWidgetTextException holds). Vhhv rebuilds the
		/// expression, so a failure in building it would replace the original error.
		/// </summary>
		private void ThrowWidgetTextError(Exception exception, YJv.oJ2 actual, CF6.oFZ path, YJv.oJ2 widget)
		{
			string message = string.Concat(wxDc.FxDB.bJku(88640), widget.ActualTypeName, wxDc.FxDB.bJku(88674), widget.K00w(), wxDc.FxDB.bJku(2700));
			if (actual != null)
			{
				message += string.Format(wxDc.FxDB.bJku(88684), path, actual.ActualTypeName, actual.K00w());
			}
			else
			{
				message += string.Format(wxDc.FxDB.bJku(88756), path);
			}
			if (Vhhv() != null)
			{
				message += string.Format(wxDc.FxDB.bJku(88788), Vhhv().TypeName, dialogMode);
			}
			throw new Exception(message, exception);
		}

		private string GetActionFunctionName(ReadValueOperation readValue, object value)
		{
			switch (readValue)
			{
			case ReadValueOperation.ValueOfVariable:
				return wxDc.FxDB.bJku(59776);
			case ReadValueOperation.WidgetText:
			{
				DiagramObjectPathLiteral pathLiteral = value as DiagramObjectPathLiteral;
				if (pathLiteral == null)
				{
					return wxDc.FxDB.bJku(1640);
				}
				object widget = ((CF6.oFZ)pathLiteral.LiteralValue).j0JW(null);
				// An unresolved path stands for the picker's own target.
				if (widget == null)
				{
					widget = leftEditor.WidgetPicker.OhwH();
				}
				// Text boxes and text areas use their own set-text function; any other widget, or
				// an operand that is not a path literal, uses the general one.
				if (widget is TextBox || widget is TextArea)
				{
					return wxDc.FxDB.bJku(1602);
				}
				return wxDc.FxDB.bJku(1640);
			}
			case ReadValueOperation.SelectedOption:
				return wxDc.FxDB.bJku(1564);
			case ReadValueOperation.CheckState:
				return wxDc.FxDB.bJku(1534);
			case ReadValueOperation.ErrorState:
				return wxDc.FxDB.bJku(59824);
			}
			if (readValue == ReadValueOperation.FocusedWidgetText)
			{
				return wxDc.FxDB.bJku(88846);
			}
			return string.Empty;
		}

		/// <summary>
		/// The inverse of GetActionFunctionName; both widget text function names map back to
		/// WidgetText. The argument must be a string or null, otherwise the cast throws.
		/// </summary>
		public static ReadValueOperation Tht8(object function)
		{
			string text = (string)function;
			if (text == wxDc.FxDB.bJku(1602) || text == wxDc.FxDB.bJku(1640))
			{
				return ReadValueOperation.WidgetText;
			}
			if (text == wxDc.FxDB.bJku(59776))
			{
				return ReadValueOperation.ValueOfVariable;
			}
			if (text == wxDc.FxDB.bJku(59824))
			{
				return ReadValueOperation.ErrorState;
			}
			if (text == wxDc.FxDB.bJku(1534))
			{
				return ReadValueOperation.CheckState;
			}
			if (text == wxDc.FxDB.bJku(1564))
			{
				return ReadValueOperation.SelectedOption;
			}
			if (text == wxDc.FxDB.bJku(88846))
			{
				return ReadValueOperation.FocusedWidgetText;
			}
			return ReadValueOperation.None;
		}

		private FCall BuildAction()
		{
			gzw.qzn parent = (gzw.qzn)scope;
			ReadValueOperation readValue = leftEditor.Operation;
			FCall call = new FCall(parent);
			LiteralExpr operand = null;
			if (leftEditor.Value == null)
			{
				operand = new NullLiteral(parent);
			}
			else
			{
				ReadValueOperation current = leftEditor.Operation;
				if (current == ReadValueOperation.ValueOfVariable)
				{
					GlobalVariableLiteral variable = new GlobalVariableLiteral(parent);
					variable.LiteralValue = (Guid)leftEditor.Value;
					operand = variable;
				}
				else if (current == ReadValueOperation.WidgetText)
				{
					operand = new DiagramObjectPathLiteral(parent, ChtU((CF6.oFZ)leftEditor.Value));
				}
				else if (current == ReadValueOperation.SelectedOption || current == ReadValueOperation.CheckState || current == ReadValueOperation.ErrorState || current == ReadValueOperation.CheckDisabled)
				{
					operand = new DiagramObjectPathLiteral(parent, (CF6.oFZ)leftEditor.Value);
				}
			}
			call.FunctionName = GetActionFunctionName(readValue, operand);
			call.AddArg(operand);
			Expr value = rightEditor.GetExpression();
			if (value != null)
			{
				call.AddArg(value);
			}
			if (call.FunctionName == wxDc.FxDB.bJku(1640))
			{
				// The general set-text call gets a final flag that is true unless the value is
				// rich text, so a plain value replaces the text without formatting.
				call.AddArg(new BooleanLiteral(call.Vmsi(), !(value is RichTextLiteral)));
			}
			return call;
		}

		private void UpdateRightValueMatch()
		{
			if (leftEditor.Operation != ReadValueOperation.WidgetText)
			{
				return;
			}
			CF6.oFZ path = (CF6.oFZ)leftEditor.Value;
			YJv.oJ2 widget = null;
			if (path != null)
			{
				widget = path.j0JW(null);
				// A path relative to the picker's target may not resolve by itself, so the
				// picker's target is used instead.
				if ((object)widget == null && path.q0JQ())
				{
					widget = leftEditor.PickerOwner as YJv.oJ2;
				}
			}
			if (widget == null || rightEditor.Value == null)
			{
				rightValueMatchesWidget = true;
				return;
			}
			IHasText hasText = (IHasText)widget;
			Y2a.I2u attributedText = rightEditor.Value as Y2a.I2u;
			if ((object)attributedText != null)
			{
				rightValueMatchesWidget = attributedText.IsEmpty() || attributedText == hasText.AttributedString;
				return;
			}
			string text = rightEditor.Value as string;
			rightValueMatchesWidget = string.IsNullOrEmpty(text) || text == hasText.Text;
		}

		private IEnumerable<DynamicPanelDiagramLiteral> GetPanelDiagramLiterals(CF6.oFZ path, DynamicPanel panel)
		{
			foreach (yYd.cYx panelDiagram in panel.PanelDiagrams)
			{
				yield return new DynamicPanelDiagramLiteral((gzw.qzn)scope, path, panelDiagram.EmsJ());
			}
		}

		private IEnumerable<ReadValueOperation> RightReadValues
		{
			get
			{
				return rightEditor.Operations;
			}
		}

		private void SetRightReadValues(IEnumerable<ReadValueOperation> validReadValues)
		{
			// With an allowed set from the constructor, the right choices are intersected with it.
			// An empty allowed set leaves them unchanged.
			rightEditor.Operations = !Wgh.zgc.IsEmpty((object)allowedReadValues) ? Wgh.zgc.Intersect<ReadValueOperation>(allowedReadValues, validReadValues) : validReadValues;
			if (leftEditor.Operation == ReadValueOperation.WidgetText || leftEditor.Operation == ReadValueOperation.FocusedWidgetText)
			{
				rightEditor.RenameTextLiteralOperation();
			}
		}

		/// <summary>
		/// Rebuilds the right picker's read values and default value from the left operand. The
		/// order matters: first clear the target, then set the choices, then the target, then the
		/// value, then enable.
		/// </summary>
		private void UpdateRightEditor()
		{
			rightEditor.TargetObject = null;
			// With no left value the right side is reset to None and disabled, so nothing can be
			// compared.
			if (leftEditor.Value == null || leftEditor.Value is NullLiteral)
			{
				rightEditor.SetValue(ReadValueOperation.None, null);
				rightEditor.SetActive(false);
				return;
			}
			object value = null;
			CF6.oFZ path;
			switch (leftEditor.Operation)
			{
			case ReadValueOperation.ValueOfVariable:
			case ReadValueOperation.FocusedWidgetText:
				SetRightReadValues(ValueReadValues);
				break;
			case ReadValueOperation.WidgetText:
			{
				path = (CF6.oFZ)leftEditor.Value;
				YJv.oJ2 widget = !path.q0JQ() ? path.j0JW(null) : leftEditor.WidgetPicker.OhwH() as YJv.oJ2;
				if (widget == null)
				{
					break;
				}
				try
				{
					IHasText hasText = (IHasText)widget;
					if (dialogMode == ExprDialogMode.Condition)
					{
						SetRightReadValues(ValueReadValues);
						// In condition mode the right side is always plain text, so the default
						// compares against the widget's current text.
						value = hasText.Text;
					}
					else if (hasText is PlainTextObject)
					{
						SetRightReadValues(ValueReadValues);
						value = hasText.Text;
					}
					else
					{
						// In an action, a rich text widget also offers a rich text literal, and the
						// default is a copy of its formatted text so edits don't change the widget.
						SetRightReadValues(RichValueReadValues);
						Y2a.I2u attributedText = hasText.AttributedString;
						value = ((object)attributedText == null) ? null : attributedText.Ov43();
					}
				}
				catch (Exception ex)
				{
					YJv.oJ2 actual = leftEditor.WidgetPicker.OhwH() as YJv.oJ2;
					ThrowWidgetTextError(ex, actual, path, widget);
				}
				// The value is cleared only when the user's right value differs from the widget
				// and the current right read value is still allowed. This keeps the user's text
				// instead of overwriting it with the widget's text.
				if (rightValueMatchesWidget)
				{
					break;
				}
				if (!RightReadValues.Contains(rightEditor.Operation))
				{
					break;
				}
				value = null;
				break;
			}
			case ReadValueOperation.SelectedOption:
			{
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[]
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
				path = (CF6.oFZ)leftEditor.Value;
				object widget = !path.q0JQ() ? (object)path.j0JW(null) : leftEditor.WidgetPicker.OhwH();
				ListObject listObject = (ListObject)widget;
				if ((object)listObject == null)
				{
					break;
				}
				rightEditor.Options = listObject.Options;
				// An empty option list defaults to an empty string, not null, so the value is
				// still applied below.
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
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[]
				{
					ReadValueOperation.BooleanLiteral,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.CheckState,
					ReadValueOperation.CheckDisabled
				}));
				break;
			case ReadValueOperation.ErrorState:
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[]
				{
					ReadValueOperation.BooleanLiteral,
					ReadValueOperation.ValueOfVariable,
					ReadValueOperation.ErrorState
				}));
				value = wxDc.FxDB.bJku(1678);
				break;
			case ReadValueOperation.LengthOfVariable:
			case ReadValueOperation.LengthOfObject:
				SetRightReadValues(TextReadValues);
				break;
			case ReadValueOperation.PanelState:
			{
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.PanelDiagramLiteral }));
				path = (CF6.oFZ)leftEditor.Value;
				DynamicPanel panel;
				if (path.q0JQ())
				{
					panel = leftEditor.WidgetPicker.OhwH() as DynamicPanel;
				}
				else
				{
					panel = (DynamicPanel)(object)path.j0JW(null);
				}
				if ((object)panel == null)
				{
					break;
				}
				// A relative path is copied before its widget is set to the panel, so the stored
				// path itself is not changed.
				CF6.oFZ panelPath = path;
				if (panelPath.q0JQ())
				{
					panelPath = (CF6.oFZ)panelPath.Copy();
					panelPath.SetWidgetId(panel.EmsJ());
				}
				rightEditor.PanelDiagrams = GetPanelDiagramLiterals(panelPath, panel);
				// The default is the first panel diagram, paired with the original path; a panel
				// without diagrams leaves the value null.
				foreach (yYd.cYx panelDiagram in panel.PanelDiagrams)
				{
					value = new ValueTypes.ValuePair<CF6.oFZ, Guid>(path, panelDiagram.EmsJ());
					break;
				}
				break;
			}
			case ReadValueOperation.WidgetVisibility:
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.BooleanLiteral }));
				break;
			case ReadValueOperation.WidgetRectangle:
			case ReadValueOperation.DragCursor:
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.WidgetRectangle }));
				break;
			case ReadValueOperation.TextLiteral:
				SetRightReadValues(TextReadValues);
				value = string.Empty;
				break;
			case ReadValueOperation.KeyPressed:
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.KeyPressCombo }));
				break;
			case ReadValueOperation.AdaptiveView:
				SetRightReadValues(new List<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.AdaptiveViewList }));
				break;
			}
			CF6.oFZ target = leftEditor.Value as CF6.oFZ;
			if ((object)target != null)
			{
				Gxd9.MxdE owner;
				if (!target.q0JQ())
				{
					owner = target.j0JW(null);
				}
				else
				{
					owner = rightEditor.PickerOwner as Gxd9.MxdE;
				}
				rightEditor.TargetObject = owner;
			}
			if (RightReadValues.Any())
			{
				// Option and panel diagram literals are always reset, because their choices depend
				// on the widget that just changed.
				bool keepCurrent = RightReadValues.Contains(rightEditor.Operation) && rightEditor.Operation != ReadValueOperation.PanelDiagramLiteral && rightEditor.Operation != ReadValueOperation.OptionLiteral;
				// A list option value forces a reset even when the current read value could be kept.
				if (!keepCurrent || value is Bxsc.sxsB)
				{
					ReadValueOperation readValue = Wgh.zgc.First<ReadValueOperation>(RightReadValues);
					Y2a.I2u attributedText = value as Y2a.I2u;
					if (attributedText != null)
					{
						attributedText = attributedText.Ov43();
					}
					object newValue;
					// A text literal can't hold formatting, so rich text is reduced to its plain
					// text.
					if (readValue == ReadValueOperation.TextLiteral && attributedText != null)
					{
						newValue = attributedText.Text;
					}
					else
					{
						newValue = value;
					}
					rightEditor.SetValue(readValue, newValue);
				}
				else if (value != null)
				{
					rightEditor.SetText(value);
				}
				else
				{
					UpdateRightValueMatch();
				}
			}
			rightEditor.SetActive(true);
		}

		private void LoadAction(FCall expr)
		{
			if (expr == null)
			{
				leftEditor.SetValue(ReadValueOperation.None, null);
				OnValueChanged();
				return;
			}
			ReadValueOperation readValue = Tht8(expr.FunctionName);
			object value = null;
			if (expr.ArgCount > 0)
			{
				if (readValue == ReadValueOperation.ValueOfVariable)
				{
					XmI.zm1 variable = (XmI.zm1)((GlobalVariableLiteral)expr.GetArg(0)).LiteralValue;
					if (variable != null)
					{
						value = variable.RCFt();
					}
				}
				else if (readValue == ReadValueOperation.WidgetText || readValue == ReadValueOperation.SelectedOption || readValue == ReadValueOperation.CheckState || readValue == ReadValueOperation.ErrorState || readValue == ReadValueOperation.CheckDisabled)
				{
					DiagramObjectPathLiteral pathLiteral = expr.GetArg(0) as DiagramObjectPathLiteral;
					if (pathLiteral != null)
					{
						value = Quaratia.DocumentModel.Interaction.IxExprAction.y1yV((CF6.oFZ)pathLiteral.LiteralValue);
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
			leftEditor.SetValue(readValue, value);
			// UpdateRightEditor may set a default right value; the stored right value is loaded
			// after it so it takes precedence.
			UpdateRightEditor();
			if (expr.ArgCount > 1)
			{
				rightEditor.SetExpression(expr.GetArg(1), leftEditor.Operation, ResolveWidget(value as CF6.oFZ));
			}
			OnValueChanged();
		}

		private YJv.oJ2 ResolveWidget(CF6.oFZ actualPath)
		{
			if (actualPath == null)
			{
				return null;
			}
			if (actualPath.q0JQ())
			{
				return leftEditor.WidgetPicker.OhwH() as YJv.oJ2;
			}
			return actualPath.j0JW(null);
		}

		/// <summary>
		/// The condition parts of A's CreateControls: the operator choice and the validation
		/// options (A's title label and add/delete buttons are not ported). The operator choice
		/// sits where A puts it; the validation options take the right picker's cell, since they
		/// replace it (A sets no cell for either, a guess).
		/// </summary>
		private void CreateConditionControls()
		{
			Qf6.QfZ tabs = new Qf6.QfZ();
			tabs.Cs1s(true);
			tabs.zskA(false);
			tabs.Bs3q(true);
			tabs.Ms3A(AllOperators);
			tabs.Fsku(0);
			tabs.Width = 150d;
			// Bottom padding when stacked in rows, right padding when placed in columns.
			tabs.Margin = showExpressionOptions ? new global::Quaratia.RectD(0d, 0d, 0d, 18d) : new global::Quaratia.RectD(0d, 0d, 18d, 0d);
			operatorTabs = tabs;
			operatorTabs.Ns1g(new EventHandler(OperatorTabs_SelectedChanged));
			fnN.xn3.TsF3<int>(operatorTabs, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 0);
			fnN.xn3.TsF3<int>(operatorTabs, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, showExpressionOptions ? 0 : 1);
			AddControl(operatorTabs, true);
			validationOptions = new ETa.xTu();
			validationOptions.ah0M(new EventHandler(ValidationOptions_Changed));
			pnc.hno<int> axis = showExpressionOptions ? global::Quaratia.RP.Native.Grid.GridLayout.RowProperty : global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty;
			fnN.xn3.TsF3<int>(validationOptions, axis, 1);
			AddControl(validationOptions, true);
			// The box starts in condition layout with the right picker shown; the constructor then
			// switches to action mode.
			ShowConditionLayout();
			ShowRightEditor();
		}

		/// <summary>
		/// Narrows the operators to the ones that make sense for the left read value. The choice is
		/// disabled while the left side has no value or a null literal.
		/// </summary>
		private void UpdateOperators()
		{
			if (leftEditor.Value == null || leftEditor.Value is NullLiteral)
			{
				operatorTabs.SetActive(false);
				return;
			}
			string[] operators = null;
			switch (leftEditor.Operation)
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
			// A left read value outside the switch keeps the current operators but still enables
			// the choice.
			if (operators != null && operators.Length != 0)
			{
				string selected = operatorTabs.Text;
				operatorTabs.Ms3A(operators);
				// The current operator is kept when the new list holds it, otherwise the first one
				// is chosen.
				string toSelect = operators.Contains(selected) ? selected : operators[0];
				operatorTabs.Fsku(operatorTabs.ls3X().ToList().IndexOf(toSelect));
			}
			operatorTabs.SetActive(true);
		}

		private void ShowConditionLayout()
		{
			// With events and primary functions both off, the operator choice is never swapped.
			if (!showEvents && !showPrimaryFunctions)
			{
				return;
			}
			if (operatorTabs.Parent == null)
			{
				AddControl(operatorTabs, true);
			}
		}

		private void ShowActionLayout()
		{
			if (!showEvents)
			{
				return;
			}
			if (operatorTabs.Parent != null)
			{
				RemoveControl(operatorTabs);
			}
		}

		private void OperatorTabs_SelectedChanged(object sender, EventArgs e)
		{
			OnValueChanged();
			// This can fire while the controls are set up, before both exist.
			if (validationOptions == null || rightEditor == null)
			{
				return;
			}
			// The two validation operators replace the right picker with the validation options.
			if (operatorTabs.Text == IxConstants.IS || operatorTabs.Text == IxConstants.NOT_IS)
			{
				ShowValidationOptions();
			}
			else
			{
				ShowRightEditor();
			}
		}

		private void ShowRightEditor()
		{
			if (validationOptions.Parent != null)
			{
				RemoveControl(validationOptions);
			}
			// The right choices are rebuilt only when the right picker is added back, so they follow
			// the current left operand.
			if (rightEditor.Parent == null)
			{
				AddControl(rightEditor, true);
				UpdateRightEditor();
			}
		}

		private void ShowValidationOptions()
		{
			if (rightEditor.Parent != null)
			{
				RemoveControl(rightEditor);
			}
			if (validationOptions.Parent != null)
			{
				return;
			}
			AddControl(validationOptions, true);
			UpdateRightEditor();
		}

		private void ValidationOptions_Changed(object sender, EventArgs e)
		{
			OnValueChanged();
		}

		/// <summary>
		/// The second validation operator (NOT_IS) picks the other function name of each rule.
		/// Ids: the readable VulcanExpressionDialog.ValidationFunctionName's, at the same sites.
		/// </summary>
		private string GetValidationFunctionName(bool isType)
		{
			switch (validationOptions.whTL())
			{
			case ValidationOperations.Numeric:
				return isType ? wxDc.FxDB.bJku(89074) : wxDc.FxDB.bJku(89042);
			case ValidationOperations.Alpha:
				return isType ? wxDc.FxDB.bJku(88918) : wxDc.FxDB.bJku(88890);
			case ValidationOperations.AlphaNumeric:
				return isType ? wxDc.FxDB.bJku(88994) : wxDc.FxDB.bJku(88952);
			case ValidationOperations.OneOf:
				return isType ? wxDc.FxDB.bJku(89140) : wxDc.FxDB.bJku(89112);
			default:
				return null;
			}
		}

		private string GetAreaFunctionName()
		{
			if (operatorTabs.Text == IxConstants.ENTERS)
			{
				return wxDc.FxDB.bJku(89174);
			}
			if (operatorTabs.Text == IxConstants.LEAVES)
			{
				return wxDc.FxDB.bJku(89198);
			}
			if (operatorTabs.Text == IxConstants.OVER)
			{
				return wxDc.FxDB.bJku(89220);
			}
			if (operatorTabs.Text == IxConstants.NOT_OVER)
			{
				return wxDc.FxDB.bJku(89236);
			}
			return null;
		}

		private string GetTextFunctionName()
		{
			if (operatorTabs.Text == IxConstants.CONTAINS)
			{
				return wxDc.FxDB.bJku(89294);
			}
			if (operatorTabs.Text == IxConstants.NOT_CONTAINS)
			{
				return wxDc.FxDB.bJku(89258);
			}
			return null;
		}

		private Expr BuildCondition()
		{
			gzw.qzn parent = (gzw.qzn)scope;
			string operation = operatorTabs.Text;
			Expr left = leftEditor.GetExpression();
			// With ignore case on, both sides are lower-cased before they are compared. Area tests
			// use the original left value.
			Expr comparedLeft = ignoreCase ? ExprFunctions.ToLowerCase(left) : left;
			if (operation == IxConstants.IS || operation == IxConstants.NOT_IS)
			{
				FCall validation = new FCall(parent, GetValidationFunctionName(operation == IxConstants.NOT_IS), new Expr[] { comparedLeft });
				if (validationOptions.whTL() == ValidationOperations.OneOf && validationOptions.Th0w() != null)
				{
					ArrayExpr items = new ArrayExpr(parent);
					// Each one-of entry becomes a string literal, lower-cased too when ignore case is
					// on, so it matches the lower-cased left side.
					items.Items = ((IEnumerable<string>)validationOptions.Th0w()).Select<string, StringLiteral>(CreateStringLiteral).Select<StringLiteral, Expr>(ApplyIgnoreCase);
					validation.AddArg(items);
				}
				return validation;
			}
			Expr right = rightEditor.GetExpression();
			// For the other operators, an incomplete side means no expression.
			if (left == null || right == null)
			{
				return null;
			}
			if (operation == IxConstants.ENTERS || operation == IxConstants.LEAVES || operation == IxConstants.OVER || operation == IxConstants.NOT_OVER)
			{
				return new FCall(parent, GetAreaFunctionName(), new Expr[] { left, right });
			}
			Expr comparedRight = ignoreCase ? ExprFunctions.ToLowerCase(right) : right;
			if (operation == IxConstants.CONTAINS || operation == IxConstants.NOT_CONTAINS)
			{
				return new FCall(parent, GetTextFunctionName(), new Expr[] { comparedLeft, comparedRight });
			}
			BinaryExpr binaryExpr = new BinaryExpr(parent);
			binaryExpr.Operation = IxConstants.DisplayStringToLogicalComparison(operation);
			binaryExpr.LeftExpr = comparedLeft;
			binaryExpr.RightExpr = comparedRight;
			return binaryExpr;
		}

		/// <summary>
		/// Ids: the readable VulcanExpressionDialog.SetLeftValueFromExpression's, at the same sites.
		/// </summary>
		private void LoadLeftOperand(Expr expr)
		{
			// The lower-case wrapper is removed first, so the tests below see the inner call or
			// literal.
			expr = ExprFunctions.WithoutToLowerCaseWrapper(expr);
			ReadValueOperation readValue = ReadValueOperation.None;
			object value = null;
			FCall call = expr as FCall;
			// A bare string literal becomes a text literal with its scope; anything that is neither
			// a call nor a string leaves the left picker unchanged.
			if ((object)call == null)
			{
				StringLiteral stringLiteral = expr as StringLiteral;
				if ((object)stringLiteral != null)
				{
					leftEditor.SetValue(ReadValueOperation.TextLiteral, stringLiteral.LiteralValue);
					leftEditor.Scope = stringLiteral.Scope;
				}
				return;
			}
			string functionName = call.FunctionName;
			if (functionName == wxDc.FxDB.bJku(1884))
			{
				readValue = ReadValueOperation.ValueOfVariable;
			}
			else if (functionName == wxDc.FxDB.bJku(1810))
			{
				readValue = ReadValueOperation.WidgetText;
			}
			else if (functionName == wxDc.FxDB.bJku(89354))
			{
				readValue = ReadValueOperation.FocusedWidgetText;
			}
			else if (functionName == wxDc.FxDB.bJku(1772))
			{
				readValue = ReadValueOperation.SelectedOption;
			}
			else if (functionName == wxDc.FxDB.bJku(1706))
			{
				readValue = ReadValueOperation.CheckState;
			}
			else if (functionName == wxDc.FxDB.bJku(1736))
			{
				readValue = ReadValueOperation.CheckDisabled;
			}
			else if (functionName == wxDc.FxDB.bJku(89324))
			{
				readValue = ReadValueOperation.ErrorState;
			}
			else if (functionName == wxDc.FxDB.bJku(88530))
			{
				readValue = ReadValueOperation.PanelState;
			}
			else if (functionName == wxDc.FxDB.bJku(89398))
			{
				readValue = ReadValueOperation.WidgetVisibility;
			}
			else if (functionName == wxDc.FxDB.bJku(88560))
			{
				readValue = ReadValueOperation.WidgetRectangle;
			}
			else if (functionName == wxDc.FxDB.bJku(89440))
			{
				readValue = ReadValueOperation.DragCursor;
			}
			else if (functionName == wxDc.FxDB.bJku(1932))
			{
				readValue = ReadValueOperation.LengthOfVariable;
			}
			else if (functionName == wxDc.FxDB.bJku(1840))
			{
				readValue = ReadValueOperation.LengthOfObject;
			}
			else if (functionName == wxDc.FxDB.bJku(89482))
			{
				readValue = ReadValueOperation.KeyPressed;
			}
			else if (functionName == wxDc.FxDB.bJku(89512))
			{
				readValue = ReadValueOperation.AdaptiveView;
			}
			// A variable argument wins over a path literal, because it is checked second. An
			// unknown function name still loads with read value None.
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
					value = ((XmI.zm1)variable.LiteralValue).RCFt();
				}
			}
			leftEditor.SetValue(readValue, value);
		}

		private void LoadCondition(Expr expr)
		{
			BinaryExpr binaryExpr = expr as BinaryExpr;
			if ((object)binaryExpr != null)
			{
				if (binaryExpr.LeftExpr != null)
				{
					LoadLeftOperand(binaryExpr.LeftExpr);
				}
				// The right picker is rebuilt for the loaded left side before the right value goes
				// in; otherwise the reset would overwrite it.
				UpdateRightEditor();
				if (binaryExpr.RightExpr != null)
				{
					rightEditor.SetExpression(binaryExpr.RightExpr, leftEditor.Operation, ResolveWidget(leftEditor.Value as CF6.oFZ));
				}
				operatorTabs.Text = IxConstants.ToDisplayString(binaryExpr.Operation);
				ShowRightEditor();
				return;
			}
			FCall call = expr as FCall;
			// Anything that is neither a binary expression nor a call selects the first operator
			// and leaves the pickers as they are.
			if ((object)call == null)
			{
				operatorTabs.Fsku(0);
				return;
			}
			string functionName = call.FunctionName;
			if (functionName == wxDc.FxDB.bJku(89236) || functionName == wxDc.FxDB.bJku(89220) || functionName == wxDc.FxDB.bJku(89198) || functionName == wxDc.FxDB.bJku(89174))
			{
				LoadAreaFunction(call);
				ShowRightEditor();
			}
			else if (functionName == wxDc.FxDB.bJku(89258) || functionName == wxDc.FxDB.bJku(89294))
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

		private void LoadTextFunction(FCall expr)
		{
			if (expr.ArgCount > 0)
			{
				LoadLeftOperand(expr.GetArg(0));
			}
			string functionName = expr.FunctionName;
			if (functionName == wxDc.FxDB.bJku(89294))
			{
				operatorTabs.Text = IxConstants.CONTAINS;
			}
			else if (functionName == wxDc.FxDB.bJku(89258))
			{
				operatorTabs.Text = IxConstants.NOT_CONTAINS;
			}
			if (expr.ArgCount > 1)
			{
				rightEditor.SetExpression(expr.GetArg(1), leftEditor.Operation, null);
			}
		}

		private void LoadAreaFunction(FCall expr)
		{
			if (expr.ArgCount > 0)
			{
				LoadLeftOperand(expr.GetArg(0));
			}
			string functionName = expr.FunctionName;
			if (functionName == wxDc.FxDB.bJku(89174))
			{
				operatorTabs.Text = IxConstants.ENTERS;
			}
			else if (functionName == wxDc.FxDB.bJku(89198))
			{
				operatorTabs.Text = IxConstants.LEAVES;
			}
			else if (functionName == wxDc.FxDB.bJku(89220))
			{
				operatorTabs.Text = IxConstants.OVER;
			}
			else if (functionName == wxDc.FxDB.bJku(89236))
			{
				operatorTabs.Text = IxConstants.NOT_OVER;
			}
			if (expr.ArgCount > 1)
			{
				rightEditor.SetExpression(expr.GetArg(1), leftEditor.Operation, null);
			}
		}

		private void LoadValidationFunction(FCall expr)
		{
			if (expr.ArgCount > 0)
			{
				LoadLeftOperand(expr.GetArg(0));
			}
			bool isType = false;
			string functionName = expr.FunctionName;
			if (functionName == wxDc.FxDB.bJku(89042) || functionName == wxDc.FxDB.bJku(89074))
			{
				validationOptions.fhTp(ValidationOperations.Numeric, null);
				if (expr.FunctionName == wxDc.FxDB.bJku(89074))
				{
					isType = true;
				}
			}
			else if (functionName == wxDc.FxDB.bJku(88890) || functionName == wxDc.FxDB.bJku(88918))
			{
				validationOptions.fhTp(ValidationOperations.Alpha, null);
				if (expr.FunctionName == wxDc.FxDB.bJku(88918))
				{
					isType = true;
				}
			}
			else if (functionName == wxDc.FxDB.bJku(88952) || functionName == wxDc.FxDB.bJku(88994))
			{
				validationOptions.fhTp(ValidationOperations.AlphaNumeric, null);
				if (expr.FunctionName == wxDc.FxDB.bJku(88994))
				{
					isType = true;
				}
			}
			else if (functionName == wxDc.FxDB.bJku(89112) || functionName == wxDc.FxDB.bJku(89140))
			{
				List<string> options = new List<string>();
				if (expr.ArgCount > 1)
				{
					// A second argument that is not an array throws InvalidCastException. Entries
					// that are not string literals are dropped.
					ArrayExpr items = (ArrayExpr)expr.GetArg(1);
					options.AddRange(items.Items.Select<Expr, string>(delegate(Expr item)
					{
						StringLiteral stringLiteral = ExprFunctions.WithoutToLowerCaseWrapper(item) as StringLiteral;
						if ((object)stringLiteral == null)
						{
							return null;
						}
						return stringLiteral.LiteralValue as string;
					}).Where(text => text != null));
				}
				validationOptions.fhTp(ValidationOperations.OneOf, options);
				if (expr.FunctionName == wxDc.FxDB.bJku(89140))
				{
					isType = true;
				}
			}
			// Picks the operator by its translated text, so the lookup depends on the choice
			// holding the same translated strings (-1 when it doesn't).
			operatorTabs.Fsku(operatorTabs.ls3X().ToList().IndexOf(hVv.VV2.DT1g(isType ? IxConstants.NOT_IS : IxConstants.IS)));
		}

		private StringLiteral CreateStringLiteral(string text)
		{
			return new StringLiteral((gzw.qzn)scope, text, (lFX.aFp)null, (UJo.BJY)null, (UJo.BJY)null);
		}

		private Expr ApplyIgnoreCase(StringLiteral literal)
		{
			if (ignoreCase)
			{
				return ExprFunctions.ToLowerCase(literal);
			}
			return literal;
		}

		internal static CF6.oFZ ChtU(object expr)
		{
			return (CF6.oFZ)expr;
		}
	}
}
