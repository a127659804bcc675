/*
 * A numeric text box that turns its text into a double clamped between a minimum and a maximum and
 * writes values back as decimal, integer or hex text. Reads go through ParseText and writes
 * through the Value setter, which also records a raw value used as a fallback for unparsable text.
 * Keyboard keys and optional spin buttons both change the number through StepValue, which raises
 * ValueStepped only when the parsed value really changes. A static active box and the spin
 * buttons' static repeat timer are shared by every instance, so only one box steps or auto-repeats
 * at a time.
 */
using System;
using System.Globalization;

using Quaratia.Constants;

namespace mUmu 
{
	public partial class NumericTextBox : KUQl.PUQK
	{
		private readonly NumericTextBox.SpinButtons spinButtons;
		/// <summary>
		/// Last clamped value written through the Value setter; ParseText falls back to it when the
		/// text cannot be evaluated.
		/// </summary>
		private double rawValue;
		private string placeholderText;
		private double placeholderValue;
		private string placeholderDisplayText;
		private pIyO.SimpleWeakEvent textEditedHandlers;
		private pIyO.SimpleWeakEvent valueSteppedHandlers;
		private double minimum;
		private double maximum;
		/// <summary>
		/// Multiplier for PageUp and Next, fixed at 5 by the constructor.
		/// </summary>
		private readonly int largeStepFactor;
		private bool keyboardStepping;
		private bool wrapAround;
		private int numberBase;
		private bool integersOnly;
		private bool commitOnLostFocus;
		/// <summary>
		/// Readonly and set to true in the constructor, so CommitText always skips null or empty
		/// text.
		/// </summary>
		private readonly bool conditionalCommit;
		private bool placeholderEnabled;
		private bool spinButtonsHidden;
		private bool optionEnabled;
		private bool suppressTextEdited;
		private double step;
		/// <summary>
		/// Shared by all instances: the box that most recently started a stepping run in StepValue.
		/// </summary>
		private static NumericTextBox activeBox;
		/// <summary>
		/// Set when a stepping run starts in StepValue and cleared by the next accepted input in
		/// IsAcceptableInput, which then calls BUQ7.
		/// </summary>
		private bool stepping;
		private bool indeterminate;

		/// <summary>
		/// Starts with the Int64 range as bounds, integer-only base 10, step 1 and raw value 0.
		/// Without spin buttons it returns early and spinButtons stays null, which is why every
		/// later use checks for null.
		/// </summary>
		public NumericTextBox(bool withSpinButtons = true) {
			placeholderText = "";
			placeholderDisplayText = "";
			optionEnabled = true;
			step = 1.0;

			SetMinimum( Int64.MinValue );
			SetMaximum( Int64.MaxValue );
			largeStepFactor = 5;
			SetKeyboardStepping(true);
			SetIntegersOnly(true);
			Base = 10;
			SetCommitOnLostFocus(true);
			conditionalCommit = true;

			SetRawValue(0.0);

			PUfd(false);
			if(!withSpinButtons) { return; }
			spinButtons = new SpinButtons(this) {
				Width = 10,
				Height = Height,
				Visible = false,
			};
			vOFS(spinButtons, true);
		}

		/// <summary>
		/// A null or empty placeholder keeps placeholderText as "", so Text is then set to the
		/// empty string.
		/// </summary>
		public NumericTextBox(bool usePlaceholder, bool withSpinButtons, String placeholder = null) : this(withSpinButtons)
		{
			if(!usePlaceholder) { return; }
			SetPlaceholderEnabled(true);
			if(!EVXj.StringExtensions.IsNullOrEmpty(placeholder)) { placeholderText = placeholder; }
			Text = placeholderText;
		}

		public Double GetRawValue() { return rawValue; }

		public void SetRawValue(Double value)
		{
			rawValue = value;
		}

		public void SetPlaceholderText(String text)
		{
			SetPlaceholderEnabled(true);
			placeholderText = text;
		}

		/// <summary>
		/// While the placeholder is showing, placeholderDisplayText is returned instead of the base
		/// result.
		/// </summary>
		public override String ILZ2()
		{
			if(GetPlaceholderEnabled() && Text == placeholderText) { return placeholderDisplayText; }
			return base.ILZ2();
		}

		/// <summary>
		/// Paired with QLpk: the same yUmk handler is added here and removed there, so each call
		/// here needs its matching call there.
		/// </summary>
		protected override void SLpa()
		{
			((oU7I.AU7V)kUnV).WLzf(new System.EventHandler<O155.J15P>(yUmk));
			base.SLpa();
		}

		protected override void QLpk()
		{
			((oU7I.AU7V)kUnV).PLzv(new System.EventHandler<O155.J15P>(yUmk));
			base.QLpk();
		}

		/// <summary>
		/// The getter parses Text on every read, so reading right after typing gives the typed
		/// number, not the last assigned one.
		/// </summary>
		public virtual Double Value
		{
			get { return ParseText(); }
			set
			{
				// Clamps first, so with a minimum of 0 and a maximum of 100, assigning 150 stores
				// and shows 100.
				Double clamped = Math.Max(Math.Min(value, GetMaximum()), GetMinimum());
				SetRawValue(clamped);
				if(GetPlaceholderEnabled() && global::Utilities.Numerics.NumericExtensions.IsNear(clamped, placeholderValue, 1e-05)) { Text = placeholderText; return; }
				if(Base == 16 || GetIntegersOnly())
				{
					// Rounds away from zero before the int cast: 2.5 becomes 3 and -2.5 becomes
					// -3.
					int rounded = (int)global::Utilities.Numerics.NumericExtensions.Round(clamped, 0, MidpointRounding.AwayFromZero);
					// In hex the formatted string loses its first two characters before it is
					// shown.
					Text = Base != 16 ? rounded.ToString() : rounded.ToString(lLQ0.ELQe.ULf1(401144)).Substring(2);
				}
				else
				{
					Text = clamped.ToString(lLQ0.ELQe.ULf1(401152));
				}
			}
		}

		/// <summary>
		/// Starts from the minimum, so a hex string that fails to parse yields the minimum; every
		/// branch goes through the final clamp.
		/// </summary>
		private Double ParseText()
		{
			String text = Text;
			Double result = GetMinimum();
			// Empty or placeholder text also resets the raw value to 0, and the result 0 is still
			// clamped, giving the minimum when the minimum is above 0.
			if(EVXj.StringExtensions.IsNullOrEmpty(text) || (GetPlaceholderEnabled() && text == placeholderText))
			{
				SetRawValue(0.0);
				result = 0.0;
			}
			else if(Base == 16)
			{
				long hex;
				if(long.TryParse(text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out hex)) { result = hex; }
			}
			else
			{
				int integer;
				Double number;
				if(GetIntegersOnly() && int.TryParse(text, out integer)) { result = integer; }
				else if(text == lLQ0.ELQe.ULf1(1512)) { result = GetRawValue(); }
				else if(!GetIntegersOnly() && Double.TryParse(text, out number)) { result = number; }
				else
				{
					// Text that neither numeric parse accepts goes to X1aF; a null result falls
					// back to the last raw value instead of failing.
					Double? evaluated = V1aL.a1aq.X1aF(text, GetIntegersOnly());
					result = evaluated.HasValue ? evaluated.Value : GetRawValue();
				}
			}
			return Math.Max(Math.Min(result, GetMaximum()), GetMinimum());
		}

		/// <summary>
		/// The handler list is created on first subscription; removing or raising before that does
		/// nothing.
		/// </summary>
		public void AddTextEdited( System.EventHandler handler)
		{
			if(textEditedHandlers == null) { textEditedHandlers = new pIyO.SimpleWeakEvent(); }
			textEditedHandlers.Add(handler, true);
		}

		public void RemoveTextEdited( System.EventHandler handler)
		{
			if(textEditedHandlers == null) { return; }
			textEditedHandlers.Remove(handler);
		}
		
		protected void OnTextEdited()
		{
			if(textEditedHandlers == null) { return; }
			textEditedHandlers.Raise(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Works like AddTextEdited, but feeds OnValueStepped, which StepValue calls only when the
		/// value changed.
		/// </summary>
		public void AddValueStepped(System.EventHandler handler)
		{
			if(valueSteppedHandlers == null) { valueSteppedHandlers = new pIyO.SimpleWeakEvent(); }
			valueSteppedHandlers.Add(handler, true);
		}

		public void RemoveValueStepped(System.EventHandler handler)
		{
			if(valueSteppedHandlers == null) { return; }
			valueSteppedHandlers.Remove(handler);
		}
		
		protected void OnValueStepped()
		{
			if(valueSteppedHandlers == null) { return; }
			valueSteppedHandlers.Raise(this, System.EventArgs.Empty);
		}

		public Double GetMinimum () { return minimum;}

		public void SetMinimum(Double value)
		{
			minimum = value;
		}
	    
		public Double GetMaximum () { return maximum;}

		public void SetMaximum(Double value)
		{
			maximum = value;
		}

		public int GetLargeStepFactor () { return largeStepFactor;}

		public Boolean GetKeyboardStepping () { return keyboardStepping;}

		public void SetKeyboardStepping(Boolean value)
		{
			keyboardStepping = value;
		}

		public Boolean GetWrapAround () { return wrapAround;}

		public void SetWrapAround(Boolean value)
		{
			wrapAround = value;
		}

		public int Base
		{
			get { return numberBase; }
			set { numberBase = value; }
		}

		public Boolean GetIntegersOnly () { return integersOnly;}

		public void SetIntegersOnly(Boolean value)
		{
			integersOnly = value;
		}
	    
		public Boolean GetCommitOnLostFocus () { return commitOnLostFocus;}

		public void SetCommitOnLostFocus(Boolean value)
		{
			commitOnLostFocus = value;
		}
	    
		public Boolean GetConditionalCommit () { return conditionalCommit;}

		public Boolean GetPlaceholderEnabled () { return placeholderEnabled;}

		public void SetPlaceholderEnabled(Boolean value)
		{
			placeholderEnabled = value;
		}
	    
		public Boolean GetSpinButtonsHidden () { return spinButtonsHidden;}

		public void SetSpinButtonsHidden(Boolean value)
		{
			spinButtonsHidden = value;
		}

		/// <summary>
		/// When W1J5 is false, the args receive the negation of IsAcceptableInput for the incoming
		/// text before the base handler runs.
		/// </summary>
		protected internal override void GLaE(j1J6.r1JR args)
		{
			if(!args.W1J5())
				args.I1J4( !IsAcceptableInput( args.Text ) );
			base.GLaE( args );
		}

		private bool IsAcceptableInput(String input)
		{
			try
			{
				// Candidate text is the text before UUvg(), then the input, then the text from
				// UUvg()+dUvc(), capped at Text.Length.
				String candidate = String.Concat(EVXj.StringExtensions.SubstringRange(Text, 0L, UUvg()),
					input,
					EVXj.StringExtensions.SubstringFrom(Text, Math.Min( UUvg() + dUvc(), Text.Length )));
				if(candidate == "") { }
				else if(Base == 16)
				{
					// In hex, input with leading or trailing whitespace is rejected, and one
					// leading minus is stripped before parsing.
					if(input.Trim() != input)
						return false;
					if(candidate.StartsWith("-")) { candidate = candidate.Substring( 1, candidate.Length - 1); }
				
					// Throws on non-hex characters or on values beyond int range; the catch below
					// turns that into a rejection.
					int.Parse( candidate, NumberStyles.HexNumber);
				}
				else
				{
					char[] chars = input.ToCharArray();
					foreach(char c in chars)
					{
						// Checked before the other tests, so '.' is rejected in integer mode even
						// when Y1aY contains it.
						if(c == '.' && GetIntegersOnly()) { return false; }
						if(Char.IsNumber(c)) { continue; }
						if(V1aL.a1aq.Y1aY.Contains(c)) { continue; }
						return false;
					}

					// The candidate is split on the Y1aY characters and every non-empty piece must
					// parse as an int.
					String[] parts = candidate.Split( eVaz.mVap.eVCO<char>(V1aL.a1aq.Y1aY), StringSplitOptions.RemoveEmptyEntries );
					foreach(String part in parts)
					{
						int i;
						if(int.TryParse(part, out i)) { continue; }
						return false;
					}
				}
			} catch {
				return false;
			}
			
			// Only input that got this far clears a pending stepping run.
			if(stepping)
			{
				stepping = false;
				BUQ7();
			}
			return true;
		}

		protected override void qLp7(System.EventArgs args)
		{
			// True while CommitText reformats the text, so that reformatting raises no TextEdited.
			if(suppressTextEdited) { return; }
			base.qLp7( args );
			using(Y1pD.T1p7.k1p2())
			{
				OnTextEdited();
			}
		}

		public override bool vLpD() { return optionEnabled;}

		public override void ILpC(bool value)
		{
			optionEnabled = value;
		}

		public override void OnGotFocus( System.EventArgs args)
		{
			if(spinButtons != null) { spinButtons.Visible = false; }
			base.OnGotFocus( args );
		}
		
		/// <summary>
		/// Commits the text first, then shows the spin buttons if YOs7 and CO95 hold and they are
		/// not hidden.
		/// </summary>
		public override void cLSa( System.EventArgs args)
		{
			if(GetCommitOnLostFocus())
			{
				CommitText();
			}
			if(spinButtons != null && YOs7() && CO95() && !GetSpinButtonsHidden())
			{
				spinButtons.Visible = true;
			}
			base.cLSa(args);
		}

		public Double GetStep () { return step;}

		public void SetStep(Double value)
		{
			step = value;
		}
	    
		protected override void cLWe(System.EventArgs args)
		{
			if(spinButtons != null)
			{
				spinButtons.Visible = YOs7() && !tOHB() && CO95() && !GetSpinButtonsHidden();
			}
			base.cLWe( args );
		}
		
		protected override void OnResize( m12L.X12q args )
		{
			LayoutSpinButtons();
			base.OnResize( args );
		}

		/// <summary>
		/// Presses inside the spin button area call b1Jm(true) and skip the base handler.
		/// </summary>
		public override void DL04(q1JU.P1J1 args)
		{
			if(spinButtons != null && spinButtons.GO90().Contains(args.Location))
			{
				args.b1Jm(true);
				return;
			}
			base.DL04(args);
		}
		
		protected override void SLpZ(B148.r144 args)
		{
			base.SLpZ(args);
			LayoutSpinButtons();
		}
		
		public override void aLpR ()
		{
			base.aLpR ();
			LayoutSpinButtons ();
		}

		/// <summary>
		/// The height is set to Height - 1 and Y to Height - that - 1, so Y is 0; with Height 20
		/// the buttons are 12 by 19 at Y 0. X leaves room for pUfW() plus 2 when it is present.
		/// </summary>
		private void LayoutSpinButtons()
		{
			if(spinButtons == null) { return; }
			spinButtons.X = wO9U().Right - spinButtons.Width;
			if(pUfW() != null) { spinButtons.X -= pUfW().Width + 2; }
			kUvB();
			spinButtons.Size = new global::Geometry.Size2D(12, Height - 1);
			spinButtons.Y = Height - spinButtons.Size.Height - 1;
			spinButtons.ButtonPadding = new BAW8.BoundingBox( 2, 3, 2, 3);
		}

		/// <summary>
		/// Reassigning Value from ParseText clamps and reformats the typed text, e.g. "007" becomes
		/// "7" in integer mode.
		/// </summary>
		public void CommitText()
		{
			if(GetConditionalCommit() && !EVXj.StringExtensions.IsNotNullOrEmpty(Text)) { return; }
			// The scope is handed SetSuppressTextEdited and the current flag; qLp7 returns without
			// raising TextEdited whenever that flag is true.
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetSuppressTextEdited), suppressTextEdited))
			{
				Value = ParseText();
			}
		}

		protected internal override void OL0r(S18i.p18b args)
		{
			if(GetKeyboardStepping())
			{
				// With s187 the step is multiplied by 10, so a step of 1 with PageUp moves by 5 ×
				// 10 = 50. Handled keys call J18n(true), and the base always runs.
				int multiplier = args.s187() ? 10 : 1;
				Double amount = multiplier * GetStep();
				AxKeys key = args.l18X();
				switch(key)
				{
					case AxKeys.Up:
						StepValue(amount);
						args.J18n(true);
						break;
					case AxKeys.Down:
						StepValue(-amount);
						args.J18n(true);
						break;
					case AxKeys.PageUp:
						StepValue(GetLargeStepFactor() * amount);
						args.J18n(true);
						break;
					case AxKeys.Next:
						StepValue(-GetLargeStepFactor() * amount);
						args.J18n(true);
						break;
				}
			}
			base.OL0r(args);
		}

		public static NumericTextBox GetActiveBox() {	return activeBox;	}

		/// <summary>
		/// Casts its argument, so anything other than a NumericTextBox or null throws an
		/// InvalidCastException.
		/// </summary>
		public static void SetActiveBox(object box) {	activeBox = (NumericTextBox)box; }

		protected virtual void StepValue(double amount)
		{
			// A new run starts on the first step or when another box was active; BUQ7 is then
			// called on this box, not on the old one.
			if( !stepping || NumericTextBox.GetActiveBox() != this)
			{
				stepping = true;
				if(NumericTextBox.GetActiveBox() != null) BUQ7();
				NumericTextBox.SetActiveBox( this );
			}

			using(Y1pD.T1p7.k1p2() )
			{
				Double previous = Value;
				Double result = previous + amount;
				if(!GetWrapAround())
				{
					Value = result;
				}
				else
				{
					Double max = GetMaximum();
					Double min = GetMinimum( );
					// With wrapping, a large step first stops at the bound: with range 0..10, from
					// 8 by +5 gives 10, the next +5 wraps to 0; a step of 1 or less past the bound
					// wraps at once.
					if(result > max) {
						if(amount > 1.0 && previous != max)
							Value = max;
						else
							Value = min;
					}
					else if(result < min) {
						if(amount < -1.0 && previous != min)
							Value = min;
						else
							Value = max;
					}
					else 
					{
						Value = result;
					}
				}
				// Compares against the re-parsed Value, so a step that clamping swallows raises no
				// ValueStepped.
				if(previous != Value) OnValueStepped();
			}
		}

		public bool Indeterminate
		{
			get { return indeterminate; }
			set { indeterminate = value; }
		}
		
		public virtual void ApplyProperty( Quaratia.DataModel.Properties.DataProperty<double> property, Double size = 72)
		{
			double d;
			// When jIHM accepts the property name the value is scaled by 100, so 0.5 becomes 50.
			if(!nI9b.oI9j.jIHM(property.Name)) { d = property.Value; } else { d = property.Value * 100; }
			Double value = d;

			if(property.Name == PName.CHARACTER_SPACING || property.Name == PName.LINE_SPACING)
			{
				value = FontServices.FontSpec.zAo8( value, 72.0 );
			} else if(property.Name == PName.FONT_SIZE && eVaz.mVap.jV7v<char>(gUig.yUir.bUi9(property, size))) {
				value = Double.Parse(gUig.yUir.bUi9(property, size));
			}
			
			// Text is only rewritten when it is empty, differs or the indeterminate state changed;
			// an indeterminate property empties the text and leaves the value untouched.
			if(Text == "" || Value != value || Indeterminate != property.Indeterminate)
			{
				Indeterminate = property.Indeterminate;
				if(Indeterminate)
				{
					Text = "" ;
					return;
				}
				Value = value;
			}
		}

		public override void OnPaint(f1JK.i1Ju args)
		{
			base.OnPaint( args );
			// Drawn after the base paint so the buttons sit on top of the text.
			if(spinButtons != null && spinButtons.Visible)
				spinButtons.Draw(args.a1Jl());
		}

		public Boolean GetSpinButtonsPressed()
		{
			if(spinButtons == null )
				return false;
			return spinButtons.kOsP();
		}

		private void SetSuppressTextEdited(bool value)
		{
			suppressTextEdited = value;
		}

		private class SpinButtons : XOFN.YOFg
		{
			private readonly NumericTextBox owner;
			public BAW8.BoundingBox ButtonPadding;
			/// <summary>
			/// Static, so one timer and one target serve all spin buttons and one repeat can run at
			/// a time.
			/// </summary>
			private static readonly zUR5.xURP repeatTimer = new zUR5.xURP(25, OnRepeatTick, null);
			private static double repeatAmount;
			private static long repeatTicks;
			private static NumericTextBox repeatTarget;
			
			public SpinButtons(NumericTextBox box)
			{
				owner = box;
			}
			
			/// <summary>
			/// Steps once at once, then counts ticks from 1 while the timer adds further steps.
			/// </summary>
			private void StartRepeat(bool up)
			{
				repeatTarget = owner;
				int direction = up ? 1 : -1;
				repeatAmount = direction * repeatTarget.GetStep();
				ApplyRepeat();
				repeatTicks = 1;
				repeatTimer.Start();
			}
			
			/// <summary>
			/// Calls uUQ8 on the target before clearing it, so a stop without a start only stops
			/// the timer.
			/// </summary>
			private void StopRepeat()
			{
				repeatTimer.Stop();
				if(repeatTarget != null) { repeatTarget.uUQ8(); }
				repeatTarget = null;
			}
			
			/// <summary>
			/// Repeat speeds up: up to tick 25 only every fifth tick steps, up to tick 50 even
			/// ticks and multiples of 5, and after 50 every tick.
			/// </summary>
			private static void OnRepeatTick(object sender, object args)
			{
				if(repeatTicks > 50 || (repeatTicks > 25 && (repeatTicks % 2) == 0) || (repeatTicks % 5) == 0)
				{
					ApplyRepeat();
				}
				repeatTicks++;
			}

			private static void ApplyRepeat()
			{
				Double amount = repeatAmount;
				// When M1pI is true each repeated step is ten times the base step.
				if(B12G.C123.M1pI()) { amount *= 10; }
				if(repeatTarget != null)
					repeatTarget.StepValue(amount);
			}

			/// <summary>
			/// Draws an upper and a lower half each with a filled box and a triangle at angle 0 and
			/// -180; for a height of 20 the upper box starts at Y+1 and the lower at Y+12, both 8
			/// tall.
			/// </summary>
			public void Draw(xAkU.PAk1 graphics)
			{
				graphics.aFg7(gUig.yUir.zUBD().hL46().pABp(),
					new global::Geometry.Rect(GO90().X + 1,
						GO90().Y + 1,
						GO90().Width - 1,
						GO90().Height / 2 - 2));
				graphics.QFgk(gUig.yUir.zUBD().LL4z().pABp(),
					AAfl.ShapePath.CreateTriangle(new global::Geometry.Rect(GO90().X + 3,
							GO90().Y + 3,
							Width - 5,
							Height / 2 - 7),
						0));
				graphics.aFg7(gUig.yUir.zUBD().hL46().pABp(),
					new global::Geometry.Rect(GO90().X + 1,
						GO90().Y + GO90().Height / 2 + 2,
						GO90().Width - 1,
						GO90().Height / 2 - 2));
				graphics.QFgk(gUig.yUir.zUBD().LL4z().pABp(),
					AAfl.ShapePath.CreateTriangle(new global::Geometry.Rect(GO90().X + 3,
							GO90().IA4B() + 5,
							Width - 5,
							Height / 2 - 7),
						-180));
			}
			
			private Boolean IsInUpperHalf(global::Quaratia.Geometry.Vector2D point)
			{
				return (wO9U() - new global::Geometry.Size2D(0, Height / 2)).Contains(point);
			}

			/// <summary>
			/// iOs5(true) is paired with iOs5(false) in zLWM, and the press half chooses the
			/// direction through IsInUpperHalf.
			/// </summary>
			public override void DL04(q1JU.P1J1 args)
			{
				iOs5(true);
				StartRepeat(IsInUpperHalf(args.Location));
				base.DL04(args);
			}

			public override void zLWM(q1JU.P1J1 args)
			{
				iOs5(false);
				StopRepeat();
				base.zLWM(args);
			}
		}
	}
}
