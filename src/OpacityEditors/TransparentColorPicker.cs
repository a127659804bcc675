/*
 * Builds a horizontal opacity editor: a swatch, an OpacitySlider holding raw alpha (0–255) and a
 * percent edit, all kept in step through the Alpha setter. Every change, whether from the slider,
 * the edit or the swatch, is routed into Alpha. The setter clamps the value, writes it back to
 * both controls and raises Changed. The shared updating flag makes the two control handlers ignore
 * the events that this write-back triggers. The file also holds the painted opacity and hue
 * sliders and their round thumbs.
 */
using System;
using System.Collections.Generic;

namespace OpacityEditors
{
	public class OpacityEditor : VnM.jni, N77.t7Q
	{
		private readonly U7u.m7q colorSource;

		private readonly R0q.G07 percentEdit;

		/// <summary>
		/// Checked by OnPercentChanged and OnSliderChanged so that values pushed in by the Alpha
		/// setter are not fed back into Alpha.
		/// </summary>
		private bool updating;

		private readonly OpacitySliders.OpacitySlider opacitySlider;

		/// <summary>
		/// Backing store for the Changed event, whose add and remove accessors forward here.
		/// </summary>
		private readonly rVz.qVm changedHandlers = new rVz.qVm();

		private readonly P7d.b7x swatch;

		private int alpha;

		public OpacityEditor(U7u.m7q source)
			: base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
		{
			// The swatch, slider and percent edit are added below in that order and sit side by
			// side in one row.
			Vertical = false;
			zsCZ(6d);
			Qs8T(true);
			colorSource = source;

			P7d.b7x swatchControl = new P7d.b7x();
			swatchControl.Color = nxAg.NxAU.Lmoe();
			swatchControl.Size = new global::Quaratia.SizeD(14d, 14d);
			swatch = swatchControl;
			// Activating the swatch sets Alpha to 0 (fully transparent).
			swatch.osDP(new EventHandler<C20.a2t>(OnSwatchActivated));

			OpacitySliders.OpacitySlider slider = new OpacitySliders.OpacitySlider();
			slider.Width = 136d;
			slider.Height = 14d;
			opacitySlider = slider;
			// The slider's Value is raw alpha, so its changes go straight into Alpha without any
			// percent conversion.
			opacitySlider.LsZt(new EventHandler(OnSliderChanged));
			opacitySlider.BaseColor = nxAg.NxAU.gmHA();

			R0q.G07 edit = new R0q.G07(true);
			edit.Avp8(true);
			edit.jvpI(0d);
			edit.gvpC(100d);
			edit.Qs8T(false);
			edit.Text = wxDc.FxDB.bJku(32346);
			edit.GvLq(wxDc.FxDB.bJku(19288));
			edit.Width = 41d;
			edit.nvLH(Quaratia.Platform.ControlSize.Regular);
			percentEdit = edit;
			// The edit shows opacity as a whole percent, so OnPercentChanged converts its value
			// back to 0–255.
			percentEdit.pvXv(new EventHandler(OnPercentChanged));

			AddControls(new GnV.JnP[]
			{
				new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = swatch },
				new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)) { Content = opacitySlider },
				percentEdit
			});
		}

		private void OnSwatchActivated(object sender, C20.a2t e)
		{
			// Goes through the Alpha setter, so the edit, the slider and Changed listeners all see
			// the new value.
			Alpha = 0;
		}

		public int Alpha
		{
			get { return alpha; }
			set
			{
				// The guard is given SetUpdating and the current flag value, and it is disposed in
				// the finally block even if a control throws.
				Disposables.DisposableAction session = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), updating);

				try
				{
					// Out-of-range input is clamped, e.g. 300 becomes 255 and -5 becomes 0.
					alpha = global::Shared.Numerics.NumberExtensions.Clamp(value, 0, 255);
					// Example: alpha 128 gives 128/255*100 = 50.196, shown as 50; alpha 255 gives
					// 100.
					percentEdit.Value = global::Shared.Numerics.NumberExtensions.Round(alpha / 255d * 100d, 0, MidpointRounding.AwayFromZero);
					opacitySlider.Value = alpha;
					// Raised on every set, including when the clamped value equals the previous
					// one.
					OnChanged(EventArgs.Empty);
				}
				finally
				{
					if (session != null)
					{
						((IDisposable)session).Dispose();
					}
				}
			}
		}

		public nxAg.NxAU Color
		{
			// Takes the source's current colour and applies this editor's alpha; the setter below
			// only changes the slider's painted base colour.
			get { return colorSource.WrQ().WithAlpha(Alpha); }
			set { opacitySlider.BaseColor = value; }
		}

		public event EventHandler Changed
		{
			add { changedHandlers.Add(value, true); }
			remove { changedHandlers.Remove(value); }
		}

		private void OnChanged(EventArgs e)
		{
			changedHandlers.Raise(this, e);
		}

		private void OnPercentChanged(object sender, EventArgs e)
		{
			if (updating)
				return;
			// Truncates the result: 50% gives 127.5, which becomes 127, and the setter then shows
			// round(49.8) = 50 again.
			Alpha = (int)(percentEdit.Value / 100d * 255d);
		}

		private void OnSliderChanged(object sender, EventArgs e)
		{
			if (!updating)
				Alpha = (int)opacitySlider.Value;
		}

		private void SetUpdating(bool value)
		{
			updating = value;
		}
	}
}
namespace OpacitySliders
{
	public class OpacitySlider : hnq.Gn7
	{
		private nxAg.NxAU baseColor;

		public OpacitySlider()
			: base(false, new OpacityThumbs.OpacityThumb())
		{
		}

		public nxAg.NxAU BaseColor
		{
			get { return baseColor; }
			set
			{
				baseColor = value;
				Invalidate(true, false);
			}
		}

		public override void OnPaint(rvy.pvb args)
		{
			Ix7j.jx7C graphics = args.uvkq();

			// Clip path with 3-pixel rounded corners, so the checkerboard and gradient share the
			// same rounded outline.
			rxAc.PathData clipPath = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);

			clipPath.AddRoundedRectangle((nxqb.IPointQuad)ClientRectangle, 3.0, Quaratia.Platform.Position.All);

			IDisposable state = exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), double.NaN, double.NaN);

			try
			{
				graphics.UCx7(clipPath, Quaratia.Platform.Drawing.CombineMode.Replace);

				nxqb.IPointQuad bounds = (nxqb.IPointQuad)ClientRectangle;

				// Runs from the base colour at full opacity to a second colour at alpha 120, at an
				// angle of 180.
				gxAW.VxAD gradient = new gxAW.VxAD(bounds, BaseColor.WithAlpha(255), nxAg.NxAU.mmF9().WithAlpha(120), 180d);

				// The checkerboard is drawn first so the gradient painted over it shows how
				// transparent each point is.
				graphics.yCxI(uvO.Hv0.transparency_checkerbox, ClientRectangle);

				graphics.gCy3(gradient, clipPath);
			}
			finally
			{
				if (state != null)
				{
					state.Dispose();
				}
			}

			// Base painting runs after the clipped drawing scope has been disposed.
			base.OnPaint(args);
		}
	}
}
namespace HueSliders
{
	public class HueSlider : hnq.Gn7
	{
		// Vertical: the hue runs down the height, and HueThumb is a vertical thumb.
		public HueSlider()
			: base(true, new HueThumbs.HueThumb())
		{
		}

		public double Hue
		{
			get { return Value; }
			set
			{
				// Stores the hue in the slider's own Value and then forces a repaint.
				Value = value;
				Invalidate(true, false);
			}
		}

		public override void OnPaint(rvy.pvb args)
		{
			Ix7j.jx7C graphics = args.uvkq();

			rxAc.PathData clipPath = new rxAc.PathData((global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox);
			clipPath.AddRoundedRectangle((nxqb.IPointQuad)ClientRectangle, 3, Quaratia.Platform.Position.All);

			IDisposable state = exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), double.NaN, double.NaN);

			try
			{
				graphics.UCx7(clipPath, Quaratia.Platform.Drawing.CombineMode.Replace);

				// Paints one horizontal line per row across the client width, with the hue taken
				// from the row index divided by Height.
				for (int i = 0; i < Height; i++)
				{
					graphics.oCyy(new global::Strokes.StrokePen(nxAg.NxAU.Bmo4(i / Height, 1d, 1d, 1d)), new global::Geometry.Vector2D(ClientRectangle.Right, i), new global::Geometry.Vector2D(ClientRectangle.Left, i));
				}
			}
			finally
			{
				if (state != null)
					state.Dispose();
			}

			base.OnPaint(args);
		}
	}
}
namespace OpacityThumbs
{
	internal class OpacityThumb : vnL.wnj
	{
		public OpacityThumb()
		{
			// Both the width and the height are 11 pixels.
			Width = Height = 11;
		}

		private nxAg.NxAU ThumbColor
		{
			get
			{
				nxAg.NxAU color = ((OpacitySliders.OpacitySlider)xsZ1()).BaseColor;
				return color.imoM(nxAg.NxAU.gmHA(), 1d / Math.Max(xsZ1().Value, 1d));
			}
		}

		public override void OnPaint(rvy.pvb args)
		{
			base.OnPaint(args);

			Ix7j.jx7C graphics = args.uvkq();

			rxAc.PathData outline = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);
			gxqi.Qxqy bounds = ClientRectangle;
			outline.AddEllipse((nxqb.IPointQuad)bounds);

			IDisposable state = exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), double.NaN, double.NaN);

			try
			{
				// Drawn inside the saved scope before the outline stroke.
				graphics.HCxV(0d, 0d, 4d, nxAg.NxAU.Black, true);

				// The ellipse is outlined with a pen 2.5 wide rather than filled.
				graphics.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 2.5), outline);
			}
			finally
			{
				if (state != null)
				{
					state.Dispose();
				}
			}
		}
	}
}
namespace HueThumbs
{
	internal class HueThumb : NnC.XnT
	{
		public HueThumb()
		{
			Width = 11;
			Height = 11;
		}

		public override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Repaints when the thumb gains focus.
			Invalidate(true, false);
		}

		private nxAg.NxAU ThumbColor
		{
			get { return nxAg.NxAU.Bmo4(((HueSliders.HueSlider)xsZ1()).Hue, 1.0, 1.0, 1.0); }
		}

		public override void OnPaint(rvy.pvb args)
		{
			base.OnPaint(args);

			Ix7j.jx7C graphics = args.uvkq();

			rxAc.PathData outline = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);
			gxqi.Qxqy bounds = ClientRectangle;
			// Moves the ellipse 1.5 pixels to the right of the client origin while keeping its
			// size.
			bounds.X = bounds.X + 1.5;
			outline.AddEllipse((nxqb.IPointQuad)bounds);

			IDisposable state = exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), double.NaN, double.NaN);
			try
			{
				graphics.HCxV(0d, 0d, 4d, nxAg.NxAU.Black, true);

				graphics.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 2.5), outline);
			}
			finally
			{
				if (state != null)
				{
					state.Dispose();
				}
			}
		}
	}
}
