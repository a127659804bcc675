/*
 * Defines the base for path segments that are linked into loops. Each segment holds two end
 * points, a cached bounding rectangle, an integer YAJV and links to its neighbours. Derived types
 * supply evaluation, bounds and splitting through virtual members whose base versions return NaN
 * or null. Intersection and splitting dispatch on the segment's PathDataType, sending Bezier
 * segments to CAed.aAet and every other type to PathGeometry.PathSegment. QA8a adds up how many
 * turns loops of segments make around a point on one segment. It uses intersection records to
 * measure segments that overlap that one at the matching parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using pA5n = global::Geometry.Rect;

namespace iA8Z
{
	public abstract class nA8X
	{
		/// <summary>
		/// Cached bounds; the constructor and AFN3 set it to NaN, and in the base class fFNB and
		/// PFNY do nothing else.
		/// </summary>
		protected pA5n MAJx;

		/// <summary>
		/// mAJg and SAJr act as start and end points: uFNt measures from both, and QA8a closes a
		/// loop from the last segment's SAJr to the first segment's mAJg.
		/// </summary>
		public global::Quaratia.Geometry.Vector2D SAJr;

		public global::Quaratia.Geometry.Vector2D mAJg;

		private nA8X previous;

		private nA8X next;

		/// <summary>
		/// QA8a compares this value to decide whether an intersection record or a loop entry is the
		/// sampled segment, so distinct segments sharing a value are treated as one.
		/// </summary>
		public int YAJV;

		public bool vAJI;

		internal bool XAJy;

		internal nA0X.BA0W dAJ1;

		/// <summary>
		/// Static, so shared by every instance; nHNs and GHN9 only read it.
		/// </summary>
		private static nA8X sentinel;

		public abstract nA8X SFNb();

		public abstract nA8X CFNi(Func<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D> p0);

		[System.Runtime.CompilerServices.SpecialName]
		public nA8X lA84()
		{
			return previous;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetPrevious(nA8X a)
		{
			previous = a;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public nA8X tA82()
		{
			return next;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetNext(nA8X a)
		{
			next = a;
		}

		public virtual AAfl.ShapePath.PathSegment cFNd()
		{
			return null;
		}

		public virtual bool yFNE(double a)
		{
			return eAZd.PAZt.cAZP(mAJg, SAJr, a);
		}

		internal virtual PathGeometry.Intersections.SegmentIntersection[] tFNG(nA8X a, double b, ref bool c)
		{
			return null;
		}

		/// <summary>
		/// Both this and a are cast to the same family, so an a of the other family throws
		/// InvalidCastException; the Bezier branch passes only a and b, so c and d have no effect
		/// there.
		/// </summary>
		public System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]> bA8S(nA8X a, bool b, bool c, bool d = false)
		{
			if (OFcH() != PathDataType.Bezier)
			{
				return ((global::PathGeometry.PathSegment)this).Intersect((global::PathGeometry.PathSegment)a, b, c, d);
			}
			return ((CAed.aAet)this).qAeJ((CAed.aAet)a, b);
		}

		/// <summary>
		/// Starts from the number of true flags and subtracts one for each kind of end-to-end
		/// contact found in e, where a parameter within 1E-05 of 0 or 1 counts as an end. Each of
		/// the four kinds is subtracted once, however often it occurs. Example: a, b and c true
		/// gives 3, and records (0, 1) and (1, 1) bring it to 1. With few true flags the result can
		/// drop below zero.
		/// </summary>
		protected static int rA8u(bool a, bool b, bool c, bool d, System.Collections.Generic.IEnumerable<PathGeometry.Intersections.SegmentIntersection[]> e)
		{
			int result = 0;
			if (a)
			{
				result++;
			}
			if (b)
			{
				result++;
			}
			if (c)
			{
				result++;
			}
			if (d)
			{
				result++;
			}
			bool startMeetsEnd = false;
			bool endMeetsEnd = false;
			bool startMeetsStart = false;
			bool endMeetsStart = false;
			System.Collections.Generic.IEnumerator<PathGeometry.Intersections.SegmentIntersection[]> enumerator = e.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					PathGeometry.Intersections.SegmentIntersection[] current = enumerator.Current;
					if (global::Utilities.Numerics.NumericExtensions.IsZero(current[0].Parameter, 1E-05))
					{
						if (global::Utilities.Numerics.NumericExtensions.IsZero(current[1].Parameter, 1E-05))
						{
							startMeetsStart = true;
						}
						if (global::Utilities.Numerics.NumericExtensions.IsOne(current[1].Parameter, 1E-05))
						{
							startMeetsEnd = true;
						}
					}
					if (global::Utilities.Numerics.NumericExtensions.IsOne(current[0].Parameter, 1E-05))
					{
						if (global::Utilities.Numerics.NumericExtensions.IsZero(current[1].Parameter, 1E-05))
						{
							endMeetsStart = true;
						}
						if (global::Utilities.Numerics.NumericExtensions.IsOne(current[1].Parameter, 1E-05))
						{
							endMeetsEnd = true;
						}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			if (startMeetsEnd)
			{
				result--;
			}
			if (endMeetsEnd)
			{
				result--;
			}
			if (startMeetsStart)
			{
				result--;
			}
			if (endMeetsStart)
			{
				result--;
			}
			return result;
		}

		/// <summary>
		/// Reduces the pairs to the two outermost and returns their parameters in ascending order:
		/// b and c on the first segment, d and e on the second. f and g tell whether that order
		/// matches the list order. At least two entries are needed, since a[1] is read.
		/// </summary>
		protected static void WA8K(System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]> a, out PathGeometry.Intersections.SegmentIntersection b, out PathGeometry.Intersections.SegmentIntersection c, out PathGeometry.Intersections.SegmentIntersection d, out PathGeometry.Intersections.SegmentIntersection e, out bool f, out bool g)
		{
			// Sorting uses whichever segment's parameters spread wider. Example: first-segment
			// values from 0.2 to 0.8 (0.6) against second-segment values from 0.1 to 0.3 (0.2)
			// sort by index 0, and a tie also picks index 0. Only the first and last pair are
			// kept.
			if (a.Count > 2)
			{
				int paramToSort = ((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)a).Max((PathGeometry.Intersections.SegmentIntersection[] x) => x[1].Parameter) - ((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)a).Min((PathGeometry.Intersections.SegmentIntersection[] x) => x[1].Parameter) > ((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)a).Max((PathGeometry.Intersections.SegmentIntersection[] x) => x[0].Parameter) - ((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)a).Min((PathGeometry.Intersections.SegmentIntersection[] x) => x[0].Parameter) ? 1 : 0;
				IOrderedEnumerable<PathGeometry.Intersections.SegmentIntersection[]> source = ((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)a).OrderBy((PathGeometry.Intersections.SegmentIntersection[] x) => x[paramToSort].Parameter);
				// Only the local reference changes, so the caller's list keeps all its entries.
				a = new System.Collections.Generic.List<PathGeometry.Intersections.SegmentIntersection[]>
				{
					((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)source).First(),
					((IEnumerable<PathGeometry.Intersections.SegmentIntersection[]>)source).Last()
				};
			}
			f = a[0][0].Parameter < a[1][0].Parameter;
			if (f)
			{
				b = a[0][0];
				c = a[1][0];
			}
			else
			{
				b = a[1][0];
				c = a[0][0];
			}
			g = a[0][1].Parameter < a[1][1].Parameter;
			if (g)
			{
				d = a[0][1];
				e = a[1][1];
				return;
			}
			d = a[1][1];
			e = a[0][1];
		}

		internal virtual global::Quaratia.Geometry.Vector2D iFNH(double a)
		{
			return global::Quaratia.Geometry.Vector2D.NaN;
		}

		internal virtual double Length()
		{
			return double.NaN;
		}

		protected virtual void AFN3()
		{
			MAJx = pA5n.NaN;
		}

		internal virtual global::Quaratia.Geometry.Vector2D BFNT(double a)
		{
			return global::Quaratia.Geometry.Vector2D.NaN;
		}

		public virtual pA5n IFNm()
		{
			return pA5n.NaN;
		}

		internal virtual global::Geometry.QuadrantSweep RFNw(global::Quaratia.Geometry.Vector2D a)
		{
			return null;
		}

		internal virtual void fFNB(global::Quaratia.Geometry.Vector2D a)
		{
			AFN3();
		}

		internal virtual void PFNY(global::Quaratia.Geometry.Vector2D a)
		{
			AFN3();
		}

		/// <summary>
		/// Because the base answers Bezier, a subclass that does not override this is cast to
		/// CAed.aAet in bA8S, RA8R and jA8C.
		/// </summary>
		public virtual PathDataType OFcH()
		{
			return PathDataType.Bezier;
		}

		/// <summary>
		/// Both sweeps come from the offsets of the two end points to a and differ only in the last
		/// constructor flag; b is ignored in the base.
		/// </summary>
		internal virtual void uFNt(global::Quaratia.Geometry.Vector2D a, double b, out global::Geometry.QuadrantSweep c, out global::Geometry.QuadrantSweep d)
		{
			global::Quaratia.Geometry.Vector2D startOffset = mAJg - a;
			global::Quaratia.Geometry.Vector2D endOffset = SAJr - a;
			c = new global::Geometry.QuadrantSweep(startOffset, endOffset, false, false);
			d = new global::Geometry.QuadrantSweep(startOffset, endOffset, false, true);
		}

		internal virtual global::Quaratia.Geometry.Vector2D hFNj(double a)
		{
			return global::Quaratia.Geometry.Vector2D.NaN;
		}

		/// <summary>
		/// Adds, for every loop in a, the Turns of two QuadrantSweep totals around the point at
		/// parameter b on pA8D into c and d. Only pA8D and segments tied to it through e can give
		/// the two totals different parts, via uFNt; every other segment adds the same RFNw value
		/// to both. f is the tolerance handed to cAZP when choosing where to start each loop.
		/// </summary>
		internal static void QA8a<aA8k, pA87>(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<pA87>> a, aA8k pA8D, double b, out int c, out int d, System.Collections.Generic.IEnumerable<PathGeometry.Intersections.SegmentIntersection[]> e = null, double f = 0.5) where aA8k : pA87 where pA87 : nA8X
		{
			global::Quaratia.Geometry.Vector2D startPoint = pA8D.hFNj(b);
			c = 0;
			d = 0;
			// Pairs of a segment's YAJV and the parameter on it that matches b on pA8D.
			System.Collections.Generic.List<ValueTypes.ValuePair<int, double>> injectionPoints = new System.Collections.Generic.List<ValueTypes.ValuePair<int, double>>();
			if (e != null)
			{
				System.Collections.Generic.IEnumerator<PathGeometry.Intersections.SegmentIntersection[]> enumerator = e.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						PathGeometry.Intersections.SegmentIntersection[] current = enumerator.Current;
						// Each record holds two ranges: entries 0 and 1 on one segment, 2 and 3 on
						// another. If entry 0 is on pA8D and b lies in [p0, p1] (inclusive within
						// 1E-05), the else branch maps b onto the other range. Otherwise the
						// mirrored test tries entries 2 and 3.
						if (current[0].Segment.YAJV != pA8D.YAJV || (!(current[0].Parameter < b) && !global::Utilities.Numerics.NumericExtensions.IsNear(current[0].Parameter, b, 1E-05)) || (!(current[1].Parameter > b) && !global::Utilities.Numerics.NumericExtensions.IsNear(current[1].Parameter, b, 1E-05)))
						{
							if (current[2].Segment.YAJV == pA8D.YAJV && (current[2].Parameter < b || global::Utilities.Numerics.NumericExtensions.IsNear(current[2].Parameter, b, 1E-05)) && (current[3].Parameter > b || global::Utilities.Numerics.NumericExtensions.IsNear(current[3].Parameter, b, 1E-05)))
							{
								double otherParameter = (eAZd.PAZt.eAZ5(current[0].Point - current[2].Point, current[1].Point - current[2].Point) ? (current[0].Parameter + (current[1].Parameter - current[0].Parameter) * (b - current[2].Parameter) / (current[3].Parameter - current[2].Parameter)) : (current[1].Parameter - (current[1].Parameter - current[0].Parameter) * (b - current[2].Parameter) / (current[3].Parameter - current[2].Parameter)));
								injectionPoints.Add(new ValueTypes.ValuePair<int, double>(current[0].Segment.YAJV, otherParameter));
							}
						}
						else
						{
							// Linear mapping whose direction follows eAZ5 on the point offsets.
							// Example: p0 0.2, p1 0.6 and b 0.3 give a fraction of 0.25. With p2
							// 0.5 and p3 0.9 the result is 0.6 when eAZ5 is true and 0.8 when
							// false.
							double otherParameter2 = (eAZd.PAZt.eAZ5(current[0].Point - current[2].Point, current[1].Point - current[2].Point) ? (current[2].Parameter + (current[3].Parameter - current[2].Parameter) * (b - current[0].Parameter) / (current[1].Parameter - current[0].Parameter)) : (current[3].Parameter - (current[3].Parameter - current[2].Parameter) * (b - current[0].Parameter) / (current[1].Parameter - current[0].Parameter)));
							injectionPoints.Add(new ValueTypes.ValuePair<int, double>(current[2].Segment.YAJV, otherParameter2));
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
			}
			System.Collections.Generic.IEnumerator<System.Collections.Generic.List<pA87>> enumerator2 = a.GetEnumerator();
			try
			{
				while (enumerator2.MoveNext())
				{
					System.Collections.Generic.List<pA87> current2 = enumerator2.Current;
					global::Geometry.QuadrantSweep firstTotal = null;
					global::Geometry.QuadrantSweep secondTotal = null;
					int count = current2.Count;
					int i;
					// Stops at the first segment whose start fails cAZP against the sample point;
					// a loop where every start passes contributes nothing.
					for (i = 0; i < count && eAZd.PAZt.cAZP(startPoint, current2[i].mAJg, f); i++)
					{
					}
					if (i == count)
					{
						continue;
					}
					int num = 0;
					// Visits each segment once in circular order from i; for i 2 and count 4 that
					// is 2, 3, 0, 1, and num ends as the last index visited.
					for (int j = 0; j < current2.Count; j++)
					{
						num = i + j;
						if (num >= count)
						{
							num -= count;
						}
						pA87 curve = current2[num];
						System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<int, double>> source = System.Linq.Enumerable.Where(injectionPoints, (ValueTypes.ValuePair<int, double> pair) => pair.First == curve.YAJV);
						if (curve.YAJV == pA8D.YAJV)
						{
							((nA8X)pA8D).uFNt(startPoint, b, out var result2, out var result3);
							if (firstTotal == null)
							{
								firstTotal = result2;
								secondTotal = result3;
							}
							else
							{
								firstTotal = firstTotal.Add(result2);
								secondTotal = secondTotal.Add(result3);
							}
						}
						else if (System.Linq.Enumerable.Any(source))
						{
							// Bezier segments get the parameter from eAeC using the sample point,
							// the first injected parameter and 0.5. Other segments use GetDistance
							// to the sample point and ignore the injected value.
							double parameter = (((nA8X)curve).OFcH() == Quaratia.Platform.Drawing.PathDataType.Bezier ? (curve as CAed.aAet).eAeC(startPoint, System.Linq.Enumerable.First(source).Second, 0.5) : (curve as global::PathGeometry.PathSegment).GetDistance(startPoint));
							((nA8X)curve).uFNt(startPoint, parameter, out var result, out var result4);
							if (firstTotal == null)
							{
								firstTotal = result;
								secondTotal = result4;
							}
							else
							{
								firstTotal = firstTotal.Add(result);
								secondTotal = secondTotal.Add(result4);
							}
						}
						else
						{
							global::Geometry.QuadrantSweep segmentValue = ((nA8X)curve).RFNw(startPoint);
							if (firstTotal == null)
							{
								firstTotal = segmentValue;
								secondTotal = segmentValue;
							}
							else
							{
								firstTotal = firstTotal.Add(segmentValue);
								secondTotal = secondTotal.Add(segmentValue);
							}
						}
					}
					// When the last segment visited does not end where the first starts, the sweep
					// of a hAJm.XAJd across that gap is added to both totals.
					if (System.Linq.Enumerable.Any(current2) && current2[num].SAJr != current2[i].mAJg)
					{
						global::Geometry.QuadrantSweep closingValue = new hAJm.XAJd(current2[num].SAJr, current2[i].mAJg).RFNw(startPoint);
						firstTotal = firstTotal.Add(closingValue);
						secondTotal = secondTotal.Add(closingValue);
					}
					// Repeats the operation on totals that fail IsWholeTurn before their Turns is read.
					if (!firstTotal.IsWholeTurn())
					{
						firstTotal = firstTotal.Add(firstTotal.Bridge(firstTotal));
					}
					if (!secondTotal.IsWholeTurn())
					{
						secondTotal = secondTotal.Add(secondTotal.Bridge(secondTotal));
					}
					c += firstTotal.Turns;
					d += secondTotal.Turns;
				}
			}
			finally
			{
				if (enumerator2 != null)
				{
					((System.IDisposable)enumerator2).Dispose();
				}
			}
		}

		/// <summary>
		/// Returns null for ellipse, Archimedes and unlisted types. A Bezier segment is returned
		/// itself rather than copied, so setting KA0n changes this segment. Lines and arcs produce
		/// new objects with -1 as the last argument.
		/// </summary>
		public CAed.aAet jA8C()
		{
			switch (OFcH())
			{
			case PathDataType.Line:
				return new CAed.aAet(mAJg, SAJr, -1)
				{
					KA0n = false
				};
			case PathDataType.Ellipse:
			case PathDataType.Archimedes:
				return null;
			case PathDataType.Bezier:
			{
				CAed.aAet bezier = (CAed.aAet)(object)this;
				bezier.KA0n = false;
				return bezier;
			}
			case PathDataType.Arc:
			{
				oAJZ.dAJX arc = (oAJZ.dAJX)(object)this;
				// The four control points come from the end points, both components of XA2x and
				// fA2c.
				global::Quaratia.Geometry.Vector2D[] array = AAfl.ShapePath.GetArcControlPoints(mAJg, SAJr, arc.XA2x.X, arc.XA2x.Y, arc.fA2c);
				return new CAed.aAet(array[0], array[1], array[2], array[3], -1)
				{
					KA0n = false
				};
			}
			}
			return null;
		}

		/// <summary>
		/// Bezier segments use aAet.sA0O. Other segments split at the middle point by list position
		/// and recurse on each piece. Example: five points give num 3, a split at a[2], a[0] and
		/// a[1] for the first piece and a[3] and a[4] for the second. The list is thus read as
		/// ordered along the segment, and b and c are not passed down.
		/// </summary>
		internal System.Collections.Generic.IEnumerable<nA8X> RA8R(System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> a, System.Collections.Generic.List<double> b = null, double c = 0.5)
		{
			if (OFcH() == Quaratia.Platform.Drawing.PathDataType.Bezier)
			{
				return (this as CAed.aAet).sA0O(a, b, c);
			}
			global::PathGeometry.PathSegment cAJU = (global::PathGeometry.PathSegment)this;
			int count = a.Count;
			if (count == 1)
			{
				return cAJU.SplitAt(a.First());
			}
			if (count == 0)
			{
				return new nA8X[1] { this };
			}
			int num = (int)Math.Ceiling((float)count / 2f);
			System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> firstPoints = a.GetRange(0, num - 1);
			System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> secondPoints = a.GetRange(num, count - num);
			global::Quaratia.Geometry.Vector2D splitPoint = a[num - 1];
			global::PathGeometry.PathSegment[] array = cAJU.SplitAt(splitPoint).ToArray();
			System.Collections.Generic.IEnumerable<nA8X> first = array[0].RA8R(firstPoints);
			System.Collections.Generic.IEnumerable<nA8X> second = array[1].RA8R(secondPoints);
			// Union also drops any piece equal to one already yielded.
			return first.Union(second);
		}

		/// <summary>
		/// Sets both directions at once, so after x.Link(y) x.tA82() is y and y.lA84() is x; former
		/// neighbours keep their own links.
		/// </summary>
		public void Link(nA8X other)
		{
			SetNext(other);
			other.SetPrevious(this);
		}

		public bool UA86(nA8X a)
		{
			if (tA82() == a)
			{
				return true;
			}
			return lA84() == a;
		}

		/// <summary>
		/// Each segment is moved by b through CFNi into new lists; the cast back to HA85 throws if
		/// CFNi returns another type.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<HA85>> IA8P<HA85>(System.Collections.Generic.IEnumerable<System.Collections.Generic.List<HA85>> a, global::Quaratia.Geometry.Vector2D b) where HA85 : nA8X
		{
			return a.Select((System.Collections.Generic.List<HA85> loop) => loop.Select((HA85 segment) => (HA85)segment.CFNi((global::Quaratia.Geometry.Vector2D point) => point + b)).ToList()).ToList();
		}

		protected nA8X()
		{
			dLvA.DLvO.MTTr();
			MAJx = pA5n.NaN;
		}

		/// <summary>
		/// True while the shared static field holds no instance; GHN9 returns that field unchanged.
		/// </summary>
		internal static bool nHNs()
		{
			return sentinel == null;
		}

		internal static nA8X GHN9()
		{
			return sentinel;
		}
	}
}
