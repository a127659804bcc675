/*
 * Manages one tooltip shared by all JnP instances, and provides this partial class's lazily
 * created event handler lists. ShowToolTip walks up the Parent chain to the nearest item with
 * tooltip text. SetCurrent swaps in that item and hides the old tooltip. It then shows the new one
 * at once or arms the shared timer EsHm; each tick either shows the pending tooltip or, when one
 * is already visible, clears it. The flag PsHO and the hide time QsH4 are shared static state that
 * every path reads and updates.
 */
using System;

namespace GnV
{
	public partial class JnP : IDisposable
	{
		public void SetInitialDelay(double value)
		{
			zsHB = value;
		}

		public double GetAutoPopDelay()
		{
			return RsHJ;
		}

		public void SetAutoPopDelay(double value)
		{
			RsHJ = value;
		}

		public static void ShowToolTip(object item)
		{
			// Each step casts to JnP, so an item that is not a JnP throws InvalidCastException.
			// The walk stops at the first item with a non-empty ToolTip or when Parent becomes
			// null.
			while (item != null && string.IsNullOrEmpty(((JnP)item).ToolTip))
			{
				item = ((JnP)item).Parent;
			}

			// A null here means no ancestor had text, so the current tooltip is cleared.
			SetCurrent(item);
		}

		public static void Reshow()
		{
			// HideTooltip stamps QsH4 and clears PsHO, so Show_Internal redraws the same current
			// item and restarts its auto-pop countdown.
			HideTooltip();
			Show_Internal();
		}

		private static JnP GetCurrent()
		{
			return xsHq;
		}

		private static void SetCurrent(object item)
		{
			// Re-selecting the same item is a no-op, so a countdown already running is not
			// restarted.
			if ((object)xsHq == item)
			{
				return;
			}

			HideTooltip();
			xsHq = (JnP)item;
			// Stops any countdown armed for the previous item so it cannot fire for the new one.
			EsHm.Stop();

			// QsH4 is set on each hide. When moving straight from a visible tooltip to another
			// item, the HideTooltip call above sets QsH4 to now, the span is about 0 ms, and the
			// new tooltip shows without waiting. Show_Internal returns early when the new item is
			// null.
			TimeSpan span = DateTime.Now - QsH4;
			if (span.TotalMilliseconds < 500)
			{
				Show_Internal();
				return;
			}

			if (xsHq == null)
			{
				return;
			}

			// With a value of 0 from tsoh the tooltip shows immediately. A negative value becomes
			// int.MaxValue milliseconds, so it effectively never fires; 750 arms the timer with
			// 750.
			double delay = xsHq.tsoh();
			if (delay == 0)
			{
				Show_Internal();
				return;
			}

			EsHm.hCG7((int)(delay < 0 ? int.MaxValue : delay));
			EsHm.Start();
		}

		private static void _timer_Tick(object sender, object e)
		{
			// PsHO true means a tooltip is visible, so this tick is the auto-pop expiry.
			// SetCurrent(null) hides it and sets QsH4 to now, and the next line overwrites that
			// with MinValue. The next item then misses the 500 ms fast path and waits its full
			// delay; this order must stay.
			if (PsHO)
			{
				SetCurrent(null);
				QsH4 = DateTime.MinValue;
			}
			else
			{
				// Otherwise the tick ends the delay armed by SetCurrent.
				Show_Internal();
			}
		}

		private static void Show_Internal()
		{
			if (xsHq == null)
			{
				return;
			}

			var host = xsHq.Host;
			// The point comes from the current item's PointFromRoot applied to vsHu, then is
			// offset by yvNc before being passed to the host with the tooltip text.
			var location = xsHq.PointFromRoot(vsHu);
			host.HCEr(xsHq, location + AppRuntime.AppHost.Assets.yvNc(), xsHq.ToolTip);

			PsHO = true;
			// Stops the delay timer before it is reused for the auto-pop countdown.
			EsHm.Stop();

			double interval = xsHq.GetAutoPopDelay();
			// A zero or negative auto-pop delay leaves the tooltip up until something else hides
			// it. Fractional milliseconds are dropped by the int cast.
			if (interval > 0)
			{
				EsHm.hCG7((int)interval);
				EsHm.Start();
			}
		}

		private static void HideTooltip()
		{
			// Does nothing unless a tooltip is actually shown, so QsH4 only records real hides.
			if (xsHq != null && PsHO)
			{
				xsHq.Host.qCEv();
				PsHO = false;
				QsH4 = DateTime.Now;
			}
		}

		/// <summary>
		/// Every event below follows this pattern: the handler list is created on the first add,
		/// and removing from a never-used event just returns. Some events use rVz.qVm and others
		/// Events.WeakEvent&lt;T&gt;; each add passes true.
		/// </summary>
		public event EventHandler Click
		{
			add
			{
				if (gsHR == null)
				{
					gsHR = new rVz.qVm();
				}
				gsHR.Add(value, true);
			}
			remove
			{
				var list = gsHR;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler LocationChanged
		{
			add
			{
				if (NsHx == null)
				{
					NsHx = new rVz.qVm();
				}
				NsHx.Add(value, true);
			}
			remove
			{
				var list = NsHx;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<Uvp.DvW> Resize
		{
			add
			{
				if (BsHa == null)
				{
					BsHa = new global::Events.WeakEvent<Uvp.DvW>();
				}
				BsHa.Add(value, true);
			}
			remove
			{
				var list = BsHa;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler EnabledChanged
		{
			add
			{
				if (YsHg == null)
				{
					YsHg = new rVz.qVm();
				}
				YsHg.Add(value, true);
			}
			remove
			{
				var list = YsHg;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler TextChanged
		{
			add
			{
				if (zsHP == null)
				{
					zsHP = new rVz.qVm();
				}
				zsHP.Add(value, true);
			}
			remove
			{
				var list = zsHP;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<tvx.evs> KeyDown
		{
			add
			{
				if (tsH3 == null)
				{
					tsH3 = new global::Events.WeakEvent<tvx.evs>();
				}
				tsH3.Add(value, true);
			}
			remove
			{
				var list = tsH3;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<tvx.evs> KeyUp
		{
			add
			{
				if (XsH1 == null)
				{
					XsH1 = new global::Events.WeakEvent<tvx.evs>();
				}
				XsH1.Add(value, true);
			}
			remove
			{
				var list = XsH1;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<rvy.pvb> KeyPress
		{
			add
			{
				if (LsHK == null)
				{
					LsHK = new global::Events.WeakEvent<rvy.pvb>();
				}
				LsHK.Add(value, true);
			}
			remove
			{
				var list = LsHK;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseDown
		{
			add
			{
				if (qsHQ == null)
				{
					qsHQ = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				qsHQ.Add(value, true);
			}
			remove
			{
				var list = qsHQ;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseUp
		{
			add
			{
				if (fsHG == null)
				{
					fsHG = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				fsHG.Add(value, true);
			}
			remove
			{
				var list = fsHG;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseMove
		{
			add
			{
				if (ysHE == null)
				{
					ysHE = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				ysHE.Add(value, true);
			}
			remove
			{
				var list = ysHE;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseClick
		{
			add
			{
				if (EsHI == null)
				{
					EsHI = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				EsHI.Add(value, true);
			}
			remove
			{
				var list = EsHI;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseDoubleClick
		{
			add
			{
				if (jsHl == null)
				{
					jsHl = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				jsHl.Add(value, true);
			}
			remove
			{
				var list = jsHl;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseWheel
		{
			add
			{
				if (CsHZ == null)
				{
					CsHZ = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				CsHZ.Add(value, true);
			}
			remove
			{
				var list = CsHZ;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> MouseHover
		{
			add
			{
				if (GsHC == null)
				{
					GsHC = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				GsHC.Add(value, true);
			}
			remove
			{
				var list = GsHC;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler MouseLeave
		{
			add
			{
				if (XsHb == null)
				{
					XsHb = new rVz.qVm();
				}
				XsHb.Add(value, true);
			}
			remove
			{
				var list = XsHb;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> DragStart
		{
			add
			{
				if (rsHD == null)
				{
					rsHD = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				rsHD.Add(value, true);
			}
			remove
			{
				var list = rsHD;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> DragMove
		{
			add
			{
				if (FsH7 == null)
				{
					FsH7 = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				FsH7.Add(value, true);
			}
			remove
			{
				var list = FsH7;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> DragEnd
		{
			add
			{
				if (jsHo == null)
				{
					jsHo = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				jsHo.Add(value, true);
			}
			remove
			{
				var list = jsHo;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> DragEnter
		{
			add
			{
				if (UsH8 == null)
				{
					UsH8 = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				UsH8.Add(value, true);
			}
			remove
			{
				var list = UsH8;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> DragOver
		{
			add
			{
				if (zsHd == null)
				{
					zsHd = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				zsHd.Add(value, true);
			}
			remove
			{
				var list = zsHd;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		public event EventHandler<QvZ.Sv4> DragLeave
		{
			add
			{
				if (rsH9 == null)
				{
					rsH9 = new global::Events.WeakEvent<QvZ.Sv4>();
				}
				rsH9.Add(value, true);
			}
			remove
			{
				var list = rsH9;
				if (list == null)
				{
					return;
				}
				list.Remove(value);
			}
		}

		protected internal virtual void OnClick(EventArgs e)
		{
			// The On methods copy the field to a local so the null check and Raise use the same
			// list, and raise nothing when no handler was ever added.
			var list = gsHR;
			if (list != null)
			{
				list.Raise(this, e);
			}
		}

		protected virtual void OnLocationChanged(EventArgs e)
		{
			var list = NsHx;
			if (list != null)
			{
				list.Raise(this, e);
			}
		}

		protected virtual void OnResize(Uvp.DvW e)
		{
			var list = BsHa;
			if (list != null)
			{
				list.Raise(this, e);
			}
		}

		protected virtual void OnKeyDown(tvx.evs e)
		{
			var list = tsH3;
			if (list != null)
			{
				list.Raise(this, e);
			}
		}

		protected virtual void OnKeyUp(tvx.evs e)
		{
			var list = XsH1;
			if (list != null)
			{
				list.Raise(this, e);
			}
		}

		/// <summary>
		/// Raises the handlers registered through MouseDown (qsHQ), and can be overridden like the
		/// On methods.
		/// </summary>
		public virtual void lCMn(QvZ.Sv4 e)
		{
			var list = qsHQ;
			if (list != null)
			{
				list.Raise(this, e);
			}
		}
	}
}
