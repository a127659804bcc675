/*
 * A numeric text box with an optional spin button that parses, clamps and formats a double value,
 * either in decimal or in hex when Base is 16. Typed input is checked per insertion by
 * IsValidInput, and the text is turned back into a clamped value by ParseText. Arrow keys, page
 * keys and the nested SpinButton's auto-repeat all go through StepValue. StepValue wraps or clamps
 * against minimum and maximum and raises the ValueStepped event when the value changes. A static
 * activeBox tracks which instance holds the current stepping session. The repeat state in
 * SpinButton is static as well, so all instances share it.
 */
namespace Quaratia
{
    using System;
    using System.Globalization;
    using Quaratia.Constants;
    using B5z;
    using B76;
    using B7o;
    using c7p;
    using CiA;
    using EventHelpers;
    using DrxM;
    using e7a;
    using f5i;
    using FHt;
    using fraD;
    using hOX;
    using hUM;
    using I2H;
    using irxv;
    using K7T;
    using lrbk;
    using mFi;
    using N7s;
    using nCs;
    using NrVy;
    using MathUtilities;
    using orKY;
    using OUX;
    using P7V;
    using PrKP;
    using Qw3;
    using Trex;
    using ShapeGeometry;
    using v2g;
    using xrnm;
    using XrKJ;
    
    public partial class NumericSpinBox : HCP
    {
        /// <summary>
        /// Created only when the constructor's alter argument is true; every spinner use below
        /// checks for null first.
        /// </summary>
        private readonly SpinButton spinner;
        /// <summary>
        /// Fallback value used by ParseText when no parse succeeds; the Value setter stores every
        /// clamped value here.
        /// </summary>
        private double lastValue;
        private String specialText = fraD.xraI.qESJ(19750);
        private double specialValue;
        /// <summary>
        /// Returned by LF7a in place of the base result while the box shows specialText.
        /// </summary>
        private String specialTextResult = fraD.xraI.qESJ(92882);
        private WeakEvent textChangedHandlers;
        private WeakEvent valueSteppedHandlers;
        private double minimum;
        private double maximum;
        /// <summary>
        /// Multiplier for PageUp and Next; the constructor fixes it at 5, so with step 1 a page key
        /// moves the value by 5.
        /// </summary>
        private readonly System.Int32 pageFactor;
        private bool arrowKeysEnabled;
        private bool noWrap;
        private System.Int32 numberBase;
        private bool integerOnly;
        private bool commitOnLeave;
        /// <summary>
        /// Set to true by the constructor and never changed afterwards, so CommitText always
        /// applies its text check.
        /// </summary>
        private readonly bool commitGuard;
        private bool specialTextEnabled;
        private bool hideSpinner;
        /// <summary>
        /// Returned by LF7t and set by WF7G; nothing else in this class reads it.
        /// </summary>
        private bool optionFlag = true;
        /// <summary>
        /// While true, HF72 returns early, so neither the base handling nor the TextChanged
        /// handlers run.
        /// </summary>
        private bool suppressTextChanged;
        private double step = 1d;
        /// <summary>
        /// Shared by every instance; StepValue compares it with this to decide whether a new
        /// stepping session starts.
        /// </summary>
        private static NumericSpinBox activeBox = null;
        /// <summary>
        /// Set by StepValue when a session starts, and cleared by the next input that IsValidInput
        /// accepts.
        /// </summary>
        private bool editSessionOpen;
        private bool indeterminate;
        
        public NumericSpinBox(bool alter = true)
        {
            // The limits default to the full long range and are stored as doubles, so clamping has
            // no practical effect until a caller narrows them.
            this.SetMinimum(long.MinValue);
            this.SetMaximum(long.MaxValue);
            this.pageFactor = 5;
            this.SetArrowKeysEnabled(true);
            this.SetIntegerOnly(true);
            this.Base = 10;
            this.SetCommitOnLeave(true);
            this.commitGuard = true;
            this.SetLastValue(0d);
            this.FqC6(false);
            // With alter false there is no spinner, and every spinner-related member below turns
            // into a no-op.
            if (alter)
            {
                // The spinner starts hidden; cFNk and NFd4 decide later when it is shown.
                this.spinner = new SpinButton(this)
                                {
                                    Width = 10d, 
                                    Height = this.Height, 
                                    Visible = false
                                };
                this.lYUx(this.spinner, true);
            }
        }
        
        public NumericSpinBox(bool useSpecialText, bool alter, String customSpecialText = null)
            : this(alter)
        {
            if (useSpecialText)
            {
                this.SetSpecialTextEnabled(true);
                // The default specialText is kept when hUM.aUs.D2qK reports true for the custom
                // text, for example when the argument is left as null.
                if (!hUM.aUs.D2qK(customSpecialText))
                {
                    this.specialText = customSpecialText;
                }
                
                // The box starts out showing the special text, so Value reads 0 until something
                // else is entered.
                this.Text = this.specialText;
            }
        }
        
        public double GetLastValue()
        {
            return this.lastValue;
        }
        
        public void SetLastValue(double value)
        {
            this.lastValue = value;
        }
        
        public void SetSpecialText(String value)
        {
            // Setting the text also switches the feature on, so the caller needs no separate
            // SetSpecialTextEnabled call.
            this.SetSpecialTextEnabled(true);
            this.specialText = value;
        }
        
        public override String LF7a()
        {
            if (this.GetSpecialTextEnabled() && (this.Text == this.specialText))
            {
                return this.specialTextResult;
            }
            
            return base.LF7a();
        }
        
        protected override void OF7f()
        {
            ((k2S)this.xqtO).LFSR(this.bqbj);
            base.OF7f();
        }
        
        protected override void FF74()
        {
            ((k2S)this.xqtO).eFS7(this.bqbj);
            base.FF74();
        }
        
        public virtual double Value
        {
            // Reading Value parses the current text each time, so an uncommitted edit is seen
            // immediately.
            get => this.ParseText();
            set
            {
                // Clamps into [minimum, maximum] first. With minimum 0 and maximum 10, an
                // assignment of 12 stores and shows 10.
                var v = Math.Max(Math.Min(value, this.GetMaximum()), this.GetMinimum());
                this.SetLastValue(v);
                // A value within 1e-5 of specialValue shows specialText in place of digits.
                if (this.GetSpecialTextEnabled() && MathExtensions.IsClose(v, this.specialValue, 1e-5))
                {
                    this.Text = this.specialText;
                    return;
                }
                
                if (this.Base == 16 || this.GetIntegerOnly())
                {
                    // Rounds away from zero, so 2.5 becomes 3 and -2.5 becomes -3, and then casts
                    // to int.
                    var rounded = (int)MathExtensions.Round(v, 0, MidpointRounding.AwayFromZero);
                    // In hex the int is formatted as 16 digits and the first 2 are dropped. For
                    // example, 255 gives "00000000000000FF", which becomes "000000000000FF".
                    this.Text = this.Base == 16 ? rounded.ToString("X16").Substring(2) : rounded.ToString();
                }
                else
                {
                    this.Text = v.ToString("0");
                }
            }
        }
        
        private double ParseText()
        {
            var text = this.Text;
            // Starting from minimum means a failed hex parse returns the minimum.
            double val = this.GetMinimum();
            // Empty text and the special text both give 0 and reset lastValue. The final clamp
            // still applies, so with minimum 1 the result is 1.
            if (hUM.aUs.D2qK(text) || (this.GetSpecialTextEnabled() && (text == this.specialText)))
            {
                this.SetLastValue(0.0d);
                val = 0.0d;
            }
            else if (this.Base == 16)
            {
                // Hex text is read as a long under the current culture; if TryParse fails, val
                // keeps the minimum set above.
                if (long.TryParse(text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out var hexValue))
                {
                    val = hexValue;
                }
            }
            else if (this.GetIntegerOnly() && int.TryParse(text, out var intValue))
            {
                val = intValue;
            }
            else if ((text == "1сокращение"))
            {
                val = this.GetLastValue();
            }
            else if (!this.GetIntegerOnly() && double.TryParse(text, out var doubleValue))
            {
                val = doubleValue;
            }
            else
            {
                // Last resort: mFi.Formatting.ParseFloat, and when that returns null, the last
                // stored value.
                val = (mFi.Formatting.ParseFloat(text, this.GetIntegerOnly()) ?? this.GetLastValue());
            }
            
            // Every path is clamped, so ParseText never returns a value outside [minimum,
            // maximum].
            return Math.Max(Math.Min(val, this.GetMaximum()), this.GetMinimum());
        }
        
        public void AddTextChangedHandler(EventHandler value)
        {
            // The handler list is created on first subscription.
            if (this.textChangedHandlers == null)
            {
                this.textChangedHandlers = new WeakEvent();
            }
            
            // Each subscriber is added to the WeakEvent with true as the second argument.
            this.textChangedHandlers.Add(value, true);
        }
        
        public void RemoveTextChangedHandler(EventHandler value)
        {
            // Removing before any Add does nothing.
            if (this.textChangedHandlers != null)
            {
                this.textChangedHandlers.Remove(value);
            }
        }
        
        protected void RaiseTextChanged()
        {
            if (this.textChangedHandlers != null)
            {
                // Does nothing when no handler was ever added.
                this.textChangedHandlers.Raise(this, EventArgs.Empty);
            }
        }
        
        public void AddValueSteppedHandler(EventHandler value)
        {
            // The stepped-handler list is created on first subscription, the same way as the
            // text-changed list.
            if (this.valueSteppedHandlers == null)
            {
                this.valueSteppedHandlers = new WeakEvent();
            }
            
            this.valueSteppedHandlers.Add(value, true);
        }
        
        public void RemoveValueSteppedHandler(EventHandler value)
        {
            if (this.valueSteppedHandlers != null)
            {
                this.valueSteppedHandlers.Remove(value);
            }
        }
        
        protected void RaiseValueStepped()
        {
            if (this.valueSteppedHandlers != null)
            {
                // Called only by StepValue, and only after the value actually changed.
                this.valueSteppedHandlers.Raise(this, EventArgs.Empty);
            }
        }
        
        public double GetMinimum()
        {
            return this.minimum;
        }
        
        public void SetMinimum(double value)
        {
            this.minimum = value;
        }
        
        public double GetMaximum()
        {
            return this.maximum;
        }
        
        public void SetMaximum(double value)
        {
            this.maximum = value;
        }
        
        public System.Int32 GetPageFactor()
        {
            return this.pageFactor;
        }
        
        public bool GetArrowKeysEnabled()
        {
            return this.arrowKeysEnabled;
        }
        
        public void SetArrowKeysEnabled(bool value)
        {
            this.arrowKeysEnabled = value;
        }
        
        public bool GetNoWrap()
        {
            return this.noWrap;
        }
        
        public void SetNoWrap(bool value)
        {
            this.noWrap = value;
        }
        
        /// <summary>
        /// Only 16 selects a special path; any other value is handled as decimal by ParseText, the
        /// Value setter and IsValidInput.
        /// </summary>
        public System.Int32 Base { get => this.numberBase;
            set => this.numberBase = value; }
        
        public bool GetIntegerOnly()
        {
            return this.integerOnly;
        }
        
        public void SetIntegerOnly(bool value)
        {
            this.integerOnly = value;
        }
        
        public bool GetCommitOnLeave()
        {
            return this.commitOnLeave;
        }
        
        public void SetCommitOnLeave(bool value)
        {
            this.commitOnLeave = value;
        }
        
        public bool GetCommitGuard()
        {
            return this.commitGuard;
        }
        
        public bool GetSpecialTextEnabled()
        {
            return this.specialTextEnabled;
        }
        
        public void SetSpecialTextEnabled(bool value)
        {
            this.specialTextEnabled = value;
        }
        
        public bool GetHideSpinner()
        {
            return this.hideSpinner;
        }
        
        public void SetHideSpinner(bool value)
        {
            this.hideSpinner = value;
        }
        
        protected internal override void lFje(z7M arg)
        {
            // When arg.Cq5j() is false, the inverse of IsValidInput for the inserted text is
            // passed to Jq57; the base handler runs in both cases.
            if (!arg.Cq5j())
            {
                arg.Jq57(!this.IsValidInput(arg.Text));
            }
            
            base.lFje(arg);
        }
        
        private bool IsValidInput(String insertedText)
        {
            String text;
            try
            {
                // Builds the text as it would look after the insertion: the text before position
                // mq8j(), then the inserted text, then the text from mq8j()+bq8G() onward, with
                // that position capped at the text length.
                text = hUM.aUs.L2qB(this.Text, 0, this.mq8j()) + insertedText +
                       hUM.aUs.j2qX(
                           this.Text,
                           Math.Min((this.mq8j() + this.bq8G()), (long)this.Text.Length));
                // A result equal to what the same call supplies as specialText's starting value
                // skips all checks and is accepted.
                if ((text != fraD.xraI.qESJ(19750)))
                {
                    if ((this.Base == 16))
                    {
                        // Hex input with leading or trailing whitespace is rejected.
                        if (insertedText.Trim() != insertedText)
                        {
                            return false;
                        }
                        
                        // One leading minus sign is stripped, so "-1F" is checked as "1F".
                        if ((text.StartsWith("-")))
                        {
                            text = text.Substring(1, (text.Length - 1));
                        }
                        
                        // int.Parse throws on a non-hex digit or when the value overflows 32 bits,
                        // and the catch below turns that into false.
                        int.Parse(text, NumberStyles.HexNumber);
                    }
                    else
                    {
                        char[] chars = insertedText.ToCharArray();
                        for (int i = 0;
                             (i < chars.Length);
                             i = (i + 1))
                        {
                            char c = chars[i];
                            // A dot is rejected in integer-only mode even if EndCharSet contains
                            // it.
                            if ((c == '.') && this.GetIntegerOnly())
                            {
                                return false;
                            }
                            // Every inserted character must be a Unicode number or a member of
                            // EndCharSet.
                            if (!(Char.IsNumber(c) || mFi.Formatting.EndCharSet.Contains(c)))
                            {
                                return false;
                            }
                        }
                        
                        // The whole resulting text is split on EndCharSet, and each non-empty
                        // piece must parse as an int. If the set contains '.', "12.5" passes as
                        // "12" and "5".
                        String[] stringArray = text.Split(FHt.jHD.T2ep<char>(mFi.Formatting.EndCharSet), StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0;
                             (i < stringArray.Length);
                             i = (i + 1))
                        {
                            if (!int.TryParse(stringArray[i], out _))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the check, such as a failed hex parse, rejects the input.
                return false;
            }
            
            // The first accepted input after stepping closes the open stepping session and calls
            // Gq0V.
            if (this.editSessionOpen)
            {
                this.editSessionOpen = false;
                this.Gq0V();
            }
            
            return true;
        }
        
        protected override void HF72(EventArgs a)
        {
            if (this.suppressTextChanged)
            {
                return;
            }
            
            base.HF72(a);
            // Text-changed handlers run inside the B76.u7H.Fqyb() scope, after the base handling.
            using (B76.u7H.Fqyb())
            {
                this.RaiseTextChanged();
            }
        }
        
        public override bool LF7t()
        {
            return this.optionFlag;
        }
        
        public override void WF7G(bool v)
        {
            this.optionFlag = v;
        }
        
        public override void OnGotFocus(EventArgs a)
        {
            if (this.spinner != null)
            {
                this.spinner.Visible = false;
            }
            
            base.OnGotFocus(a);
        }
        
        public override void cFNk(EventArgs a)
        {
            if (this.GetCommitOnLeave())
            {
                this.CommitText();
            }
            
            // After any commit, the spinner is shown only when FYQh() and yYLP() are true and the
            // spinner is not hidden.
            if ((this.spinner != null) && this.FYQh() && this.yYLP() && !this.GetHideSpinner())
            {
                this.spinner.Visible = true;
            }
            
            base.cFNk(a);
        }
        
        protected override void NFd4(EventArgs a)
        {
            if (this.spinner != null)
            {
                // Also requires CYhI() to be false; unlike cFNk, this can hide the spinner again.
                this.spinner.Visible = ((this.FYQh() && !this.CYhI()) && this.yYLP() && !this.GetHideSpinner());
            }
            
            base.NFd4(a);
        }
        
        protected override void OnResize(X7Z a)
        {
            this.LayoutSpinner();
            base.OnResize(a);
        }
        
        public override void GFvf(C7v a)
        {
            prxs bounds;
            if (this.spinner != null)
            {
                // A press inside the spinner bounds is marked with fqSw(true) and not passed to
                // the base, so the box's own handling does not see it.
                bounds = this.spinner.xYLk();
                if (bounds.Contains(a.Location))
                {
                    a.fqSw(true);
                    return;
                }
            }
            
            base.GFvf(a);
        }
        
        protected override void HF75(g5l a)
        {
            base.HF75(a);
            this.LayoutSpinner();
        }
        
        public override void WF7q()
        {
            base.WF7q();
            this.LayoutSpinner();
        }
        
        private void LayoutSpinner()
        {
            prxs v;
            if (this.spinner == null)
            {
                return;
            }

            // The spinner is placed at the right edge of CYQ8(), moved further left by HqCK()'s
            // width plus 2 when HqCK() is present.
            v = this.CYQ8();
            this.spinner.X = (v.Right - this.spinner.Width);
            if (this.HqCK() != null)
            {
                var button = this.spinner;
                button.X -= (this.HqCK().Width + 2d);
            }
            
            this.hq85();
            // The spinner is 12 wide and one less than the box in height. With a height of 20 the
            // size is 12x19, and the next line places it at Y = 20 - 19 - 1 = 0.
            this.spinner.Size = new wrnp(12d, (this.Height - 1d));
            this.spinner.Y = (this.Height - this.spinner.Size.Height) - 1d;
            this.spinner.ArrowPadding = new prKz(2d, 3d, 2d, 3d);
        }
        
        public void CommitText()
        {
            // When hUM.aUs.Y2qf rejects the text, nothing is committed.
            if (this.GetCommitGuard() && !hUM.aUs.Y2qf(this.Text))
            {
                return;
            }
            
            // The scope is built from SetSuppressTextChanged and the current flag, so HF72 can
            // skip the text change that the next line causes.
            using (var suppression = Disposal.DisposableAction.Set(this.SetSuppressTextChanged, this.suppressTextChanged))
            {
                // Reparsing and reassigning normalises the text. With integer-only on, "007"
                // becomes 7 and shows "7"; out-of-range input is clamped.
                this.Value = this.ParseText();
            }
        }
        
        public double GetStep()
        {
            return this.step;
        }
        
        public void SetStep(double value)
        {
            this.step = value;
        }
        
        protected internal override void YFvo(y7K agr)
        {
            double v;
            AxKeys key;
            // With arrow keys off, every key goes straight to the base handler.
            if (!this.GetArrowKeysEnabled())
            {
                base.YFvo(agr);
                return;
            }
            
            // The step is multiplied by 10 when agr.WqSI() is true. With step 1, Up adds 1 or 10,
            // and PageUp adds 5 or 50.
            v = (agr.WqSI() ? 10 : 1) * this.GetStep();
            key = agr.bqSG();
            if (key == AxKeys.Up)
            {
                this.StepValue(v);
                // Handled keys are marked with CqFz(true), but the base handler still runs below
                // for every key.
                agr.CqFz(true);
            }
            else if (key == AxKeys.Down)
            {
                this.StepValue(-1 * v);
                agr.CqFz(true);
            }
            else if (key == AxKeys.PageUp)
            {
                this.StepValue(this.GetPageFactor() * v);
                agr.CqFz(true);
            }
            else if (key == AxKeys.Next)
            {
                this.StepValue(-1 * this.GetPageFactor() * v);
                agr.CqFz(true);
            }
            
            base.YFvo(agr);
        }
        
        public static NumericSpinBox GetActiveBox()
        {
            return NumericSpinBox.activeBox;
        }
        
        public static void SetActiveBox(object value)
        {
            // The cast throws for a non-NumericSpinBox argument; null is accepted and clears the
            // active box.
            NumericSpinBox.activeBox = ((NumericSpinBox)(value));
        }
        
        protected virtual void StepValue(double delta)
        {
            // A new session starts when none is open or when another box was the last to step.
            // Gq0V is called if any box was active, and then this box becomes the active one.
            if (!this.editSessionOpen || (GetActiveBox() != this))
            {
                this.editSessionOpen = true;
                if (GetActiveBox() != null)
                {
                    this.Gq0V();
                }
                
                SetActiveBox(this);
            }
            
            using (B76.u7H.Fqyb())
            {
                // The old value comes from parsing the current text, so an uncommitted typed
                // number is stepped from.
                var oldVal = this.Value;
                var val = (oldVal + delta);
                if (!this.GetNoWrap())
                {
                    double maximum,
                           minimum;
                    maximum = this.GetMaximum();
                    minimum = this.GetMinimum();
                    // If a step overshoots the limits, a step larger than 1 first lands exactly on
                    // the limit, and stepping again from the limit wraps around. With minimum 0,
                    // maximum 10, value 8 and delta 5, the value becomes 10, then 0. With delta 1
                    // from 10, the value wraps straight to 0.
                    if (val > maximum)
                    {
                        if ((delta > 1) && (oldVal != maximum))
                        {
                            this.Value = maximum;
                        }
                        else
                        {
                            this.Value = minimum;
                        }
                    }
                    else if ((val < minimum))
                    {
                        if ((delta < -1) && (oldVal != minimum))
                        {
                            this.Value = minimum;
                        }
                        else
                        {
                            this.Value = maximum;
                        }
                    }
                    else
                    {
                        this.Value = val;
                    }
                }
                else
                {
                    // With NoWrap set, the Value setter's clamp holds the value at the limit.
                    this.Value = val;
                }
                
                // Compares against the reparsed text, so a step that is clamped to the same value
                // raises no event.
                if ((oldVal != this.Value))
                {
                    this.RaiseValueStepped();
                }
            }
        }
        
        public bool Indeterminate
        {
            get => this.indeterminate; set => this.indeterminate = value; }
        
        public virtual void ApplyPropertyValue(GreV<double> value, double uniPerInch = 72)
        {
            double doubleVal;
            // When yig.q2QI is true for the name, the value is multiplied by 100, so 0.5 shows as
            // 50.
            doubleVal = (yig.q2QI(value.Name) ? (value.Value * 100) : (value.Value));
            if ((value.Name == PName.CHARACTER_SPACING) || (value.Name == PName.LINE_SPACING))
            {
                // Character and line spacing pass through orKY.DrKi.jnWp with 72.
                doubleVal = orKY.DrKi.jnWp(doubleVal, 72d);
            }
            else if ((value.Name == PName.FONT_SIZE) && FHt.jHD.L2ec(hOX.TOf.rqMj(value, uniPerInch)))
            {
                // For font size, the text from hOX.TOf.rqMj with uniPerInch replaces the number
                // whenever FHt.jHD.L2ec accepts that text.
                doubleVal = double.Parse(hOX.TOf.rqMj(value, uniPerInch));
            }
            
            // The box is updated only if it is empty, shows a different value, or the
            // indeterminate state changed; an indeterminate value clears the text.
            if (this.Text == "" || this.Value != doubleVal ||
                (this.Indeterminate != value.Indeterminate))
            {
                this.Indeterminate = value.Indeterminate;
                if (this.Indeterminate)
                {
                    this.Text = "";
                }
                else
                {
                    this.Value = doubleVal;
                }
            }
        }
        
        public override void OnPaint(v7P a)
        {
            base.OnPaint(a);
            if (this.spinner != null)
            {
                if (this.spinner.Visible)
                {
                    // The spinner is painted after the box itself, and only while visible.
                    this.spinner.Draw(a.OqSN());
                }
            }
        }
        
        public bool IsOverSpinner()
        {
            if (this.spinner == null)
            {
                return false;
            }

            return this.spinner.CYQZ();
        }
        
        private void SetSuppressTextChanged(bool value)
        {
            this.suppressTextChanged = value;
        }
        
        private partial class SpinButton : kwG
        {
            private readonly NumericSpinBox owner;
            
            public prKz ArrowPadding;
            /// <summary>
            /// The repeat fields are static, so a single auto-repeat, aimed at repeatTarget, runs
            /// at a time across all spin buttons.
            /// </summary>
            private static readonly M2U repeatTimer;
            private static double repeatDelta = 0;
            private static long repeatTicks = 0;
            private static NumericSpinBox repeatTarget = null;

            public SpinButton(NumericSpinBox parent)
            {
                this.owner = parent;
            }

            private void StartRepeat(bool up)
            {
                int direction;
                // One step is applied at once; the timer then applies further steps according to
                // repeatTicks.
                repeatTarget = this.owner;
                if (up)
                {
                    direction = 1;
                }
                else
                {
                    direction = -1;
                }

                repeatDelta = direction * repeatTarget.GetStep();
                StepTarget();
                repeatTicks = 1;
                repeatTimer.Start();
            }

            private void StopRepeat()
            {
                repeatTimer.Stop();
                var target = repeatTarget;
                if (target != null)
                {
                    // Calls Fq0N on the target, then clears the target, so a late StepTarget does
                    // nothing.
                    target.Fq0N();
                }
                repeatTarget = null;
            }

            /// <summary>
            /// Sets the pace of the repeat. Ticks 1–25 step on multiples of 5, which is 5 steps.
            /// Ticks 26–50 step on even ticks or multiples of 5, which is 13 even ticks plus 35 and
            /// 45, so 15 steps. From tick 51 on, every tick steps.
            /// </summary>
            private static void OnRepeatTick(object a, object b)
            {
                if (repeatTicks > 50)
                {
                    StepTarget();
                }
                else if (repeatTicks > 25)
                {
                    if ((repeatTicks % 2) == 0 || (repeatTicks % 5) == 0)
                    {
                        StepTarget();
                    }
                }
                else if ((repeatTicks % 5) == 0)
                {
                    StepTarget();
                }
                
                repeatTicks++;
            }

            private static void StepTarget()
            {
                var delta = repeatDelta;
                // The delta is multiplied by 10 when B7o.O78.cqyg() is true.
                if (B7o.O78.cqyg())
                {
                    delta = delta * 10;
                }
                
                var target = repeatTarget;
                if (target != null)
                {
                    target.StepValue(delta);
                }
            }

            public void Draw(FrbA a)
            {
                // The top half is a filled rectangle from Y+1 with a height of Height/2-2, with a
                // triangle at angle 0. The bottom half starts at the middle plus 2 and has its
                // triangle at -180. With Height 20 at Y 0, the rectangles start at 1 and 12 and
                // each is 8 tall.
                a.FFQD(hOX.TOf.Uqam().TextBoxBorderColor.mnQn(),
                       new prxs(xYLk().X + 1, xYLk().Y + 1, xYLk().Width - 1, xYLk().Height / 2d - 2));
                a.kFQ9(hOX.TOf.Uqam().DataGridCellTextColor.mnQn(),
                       ShapeGeometry.ShapePath.Triangle(
                           new prxs((xYLk().X + 3), (xYLk().Y + 3), (this.Width - 5), (this.Height / 2d - 7)), 0,
                           null));
                a.FFQD(hOX.TOf.Uqam().TextBoxBorderColor.mnQn(),
                       new prxs(xYLk().X + 1, ((xYLk().Y + xYLk().Height / 2d) + 2), xYLk().Width - 1,
                                (xYLk().Height / 2d - 2)));
                a.kFQ9(hOX.TOf.Uqam().DataGridCellTextColor.mnQn(),
                       ShapeGeometry.ShapePath.Triangle(
                           new prxs((xYLk().X + 3), ((xYLk().Cc7L() + 5)), (this.Width - 5), (this.Height / 2d - 7)),
                           -180, null));
            }
            
            private bool IsInUpperHalf(srxh a)
            {
                // CYQ8() is reduced by half the height, and the point test decides the direction:
                // true gives a positive step in StartRepeat.
                var v = this.CYQ8() - new wrnp(0d, this.Height / 2d);
                return v.Contains(a);
            }
            
            public override void GFvf(C7v a)
            {
                // Pressing starts the repeat, and releasing in bFrM stops it and calls Fq0N on the
                // target.
                this.jYQP(true);
                this.StartRepeat(this.IsInUpperHalf(a.Location));
                base.GFvf(a);
            }
            
            public override void bFrM(C7v a)
            {
                this.jYQP(false);
                this.StopRepeat();
                base.bFrM(a);
            }
        }
    }
}
