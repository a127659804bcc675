using System;
using System.Collections.Generic;
using System.Linq;
using CxA6;
using lxqe;
using Quaratia.Platform;
using rxAc;
using Shared.Numerics;
using vxqL = global::Geometry.Vector2D;

namespace jxqo
{
	/// <summary>
	/// Setup half of yxqY: the effect info, the insets worked out from the box model and the
	/// border width, and the stroke regeneration. Build C's twin of Effects.Init/Setup. It reads
	/// the effect info through Lxuh.GridImageStyle (the members SxuJ also sets on it).
	/// </summary>
	public partial class yxqY
	{
		/// <summary>Shapes whose solid border-box borders may be drawn by clipping; see WCh6.</summary>
		private static readonly Shape[] clipShapes = new Shape[]
		{
			Shape.TriangleUp, Shape.TriangleRight, Shape.TriangleDown, Shape.TriangleLeft, Shape.Drop, Shape.DropUpsideDown, Shape.Star, Shape.Heart, Shape.ArrowRight, Shape.ArrowLeft,
			Shape.SpeechBubbleRight, Shape.HorizontalLine, Shape.VerticalLine, Shape.ArrowDouble, Shape.RightTriangle, Shape.Diamond, Shape.Triangle, Shape.Trapezoid, Shape.Hexagon, Shape.Parallelogram
		};

		/// <summary>Fill segments.</summary>
		public List<PathData.PathDataItem> YAzB;

		/// <summary>The fill loop offset by the inner shadow (the database's cap loop as it is); set only when the inner shadow is on.</summary>
		private List<mxqK> shadowLoop;

		/// <summary>The effect info; also the key of the rendered fill.</summary>
		protected Lxuh.GridImageStyle zWmJ;

		private gxqi.Qxqy borderRect;

		private Shape shape;

		/// <summary>Set for border-only effects; such effects never clip.</summary>
		private bool borderOnly;

		/// <summary>True when the shape is too narrow and collapses to a vertical line.</summary>
		private bool tooNarrow;

		/// <summary>True when the shape is too short and collapses to a horizontal line.</summary>
		private bool tooShort;

		/// <summary>The style Init falls back to when it is given none.</summary>
		protected global::Overrides.OverridableValue<Sxxh.ixxc> defaultStyle = new global::Overrides.OverridableValue<Sxxh.ixxc>(new Sxxh.ixxc(new HxxX.lxxp[]
		{
			new HxxX.lxxp((gzw.qzn)null, wxDc.FxDB.bJku(526876), false),
			HxxX.lxxp.om4G
		}), true);

		/// <summary>The border rect.</summary>
		protected gxqi.Qxqy UWsF()
		{
			return borderRect;
		}

		/// <summary>
		/// Set the border rect through this so that PWmM is rebuilt.
		/// </summary>
		private void SetBorderRect(gxqi.Qxqy value)
		{
			borderRect = value;
			PWmM = borderRect.RChr();
		}

		protected Shape Type => shape;

		protected double BorderWidth => zWmJ.BorderWidth;

		protected double SketchFactor => zWmJ.SketchFactor;

		protected double sWse()
		{
			return zWmJ.CornerRadius;
		}

		protected Position BorderVisibility => zWmJ.BorderVisibility;

		/// <summary>
		/// Picks the builder for the shape and initializes it: the pie has its own, Ellipse, the
		/// brackets, Semicircle and Database use this class, and every other shape gets the
		/// rectangle builder TxqB. The twin's builders for the polygon, curved, line, heart and
		/// actor shapes are not in build C's tree yet; those shapes get TxqB here too.
		/// </summary>
		public static yxqY dWvW(global::Overrides.OverridableValue<Sxxh.ixxc> style, Shape shape, gxqi.Qxqy rect, double borderWidth, BoxModel boxModel, qxu8.vxua parameters, double sketchFactor, bool borderOnly = false)
		{
			yxqY effects;
			switch (shape)
			{
			case Shape.Pie:
				effects = new Xxqn.PieShapeRenderer();
				break;
			case Shape.Ellipse:
			case Shape.SquareBracket:
			case Shape.CurlyBracket:
			case Shape.Semicircle:
			case Shape.Database:
				effects = new yxqY();
				break;
			default:
				effects = new cxqc.TxqB();
				break;
			}
			effects.Init(style, shape, rect, borderWidth, boxModel, sketchFactor, borderOnly, parameters);
			// These run after Init and replace what SetUp worked out: the border coincides with
			// the fill, the offset is the full border width, and the fill outline is always built.
			if (borderOnly)
			{
				effects.HWmw = 0.0;
				effects.XWsz = 0.0;
				effects.rWmt = effects.BorderWidth;
				effects.SetBorderRect(effects.UWsD());
				effects.wWmy = true;
			}
			return effects;
		}

		/// <summary>
		/// A null fill keeps the current one.
		/// </summary>
		public void YA2S(GxQJ.NxQk fill)
		{
			if (fill != null)
			{
				zWmJ.Image = fill;
			}
		}

		/// <summary>
		/// The corner radius is capped at the shorter side: 100 × 40 with radius 60 gives 40.
		/// zWmJ is set before the insets are worked out, since they read it.
		/// </summary>
		protected virtual void Init(global::Overrides.OverridableValue<Sxxh.ixxc> data, Shape shape, gxqi.Qxqy rect, double borderWidth, BoxModel boxModel, double sketchFactor, bool borderOnly, qxu8.vxua parameters)
		{
			if (data == null)
			{
				data = defaultStyle;
			}
			Sxxh.ixxc style = data.Value;
			kWmm = style.LinePattern;
			Lxuh.GridImageStyle info = new Lxuh.GridImageStyle();
			info.Placement = style.InnerShadow;
			info.BorderVisibility = style.BorderVisibility;
			info.CornerVisibility = style.CornerVisibility;
			info.Source = style.ImageAlignment;
			info.Repeat = style.ImageRepeat;
			this.shape = shape;
			info.SketchFactor = sketchFactor;
			info.CornerRadius = Math.Min(style.CornerRadius, Math.Min(rect.Height, rect.Width));
			info.BorderWidth = borderWidth;
			info.Size = rect.Size;
			info.Image = style.Fill;
			info.iWB6(style.Image.GetHash());
			zWmJ = info;
			SetUp(rect, boxModel, borderOnly, style.BorderFill, !style.Image.IsEmpty());
		}

		/// <summary>
		/// Example for BorderWidth 3 with a solid, opaque border. Border box gives XWsz 1.5 (0 when
		/// clipping), HWmw 2.5 and rWmt 3. Pre7 (centred) gives 0, 1.0 and 0. Outside gives -1.5
		/// (0 when clipping), -0.5 and -3.
		/// </summary>
		private void SetUp(gxqi.Qxqy rect, BoxModel boxModel, bool borderOnly, GxQJ.NxQk borderFill, bool hasImage)
		{
			kWms = boxModel;
			// Set before WCh6 is called below, which reads both.
			this.borderOnly = borderOnly;
			gWsp = new List<List<PathData.PathDataItem>>();
			iWsA = new List<List<mxqK>>();
			GWs7(rect);
			double halfWidth = BorderWidth * 0.5;
			if (G2e.a2K.TvRF(kWms))
			{
				XWsz = WCh6() ? 0.0 : halfWidth;
				HWmw = StrokeAdjustment(BorderWidth, borderFill);
				rWmt = BorderWidth;
			}
			else if (G2e.a2K.wvRH(kWms))
			{
				XWsz = 0.0;
				HWmw = StrokeAdjustment(halfWidth, borderFill);
				rWmt = 0.0;
			}
			else
			{
				XWsz = WCh6() ? 0.0 : (0.0 - halfWidth);
				HWmw = (kWmm == LineStyle.Solid && !borderFill.wCxn()) ? (-0.5) : 0.0;
				rWmt = 0.0 - BorderWidth;
			}
			SetBorderRect(NumberExtensions.IsZero(XWsz, 1E-05) ? UWsD() : UWsD() - XWsz);
			// The fill outline is built only when something shows inside, and the shape is at
			// least twice the fill inset on each axis.
			bool visibleFill = !zWmJ.Image.IsTransparent || hasImage || zWmJ.Placement.On;
			wWmy = visibleFill && UWsD().Width >= 2.0 * HWmw && UWsD().Height >= 2.0 * HWmw;
			// Only border-box borders collapse the shape: a side no longer than the border width
			// (within 1e-5) makes iCh4 draw a single line.
			if (G2e.a2K.TvRF(kWms))
			{
				tooNarrow = UWsD().Width < rWmt || NumberExtensions.IsNear(UWsD().Width, rWmt, 1E-05);
				tooShort = UWsD().Height < rWmt || NumberExtensions.IsNear(UWsD().Height, rWmt, 1E-05);
			}
		}

		/// <summary>
		/// Solid, opaque borders lose half a unit, clamped at zero: 1.5 gives 1.0, 0.3 gives 0.
		/// </summary>
		private double StrokeAdjustment(double width, GxQJ.NxQk borderFill)
		{
			if (kWmm == LineStyle.Solid && !borderFill.wCxn())
			{
				width -= 0.5;
			}
			return Math.Max(0.0, width);
		}

		/// <summary>
		/// True only for border-box, solid borders on shapes in clipShapes with a sketch factor
		/// within 1e-5 of zero; never for border-only effects.
		/// </summary>
		protected virtual bool WCh6()
		{
			if (borderOnly || kWmm != LineStyle.Solid || !G2e.a2K.TvRF(kWms) || !clipShapes.Contains(Type))
			{
				return false;
			}
			return NumberExtensions.IsZero(SketchFactor, 1E-05);
		}

		/// <summary>
		/// Resets the stroke lists on every call. Width collapse wins, so a shape both too narrow
		/// and too short becomes a vertical line.
		/// </summary>
		public virtual void iCh4()
		{
			YAzB = new List<PathData.PathDataItem>();
			lWsr = new List<List<PathData.PathDataItem>>();
			CWsX = new List<List<mxqK>>();
			// A collapsed shape is one open line through the middle, without line ends.
			if (tooShort || tooNarrow)
			{
				iWsA = new List<List<mxqK>> { BWva(tooNarrow ? verticalLinePoints : horizontalLinePoints) };
				gWsp = PWvi(iWsA, BorderWidth);
				return;
			}
			XChs();
		}

		/// <summary>
		/// Ellipse and semicircle outlines, the bracket strokes and the database. The fill loop of
		/// the ellipse is inset half a unit less than the inner border edge, never by a negative
		/// amount: with HWmw 2.5 the fill is inset 2.0.
		/// </summary>
		public virtual void XChs()
		{
			if (Type == Shape.Ellipse || Type == Shape.Semicircle)
			{
				gxqi.Qxqy fillRect = UWsD() - Math.Max(HWmw - 0.5, 0.0);
				gxqi.Qxqy innerRect = UWsD() - HWmw;
				List<vxqL> points = (Type == Shape.Ellipse) ? LxAn.xxAf.ImUh : archPoints;
				if (wWmy)
				{
					BWvZ(LoopCurves(fillRect.RChr(), points));
				}
				lWsr.Add(LoopSegments(PWmM, points));
				if (WCh6())
				{
					lWsr.Add(LoopSegments(innerRect.RChr(), MWvg(points).ToList()));
				}
				// The curves are the closed loop of the unit outline, mapped through QWmh.
				CWsX.Add(xWvx(lxAZ.vmDL(points).ToList(), QWmh).ToList());
			}
			else if (Type == Shape.SquareBracket)
			{
				iWsA = BracketLines(XWsz, UWsD(), false).Select(BWva).ToList();
				gWsp = PWvi(iWsA, BorderWidth);
			}
			else if (Type == Shape.CurlyBracket)
			{
				// top is the inset as a fraction of the height: 1.5 on height 30 gives 0.05, and
				// bottom 0.95.
				double top = XWsz / UWsD().Height;
				List<List<vxqL>> lines = new List<List<vxqL>>
				{
					UpperBracketPoints(top),
					LowerBracketPoints(1.0 - top)
				};
				iWsA.AddRange(lines.Select(line => PWvR(line.Select(point => new lxAZ(QWmh * point, true)).ToList()).ToList()));
				gWsp = PWvi(iWsA, BorderWidth);
			}
			else if (Type == Shape.Database)
			{
				// 100 × 200 gives capOffset 0.1 and capHeight 40, so topRect covers the top 40
				// units and bottomRect the last 40.
				double capOffset = vWvX(UWsD(), 0.2);
				List<lxAZ> bottom = DatabaseBottomPoints(UWsD(), XWsz, capOffset).Select(point => new lxAZ(QWmh * point, true)).ToList();
				iWsA = new List<List<mxqK>> { PWvR(bottom).ToList() };
				gWsp = PWvi(iWsA, BorderWidth);
				List<vxqL> topPoints = DatabaseTopPoints(capOffset);
				Quaratia.SizeD size = UWsD().Size;
				// The outline is in local units with the origin at zero; OffsetCapLoop moves its
				// result back onto the fill rect.
				List<lxAZ> outline = lxAZ.vmDL(topPoints.Select(point => point * size)).ToList();
				double capHeight = 2.0 * capOffset * UWsD().Height;
				Quaratia.SizeD capSize = new Quaratia.SizeD(UWsD().Width, capHeight);
				gxqi.Qxqy bottomRect = new gxqi.Qxqy(0.0, UWsD().Height - capHeight, capSize);
				gxqi.Qxqy topRect = new gxqi.Qxqy(vxqL.Zero, capSize);
				if (wWmy)
				{
					List<mxqK> shadowLines = OffsetCapLoop(outline, bottomRect, topRect, HWmw).Where(segment => !segment.SCxS(0.01)).ToList();
					if (shadowLines.Any() && zWmJ.Placement.On)
					{
						shadowLoop = shadowLines;
					}
					YAzB.AddRange(shadowLines.Select(segment => segment.HCxc()));
				}
				lWsr.Add(LoopSegments(PWmM, topPoints));
				CWsX.Add(xWvx(lxAZ.vmDL(topPoints).ToList(), QWmh).ToList());
			}
		}

		/// <summary>
		/// Takes outline points 3 to 5 offset against bottomRect and points 0 to 2 against topRect,
		/// so the outline needs at least six points.
		/// </summary>
		private List<mxqK> OffsetCapLoop(List<lxAZ> outline, gxqi.Qxqy bottomRect, gxqi.Qxqy topRect, double displacement)
		{
			List<lxAZ> points = outline.GetRange(3, 3).Select(point => lWvC(point, displacement, bottomRect)).ToList();
			points.AddRange(outline.GetRange(0, 3).Select(point => lWvC(point, displacement, topRect)));
			return mxqK.sWT8(new List<List<mxqK>> { PWvR(points).ToList() }, UWsD().Location).First();
		}

		/// <summary>
		/// Points come in groups of three (anchor, control 1, control 2). Each group becomes a
		/// cubic segment to the next anchor, and the last group closes back to point 0.
		/// </summary>
		private static List<PathData.PathDataItem> LoopSegments(global::Geometry.AffineTransform matrix, List<vxqL> loop)
		{
			List<PathData.PathDataItem> segments = new List<PathData.PathDataItem>();
			foreach (mxqK curve in LoopCurves(matrix, loop))
			{
				segments.Add(curve.HCxc());
			}
			return segments;
		}

		/// <summary>
		/// The same walk as LoopSegments, giving curves. An unset control collapses onto its
		/// anchor; a segment is skipped only when all four of its points coincide.
		/// </summary>
		private static List<mxqK> LoopCurves(global::Geometry.AffineTransform matrix, List<vxqL> loop)
		{
			List<vxqL> points = loop.Select(point => matrix * point).ToList();
			int last = points.Count - 3;
			List<mxqK> curves = new List<mxqK>();
			for (int index = 0; index <= last; index += 3)
			{
				int next = (index == last) ? 0 : (index + 3);
				vxqL control1 = points[index + 1].HasNaN() ? points[index] : points[index + 1];
				vxqL control2 = points[index + 2].HasNaN() ? points[next] : points[index + 2];
				if (points[index] != points[next] || points[index] != control1 || control2 != points[next])
				{
					curves.Add(new LxAn.xxAf(points[index], control1, control2, points[next], 0));
				}
			}
			return curves;
		}

		/// <summary>
		/// Fill segments are tested with tolerance 0.0001 here, whereas stroke runs use 0.01. The
		/// fill loop offset by the inner shadow is kept for the shadow clip of the draw half.
		/// </summary>
		protected void BWvZ(IEnumerable<mxqK> lines)
		{
			List<mxqK> curves = lines.ToList();
			if (zWmJ.Placement.On)
			{
				shadowLoop = mxqK.sWT8(new List<List<mxqK>> { curves }, zWmJ.Placement.vW0U()).First();
			}
			YAzB.AddRange(curves.Where(segment => !segment.SCxS(0.0001)).Select(segment => segment.HCxc()));
		}
	}
}
