/*
 * Nested helper types for the partial class oMVg. dqNZ bundles segment loops, three sets of curve
 * loops and a bounding rectangle. The "Scope" classes hold values such as a center point, border
 * widths, rectangles, rejected loops or junction data, and expose instance methods that can be
 * passed as one-argument delegates. The stateless lambda classes have a static Instance, and their
 * static fields cache delegates bound to it. WrapCurves and TestLoopSegments show the caching
 * pattern: they create a delegate on first use, store it in a static field and reuse it later.
 */
using System;
using System.Collections.Generic;
using CARt;
using PathGeometry.Intersections;
using NA5v;
using dAPE = global::Quaratia.Geometry.Vector2D;
using LVaf;
using pA5n = global::Geometry.Rect;
using eAZd;
using CAed;
using KABK;
using iA8Z;
using AAfl;
using xAkU;
using eVaz;
using zAia;
using nA0X;

namespace QMVN
{
	public partial class oMVg
	{
		private partial class dqNZ
		{
			/// <summary>
			/// SegmentLoops is write-only and stores the caller's list reference in tqc1, so later
			/// changes the caller makes to that list are seen through tqc1.
			/// </summary>
			public List<List<global::PathGeometry.PathSegment>> SegmentLoops
			{
				set
				{
					this.tqc1 = value;
				}
			}

			/// <summary>
			/// FirstCurveLoops, SecondCurveLoops and ThirdCurveLoops each pass straight through to
			/// one backing field (MqcU, WqcO, GqcA), so callers share the stored nested lists
			/// rather than getting copies.
			/// </summary>
			public List<List<CAed.aAet>> FirstCurveLoops
			{
				get
				{
					return this.MqcU;
				}
				set
				{
					this.MqcU = value;
				}
			}

			public List<List<CAed.aAet>> SecondCurveLoops
			{
				get
				{
					return this.WqcO;
				}
				set
				{
					this.WqcO = value;
				}
			}

			public List<List<CAed.aAet>> ThirdCurveLoops
			{
				get
				{
					return this.GqcA;
				}
				set
				{
					this.GqcA = value;
				}
			}

			/// <summary>
			/// Bounds passes through to PqcM without validation.
			/// </summary>
			public pA5n Bounds
			{
				get
				{
					return this.PqcM;
				}
				set
				{
					this.PqcM = value;
				}
			}
		}

		/// <summary>
		/// The width sits in its own object so that BorderScope can reach it through borderWidths;
		/// every BorderScope pointing at the same instance sees a change to allBorderWidth.
		/// </summary>
		private sealed class BorderWidthScope
		{
			public double allBorderWidth;
		}

		/// <summary>
		/// Binds a center and a half-border distance so OffsetByHalfBorder fits a single-argument
		/// delegate; offsetFunc is a slot to hold that delegate once it is built.
		/// </summary>
		private sealed class HalfBorderScope
		{
			internal CAed.aAet OffsetByHalfBorder(CAed.aAet curve)
			{
				// Both center and halfBorder are read at call time, so they must be set before the
				// delegate runs.
				return oMVg.VMVL(curve, this.center, this.halfBorder);
			}

			public dAPE center;

			public double halfBorder;

			public gVah<CAed.aAet, CAed.aAet> offsetFunc;
		}

		/// <summary>
		/// Like HalfBorderScope, but offers two distances: halfBorder stored directly and the full
		/// width read through the shared borderWidths object.
		/// </summary>
		private sealed class BorderScope
		{
			internal CAed.aAet OffsetByHalfBorder(CAed.aAet curve)
			{
				return oMVg.VMVL(curve, this.center, this.halfBorder);
			}

			internal CAed.aAet OffsetByAllBorder(CAed.aAet curve)
			{
				// borderWidths is dereferenced at every call, so it must be non-null or a
				// NullReferenceException is thrown.
				return oMVg.VMVL(curve, this.center, this.borderWidths.allBorderWidth);
			}

			public dAPE center;

			public double halfBorder;

			public BorderWidthScope borderWidths;

			public gVah<CAed.aAet, CAed.aAet> halfBorderOffsetFunc;

			public gVah<CAed.aAet, CAed.aAet> allBorderOffsetFunc;
		}

		/// <summary>
		/// Holds no state of its own; its methods are small predicates and projections over BA0W,
		/// curves, segments and intersection lists, meant to be bound to Instance and cached in the
		/// static fields below.
		/// </summary>
		[Serializable]
		private sealed class CurveLambdas
		{
			internal List<BA0W> WrapCurves(List<CAed.aAet> x)
			{
				List<CAed.aAet> source = x;
				gVah<CAed.aAet, BA0W> gVah;
				// Builds the delegate on the first call only; later calls reuse the one in
				// wrapCurveFunc.
				if ((gVah = CurveLambdas.wrapCurveFunc) == null)
				{
					 gVah = (CurveLambdas.wrapCurveFunc = new gVah<CAed.aAet, BA0W>(CurveLambdas.Instance.WrapCurve));
				}
				// Each curve in x is mapped through WrapCurve to a new BA0W, and mVap.lVD1
				// produces the List<BA0W> that is returned.
				return mVap.lVD1<BA0W>(mVap.Select<CAed.aAet, BA0W>(source, gVah));
			}

			internal BA0W WrapCurve(CAed.aAet y)
			{
				return new BA0W(y);
			}

			internal IEnumerable<BA0W> AsEnumerable(List<BA0W> loop)
			{
				return loop;
			}

			/// <summary>
			/// True only when UA0e is set and vAJI is clear; for example UA0e = true with vAJI =
			/// true gives false.
			/// </summary>
			internal bool IsMarkedUnreversed(BA0W curve)
			{
				return !curve.vAJI && curve.UA0e;
			}

			internal bool IsUnmarked(BA0W x)
			{
				return !x.UA0e;
			}

			internal CAed.aAet ToCurve(BA0W curve)
			{
				// Returns the BA0W as CAed.aAet with no explicit cast, so BA0W converts implicitly
				// to that type; AsCurve and AsBaseCurve do the same.
				return curve;
			}

			internal pA5n GetBounds(BA0W x)
			{
				return x.IFNm();
			}

			internal bool IsNegligible(CAed.aAet curve)
			{
				// Both IsNegligible and IsNegligibleCurve call yFNE with the same 0.0001
				// tolerance; IsNotNegligible applies the negation to BA0W.
				return curve.yFNE(0.0001);
			}

			internal bool IsNegligibleCurve(CAed.aAet curve)
			{
				return curve.yFNE(0.0001);
			}

			internal global::PathGeometry.PathSegment GetSegment(FARw frag)
			{
				return frag.jA6x;
			}

			internal bool HasSegments(List<global::PathGeometry.PathSegment> shavedLoop)
			{
				return mVap.yV7Q<global::PathGeometry.PathSegment>(shavedLoop);
			}

			/// <summary>
			/// Hands closedLoop and the IsSegmentFlagged delegate to mVap.AV7e; the delegate is
			/// built once and kept in isSegmentFlaggedFunc.
			/// </summary>
			internal bool TestLoopSegments(List<global::PathGeometry.PathSegment> closedLoop)
			{
				List<global::PathGeometry.PathSegment> source = closedLoop;
				gVah<global::PathGeometry.PathSegment, bool> gVah;
				if ((gVah = CurveLambdas.isSegmentFlaggedFunc) == null)
				{
					 gVah = (CurveLambdas.isSegmentFlaggedFunc = new gVah<global::PathGeometry.PathSegment, bool>(CurveLambdas.Instance.IsSegmentFlagged));
				}
				return mVap.AV7e<global::PathGeometry.PathSegment>(source, gVah);
			}

			internal bool IsSegmentFlagged(global::PathGeometry.PathSegment x)
			{
				return x.XAJy;
			}

			internal bool IsNonEmpty(List<global::PathGeometry.PathSegment> x)
			{
				return mVap.yV7Q<global::PathGeometry.PathSegment>(x);
			}

			internal CAed.aAet AsCurve(BA0W x)
			{
				return x;
			}

			internal CAed.aAet AsBaseCurve(BA0W curve)
			{
				return curve;
			}

			internal bool IsMarkedWithFragments(BA0W curve)
			{
				// Checks the fragment list is non-empty first, so FirstFragmentY can then index
				// segmentRows[0] without going out of range.
				return curve.UA0e && mVap.yV7Q<FARw>(curve.segmentRows);
			}

			/// <summary>
			/// Assumes segmentRows holds at least one fragment; pair it with IsMarkedWithFragments.
			/// </summary>
			internal double FirstFragmentY(BA0W curve)
			{
				// Reads element 1 of the first fragment's uAR8, so that array needs at least two
				// entries.
				return curve.segmentRows[0].uAR8[1];
			}

			internal bool IsNonEmptyLoop(List<global::PathGeometry.PathSegment> x)
			{
				return mVap.yV7Q<global::PathGeometry.PathSegment>(x);
			}

			internal bool IsUnmarkedCurve(BA0W x)
			{
				return !x.UA0e;
			}

			internal bool IsUnmarkedShape(BA0W x)
			{
				return !x.UA0e;
			}

			internal bool IsNotNegligible(BA0W curve)
			{
				return !curve.yFNE(0.0001);
			}

			/// <summary>
			/// Uses only the first entry of the pair; an empty array throws
			/// IndexOutOfRangeException.
			/// </summary>
			internal double JunctionParameter(PathGeometry.Intersections.SegmentIntersection[] junction)
			{
				return junction[0].Parameter;
			}

			internal double Identity(double x)
			{
				return x;
			}

			internal bool IsPresent(global::PathGeometry.PathSegment segment)
			{
				return segment != null;
			}

			internal bool IsMissing(global::PathGeometry.PathSegment x)
			{
				return x == null;
			}

			internal bool IsMissingSegment(global::PathGeometry.PathSegment x)
			{
				return x == null;
			}

			internal pA5n SegmentBounds(global::PathGeometry.PathSegment segment)
			{
				return segment.IFNm();
			}

			internal pA5n ShapeBounds(nA8X x)
			{
				return x.IFNm();
			}

			internal bool HasEndJunction(PathGeometry.Intersections.SegmentIntersection[] junction)
			{
				// Needs at least two entries in junction; true when either the first or the second
				// reports IsNearEnd.
				return junction[0].IsNearEnd() || junction[1].IsNearEnd();
			}

			/// <summary>
			/// The four Has…Intersection methods are identical, and so are the four
			/// …IntersectionParameter methods. The parameter readers index [0][0], so both the list
			/// and its first array must be non-empty.
			/// </summary>
			internal bool HasFirstIntersection(List<PathGeometry.Intersections.SegmentIntersection[]> intersection1)
			{
				return mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(intersection1);
			}

			internal double FirstIntersectionParameter(List<PathGeometry.Intersections.SegmentIntersection[]> intersection)
			{
				return intersection[0][0].Parameter;
			}

			internal bool HasSecondIntersection(List<PathGeometry.Intersections.SegmentIntersection[]> intersection1)
			{
				return mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(intersection1);
			}

			internal double SecondIntersectionParameter(List<PathGeometry.Intersections.SegmentIntersection[]> intersection)
			{
				return intersection[0][0].Parameter;
			}

			internal bool HasThirdIntersection(List<PathGeometry.Intersections.SegmentIntersection[]> intersection1)
			{
				return mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(intersection1);
			}

			internal double ThirdIntersectionParameter(List<PathGeometry.Intersections.SegmentIntersection[]> intersection)
			{
				return intersection[0][0].Parameter;
			}

			internal bool HasFourthIntersection(List<PathGeometry.Intersections.SegmentIntersection[]> intersection1)
			{
				return mVap.yV7Q<PathGeometry.Intersections.SegmentIntersection[]>(intersection1);
			}

			internal double FourthIntersectionParameter(List<PathGeometry.Intersections.SegmentIntersection[]> intersection)
			{
				return intersection[0][0].Parameter;
			}

			/// <summary>
			/// Negates HigherSegmentExists, so it selects adjusters that report no higher segment.
			/// </summary>
			internal bool HasNoHigherSegment(PathAdjuster x)
			{
				return !x.HigherSegmentExists;
			}

			internal global::PathGeometry.PathSegment FragmentSegment(FARw x)
			{
				return x.jA6x;
			}

			/// <summary>
			/// Created once during type initialization; every cached delegate in this class is
			/// bound to this single object.
			/// </summary>
			public static readonly oMVg.CurveLambdas Instance = new oMVg.CurveLambdas();

			public static gVah<CAed.aAet, BA0W> wrapCurveFunc;

			public static gVah<List<CAed.aAet>, List<BA0W>> wrapCurvesFunc;

			public static gVah<List<BA0W>, IEnumerable<BA0W>> asEnumerableFunc;

			public static gVah<BA0W, bool> isMarkedUnreversedFunc;

			public static gVah<BA0W, bool> isUnmarkedFunc;

			public static gVah<BA0W, CAed.aAet> toCurveFunc;

			public static gVah<BA0W, pA5n> getBoundsFunc;

			public static Predicate<CAed.aAet> isNegligiblePredicate;

			public static Predicate<CAed.aAet> isNegligibleCurvePredicate;

			public static gVah<FARw, global::PathGeometry.PathSegment> getSegmentFunc;

			public static gVah<List<global::PathGeometry.PathSegment>, bool> hasSegmentsFunc;

			public static gVah<global::PathGeometry.PathSegment, bool> isSegmentFlaggedFunc;

			public static gVah<List<global::PathGeometry.PathSegment>, bool> testLoopSegmentsFunc;

			public static gVah<List<global::PathGeometry.PathSegment>, bool> isNonEmptyFunc;

			public static gVah<BA0W, CAed.aAet> asCurveFunc;

			public static gVah<BA0W, CAed.aAet> asBaseCurveFunc;

			public static gVah<BA0W, bool> isMarkedWithFragmentsFunc;

			public static gVah<BA0W, double> firstFragmentYFunc;

			public static gVah<List<global::PathGeometry.PathSegment>, bool> isNonEmptyLoopFunc;

			public static gVah<BA0W, bool> isUnmarkedCurveFunc;

			public static gVah<BA0W, bool> isUnmarkedShapeFunc;

			public static gVah<BA0W, bool> isNotNegligibleFunc;

			public static gVah<PathGeometry.Intersections.SegmentIntersection[], double> junctionParameterFunc;

			public static gVah<double, double> identityFunc;

			public static gVah<global::PathGeometry.PathSegment, bool> isPresentFunc;

			public static Predicate<global::PathGeometry.PathSegment> isMissingPredicate;

			public static Predicate<global::PathGeometry.PathSegment> isMissingSegmentPredicate;

			public static gVah<global::PathGeometry.PathSegment, pA5n> segmentBoundsFunc;

			public static gVah<nA8X, pA5n> shapeBoundsFunc;

			public static gVah<PathGeometry.Intersections.SegmentIntersection[], bool> hasEndJunctionFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, bool> hasFirstIntersectionFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, double> firstIntersectionParameterFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, bool> hasSecondIntersectionFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, double> secondIntersectionParameterFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, bool> hasThirdIntersectionFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, double> thirdIntersectionParameterFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, bool> hasFourthIntersectionFunc;

			public static gVah<List<PathGeometry.Intersections.SegmentIntersection[]>, double> fourthIntersectionParameterFunc;

			public static gVah<PathAdjuster, bool> hasNoHigherSegmentFunc;

			public static gVah<FARw, global::PathGeometry.PathSegment> fragmentSegmentFunc;
		}

		/// <summary>
		/// Maps each point of a segment from oldRect into newRect. TransformPoint subtracts
		/// oldTopCorner, converts the result through oldRect.tFc1, then passes it with newRect to
		/// PAZt.HAZ8.
		/// </summary>
		private sealed class RescaleScope<T> where T : nA8X
		{
			internal T RescaleSegment(T segment)
			{
				// Because T is constrained to nA8X, this "as" yields null only when segment itself
				// is null, so a null input returns null.
				nA8X na8X = segment as nA8X;
				nA8X result;
				if (na8X == null)
				{
					result = null;
				}
				else
				{
					Func<dAPE, dAPE> func;
					if ((func = this.transformPointFunc) == null)
					{
						 // Caches the point delegate per instance, so repeated RescaleSegment
						 // calls on one scope reuse it.
						 func = (this.transformPointFunc = new Func<dAPE, dAPE>(this.TransformPoint));
					}
					result = na8X.CFNi(func);
				}
				// CFNi must return an object of type T here, or the cast throws
				// InvalidCastException.
				return (T)result;
			}

			internal dAPE TransformPoint(dAPE point)
			{
				return PAZt.HAZ8(this.newRect, this.oldRect.tFc1(point - this.oldTopCorner));
			}

			public GA5f newRect;

			public GA5f oldRect;

			public dAPE oldTopCorner;

			public Func<dAPE, dAPE> transformPointFunc;

			public gVah<T, T> rescaleSegmentFunc;
		}

		/// <summary>
		/// Static fields are separate for each closed type T, so each T gets its own Instance and
		/// its own cached predicates.
		/// </summary>
		[Serializable]
		private sealed class MarkedCurveLambdas<T> where T : CAed.aAet
		{
			internal bool IsMarked(T x)
			{
				return x.UA0e;
			}

			internal bool IsMarkedUnreversed(T x)
			{
				// Same test as CurveLambdas.IsMarkedUnreversed, written for any T derived from
				// CAed.aAet.
				return x.UA0e && !x.vAJI;
			}

			public static readonly oMVg.MarkedCurveLambdas<T> Instance = new oMVg.MarkedCurveLambdas<T>();

			public static Predicate<T> isMarkedPredicate;

			public static gVah<T, bool> isMarkedUnreversedFunc;
		}

		/// <summary>
		/// Holds only a list reference; whoever fills it owns the contents.
		/// </summary>
		private sealed class FillColorScope
		{
			public List<fABu> fillColor;
		}

		/// <summary>
		/// ShapeAt and OtherShapeAt do the same lookup; an index outside shapeIndex throws
		/// IndexOutOfRangeException.
		/// </summary>
		private sealed class ShapeIndexScope
		{
			internal BA0W ShapeAt(int x)
			{
				return this.shapeIndex[x];
			}

			internal BA0W OtherShapeAt(int x)
			{
				return this.shapeIndex[x];
			}

			public BA0W[] shapeIndex;

			public gVah<int, BA0W> shapeAtFunc;

			public gVah<int, BA0W> otherShapeAtFunc;
		}

		/// <summary>
		/// Same marked test as MarkedCurveLambdas.IsMarked, with its own per-T cache in
		/// isMarkedFunc.
		/// </summary>
		[Serializable]
		private sealed class MarkedFilterLambdas<T> where T : CAed.aAet
		{
			internal bool IsMarked(T x)
			{
				return x.UA0e;
			}

			public static readonly oMVg.MarkedFilterLambdas<T> Instance = new oMVg.MarkedFilterLambdas<T>();

			public static gVah<T, bool> isMarkedFunc;
		}

		/// <summary>
		/// Binds invert and displacementIndex so CollectSegments can be applied to each BA0W
		/// through a one-argument delegate.
		/// </summary>
		private sealed class DisplacementScope
		{
			internal List<global::PathGeometry.PathSegment> GetDisplacedSegments(BA0W x)
			{
				return x.CollectSegments(this.invert, this.displacementIndex);
			}

			public bool invert;

			public int displacementIndex;
		}

		private sealed class GraphicsScope
		{
			/// <summary>
			/// Forwards the flag to gfx.pFgE, so gfx must be set before this is used as a delegate.
			/// </summary>
			internal void ApplyToGraphics(bool val)
			{
				this.gfx.pFgE(val);
			}

			/// <summary>
			/// BuildPath and BuildPathAlternate differ only in the first flag given to owner.iMVK
			/// (false or true); the second flag is true in both.
			/// </summary>
			internal ShapePath BuildPath(List<global::PathGeometry.PathSegment> path)
			{
				return this.owner.iMVK<global::PathGeometry.PathSegment>(path, false, true);
			}

			internal ShapePath BuildPathAlternate(List<global::PathGeometry.PathSegment> path)
			{
				return this.owner.iMVK<global::PathGeometry.PathSegment>(path, true, true);
			}

			public PAk1 gfx;

			public oMVg owner;
		}

		[Serializable]
		private sealed class SegmentCopyLambdas<T> where T : nA8X
		{
			/// <summary>
			/// Maps each segment to the result of its jA8C call.
			/// </summary>
			internal nA8X CopySegment(T x)
			{
				return x.jA8C();
			}

			public static readonly oMVg.SegmentCopyLambdas<T> Instance = new oMVg.SegmentCopyLambdas<T>();

			public static gVah<T, nA8X> copySegmentFunc;
		}

		[Serializable]
		private sealed class SegmentPathLambdas<T> where T : nA8X
		{
			internal nA8X AsSegment(T x)
			{
				return x;
			}

			/// <summary>
			/// Converts through nA8X.cFNd into the ShapePath.PathSegment form.
			/// </summary>
			internal ShapePath.PathSegment ToPathSegment(nA8X x)
			{
				return x.cFNd();
			}

			public static readonly oMVg.SegmentPathLambdas<T> Instance = new oMVg.SegmentPathLambdas<T>();

			public static gVah<T, nA8X> asSegmentFunc;

			public static gVah<nA8X, ShapePath.PathSegment> toPathSegmentFunc;
		}

		/// <summary>
		/// List.Contains compares loops with List's default Equals, which is reference equality. A
		/// loop holding the same segments in a different list object therefore counts as not
		/// rejected.
		/// </summary>
		private sealed class RejectedLoopsScope
		{
			internal bool IsNotRejected(List<global::PathGeometry.PathSegment> x)
			{
				return !this.rejected.Contains(x);
			}

			public List<List<global::PathGeometry.PathSegment>> rejected;
		}

		/// <summary>
		/// Matches loops holding slicedSegment, compared through PathSegment's Equals; each call
		/// scans the whole loop.
		/// </summary>
		private sealed class SlicedSegmentScope
		{
			internal bool ContainsSlicedSegment(List<global::PathGeometry.PathSegment> x)
			{
				return x.Contains(this.slicedSegment);
			}

			public global::PathGeometry.PathSegment slicedSegment;
		}

		/// <summary>
		/// whichOneIsNearStart picks which entry of an intersection pair supplies the point.
		/// distanceThreshold2 is compared against a squared length, so it holds a squared distance:
		/// a threshold of 0.5 is stored as 0.25, and a point 0.6 away (0.36) counts as far.
		/// </summary>
		private sealed class JunctionScope
		{
			internal dAPE JunctionPoint(PathGeometry.Intersections.SegmentIntersection[] t)
			{
				return t[this.whichOneIsNearStart].Point;
			}

			internal bool IsFarFromOriginalJunction(dAPE mainCurveJunction)
			{
				// Uses strict greater-than, so a point exactly at the threshold distance is not
				// far.
				return (mainCurveJunction - this.originalJunction).LengthSquared() > this.distanceThreshold2;
			}

			public int displacementIndex;

			public int whichOneIsNearStart;

			public dAPE originalJunction;

			public double distanceThreshold2;
		}

		/// <summary>
		/// Pairs one displaced fragment with a JunctionScope. Both sides are indexed by
		/// junction.displacementIndex, so that index must be valid for both dAR5 and tEVLAREL.
		/// </summary>
		private sealed class DisplacedScope
		{
			/// <summary>
			/// Intersects one side of the displaced outline at junction.displacementIndex with the
			/// offset's segment; the three false flags are passed unchanged to Intersect.
			/// </summary>
			internal List<PathGeometry.Intersections.SegmentIntersection[]> IntersectFirstSide(FARw offset)
			{
				return this.displaced.dAR5[this.junction.displacementIndex].Intersect(offset.jA6x, false, false, false);
			}

			internal List<PathGeometry.Intersections.SegmentIntersection[]> IntersectSecondSide(FARw offset)
			{
				// Same call as IntersectFirstSide, but on the tEVLAREL side of the displaced
				// outline.
				return this.displaced.tEVLAREL[this.junction.displacementIndex].Intersect(offset.jA6x, false, false, false);
			}

			public FARw displaced;

			public JunctionScope junction;
		}

		/// <summary>
		/// Behaves like DisplacedScope but reads displaced1; its two methods are listed in the
		/// opposite order.
		/// </summary>
		private sealed class SecondDisplacedScope
		{
			internal List<PathGeometry.Intersections.SegmentIntersection[]> IntersectSecondSide(FARw offset)
			{
				return this.displaced1.tEVLAREL[this.junction.displacementIndex].Intersect(offset.jA6x, false, false, false);
			}

			internal List<PathGeometry.Intersections.SegmentIntersection[]> IntersectFirstSide(FARw offset)
			{
				return this.displaced1.dAR5[this.junction.displacementIndex].Intersect(offset.jA6x, false, false, false);
			}

			public FARw displaced1;

			public JunctionScope junction;
		}

		[Serializable]
		private sealed partial class bvq<T> where T : nA8X
		{
			public static readonly oMVg.bvq<T> Instance;

			/// <summary>
			/// Static and therefore kept separately for each closed type T, like the caches in the
			/// other generic lambda holders.
			/// </summary>
			public static gVah<T, bool> filterFunc;
		}
	}
}
