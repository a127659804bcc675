/*
 * Edits a colour-adjustment setting in a popup with an on/off toggle, a reset link and sliders for
 * hue, saturation, brightness and contrast. sFr9 loads a GreV<SrVx> state into the controls while
 * isUpdating is set. User edits go through OnSettingChanged, which raises valueChangedHandlers,
 * and CFrD reads the controls back into a new SrVx. The toggle's state is passed to VYLW on all
 * four sliders whenever state is loaded or edited.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using cwp;
using GridSizing;
using kKX;
using LOj;
using NrVy;
using OrVn;
using OUX;
using P57;
using qreK;
using Qw3;
using sHu;
using sWC;
using Trex;
using GridDefinitions;

namespace WNW
{
	public class hN2 : CNI.PopupPropertyEditor
	{
		private readonly AKf saturationSlider;

		private readonly AKf brightnessSlider;

		private readonly AKf contrastSlider;

		private readonly AKf hueSlider;

		private readonly XOw enabledToggle;

		private readonly MWO resetLink;

		public Dictionary<PName, AKf> TQB;

		public hN2(PName p) : base(p)
		{
			AwM panel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			panel.Vertical = true;
			panel.Width = 260.0;
			LYRm(panel);
			ContentGroup = panel;

			MWO link = new MWO();
			link.Link = true;
			link.bYLx(true);
			link.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(31766));
			resetLink = link;

			XOw toggle = new XOw(DfF.nf1.i2JE(fraD.xraI.qESJ(31780)), ControlSize.Regular, true, false, false, true);
			toggle.hYLT(true);
			enabledToggle = toggle;
			enabledToggle.eqvX(new EventHandler(OnSettingChanged));

			GridDefinitions.GridDefinition headerGrid = new GridDefinitions.GridDefinition();
			// Three columns: the toggle, an empty kwG of fixed width 108 as a gap, and the reset
			// link.
			headerGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fixed(108.0, double.MinValue), GridSizing.GridSize.Fit });
			headerGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			headerGrid.PYL2(new prKz(15.0, 15.0, 15.0, 5.0));
			headerGrid.LYU6(new kwG[] { enabledToggle, new kwG(), resetLink });
			resetLink.eYmH(new EventHandler<H55>(OnResetClicked));

			// The sixth argument of each slider (0 for hue, 1 for saturation, 0 for brightness, 1
			// for contrast) matches the value OnResetClicked restores.
			hueSlider = new AKf(fraD.xraI.qESJ(31808), "", -180.0, 180.0, 90.0, 0.0, 1.0);
			hueSlider.PYL2(new prKz(15.0, 0.0, 15.0, 0.0));
			saturationSlider = new AKf(fraD.xraI.qESJ(31820), "", 0.0, 2.0, 1.0, 1.0, 0.01);
			saturationSlider.PYL2(new prKz(15.0, 0.0, 15.0, 0.0));
			brightnessSlider = new AKf(fraD.xraI.qESJ(31846), "", -1.0, 1.0, 1.0, 0.0, 0.01);
			brightnessSlider.PYL2(new prKz(15.0, 0.0, 15.0, 0.0));
			contrastSlider = new AKf(fraD.xraI.qESJ(31872), "", 0.0, 4.0, 1.0, 1.0, 0.01);
			contrastSlider.PYL2(new prKz(15.0, 0.0, 15.0, 15.0));
			Value = Xre0.zreQ.KnJI;

			saturationSlider.Bhw.phf.AddTextChangedHandler(new EventHandler(OnSettingChanged));
			brightnessSlider.Bhw.phf.AddTextChangedHandler(new EventHandler(OnSettingChanged));
			contrastSlider.Bhw.phf.AddTextChangedHandler(new EventHandler(OnSettingChanged));
			hueSlider.Bhw.phf.AddTextChangedHandler(new EventHandler(OnSettingChanged));
			// Fires on the event registered through OYi2 and repaints the panel, not recursively
			// and not at once.
			OYi2(new EventHandler(ClearHoverState));

			cYR9().LYU6(new kwG[] { headerGrid, hueSlider, saturationSlider, brightnessSlider, contrastSlider });
			tFvq(new EventHandler(OnContentChanged));
			bYi1(new EventHandler(OnVisibleChanged));
		}

		private void ClearHoverState(object sender, EventArgs e)
		{
			cYR9().WYUT(false, false);
		}

		/// <summary>
		/// The state must be a GreV&lt;SrVx&gt;, otherwise the cast throws. Unlike
		/// OnSettingChanged, it keeps the incoming Indeterminate flag, yet it still raises
		/// valueChangedHandlers once at the end.
		/// </summary>
		public override void sFr9(PropertyValue state)
		{
			// While this scope is open isUpdating is true, so the slider and toggle writes below do not
			// re-enter OnSettingChanged and mark the state as user-edited.
			using (Disposal.DisposableAction.Set(new JHH<bool>(SetUpdating), isUpdating))
			{
				Indeterminate = state.Indeterminate;
				SrVx settings = ((GreV<SrVx>)state).Value;
				saturationSlider.Value = settings.ColorSaturation;
				brightnessSlider.Value = settings.ColorBrightness;
				contrastSlider.Value = settings.ColorContrast;
				hueSlider.Value = settings.HueRotation;
				enabledToggle.Selected = settings.On;
				bool enabled = enabledToggle.Selected;
				hueSlider.VYLW(enabled);
				contrastSlider.VYLW(enabled);
				brightnessSlider.VYLW(enabled);
				saturationSlider.VYLW(enabled);
				valueChangedHandlers.Raise(this, EventArgs.Empty);
			}
		}

		private void OnSettingChanged(object sender, EventArgs e)
		{
			// Ignores changes raised while state is being loaded, so only user edits clear
			// Indeterminate and raise valueChangedHandlers.
			if (isUpdating)
			{
				return;
			}
			// Slider enablement is worked out again on every change, so switching the toggle
			// updates all four sliders in one pass.
			bool enabled = enabledToggle.Selected;
			hueSlider.VYLW(enabled);
			contrastSlider.VYLW(enabled);
			brightnessSlider.VYLW(enabled);
			saturationSlider.VYLW(enabled);
			Indeterminate = false;
			valueChangedHandlers.Raise(this, EventArgs.Empty);
			cYR9().WYUT(false, false);
		}

		/// <summary>
		/// Leaves the toggle and slider enablement as they are; like a user edit, it clears
		/// Indeterminate and raises valueChangedHandlers.
		/// </summary>
		private void OnResetClicked(object sender, EventArgs e)
		{
			if (isUpdating)
			{
				return;
			}
			saturationSlider.Value = 1.0;
			brightnessSlider.Value = 0.0;
			contrastSlider.Value = 1.0;
			hueSlider.Value = 0.0;
			Indeterminate = false;
			valueChangedHandlers.Raise(this, EventArgs.Empty);
			cYR9().WYUT(false, false);
		}

		/// <summary>
		/// Builds a new SrVx from the current control values on each call; Indeterminate is not
		/// read, so an indeterminate editor still reports concrete numbers.
		/// </summary>
		public override object CFrD()
		{
			SrVx srVx = new SrVx();
			srVx.On = enabledToggle.Selected;
			srVx.ColorSaturation = saturationSlider.Value;
			srVx.ColorBrightness = brightnessSlider.Value;
			srVx.ColorContrast = contrastSlider.Value;
			srVx.HueRotation = hueSlider.Value;
			return srVx;
		}

		/// <summary>
		/// Setter handed to DisposableAction.Set in sFr9, which holds isUpdating for the scope; no
		/// other method of this class writes isUpdating.
		/// </summary>
		private void SetUpdating(bool updating)
		{
			isUpdating = updating;
		}
	}
}
