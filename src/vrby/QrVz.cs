/*
 * Holds one elliptical arc as radii, rotation, large-arc and sweep flags and an end point. tn0l
 * maps the arc by reciprocal radii so the ellipse becomes a unit circle, finds the circular arc
 * there, splits it when needed, and maps each piece's segment back. kn0u separately computes both
 * candidate centers in the original space.
 */
using System;
using System.Collections.Generic;
using RrV2;

namespace vrby
{
	public class QrVz : QrVC
	{
		private xrnm.wrnp radii;

		private readonly bool largeArc;

		private readonly bool sweep;

		private irxv.srxh endPoint;

		private readonly double rotation;

		public QrVz(xrnm.wrnp size, bool isLargeArc, bool isSweep, irxv.srxh end, double angle)
		{
			Lraj.eraw.uYtZJ6();
			radii = size.zcIF();
			largeArc = isLargeArc;
			sweep = isSweep;
			endPoint = end.Bcj1();
			// Near-zero angles are snapped to exactly zero here.
			rotation = global::MathUtilities.MathExtensions.ZeroIfNearZero(angle);
		}

		public override irxv.srxh DFWo()
		{
			return endPoint;
		}

		public void kn0u(irxv.srxh start, out irxv.srxh firstCenter, out irxv.srxh secondCenter)
		{
			// Zero radii, equal endpoints and a chord measure above twice that of the radii vector
			// each throw before any square root.
			if (radii.Width == 0.0)
			{
				throw new Exception(fraD.xraI.qESJ(526178));
			}
			if (radii.Height == 0.0)
			{
				throw new Exception(fraD.xraI.qESJ(526214));
			}
			irxv.srxh left = start;
			irxv.srxh right = endPoint;
			if (left == right)
			{
				throw new Exception(fraD.xraI.qESJ(526250));
			}
			irxv.srxh p = right - left;
			double num = p.VcjF();
			if (num > 2.0 * new irxv.srxh(radii.Width, radii.Height).VcjF())
			{
				throw new Exception(fraD.xraI.qESJ(526354));
			}
			// Centers sit either side of the chord midpoint along the perpendicular (-p.Y,
			// p.X)/num; radii 5 by 5 from (0,0) to (6,0) with num 6 give (3,4) and (3,-4).
			irxv.srxh center = (left + right) / 2.0;
			double num2 = Math.Sqrt(radii.Width * radii.Width - num / 2.0 * (num / 2.0));
			double num3 = Math.Sqrt(radii.Height * radii.Height - num / 2.0 * (num / 2.0));
			firstCenter = new irxv.srxh(center.X - num3 * p.Y / num, center.Y + num2 * p.X / num);
			secondCenter = new irxv.srxh(center.X + num3 * p.Y / num, center.Y - num2 * p.X / num);
		}

		public IEnumerable<LrK2.ErKC> tn0l(ref irxv.srxh start)
		{
			NU7.LU5 trueArc2EllipseTransform;
			// Without rotation the transform is a plain scale by 1/Width and 1/Height.
			if (global::MathUtilities.MathExtensions.IsZero(rotation, 1E-05))
			{
				NU7.LU5 scale = default(NU7.LU5);
				scale.L2Ij(1.0 / radii.Width);
				scale.W2Ic(1.0 / radii.Height);
				trueArc2EllipseTransform = scale;
			}
			else
			{
				double num2 = global::MathUtilities.MathExtensions.ToRadians(rotation);
				double x = Math.Sin(num2);
				double y = Math.Cos(num2);
				// p and q are the rotated axes, (cos, sin) and (-sin, cos), scaled by the
				// reciprocal radii in Acjd.
				irxv.srxh p = new irxv.srxh(y, x);
				irxv.srxh q = new irxv.srxh(0.0 - x, y);
				trueArc2EllipseTransform = irxv.srxh.Acjd(p, q, 1.0 / radii.Width, 1.0 / radii.Height);
			}
			irxv.srxh top = trueArc2EllipseTransform * start;
			irxv.srxh bottom = trueArc2EllipseTransform * endPoint;
			irxv.srxh focusPoint = (top + bottom) * 0.5;
			irxv.srxh v3 = bottom - top;
			double num3 = v3.Vcji();
			// num4 goes negative only when num3 exceeds 4; for num3 of 1 it is 0.75, giving num5
			// about 0.866 below.
			double num4 = (1.0 - num3 / 4.0) / num3;
			Vrxd.Qrx3 nonTrivialTrueArc;
			if (num4 < 0.0)
			{
				// The endpoints are too far apart for a unit circle, so the arc is centred on the
				// midpoint with radius half the square root of num3.
				nonTrivialTrueArc = new Vrxd.Qrx3(top, bottom, focusPoint, Math.Sqrt(num3) * 0.5, !sweep);
			}
			else
			{
				double num5 = Math.Sqrt(num4);
				// sweep ^ largeArc chooses which side of the chord the centre lies on.
				irxv.srxh center = focusPoint + v3.IcjR(sweep ^ largeArc) * num5;
				nonTrivialTrueArc = new Vrxd.Qrx3(top, bottom, center, 1.0, !sweep);
			}
			List<Vrxd.Qrx3> target;
			// Large arcs, or arcs whose endpoint vectors from the centre have a negative product,
			// are split through KcOH; others stay whole.
			if (largeArc || (top - nonTrivialTrueArc.WcOX) * (bottom - nonTrivialTrueArc.WcOX) < 0.0)
			{
				target = FHt.jHD.c2ed<Vrxd.Qrx3>(nonTrivialTrueArc.KcOH());
			}
			else
			{
				List<Vrxd.Qrx3> list;
				target = (list = new List<Vrxd.Qrx3>());
				list.Add(nonTrivialTrueArc);
			}
			// The inverse maps every piece's four control points back to the original ellipse
			// space.
			NU7.LU5 eigenInverse = trueArc2EllipseTransform.D2c8();
			start = endPoint;
			return FHt.jHD.Select<Vrxd.Qrx3, LrK2.ErKC>(target, new kHp.VHP<Vrxd.Qrx3, LrK2.ErKC>(trueArc =>
			{
				LrK2.ErKC segment = trueArc.ycGv();
				return new LrK2.ErKC(eigenInverse * segment.ucO7, eigenInverse * segment.QnDq, eigenInverse * segment.AnDg, eigenInverse * segment.UcOj, segment.TcO2);
			}));
		}

		public override string oFWl()
		{
			int largeArcFlag = largeArc ? 1 : 0;
			int sweepFlag = sweep ? 1 : 0;
			return hUM.aUs.p2YG(fraD.xraI.qESJ(526420), new object[] { radii.Width, radii.Height, rotation, largeArcFlag, sweepFlag, endPoint.X, endPoint.Y });
		}
	}
}
