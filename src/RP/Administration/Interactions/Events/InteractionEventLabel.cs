/*
 * Represents one interaction event as a row in a pulldown list and renders it with a title, a case
 * link button and a disclosure toggle. The outer class answers questions about state and size by
 * asking InteractionsPane() and its EventModel(), keyed by EventIndex(). The nested renderer reads
 * those answers in LayoutChildren to place its children, size the row and decide whether the
 * adorner shows. The constructor attaches to the pulldown before assigning IxEvent, so the
 * setter's IsPlaceholder call, which reads InteractionsPane(), runs after attachment.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Localization;
using RP.UI.Bindings;
using RP.UI.State;
using RP.UI.Views;
using RP.UI.Views.Layout;
using System;
using System.Collections.Generic;
using System.Linq;
using V0H;
using AxRect = global::Geometry.Rect;
using ClickEventArgs = global::C20.a2t;
using AxFont = global::orKY.DrKi;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxPen = global::Rendering.Stroke;
using Theme = global::Quaratia.RP.Core.Theme;

namespace RP.Administration.Interactions.Events {
	public class InteractionEventLabel : BindableListItem<IInteractionNode> {
		private IxEvent ixEvent;
		private EventCaseModel EventModel() {
			return InteractionsPane().EventModel();
		}
		public IxEvent IxEvent {
			get {
				return ixEvent;
			}
			// Every assignment also refreshes Text, using the translated placeholder string for a
			// placeholder pane or else the event's type description.
			set {
				ixEvent = value;
				Text = (IsPlaceholder() ? Localizer.Translate(StringTable.Get(63336)) : ixEvent.EventTypeDescription);
			}
		}
		public bool IsPlaceholder() {
			return InteractionsPane().IsPlaceholder();
		}
		public InteractionEventLabel(IxEvent interactionEvent, BindablePulldown pulldown) {
			SetSelectable(false);
			AttachTo(pulldown);
			IxEvent = interactionEvent;
		}
		/// <summary>
		/// Returns true when TryGetCases fails or yields a null or empty sequence; LayoutChildren
		/// uses this to choose the case button's caption.
		/// </summary>
		private bool HasNoCases() {
			IEnumerable<IxCase> cases;
			if (TryGetCases(out cases)) {
				return cases.IsNullOrEmpty();
			}
			return true;
		}
		public override string AutomationName() {
			return ".Administration.Interactions.Events.Label";
		}
		public override void Rename(string name) {
			base.Rename(name);
		}
		internal override bool ShowsToggle() {
			return !IsPlaceholder();
		}
		/// <summary>
		/// Compares by reference, so only this exact instance counts as primary, and never when
		/// nothing is selected.
		/// </summary>
		public override bool IsPrimarySelection() {
			if (SelectionModel().SelectedCount() > 0)
			{
				return ReferenceEquals(SelectionModel().PrimaryItem(), this);
			}
			return false;
		}
		/// <summary>
		/// Only the first selected event is compared; a missing model, a null selection list or an
		/// empty selection all give false.
		/// </summary>
		public override bool MatchesSelectedEventType() {
			IxEvent selectedEvent = null;
			EventCaseModel model = EventModel();
			if (model != null)
			{
				IEnumerable<IxEvent> selectedEvents = model.SelectedEvents();
				if (selectedEvents != null)
				{
					selectedEvent = selectedEvents.FirstOrDefault();
				}
			}
			if (selectedEvent != null)
			{
				return selectedEvent.EventType == ixEvent.EventType;
			}
			return false;
		}
		public override int LeftInset() {
			return 0;
		}
		public override int TextIndent() {
			return 16;
		}
		public override int TextTop() {
			return HeaderHeight() + 4;
		}
		/// <summary>
		/// The adorner appears only on an expandable, collapsed row whose event has cases.
		/// </summary>
		public override bool ShowsAdorner() {
			if (IsExpandable()) {
				if (EventModel().HasCases(EventIndex()))
				{
					return !IsExpanded();
				}
				return false;
			}
			return false;
		}
		public override int AdornerHeight() {
			if (ShowsAdorner())
			{
				return CaseAdorner.DefaultHeight;
			}
			return 0;
		}
		/// <summary>
		/// Example with a zero footer: not expandable gives 24, expandable and collapsed without
		/// adorner gives 22, collapsed with adorner gives 23, expanded with cases gives 24 and
		/// expanded without cases gives 23.
		/// </summary>
		public override double PreferredHeight() {
			if (!IsExpandable())
			{
				return 23 + FooterHeight() + 1;
			}
			int height = 23;
			if (!IsExpanded() && !ShowsAdorner())
			{
				height--;
			}
			height += FooterHeight();
			if (IsExpanded() && EventModel().HasCases(EventIndex()))
			{
				height++;
			}
			return height;
		}
		public override AxFont Font => global::hOX.TOf.Current.uqHr();

		public override AbstractLabelRenderer CreateRenderer() {
			return new LabelRenderer(this);
		}

		public bool TryGetCases(out IEnumerable<IxCase> cases) {
			return EventModel().TryGetCases(EventIndex(), out cases);
		}

		public bool HasCases() {
			return EventModel().HasCases(EventIndex());
		}

		public class LabelRenderer : ListItemRenderer<IInteractionNode> {
			public readonly TextLabel TitleLabel;
			public readonly LinkButton CaseButton;
			private readonly DisclosureIndicator toggleIndicator;

			private InteractionEventLabel Label() {
				return (InteractionEventLabel)Item();
			}

			public LabelRenderer(ListItem item) : base(item) {
				TextLabel titleLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				titleLabel.Trimming = AxStringTrimming.EllipsisCharacter;
				// The title shows the item's text uppercased as it stands when the renderer is
				// built.
				titleLabel.AttributedString = AttributedText.Create(item.Text.ToUpper(), IsEnabled());
				TitleLabel = titleLabel;
				CaseButton = CreateLinkButton(Localizer.Translate(StringTable.Get(206728)));
				CaseButton.AddClickHandler(new EventHandler<ClickEventArgs>(OnCaseButtonClick));
				toggleIndicator = new DisclosureIndicator(this);
				AddChildren(new Element[] { TitleLabel, CaseButton, toggleIndicator });
			}

			/// <summary>
			/// The toggle hit area counts only while LayoutChildren has made the indicator visible.
			/// </summary>
			protected override bool HitTestToggle(AxPoint point) {
				if (toggleIndicator.Visible)
				{
					AxRect bounds = toggleIndicator.Bounds();
					return bounds.Contains(point);
				}
				return false;
			}

			/// <summary>
			/// Makes the item current and expands it if needed. If cases are found, the first one
			/// is selected. Otherwise the out value decides: a null or empty result, or any case
			/// with a condition, adds a new case for this event, and anything else clears the
			/// selection.
			/// </summary>
			private void OnCaseButtonClick(object sender, ClickEventArgs e) {
				if (!Item().Current)
				{
					Owner().Select(Item());
				}
				if (!IsSelected())
				{
					Owner().Expand(Label(), false, true, true);
				}
				IEnumerable<IxCase> cases;
				if (Label().TryGetCases(out cases))
				{
					Label().InteractionsPane().SelectCase(cases.First(), false);
					return;
				}
				if (cases.IsNullOrEmpty() || cases.Any(c => c.Condition != null))
				{
					Label().InteractionsPane().AddCase(Label().ixEvent);
					return;
				}
				Label().InteractionsPane().ClearSelection();
			}

			public override void OnMouseEnter() {
				base.OnMouseEnter();
				// The button shows only while the pointer is over an enabled, selected row, and
				// OnMouseLeave hides it again.
				CaseButton.Visible = IsEnabled() && IsSelected();
			}

			protected override void OnMouseLeave() {
				base.OnMouseLeave();
				CaseButton.Visible = false;
			}

			public override void OnPaint(AxPaintArgs args) {
				if (Item().IsDragging())
				{
					return;
				}
				if (Item().IsHidden())
				{
					return;
				}
				base.OnPaint(args);
			}

			/// <summary>
			/// With the indent of 16 the title starts at x 21. The toggle is 20 by 20 at the left
			/// edge, 2 below the header.
			/// </summary>
			public sealed override void LayoutChildren() {
				Width = Owner().Width;
				TitleLabel.X = Label().TextIndent() + 5;
				TitleLabel.Y = Label().TextTop();
				int toggleSize = 0;
				if (Label().ShowsToggle())
				{
					toggleIndicator.Visible = true;
					toggleSize = 20;
					toggleIndicator.SetBounds(new AxRect(0d, OwnerItem().HeaderHeight() + 2, toggleSize, toggleSize));
				}
				else
				{
					toggleIndicator.Visible = false;
				}
				string caseButtonText = Label().HasNoCases() ? StringTable.Get(206728) : StringTable.Get(206756);
				CaseButton.Text = Localizer.Translate(caseButtonText);
				// The button is right-aligned by subtracting its width and the right margin from
				// the owner width, read after its caption has been set.
				CaseButton.Location = new AxPoint(Owner().Width - CaseButton.Width - Label().RightMargin(), CenterVertically(CaseButton.Height));
				SetAdornerVisible(Label().ShowsAdorner());
				// The footer is pinned to the bottom only after Height has been taken from
				// PreferredHeight.
				Height = Label().PreferredHeight();
				if (!HasFooter())
				{
					return;
				}
				Footer.Y = Height - Footer.Height;
				Footer.Width = Owner().Width;
			}

			public override Adorner CreateAdorner() {
				return new CaseAdorner(Label());
			}

			/// <summary>
			/// Content covers the full width from below the header down to the bottom margin.
			/// </summary>
			public override AxRect ContentBounds() {
				return new AxRect(0d, Label().HeaderHeight(), Width, Height - Label().BottomMargin() - Label().HeaderHeight());
			}

			/// <summary>
			/// When selected, draws a one-pixel separator line at x 4, from 15 below the row's top
			/// down to its bottom.
			/// </summary>
			public override void DrawOverlay(DrawingContext context) {
				if (!IsSelected())
				{
					return;
				}
				ContentBounds();
				AxPen pen = new AxPen(Theme.Palette().SeparatorColor(), 1d, AxDashStyle.Solid);
				AxPoint start = new AxPoint(4d, Bounds().Y + 15d);
				AxPoint end = new AxPoint(4d, Bounds().Bottom);
				context.DrawLine(pen, start, end);
			}

			protected override void DrawSelectionBorder(DrawingContext context, AxPen pen, ItemList<BindableListItem<IInteractionNode>> items) {
				// The bottom edge is left out only when the row is selected and its event has no
				// cases; bounds are shifted by Location into the owner's coordinates.
				bool drawBottom = IsSelected() ? Label().HasCases() : true;
				AxRect bounds = ContentBounds() + Location;
				DrawBorder(context, pen, bounds, true, drawBottom, true, true);
			}
		}
	}
}
