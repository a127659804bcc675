/*
 * Defines a value type for one path node: an anchor point, optional in and out handles (NaN when
 * absent), and a flag for whether a segment leaves the node. Static helpers build node lists from
 * flat point sequences or segment lists, reverse them, rotate them and adjust their flags, and
 * test whether handles coincide with anchors. Lists are treated as cyclic, so node 0 follows the
 * last node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;
using YgM;
using Shared.Numerics;
using Wgh;

namespace CxA6
{
	public struct lxAZ
	{
		public vxqL Mm7B;

		public vxqL ym7J;

		public vxqL Gm7u;

		private bool Xm7q;

		/// <summary>
		/// Sentinel with every coordinate NaN; vm7v reports true for it.
		/// </summary>
		public static readonly lxAZ Im74 = new lxAZ(vxqL.NaN, vxqL.NaN, vxqL.NaN, higherSegmentExists: false);

		public bool HigherSegmentExists
		{
			get
			{
				return Xm7q;
			}
			set
			{
				Xm7q = value;
			}
		}

		public bool vm7v()
		{
			return Mm7B.IsNaN();
		}

		public bool Rm7m()
		{
			return !ym7J.IsNaN() && !Gm7u.IsNaN();
		}

		public lxAZ(vxqL point, bool higherSegmentExists)
		{
			Mm7B = point;
			ym7J = vxqL.NaN;
			Gm7u = vxqL.NaN;
			Xm7q = higherSegmentExists;
		}

		public lxAZ(vxqL point, vxqL inHandle, vxqL outHandle, bool higherSegmentExists)
		{
			// Clearing the struct first lets the property setter on the next lines run before
			// every field has been assigned.
			this = default(lxAZ);
			Mm7B = point;
			ym7J = inHandle;
			Gm7u = outHandle;
			HigherSegmentExists = higherSegmentExists;
		}

		public static bool operator ==(lxAZ left, lxAZ right)
		{
			// Anchors must match exactly, but two absent (NaN) handles count as equal.
			return left.Mm7B == right.Mm7B && left.ym7J.EqualsOrBothNaN(right.ym7J) && left.Gm7u.EqualsOrBothNaN(right.Gm7u) && left.HigherSegmentExists == right.HigherSegmentExists;
		}

		public static bool operator !=(lxAZ left, lxAZ right)
		{
			return !(left == right);
		}

		public bool pmDU(lxAZ other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj is lxAZ)
			{
				return pmDU((lxAZ)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return (((Mm7B.GetHashCode() * 397 ^ ym7J.GetHashCode()) * 397 ^ Gm7u.GetHashCode()) * 397) ^ HigherSegmentExists.GetHashCode();
		}

		/// <summary>
		/// Moves the anchor to vL and shifts both handles by the same offset, so handle positions
		/// relative to the anchor stay the same.
		/// </summary>
		public void PmDY(vxqL vL)
		{
			vxqL offset = vL - Mm7B;
			Mm7B = vL;
			ym7J += offset;
			Gm7u += offset;
		}

		public void lmD6(vxqL vL)
		{
			Mm7B += vL;
			ym7J += vL;
			Gm7u += vL;
		}

		/// <summary>
		/// True for an empty list. True for one or two nodes with no flagged node, or with exactly
		/// one flagged node whose out handle and the next node's in handle are each absent or on
		/// their anchors. False for more than two nodes or two flagged nodes.
		/// </summary>
		public static bool MmDr(IList<lxAZ> nodes)
		{
			if (nodes.Count > 2)
			{
				return false;
			}
			int index = -1;
			lxAZ node;
			for (int i = 0; i < nodes.Count; i++)
			{
				node = nodes[i];
				if (node.HigherSegmentExists)
				{
					if (index > -1)
					{
						return false;
					}
					index = i;
				}
			}
			if (index == -1)
			{
				return true;
			}
			node = nodes[index];
			if (!node.vmDX())
			{
				return false;
			}
			// Advances the index with wrap-around, so with two nodes and index 1 the next node
			// checked is node 0.
			NumberExtensions.IncrementWrap(nodes.Count, ref index);
			node = nodes[index];
			return node.dmDA();
		}

		public lxAZ PmDp(igb<vxqL, vxqL> map)
		{
			vxqL point = map.Invoke(Mm7B);
			// Handles for which IsNaN() holds are not mapped and become NaN.
			vxqL inHandle = ((!ym7J.IsNaN()) ? map.Invoke(ym7J) : vxqL.NaN);
			vxqL outHandle = ((!Gm7u.IsNaN()) ? map.Invoke(Gm7u) : vxqL.NaN);
			return new lxAZ(point, inHandle, outHandle, HigherSegmentExists);
		}

		/// <summary>
		/// True when the out handle is absent or sits exactly on the anchor.
		/// </summary>
		public bool vmDX()
		{
			if (Gm7u.IsNaN())
			{
				return true;
			}
			return Gm7u == Mm7B;
		}

		public bool dmDA()
		{
			if (!ym7J.IsNaN())
			{
				return ym7J == Mm7B;
			}
			return true;
		}

		/// <summary>
		/// True when both nodes share an anchor, the first has no effective out handle and the
		/// second has no effective in handle.
		/// </summary>
		public static bool xmDj(lxAZ first, lxAZ second)
		{
			if (first.vmDX() && first.Mm7B == second.Mm7B)
			{
				return second.dmDA();
			}
			return false;
		}

		/// <summary>
		/// Reads a closed path laid out as P0, O0, then repeated I, P, O. For P0, O0, I1, P1, O1,
		/// I0 the trailing I0 becomes node 0's in handle.
		/// </summary>
		public static IEnumerable<lxAZ> vmDL(IEnumerable<vxqL> points)
		{
			using IEnumerator<vxqL> enumerator = points.GetEnumerator();
			enumerator.MoveNext();
			vxqL firstPoint = enumerator.Current;
			enumerator.MoveNext();
			vxqL firstOutHandle = enumerator.Current;
			List<lxAZ> nodes = new List<lxAZ>();
			nodes.Add(new lxAZ(firstPoint, vxqL.NaN, firstOutHandle, higherSegmentExists: true));
			vxqL inHandle;
			while (true)
			{
				enumerator.MoveNext();
				inHandle = enumerator.Current;
				if (!enumerator.MoveNext())
				{
					break;
				}
				vxqL point = enumerator.Current;
				enumerator.MoveNext();
				vxqL outHandle = enumerator.Current;
				nodes.Add(new lxAZ(point, inHandle, outHandle, higherSegmentExists: true));
			}
			nodes[0] = new lxAZ(firstPoint, inHandle, firstOutHandle, higherSegmentExists: true);
			return nodes;
		}

		/// <summary>
		/// Reads an open path as P0, O0, I1, P1. The final node gets no out handle and its flag is
		/// false.
		/// </summary>
		public static IEnumerable<lxAZ> mmDz(IEnumerable<vxqL> points)
		{
			using IEnumerator<vxqL> enumerator = points.GetEnumerator();
			enumerator.MoveNext();
			vxqL firstPoint = enumerator.Current;
			enumerator.MoveNext();
			vxqL firstOutHandle = enumerator.Current;
			List<lxAZ> nodes = new List<lxAZ>();
			nodes.Add(new lxAZ(firstPoint, vxqL.NaN, firstOutHandle, higherSegmentExists: true));
			while (true)
			{
				enumerator.MoveNext();
				vxqL inHandle = enumerator.Current;
				enumerator.MoveNext();
				vxqL point = enumerator.Current;
				if (!enumerator.MoveNext())
				{
					nodes.Add(new lxAZ(point, inHandle, vxqL.NaN, higherSegmentExists: false));
					break;
				}
				nodes.Add(new lxAZ(point, inHandle, enumerator.Current, higherSegmentExists: true));
			}
			return nodes;
		}

		public static IEnumerable<lxAZ> Bm7w(List<LxAn.xxAf> segments, bool dropCoincidentHandles)
		{
			// Each node's in handle comes from the segment before it, and node 0's comes from the
			// last segment. Last() throws on an empty list.
			LxAn.xxAf previous = segments.Last();
			List<lxAZ> nodes = new List<lxAZ>();
			foreach (LxAn.xxAf item in segments)
			{
				vxqL point = item.kWTe;
				vxqL inHandle = previous.Imnn;
				vxqL outHandle = item.GmnU;
				if (dropCoincidentHandles)
				{
					if (point == inHandle)
					{
						inHandle = vxqL.NaN;
					}
					if (point == outHandle)
					{
						outHandle = vxqL.NaN;
					}
				}
				nodes.Add(new lxAZ(point, inHandle, outHandle, item.LmUt));
				previous = item;
			}
			return nodes;
		}

		public lxAZ Bm7t(bool higherSegmentExists)
		{
			return new lxAZ(Mm7B, Gm7u, ym7J, higherSegmentExists);
		}

		/// <summary>
		/// Reverses the order and swaps each node's handles. Each node takes the flag of the node
		/// before it in the original order. With three nodes, reversed[1] is nodes[1] carrying
		/// nodes[0]'s flag.
		/// </summary>
		public static IEnumerable<lxAZ> Ym7h(List<lxAZ> nodes)
		{
			int count = nodes.Count;
			lxAZ[] reversed = new lxAZ[count];
			lxAZ previous = nodes[count - 1];
			for (int i = count - 1; i >= 0; i--)
			{
				lxAZ current = nodes[count - i - 1];
				reversed[i] = current.Bm7t(previous.HigherSegmentExists);
				previous = current;
			}
			return reversed;
		}

		public static void Pm7M(List<lxAZ> nodes)
		{
			// List indexing returns struct copies, so each node is removed, changed and re-added.
			// With one node, the true flag set last wins.
			lxAZ last = nodes.Last();
			nodes.RemoveAt(nodes.Count - 1);
			last.HigherSegmentExists = false;
			nodes.Add(last);
			lxAZ first = nodes.First();
			nodes.RemoveAt(0);
			first.HigherSegmentExists = true;
			nodes.Insert(0, first);
		}

		/// <summary>
		/// Rotates the list so the last non-final node with a false flag becomes the final node.
		/// Flags T, F, T, T give the order n2, n3, n0, n1.
		/// </summary>
		public static void cm7y(List<lxAZ> nodes)
		{
			int index = -1;
			for (int i = 0; i < nodes.Count - 1; i++)
			{
				lxAZ node = nodes[i];
				if (!node.HigherSegmentExists)
				{
					index = i;
				}
			}
			if (index >= 0)
			{
				List<lxAZ> range = nodes.GetRange(0, index + 1);
				nodes.RemoveRange(0, index + 1);
				nodes.AddRange(range);
			}
		}
	}
}
