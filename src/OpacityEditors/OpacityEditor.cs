/*
 * Edits an alpha value from 0 to 255 through a color button, an alpha slider and a percentage
 * field laid out in a row. Alpha is the one stored value: the slider and field handlers write into
 * it, and its setter clamps it, pushes it back into both controls and raises AlphaChanged. The
 * updating flag, checked by both handlers, keeps those pushes from feeding back into the setter.
 * Color joins this alpha with the color of the given color control.
 */
using System;
using AlphaSliders;
using Quaratia.Platform;
using b14t;
using bVak;
using f8u;
using hOM0;
using KABK;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using mUmu;
using oJ0;
using pIyO;
using Utilities.Numerics;
using uJX;
using vUEa;
using XOFN;
using YVS5;

namespace OpacityEditors {
	public class OpacityEditor : WidgetMenu, IValueControlExt {
		private readonly IColorControl colorControl;
		private readonly NumericField opacityField;
		private readonly AlphaSlider alphaSlider;
		private readonly ColorButton colorButton;
		private bool updating;

		private int alpha;
		private readonly LazyWeakEvent alphaChanged;

		public OpacityEditor(IColorControl colorControl) : base(true, 0, true, null) {
			alphaChanged = new LazyWeakEvent();
			Vertical = false;
			Padding = 6;
			Disabled = true;
			this.colorControl = colorControl;
			colorButton = new ColorButton { Color = Colors.Default, Size = new Size2D(14, 14) };
			colorButton.Click += OnColorButtonClick;
			alphaSlider = new AlphaSlider { Width = 136, Height = 14 };
			alphaSlider.ValueChanged += OnSliderValueChanged;
			alphaSlider.Color = Colors.White;
			opacityField = new NumericField(true) {
				Editable = true,
				Minimum = 0,
				Maximum = 100,
				Disabled = false,
				Text = StringResources.Get(31112),
				Label = StringResources.Get(18342),
				Width = 41,
				Size = ControlSize.Regular
			};
			opacityField.ValueChanged += OnOpacityFieldValueChanged;
			var elements = new LayoutElement[] {
				new BoxElement(LayoutAlignment.Stretch, LayoutAlignment.Center, default) { Content = colorButton },
				new BoxElement(LayoutAlignment.Stretch, LayoutAlignment.Center, default) { Content = alphaSlider },
				opacityField
			};
			Init(elements);
		}

		/// <summary>
		/// Clicking the color button resets the alpha to zero, fully transparent.
		/// </summary>
		private void OnColorButtonClick(object sender, MouseEventArgs e) {
			Alpha = 0;
		}

		public int Alpha {
			get {
				return alpha;
			}
			set {
				using (FlagScope.Enter(new ugr.Callback<bool>(SetUpdating), updating)) {
					alpha = MathUtil.Clamp(value, 0, 255);
					// The field shows a percentage rounded away from zero, so alpha 128 gives
					// 50.196, shown as 50.
					opacityField.Value = MathUtil.Round(alpha / 255d * 100d, 0, MidpointRounding.AwayFromZero);
					alphaSlider.Value = alpha;
					OnAlphaChanged(EventArgs.Empty);
				}
			}
		}

		public Colors Color {
			get {
				return colorControl.Color.WithAlpha(Alpha);
			}
			set {
				// Only tints the slider; the getter still takes its color from colorControl.
				alphaSlider.Color = value;
			}
		}

		public event EventHandler AlphaChanged {
			add {
				alphaChanged.Add(value, true);
			}
			remove {
				alphaChanged.Remove(value);
			}
		}

		private void OnAlphaChanged(EventArgs e) {
			alphaChanged.Raise(this, e);
		}

		private void OnOpacityFieldValueChanged(object sender, EventArgs e) {
			if (!updating) {
				// Truncates rather than rounds, so 50 percent gives 127.5, stored as 127; a round
				// trip through the field can shift alpha by one.
				Alpha = (int)(opacityField.Value / 100d * 255d);
			}
		}

		private void OnSliderValueChanged(object sender, EventArgs e) {
			if (!updating) {
				Alpha = (int)alphaSlider.Value;
			}
		}

		private void SetUpdating(bool value) {
			updating = value;
		}
	}
}
