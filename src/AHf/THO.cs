/*
 * Edits an image color transform through an on/off switch, a reset link and four sliders for hue,
 * saturation, brightness and contrast, stacked in a 260-wide vertical container under a one-row
 * header. pCMd copies an incoming property value into the controls while the vb8 flag is set, so
 * the change handlers skip those programmatic updates, and nCMH reads the controls back into a new
 * transform. User edits arrive at OnValueChanged or OnResetClicked, which clear Indeterminate,
 * raise Vbd and invalidate the container. The switch state decides whether the sliders are active,
 * both on load and on each edit.
 */
using System;
using System.Collections.Generic;
#pragma warning disable
namespace AHf
{
	public class THO : THY.HHF
	{
		private readonly UA3.LabeledSliderNumberBox saturationSlider;

		private readonly UA3.LabeledSliderNumberBox brightnessSlider;

		private readonly UA3.LabeledSliderNumberBox contrastSlider;

		private readonly UA3.LabeledSliderNumberBox hueSlider;

		private readonly Htz.utm enabledSwitch;

		private readonly Eff.wfO resetLink;
		public Dictionary<Quaratia.Constants.PName, UA3.LabeledSliderNumberBox> r7w;

		public THO(Quaratia.Constants.PName name)
		: base(name)
		{
			VxDz.txDm.oWct5B();

			VnM.jni content = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null)
			{
				Vertical = true,
				Width = 260.0
			};
			fsxn(content);
			ebo = content;

			Eff.wfO link = new Eff.wfO();
			link.Link = true;
			link.Qs8T(true);
			link.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(31924));
			resetLink = link;

			Htz.utm toggle = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(31938)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			toggle.SetShown(true);
			enabledSwitch = toggle;
			// Toggling the switch goes through the same handler as the sliders, so the sliders
			// become active or inactive as soon as it changes.
			enabledSwitch.Av6m(OnValueChanged);

			global::MelsaVan.Models.Grid.GridTrackSizeList header = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// Three header columns: the switch and the reset link size to fit, with a fixed
			// 108-wide column between them that the empty control added below occupies; one
			// fit-sized row holds all three.
			header.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[3]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(108.0, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			header.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			header.Margin = new global::Quaratia.RectD(15.0, 15.0, 15.0, 5.0);
			header.AddControls(new GnV.JnP[3] { enabledSwitch, new GnV.JnP(), resetLink });
			resetLink.osDP(OnResetClicked);

			// The third and fourth arguments bound each slider (hue -180 to 180, saturation 0 to
			// 2, brightness -1 to 1, contrast 0 to 4), and the sixth matches the value
			// OnResetClicked restores for that slider.
			hueSlider = new UA3.LabeledSliderNumberBox(wxDc.FxDB.bJku(31966), "", -180.0, 180.0, 90.0, 0.0, 1.0);
			hueSlider.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 0.0);
			saturationSlider = new UA3.LabeledSliderNumberBox(wxDc.FxDB.bJku(31978), "", 0.0, 2.0, 1.0, 1.0, 0.01);
			saturationSlider.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 0.0);
			brightnessSlider = new UA3.LabeledSliderNumberBox(wxDc.FxDB.bJku(32004), "", -1.0, 1.0, 1.0, 0.0, 0.01);
			brightnessSlider.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 0.0);
			contrastSlider = new UA3.LabeledSliderNumberBox(wxDc.FxDB.bJku(32030), "", 0.0, 4.0, 1.0, 1.0, 0.01);
			// Only the last slider has a bottom margin, matching the 15 at the top of the header.
			contrastSlider.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 15.0);

			Value = nxde.UxdK.Hm1U;

			saturationSlider.Input.Slider.pvXv(OnValueChanged);
			brightnessSlider.Input.Slider.pvXv(OnValueChanged);
			contrastSlider.Input.Slider.pvXv(OnValueChanged);
			hueSlider.Input.Slider.pvXv(OnValueChanged);
			esak(OnContentRefresh);
			gsxS().AddControls(new GnV.JnP[5] { header, hueSlider, saturationSlider, brightnessSlider, contrastSlider });
			pCME(VbQ);
			QsaZ(HbG);
		}

		private void OnContentRefresh(object sender, EventArgs e)
		{
			gsxS().Invalidate(false, false);
		}

		public override void pCMd(dxd7.PropertyValue a)
		{
			// The guard is built on SetSuppressed and disposed in the finally block, so the vb8
			// flag it manages is reset even if the cast below throws; while vb8 is set,
			// OnValueChanged and OnResetClicked return at once.
			Disposables.DisposableAction guard = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetSuppressed), vb8);
			try
			{
				Indeterminate = a.Indeterminate;
				// Cast through object: a property value of any other type throws
				// InvalidCastException here.
				ColorTransforms.ImageColorTransform value = ((yxda.Cxdq<ColorTransforms.ImageColorTransform>)(object)a).Value;
				saturationSlider.Value = value.ColorSaturation;
				brightnessSlider.Value = value.ColorBrightness;
				contrastSlider.Value = value.ColorContrast;
				hueSlider.Value = value.HueRotation;
				enabledSwitch.Selected = value.On;
				// Slider activity is taken from the switch after the assignment, the same rule
				// OnValueChanged applies.
				bool selected = enabledSwitch.Selected;
				hueSlider.SetActive(selected);
				contrastSlider.SetActive(selected);
				brightnessSlider.SetActive(selected);
				saturationSlider.SetActive(selected);
				// Vbd is raised explicitly because the suppressed handlers do not raise it for
				// this load.
				Vbd.Raise(this, EventArgs.Empty);
			}
			finally
			{
				if (guard != null)
				{
					((IDisposable)guard).Dispose();
				}
			}
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			// Returns early during pCMd so loading a value is not reported as a user edit.
			if (vb8)
			{
				return;
			}
			bool selected = enabledSwitch.Selected;
			hueSlider.SetActive(selected);
			contrastSlider.SetActive(selected);
			brightnessSlider.SetActive(selected);
			saturationSlider.SetActive(selected);
			// Any edit replaces a possibly indeterminate loaded value with the concrete values now
			// in the controls.
			Indeterminate = false;
			Vbd.Raise(this, EventArgs.Empty);
			gsxS().Invalidate(false, false);
		}

		private void OnResetClicked(object sender, EventArgs e)
		{
			if (vb8)
			{
				return;
			}
			// Restores hue 0, saturation 1, brightness 0 and contrast 1; the switch is left as it
			// is, so a reset does not turn the transform on or off.
			saturationSlider.Value = 1.0;
			brightnessSlider.Value = 0.0;
			contrastSlider.Value = 1.0;
			hueSlider.Value = 0.0;
			Indeterminate = false;
			Vbd.Raise(this, EventArgs.Empty);
			gsxS().Invalidate(false, false);
		}

		public override object nCMH()
		{
			// Builds a fresh transform from the controls on each call; Indeterminate is not part
			// of the result.
			return new ColorTransforms.ImageColorTransform
			{
				On = enabledSwitch.Selected,
				ColorSaturation = saturationSlider.Value,
				ColorBrightness = brightnessSlider.Value,
				ColorContrast = contrastSlider.Value,
				HueRotation = hueSlider.Value
			};
		}

		/// <summary>
		/// Callback the guard in pCMd uses to set and clear vb8.
		/// </summary>
		private void SetSuppressed(bool suppressed)
		{
			vb8 = suppressed;
		}
	}
}
