/*
 * Links this control to a model entity of type VOA.JOH and registers both with its Host, passing
 * focus, key, text-input and layout changes on to that host. fsOD swaps the entity. It detaches
 * from the host, unlinks and disposes the old entity, links the new one and then reattaches.
 * Registration needs both Host and entity to be present, and BC23 and XC2O re-run it while also
 * adding and removing the host scroll handler. CanRaiseEvents gates every focus notification and
 * variable event.
 */
using System;
using Quaratia.Constants;
using UxuM = global::Quaratia.SizeD;
using GnV;
using h2J;
using global::Events;
using nxqb;
using rvy;
using ugr;
using Uvp;
using UvM;
using vxqL = global::Geometry.Vector2D;
using YvD;

namespace GOm
{
	public sealed class vOw : JnP
	{
		/// <summary>
		/// Replaced only through fsOD, which disposes the entity it drops.
		/// </summary>
		private VOA.JOH modelEntity;

		/// <summary>
		/// True between a completed Attach and the next Detach, so the host is never registered or
		/// unregistered twice.
		/// </summary>
		private bool isAttached;

		private global::Events.WeakEvent<h2J.VariableEventArgs> firstHandlers;

		private global::Events.WeakEvent<h2J.VariableEventArgs> secondHandlers;

		/// <summary>
		/// Written only by SetSuppressEvents, which Attach passes to a DisposableAction guard
		/// around fsVG; while true, CanRaiseEvents returns false.
		/// </summary>
		private bool suppressEvents;

		public VOA.JOH FsOb()
		{
			return modelEntity;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Passing null detaches, unlinks and disposes the current entity, so disposing the
			// control also disposes its entity.
			fsOD(null);
			a3j.f3C.Print("{0} disposed.", new object[] { this, this.modelEntity });
		}

		public void fsOD(VOA.JOH a)
		{
			// The same reference, including null and null, returns early, so setting the entity
			// again never disposes the one being kept.
			if (this.modelEntity == a)
			{
				return;
			}
			// Detach must run while the old entity is still set, because it skips unregistering
			// when the entity is null.
			this.Detach();
			if (this.modelEntity != null)
			{
				this.modelEntity.nC1B(null);
				this.modelEntity.Dispose();
			}
			this.modelEntity = a;
			if (this.modelEntity != null)
			{
				this.modelEntity.nC1B(this);
			}
			// Registers only when Host and the new entity are both non-null; after fsOD(null) the
			// control stays detached.
			this.Attach();
		}

		/// <summary>
		/// With no entity this returns true. If the entity's KC1A flag is set, AC1Q(false) clears
		/// it and the result is false, so a set flag swallows exactly one event.
		/// </summary>
		private bool CanRaiseEvents()
		{
			if (this.suppressEvents)
			{
				return false;
			}
			if (this.FsOb() == null)
			{
				return true;
			}
			if (this.FsOb().KC1A())
			{
				this.FsOb().AC1Q(false);
				return false;
			}
			return true;
		}

		public void lsOi(EventArgs a)
		{
			if (!this.CanRaiseEvents())
			{
				return;
			}
			// Host is read once into a local so the null check and the call use the same value.
			tn0.Vnt host = this.Host;
			if (host != null)
			{
				host.AsVQ(this);
			}
			this.OnGotFocus(a);
		}

		public void rsOg(EventArgs a)
		{
			if (this.CanRaiseEvents())
			{
				tn0.Vnt host = this.Host;
				if (host != null)
				{
					host.AsVQ(null);
				}
				this.OnLostFocus(a);
			}
		}

		/// <summary>
		/// The weak handler list is created on the first add, and a remove before any add does
		/// nothing.
		/// </summary>
		public void FsOV(EventHandler<VariableEventArgs> a)
		{
			if (this.firstHandlers == null)
			{
				this.firstHandlers = new global::Events.WeakEvent<VariableEventArgs>();
			}
			this.firstHandlers.Add(a, true);
		}

		public void bsO2(EventHandler<VariableEventArgs> a)
		{
			global::Events.WeakEvent<VariableEventArgs> g3d = this.firstHandlers;
			if (g3d == null)
			{
				return;
			}
			g3d.Remove(a);
		}

		public void VsOP(VariableEventArgs a)
		{
			if (this.CanRaiseEvents())
			{
				global::Events.WeakEvent<VariableEventArgs> g3d = this.firstHandlers;
				if (g3d == null)
				{
					return;
				}
				g3d.Raise(this, a);
			}
		}

		public void gsO5(EventHandler<VariableEventArgs> a)
		{
			if (this.secondHandlers == null)
			{
				this.secondHandlers = new global::Events.WeakEvent<VariableEventArgs>();
			}
			this.secondHandlers.Add(a, true);
		}

		public void DsOe(EventHandler<VariableEventArgs> a)
		{
			global::Events.WeakEvent<VariableEventArgs> g3d = this.secondHandlers;
			if (g3d == null)
			{
				return;
			}
			g3d.Remove(a);
		}

		public void dsOk(VariableEventArgs a)
		{
			if (this.CanRaiseEvents())
			{
				global::Events.WeakEvent<VariableEventArgs> g3d = this.secondHandlers;
				if (g3d == null)
				{
					return;
				}
				g3d.Raise(this, a);
			}
		}

		public void KsO3(Cvq.gv7 a)
		{
			this.Host.CsV9(a, this);
		}

		public void zsO1()
		{
			AxKeys a = AxKeys.None;
			// Each modifier bit is added to the mask according to a query on the current services;
			// the key value is then sent with a '\0' character.
			a = DNa.wNu.NTDP(a, AxKeys.Control, DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()));
			a = DNa.wNu.NTDP(a, AxKeys.Alt, DNa.wNu.HTDM(AppRuntime.AppHost.Services.yCtE()));
			a = DNa.wNu.NTDP(a, AxKeys.Shift, DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE()));
			this.Host.AsVd(new Cvq.gv7(a, '\0'), this);
		}

		public void asOK(vvi a)
		{
			this.OnTextInput(a);
		}

		public void wsOQ(Cvq.gv7 a)
		{
			this.Host.DsVo(a);
		}

		public void JsOG()
		{
			tn0.Vnt host = this.Host;
			if (host != null)
			{
				host.CCEQ(this);
			}
		}

		public vxqL RsOd()
		{
			return this.FsOb().XC1W();
		}

		public UxuM zsOH()
		{
			return this.FsOb().xC1r();
		}

		protected override void OnLocationChanged(EventArgs a)
		{
			// Location, size, visibility and host scrolling all end in the host's CCEQ call for
			// this control.
			this.JsOG();
			base.OnLocationChanged(a);
		}

		protected override void OnResize(DvW a)
		{
			this.JsOG();
			base.OnResize(a);
		}

		protected override void LCRI(EventArgs a)
		{
			this.JsOG();
			base.LCRI(a);
		}

		protected override void OnVisibleChanged(EventArgs a)
		{
			this.JsOG();
			base.OnVisibleChanged(a);
		}

		private void Detach()
		{
			if (!this.isAttached)
			{
				return;
			}
			if (this.modelEntity == null)
			{
				return;
			}
			this.Host.ACEM(this);
			this.isAttached = false;
		}

		private void Attach()
		{
			if (this.isAttached)
			{
				return;
			}
			if (this.Host == null)
			{
				return;
			}
			if (this.modelEntity == null)
			{
				return;
			}
			this.Host.dCEA(this);
			// Disposed in finally, so the guard ends even if fsVG throws.
			Disposables.DisposableAction a = Disposables.DisposableAction.Guard(new Callback<bool>(this.SetSuppressEvents), this.suppressEvents);
			try
			{
				this.Host.fsVG(this);
			}
			finally
			{
				if (a != null)
				{
					((IDisposable)a).Dispose();
				}
			}
			// Set only after fsVG returns; if it throws, the flag stays false and the next Attach
			// starts again with dCEA.
			this.isAttached = true;
		}

		public override void OnPaint(pvb a)
		{
			a.uvkq().tCym(this.BackgroundDrawingColor.MCx1((IPointQuad)ClientRectangle, false), ClientRectangle);
			base.OnPaint(a);
		}

		protected override void XC2O(EventArgs a)
		{
			if (this.Host != null)
			{
				// Unhooks before detaching, mirroring BC23, which attaches before hooking the
				// scroll handler.
				this.Host.Scrolled -= new EventHandler<Ave>(this.OnHostScrolled);
				this.Detach();
			}
			base.XC2O(a);
		}

		protected override void BC23(EventArgs a)
		{
			if (this.Host != null)
			{
				this.Attach();
				this.Host.CCEQ(this);
				this.Host.Scrolled += new EventHandler<Ave>(this.OnHostScrolled);
			}
			base.BC23(a);
		}

		private void OnHostScrolled(object a, EventArgs b)
		{
			tn0.Vnt host = this.Host;
			if (host == null)
			{
				return;
			}
			host.CCEQ(this);
		}

		public override string ToString()
		{
			return base.ToString() + ": Model Entity=" + (this.FsOb()?.ToString() ?? "null");
		}

		public void fsOZ(EventHandler a)
		{
			// Added with false, while the variable-event lists use true.
			this.VisibleChangedHandlers.Add(a, false);
		}

		private void SetSuppressEvents(bool a)
		{
			this.suppressEvents = a;
		}
	}
}
