/*
 * Combines closed vertex paths by finding where they cross, building a graph of crossing nodes,
 * and walking that graph to trace the output outlines. zn8Y and hn8R first classify how two single
 * paths relate through NnCv. They return a result directly when one path lies wholly in or out of
 * the other; otherwise they hand the normalized paths, 0.5 winding shapes and crossing pairs to
 * the graph stage. jn8n walks the graph, asking Gn8e for each exit, and Vn8E afterwards collects
 * loops the walks left untouched. Gn81 and un8l are the list-level entry points; en8c and Xn8I
 * apply the same steps to Nrvm shapes.
 */
using Quaratia.Platform.Drawing;
using Kdn;
using LrK2;
using prKE;
using System;
using System.Collections.Generic;

namespace Trbo
{
	public partial class Rrb8
	{
		/// <summary>
		/// Relates two single paths and returns the region the switch selects: nothing for None,
		/// this path's list for ThisIsInside, the other path's list for ThisIsOutside, and
		/// otherwise the traced pieces from jn8n.
		/// </summary>
		private static IEnumerable<List<ErKC>> zn8Y(List<ErKC> thisPath, List<ErKC> otherPath)
		{
			List<List<ErKC>> thisPaths = new List<List<ErKC>> { thisPath };
			List<List<ErKC>> otherPaths = new List<List<ErKC>> { otherPath };
			// Each path is wrapped in its own list so wcEC, which takes the list by ref and may
			// replace it, and icEt can normalize it before the relation test and the winding
			// shapes use it.
			drnJ.trno.wcEC<ErKC>(ref thisPaths);
			drnJ.trno.icEt<ErKC>(thisPaths);
			drnJ.trno.wcEC<ErKC>(ref otherPaths);
			drnJ.trno.icEt<ErKC>(otherPaths);
			List<ValueTypes.ValuePair<int, int>> pairs;
			VectorShapeRelation vectorShapeRelation = NnCv(thisPath, otherPath, out pairs);
			switch (vectorShapeRelation)
			{
			case VectorShapeRelation.None:
				return new List<List<ErKC>>();
			case VectorShapeRelation.Intersects:
				break;
			case VectorShapeRelation.ThisIsInside:
				return thisPaths;
			case VectorShapeRelation.ThisIsOutside:
				return otherPaths;
			}
			// Every winding shape in this class is built with the same 0.5 argument.
			arSO.KrS5<ErKC> thisShape = new arSO.KrS5<ErKC>(thisPaths, 0.5);
			arSO.KrS5<ErKC> otherShape = new arSO.KrS5<ErKC>(otherPaths, 0.5);
			// jn8n receives thisPath and otherPath as given, each wrapped by B2eT, while the
			// winding shapes are built from the normalized lists.
			return jn8n(FHt.jHD.B2eT<List<ErKC>>(thisPath), FHt.jHD.B2eT<List<ErKC>>(otherPath), thisShape, otherShape, pairs);
		}
		/// <summary>
		/// Builds crossing nodes with hnCK, then traces one closed path per pass of the outer loop
		/// until a pass yields no vertices. Vn8E then appends loops the passes did not reach.
		/// </summary>
		private static IEnumerable<List<ErKC>> jn8n(List<List<ErKC>> thisPaths, List<List<ErKC>> otherPaths, arSO.KrS5<ErKC> thisShape, arSO.KrS5<ErKC> otherShape, List<ValueTypes.ValuePair<int, int>> pairs)
		{
			List<Rrb8> nodes = hnCK<ErKC>(thisPaths, otherPaths, thisShape, otherShape, pairs);
			List<List<ErKC>> results = new List<List<ErKC>>();
			while (true)
			{
				bool reverse = false;
				bool decided = false;
				List<ErKC> path = new List<ErKC>();
				// Walks start at nodes whose qn8d is set; if F2en rejects that set, nodes with no
				// Shape1Lower count in Tn8J are used instead.
				List<Rrb8> startNodes = FHt.jHD.c2ed<Rrb8>(FHt.jHD.G2Em<Rrb8>(nodes, node => node.qn8d));
				if (!FHt.jHD.F2en<Rrb8>(startNodes))
				{
					startNodes = FHt.jHD.c2ed<Rrb8>(FHt.jHD.G2Em<Rrb8>(nodes, node => node.Tn8J[ExitDirection.Shape1Lower] == 0));
				}
				int count = startNodes.Count;
				bool orientation = true;
				if (count > 0)
				{
					Rrb8 current = startNodes[0];
					Rrb8 start = current;
					ExitDirection lastDirection = ExitDirection.Null;
					while (true)
					{
						ExitDirection direction = Gn8e(current, lastDirection, orientation);
						// The first exit that sn08 accepts fixes the winding of the whole traced
						// path: starting along Shape1Lower means the vertices are reversed before
						// they are stored.
						if (!decided && sn08(direction))
						{
							decided = true;
							reverse = direction == ExitDirection.Shape1Lower;
						}
						// A Null exit ends the walk if path already passes F2en. Otherwise the
						// walk moves to the next start node, and it stops once the last start node
						// is used up.
						if (direction == ExitDirection.Null)
						{
							if (FHt.jHD.F2en<ErKC>(path))
							{
								break;
							}
							int index = startNodes.IndexOf(current);
							if (index < 0 || index >= count - 1)
							{
								break;
							}
							Rrb8 next = startNodes[index + 1];
							start = next;
							current = next;
							continue;
						}
						// The orientation passed to Gn8e is refreshed only on unset or Outwards
						// exits, so it carries over across Parallel and Adjacent steps.
						if (current.Dn8s[direction] == default(RelativeOrientation) || current.Dn8s[direction] == RelativeOrientation.Outwards)
						{
							orientation = fn85(current, direction);
						}
						if (current.Bn89[direction] != null)
						{
							path.Add(current.Bn89[direction] as ErKC);
						}
						// The walk stops on getting back to its start node, which closes the
						// traced loop.
						current = current.XnCF(direction, false);
						lastDirection = direction;
						if (current == start)
						{
							break;
						}
					}
				}
				if (!FHt.jHD.F2en<ErKC>(path))
				{
					break;
				}
				// The reverse flag set by the first decided exit chooses whether path is stored as
				// traced or through EcOc.
				results.Add(reverse ? GrxU.urxJ.EcOc<ErKC>(path) : path);
			}
			// The clockWise argument false feeds the keep test in Vn8E.
			Vn8E<ErKC>(nodes, results, false);
			return results;
		}
		/// <summary>
		/// Applies hn8R to the shape's yIOu outline and otherPath, normalizes the resulting paths,
		/// turns them into shapes with VnCD, and passes these with the source's EIOl paths to Xn8I.
		/// </summary>
		private static IEnumerable<Nrvm> en8c(object shape, List<ErKC> otherPath)
		{
			Nrvm source = (Nrvm)shape;
			// WIO1 runs on the source before its yIOu and EIOl are read.
			source.WIO1();
			List<List<ErKC>> paths = hn8R(source.yIOu, otherPath);
			drnJ.trno.wcEC<ErKC>(ref paths);
			drnJ.trno.icEt<ErKC>(paths);
			return Xn8I(VnCD(paths), source.EIOl);
		}
		/// <summary>
		/// Returns shapes unchanged when F2en rejects paths. Otherwise it reworks paths against
		/// each shape's EIOl, pairs the outlines with Xn8g, and adds zn8Y pieces for every outline
		/// and inner path pair.
		/// </summary>
		private static List<Nrvm> Xn8I(List<Nrvm> shapes, List<List<ErKC>> paths)
		{
			if (!FHt.jHD.F2en<List<ErKC>>(paths))
			{
				return shapes;
			}
			foreach (Nrvm shape in shapes)
			{
				// Each iteration feeds the output of the previous wnCC call back in, so later
				// shapes work on already reduced paths.
				paths = FHt.jHD.c2ed<List<ErKC>>(wnCC(paths, shape.EIOl));
			}
			List<Nrvm> pathShapes = VnCD(paths);
			List<List<ErKC>> outlines = FHt.jHD.c2ed<List<ErKC>>(FHt.jHD.Select<Nrvm, List<ErKC>>(shapes, shape => shape.yIOu));
			List<Nrvm> results = Xn8g(outlines, FHt.jHD.c2ed<List<ErKC>>(FHt.jHD.Select<Nrvm, List<ErKC>>(pathShapes, shape => shape.yIOu)));
			foreach (List<ErKC> outline in outlines)
			{
				foreach (Nrvm pathShape in pathShapes)
				{
					foreach (List<ErKC> innerPath in pathShape.EIOl)
					{
						IEnumerable<List<ErKC>> pieces = zn8Y(outline, innerPath);
						if (pieces != null)
						{
							results.AddRange(VnCD(FHt.jHD.c2ed<List<ErKC>>(pieces)));
						}
					}
				}
			}
			return results;
		}
		/// <summary>
		/// Repeatedly takes the first node that has qn8d set and Shape1Higher unvisited, follows
		/// cn8x along Shape1Higher, and adds the loop's vertices to paths when it closes and keep
		/// holds. Each node followed is then marked visited in every direction, so it is not taken
		/// again.
		/// </summary>
		private static void Vn8E<TVertex>(List<Rrb8> nodes, List<List<TVertex>> paths, bool clockWise) where TVertex : vrx0.CrxQ
		{
			List<Rrb8> loopList = null;
			while (true)
			{
				List<Rrb8> pending = FHt.jHD.c2ed<Rrb8>(FHt.jHD.G2Em<Rrb8>(nodes, node => node.qn8d && !node.Pn86[ExitDirection.Shape1Higher]));
				if (!FHt.jHD.F2en<Rrb8>(pending))
				{
					break;
				}
				Rrb8 firstNode = pending[0];
				bool firstOpen = firstNode.Tn8J[ExitDirection.Shape1Higher] == 0;
				bool secondOpen = firstNode.Tn8J[ExitDirection.Shape2Higher] == 0;
				ExitDirection first = FHt.jHD.First<ExitDirection>(mn8M, direction => firstNode.Dn8s[direction] == RelativeOrientation.Parallel);
				// keep is the XOR of four flags. For example, firstOpen true, secondOpen false,
				// inC4 false and clockWise false give true; also setting clockWise gives false.
				bool keep = firstOpen ^ secondOpen ^ inC4(firstNode, first) ^ clockWise;
				Rrb8 current = firstNode;
				loopList = new List<Rrb8>();
				// The walk stops at a node without qn8d or at one with any visited mn8M direction,
				// so only a loop that closes on firstNode is stored.
				while (current.qn8d && !current.Pn86[ExitDirection.Shape1Higher] && !FHt.jHD.b2eI<ExitDirection>(mn8M, direction => current.Pn86[direction]))
				{
					loopList.Add(current);
					current = current.cn8x[ExitDirection.Shape1Higher];
					if (current == firstNode)
					{
						break;
					}
				}
				if (current == firstNode && keep)
				{
					paths.Add(FHt.jHD.c2ed<TVertex>(FHt.jHD.Select<Rrb8, TVertex>(loopList, node => node.Bn89[ExitDirection.Shape1Higher] as TVertex)));
				}
				foreach (Rrb8 item in loopList)
				{
					foreach (ExitDirection direction in FHt.jHD.c2ed<ExitDirection>(item.Pn86.Keys))
					{
						item.Pn86[direction] = true;
					}
				}
			}
		}
		/// <summary>
		/// Chooses the next exit from a node. A node without qn8d keeps the last direction, or
		/// returns Null if that direction is visited. Otherwise it drops the direction Mn8w maps
		/// the last one to and prefers unvisited exits, narrowing in order to Adjacent ones, then
		/// Parallel ones, then those whose fn85 matches lastOrientation.
		/// </summary>
		private static ExitDirection Gn8e(object current, ExitDirection lastDecision, bool lastOrientation)
		{
			Rrb8 node = (Rrb8)current;
			if (!node.qn8d)
			{
				if (node.Pn86[lastDecision])
				{
					lastDecision = ExitDirection.Null;
				}
				return lastDecision;
			}
			ExitDirection taboo = Mn8w[lastDecision];
			List<ExitDirection> candidates = FHt.jHD.c2ed<ExitDirection>(FHt.jHD.G2Em<ExitDirection>(mn8M, direction => direction != taboo));
			List<ExitDirection> open = FHt.jHD.c2ed<ExitDirection>(FHt.jHD.G2Em<ExitDirection>(candidates, direction => !node.Pn86[direction]));
			if (open.Count == 1)
			{
				return open[0];
			}
			if (FHt.jHD.F2en<ExitDirection>(open))
			{
				List<ExitDirection> adjacent = FHt.jHD.c2ed<ExitDirection>(FHt.jHD.G2Em<ExitDirection>(open, direction => node.Dn8s[direction] == RelativeOrientation.Adjacent));
				if (adjacent.Count == 1)
				{
					return adjacent[0];
				}
				if (FHt.jHD.F2en<ExitDirection>(adjacent))
				{
					open = adjacent;
				}
				List<ExitDirection> parallel = FHt.jHD.c2ed<ExitDirection>(FHt.jHD.G2Em<ExitDirection>(open, direction => node.Dn8s[direction] == RelativeOrientation.Parallel));
				if (parallel.Count == 1)
				{
					return parallel[0];
				}
				// With no previous direction, the first Parallel exit is taken without checking
				// orientation.
				if (lastDecision == ExitDirection.Null)
				{
					return parallel[0];
				}
				List<ExitDirection> choices = FHt.jHD.F2en<ExitDirection>(parallel) ? parallel : open;
				List<ExitDirection> matching = FHt.jHD.c2ed<ExitDirection>(FHt.jHD.G2Em<ExitDirection>(choices, direction => fn85(node, direction) == lastOrientation));
				// When zero or several exits match the orientation, the first of the choices is
				// used.
				if (matching.Count != 1)
				{
					return choices[0];
				}
				return matching[0];
			}
			// With no unvisited candidates, the walk keeps going straight if the last direction is
			// unvisited and Parallel or Adjacent. Otherwise it takes the first candidate other
			// than the last direction, or Null if none is left.
			if (lastDecision != ExitDirection.Null && !node.Pn86[lastDecision] && (node.Dn8s[lastDecision] == RelativeOrientation.Parallel || node.Dn8s[lastDecision] == RelativeOrientation.Adjacent))
			{
				return lastDecision;
			}
			List<ExitDirection> remaining = FHt.jHD.c2ed<ExitDirection>(FHt.jHD.G2Em<ExitDirection>(candidates, direction => direction != lastDecision));
			if (FHt.jHD.F2en<ExitDirection>(remaining))
			{
				return remaining[0];
			}
			return ExitDirection.Null;
		}
		/// <summary>
		/// Returns shapes unchanged when F2en rejects either input. Otherwise it converts both
		/// inputs with Kcer, splits off the paths that pass YcE1, and merges the rest of each side
		/// through KnCb and nn83. It then passes the merged and accepted paths to b2e3 and converts
		/// each resulting path with xceG.
		/// </summary>
		public static List<List<frKT>> Gn81(List<List<frKT>> shapes, List<List<frKT>> otherShapes)
		{
			if (!FHt.jHD.F2en<List<frKT>>(shapes) || !FHt.jHD.F2en<List<frKT>>(otherShapes))
			{
				return shapes;
			}
			List<List<ErKC>> rest;
			IEnumerable<List<ErKC>> accepted = Hn8u(drnJ.trno.Kcer(shapes), out rest);
			List<List<ErKC>> otherRest;
			// Only the rest list of otherShapes is used further on; its accepted part is not
			// returned.
			Hn8u(drnJ.trno.Kcer(otherShapes), out otherRest);
			IEnumerable<List<ErKC>> merged = nn83(FHt.jHD.c2ed<List<ErKC>>(KnCb(rest)), FHt.jHD.c2ed<List<ErKC>>(KnCb(otherRest)));
			// A null result from nn83 makes the whole call return null.
			if (merged == null)
			{
				return null;
			}
			IEnumerable<List<frKT>> enumerable = FHt.jHD.Select<List<ErKC>, List<frKT>>(FHt.jHD.b2e3<List<ErKC>>(merged, accepted), new kHp.VHP<List<ErKC>, List<frKT>>(drnJ.trno.xceG<ErKC>));
			return FHt.jHD.c2ed<List<frKT>>(enumerable);
		}
		/// <summary>
		/// Splits paths by YcE1, keeping input order: passing paths are returned and all others go
		/// to rest.
		/// </summary>
		private static IEnumerable<List<ErKC>> Hn8u(List<List<ErKC>> paths, out List<List<ErKC>> rest)
		{
			List<List<ErKC>> result = new List<List<ErKC>>();
			rest = new List<List<ErKC>>();
			foreach (List<ErKC> item in paths)
			{
				if (drnJ.trno.YcE1<ErKC>(item))
				{
					result.Add(item);
				}
				else
				{
					rest.Add(item);
				}
			}
			return result;
		}
		/// <summary>
		/// Keeps the paths of both sides that en8F does not report as intersecting, other side
		/// first, dropping any that F2en rejects. It appends the gn8i pieces, and merges through
		/// XnCR only when merge is set.
		/// </summary>
		internal static List<List<TVertex>> un8l<TVertex>(List<List<TVertex>> shapes, List<List<TVertex>> otherShapes, bool merge) where TVertex : vrx0.CrxQ
		{
			if (!FHt.jHD.F2en<List<TVertex>>(shapes) || !FHt.jHD.F2en<List<TVertex>>(otherShapes))
			{
				return shapes;
			}
			arSO.KrS5<TVertex> thisWindingShape = new arSO.KrS5<TVertex>(shapes, 0.5);
			arSO.KrS5<TVertex> otherWindingShape = new arSO.KrS5<TVertex>(otherShapes, 0.5);
			en8F<TVertex>(thisWindingShape, otherWindingShape, out List<List<TVertex>> thisIntersectingPaths, out List<List<TVertex>> otherIntersectingPaths, out List<ValueTypes.ValuePair<int, int>> pairs);
			List<List<TVertex>> thisFreePaths = FHt.jHD.c2ed<List<TVertex>>(FHt.jHD.G2Em<List<TVertex>>(shapes, path => !thisIntersectingPaths.Contains(path)));
			List<List<TVertex>> result = FHt.jHD.c2ed<List<TVertex>>(FHt.jHD.G2Em<List<TVertex>>(FHt.jHD.c2ed<List<TVertex>>(FHt.jHD.G2Em<List<TVertex>>(otherShapes, path => !otherIntersectingPaths.Contains(path))), path => FHt.jHD.F2en<TVertex>(path)));
			List<List<TVertex>> keptPaths = FHt.jHD.c2ed<List<TVertex>>(FHt.jHD.G2Em<List<TVertex>>(thisFreePaths, path => FHt.jHD.F2en<TVertex>(path)));
			result.AddRange(keptPaths);
			// With no intersecting paths on either side and nothing kept, the result is null
			// rather than an empty list.
			if (thisIntersectingPaths.Count == 0 && otherIntersectingPaths.Count == 0 && !FHt.jHD.F2en<List<TVertex>>(result))
			{
				return null;
			}
			List<List<TVertex>> pieces = gn8i<TVertex>(thisIntersectingPaths, otherIntersectingPaths, thisWindingShape, otherWindingShape, pairs);
			result.AddRange(pieces);
			if (!merge)
			{
				return result;
			}
			return XnCR<TVertex>(result);
		}
		/// <summary>
		/// Mirrors zn8Y with a different outcome per relation: ThisIsInside gives no paths,
		/// ThisIsOutside gives both paths, the default relation gives this path's list, and
		/// anything else goes to gn8i.
		/// </summary>
		private static List<List<ErKC>> hn8R(List<ErKC> thisPath, List<ErKC> otherPath)
		{
			List<List<ErKC>> thisPaths = new List<List<ErKC>> { thisPath };
			List<List<ErKC>> otherPaths = new List<List<ErKC>> { otherPath };
			drnJ.trno.wcEC<ErKC>(ref thisPaths);
			drnJ.trno.icEt<ErKC>(thisPaths);
			drnJ.trno.wcEC<ErKC>(ref otherPaths);
			drnJ.trno.icEt<ErKC>(otherPaths);
			List<ValueTypes.ValuePair<int, int>> pairs;
			VectorShapeRelation vectorShapeRelation = NnCv(thisPath, otherPath, out pairs);
			if (vectorShapeRelation == VectorShapeRelation.ThisIsInside)
			{
				return new List<List<ErKC>>();
			}
			if (vectorShapeRelation == VectorShapeRelation.ThisIsOutside)
			{
				return new List<List<ErKC>>
				{
					thisPath,
					otherPath
				};
			}
			if (vectorShapeRelation == default(VectorShapeRelation))
			{
				return thisPaths;
			}
			arSO.KrS5<ErKC> thisShape = new arSO.KrS5<ErKC>(thisPaths, 0.5);
			arSO.KrS5<ErKC> otherShape = new arSO.KrS5<ErKC>(otherPaths, 0.5);
			return gn8i<ErKC>(thisPaths, otherPaths, thisShape, otherShape, pairs);
		}
	}
}
