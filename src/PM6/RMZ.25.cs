/*
 * Handles zooming and keyboard and mouse input for the viewer. HM6U computes a clamped, rounded
 * zoom level and a scroll position that keeps zoomPoint fixed, then either applies it at once
 * through SM66 or starts an animated zoom on gywB and restarts jyhA. cyhz holds the working zoom
 * and ryhL the committed one, and both are resynced from BMAA(). The key handlers pass typed text
 * into editing, and MM6A backs out of editing state one level at a time.
 */
using System;
using Quaratia.Constants;

namespace PM6
{
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		#region Zoom

		/// <summary>
		/// Zoom in/out the viewer.
		/// </summary>
		/// <param name="factor">Factor to increase/decrease relating to the current.</param>
		/// <param name="zoomPoint">Point the zoom is applied around.</param>
		/// <param name="forceRefreshScreen">Whether force refresh the canvas.</param>
		private void HM6U(double factor, global::Geometry.Vector2D zoomPoint = default, bool forceRefreshScreen = false, bool incremental = false)
		{
			// Snapping to 1.0 later is skipped when the zoom started at exactly 1.0, so a small
			// zoom away from 100% is not pulled back.
			bool wasActualSize = false;

			// When mMzW() is true, the cached cyhz is kept, so repeated calls compound on the
			// pending value instead of on BMAA().
			if (!mMzW())
			{
				double current = BMAA();
				cyhz = current;
				ryhL = current;

				if (incremental)
				{
					// Incremental mode adds factor rather than multiplying: 1.5 plus 0.25 gives
					// 1.75. The call does nothing if the clamped target is within 0.01 of the
					// current zoom, as happens at the 10.0 limit.
					double target = cyhz * 1.0 + factor;
					target = Math.Min(Math.Max(0.1, target), 10.0);
					if (Math.Abs(target - ryhL) <= 0.01)
					{
						return;
					}
				}

				if (cyhz == 1.0)
				{
					wasActualSize = true;
				}
			}

			JMzB(!forceRefreshScreen);
			if (mMzW())
			{
				GMNj(false);
			}

			// Multiplicative step clamped to [0.1, 10]: 2.0 with a factor of 0.25 gives 2.5.
			cyhz = cyhz * (1.0 + factor);
			cyhz = Math.Min(Math.Max(0.1, cyhz), 10.0);
			// Non-short-circuit OR: return unless the zoom changes by more than 0.01 or a refresh
			// is forced.
			if (!(Math.Abs(cyhz - ryhL) > 0.01 | forceRefreshScreen))
			{
				return;
			}

			if (!mMzW())
			{
				GMNj(false);
			}

			jyhA.Stop();
			// Rounds to two decimals, so 1.2345 becomes 1.23.
			ryhL = global::Shared.Numerics.NumberExtensions.Round(cyhz * 100.0, 0, MidpointRounding.AwayFromZero) / 100.0;
			// Values within 0.05 of 1.0 snap to it: 0.97 becomes 1.0.
			if (!wasActualSize && Math.Abs(ryhL - 1.0) < 0.05)
			{
				ryhL = 1.0;
			}

			double ratio = ryhL / BMAA();
			global::Geometry.Vector2D scaledBounds = GMrN() * ryhL;
			global::Quaratia.SizeD offset = BywI * ryhL - mywd.Host.SCGZ();
			global::Geometry.Vector2D margin = offset.ToPoint();
			// Scaling zoomPoint by ratio and subtracting it keeps that point at the same screen
			// spot; the result is rounded, then clamped between margin and scaledBounds.
			global::Geometry.Vector2D shifted = zoomPoint * ratio - zoomPoint + mywd.Host.GCG9();
			global::Geometry.Vector2D position = shifted.Round(0, MidpointRounding.AwayFromZero);
			shifted = position.Max(margin);
			position = shifted.Min(scaledBounds);
			cyMw = position;

			// The forced path commits at once with no animation or timer.
			if (forceRefreshScreen)
			{
				SM66();
				return;
			}

			gywB.Zoom(ratio, cyMw, zoomPoint - OMpT().GCG9(), false);
			jyhA.Start();
			// Lyhj tells AM6Y whether to call JMzB(false) before committing; Iytf is true only
			// while the zoom percentage text is set.
			Lyhj = incremental;
			Iytf = true;
			int percent = (int)global::Shared.Numerics.NumberExtensions.Round(ryhL * 100.0, 0, MidpointRounding.AwayFromZero);
			string info = hVv.VV2.IT1i(wxDc.FxDB.bJku(19132), new object[] { percent });
			Client.DCA6().ZoomList.Info.Value = info;
			Iytf = false;
		}

		private void AM6Y(object sender, EventArgs e)
		{
			if (Lyhj)
			{
				JMzB(false);
			}

			SM66();
		}

		private void SM66()
		{
			// The guard wraps SetActive with oytc for this block. Inside it, ryhL is applied, the
			// view scrolls to cyMw, the caches are resynced and gywB is reset to ratio 1.
			using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetActive), oytc))
			{
				RMAj(ryhL);
				mywd.Host.NCGf(cyMw);
				double current = BMAA();
				cyhz = current;
				ryhL = current;
				gywB.Zoom(1.0, cyMw, global::Geometry.Vector2D.Zero, true);
			}

			sMn9();
		}

		private void tM6r()
		{
			double current = BMAA();
			// Applies the first entry of nyMh, in array order, that is above the current zoom; if
			// none is, nothing changes.
			for (int index = 0; index < nyMh.Length; index++)
			{
				double step = nyMh[index];
				if (current < step)
				{
					RMAj(step);
					return;
				}
			}
		}

		private void kM6p()
		{
			double current = BMAA();
			// Scans from the end for the first entry below the current zoom.
			for (int index = nyMh.Length - 1; index >= 0; index--)
			{
				double step = nyMh[index];
				if (current > step)
				{
					RMAj(step);
					return;
				}
			}
		}

		#endregion

		#region Keys

		private void TM6X(UvM.vvi keyArgs)
		{
			if (keyArgs.Xvkg())
			{
				return;
			}

			if (!OCUj())
			{
				return;
			}

			if (Selection.Count != 1)
			{
				return;
			}

			if (string.IsNullOrEmpty(keyArgs.Text))
			{
				return;
			}

			if (pdN.Yd3.FW9)
			{
				return;
			}

			// Only the first character is tested; the whole text is passed on and the event is
			// marked handled.
			char c = keyArgs.Text[0];
			if (char.IsLetterOrDigit(c) || char.IsSymbol(c) || char.IsPunctuation(c))
			{
				eMYn(c != (char)8 ? keyArgs.Text : "", null);
				keyArgs.EvkP(true);
			}
		}

		#endregion

		public bool MM6A()
		{
			if (cMjt().kCSZ(this))
			{
				Focus();
				return true;
			}

			// Backs out one level in this order: text editing, then the selection (which moves to
			// the active layer if there is one), then the edit container.
			if (IsTextEditing())
			{
				EndEdit(true);
			}
			else if (Selection.Count > 0)
			{
				if (GetActiveLayer() == null)
				{
					using (Disposables.DisposableAction scope = XM6J())
					{
						ClearSelection(false, true);
					}
				}
				else
				{
					Quaratia.DocumentModel.Objects.Layer layer = GetActiveLayer();
					eM6m(GetActiveDiagram(), layer.X0TH());
					SelectOnlyObject(layer, false, true);
				}
			}
			else if (GetCurrentEditContainer() != null)
			{
				BM6s(true);
			}
			else
			{
				return false;
			}

			Focus();
			return true;
		}

		private bool QM6j()
		{
			if (cMjt().DCSf(this) || TryEndEditOnReturn())
			{
				return true;
			}

			return pMYU(false, false);
		}

		private void mM6L(object sender, UvM.vvi e)
		{
			TM6X(e);
			// Marks the event handled if it already was or if no text editing is under way.
			e.EvkP(e.Xvkg() | !IsTextEditing());
		}

		private void uM6z(object sender, Cvq.gv7 e)
		{
			EMrM();
			// Only the Space key sets RvPa to true.
			e.RvPa(e.evPk() == AxKeys.Space);
			NM6C();
		}

		private void qMrw(object sender, EventArgs e)
		{
			NM6C();
		}

		private void BMrt(object sender, EventArgs e)
		{
			foreach (cSr.DiagramMode item in oyw2)
			{
				item.MouseEnter();
			}

			EMrM();
			HMzM(cMjt().jCUE());
			Client.ACQX(null);
		}

		private void MMrh(object sender, EventArgs e)
		{
			EMrM();
		}

		public bool NMzu()
		{
			return ayMT;
		}

		public void OMzq(bool value)
		{
			ayMT = value;
			SMNp();
		}

		private bool hMzO()
		{
			if (jSk.DiagramModeExtMethods.Pan(cMjt()) && xMjy().FourthTool.Eyky())
			{
				return true;
			}

			return NMzu();
		}

		private void EMrM()
		{
			// The FourthTool is always passed this view through mykM, with pan mode cleared first
			// unless the early branch returns.
			if (AppRuntime.AppHost.Services.cCty() && mywd.gs8e())
			{
				xMjy().FourthTool.mykM(this);
				return;
			}

			if (jSk.DiagramModeExtMethods.Pan(cMjt()))
			{
				qMnf();
				HMzM(cMjt().jCUE());
			}

			xMjy().FourthTool.mykM(this);
		}

		private bool EMry()
		{
			// Returns false without touching the tool while text is being edited or OMLw() holds.
			if (IsTextEditing() || OMLw())
			{
				return false;
			}

			if (!jSk.DiagramModeExtMethods.Pan(cMjt()) && !jSk.DiagramModeExtMethods.hygT(cMjt()))
			{
				bMnV(xMjy().FourthTool, true, false);
				HMzM(cMjt().jCUE());
			}

			xMjy().FourthTool.mykM(this);
			return true;
		}

		private void VMrT(object sender, Cvq.gv7 e)
		{
			mMr0(e);
		}
	}
}
