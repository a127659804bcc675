/*
 * Turns a mouse press on the control into either a click or a drag. A press records its location,
 * sets pressed and registers the control with Host. On release, if pressed is still set and RsoB
 * returns true, UCMD gets an a2t built from the press and release locations. A drag starts on
 * jCMY, or on a move more than 8 units from the press point, only if GetDragData returns data.
 */
using System;
using Quaratia.Platform;
using C20;
using exQj;
using G2e;
using GnV;
using I2Z;
using global::Events;
using QvZ;
using vxqL = global::Geometry.Vector2D;
using wxDc;

namespace Gnl
{
	public partial class Unr : JnP
	{
		protected vxqL mouseDownLocation;

		protected bool pressed;

		private global::Events.WeakEvent<a2t> clickHandlers;

		public Unr()
		{
			mouseDownLocation = vxqL.Zero;
		}

		public event EventHandler<a2t> Click
		{
			add
			{
				if (clickHandlers == null)
				{
					clickHandlers = new global::Events.WeakEvent<a2t>();
				}
				clickHandlers.Add(value, true);
			}
			remove
			{
				global::Events.WeakEvent<a2t> handlers = clickHandlers;
				if (handlers != null)
				{
					handlers.Remove(value);
				}
			}
		}

		protected virtual void OnClick(a2t e)
		{
			global::Events.WeakEvent<a2t> handlers = clickHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public void PerformClick()
		{
			UCMD(new a2t(vxqL.Zero, vxqL.Zero, AxMouseButtons.Left));
		}

		public override void jCMY(EventArgs e)
		{
			TryStartDrag();
			base.jCMY(e);
		}

		public override void QCMc(Sv4 a)
		{
			if (a2K.Left(a.HvP5()))
			{
				// The result is OR'd into the handled flag so an earlier true stays set.
				if (dxQC.xmrq(a.Location, mouseDownLocation) > 8.0)
				{
					a.evkM(a.Mvkh() | TryStartDrag());
				}
			}
			base.QCMc(a);
		}

		private bool TryStartDrag()
		{
			if (ms71() && pressed && IsEffectivelyActive())
			{
				b24 data = GetDragData();
				if (data != null)
				{
					// Clearing pressed first means the later release in qC2J raises no click.
					pressed = false;
					TsHn.eCE6(data, AxDragDropEffects.Copy | AxDragDropEffects.Move);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns null by default, so no drag starts unless an override supplies data.
		/// </summary>
		protected virtual b24 GetDragData()
		{
			return null;
		}

		public override void lCMn(Sv4 a)
		{
			// A press already marked handled starts no press.
			if (!a.Mvkh())
			{
				BeginPress(a.Location);
			}
			base.lCMn(a);
		}

		public override void yC2m(Sv4 a)
		{
			if (a.Mvkh())
			{
				pressed = false;
			}
			base.yC2m(a);
		}

		public override void qC2J(Sv4 a)
		{
			if (pressed && RsoB())
			{
				a2t e = new a2t(mouseDownLocation, a.Location, a.HvP5());
				UCMD(e);
				// If the click args report handled, the mouse event is marked handled too.
				if (e.gvgZ())
				{
					a.evkM(true);
				}
			}
			base.qC2J(a);
		}

		private void BeginPress(vxqL location)
		{
			if (Host == null)
			{
				throw new NullReferenceException(string.Format(FxDB.bJku(394292) + Environment.NewLine + FxDB.bJku(394424) + Environment.NewLine + Environment.NewLine, Ns7U(), pressed, mouseDownLocation, location));
			}
			pressed = true;
			mouseDownLocation = location;
			Host.qsVs(this);
		}

		internal void ResetPress()
		{
			mouseDownLocation = vxqL.Zero;
			pressed = false;
		}
	}
}
