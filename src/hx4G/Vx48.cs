/*
 * Keeps an offscreen Direct2D bitmap for one panel host and redraws only the parts of it that have
 * changed. The constructor and wBi2 size the bitmap to the host rect, with CreateBitmap adding
 * slack so small growths reuse it. xBie and jBic record dirty areas, and jBic also invalidates the
 * host root. Update clears those areas, clips to them and calls the subclass's hCHo, then clears
 * the pending state. pBiV and sBiF release the bitmap and device context, and Reset forces a
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace hx4G
{
	using System;
	using Quaratia.Platform.Drawing;
	using Quaratia.Platform.RichTextServices;
	using UxuM = global::Quaratia.SizeD;
	using exQj;
	using gxqi;
	using Jr9;
	using mxL9;
	using nxAg;
	using Px4R;
	using rxLf;
	using SharpDX.Direct2D1;
	using SharpDX.Mathematics.Interop;
	using System.Collections.Generic;
	using txLv;
	using uxLV;
	using vxqL = global::Geometry.Vector2D;
	using Wgh;
	using YgM;
	using Shared.Numerics;

	public abstract class Vx48
	{
		/// <summary>
		/// Read by Update to decide whether to draw the translucent tint overlay.
		/// </summary>
		private bool highlighted;

		private IPanelRenderer host;

		private DeviceContext deviceContext;

		/// <summary>
		/// Device context of the host at the time the bitmap was created; wBi2 compares it with the
		/// host's current one.
		/// </summary>
		public DeviceContext rBgW;

		private Bitmap bitmap;

		private UxuM size;

		private double scale;

		private vxqL anchor;

		/// <summary>
		/// When true, the whole surface is redrawn on the next Update and single dirty areas are
		/// ignored.
		/// </summary>
		private bool invalidateAll;

		/// <summary>
		/// Pending dirty areas in surface coordinates, emptied by Update.
		/// </summary>
		private brh<Qxqy> dirtyRects;

		public bool hBiN()
		{
			return this.highlighted;
		}

		public void OBiS(bool value)
		{
			this.highlighted = value;
		}

		public virtual string Name
		{
			get
			{
				return "";
			}
		}

		public IPanelRenderer SBiU()
		{
			return this.host;
		}

		private void SetHost(IPanelRenderer value)
		{
			this.host = value;
		}

		public DeviceContext lBir()
		{
			return this.deviceContext;
		}

		private void SetDeviceContext(DeviceContext value)
		{
			this.deviceContext = value;
		}

		public Bitmap Bitmap
		{
			get
			{
				return this.bitmap;
			}
			set
			{
				this.bitmap = value;
			}
		}

		public UxuM SBiL()
		{
			return this.size;
		}

		public void TBiz(UxuM value)
		{
			this.size = value;
		}

		public double RBgt()
		{
			return this.scale;
		}

		private void SetScale(double value)
		{
			this.scale = value;
		}

		public vxqL iBgy()
		{
			return this.anchor;
		}

		private void SetAnchor(vxqL value)
		{
			this.anchor = value;
		}

		public virtual LineHeightOptions QCHj()
		{
			return LineHeightOptions.Default;
		}

		/// <summary>
		/// Subclasses draw their content here; Update has already set the clip, scale and offset on
		/// the context.
		/// </summary>
		public abstract void hCHo(QxLE context);

		public Vx48(IPanelRenderer owner)
		{
			VxDz.txDm.oWct5B();
			this.dirtyRects = new brh<Qxqy>();
			this.scale = 1.0;
			this.anchor = (vxqL)(0.0, 0.0);
			this.SetHost(owner);
			this.wBi2();
		}

		public void sBiF()
		{
			// Suppresses finalization first, then releases the same resources that pBiV frees.
			GC.SuppressFinalize(this);
			this.pBiV();
		}

		public void pBiV()
		{
			Bitmap oldBitmap = this.Bitmap;
			if (oldBitmap != null)
			{
				oldBitmap.Dispose();
			}

			DeviceContext context = this.lBir();
			if (context != null)
			{
				// The target is detached before the context is disposed, so the context no longer
				// refers to the bitmap freed above.
				context.Target = null;
				context.Dispose();
				this.SetDeviceContext(null);
			}

			this.Bitmap = null;
		}

		public void Zoom(double scale, vxqL anchor)
		{
			this.SetScale(scale);
			this.SetAnchor(anchor);
			this.SBiU().Root.Invalidate(null);
		}

		public void wBi2()
		{
			if (this.SBiU().Root == null)
			{
				return;
			}

			// The old size is kept so the strips newly exposed by growth can be marked dirty at
			// the end.
			UxuM oldSize = this.SBiL();
			Qxqy hostRect = this.SBiU().Rect;
			UxuM hostSize = hostRect.Size;
			UxuM newSize = hostSize.Ceiling();
			UxuM requestedSize = newSize;
			if ((this.SBiL() == requestedSize && this.SBiU().GetContext().GetDeviceContext() == this.rBgW && this.Bitmap != null) || requestedSize.Area <= 0.0)
			{
				this.TBiz(requestedSize.Max((UxuM)(0.0, 0.0)));
			}

			Bitmap currentBitmap = this.Bitmap;
			UxuM bitmapSize = currentBitmap != null ? FxL2.IBRK(currentBitmap.Size) : UxuM.Zero;
			// A missing bitmap counts as zero size, so any positive request rebuilds it.
			// Shrinking, or growing within the slack, only updates the logical size.
			if (requestedSize.Width > bitmapSize.Width || requestedSize.Height > bitmapSize.Height)
			{
				this.pBiV();
				this.CreateBitmap();
			}
			else
			{
				this.TBiz(newSize.Ceiling());
			}

			if (oldSize.Width < this.SBiL().Width)
			{
				// For example, growing from width 100 to 150 marks the strip x 100 to 150 over the
				// full height.
				this.xBie((Qxqy)(oldSize.Width, 0.0, this.SBiL().Width - oldSize.Width, this.SBiL().Height));
			}

			if (oldSize.Height < this.SBiL().Height)
			{
				this.xBie((Qxqy)(0.0, oldSize.Height, this.SBiL().Width, this.SBiL().Height - oldSize.Height));
			}
		}

		private void CreateBitmap()
		{
			Qxqy hostRect = this.SBiU().Rect;
			UxuM hostSize = hostRect.Size;
			UxuM bitmapSize = hostSize.Ceiling();
			// Stops here if either dimension is within 1E-05 of zero, which leaves Bitmap null and
			// IsEmpty true.
			if (NumberExtensions.IsNear(bitmapSize.Width, 0.0, 1E-05))
			{
				return;
			}

			if (NumberExtensions.IsNear(bitmapSize.Height, 0.0, 1E-05))
			{
				return;
			}

			BitmapProperties1 properties = new BitmapProperties1
			{
				BitmapOptions = BitmapOptions.Target,
				PixelFormat = new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)
			};
			this.rBgW = this.SBiU().GetContext().GetDeviceContext();
			// Allocates 10% extra. For example, 200x100 becomes 220x110, capped at the device's
			// maximum bitmap size, while the logical size stays 200x100.
			UxuM allocationSize = bitmapSize * 1.1;
			allocationSize = allocationSize.Ceiling();
			UxuM clampedSize = allocationSize.Clamp(UxuM.Zero, new UxuM(this.rBgW.MaximumBitmapSize, this.rBgW.MaximumBitmapSize));
			this.TBiz(bitmapSize);
			this.Bitmap = new Bitmap1(this.rBgW, FxL2.WBRE(clampedSize), properties);
			// A separate context is created on the host's device so that drawing into the bitmap
			// does not change the host context's target.
			this.SetDeviceContext(new DeviceContext(this.SBiU().GetContext().GetDevice(), DeviceContextOptions.None));
			this.lBir().Target = this.Bitmap;
			using (FxL2.iBxK(this.lBir()))
			{
				this.lBir().Clear(new RawColor4?(new RawColor4(0, 0, 0, 0)));
			}

			// The new bitmap has no content yet, so the whole surface is invalidated.
			this.jBic(null);
		}

		public bool IsEmpty
		{
			get
			{
				return this.Bitmap == null;
			}
		}

		public void XBi5(vxqL offset)
		{
			// Moves pending areas by minus the offset. For example, a rect at (50,50) with offset
			// (10,0) moves to (40,50).
			this.dirtyRects = new brh<Qxqy>(zgc.Select<Qxqy, Qxqy>(this.dirtyRects, new igb<Qxqy, Qxqy>(x => x - offset)));
		}

		/// <summary>
		/// Records a dirty area without invalidating the host. A null area switches to a full
		/// redraw and drops the list.
		/// </summary>
		public void xBie(Qxqy? areaOfChange = null)
		{
			if (areaOfChange != null && !this.invalidateAll)
			{
				Qxqy value = areaOfChange.Value;
				this.dirtyRects.Add(value.lWMF(false));
				return;
			}

			this.invalidateAll = true;
			this.dirtyRects = new brh<Qxqy>();
		}

		public void jBic(Qxqy? areaOfChange = null)
		{
			if (this.IsEmpty)
			{
				return;
			}

			// A full redraw is already pending, so further areas add nothing.
			if (this.invalidateAll)
			{
				return;
			}

			Qxqy hostArea;
			if (areaOfChange == null)
			{
				this.invalidateAll = true;
				if (this.dirtyRects.Count != 0)
				{
					this.dirtyRects.Clear();
				}

				hostArea = new Qxqy(this.SBiU().Rect.Location, FxL2.IBRK(this.Bitmap.Size));
			}
			else
			{
				Qxqy area = areaOfChange.Value;
				Qxqy normalized = area.lWMF(false);
				// Converts to host coordinates. For example, area (5,5,10,10) with the host at
				// (100,20) becomes (105,25,10,10).
				hostArea = normalized + this.SBiU().Rect.Location;
				if (!normalized.IsEmpty(false) && !normalized.IsEmpty(false))
				{
					this.dirtyRects.Add(normalized);
				}
			}

			oxLP root = this.SBiU().Root;
			if (root == null)
			{
				return;
			}

			root.Invalidate(hostArea);
		}

		public IEnumerable<Qxqy> Update()
		{
			if ((this.dirtyRects.Count == 0 && !this.invalidateAll) || this.IsEmpty)
			{
				return new Qxqy[0];
			}

			// More than 50 areas are collapsed into one rect computed by dxQC.sm6X.
			if (this.dirtyRects.Count > 50)
			{
				this.dirtyRects = new brh<Qxqy>(new Qxqy[]
				{
					dxQC.sm6X(this.dirtyRects, true)
				});
			}

			float renderScale = ControlScaleExtensions.Scale(this.SBiU());
			List<Qxqy> rects = new List<Qxqy>(this.dirtyRects);
			// No areas while a full redraw is pending means the whole surface is redrawn.
			if (rects.Count == 0)
			{
				rects.Add(new Qxqy(vxqL.Zero, this.SBiL()));
			}

			List<Qxqy> clipRects = zgc.ITqD<Qxqy>(zgc.Select<Qxqy, Qxqy>(rects, new igb<Qxqy, Qxqy>(x => x)));
			using (FxL2.iBxK(this.lBir()))
			{
				using (QxLE context = new QxLE(this.lBir(), this.QCHj(), clipRects, this.SBiL().ToRect(), false, false))
				{
					using (dxQC.km68(context, default(vxqL), double.NaN, double.NaN))
					{
						if (this.dirtyRects.Count > 0)
						{
							foreach (Qxqy rect in rects)
							{
								// Each dirty area is cleared to transparent through an aliased
								// clip, so edges are not blended with older pixels.
								this.lBir().PushAxisAlignedClip(FxL2.hBRZ(rect), AntialiasMode.Aliased);
								this.lBir().Clear(new RawColor4?(new RawColor4(0, 0, 0, 0)));
								this.lBir().PopAxisAlignedClip();
							}

							context.ABOC(rects, Quaratia.Platform.Drawing.CombineMode.Intersect);
						}
						else
						{
							context.Clear(NxAU.Lmoe());
						}

						context.sBOZ(renderScale, renderScale, true);
						// Shifts drawing by the host offset divided by the render scale.
						context.BCxN(-this.SBiU().GetOffset() / (double)renderScale);
						this.hCHo(context);
						// Debug tint over a large area, drawn only when a3j.f3C.FTEV is set and
						// the layer is highlighted or its Name matches a looked-up string.
						if (a3j.f3C.FTEV && (this.Name == wxDc.FxDB.bJku(327924) || this.hBiN()))
						{
							context.tCym(NxAU.Emoi().WithAlpha(25).Pm7S(), (Qxqy)(-20000.0, -20000.0, 40000.0, 40000.0));
						}
					}
				}
			}

			this.dirtyRects = new brh<Qxqy>();
			this.invalidateAll = false;
			// Returns the areas drawn, in surface coordinates.
			return rects;
		}

		public void Reset()
		{
			Bitmap oldBitmap = this.Bitmap;
			if (oldBitmap != null)
			{
				oldBitmap.Dispose();
			}

			this.Bitmap = null;
			// Zeroing the size makes wBi2 rebuild the bitmap and treat the whole new area as newly
			// exposed.
			this.TBiz(UxuM.Zero);
			this.wBi2();
		}
	}
}
