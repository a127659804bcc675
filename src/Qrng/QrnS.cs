/*
 * Lays out a speech-bubble shape in unit coordinates: the body rectangle kcnX fills the top part
 * and a notch of height wcnH hangs below it. QcnV places the two anchors and the notch tip, and
 * wcnp and xcnv read those points back against kcnX to report a side.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace Qrng
{
	public class QrnS : lrnn.xrnx
	{
		public DrxM.prxs kcnX;

		public override bool Equals(object a)
		{
			return Acna(a as QrnS);
		}

		protected bool Acna(QrnS a)
		{
			if (a == null)
			{
				return false;
			}
			if (a.kcnX != kcnX)
			{
				return false;
			}
			return zcnm(a);
		}

		public QrnS(Shape owner, DrxM.prxs size)
			: base(owner)
		{
			Lraj.eraw.uYtZJ6();
			// For height 100 the notch is 20, so the body spans 0 to 0.8 of the height; for height
			// 50 the notch is 15 and the body ends at 0.7.
			kcnX = new DrxM.prxs(0.0, 0.0, 1.0, 1.0 - wcnH(size.Height) / size.Height);
		}

		public static double wcnH(double a)
		{
			return Math.Min(0.3 * a, 20.0);
		}

		public static Dictionary<SmartPoint, irxv.srxh> QcnV(object a, double b, bool c, out double d)
		{
			zrxP.Erx4 bounds = (zrxP.Erx4)a;
			double notchHeight = wcnH(bounds.Height);
			double bodyBottom = 1.0 - notchHeight / bounds.Height;
			// d is the corner radius b, capped at half the smaller of the rectangle's height minus
			// the notch and its width.
			d = AcnD(bounds.pFWB(), b, notchHeight, 0.0);
			double radiusRatio = d / bounds.Width;
			double anchorStart = Math.Max(radiusRatio, Math.Min(50.0 / bounds.Width, 0.2));
			double anchorWidth = Math.Max(0.0, Math.Min(1.0 - 2.0 * radiusRatio, Math.Min(0.5, 30.0 / bounds.Width)));
			if (!c)
			{
				// Mirrors the anchors to the right side. Example: width 200, height 100, b 10 give
				// start 0.2 and width 0.15, so anchors sit at 0.2 and 0.35 with the notch at
				// 0.275; with c false they move to 0.65 and 0.8, notch 0.725.
				anchorStart = 1.0 - anchorStart - anchorWidth;
			}
			Dictionary<SmartPoint, irxv.srxh> points = new Dictionary<SmartPoint, irxv.srxh>();
			points[SmartPoint.SpeechAnchor1] = new irxv.srxh(anchorStart, bodyBottom);
			points[SmartPoint.SpeechAnchor2] = new irxv.srxh(anchorStart + anchorWidth, bodyBottom);
			points[SmartPoint.SpeechNotchPoint] = new irxv.srxh(anchorStart + anchorWidth / 2.0, 1.0);
			return points;
		}

		internal static double AcnD(DrxM.prxs a, double b, double c, double d)
		{
			double availableHeight = a.Height - c;
			double availableWidth = a.Width - d;
			return Math.Min(b, Math.Min(availableHeight, availableWidth) * 0.5);
		}

		public Direction wcnp(bool a)
		{
			irxv.srxh anchor = icnw[a ? SmartPoint.SpeechAnchor1 : SmartPoint.SpeechAnchor2];
			// Checks run bottom, top, then left, each within 1E-05; any other anchor is reported
			// as Right.
			if (global::MathUtilities.MathExtensions.IsClose(anchor.Y, kcnX.Bottom, 1E-05))
			{
				return Direction.Down;
			}
			if (global::MathUtilities.MathExtensions.IsClose(anchor.Y, kcnX.Top, 1E-05))
			{
				return Direction.Up;
			}
			if (global::MathUtilities.MathExtensions.IsClose(anchor.X, kcnX.Left, 1E-05))
			{
				return Direction.Left;
			}
			return Direction.Right;
		}

		public Direction xcnv()
		{
			return Erx5.NrxF.ncYJ(icnw[SmartPoint.SpeechNotchPoint], kcnX);
		}
	}
}
