/*
 * Adds decorations to both ends of a line. For each end whose style is not None, it works out a
 * tip and a direction from the end segment, then appends the tail and head shapes from inmD to
 * dnUn. The two hollow-circle styles also get a circle outline, and a nonzero inset trims the
 * segment back. Trimming walks the segment's edge lists by distance, from the front with
 * FindPointFromStart and from the back with FindPointFromEnd, and then either cuts at the point
 * found or clears the edges. startSegment and endSegment must be set before AddArrowHeads runs.
 */
using System.Linq;
using System.Collections.Generic;
using MelsaVanLineGeometryNode = trxb.urxV;
using MelsaVanLinePoint = GrxU.urxJ;
using Enumerable = System.Linq.Enumerable;


namespace krKg
{
	public class HrKS : CrKv.RrKh
	{
		/// <summary>
		/// Segment for the start decoration; AnU7 measures along it and TrimStartSegment shortens
		/// it.
		/// </summary>
		internal QrKw.vrKW startSegment;
		/// <summary>
		/// Segment for the end decoration; qnU2 measures along it and TrimEndSegment shortens it.
		/// </summary>
		internal QrKw.vrKW endSegment;

		public HrKS()
		{
			Lraj.eraw.uYtZJ6();
		}

		internal void AddArrowHeads()
		{
			if (znUY.Icms != Quaratia.Platform.ArrowStyle.None)
			{
				irxv.srxh startDirection = startSegment.WFQ8(0.0);
				irxv.srxh startTip = startSegment.ucO7;
				// A tail length above 0.0001 moves the tip back along the segment by that length
				// and takes the direction there; otherwise the tip stays at ucO7 and the WFQ8
				// value at parameter 0 is divided by its VcjF value.
				double startTailLength = CrKv.RrKh.EnmH(znUY.Icms, cnUq);
				if (startTailLength > 0.0001)
				{
					startTip = CrKv.RrKh.AnU7(startSegment, startTailLength, out startDirection);
				}
				else
				{
					double directionLength = startDirection.VcjF();
					startDirection = startDirection / directionLength;
				}

				if (!startTip.Kcjm())
				{
					Quaratia.Platform.ArrowStyle startTailStyle = l50.i5Q.Tqli(znUY.Icms);
					// The start direction is negated here, whereas the end side passes its
					// direction to inmD unchanged.
					dnUn.AddRange(inmD(-startDirection, startTip, startTailStyle));

					if (znUY.Icms == Quaratia.Platform.ArrowStyle.CrowHollowCircle || znUY.Icms == Quaratia.Platform.ArrowStyle.CrossBarHollowCircle)
					{
						// The outline height grows with cnUq: for cnUq = 2 it is 5.0 + 3.6 = 8.6,
						// and znz9 also receives half of that, 4.3.
						List<MelsaVanLinePoint> startOutline = BuildStartOutline(startSegment, 5.0 + 1.8 * cnUq);
						if (Enumerable.Any<MelsaVanLinePoint>(startOutline))
						{
							dnUn.Add(startOutline);
						}
					}

					// Trimming happens only when the inset is nonzero beyond 1E-05, and only after
					// the tail shapes were built from the untrimmed segment.
					double startInset = Gnma(znUY.Icms);
					if (!global::MathUtilities.MathExtensions.IsZero(startInset, 1E-05))
					{
						TrimStartSegment(startSegment, startInset);
					}
				}

				// The head is computed after any trim of startSegment, and it is skipped when the
				// tip comes back as Kcjm.
				Quaratia.Platform.ArrowStyle startHeadStyle = l50.i5Q.Eql3(znUY.Icms);
				if (startHeadStyle != Quaratia.Platform.ArrowStyle.None)
				{
					double startHeadLength = CrKv.RrKh.InmV(znUY.Icms, cnUq);
					irxv.srxh startHeadDirection;
					irxv.srxh startHeadTip = CrKv.RrKh.AnU7(startSegment, startHeadLength, out startHeadDirection);
					if (!startHeadTip.Kcjm())
					{
						dnUn.AddRange(inmD(-startHeadDirection, startHeadTip, startHeadStyle));
					}
				}
			}

			// A None end style returns here; the start side was handled independently above.
			if (znUY.dcmx == Quaratia.Platform.ArrowStyle.None)
			{
				return;
			}

			irxv.srxh endDirection = endSegment.WFQ8(1.0);
			irxv.srxh endTip = endSegment.UcOj;
			double endTailLength = CrKv.RrKh.EnmH(znUY.dcmx, cnUq);
			if (endTailLength > 0.0001)
			{
				endTip = CrKv.RrKh.qnU2(endSegment, endTailLength, out endDirection);
			}
			else
			{
				double directionLength = endDirection.VcjF();
				endDirection = endDirection / directionLength;
			}

			if (!endTip.Kcjm())
			{
				Quaratia.Platform.ArrowStyle endTailStyle = l50.i5Q.Tqli(znUY.dcmx);
				dnUn.AddRange(inmD(endDirection, endTip, endTailStyle));

				if (znUY.dcmx == Quaratia.Platform.ArrowStyle.CrowHollowCircle || znUY.dcmx == Quaratia.Platform.ArrowStyle.CrossBarHollowCircle)
				{
					List<MelsaVanLinePoint> endOutline = BuildEndOutline(endSegment, 5.0 + 1.8 * cnUq);
					if (Enumerable.Any<MelsaVanLinePoint>(endOutline))
					{
						dnUn.Add(endOutline);
					}
				}

				double endInset = Gnma(znUY.dcmx);
				if (!global::MathUtilities.MathExtensions.IsZero(endInset, 1E-05))
				{
					TrimEndSegment(endSegment, endInset);
				}
			}

			Quaratia.Platform.ArrowStyle endHeadStyle = l50.i5Q.Eql3(znUY.dcmx);
			if (endHeadStyle == Quaratia.Platform.ArrowStyle.None)
			{
				return;
			}

			double endHeadLength = CrKv.RrKh.InmV(znUY.dcmx, cnUq);
			irxv.srxh endHeadDirection;
			irxv.srxh endHeadTip = CrKv.RrKh.qnU2(endSegment, endHeadLength, out endHeadDirection);
			if (!endHeadTip.Kcjm())
			{
				dnUn.AddRange(inmD(endHeadDirection, endHeadTip, endHeadStyle));
			}
		}

		/// <summary>
		/// Builds one geometry from node.lnDP, stores it as the only entry of a new CnDa list on
		/// the node, and lets BnzW turn the node into point lists. It returns the first list, or an
		/// empty list when BnzW yields none.
		/// </summary>
		private List<MelsaVanLinePoint> BuildStartOutline(QrKw.vrKW node, double line_height)
		{
			double offset;
			MelsaVanLineGeometryNode geometry = trxb.urxV.znz9(0, 0.0, line_height, node.lnDP, line_height / 2.0, out offset);
			List<trxb.urxV> list = new List<trxb.urxV>();
			list.Add(geometry);
			node.CnDa = list;
			List<List<MelsaVanLinePoint>> array = new List<List<MelsaVanLinePoint>>();
			List<QrKw.vrKW> list2 = new List<QrKw.vrKW>();
			list2.Add(node);
			trxb.urxV.BnzW(list2, array, true);
			if (Enumerable.Any<List<MelsaVanLinePoint>>(array))
			{
				return Enumerable.First<List<MelsaVanLinePoint>>(array);
			}
			return new List<MelsaVanLinePoint>();
		}

		/// <summary>
		/// Works like BuildStartOutline, but starts from HnDW and stores geometry.Onzm() instead of
		/// the geometry; any argument that is not a QrKw.vrKW throws InvalidCastException at the
		/// casts.
		/// </summary>
		private static List<MelsaVanLinePoint> BuildEndOutline(object node, double line_height)
		{
			double offset;
			MelsaVanLineGeometryNode geometry = trxb.urxV.znz9(0, 0.0, line_height, ((QrKw.vrKW)node).HnDW, line_height / 2.0, out offset);
			List<trxb.urxV> list = new List<trxb.urxV>();
			list.Add(geometry.Onzm());
			((QrKw.vrKW)node).CnDa = list;
			List<List<MelsaVanLinePoint>> array = new List<List<MelsaVanLinePoint>>();
			List<QrKw.vrKW> list2 = new List<QrKw.vrKW>();
			list2.Add((QrKw.vrKW)node);
			trxb.urxV.BnzW(list2, array, true);
			if (Enumerable.Any<List<MelsaVanLinePoint>>(array))
			{
				return Enumerable.First<List<MelsaVanLinePoint>>(array);
			}
			return new List<MelsaVanLinePoint>();
		}

		/// <summary>
		/// Shortens hnDS(0) by value measured from its start and EnD5(0) by value measured from its
		/// end; TrimStartSegment uses the same two lists with their roles swapped. line_point and
		/// temp_edge pass each walk's hit to jcEX or ocEB.
		/// </summary>
		protected void TrimEndSegment(QrKw.vrKW node, double value)
		{
			CrxK.hrxN temp_edge = null;
			MelsaVanLinePoint line_point = null;

			IEnumerable<CrxK.hrxN> edges = node.hnDS(0);
			irxv.srxh position = FindPointFromStart(value, ref line_point, ref temp_edge, ref edges);
			// The distance ran past every edge in the list, so those edges are cleared instead of
			// cut.
			if (position.Kcjm())
			{
				ClearEdges(edges);
			}
			else
			{
				drnJ.trno.jcEX(edges, 0, temp_edge, position, line_point);
			}

			// Copied to a List because FindPointFromEnd indexes it backwards.
			List<CrxK.hrxN> list = Enumerable.ToList<CrxK.hrxN>(node.EnD5(0));
			position = FindPointFromEnd(value, ref line_point, ref temp_edge, ref list);
			if (position.Kcjm())
			{
				ClearEdges(list);
			}
			else
			{
				drnJ.trno.ocEB(list, 0, temp_edge, position, line_point);
			}
		}

		protected void TrimStartSegment(QrKw.vrKW node, double value)
		{
			CrxK.hrxN temp_edge = null;
			MelsaVanLinePoint line_point = null;

			IEnumerable<CrxK.hrxN> edges = node.EnD5(0);
			irxv.srxh position = FindPointFromStart(value, ref line_point, ref temp_edge, ref edges);
			if (position.Kcjm())
			{
				ClearEdges(edges);
			}
			else
			{
				drnJ.trno.jcEX(edges, 0, temp_edge, position, line_point);
			}

			List<CrxK.hrxN> list = Enumerable.ToList<CrxK.hrxN>(node.hnDS(0));
			position = FindPointFromEnd(value, ref line_point, ref temp_edge, ref list);
			if (position.Kcjm())
			{
				ClearEdges(list);
			}
			else
			{
				drnJ.trno.ocEB(list, 0, temp_edge, position, line_point);
			}
		}

		/// <summary>
		/// Resets slot 0 of each edge: both lines become null and wnzJ becomes TcjZ.
		/// </summary>
		private void ClearEdges(IEnumerable<CrxK.hrxN> edges)
		{
			foreach (CrxK.hrxN current in edges)
			{
				current.Wnzy[0] = null;
				current.qnz5[0] = null;
				current.wnzJ[0] = irxv.srxh.TcjZ;
			}
		}

		/// <summary>
		/// Subtracts each line length from last_length until a line is at least as long as what
		/// remains, then returns the point at remaining/length on it. Example: last_length 3, qnz5
		/// lengths 2 then 4 and no Wnzy lines leave 1 after the first edge, giving 0.25 on the
		/// second. It returns TcjZ, with the refs untouched, when no edge is reached.
		/// </summary>
		private static irxv.srxh FindPointFromStart(double last_length, ref MelsaVanLinePoint line_point, ref CrxK.hrxN temp_edge, ref IEnumerable<CrxK.hrxN> edges)
		{
			irxv.srxh position = irxv.srxh.TcjZ;
			using (IEnumerator<CrxK.hrxN> enumerator = edges.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					CrxK.hrxN hrxN = enumerator.Current;
					double length = hrxN.qnz5[0].Length();
					if (!(length < last_length))
					{
						position = hrxN.qnz5[0].hFQZ(last_length / length);
						line_point = hrxN.qnz5[0];
						temp_edge = hrxN;
						return position;
					}
					last_length = last_length - hrxN.qnz5[0].Length();

					if (hrxN.Wnzy[0] == null)
					{
						continue;
					}
					if (!(length < last_length))
					{
						position = hrxN.Wnzy[0].hFQZ(last_length / length);
						line_point = hrxN.Wnzy[0];
						temp_edge = hrxN;
						return position;
					}
					last_length = last_length - hrxN.Wnzy[0].Length();
				}
			}
			return position;
		}

		/// <summary>
		/// Mirror walk from the last edge, trying Wnzy before qnz5 and returning 1 -
		/// remaining/length, so the point is measured from the line's far end. Example: remaining 1
		/// on a last edge with qnz5 length 4 and no Wnzy gives 0.75.
		/// </summary>
		private static irxv.srxh FindPointFromEnd(double last_length, ref MelsaVanLinePoint line_point, ref CrxK.hrxN temp_edge, ref List<CrxK.hrxN> edges)
		{
			irxv.srxh position = irxv.srxh.TcjZ;
			for (int index = edges.Count - 1; index >= 0; index--)
			{
				CrxK.hrxN hrxN = edges[index];
				double length = hrxN.qnz5[0].Length();
				if (hrxN.Wnzy[0] != null)
				{
					if (!(length < last_length))
					{
						position = hrxN.Wnzy[0].hFQZ(1.0 - last_length / length);
						line_point = hrxN.Wnzy[0];
						temp_edge = hrxN;
						return position;
					}
					last_length = last_length - hrxN.Wnzy[0].Length();
				}

				// A length equal to the remaining distance counts as a hit and gives fraction 0.
				if (!(length < last_length))
				{
					position = hrxN.qnz5[0].hFQZ(1.0 - last_length / length);
					line_point = hrxN.qnz5[0];
					temp_edge = hrxN;
					return position;
				}
				last_length = last_length - hrxN.qnz5[0].Length();
			}
			return position;
		}
	}
}
