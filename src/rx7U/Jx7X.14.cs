/*
 * These nested helper classes hold the values that Jx7X's predicates and selectors read, so their
 * bound methods can be wrapped in YgM.igb delegates and handed to helpers such as zgc.WTqi. Each
 * instance stores its inputs in public fields, which must be set before any method runs, because
 * the methods only read those fields. The exit classes test an ExitDirection against a node's HmzJ
 * and ymzu tables, a taboo direction and the last decision. IntersectionFilter and LoopLookup
 * answer questions over a pair of Manifold shapes. The zone matchers compare axjS.zB0y values
 * through RWMn.
 */
using lxqe;
using oP8;
using Wgh;
using YgM;
using YxaO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace rx7U
{
	public partial class Jx7X
	{
		[System.Serializable]
		private sealed class Shape1HigherLambda<T> where T : mxqK
		{
			internal T SelectShape1Higher(Jx7X node)
			{
				// The cast goes through object because T is generic; if the entry under
				// Shape1Higher is not a T, it throws InvalidCastException.
				return (T)(object)node.imz4[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher];
			}

			public static readonly Jx7X.Shape1HigherLambda<T> Instance = new Jx7X.Shape1HigherLambda<T>();

			/// <summary>
			/// Selector starts out null and is not assigned in this class.
			/// </summary>
			public static YgM.igb<Jx7X, T> Selector;
		}

		private sealed class ExitChoiceContext
		{
			internal bool IsAvailable(Quaratia.Platform.Drawing.ExitDirection x)
			{
				// A direction is available only when it is not the taboo one and the node's HmzJ
				// entry for it is false.
				return x != this.taboo && !this.node.HmzJ[x];
			}

			internal bool IsInwards(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards;
			}

			internal bool SwitchesAxis(Quaratia.Platform.Drawing.ExitDirection x)
			{
				// True when HmjF puts x and lastDecision on different sides, for example true for
				// one and false for the other.
				return Jx7X.HmjF(x) != Jx7X.HmjF(this.lastDecision);
			}

			internal bool DiffersFromLastDecision(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return x != this.lastDecision;
			}

			internal bool MatchesLastOrientation(Quaratia.Platform.Drawing.ExitDirection direction)
			{
				// Orientation here comes from VmLc, while ExitRoutingContext uses wmzT for the
				// same test.
				return Jx7X.VmLc(this.node, direction) == this.lastOrientation;
			}

			internal bool IsParallel(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
			}

			public Quaratia.Platform.Drawing.ExitDirection taboo;

			public Jx7X node;

			public Quaratia.Platform.Drawing.ExitDirection lastDecision;

			public bool lastOrientation;
		}

		private sealed class IntersectionFilter<T> where T : mxqK
		{
			/// <summary>
			/// Contains on a list of lists compares List&lt;T&gt; references, so a path with equal
			/// contents but a different list instance counts as not intersecting.
			/// </summary>
			internal bool IsNotThisIntersecting(List<T> path)
			{
				return !this.thisIntersectingPaths.Contains(path);
			}

			internal bool IsNotOtherIntersecting(List<T> path)
			{
				return !this.otherIntersectingPaths.Contains(path);
			}

			internal bool StartsInsideThisShape(List<T> path)
			{
				// Only the kWTe of the path's first element is tested, so the rest of the path can
				// lie anywhere.
				return this.thisWindingShape.isInside(zgc.First<T>(path).kWTe);
			}

			internal bool StartsOutsideOtherShape(List<T> path)
			{
				return !this.otherWindingShape.isInside(zgc.First<T>(path).kWTe);
			}

			public List<List<T>> thisIntersectingPaths;

			public List<List<T>> otherIntersectingPaths;

			public Manifold<T> thisWindingShape;

			public Manifold<T> otherWindingShape;
		}

		private sealed class ExitCandidateFilter<T> where T : mxqK
		{
			internal bool IsCandidate(Quaratia.Platform.Drawing.ExitDirection x)
			{
				// Directions flagged in HmzJ are rejected before orientation is looked at.
				if (this.node.HmzJ[x])
				{
					return false;
				}
				// Inwards is accepted only where HmjF is false and Outwards only where it is true;
				// Parallel and any other orientation fall through to false.
				if (this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Inwards && !Jx7X.HmjF(x))
				{
					return true;
				}
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards && Jx7X.HmjF(x);
			}

			public Jx7X node;
		}

		[System.Serializable]
		private sealed class CandidateExitLambda<T> where T : mxqK
		{
			internal bool HasCandidateExit(Jx7X node)
			{
				Jx7X.ExitCandidateFilter<T> filter = new Jx7X.ExitCandidateFilter<T>();
				filter.node = node;
				// A node whose Tmzm is false fails without xmzE being scanned.
				if (!filter.node.Tmzm)
				{
					return false;
				}
				return zgc.WTqi<Quaratia.Platform.Drawing.ExitDirection>(Jx7X.xmzE, new YgM.igb<Quaratia.Platform.Drawing.ExitDirection, bool>(filter.IsCandidate));
			}

			public static readonly Jx7X.CandidateExitLambda<T> Instance = new Jx7X.CandidateExitLambda<T>();

			public static YgM.igb<Jx7X, bool> HasCandidateExitCache;
		}

		private sealed class ZoneComparison
		{
			/// <summary>
			/// True when no zone in decompose2Copy has a zB0y that RWMn matches with this zone's
			/// zB0y.
			/// </summary>
			internal bool IsMissingFromDecompose2(Jx7X.axjS zone)
			{
				Jx7X.Decompose2ZoneMatch match = new Jx7X.Decompose2ZoneMatch();
				match.zone = zone;
				return !zgc.WTqi<Jx7X.axjS>(this.decompose2Copy, new YgM.igb<Jx7X.axjS, bool>(match.Matches));
			}

			/// <summary>
			/// Same test as IsMissingFromDecompose2, run against decompose1Copy instead.
			/// </summary>
			internal bool IsMissingFromDecompose1(Jx7X.axjS zone)
			{
				Jx7X.Decompose1ZoneMatch match = new Jx7X.Decompose1ZoneMatch();
				match.zone = zone;
				return !zgc.WTqi<Jx7X.axjS>(this.decompose1Copy, new YgM.igb<Jx7X.axjS, bool>(match.Matches));
			}

			public List<Jx7X.axjS> decompose2Copy;

			public List<Jx7X.axjS> decompose1Copy;
		}

		private sealed class Decompose2ZoneMatch
		{
			internal bool Matches(Jx7X.axjS x)
			{
				return x.zB0y.RWMn(this.zone.zB0y);
			}

			public Jx7X.axjS zone;
		}

		private sealed class Decompose1ZoneMatch
		{
			internal bool Matches(Jx7X.axjS x)
			{
				return x.zB0y.RWMn(this.zone.zB0y);
			}

			public Jx7X.axjS zone;
		}

		private sealed class LoopLookup<T> where T : mxqK
		{
			internal List<T> GetThisLoop(int y)
			{
				// y indexes SubnetsWithGaps directly, so it must be a valid index into that list.
				return this.thisWindingShape.SubnetsWithGaps[y];
			}

			internal List<T> GetOtherLoop(int y)
			{
				return this.otherWindingShape.SubnetsWithGaps[y];
			}

			/// <summary>
			/// thisIndex and otherIndex map overlap positions to loop numbers, and OverlapMatch
			/// reads them.
			/// </summary>
			public int[] thisIndex;

			public int[] otherIndex;

			public Manifold<T> thisWindingShape;

			public Manifold<T> otherWindingShape;
		}

		private sealed class LoopPairMatch<T> where T : mxqK
		{
			internal bool Matches(ValueTypes.ValuePair<int, int> x)
			{
				// The order matters: with thisLoop 5 and otherLoop 2, the pair (5, 2) matches but
				// (2, 5) does not.
				return x.First == this.thisLoop && x.Second == this.otherLoop;
			}

			public int thisLoop;

			public int otherLoop;
		}

		private sealed class OverlapMatch<T> where T : mxqK
		{
			internal bool Matches(ValueTypes.ValuePair<int, int> x)
			{
				// overlap1's parts are first translated through thisIndex and otherIndex; a value
				// outside either array throws IndexOutOfRangeException.
				return x.First == this.lookup.thisIndex[this.overlap1.First] && x.Second == this.lookup.otherIndex[this.overlap1.Second];
			}

			public ValueTypes.ValuePair<int, int> overlap1;

			public Jx7X.LoopLookup<T> lookup;
		}

		[System.Serializable]
		private sealed class LoopPairLambdas<T> where T : mxqK
		{
			internal int GetFirst(ValueTypes.ValuePair<int, int> x)
			{
				return x.First;
			}

			internal int GetSecond(ValueTypes.ValuePair<int, int> x)
			{
				return x.Second;
			}

			public static readonly Jx7X.LoopPairLambdas<T> Instance = new Jx7X.LoopPairLambdas<T>();

			/// <summary>
			/// Both selectors start out null and are not assigned in this class.
			/// </summary>
			public static YgM.igb<ValueTypes.ValuePair<int, int>, int> FirstSelector;

			public static YgM.igb<ValueTypes.ValuePair<int, int>, int> SecondSelector;
		}

		private sealed class ExitRoutingContext
		{
			internal bool IsAvailable(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return x != this.taboo && !this.node.HmzJ[x];
			}

			internal bool IsInwardsOffAxis(Quaratia.Platform.Drawing.ExitDirection x)
			{
				// Inwards counts only where HmjF is false, the same rule ExitCandidateFilter uses.
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Inwards && !Jx7X.HmjF(x);
			}

			internal bool IsOutwardsOnAxis(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards && Jx7X.HmjF(x);
			}

			/// <summary>
			/// Same test as IsOutwardsOnAxis, kept as a separate method.
			/// </summary>
			internal bool IsOutwardsOnAxisRetry(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards && Jx7X.HmjF(x);
			}

			/// <summary>
			/// Same test as IsInwardsOffAxis, kept as a separate method.
			/// </summary>
			internal bool IsInwardsOffAxisRetry(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Inwards && !Jx7X.HmjF(x);
			}

			internal bool DiffersFromLastDecision(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return x != this.lastDecision;
			}

			internal bool MatchesLastOrientation(Quaratia.Platform.Drawing.ExitDirection direction)
			{
				// Uses wmzT, whereas ExitChoiceContext compares through VmLc.
				return Jx7X.wmzT(this.node, direction) == this.lastOrientation;
			}

			internal bool IsParallel(Quaratia.Platform.Drawing.ExitDirection x)
			{
				return this.node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
			}

			public Quaratia.Platform.Drawing.ExitDirection taboo;

			public Jx7X node;

			public Quaratia.Platform.Drawing.ExitDirection lastDecision;

			public bool lastOrientation;
		}
	}
}
