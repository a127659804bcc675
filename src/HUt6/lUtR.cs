/*
 * Implements a date entry control: an editable text box and a drop-down button sit inside a
 * container that is added as this control's child. The date is stored as text. Text reads the text
 * box, and Value parses that text. Pressing the button shows a popup holding a new calendar seeded
 * from the current text. While the popup is visible, keys move the calendar's date, and hiding the
 * popup formats that date back into Text. The control size sets the font, height, button width and
 * bottom padding, which the text layout uses on resize.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using System;

namespace HUt6
{
    /// <summary>
    /// Date picker control with a drop-down calendar.
    /// </summary>
    public class lUtR : XOFN.YOFg, EUQn.kUQv
    {
        /// <summary>
        /// Holds the text box; OnResize gives it the control width minus the button width.
        /// </summary>
        private readonly YOL6.TOLR textHost;
        /// <summary>
        /// Computed by LayoutText and applied to the text box in OnResize.
        /// </summary>
        private global::Geometry.Rect textBounds;
        /// <summary>
        /// Created each time the popup is shown and set to null by ClosePopup, so it is null when
        /// no popup content exists.
        /// </summary>
        private lUam.JUad calendar;
        private readonly ControlContext controlContext;
        /// <summary>
        /// Copy of the text kept next to the text box; BeginEdit reloads the box from it, and
        /// OnTextBoxCommitted refreshes it.
        /// </summary>
        private string storedText;
        /// <summary>
        /// Set from the control size in ApplyControlSize.
        /// </summary>
        private double buttonWidth;
        private double textTop;
        /// <summary>
        /// Measured height of a sample string in the current font, plus one; set by the Font
        /// setter.
        /// </summary>
        private double lineHeight;
        private readonly XOFN.YOFg container;
        private readonly XOFN.YOFg dropDownButton;
        private readonly JU8a.Popup popup;
        private ControlSize controlSize;
        private readonly KUQl.PUQK textBox;
        private bool highlighted;
        /// <summary>
        /// Gap below the text line, taken from the control size or set directly through xUdo.
        /// </summary>
        private double bottomPadding;
        /// <summary>
        /// Raised by ShowPopup after the popup is added; handlers are added through qUdf and
        /// removed through dUdv.
        /// </summary>
        private readonly lIy9.WeakEvent<B148.r144> dropDownOpening;

        /// <summary>
        /// The context is fixed to Panel in the constructor and never reassigned.
        /// </summary>
        public ControlContext WUdT()
        {
            return this.controlContext;
        }
        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        public override string Text
        {
            get
            {
                // storedText is used only when no text box exists, and a null result becomes an
                // empty string, so this getter never returns null.
                return ((this.textBox == null) ? this.storedText : this.textBox.Text) ?? "";
            }
            set
            {
                if (this.textBox != null)
                {
                    this.textBox.Text = value;
                }
                // Both copies are written, so storedText and the text box hold the same value
                // until the user edits.
                this.storedText = value;
            }
        }

        /// <summary>
        /// Gets or sets the text in an <see cref="c17M.P17A" /> object that supports rich text rendering and advanced formatting attributes.
        /// </summary>
        public c17M.P17A AttributedString
        {
            get
            {
                // Only plain text round-trips here: the getter wraps Text, and the setter copies
                // just value.Text.
                return c17M.P17A.g17T(this.Text, null);
            }
            set
            {
                this.Text = value.Text;
            }
        }

        /// <summary>
        /// Gets or sets the date that is contained in this datepicker.
        /// </summary>
        public DateTime Value
        {
            get
            {
                DateTime result;
                // DateTime.Parse uses the current culture; any text it rejects makes Value return
                // today's date instead of throwing.
                try
                {
                    result = DateTime.Parse(this.Text);
                }
                catch
                {
                    result = DateTime.Today;
                }
                return result;
            }
            set
            {
                // Stores the short date form, so the time of day is dropped; reading Value later
                // parses that string back.
                this.Text = this.FormatDate(value);
            }
        }

        /// <summary>
        /// Gets or sets the font of the text in the textbox.
        /// </summary>
        public override FontServices.FontSpec Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                if (this.textBox != null)
                {
                    this.textBox.Font = base.Font;
                }
                // Measures the sample string with a 10000 width limit, using the regular default
                // font when Font is null; the result feeds LayoutText.
                this.lineHeight = XOFN.YOFg.bOFb("Tp", this.Font ?? B12G.C123.v128().iUY9(), 10000.0, true).Height + 1.0;
            }
        }
        public JU8a.Popup fUdB()
        {
            return this.popup;
        }
        public ControlSize OUd3()
        {
            return this.controlSize;
        }
        /// <summary>
        /// Returns early when the size is unchanged, so fonts and layout are not reapplied.
        /// </summary>
        public void TUdG(ControlSize value)
        {
            if (this.controlSize == value)
            {
                return;
            }
            this.controlSize = value;
            this.ApplyControlSize();
        }
        /// <summary>
        /// Small and Mini share one font, and Regular and RegularDoubleTall share another; each of
        /// the four sizes has its own height. An unlisted value leaves font and height alone but
        /// still recomputes button width, padding and layout.
        /// </summary>
        private void ApplyControlSize()
        {
            switch (this.controlSize)
            {
                case ControlSize.Regular:
                    this.Font = B12G.C123.v128().iUY9();
                    break;
                case ControlSize.Small:
                    this.Font = B12G.C123.v128().TUYB();
                    break;
                case ControlSize.Mini:
                    this.Font = B12G.C123.v128().TUYB();
                    break;
                case ControlSize.RegularDoubleTall:
                    this.Font = B12G.C123.v128().iUY9();
                    break;
            }
            double? height = null;
            switch (this.controlSize)
            {
                case ControlSize.Regular:
                    height = B12G.C123.v128().QUY2();
                    break;
                case ControlSize.RegularDoubleTall:
                    height = B12G.C123.v128().cUY5();
                    break;
                case ControlSize.Small:
                    height = B12G.C123.v128().JUYz();
                    break;
                case ControlSize.Mini:
                    height = B12G.C123.v128().BU3r();
                    break;
            }
            // height stays null only for sizes missing from the switch above.
            if (height.HasValue)
            {
                this.EO9n(height.Value);
                this.Height = height.Value;
            }
            this.buttonWidth = B12G.C123.v128().zUi4(this.OUd3());
            this.bottomPadding = B12G.C123.v128().HUiD(this.OUd3());
            // Runs last because it reads lineHeight, set by the Font setter, and bottomPadding,
            // set just above.
            this.LayoutText();
        }
        public bool oUdw()
        {
            return this.highlighted;
        }
        public void MUdt(bool value)
        {
            this.highlighted = value;
        }
        /// <summary>
        /// Builds the tree: the text box goes into textHost, then textHost and the button go into
        /// the container, and the container goes into this control. The popup gets this control as
        /// its host. All handlers are wired before ApplyControlSize sets fonts and sizes.
        /// </summary>
        public lUtR()
        {
            dLvA.DLvO.MTTr();
            this.dropDownOpening = new lIy9.WeakEvent<B148.r144>();
            this.yOsO(true);
            this.jFry(true);
            this.controlContext = ControlContext.Panel;
            this.textHost = new YOL6.TOLR();
            this.container = new XOFN.YOFg();
            XOFN.YOFg button = new XOFN.YOFg();
            button.Size = new global::Geometry.Size2D(this.buttonWidth, this.Height);
            this.dropDownButton = button;
            this.dropDownButton.MouseDown += new EventHandler<q1JU.P1J1>(this.OnDropDownButtonMouseDown);
            this.dropDownButton.jOTf(new EventHandler(this.OnDropDownButtonChanged));
            KUQl.PUQK editor = new KUQl.PUQK();
            editor.eOsH(Quaratia.Platform.BorderStyle.None);
            this.textBox = editor;
            this.textBox.OOjM(new EventHandler(this.OnTextBoxCommitted));
            this.textHost.vOFS(this.textBox, true);
            this.container.vOFS(this.textHost, true);
            this.container.vOFS(this.dropDownButton, true);
            this.vOFS(this.container, true);
            JU8a.Popup calendarPopup = new JU8a.Popup(false);
            calendarPopup.Host = this;
            this.popup = calendarPopup;
            this.fUdB().VisibleChanged += new EventHandler(this.OnPopupVisibleChanged);
            this.textHost.MouseDown += new EventHandler<q1JU.P1J1>(this.OnTextHostMouseDown);
            this.textHost.jOTf(new EventHandler(this.OnTextHostChanged));
            // The field is assigned directly, and ApplyControlSize is then called explicitly, so
            // the first layout runs regardless of TUdG's equality check.
            this.controlSize = ControlSize.Regular;
            this.ApplyControlSize();
        }

        private void OnDropDownButtonChanged(object sender, EventArgs e)
        {
            this.COF6(false, false);
        }

        private void OnTextHostChanged(object sender, EventArgs e)
        {
            this.COF6(false, false);
        }

        /// <summary>
        /// length defaults to zero, giving an empty selection at start.
        /// </summary>
        public void Select(long start, long length = 0L)
        {
            this.textBox.Select(start, length);
        }

        public void Replace(long start, long length, string text)
        {
            // The range is selected first so that the following text-box call acts on it.
            this.Select(start, length);
            this.textBox.PUvy(text);
        }

        private void OnTextHostMouseDown(object sender, q1JU.P1J1 e)
        {
            if (this.CO95())
            {
                // Passes the mouse event on, so BeginEdit skips SelectAll and the click's own
                // caret placement is kept.
                this.BeginEdit(e);
                e.b1Jm(true);
            }
        }

        /// <summary>
        /// Handles what should happen when mouse is clicking down on the drop-down button.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Mouse event arguments.</param>
        private void OnDropDownButtonMouseDown(object sender, q1JU.P1J1 e)
        {
            if (this.nLad())
            {
                // A null event makes BeginEdit select all the text before the popup opens.
                this.BeginEdit(null);
                this.ShowPopup();
                e.b1Jm(true);
            }
        }
        /// <summary>
        /// Copies ReadOnly and Font to the text box and reloads its text from storedText, so edits
        /// typed but not yet committed are replaced.
        /// </summary>
        private void BeginEdit(q1JU.P1J1 e)
        {
            this.textBox.ReadOnly = this.ReadOnly;
            this.textBox.Font = this.Font;
            this.textBox.Text = (this.storedText ?? "");
            this.textBox.Focus();
            if (e == null)
            {
                this.textBox.SelectAll();
            }
            this.COF6(false, false);
        }
        private void OnTextBoxCommitted(object sender, EventArgs e)
        {
            // Text reads the text box here, so storedText takes the committed value that the next
            // BeginEdit reloads.
            this.storedText = this.Text;
            this.cLSa(EventArgs.Empty);
            this.COF6(true, false);
        }
        public override XOFN.YOFg cLen()
        {
            return this.textBox.cLen();
        }
        public override void rLSC()
        {
            base.rLSC();
            this.textBox.SelectAll();
        }

        /// <summary>
        /// Horizontal inset used on both sides of the text; which of the two values is used depends
        /// on zLXd.
        /// </summary>
        public double hUdm()
        {
            if (this.zLXd())
            {
                return gUig.yUir.Current.EU3q();
            }
            return gUig.yUir.Current.lU3A();
        }
        public void xUdo(double value)
        {
            this.bottomPadding = value;
        }
        /// <summary>
        /// Example: a host height of 22, lineHeight 16 and bottomPadding 3 give textTop 3 and
        /// bounds at y 5 with height 16. The x position is the inset, and the width is the host
        /// width minus twice the inset.
        /// </summary>
        private void LayoutText()
        {
            double num = this.lineHeight;
            this.textTop = this.textHost.Height - num - this.bottomPadding;
            this.textBounds.Size = new global::Geometry.Size2D(this.textHost.Width - 2.0 * this.hUdm(), num);
            this.textBounds.Location = new global::Quaratia.Geometry.Vector2D(this.hUdm(), this.textTop + 2.0);
        }

        /// <summary>
        /// Enter and Escape always close the popup and mark the key handled. Every other listed key
        /// acts, and is marked handled, only while the popup is visible. The base handler runs
        /// afterwards in all cases.
        /// </summary>
        protected internal override void OL0r(S18i.p18b e)
        {
            AxKeys key = e.Q18m();
            switch (key)
            {
                case AxKeys.Enter:
                    if (this.fUdB().Visible)
                    {
                        this.CommitPopup();
                    }
                    this.ClosePopup();
                    e.J18n(true);
                    break;
                case AxKeys.Escape:
                    this.ClosePopup();
                    e.J18n(true);
                    break;
                case AxKeys.PageUp:
                    if (this.fUdB().Visible)
                    {
                        this.SelectPreviousMonth();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.PageDown:
                    if (this.fUdB().Visible)
                    {
                        this.SelectNextMonth();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.End:
                    if (this.fUdB().Visible)
                    {
                        this.rUd1();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.Home:
                    if (this.fUdB().Visible)
                    {
                        this.BUdy();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.Left:
                    if (this.fUdB().Visible)
                    {
                        this.NUdV();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.Up:
                    if (this.fUdB().Visible)
                    {
                        this.SelectPreviousWeek();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.Right:
                    if (this.fUdB().Visible)
                    {
                        this.rUdI();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.Down:
                    if (this.fUdB().Visible)
                    {
                        this.SelectNextWeek();
                        e.J18n(true);
                    }
                    break;
                // Control with PageUp or PageDown moves by a whole year; PageUp or PageDown alone
                // moves by one month.
                case AxKeys.Control | AxKeys.PageUp:
                    if (this.fUdB().Visible)
                    {
                        this.qUdU();
                        e.J18n(true);
                    }
                    break;
                case AxKeys.Control | AxKeys.PageDown:
                    if (this.fUdB().Visible)
                    {
                        this.cUdO();
                        e.J18n(true);
                    }
                    break;
            }
            base.OL0r(e);
        }
        /// <summary>
        /// The week and month helpers check visibility again and always return null.
        /// </summary>
        private string SelectPreviousWeek()
        {
            if (this.fUdB().Visible)
            {
                // Moving seven days keeps the weekday and may cross into another month or year.
                this.calendar.aLzq(this.calendar.ELzM().AddDays(-7.0));
            }
            return null;
        }
        private string SelectNextWeek()
        {
            if (this.fUdB().Visible)
            {
                this.calendar.aLzq(this.calendar.ELzM().AddDays(7.0));
            }
            return null;
        }
        private string SelectPreviousMonth()
        {
            if (this.fUdB().Visible)
            {
                // AddMonths clamps the day to the target month's length, so the 31st moving into a
                // 30-day month lands on the 30th.
                this.calendar.aLzq(this.calendar.ELzM().AddMonths(-1));
            }
            return null;
        }
        private string SelectNextMonth()
        {
            if (this.fUdB().Visible)
            {
                this.calendar.aLzq(this.calendar.ELzM().AddMonths(1));
            }
            return null;
        }
        private void CommitPopup()
        {
            this.ClosePopup();
        }
        /// <summary>
        /// Moves back one day; the return value is always null.
        /// </summary>
        public string NUdV()
        {
            this.calendar.aLzq(this.calendar.ELzM().AddDays(-1.0));
            return null;
        }
        public string rUdI()
        {
            this.calendar.aLzq(this.calendar.ELzM().AddDays(1.0));
            return null;
        }
        /// <summary>
        /// Jumps to the first day of the month; for day 17 this adds 1 - 17 = -16 days.
        /// </summary>
        public string BUdy()
        {
            DateTime dateTime = this.calendar.ELzM();
            this.calendar.aLzq(dateTime.AddDays((double)(1 - dateTime.Day)));
            return null;
        }
        /// <summary>
        /// Jumps to the month's last day; in a 30-day month, day 12 gets 30 - 12 = 18 days added.
        /// </summary>
        public string rUd1()
        {
            DateTime dateTime = this.calendar.ELzM();
            this.calendar.aLzq(dateTime.AddDays((double)(DateTime.DaysInMonth(dateTime.Year, dateTime.Month) - dateTime.Day)));
            return null;
        }
        /// <summary>
        /// AddYears moves February 29 to February 28 in a non-leap year.
        /// </summary>
        public string qUdU()
        {
            this.calendar.aLzq(this.calendar.ELzM().AddYears(-1));
            return null;
        }
        public string cUdO()
        {
            this.calendar.aLzq(this.calendar.ELzM().AddYears(1));
            return null;
        }
        /// <summary>
        /// Displays the calendar popup below the control.
        /// </summary>
        private void ShowPopup()
        {
            // Returns without doing anything when the popup is already visible or IsSettled is
            // false.
            if (this.fUdB().Visible)
            {
                return;
            }
            if (!this.fUdB().IsSettled)
            {
                return;
            }
            double height = this.Height;
            // The vertical offset equals the control's height, so the popup starts below the
            // control.
            this.fUdB().Position = new global::Quaratia.Geometry.Vector2D(0.0, height);
            this.fUdB().Size = default(global::Geometry.Size2D?);
            // The calendar view is rebuilt on every show, which replaces the calendar field.
            this.fUdB().Content = this.CreateCalendarView();
            this.XOF4(this.fUdB());
            // Raised only after the popup has been passed to XOF4.
            this.OnDropDownOpening(new B148.r144(null));
        }

        /// <summary>
        /// Seeds a new calendar from Text, using today's date when parsing fails, which matches
        /// Value. The view takes its size from the calendar, and two date handlers are subscribed
        /// that ClosePopup later removes.
        /// </summary>
        private XOFN.YOFg CreateCalendarView()
        {
            this.calendar = B12G.C123.O127().ALpy<lUam.JUad>(false, null, false);
            try
            {
                this.calendar.aLzq(DateTime.Parse(this.Text));
            }
            catch
            {
                this.calendar.aLzq(DateTime.Today);
            }
            MU4H.IU49 view = new MU4H.IU49();
            view.CU4Q(this.calendar);
            view.Size = this.calendar.uLzL();
            this.calendar.jLz1(new EventHandler<v142.Q14J>(this.OnCalendarDateSelected));
            this.calendar.GLzO(new EventHandler<v142.Q14J>(this.OnCalendarDateChosen));
            return view;
        }
        private void OnCalendarDateChosen(object sender, v142.Q14J e)
        {
            // Both calendar handlers store e.End and then close; hiding the popup leads
            // OnPopupVisibleChanged to write that date into Text.
            this.calendar.aLzq(e.End);
            this.ClosePopup();
        }
        private void OnCalendarDateSelected(object sender, v142.Q14J e)
        {
            this.calendar.aLzq(e.End);
            this.ClosePopup();
        }
        /// <summary>
        /// Handlers are held by a weak event list rather than a plain delegate field.
        /// </summary>
        public void qUdf(EventHandler<B148.r144> handler)
        {
            this.dropDownOpening.Add(handler, true);
        }

        public void dUdv(EventHandler<B148.r144> handler)
        {
            this.dropDownOpening.Remove(handler);
        }
        private void OnDropDownOpening(B148.r144 e)
        {
            this.dropDownOpening.Raise(this, e);
        }
        /// <summary>
        /// The popup is hidden before the calendar's handlers are removed and the field is cleared.
        /// OnPopupVisibleChanged reads this.calendar when the popup becomes hidden, so the field
        /// must still be set then.
        /// </summary>
        private void ClosePopup()
        {
            this.fUdB().Visible = false;
            if (this.calendar != null)
            {
                this.calendar.kLzU(new EventHandler<v142.Q14J>(this.OnCalendarDateSelected));
                this.calendar.sLzA(new EventHandler<v142.Q14J>(this.OnCalendarDateChosen));
                this.calendar = null;
            }
        }
        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            // Showing the popup changes nothing here; only hiding copies the calendar date into
            // Text.
            if (this.fUdB().Visible)
            {
                return;
            }
            string text = this.FormatDate(this.calendar.ELzM());
            this.Text = text;
        }
        private string FormatDate(DateTime date)
        {
            // ToShortDateString uses the current culture, the same culture DateTime.Parse uses
            // when the text is read back.
            return date.ToShortDateString();
        }
        /// <summary>
        /// The container fills the control. Example: width 120 and buttonWidth 20 give a 100-wide
        /// text host and a button at X 100 with width 20. Layout is recomputed before textBounds is
        /// applied to the text box, and the base handler runs last.
        /// </summary>
        protected override void OnResize(m12L.X12q e)
        {
            this.container.Size = new global::Geometry.Size2D(this.Size.Width, this.Size.Height);
            this.textHost.Size = new global::Geometry.Size2D(this.container.Size.Width - this.buttonWidth, this.container.Size.Height);
            this.dropDownButton.X = this.textHost.Right;
            this.dropDownButton.Size = new global::Geometry.Size2D(this.buttonWidth, this.Size.Height);
            this.LayoutText();
            this.textBox.JO9W(this.textBounds);
            base.OnResize(e);
        }
        /// <summary>
        /// Collects render flags (Focused from the text box's tOHB, MouseOver, Disabled when nLad
        /// is false, Capture) and passes them to one VUBI call, together with the size, context and
        /// highlight state.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju e)
        {
            Quaratia.Platform.ButtonRenderState buttonRenderState = Quaratia.Platform.ButtonRenderState.Normal;
            if (this.textBox.tOHB())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.Focused;
            }
            if (this.YOs7())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.MouseOver;
            }
            if (!this.nLad())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.Disabled;
            }
            if (this.kOsP())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.Capture;
            }
            B12G.C123.v128().VUBI(e.a1Jl(), this.wO9U(), buttonRenderState, this.OUd3(), this.WUdT(), this.oUdw());
            base.OnPaint(e);
        }
    }
}
