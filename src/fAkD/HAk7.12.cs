/*
 * Nested helper types for HAk7: a comparer that orders YqN3 items, small classes that capture a
 * curve, node, index pair or cross count so that one instance method can serve as a predicate, and
 * three holders (bqn<T>, bqs<T>, bqw). Each holder keeps one shared instance, created in its
 * static constructor, beside static delegate fields. In bqw, ngp, ngr, ngy and nhf build their
 * delegate on first call, store it in nfk, nfm, nft or nga, and reuse it on later calls. Most
 * predicates read HAk7 node fields: TADP, compared by reference with a curve; PADR, tested against
 * tolerances near 0 and 1; jADK, PAD2, wADl; and the tADk map from ExitDirection to bool.
 */
using System;
using System.Collections.Generic;
using LVaf;
using eVaz;
using Quaratia.Platform.Drawing;
using PathGeometry.Intersections;
using iA8Z;
using Utilities.Numerics;
using CAed;
using nA0X;
using zAia;
using MV8j;

namespace fAkD
{
	public partial class HAk7
    {
        private partial class YqN3
		{
			/// <summary>
			/// Orders YqN3 items by vqNt, with WA52 acting as a "comes before" test. It returns 0
			/// when a.vqNt == b.vqNt, and also when WA52 holds in neither direction, so values that
			/// WA52 cannot separate are treated as tied.
			/// </summary>
			public class uqVT : IComparer<YqN3>
			{
				public int Compare(YqN3 a, YqN3 b)
				{
					if (a.vqNt == b.vqNt)
					{
						return 0;
					}
					if (a.vqNt.WA52(b.vqNt))
					{
						return -1;
					}
					if (b.vqNt.WA52(a.vqNt))
					{
						return 1;
					}
					return 0;
				}
			}

			internal void Print(string preface)
			{
				foreach (aAet segment in pqNE)
				{
				}
				foreach (List<aAet> loop in XqNw)
				{
					foreach (aAet loopSegment in loop)
					{
					}
				}
			}
		}

		/// <summary>
		/// Holds closenessThreshold so that ndf can pass it to yFNE for each curve it is given. nde
		/// is a delegate slot kept next to it.
		/// </summary>
		private sealed class bqj<T> where T : nA8X
		{
			public double closenessThreshold;

			public gVah<T, bool> nde;

			internal bool ndf(T curve)
			{
				return curve.yFNE(closenessThreshold);
			}
		}

		private sealed class bqk<T> where T : nA8X
		{
			public T curve;

			public nA8X nextCurve;

			internal bool ndg(HAk7 node)
			{
				// The casts to object force reference equality. A node matches only when its TADP
				// is this exact curve instance; an equal but separate curve does not match.
				return (object)node.TADP == (object)curve;
			}

			internal bool ndh(HAk7 node)
			{
				return (object)node.TADP == (object)nextCurve;
			}
		}

		private sealed class bql<T> where T : nA8X
		{
			public List<HAk7> component1;

			/// <summary>
			/// Keeps the entries whose key node is in component1. List.Contains scans linearly and
			/// uses default equality, so each call costs time proportional to the size of
			/// component1.
			/// </summary>
			internal bool ndi(KeyValuePair<HAk7, List<HAk7>> x)
			{
				return component1.Contains(x.Key);
			}
		}

		private sealed class bqm<T> where T : nA8X
		{
			public HAk7 node2;

			public KeyValuePair<HAk7, List<HAk7>> link;

			internal bool ndj(ExitDirection x)
			{
				// True when node2's neighbour in direction x is the same object as the link's key
				// node.
				return (object)node2.zADD[x] == (object)link.Key;
			}
		}

		[Serializable]
		private sealed class bqn<T> where T : nA8X
		{
			/// <summary>
			/// bqn&lt;T&gt; is generic, so each closed type T gets its own ndk instance and its own
			/// set of static delegate fields.
			/// </summary>
			public static readonly bqn<T> ndk;

			public static gVah<T, int> ndl;

			public static Predicate<List<T>> ndm;

			public static gVah<HAk7, bool> ndn;

			public static gVah<HAk7, bool> ndo;

			public static gVah<HAk7, bool> ndp;

			public static gVah<HAk7, double> ndq;

			public static gVah<HAk7, bool> ndr;

			public static gVah<HAk7, bool> nds;

			public static Predicate<HAk7> ndt;

			public static gVah<KeyValuePair<HAk7, List<HAk7>>, int> ndu;

			public static gVah<KeyValuePair<HAk7, List<HAk7>>, bool> ndv;

			public static gVah<KeyValuePair<HAk7, List<HAk7>>, bool> ndw;

			internal int ndx(T x)
			{
				return ((nA8X)x).YAJV;
			}

			static bqn()
			{
				ndk = new bqn<T>();
			}

			internal bool ndy(List<T> x)
			{
				return !eVaz.mVap.yV7Q(x);
			}

			/// <summary>
			/// Only a PADR outside [-0.00001, 1.00001] lets jADK decide the result. For example,
			/// PADR 1.00002 returns jADK, while PADR 1.000005 returns false, so tiny rounding
			/// overshoots count as inside the range.
			/// </summary>
			internal bool ndz(HAk7 node)
			{
				if (node.PADR > 1.00001)
				{
					return node.jADK;
				}
				if (node.PADR < -0.00001)
				{
					return node.jADK;
				}
				return false;
			}

			internal bool nea(HAk7 x)
			{
				return x.PAD2;
			}

			internal bool neb(HAk7 x)
			{
				return !x.PAD2;
			}

			internal double nec(HAk7 x)
			{
				return x.PADR;
			}

			internal bool ned(HAk7 x)
			{
				return x.PAD2;
			}

			internal bool nee(HAk7 up)
			{
				return up.wADl;
			}

			internal bool nef(HAk7 x)
			{
				return x.wADl;
			}

			internal int neg(KeyValuePair<HAk7, List<HAk7>> x)
			{
				return x.Value.Count;
			}

			/// <summary>
			/// neh accepts more than two linked nodes and nei accepts fewer than two. An entry with
			/// exactly two nodes passes neither test.
			/// </summary>
			internal bool neh(KeyValuePair<HAk7, List<HAk7>> x)
			{
				return x.Value.Count > 2;
			}

			internal bool nei(KeyValuePair<HAk7, List<HAk7>> x)
			{
				return x.Value.Count < 2;
			}
		}

		private sealed class bqo
		{
			public int minCross;

			public int maxCross;

			/// <summary>
			/// Compares the YAJV of element 0 with minCross and of element 2 with maxCross; element
			/// 1 is never read. An array shorter than three entries throws IndexOutOfRangeException
			/// unless the first test has already returned false.
			/// </summary>
			internal bool nej(SegmentIntersection[] overlap)
			{
				if (overlap[0].Segment.YAJV != minCross)
				{
					return false;
				}
				return overlap[2].Segment.YAJV == maxCross;
			}
		}

		private sealed class bqp
		{
			public ValueTypes.ValuePair<HAk7, HAk7> pair1;

			internal bool nek(List<HAk7> x)
			{
				return x.Contains(pair1.First);
			}

			internal bool nel(List<HAk7> x)
			{
				return x.Contains(pair1.Second);
			}
		}

		/// <summary>
		/// Holds the segment array that bqr reads through its nem reference.
		/// </summary>
		private sealed class bqq<T> where T : nA8X
		{
			public T[] segmentArray;
		}

		private sealed class bqr<T> where T : nA8X
		{
			public ValueTypes.ValuePair<int, int> pair1;

			public bqq<T> nem;

			/// <summary>
			/// Matches by reference. For example, with pair1 = (3, 5), x[0].Segment must be
			/// segmentArray[3] and x[2].Segment must be segmentArray[5]. An index beyond the array
			/// throws.
			/// </summary>
			internal bool nen(SegmentIntersection[] x)
			{
				if ((object)x[0].Segment != (object)nem.segmentArray[pair1.First])
				{
					return false;
				}
				return (object)x[2].Segment == (object)nem.segmentArray[pair1.Second];
			}
		}

		[Serializable]
		private sealed class bqs<T> where T : nA8X
		{
			public static readonly bqs<T> neo;

			public static gVah<SegmentIntersection[], bool> nep;

			public static gVah<SegmentIntersection[], bool> neq;

			public static gVah<HAk7, double> ner;

			static bqs()
			{
				neo = new bqs<T>();
			}

			/// <summary>
			/// nes and net have the same body: each returns the negation of CA71 for the same
			/// array.
			/// </summary>
			internal bool nes(SegmentIntersection[] x)
			{
				return !CA71(x);
			}

			internal bool net(SegmentIntersection[] x)
			{
				return !CA71(x);
			}

			internal double neu(HAk7 node)
			{
				return node.GADJ.X;
			}
		}

		private sealed class bqt
		{
			public HAk7 cross1;

			/// <summary>
			/// nev matches any node lying on the same curve object as cross1. nex adds the
			/// requirement that PAD2 is set.
			/// </summary>
			internal bool nev(HAk7 x)
			{
				return (object)x.TADP == (object)cross1.TADP;
			}

			internal bool nex(HAk7 x)
			{
				if (x.PAD2)
				{
					return (object)x.TADP == (object)cross1.TADP;
				}
				return false;
			}
		}

		private sealed class bqu
		{
			public nA8X prevCurve;

			public bqt ney;

			/// <summary>
			/// Rejects nodes that are not on prevCurve. A PADR within 0.00001 of one, per IsOne,
			/// goes straight to the final test. A PADR above 0.9 goes there only when GADJ equals
			/// the curve's SAJr, and 0.9 or below returns false. For example, PADR 0.95 with GADJ
			/// equal to SAJr reaches the check that lAD5 is the same object as cross1's lAD5.
			/// </summary>
			internal bool nez(HAk7 x)
			{
				if ((object)x.TADP != (object)prevCurve)
				{
					return false;
				}
				if (!NumericExtensions.IsOne(x.PADR, 0.00001))
				{
					if (x.PADR > 0.9)
					{
						if (x.GADJ != x.TADP.SAJr)
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				return (object)x.lAD5 == (object)ney.cross1.lAD5;
			}
		}

		private sealed class bqv
		{
			public nA8X nextCurve;

			internal bool nfa(HAk7 x)
			{
				return (object)x.TADP == (object)nextCurve;
			}
		}

		[Serializable]
		private sealed partial class bqw
		{
			/// <summary>
			/// nfb is made once in the static constructor. Several delegate fields start null and
			/// are filled on first use by the methods below.
			/// </summary>
			public static readonly bqw nfb;

			public static gVah<HAk7, HAk7> nfc;

			public static gVah<List<aAet>, List<PathAdjuster>> nfd;

			public static gVah<aAet, bool> nfe;

			public static gVah<HAk7, bool> nff;

			public static gVah<HAk7, bool> nfg;

			public static gVah<aAet, bool> nfh;

			public static gVah<aAet, BA0W> nfi;

			public static gVah<ValueTypes.ValuePair<HAk7, BA0W>, BA0W> nfj;

			public static gVah<bool, bool> nfk;

			public static gVah<HAk7, bool> nfl;

			public static gVah<bool, bool> nfm;

			public static gVah<HAk7, bool> nfn;

			public static gVah<HAk7, bool> nfo;

			public static gVah<HAk7, bool> nfp;

			public static gVah<HAk7, bool> nfq;

			public static gVah<aAet, int> nfr;

			public static gVah<aAet, int> nfs;

			public static gVah<BA0W, aAet> nft;

			public static gVah<List<BA0W>, List<aAet>> nfu;

			public static gVah<HAk7, bool> nfv;

			public static gVah<HAk7, bool> nfw;

			public static gVah<YqN3, bool> nfx;

			public static gVah<bool, bool> nfy;

			public static gVah<bool, bool> nfz;

			public static gVah<aAet, aAet> nga;

			public static gVah<List<aAet>, List<aAet>> ngb;

			public static gVah<List<aAet>, bool> ngc;

			public static gVah<HAk7, bool> ngd;

			public static gVah<HAk7, bool> nge;

			public static gVah<YqN3, List<aAet>> ngf;

			public static gVah<YqN3, List<aAet>> ngg;

			static bqw()
			{
				nfb = new bqw();
			}

			internal HAk7 ngh(HAk7 x)
			{
				return x.eADa;
			}

			internal List<PathAdjuster> ngi(List<aAet> x)
			{
				return eVaz.mVap.lVD1(QMVN.oMVg.UMIq(x));
			}

			internal bool ngj(aAet curve)
			{
				return !curve.UA0e;
			}

			/// <summary>
			/// ngk and ngl are identical. Each returns true when at least one exit direction in the
			/// node's tADk dictionary maps to false, found by a linear ContainsValue scan.
			/// </summary>
			internal bool ngk(HAk7 node)
			{
				return node.tADk.ContainsValue(value: false);
			}

			internal bool ngl(HAk7 node)
			{
				return node.tADk.ContainsValue(value: false);
			}

			internal bool ngm(aAet x)
			{
				return !x.UA0e;
			}

			internal BA0W ngn(aAet x)
			{
				// Each wrapper starts with side reset to 0, whatever x holds.
				BA0W wrapped = new BA0W(x);
				wrapped.side = 0;
				return wrapped;
			}

			internal BA0W ngo(ValueTypes.ValuePair<HAk7, BA0W> pair)
			{
				return pair.Second;
			}

			internal bool ngp(HAk7 x)
			{
				global::System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.ExitDirection, bool>.ValueCollection values = x.tADk.Values;
				// Reading nfk into a local first means the delegate passed to AV7e is the same one
				// that was null-checked, even if the field is changed in between.
				gVah<bool, bool> predicate = nfk;
				if (predicate == null)
				{
					predicate = new gVah<bool, bool>(nfb.ngq);
					nfk = predicate;
				}
				return eVaz.mVap.AV7e<bool>(values, predicate);
			}

			internal bool ngq(bool y)
			{
				return !y;
			}

			/// <summary>
			/// Follows the same pattern as ngp, with nfm as the cache and ngs as the negating
			/// function.
			/// </summary>
			internal bool ngr(HAk7 x)
			{
				global::System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.ExitDirection, bool>.ValueCollection values = x.tADk.Values;
				gVah<bool, bool> predicate = nfm;
				if (predicate == null)
				{
					predicate = new gVah<bool, bool>(nfb.ngs);
					nfm = predicate;
				}
				return eVaz.mVap.AV7e<bool>(values, predicate);
			}

			internal bool ngs(bool y)
			{
				return !y;
			}

			internal bool ngt(HAk7 node)
			{
				return node.jADK;
			}

			internal bool ngu(HAk7 x)
			{
				return x.jADK;
			}

			internal bool ngv(HAk7 node)
			{
				return node.jADK;
			}

			internal int ngw(aAet x)
			{
				return x.YAJV;
			}

			internal int ngx(aAet x)
			{
				return x.YAJV;
			}

			/// <summary>
			/// Converts each BA0W in the loop back to an aAet through ngz, caching that selector in
			/// nft, and passes the result to lVD1.
			/// </summary>
			internal List<aAet> ngy(List<BA0W> loop)
			{
				gVah<BA0W, aAet> selector = nft;
				if (selector == null)
				{
					selector = new gVah<BA0W, aAet>(nfb.ngz);
					nft = selector;
				}
				return eVaz.mVap.lVD1(eVaz.mVap.Select<BA0W, aAet>((global::System.Collections.Generic.IEnumerable<BA0W>)loop, selector));
			}

			internal aAet ngz(BA0W curve)
			{
				return curve;
			}

			/// <summary>
			/// The node is stored in a bry object first, so that nlo can read it for each direction
			/// in HAk7.IACN. Nodes without jADK return false before AV7e is called.
			/// </summary>
			internal bool nha(HAk7 node)
			{
				bry closure = new bry();
				closure.node = node;
				if (!closure.node.jADK)
				{
					return false;
				}
				return eVaz.mVap.AV7e<ExitDirection>(HAk7.IACN, new gVah<ExitDirection, bool>(closure.nlo));
			}

			/// <summary>
			/// Requires jADK and a true AV7e result using nlp, then a false AV7e result using nlq,
			/// both over the directions in HAk7.IACN.
			/// </summary>
			internal bool nhb(HAk7 node)
			{
				brz closure = new brz();
				closure.node = node;
				if (!closure.node.jADK)
				{
					return false;
				}
				if (!eVaz.mVap.AV7e<ExitDirection>(HAk7.IACN, new gVah<ExitDirection, bool>(closure.nlp)))
				{
					return false;
				}
				return !eVaz.mVap.AV7e<ExitDirection>(HAk7.IACN, new gVah<ExitDirection, bool>(closure.nlq));
			}

			internal bool nhc(YqN3 x)
			{
				return x != null;
			}

			internal bool nhd(bool flag)
			{
				return flag;
			}

			internal bool nhe(bool x)
			{
				return !x;
			}

			/// <summary>
			/// Maps each curve in the loop through FAee, caching the selector in nga, and passes
			/// the result to lVD1.
			/// </summary>
			internal List<aAet> nhf(List<aAet> loop)
			{
				gVah<aAet, aAet> selector = nga;
				if (selector == null)
				{
					selector = new gVah<aAet, aAet>(nfb.nhg);
					nga = selector;
				}
				return eVaz.mVap.lVD1(eVaz.mVap.Select<aAet, aAet>((global::System.Collections.Generic.IEnumerable<aAet>)loop, selector));
			}

			internal aAet nhg(aAet curve)
			{
				return curve.FAee();
			}

			internal bool nhh(List<aAet> x)
			{
				return x != null;
			}

			/// <summary>
			/// Follows the same steps as nha, with a bsk object holding the node and nml as the
			/// per-direction test.
			/// </summary>
			internal bool nhi(HAk7 node)
			{
				bsk closure = new bsk();
				closure.node = node;
				if (!closure.node.jADK)
				{
					return false;
				}
				return eVaz.mVap.AV7e<ExitDirection>(HAk7.IACN, new gVah<ExitDirection, bool>(closure.nml));
			}
		}
	}
}
