/*
 * Collects groups of T items (or geometry objects) by walking chains of Jx7X nodes. Each walk
 * moves from node to node with HmLM and takes each step's imz4 entry. Only nodes whose
 * HmzJ[Shape1Higher] is false count as remaining, and that list is rebuilt before every pass.
 * Outline picks each step's direction with Clockwisable and keeps only groups that crossed an
 * Inner or Outwards side. UmLm picks directions with OmLW and carries a side flag from step to
 * step. FmLB hands the remaining nodes to OmLJ over and over.
 */
namespace rx7U {
	using System.Collections.Generic;
	using System.Linq;

	using Quaratia.Platform.Drawing;

	public partial class Jx7X {

		#region Internal static / glyph
		/// <summary>
		/// Returns an empty list for an empty nodeList. Both phases below append to the same
		/// result, which is then passed to qxug.jxuU.fWqH and, when maybeReverse is set, to bmLw.
		/// </summary>
		internal static List<List<T>> Outline<T>(List<Jx7X> nodeList, bool maybeReverse) where T : lxqe.mxqK {

			var result = new List<List<T>>();

			if (!nodeList.Any()) return result;

			// Set when a step leaves through a side whose ymzu is Inner or Outwards. In the first
			// phase, a group without such a step ends the phase instead of being added.
			bool hasFlow = false;
			while(true) {
				var remainedList = nodeList.Where(x => !x.HmzJ[ExitDirection.Shape1Higher]).ToList();
				var parts = new List<T>();
				var count = remainedList.Count();
				if (count > 0) {
					var n = remainedList.First();
					T cx = null;
					while (true) {
						var dir = Clockwisable(n, cx, out var isDepend);
						if (!hasFlow)
							if (n.ymzu[dir] == RelativeOrientation.Inner || n.ymzu[dir] == RelativeOrientation.Outwards)
								hasFlow = true;

						// A Null direction ends the walk once parts has items. Before that, it
						// moves the start to the next remaining node. Example: with count 3 and n
						// at index 2, idx >= count - 1, so the walk stops.
						if (dir == ExitDirection.Null) {
							if (parts.Any()) break;

							var idx = remainedList.IndexOf(n);
							if (idx < 0 || idx >= count - 1) break;

							n = remainedList[idx + 1];
							continue;
						}

						// cx records which member of n was left through. At the next node,
						// Clockwisable compares it with nmza or Jmzg to work out the entry side.
						if (dir == ExitDirection.Shape1Higher || dir == ExitDirection.Shape1Lower) {
							cx = n.Fmzx as T;
							if (dir == ExitDirection.Shape1Lower && !n.Tmzm)
								cx = n.Umzi as T;
						}
						else
							cx = n.nmza as T;

						var c1 = n.imz4[dir];
						if (c1 != null)
							parts.Add(c1 as T);

						// This walk has no check for getting back to its start, so it ends only
						// when Clockwisable returns Null.
						n = n.HmLM(dir, true);
					}
				}

				if (parts.Any() && hasFlow) {
					result.Add(parts);
					hasFlow = false;
					continue;
				}

				break;
			}

			while (true) {
				var remainedList = nodeList.Where(x => !x.HmzJ[ExitDirection.Shape1Higher]).ToList();
				var parts = new List<T>();

				if (!remainedList.Any()) break;

				var node = remainedList.First();
				var n0 = node;
				var isComplete = false;
				while (!n0.HmzJ[ExitDirection.Shape1Higher]) {
					// The loop condition guarantees HmzJ[Shape1Higher] is false here, so dir is
					// always Shape1Higher.
					var dir = !n0.HmzJ[ExitDirection.Shape1Higher] ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher;
					var cx = n0.imz4[dir];
					if (cx != null) {
						parts.Add(cx as T);
						if (!hasFlow) {
							if (n0.ymzu[dir] == RelativeOrientation.Inner || n0.ymzu[dir] == RelativeOrientation.Outwards)
								hasFlow = true;
						}
					}
					n0 = n0.HmLM(dir, true);
					if (n0 == node) {
						isComplete = true;
						break;
					}
				}

				// A group is kept only if the walk closed back on its start node, collected items
				// and had a flow step.
				if (isComplete && parts.Any() && hasFlow)
					result.Add(parts);

				hasFlow = false;
			}

			qxug.jxuU.fWqH(ref result);

			if (!maybeReverse) return result;

			return bmLw(result);
		}

		/// <summary>
		/// The entry side is Shape2Higher when cx is nmza, or is Jmzg on an Rmz3 node. Otherwise it
		/// is Shape1Higher, or Null when cx is null. Non-Tmzm nodes exit through Shape1Higher, and
		/// Tmzk nodes also keep an entry other than Shape2Higher. Either way the result is Null if
		/// that side's HmzJ is already set.
		/// </summary>
		private static ExitDirection Clockwisable(object n, object cx, out bool isDepend) {
			var node = (Jx7X) n;
			var from = cx == node.nmza || (node.Rmz3 && cx == node.Jmzg)
				? ExitDirection.Shape2Higher
				: ExitDirection.Shape1Higher;
			if (cx == null)
				from = ExitDirection.Null;

			ExitDirection dir;
			if (node.Tmzm) {
				// With both sides unmarked and GmLk and jmL3 each true for Parallel or Adjacent,
				// the walk keeps going in the entry direction.
				if (!node.HmzJ[ExitDirection.Shape1Higher] && !node.HmzJ[ExitDirection.Shape2Higher]
					&& (node.GmLk(RelativeOrientation.Parallel) || node.GmLk(RelativeOrientation.Adjacent))
					&& (node.jmL3(RelativeOrientation.Parallel) || node.jmL3(RelativeOrientation.Adjacent)))
					dir = from;
				else {
					// Otherwise it picks among the qmzq keys whose HmzJ is false. One key is taken
					// as is. With several, the first with a Parallel ymzu wins, or else the first
					// one.
					var n0 = node.qmzq.Keys.Where(x => !node.HmzJ[x]).ToList();
					if (n0.Count() == 1)
						dir = n0.First();
					else if (n0.Any()) {
						var n1 = n0.Where(x => node.ymzu[x] == RelativeOrientation.Parallel).ToList();
						dir = n1.Any() ? n1.First() : n0.First();
					}
					else
						dir = ExitDirection.Null;
				}
			}
			else {
				if (node.Tmzk)
					dir = from == ExitDirection.Shape2Higher ? ExitDirection.Shape1Higher : from;
				else
					dir = ExitDirection.Shape1Higher;

				if (node.HmzJ[dir])
					dir = ExitDirection.Null;
			}

			// isDepend is true when fmzs for the chosen side is 0. Outline discards it.
			isDepend = dir != ExitDirection.Null && node.fmzs[dir] == 0;
			return dir;
		}

		/// <summary>
		/// True only when ymzu[direction] is Parallel and direction appears in xmzE.
		/// </summary>
		private static bool bmLs(object n, ExitDirection direction) {
			var node = (Jx7X) n;
			if (node.ymzu[direction] == RelativeOrientation.Parallel) return xmzE.Any(x => x == direction);

			return false;
		}

		/// <summary>
		/// Works like Outline but with no flow filter. Its first-phase walk also stops when it gets
		/// back to its start node.
		/// </summary>
		internal static List<List<T>> UmLm<T>(List<Jx7X> nodeList) where T : lxqe.mxqK {

			var result = new List<List<T>>();

			while(true) {
				var remainedList = nodeList.Where(x => !x.HmzJ[ExitDirection.Shape1Higher]).ToList();
				var parts = new List<T>();
				var count = remainedList.Count();
				if (count > 0) {
					var n = remainedList.First();
					var n0 = n;
					T cx = null;
					var isInner = true;
					while (true) {
						var dir = OmLW(n, cx, isInner, out isInner);
						if (dir == ExitDirection.Null) {
							if (parts.Any()) break;

							var idx = remainedList.IndexOf(n);
							if (idx < 0 || idx >= count - 1) break;

							var n1 = remainedList[idx + 1];
							n0 = n1;
							n = n1;
							continue;
						}

						if (dir == ExitDirection.Shape1Higher || dir == ExitDirection.Shape1Lower) {
							cx = n.Fmzx as T;
							if (dir == ExitDirection.Shape1Lower && !n.Tmzm)
								cx = n.Umzi as T;
						}
						else
							cx = n.nmza as T;

						var c1 = n.imz4[dir];
						if (c1 != null)
							parts.Add(c1 as T);
						n = n.HmLM(dir, true);
						if (n == n0) break;
					}
				}

				if (parts.Any()) {
					result.Add(parts);
					continue;
				}

				break;
			}

			while (true) {
				var remainedList = nodeList.Where(x => !x.HmzJ[ExitDirection.Shape1Higher]).ToList();
				var parts = new List<T>();

				if (!remainedList.Any()) break;

				var node = remainedList.First();
				var n0 = node;
				var isComplete = false;
				// A Tmzm node may still be stepped through Shape2Higher after Shape1Higher is
				// marked.
				while (!n0.HmzJ[ExitDirection.Shape1Higher] || (n0.Tmzm && !n0.HmzJ[ExitDirection.Shape2Higher])) {
					var dir = !n0.HmzJ[ExitDirection.Shape1Higher] ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher;
					var cx = n0.imz4[dir];
					if (cx != null)
						parts.Add(cx as T);
					n0 = n0.HmLM(dir, true);
					if (n0 == node) {
						isComplete = true;
						break;
					}
				}

				if (isComplete)
					result.Add(parts);
			}

			return result;
		}

		/// <summary>
		/// For a Tmzm node with two free mmzI sides, it prefers the side whose ymzu is Outwards
		/// when the flag is set, or Inner when it is not. Otherwise it uses an XOR. Example: entry
		/// Shape2Higher with isParallel true gives true ^ true = false, so the result is
		/// Shape2Higher.
		/// </summary>
		private static ExitDirection OmLW(object n, object cx, bool outsideIsRight0, out bool outsideIsRight) {
			var node = (Jx7X) n;
			var isRight = outsideIsRight0;
			var from = cx == node.nmza || (node.Rmz3 && cx == node.Jmzg)
				? ExitDirection.Shape2Higher
				: ExitDirection.Shape1Higher;
			if (cx == null)
				from = ExitDirection.Null;

			ExitDirection dir = ExitDirection.Null;
			if (node.Tmzm) {
				var dirs = mmzI.Where(x => !node.HmzJ[x]).ToList();
				var isParallel = node.GmLk(RelativeOrientation.Parallel) && node.jmL3(RelativeOrientation.Parallel);
				if (dirs.Count() == 2) {
					var isFlow = false;
					if (cx != null) {
						var n0 = dirs.Where(x => node.ymzu[x] == (isRight ? RelativeOrientation.Outwards : RelativeOrientation.Inner)).ToList();
						isFlow = n0.Any();
						if (isFlow)
							dir = n0.First();
					}

					if (!isFlow)
						dir = (from == ExitDirection.Shape2Higher) ^ isParallel
							? ExitDirection.Shape1Higher
							: ExitDirection.Shape2Higher;
				}
				else if (dirs.Count() == 1)
					dir = dirs.First();
				else
					dir = ExitDirection.Null;
			}
			else {
				dir = from == ExitDirection.Shape2Higher ? ExitDirection.Shape1Higher : from;
				if (node.HmzJ[dir])
					dir = ExitDirection.Null;
			}

			// The flag changes only on an Inner or Outwards exit, where it becomes fmzs[dir] == 0.
			// On any other exit it carries over unchanged.
			if (dir != ExitDirection.Null
				&& (node.ymzu[dir] == RelativeOrientation.Inner || node.ymzu[dir] == RelativeOrientation.Outwards))
				outsideIsRight = node.fmzs[dir] == 0;
			else
				outsideIsRight = isRight;

			return dir;
		}
		#endregion
		
		#region Glyph
		/// <summary>
		/// Stops when no node remains or when OmLJ returns nothing, so a pass that makes no
		/// progress ends the loop.
		/// </summary>
		internal static List<CxQ7.WxQQ> FmLB(List<Jx7X> nodeList) {

			var result = new List<CxQ7.WxQQ>();
			if (!nodeList.Any()) return result;

			var remainedList = nodeList.Where(x => !x.HmzJ[ExitDirection.Shape1Higher]).ToList();
			while (remainedList.Any()) {
				var geometry = OmLJ(remainedList);
				if (!geometry.Any()) break;

				result.AddRange(geometry);
				remainedList = nodeList.Where(x => !x.HmzJ[ExitDirection.Shape1Higher]).ToList();
			}

			return result;
		}
		#endregion
	}
}
