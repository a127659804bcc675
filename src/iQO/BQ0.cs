/*
 * Builds a color picker from a hue slider and a saturation/value gradient, plus a split button
 * that toggles between a swatch and a swatch library icon. BQ0 owns the slider and the WQw
 * gradient, and forwards a change from either one to its own listeners unless its updating flag is
 * set. WQw turns its thumb position into saturation (x over width) and value (one minus y over
 * height), and reads the hue back from BQ0. It paints a cached overlay image over a solid hue
 * fill. WQw also listens to BQ0's changes so that a new hue repaints it, and uses its notifying
 * flag to skip repaints that its own thumb started.
 */
using System;
using System.Collections.Generic;

namespace iQO
{
	/// <summary>
	/// Color picker made of a hue slider and a saturation/brightness gradient.
	/// </summary>
	public class BQ0 : VnM.jni, N77.t7Q
	{
		private readonly U7u.m7q host;

		public readonly qQm.WQw vYK;

		private readonly HueSliders.HueSlider hueSlider;

		/// <summary>
		/// When true, OnHueChanged and OnGradientChanged drop child events, so setting a color
		/// through OCPa is not reported as a user change.
		/// </summary>
		private bool updating;

		private readonly rVz.qVm changedHandlers;

		public BQ0(U7u.m7q a) : base(true, 0.0, true, (IEnumerable<GnV.JnP>)null)
		{
			VxDz.txDm.oWct5B();
			// Must exist before the gradient is built at the vYK line, because the WQw constructor
			// subscribes to this picker through LYP.
			changedHandlers = new rVz.qVm();
			base.Vertical = false;
			zsCZ(9.0);
			Qs8T(true);
			host = a;
			hueSlider = new HueSliders.HueSlider();
			vYK = new qQm.WQw(this, new global::Quaratia.SizeD(178.0, 122.0));
			AddControls(new GnV.JnP[] { vYK, hueSlider });
			// Applies the initial color before the child listeners are attached below, so this
			// first placement reaches no handler.
			OCPa(nxAg.NxAU.gmHA());
			hueSlider.LsZt(OnHueChanged);
			vYK.BYj(OnGradientChanged);
		}

		private void OnGradientChanged(object sender, EventArgs args)
		{
			if (!updating)
			{
				OnChanged(args);
			}
		}

		private void OnHueChanged(object sender, EventArgs args)
		{
			if (!updating)
			{
				OnChanged(args);
			}
		}

		public double wYR()
		{
			return hueSlider.Hue;
		}

		public double GYa()
		{
			return vYK.XY6();
		}

		public double Value => vYK.Value;

		/// <summary>
		/// Combines the slider hue with the gradient's saturation and value, always at alpha 1.0.
		/// For example, a thumb at (89, 30.5) in the 178x122 gradient gives saturation 0.5 and
		/// value 0.75.
		/// </summary>
		public nxAg.NxAU tCPc()
		{
			return nxAg.NxAU.Bmo4(wYR(), GYa(), Value, 1.0);
		}

		/// <summary>
		/// Sets the hue first, then lets the gradient place its thumb from the color's saturation
		/// and value. The updating flag is managed around both steps through SetUpdating.
		/// </summary>
		public void OCPa(nxAg.NxAU color)
		{
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), updating))
			{
				hueSlider.Hue = color.fmo8();
				vYK.sYV(color);
			}
		}

		public void LYP(EventHandler listener)
		{
			changedHandlers.Add(listener, true);
		}

		public void hYk(EventHandler listener)
		{
			changedHandlers.Remove(listener);
		}

		private void OnChanged(EventArgs args)
		{
			changedHandlers.Raise(this, args);
		}

		/// <summary>
		/// Draws the gradient into arbitrary bounds through WQw.IYe, outside the control's own
		/// paint pass.
		/// </summary>
		public void aY4(Ix7j.jx7C g, gxqi.Qxqy bounds)
		{
			vYK.IYe(g, bounds);
		}

		private void SetUpdating(bool enabled)
		{
			updating = enabled;
		}
	}
}
namespace kQn
{
	/// <summary>
	/// Split button showing the current color swatch and a swatch library icon.
	/// </summary>
	public class TQf : Gnl.Unr
	{
		private readonly rVz.qVm changedHandlers;

		/// <summary>
		/// True means the left half (the swatch) is selected, and false means the right half (the
		/// library icon).
		/// </summary>
		private bool selected;

		private iQO.BQ0 picker;

		public TQf(iQO.BQ0 owner)
		{
			VxDz.txDm.oWct5B();
			changedHandlers = new rVz.qVm();
			Width = 50.0;
			Height = 22.0;
			MinimumSize = new global::Quaratia.SizeD(Width, Height);
			Qs8T(false);
			picker = owner;
		}

		public override void OnPaint(rvy.pvb a)
		{
			gxqi.Qxqy swatchBox = new gxqi.Qxqy(0.0, 0.0, 16.0, 12.0);
			gxqi.Qxqy iconBox = new gxqi.Qxqy(0.0, 0.0, 16.0, 16.0);
			// The 50x22 control is split into two 23x20 halves at x=1 and x=26, and each icon box
			// is centred in its half.
			gxqi.Qxqy leftHalf = new gxqi.Qxqy(1.0, 1.0, 23.0, 20.0);
			gxqi.Qxqy leftIcon = exQj.dxQC.Center(iconBox, leftHalf);
			gxqi.Qxqy leftSwatch = exQj.dxQC.Center(swatchBox, leftHalf);
			gxqi.Qxqy rightHalf = new gxqi.Qxqy(26.0, 1.0, 23.0, 20.0);
			gxqi.Qxqy rightIcon = exQj.dxQC.Center(iconBox, rightHalf);
			Ix7j.jx7C g = a.uvkq();
			gxqi.Qxqy selection = oYl() ? leftIcon : rightIcon;
			// Grows the selected 16x16 icon box by 4 on every side, to 24x24, and fills it with
			// the accent color as the selection highlight.
			g.JCyH(norratra.HtN.avcn().PrimaryUiAccentColor.lm7n(1.0), selection - new global::Geometry.Vector2D(4.0, 4.0) + new global::Quaratia.SizeD(8.0, 8.0));
			rxAc.PathData shape = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
			shape.AddRoundedRectangle((nxqb.IPointQuad)leftSwatch, 2.0, Quaratia.Platform.Position.All);
			// The swatch fill depends on this theme check: it pairs two colors with alphas 250/200
			// in one case and 150/190 in the other.
			if (norratra.HtN.Current.OvcY())
			{
				g.gCy3(new gxAW.VxAD((nxqb.IPointQuad)swatchBox, nxAg.NxAU.mmF9().WithAlpha(250), nxAg.NxAU.AmF8().WithAlpha(200), 125.0), shape);
			}
			else
			{
				g.gCy3(new gxAW.VxAD((nxqb.IPointQuad)swatchBox, nxAg.NxAU.mmF9().WithAlpha(150), nxAg.NxAU.Black.WithAlpha(190), 125.0), shape);
			}
			g.yCxI(uvO.Hv0.swatches, rightIcon);
		}

		protected override void UCMD(C20.a2t e)
		{
			gxqi.Qxqy leftHalf = new gxqi.Qxqy(0.0, 0.0, 25.0, 22.0);
			gxqi.Qxqy rightHalf = new gxqi.Qxqy(25.0, 0.0, 25.0, 22.0);
			// The hit-test halves are 25 wide and cover the full 22 height. A click in neither
			// half leaves the selection unchanged.
			if (leftHalf.Contains(e.yvgG()))
			{
				NYZ(value: true);
			}
			else if (rightHalf.Contains(e.yvgG()))
			{
				NYZ(value: false);
			}
		}

		public bool oYl()
		{
			return selected;
		}

		/// <summary>
		/// Raises the changed event only when the value actually flips, so repeated clicks on the
		/// same half stay silent.
		/// </summary>
		public void NYZ(bool value)
		{
			if (selected != value)
			{
				selected = value;
				OnSelectedChanged(EventArgs.Empty);
			}
		}

		private void OnSelectedChanged(EventArgs a)
		{
			changedHandlers.Raise(this, a);
		}

		public void VYb(EventHandler value)
		{
			changedHandlers.Add(value, true);
		}

		public void FYD(EventHandler value)
		{
			changedHandlers.Remove(value);
		}
	}
}
namespace qQm
{
	/// <summary>
	/// Saturation/brightness gradient with a draggable marker.
	/// </summary>
	public class WQw : GnV.JnP
	{
		private readonly iQO.BQ0 picker;

		public readonly K7s.rQz s6t;

		private ox7b.IImage gradientImage;

		/// <summary>
		/// Set around OnThumbChanged's notification; while it is true, OnThumbMoved skips the
		/// repaint that would follow when this control's own event comes back through the picker.
		/// </summary>
		private bool notifying;

		private readonly rVz.qVm changedHandlers;

		public WQw(iQO.BQ0 picker, global::Quaratia.SizeD size)
		{
			VxDz.txDm.oWct5B();
			changedHandlers = new rVz.qVm();
			this.picker = picker;
			s6t = new K7s.rQz(this);
			AddControl(s6t, true);
			Size = size;
			// Marker moves notify the picker's listeners; picker changes (the hue) only repaint.
			s6t.LocationChanged += OnThumbChanged;
			picker.LYP(OnThumbMoved);
		}

		private ox7b.IImage GetGradientImage()
		{
			return gradientImage;
		}

		/// <summary>
		/// Disposes the previous image only when a different reference is stored. Passing null
		/// releases the image and clears the field.
		/// </summary>
		private void SetGradientImage(ox7b.IImage value)
		{
			if (!ReferenceEquals(gradientImage, value))
			{
				ox7b.IImage previous = gradientImage;
				if (previous != null)
				{
					previous.Dispose();
				}
				gradientImage = value;
			}
		}

		private void OnThumbMoved(object a, EventArgs b)
		{
			if (!notifying)
			{
				Invalidate(true, false);
			}
		}

		/// <summary>
		/// Thumb moves go to this control's listeners, which include BQ0.OnGradientChanged, and
		/// from there back to OnThumbMoved.
		/// </summary>
		private void OnThumbChanged(object a, EventArgs b)
		{
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetNotifying), false))
			{
				OnChanged(b);
			}
		}

		/// <summary>
		/// Converts the thumb position to a color and back before the base resize, then rebuilds
		/// the overlay image for the new size.
		/// </summary>
		protected override void OnResize(Uvp.DvW a)
		{
			nxAg.NxAU color = KY2(s6t.T60());
			s6t.P6v(KYf(color));
			base.OnResize(a);
			RenderGradient();
		}

		public override void lCMn(QvZ.Sv4 e)
		{
			base.lCMn(e);
			if (!IsEffectivelyActive())
			{
				return;
			}
			Focus();
			if (!s6t.RsoB())
			{
				s6t.P6v(e.Location);
				Invalidate(true, false);
				s6t.Focus();
			}
		}

		/// <summary>
		/// A zero width or height leaves the previous image in place. Otherwise the image is
		/// rebuilt in two passes of one-pixel lines.
		/// </summary>
		private void RenderGradient()
		{
			global::Quaratia.SizeD size = Size;
			if (size.Width == 0.0 || size.Height == 0.0)
			{
				return;
			}
			Ix7j.jx7C g;
			SetGradientImage(AppRuntime.AppHost.DebugConsole.iCx8(Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out g, false, true));
			// Each column gets a white line whose first color argument is 1 - x/Width. With Width
			// 178, x=0 gives 1.0 and x=89 gives 0.5, so the white fades out toward the right.
			for (int x = 0; x < Width; x++)
			{
				nxAg.NxAU color = nxAg.NxAU.Am7d(1.0 - x / Width, 255.0, 255.0, 255.0);
				g.oCyy(new global::Strokes.StrokePen(color), x, 0.0, x, Height);
			}
			// Each row gets a black line whose first argument is y/Height. With Height 122, y=0
			// gives 0 and y=61 gives 0.5, so the black deepens downward.
			for (int y = 0; y < Height; y++)
			{
				nxAg.NxAU color2 = nxAg.NxAU.Am7d(y / Height, 0.0, 0.0, 0.0);
				g.oCyy(new global::Strokes.StrokePen(color2), 0.0, y, Width, y);
			}
			// Only the drawing context is released here; the finished image is kept in
			// gradientImage.
			g.Dispose();
		}

		public void sYV(nxAg.NxAU color)
		{
			SetSaturation(color.Gmo9());
			Value = color.Value;
			Invalidate(true, false);
		}

		private double GetHue()
		{
			return picker.wYR();
		}

		/// <summary>
		/// Saturation is the thumb's x as a fraction of the width, so x=44.5 of 178 gives 0.25.
		/// </summary>
		public double XY6()
		{
			global::Geometry.Vector2D position = s6t.T60();
			return position.X / Width;
		}

		private void SetSaturation(double saturation)
		{
			K7s.rQz thumb = s6t;
			global::Geometry.Vector2D position = s6t.T60();
			thumb.P6v(new global::Geometry.Vector2D(saturation * Width, position.Y));
		}

		/// <summary>
		/// The top edge is value 1 and the bottom edge is 0. The private setter is the inverse and
		/// keeps the thumb's x.
		/// </summary>
		public double Value
		{
			get
			{
				double num = 1.0;
				global::Geometry.Vector2D position = s6t.T60();
				return num - position.Y / Height;
			}
			private set
			{
				K7s.rQz thumb = s6t;
				global::Geometry.Vector2D position = s6t.T60();
				thumb.P6v(new global::Geometry.Vector2D(position.X, (1.0 - value) * Height));
			}
		}

		public nxAg.NxAU KY2(global::Geometry.Vector2D pos)
		{
			double saturation = pos.X / Width;
			double value = 1.0 - pos.Y / Height;
			return nxAg.NxAU.Bmo4(GetHue(), saturation, value, 1.0);
		}

		/// <summary>
		/// This is the inverse of KY2. Saturation 0.25 and value 0.75 on a 178x122 gradient give
		/// (44.5, 30.5).
		/// </summary>
		public global::Geometry.Vector2D KYf(nxAg.NxAU color)
		{
			double x = color.Gmo9() * Width;
			double y = (1.0 - color.Value) * Height;
			return new global::Geometry.Vector2D(x, y);
		}

		public void BYj(EventHandler listener)
		{
			changedHandlers.Add(listener, true);
		}

		public void iYL(EventHandler listener)
		{
			changedHandlers.Remove(listener);
		}

		private void OnChanged(EventArgs args)
		{
			changedHandlers.Raise(this, args);
		}

		/// <summary>
		/// Clips to a rounded rectangle of radius 4, fills it with the pure hue, and lays the
		/// cached overlay on top. base.OnPaint runs last, so its drawing lands over the gradient.
		/// </summary>
		public override void OnPaint(rvy.pvb a)
		{
			Ix7j.jx7C g = a.uvkq();
			rxAc.PathData shape = new rxAc.PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
			shape.AddRoundedRectangle((nxqb.IPointQuad)ClientRectangle, 4.0, Quaratia.Platform.Position.All);
			using (exQj.dxQC.km68(g, default(global::Geometry.Vector2D), double.NaN, double.NaN))
			{
				g.UCx7(shape, Quaratia.Platform.Drawing.CombineMode.Replace);
				g.tCym((yxAb.GxAR)new bxAi.MxAy(nxAg.NxAU.Bmo4(GetHue(), 1.0, 1.0, 1.0)), ClientRectangle);
				g.yCxI(GetGradientImage(), ClientRectangle.Location);
			}
			base.OnPaint(a);
		}

		/// <summary>
		/// Does the same as OnPaint, but draws into caller-supplied bounds from a source rectangle
		/// of 0.6 times the image size, anchored at the origin.
		/// </summary>
		public void IYe(Ix7j.jx7C g, gxqi.Qxqy bounds)
		{
			rxAc.PathData shape = new rxAc.PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
			shape.AddRoundedRectangle((nxqb.IPointQuad)bounds, 4.0, Quaratia.Platform.Position.All);
			g.UCx7(shape, Quaratia.Platform.Drawing.CombineMode.Replace);
			g.tCym((yxAb.GxAR)new bxAi.MxAy(nxAg.NxAU.Bmo4(GetHue(), 1.0, 1.0, 1.0)), bounds);
			g.yCxI(GetGradientImage(), bounds, new gxqi.Qxqy(global::Geometry.Vector2D.Zero, GetGradientImage().Size * 0.6), (double[][])null);
		}

		/// <summary>
		/// Releases the cached image before the base disposal.
		/// </summary>
		public override void Dispose()
		{
			SetGradientImage(null);
			base.Dispose();
		}

		private void SetNotifying(bool enabled)
		{
			notifying = enabled;
		}
	}
}
