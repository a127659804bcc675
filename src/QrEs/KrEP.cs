/*
 * A tree node that owns a rectangle, a primary caretaker plus any extra rrEb caretakers, and a
 * horizontal and a vertical scroll bar. Children are attached with GFHf/nFrK, and Root walks up
 * the parent chain to the krTG that serves as the coordinate, bitmap and device source. Scrolling
 * works in two stages: PFH4 adds a delta to totalOffset and pendingOffset and passes it to the
 * caretakers, then sISu (run by Update) moves the existing bitmap content and invalidates the
 * exposed strips. Scroll bar positions and the Host scroll position are kept in step in both
 * directions. A suppression flag stops the two directions from feeding each other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Platform.RichTextServices;
using ArEx;
using arTW;
using DrT7;
using DrxM;
using FHt;
using hOX;
using irxv;
using IrTB;
using KrT3;
using lrbk;
using DirectXInterop;
using lrVk;
using orTC;
using OUX;
using MathUtilities;
using rrE4;
using rrES;
using sHu;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using UrET;
using XrEV;
using XrKJ;
using xrnm;

namespace QrEs
{
	public class KrEP : yrTO, xrT5, IDisposable
	{
		[SpecialName]
		public IEnumerable<grEn> zFHQ()
		{
			return jHD.b2e3<grEn>(new grEn[]
			{
				hFXp()
			}, extraCaretakers);
		}

		[SpecialName]
		public XrKJ.WrKo IFSr()
		{
			return attachment;
		}

		[SpecialName]
		public void BFSd(XrKJ.WrKo value)
		{
			attachment = value;
		}

		[SpecialName]
		public irxv.srxh dIS9()
		{
			return pendingOffset;
		}

		[SpecialName]
		public void TISm(irxv.srxh value)
		{
			pendingOffset = value;
		}

		[SpecialName]
		public irxv.srxh qFHt()
		{
			return totalOffset;
		}

		[SpecialName]
		private void SetTotalOffset(irxv.srxh value)
		{
			totalOffset = value;
		}

		public arTW.YrT2 Host
		{
			get
			{
				return hFXp().Host;
			}
			set
			{
				if (hFXp().Host != null)
				{
					hFXp().Host.FYPO(new EventHandler(Host_ExtentChanged));
				}
				hFXp().Host = value;
				hFXp().Host.MYPG(new EventHandler(Host_ExtentChanged));
			}
		}

		public KrT3.krTG Root
		{
			get
			{
				// Climbs parents until a krTG is found; each parent along the way is cast to KrEP,
				// so the chain is expected to be made of KrEP nodes up to the root.
				yrTO node = EFsg();
				while (node != null)
				{
					KrT3.krTG root = node as KrT3.krTG;
					if (root != null)
					{
						return root;
					}
					node = ((KrEP)node).EFsg();
				}
				return null;
			}
		}

		public void EISE()
		{
			// Detached nodes call NIiB on their caretakers and attached nodes call bIib, then the
			// same choice repeats down the subtree, since a child's Root changes with its
			// parent's.
			if (Root == null)
			{
				foreach (grEn caretaker in zFHQ())
				{
					caretaker.NIiB();
				}
			}
			else
			{
				foreach (grEn caretaker in zFHQ())
				{
					caretaker.bIib();
				}
			}
			foreach (KrEP child in Children)
			{
				child.EISE();
			}
		}

		[SpecialName]
		public yrTO EFsg()
		{
			return parent;
		}

		[SpecialName]
		public void DISL(yrTO value)
		{
			// The parent is stored before EISE runs so that Root, read inside EISE, already
			// reflects the new parent.
			parent = value;
			EISE();
		}

		public IEnumerable<KrEP> Children
		{
			get
			{
				return this.children;
			}
		}

		[SpecialName]
		public XrEV.srEK hFXp()
		{
			return primaryCaretaker;
		}

		[SpecialName]
		private void SetPrimaryCaretaker(XrEV.srEK value)
		{
			primaryCaretaker = value;
		}

		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
				base.gF8K(null);
			}
		}

		public KrEP()
		{
			this.extraCaretakers = new List<rrEb>();
			this.visible = true;
			this.children = new List<KrEP>();
			// The primary caretaker is created before the scroll bars, so hFXp() is available to
			// anything the scroll bars do during construction.
			this.SetPrimaryCaretaker(new XrEV.srEK(this));
			this.verticalScrollBar = new FrEv(this);
			this.horizontalScrollBar = new FrEv(this);
			// Subscribes to the shared TOf.Current, which keeps a reference to this node until
			// Dispose removes the handler.
			TOf.Current.WqDA(new EventHandler(StylesManager_StylesChanged));
			this.verticalScrollBar.pIFN(new EventHandler(VerticalScrollBar_Changed));
			this.horizontalScrollBar.pIFN(new EventHandler(HorizontalScrollBar_Changed));
		}

		private void StylesManager_StylesChanged(object sender, EventArgs e)
		{
			base.gF8K(null);
		}

		public void Dispose()
		{
			TOf.Current.qqD6(new EventHandler(StylesManager_StylesChanged));
			hFXp().mIiX();
		}

		public void GFHf(KrEP child)
		{
			this.children.Add(child);
			child.DISL(this);
		}

		public void nFrK(KrEP child)
		{
			this.children.Remove(child);
			child.DISL(null);
		}

		[SpecialName]
		public IrTB.qrT0 yFHW()
		{
			KrT3.krTG root = Root;
			if (root == null)
			{
				return null;
			}
			return root.yFHW();
		}

		[SpecialName]
		public IntPtr bFXF()
		{
			if (this.Root == null)
			{
				return IntPtr.Zero;
			}
			return this.Root.EI8h();
		}

		public FrbA CFHH(LineHeightOptions options)
		{
			FrbA result = this.Root.CFHH(options);
			// Shifts the root's graphics by the negated absolute offset so that drawing uses this
			// node's local coordinates.
			result.jFQu(-this.KISP());
			return result;
		}

		public srxh hFHz(srxh point)
		{
			srxh result;
			if (this.Root == null)
			{
				result = srxh.BcjK;
			}
			else
			{
				result = this.Root.hFHz(point);
			}
			// When detached, the result is BcjK minus the absolute offset, not the root's
			// transform.
			return result - this.KISP();
		}

		public srxh OFHq(srxh point)
		{
			// Inverse of hFHz: the absolute offset is added before the root transforms the point.
			srxh translated = point + this.KISP();
			if (this.Root != null)
			{
				return this.Root.OFHq(translated);
			}
			return srxh.BcjK;
		}

		public void gF8K(DrxM.prxs? area = null)
		{
			this.hFXp().cIi8(area);
		}

		[SpecialName]
		public bool qISo()
		{
			return this.scrollBarsEnabled;
		}

		[SpecialName]
		public void SISK(bool value)
		{
			this.scrollBarsEnabled = value;
		}

		private void SplitScroll(srxh offset, out DrxM.prxs? keptRect, out srxh? shift, out List<DrxM.prxs> exposedStrips)
		{
			// Each branch below trims the kept area and adds one exposed strip per nonzero axis.
			// Example: bounds 100x80 and offset (10,-5) give kept width 90 and height 75 with
			// kept.Y moved down by 5, a right strip at (90,0) of 10x80, and a top strip at the
			// origin of 100x5, with shift (-10,5).
			DrxM.prxs bounds = this.Rect.Jc7W();
			exposedStrips = new List<DrxM.prxs>();
			keptRect = null;
			shift = null;
			if (offset.Ncjx())
			{
				return;
			}
			double dx = offset.X;
			double dy = offset.Y;
			DrxM.prxs kept = bounds;
			kept.Width -= Math.Abs(dx);
			kept.Height -= Math.Abs(dy);
			if (dx < 0.0)
			{
				kept.X -= dx;
				exposedStrips.Add((DrxM.prxs)(srxh.BcjK, (wrnp)(-dx, bounds.Height)));
			}
			if (dx > 0.0)
			{
				exposedStrips.Add((DrxM.prxs)(bounds.Width - dx, 0.0, dx, bounds.Height));
			}
			if (dy < 0.0)
			{
				kept.Y -= dy;
				exposedStrips.Add((DrxM.prxs)(srxh.BcjK, (wrnp)(bounds.Width, -dy)));
			}
			if (dy > 0.0)
			{
				exposedStrips.Add(new DrxM.prxs(0.0, bounds.Height - dy, bounds.Width, dy));
			}
			keptRect = new DrxM.prxs?(kept);
			shift = new srxh?(new srxh(-dx, -dy));
		}

		public void PFH4(double dx, double dy, bool update = true)
		{
			if (Root == null)
			{
				return;
			}
			srxh delta = new srxh(dx, dy);
			// The delta is added to both totals; pendingOffset is only cleared in sISu, so several
			// PFH4 calls in a row add up into one bitmap move.
			this.SetTotalOffset(this.qFHt() + delta);
			foreach (grEn caretaker in this.zFHQ())
			{
				caretaker.pIi0(delta);
			}
			this.TISm(this.dIS9() + delta);
		}

		public void sISu()
		{
			srxh offset = this.dIS9();
			if (offset.Ncjx())
			{
				return;
			}
			DrxM.prxs? keptRect;
			srxh? shift;
			List<DrxM.prxs> exposedStrips;
			this.SplitScroll(offset, out keptRect, out shift, out exposedStrips);
			foreach (grEn caretaker in this.zFHQ())
			{
				// keptRect stays null only when SplitScroll returned early.
				if (!keptRect.HasValue)
				{
					continue;
				}
				DrxM.prxs kept = keptRect.Value;
				if (kept.IsEmpty(false))
				{
					// When nothing survives the scroll, the caretaker gets eIiC(null) and the
					// strip list is skipped.
					caretaker.eIiC(null);
					continue;
				}
				srxh target = kept.Location;
				// Source is the kept rectangle shifted back by the scroll, which is where that
				// content sat before the move.
				DrxM.prxs source = keptRect.Value - shift.Value;
				if (source.Width > 0.0 && source.Height > 0.0)
				{
					// The region is copied into a separate bitmap first, so the source area isn't
					// overwritten while it is still being read from the same bitmap.
					Bitmap1 copy = this.Root.bIEj(source.Size);
					copy.CopyFromBitmap(caretaker.Bitmap, new RawPoint(0, 0), PlatformExtensions.ToRawRectangle(source));
					using (PlatformExtensions.BeginDrawScope(caretaker.KI3O()))
					{
						((RenderTarget)caretaker.KI3O()).Clear(new RawColor4?(new RawColor4(0f, 0f, 0f, 0f)));
					}
					caretaker.Bitmap.CopyFromBitmap(copy, PlatformExtensions.ToRawPoint(target));
				}
				foreach (DrxM.prxs strip in exposedStrips)
				{
					caretaker.eIiC(strip);
				}
			}
			this.SyncScrollBars();
			// Pending offset is reset only after every caretaker has been moved and the bars have
			// been synced.
			this.TISm(srxh.BcjK);
		}

		public bool vISl(srxh point)
		{
			if (!this.qISo())
			{
				return false;
			}
			// The horizontal bar is tested first, so a point that falls inside both bars goes to
			// the horizontal one.
			if (this.horizontalScrollBar.FIFs())
			{
				DrxM.prxs bounds = this.horizontalScrollBar.VIFo();
				if (bounds.Contains(point))
				{
					this.horizontalScrollBar.MouseDown(point);
					this.activeScrollBar = this.horizontalScrollBar;
					return true;
				}
			}
			if (this.verticalScrollBar.FIFs())
			{
				DrxM.prxs bounds = this.verticalScrollBar.VIFo();
				if (bounds.Contains(point))
				{
					this.verticalScrollBar.MouseDown(point);
					this.activeScrollBar = this.verticalScrollBar;
					return true;
				}
			}
			return false;
		}

		public void aISR(srxh point)
		{
			if (this.verticalScrollBar.FIFs())
			{
				this.verticalScrollBar.MIFk(point);
			}
			if (this.horizontalScrollBar.FIFs())
			{
				this.horizontalScrollBar.MIFk(point);
			}
		}

		public void tISi(srxh point)
		{
			FrEv scrollBar;
			if (null != (scrollBar = this.activeScrollBar))
			{
				scrollBar.WIF5(point);
			}
		}

		public void AIS3()
		{
			// Dereferences activeScrollBar, so it relies on a preceding vISl call that returned
			// true.
			this.activeScrollBar.GIFy();
			this.activeScrollBar = null;
		}

		private void VerticalScrollBar_Changed(object sender, EventArgs e)
		{
			if (this.suppressScrollSync)
			{
				return;
			}
			// Maps the bar value onto the scrollable height. Example: value 0.5, extent height
			// 1000 and RFxg height 400 give y = 300, while X is kept as it is.
			double y = this.verticalScrollBar.EIFw() * (this.Host.NYZZ().Height - this.Host.RFxg().Height);
			this.Host.XFxe(new srxh(this.Host.yFxh().X, y));
		}

		private void HorizontalScrollBar_Changed(object sender, EventArgs e)
		{
			if (this.suppressScrollSync)
			{
				return;
			}
			double x = this.horizontalScrollBar.EIFw() * (this.Host.NYZZ().Width - this.Host.RFxg().Width);
			this.Host.XFxe(new srxh(x, this.Host.yFxh().Y));
		}

		private void SyncScrollBars()
		{
			// SyncScrollBars wraps its updates in a scope over the suppressScrollSync setter.
			// While the flag is set, the bar-changed handlers don't write positions back to Host.
			using (Disposal.DisposableAction.Set(new JHH<bool>(this.SetSuppressScrollSync), false))
			{
				// Scales the host position to match GetScrollRange. Example: Y 150 at scale 2
				// gives 300, and a range height of 600 makes the bar value 0.5. A range within
				// 1e-05 of zero gives 0 instead of a division.
				srxh scrolled = this.Host.yFxh() * (double)rrE4.FrEE.Scale(this);
				this.verticalScrollBar.sIFM(MathExtensions.IsClose(this.GetScrollRange().Height, 0.0, 1e-05) ? 0.0 : (scrolled.Y / this.GetScrollRange().Height));
				this.horizontalScrollBar.sIFM(MathExtensions.IsClose(this.GetScrollRange().Width, 0.0, 1e-05) ? 0.0 : (scrolled.X / this.GetScrollRange().Width));
			}
		}

		private void LayoutScrollBars()
		{
			DrxM.prxs bounds = this.Rect.BcjX(this.KISP());
			// Margin and thickness scale with rrE4.FrEE.Scale. At scale 1, bounds 200x100 at the
			// origin put the horizontal bar at (1,90) sized 197x9 and the vertical bar at (190,1)
			// sized 9x97.
			double margin = 1.0 * rrE4.FrEE.Scale(this);
			wrnp size = bounds.Size;
			double thickness = 9.0 * rrE4.FrEE.Scale(this);
			this.horizontalScrollBar.IIFK(new DrxM.prxs(bounds.Left + margin, bounds.Bottom - thickness - margin, size.Width - 3.0 * margin, thickness));
			this.verticalScrollBar.IIFK(new DrxM.prxs(bounds.Right - thickness - margin, bounds.Top + margin, thickness, size.Height - 3.0 * margin));
			this.UpdateScrollBarRatios();
			// A bar is enabled through bIFx only when the content is larger than the rectangle
			// along its axis.
			this.verticalScrollBar.bIFx(this.GetScrollRange().Height > 0.0);
			this.horizontalScrollBar.bIFx(this.GetScrollRange().Width > 0.0);
		}

		private void UpdateScrollBarRatios()
		{
			wrnp extent = this.Host.NYZZ() * (double)rrE4.FrEE.Scale(this);
			DrxM.prxs rect = this.Rect;
			// The ratio is visible size over scaled content size. For example, a width of 400 over
			// an extent of 1000 gives 0.4.
			wrnp size = rect.Size / extent;
			this.horizontalScrollBar.cIFL(size.Width);
			this.verticalScrollBar.cIFL(size.Height);
		}

		[SpecialName]
		private wrnp GetScrollRange()
		{
			wrnp extent = this.Host.NYZZ() * (double)rrE4.FrEE.Scale(this);
			wrnp size = this.Rect.Size;
			// Negative when the content is smaller than the rectangle; callers treat any value
			// that isn't positive as nothing to scroll.
			double x = extent.Width - size.Width;
			double y = extent.Height - size.Height;
			return new wrnp(x, y);
		}

		private void Host_ExtentChanged(object sender, EventArgs e)
		{
			this.UpdateScrollBarRatios();
			this.horizontalScrollBar.bIFx(this.GetScrollRange().Width > 0.0);
			this.verticalScrollBar.bIFx(this.GetScrollRange().Height > 0.0);
		}

		public void lISd()
		{
			this.LayoutScrollBars();
			this.horizontalScrollBar.Visible = true;
			this.verticalScrollBar.Visible = true;
		}

		public void jISk()
		{
			this.horizontalScrollBar.Visible = false;
			this.verticalScrollBar.Visible = false;
		}

		private IDisposable ClipToParent(FrbA graphics)
		{
			// Returning null is allowed because a using block accepts a null resource; no clip is
			// applied without a parent or when Tc7I holds for the parent and own rectangles.
			if (this.EFsg() == null)
			{
				return null;
			}
			DrxM.prxs parentRect = rrE4.FrEE.wISI(this.EFsg());
			DrxM.prxs ownRect = rrE4.FrEE.wISI(this);
			if (parentRect.Tc7I(ownRect))
			{
				return null;
			}
			srxh offset = default(srxh);
			DrxM.prxs clip = parentRect.Intersection(ownRect);
			// Otherwise the drawing is clipped to the overlap of the two rectangles until the
			// returned scope is disposed.
			return hrVA.lnv0(graphics, clip, Quaratia.Platform.Drawing.CombineMode.Intersect, offset);
		}

		public void BIS6(FrbA graphics)
		{
			using (this.ClipToParent(graphics))
			{
				if (this.qISo())
				{
					this.verticalScrollBar.AIF4(graphics);
					this.horizontalScrollBar.AIF4(graphics);
				}
				using (IEnumerator<KrEP> enumerator = this.Children.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KrEP current = enumerator.Current;
						current.BIS6(graphics);
					}
				}
			}
		}

		public void Reset()
		{
			using (IEnumerator<grEn> enumerator = this.zFHQ().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					grEn current = enumerator.Current;
					current.Reset();
				}
			}
			using (IEnumerator<KrEP> enumerator2 = this.Children.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					KrEP current2 = enumerator2.Current;
					current2.Reset();
				}
			}
		}

		public void Update()
		{
			this.sISu();
			// Pending scroll is applied before the primary caretaker updates, so it works on
			// content that has already been moved.
			hFXp().Update();
		}

		public void yFXM()
		{
			if (this.Root == null)
			{
				return;
			}
			this.Root.aIEF(this);
		}

		public void FFXh()
		{
			if (this.Root == null)
			{
				return;
			}
			this.Root.HIE3(this);
		}

		public void PFXu()
		{
			if (this.Root == null)
			{
				return;
			}
			this.Root.PFXu();
		}

		public void qFHX(rrEb caretaker)
		{
			this.extraCaretakers.Add(caretaker);
		}

		public void qFHy(rrEb caretaker)
		{
			this.extraCaretakers.Remove(caretaker);
		}

		[SpecialName]
		public srxh KISP()
		{
			// Adds Rect.Location for this node and each KrEP ancestor. A child at (10,20) inside a
			// parent at (5,5), whose own parent isn't a KrEP, gives (15,25).
			srxh offset = srxh.BcjK;
			KrEP node = this;
			while (node != null)
			{
				DrxM.prxs rect = node.Rect;
				offset = offset + rect.Location;
				node = node.EFsg() as KrEP;
			}
			return offset;
		}

		public DrxM.prxs Rect
		{
			get
			{
				return this.rect;
			}
			set
			{
				this.rect = value;
				// Changing the rectangle makes every caretaker run bIib, notifies the Host when
				// one is set, and re-lays out the scroll bars.
				foreach (grEn caretaker in this.zFHQ())
				{
					caretaker.bIib();
				}
				if (this.Host != null)
				{
					this.Host.pYTq();
				}
				if (this.Host != null)
				{
					this.Host.HYTT();
				}
				LayoutScrollBars();
			}
		}

		public void eISs()
		{
			jHD.y21F<grEn>(this.zFHQ(), (grEn x) => x.bIib());
			foreach (KrEP child in this.children)
			{
				child.eISs();
			}
		}

		[SpecialName]
		public int EFQd()
		{
			if (Root == null)
			{
				// A detached node falls back to 96; otherwise the root's value is used.
				return 96;
			}
			return Root.EFQd();
		}

		public void TFXC()
		{
		}

		public bool SFXg()
		{
			return true;
		}

		private void SetSuppressScrollSync(bool value)
		{
			this.suppressScrollSync = value;
		}

		/// <summary>
		/// Extra caretakers added with qFHX; zFHQ lists them after the primary one.
		/// </summary>
		private List<rrEb> extraCaretakers;

		private bool visible;

		private XrKJ.WrKo attachment;

		/// <summary>
		/// Scroll delta added by PFH4 that sISu has not yet applied to the bitmaps.
		/// </summary>
		private srxh pendingOffset;

		/// <summary>
		/// Running sum of every PFH4 delta; sISu never resets it.
		/// </summary>
		private srxh totalOffset;

		private yrTO parent;

		private List<KrEP> children;

		private XrEV.srEK primaryCaretaker;

		private bool scrollBarsEnabled;

		private FrEv horizontalScrollBar;

		private FrEv verticalScrollBar;

		/// <summary>
		/// Bar captured by vISl that receives the drag calls until AIS3 releases it.
		/// </summary>
		private FrEv activeScrollBar;

		/// <summary>
		/// While true, the bar-changed handlers return early.
		/// </summary>
		private bool suppressScrollSync;

		private DrxM.prxs rect;

		private srxh savedOffset;
	}
}
