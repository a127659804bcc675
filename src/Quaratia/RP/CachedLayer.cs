/*
 * Keeps an off-screen Direct2D bitmap for a host and repaints only the regions marked dirty.
 * UpdateSize reads Host.Rect. When the host outgrows the bitmap it reallocates with headroom, and
 * it marks newly exposed strips dirty. Invalidate and AddDirtyRect either collect dirty rects or
 * switch the layer to a full repaint. Update clears those regions, calls the subclass's Render
 * through a Painter, then resets the dirty state and returns what it painted. A bitmap must exist,
 * created through UpdateSize, before Invalidate or Update do any work.
 */
namespace Quaratia.RP
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SharpDX.Direct2D1;
	using SharpDX.Mathematics.Interop;
	using Quaratia.Platform.Drawing;
	using Quaratia.Platform.RichTextServices;
	using SizeD = global::Geometry.Size2D;
	using RectD = global::Geometry.Rect;
	using PointD = global::Quaratia.Geometry.Vector2D;
	using Painter = qqFq.CqFM;

	public abstract class CachedLayer
	{
		/// <summary>
		/// While true, the whole bitmap is repainted, dirtyRects stays empty, and further rects are
		/// ignored until Update clears the flag.
		/// </summary>
		private bool fullInvalidate;

		/// <summary>
		/// Held in layer-local coordinates; only the bounds sent to the root are shifted by the
		/// host location.
		/// </summary>
		private zVPW.PVPe<RectD> dirtyRects;

		/// <summary>
		/// Set from Host.tFVn().zqMU() when the bitmap is created; UpdateSize compares it against
		/// the current value.
		/// </summary>
		public DeviceContext ParentContext;

		public abstract void Render(Painter painter);

		public bool DebugHighlight { get; set; }

		public virtual string Name
		{
			get
			{
				return "";
			}
		}

		public lqHN.yqHg Host { get; private set; }

		public DeviceContext Context { get; private set; }

		public Bitmap Bitmap { get; set; }

		/// <summary>
		/// Logical size in use, which can be smaller than the Bitmap's allocated size because of
		/// the allocation headroom.
		/// </summary>
		public SizeD BitmapSize { get; set; }

		public double ZoomScale { get; private set; }

		public PointD ZoomAnchor { get; private set; }

		public virtual LineHeightOptions LineHeight
		{
			get
			{
				return LineHeightOptions.Default;
			}
		}

		public CachedLayer(lqHN.yqHg host)
		{
			dirtyRects = new zVPW.PVPe<RectD>();
			ZoomScale = 1.0;
			ZoomAnchor = (PointD)(0d, 0d);
			Host = host;
			UpdateSize();
		}

		public void Destroy()
		{
			GC.SuppressFinalize(this);
			ReleaseBitmap();
		}

		public void ReleaseBitmap()
		{
			Bitmap bitmap = Bitmap;
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
			if (Context != null)
			{
				// The target is detached before the context is disposed so the context does not
				// keep referring to the bitmap.
				Context.Target = null;
				Context.Dispose();
				Context = null;
			}
			Bitmap = null;
		}

		public void Zoom(double scale, PointD anchor)
		{
			ZoomScale = scale;
			ZoomAnchor = anchor;
			Host.Root.MLkv(null);
		}

		public void UpdateSize()
		{
			if (Host.Root == null)
			{
				return;
			}
			// The previous size is kept so that only the newly exposed area is marked dirty below.
			SizeD oldSize = BitmapSize;
			RectD rect = Host.Rect;
			SizeD newSize = rect.Size.Ceiling();
			if ((BitmapSize == newSize && Host.tFVn().zqMU() == ParentContext && Bitmap != null) || newSize.Area <= 0d)
			{
				BitmapSize = newSize.Max((SizeD)(0d, 0d));
			}
			SharpDX.Size2F? bitmapSize = Bitmap?.Size;
			SizeD capacity = bitmapSize.HasValue ? global::Quaratia.Platform.Tools.WindowsHelper.pSize(bitmapSize.Value) : SizeD.Zero;
			// The bitmap is reallocated only when it is too small. For example, a 100x50 host is
			// allocated 110x55, so growing to 105x52 just updates BitmapSize.
			if (newSize.Width > capacity.Width || newSize.Height > capacity.Height)
			{
				ReleaseBitmap();
				CreateBitmap();
			}
			else
			{
				BitmapSize = newSize.Ceiling();
			}
			// Growing from 100x50 to 105x52 adds the strips (100,0,5,52) and (0,50,105,2).
			if (oldSize.Width < BitmapSize.Width)
			{
				AddDirtyRect((RectD)(oldSize.Width, 0d, BitmapSize.Width - oldSize.Width, BitmapSize.Height));
			}
			if (oldSize.Height < BitmapSize.Height)
			{
				AddDirtyRect((RectD)(0d, oldSize.Height, BitmapSize.Width, BitmapSize.Height - oldSize.Height));
			}
		}

		private void CreateBitmap()
		{
			RectD rect = Host.Rect;
			SizeD size = rect.Size.Ceiling();
			// A near-zero width or height leaves Bitmap null, so IsEmpty stays true and Invalidate
			// and Update do nothing.
			if (global::Utilities.Numerics.NumericExtensions.IsNear(size.Width, 0d, 1e-05))
			{
				return;
			}
			if (global::Utilities.Numerics.NumericExtensions.IsNear(size.Height, 0d, 1e-05))
			{
				return;
			}
			BitmapProperties1 properties = new BitmapProperties1();
			properties.BitmapOptions = BitmapOptions.Target;
			properties.PixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied);
			ParentContext = Host.tFVn().zqMU();
			// 10% headroom, rounded up and clamped to the device's maximum bitmap size.
			SizeD allocated = size * 1.1;
			allocated = allocated.Ceiling();
			SizeD clamped = allocated.Clamp(SizeD.Zero, new SizeD(ParentContext.MaximumBitmapSize, ParentContext.MaximumBitmapSize));
			BitmapSize = size;
			Bitmap = new Bitmap1(ParentContext, global::Quaratia.Platform.Tools.WindowsHelper.TSize(clamped), properties);
			Context = new DeviceContext(Host.tFVn().OqMc(), DeviceContextOptions.None);
			Context.Target = Bitmap;
			using (global::Quaratia.Platform.Tools.WindowsHelper.BeginDraw(Context))
			{
				Context.Clear(new RawColor4(0f, 0f, 0f, 0f));
			}
			// Marks a full invalidate, so the first Update paints the entire bitmap.
			Invalidate(null);
		}

		public bool IsEmpty
		{
			get
			{
				return Bitmap == null;
			}
		}

		public void Offset(PointD delta)
		{
			dirtyRects = new zVPW.PVPe<RectD>(dirtyRects.Select(r => r - delta));
		}

		/// <summary>
		/// A null rect, or a layer already in full-invalidate mode, switches to a full repaint.
		/// Unlike Invalidate, this does not notify the root and does not require a bitmap.
		/// </summary>
		public void AddDirtyRect(RectD? rect = default(RectD?))
		{
			if (rect.HasValue && !fullInvalidate)
			{
				dirtyRects.Add(rect.Value.WA5K(false));
				return;
			}
			fullInvalidate = true;
			dirtyRects = new zVPW.PVPe<RectD>();
		}

		public void Invalidate(RectD? rect = default(RectD?))
		{
			if (IsEmpty)
			{
				return;
			}
			if (fullInvalidate)
			{
				return;
			}
			RectD bounds;
			// The bounds for a full invalidate cover the allocated bitmap size, which can be
			// larger than BitmapSize.
			if (!rect.HasValue)
			{
				fullInvalidate = true;
				if (dirtyRects.Count != 0)
				{
					dirtyRects.Clear();
				}
				RectD hostRect = Host.Rect;
				bounds = new RectD(hostRect.Location, global::Quaratia.Platform.Tools.WindowsHelper.pSize(Bitmap.Size));
			}
			else
			{
				RectD dirty = rect.Value.WA5K(false);
				RectD hostRect = Host.Rect;
				bounds = dirty + hostRect.Location;
				// Empty rects are not stored but are still passed to the root.
				if (!dirty.IsEmpty(false))
				{
					dirtyRects.Add(dirty);
				}
			}
			var root = Host.Root;
			if (root == null)
			{
				return;
			}
			root.MLkv(bounds);
		}

		public IEnumerable<RectD> Update()
		{
			if (dirtyRects.Count == 0 && !fullInvalidate || IsEmpty)
			{
				return new RectD[0];
			}
			// More than 50 rects are replaced by the single rect returned from eAZd.PAZt.BAZD.
			if (dirtyRects.Count > 50)
			{
				dirtyRects = new zVPW.PVPe<RectD>(new RectD[] { eAZd.PAZt.BAZD(dirtyRects, true) });
			}
			float scale = Fqiv.nqif.Scale(Host);
			List<RectD> rects = new List<RectD>(dirtyRects);
			// During a full invalidate the list is empty, so one rect covering BitmapSize is
			// painted.
			if (rects.Count == 0)
			{
				rects.Add(new RectD(PointD.Zero, BitmapSize));
			}
			List<RectD> clipRects = rects.Select(r => r).ToList();
			using (global::Quaratia.Platform.Tools.WindowsHelper.BeginDraw(Context))
			{
				using (Painter painter = new Painter(Context, LineHeight, clipRects, BitmapSize.ToRect(), false, false))
				{
					using (eAZd.PAZt.iAZm(painter, default(PointD), double.NaN, double.NaN))
					{
						// Each partial region is cleared to transparent under an aliased clip, and
						// the painter is then restricted to those rects.
						if (dirtyRects.Count > 0)
						{
							foreach (RectD r in rects)
							{
								Context.PushAxisAlignedClip(global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(r), AntialiasMode.Aliased);
								Context.Clear(new RawColor4(0f, 0f, 0f, 0f));
								Context.PopAxisAlignedClip();
							}
							painter.dqFn(rects, Quaratia.Platform.Drawing.CombineMode.Intersect);
						}
						else
						{
							painter.Clear(KABK.fABu.QAY8());
						}
						painter.sqFv(scale, scale, true);
						// The offset is divided by scale because it is applied after the scale set
						// above.
						painter.jFgP(-Host.wFVK() / (double)scale);
						Render(painter);
						if (DebugTools.DebugSettings.FlagSetting6)
						{
							if (Name == lLQ0.ELQe.ULf1(335656) || DebugHighlight)
							{
								KABK.fABu color = KABK.fABu.JAYd();
								color = color.WithAlpha(25);
								painter.aFg7(color.pABp(), (RectD)(-20000d, -20000d, 40000d, 40000d));
							}
						}
					}
				}
			}
			// The dirty state is reset only after painting. The returned rects are in layer
			// coordinates.
			dirtyRects = new zVPW.PVPe<RectD>();
			fullInvalidate = false;
			return rects;
		}

		/// <summary>
		/// Clearing Bitmap and BitmapSize makes UpdateSize see zero capacity, so it reallocates
		/// whenever the host has a nonzero size.
		/// </summary>
		public void Reset()
		{
			Bitmap bitmap = Bitmap;
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
			Bitmap = null;
			BitmapSize = SizeD.Zero;
			UpdateSize();
		}
	}
}
