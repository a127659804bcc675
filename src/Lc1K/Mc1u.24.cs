/*
 * Handles zoom changes, keyboard input, modifier-key state and focus routing for the grid. dcLz
 * computes a clamped, rounded zoom level and a clamped scroll position, stores them in Dc31 and
 * Nc3O, then either applies them at once through acFr or starts an animated zoom that ScFx later
 * finishes through acFr. Both paths reset zc3U and Dc31 to the applied Zoom. The state built by
 * GcFU from the modifier keys is cached through ecbG and acbE, and lcFO acts only when that cached
 * state changes.
 */
using System;
using Quaratia.Constants;

namespace Lc1K
{
	public partial class Mc1u : WUWq.GridDefinition
	{
		private void dcLz(double delta, global::Quaratia.Geometry.Vector2D anchor = default(global::Quaratia.Geometry.Vector2D), bool immediate = false, bool continuous = false)
		{
			// startedAtUnity stops the snap-to-1 step below from applying when the zoom already
			// began at exactly 1.
			bool startedAtUnity = false;
			if (!YcbB())
			{
				double current = Zoom;
				zc3U = current;
				Dc31 = current;
				if (continuous)
				{
					// In continuous mode the change is treated as additive for this early exit:
					// the clamped current+delta is compared with the current zoom, and the call
					// returns if they differ by 0.01 or less.
					double target = zc3U * 1d + delta;
					target = System.Math.Min(System.Math.Max(0.1, target), 10d);
					if (System.Math.Abs(target - Dc31) <= 0.01)
					{
						return;
					}
				}
				if (zc3U == 1d)
				{
					startedAtUnity = true;
				}
			}

			tcbY(!immediate);
			if (YcbB())
			{
				UcUp(false);
			}

			// Scales the working zoom by (1 + delta) and clamps it to 0.1–10; for example, 2.0
			// with delta 0.25 gives 2.5.
			zc3U = zc3U * (1d + delta);
			zc3U = System.Math.Min(System.Math.Max(0.1, zc3U), 10d);
			// Continues only when the change exceeds 0.01 or the zoom is immediate.
			if (!(System.Math.Abs(zc3U - Dc31) > 0.01 | immediate))
			{
				return;
			}

			if (!YcbB())
			{
				UcUp(false);
			}
			Wc3I.Stop();

			// Rounds to two decimals, then snaps near-1 values to exactly 1. For example, 0.97
			// with delta 0.02 gives 0.9894, which rounds to 0.99 and snaps to 1 because the
			// difference is under 0.05.
			Dc31 = global::Utilities.Numerics.NumericExtensions.Round(zc3U * 100d, 0, MidpointRounding.AwayFromZero) / 100d;
			if (!startedAtUnity && System.Math.Abs(Dc31 - 1d) < 0.05)
			{
				Dc31 = 1d;
			}

			// The scroll position keeps the anchor point fixed on screen: anchor·scale − anchor is
			// added to the current scroll, then the result is rounded and bounded by limit and
			// size.
			double scale = Dc31 / Zoom;
			global::Quaratia.Geometry.Vector2D size = CanvasOrigin * Dc31;
			global::Geometry.Size2D bounds = lciS * Dc31 - HciR.Host.ViewportSize;
			global::Quaratia.Geometry.Vector2D limit = bounds.ToPoint();
			global::Quaratia.Geometry.Vector2D location = anchor * scale - anchor + HciR.Host.ScrollLocation;
			global::Quaratia.Geometry.Vector2D rounded = location.Round(0, MidpointRounding.AwayFromZero);
			location = rounded.Max(limit);
			rounded = location.Min(size);
			Nc3O = rounded;

			if (immediate)
			{
				acFr();
				return;
			}

			aciY.Zoom(scale, Nc3O, anchor - Hcsj().ScrollLocation, false);
			Wc3I.Start();
			// Rc3y records continuous mode so ScFx knows to call tcbY(false) before applying.
			Rc3y = continuous;
			// ocB4 is true only while the zoom list text is assigned.
			ocB4 = true;
			int percent = (int)global::Utilities.Numerics.NumericExtensions.Round(Dc31 * 100d, 0, MidpointRounding.AwayFromZero);
			string zoomText = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(18186), new object[] { percent });
			Client.qLnu().ZoomList.Info.Value = zoomText;
			ocB4 = false;
		}

		private void ScFx(object sender, EventArgs e)
		{
			if (Rc3y)
			{
				tcbY(false);
			}
			acFr();
		}

		private void acFr()
		{
			// The zoom level and scroll position are applied inside this scope, and ycAK runs only
			// after the scope is disposed.
			using (YVS5.dVSP scope = YVS5.dVSP.QVS4(new bVak.tVal<bool>(icFD), rcB2))
			{
				LcT1(Dc31);
				HciR.Host.ScrollLocation = Nc3O;
				double current = Zoom;
				zc3U = current;
				Dc31 = current;
				// Scale 1 is passed because the target zoom has now been applied through LcT1.
				aciY.Zoom(1d, Nc3O, global::Quaratia.Geometry.Vector2D.Zero, true);
			}
			ycAK();
		}

		/// <summary>
		/// Applies the first hc3M entry, in array order, that is above the current zoom; if there
		/// is none, nothing changes.
		/// </summary>
		private void ocFg()
		{
			double current = Zoom;
			for (int index = 0; index < hc3M.Length; index++)
			{
				double level = hc3M[index];
				if (current < level)
				{
					LcT1(level);
					return;
				}
			}
		}

		/// <summary>
		/// Scans hc3M from the end and applies the first entry below the current zoom.
		/// </summary>
		private void DcFN()
		{
			double current = Zoom;
			for (int index = hc3M.Length - 1; index >= 0; index--)
			{
				double level = hc3M[index];
				if (current > level)
				{
					LcT1(level);
					return;
				}
			}
		}

		/// <summary>
		/// Forwards typed text to lcq2 only for a single selection and a printable first character;
		/// every other case returns without touching the event.
		/// </summary>
		private void lcFc(j1J6.r1JR e)
		{
			if (e.W1J5())
			{
				return;
			}
			if (!nLad())
			{
				return;
			}
			if (Selection.Count != 1)
			{
				return;
			}
			if (string.IsNullOrEmpty(e.Text))
			{
				return;
			}
			if (Quaratia.Client.ClientSettings.AllowSingleKeyShortcuts)
			{
				return;
			}

			char first = e.Text[0];
			if (!char.IsLetterOrDigit(first) && !char.IsSymbol(first) && !char.IsPunctuation(first))
			{
				return;
			}

			string text;
			if (first != '\b')
			{
				text = e.Text;
			}
			else
			{
				text = "";
			}
			lcq2(text, null);
			e.I1J4(true);
		}

		/// <summary>
		/// Tries each case in order; the first that applies acts, focuses the control and returns
		/// true, and false means none applied.
		/// </summary>
		public bool RcFV()
		{
			if (McTM().eLki(this))
			{
				Focus();
				return true;
			}

			if (wc9o())
			{
				WcLV(true);
				Focus();
				return true;
			}

			if (Selection.Count > 0)
			{
				if (!(Jcj6() == null))
				{
					Quaratia.DocumentModel.Objects.Layer layer = Jcj6();
					RcLH(Ccjf(), layer.yI8y());
					HcM2(layer, false, true);
				}
				else
				{
					using (YVS5.dVSP scope = HcLb())
					{
						WcM4(false, true);
					}
				}
				Focus();
				return true;
			}

			if (ocj8() != null)
			{
				PcL9(true);
				Focus();
				return true;
			}

			return false;
		}

		private bool ccFI()
		{
			if (McTM().NLkG(this))
			{
				return true;
			}
			if (McLc())
			{
				return true;
			}
			return Tcqp(false, false);
		}

		private void gcFy(object sender, j1J6.r1JR e)
		{
			lcFc(e);
			e.I1J4(e.W1J5() | !wc9o());
		}

		private void jcF1(object sender, S18i.p18b e)
		{
			vcFL();
			e.J18n(e.l18X() == AxKeys.Space);
			FcLZ();
		}

		private qVTE GcFU()
		{
			// Reports no modifiers unless the McTM() mode check passes and none of the three flags
			// is set.
			if (!Bcum.mcud.Select(McTM()) || lcsk() || dcsK() || rcsP())
			{
				return new qVTE(false, false);
			}

			// With Shift plus the key from D1pg().SLJH(), both parts are true; with either key
			// alone, only its part is true; any other combination gives (false, false).
			AxKeys modifiers = B12G.C123.O127().UL2D();
			bool shiftAndCommand = modifiers == (AxKeys.Shift | B12G.C123.D1pg().SLJH());
			bool shiftOnly = modifiers == AxKeys.Shift;
			bool commandOnly = modifiers == B12G.C123.D1pg().SLJH();
			return new qVTE(shiftOnly | shiftAndCommand, commandOnly | shiftAndCommand);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public qVTE ecbG()
		{
			return Gc3F;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void acbE(qVTE value)
		{
			Gc3F = value;
		}

		public bool lcFO()
		{
			// Returns true only when the modifier state changed, after refreshing through wcOl and
			// DcOc.
			qVTE state = GcFU();
			if (ecbG() == state)
			{
				return false;
			}
			acbE(state);
			wcOl(true);
			DcOc();
			return true;
		}

		private void YcFA(object sender, EventArgs e)
		{
			FcLZ();
			lcFO();
		}

		private void CcFM(object sender, EventArgs e)
		{
			foreach (xcSS.tcSZ item in Eci8)
			{
				item.YLkI();
			}
			vcFL();
			jcbs(McTM().kLky());
			Client.VLew(null);
		}

		private void pcFq(object sender, EventArgs e)
		{
			vcFL();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool Xcbt()
		{
			return xc3s;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void ucbd(bool value)
		{
			// Every assignment runs CcU8, even when the value is unchanged.
			xc3s = value;
			CcU8();
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool hcbh()
		{
			if (Bcum.mcud.Xcuf(McTM()) && vcTF().jcKR.fclJ())
			{
				return true;
			}
			return Xcbt();
		}

		private void vcFL()
		{
			if (!(B12G.C123.O127().bL2C() && HciR.tOHB()) && Bcum.mcud.Xcuf(McTM()))
			{
				AcAC();
				jcbs(McTM().kLky());
			}
			vcTF().jcKR.Wcl8(this);
		}

		/// <summary>
		/// Returns false without acting when wc9o() or rcjM() is true; otherwise it always calls
		/// jcKR.Wcl8 and returns true.
		/// </summary>
		private bool lcFF()
		{
			if (wc9o())
			{
				return false;
			}
			if (rcjM())
			{
				return false;
			}
			if (!Bcum.mcud.Xcuf(McTM()) && !Bcum.mcud.Wcun(McTM()))
			{
				CcA7(vcTF().jcKR, true, false);
				jcbs(McTM().kLky());
			}
			vcTF().jcKR.Wcl8(this);
			return true;
		}

		private void FcFs(object sender, S18i.p18b e)
		{
			tcF9(e);
		}
	}
}
