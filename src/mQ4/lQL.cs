/*
 * A header control that draws a horizontal line near its top, then has the current theme draw its
 * caption with an arrow indicator. Setting Text or the expanded state invalidates the control only
 * when the value changes. One flag decides whether a styled version of the text, split at "(*)",
 * goes to the theme, and another picks which of two line calls draws the top line.
 */
namespace mQ4 {
	public class lQL : Gnl.Unr {
		private string text = null;
		private bool expanded;
		private bool attributedTextShown = false;
		private bool separatorShown = false;
		private System.Guid id;

		public override string Text {
			get {
				return text;
			}
			set {
				if (text != value) {
					text = value;
					Invalidate(false, false);
				}
			}
		}

		public bool zfX() {
			return expanded;
		}

		public void wfA(bool a) {
			if (expanded != a) {
				expanded = a;
				Invalidate(false, false);
			}
		}

		public bool YfL() {
			return attributedTextShown;
		}

		/// <summary>
		/// This setter does not invalidate, so the new value is used only at the next paint caused
		/// elsewhere; the same holds for y5M.
		/// </summary>
		public void Kfz(bool a) {
			attributedTextShown = a;
		}

		public Y2a.I2u AttributedString {
			get {
				// StringSplitOptions.None keeps empty pieces, so "Name(*)" gives ["Name", ""].
				string[] parts = (Text ?? "").Split(new[] { "(*)" }, System.StringSplitOptions.None);

				// Unlike the other two runs, this typeface takes an extra Pm5K() step.
				x2q.j27 head = new x2q.j27(Wgh.zgc.RTqu<string>(parts), null) {
					Typeface = norratra.HtN.Current.xvNC().Pm5K().Om5e(),
					Size = norratra.HtN.Current.WvNT(),
					Color = norratra.HtN.avcn().MediumTextColor
				};

				x2q.j27 asterisk = new x2q.j27("(*)", null) {
					Typeface = norratra.HtN.Current.xvNC().Om5e(),
					Size = norratra.HtN.Current.WvNT(),
					Color = norratra.HtN.avcn().MediumTextColor
				};

				x2q.j27 tail = new x2q.j27(Wgh.zgc.mTqK<string>(parts), null) {
					Typeface = norratra.HtN.Current.xvNC().Om5e(),
					Size = norratra.HtN.Current.WvNT(),
					Color = norratra.HtN.avcn().MediumTextColor
				};

				// The runs are joined as head, marker, tail, and the "(*)" run is present even
				// when Text has no marker.
				return Y2a.I2u.fv4T(new C9f.z9O[] {
					head,
					asterisk,
					tail
				});
			}
		}

		public bool f5h() {
			return separatorShown;
		}

		public void y5M(bool a) {
			separatorShown = a;
		}

		public System.Guid A5T() {
			return id;
		}

		public void v50(System.Guid a) {
			id = a;
		}

		protected override void mC2Q(System.EventArgs a) {
			Invalidate(false, false);
			base.mC2Q(a);
		}

		public override void OnPaint(rvy.pvb a) {
			base.OnPaint(a);
			// Both line calls are inset from each side by JvnJ(), inside bounds offset by (0, 2).
			gxqi.Qxqy ctlBounds = ClientRectangle - new global::Geometry.Vector2D(0, 2);
			if (f5h()) {
				a.uvkq().tCym(norratra.HtN.avcn().PopupBorderColor.Pm7S(), ctlBounds.X + norratra.HtN.JvnJ(), ctlBounds.Y + 1, ctlBounds.Right - norratra.HtN.JvnJ(), ctlBounds.Y);
			} else {
				a.uvkq().oCyy((norratra.HtN.avcn().PrimaryBorderColor.lm7n(1)), ((ctlBounds.X + norratra.HtN.JvnJ())), ctlBounds.Y, ((ctlBounds.Right - norratra.HtN.JvnJ())), ctlBounds.Y);
			}

			Quaratia.Platform.ControlState controlState = fnN.xn3.VsF7(this);

			{
				norratra.HtN theme = norratra.HtN.Current;
				Ix7j.jx7C graphics = a.uvkq();
				string caption = Text ?? "";
				{
					gxqi.Qxqy bounds = ClientRectangle;
					// The theme takes a collapsed flag, the inverse of the expanded state.
					bool collapsed = !zfX();
					Quaratia.Platform.HeaderControlIndicatorType indicator = Quaratia.Platform.HeaderControlIndicatorType.Arrow;
					double scale = AppRuntime.AppHost.Assets.jvSp();
					pxAF.gxAJ font = AppRuntime.AppHost.Assets.yvN3();
					yxAb.GxAR textColor = norratra.HtN.avcn().MediumTextColor.Pm7S();
					string tag = null;
					Quaratia.Platform.ControlState state = controlState;
					{
						// The styled text is built only when the flag is set; otherwise null is
						// passed.
						Y2a.I2u attributedText = !YfL() ? null : AttributedString;
						theme.nvc1(graphics, caption, bounds, collapsed, indicator, scale, font, textColor, tag, state, attributedText);
					}
				}
			}
		}

		public override string ToString() {
			// For example, "$Text = Details $IsExpanded = True".
			return string.Format("$Text = {0} $IsExpanded = {1}", Text, zfX());
		}
	}
}
