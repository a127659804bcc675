/*
 * Part of an element class that converts points between the element's own space and its host's,
 * answers ancestor queries, and keeps geometry and visibility state. Setting Location or Size
 * raises change notifications, and a location change then passes each nested k2w.T2W descendant to
 * Host.aFVj. Visible combines the element's own flag with each parent's GFS1 answer, and RYUS
 * carries a visibility change down to children picked by their own flag. Listener lists are
 * WeakEvent objects created on first subscription.
 */
using System;
using EventHelpers;
using e7a;
using FHt;
using irxv;
using kHp;
using kWb;
using NrVy;
using xrnm;

namespace Qw3
{
	public partial class kwG : IDisposable
	{
		public srxh JYU1(srxh point, bool includeHostOffset = true)
		{
			// Converts with FYUe first, then lets the host's GYZu object convert further; when
			// Host or GYZu is null the plain FYUe result is returned.
			srxh? nullable = Host?.GYZu()?.JYU1(FYUe(point, includeHostOffset));
			return nullable ?? FYUe(point, includeHostOffset);
		}

		public srxh EYUu(srxh point, bool includeHostOffset = true)
		{
			if (includeHostOffset && Host != null)
			{
				// Example: point (10,10), yYQp() (4,4), Host.yFxh() (100,0) gives (106,6); without
				// a host or with includeHostOffset false it gives (6,6).
				return point - yYQp() + Host.yFxh();
			}
			return point - yYQp();
		}

		public srxh GYUl(srxh point)
		{
			// Same fallback pattern as JYU1: EYUu first, then the outer GYZu object when one
			// exists.
			srxh? nullable = Host?.GYZu()?.GYUl(EYUu(point));
			return nullable ?? EYUu(point);
		}

		public srxh HYUR(srxh point)
		{
			// Unlike JYU1, there is no null check, so Host must be set before calling.
			return Host.qFVm(FYUe(point, true));
		}

		public srxh yYUi(srxh point)
		{
			return EYUu(Host.mFVN(point));
		}

		public uWV wYQX()
		{
			return QYfl;
		}

		public void TYQB(uWV value)
		{
			QYfl = value;
		}

		public kwG xYQN()
		{
			return KYfR;
		}

		protected void oYQ0(kwG value)
		{
			KYfR = value;
			// IFEa fires on every assignment, even if the parent is unchanged.
			IFEa(EventArgs.Empty);
		}

		public bool PYU3(kwG element)
		{
			// The uWV test is also applied to every ancestor, so a match on any ancestor's uWV
			// counts; the element itself is never counted as its own ancestor.
			bool isHostElement = element is uWV;
			if (isHostElement && wYQX() == element)
			{
				return true;
			}
			for (kwG ancestor = xYQN(); ancestor != null; ancestor = ancestor.xYQN())
			{
				if (isHostElement && ancestor.wYQX() == element)
				{
					return true;
				}
				if (ancestor == element)
				{
					return true;
				}
			}
			return false;
		}

		public DrxM.prxs CYQ8()
		{
			return new DrxM.prxs(srxh.BcjK, cYfi);
		}

		public wrnp Size
		{
			get
			{
				return cYfi;
			}
			set
			{
				wrnp oldSize = Size;
				// Compared after EcIn, so a value that EcIn maps to the current size changes
				// nothing and raises nothing.
				cYfi = value.EcIn(wrnp.ncIT);
				if (cYfi == oldSize)
				{
					return;
				}
				// When aYLv() holds, FYLa(true) is called instead of OnResize.
				if (aYLv())
				{
					FYLa(true);
				}
				else
				{
					OnResize(new X7Z(oldSize, cYfi));
				}
				if (Host != null && Visible)
				{
					// Only a hosted, visible element asks for the area at the origin sized from
					// oldSize.EcIn(cYfi) to be redrawn.
					BYUZ(new DrxM.prxs(srxh.BcjK, oldSize.EcIn(cYfi)));
				}
			}
		}

		public wrnp tYLj()
		{
			return RYf3;
		}

		public void LYL7(wrnp value)
		{
			if (RYf3 != value)
			{
				RYf3 = value;
				jFxX(EventArgs.Empty);
			}
		}

		public prKz dYLO()
		{
			return PYfF;
		}

		public void PYL2(prKz value)
		{
			if (PYfF != value)
			{
				wrnp oldSize = Size;
				PYfF = value;
				// Size still reads cYfi, so the old and new sizes passed here come from the same
				// field.
				OnResize(new X7Z(oldSize, Size));
			}
		}

		public srxh Location
		{
			get
			{
				return EYfS;
			}
			set
			{
				if (EYfS != value)
				{
					EYfS = value;
					OnLocationChanged(EventArgs.Empty);
					// Listeners see the new location before descendants are passed to the host
					// again.
					RefreshChildRegistrations();
				}
			}
		}

		private void RefreshChildRegistrations()
		{
			if (Host == null)
			{
				return;
			}
			// Recursion reaches all descendants, but only k2w.T2W ones are handed to the host.
			foreach (kwG child in FYQI())
			{
				if (child is k2w.T2W t2W)
				{
					Host.aFVj(t2W);
				}
				child.RefreshChildRegistrations();
			}
		}

		public double X
		{
			get
			{
				return Location.X;
			}
			set
			{
				Location = new srxh(value, Y);
			}
		}

		public double Y
		{
			get
			{
				return Location.Y;
			}
			set
			{
				Location = new srxh(X, value);
			}
		}

		public double Left => X;

		public double Right => X + Width;

		public double Top => Y;

		public double Bottom => Y + Height;

		public double Width
		{
			get
			{
				return cYfi.Width;
			}
			set
			{
				if (cYfi.Width != value)
				{
					// Routed through Size so the EcIn step, resize and redraw logic all apply.
					Size = new wrnp(value, Size.Height);
				}
			}
		}

		public double Height
		{
			get
			{
				return cYfi.Height;
			}
			set
			{
				if (cYfi.Height != value)
				{
					Size = new wrnp(Size.Width, value);
				}
			}
		}

		public double OYLS()
		{
			return RYf3.Width;
		}

		public void eYL5(double value)
		{
			if (RYf3.Width != value)
			{
				LYL7(new wrnp(value, tYLj().Height));
			}
		}

		public double fYLJ()
		{
			return RYf3.Height;
		}

		public void uYL4(double value)
		{
			if (RYf3.Height != value)
			{
				LYL7(new wrnp(tYLj().Width, value));
			}
		}

		public DrxM.prxs xYLk()
		{
			return new DrxM.prxs(Location, Size);
		}

		public void BYLA(DrxM.prxs value)
		{
			Location = value.Location;
			Size = value.Size;
		}

		protected virtual void OF7H(EventArgs e)
		{
		}

		public bool FYLs()
		{
			return lYf5;
		}

		public void bYLx(bool value)
		{
			lYf5 = value;
			OF7H(EventArgs.Empty);
		}

		public WeakEvent mYLm()
		{
			// Created lazily; aYop on a never-used list does nothing.
			if (CYfy == null)
			{
				CYfy = new WeakEvent();
			}
			return CYfy;
		}

		public void XYoD(EventHandler handler)
		{
			mYLm().Add(handler, true);
		}

		public void aYop(EventHandler handler)
		{
			CYfy?.Remove(handler);
		}

		protected virtual void OnVisibleChanged(EventArgs e)
		{
			CYfy?.Raise(this, e);
			// JYUA runs only when pYf9 is set, after the listeners have been raised.
			if (pYf9)
			{
				JYUA();
			}
		}

		public void cYoX(EventHandler handler)
		{
			if (yYfJ == null)
			{
				yYfJ = new WeakEvent();
			}
			yYfJ.Add(handler, true);
		}

		public void NYoB(EventHandler handler)
		{
			yYfJ?.Remove(handler);
		}

		public bool SYLQ()
		{
			return yYf4;
		}

		private void SetVisibleFlag(bool value)
		{
			yYf4 = value;
		}

		public bool Visible
		{
			get
			{
				// The own flag must be on, and then a root is visible while a child defers to its
				// parent's GFS1.
				if (!SYLQ())
				{
					return false;
				}
				if (xYQN() == null)
				{
					return true;
				}
				return xYQN().GFS1(this);
			}
			set
			{
				if (SYLQ() == value)
				{
					return;
				}
				SetVisibleFlag(value);
				// Listeners hear about every flag change, but RYUS runs only when the parent, if
				// any, would show this element.
				yYfJ?.Raise(this, EventArgs.Empty);
				if (xYQN() == null || xYQN().GFS1(this))
				{
					RYUS();
				}
			}
		}

		protected virtual bool GFS1(kwG child)
		{
			return Visible;
		}

		internal void RYUS()
		{
			OnVisibleChanged(EventArgs.Empty);
			// After notifying, each child whose own flag is on repeats the same step, so hidden
			// subtrees are skipped.
			WYUT(false, false);
			foreach (kwG child in jHD.G2Em<kwG>(qYKA, new VHP<kwG, bool>((kwG k) => k.SYLQ())))
			{
				child.RYUS();
			}
		}

		public void TYoN(EventHandler handler)
		{
			if (OYfd == null)
			{
				OYfd = new WeakEvent();
			}
			OYfd.Add(handler, true);
		}

		public void RYo0(EventHandler handler)
		{
			OYfd?.Remove(handler);
		}

		protected virtual void FFdF(EventArgs e)
		{
			OYfd?.Raise(this, e);
		}

		public bool LYLf()
		{
			return GYfk;
		}

		public void hYLT(bool value)
		{
			GYfk = value;
		}
	}
}
