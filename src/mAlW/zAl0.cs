/*
 * Base for gradient fills: it keeps the color stops in a bag sorted by offset, plus an array of
 * control points whose slot 0 is the center and slot 1 the second point. RAlZ reads a color at any
 * offset by blending the two nearest stops. GAlS rescales the stops so they span 0 to 1 and moves
 * the start and end points to match. aFNZ returns a copy whose stop alphas are divided by their
 * maximum.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;
using AAl4;
using eAZd;
using eVaz;
using gAlY;
using kVK3 = global::Geometry.Matrix;
using KABK;
using LVaf;
using pVaY;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace mAlW
{
	public abstract class zAl0 : qAlB
	{
		public abstract void PFNK();

		public void wAlX(DAl5 stop)
		{
			// Stores a copy, so later changes the caller makes to its own instance cannot alter a
			// stop already held in the bag.
			this.stops.Add(stop.QAlJ());
		}

		public IEnumerable<DAl5> lAlK()
		{
			// Returns the live bag, so GAlS rescales the stored stops in place.
			return this.stops;
		}

		public void WAll(IEnumerable<DAl5> newStops)
		{
			this.stops.Clear();
			this.stops.AddMany(newStops);
		}

		protected zAl0()
		{
			// Orders stops by offset, and the bag keeps stops that share an offset.
			this.stops = new OrderedBag<DAl5>(delegate(DAl5 x, DAl5 y)
			{
				double value = x.yAl2();
				return value.CompareTo(y.yAl2());
			});
			// bFNS runs inside the base constructor, so an override runs before the derived
			// constructor body and cannot rely on that class's fields.
			this.oAlP = new dAPE[this.bFNS()];
		}

		protected virtual int bFNS()
		{
			return 2;
		}

		public override fABu Color
		{
			get
			{
				// Reports the first stop, which has the lowest offset; this needs at least one
				// stop, and assignments are ignored.
				return this.stops[0].Color;
			}
			set
			{
			}
		}

		public virtual void nFNu(dAPE[] points)
		{
			this.Center = points[0];
			this.rAlC(points[1]);
		}

		public override bool tFNf()
		{
			return false;
		}

		public override bool IsTransparent
		{
			get
			{
				return false;
			}
		}

		public override bool vFNv()
		{
			return false;
		}

		public override bool fFNn()
		{
			return false;
		}

		public override double aFNZ(out qAlB copy)
		{
			// Reads the maximum from this instance's stops but rewrites only the stops of the
			// copy.
			double maxAlpha = mVap.IVC2<DAl5, double>(this.lAlK(), new gVah<DAl5, double>(stop => stop.Color.DAYo()));
			copy = this.iFNW();
			foreach (DAl5 stop in ((zAl0)copy).lAlK())
			{
				double alpha = stop.Color.A / maxAlpha;
				stop.Color = stop.Color.WithAlpha(alpha);
			}
			return maxAlpha;
		}

		public dAPE Center
		{
			get
			{
				return this.oAlP[0];
			}
			set
			{
				this.oAlP[0] = value;
			}
		}

		public dAPE FAlD()
		{
			return this.oAlP[1];
		}

		public void rAlC(dAPE point)
		{
			this.oAlP[1] = point;
		}

		public fABu RAlZ(double offsetFraction)
		{
			// A stop within 0.01 of the requested offset returns its own color without blending.
			DAl5 matchingStop = mVap.vV7G<DAl5>(this.stops, new jVai<DAl5>(stop => Math.Abs(offsetFraction - stop.yAl2()) < 0.01));
			if (DAl5.op_Inequality(matchingStop, null))
			{
				return matchingStop.Color;
			}
			DAl5 previousStop = mVap.WV7Y<DAl5>(mVap.vV7r<DAl5, double>(mVap.CVkx<DAl5>(this.stops, new gVah<DAl5, bool>(stop => offsetFraction - stop.yAl2() > 0.0)), new gVah<DAl5, double>(stop => offsetFraction - stop.yAl2())));
			DAl5 nextStop = mVap.IV7D<DAl5>(mVap.vV7r<DAl5, double>(mVap.CVkx<DAl5>(this.stops, new gVah<DAl5, bool>(stop => offsetFraction - stop.yAl2() < 0.0)), new gVah<DAl5, double>(stop => offsetFraction - stop.yAl2())));
			// When the offset lies outside every stop, the color of the nearest stop on the inner
			// side is used unchanged.
			if (DAl5.op_Equality(previousStop, null))
			{
				return nextStop.Color;
			}
			if (DAl5.op_Equality(nextStop, null))
			{
				return previousStop.Color;
			}
			// Example: previous stop 0.2, next 0.6 and offset 0.3 give a fraction of 0.25 for
			// hAYq.
			double fraction = (offsetFraction - previousStop.yAl2()) / (nextStop.yAl2() - previousStop.yAl2());
			fABu color = previousStop.Color;
			return color.hAYq(nextStop.Color, fraction);
		}

		protected bool GAlS(out dAPE start, out dAPE end)
		{
			double maxOffset = mVap.IVC2<DAl5, double>(this.lAlK(), new gVah<DAl5, double>(stop => stop.yAl2()));
			double minOffset = mVap.NVCk<DAl5, double>(this.lAlK(), new gVah<DAl5, double>(stop => stop.yAl2()));
			start = this.Center;
			end = this.FAlD();
			// Stops that already span 0 to 1, or that all share one offset, keep the center and
			// second point and return true.
			if (NumericExtensions.IsOne(maxOffset, 1e-05) && NumericExtensions.IsZero(minOffset, 1e-05))
			{
				return true;
			}
			if (NumericExtensions.IsNear(maxOffset, minOffset, 1e-05))
			{
				return true;
			}
			start = PAZt.jAS1(this.Center, this.FAlD(), minOffset);
			end = PAZt.jAS1(this.Center, this.FAlD(), maxOffset);
			double range = maxOffset - minOffset;
			foreach (DAl5 stop in this.lAlK())
			{
				// Example: with min 0.2 and max 0.7, a stop at 0.45 becomes 0.5; the mapping keeps
				// the stops in the same order.
				stop.cAlp((stop.yAl2() - minOffset) / range);
			}
			return false;
		}

		public void NAlu(kVK3 transform)
		{
			int i = 0;
			while (i < this.oAlP.Length)
			{
				// Transforms every control point, including any extra slots added by a bFNS
				// override.
				this.oAlP[i] = transform * this.oAlP[i];
				i++;
			}
		}

		private readonly OrderedBag<DAl5> stops;

		public readonly dAPE[] oAlP;
	}
}
