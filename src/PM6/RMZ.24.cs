/*
 * Turns pointer, wheel and page-scroll input into styles, scrolling and zooming for this view.
 * Pointer moves store the position in syhk and oyhc, then refresh the edge-scroll state: signed
 * direction levels xyhn/oyhU, edge flags EyhY/Eyhr, and starting or stopping OyhN. rM6o reads that
 * state and scrolls by table steps that grow with distance and with repeated calls. Wheel events
 * zoom or scroll, and the page methods scroll by nearly a whole view.
 */
using System;
using global::MelsaVan.Models.Grid;

namespace PM6
{
	#nullable enable
	public partial class RMZ : GridTrackSizeList
	{
		/// <summary>
		/// Sets the style through HMzM by priority: the active mode's style when cMjt().vCUQ holds,
		/// else the zone under the pointer, else the default or mode style depending on IsEditable.
		/// </summary>
		private void NM6C()
		{
			if (!RsoB())
			{
				return;
			}
			if (Client.XCQZ())
			{
				myhe = true;
				return;
			}
			if (Diagram == null)
			{
				HMzM(bxT8.rxTa.Default);
				return;
			}
			if (cMjt().vCUQ())
			{
				HMzM(cMjt().jCUE());
				return;
			}
			LSO.Zone item = vMjj() ?? wMS2(mMzT()) as LSO.Zone;
			bxT8.rxTa target = item != null ? item.GetStyle() : null;
			// A zone's style applies if the view is editable or the zone's lCSo check is false.
			if (target != null && (IsEditable() || !item.lCSo()))
			{
				HMzM(item.GetStyle());
				return;
			}
			if (vMYf(mMzT()) == null)
			{
				HMzM(cMjt().jCUE());
				return;
			}
			if (IsEditable())
			{
				HMzM(bxT8.rxTa.Default);
				return;
			}
			HMzM(cMjt().jCUE());
		}

		private void EM6b(QvZ.Sv4 args, Ix7j.jx7C gesture)
		{
			cMjt().zCUV(this, args, gesture);
		}

		public global::Geometry.Vector2D mMzT()
		{
			return this.oyhc;
		}

		private void QMz0(global::Geometry.Vector2D value)
		{
			this.oyhc = value;
		}

		public global::Geometry.Vector2D OMzs()
		{
			return mMzT().Round(0, MidpointRounding.AwayFromZero);
		}

		private void uM6D(object sender, QvZ.Sv4 args)
		{
			if (Diagram == null || !AllowsInteraction())
			{
				return;
			}
			Ix7j.jx7C gesture = CreateContext(true);
			try
			{
				syhk = args.Location;
				QMz0(exQj.dxQC.ymrJ(syhk, gesture));
				// Returning here skips XMNA, though finally still disposes gesture.
				if (GetOptionB() || IsSelected())
				{
					return;
				}
				WM6H();
				bool handled = false;
				// When cMjt().vCUQ holds, handled stays false and the event goes straight to EM6b.
				if (!cMjt().vCUQ())
				{
					if (OMLw())
					{
						dM6g(args);
					}
					else
					{
						handled = yM6R(args, gesture);
						// Each later handler runs only if none before it handled the event.
						if (!handled)
						{
							handled = NM6a(args, gesture);
						}
						if (!handled)
						{
							handled = gM6P(args);
						}
						if (!handled)
						{
							NM6C();
						}
						vM6i();
					}
				}
				if (!handled)
				{
					EM6b(args, gesture);
				}
			}
			finally
			{
				if (gesture != null)
				{
					gesture.Dispose();
				}
			}
			XMNA();
		}

		private void BM67(object sender, System.EventArgs args)
		{
			foreach (cSr.DiagramMode item in this.oyw2)
			{
				item.MouseLeave();
			}
			XMNA();
		}

		private void rM6o(object sender, System.EventArgs args)
		{
			if (TM6F())
			{
				return;
			}
			// A repeat counter grows by one per call while its edge flag holds and its level is
			// non-zero; otherwise it resets to 0.
			this.xyh6 = (EyhY && xyhn != 0) ? (xyh6 + 1) : 0;
			this.qyhp = (!Eyhr || oyhU == 0) ? 0 : (qyhp + 1);
			double offsetX = rM68(xyhn, xyh6);
			double offsetY = rM68(oyhU, qyhp);
			cMjs(WMjv() + new global::Geometry.Vector2D(offsetX, offsetY));
			XMNA();
			QMz0(mMzT() + new global::Geometry.Vector2D(offsetX, offsetY));
		}

		/// <summary>
		/// Looks up EyhS at |distance| plus the vM69 repeat bucket, signed like distance; for
		/// distance -2 and repeat 30 the index is 2+2=4 and the result is -EyhS[4].
		/// </summary>
		private static double rM68(int distance, int repeat)
		{
			double step = EyhS[Math.Abs(distance) + vM69(repeat)];
			if (distance < 0)
			{
				return -step;
			}
			return step;
		}

		/// <summary>
		/// Returns a signed level 0 to 4 for how far c lies outside [a, b] (over 50 gives 4, 20
		/// gives 3, 10 gives 2, 0 gives 1), negative below a; for a=0, b=100, c=-15 it returns -2.
		/// </summary>
		private static int cM6d(double a, double b, double c)
		{
			double num = ((c >= a) ? ((c > b) ? (c - b) : 0.0) : (a - c));
			return ((!(num > 50.0)) ? ((!(num > 20.0)) ? ((!(num > 10.0)) ? ((!(num > 0.0)) ? 0 : 1) : 2) : 3) : 4) * ((c >= a) ? 1 : (-1));
		}

		private static int vM69(int a)
		{
			if (a > 100)
			{
				return 4;
			}
			if (a > 50)
			{
				return 3;
			}
			if (a > 20)
			{
				return 2;
			}
			if (a > 0)
			{
				return 1;
			}
			return 0;
		}

		public void WM6H()
		{
			// Levels use the view bounds and screen-edge flags with a 2-unit margin when OMLw or
			// GetOptionA holds and the pointer is outside. Otherwise they use bounds shrunk by 51,
			// with flags within 5 of the view edge.
			gxqi.Qxqy bounds = OMpT().ss2q();
			global::Geometry.Vector2D point = syhk;
			if ((OMLw() || GetOptionA()) && !bounds.Contains(point))
			{
				xyhn = cM6d(bounds.Left, bounds.Right, point.X);
				oyhU = cM6d(bounds.Top, bounds.Bottom, point.Y);
				global::Geometry.Vector2D screenPoint = mywd.PointToScreen(point);
				gxqi.Qxqy screenBounds = AppRuntime.AppHost.Services.XClW(screenPoint);
				EyhY = iM62(screenBounds.Left, screenBounds.Right, screenPoint.X, 2d);
				Eyhr = iM62(screenBounds.Top, screenBounds.Bottom, screenPoint.Y, 2d);
				OyhN.Start();
				return;
			}
			if (!IsSelected() && !GetOptionB() && !pM1.mM5.UWK.JyYm())
			{
				OyhN.Stop();
				return;
			}
			gxqi.Qxqy inner = bounds - 51d;
			point = mMj5();
			if (pM1.mM5.UWK.JyYm())
			{
				point = syhk;
			}
			if (inner.Contains(point))
			{
				iyhm = false;
				OyhN.Stop();
				return;
			}
			xyhn = cM6d(inner.Left, inner.Right, point.X);
			oyhU = cM6d(inner.Top, inner.Bottom, point.Y);
			EyhY = iM62(bounds.Left, bounds.Right, point.X, 5d);
			Eyhr = iM62(bounds.Top, bounds.Bottom, point.Y, 5d);
			// A positive level of 4, more than 50 beyond the inner edge, clears iyhm under option
			// B, so OyhN starts.
			if (GetOptionB() && (xyhn >= 4 || oyhU >= 4))
			{
				iyhm = false;
			}
			if (!iyhm)
			{
				OyhN.Start();
			}
		}

		/// <summary>
		/// When no mode that keeps auto-scroll alive holds, this clears all scroll state and
		/// returns true, so rM6o does nothing.
		/// </summary>
		private bool TM6F()
		{
			if (OMLw() || GetOptionA() || IsSelected() || GetOptionB() || pM1.mM5.UWK.JyYm())
			{
				return false;
			}
			FM6V();
			return true;
		}

		private void FM6V()
		{
			this.OyhN.Stop();
			this.xyhn = 0;
			this.oyhU = 0;
			this.EyhY = false;
			this.xyh6 = 0;
			this.Eyhr = false;
			this.qyhp = 0;
		}

		/// <summary>
		/// True when c is within d of a or of b, or anywhere beyond either edge.
		/// </summary>
		private static bool iM62(double a, double b, double c, double d = 2.0)
		{
			if (c - a <= d)
			{
				return true;
			}
			return b - c <= d;
		}

		private void WM6f(object sender, QvZ.Sv4 args)
		{
			if (Yywf != null)
			{
				args.evkM(Yywf.HCSq(args));
			}
			if (args.Mvkh())
			{
				return;
			}
			bool zoomKey = DNa.wNu.QTbL(AppRuntime.AppHost.Services.yCtE(), AppRuntime.AppHost.SitePageFileLookup.LCnB());
			// Zooms only if over 200 has passed since the last scroll timestamp QyhX. A delta of
			// 120 gives 360 steps and a factor of 0.15.
			if ((zoomKey || mMzW()) && args.nvPA() - QyhX > 200d)
			{
				int steps = global::Shared.Numerics.NumberExtensions.IsNear(args.IvPU() % 120d, 0d, 1e-05) ? args.IvPU() * 3 : args.IvPU() * 5;
				bool keepCenter = !DNa.wNu.QTbL(AppRuntime.AppHost.Services.yCtE(), AppRuntime.AppHost.SitePageFileLookup.LCnB());
				HM6U(steps / 120d * 0.05, args.Location, keepCenter, true);
			}
			else
			{
				// Scrolling records its timestamp, which blocks a zoom for the next 200.
				QyhX = args.nvPA();
				double deltaX = args.fvP6();
				double deltaY = args.IvPU();
				if (DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE()))
				{
					deltaX = args.IvPU();
					deltaY = args.fvP6();
				}
				cMjs(WMjv() - new global::Geometry.Vector2D(deltaX, deltaY) / BMAA());
			}
			args.evkM(true);
		}

		/// <summary>
		/// Scrolls by the view height less a margin of a tenth clamped to [20, 150]; height 600
		/// scrolls 540. The next three methods vary only sign and axis.
		/// </summary>
		public bool SM65()
		{
			global::Quaratia.SizeD size = OMpT().SCGZ();
			double height = size.Height;
			cMjs(WMjv() - new global::Geometry.Vector2D(0d, height - global::Shared.Numerics.NumberExtensions.Clamp(height / 10d, 20d, 150d)));
			return true;
		}

		public bool NM6e()
		{
			global::Quaratia.SizeD size = OMpT().SCGZ();
			double height = size.Height;
			cMjs(WMjv() + new global::Geometry.Vector2D(0d, height - global::Shared.Numerics.NumberExtensions.Clamp(height / 10d, 20d, 150d)));
			return true;
		}

		public bool OM6c()
		{
			global::Quaratia.SizeD size = OMpT().SCGZ();
			double width = size.Width;
			cMjs(WMjv() - new global::Geometry.Vector2D(width - global::Shared.Numerics.NumberExtensions.Clamp(width / 10d, 20d, 150d), 0d));
			return true;
		}

		public bool gM6N()
		{
			global::Quaratia.SizeD size = OMpT().SCGZ();
			double width = size.Width;
			cMjs(WMjv() + new global::Geometry.Vector2D(width - global::Shared.Numerics.NumberExtensions.Clamp(width / 10d, 20d, 150d), 0d));
			return true;
		}

		public void sM6S()
		{
			this.XMNA();
		}

		public bool mMzW()
		{
			return pyMt;
		}

		private void JMzB(bool value)
		{
			pyMt = value;
		}

		private void VM6n(object sender, QvZ.Sv4 args)
		{
			// Unlike the wheel path, this passes false as the last argument.
			HM6U(args.vvPL(), args.Location, args.fvkw(), false);
			args.evkM(true);
		}
	}
}
