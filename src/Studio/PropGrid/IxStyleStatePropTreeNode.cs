/*
 * Represents one IxStyleState as a header row in the prop grid, holding the widgets whose style
 * for that state it shows. Focus is kept in the context's FocusTracker under the node's object id,
 * and IsSelected reads it back. EnsureHasFocus changes that focus and then refreshes the
 * HeaderRow, which opens a StateStyleSession while the node is selected and disposes it otherwise.
 * The session's value and size events update the change marker and trigger relayout. GetStateStyle
 * prefers the live session's style and otherwise builds one from the widgets. DescribeStyle and
 * DescribeProp turn overridden props into a short space-separated text.
 */
using PointD = global::Quaratia.Geometry.Vector2D;
using Label = global::Quaratia.Platform.UI.Controls.Label;
namespace Studio.PropGrid
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Quaratia.Constants;
	using Quaratia.Platform;
	using Quaratia.Platform.ObjectPersistanceContext;
	using Actions;
	using Documents;
	using Focusing;
	using Interactions;
	using Quaratia.Localization;
	using Model;
	using PropGrids;
	using PropGridHost;
	using PropTreeControls;
	using PropTreeElements;
	using PropTrees;
	using StateStyles;
	using Styling;
	using Ui;
	using V0H;
	using SizeD = global::Geometry.Size2D;
	using PaintEventArgs = global::N7s.v7P;

	/// <summary>
	/// A header for parties of widget props that belong to an ixstate
	/// </summary>
	public partial class IxStyleStatePropTreeNode : PropTreeNode<PropGridContext>
	{
		/// <summary>
		/// Maps seven states to localized names; the constructor and HeaderRow index it directly,
		/// so a state missing here throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<IxStyleState, string> StateDisplayName = new Dictionary<IxStyleState, string>()
		{
			{IxStyleState.MouseOver, Strings.Get("70F216CB29D90DEF225B95997E9864ED")},
			{IxStyleState.MouseDown, Strings.Get("A373A49BB698C5E6A816F3528BF17ACE")},
			{IxStyleState.Selected, Strings.Get("302232FC2E95CF3D30E4C7F745DF6043")},
			{IxStyleState.Disabled, Strings.Get("24308356C4A5AD979DF5E738E30EB343")},
			{IxStyleState.Focused, Strings.Get("7441BE9812F0ADA6BA8AD14F203375C3")},
			{IxStyleState.Hint, Strings.Get("83C91DF0747C5BDC46FCD8CDEB0EC6DA")},
			{IxStyleState.Error, Strings.Get("787EF2CDF570110AFEE8B2BE3A7C6203")}
		};

		public readonly IxStyleState State;

		/// <summary>
		/// Key under which focus is tracked, so IsSelected depends on it staying fixed for the
		/// node's life.
		/// </summary>
		private readonly Guid _objectId;
		public override Guid GetObjectId() => _objectId;

		public PropGridPanel Grid => (PropGridPanel)Owner;

		public PropGridContext PropContext => (PropGridContext)Context;

		public override FocusTracker Focus => PropContext.Focus;

		public override bool IsSelected => Focus.IsFocused(GetObjectId());

		private HeaderRow Header => (HeaderRow)Element;

		/// <summary>
		/// Fixed height used for an unselected node that has no live element, and as the
		/// HeaderRow's default height.
		/// </summary>
		protected double RowHeight => 26d;

		public List<Widget> Widgets { get; set; }

		public override int Indent => 1;

		/// <summary>
		/// Widgets is a new list from ToList, so later changes to the passed sequence do not reach
		/// this node; a null sequence throws ArgumentNullException.
		/// </summary>
		public IxStyleStatePropTreeNode(IxStyleState state, IEnumerable<Widget> widgets, Guid objectId)
		{
			_objectId = objectId;
			State = state;
			Text = StateDisplayName[state];
			Widgets = widgets.ToList();
		}

		/// <summary>
		/// Builds a HeaderRow lazily, or again after the old one was disposed; an existing row is
		/// re-laid out so its height matches its current content.
		/// </summary>
		public override PropElement GetElement()
		{
			if (Element == null || Element.IsDisposed)
			{
				SetElement(new HeaderRow(this));
			}
			else
			{
				Element.UpdateLayout();
			}

			return Element;
		}

		public (List<Widget> widgets, IxStyleState state) GetWidgetNState() => (Widgets, State);

		/// <summary>
		/// A live element's height wins. An unselected node reports 26 without creating an element;
		/// a selected one forces creation, because its height depends on the session content.
		/// </summary>
		public override double GetHeight()
		{
			if (Element != null && !Element.IsDisposed)
			{
				return Element.Height;
			}

			if (!IsSelected)
			{
				return RowHeight;
			}

			GetElement();
			return Element.Height;
		}

		/// <summary>
		/// Does nothing when focus already matches. When gaining focus, pending edits end first.
		/// Focus must change before RefreshValue, which reads IsSelected to create or drop the
		/// session; the relayout then picks up the new height.
		/// </summary>
		public override void EnsureHasFocus(bool focus, bool valueOnly = false)
		{
			if (focus == IsSelected)
			{
				return;
			}

			if (focus)
			{
				PropContext.EndEdit(true);
			}

			PropContext.Focus.FocusObject(GetObjectId(), focus, valueOnly);

			if (Element != null && !Element.IsDisposed)
			{
				Element.RefreshValue();
				Element.Focus();
				Element.Host.Invalidate();
			}

			Context.Relayout(false);
		}

		public override void OpenInteractionEditor()
		{
			// The action receives the widget list and this node as the targets of the edit.
			IxStyleEditArgs args = PropContext.CreateIxStyleEditArgs(Widgets, new[] { this });
			((IxStyleEditAction)Context.Client.Actions.TriggerIxStyleEdit.Info).Execute(args, true);
		}

		/// <summary>
		/// Clears focus and disposes the session through the EditSession setter, but unlike
		/// EnsureHasFocus it does not refresh the element or relayout.
		/// </summary>
		public void UnfocusChildren()
		{
			PropContext.Focus.FocusObject(GetObjectId(), false, false);

			if (Element != null && !Element.IsDisposed)
			{
				((HeaderRow)Element).EditSession = null;
			}
		}

		/// <summary>
		/// While a session exists, null means it holds no changes. Otherwise the style comes from
		/// Widgets, or from the editor's selection when Widgets is null, and null means the state
		/// has no style.
		/// </summary>
		public WidgetStyle GetStateStyle()
		{
			if (Header != null && !Header.IsDisposed && Header.EditSession != null)
			{
				if (Header.EditSession.Changes.IsEmpty)
				{
					return null;
				}

				return Header.EditSession.Style.ToStyle("791BBBBC208A61F44EE2C2D1196A5358");
			}

			var widgets = Widgets ?? Context.Client.Editor.Selection.ToList();

			if (StateStyleLookup.IsEmpty(widgets, State))
			{
				return null;
			}

			return StateStyleBuilder.Build(widgets, State);
		}

		/// <summary>
		/// Does nothing when editing is not allowed or there is no live header. A visible session
		/// edits in place; otherwise a new state style edit starts for these widgets.
		/// </summary>
		public override void EditIxStyleProps()
		{
			if (!Context.CanEdit || Header == null || Header.IsDisposed)
			{
				return;
			}

			if (Header.IsValueVisible && Header.EditSession != null)
			{
				Header.EditSession.Editor.BeginEdit();
			}
			else
			{
				StateStyleEditing.Begin(Context.Client.Editor, State, Widgets);
			}
		}

		/// <summary>
		/// Renders a line in the prop grid which indicates the state which is overridden with the data below
		/// </summary>
		public partial class HeaderRow : PropValueRow<PropGridContext>
		{
			private readonly Label _stateLabel;
			private readonly ChangeMarker _changeMarker;
			private StateStyleSession _editSession;
			private readonly Dictionary<IxStyleState, string> _stateNames;
			/// <summary>
			/// Last session height seen, so relayout runs only on real size changes; 0 while there
			/// is no session.
			/// </summary>
			private double _lastHeight;

			private IxStyleStatePropTreeNode StateNode => (IxStyleStatePropTreeNode)Node;

			private IxStyleState State => StateNode.State;

			private IEnumerable<Widget> Widgets => StateNode.Widgets;

			public HeaderRow(PropTreeItem node) : base(node)
			{
				_stateNames = new Dictionary<IxStyleState, string>()
				{
					{IxStyleState.Disabled, Strings.Get("E96F689A53B23427092A8F0C68B12FE2")},
					{IxStyleState.Hint, Strings.Get("C17E46015CC93C17891C1AD32F38FCAB")},
					{IxStyleState.Selected, Strings.Get("EDC93BE580EFBD61C5CB02317869781C")},
				};

				SetText(StateDisplayName[State]);

				// The 14x13 icon sits at (13, 4), left of the text label, which UpdateLayout
				// places at x 35.
				Control icon = new Control();
				icon.Size = new SizeD(14d, 13d);
				icon.SetMinimumSize(new SizeD(14d, 13d));
				IconControl = icon;
				IconControl.Paint += IconOnPaint;
				IconControl.MouseDown += OnChildMouseDown;
				IconControl.Location = new PointD(13d, 4d);
				AddControl(IconControl, true);

				Label label = new Label("", Services.Current.Theme.DefaultFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				label.VerticalAlignment = AxStringAlignment.Far;
				label.Visible = false;
				// The state label and change marker start hidden; both route mouse downs to
				// OnLabelMouseDown.
				_stateLabel = label;
				_stateLabel.MouseDown += OnLabelMouseDown;

				ChangeMarker marker = new ChangeMarker();
				marker.Size = new SizeD(20d, 10d);
				marker.SetMinimumSize(new SizeD(20d, 10d));
				marker.Visible = false;
				_changeMarker = marker;
				_changeMarker.MouseDown += OnLabelMouseDown;

				AddControls(new Control[] { _stateLabel, _changeMarker });
				InitializeLayout();
				// The value area stays hidden until the row is selected; UpdateLayout runs last so
				// the height is measured with every control added.
				ValueControl.Visible = false;
				UpdateLayout();
			}

			private void IconOnPaint(object sender, PaintEventArgs e)
			{
				e.OqSN().YFQM(Icons.ix_style, new PointD(0d, 0d));
			}

			/// <summary>
			/// Clicking the label or marker of an unselected row focuses the node and marks the
			/// event handled. On a selected row the event passes on.
			/// </summary>
			private void OnLabelMouseDown(object sender, MouseEventArgs e)
			{
				if (!Context.CanEdit)
				{
					return;
				}

				if (!IsSelected)
				{
					StateNode.EnsureHasFocus(true, false);
					e.SetHandled(true);
				}
			}

			public StateStyleSession EditSession
			{
				get => _editSession;
				// Replacing the session unsubscribes and disposes the previous one first, so
				// assigning null is how a session is torn down.
				set
				{
					if (_editSession != null)
					{
						Unsubscribe();
						_editSession.Dispose();
					}

					_editSession = value;

					if (_editSession != null)
					{
						Subscribe();
					}
				}
			}

			protected override double DefaultHeight => StateNode.RowHeight;

			/// <summary>
			/// When selected, each call creates a fresh session, which disposes the previous one
			/// through the setter, records its height, shows it as content and loads the current
			/// node. When not selected, the content and recorded height are cleared.
			/// </summary>
			public override void RefreshValue()
			{
				if (IsSelected)
				{
					EditSession = new StateStyleSession(Client.Editor, State, Widgets);
					_lastHeight = EditSession.Height;
					SetContent(EditSession, IsExpanded, 0d);
					EditSession.Load(Node.Current);
					return;
				}

				EditSession = null;
				SetContent(null, false, 0d);
				_lastHeight = 0d;
			}

			public override void Dispose()
			{
				// Clearing the session first detaches its handlers and the context's
				// CurrentChanged handler before the base disposal.
				EditSession = null;
				_stateLabel.MouseDown -= OnLabelMouseDown;
				_changeMarker.MouseDown -= OnLabelMouseDown;
				base.Dispose();
			}

			public override void OnClick(PointD location)
			{
				SelectAt(location);
			}

			protected override void PaintBackground(DrawingSurface surface, RowPaintInfo info, NodeFilter<ITreeNode<PropGridContext>> isHighlighted)
			{
				// A highlighted row paints with every flag set; otherwise the hot flag follows the
				// owner node.
				if (isHighlighted.Invoke(OwnerNode))
				{
					PaintRow(surface, info, Bounds, true, true, true, true);
					return;
				}

				PaintRow(surface, info, Bounds, false, OwnerNode.IsHot, true, true);
			}

			public sealed override void UpdateLayout()
			{
				// Width never goes negative, and the text label keeps at least 50 wide. Height is
				// measured only after the controls are arranged and the value control placed.
				Width = Math.Max(StateNode.Context.Width, 0d);
				TextLabel.X = 35d;
				TextLabel.Y = 5d;
				TextLabel.Width = Math.Max(TextLabel.Width, 50d);
				TextLabel.Height = TextLabel.TextRectangle.Height;
				ArrangeControls();

				if (IsValueVisible)
				{
					PlaceValueControl();
				}

				Height = MeasureHeight();
				UpdateChangeMarker();
				base.UpdateLayout();
			}

			public WidgetStyle GetStateStyle()
			{
				if (EditSession != null)
				{
					if (EditSession.Changes.IsEmpty)
					{
						return null;
					}

					return EditSession.Style.ToStyle("791BBBBC208A61F44EE2C2D1196A5358");
				}

				// Same rules as the node's GetStateStyle, except that the fallback sequence is
				// copied with ToList.
				var widgets = (Widgets ?? Client.Editor.Selection).ToList();

				if (StateStyleLookup.IsEmpty(widgets, State))
				{
					return null;
				}

				return StateStyleBuilder.Build(widgets, State);
			}

			/// <summary>
			/// Called only from the EditSession setter with a non-null session; Unsubscribe removes
			/// the same three handlers.
			/// </summary>
			public void Subscribe()
			{
				EditSession.ValueChanged += OnSessionValueChanged;
				EditSession.SizeChanged += OnSessionSizeChanged;
				Node.Context.CurrentChanged += OnCurrentChanged;
			}

			/// <summary>
			/// Reloads the session when the context's current object changes, but only while this
			/// row is selected.
			/// </summary>
			private void OnCurrentChanged(object sender, EventArgs e)
			{
				if (IsSelected && EditSession != null)
				{
					EditSession.Load(Node.Current);
				}
			}

			public void Unsubscribe()
			{
				EditSession.ValueChanged -= OnSessionValueChanged;
				Node.Context.CurrentChanged -= OnCurrentChanged;
				EditSession.SizeChanged -= OnSessionSizeChanged;
			}

			private void OnSessionValueChanged(object sender, ValueChangedEventArgs<bool> e)
			{
				UpdateChangeMarker();
			}

			/// <summary>
			/// Relayout only on a real change: 120 to 150 relays out, 150 to 150 does not.
			/// </summary>
			private void OnSessionSizeChanged(object sender, EventArgs e)
			{
				if (_lastHeight != EditSession.Height)
				{
					_lastHeight = EditSession.Height;
					Node.Context.Relayout(false);
				}
			}

			/// <summary>
			/// The LayoutChanged subscription is mirrored in OnHostDetached so a detached host no
			/// longer calls this row.
			/// </summary>
			protected override void OnHostAttached(EventArgs e)
			{
				if (Host != null)
				{
					Host.LayoutChanged += OnHostLayoutChanged;
				}

				base.OnHostAttached(e);
			}

			protected override void OnHostDetached(EventArgs e)
			{
				if (Host != null)
				{
					Host.LayoutChanged -= OnHostLayoutChanged;
				}

				base.OnHostDetached(e);
			}

			/// <summary>
			/// Returns an empty string for null. Overridden font weight, stretch or style all
			/// collapse into one typeface description, added at the first such prop. Each other
			/// text is followed by a space, so the result keeps a trailing space. With no text at
			/// all, a localized fallback is returned. Example: overridden weight, style and a fill
			/// give the typeface once, then the hex color.
			/// </summary>
			private static string DescribeStyle(object style, object context)
			{
				if (style == null)
				{
					return "";
				}

				string description = "";
				bool fontAdded = false;

				foreach (StyleProp prop in ((PropContainer)style).Props)
				{
					if (prop.Overridden
						&& (prop.Name == PName.FONT_WEIGHT || prop.Name == PName.FONT_STRETCH || prop.Name == PName.FONT_STYLE))
					{
						if (!fontAdded)
						{
							description = string.Concat(description, Services.Information.DescribeTypeface(((WidgetStyle)style).Typeface), " ");
							fontAdded = true;
						}

						continue;
					}

					string text = DescribeProp(prop, context);
					if (!string.IsNullOrEmpty(text))
					{
						description = string.Concat(description, text, " ");
					}
				}

				if (string.IsNullOrEmpty(description))
				{
					return Strings.Get("5C34D8B3E0F39CF468C55250A9D444A0");
				}

				return description;
			}

			/// <summary>
			/// Returns null for a prop that is not overridden. True bools and enabled toggles give
			/// the lowercased name; false or disabled ones wrap that name in a localized format.
			/// </summary>
			internal static string DescribeProp(object prop, object context)
			{
				if (!((StyleProp)prop).Overridden)
				{
					return null;
				}

				PName name = ((StyleProp)prop).Name;

				if (prop is StyleProp<bool> boolProp)
				{
					if (boolProp.Value)
					{
						return name.ToString().ToLower();
					}

					return Strings.Format("896E558557838B713E0C84A8C0ADCDA4", name.ToString().ToLower());
				}

				if (prop is ToggleProp toggleProp)
				{
					if (!toggleProp.IsEnabled)
					{
						return Strings.Format("896E558557838B713E0C84A8C0ADCDA4", name.ToString().ToLower());
					}

					return name.ToString().ToLower();
				}

				if (prop is StyleProp<Fill> fillProp)
				{
					return fillProp.Value.Color.ToHex();
				}

				if (prop is StyleProp<double> numberProp)
				{
					// Percent values are rounded to two decimals, then scaled: 0.254 becomes 0.25
					// and then 25.
					if (PropKinds.IsPercent(name))
					{
						return Convert.ToString(Math.Round(numberProp.Value, 2, MidpointRounding.AwayFromZero) * 100d);
					}

					if (PropKinds.IsLength(name))
					{
						// Length and base style cases need the context to be a DocumentContext;
						// other numbers are rounded, so 3.14159 gives 3.14.
						return Units.FormatLength(numberProp, ((DocumentContext)context).DocumentBaseDpi);
					}

					return Convert.ToString(Math.Round(numberProp.Value, 2, MidpointRounding.AwayFromZero));
				}

				// Only BASE_STYLE resolves its Guid to a style name; other Guid props fall through
				// to the final ToString.
				if (prop is StyleProp<Guid> guidProp && name == PName.BASE_STYLE)
				{
					WidgetStyle style = ((DocumentContext)context).Document.StyleSheet.FindStyle(guidProp.Value, true);
					if (style != null)
					{
						return style.Name;
					}

					return Strings.Get("4FB49A70EE88CAEDDDF6BABA671343D7");
				}

				// The label is chosen by prop name, with a third label for any other shadow, then
				// followed by the shadow's own description.
				if (prop is StyleProp<Shadow> shadowProp)
				{
					string label;
					if (name == PName.OUTER_SHADOW)
					{
						label = Strings.Get("EA4A7555A2D34B3A4F15556291DD13F3");
					}
					else if (name == PName.TEXT_SHADOW)
					{
						label = Strings.Get("882DBD84C60A960480356BEFEEEF6A68");
					}
					else
					{
						label = Strings.Get("47E273CE70697C1F2D8A6971C5313A3B");
					}

					return string.Concat(label, " ", shadowProp.Value.Describe());
				}

				if (prop is StyleProp<BorderSides>)
				{
					return Strings.Get("A4D39F48F65BAC907F8F44FF55AD9693");
				}

				return ((StyleProp)prop).GetValue().ToString();
			}
		}
	}
}
