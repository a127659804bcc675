/*
 * Wraps a yrTO surface, set through cIR1, so that tw5 operations work on it. Sizes, points and
 * bounds are converted between logical units and surface units by dividing or multiplying by
 * FrEE.Scale of the surface. Child T2W items are kept in a list, and their content is handled in
 * one of two ways: a WrEu element is attached to the surface's root, and a QrEs.KrEP host is
 * registered with the surface. Both kinds are positioned by aFVj. Keyed overlays, a one-level lock
 * flag and an ole32 drag-and-drop call that passes this object as its drop source complete the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Win32Wrapper;
using ArEx;
using b5T;
using brxk;
using DrxM;
using HrT4;
using irxv;
using iw7;
using k2w;
using KrT3;
using Lraj;
using lrbk;
using DirectXInterop;
using OUX;
using orTC;
using QrEs;
using Qw3;
using rrE4;
using SrZp;
using UrEq;
using XrBV;
using xrnm;

namespace arTW
{
	public class YrT2 : tw5, prZM, IDisposable
	{
		/// <summary>
		/// Set by PFV5 and cleared by Unlock. A second PFV5 call while it is set gets null instead
		/// of a new disposable.
		/// </summary>
		private bool isLocked;

		private yrTO surface;

		/// <summary>
		/// Overlays created by SFVZ. Each one is also registered with the surface, and all of them
		/// get mIiX in Dispose.
		/// </summary>
		private Dictionary<DrxA, rrEb> overlays;

		private bool isActive;

		/// <summary>
		/// Cached from the surface's Root each time a WrEu item is added. mFV8 detaches WrEu
		/// elements from this cached root, not from a fresh lookup.
		/// </summary>
		private KrT3.krTG rootElement;

		/// <summary>
		/// Items in the order they were added, whatever their content type. oIRY re-lays out all of
		/// them.
		/// </summary>
		private List<T2W> children;

		[DllImport("ole32.dll", EntryPoint = "DoDragDrop")]
		private static extern int DoDragDrop(System.Runtime.InteropServices.ComTypes.IDataObject dataObject, prZM dropSource, int allowedEffects, int[] effect);

		public yrTO FIRe()
		{
			return surface;
		}

		public void cIR1(yrTO value)
		{
			surface = value;
		}

		public YrT2()
		{
			eraw.uYtZJ6();
			overlays = new Dictionary<DrxA, rrEb>();
			children = new List<T2W>();
		}

		/// <summary>
		/// Releases every overlay first and then disposes the surface. The overlay dictionary
		/// itself is left filled.
		/// </summary>
		public void Dispose()
		{
			foreach (rrEb value in overlays.Values)
			{
				value.mIiX();
			}
			yrTO current = FIRe();
			if (current != null)
			{
				current.Dispose();
			}
		}

		/// <summary>
		/// Logical size is the surface rectangle size divided by scale, so a 200x100 surface at
		/// scale 2 reports 100x50.
		/// </summary>
		public override wrnp RFxg()
		{
			yrTO current = FIRe();
			wrnp size;
			if (current != null)
			{
				size = current.Rect.Size;
			}
			else
			{
				size = wrnp.ncIT;
			}
			return size / FrEE.Scale(FIRe());
		}

		public override wrnp xFxC()
		{
			return FIRe().Rect.Size;
		}

		public override srxh UFV7()
		{
			erBK.IEn6(out var point);
			return PlatformExtensions.ToAxPoint(point);
		}

		public override bool XFVS()
		{
			return isActive;
		}

		public override void vFVx(bool value)
		{
			isActive = value;
		}

		private KrT3.krTG GetRootElement()
		{
			return rootElement;
		}

		private void SetRootElement(KrT3.krTG value)
		{
			rootElement = value;
		}

		public override void GFVE(T2W item)
		{
			// The item is listed before its content type is checked, so content that is neither
			// kind is still tracked.
			children.Add(item);
			object content = item.qYul().OFS3();
			WrEu element = content as WrEu;
			if (element != null)
			{
				SetRootElement(FIRe().Root);
				KrT3.krTG root = GetRootElement();
				int? index = null;
				root.tICw(element, index);
				// Only WrEu content is laid out right away. KrEP content is only registered here
				// and is positioned on the next aFVj or oIRY.
				aFVj(item);
				return;
			}
			QrEs.KrEP host = content as QrEs.KrEP;
			if (host != null)
			{
				FIRe().GFHf(host);
			}
		}

		public override FrbA OFVk(LineHeightOptions options)
		{
			return FIRe().CFHH(options);
		}

		public override void DFV6()
		{
		}

		public override AxDragDropEffects DFVs(p5v data, AxDragDropEffects effects)
		{
			// Starting a drag clears any lock taken through PFV5.
			Unlock();
			// The out-effect array is discarded. The method returns the effects it was given, not
			// the effect the drag produced.
			DoDragDrop((System.Runtime.InteropServices.ComTypes.IDataObject)data.vqlO().NativeObject, this, (int)effects, new int[1]);
			return effects;
		}

		public override void OFVw()
		{
			if (FIRe() == null)
			{
				return;
			}
			KrT3.krTG root = FIRe().Root;
			if (root != null)
			{
				HrT4.frTE window = root.Window;
				if (window != null)
				{
					window.jIcG();
				}
			}
		}

		public override srxh mFVN(srxh point)
		{
			if (FIRe() != null)
			{
				// Forward direction: hFHz works in surface units and its result is scaled down.
				// qFVm is the reverse. Without a surface, the point passes through unchanged.
				return FIRe().hFHz(point) / FrEE.Scale(FIRe());
			}
			return point;
		}

		public override srxh qFVm(srxh point)
		{
			if (FIRe() != null)
			{
				return FIRe().OFHq(point * FrEE.Scale(FIRe()));
			}
			return point;
		}

		public override void gF8K(prxs bounds)
		{
			yrTO current = FIRe();
			if (current != null)
			{
				current.hFXp().cIi8(bounds * FrEE.Scale(FIRe()));
			}
		}

		public override void SFVZ(DrxA key)
		{
			rrEb overlay = new rrEb(FIRe(), key);
			FIRe().qFHX(overlay);
			// Dictionary.Add throws on a duplicate key. That happens after the overlay has already
			// been handed to the surface.
			overlays.Add(key, overlay);
		}

		public override void gF8K(DrxA key, prxs? bounds = null)
		{
			if (overlays.ContainsKey(key))
			{
				// Overlay bounds are scaled and then shifted by the surface's qFHt offset. A key
				// never passed to SFVZ is ignored.
				overlays[key].cIi8(bounds * FrEE.Scale(FIRe()) - FIRe().qFHt());
			}
		}

		public override void mFV8(T2W item)
		{
			object content = item.qYul().OFS3();
			children.Remove(item);
			WrEu element = content as WrEu;
			if (element != null)
			{
				GetRootElement().UICM(element);
				return;
			}
			QrEs.KrEP host = content as QrEs.KrEP;
			if (host != null)
			{
				FIRe().nFrK(host);
			}
		}

		public override void jFVI(kwG source, srxh point, string text)
		{
			srxh location = source.HYUR(point);
			KrT3.krTG root = FIRe().Root;
			if (root != null)
			{
				root.Window.pIc7(location, text);
			}
		}

		/// <summary>
		/// Returns a disposable whose disposal calls Unlock, or null if a lock is already held, so
		/// only the outermost caller releases it.
		/// </summary>
		public override IDisposable PFV5()
		{
			if (isLocked)
			{
				return null;
			}
			Unlock();
			isLocked = true;
			return new Disposal.DisposableAction(new gHU.FHJ(Unlock), null);
		}

		private void Unlock()
		{
			isLocked = false;
		}

		/// <summary>
		/// Depth-first: every nested host is refreshed before its parent calls oIRY through Host,
		/// if it has one.
		/// </summary>
		private void RefreshHostedChildren(QrEs.KrEP host)
		{
			foreach (QrEs.KrEP child in host.Children)
			{
				RefreshHostedChildren(child);
			}
			host.Host?.oIRY();
		}

		public void oIRY()
		{
			foreach (T2W item in children)
			{
				aFVj(item);
			}
		}

		private prxs GetVisibleBounds()
		{
			prxs bounds = FrEE.wISI(FIRe());
			// Walks up the EFsg chain and intersects with each ancestor's bounds, so elements are
			// clipped to what every enclosing surface shows.
			for (yrTO current = FIRe(); current.EFsg() != null; current = current.EFsg())
			{
				bounds = bounds.Intersection(FrEE.wISI(current.EFsg()));
			}
			return bounds;
		}

		public override void aFVj(T2W item)
		{
			if (item.qYul() == null)
			{
				return;
			}
			object content = item.qYul().OFS3();
			float scale = FrEE.Scale(FIRe());
			srxh location = item.FYUe(item.MYuS(), true) * scale;
			wrnp scaledSize = (item.Size + item.AYuy()) * scale;
			// A negative height is clamped to zero. For example, size (10,5) plus AYuy (0,-8) at
			// scale 2 gives (20,-6), which becomes (20,0).
			wrnp size = new wrnp(scaledSize.Width, Math.Max(scaledSize.Height, 0.0));
			QrEs.KrEP host = content as QrEs.KrEP;
			if (host != null)
			{
				host.Rect = (prxs)(location, size);
				host.Visible = item.Visible;
				RefreshHostedChildren(host);
				return;
			}
			WrEu element = content as WrEu;
			if (element != null)
			{
				element.xIJd(GetVisibleBounds());
				// KrEP hosts take the location as is, while WrEu elements are offset by FrEE.BISc
				// of the surface.
				element.UIJ6(location + FrEE.BISc(FIRe()));
				element.MIJ9(size);
				element.Visible = item.Visible;
			}
		}

		protected override void rFVb()
		{
			FIRe().FFXh();
		}

		protected override bool bFVV()
		{
			// The root window is focused only when tw5.dYPy is false. The cast fails if Window is
			// not a WinForms Control.
			if (!tw5.dYPy)
			{
				KrT3.krTG root = FIRe().Root;
				if (root != null)
				{
					((System.Windows.Forms.Control)root.Window).Focus();
				}
			}
			FIRe().yFXM();
			// Records this instance in the shared static tw5.MYPM.
			tw5.MYPM = this;
			return true;
		}

		protected override void JFVi()
		{
			FIRe().PFXu();
		}

		public override srxh yFxh()
		{
			return FIRe().qFHt() / FrEE.Scale(FIRe());
		}

		public override void XFxe(srxh point)
		{
			FYT4(point);
		}

		protected override srxh sFVr(srxh point)
		{
			float scale = FrEE.Scale(FIRe());
			srxh scaled = point * scale;
			// kcrv is called with zero digits and midpoint-away-from-zero, between scaling up and
			// scaling back down.
			return scaled.kcrv(0, MidpointRounding.AwayFromZero) / scale;
		}

		protected override void wFVd(srxh target, srxh origin)
		{
			// The move delta is converted to surface units and rounded the same way as in sFVr
			// before PFH4 applies it.
			srxh offset = (target - origin) * FrEE.Scale(FIRe());
			offset = offset.kcrv(0, MidpointRounding.AwayFromZero);
			FIRe().PFH4(offset.X, offset.Y, true);
		}

		/// <summary>
		/// Decides by the escape flag first, then by mouse buttons. A held right or middle button
		/// returns 0, and releasing the left button returns a distinct code.
		/// </summary>
		public uint eFXe(int escapePressed, [In][MarshalAs(UnmanagedType.U4)] int keyState)
		{
			User32.MouseInputKeyStateFlags keyFlags = (User32.MouseInputKeyStateFlags)keyState;
			if (escapePressed != 0)
			{
				return 262401u;
			}
			if (PlatformExtensions.HasRightButton(keyFlags))
			{
				return 0u;
			}
			if (PlatformExtensions.HasMiddleButton(keyFlags))
			{
				return 0u;
			}
			if (!PlatformExtensions.HasLeftButton(keyFlags))
			{
				return 262400u;
			}
			return 0u;
		}

		public uint JFXO([In][MarshalAs(UnmanagedType.U4)] int effect)
		{
			return 0u;
		}

		public void TIRI()
		{
		}

		public void jIRE()
		{
		}
	}
}
