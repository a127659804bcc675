/*
 * A collapsible widget panel that shows a header button when collapsed and, when expanded, a
 * content control with a link button and a done button beneath it. InitializeBasetype builds the
 * header and InitializeButtons builds the link button, done button and hover tab. Both must run
 * before SetContent, layout, hit testing or mouse handling, because those use the fields without
 * null checks. SetContent swaps the content, sets which buttons are visible and lays them out.
 * Done and the hover tab commit the widget context object, the link button cancels it, and
 * QueryHeight gives the height the host should allot.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Localization;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Shared.Model2.Entities;
using Quaratia.Shared.Model2.Geometry.Rendering;
using Quaratia.Shared.Model2.Geometry.Rendering.IR;
using UI.Forms.Main.Tabs.WindowlessControls;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using ClickEventArgs = global::C20.a2t;
using AxFont = global::orKY.DrKi;
using AxGraphics = global::lrbk.FrbA;
using PaintEventArgs = global::N7s.v7P;

namespace UI.Forms.Main.Tabs.WidgetContexts
{
	public abstract class WidgetContext<T> : WidgetContextContainer<T> where T : WidgetContextHost
	{
		private WindowlessButton headerButton;
		protected Qw3.kwG titleControl;
		private Qw3.kwG content;
		protected WindowlessTextButton doneButton;
		protected Qw3.kwG doneTab;
		protected WindowlessTextButton linkButton;
		/// <summary>
		/// Lower bound used in place of the content's own height when sizing the content area; set
		/// only through SetContent.
		/// </summary>
		private double minimumContentHeight;

		protected WidgetContext(ActionsProvider a) : base(a)
		{
		}
		
		#region Window Properties

		protected abstract double TitleBarOffsetY { get; }

		public abstract void RebuildContent();

		protected WidgetContextObject<T> WidgetContextObject { get { return (WidgetContextObject<T>)ContextObject; } }

		protected Client Client { get { return ActionsProvider.StateMachine.Client; } }

		public static AxFont HeaderFont
		{
			get { return UIHelper.Current.HeaderFont; }
		}

		public bool ShouldShow
		{
			get { return WidgetContextObject.ShouldShow(); }
		}

		public override bool Expanded 
		{ 
			get { return WidgetContextObject.Expanded; } 
		}

		protected WindowlessButton HeaderButton { get { return headerButton; } set { headerButton = value; } }

		protected Qw3.kwG Content
		{
			get { return content; }
			// The previous control is removed before the new one is added, so at most one content
			// control is attached. Assigning the same control again removes it and then adds it
			// back.
			set
			{
				if (content != null)
					RemoveControl(content);
				content = value;
				if (content != null)
					AddControl(content, true);
			}
		}

		public bool HasContent
		{
			get { return Content != null; }
		}

		public double MinimumContentHeight
		{
			get { return minimumContentHeight; }
			private set { minimumContentHeight = value; }
		}

		protected double ContentAreaHeight
		{
			get
			{
				if (!HasContent)
					return 0;
				// Adds a 50-pixel band for the link and done buttons plus 10 pixels of padding.
				// Example: content 120 high with minimum 200 gives 200 + 50 + 10 = 260; with no
				// content the area is 0.
				return MathEx.Max(Content.Height, MinimumContentHeight) + 50 + 10;
			}
		}
		#endregion

		public void RefreshContent()
		{
			// Rebuilds only when content presence disagrees with the expanded state, for example
			// expanded but with no content yet, or collapsed while content is still attached.
			if (HasContent != Expanded)
			{
				RebuildContent();
			}
		}

		protected void dismissRequested(object sendingControl, EventArgs eventArgs)
		{
			// Does nothing when there is no active container or ActionsProvider.Current is set.
			// Otherwise escape is forwarded only if this context is the active container or lies
			// inside it.
			if (Host.GetActiveContainer() == null)
				return;
			if (ActionsProvider.Current)
				return;
			if (Host.GetActiveContainer() == this || Host.GetActiveContainer().ContainsControl(this))
			{
				ActionsProvider.StateMachine.EscapePressed(ActionsProvider);
			}
		}
		
		public virtual bool OnContextMenu(Point point)
		{
			return true;
		}

		protected void InitializeBasetype(string subtitle = "")
		{
			WindowlessButton button = new WindowlessButton(subtitle, HeaderFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
			button.SetName(ProtectedStrings.Get(62776));
			HeaderButton = button;
			HeaderButton.AddStateChangedHandler(new EventHandler(headerButtonStateChanged));
			HeaderButton.MouseDown += new EventHandler<MouseEventArgs>(headerButtonMouseDown);
			AddControl(HeaderButton, true);
		}

		protected void headerButtonMouseDown(object sender, MouseEventArgs e)
		{
			if (Document.IsEditable())
			{
				// Only a collapsed context in an editable document reacts. Unless the context
				// object passes the mouse through, the event is marked handled so the press is not
				// also processed further.
				if (!Expanded)
				{
					WidgetContextObject.SetExpanded(true, false);
					((WidgetContextHost)Parent).SelectContext(WidgetContextObject);
					if (!WidgetContextObject.PassesMouseThrough())
					{
						e.Handled = true;
					}
				}
			}
		}

		private void headerButtonStateChanged(object sender, EventArgs e)
		{
			// The header is drawn hot only while collapsed (no content), enabled and under the
			// mouse.
			HeaderButton.SetHot(!HasContent && HeaderButton.IsEnabled() && IsMouseOver());
			HeaderButton.Invalidate(false, false);
		}

		public override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
		}

		protected override bool HitTest(Point point)
		{
			RectD bounds = HeaderButton.GetBoundingBox();
			if (bounds.Contains(point))
				return true;
			// The header is tested first. The done tab counts only while visible, and the title
			// control only when present and visible.
			if (doneTab.Visible)
			{
				bounds = doneTab.xYLk();
				if (bounds.Contains(point))
					return true;
			}
			if (titleControl != null && titleControl.Visible)
			{
				bounds = titleControl.xYLk();
				return bounds.Contains(point);
			}
			return false;
		}

		internal override void MouseDownReceived(Point point)
		{
			base.MouseDownReceived(point);
			// While expanded, a press that arrives with the hover tab showing acts as a click on
			// the done button, which commits.
			if (Expanded && doneTab.Visible)
			{
				doneButton.PerformClick();
			}
		}

		private void doneButtonClicked(object sender, ClickEventArgs e)
		{
			WidgetContextObject.Commit();
		}

		public virtual void linkButtonClicked(object sender, ClickEventArgs e)
		{
			WidgetContextObject.Cancel();
		}

		protected override void OnResize(ResizeEventArgs e)
		{
			base.OnResize(e);
		}

		protected void LayoutContent()
		{
			// Example with Width 300: content is 268 wide at x 16, and the 74-wide done button is
			// right-aligned at x 210. Both buttons sit in the 50-pixel band below the content,
			// their bottoms 14 and 12 pixels above its end. The 46-wide tab is centred at x 127
			// and rests on the title-bar line.
			Content.Width = Width - 32;
			Content.Location = new Point(16, TitleBarOffsetY + 10);
			linkButton.X = 16;
			linkButton.Y = Content.Bottom + 50 - linkButton.Height - 14;
			doneButton.X = Content.Right - doneButton.Width;
			doneButton.Y = Content.Bottom + 50 - doneButton.Height - 12;
			doneTab.Location = new Point(MathEx.Round(Width / 2 - doneTab.Width / 2), TitleBarOffsetY - doneTab.Height);
		}

		public override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (HasContent)
			{
				// A one-pixel separator at TitleBarOffsetY, drawn only when content exists.
				e.OqSN().dF52(new DrawingPen(UIHelper.Settings.SeparatorColor, 1.0), new Point(0, TitleBarOffsetY), new Point(Width, TitleBarOffsetY));
			}
			// The 2-pixel accent border for a highlighted context takes precedence over the
			// 1-pixel separator border drawn when merely expanded.
			if (WidgetContextObject.IsHighlighted())
			{
				e.OqSN().rF5z(new DrawingPen(UIHelper.Settings.PrimaryUiAccentColor, 2.0), new RectD(0, ContextObject.TopMargin, Width, Height - ContextObject.BottomMargin));
			}
			else if (WidgetContextObject.Expanded)
			{
				e.OqSN().rF5z(new DrawingPen(UIHelper.Settings.SeparatorColor, 1.0), new RectD(0, ContextObject.TopMargin, Width, Height - ContextObject.BottomMargin));
			}
		}

		protected void InitializeButtons()
		{
			linkButton = new WindowlessTextButton("", ControlSize.Mini, false, true, ControlContext.Panel);
			linkButton.Link = true;
			linkButton.SetUnderline(true);

			doneButton = new WindowlessTextButton();
			doneButton.SetDefault(false);
			doneButton.SetCustomDraw(CustomDrawType.OK);
			doneButton.Width = 74;

			doneTab = new Qw3.kwG();
			doneTab.Size = new SizeD(46, 17);

			AddControls(new Qw3.kwG[] { linkButton, doneButton, doneTab });
			// All three start hidden and are shown only by SetContent and mouse movement.
			doneTab.Visible = doneButton.Visible = linkButton.Visible = false;

			doneTab.SYhT(new EventHandler<PaintEventArgs>(doneTabPaint));
			linkButton.AddClickHandler(new EventHandler<ClickEventArgs>(linkButtonClicked));
			doneButton.AddClickHandler(new EventHandler<ClickEventArgs>(doneButtonClicked));
		}

		public void SetContent(Qw3.kwG control, bool alternateLabels = false, double minimumHeight = 0)
		{
			// The minimum is stored before the content changes, so any height query that follows
			// the swap already uses it.
			MinimumContentHeight = minimumHeight;
			Content = control;
			// Clearing the content hides the tab and both buttons and skips layout.
			if (control == null)
			{
				doneTab.Visible = doneButton.Visible = linkButton.Visible = false;
				return;
			}
			// The tab stays hidden until the pointer enters the title bar; alternateLabels picks
			// the second pair of button captions.
			doneTab.Visible = false;
			doneButton.Visible = linkButton.Visible = true;
			doneButton.Text = alternateLabels ? Localizer.Translate(ProtectedStrings.Get(92014)) : Localizer.Translate(ProtectedStrings.Get(92002));
			linkButton.Text = alternateLabels ? Localizer.Translate(ProtectedStrings.Get(67902)) : Localizer.Translate(ProtectedStrings.Get(36654));
			LayoutContent();
		}

		private void doneTabPaint(object sender, PaintEventArgs e)
		{
			AxGraphics graphics = e.OqSN();
			RectD bounds = doneTab.CYQ8();
			graphics.kFQ9(new SolidDrawingBrush(UIHelper.Settings.PrimaryUiAccentColor), ShapeBuilder.RoundedRectangle(bounds, 3, new CornerRadii(0), BoxModel.BorderBox, Position.TopLeft));

			DrawingPen pen = new DrawingPen(AxColor.White, 1.5);
			// A 6 by 3 box starting 6 pixels in, centred vertically. Two lines from its top centre
			// to both bottom corners form the chevron, and the caption is drawn to its right.
			RectD chevron = new RectD(bounds.X + 6, bounds.CenterY - 1, 6, 3);
			graphics.dF52(pen, MathEx.Round(chevron.CenterX), chevron.Y, chevron.Left, chevron.Bottom);
			graphics.dF52(pen, MathEx.Round(chevron.CenterX), chevron.Y, chevron.Right, chevron.Bottom);

			string text = Localizer.Translate(ProtectedStrings.Get(92002));
			AxColor textColor = UIHelper.Settings.TextColor;
			graphics.FFQe(text, AxFonts.Small, textColor.mnQn(), bounds + new RectD(12, 0, -12, 0), TextFormats.CenterCenter());
		}

		public bool HitTestButtons(Point point)
		{
			RectD bounds;
			// The link button is tested only while visible; a hidden done button ends the test
			// with false.
			if (linkButton.Visible)
			{
				bounds = linkButton.GetBoundingBox();
				if (bounds.Contains(point))
					return true;
			}
			if (!doneButton.Visible)
				return false;
			bounds = doneButton.GetBoundingBox();
			return bounds.Contains(point);
		}

		protected bool IsInTitleBar(double y)
		{
			// Written as a negated comparison so a zero, negative or NaN offset means the context
			// has no title bar.
			if (!(TitleBarOffsetY > 0))
				return false;
			return y < TitleBarOffsetY;
		}

		public double QueryHeight()
		{
			// Example: title offset 30, content area 260, bottom margin 8 gives 298.
			return TitleBarOffsetY + ContentAreaHeight + WidgetContextObject.BottomMargin;
		}

		public override IEnumerable<Qw3.kwG> FocusOrder
		{
			get
			{
				// Collapsed contexts offer only the header for focus; expanded ones cycle through
				// content, link, then done.
				if (!HasContent)
				{
					return new Qw3.kwG[] { HeaderButton };
				}
				return new Qw3.kwG[] { Content, linkButton, doneButton };
			}
		}

		internal override void MouseMoveReceived(Point point)
		{
			base.MouseMoveReceived(point);
			if (HasContent)
			{
				// The tab follows the pointer, shown only while it is over the title bar of a
				// context that has content.
				doneTab.Visible = IsInTitleBar(point.Y);
			}
		}

		internal override void MouseLeaveReceived()
		{
			base.MouseLeaveReceived();
			// Hidden on leave because MouseMoveReceived stops updating it once the pointer is
			// outside.
			doneTab.Visible = false;
		}
    }
}
