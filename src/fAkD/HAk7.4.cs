/*
 * Builds and adjusts pairs of crossing records between path segments, finds nesting and
 * orientation for sets of closed contours, and feeds contours through the generic Outline step.
 * gA7q turns each intersection pair into two HAk7 records linked through eADa. SA7s drops
 * end-to-end touches before that. PA7A re-anchors records that sit at a segment end, using GA7M to
 * move a record onto the following curve. HA7H relies on eA7j, which reorders the contours in
 * place and returns a parent index for each, so the two must be read together. zA73, JA7E, hA7w
 * and Outline all route through qAk2 with NaN and Outline<T>.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using eVaz;

namespace fAkD
{
	public partial class HAk7
	{
		/// <summary>
		/// Re-anchors the records in b that lie at either end of their segment. A record whose
		/// parameter is near 0 takes its previous curve from a matching entry of a, or from c when
		/// a has none. A record whose parameter is near 1 is moved onto TADP.tA82() through GA7M.
		/// Records made redundant are collected and removed only after each pass, because removing
		/// from a or b inside the foreach over b would invalidate the enumerator.
		/// </summary>
		private static void PA7A(List<HAk7> a, List<HAk7> b, List<HAk7> c)
		{
			List<HAk7> list = new List<HAk7>();
			List<HAk7> list2 = new List<HAk7>();
			foreach (HAk7 v in b)
			{
				HAk7.bqt t = new HAk7.bqt();
				t.cross1 = v;
				// A parameter within 1E-05 of 0 counts as the start, and so does a point equal to
				// the segment start with a parameter under 0.1.
				if (global::Utilities.Numerics.NumericExtensions.IsZero(v.PADR, 1E-05) || v.GADJ == v.TADP.mAJg && v.PADR < 0.1)
				{
					HAk7.bqu u = new HAk7.bqu();
					u.ney = t;
					v.PAD2 = true;
					v.eADa.wADp = true;
					IEnumerable<HAk7> source = mVap.CVkx<HAk7>(a, u.ney.nev);
					if (mVap.yV7Q<HAk7>(source))
					{
						HAk7 f = mVap.First<HAk7>(source);
						u.prevCurve = f.HAD4;
						list.Add(f);
					}
					else
					{
						HAk7 f = mVap.First<HAk7>(c, u.ney.nex);
						u.prevCurve = f.HAD4;
					}
					// Both the record and its partner store the same previous curve, so the two
					// halves of a crossing stay consistent.
					v.HAD4 = u.prevCurve;
					v.eADa.vAD8 = u.prevCurve;
					List<HAk7> list3 = mVap.lVD1<HAk7>(mVap.CVkx<HAk7>(b, u.nez));
					// The group found through u.nez is dropped, together with its partner records
					// mapped via nfc, only when neither v nor its partner belongs to it. Otherwise
					// v would remove itself.
					if (!list3.Contains(v) && !list3.Contains(v.eADa))
					{
						list2.AddRange(list3);
						list2.AddRange(mVap.Select(list3, HAk7.bqw.nfc ?? (HAk7.bqw.nfc = HAk7.bqw.nfb.ngh)));
					}
				}
			}
			foreach (HAk7 v2 in mVap.CVkx<HAk7>(list, a.Contains))
			{
				a.Remove(v2);
			}
			foreach (HAk7 v3 in mVap.CVkx<HAk7>(list2, b.Contains))
			{
				b.Remove(v3);
			}
			list = new List<HAk7>();
			foreach (HAk7 v in b)
			{
				// This mirrors the start test at the far end: a parameter within 1E-05 of 1, or a
				// point at SAJr with a parameter above 0.9.
				if (global::Utilities.Numerics.NumericExtensions.IsOne(v.PADR, 1E-05) || v.GADJ == v.TADP.SAJr && v.PADR > 0.9)
				{
					HAk7.bqv v4 = new HAk7.bqv();
					v4.nextCurve = v.TADP.tA82();
					v.GA7M(v4.nextCurve);
					list.AddRange(mVap.lVD1<HAk7>(mVap.CVkx<HAk7>(a, v4.nfa)));
				}
			}
			foreach (HAk7 v5 in mVap.CVkx<HAk7>(list, a.Contains))
			{
				a.Remove(v5);
			}
		}

		/// <summary>
		/// Moves this record from the end of TADP to the start of a. The old TADP is saved into
		/// HAD4 before TADP is overwritten, and the partner's view is updated to match. Both
		/// parameters become 0, and both records are flagged through PAD2 and wADp.
		/// </summary>
		private void GA7M(iA8Z.nA8X a)
		{
			HAD4 = TADP;
			eADa.vAD8 = TADP;
			TADP = a;
			eADa.lAD5 = a;
			eADa.tAD6 = 0.0;
			PADR = 0.0;
			PAD2 = true;
			eADa.wADp = true;
		}

		/// <summary>
		/// Each intersection array needs at least two entries. Index 0 and index 1 give the two
		/// segments that meet at array[0].Point. Two mirror records are made: each keeps its own
		/// segment and parameter in TADP/PADR and the other side's in lAD5/tAD6. They are
		/// cross-linked through eADa and appended to b in h, i order.
		/// </summary>
		private static void gA7q(List<PathGeometry.Intersections.SegmentIntersection[]> a, List<HAk7> b)
		{
			foreach (PathGeometry.Intersections.SegmentIntersection[] array in a)
			{
				HAk7 h = new HAk7();
				HAk7 i = new HAk7();
				h.GADJ = array[0].Point;
				h.TADP = array[0].Segment;
				h.lAD5 = array[1].Segment;
				h.PADR = array[0].Parameter;
				h.tAD6 = array[1].Parameter;
				h.jADK = true;
				h.PAD2 = false;
				h.wADp = false;
				i.GADJ = array[0].Point;
				i.TADP = array[1].Segment;
				i.lAD5 = array[0].Segment;
				i.PADR = array[1].Parameter;
				i.tAD6 = array[0].Parameter;
				i.jADK = true;
				i.PAD2 = false;
				i.wADp = false;
				h.eADa = i;
				i.eADa = h;
				// Only the first record of the pair gets wADl, and only the second has PAkC
				// called, so the two halves are not symmetric.
				h.wADl = true;
				i.PAkC();
				b.Add(h);
				b.Add(i);
			}
		}

		/// <summary>
		/// Returns index pairs (segment of a, segment of b) that may cross. The list from
		/// FindCrossingPairs is extended with pairs whose out-list keys agree within 1E-05, for
		/// example (2.0, 3) and (2.000004, 7) add (3, 7) unless it is already present. Every pair
		/// is then kept only if gA5P holds between the IFNm rectangles. a and b must really be dA7F
		/// arrays, or the casts throw InvalidCastException.
		/// </summary>
		internal static IEnumerable<ValueTypes.ValuePair<int, int>> TA7L<dA7F>(object a, object b) where dA7F : iA8Z.nA8X
		{
			List<ValueTypes.ValuePair<double, int>> list;
			List<UMq8.Polygon<dA7F>.SweepEvent> list2 = UMq8.Polygon<dA7F>.CreateSweepEvents(a, false, out list);
			List<ValueTypes.ValuePair<double, int>> list3;
			List<UMq8.Polygon<dA7F>.SweepEvent> list4 = UMq8.Polygon<dA7F>.CreateSweepEvents(b, true, out list3);
			List<ValueTypes.ValuePair<int, int>> list5 = UMq8.Polygon<dA7F>.FindCrossingPairs(list2, list4);
			foreach (ValueTypes.ValuePair<double, int> v in list)
			{
				foreach (ValueTypes.ValuePair<double, int> v2 in list3)
				{
					HAk7.bqx<dA7F> v3 = new HAk7.bqx<dA7F>();
					v3.vertical3 = v;
					v3.vertical4 = v2;
					if (global::Utilities.Numerics.NumericExtensions.IsNear(v.First, v2.First, 1E-05) && !mVap.AV7e<ValueTypes.ValuePair<int, int>>(list5, v3.nhm))
					{
						list5.Add(new ValueTypes.ValuePair<int, int>(v.Second, v2.Second));
					}
				}
			}
			List<ValueTypes.ValuePair<int, int>> list6 = new List<ValueTypes.ValuePair<int, int>>();
			foreach (ValueTypes.ValuePair<int, int> v in list5)
			{
				global::Geometry.Rect pa5n = ((dA7F[])a)[v.First].IFNm();
				global::Geometry.Rect pa5n2 = ((dA7F[])b)[v.Second].IFNm();
				if (pa5n.gA5P(pa5n2))
				{
					list6.Add(v);
				}
			}
			return list6;
		}

		/// <summary>
		/// Removes from a the intersections where both segments are within 0.1 of an end and the
		/// chosen end points pass cAZP with tolerance b. Such a pair is removed when the ^ products
		/// at the hit and at the segment ends have matching signs, or when both are nearly zero. It
		/// returns true if anything was removed.
		/// </summary>
		internal static bool SA7s(List<PathGeometry.Intersections.SegmentIntersection[]> a, double b)
		{
			List<PathGeometry.Intersections.SegmentIntersection[]> source = new List<PathGeometry.Intersections.SegmentIntersection[]>();
			bool result = false;
			foreach (PathGeometry.Intersections.SegmentIntersection[] array in a)
			{
				bool flag = array[0].Parameter < 0.1;
				bool flag2 = array[0].Parameter > 0.9;
				bool flag3 = array[1].Parameter < 0.1;
				bool flag4 = array[1].Parameter > 0.9;
				// A parameter under 0.1 selects the start point mAJg. Any other value selects the
				// end SAJr, for example 0.05 gives mAJg and 0.95 gives SAJr.
				global::Quaratia.Geometry.Vector2D point0 = flag ? array[0].Segment.mAJg : array[0].Segment.SAJr;
				global::Quaratia.Geometry.Vector2D point1 = flag3 ? array[1].Segment.mAJg : array[1].Segment.SAJr;
				if (eAZd.PAZt.cAZP(point0, point1, b) && (flag || flag2) && (flag3 || flag4))
				{
					global::Quaratia.Geometry.Vector2D tangent0 = array[0].Segment.BFNT(array[0].Parameter);
					global::Quaratia.Geometry.Vector2D endTangent0 = flag ? array[0].Segment.BFNT(0.0) : array[0].Segment.BFNT(1.0);
					global::Quaratia.Geometry.Vector2D tangent1 = array[1].Segment.BFNT(array[1].Parameter);
					global::Quaratia.Geometry.Vector2D endTangent1 = flag3 ? array[1].Segment.BFNT(0.0) : array[1].Segment.BFNT(1.0);
					double num = tangent0 ^ tangent1;
					double num2 = endTangent0 ^ endTangent1;
					// This is true when the two products agree in sign: num >= 0 with num2 > 0, or
					// num < 0 with num2 <= 0.
					if ((num >= 0.0) ^ (num2 <= 0.0))
					{
						source.Add(array);
						result = true;
					}
					else
					{
						// The squared product is divided by both squared tangent lengths, which
						// makes the test independent of scale. A zero-length tangent gives NaN
						// here, which fails the 0.001 test, so the pair is kept.
						double x = num * num / (tangent0.LengthSquared() * tangent1.LengthSquared());
						double x2 = num2 * num2 / (endTangent0.LengthSquared() * endTangent1.LengthSquared());
						if (x < 0.001 && x2 < 0.001)
						{
							source.Add(array);
							result = true;
						}
					}
				}
			}
			foreach (PathGeometry.Intersections.SegmentIntersection[] item in source)
			{
				a.Remove(item);
			}
			return result;
		}

		internal static void yA79(IEnumerable<HAk7> a)
		{
			foreach (HAk7 v in a)
			{
				foreach (ExitDirection exitDirection in v.zADD.Keys)
				{
				}
			}
		}

		/// <summary>
		/// With fewer than two contours the input is returned untouched. Otherwise the result
		/// follows eA7j's reordering, not the input order. A contour whose first-segment winding
		/// test reports -1 is marked as one orientation, and everything else as the other.
		/// </summary>
		internal static List<List<kA7T>> HA7H<kA7T>(List<List<kA7T>> a) where kA7T : iA8Z.nA8X
		{
			if (a.Count < 2)
			{
				return a;
			}
			List<global::Geometry.Rect> list;
			int[] array = HAk7.eA7j<kA7T>(ref a, out list);
			bool[] array2 = new bool[a.Count];
			for (int i = 0; i < array2.Length; i++)
			{
				List<kA7T> con1 = a[i];
				List<List<kA7T>> list2 = new List<List<kA7T>>();
				list2.Add(con1);
				int num;
				int num2;
				new UMq8.Polygon<kA7T>(list2, 0.5).PredictWindingNumbers(con1[0], 0.5, out num, out num2);
				if (Math.Min(num, num2) == -1)
				{
					array2[i] = true;
				}
				else if (Math.Max(num, num2) == 1)
				{
					array2[i] = false;
				}
			}
			List<List<kA7T>> list3 = new List<List<kA7T>>();
			bool[] array3 = new bool[a.Count];
			for (int i = 0; i < array.Length; i++)
			{
				array3[i] = false;
				int num3 = array[i];
				if (num3 != i)
				{
					// A contour is reversed when it has the same orientation as its parent, with
					// the parent's own flip XORed in, so nested levels alternate. This works in
					// one forward pass only because eA7j never gives a parent index above i.
					array3[i] = (array2[i] == array2[num3] ^ array3[num3]);
				}
				list3.Add(array3[i] ? global::PathGeometry.PathSegment.ReverseAll<kA7T>(a[i]) : a[i]);
			}
			return list3;
		}

		/// <summary>
		/// Each contour gets a score from pairwise WA52 tests on bounding rectangles. The contours
		/// are sorted through nhs, and a and b are rebuilt from the same sorted tuples so that
		/// contour i and rectangle i stay aligned. array4 holds the winding number from all
		/// contours minus that of the contour alone, which is the other contours' contribution. The
		/// parent of i is the nearest earlier j whose rectangle passes WA52 against b[i] and whose
		/// array4 differs, or i itself.
		/// </summary>
		public static int[] eA7j<hA7b>(ref List<List<hA7b>> a, out List<global::Geometry.Rect> b) where hA7b : iA8Z.nA8X
		{
			List<global::Geometry.Rect> list = mVap.lVD1<global::Geometry.Rect>(mVap.Select<List<hA7b>, global::Geometry.Rect>(a, new LVaf.gVah<List<hA7b>, global::Geometry.Rect>(jADN<hA7b>)));
			int[] array = new int[list.Count];
			for (int i = 1; i < list.Count; i++)
			{
				for (int j = 0; j < i; j++)
				{
					global::Geometry.Rect pa5n = list[i];
					if (pa5n.WA52(list[j]))
					{
						array[i]--;
						array[j]++;
					}
					else
					{
						pa5n = list[j];
						if (pa5n.WA52(list[i]))
						{
							array[i]++;
							array[j]--;
						}
					}
				}
			}
			List<Tuple<List<hA7b>, global::Geometry.Rect, int>> list2 = new List<Tuple<List<hA7b>, global::Geometry.Rect, int>>();
			for (int i = 0; i < list.Count; i++)
			{
				list2.Add(new Tuple<List<hA7b>, global::Geometry.Rect, int>(a[i], list[i], array[i]));
			}
			IEnumerable<Tuple<List<hA7b>, global::Geometry.Rect, int>> enumerable = mVap.lVD1<Tuple<List<hA7b>, global::Geometry.Rect, int>>(mVap.vV7r<Tuple<List<hA7b>, global::Geometry.Rect, int>, int>(list2, HAk7.bqy<hA7b>.nho ?? (HAk7.bqy<hA7b>.nho = HAk7.bqy<hA7b>.nhn.nhs)));
			b = mVap.lVD1<global::Geometry.Rect>(mVap.Select<Tuple<List<hA7b>, global::Geometry.Rect, int>, global::Geometry.Rect>(enumerable, HAk7.bqy<hA7b>.nhp ?? (HAk7.bqy<hA7b>.nhp = HAk7.bqy<hA7b>.nhn.nht)));
			a = mVap.lVD1<List<hA7b>>(mVap.Select<Tuple<List<hA7b>, global::Geometry.Rect, int>, List<hA7b>>(enumerable, HAk7.bqy<hA7b>.nhq ?? (HAk7.bqy<hA7b>.nhq = HAk7.bqy<hA7b>.nhn.nhu)));
			QMVN.oMVg.UMIg<hA7b>(ref a);
			UMq8.Polygon<hA7b> wMq = new UMq8.Polygon<hA7b>(a, 0.5);
			int[] array4 = new int[a.Count];
			for (int i = 0; i < a.Count; i++)
			{
				List<hA7b> con1 = a[i];
				List<List<hA7b>> list3 = new List<List<hA7b>>();
				list3.Add(con1);
				UMq8.Polygon<hA7b> wMq2 = new UMq8.Polygon<hA7b>(list3, 0.5);
				IEnumerable<hA7b> enumerable2 = mVap.CVkx<hA7b>(con1, HAk7.bqy<hA7b>.nhr ?? (HAk7.bqy<hA7b>.nhr = HAk7.bqy<hA7b>.nhn.nhv));
				// The winding sample is taken at the first segment passing nhv, or at the first
				// segment when none passes.
				hA7b ha7b = mVap.yV7Q<hA7b>(enumerable2) ? mVap.First<hA7b>(enumerable2) : mVap.First<hA7b>(con1);
				int num5;
				int num6;
				wMq.PredictWindingNumbers(ha7b, 0.5, out num5, out num6);
				int num7;
				int num8;
				wMq2.PredictWindingNumbers(ha7b, 0.5, out num7, out num8);
				array4[i] = num5 - num7;
			}
			int[] array5 = new int[a.Count];
			for (int i = 0; i < array5.Length; i++)
			{
				array5[i] = i;
				for (int num9 = i - 1; num9 >= 0; num9--)
				{
					global::Geometry.Rect pa5n2 = b[num9];
					if (pa5n2.WA52(b[i]) && array4[i] != array4[num9])
					{
						array5[i] = num9;
						break;
					}
				}
			}
			return array5;
		}

		/// <summary>
		/// Only the first segment's start point is tested, so a contour that partly crosses b is
		/// judged by that single point.
		/// </summary>
		private static VectorShapeRelation jA7i<lA7B>(IEnumerable<lA7B> a, List<List<lA7B>> b) where lA7B : iA8Z.nA8X
		{
			if (!global::Geometry.QuadrantSweep.ContainsPoint<lA7B>(mVap.First<lA7B>(a).mAJg, b))
			{
				return VectorShapeRelation.None;
			}
			return VectorShapeRelation.ThisIsInside;
		}

		/// <summary>
		/// Marks direction a as used here and returns the neighbour in that direction. Unless b is
		/// set, it also marks the neighbour's CACg[a] direction as used, provided the neighbour has
		/// it.
		/// </summary>
		internal HAk7 mA7Y(ExitDirection a, bool b)
		{
			tADk[a] = true;
			HAk7 ha = zADD[a];
			if (!b && mVap.IVRU<ExitDirection>(ha.zADD.Keys, CACg[a]))
			{
				ha.tADk[CACg[a]] = true;
			}
			return ha;
		}

		/// <summary>
		/// An input with nothing in it is returned as is. NaN is passed to qAk2, and an empty
		/// outline falls back to the original contours.
		/// </summary>
		public static List<List<BA7G>> zA73<BA7G>(List<List<BA7G>> a, bool b) where BA7G : CAed.aAet
		{
			if (!mVap.yV7Q<List<BA7G>>(a))
			{
				return a;
			}
			List<List<BA7G>> list = HAk7.Outline<BA7G>(HAk7.qAk2<BA7G>(a, (0.0 / 0.0)), b);
			if (!mVap.yV7Q<List<BA7G>>(list))
			{
				return a;
			}
			return list;
		}

		public static List<List<global::PathGeometry.PathSegment>> JA7E(List<List<global::PathGeometry.PathSegment>> a)
		{
			if (!mVap.yV7Q<List<global::PathGeometry.PathSegment>>(a))
			{
				return a;
			}
			List<List<global::PathGeometry.PathSegment>> list = HAk7.Outline<global::PathGeometry.PathSegment>(HAk7.qAk2<global::PathGeometry.PathSegment>(a, (0.0 / 0.0)), false);
			if (!mVap.yV7Q<List<global::PathGeometry.PathSegment>>(list))
			{
				return a;
			}
			return list;
		}

		/// <summary>
		/// The contours produced by Outline are then projected into PathAdjuster lists through nfd.
		/// </summary>
		public static List<List<zAia.PathAdjuster>> hA7w(List<List<CAed.aAet>> a)
		{
			List<List<CAed.aAet>> source = HAk7.Outline(a);
			return mVap.lVD1<List<zAia.PathAdjuster>>(mVap.Select<List<CAed.aAet>, List<zAia.PathAdjuster>>(source, HAk7.bqw.nfd ?? (HAk7.bqw.nfd = HAk7.bqw.nfb.ngi)));
		}

		public static List<List<CAed.aAet>> Outline(List<List<CAed.aAet>> shape)
		{
			List<List<CAed.aAet>> list = new List<List<CAed.aAet>>();
			List<List<CAed.aAet>> list2 = new List<List<CAed.aAet>>();
			foreach (List<CAed.aAet> list3 in shape)
			{
				// Contours for which SMVs is true skip processing and are appended after the
				// computed outlines.
				if (QMVN.oMVg.SMVs<CAed.aAet>(list3))
				{
					list.Add(list3);
				}
				else
				{
					list2.Add(list3);
				}
			}
			foreach (List<CAed.aAet> list4 in list2)
			{
				IEnumerable<CAed.aAet> enumerable = mVap.CVkx<CAed.aAet>(list4, HAk7.bqw.nfe ?? (HAk7.bqw.nfe = HAk7.bqw.nfb.ngj));
				foreach (CAed.aAet aAet in enumerable)
				{
					// For segments picked by nfe, the current endpoints are saved into WA0E and
					// yA0G, and the segment is flagged before conversion.
					aAet.UA0e = true;
					aAet.WA0E = aAet.mAJg;
					aAet.yA0G = aAet.SAJr;
					aAet.vAJI = true;
				}
			}
			List<List<nA0X.BA0W>> list5 = HAk7.xA7e(list2);
			QMVN.oMVg.UMIg<nA0X.BA0W>(ref list5);
			QMVN.oMVg.EMII<nA0X.BA0W>(list5);
			List<List<CAed.aAet>> list6 = HAk7.Outline<CAed.aAet>(HAk7.qAk2<nA0X.BA0W>(list5, (0.0 / 0.0)), true);
			list6.AddRange(list);
			return list6;
		}
	}
}
