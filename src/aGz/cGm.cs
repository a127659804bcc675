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
	/// members build C's callers use. The constructor and the condition mode are not ported yet.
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

		/// <summary>
		/// A's constructor (build C's callers so far only hold a built box; yii.niy builds one in
		/// condition mode). Ported: the grid tracks, the two value pickers and action mode.
		/// Not ported yet: the operator tabs, the title label, the validation options and the
		/// add/delete buttons (A's CreateControls and CreateButtons), so the box has no operator
		/// choice and condition mode builds no condition (Vhhv returns null there).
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
		/// A's HgMX: narrows the left picker's read values to the mode's. A also swaps the title
		/// label and the operator tabs here; those are not ported.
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
			}
		}

		/// <summary>
		/// A's hgM7: whether a built condition compares text without case (read by A's
		/// BuildCondition, not ported yet).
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
		/// Only action mode is ported; A builds a condition in condition mode.
		/// </summary>
		public Expr Vhhv()
		{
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
			case ReadValueOperation.TextLiteral:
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
					value = new oP8.sPq<CF6.oFZ, Guid>(path, panelDiagram.EmsJ());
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
			case ReadValueOperation.FocusedWidgetText:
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

		internal static CF6.oFZ ChtU(object expr)
		{
			return (CF6.oFZ)expr;
		}
	}
}
