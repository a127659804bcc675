using System;
using System.Collections.Generic;
using System.Linq;
using AAfl;
using Quaratia.Platform;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;
using kVK3 = global::Geometry.Matrix;
using pA5n = global::Geometry.Rect;

namespace CA2X
{
	/// <summary>
	/// Setup half of YA2W: the effect info, the insets worked out from the box model and the
	/// border width, and the stroke regeneration. Build A's twin of Effects.Init/Setup.
	/// </summary>
	public partial class YA2W
	{
		/// <summary>Shapes whose solid border-box borders may be drawn by clipping; see aFcB.</summary>
		private static readonly Shape[] clipShapes = new Shape[]
		{
			Shape.TriangleUp, Shape.TriangleRight, Shape.TriangleDown, Shape.TriangleLeft, Shape.Drop, Shape.DropUpsideDown, Shape.Star, Shape.Heart, Shape.ArrowRight, Shape.ArrowLeft,
			Shape.SpeechBubbleRight, Shape.HorizontalLine, Shape.VerticalLine, Shape.ArrowDouble, Shape.RightTriangle, Shape.Diamond, Shape.Triangle, Shape.Trapezoid, Shape.Hexagon, Shape.Parallelogram
		};

		/// <summary>
		/// Three anchors at (0,1), (0.5,0) and (1,1), each followed by two control points. The
		/// closing unset pair makes the segment from (1,1) back to (0,1) a straight base.
		/// </summary>
		private static readonly List<dAPE> archPoints = new List<dAPE>
		{
			new dAPE(0.0, 1.0),
			new dAPE(0.0, 0.43999999999999995),
			new dAPE(0.21999999999999997, 0.0),
			new dAPE(0.5, 0.0),
			new dAPE(0.78, 0.0),
			new dAPE(1.0, 0.43999999999999995),
			new dAPE(1.0, 1.0),
			dAPE.NaN,
			dAPE.NaN
		};

		/// <summary>The effect info; also the key of the rendered fill.</summary>
		protected OMyv.ImageGridStyle QAzu;

		protected LineStyle kAzX = LineStyle.Solid;

		private pA5n borderRect;

		private Shape shape;

		private NMgO.IMgU shapeParameters;

		/// <summary>Set for border-only effects; such effects never clip.</summary>
		private bool borderOnly;

		/// <summary>True when the shape is too short and collapses to a horizontal line.</summary>
		private bool tooShort;

		/// <summary>
		/// The border rect. Set it through this so that TAzf is rebuilt.
		/// </summary>
		private void SetBorderRect(pA5n value)
		{
			borderRect = value;
			TAzf = borderRect.VFcL();
		}

		protected Shape Type => shape;

		protected NMgO.IMgU XAzM()
		{
			return shapeParameters;
		}

		protected double BorderWidth => QAzu.BorderWidth;

		protected double SketchFactor => QAzu.SketchFactor;

		protected double PAz9()
		{
			return QAzu.CornerRadius;
		}

		protected gAlY.qAlB Fill => QAzu.Image;

		protected Position BorderVisibility => QAzu.BorderVisibility;

		protected Position CornerVisibility => QAzu.CornerVisibility;

		/// <summary>
		/// A null style falls back to the default style. The corner radius is capped at the
		/// shorter side: 100 × 40 with radius 60 gives 40. QAzu is set before the insets are
		/// worked out, since they read it.
		/// </summary>
		protected virtual void Init(SVST.kVS9<gAg0.QAge> fragment, Shape shape, pA5n size, double borderWidth, BoxModel boxModel, double sketchFactor, bool borderOnly, NMgO.IMgU parameters)
		{
			gAg0.QAge style = fragment.Value;
			kAzX = style.LinePattern;
			OMyv.ImageGridStyle info = new OMyv.ImageGridStyle();
			info.Bounds = style.InnerShadow;
			info.BorderVisibility = style.BorderVisibility;
			info.CornerVisibility = style.CornerVisibility;
			info.Mode = style.ImageAlignment;
			info.Repeat = style.ImageRepeat;
			this.shape = shape;
			info.SketchFactor = sketchFactor;
			info.CornerRadius = Math.Min(style.CornerRadius, Math.Min(size.Height, size.Width));
			info.BorderWidth = borderWidth;
			info.Size = size.Size;
			info.Image = style.Fill;
			info.pMgJ(style.Image.GetHash());
			shapeParameters = parameters;
			QAzu = info;
			SetUp(size, boxModel, borderOnly, style.BorderFill);
		}

		/// <summary>
		/// Example for BorderWidth 3 with a solid, opaque border. Border box gives iAzm 1.5 (0 when
		/// clipping), EAzh 2.5 and eAzo 3. Pre7 (centred) gives 0, 1.0 and 0. Outside gives -1.5
		/// (0 when clipping), -0.5 and -3.
		/// </summary>
		private void SetUp(pA5n rect, BoxModel boxModel, bool borderOnly, gAlY.qAlB borderFill)
		{
			sAzW = boxModel;
			// Set before aFcB is called below, which reads both.
			this.borderOnly = borderOnly;
			wAzG = new List<List<ShapePath.PathSegment>>();
			IAzw = new List<List<iA8Z.nA8X>>();
			EAzI(rect);
			double halfWidth = BorderWidth * 0.5;
			if (PlatformEnumExtensions.y1RF(sAzW))
			{
				iAzm = aFcB() ? 0.0 : halfWidth;
				EAzh = StrokeAdjustment(BorderWidth, borderFill);
				eAzo = BorderWidth;
			}
			else if (PlatformEnumExtensions.u1RL(sAzW))
			{
				iAzm = 0.0;
				EAzh = StrokeAdjustment(halfWidth, borderFill);
				eAzo = 0.0;
			}
			else
			{
				iAzm = aFcB() ? 0.0 : (0.0 - halfWidth);
				EAzh = (kAzX == LineStyle.Solid && !borderFill.tFNf()) ? (-0.5) : 0.0;
				eAzo = 0.0 - BorderWidth;
			}
			SetBorderRect(NumericExtensions.IsZero(iAzm, 1E-05) ? yAzV() : yAzV() - iAzm);
			// The fill outline is built only when something shows inside, and the shape is at
			// least twice the fill inset on each axis.
			bool visibleFill = !Fill.IsTransparent || QAzu.GetImageKey() != null || QAzu.Bounds.On;
			XAzv = visibleFill && yAzV().Width >= 2.0 * EAzh && yAzV().Height >= 2.0 * EAzh;
			// Only border-box borders collapse the shape: a side no longer than the border width
			// (within 1e-5) makes KFcY draw a single line.
			if (PlatformEnumExtensions.y1RF(sAzW))
			{
				gAz0 = yAzV().Width < eAzo || NumericExtensions.IsNear(yAzV().Width, eAzo, 1E-05);
				tooShort = yAzV().Height < eAzo || NumericExtensions.IsNear(yAzV().Height, eAzo, 1E-05);
			}
		}

		/// <summary>
		/// Solid, opaque borders lose half a unit, clamped at zero: 1.5 gives 1.0, 0.3 gives 0.
		/// </summary>
		private double StrokeAdjustment(double width, gAlY.qAlB borderFill)
		{
			if (kAzX == LineStyle.Solid && !borderFill.tFNf())
			{
				width -= 0.5;
			}
			return Math.Max(0.0, width);
		}

		/// <summary>
		/// True only for border-box, solid borders on shapes in clipShapes with a sketch factor
		/// within 1e-5 of zero; never for border-only effects.
		/// </summary>
		protected virtual bool aFcB()
		{
			if (borderOnly || kAzX != LineStyle.Solid || !PlatformEnumExtensions.y1RF(sAzW) || !clipShapes.Contains(Type))
			{
				return false;
			}
			return NumericExtensions.IsZero(SketchFactor, 1E-05);
		}

		/// <summary>
		/// Resets the stroke lists on every call. Width collapse wins, so a shape both too narrow
		/// and too short becomes a vertical line.
		/// </summary>
		public virtual void KFcY()
		{
			YAzB = new List<ShapePath.PathSegment>();
			yAz3 = new List<List<ShapePath.PathSegment>>();
			aAzE = new List<List<iA8Z.nA8X>>();
			// A collapsed shape is one open line through the middle, without line ends.
			if (tooShort || gAz0)
			{
				IAzw = new List<List<iA8Z.nA8X>> { QA2C(gAz0 ? dAza : mAzl) };
				wAzG = jA2R(IAzw, BorderWidth);
				return;
			}
			TFc3();
		}

		/// <summary>
		/// Ellipse and semicircle outlines. The fill loop is inset half a unit less than the inner
		/// border edge, never by a negative amount: with EAzh 2.5 the fill is inset 2.0.
		/// The twin's bracket and database branches need outline helpers build A lacks; they are
		/// not here yet.
		/// </summary>
		public virtual void TFc3()
		{
			if (Type == Shape.Ellipse || Type == Shape.Semicircle)
			{
				pA5n fillRect = yAzV() - Math.Max(EAzh - 0.5, 0.0);
				pA5n innerRect = yAzV() - EAzh;
				List<dAPE> points = (Type == Shape.Ellipse) ? CAed.aAet.gA00 : archPoints;
				if (XAzv)
				{
					dApg(UA28(fillRect.VFcL(), points));
				}
				yAz3.Add(hA2P(TAzf, points));
				if (aFcB())
				{
					yAz3.Add(hA2P(innerRect.VFcL(), bA26(points)));
				}
				List<List<CAed.aAet>> loops = QMVN.oMVg.vMIO(FApd(points));
				// The curves are the first closed loop of the unit outline, mapped through wAzQ.
				aAzE.Add(loops[0].Select(curve => curve.CFNi(point => wAzQ * point)).ToList());
			}
		}

		/// <summary>
		/// Fill segments are tested with tolerance 0.0001 here, whereas stroke runs use 0.01. The
		/// twin also keeps the loop offset by the inner shadow for the shadow clip of the draw
		/// half, which is not written yet.
		/// </summary>
		protected void dApg(IEnumerable<iA8Z.nA8X> lines)
		{
			YAzB.AddRange(lines.Where(segment => !segment.yFNE(0.0001)).Select(segment => segment.cFNd()));
		}
	}
}
