using System;
using Quaratia.Platform;

namespace y0m
{
	/// <summary>
	/// Image box of build C: shows an image asset in a content area of a chosen size, optionally
	/// highlighted with a background and an outline, with a clear button in its top right corner,
	/// and fitting large images into the content size. Build A's twin is <c>BUaS.PUaZ</c>.
	/// </summary>
	public class v0w : Tto.JnPProvider
	{
		private bool highlighted;

		private bool showClearButton;

		private double clearButtonSize;

		private gxqi.Qxqy clearGlyphBounds;

		private bool drawOutline;

		private AxDashStyle outlineDashStyle;

		private bool fitToContent;

		private global::Quaratia.SizeD fixedSize;

		private global::Quaratia.SizeD contentSize;

		private readonly global::Events.WeakEvent<EventArgs> valueChangedHandlers = new global::Events.WeakEvent<EventArgs>();

		private readonly global::Events.WeakEvent<EventArgs> clearClickedHandlers = new global::Events.WeakEvent<EventArgs>();

		private BmV.ImageAsset currentValue = BmV.ImageAsset.Empty;

		/// <summary>
		/// The image is drawn by the content area, which fills the box until a content size is set.
		/// </summary>
		public v0w()
		{
			VxDz.txDm.oWct5B();
			GnV.JnP content = new GnV.JnP();
			content.KeyPress += new EventHandler<rvy.pvb>(PaintContent);
			Content = content;
		}

		/// <summary>
		/// Turns the highlight (background and outline) on or off. Turning it on without a fixed
		/// size grows the minimum size to the content plus the theme padding on both sides.
		/// </summary>
		public void zssn(bool enabled)
		{
			if (highlighted == enabled)
			{
				return;
			}
			highlighted = enabled;
			if (highlighted && fixedSize == global::Quaratia.SizeD.Zero && Content != null)
			{
				double padding = AppRuntime.AppHost.Assets.XveU(ControlSize.Regular) * 2.0;
				GrowMinimum(Content.Width + padding, Content.Height + padding);
			}
		}

		/// <summary>
		/// Shows or hides the clear button.
		/// </summary>
		public void Ass6(bool a)
		{
			showClearButton = a;
			Invalidate(false, false);
		}

		/// <summary>
		/// Side of the square clear button.
		/// </summary>
		public void wssX(double size)
		{
			clearButtonSize = size;
		}

		/// <summary>
		/// Where the cross is drawn inside the clear button, relative to its top left corner.
		/// </summary>
		public void HssL(gxqi.Qxqy bounds)
		{
			clearGlyphBounds = bounds;
		}

		/// <summary>
		/// Draws an outline around the highlighted area (or, without highlight, around the whole
		/// box).
		/// </summary>
		public void Wsmt(bool blockInvalidated)
		{
			drawOutline = blockInvalidated;
			Invalidate(false, false);
		}

		public void Wsmy(AxDashStyle style)
		{
			outlineDashStyle = style;
			Invalidate(false, false);
		}

		/// <summary>
		/// Fits an image whose size differs from the content size into the content area.
		/// </summary>
		public void Bsmm(bool blockInvalidated)
		{
			fitToContent = blockInvalidated;
			Invalidate(false, false);
		}

		/// <summary>
		/// A fixed size raises the minimum width and height to it, never lowers them.
		/// </summary>
		public void YsmB(global::Quaratia.SizeD size)
		{
			if (fixedSize == size)
			{
				return;
			}
			fixedSize = size;
			if (fixedSize != global::Quaratia.SizeD.Zero)
			{
				GrowMinimum(fixedSize.Width, fixedSize.Height);
			}
		}

		public global::Quaratia.SizeD tsmu()
		{
			return contentSize;
		}

		/// <summary>
		/// With no content size the content fills the box; with one, the content takes that size,
		/// is centred, and the minimum size grows to take it in (plus the padding when highlighted
		/// without a fixed size).
		/// </summary>
		public void Csmq(global::Quaratia.SizeD size)
		{
			if (contentSize == size)
			{
				return;
			}
			contentSize = size;
			if (contentSize == global::Quaratia.SizeD.Zero)
			{
				VerticalAlignment = LayoutAlignment.Fill;
				HorizontalAlignment = LayoutAlignment.Fill;
				return;
			}
			VerticalAlignment = LayoutAlignment.Center;
			HorizontalAlignment = LayoutAlignment.Center;
			if (Content == null)
			{
				return;
			}
			Content.Size = contentSize;
			double padding = highlighted && fixedSize == global::Quaratia.SizeD.Zero ? AppRuntime.AppHost.Assets.XveU(ControlSize.Regular) * 2.0 : 0.0;
			GrowMinimum(Content.Width + padding, Content.Height + padding);
		}

		private void GrowMinimum(double width, double height)
		{
			if (width > MinimumWidth)
			{
				MinimumWidth = width;
			}
			if (height > MinimumHeight)
			{
				MinimumHeight = height;
			}
		}

		/// <summary>
		/// Adds a handler raised when the image changes.
		/// </summary>
		public void psmQ(EventHandler handler)
		{
			valueChangedHandlers.Add(handler, true);
		}

		/// <summary>
		/// Adds a handler raised when the clear button is clicked.
		/// </summary>
		public void lsmI(EventHandler handler)
		{
			clearClickedHandlers.Add(handler, true);
		}

		public BmV.ImageAsset tsmi()
		{
			return currentValue;
		}

		/// <summary>
		/// Sets the image; an equal image raises nothing. Without a content size the box takes the
		/// image's own size.
		/// </summary>
		public void csmg(BmV.ImageAsset value)
		{
			if (currentValue == value)
			{
				return;
			}
			currentValue = value;
			if (currentValue.HasStream() && contentSize.IsEmpty())
			{
				global::Quaratia.SizeD size = currentValue.GetSize();
				MinimumSize = size;
				Size = size;
			}
			Invalidate(true, false);
			valueChangedHandlers.Raise(this, EventArgs.Empty);
		}

		private gxqi.Qxqy GetInnerBounds()
		{
			gxqi.Qxqy bounds = ClientRectangle;
			if (fixedSize != global::Quaratia.SizeD.Zero)
			{
				return Center(fixedSize, bounds);
			}
			if (contentSize != global::Quaratia.SizeD.Zero)
			{
				double padding = AppRuntime.AppHost.Assets.XveU(ControlSize.Regular) * 2.0;
				global::Quaratia.SizeD size = new global::Quaratia.SizeD(Math.Min(Size.Width, contentSize.Width + padding), Math.Min(Size.Height, contentSize.Height + padding));
				return Center(size, bounds).MWMV(0);
			}
			return bounds;
		}

		private static gxqi.Qxqy Center(global::Quaratia.SizeD size, gxqi.Qxqy bounds)
		{
			return new gxqi.Qxqy(new global::Geometry.Vector2D(bounds.Location.X + (bounds.Size.Width - size.Width) / 2.0, bounds.Location.Y + (bounds.Size.Height - size.Height) / 2.0), size);
		}

		/// <summary>
		/// The clear button is a square of the set size at the top right corner of the inner
		/// bounds.
		/// </summary>
		private gxqi.Qxqy GetClearButtonBounds()
		{
			gxqi.Qxqy inner = GetInnerBounds();
			return new gxqi.Qxqy(new global::Geometry.Vector2D(inner.Location.X + inner.Size.Width - clearButtonSize, inner.Location.Y), new global::Quaratia.SizeD(clearButtonSize, clearButtonSize));
		}

		/// <summary>
		/// The highlight is painted before the content, the clear button after it.
		/// </summary>
		public override void OnPaint(rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			if (highlighted)
			{
				gxqi.Qxqy inner = GetInnerBounds();
				nxAg.NxAU background = IsEffectivelyActive() ? norratra.HtN.avcn().PrimaryBackgroundColor : norratra.HtN.avcn().PrimaryBackgroundColor.WithAlpha(51);
				graphics.tCym(new bxAi.MxAy(background), inner);
				if (drawOutline)
				{
					graphics.JCyH(new global::Strokes.StrokePen(norratra.HtN.avcn().SoftContrastUiColor, 1.0, outlineDashStyle), inner);
				}
			}
			base.OnPaint(e);
			if (showClearButton)
			{
				gxqi.Qxqy button = GetClearButtonBounds();
				var state = graphics.Save();
				try
				{
					graphics.SetOpacity(IsEffectivelyActive() ? 1.0 : 0.6);
					graphics.tCym(new bxAi.MxAy(norratra.HtN.avcn().SoftContrastUiColor), button);
					global::Strokes.StrokePen pen = new global::Strokes.StrokePen(nxAg.NxAU.gmHA());
					double left = button.Location.X + clearGlyphBounds.Location.X;
					double top = button.Location.Y + clearGlyphBounds.Location.Y;
					double right = left + clearGlyphBounds.Size.Width;
					double bottom = top + clearGlyphBounds.Size.Height;
					graphics.oCyy(pen, left, top, right, bottom);
					graphics.oCyy(pen, right, top, left, bottom);
				}
				finally
				{
					graphics.kCyG(state);
				}
			}
		}

		/// <summary>
		/// Draws the image into the content area (at 0.2 opacity while disabled); with no image the
		/// text is shown centred as a hint, dimmed the same way. An image fitted to the content size
		/// is drawn from the asset's copy rendered at that size.
		/// </summary>
		protected virtual void PaintContent(object sender, rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			GnV.JnP content = (GnV.JnP)sender;
			double opacity = IsEffectivelyActive() ? 1.0 : 0.2;
			gxqi.Qxqy bounds = content.ClientRectangle;
			if (currentValue.HasStream())
			{
				ox7b.IImage image = currentValue.GetImage();
				if (fitToContent && !contentSize.IsEmpty() && !currentValue.IsSvgOrPlaceholder() && image != null && image.Size != contentSize)
				{
					graphics.yCxI(currentValue.GetImageForSize(contentSize, false), bounds, opacity);
				}
				else
				{
					currentValue.Draw(graphics, bounds, opacity, false);
				}
			}
			else if (!string.IsNullOrEmpty(Text))
			{
				using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), opacity, double.NaN))
					graphics.fCxL(Text, Font, new bxAi.MxAy(norratra.HtN.avcn().TextBoxHintColor), ClientRectangle, bxAt.VxAv.cmSk());
			}
		}

		/// <summary>
		/// A press inside the clear button's area (shown or not) raises the clear event and is marked
		/// handled before it is passed on.
		/// </summary>
		public override void lCMn(QvZ.Sv4 a)
		{
			if (IsEffectivelyActive() && GetClearButtonBounds().Contains(a.Location))
			{
				clearClickedHandlers.Raise(this, EventArgs.Empty);
				a.evkM(true);
			}
			base.lCMn(a);
		}
	}
}
