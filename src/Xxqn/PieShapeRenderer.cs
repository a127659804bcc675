/*
 * Draws a closed elliptical outline in which the span between two angles is replaced by a corner
 * at the centre. BuildUnitOutline builds this outline in the unit square from the start and end
 * angles. Init scales it to the box size and splits its points into a run around the centre corner
 * (wedgePoints) and a run along the curve (curvePoints). XChs then asks BuildOutline for outlines
 * at several inward displacements to produce the fill, border and inset paths. BuildOffsetOutline
 * trims the offset curves against the offset wedge edges, and CloseCorner then joins the two
 * edges.
 */
namespace Xxqn
{
	using System;
	using System.Collections.Generic;

	internal class PieShapeRenderer : jxqo.yxqY
	{
		/// <summary>
		/// Outline points in the unit square, centred on (0.5, 0.5) with radius 0.5, as produced by
		/// BuildUnitOutline; Init and BuildOutline both map it into shape space.
		/// </summary>
		private IEnumerable<global::Geometry.Vector2D> unitOutline;

		/// <summary>
		/// Unit-circle points at 0°, 90°, 180°, 270° and again 0°, so quadrant i runs from entry
		/// i-1 to entry i.
		/// </summary>
		private static readonly global::Geometry.Vector2D[] quadrantPoints;

		/// <summary>
		/// Points from the corner run, in path order; later code reads entries 0, 1 and 2 as one
		/// arc end, the centre corner and the other arc end.
		/// </summary>
		private List<CxA6.lxAZ> wedgePoints;

		/// <summary>
		/// Points of the curved run, sharing its two end points with wedgePoints; a count of three
		/// or fewer is treated as a single curve piece.
		/// </summary>
		private List<CxA6.lxAZ> curvePoints;

		/// <summary>
		/// Set by Init or UpdateBorderFillsShape; when true, WCh6 reports true without asking the
		/// base class.
		/// </summary>
		private bool borderFillsShape;

		protected override void Init(global::Overrides.OverridableValue<Sxxh.ixxc> owner, Quaratia.Platform.Shape shape, gxqi.Qxqy size, double firstValue, Quaratia.Platform.BoxModel boxModel, double secondValue, bool flag, qxu8.vxua options)
		{
			base.Init(owner, shape, size, firstValue, boxModel, secondValue, flag, options);
			this.unitOutline = PieShapeRenderer.BuildUnitOutline(this.UWsF());
			// Size-scaled copy of the unit outline, used only to classify points; the stored wedge
			// and curve points are therefore in scaled coordinates, not transformed by QWmh.
			List<CxA6.lxAZ> pathPoints = Wgh.zgc.ITqD<CxA6.lxAZ>(CxA6.lxAZ.vmDL(Wgh.zgc.Select<global::Geometry.Vector2D, global::Geometry.Vector2D>(this.unitOutline, new YgM.igb<global::Geometry.Vector2D, global::Geometry.Vector2D>(this.ScaleToSize))));
			bool collectingCurve = false;
			bool curveCollected = false;
			bool collectingWedge = false;
			bool wedgeCollected = false;
			int index = 0;
			this.wedgePoints = new List<CxA6.lxAZ>();
			this.curvePoints = new List<CxA6.lxAZ>();
			// Walks the path cyclically until both runs are found. This relies on the path
			// containing at least one point of each transition kind, or it never ends.
			while (!curveCollected || !wedgeCollected)
			{
				CxA6.lxAZ point = pathPoints[index];
				// A point whose Gm7u is finite and ym7J is NaN starts the curve run and ends the
				// corner run. The reverse pattern ends the curve run and starts the corner run.
				// Both end points are added to both runs that meet there.
				bool inHandle = point.Gm7u.HasNaN();
				bool outHandle = point.ym7J.HasNaN();
				bool curveStarts = !inHandle && outHandle;
				bool curveEnds = inHandle && !outHandle;
				if (curveStarts && !curveCollected)
				{
					collectingCurve = true;
				}
				if (curveEnds && !wedgeCollected)
				{
					collectingWedge = true;
				}
				if (collectingCurve)
				{
					this.curvePoints.Add(point);
				}
				if (collectingWedge)
				{
					this.wedgePoints.Add(point);
				}
				if (collectingCurve && curveEnds)
				{
					collectingCurve = false;
					curveCollected = true;
				}
				if (collectingWedge && curveStarts)
				{
					collectingWedge = false;
					wedgeCollected = true;
				}
				index++;
				// Wrapping to 0 lets a run that crosses the end of the list finish from the
				// beginning.
				if (index == pathPoints.Count)
				{
					index = 0;
				}
				// Example: a border value rWmt of 6 in a 10-unit-high box gives 12 > 10, so the
				// border is taken to fill the shape.
				if (G2e.a2K.TvRF(this.kWms))
				{
					double doubleBorder = this.rWmt * 2;
					this.borderFillsShape = doubleBorder > this.UWsD().Height || doubleBorder > this.UWsD().Width;
				}
			}
		}

		/// <summary>
		/// Forces the filled-border path in XChs whenever the border alone would cover the shape.
		/// </summary>
		protected override bool WCh6()
		{
			if (this.borderFillsShape)
			{
				return true;
			}
			return base.WCh6();
		}

		public override void XChs()
		{
			List<List<lxqe.mxqK>> outlines = Wgh.zgc.WTqS<List<lxqe.mxqK>>(Wgh.zgc.ITqD<lxqe.mxqK>(this.BuildOutline(this.HWmw)));
			// Only the first outline is passed to BWvZ, and only if it has at least one segment
			// whose kWTn is false.
			if (this.wWmy && Wgh.zgc.WTqi<lxqe.mxqK>(outlines[0], new YgM.igb<lxqe.mxqK, bool>((lxqe.mxqK segment) => !segment.kWTn)))
			{
				this.BWvZ(outlines[0]);
			}
			// Must run before WCh6 so the decision uses the current border width and line style.
			this.UpdateBorderFillsShape();
			if (this.WCh6())
			{
				// In the border-fills case the fill uses the untouched outline and the border uses
				// an outline displaced by rWmt. The border outline is added only when it has a
				// segment whose kWTn is false.
				List<List<lxqe.mxqK>> fillOutlines = Wgh.zgc.WTqS<List<lxqe.mxqK>>(Wgh.zgc.ITqD<lxqe.mxqK>(this.BuildOutline(0)));
				this.lWsr.AddRange(jxqo.yxqY.PWvi(fillOutlines, this.BorderWidth));
				List<lxqe.mxqK> borderOutline = Wgh.zgc.ITqD<lxqe.mxqK>(this.BuildOutline(this.rWmt));
				if (Wgh.zgc.WTqi<lxqe.mxqK>(borderOutline, new YgM.igb<lxqe.mxqK, bool>((lxqe.mxqK segment) => !segment.kWTn)))
				{
					this.lWsr.AddRange(jxqo.yxqY.PWvi(Wgh.zgc.WTqS<List<lxqe.mxqK>>(Oxq5.Axqg.TWTr<lxqe.mxqK>(borderOutline)), this.BorderWidth));
				}
			}
			else
			{
				// Otherwise a single outline displaced by XWsz is used.
				List<List<lxqe.mxqK>> insetOutlines = Wgh.zgc.WTqS<List<lxqe.mxqK>>(Wgh.zgc.ITqD<lxqe.mxqK>(this.BuildOutline(this.XWsz)));
				this.lWsr.AddRange(jxqo.yxqY.PWvi(insetOutlines, this.BorderWidth));
			}
			// The undisplaced outline is always added to CWsX, whichever branch ran.
			this.CWsX.Add(Wgh.zgc.ITqD<lxqe.mxqK>(this.BuildOutline(0)));
		}

		private void UpdateBorderFillsShape()
		{
			// A zero border or a non-solid line style returns early and keeps any value Init set.
			if (global::Shared.Numerics.NumberExtensions.IsZero(this.rWmt, 1E-05))
			{
				return;
			}
			if (this.kWmm != Quaratia.Platform.LineStyle.Solid)
			{
				return;
			}
			// Example: three curve points and rWmt = 2 gives false XOR true = true, so the answer
			// rests on ArcEndsOverlap(2). With more than three curve points a positive border
			// gives false.
			this.borderFillsShape = (this.curvePoints.Count > 3 ^ this.rWmt > 0) && this.ArcEndsOverlap(this.rWmt);
		}

		static PieShapeRenderer()
		{
			global::Geometry.Vector2D[] vxqLArray = new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(1, 0.5), new global::Geometry.Vector2D(0.5, 1), new global::Geometry.Vector2D(0, 0.5), new global::Geometry.Vector2D(0.5, 0), new global::Geometry.Vector2D(1, 0.5) };
			PieShapeRenderer.quadrantPoints = vxqLArray;
		}

		public PieShapeRenderer()
		{
		}

		private global::Geometry.Vector2D ScaleToSize(global::Geometry.Vector2D point)
		{
			return this.UWsD().RChr() * point;
		}

		private global::Geometry.Vector2D ApplyTransform(global::Geometry.Vector2D point)
		{
			return this.QWmh * point;
		}

		private bool ArcEndsOverlap(double displacement)
		{
			global::Geometry.Vector2D distance = this.wedgePoints[0].Mm7B - this.wedgePoints[2].Mm7B;
			// Compares squared distances to avoid a square root. Example: arc ends 3 apart with
			// displacement 2 gives 9 < 16, so an offset of 2 from each side would meet.
			return distance.LengthSquared() < displacement * displacement * 4;
		}

		private IEnumerable<lxqe.mxqK> BuildWedgeTriangle()
		{
			// Closed triangle through the two arc ends and the centre corner, used when an inset
			// leaves no room for the curve.
			List<lxqe.mxqK> mxqKs = new List<lxqe.mxqK>()
			{
				new NxqP.txql(this.wedgePoints[0].Mm7B, this.wedgePoints[1].Mm7B),
				new NxqP.txql(this.wedgePoints[1].Mm7B, this.wedgePoints[2].Mm7B),
				new NxqP.txql(this.wedgePoints[2].Mm7B, this.wedgePoints[0].Mm7B)
			};
			return mxqKs;
		}

		private void CloseCorner(double inwardDisplacement, bool edgesCrossNegative, Oxq5.Axqg firstEdge, Oxq5.Axqg secondEdge, List<lxqe.mxqK> outline, global::Geometry.Vector2D bottomLeft, global::Geometry.Vector2D topRight)
		{
			// The sign of the displacement chooses inward (positive) or outward, and its magnitude
			// is the radius of any rounding arc.
			bool flag = inwardDisplacement > 0;
			double radius = (flag ? inwardDisplacement : -inwardDisplacement);
			// When the edge-crossing sign and the direction disagree, the offset edges may cross
			// each other. If they cross, the corner is cut at the intersection points.
			if (edgesCrossNegative ^ flag)
			{
				List<Bxqr.AxqI[]> axqIs = firstEdge.zChR(secondEdge, false, false, false);
				if (Wgh.zgc.PTqx<Bxqr.AxqI[]>(axqIs))
				{
					outline.Add(new NxqP.txql(bottomLeft, axqIs[0][0].cW0v));
					outline.Add(new NxqP.txql(axqIs[0][1].cW0v, topRight));
					return;
				}
				// Outward with no crossing: the first and last segments are dropped and the
				// outline is closed by a line from the new last end to the new first start.
				if (!flag)
				{
					outline.RemoveAt(0);
					outline.RemoveAt(outline.Count - 1);
					outline.Add(new NxqP.txql(Wgh.zgc.Last<lxqe.mxqK>(outline).VWT5, Wgh.zgc.First<lxqe.mxqK>(outline).kWTe));
					return;
				}
				else
				{
					// Inward with no crossing: if the first edge's end lies closer to the second
					// edge's start than the reverse pair, both are joined in turn. Otherwise the
					// two end points are joined directly.
					global::Geometry.Vector2D vxqL = firstEdge.VWT5 - secondEdge.kWTe;
					double num = vxqL.LengthSquared();
					vxqL = secondEdge.VWT5 - firstEdge.kWTe;
					if (num < vxqL.LengthSquared())
					{
						outline.Add(new NxqP.txql(bottomLeft, firstEdge.VWT5));
						outline.Add(new NxqP.txql(firstEdge.VWT5, secondEdge.kWTe));
						outline.Add(new NxqP.txql(secondEdge.kWTe, topRight));
						return;
					}
					else
					{
						outline.Add(new NxqP.txql(bottomLeft, topRight));
						return;
					}
				}
			}
			else
			{
				// Rounds the corner with an arc of the displacement's size around the centre
				// corner point, from the first offset edge's end to the second's start.
				Kxq3.kxqV kxqV = new Kxq3.kxqV(firstEdge.VWT5, secondEdge.kWTe, this.wedgePoints[1].Mm7B, radius, flag);
				outline.Add(new NxqP.txql(bottomLeft, firstEdge.VWT5));
				outline.Add(kxqV);
				outline.Add(new NxqP.txql(secondEdge.kWTe, topRight));
				return;
			}
		}

		internal static IEnumerable<global::Geometry.Vector2D> BuildUnitOutline(object shape)
		{
			// Defaults used when the shape is not an ArcShape.
			double startAngle = 210;
			double endAngle = 240;
			Shapes.Arcs.ArcShape pie = shape as Shapes.Arcs.ArcShape;
			if (pie != null)
			{
				startAngle = pie.StartAngle;
				endAngle = pie.EndAngle;
			}
			// Example: 210° and 240° both fall in quadrant floor(2.33)+1 = 3.
			int startQuadrant = (int)System.Math.Floor(startAngle / 90) + 1;
			int endQuadrant = (int)System.Math.Floor(endAngle / 90) + 1;
			global::Geometry.Vector2D startPoint = PieShapeRenderer.PointAtAngle(startAngle);
			global::Geometry.Vector2D endPoint = PieShapeRenderer.PointAtAngle(endAngle);
			// A NaN handle on these corner points is what Init later uses to tell corners from
			// curve points.
			global::Geometry.Vector2D[] startCorner = new global::Geometry.Vector2D[] { startPoint, global::Geometry.Vector2D.NaN, global::Geometry.Vector2D.NaN };
			global::Geometry.Vector2D[] centerCorner = new global::Geometry.Vector2D[] { new global::Geometry.Vector2D(0.5, 0.5), global::Geometry.Vector2D.NaN, global::Geometry.Vector2D.NaN };
			// A start angle above the end angle means the span wraps past 0°, so the outline
			// begins inside it and skips arcs until the end quadrant.
			bool insideGap = startAngle > endAngle;
			List<global::Geometry.Vector2D> vxqLs = new List<global::Geometry.Vector2D>();
			for (int i = 1; i <= 4; i++)
			{
				global::Geometry.Vector2D quadrantStart = PieShapeRenderer.quadrantPoints[i - 1];
				global::Geometry.Vector2D quadrantEnd = PieShapeRenderer.quadrantPoints[i];
				bool startedHere = false;
				if (!insideGap)
				{
					// For 210°–240° this adds quadrants 1 and 2 in full, then 180°→210°, the start
					// point, the centre, 240°→270°, and quadrant 4.
					if (i == startQuadrant)
					{
						vxqLs.AddRange(PieShapeRenderer.Arc(quadrantStart, startPoint));
						vxqLs.AddRange(startCorner);
						insideGap = true;
						startedHere = true;
					}
					else
					{
						vxqLs.AddRange(PieShapeRenderer.Arc(quadrantStart, quadrantEnd));
					}
				}
				if (insideGap && i == endQuadrant)
				{
					vxqLs.AddRange(centerCorner);
					// When both angles share a quadrant but the outline entered it already inside
					// the span, the arc goes from the end point back to the start point and the
					// start corner is repeated.
					if (i == startQuadrant && !startedHere)
					{
						vxqLs.AddRange(PieShapeRenderer.Arc(endPoint, startPoint));
						vxqLs.AddRange(startCorner);
					}
					else
					{
						vxqLs.AddRange(PieShapeRenderer.Arc(endPoint, quadrantEnd));
						insideGap = false;
					}
				}
			}
			return vxqLs;
		}

		private static IEnumerable<global::Geometry.Vector2D> Arc(global::Geometry.Vector2D from, global::Geometry.Vector2D to)
		{
			// Every arc lies on the unit-square circle, centre (0.5, 0.5) and radius 0.5.
			return PieShapeRenderer.EllipticalArc(from, to, new global::Geometry.Vector2D(0.5, 0.5), 0.5, 0.5);
		}

		private static IEnumerable<global::Geometry.Vector2D> EllipticalArc(global::Geometry.Vector2D start, global::Geometry.Vector2D end, global::Geometry.Vector2D center, double radiusWidth, double radiusHeight)
		{
			// Divides by the width-to-height ratio so the ellipse becomes a circle of radius
			// radiusHeight, builds a circular arc, then multiplies the three curve points back.
			// With Arc's equal radii the ratio is 1.
			global::Quaratia.SizeD scale = new global::Quaratia.SizeD(radiusWidth / radiusHeight, 1);
			start = start / scale;
			end = end / scale;
			center = center / scale;
			Kxq3.kxqV arc = new Kxq3.kxqV(start, end, center, radiusHeight, false);
			LxAn.xxAf curve = arc.SWTD();
			yield return curve.kWTe * scale;
			yield return curve.GmnU * scale;
			yield return curve.Imnn * scale;
		}

		private IEnumerable<lxqe.mxqK> BuildOutline(double inwardDisplacement = 0)
		{
			// A displacement within 1E-05 of zero maps the unit outline through QWmh instead of
			// offsetting it.
			if (global::Shared.Numerics.NumberExtensions.IsZero(inwardDisplacement, 1E-05))
			{
				return jxqo.yxqY.PWvR(Wgh.zgc.ITqD<CxA6.lxAZ>(CxA6.lxAZ.vmDL(Wgh.zgc.Select<global::Geometry.Vector2D, global::Geometry.Vector2D>(this.unitOutline, new YgM.igb<global::Geometry.Vector2D, global::Geometry.Vector2D>(this.ApplyTransform)))), false);
			}
			return this.BuildOffsetOutline(inwardDisplacement);
		}

		private IEnumerable<lxqe.mxqK> BuildOffsetOutline(double inwardDisplacement)
		{
			// An inset wide enough for the arc ends to meet, on a single curve piece, leaves only
			// the triangle.
			if (inwardDisplacement > 0 && this.ArcEndsOverlap(inwardDisplacement) && this.curvePoints.Count <= 3)
			{
				return this.BuildWedgeTriangle();
			}
			bool flag = inwardDisplacement > 0;
			NxqP.txql firstEdge = new NxqP.txql(this.wedgePoints[0].Mm7B, this.wedgePoints[1].Mm7B);
			Oxq5.Axqg firstOffset = firstEdge.xChP(inwardDisplacement, true);
			NxqP.txql secondEdge = new NxqP.txql(this.wedgePoints[1].Mm7B, this.wedgePoints[2].Mm7B);
			Oxq5.Axqg secondOffset = secondEdge.xChP(inwardDisplacement, true);
			// Offsets each curve point by the displacement relative to the box size, rebuilds
			// curves, and discards those whose kWTn is true.
			List<LxAn.xxAf> offsetCurves = qxug.jxuU.IWq5(Wgh.zgc.ITqD<CxA6.lxAZ>(Wgh.zgc.Select<CxA6.lxAZ, CxA6.lxAZ>(this.curvePoints, new YgM.igb<CxA6.lxAZ, CxA6.lxAZ>((CxA6.lxAZ point) => jxqo.yxqY.lWvC(point, inwardDisplacement, this.UWsD())))));
			List<LxAn.xxAf> list = Wgh.zgc.ITqD<LxAn.xxAf>(Wgh.zgc.bTuF<LxAn.xxAf>(offsetCurves, new YgM.igb<LxAn.xxAf, bool>((LxAn.xxAf curve) => !curve.kWTn)));
			// Integer XOR is negative exactly when the two xW0q results differ in sign.
			bool edgesCrossNegative = (firstEdge.xW0q() ^ secondEdge.xW0q()) < 0;
			List<lxqe.mxqK> mxqKs;
			global::Geometry.Vector2D firstEnd;
			global::Geometry.Vector2D secondEnd;
			if (flag)
			{
				// The first offset edge is lengthened by one length before its start and half a
				// length past its end. Example: (0,0)→(2,0) becomes (-2,0)→(3,0). The second edge
				// is lengthened the other way round, so each can reach the curve it must trim.
				LxAn.xxAf firstExtension = new LxAn.xxAf(firstOffset.kWTe * 2 - firstOffset.VWT5, firstOffset.VWT5 * 1.5 - firstOffset.kWTe * 0.5, 0);
				LxAn.xxAf secondExtension = new LxAn.xxAf(secondOffset.kWTe * 1.5 - secondOffset.VWT5 * 0.5, secondOffset.VWT5 * 2 - secondOffset.kWTe, 0);
				LxAn.xxAf lastCurve = Wgh.zgc.Last<LxAn.xxAf>(list);
				List<Bxqr.AxqI[]> lastHits = firstExtension.Dmng(lastCurve, false);
				// If the extended edge misses the last curve, that curve is dropped and the next
				// one is tried once. The first curve gets the same treatment, but a lone curve
				// falls back to the triangle.
				if (!Wgh.zgc.PTqx<Bxqr.AxqI[]>(lastHits))
				{
					list.Remove(lastCurve);
					lastCurve = Wgh.zgc.Last<LxAn.xxAf>(list);
					lastHits = firstExtension.Dmng(lastCurve, false);
				}
				LxAn.xxAf firstCurve = Wgh.zgc.First<LxAn.xxAf>(list);
				List<Bxqr.AxqI[]> firstHits = secondExtension.Dmng(firstCurve, false);
				if (!Wgh.zgc.PTqx<Bxqr.AxqI[]>(firstHits))
				{
					if (list.Count < 2)
					{
						return this.BuildWedgeTriangle();
					}
					list.Remove(firstCurve);
					firstCurve = Wgh.zgc.First<LxAn.xxAf>(list);
					firstHits = secondExtension.Dmng(firstCurve, false);
				}
				// Still no hit on either side gives an empty outline.
				if (!Wgh.zgc.PTqx<Bxqr.AxqI[]>(lastHits) || !Wgh.zgc.PTqx<Bxqr.AxqI[]>(firstHits))
				{
					return new List<lxqe.mxqK>();
				}
				mxqKs = new List<lxqe.mxqK>(list);
				// The first curve keeps its piece after the hit and the last curve keeps its piece
				// before its hit. When both are the same curve, the second split works on the
				// already trimmed piece.
				IEnumerable<LxAn.xxAf> firstPieces = firstCurve.Jmn8(firstHits[0][1].BW00, firstHits[0][1].cW0v, 0.5);
				mxqKs[0] = Wgh.zgc.Last<LxAn.xxAf>(firstPieces);
				if (object.ReferenceEquals(lastCurve, firstCurve))
				{
					lastCurve = (LxAn.xxAf)mxqKs[0];
				}
				IEnumerable<LxAn.xxAf> lastPieces = lastCurve.Jmn8(lastHits[0][1].BW00, lastHits[0][1].cW0v, 0.5);
				mxqKs[mxqKs.Count - 1] = Wgh.zgc.First<LxAn.xxAf>(lastPieces);
				firstEnd = lastHits[0][1].cW0v;
				secondEnd = firstHits[0][1].cW0v;
			}
			else
			{
				// For outward offsets the edges are mapped into unit space for the resized box and
				// intersected with the arc from (0,0.5) to (1,0.5), centre 0.5, radius 0.5. The
				// hits are then mapped back.
				gxqi.Qxqy insetSize = this.UWsD() - inwardDisplacement;
				global::Geometry.AffineTransform pUt = insetSize.RChr();
				global::Geometry.AffineTransform pUt1 = pUt.Invert();
				Kxq3.kxqV unitCircle = new Kxq3.kxqV(new global::Geometry.Vector2D(0, 0.5), new global::Geometry.Vector2D(1, 0.5), new global::Geometry.Vector2D(0.5, 0.5), 0.5, true);
				NxqP.txql txql = new NxqP.txql(pUt1 * firstOffset.kWTe, pUt1 * firstOffset.VWT5);
				NxqP.txql txql1 = new NxqP.txql(pUt1 * secondOffset.kWTe, pUt1 * secondOffset.VWT5);
				List<Bxqr.AxqI[]> firstHits = unitCircle.zChR(txql, true, true, false);
				Bxqr.AxqI[] axqIArray = firstHits[0];
				// The first edge keeps the hit with the smallest parameter and the second edge the
				// one with the largest.
				foreach (Bxqr.AxqI[] axqIArray1 in Wgh.zgc.fTqz<Bxqr.AxqI[]>(firstHits, 1))
				{
					if (axqIArray1[1].BW00 < axqIArray[1].BW00)
					{
						axqIArray = axqIArray1;
					}
				}
				List<Bxqr.AxqI[]> secondHits = unitCircle.zChR(txql1, true, true, false);
				Bxqr.AxqI[] axqIArray2 = secondHits[0];
				foreach (Bxqr.AxqI[] axqIArray3 in Wgh.zgc.fTqz<Bxqr.AxqI[]>(secondHits, 1))
				{
					if (axqIArray3[1].BW00 > axqIArray2[1].BW00)
					{
						axqIArray2 = axqIArray3;
					}
				}
				firstEnd = pUt * axqIArray[1].cW0v;
				secondEnd = pUt * axqIArray2[1].cW0v;
				mxqKs = new List<lxqe.mxqK>(list);
				global::Geometry.Vector2D vxqL6 = Wgh.zgc.Last<lxqe.mxqK>(mxqKs).VWT5;
				// Lines bridge the offset curves to the edge hit points before CloseCorner joins
				// the two edges.
				mxqKs.Add(new NxqP.txql(vxqL6, firstEnd));
				vxqL6 = Wgh.zgc.First<lxqe.mxqK>(mxqKs).kWTe;
				mxqKs.Insert(0, new NxqP.txql(secondEnd, vxqL6));
			}
			this.CloseCorner(inwardDisplacement, edgesCrossNegative, firstOffset, secondOffset, mxqKs, firstEnd, secondEnd);
			return mxqKs;
		}

		private static global::Geometry.Vector2D PointAtAngle(double angle)
		{
			// Converts degrees to a unit-circle point. Example: 90° gives (0.5, 1), matching
			// quadrantPoints[1], and 210° gives about (0.067, 0.25).
			double num = angle * 3.141592653589793 / 180;
			double num1 = System.Math.Sin(num) / 2;
			double num2 = System.Math.Cos(num) / 2;
			return new global::Geometry.Vector2D(0.5 + num2, 0.5 + num1);
		}
	}
}
