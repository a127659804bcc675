/*
 * Keeps an offscreen Direct2D bitmap that a derived layer paints into, and repaints only the
 * regions marked dirty. UpdateSize and CreateResources size the bitmap to the host rectangle.
 * Invalidate and MarkDirty collect dirty rectangles or a full-repaint flag, and Invalidate also
 * tells the host root which host-space bounds changed. Update consumes that state: it clears and
 * clips the dirty areas, calls Render, resets the state and returns the repainted rectangles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Quaratia.RP.Math2D;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.RP.Rendering
{
	using RectD = global::Geometry.Rect;
	using SizeD = global::Geometry.Size2D;
	public abstract class BitmapLayer
	{
		/// <summary>
		/// Above this count, Update merges all dirty rectangles into their union, so the number of
		/// clear calls stays bounded.
		/// </summary>
		private const int MaxDirtyRects = 50;

		/// <summary>
		/// While set, the whole bitmap repaints on the next Update, and MarkDirty and Invalidate
		/// stop collecting rectangles.
		/// </summary>
		private bool m_FullInvalidate;
		private ItemList<RectD> m_DirtyRects;

		public DeviceContext SharedDeviceContext;

		public abstract void Render(RenderContext context);

		public bool DebugHighlight { get; set; }

		public virtual string Name
		{
			get { return ""; }
		}

		public LayerHost Host { get; private set; }

		public DeviceContext Context { get; private set; }

		public Bitmap Bitmap { get; set; }

		public SizeD Size { get; set; }

		public double Scale { get; private set; }

		public PointD Anchor { get; private set; }

		public virtual LineHeightOptions LineHeightOptions
		{
			get { return LineHeightOptions.Default; }
		}

		public bool IsEmpty
		{
			get { return Bitmap == null; }
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			ReleaseResources();
		}

		public void ReleaseResources()
		{
			if (Context != null)
			{
				// The target is detached before the context is disposed, so the context no longer
				// refers to the bitmap disposed just after.
				Context.Target = null;
				Context.Dispose();
				Context = null;
			}

			Bitmap?.Dispose();
			Bitmap = null;
		}

		public void Zoom(double scale, PointD anchor)
		{
			Scale = scale;
			Anchor = anchor;
			Host.Root.Invalidate(null);
		}

		public void UpdateSize()
		{
			if (Host.Root == null)
				return;

			var oldSize = Size;
			var newSize = Host.Rect.Size.Ceiling();

			// Example: the host grows from 100x100 to 105x100 while the bitmap is 110x110. The
			// bitmap is kept, Size becomes 105x100, and the strip (100, 0, 5, 100) is marked
			// dirty.
			var unchanged = Size == newSize
				&& Host.Resources.DeviceContext == SharedDeviceContext
				&& Bitmap != null;
			if (unchanged || newSize.Area() <= 0d)
				Size = newSize.Max((SizeD)(0d, 0d));

			var bitmapSize = Bitmap != null ? Direct2DHelpers.ToSizeD(Bitmap.Size) : SizeD.Zero;
			// The bitmap is reallocated only when it is too small. A shrinking host keeps the
			// larger bitmap.
			if (newSize.Width > bitmapSize.Width || newSize.Height > bitmapSize.Height)
			{
				ReleaseResources();
				CreateResources();
			}
			else
			{
				Size = newSize.Ceiling();
			}

			// Only the newly exposed right and bottom strips are marked dirty. Existing pixels
			// stay valid.
			if (oldSize.Width < Size.Width)
				MarkDirty((RectD)(oldSize.Width, 0d, Size.Width - oldSize.Width, Size.Height));

			if (oldSize.Height < Size.Height)
				MarkDirty((RectD)(0d, oldSize.Height, Size.Width, Size.Height - oldSize.Height));
		}

		private void CreateResources()
		{
			var size = Host.Rect.Size.Ceiling();
			if (FloatUtil.AreClose(size.Width, 0d, 1e-05) || FloatUtil.AreClose(size.Height, 0d, 1e-05))
				return;

			var properties = new BitmapProperties1
			{
				BitmapOptions = BitmapOptions.Target,
				PixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied)
			};

			SharedDeviceContext = Host.Resources.DeviceContext;

			// The bitmap gets 10% slack, clamped to the device maximum. A 200x100 host gets a
			// 220x110 bitmap, so small growth needs no reallocation.
			var bitmapSize = (size * 1.1).Ceiling();
			bitmapSize = bitmapSize.Clamp(
				SizeD.Zero,
				new SizeD(SharedDeviceContext.MaximumBitmapSize, SharedDeviceContext.MaximumBitmapSize));

			Size = size;
			Bitmap = new Bitmap1(SharedDeviceContext, Direct2DHelpers.ToSize2(bitmapSize), properties);
			Context = new DeviceContext(Host.Resources.Device, DeviceContextOptions.None);
			Context.Target = Bitmap;

			using (Direct2DHelpers.BeginDraw(Context))
			{
				Context.Clear(new RawColor4(0f, 0f, 0f, 0f));
			}

			// This is a call with no rectangle, so it sets full invalidate and the first Update
			// paints the whole new bitmap.
			Invalidate();
		}

		public void OffsetDirtyRects(PointD delta)
		{
			m_DirtyRects = new ItemList<RectD>(m_DirtyRects.Select(rect => rect - delta));
		}

		public void MarkDirty(RectD? rect = null)
		{
			// MarkDirty, unlike Invalidate, records a region without notifying the root. A null
			// rectangle, or a pending full repaint, drops all single rectangles.
			if (rect.HasValue && !m_FullInvalidate)
			{
				m_DirtyRects.Add(rect.Value.ToPixelBounds(false));
				return;
			}

			m_FullInvalidate = true;
			m_DirtyRects = new ItemList<RectD>();
		}

		public void Invalidate(RectD? rect = null)
		{
			if (IsEmpty)
				return;

			// Returning here keeps the root from being notified again while a full repaint is
			// already queued.
			if (m_FullInvalidate)
				return;

			RectD bounds;
			if (!rect.HasValue)
			{
				m_FullInvalidate = true;
				if (m_DirtyRects.Count != 0)
					m_DirtyRects.Clear();

				bounds = new RectD(Host.Rect.Location, Direct2DHelpers.ToSizeD(Bitmap.Size));
			}
			else
			{
				// The rectangle is stored in layer coordinates, snapped to whole pixels, but is
				// reported to the root shifted by the host location.
				var local = rect.Value.ToPixelBounds(false);
				bounds = local + Host.Rect.Location;
				if (!local.IsEmpty(false))
					m_DirtyRects.Add(local);
			}

			var root = Host.Root;
			if (root == null)
				return;

			root.Invalidate(bounds);
		}

		public IEnumerable<RectD> Update()
		{
			if (m_DirtyRects.Count == 0 && !m_FullInvalidate || IsEmpty)
				return new RectD[0];

			if (m_DirtyRects.Count > MaxDirtyRects)
				m_DirtyRects = new ItemList<RectD>(new[] { RenderHelpers.Union(m_DirtyRects, true) });

			float scale = DisplayScale.Scale(Host);

			var dirty = new List<RectD>(m_DirtyRects);
			// With a full repaint and no rectangles, the whole layer size is used as the single
			// dirty area.
			if (dirty.Count == 0)
				dirty.Add(new RectD(PointD.Zero, Size));

			var clip = dirty.Select(rect => rect).ToList();

			using (Direct2DHelpers.BeginDraw(Context))
			using (var context = new RenderContext(Context, LineHeightOptions, clip, Size.ToRect(), false, false))
			using (RenderHelpers.PushTransform(context, default(PointD), double.NaN, double.NaN))
			{
				// With rectangles, each one is cleared separately and the clip then limits Render
				// to them. Otherwise the whole target is cleared.
				if (m_DirtyRects.Count > 0)
				{
					foreach (var rect in dirty)
					{
						Context.PushAxisAlignedClip(Direct2DHelpers.ToRawRectangleF(rect), AntialiasMode.Aliased);
						Context.Clear(new RawColor4(0f, 0f, 0f, 0f));
						Context.PopAxisAlignedClip();
					}

					context.SetClip(dirty, CombineMode.Intersect);
				}
				else
				{
					context.Clear(RenderColor.Transparent);
				}

				context.Scale(scale, scale, true);
				// The vertical offset is divided by scale because it is applied after scaling has
				// been set.
				context.TranslateY(-Host.VerticalOffset / scale);

				Render(context);

				if (DebugOptions.ShowLayerBounds)
				{
					if (Name == Strings.Get(327760) || DebugHighlight)
					{
						var color = RenderColor.DebugHighlight.WithAlpha(25);
						context.FillRectangle(color.ToBrush(), (RectD)(-20000d, -20000d, 40000d, 40000d));
					}
				}
			}

			// The dirty state resets only after drawing. The returned list is a separate copy, so
			// this reset does not change it.
			m_DirtyRects = new ItemList<RectD>();
			m_FullInvalidate = false;
			return dirty;
		}

		/// <summary>
		/// With Bitmap null and Size zero, UpdateSize must recreate the bitmap, which queues a full
		/// repaint.
		/// </summary>
		public void Reset()
		{
			Bitmap?.Dispose();
			Bitmap = null;
			Size = SizeD.Zero;
			UpdateSize();
		}
	}
}
