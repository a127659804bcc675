/*
 * Builds the fill, border and outline paths of a pie shape: an ellipse inscribed in the unit
 * square, with the span between a start angle and an end angle replaced by two edges through the
 * centre. Init scales the outline to the bounds and splits its nodes into the curved run and the
 * corner run through the centre, and all later steps index into these two runs. NFWU then emits
 * either a plain path, a path offset inward or outward, or an outer and inner pair when a border
 * is forced. Offset paths are built from the displaced arc, trimmed where it meets the offset
 * corner edges, and closed with a sharp, straight or rounded join.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using BrxG;
using drnJ;
using DrxM;
using FHt;
using frnk;
using GrxU;
using irxv;
using kHp;
using l50;
using Quaratia.Model.Style;
using LrK2;
using lrnn;
using NU7;
using MathUtilities;
using prKE;
using Trxu;
using vrx0;
using Vrxd;
using xrnm;
using yrx9;
using OverrideValues;

namespace rrx2
{
	internal class PieShapeRenderer : wrxR
	{
		protected override void Init(OverridableValue<ObjectStyle> shapeQueue, Shape shape, prxs renderContext, double scaleFactor, BoxModel boxModel, double dpiFactor, bool lowDpi, xrnx ordinal = null)
		{
			base.Init(shapeQueue, shape, renderContext, scaleFactor, boxModel, dpiFactor, lowDpi, ordinal);
			// The outline stays in unit-square coordinates; Init scales a copy to the bounds,
			// while BuildPath maps it with bcq3.
			this.triangleVertexes = PieShapeRenderer.BuildOutline(this.kcg8());
			List<frKT> nodes = jHD.c2ed<frKT>(frKT.anU3(jHD.Select<srxh, srxh>(this.triangleVertexes, new VHP<srxh, srxh>(this.ScaleToBounds))));
			bool inArc = false;
			bool arcDone = false;
			bool inCorner = false;
			bool cornerDone = false;
			int index = 0;
			this.cornerTriangleVertexes = new List<frKT>();
			this.sideTriangleVertexes = new List<frKT>();
			// Walks the nodes cyclically until both runs are closed. An arc start is a node whose
			// hnUU fails jcjQ while snUm passes; an arc end is the reverse. The side run collects
			// nodes from an arc start to the next arc end, and the corner run collects nodes from
			// an arc end to the next arc start, both inclusive. The index wraps to 0, so a run
			// that begins near the end of the list is finished from its front.
			while (!arcDone || !cornerDone)
			{
				frKT node = nodes[index];
				bool inHandleMatches = node.hnUU.jcjQ();
				bool outHandleMatches = node.snUm.jcjQ();
				bool isArcStart = !inHandleMatches & outHandleMatches;
				bool isArcEnd = inHandleMatches && !outHandleMatches;
				if (isArcStart && !arcDone)
				{
					inArc = true;
				}
				if (isArcEnd && !cornerDone)
				{
					inCorner = true;
				}
				if (inArc)
				{
					this.sideTriangleVertexes.Add(node);
				}
				if (inCorner)
				{
					this.cornerTriangleVertexes.Add(node);
				}
				if (inArc & isArcEnd)
				{
					inArc = false;
					arcDone = true;
				}
				if (inCorner & isArcStart)
				{
					inCorner = false;
					cornerDone = true;
				}
				index++;
				if (index == nodes.Count)
				{
					index = 0;
				}
				// Forces a border when twice zcqi exceeds either side of the bounds, e.g. zcqi =
				// 30 in a box 50 wide gives 60 > 50. UpdateOutlineBorder may later overwrite this.
				if (i5Q.Cql5(this.fcq4))
				{
					double cornerDiameter = this.zcqi * 2.0;
					this.forceOutlineBorder = (cornerDiameter > this.Mcgv().Height || cornerDiameter > this.Mcgv().Width);
				}
			}
		}

		protected override bool SFWs()
		{
			return this.forceOutlineBorder || base.SFWs();
		}

		public override void NFWU()
		{
			// The fill is inset by fcqR. It goes to Rc2V only when PcqS is set and at least one
			// segment is not FcOg.
			List<List<CrxQ>> fillPaths = jHD.B2eT<List<CrxQ>>(jHD.c2ed<CrxQ>(this.BuildPath(this.fcqR)));
			if (this.PcqS)
			{
				List<CrxQ> fillPath = fillPaths[0];
				if (jHD.b2eI<CrxQ>(fillPath, (CrxQ segment) => !segment.FcOg))
				{
					this.Rc2V(fillPath);
				}
			}
			// Must run before SFWs, since it can change forceOutlineBorder.
			this.UpdateOutlineBorder();
			if (this.SFWs())
			{
				// Outline mode: the undisplaced path, plus the path inset by zcqi passed through
				// urxJ.EcOc when that path has a segment that is not FcOg. Both are stroked at
				// BorderWidth.
				List<List<CrxQ>> outerPaths = jHD.B2eT<List<CrxQ>>(jHD.c2ed<CrxQ>(this.BuildPath(0.0)));
				this.rcqc.AddRange(wc2h(outerPaths, this.BorderWidth));
				List<CrxQ> innerPath = jHD.c2ed<CrxQ>(this.BuildPath(this.zcqi));
				if (jHD.b2eI<CrxQ>(innerPath, (CrxQ segment) => !segment.FcOg))
				{
					this.rcqc.AddRange(wc2h(jHD.B2eT<List<CrxQ>>(urxJ.EcOc<CrxQ>(innerPath)), this.BorderWidth));
				}
			}
			else
			{
				List<List<CrxQ>> borderPaths = jHD.B2eT<List<CrxQ>>(jHD.c2ed<CrxQ>(this.BuildPath(this.Ccql)));
				this.rcqc.AddRange(wc2h(borderPaths, this.BorderWidth));
			}
			// ocqE receives the undisplaced outline whichever border branch ran.
			this.ocqE.Add(jHD.c2ed<CrxQ>(this.BuildPath(0.0)));
		}

		private void UpdateOutlineBorder()
		{
			// Keeps the value from Init when zcqi is effectively zero or the line is not solid.
			if (MathExtensions.IsZero(this.zcqi, 1E-05) || this.acqd != LineStyle.Solid)
			{
				return;
			}
			// Forced when the opening is narrower than twice zcqi and exactly one of two things
			// holds: the side run has more than three nodes, or zcqi is positive.
			this.forceOutlineBorder = ((this.sideTriangleVertexes.Count > 3) ^ (this.zcqi > 0.0)) && this.IsOpeningNarrowerThan(this.zcqi);
		}

		private IEnumerable<CrxQ> BuildPath(double inwardDisplacement = 0.0)
		{
			// Displacements within 1E-05 of zero use the raw outline. A positive value offsets
			// inward and a negative value offsets outward.
			if (MathExtensions.IsZero(inwardDisplacement, 1E-05))
			{
				return fc2U(jHD.c2ed<frKT>(frKT.anU3(jHD.Select<srxh, srxh>(this.triangleVertexes, new VHP<srxh, srxh>(this.TransformToRender)))), false);
			}
			return this.BuildInsetPath(inwardDisplacement);
		}

		private IEnumerable<CrxQ> BuildInsetPath(double inwardDisplacement)
		{
			// An inward offset larger than half the opening, on a side run of three nodes or
			// fewer, falls back to the undisplaced corner triangle.
			if (inwardDisplacement > 0.0 && this.IsOpeningNarrowerThan(inwardDisplacement) && this.sideTriangleVertexes.Count <= 3)
			{
				return this.BuildCornerTriangle();
			}
			bool chamfered = inwardDisplacement > 0.0;
			Trxq firstEdge = new Trxq(this.cornerTriangleVertexes[0].onU9, this.cornerTriangleVertexes[1].onU9);
			urxJ firstOffset = firstEdge.jFWb(inwardDisplacement, true);
			Trxq secondEdge = new Trxq(this.cornerTriangleVertexes[1].onU9, this.cornerTriangleVertexes[2].onU9);
			urxJ secondOffset = secondEdge.jFWb(inwardDisplacement, true);
			List<ErKC> offsetArc = trno.ecej(jHD.c2ed<frKT>(jHD.Select<frKT, frKT>(this.sideTriangleVertexes, (frKT point) => lc2D(point, inwardDisplacement, this.Mcgv()))));
			List<ErKC> curves = jHD.c2ed<ErKC>(jHD.G2Em<ErKC>(offsetArc, (ErKC curve) => !curve.FcOg));
			// An XOR of two ints is negative exactly when their signs differ, so clockWise holds
			// when the two edges' FcOx values have opposite signs.
			bool clockWise = (firstEdge.FcOx() ^ secondEdge.FcOx()) < 0;
			List<CrxQ> path;
			srxh startPoint;
			srxh endPoint;
			if (chamfered)
			{
				// Both offset edges are lengthened so that they reach the arc. For an edge from
				// (0,0) to (2,0), firstLine spans (-2,0) to (3,0); secondLine is lengthened the
				// other way round.
				ErKC firstLine = new ErKC(firstOffset.ucO7 * 2.0 - firstOffset.UcOj, firstOffset.UcOj * 1.5 - firstOffset.ucO7 * 0.5, 0);
				ErKC secondLine = new ErKC(secondOffset.ucO7 * 1.5 - secondOffset.UcOj * 0.5, secondOffset.UcOj * 2.0 - secondOffset.ucO7, 0);
				ErKC lastCurve = jHD.Last<ErKC>(curves);
				// If firstLine misses the last curve, that curve is dropped and the one before it
				// is tried once.
				List<xrx6[]> lastCrossings = firstLine.wnVo(lastCurve, false);
				if (!jHD.F2en<xrx6[]>(lastCrossings))
				{
					curves.Remove(lastCurve);
					lastCurve = jHD.Last<ErKC>(curves);
					lastCrossings = firstLine.wnVo(lastCurve, false);
				}
				ErKC firstCurve = jHD.First<ErKC>((IEnumerable<ErKC>)curves);
				List<xrx6[]> firstCrossings = secondLine.wnVo(firstCurve, false);
				if (!jHD.F2en<xrx6[]>(firstCrossings))
				{
					if (curves.Count < 2)
					{
						return this.BuildCornerTriangle();
					}
					curves.Remove(firstCurve);
					firstCurve = jHD.First<ErKC>((IEnumerable<ErKC>)curves);
					firstCrossings = secondLine.wnVo(firstCurve, false);
				}
				// If either side still has no crossing after its one retry, the result is an empty
				// path.
				if (!jHD.F2en<xrx6[]>(lastCrossings) || !jHD.F2en<xrx6[]>(firstCrossings))
				{
					return new List<CrxQ>();
				}
				path = new List<CrxQ>(curves);
				// Keeps the part of the first curve after its crossing, so the path begins at
				// endPoint.
				IEnumerable<ErKC> firstParts = firstCurve.QnVb(firstCrossings[0][1].YcOy, firstCrossings[0][1].pcOJ, 0.5);
				path[0] = jHD.Last<ErKC>(firstParts);
				// When one curve carries both crossings, the second trim is applied to the piece
				// already trimmed, so that both cuts survive.
				if (object.ReferenceEquals(lastCurve, firstCurve))
				{
					lastCurve = (ErKC)path[0];
				}
				IEnumerable<ErKC> lastParts = lastCurve.QnVb(lastCrossings[0][1].YcOy, lastCrossings[0][1].pcOJ, 0.5);
				// Keeps the part of the last curve before its crossing, so the path ends at
				// startPoint.
				path[path.Count - 1] = jHD.First<ErKC>(lastParts);
				startPoint = lastCrossings[0][1].pcOJ;
				endPoint = firstCrossings[0][1].pcOJ;
			}
			else
			{
				// Outward case: the offset edges are mapped with fromBounds and crossed with a
				// unit arc centred at (0.5,0.5) with radius 0.5. The crossings are then mapped
				// back with toBounds.
				prxs bounds = this.Mcgv() - inwardDisplacement;
				LU5 toBounds = bounds.qFWI();
				LU5 fromBounds = toBounds.D2c8();
				Qrx3 unitEllipse = new Qrx3(new srxh(0.0, 0.5), new srxh(1.0, 0.5), new srxh(0.5, 0.5), 0.5, true);
				Trxq firstLine = new Trxq(fromBounds * firstOffset.ucO7, fromBounds * firstOffset.UcOj);
				Trxq secondLine = new Trxq(fromBounds * secondOffset.ucO7, fromBounds * secondOffset.UcOj);
				List<xrx6[]> firstCrossings = unitEllipse.MFWZ(firstLine, true, true, false);
				xrx6[] firstCrossing = firstCrossings[0];
				// Keeps the first-edge crossing with the smallest YcOy on its second element; the
				// second edge keeps the largest.
				using (IEnumerator<xrx6[]> enumerator = jHD.b2ev<xrx6[]>(firstCrossings, 1).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						xrx6[] candidate = enumerator.Current;
						if (candidate[1].YcOy < firstCrossing[1].YcOy)
						{
							firstCrossing = candidate;
						}
					}
				}
				List<xrx6[]> secondCrossings = unitEllipse.MFWZ(secondLine, true, true, false);
				xrx6[] secondCrossing = secondCrossings[0];
				using (IEnumerator<xrx6[]> enumerator = jHD.b2ev<xrx6[]>(secondCrossings, 1).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						xrx6[] candidate = enumerator.Current;
						if (candidate[1].YcOy > secondCrossing[1].YcOy)
						{
							secondCrossing = candidate;
						}
					}
				}
				startPoint = toBounds * firstCrossing[1].pcOJ;
				endPoint = toBounds * secondCrossing[1].pcOJ;
				// Straight segments link the arc to the crossings: one is appended to startPoint,
				// and one is prepended from endPoint.
				path = new List<CrxQ>(curves);
				srxh value = jHD.Last<CrxQ>(path).UcOj;
				path.Add(new Trxq(value, startPoint));
				value = jHD.First<CrxQ>((IEnumerable<CrxQ>)path).ucO7;
				path.Insert(0, new Trxq(endPoint, value));
			}
			// The join runs from startPoint to endPoint, which closes the path onto its first
			// segment.
			this.AddCornerJoin(inwardDisplacement, clockWise, firstOffset, secondOffset, path, startPoint, endPoint);
			return path;
		}

		private bool IsOpeningNarrowerThan(double inwardDisplacement)
		{
			srxh opening = this.cornerTriangleVertexes[0].onU9 - this.cornerTriangleVertexes[2].onU9;
			// Compares Vcji of the opening with 4·d², the square of twice the displacement; for d
			// = 3 the threshold is 36.
			return opening.Vcji() < inwardDisplacement * inwardDisplacement * 4.0;
		}

		private IEnumerable<CrxQ> BuildCornerTriangle()
		{
			return new List<CrxQ>
			{
				new Trxq(this.cornerTriangleVertexes[0].onU9, this.cornerTriangleVertexes[1].onU9),
				new Trxq(this.cornerTriangleVertexes[1].onU9, this.cornerTriangleVertexes[2].onU9),
				new Trxq(this.cornerTriangleVertexes[2].onU9, this.cornerTriangleVertexes[0].onU9)
			};
		}

		private void AddCornerJoin(double inwardDisplacement, bool clockWise, urxJ firstOffset, urxJ secondOffset, List<CrxQ> path, srxh startPoint, srxh endPoint)
		{
			bool inset = inwardDisplacement > 0.0;
			double radius = inset ? inwardDisplacement : -inwardDisplacement;
			// When turn direction and inset disagree, the corner is sharp or straight; otherwise
			// it is rounded.
			if (clockWise ^ inset)
			{
				List<xrx6[]> crossings = firstOffset.MFWZ(secondOffset, false, false, false);
				if (jHD.F2en<xrx6[]>(crossings))
				{
					path.Add(new Trxq(startPoint, crossings[0][0].pcOJ));
					path.Add(new Trxq(crossings[0][1].pcOJ, endPoint));
					return;
				}
				// Outward with no crossing: the two end segments are removed and the remaining
				// ends are bridged directly.
				if (!inset)
				{
					path.RemoveAt(0);
					path.RemoveAt(path.Count - 1);
					path.Add(new Trxq(jHD.Last<CrxQ>(path).UcOj, jHD.First<CrxQ>((IEnumerable<CrxQ>)path).ucO7));
					return;
				}
				// Inward with no crossing: if the first edge's end lies closer to the second
				// edge's start than the reverse pair, the path passes through both offset ends;
				// otherwise startPoint joins endPoint directly.
				srxh delta = firstOffset.UcOj - secondOffset.ucO7;
				double firstGap = delta.Vcji();
				delta = secondOffset.UcOj - firstOffset.ucO7;
				double secondGap = delta.Vcji();
				if (firstGap < secondGap)
				{
					path.Add(new Trxq(startPoint, firstOffset.UcOj));
					path.Add(new Trxq(firstOffset.UcOj, secondOffset.ucO7));
					path.Add(new Trxq(secondOffset.ucO7, endPoint));
					return;
				}
				path.Add(new Trxq(startPoint, endPoint));
				return;
			}
			// Arc of radius |displacement| centred on the middle corner node.
			Qrx3 cornerArc = new Qrx3(firstOffset.UcOj, secondOffset.ucO7, this.cornerTriangleVertexes[1].onU9, radius, inset);
			path.Add(new Trxq(startPoint, firstOffset.UcOj));
			path.Add(cornerArc);
			path.Add(new Trxq(secondOffset.ucO7, endPoint));
		}

		internal static IEnumerable<srxh> BuildOutline(object shapeData)
		{
			// These defaults apply when shapeData is not an lrnA.
			double startAngle = 210.0;
			double endAngle = 240.0;
			lrnA pie = shapeData as lrnA;
			if (pie != null)
			{
				startAngle = pie.ucn8;
				endAngle = pie.zcnt;
			}
			// Angles fall into 90° bands, e.g. 210° gives floor(2.33) + 1 = 3.
			int startQuadrant = (int)Math.Floor(startAngle / 90.0) + 1;
			int endQuadrant = (int)Math.Floor(endAngle / 90.0) + 1;
			srxh startPoint = PieShapeRenderer.PointAtAngle(startAngle);
			srxh endPoint = PieShapeRenderer.PointAtAngle(endAngle);
			srxh[] startNode = new srxh[] { startPoint, srxh.TcjZ, srxh.TcjZ };
			srxh[] centerNode = new srxh[] { new srxh(0.5, 0.5), srxh.TcjZ, srxh.TcjZ };
			// The walk runs by increasing angle and skips from startAngle to endAngle through the
			// centre. When startAngle > endAngle, that span wraps past 0°, so the walk starts
			// inside it.
			bool inGap = startAngle > endAngle;
			List<srxh> points = new List<srxh>();
			for (int quadrant = 1; quadrant <= 4; quadrant++)
			{
				srxh quadrantStart = PieShapeRenderer.QuadrantPoints[quadrant - 1];
				srxh quadrantEnd = PieShapeRenderer.QuadrantPoints[quadrant];
				bool gapStartedHere = false;
				if (!inGap)
				{
					if (quadrant == startQuadrant)
					{
						points.AddRange(PieShapeRenderer.ArcPoints(quadrantStart, startPoint));
						points.AddRange(startNode);
						inGap = true;
						gapStartedHere = true;
					}
					else
					{
						points.AddRange(PieShapeRenderer.ArcPoints(quadrantStart, quadrantEnd));
					}
				}
				// For 210° to 240°, quadrant 3 emits the arc from 180° to 210°, the start node,
				// the centre node, and then the arc from 240° to 270°. For 80° to 10°, quadrant 1
				// emits the centre node, the arc from 10° to 80° and the start node, and the span
				// stays open.
				if (inGap && quadrant == endQuadrant)
				{
					points.AddRange(centerNode);
					if (quadrant == startQuadrant && !gapStartedHere)
					{
						points.AddRange(PieShapeRenderer.ArcPoints(endPoint, startPoint));
						points.AddRange(startNode);
					}
					else
					{
						points.AddRange(PieShapeRenderer.ArcPoints(endPoint, quadrantEnd));
						inGap = false;
					}
				}
			}
			return points;
		}

		private static IEnumerable<srxh> ArcPoints(srxh start, srxh end)
		{
			return PieShapeRenderer.EllipseArcPoints(start, end, new srxh(0.5, 0.5), 0.5, 0.5);
		}

		private static IEnumerable<srxh> EllipseArcPoints(srxh start, srxh end, srxh center, double radiusWidth, double radiusHeight)
		{
			// Dividing by squashFactor turns the ellipse into a circle of radius radiusHeight; the
			// results are multiplied back. Here the factor is (1,1).
			wrnp squashFactor = new wrnp(radiusWidth / radiusHeight, 1.0);
			start = start / squashFactor;
			end = end / squashFactor;
			center = center / squashFactor;
			Qrx3 arc = new Qrx3(start, end, center, radiusHeight, false);
			ErKC arcNode = arc.ycGv();
			// Each arc yields three points, matching the three-point start and centre nodes.
			yield return arcNode.ucO7 * squashFactor;
			yield return arcNode.QnDq * squashFactor;
			yield return arcNode.AnDg * squashFactor;
		}

		private static srxh PointAtAngle(double angle)
		{
			// Uses degrees on a circle of radius 0.5 centred in the unit square; 90° gives (0.5,
			// 1.0), which is QuadrantPoints[1].
			double radians = angle * Math.PI / 180.0;
			double offsetY = Math.Sin(radians) / 2.0;
			double offsetX = Math.Cos(radians) / 2.0;
			return new srxh(0.5 + offsetX, 0.5 + offsetY);
		}

		private srxh ScaleToBounds(srxh vertex)
		{
			prxs bounds = this.Mcgv();
			return bounds.qFWI() * vertex;
		}

		private srxh TransformToRender(srxh vertex)
		{
			return this.bcq3 * vertex;
		}

		private IEnumerable<srxh> triangleVertexes;

		/// <summary>
		/// Nodes in bounds coordinates, from the arc end through the centre node to the arc start.
		/// Indices 0 to 2 are read as the corner.
		/// </summary>
		private List<frKT> cornerTriangleVertexes;

		private List<frKT> sideTriangleVertexes;

		private bool forceOutlineBorder = false;

		/// <summary>
		/// Points at 0°, 90°, 180° and 270°, with 0° repeated so that quadrant 4 can read index 4
		/// as its end.
		/// </summary>
		private static readonly srxh[] QuadrantPoints = new srxh[]
		{
			new srxh(1.0, 0.5),
			new srxh(0.5, 1.0),
			new srxh(0.0, 0.5),
			new srxh(0.5, 0.0),
			new srxh(1.0, 0.5)
		};
	}
}
