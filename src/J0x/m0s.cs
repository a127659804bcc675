using System;
using Quaratia.Constants;
using Quaratia.Platform;

namespace J0x
{
    /// <summary>
    /// Date picker control with a drop-down calendar (mub.NuR builds it for its row). Port of
    /// build A's HUt6.lUtR and build B's gOz.yOl onto build C's types, with only what build C
    /// uses: the size, highlight and bottom padding setters NuR calls, the k04 members the row
    /// reads, and the control overrides. The drop-down opening event and the public getters of
    /// the twins have no build C caller and are left out.
    /// </summary>
    public class m0s : GnV.JnP, G0Z.k04
    {
        private readonly Gnl.Unr textHost;
        private gxqi.Qxqy textBounds;
        private E0O.B00 calendar;
        private readonly ControlContext controlContext;
        private string storedText;
        private double buttonWidth;
        private double textTop;
        private double lineHeight;
        private readonly GnV.JnP container;
        private readonly GnV.JnP dropDownButton;
        private readonly nfA.afH popup;
        private ControlSize controlSize;
        private readonly P0y.H0b textBox;
        private bool highlighted;
        private double bottomPadding;

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        public override string Text
        {
            get
            {
                // While no text box exists the stored copy answers; a null from either source
                // reads as an empty string, so callers never see null.
                return ((this.textBox == null) ? this.storedText : this.textBox.Text) ?? "";
            }
            set
            {
                if (this.textBox != null)
                {
                    this.textBox.Text = value;
                }
                // The stored copy is kept in step even when the text box exists, because BeginEdit
                // reloads the text box from it.
                this.storedText = value;
            }
        }

        public Y2a.I2u AttributedString
        {
            get
            {
                return Y2a.I2u.gv4y(this.Text, null);
            }
            set
            {
                this.Text = value.Text;
            }
        }

        public override pxAF.gxAJ Font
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
                // Line height is measured from a sample string at the current font plus one unit
                // of spacing; with no font set it falls back to the regular font. LayoutText uses
                // this value to place the text.
                this.lineHeight = GnV.JnP.AsDf(wxDc.FxDB.bJku(33518), this.Font ?? AppRuntime.AppHost.Assets.BvNx(), 10000.0, true).Height + 1.0;
            }
        }

        public void dvrT(ControlSize value)
        {
            // Setting the same size again returns early, so fonts and height are not recomputed.
            if (this.controlSize == value)
            {
                return;
            }
            this.controlSize = value;
            this.ApplyControlSize();
        }

        /// <summary>
        /// Font goes first because setting it refreshes lineHeight, which LayoutText at the end
        /// depends on. Small and Mini share the same font and differ only in height.
        /// </summary>
        private void ApplyControlSize()
        {
            switch (this.controlSize)
            {
                case ControlSize.Regular:
                    this.Font = AppRuntime.AppHost.Assets.BvNx();
                    break;
                case ControlSize.Small:
                    this.Font = AppRuntime.AppHost.Assets.yvN3();
                    break;
                case ControlSize.Mini:
                    this.Font = AppRuntime.AppHost.Assets.yvN3();
                    break;
                case ControlSize.RegularDoubleTall:
                    this.Font = AppRuntime.AppHost.Assets.BvNx();
                    break;
            }
            // Height stays null for any size not listed, and then the current height is kept.
            double? height = null;
            switch (this.controlSize)
            {
                case ControlSize.Regular:
                    height = AppRuntime.AppHost.Assets.bvNL();
                    break;
                case ControlSize.RegularDoubleTall:
                    height = AppRuntime.AppHost.Assets.EvNp();
                    break;
                case ControlSize.Small:
                    height = AppRuntime.AppHost.Assets.cvSw();
                    break;
                case ControlSize.Mini:
                    height = AppRuntime.AppHost.Assets.AvSh();
                    break;
            }
            if (height.HasValue)
            {
                this.MinimumHeight = height.Value;
                this.Height = height.Value;
            }
            // Button width and bottom padding depend on the size just stored, so they are read
            // after it is assigned.
            this.buttonWidth = AppRuntime.AppHost.Assets.UveX(this.controlSize);
            this.bottomPadding = AppRuntime.AppHost.Assets.xven(this.controlSize);
            this.LayoutText();
        }

        public void cvrs(bool value)
        {
            this.highlighted = value;
        }

        public m0s()
        {
            VxDz.txDm.oWct5B();
            this.hs7b(true);
            this.rCEj(true);
            this.controlContext = ControlContext.Panel;
            this.textHost = new Gnl.Unr();
            this.container = new GnV.JnP();
            GnV.JnP button = new GnV.JnP();
            // buttonWidth is still zero here because ApplyControlSize runs at the end of the
            // constructor; OnResize later sets the real width.
            button.Size = new global::Quaratia.SizeD(this.buttonWidth, this.Height);
            this.dropDownButton = button;
            this.dropDownButton.MouseDown += new EventHandler<QvZ.Sv4>(this.OnDropDownButtonMouseDown);
            this.dropDownButton.vsdj(new EventHandler(this.OnDropDownButtonChanged));
            P0y.H0b editor = new P0y.H0b();
            editor.hs7F(Quaratia.Platform.BorderStyle.None);
            this.textBox = editor;
            this.textBox.LostFocus += new EventHandler(this.OnTextBoxCommitted);
            this.textHost.AddControl(this.textBox, true);
            this.container.AddControl(this.textHost, true);
            this.container.AddControl(this.dropDownButton, true);
            this.AddControl(this.container, true);
            nfA.afH calendarPopup = new nfA.afH(false);
            calendarPopup.qsxc(this);
            this.popup = calendarPopup;
            this.popup.QsaZ(new EventHandler(this.OnPopupVisibleChanged));
            this.textHost.MouseDown += new EventHandler<QvZ.Sv4>(this.OnTextHostMouseDown);
            this.textHost.vsdj(new EventHandler(this.OnTextHostChanged));
            // Assigned directly rather than through dvrT, whose early return would skip
            // ApplyControlSize while the field already holds its default value.
            this.controlSize = ControlSize.Regular;
            this.ApplyControlSize();
        }

        private void OnDropDownButtonChanged(object sender, EventArgs e)
        {
            this.Invalidate(false, false);
        }

        private void OnTextHostChanged(object sender, EventArgs e)
        {
            this.Invalidate(false, false);
        }

        public void Select(long start, long length = 0L)
        {
            this.textBox.Select(start, length);
        }

        public void Replace(long start, long length, string text)
        {
            this.Select(start, length);
            this.textBox.vvL3(text);
        }

        private void OnTextHostMouseDown(object sender, QvZ.Sv4 e)
        {
            if (this.IsEffectivelyActive())
            {
                // The event is marked as handled so the press goes no further once editing begins.
                this.BeginEdit(e);
                e.evkM(true);
            }
        }

        /// <summary>
        /// Handles what should happen when mouse is clicking down on the drop-down button.
        /// </summary>
        private void OnDropDownButtonMouseDown(object sender, QvZ.Sv4 e)
        {
            if (this.OCUj())
            {
                // A null event means the edit did not start from a click in the text, so BeginEdit
                // selects all the text.
                this.BeginEdit(null);
                this.ShowPopup();
                e.evkM(true);
            }
        }

        private void BeginEdit(QvZ.Sv4 e)
        {
            // The text box takes read-only state, font and text from this control each time
            // editing starts, so changes made while it was idle take effect.
            this.textBox.ReadOnly = this.ReadOnly;
            this.textBox.Font = this.Font;
            this.textBox.Text = (this.storedText ?? "");
            this.textBox.Focus();
            if (e == null)
            {
                this.textBox.SelectAll();
            }
            this.Invalidate(false, false);
        }

        private void OnTextBoxCommitted(object sender, EventArgs e)
        {
            // Copies the edited text into the stored copy before raising the lost-focus event, so
            // handlers read the committed value.
            this.storedText = this.Text;
            this.OnLostFocus(EventArgs.Empty);
            this.Invalidate(true, false);
        }

        public override GnV.JnP FocusTarget()
        {
            return this.textBox.FocusTarget();
        }

        public override void mCDS()
        {
            base.mCDS();
            this.textBox.SelectAll();
        }

        /// <summary>
        /// Horizontal inset of the text: the theme's inline-editing value while IsActive is set,
        /// otherwise its normal value.
        /// </summary>
        private double TextInset()
        {
            if (this.IsActive)
            {
                return norratra.HtN.Current.gvSq();
            }
            return norratra.HtN.Current.GvSJ();
        }

        public void OvrJ(double value)
        {
            this.bottomPadding = value;
        }

        private void LayoutText()
        {
            double num = this.lineHeight;
            // Text sits at the bottom of the host: for a host 22 high, line height 15 and bottom
            // padding 3, the top is 22 - 15 - 3 = 4.
            this.textTop = this.textHost.Height - num - this.bottomPadding;
            this.textBounds.Size = new global::Quaratia.SizeD(this.textHost.Width - 2.0 * this.TextInset(), num);
            // The horizontal inset is used on both sides, so the width shrinks by twice that
            // value; the extra 2 moves the text down.
            this.textBounds.Location = new global::Geometry.Vector2D(this.TextInset(), this.textTop + 2.0);
        }

        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            AxKeys key = e.ivPu();
            switch (key)
            {
                case AxKeys.Enter:
                    // Enter closes the popup whether or not it is open and is always marked
                    // handled; Escape does the same.
                    if (this.popup.Visible)
                    {
                        this.CommitPopup();
                    }
                    this.ClosePopup();
                    e.RvPa(true);
                    break;
                case AxKeys.Escape:
                    this.ClosePopup();
                    e.RvPa(true);
                    break;
                // Navigation keys are handled only while the popup is open, so the text box keeps
                // them for caret movement otherwise.
                case AxKeys.PageUp:
                    if (this.popup.Visible)
                    {
                        this.SelectPreviousMonth();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.PageDown:
                    if (this.popup.Visible)
                    {
                        this.SelectNextMonth();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.End:
                    if (this.popup.Visible)
                    {
                        this.SelectLastDayOfMonth();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.Home:
                    if (this.popup.Visible)
                    {
                        this.SelectFirstDayOfMonth();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.Left:
                    if (this.popup.Visible)
                    {
                        this.SelectPreviousDay();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.Up:
                    if (this.popup.Visible)
                    {
                        this.SelectPreviousWeek();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.Right:
                    if (this.popup.Visible)
                    {
                        this.SelectNextDay();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.Down:
                    if (this.popup.Visible)
                    {
                        this.SelectNextWeek();
                        e.RvPa(true);
                    }
                    break;
                // Control combined with PageUp or PageDown steps a whole year; without Control the
                // same keys step a month.
                case AxKeys.Control | AxKeys.PageUp:
                    if (this.popup.Visible)
                    {
                        this.SelectPreviousYear();
                        e.RvPa(true);
                    }
                    break;
                case AxKeys.Control | AxKeys.PageDown:
                    if (this.popup.Visible)
                    {
                        this.SelectNextYear();
                        e.RvPa(true);
                    }
                    break;
            }
            // The base handler always runs, even for keys marked as handled here.
            base.OnKeyStroke(e);
        }

        private void SelectPreviousWeek()
        {
            if (this.popup.Visible)
            {
                this.calendar.Date = this.calendar.Date.AddDays(-7.0);
            }
        }

        private void SelectNextWeek()
        {
            if (this.popup.Visible)
            {
                this.calendar.Date = this.calendar.Date.AddDays(7.0);
            }
        }

        private void SelectPreviousMonth()
        {
            if (this.popup.Visible)
            {
                this.calendar.Date = this.calendar.Date.AddMonths(-1);
            }
        }

        private void SelectNextMonth()
        {
            if (this.popup.Visible)
            {
                this.calendar.Date = this.calendar.Date.AddMonths(1);
            }
        }

        private void CommitPopup()
        {
            this.ClosePopup();
        }

        /// <summary>
        /// Unlike the week and month helpers, these helpers do not check that the popup is open
        /// and need a calendar to exist.
        /// </summary>
        private void SelectPreviousDay()
        {
            this.calendar.Date = this.calendar.Date.AddDays(-1.0);
        }

        private void SelectNextDay()
        {
            this.calendar.Date = this.calendar.Date.AddDays(1.0);
        }

        private void SelectFirstDayOfMonth()
        {
            DateTime dateTime = this.calendar.Date;
            // Moves to day one: on the 17th it adds 1 - 17 = -16 days.
            this.calendar.Date = dateTime.AddDays((double)(1 - dateTime.Day));
        }

        private void SelectLastDayOfMonth()
        {
            DateTime dateTime = this.calendar.Date;
            // Moves to the last day: on 10 February 2024 it adds 29 - 10 = 19 days, giving the
            // 29th.
            this.calendar.Date = dateTime.AddDays((double)(DateTime.DaysInMonth(dateTime.Year, dateTime.Month) - dateTime.Day));
        }

        private void SelectPreviousYear()
        {
            // AddYears keeps the month and day; from 29 February it lands on the 28th in a year
            // without a leap day.
            this.calendar.Date = this.calendar.Date.AddYears(-1);
        }

        private void SelectNextYear()
        {
            this.calendar.Date = this.calendar.Date.AddYears(1);
        }

        /// <summary>
        /// Displays the calendar popup below the control.
        /// </summary>
        private void ShowPopup()
        {
            // Returns at once if the popup is already showing, so a new calendar is not built over
            // the one in use.
            if (this.popup.Visible)
            {
                return;
            }
            if (!this.popup.Isx0())
            {
                return;
            }
            double height = this.Height;
            // Places the popup directly under the control, offset by its full height.
            this.popup.ssxQ(new global::Geometry.Vector2D(0.0, height));
            this.popup.KsxC(null);
            this.popup.fsxn(this.CreateCalendarView());
            this.Register(this.popup);
        }

        private GnV.JnP CreateCalendarView()
        {
            // A fresh calendar is made each time the popup opens, seeded with the field's date or
            // today when the text does not parse.
            this.calendar = AppRuntime.AppHost.Services.tClf<E0O.B00>(false, null, false);
            try
            {
                this.calendar.Date = DateTime.Parse(this.Text);
            }
            catch
            {
                this.calendar.Date = DateTime.Today;
            }
            GOm.vOw view = new GOm.vOw();
            view.fsOD(this.calendar);
            view.Size = this.calendar.PreferredSize;
            this.calendar.DateSelected += new EventHandler<QvH.DateRangeEventArgs>(this.OnCalendarDateSelected);
            this.calendar.DateChosen += new EventHandler<QvH.DateRangeEventArgs>(this.OnCalendarDateChosen);
            return view;
        }

        private void OnCalendarDateChosen(object sender, QvH.DateRangeEventArgs e)
        {
            // Both handlers take the end of the reported range as the chosen date and close the
            // popup, which writes that date into the text.
            this.calendar.Date = e.End;
            this.ClosePopup();
        }

        private void OnCalendarDateSelected(object sender, QvH.DateRangeEventArgs e)
        {
            this.calendar.Date = e.End;
            this.ClosePopup();
        }

        private void ClosePopup()
        {
            // Hiding the popup fires OnPopupVisibleChanged while the calendar is still set, so it
            // can read the date before it is detached and cleared below.
            this.popup.Visible = false;
            if (this.calendar != null)
            {
                this.calendar.DateSelected -= new EventHandler<QvH.DateRangeEventArgs>(this.OnCalendarDateSelected);
                this.calendar.DateChosen -= new EventHandler<QvH.DateRangeEventArgs>(this.OnCalendarDateChosen);
                this.calendar = null;
            }
        }

        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            if (this.popup.Visible)
            {
                return;
            }
            // Runs whenever the popup hides, so Escape also writes the calendar's current date
            // into the field.
            string text = this.FormatDate(this.calendar.Date);
            this.Text = text;
        }

        private string FormatDate(DateTime date)
        {
            return date.ToShortDateString();
        }

        protected override void OnResize(Uvp.DvW e)
        {
            // The button is placed at the right edge of the text host, and its width stays fixed
            // while the text host takes the rest of the width.
            this.container.Size = new global::Quaratia.SizeD(this.Size.Width, this.Size.Height);
            this.textHost.Size = new global::Quaratia.SizeD(this.container.Size.Width - this.buttonWidth, this.container.Size.Height);
            this.dropDownButton.X = this.textHost.Right;
            this.dropDownButton.Size = new global::Quaratia.SizeD(this.buttonWidth, this.Size.Height);
            this.LayoutText();
            // The text box is given the bounds LayoutText just worked out, so it must come after
            // that call.
            this.textBox.Bounds = this.textBounds;
            base.OnResize(e);
        }

        public override void OnPaint(rvy.pvb e)
        {
            // These flags are combined, so a control can draw as focused, under the mouse and
            // captured all at once.
            Quaratia.Platform.ButtonRenderState buttonRenderState = Quaratia.Platform.ButtonRenderState.Normal;
            if (this.textBox.Focused)
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.Focused;
            }
            if (this.RsoB())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.MouseOver;
            }
            if (!this.OCUj())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.Disabled;
            }
            if (this.csoO())
            {
                buttonRenderState |= Quaratia.Platform.ButtonRenderState.Capture;
            }
            AppRuntime.AppHost.Assets.Cvcv(e.uvkq(), this.ClientRectangle, buttonRenderState, this.controlSize, this.controlContext, this.highlighted);
            base.OnPaint(e);
        }
    }
}
