/*
 * Displays an image value (SOWk.CacheableImageSource) with an optional highlight background,
 * outline, rounded clip and clear button. When the value is empty, it falls back to a hint call
 * through PFgp. aUk9 stores a new value, runs bUaK to choose the displayed image and size, then
 * raises the value-changed event. When fitting is on and the image size differs from contentSize,
 * bUaK builds a re-laid-out copy once per hash and size and keeps it in a shared LRU cache.
 * Highlight, fixed size and content size each compare their needs against AO9o()/yO9v() and call
 * RO9Q/EO9n only with larger values, so those values only grow.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace BUaS
{
	public class PUaZ : vUEa.oUEl
	{
		public bool eUal()
		{
			return this.highlighted;
		}

		/// <summary>
		/// Only a real change does anything. Turning the highlight on with no fixed size runs QL79
		/// so the padding fits; turning it off shrinks nothing.
		/// </summary>
		public void dUaa(bool value)
		{
			if (this.highlighted != value)
			{
				this.highlighted = value;
				if (this.eUal() && this.fixedSize == global::Geometry.Size2D.Zero)
				{
					this.QL79();
				}
			}
		}

		protected virtual void QL79()
		{
			// Padding from NU3t() is counted on both sides. For example, padding 4 on 100x50
			// content gives 108x58, and each axis is passed on only when it exceeds the current
			// value.
			double num = gUig.yUir.Current.NU3t() * 2.0;
			double width = this.Content.Width + num;
			double height = this.Content.Height + num;
			if (width > this.AO9o())
			{
				this.RO9Q(width);
			}
			if (height > this.yO9v())
			{
				this.EO9n(height);
			}
		}

		public bool TUa7()
		{
			return this.showClearButton;
		}

		public void tUaD(bool value)
		{
			this.showClearButton = value;
		}

		public double dUaR()
		{
			return this.clearButtonSize;
		}

		public void MUa6(double value)
		{
			this.clearButtonSize = value;
		}

		public global::Geometry.Rect UUa5()
		{
			return this.clearGlyphBounds;
		}

		public void kUa4(global::Geometry.Rect value)
		{
			this.clearGlyphBounds = value;
		}

		public bool AUaJ()
		{
			return this.drawOutline;
		}

		public void SUa2(bool value)
		{
			this.drawOutline = value;
		}

		public Quaratia.Platform.AxDashStyle yUaz()
		{
			return this.outlineDashStyle;
		}

		public void oUkx(Quaratia.Platform.AxDashStyle value)
		{
			this.outlineDashStyle = value;
		}

		/// <summary>
		/// A new pen is built on every call, coloured SoftContrastUiColor and dashed with the
		/// current outlineDashStyle.
		/// </summary>
		private AxShape.AxLinePen CreateOutlinePen()
		{
			AxShape.AxLinePen pen = new AxShape.AxLinePen(gUig.yUir.zUBD().SoftContrastUiColor);
			pen.qAnw(this.yUaz());
			return pen;
		}

		public bool EUkc()
		{
			return this.fitTextToContent;
		}

		public void XUkV(bool value)
		{
			this.fitTextToContent = value;
		}

		/// <summary>
		/// A zero size clears the fixed size and leaves the bounds untouched. A non-zero size takes
		/// priority over contentSize in GetInnerBounds and raises each axis to at least the fixed
		/// size.
		/// </summary>
		public void uUky(global::Geometry.Size2D value)
		{
			if (this.fixedSize != value)
			{
				this.fixedSize = value;
				if (this.fixedSize != global::Geometry.Size2D.Zero)
				{
					if (this.fixedSize.Width > this.AO9o())
					{
						this.RO9Q(this.fixedSize.Width);
					}
					if (this.fixedSize.Height > this.yO9v())
					{
						this.EO9n(this.fixedSize.Height);
					}
				}
			}
		}

		public global::Geometry.Size2D XUkU()
		{
			return this.contentSize;
		}

		public void MUkO(global::Geometry.Size2D value)
		{
			if (this.contentSize != value)
			{
				this.contentSize = value;
				// A zero contentSize lets the control fill its slot. A non-zero one centres the
				// control and sizes Content to match.
				if (this.contentSize == global::Geometry.Size2D.Zero)
				{
					this.VerticalAlignment = LayoutAlignment.Fill;
					this.HorizontalAlignment = LayoutAlignment.Fill;
				}
				else
				{
					this.VerticalAlignment = LayoutAlignment.Center;
					this.HorizontalAlignment = LayoutAlignment.Center;
					this.Content.Size = this.contentSize;
					// This is the same growth rule as QL79: when highlighted with no fixed size,
					// padding is added on both sides; otherwise the bare content size is the
					// floor.
					if (this.eUal() && this.fixedSize == global::Geometry.Size2D.Zero)
					{
						double num = gUig.yUir.Current.NU3t() * 2.0;
						double width = this.Content.Width + num;
						double height = this.Content.Height + num;
						if (width > this.AO9o())
						{
							this.RO9Q(width);
						}
						if (height > this.yO9v())
						{
							this.EO9n(height);
						}
					}
					else
					{
						if (this.Content.Width > this.AO9o())
						{
							this.RO9Q(this.Content.Width);
						}
						if (this.Content.Height > this.yO9v())
						{
							this.EO9n(this.Content.Height);
						}
					}
				}
			}
		}

		public double? CornerRadius
		{
			get
			{
				return this.cornerRadius;
			}
			set
			{
				this.cornerRadius = value;
			}
		}

		public bool hUkL()
		{
			return this.wrapText;
		}

		public void iUkB(EventHandler handler)
		{
			// Handlers are kept in a SimpleWeakEvent that OnValueChanged raises whenever aUk9
			// stores a different value.
			this.valueChangedHandlers.Add(handler, true);
		}

		public void LUkY(EventHandler handler)
		{
			this.valueChangedHandlers.Remove(handler);
		}

		private void OnValueChanged(EventArgs e)
		{
			this.valueChangedHandlers.Raise(this, e);
		}

		public void sUkG(EventHandler handler)
		{
			// These handlers are raised from GL0S when CO95() is true and the press lands inside
			// the clear button bounds.
			this.clearClickedHandlers.Add(handler, true);
		}

		public void qUkE(EventHandler handler)
		{
			this.clearClickedHandlers.Remove(handler);
		}

		public SOWk.CacheableImageSource jUks()
		{
			return this.currentValue;
		}

		public void aUk9(SOWk.CacheableImageSource value)
		{
			// An equal value is ignored and raises no event. A new value first resets displayValue
			// to the raw image, so bUaK may swap in a fitted copy before listeners are told.
			if (this.currentValue != value)
			{
				this.currentValue = value;
				this.displayValue = value;
				this.bUaK();
				this.OnValueChanged(EventArgs.Empty);
			}
		}

		public void bUaK()
		{
			// With no value nothing is resized, and only COF6 runs.
			if (this.currentValue.HasValue())
			{
				// Without a content size, the control takes the image's own size.
				if (this.contentSize.IsEmpty())
				{
					global::Geometry.Size2D size = this.currentValue.GetSize();
					this.BO9L(size);
					this.Size = size;
				}
				else if (this.EUkc() && !this.currentValue.IsMissingOrVector() && this.currentValue.GetImage() != null && this.currentValue.GetImage().Size != this.XUkU())
				{
					// Fitting applies only to raster images whose size differs from contentSize.
					// The key pairs the image hash with the target size, so one image can have a
					// cached layout per size.
					PUaZ.LayoutCacheKey key = default;
					key.Hash = this.currentValue.GetHash();
					key.Size = this.contentSize;
					SOWk.CacheableImageSource cached = PUaZ.layoutCache[key];
					// On a cache miss, the layout from kASq is turned into an image source by YUyp
					// and stored. The layout is disposed in finally even if that conversion
					// throws.
					if (cached.IsEmpty())
					{
						EAkj.xAkT layout = eAZd.PAZt.kASq(this.currentValue.GetImage(), this.contentSize, this.hUkL());
						try
						{
							cached = (PUaZ.layoutCache[key] = VUyP.qUy6.YUyp(layout, "", -1.0, true));
						}
						finally
						{
							if (layout != null)
							{
								layout.Dispose();
							}
						}
					}
					// displayValue holds the fitted copy, while currentValue keeps the original
					// that jUks returns.
					this.displayValue = cached;
				}
			}
			this.COF6(true, false);
		}

		protected virtual void FL7s(object sender, f1JK.i1Ju e)
		{
			xAkU.PAk1 graphics = e.a1Jl();
			double num;
			// When CO95() is false, everything drawn here is at 20% opacity.
			if (this.CO95())
			{
				num = 1.0;
			}
			else
			{
				num = 0.2;
			}
			double opacity = num;
			using (eAZd.PAZt.iAZm(graphics, default(global::Quaratia.Geometry.Vector2D), opacity, double.NaN))
			{
				double? cornerRadius = this.CornerRadius;
				// With a corner radius, drawing is clipped to a rounded rectangle of GO90(). The
				// outline is drawn here only when not highlighted, because OnPaint draws it in
				// that case.
				if (cornerRadius.HasValue)
				{
					AAfl.ShapePath clip = new AAfl.ShapePath(default(BAW8.BoundingBox?), BoxModel.BorderBox);
					clip.AddRoundedRectangle((NA5v.GA5f)this.GO90(), this.CornerRadius.Value, Position.All);
					e.a1Jl().YFNV(clip, CombineMode.Replace);
					if (this.AUaJ() && !this.eUal())
					{
						e.a1Jl().nFgu(this.CreateOutlinePen(), clip);
					}
				}
				// The image wins over the hint; the hint is painted only when there is no
				// displayValue and Text is not empty.
				if (this.displayValue.HasValue())
				{
					this.displayValue.Draw(e.a1Jl(), this.Content.wO9U(), 1.0, false);
				}
				else if (EVXj.StringExtensions.IsNotNullOrEmpty(this.Text))
				{
					e.a1Jl().PFgp(FUkl.dUkK.HUkC, B12G.C123.v128().TUYB(), new oABs.ColorBrush(gUig.yUir.zUBD().TextBoxHintColor), this.GO90(), EAnD.cAn7.IAn4());
				}
			}
		}

		private global::Geometry.Rect GetInnerBounds()
		{
			// Fixed size wins over content size. With a content size, the rectangle is content
			// plus padding on both sides, capped at the control size and centred. For example,
			// content 40x40, padding 4 and control 100x30 give 48x30. With neither size set, all
			// of wO9U() is used.
			if (this.fixedSize != global::Geometry.Size2D.Zero)
			{
				return eAZd.PAZt.Center(this.fixedSize, this.wO9U());
			}
			if (this.contentSize != global::Geometry.Size2D.Zero)
			{
				global::Geometry.Size2D size = this.Size;
				global::Geometry.Rect result = eAZd.PAZt.Center(size.Min(this.contentSize + gUig.yUir.Current.NU3t() * 2.0), this.wO9U());
				return result.lA5l(0);
			}
			return this.wO9U();
		}

		public override void OnPaint(f1JK.i1Ju e)
		{
			xAkU.PAk1 graphics = e.a1Jl();
			// The highlight fill covers the inner bounds with square corners. When CO95() is
			// false, the same colour is drawn at alpha 51.
			if (this.eUal())
			{
				AAfl.ShapePath clip = AAfl.ShapePath.CreateRoundedRectangle(this.GetInnerBounds(), new BAW8.BoundingBox(0.0), BoxModel.BorderBox, 0.0);
				graphics.QFgk((this.CO95() ? gUig.yUir.zUBD().PrimaryBackgroundColor : gUig.yUir.zUBD().PrimaryBackgroundColor.WithAlpha(51.0)).pABp(), clip);
				if (this.AUaJ())
				{
					graphics.nFgu(this.CreateOutlinePen(), clip);
				}
			}
			// The base paint runs after the highlight, so content sits on top of it, and before
			// the clear button, so the button stays uppermost.
			base.OnPaint(e);
			if (this.TUa7())
			{
				double opacity;
				if (this.CO95())
				{
					opacity = 1.0;
				}
				else
				{
					opacity = 0.6;
				}
				global::Geometry.Rect rect = default;
				using (eAZd.PAZt.iAZm(graphics, default, opacity, double.NaN))
				{
					graphics.aFg7(new oABs.ColorBrush(gUig.yUir.zUBD().SoftContrastUiColor), this.GetClearButtonBounds());
					AxShape.AxLinePen pen = new AxShape.AxLinePen(KABK.fABu.jAt1());
					// clearGlyphBounds is relative to the button's top-left corner, and the two
					// diagonal lines across it draw an X.
					rect = new global::Geometry.Rect(this.GetClearButtonBounds().Location + this.UUa5().Location, this.UUa5().Size);
					graphics.GFgX(pen, rect.X, rect.Y, rect.Right, rect.Bottom);
					graphics.GFgX(pen, rect.Right, rect.Y, rect.X, rect.Bottom);
				}
			}
		}

		private global::Geometry.Rect GetClearButtonBounds()
		{
			// The button is a square of side clearButtonSize at the top-right corner of the inner
			// bounds.
			global::Geometry.Rect result = this.GetInnerBounds();
			double x = result.Right - this.dUaR();
			result = this.GetInnerBounds();
			return new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(x, result.Y), new global::Geometry.Size2D(this.dUaR(), this.dUaR()));
		}

		protected override void GL0S(b14t.c14w e)
		{
			// Presses inside the button are marked with U14n(true) but are still passed to the
			// base handler.
			if (this.CO95() && this.GetClearButtonBounds().Contains(e.g14h()))
			{
				this.clearClickedHandlers.Raise(this, EventArgs.Empty);
				e.U14n(true);
			}
			base.GL0S(e);
		}

		private bool highlighted;

		private bool showClearButton;

		private double clearButtonSize;

		private global::Geometry.Rect clearGlyphBounds;

		private bool drawOutline;

		private Quaratia.Platform.AxDashStyle outlineDashStyle;

		private bool fitTextToContent;

		private global::Geometry.Size2D fixedSize;

		private global::Geometry.Size2D contentSize;

		private double? cornerRadius;

		/// <summary>
		/// This field is read by hUkL and passed to kASq when a fitted layout is built.
		/// </summary>
		private readonly bool wrapText;

		private readonly pIyO.SimpleWeakEvent valueChangedHandlers = new pIyO.SimpleWeakEvent();

		private readonly pIyO.SimpleWeakEvent clearClickedHandlers = new pIyO.SimpleWeakEvent();

		/// <summary>
		/// The cache is shared by all instances and holds at most 50 fitted images.
		/// </summary>
		private static readonly global::Caching.LruCache<PUaZ.LayoutCacheKey, SOWk.CacheableImageSource> layoutCache = new global::Caching.LruCache<PUaZ.LayoutCacheKey, SOWk.CacheableImageSource>(50, null, false);

		private SOWk.CacheableImageSource currentValue = SOWk.CacheableImageSource.Empty;

		/// <summary>
		/// This is what gets painted; it equals currentValue unless bUaK replaced it with a fitted
		/// copy.
		/// </summary>
		private SOWk.CacheableImageSource displayValue = SOWk.CacheableImageSource.Empty;

		/// <summary>
		/// Pairs an image hash with a target size so a single image can have several cached
		/// layouts.
		/// </summary>
		private struct LayoutCacheKey
		{
			public string Hash
			{
				get
				{
					return this.hash;
				}
				set
				{
					this.hash = value;
				}
			}

			public global::Geometry.Size2D Size
			{
				get
				{
					return this.size;
				}
				set
				{
					this.size = value;
				}
			}

			private string hash;

			private global::Geometry.Size2D size;
		}
	}
}

namespace FUkl
{
	/// <summary>
	/// Holds a popup, a PUaZ, an oOIL.zOIq and the static string HUkC that PUaZ passes when
	/// painting its hint.
	/// </summary>
	public class dUkK
	{
		public JU8a.Popup Info
		{
			get
			{
				return this.info;
			}
			set
			{
				this.info = value;
			}
		}

		public BUaS.PUaZ PUk7;

		public oOIL.zOIq xUkD;

		public static readonly string HUkC;

		private JU8a.Popup info;
	}
}
