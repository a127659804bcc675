/*
 * Implements a date entry control that pairs an editable text box with a drop-down button that
 * opens a calendar popup. Text is read from the text box and mirrored into cachedText, and Value
 * parses that text, falling back to today. Pressing the button begins editing and builds a fresh
 * calendar seeded from the text; while the popup is visible, arrow, page and Home/End keys move
 * the calendar's date. Choosing or confirming a date, Enter or Escape hides the popup, and the
 * visibility handler writes the calendar's date back as a short date string. The control size
 * picks the font, height, button width and padding that drive the text layout.
 */
using System;
using Qw3;
using Quaratia.Constants;
using Quaratia.Platform;
using Ywq;
using nCs;
using K7T;
using N7s;
using hOX;
using WeakEvents;
using orKY;
using e7a;
using irxv;
using y7r;
using xrnm;
using P7V;
using wCT;
using k2w;
using PCO;
using P5x;
using B7o;
using DrxM;
using nWe;
using B5z;
using Lraj;
using fraD;

namespace gOz {
	public class yOl : kwG, FCv {
		private readonly Gwu textHost;
		private prxs textFrame;
		private dC7 calendar;
		private readonly ControlContext controlContext;
		/// <summary>
		/// Copy of the text, kept in step by the Text setter and TextBox_TextChanged; BeginEdit
		/// reloads the text box from it.
		/// </summary>
		private String cachedText;
		/// <summary>
		/// Set from the current control size in ApplyControlSize; OnResize gives the text host
		/// whatever width remains after it.
		/// </summary>
		private double buttonWidth;
		private double textTop;
		/// <summary>
		/// Measured height of a sample string plus one, recomputed whenever Font is assigned;
		/// LayoutTextBox uses it as the text frame height.
		/// </summary>
		private double textHeight;
		private readonly kwG contentPanel;
		private readonly kwG dropDownButton;
		private readonly TWr popup;
		private ControlSize controlSize;
		private readonly HCP textBox;
		private Boolean alternateStyle;
		/// <summary>
		/// Space below the text frame; uqXN can override it, but the next control size change
		/// replaces it.
		/// </summary>
		private double bottomPadding;
		private readonly WeakEvent<g5l> dropDownOpenedHandlers;

		public ControlContext UqXZ() {
			return controlContext;
		}

		public override String Text {
			get {
				// Reads the text box first so typing not yet copied is still seen; a null value
				// from either source comes back as an empty string.
				if (textBox != null)
				{
					String boxText;
					if (textBox.Text == null)
					{
						boxText = "";
					}
					else 
					{
						boxText = textBox.Text;
					}
					return boxText;
				}
				String storedText;
				if (cachedText == null)
				{
					storedText = "";
				}
				else 
				{
					storedText = cachedText;
				}
				return storedText;
			}

			set {
				// Writes both stores; if setting the box text raises TextBox_TextChanged, that
				// handler copies the same value back into cachedText.
				if (textBox != null)
				{
					textBox.Text = value;
				}
				cachedText = value;
			}

		}

		public t5b AttributedString {
			get {
				return t5b.oqeM(Text,null);
			}

			set {
				Text = value.Text;
			}

		}

		public DateTime Value {
			get {
				// Parses in the current culture, the same culture FormatDate writes in; empty or
				// unparsable text yields today's date instead of an exception.
				try {
					return DateTime.Parse(Text);
				}
				catch {
					return DateTime.Today;
				}
			}

			set {
				Text = FormatDate(value);
			}

		}

		public override DrKi Font {
			get {
				return base.Font;
			}

			set {
				base.Font = value;
				if (textBox != null)
				{
					textBox.Font = base.Font;
				}
				// Measures a fixed sample string with a wide 10000 limit in the effective font,
				// which is the platform default when Font is null, and keeps its height plus one
				// as the line height.
				String sample = xraI.qESJ(33154);
				DrKi measureFont;
				if (Font == null)
				{
					measureFont = O78.cq50().uqHr();
				}
				else 
				{
					measureFont = Font;
				}
				wrnp sampleSize = cYUn(sample,measureFont,10000.0,true);
				textHeight = sampleSize.Height + 1.0;
			}

		}

		public TWr YqXM() {
			return popup;
		}

		public ControlSize iqXH() {
			return controlSize;
		}

		public void GqXV(ControlSize a) {
			// Only a real change reapplies the font, height and metrics.
			if (controlSize != a)
			{
				controlSize = a;
				ApplyControlSize();
			}
		}

		private void ApplyControlSize() {
			// Each of the four sizes takes its font and height from the platform metrics, and both
			// uYL4 and Height receive that height. Any other size keeps the current font and
			// height but still updates the button width and padding.
			double height;
			if (controlSize == ControlSize.Regular)
			{
				Font = O78.cq50().uqHr();
				height = O78.cq50().tqHZ();
				uYL4(height);
				Height = height;
			}
			else if (controlSize == ControlSize.Small)
			{
				Font = O78.cq50().EqHg();
				height = O78.cq50().cqHW();
				uYL4(height);
				Height = height;
			}
			else if (controlSize == ControlSize.Mini)
			{
				Font = O78.cq50().EqHg();
				height = O78.cq50().GqHM();
				uYL4(height);
				Height = height;
			}
			else if (controlSize == ControlSize.RegularDoubleTall)
			{
				Font = O78.cq50().uqHr();
				height = O78.cq50().sqHo();
				uYL4(height);
				Height = height;
			}
			// Width and padding depend on the size just stored, so they are read after it changes
			// and before the text frame is laid out.
			buttonWidth = O78.cq50().tqMf(iqXH());
			bottomPadding = O78.cq50().SqMU(iqXH());
			LayoutTextBox();
		}

		public bool pqXp() {
			return alternateStyle;
		}

		public void bqXv(bool a) {
			alternateStyle = a;
		}

		/// <summary>
		/// Horizontal inset of the text frame, one metric when HFdY() is true and another
		/// otherwise; LayoutTextBox applies it on both sides.
		/// </summary>
		public double GqXB()
		{
			if (HFdY())
			{
				return TOf.Current.bqHC();
			}
			return TOf.Current.WqHN();
		}

		public void uqXN(double a) {
			bottomPadding = a;
		}

		public void rqXC(EventHandler<g5l> a) {
			dropDownOpenedHandlers.Add(a,true);
		}

		public void NqX8(EventHandler<g5l> a) {
			dropDownOpenedHandlers.Remove(a);
		}

		private void RaiseDropDownOpened(g5l a) {
			dropDownOpenedHandlers.Raise(this,a);
		}

		public yOl() {
			eraw.uYtZJ6();
			dropDownOpenedHandlers = new WeakEvent<g5l>();
			iYUt(true);
			yFVP(true);
			controlContext = ControlContext.Panel;
			textHost = new Gwu();
			contentPanel = new kwG();
			// buttonWidth is still zero here because ApplyControlSize runs at the end of the
			// constructor; OnResize later gives the button its real size.
			dropDownButton = new kwG
			                    {Size = new wrnp(buttonWidth, Height)
			                    };
			dropDownButton.MouseDown += new EventHandler<C7v>(DropDownButton_MouseDown);
			dropDownButton.jYoy(new EventHandler(DropDownButton_Changed));
			textBox = new HCP();
			textBox.iYQg(BorderStyle.None);
			textBox.SYKr(new EventHandler(TextBox_TextChanged));
			textHost.lYUx(textBox,true);
			contentPanel.lYUx(textHost,true);
			contentPanel.lYUx(dropDownButton,true);
			lYUx(contentPanel,true);
			popup = new TWr(false);
			popup.cYRs(this);
			YqXM().bYi1(new EventHandler(Popup_VisibilityChanged));
			textHost.MouseDown += new EventHandler<C7v>(TextHost_MouseDown);
			textHost.jYoy(new EventHandler(TextHost_Changed));
			controlSize = ControlSize.Regular;
			// Applied last so that the font, height and metrics act on children that already
			// exist.
			ApplyControlSize();
		}

		private void DropDownButton_Changed(object a, EventArgs b) {
			WYUT(false,false);
		}

		private void TextHost_Changed(object a, EventArgs b) {
			WYUT(false,false);
		}

		public void Select(long start, long length = 0L) {
			textBox.Select(start,length);
		}

		public void Replace(long start, long length, string text) {
			Select(start,length);
			textBox.uq8g(text);
		}

		private void TextHost_MouseDown(object a, C7v b) {
			if (yYLP()) {
				BeginEdit(b);
				b.fqSw(true);
			}
		}

		private void DropDownButton_MouseDown(object a, C7v b) {
			if (wFjP()) {
				// Passing null makes BeginEdit select the whole text before the popup opens.
				BeginEdit(null);
				ShowPopup();
				b.fqSw(true);
			}
		}

		/// <summary>
		/// Copies ReadOnly, Font and cachedText into the text box on each call, so the box picks up
		/// changes made while it was not being edited.
		/// </summary>
		private void BeginEdit(C7v a) {
			textBox.ReadOnly = ReadOnly;
			textBox.Font = Font;
			String editText;
			if (cachedText == null)
			{
				editText = "";
			}
			else 
			{
				editText = cachedText;
			}
			textBox.Text = editText;
			textBox.Focus();
			if (a == null)
			{
				textBox.SelectAll();
			}
			WYUT(false,false);
		}

		private void TextBox_TextChanged(object a, EventArgs b) {
			// Text reads the text box here, so cachedText follows each edit before the change is
			// passed on through cFNk.
			cachedText = Text;
			cFNk(EventArgs.Empty);
			WYUT(true,false);
		}

		public override kwG LFYZ() {
			return textBox.LFYZ();
		}

		public override void TakeFocus() {
			base.TakeFocus();
			textBox.SelectAll();
		}

		private void LayoutTextBox() {
			double height = textHeight;
			// Anchors the frame to the bottom. For example, host height 22, textHeight 15 and
			// bottomPadding 3 give textTop 4, and with the extra 2 the frame starts at y 6.
			textTop = textHost.Height -
			       height -
			       bottomPadding;
			textFrame.Location = new srxh(GqXB(),textTop + 2.0);
			// The width loses the inset on both sides; a 100 wide host with an inset of 3 gives
			// 94.
			textFrame.Size = new wrnp(textHost.Width - 2.0 * GqXB(),height);
		}

		protected internal override void YFvo(y7K a) {
			// Enter and Escape hide the popup in any state. The navigation keys act, and call
			// CqFz, only while the popup is visible, and the base handler runs after every key.
			AxKeys key = a.sqFb();
			switch (key)
			{
				case AxKeys.Enter:
					if (YqXM().Visible) {
						ClosePopup();
					}
					HidePopup();
					a.CqFz(true);
					break;
				case AxKeys.Escape:
					HidePopup();
					a.CqFz(true);
					break;
				case AxKeys.PageUp:
					if (YqXM().Visible) {
						PreviousMonth();
						a.CqFz(true);
					}
					break;
				case AxKeys.PageDown:
					if (YqXM().Visible) {
						NextMonth();
						a.CqFz(true);
					}
					break;
				case AxKeys.End:
					if (YqXM().Visible) {
						TqXx();
						a.CqFz(true);
					}
					break;
				case AxKeys.Home:
					if (YqXM().Visible) {
						JqXs();
						a.CqFz(true);
					}
					break;
				case AxKeys.Left:
					if (YqXM().Visible) {
						xqXA();
						a.CqFz(true);
					}
					break;
				case AxKeys.Up:
					if (YqXM().Visible) {
						PreviousWeek();
						a.CqFz(true);
					}
					break;
				case AxKeys.Right:
					if (YqXM().Visible) {
						lqX6();
						a.CqFz(true);
					}
					break;
				case AxKeys.Down:
					if (YqXM().Visible) {
						NextWeek();
						a.CqFz(true);
					}
					break;
				// This combined key value steps the calendar back one year; the combined value
				// below steps it forward one year.
				case AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Control:
					if (YqXM().Visible) {
						JqX9();
						a.CqFz(true);
					}
					break;
				case AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Control:
					if (YqXM().Visible) {
						QqXm();
						a.CqFz(true);
					}
					break;
			}
			base.YFvo(a);
		}

		private void ClosePopup() {
			HidePopup();
		}

		public string xqXA() {
			// Unlike PreviousWeek and NextWeek, the one-day moves do not check popup visibility
			// and rely on calendar being set.
			calendar.gFSB(calendar.gFSJ().AddDays(-1.0));
			return null;
		}

		private string PreviousWeek() {
			if (YqXM().Visible) {
				calendar.gFSB(calendar.gFSJ().AddDays(-7.0));
			}
			return null;
		}

		public string lqX6() {
			calendar.gFSB(calendar.gFSJ().AddDays(1.0));
			return null;
		}

		private string NextWeek() {
			if (YqXM().Visible) {
				calendar.gFSB(calendar.gFSJ().AddDays(7.0));
			}
			return null;
		}

		public string JqXs() {
			DateTime current = calendar.gFSJ();
			// Moves to the first of the month; on the 17th, AddDays(1 - 17) goes back 16 days.
			calendar.gFSB(current.AddDays(1 - current.Day));
			return null;
		}

		public string TqXx() {
			DateTime current = calendar.gFSJ();
			// Moves to the last day of the month; on 10 April, 30 - 10 gives 20 days forward to 30
			// April. DaysInMonth also covers February in leap years.
			calendar.gFSB(current.AddDays(DateTime.DaysInMonth(current.Year,current.Month) - current.Day));
			return null;
		}

		public string JqX9() {
			// AddYears keeps the day where it can; 29 February becomes 28 February in a non-leap
			// year.
			calendar.gFSB(calendar.gFSJ().AddYears(-1));
			return null;
		}

		private string PreviousMonth() {
			if (YqXM().Visible) {
				calendar.gFSB(calendar.gFSJ().AddMonths(-1));
			}
			return null;
		}

		private string NextMonth() {
			if (YqXM().Visible) {
				calendar.gFSB(calendar.gFSJ().AddMonths(1));
			}
			return null;
		}

		public string QqXm() {
			calendar.gFSB(calendar.gFSJ().AddYears(1));
			return null;
		}

		private void ShowPopup() {
			// Opens only when the popup is hidden and jYlD() allows it. The popup is placed at
			// offset (0, Height) and gets a new calendar on every opening.
			if (!YqXM().Visible && YqXM().jYlD()) {
				double popupTop = Height;
				YqXM().RYRn(new srxh(0.0,popupTop));
				YqXM().sYRu(null);
				YqXM().LYRm(CreatePopupContent());
				eYUW(YqXM());
				RaiseDropDownOpened(new g5l(null));
			}
		}

		private kwG CreatePopupContent() {
			// The calendar is seeded from Text, with the same fallback to today that Value uses.
			calendar = O78.jq5V().lF7e<dC7>(false,null,false);
			try {
				calendar.gFSB(DateTime.Parse(Text));
			} catch {
				calendar.gFSB(DateTime.Today);
			}
			T2W content = new T2W();
			content.UYuR(calendar);
			content.Size = calendar.IFSK();
			// HidePopup unhooks both events before it drops the calendar reference.
			calendar.EFS0(new EventHandler<L7y>(Calendar_DateChosen));
			calendar.BFST(new EventHandler<L7y>(Calendar_DateConfirmed));
			return content;
		}

		private void Calendar_DateConfirmed(object a, L7y b) {
			// Both calendar handlers store the picked date and then hide the popup; the popup's
			// visibility handler turns that date into Text.
			calendar.gFSB(b.End);
			HidePopup();
		}

		private void Calendar_DateChosen(object a, L7y b) {
			calendar.gFSB(b.End);
			HidePopup();
		}

		private void HidePopup() {
			// Visibility is cleared before calendar is set to null, so Popup_VisibilityChanged,
			// which reads calendar, still finds it if it runs during this assignment.
			YqXM().Visible = false;
			if (calendar != null) {
				calendar.KFSP(new EventHandler<L7y>(Calendar_DateChosen));
				calendar.DFSn(new EventHandler<L7y>(Calendar_DateConfirmed));
				calendar = null;
			}
		}

		private void Popup_VisibilityChanged(object a, EventArgs b) {
			if (!YqXM().Visible) {
				// Writes through Text so that both the text box and cachedText take the chosen
				// date.
				string dateText = FormatDate(calendar.gFSJ());
				Text = dateText;
			}
		}

		private string FormatDate(DateTime a) {
			// Short date string in the current culture, which Value and CreatePopupContent parse
			// back.
			return a.ToShortDateString();
		}

		protected override void OnResize(X7Z a) {
			// The content panel fills the control. For example, width 120 with buttonWidth 20
			// gives a 100 wide text host and puts the button at x 100.
			contentPanel.Size = new wrnp(Size.Width,Size.Height);
			textHost.Size = new wrnp(contentPanel.Size.Width -
			                     buttonWidth,contentPanel.Size.Height);
			LayoutTextBox();
			// Passes the text box the frame that LayoutTextBox just computed from the new host
			// size.
			textBox.BYLA(textFrame);
			dropDownButton.Size = new wrnp(buttonWidth,Size.Height);
			dropDownButton.X = textHost.Right;
			base.OnResize(a);
		}

		public override void OnPaint(v7P a) {
			// Flags are combined with OR, so a focused text box under the mouse paints as Focused
			// and MouseOver. The drawing itself is passed to O78.cq50().iqMv with the size,
			// context and alternate style.
			var renderState = ButtonRenderState.Normal;
			if (textBox.CYhI())
			{
				renderState = renderState | ButtonRenderState.Focused;
			}
			if (FYQh()) {
				renderState = renderState | ButtonRenderState.MouseOver;
			}
			if (!wFjP()) {
				renderState = renderState | ButtonRenderState.Disabled;
			}
			if (CYQZ()) {
				renderState = renderState | ButtonRenderState.Capture;
			}
			O78.cq50().iqMv(a.OqSN(),CYQ8(),renderState,iqXH(),UqXZ(),pqXp());
			base.OnPaint(a);
		}
	}
}
