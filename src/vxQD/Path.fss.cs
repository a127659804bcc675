/*
 * Collects drawing operations in an ordered list and turns them into curve loops, bounds, stroked
 * outlines and SVG path markup. The builder methods append operations, and UpdateCurves splits
 * them into loops with ToPathLoops and sets Geometry from those loops. Stroke reads the loops and
 * Geometry, so UpdateCurves must run first, because pathLoops stays null until then. GetBounds
 * runs UpdateCurves itself, and ToSvgElement writes each operation's own text with fill or stroke
 * attributes. Transform is shared state: ApplyTransform composes into it, AddFillPaths replaces
 * it, and Stroke maps outlines through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using jxQn;
using LxAn;
using vxqL = global::Geometry.Vector2D;

namespace vxQD
{
	#region Path

	/// <summary>
	/// Represents a logical graphics path built from drawing operations.
	/// </summary>
	public class Path : FxQy.CPathDataCommon
	{
		/// <summary>
		/// The order of this list matters, because the smooth methods read its last entry and
		/// ToPathLoops walks it from first to last, carrying the current point along.
		/// </summary>
		public readonly List<UxQf> Operations;

		/// <summary>
		/// Set only by Stroke and null before the first Stroke call.
		/// </summary>
		public List<List<CxA6.lxAZ>> Outlines;

		/// <summary>
		/// Built by UpdateCurves and replaced by Stroke when it offsets loops, so it is null until
		/// UpdateCurves has run.
		/// </summary>
		private List<List<xxAf>> pathLoops;

		public Path(IEnumerable<UxQf> source, double miterLimit = double.NaN, SxaK.txaS strokeColor = null, double[] dashPattern = null, SxaK.txaS fillColor = null, FillRuleSvg fillRule = FillRuleSvg.Unspecified) : base(miterLimit, strokeColor, dashPattern, fillColor, fillRule)
		{
			// A new list is filled from source, so later changes to the caller's collection do not
			// reach this path, but the operation objects themselves are shared.
			Operations = new List<UxQf>();
			Operations.AddRange(source);
		}

		public Path(double miterLimit = double.NaN, SxaK.txaS strokeColor = null, double[] dashPattern = null, SxaK.txaS fillColor = null, FillRuleSvg fillRule = FillRuleSvg.Unspecified) : base(miterLimit, strokeColor, dashPattern, fillColor, fillRule)
		{
			Operations = new List<UxQf>();
		}

		/// <summary>
		/// Creates a copy of this path with its own list of operations.
		/// </summary>
		public Path Copy()
		{
			// The new list holds the same operation objects as this one, so only adding or
			// removing operations is independent between the two paths.
			return new Path(new List<UxQf>(this.Operations), StrokeWidth, StrokeFill, StrokeDashArray, Fill, FillRule);
		}

		private void Add(UxQf op)
		{
			this.Operations.Add(op);
		}

		public void MoveTo(vxqL p)
		{
			this.Add(new FxQm.ixQw(p));
		}

		public void MoveTo(double x, double y)
		{
			this.Add(new FxQm.ixQw(x, y));
		}

		public void LineTo(vxqL p)
		{
			this.Add(new Ix7s.OxQz(p));
		}

		public void LineTo(double x, double y)
		{
			this.Add(new Ix7s.OxQz(x, y));
		}

		public void ArcTo(global::Quaratia.SizeD s, bool isLargeArc, bool isClockwise, vxqL endPoint, double rotationAngle)
		{
			this.Add(new vx7d.Vx7x(s, isLargeArc, isClockwise, endPoint, rotationAngle));
		}

		public void CubicTo(vxqL p0, vxqL p1, vxqL p2)
		{
			this.Add(new Dx7A.px7H(p0, p1, p2));
		}

		public void CubicTo(double x0, double y0, double x1, double y1, double x2, double y2)
		{
			CubicTo(new vxqL(x0, y0), new vxqL(x1, y1), new vxqL(x2, y2));
		}

		public void SmoothCubicTo(vxqL p0, vxqL p1)
		{
			vxqL x;

			// The first control point is taken from the last operation, so an empty path has
			// nothing to derive it from.
			if (this.Operations.Count == 0)
				throw new InvalidOperationException(hVv.VV2.DT1g(wxDc.FxDB.bJku(442480)));

			// The result is the same as CubicTo(x, p0, p1), with x being the last operation's
			// hCxb().
			x = this.Operations[this.Operations.Count - 1].hCxb();
			this.Add(new Dx7A.px7H(x, p0, p1));
		}

		public void SmoothCubicTo(double x0, double y0, double x1, double y1)
		{
			this.SmoothCubicTo(new vxqL(x0, y0), new vxqL(x1, y1));
		}

		public void QuadraticTo(vxqL p0, vxqL p1)
		{
			this.Add(new rx77.mx7Q(p0, p1));
		}

		public void SmoothQuadraticTo(vxqL p)
		{
			vxqL x0;

			if (this.Operations.Count == 0)
				throw new InvalidOperationException(hVv.VV2.DT1g(wxDc.FxDB.bJku(442480)));

			// Like SmoothCubicTo, this uses the last operation's hCxb() as the control point and
			// then delegates to the plain quadratic operation.
			x0 = this.Operations[this.Operations.Count - 1].hCxb();
			this.Add(new rx77.mx7Q(x0, p));
		}

		public void Close()
		{
			this.Add(new Tx7u.bx7q());
		}

		/// <summary>
		/// Only move, line and close operations are accepted, and any other operation throws. The
		/// vertices of all subpaths go into one list, so separate subpaths are joined into a single
		/// polygon. An empty path returns false. Example: the vertices (0,0), (10,0), (10,10),
		/// (0,10) and the point (5,5) give one toggle, on the edge at x=10, so the result is true.
		/// </summary>
		public bool Contains(vxqL point)
		{
			List<vxqL> Vertices;
			int Nvert;
			int i;
			int j;
			double ppX;
			double ppY;
			bool inside;

			Vertices = new List<vxqL>();

			foreach (UxQf op in this.Operations)
			{
				if (op is FxQm.ixQw moveTo)
				{
					Vertices.Add(moveTo.fmAX);

					continue;
				}

				if (op is Ix7s.OxQz lineTo)
				{
					Vertices.Add(lineTo.bmAj);

					continue;
				}

				if (op is Tx7u.bx7q)
					continue;

				throw new NotSupportedException(hVv.VV2.DT1g(wxDc.FxDB.bJku(442628) + op));
			} // foreach

			inside = false;

			Nvert = Vertices.Count;

			ppX = point.X;

			ppY = point.Y;

			for (j = Nvert - 1, i = 0; i < Nvert; j = i++)
			{
				// An edge counts only when it straddles the horizontal line through the point,
				// which also keeps the divisor from being zero. It toggles inside when the
				// crossing lies to the right of the point (even-odd ray test).
				if ((((Vertices[i].Y > ppY) != (Vertices[j].Y > ppY)) && (ppX < (((Vertices[j].X - Vertices[i].X) * (ppY - Vertices[i].Y)) / (Vertices[j].Y - Vertices[i].Y)) + Vertices[i].X)))
					inside = !inside;
			} // for

			return inside;
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(442684), this.Operations.Count);
		}

		public void UpdateCurves()
		{
			this.pathLoops = ToPathLoops(this.Operations);

			// Only the EvenOdd fill rule sends the loops through this extra step before Geometry
			// is computed.
			if (FillRule == FillRuleSvg.EvenOdd)
				this.pathLoops = rx7U.Jx7X.bmLw<xxAf>(this.pathLoops);

			// Each loop's curves are combined through VCxa and sm6X, and the per-loop results are
			// combined the same way into Geometry, whose Size and Center Stroke uses later.
			Geometry = exQj.dxQC.sm6X(
				Wgh.zgc.Select<List<xxAf>, gxqi.Qxqy>(this.pathLoops,
					pathLoop => exQj.dxQC.sm6X(Wgh.zgc.Select<xxAf, gxqi.Qxqy>(pathLoop, curve => curve.VCxa()), false)),
				false);
		}

		public static List<List<xxAf>> ToPathLoops(List<UxQf> ops)
		{
			var pathLoop = new List<xxAf>();

			var result = new List<List<xxAf>>();

			// Holds the current point. Each conversion receives it by ref, so every curve starts
			// where the previous one ended and then moves it on.
			vxqL d = vxqL.Zero;

			foreach (UxQf op in ops)
			{
				if (op is FxQm.ixQw mt)
				{
					// A move finishes the pending loop without a flagged closing segment. A move
					// with nothing drawn after it only updates the current point.
					if (Wgh.zgc.PTqx<xxAf>(pathLoop))
					{
						CloseLoop(pathLoop, false);
						result.Add(pathLoop);
						pathLoop = new List<xxAf>();
					}

					d = new vxqL(mt.fmAX.X, mt.fmAX.Y);

					continue;
				}

				if (op is Ix7s.OxQz lt)
				{
					pathLoop.Add(lt.LmAA(ref d));

					continue;
				}

				if (op is Dx7A.px7H qt)
				{
					pathLoop.Add(qt.QmjT(ref d));

					continue;
				}

				if (op is rx77.mx7Q lnt)
				{
					pathLoop.Add(lnt.Mmjm(ref d));

					continue;
				}

				if (op is vx7d.Vx7x acl)
				{
					// An arc can expand into several curves, hence AddRange.
					pathLoop.AddRange(acl.UmAz(ref d));

					continue;
				}

				// An explicit close finishes the loop with a flagged closing segment. A close with
				// no pending curves is ignored, and unrecognised operation types are skipped
				// silently.
				if ((op is Tx7u.bx7q) && Wgh.zgc.PTqx<xxAf>(pathLoop))
				{
					CloseLoop(pathLoop, true);
					result.Add(pathLoop);
					pathLoop = new List<xxAf>();
				}
			} // foreach

			// A trailing loop with no close operation is still finished and kept, unflagged.
			if (Wgh.zgc.PTqx<xxAf>(pathLoop))
			{
				CloseLoop(pathLoop, false);
				result.Add(pathLoop);
			}

			return result;
		}

		/// <summary>
		/// Builds the outlines of this path, optionally offsetting the curve loops by half the stroke thickness first.
		/// </summary>
		public void Stroke(bool applyAlignment)
		{
			double displacement;

			// The offset needs alignment requested, an alignment other than Inwards, a stroke
			// width not zero within 1e-05, and non-empty Geometry. Since the offset loops replace
			// pathLoops, a later Stroke call starts from them unless UpdateCurves runs again.
			if (applyAlignment && StrokeAlignment != Quaratia.Platform.StrokeAlignment.Inwards && !global::Shared.Numerics.NumberExtensions.IsZero(RenderedStrokeWidth, 1e-05) && !Geometry.Size.IsEmpty())
			{
				// Example: a rendered width of 4 gives a displacement of -2.
				displacement = RenderedStrokeWidth * -0.5;

				// A single loop is offset around the center of the whole Geometry. With several
				// loops each one uses its own bounds center, and a loop with empty bounds is kept
				// as it is.
				if (this.pathLoops.Count == 1)
				{
					this.pathLoops = new List<List<xxAf>>()
					{
						Wgh.zgc.ITqD<xxAf>(OffsetLoop(this.pathLoops[0], Geometry.Center, displacement))
					};
				}
				else
				{
					var offsetLoops = new List<List<xxAf>>();

					foreach (List<xxAf> pathLoop in this.pathLoops)
					{
						gxqi.Qxqy loopBounds = exQj.dxQC.sm6X(Wgh.zgc.Select<xxAf, gxqi.Qxqy>(pathLoop, curve => curve.VCxa()), false);

						if (loopBounds.Size.IsEmpty())
							offsetLoops.Add(pathLoop);
						else
							offsetLoops.Add(Wgh.zgc.ITqD<xxAf>(OffsetLoop(pathLoop, loopBounds.Center, displacement)));
					}

					this.pathLoops = offsetLoops;
				}
			}

			// Every loop becomes one outline, and the outlines pass through TransformOutline only
			// when a Transform is set.
			IEnumerable<List<CxA6.lxAZ>> outlines = Wgh.zgc.Select<List<xxAf>, List<CxA6.lxAZ>>(this.pathLoops, qxug.jxuU.SWqc<xxAf>);

			if (Transform == null)
				this.Outlines = Wgh.zgc.ITqD<List<CxA6.lxAZ>>(outlines);
			else
				this.Outlines = Wgh.zgc.ITqD<List<CxA6.lxAZ>>(Wgh.zgc.Select<List<CxA6.lxAZ>, List<CxA6.lxAZ>>(outlines, TransformOutline));
		} // Stroke

		private IEnumerable<xxAf> OffsetLoop(List<xxAf> pathLoop, vxqL center, double displaced)
		{
			// Curves are offset only when WTqi holds for the predicate !curve.LmUt, and CloseLoop
			// sets LmUt only on segments it adds for an explicit close.
			if (!Wgh.zgc.WTqi<xxAf>(pathLoop, curve => !curve.LmUt))
				return Wgh.zgc.ITqD<xxAf>(Wgh.zgc.Select<xxAf, xxAf>(pathLoop, curve => qxug.jxuU.DWuX(curve, center, displaced)));

			return pathLoop;
		}

		private static void CloseLoop(List<xxAf> pathLoop, bool lineTo)
		{
			// The loop must be non-empty, because First and Last are read from it.
			vxqL start = Wgh.zgc.First<xxAf>(pathLoop).kWTe;
			vxqL end = Wgh.zgc.Last<xxAf>(pathLoop).VWT5;

			// When the loop already ends at its start, nothing is added, so even an explicit close
			// leaves no flagged segment behind.
			if (start != end)
			{
				xxAf linearCurve = new NxqP.txql(end, start).SWTD();
				linearCurve.LmUt = lineTo;
				pathLoop.Add(linearCurve);
			}
		}

		public void AddFillPaths(IEnumerable<rxAc.PathData> paths, global::Geometry.AffineTransform transform)
		{
			// Each PathData goes through AddFillPathElements separately, so each one opens its own
			// subpath at its first drawable item.
			foreach (rxAc.PathData fillpath in paths)
			{
				this.AddFillPathElements(fillpath.qmNR());
			}

			// This replaces any existing Transform instead of combining with it.
			Transform = new Txaa.Txau(transform, (Kxaq.nxa7)null);
		}

		public XElement ToSvgElement(bool isClipPath, out XElement auxiliaryElement)
		{
			XElement result;
			Dictionary<string, string> props;

			result = new XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(265698));

			Nxuv.vxu2.DWRv(result, wxDc.FxDB.bJku(442712), this.ToSvgPathData());

			if (FillRule != FillRuleSvg.Unspecified)
			{
				FxQy.CPathDataCommon.WriteFillRule(result, FillRule);
			}

			// A clip path writes its stroke attributes onto the element directly and also collects
			// stroke properties. Other paths collect fill properties, and auxiliaryElement comes
			// from whichever of these runs.
			if (isClipPath)
			{
				WriteStrokeAttributes(result);
				props = GetStrokeAttributes(out auxiliaryElement);
			}
			else
			{
				props = GetFillAttributes(out auxiliaryElement);
			}

			AddTransformAttribute(props);

			FxQy.CPathDataCommon.WriteAttributes(props, result);

			return result;
		}

		#region Conversion Functions

		public static string ToSvgPathData(List<xxAf> ops)
		{
			bool hasNoClosingCurves = Wgh.zgc.WTqi<xxAf>(ops, curve => !curve.LmUt);

			var path = new Path();

			if (hasNoClosingCurves)
			{
				// The curves are wrapped as a single loop, adjusted by fWqH, and only the first
				// resulting loop is used.
				List<List<xxAf>> loops = Wgh.zgc.WTqS<List<xxAf>>(ops);

				qxug.jxuU.fWqH<xxAf>(ref loops);

				ops = loops[0];

				List<List<int>> opSegmentIndices = qxug.jxuU.KWqv<xxAf>(ops);

				var opsArray = new xxAf[ops.Count];

				// Each curve lands at its own wWTS index, so those values must be distinct and lie
				// in 0..Count-1.
				foreach (xxAf op in ops) opsArray[op.wWTS] = op;

				// Each index list becomes an open subpath that starts at its first curve's start
				// point, with no close added.
				foreach (List<int> segmentIndexList in opSegmentIndices)
				{
					xxAf curSegment = opsArray[segmentIndexList[0]];
					path.MoveTo(curSegment.kWTe);

					foreach (int curveIndex in segmentIndexList)
					{
						path.AddCurve(opsArray[curveIndex]);
					}
				}

				return path.ToSvgPathData();
			}

			// Otherwise all curves form one subpath that is ended with a close.
			path.MoveTo(Wgh.zgc.First<xxAf>(ops).kWTe);

			foreach (xxAf pm in ops)
			{
				path.AddCurve(pm);
			}

			path.Close();

			return path.ToSvgPathData();
		}

		internal string ToSvgPathData()
		{
			var builder = new StringBuilder();

			foreach (UxQf op in this.Operations)
			{
				// The operations' texts are joined with no separator, so each SCxO() result must
				// carry its own delimiting.
				builder.Append(op.SCxO());
			}

			return builder.ToString();
		}

		private void AddCurve(xxAf curve)
		{
			// A curve flagged kWTn becomes a line to its end, and every other curve is written as
			// a cubic through GmnU and Imnn.
			if (curve.kWTn)
				this.LineTo(curve.VWT5);
			else
				this.CubicTo(curve.GmnU, curve.Imnn, curve.VWT5);
		}

		public void AddRectangle(nxqb.IPointQuad rectangle, global::Geometry.AffineTransform matrix)
		{
			// The identity check only skips the multiplications, since the corners come out the
			// same either way.
			if (matrix.IsIdentity())
			{
				this.MoveTo(rectangle.wChI());
				this.LineTo(rectangle.dCh9());
				this.LineTo(rectangle.QChL());
				this.LineTo(rectangle.LChf());
			}
			else
			{
				this.MoveTo(matrix * rectangle.wChI());
				this.LineTo(matrix * rectangle.dCh9());
				this.LineTo(matrix * rectangle.QChL());
				this.LineTo(matrix * rectangle.LChf());
			}

			this.Close();
		}

		private void AddFillPathElements(IEnumerable<rxAc.PathData.PathDataItem> oldPath)
		{
			// Only the first drawable item issues a move, and later items continue from the
			// current point. A close does not reset this flag.
			var newPath = false;

			foreach (rxAc.PathData.PathDataItem el in oldPath)
			{
				switch (el.PathType)
				{
					case PathDataType.Arc:
					{
						var elArc = (rxAc.PathData.ArcData)el;

						var scale = new global::Quaratia.SizeD(elArc.Width, elArc.Height);
						var arcBounds = new gxqi.Qxqy(elArc.X, elArc.Y, scale);

						global::Geometry.AffineTransform localTransformIn = arcBounds.RChr();

						if (!newPath)
						{
							// In unit coordinates, angle 0 maps to (1, 0.5) and angle 90 maps to
							// (0.5, 1) before localTransformIn is applied.
							this.MoveTo(CalculateControlPoint(elArc.yByC(), localTransformIn));
							newPath = true;
						}

						vxqL arcEndPoint = CalculateControlPoint(
							elArc.yByC() + elArc.hByD(), localTransformIn);

						global::Quaratia.SizeD radii = scale * 0.5;
						// Example: a sweep of 270 or -270 sets the large-arc flag, and a positive
						// sweep sets the clockwise flag.
						bool largeArcFlag = elArc.hByD() > 180 || elArc.hByD() < -180;

						this.ArcTo(
							radii,
							largeArcFlag, elArc.hByD() > 0, arcEndPoint, 0d);
						break;
					}

					case PathDataType.Close:
						this.Close();
						break;

					// Ellipse, Transform and Curve items add nothing.
					case PathDataType.Ellipse:
						break;

					case PathDataType.Line:
					{
						var elLine = (rxAc.PathData.LineData)el;

						if (!newPath)
						{
							this.MoveTo(elLine.Start);
							newPath = true;
						}

						this.LineTo(elLine.End);
						break;
					}

					case PathDataType.Transform:
						break;

					case PathDataType.Curve:
						break;

					case PathDataType.Bezier:
					{
						// At least four control points are needed, and bcp[0] is ignored once the
						// path has started.
						vxqL[] bcp = ((rxAc.PathData.BezierData)el).ControlPoints;

						if (!newPath)
						{
							this.MoveTo(bcp[0]);
							newPath = true;
						}

						this.CubicTo(bcp[1], bcp[2], bcp[3]);
						break;
					}

					case PathDataType.TrueArc:
					{
						var trArcEl = (rxAc.PathData.TrueArcData)el;

						if (!newPath)
						{
							var start = new vxqL(trArcEl.WByf(), trArcEl.XBye());

							this.MoveTo(start);
							newPath = true;
						}

						// The large-arc flag is the XOR of the eW0E test on the angle difference
						// with !EByr(), and the same !EByr() is passed as the clockwise flag.
						bool largeArc = Kxq3.kxqV.eW0E(trArcEl.qByz() - trArcEl.GByA()) > 0d ^ !trArcEl.EByr();

						var trueArcSize = new global::Quaratia.SizeD(trArcEl.Width, trArcEl.Height);

						var endPoint = new vxqL(trArcEl.yByN(), trArcEl.LByn());

						this.ArcTo(
							trueArcSize,
							largeArc, !trArcEl.EByr(),
							endPoint,
							trArcEl.Rotation);
						break;
					}

					case PathDataType.PolyBezier:
					{
						vxqL[] pcp = ((rxAc.PathData.BezierData)el).ControlPoints;

						if (!newPath)
						{
							this.MoveTo(pcp[0]);
							newPath = true;
						}

						// starting with pcp[1] as [0] only used in the moveto
						for (int i = 1; i < pcp.Length; i = i + 3)
						{
							this.CubicTo(pcp[i], pcp[i + 1], pcp[i + 2]);
						}

						break;
					}
				}
			}
		}

		private static vxqL CalculateControlPoint(
			double rotationAngle, global::Geometry.AffineTransform svgTransformMatrix)
		{
			vxqL cp;
			double angAdjust;

			angAdjust = global::Shared.Numerics.NumberExtensions.ToRadians(rotationAngle);
			// This places the angle on a circle of radius 0.5 centred at (0.5, 0.5), and the
			// matrix then maps that point out to the item's own space.
			cp = new vxqL(0.5 * (1 + (Math.Cos(angAdjust))),

				0.5 * (1 + (Math.Sin(angAdjust))));

			return (svgTransformMatrix * cp);
		}

		internal gxqi.Qxqy GetBounds()
		{
			// Rebuilding the loops discards any offsets an earlier Stroke applied.
			this.UpdateCurves();

			Recalculate(true);

			return TransformedGeometry.mmp8();
		}

		#endregion Conversion Functions

		#region Transformations

		public void ApplyTransform(Kxaq.nxa7 newTransform)
		{
			global::Geometry.AffineTransform combined;

			// With no current transform, the new one is adopted as is.
			if (Transform == null)
			{
				Transform = newTransform;

				return;
			}

			combined = newTransform.QWa7() * Transform.QWa7();

			// When the two matrices multiply to the identity they cancel, so the transform is
			// cleared completely.
			if (combined.IsIdentity())
			{
				Transform = null;

				return;
			}

			// After CWal is called with the old transform, the newTransform object itself becomes
			// the stored Transform.
			newTransform.CWal(Transform);
			Transform = newTransform;
		}

		private List<CxA6.lxAZ> TransformOutline(List<CxA6.lxAZ> m)
		{
			// Stroke calls this only when Transform is non-null.
			return Transform.tWaI(m);
		}

		#endregion Transformations
	}

	#endregion
}
