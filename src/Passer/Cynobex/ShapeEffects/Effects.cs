/*
 * Builds the fill and border geometry of one styled shape and paints it. Create picks an Effects
 * subclass from the shape, then Init copies the style into an EffectInfo and Setup derives the
 * fill and border rectangles, their matrices and the stroke offsets from the box model and border
 * width. RegenerateStrokes then fills Strokes (the fill path) and the open and closed stroke
 * lists, and Draw reads those lists to fill, either directly or through an offscreen layer that
 * can carry an image and an inner shadow and can be cached, and then strokes the border. The
 * static helpers build outlines for each shape in unit space, turn point lists into path segments
 * or curves, and lay out image tiles. The expected order is Create or CreateFillEffect, then
 * RegenerateStrokes, then Draw or PrepareInnerShadow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Passer.Cynobex.Geometry;
using Passer.Cynobex.Rendering;
using Passer.Cynobex.Styles;
using RectD = global::DrxM.prxs;
using Matrix2D = global::NU7.LU5;
using Vector2D = global::irxv.srxh;
using Shadow = global::VrxX.brxf;

namespace Passer.Cynobex.ShapeEffects
{
	/// <summary>
	/// Base effect type, also instantiated directly by Create for Ellipse, SquareBracket,
	/// CurlyBracket, Semicircle and Database, whose strokes RegenerateStrokeLines builds in this
	/// class; every other shape gets a subclass.
	/// </summary>
	public class Effects
	{
		/// <summary>
		/// Segments of the fill path; Draw fills them only when the list is non-empty, and
		/// RegenerateStrokes replaces the list each time it runs.
		/// </summary>
		public List<PathFigure.Segment> Strokes;

		/// <summary>
		/// Curve loop used as the inner-shadow clip by CreateInnerShadowClip; it is assigned only
		/// when the inner shadow is on.
		/// </summary>
		public List<Curve> StrokeLines;

		/// <summary>
		/// Closed border figures; Draw fills them with the stroke brush when clipping is required
		/// or the shape is a line, and strokes them otherwise.
		/// </summary>
		public List<List<PathFigure.Segment>> ClosedStrokes;

		/// <summary>
		/// Open border figures, always stroked as unclosed paths by Draw.
		/// </summary>
		public List<List<PathFigure.Segment>> OpenStrokes;

		/// <summary>
		/// Curve form of the closed border loops, read by PrepareInnerShadow.
		/// </summary>
		public List<List<Curve>> ClosedStrokeLines;

		/// <summary>
		/// Curve form of the open border runs, converted into OpenStrokes by
		/// FinishStrokeGeneration.
		/// </summary>
		public List<List<Curve>> OpenStrokeLines;

		/// <summary>
		/// Backing field of FillShape; assign through the property so that fillMatrix stays in step
		/// with it.
		/// </summary>
		private RectD fin_info;

		/// <summary>
		/// Backing field of BorderShape; assign through the property so that borderMatrix stays in
		/// step with it.
		/// </summary>
		private RectD fout_info;

		/// <summary>
		/// Amount that Setup subtracts from FillShape to get BorderShape, with its sign set by the
		/// box model; the bracket and database outlines also use it as an inset.
		/// </summary>
		protected double SketchFactorAdjustment;

		/// <summary>
		/// Inset of the fill outline from FillShape, clamped at zero by GetStrokeAdjustment, except
		/// for the inside box model, where it is -0.5 or 0.
		/// </summary>
		protected double borderStrokeAdjustment;

		/// <summary>
		/// Signed border reach: BorderWidth for the outside model, 0 for centered and -BorderWidth
		/// for inside.
		/// </summary>
		protected double borderStrokeOffset;

		/// <summary>
		/// Matrix taken from FillShape by qFWI(); unit-space points multiplied by it follow the
		/// fill rectangle.
		/// </summary>
		protected Matrix2D fillMatrix;

		/// <summary>
		/// Matrix taken from BorderShape by qFWI(), used for the closed border loops.
		/// </summary>
		protected Matrix2D borderMatrix;

		/// <summary>
		/// Whether a fill path is built at all; Setup clears it when nothing would show or when the
		/// inset outline would not fit inside the rectangle.
		/// </summary>
		protected bool hasFillBorder;

		/// <summary>
		/// Copied from borderOnly in Setup; when true, RequireClippingForShape returns false.
		/// </summary>
		protected bool needsRadiusTransform;

		/// <summary>
		/// Set in Setup, for the outside model only, when the fill height is at most
		/// borderStrokeOffset; RegenerateStrokes then draws one collapsed line.
		/// </summary>
		protected bool doubleStroke;

		/// <summary>
		/// Set in Setup, for the outside model only, when the fill width is at most
		/// borderStrokeOffset; RegenerateStrokes then draws one collapsed line, and this flag picks
		/// the vertical line.
		/// </summary>
		protected bool isPngOrRescaleableType;

		protected BoxModel boxModel;

		protected LineStyle lineStyle;

		protected LineEndPair lineEndPair;

		protected StyleRef<ShapeStyle> border_fill;

		protected EffectInfo effectInfo;

		/// <summary>
		/// Shapes for which RequireClippingForShape can return true, so that their solid outside
		/// border is filled as a region instead of being stroked.
		/// </summary>
		public static readonly Shape[] CommaStarArrowShapes = new Shape[]
		{
			Shape.TriangleUp, Shape.TriangleRight, Shape.TriangleDown, Shape.TriangleLeft, Shape.Drop, Shape.DropUpsideDown, Shape.Star, Shape.Heart, Shape.ArrowRight, Shape.ArrowLeft,
			Shape.SpeechBubbleRight, Shape.HorizontalLine, Shape.VerticalLine, Shape.ArrowDouble, Shape.RightTriangle, Shape.Diamond, Shape.Triangle, Shape.Trapezoid, Shape.Hexagon, Shape.Parallelogram
		};

		/// <summary>
		/// Open unit-space line across the middle, used for collapsed strokes and for the
		/// HorizontalLine outline.
		/// </summary>
		public static readonly List<Vector2D> HorizontalLinePoints = new List<Vector2D>
		{
			new Vector2D(0.0, 0.5),
			new Vector2D(1.0, 0.5)
		};

		/// <summary>
		/// Open unit-space line down the middle, used for collapsed strokes and for the
		/// VerticalLine outline.
		/// </summary>
		public static readonly List<Vector2D> VerticalLinePoints = new List<Vector2D>
		{
			new Vector2D(0.5, 0.0),
			new Vector2D(0.5, 1.0)
		};

		/// <summary>
		/// Arch in the anchor, control, control layout that PathMtxLoop expects: anchors at (0,1),
		/// (0.5,0) and (1,1), each followed by two controls, with the final pair, both TcjZ,
		/// serving as the controls of the closing segment back to the first anchor.
		/// </summary>
		private static readonly List<Vector2D> ArchPoints = new List<Vector2D>
		{
			new Vector2D(0.0, 1.0),
			new Vector2D(0.0, 0.43999999999999995),
			new Vector2D(0.21999999999999997, 0.0),
			new Vector2D(0.5, 0.0),
			new Vector2D(0.78, 0.0),
			new Vector2D(1.0, 0.43999999999999995),
			new Vector2D(1.0, 1.0),
			Vector2D.TcjZ,
			Vector2D.TcjZ
		};

		/// <summary>
		/// Shared across instances and keyed by EffectInfo; it is built with 50 and with a callback
		/// that disposes an entry's Image, and Draw reads and writes it only when useCache is set.
		/// </summary>
		private static readonly LruCache<EffectInfo, ImageCacheEntry> InnerShadowPathCache = new LruCache<EffectInfo, ImageCacheEntry>(50, (info, entry) => entry.Image.Dispose(), false);

		/// <summary>
		/// The default solid line style and a fallback style built from a string resource; Init
		/// uses that style when it is given no style.
		/// </summary>
		public Effects()
		{
			lineStyle = LineStyle.Solid;
			border_fill = new StyleRef<ShapeStyle>(new ShapeStyle(new StyleSetting[]
			{
				new StyleSetting((StyleProperty)null, StringResources.Get(526876), false),
				StyleSetting.Empty
			}), true);
		}

		/// <summary>
		/// Each assignment recomputes fillMatrix, so code that holds the matrix sees the new
		/// rectangle only after the property has been set.
		/// </summary>
		protected RectD FillShape
		{
			get
			{
				return fin_info;
			}
			set
			{
				fin_info = value;
				fillMatrix = fin_info.qFWI();
			}
		}

		/// <summary>
		/// Each assignment recomputes borderMatrix, which PathMtxLoop uses for the closed border
		/// loops.
		/// </summary>
		protected RectD BorderShape
		{
			get
			{
				return fout_info;
			}
			set
			{
				fout_info = value;
				borderMatrix = fout_info.qFWI();
			}
		}

		/// <summary>
		/// These properties read straight through to effectInfo, so they are valid only after Init
		/// or CreateFillEffect has assigned it.
		/// </summary>
		protected Shape Type => effectInfo.GetShape();

		protected ShapeParameters ShapeParameters => effectInfo.GetShapeParameters();

		protected double BorderWidth => effectInfo.BorderWidth;

		protected double SketchFactor => effectInfo.SketchFactor;

		protected double CornerRadius
		{
			get
			{
				return effectInfo.CornerRadius;
			}
			set
			{
				effectInfo.CornerRadius = value;
			}
		}

		protected FillStyle Fill => effectInfo.Fill;

		protected Position BorderVisibility => effectInfo.BorderVisibility;

		protected Position CornerVisibility => effectInfo.CornerVisibility;

		/// <summary>
		/// Any shape not listed falls to RectangleEffects. shapeParameters is cast to
		/// ShapeParameters, so a value of another type throws InvalidCastException, while null
		/// passes through. Init runs before the borderOnly override, so the values it computes are
		/// then replaced.
		/// </summary>
		public static Effects Create(StyleRef<ShapeStyle> effectPropertiesBase, Shape shape, RectD rect, double borderWidth, BoxModel boxModel, object shapeParameters, double sketchfactor, bool borderOnly = false)
		{
			Effects effects;
			switch (shape)
			{
			case Shape.CutCornerTopLeft:
			case Shape.CutCornerTopRight:
			case Shape.CutCornerBottomLeft:
			case Shape.CutCornerBottomRight:
				effects = new CutCornerEffects();
				break;
			case Shape.SpeechBubbleRight:
			case Shape.SpeechBubbleLeft:
			case Shape.Drop:
			case Shape.DropUpsideDown:
			case Shape.Cloud:
			case Shape.Callout:
				effects = new CurvedShapeEffects();
				break;
			case Shape.HorizontalLine:
			case Shape.VerticalLine:
				effects = new LineEffects();
				break;
			case Shape.Heart:
				effects = new HeartEffects();
				break;
			case Shape.TriangleUp:
			case Shape.TriangleRight:
			case Shape.TriangleDown:
			case Shape.TriangleLeft:
			case Shape.Star:
			case Shape.Cross:
			case Shape.ArrowRight:
			case Shape.ArrowLeft:
			case Shape.ArrowDouble:
			case Shape.RightTriangle:
			case Shape.Octagon:
			case Shape.Diamond:
			case Shape.Triangle:
			case Shape.Trapezoid:
			case Shape.Hexagon:
			case Shape.Parallelogram:
				effects = new PolygonEffects();
				break;
			case Shape.Card:
				effects = new CardEffects();
				break;
			case Shape.PredefinedProcess:
				effects = new PredefinedProcessEffects();
				break;
			case Shape.Actor:
				effects = new ActorEffects();
				break;
			case Shape.Cube:
				effects = new CubeEffects();
				break;
			case Shape.Folder:
				effects = new FolderEffects();
				break;
			case Shape.Ellipse:
			case Shape.SquareBracket:
			case Shape.CurlyBracket:
			case Shape.Semicircle:
			case Shape.Database:
				effects = new Effects();
				break;
			default:
				effects = new RectangleEffects();
				break;
			}
			effects.Init(effectPropertiesBase, shape, rect, borderWidth, boxModel, sketchfactor, borderOnly, (ShapeParameters)shapeParameters);
			// With borderOnly the border sits exactly on the fill rectangle: there is no shrink
			// and no fill inset, the offset equals the full width, and a fill path is always
			// built.
			if (borderOnly)
			{
				effects.borderStrokeAdjustment = 0.0;
				effects.SketchFactorAdjustment = 0.0;
				effects.borderStrokeOffset = effects.BorderWidth;
				effects.BorderShape = effects.FillShape;
				effects.hasFillBorder = true;
			}
			return effects;
		}

		/// <summary>
		/// A null fill is ignored, so the current fill stays in place.
		/// </summary>
		public void ChangeFill(FillStyle Fill)
		{
			if (Fill != null)
			{
				effectInfo.Fill = Fill;
			}
		}

		public static Effects CreateFillEffect(object stencilProperties, RectD rect, double lineWidth)
		{
			return CreateFillEffect(stencilProperties, rect, lineWidth, null);
		}

		/// <summary>
		/// Builds a plain rectangle effect from a stencil property set, always with the BorderBox
		/// model, and does not go through Init. A non-null fill argument overrides the fill from
		/// the properties. The corner radius is clamped to the shorter side: a 40×20 rectangle with
		/// radius 30 gets radius 20.
		/// </summary>
		public static Effects CreateFillEffect(object stencilProperties, RectD rect, double lineWidth, object fill)
		{
			RectangleEffects effectsObject = new RectangleEffects();
			PropertySet<ShapeProperties> properties = (PropertySet<ShapeProperties>)stencilProperties;
			EffectInfo info = new EffectInfo();
			info.BorderVisibility = properties.BorderVisibility().Value;
			info.CornerVisibility = properties.CornerVisibility().Value;
			info.ImageAlignment = properties.ImageAlignment().Value;
			info.ImageRepeat = properties.ImageRepeat().Value;
			info.SetShape(Shape.Rectangle);
			info.SketchFactor = properties.SketchFactor().Value;
			info.CornerRadius = Math.Min(properties.CornerRadius().Value, Math.Min(rect.Height, rect.Width));
			info.BorderWidth = lineWidth;
			info.Size = rect.Size;
			object fillValue = fill;
			if (fill == null)
			{
				fillValue = properties.Fill().Value;
			}
			info.Fill = (FillStyle)fillValue;
			ImageRef image = properties.Image().Value;
			info.SetImage(image.GetKey());
			info.InnerShadow = new Shadow(false, 0.0, 0.0, 10.0, 0.0, default(XrKJ.WrKo?));
			// effectInfo must be assigned before Setup, because Setup reads BorderWidth, Fill, the
			// image and InnerShadow from it.
			effectsObject.effectInfo = info;
			effectsObject.Setup(rect, BoxModel.BorderBox, false, properties.BorderFill().Value);
			// ApplyVisibility runs after Setup because Setup sets FillShape and the stroke
			// offsets.
			effectsObject.ApplyVisibility(rect, properties.BorderVisibility().Value, properties.CornerVisibility().Value);
			return effectsObject;
		}

		/// <summary>
		/// A null style falls back to border_fill. The radius is clamped as in CreateFillEffect,
		/// and Setup runs last because it reads the EffectInfo assembled here.
		/// </summary>
		protected virtual void Init(StyleRef<ShapeStyle> effectPropertiesBase, Shape shape, RectD rect, double borderWidth, BoxModel boxModel, double sketchfactor, bool borderOnly, ShapeParameters shapeParameters)
		{
			if (effectPropertiesBase == null)
			{
				effectPropertiesBase = border_fill;
			}
			ShapeStyle style = effectPropertiesBase.Value;
			lineStyle = style.LinePattern;
			EffectInfo info = new EffectInfo();
			info.InnerShadow = style.InnerShadow;
			info.BorderVisibility = style.BorderVisibility;
			info.CornerVisibility = style.CornerVisibility;
			info.ImageAlignment = style.ImageAlignment;
			info.ImageRepeat = style.ImageRepeat;
			info.SetShape(shape);
			info.SketchFactor = sketchfactor;
			info.CornerRadius = Math.Min(style.CornerRadius, Math.Min(rect.Height, rect.Width));
			info.BorderWidth = borderWidth;
			info.Size = rect.Size;
			info.Fill = style.Fill;
			ImageRef image = style.Image;
			info.SetImage(image.GetKey());
			info.SetShapeParameters(shapeParameters);
			effectInfo = info;
			lineEndPair = style.LineEnds;
			Setup(rect, boxModel, borderOnly, style.BorderFill);
		}

		/// <summary>
		/// Worked case with BorderWidth 4, a solid line and a non-gradient border fill. Outside:
		/// the shrink is 2 (0 when clipping is required), the adjustment is max(0, 4-0.5) = 3.5 and
		/// the offset is 4. Centered: the shrink is 0, the adjustment is max(0, 2-0.5) = 1.5 and
		/// the offset is 0. Inside: the shrink is -2 (0 when clipping), the adjustment is -0.5 and
		/// the offset is -4.
		/// </summary>
		private void Setup(RectD rect, BoxModel boxModel, bool borderOnly, FillStyle borderFill)
		{
			this.boxModel = boxModel;
			needsRadiusTransform = borderOnly;
			// The open lists are reset only here; RegenerateStrokes does not clear them, and the
			// shape branches either replace them or append to them.
			OpenStrokes = new List<List<PathFigure.Segment>>();
			OpenStrokeLines = new List<List<Curve>>();
			FillShape = rect;
			double halfWidth = BorderWidth * 0.5;
			if (ShapeHelpers.IsOutside(this.boxModel))
			{
				SketchFactorAdjustment = RequireClippingForShape() ? 0.0 : halfWidth;
				borderStrokeAdjustment = GetStrokeAdjustment(BorderWidth, borderFill);
				borderStrokeOffset = BorderWidth;
			}
			else if (ShapeHelpers.IsCentered(this.boxModel))
			{
				SketchFactorAdjustment = 0.0;
				borderStrokeAdjustment = GetStrokeAdjustment(halfWidth, borderFill);
				borderStrokeOffset = 0.0;
			}
			else
			{
				SketchFactorAdjustment = RequireClippingForShape() ? 0.0 : (0.0 - halfWidth);
				borderStrokeAdjustment = (lineStyle == LineStyle.Solid && !borderFill.IsGradient()) ? (-0.5) : 0.0;
				borderStrokeOffset = 0.0 - BorderWidth;
			}
			// When the shrink is effectively zero, BorderShape is set to exactly FillShape, so
			// both matrices are the same.
			if (MathUtil.IsZero(SketchFactorAdjustment, 1E-05))
			{
				BorderShape = FillShape;
			}
			else
			{
				BorderShape = FillShape - SketchFactorAdjustment;
			}
			// The fill counts as visible when it is not transparent, when there is an image or
			// when the inner shadow is on. Both sides must also be at least twice the adjustment:
			// with adjustment 3.5, a width or height below 7 means no fill path is built.
			bool visibleFill = !Fill.IsTransparent || effectInfo.GetImage() != null || effectInfo.InnerShadow.On;
			hasFillBorder = visibleFill && FillShape.Width >= 2.0 * borderStrokeAdjustment && FillShape.Height >= 2.0 * borderStrokeAdjustment;
			// Example: an outside border of width 4 on a shape 4 or fewer units wide sets
			// isPngOrRescaleableType, and RegenerateStrokes then draws a single vertical line.
			if (ShapeHelpers.IsOutside(this.boxModel))
			{
				isPngOrRescaleableType = FillShape.Width < borderStrokeOffset || MathUtil.ApproxEqual(FillShape.Width, borderStrokeOffset, 1E-05);
				doubleStroke = FillShape.Height < borderStrokeOffset || MathUtil.ApproxEqual(FillShape.Height, borderStrokeOffset, 1E-05);
			}
		}

		/// <summary>
		/// Only solid, non-gradient borders lose half a unit, and the result never goes below zero:
		/// a width of 0.3 gives 0, and a width of 2 gives 1.5.
		/// </summary>
		private double GetStrokeAdjustment(double width, FillStyle borderFill)
		{
			if (lineStyle == LineStyle.Solid && !borderFill.IsGradient())
			{
				width -= 0.5;
			}
			return Math.Max(0.0, width);
		}

		/// <summary>
		/// Returns true only when all of these hold: the effect is not border-only, the line is
		/// solid, the box model is outside, the shape is in CommaStarArrowShapes and the sketch
		/// factor is effectively zero. Subclasses may override it.
		/// </summary>
		protected virtual bool RequireClippingForShape()
		{
			if (needsRadiusTransform || lineStyle != LineStyle.Solid || !ShapeHelpers.IsOutside(boxModel) || !CommaStarArrowShapes.Contains(effectInfo.GetShape()))
			{
				return false;
			}
			return MathUtil.IsZero(SketchFactor, 1E-05);
		}

		/// <summary>
		/// Rebuilds the fill path and the closed lists from scratch. A collapsed shape skips the
		/// normal outline and becomes one line; a collapsed width is checked first and gives a
		/// vertical line.
		/// </summary>
		public virtual void RegenerateStrokes()
		{
			Strokes = new List<PathFigure.Segment>();
			ClosedStrokes = new List<List<PathFigure.Segment>>();
			ClosedStrokeLines = new List<List<Curve>>();
			if (doubleStroke || isPngOrRescaleableType)
			{
				GenerateCollapsedStrokes(isPngOrRescaleableType, false);
				return;
			}
			RegenerateStrokeLines();
		}

		/// <summary>
		/// Handles only the shapes that the base class builds itself; any other shape adds nothing
		/// here. It appends to Strokes and ClosedStrokes, so it expects RegenerateStrokes to have
		/// created them.
		/// </summary>
		public virtual void RegenerateStrokeLines()
		{
			Shape shape = Type;
			if (shape == Shape.Ellipse || shape == Shape.Semicircle)
			{
				// The fill loop sits half a unit less deep than the clip loop: with adjustment
				// 3.5, the fill rectangle is FillShape minus 3 and the inner rectangle is
				// FillShape minus 3.5.
				RectD fillRect = FillShape - Math.Max(borderStrokeAdjustment - 0.5, 0.0);
				RectD innerRect = FillShape - borderStrokeAdjustment;
				List<Vector2D> points = (Type == Shape.Ellipse) ? BezierCurve.EllipsePoints : ArchPoints;
				if (hasFillBorder)
				{
					AddFillStrokes(LinePathMtxLoop(fillRect.qFWI(), points));
				}
				ClosedStrokes.Add(PathMtxLoop(borderMatrix, points));
				if (RequireClippingForShape())
				{
					// When clipping, the same points are added again in reverse order and mapped
					// into innerRect; Draw fills all of ClosedStrokes in one call in that case.
					ClosedStrokes.Add(PathMtxLoop(innerRect.qFWI(), TransposePoints(points)));
				}
				List<List<BezierCurve>> loops = CurveListUtil.ClosedLoops(BezierOutline(points));
				// Only the first closed loop is kept, mapped through fillMatrix, as the curve form
				// of the border for inner-shadow use.
				ClosedStrokeLines.Add(loops[0].Select((BezierCurve curve) => curve.Transform((Vector2D point) => fillMatrix * point)).ToList());
			}
			else if (shape == Shape.SquareBracket)
			{
				// Brackets have no fill path: three open lines inset by SketchFactorAdjustment,
				// which FinishStrokeGeneration drops entirely when BorderWidth is zero.
				OpenStrokeLines = BracketLines(SketchFactorAdjustment, FillShape, false).Select(CreateLines).ToList();
				OpenStrokes = FinishStrokeGeneration(OpenStrokeLines, BorderWidth);
			}
			else if (shape == Shape.CurlyBracket)
			{
				// The inset becomes a fraction of the height: an adjustment of 2 on a height of 40
				// gives top 0.05 and bottom 0.95.
				double top = SketchFactorAdjustment / FillShape.Height;
				double bottom = 1.0 - top;
				List<List<Vector2D>> lines = new List<List<Vector2D>>
				{
					UpperBracketPoints(top),
					LowerBracketPoints(bottom)
				};
				// Each four-point half is mapped through fillMatrix into polygon points and then
				// closed into curves, and the results are appended to OpenStrokeLines, not
				// assigned to it.
				OpenStrokeLines.AddRange(lines.Select(ToBezierPolygon).Select((List<BezierPoint> points) => CreateCurves(points).ToList()));
				OpenStrokes = FinishStrokeGeneration(OpenStrokeLines, BorderWidth);
			}
			else if (shape == Shape.Database)
			{
				// The cap depth is a fraction of the height: 0.2 when the rectangle is wider than
				// it is tall, otherwise 0.2×width/height, so a 50×100 rectangle gives 0.1. The cap
				// ellipse is twice that fraction tall.
				double offset = VerticalRatio(FillShape, 0.2);
				IEnumerable<Vector2D> bottomPoints = DatabaseBottomPoints(FillShape, SketchFactorAdjustment, offset);
				List<BezierPoint> bottom = ToBezierPolygon(bottomPoints);
				OpenStrokeLines = new List<List<Curve>> { CreateCurves(bottom).ToList() };
				OpenStrokes = FinishStrokeGeneration(OpenStrokeLines, BorderWidth);
				// The top outline is scaled by the size only, not by the matrix, so it lives in
				// local coordinates from the origin, like bottomRect and topRect; OffsetCapLoops
				// maps the result into FillShape.
				List<Vector2D> topPoints = DatabaseTopPoints(offset, 0.0, null).ToList();
				SizeD size = FillShape.Size;
				List<BezierPoint> outline = BezierPoint.FromBezier(topPoints.Select((Vector2D point) => point * size)).ToList();
				double capHeight = 2.0 * offset * FillShape.Height;
				SizeD capSize = new SizeD(FillShape.Width, capHeight);
				RectD bottomRect = new RectD(0.0, FillShape.Height - capHeight, capSize);
				RectD topRect = new RectD(Vector2D.BcjK, capSize);
				if (hasFillBorder)
				{
					// The fill outline comes from the cap points offset inward by the adjustment,
					// with curves shorter than 0.01 removed; when nothing remains, no fill path is
					// added.
					List<Curve> shadowLines = OffsetCapLoops(outline, bottomRect, topRect, borderStrokeAdjustment, false).First().Where((Curve segment) => !segment.IsDegenerate(0.01)).ToList();
					if (shadowLines.Any())
					{
						if (effectInfo.InnerShadow.On)
						{
							StrokeLines = shadowLines;
						}
						Strokes.AddRange(shadowLines.Select((Curve segment) => segment.ToSegment()));
					}
				}
				ClosedStrokes.Add(PathMtxLoop(borderMatrix, topPoints));
				if (RequireClippingForShape())
				{
					// The clipping loop is offset by the signed border reach and reversed, so that
					// it pairs with the outer cap loop added just before it.
					ClosedStrokes.AddRange(FinishStrokeGeneration(OffsetCapLoops(outline, bottomRect, topRect, borderStrokeOffset, true), BorderWidth));
				}
				// The curve form of the top outline is kept open, unlike the closed loop that the
				// ellipse branch builds.
				List<BezierCurve> curves = CurveListUtil.OpenCurves(BezierOutline(topPoints).First());
				ClosedStrokeLines.Add(curves.Select((BezierCurve curve) => curve.Transform((Vector2D point) => fillMatrix * point)).ToList());
			}
		}

		/// <summary>
		/// Takes outline points 3 to 5 offset toward the centre of bottomRect, followed by points 0
		/// to 2 offset toward the centre of topRect, closes them into curves and maps them from
		/// rect.Jc7W() into FillShape. The outline needs at least six points, or GetRange throws.
		/// </summary>
		private IEnumerable<List<Curve>> OffsetCapLoops(List<BezierPoint> outline, RectD bottomRect, RectD topRect, double displacement, bool reverse)
		{
			List<BezierPoint> points = outline.GetRange(3, 3).Select((BezierPoint point) => OffsetPoint(point, displacement, bottomRect)).ToList();
			points.AddRange(outline.GetRange(0, 3).Select((BezierPoint point) => OffsetPoint(point, displacement, topRect)));
			if (reverse)
			{
				points = BezierPoint.Reverse(points).ToList();
			}
			List<List<Curve>> loops = new List<List<Curve>> { CreateCurves(points).ToList() };
			RectD rect = FillShape;
			return CurveListUtil.MapCurves(loops, rect.Jc7W(), FillShape);
		}

		/// <summary>
		/// Treats the points as a closed loop: the first curve runs from the last point to the
		/// first, so n points give at most n curves. Invalid curves are dropped unless
		/// includeDegenerate is set. An empty list throws from Last().
		/// </summary>
		public static IEnumerable<Curve> CreateCurves(List<BezierPoint> points, bool includeDegenerate = false)
		{
			BezierPoint previous = points.Last();
			List<Curve> curves = new List<Curve>();
			foreach (BezierPoint current in points)
			{
				BezierCurve curve = new BezierCurve(previous, current, -1);
				if (curve.IsValid | includeDegenerate)
				{
					curves.Add(curve);
				}
				previous = current;
			}
			return curves;
		}

		public static IEnumerable<Curve> CreateTransformedCurves(List<BezierPoint> points, Matrix2D matrix, bool includeDegenerate = false)
		{
			return CreateCurves(TransformPoints(matrix, points).ToList(), includeDegenerate);
		}

		/// <summary>
		/// Builds an open polyline of LineCurves through fillMatrix: n points give n-1 lines, and
		/// fewer than two points give an empty list. Repeated points are not skipped here, unlike
		/// in CreateClosedLines.
		/// </summary>
		protected List<Curve> CreateLines(List<Vector2D> points)
		{
			List<Curve> lines = new List<Curve>();
			if (points.Count < 2)
			{
				return lines;
			}
			Vector2D previous = fillMatrix * points.First();
			foreach (Vector2D current in points.Skip(1).Select((Vector2D point) => fillMatrix * point))
			{
				lines.Add(new LineCurve(previous, current));
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// A displacement of zero means there is no border, so the result is empty whatever the
		/// input. Otherwise each run keeps its non-degenerate curves (tolerance 0.01) as path
		/// segments, and runs stay separate.
		/// </summary>
		public static List<List<PathFigure.Segment>> FinishStrokeGeneration(IEnumerable<List<Curve>> strokeInfo, double displacmeent = 1.0)
		{
			if (!MathUtil.ApproxEqual(displacmeent, 0.0, 1E-05))
			{
				return strokeInfo.Select((List<Curve> strokeRun) => strokeRun.Where((Curve segment) => !segment.IsDegenerate(0.01)).Select((Curve segment) => segment.ToSegment()).ToList()).ToList();
			}
			return new List<List<PathFigure.Segment>>();
		}

		/// <summary>
		/// Keeps the first point and reverses the rest, so the loop starts at the same place and
		/// runs the other way: [a,b,c,d] becomes [a,d,c,b]. An empty list throws when points[0] is
		/// read.
		/// </summary>
		protected static IEnumerable<Vector2D> TransposePoints(List<Vector2D> points)
		{
			int capacity = points.Count;
			List<Vector2D> list = new List<Vector2D>(capacity);
			list.Add(points[0]);
			for (int num = capacity - 1; num > 0; num--)
			{
				list.Add(points[num]);
			}
			return list;
		}

		/// <summary>
		/// Expects groups of anchor, control, control. Each anchor joins the anchor three places
		/// on, and the last group closes back to index 0. With the nine ArchPoints, num is 6, the
		/// loop emits 0→3 and 3→6, and the closing call emits 6→0, three segments in all.
		/// </summary>
		protected static List<PathFigure.Segment> PathMtxLoop(Matrix2D pathMatrix, IEnumerable<Vector2D> loop)
		{
			List<Vector2D> list = loop.Select((Vector2D point) => pathMatrix * point).ToList();
			int num = list.Count - 3;
			List<PathFigure.Segment> list2 = new List<PathFigure.Segment>();
			for (int i = 0; i < num; i += 3)
			{
				PathCommand(list, i, i + 3, list2);
			}
			PathCommand(list, num, 0, list2);
			return list2;
		}

		/// <summary>
		/// A control for which jcjQ() is true is replaced by the anchor next to it, so that segment
		/// end has no curvature.
		/// </summary>
		private static void PathCommand(List<Vector2D> pointList, int index, int index2, List<PathFigure.Segment> path)
		{
			Vector2D item = pointList[index + 1];
			if (item.jcjQ())
			{
				item = pointList[index];
			}
			Vector2D item2 = pointList[index + 2];
			if (item2.jcjQ())
			{
				item2 = pointList[index2];
			}
			AddBezierSegment(pointList[index], item, item2, pointList[index2], path);
		}

		/// <summary>
		/// A segment is dropped only when the start, both controls and the end all coincide; a
		/// straight segment with distinct ends is still emitted as a cubic.
		/// </summary>
		private static void AddBezierSegment(Vector2D start, Vector2D control1, Vector2D control2, Vector2D end, List<PathFigure.Segment> path)
		{
			if (start != end || start != control1 || control2 != end)
			{
				PathFigure.BezierSegment segment = new PathFigure.BezierSegment();
				segment.ControlPoints = new Vector2D[] { start, control1, control2, end };
				path.Add(segment);
			}
		}

		/// <summary>
		/// Same walk as PathMtxLoop, but it emits BezierCurve objects instead of path segments, for
		/// code that works on curves, such as the inner-shadow offset in AddFillStrokes.
		/// </summary>
		protected static List<Curve> LinePathMtxLoop(Matrix2D pathMatrix, IEnumerable<Vector2D> loop)
		{
			List<Vector2D> list = loop.Select((Vector2D point) => pathMatrix * point).ToList();
			int num = list.Count - 3;
			List<Curve> list2 = new List<Curve>();
			for (int i = 0; i < num; i += 3)
			{
				LineCommand(list, i, i + 3, list2);
			}
			LineCommand(list, num, 0, list2);
			return list2;
		}

		private static void LineCommand(List<Vector2D> pointList, int index, int index2, List<Curve> path)
		{
			Vector2D control1 = pointList[index + 1];
			if (control1.jcjQ())
			{
				control1 = pointList[index];
			}
			Vector2D control2 = pointList[index + 2];
			if (control2.jcjQ())
			{
				control2 = pointList[index2];
			}
			Vector2D start = pointList[index];
			Vector2D end = pointList[index2];
			if (start != end || start != control1 || control2 != end)
			{
				path.Add(new BezierCurve(start, control1, control2, end, 0));
			}
		}

		protected static List<PathFigure.Segment> PathMtxPointLoop(Matrix2D pathMatrix, IEnumerable<BezierPoint> loop)
		{
			return CreateSegments(TransformPoints(pathMatrix, loop));
		}

		/// <summary>
		/// Walks the points as a loop, starting with the segment from the last point to the first.
		/// A point whose HigherSegmentExists is false leaves a gap to the next point, which is how
		/// open polylines get no closing edge. Two missing handles give a line, omitted when both
		/// ends coincide; otherwise a cubic is built, with any missing handle replaced by its own
		/// anchor.
		/// </summary>
		public static List<PathFigure.Segment> CreateSegments(List<BezierPoint> points)
		{
			List<PathFigure.Segment> segments = new List<PathFigure.Segment>();
			BezierPoint previous = points.Last();
			foreach (BezierPoint current in points)
			{
				if (!previous.HigherSegmentExists)
				{
					previous = current;
					continue;
				}
				bool noOutHandle = previous.OutHandle.jcjQ();
				bool noInHandle = current.InHandle.jcjQ();
				if (noOutHandle & noInHandle)
				{
					if (previous.Point != current.Point)
					{
						segments.Add(new PathFigure.LineSegment(previous.Point, current.Point));
					}
				}
				else
				{
					Vector2D control1 = !noOutHandle ? previous.OutHandle : previous.Point;
					Vector2D control2 = !noInHandle ? current.InHandle : current.Point;
					AddBezierSegment(previous.Point, control1, control2, current.Point, segments);
				}
				previous = current;
			}
			return segments;
		}

		public static List<BezierPoint> TransformPoints(Matrix2D matrix, IEnumerable<BezierPoint> points)
		{
			return points.Select((BezierPoint point) => point.Transform((Vector2D location) => matrix * location)).ToList();
		}

		/// <summary>
		/// Maps unit points through fillMatrix and turns them into corner points with no handles.
		/// </summary>
		protected List<BezierPoint> ToBezierPolygon(IEnumerable<Vector2D> points)
		{
			return BezierPoint.FromPolygon(points.Select((Vector2D point) => fillMatrix * point)).ToList();
		}

		/// <summary>
		/// Closed polyline through fillMatrix that includes the edge from the last point back to
		/// the first and skips zero-length edges from repeated points.
		/// </summary>
		protected List<Curve> CreateClosedLines(List<Vector2D> points)
		{
			Vector2D previous = fillMatrix * points.Last();
			List<Curve> lines = new List<Curve>();
			foreach (Vector2D current in points.Select((Vector2D point) => fillMatrix * point))
			{
				if (previous != current)
				{
					lines.Add(new LineCurve(previous, current));
				}
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// When the inner shadow is on, StrokeLines becomes the first loop of the outline offset by
		/// the shadow's kc2q() value. The fill path keeps every curve longer than 0.0001, a finer
		/// tolerance than the 0.01 used elsewhere.
		/// </summary>
		protected void AddFillStrokes(IEnumerable<Curve> lines)
		{
			List<Curve> curves = lines.ToList();
			Shadow innerShadow = effectInfo.InnerShadow;
			if (innerShadow.On)
			{
				StrokeLines = Curve.OffsetLoops(new List<List<Curve>> { curves }, innerShadow.kc2q()).First();
			}
			Strokes.AddRange(curves.Where((Curve segment) => !segment.IsDegenerate(0.0001)).Select((Curve segment) => segment.ToSegment()));
		}

		/// <summary>
		/// Moves the point toward the rectangle's centre by the displacement and gives the handles
		/// a matching position. For a point level with the centre, the move is along one axis:
		/// centre (50,20), point (50,0) and displacement 3 give (50,3), with a horizontal guide
		/// line. Other points move along the line to the centre by a distance derived from
		/// displacement and delta.Vcji(), keeping the displacement's sign.
		/// </summary>
		protected static BezierPoint OffsetPoint(BezierPoint point, double displacement, RectD rect)
		{
			Vector2D center = rect.Center;
			bool sameX = point.Point.HasSameX(center);
			bool sameY = point.Point.HasSameY(center);
			Vector2D location;
			LineCurve direction;
			if (sameX)
			{
				double y = (point.Point.Y > center.Y) ? (point.Point.Y - displacement) : (point.Point.Y + displacement);
				location = new Vector2D(center.X, y);
				direction = new LineCurve(location, new Vector2D(center.X + 100.0, y));
			}
			else if (sameY)
			{
				double x = (point.Point.X > center.X) ? (point.Point.X - displacement) : (point.Point.X + displacement);
				location = new Vector2D(x, center.Y);
				direction = new LineCurve(location, new Vector2D(x, center.Y + 100.0));
			}
			else
			{
				Vector2D delta = point.Point - center;
				double distance = Math.Sqrt(displacement * displacement / delta.Vcji()) * Math.Sign(displacement);
				location = GeometryUtil.MoveAlong(point.Point, center, distance);
				Vector2D relative = rect.NFWY(location - rect.Location);
				Vector2D normal = (relative - new Vector2D(0.5, 0.5)).IcjR(true);
				direction = new LineCurve(location, rect.qFWI() * (relative + normal));
			}
			// Each handle is moved to where the guide line meets the line from the centre to the
			// old handle; handles for which jcjQ() is true stay TcjZ.
			Vector2D outHandle = point.OutHandle.jcjQ() ? Vector2D.TcjZ : ProjectHandle(point.OutHandle, center, direction);
			Vector2D inHandle = point.InHandle.jcjQ() ? Vector2D.TcjZ : ProjectHandle(point.InHandle, center, direction);
			return new BezierPoint(location, inHandle, outHandle, true);
		}

		/// <summary>
		/// Returns the first intersection reported between the guide line and the line from the
		/// centre through the handle.
		/// </summary>
		private static Vector2D ProjectHandle(Vector2D handle, Vector2D center, object direction)
		{
			LineCurve line = new LineCurve(center, handle);
			return ((ICurveGeometry)direction).Intersect(line, false, true, false)[0][0].Point;
		}

		/// <summary>
		/// The only caller here passes stroke false, which replaces OpenStrokeLines with the single
		/// mid line. With stroke true, a StrokeBuilder splits the line into open, remaining and
		/// closed parts, and ClosedStrokes is built from all of ClosedStrokeLines.
		/// </summary>
		protected void GenerateCollapsedStrokes(bool vertical, bool stroke)
		{
			List<Curve> lines = CreateLines(vertical ? VerticalLinePoints : HorizontalLinePoints);
			if (stroke)
			{
				StrokeBuilder builder = new StrokeBuilder();
				builder.Width = BorderWidth;
				builder.LineEnds = lineEndPair;
				builder.BoxModel = BoxModel.Pre7;
				builder.Input = lines.Select((Curve segment) => (ICurveGeometry)(object)segment).ToList();
				builder.Open = new List<List<ICurveGeometry>>();
				builder.Build();
				OpenStrokeLines.AddRange(builder.Open.Select((List<ICurveGeometry> loop) => loop.Select((ICurveGeometry segment) => (Curve)segment).ToList()));
				List<Curve> remaining = builder.Input.Select((ICurveGeometry segment) => (Curve)segment).ToList();
				if (remaining.Any())
				{
					OpenStrokeLines.Add(remaining);
				}
				ClosedStrokeLines.AddRange(builder.Closed.Select((List<ICurveGeometry> loop) => loop.Select((ICurveGeometry segment) => (Curve)segment).ToList()));
				ClosedStrokes.AddRange(FinishStrokeGeneration(ClosedStrokeLines, BorderWidth));
			}
			else
			{
				OpenStrokeLines = new List<List<Curve>> { lines };
			}
			OpenStrokes = FinishStrokeGeneration(OpenStrokeLines, BorderWidth);
		}

		/// <summary>
		/// Fills 24 slots in eight groups of in-handle, anchor and out-handle, going clockwise from
		/// the top-left corner. Only the corner arcs set handles, and all other handle slots stay
		/// TcjZ. The flag on each anchor says whether the edge or arc that follows it is drawn: the
		/// anchor in slot 4 carries the top flag because the top edge runs from slot 4 to slot 7.
		/// </summary>
		private static List<List<BezierPoint>> RoundedRectOutline(object bounds, double radius, double inset, Position borderVisibility, Position cornerVisibility)
		{
			Vector2D[] points = new Vector2D[24];
			for (int index = 0; index < 24; index++)
			{
				points[index] = Vector2D.TcjZ;
			}
			bool top = ShapeHelpers.HasTop(borderVisibility);
			bool bottom = ShapeHelpers.HasBottom(borderVisibility);
			bool left = ShapeHelpers.HasLeft(borderVisibility);
			bool right = ShapeHelpers.HasRight(borderVisibility);
			// A corner is rounded only when it is visible and both of its sides are visible.
			bool allSides = top & bottom & left & right;
			bool topLeft = ShapeHelpers.HasTopLeft(cornerVisibility) & top & left;
			bool topRight = ShapeHelpers.HasTopRight(cornerVisibility) & top & right;
			bool bottomLeft = ShapeHelpers.HasBottomLeft(cornerVisibility) & bottom & left;
			bool bottomRight = ShapeHelpers.HasBottomRight(cornerVisibility) & bottom & right;
			// When two rounded corners share a side, the radius may reach only half of that side:
			// a 100×40 rectangle with every corner rounded and radius 30 ends up with radius
			// min(30, 20, 50) = 20.
			bool halveHeight = (topLeft & bottomLeft) || (topRight & bottomRight);
			bool halveWidth = (topLeft & topRight) || (bottomLeft & bottomRight);
			Bounds rect = (Bounds)bounds;
			double maxHeight = halveHeight ? (rect.Height / 2.0) : rect.Height;
			double maxWidth = halveWidth ? (rect.Width / 2.0) : rect.Width;
			radius = Math.Min(radius, Math.Min(maxHeight, maxWidth));
			// An inset is applied only when some side is hidden; with all four sides visible, the
			// outline runs along the bounds.
			if (allSides)
			{
				inset = 0.0;
			}
			// The arc extends as far as the larger of the radius and the inset, and each handle
			// sits 0.44 of the way from the inset to that extent: with a unit radius of 0.2 and no
			// inset, the handle is at 0.088.
			double extent = (Math.Abs(radius) > Math.Abs(inset)) ? radius : inset;
			double insetX = inset / rect.Width;
			double insetY = inset / rect.Height;
			double leftX = left ? insetX : 0.0;
			double topY = top ? insetY : 0.0;
			double rightX = 1.0 - (right ? insetX : 0.0);
			double bottomY = 1.0 - (bottom ? insetY : 0.0);
			double radiusX = extent / rect.Width;
			double radiusY = extent / rect.Height;
			double handleX = (radiusX - insetX) * 0.43999999999999995 + insetX;
			double handleY = (radiusY - insetY) * 0.43999999999999995 + insetY;
			if (topLeft)
			{
				points[1] = new Vector2D(leftX, radiusY);
				points[2] = new Vector2D(leftX, handleY);
				points[3] = new Vector2D(handleX, topY);
				points[4] = new Vector2D(radiusX, topY);
			}
			else
			{
				// An unrounded corner collapses both its anchors onto the corner point;
				// MergeCoincidentPoints later folds them into one.
				points[1] = points[4] = new Vector2D(leftX, topY);
			}
			if (topRight)
			{
				points[7] = new Vector2D(1.0 - radiusX, topY);
				points[8] = new Vector2D(1.0 - handleX, topY);
				points[9] = new Vector2D(rightX, handleY);
				points[10] = new Vector2D(rightX, radiusY);
			}
			else
			{
				points[7] = points[10] = new Vector2D(rightX, topY);
			}
			if (bottomRight)
			{
				points[13] = new Vector2D(rightX, 1.0 - radiusY);
				points[14] = new Vector2D(rightX, 1.0 - handleY);
				points[15] = new Vector2D(1.0 - handleX, bottomY);
				points[16] = new Vector2D(1.0 - radiusX, bottomY);
			}
			else
			{
				points[13] = points[16] = new Vector2D(rightX, bottomY);
			}
			if (bottomLeft)
			{
				points[19] = new Vector2D(radiusX, bottomY);
				points[20] = new Vector2D(handleX, bottomY);
				points[21] = new Vector2D(leftX, 1.0 - handleY);
				points[22] = new Vector2D(leftX, 1.0 - radiusY);
			}
			else
			{
				points[19] = points[22] = new Vector2D(leftX, bottomY);
			}
			List<BezierPoint> corners = new List<BezierPoint>
			{
				new BezierPoint(points[1], points[0], points[2], topLeft),
				new BezierPoint(points[4], points[3], points[5], top),
				new BezierPoint(points[7], points[6], points[8], topRight),
				new BezierPoint(points[10], points[9], points[11], right),
				new BezierPoint(points[13], points[12], points[14], bottomRight),
				new BezierPoint(points[16], points[15], points[17], bottom),
				new BezierPoint(points[19], points[18], points[20], bottomLeft),
				new BezierPoint(points[22], points[21], points[23], left)
			};
			// After merging, an outline with fewer than two gaps is returned whole, since
			// CreateSegments can skip one gap itself. Otherwise the walk starts at the first gap
			// and splits the loop into runs, each listing the anchors of one chain of drawn edges.
			List<BezierPoint> merged = MergeCoincidentPoints(corners, 0);
			if (merged.Count((BezierPoint point) => !point.HigherSegmentExists) < 2)
			{
				return new List<List<BezierPoint>> { merged };
			}
			int start = -1;
			int count = merged.Count;
			for (int index = 0; index < count; index++)
			{
				if (!merged[index].HigherSegmentExists)
				{
					start = index;
					break;
				}
			}
			List<List<BezierPoint>> runs = new List<List<BezierPoint>>();
			int next = start + 1;
			if (next == count)
			{
				next = 0;
			}
			List<BezierPoint> run = new List<BezierPoint>();
			BezierPoint previous = merged[start];
			do
			{
				BezierPoint current = merged[next];
				// A point joins the current run when the edge leading into it or the edge leaving
				// it is drawn; reaching a point whose outgoing edge is not drawn closes the run
				// with that point as its end.
				if (current.HigherSegmentExists || previous.HigherSegmentExists)
				{
					run.Add(current);
				}
				if (previous.HigherSegmentExists && !current.HigherSegmentExists)
				{
					runs.Add(run);
					run = new List<BezierPoint>();
				}
				next++;
				if (next == count)
				{
					next = 0;
				}
				previous = current;
			}
			while (next != start);
			// The walk stops back at the first gap, whose point ends the final run when the edge
			// into it is drawn.
			BezierPoint last = merged[next];
			if (previous.HigherSegmentExists)
			{
				run.Add(last);
			}
			if (run.Any())
			{
				runs.Add(run);
			}
			return runs;
		}

		/// <summary>
		/// The merged point keeps the first point's in-handle, and the second point's position,
		/// out-handle and edge flag.
		/// </summary>
		private static BezierPoint MergePoints(BezierPoint first, BezierPoint second)
		{
			return new BezierPoint(second.Point, first.InHandle, second.OutHandle, second.HigherSegmentExists);
		}

		/// <summary>
		/// Works on the list in place and returns that same list. On the first call, a last point
		/// that coincides with the first is folded into index 0. After each merge it restarts from
		/// the merged index, so runs of three or more coincident points collapse into one.
		/// </summary>
		private static List<BezierPoint> MergeCoincidentPoints(List<BezierPoint> points, int startIndex)
		{
			if (startIndex == 0)
			{
				BezierPoint first = points.First();
				BezierPoint last = points.Last();
				if (BezierPoint.AreCoincident(last, first))
				{
					points.RemoveAt(points.Count - 1);
					points[0] = MergePoints(last, first);
				}
			}
			BezierPoint previous = points[0];
			for (int index = startIndex + 1; index < points.Count; index++)
			{
				BezierPoint current = points[index];
				if (BezierPoint.AreCoincident(previous, current))
				{
					points.RemoveAt(index);
					points[index - 1] = MergePoints(previous, current);
					return MergeCoincidentPoints(points, index - 1);
				}
				previous = current;
			}
			return points;
		}

		private static List<List<BezierPoint>> BracketOutline(double offset, object bounds, bool extend)
		{
			return BracketLines(offset, bounds, extend).Select((List<Vector2D> list) => OpenPolyline(list).ToList()).ToList();
		}

		/// <summary>
		/// A rectangle outline plus, when GetInset's result is below 0.5, two open diagonals
		/// between opposite inset corners.
		/// </summary>
		private static List<List<BezierPoint>> PlaceholderOutline(object bounds, double offset)
		{
			double inset = RectangleEffects.GetInset(bounds, offset);
			List<List<BezierPoint>> outline = PolygonOutline(RectangleEffects.RectanglePoints);
			if (inset < 0.5)
			{
				double far = 1.0 - inset;
				IEnumerable<BezierPoint> firstDiagonal = OpenPolyline(new List<Vector2D>
				{
					new Vector2D(far, inset),
					new Vector2D(inset, far)
				});
				IEnumerable<BezierPoint> secondDiagonal = OpenPolyline(new List<Vector2D>
				{
					new Vector2D(inset, inset),
					new Vector2D(far, far)
				});
				outline.Add(firstDiagonal.ToList());
				outline.Add(secondDiagonal.ToList());
			}
			return outline;
		}

		/// <summary>
		/// Three open unit-space lines along the top, the right side and the bottom. extend pushes
		/// the line ends outward by the offset, while otherwise each line is pulled inward. An
		/// offset of 2 on a width of 40 gives offsetX 0.05.
		/// </summary>
		private static IEnumerable<List<Vector2D>> BracketLines(double offset, object bounds, bool extend)
		{
			double offsetX = offset / ((Bounds)bounds).Width;
			double offsetY = offset / ((Bounds)bounds).Height;
			List<Vector2D> first;
			List<Vector2D> second;
			List<Vector2D> third;
			if (extend)
			{
				first = new List<Vector2D>
				{
					new Vector2D(0.0 - offsetX, 0.0),
					new Vector2D(1.0 + offsetX, 0.0)
				};
				second = new List<Vector2D>
				{
					new Vector2D(1.0, 0.0 - offsetY),
					new Vector2D(1.0, 1.0 + offsetY)
				};
				third = new List<Vector2D>
				{
					new Vector2D(1.0 + offsetX, 1.0),
					new Vector2D(0.0 - offsetX, 1.0)
				};
			}
			else
			{
				first = new List<Vector2D>
				{
					new Vector2D(0.0, offsetY),
					new Vector2D(1.0, offsetY)
				};
				second = new List<Vector2D>
				{
					new Vector2D(1.0 - offsetX, 0.0),
					new Vector2D(1.0 - offsetX, 1.0)
				};
				third = new List<Vector2D>
				{
					new Vector2D(1.0, 1.0 - offsetY),
					new Vector2D(0.0, 1.0 - offsetY)
				};
			}
			return new List<List<Vector2D>> { first, second, third };
		}

		/// <summary>
		/// Seven points: the first three from the upper half and all four from the lower half, so
		/// the two halves share the middle in one polygon.
		/// </summary>
		private static IEnumerable<Vector2D> CurlyBracketOutline(object bounds, double offset)
		{
			double top = offset / ((Bounds)bounds).Height;
			double bottom = 1.0 - top;
			List<Vector2D> points = UpperBracketPoints(top).GetRange(0, 3);
			points.AddRange(LowerBracketPoints(bottom));
			return points;
		}

		private static List<Vector2D> UpperBracketPoints(double top)
		{
			return new List<Vector2D>
			{
				new Vector2D(0.0, top),
				new Vector2D(1.0, top),
				new Vector2D(0.0, 0.5),
				new Vector2D(1.0, 0.5)
			};
		}

		private static List<Vector2D> LowerBracketPoints(double bottom)
		{
			return new List<Vector2D>
			{
				new Vector2D(1.0, 0.5),
				new Vector2D(0.0, 0.5),
				new Vector2D(1.0, bottom),
				new Vector2D(0.0, bottom)
			};
		}

		/// <summary>
		/// Closes the polygon into edges, the first running from the last point to the first, and
		/// shifts each edge along its normal, scaled per axis by offset over the bounds size.
		/// corners[i] is where edge i meets edge i+1, so it lies near points[i], and the final
		/// entry pairs the last edge with the first. A pair of edges that does not meet leaves its
		/// entry at its default.
		/// </summary>
		protected static CurveIntersection[] OffsetPolygonCorners(List<Vector2D> points, object bounds, double offset, bool outward)
		{
			Vector2D previous = points.Last();
			List<LineCurve> edges = new List<LineCurve>();
			foreach (Vector2D point in points)
			{
				edges.Add(new LineCurve(previous, point));
				previous = point;
			}
			double offsetX = offset / ((Bounds)bounds).Width;
			double offsetY = offset / ((Bounds)bounds).Height;
			List<LineCurve> offsetEdges = new List<LineCurve>();
			foreach (LineCurve edge in edges)
			{
				Vector2D start;
				Vector2D end;
				OffsetLine(edge, offsetX, offsetY, out start, out end, outward);
				offsetEdges.Add(new LineCurve(start, end));
			}
			LineCurve current = offsetEdges.First();
			CurveIntersection[] corners = new CurveIntersection[offsetEdges.Count];
			for (int index = 1; index < offsetEdges.Count; index++)
			{
				LineCurve nextEdge = offsetEdges[index];
				List<CurveIntersection[]> hits = current.Intersect(nextEdge, true, true, false);
				if (hits.Any())
				{
					corners[index - 1] = hits[0][0];
				}
				current = nextEdge;
			}
			List<CurveIntersection[]> closing = current.Intersect(offsetEdges.First(), true, true, false);
			if (closing.Any())
			{
				corners[offsetEdges.Count - 1] = closing[0][0];
			}
			return corners;
		}

		/// <summary>
		/// Gets a unit normal as the start of the edge offset by 1 minus its original start, then
		/// scales that normal per axis and applies it to both ends.
		/// </summary>
		protected static void OffsetLine(object line, double scaleX, double scaleY, out Vector2D start, out Vector2D end, bool outward)
		{
			Vector2D normal = ((ICurveGeometry)line).Offset(1.0, outward).Start - ((Curve)line).Start;
			Vector2D shift = new Vector2D(scaleX * normal.X, scaleY * normal.Y);
			start = ((Curve)line).Start + shift;
			end = ((Curve)line).End + shift;
		}

		/// <summary>
		/// Returns the y at x = v on the line through p1 and p2: for p1 (0,0), p2 (10,20) and v 5
		/// the ratio is 0.5, giving 10. For a near-vertical line, the ratio becomes the sign of the
		/// x difference times 1000, which is 0 when the difference is exactly 0.
		/// </summary>
		protected static double InterpolateY(Vector2D p1, Vector2D p2, double v)
		{
			double numerator = v - p1.X;
			double denominator = p2.X - p1.X;
			double ratio = MathUtil.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.Y + (p2.Y - p1.Y) * ratio;
		}

		/// <summary>
		/// Same as InterpolateY with the axes swapped: it returns the x at y = v, with the same
		/// ±1000 fallback when the line is near horizontal.
		/// </summary>
		protected static double InterpolateX(Vector2D p1, Vector2D p2, double v)
		{
			double numerator = v - p1.Y;
			double denominator = p2.Y - p1.Y;
			double ratio = MathUtil.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.X + (p2.X - p1.X) * ratio;
		}

		/// <summary>
		/// The closed card polygon with no inset, plus an open inner line inset by the given offset
		/// relative to the bounds.
		/// </summary>
		private static List<List<BezierPoint>> CardOutline(object bounds, double offset)
		{
			double horizontal = HorizontalRatio(((Bounds)bounds).ToRect(), 0.2);
			double vertical = VerticalRatio(((Bounds)bounds).ToRect(), 0.2);
			double insetX = offset / ((Bounds)bounds).Width;
			double insetY = offset / ((Bounds)bounds).Height;
			List<List<BezierPoint>> outline = PolygonOutline(CardEffects.GetOutlinePoints(horizontal, vertical, 0.0, 0.0));
			List<Vector2D> line = CardEffects.GetLinePoints(horizontal, vertical, insetX, insetY);
			outline.Add(OpenPolyline(line).ToList());
			return outline;
		}

		/// <summary>
		/// Two open bracket shapes for the side bars: the bar width is a ratio of the width that
		/// depends on the aspect, and both bars are inset by the offset.
		/// </summary>
		private static List<List<BezierPoint>> PredefinedProcessOutline(object bounds, double offset)
		{
			double bar = HorizontalRatio(((Bounds)bounds).ToRect(), 0.1);
			double left = offset / ((Bounds)bounds).Width;
			double top = offset / ((Bounds)bounds).Height;
			double right = 1.0 - left;
			double bottom = 1.0 - top;
			Vector2D leftTop = new Vector2D(left + bar, top);
			Vector2D leftBottom = new Vector2D(left + bar, bottom);
			Vector2D rightTop = new Vector2D(right - bar, top);
			Vector2D rightBottom = new Vector2D(right - bar, bottom);
			List<BezierPoint> rightBar = OpenPolyline(new List<Vector2D>
			{
				rightTop,
				new Vector2D(right, top),
				new Vector2D(right, bottom),
				rightBottom
			}).ToList();
			List<BezierPoint> leftBar = OpenPolyline(new List<Vector2D>
			{
				leftBottom,
				new Vector2D(left, bottom),
				new Vector2D(left, top),
				leftTop
			}).ToList();
			return new List<List<BezierPoint>> { rightBar, leftBar };
		}

		/// <summary>
		/// The closed top cap as a curve outline and the bottom arch as a polygon of corner points,
		/// both in unit space.
		/// </summary>
		private static List<List<BezierPoint>> DatabaseOutline(object bounds, double offset)
		{
			double capOffset = VerticalRatio(((Bounds)bounds).ToRect(), 0.2);
			IEnumerable<Vector2D> bottom = DatabaseBottomPoints(bounds, offset, capOffset);
			IEnumerable<Vector2D> top = DatabaseTopPoints(capOffset, 0.0, null);
			return new List<List<BezierPoint>>
			{
				BezierPoint.FromBezier(top).ToList(),
				BezierPoint.FromPolygon(bottom).ToList()
			};
		}

		/// <summary>
		/// Scales the arch into the top band, ending at offsetPercentHeight, and appends its
		/// point-reflected copy, giving the full cap ellipse. The displacement is applied only when
		/// it is non-zero and bounds are supplied.
		/// </summary>
		private static IEnumerable<Vector2D> DatabaseTopPoints(double offsetPercentHeight, double displacement = 0.0, Bounds bounds = null)
		{
			double displacementHeight = 0.0;
			double displacementWidth = 0.0;
			if (!MathUtil.IsZero(displacement, 1E-05) && bounds != null)
			{
				displacementHeight = displacement / bounds.Height;
				displacementWidth = displacement / bounds.Width;
			}
			List<Vector2D> points = ArchPoints.Select((Vector2D point) => ScalePoint(point, displacementHeight, offsetPercentHeight, displacementWidth, 1.0 - displacementWidth)).ToList();
			List<Vector2D> rotated = points.Select(RotateHalf).ToList();
			points.AddRange(rotated);
			return points;
		}

		/// <summary>
		/// Takes the first seven points of the point-reflected arch, which form the anchors and
		/// controls of its two curves, and scales them into the band between offsetPercentHeight
		/// and twice that value less the top inset.
		/// </summary>
		private static IEnumerable<Vector2D> DatabaseBottomPoints(object bounds, double offset, double offsetPercentHeight)
		{
			double effectiveLeft = offset / ((Bounds)bounds).Width;
			double effectiveRight = 1.0 - effectiveLeft;
			double effectiveTop = offset / ((Bounds)bounds).Height;
			return ArchPoints.Select(RotateHalf).ToList().GetRange(0, 7).Select((Vector2D point) => ScalePoint(point, offsetPercentHeight, offsetPercentHeight * 2.0 - effectiveTop, effectiveLeft, effectiveRight));
		}

		/// <summary>
		/// The depth comes from DepthHelper, and the radius is clamped to what CubeEffects allows
		/// for it; the inner lines are added only when the border width is non-zero.
		/// </summary>
		private static List<List<BezierPoint>> CubeOutline(object bounds, double radius, double borderWidth, BoxModel boxModel)
		{
			double depth = DepthHelper.GetDepth(bounds);
			double maxRadius = CubeEffects.GetMaxCornerRadius(bounds, depth);
			radius = Math.Min(radius, maxRadius);
			List<List<BezierPoint>> outline = new List<List<BezierPoint>> { CubeEffects.GetOutlinePoints(bounds, radius, depth) };
			if (!MathUtil.IsZero(borderWidth, 1E-05))
			{
				outline.AddRange(CubeEffects.GetInnerLines(bounds, radius, borderWidth, boxModel, depth));
			}
			return outline;
		}

		private static List<List<BezierPoint>> FolderOutline(object bounds, double borderWidth, BoxModel boxModel)
		{
			double depth = DepthHelper.GetDepth(bounds);
			List<List<BezierPoint>> outline = new List<List<BezierPoint>> { FolderEffects.Outline(bounds, depth) };
			if (!MathUtil.IsZero(borderWidth, 1E-05))
			{
				outline.AddRange(FolderEffects.GetInnerLines(bounds, borderWidth, boxModel, depth));
			}
			return outline;
		}

		/// <summary>
		/// Returns the ratio as it stands when the rectangle is narrower than it is tall, and
		/// otherwise scales it by height over width: 200×100 with 0.2 gives 0.1.
		/// </summary>
		protected static double HorizontalRatio(RectD rect, double ratio)
		{
			if (rect.Width < rect.Height)
			{
				return ratio;
			}
			return ratio * rect.Height / rect.Width;
		}

		/// <summary>
		/// Mirror of HorizontalRatio: the ratio stands when the rectangle is wider than it is tall,
		/// and is otherwise scaled by width over height.
		/// </summary>
		protected static double VerticalRatio(RectD rect, double ratio)
		{
			if (rect.Height < rect.Width)
			{
				return ratio;
			}
			return ratio * rect.Width / rect.Height;
		}

		/// <summary>
		/// Every point is flagged as having a following edge, so CreateSegments closes the polygon.
		/// </summary>
		protected static List<List<BezierPoint>> PolygonOutline(IEnumerable<Vector2D> points)
		{
			return new List<List<BezierPoint>> { points.Select((Vector2D point) => new BezierPoint(point, true)).ToList() };
		}

		/// <summary>
		/// Only the last point is flagged false, so CreateSegments skips the edge that would close
		/// the loop. An empty input gives an empty list.
		/// </summary>
		public static IEnumerable<BezierPoint> OpenPolyline(List<Vector2D> points)
		{
			if (!points.Any())
			{
				return new List<BezierPoint>();
			}
			int last = points.Count - 1;
			List<BezierPoint> polyline = new List<BezierPoint>();
			for (int index = 0; index < last; index++)
			{
				polyline.Add(new BezierPoint(points[index], true));
			}
			polyline.Add(new BezierPoint(points[last], false));
			return polyline;
		}

		internal static List<List<BezierPoint>> BezierOutline(IEnumerable<Vector2D> points)
		{
			IEnumerable<BezierPoint> bezierPoints = BezierPoint.FromBezier(points);
			return new List<List<BezierPoint>> { bezierPoints.ToList() };
		}

		public static Vector2D FlipVertical(Vector2D point)
		{
			return new Vector2D(point.X, 1.0 - point.Y);
		}

		public static Vector2D FlipHorizontal(Vector2D point)
		{
			return new Vector2D(1.0 - point.X, point.Y);
		}

		/// <summary>
		/// Point reflection through (0.5,0.5), equal to a half turn in unit space.
		/// </summary>
		protected static Vector2D RotateHalf(Vector2D point)
		{
			return new Vector2D(1.0 - point.X, 1.0 - point.Y);
		}

		protected static Vector2D RotateClockwise(Vector2D point)
		{
			return new Vector2D(1.0 - point.Y, point.X);
		}

		protected static Vector2D RotateCounterClockwise(Vector2D point)
		{
			return new Vector2D(point.Y, 1.0 - point.X);
		}

		/// <summary>
		/// Points for which jcjQ() is true pass through unchanged, so placeholder controls survive
		/// scaling. Otherwise the unit coordinates are mapped into the band: (0.5,0.5) with top
		/// 0.1, bottom 0.5, left 0 and right 1 gives (0.5,0.3).
		/// </summary>
		internal static Vector2D ScalePoint(Vector2D point, double top, double bottom, double left, double right)
		{
			if (point.jcjQ())
			{
				return point;
			}
			double x = left + (right - left) * point.X;
			double y = top + (bottom - top) * point.Y;
			return new Vector2D(x, y);
		}

		/// <summary>
		/// Returns outlines mostly in unit space; the caller maps them into the bounds. The inset
		/// is half the border width for every box model except centered. Rectangular shapes are
		/// checked first and keep the requested visibility, while the rounded-side shapes force
		/// their own sides. The bracket uses the extended lines only for the centered model.
		/// </summary>
		public static List<List<BezierPoint>> GetOutline(object bounds, Shape shape, double cornerRadius, double borderWidth, BoxModel boxModel, ShapeParameters parameters = null, Position borderVisibility = Position.All, Position cornerVisibility = Position.All)
		{
			double inset = !ShapeHelpers.IsCentered(boxModel) ? (borderWidth / 2.0) : 0.0;
			if (ShapeHelpers.IsRectangular(shape))
			{
				return RoundedRectOutline(bounds, cornerRadius, inset, borderVisibility, cornerVisibility);
			}
			switch (shape)
			{
			case Shape.RoundedTop:
				return RoundedRectOutline(bounds, cornerRadius, inset, Position.TopFill, Position.TopFill);
			case Shape.RoundedBottom:
				return RoundedRectOutline(bounds, cornerRadius, inset, Position.BottomFill, Position.BottomFill);
			case Shape.RoundedLeft:
				return RoundedRectOutline(bounds, cornerRadius, inset, Position.LeftFill, Position.LeftFill);
			case Shape.RoundedRight:
				return RoundedRectOutline(bounds, cornerRadius, inset, Position.RightFill, Position.RightFill);
			case Shape.CutCornerTopLeft:
				return new List<List<BezierPoint>> { BezierPoint.FromPolygon(CutCornerEffects.GetCornerPoints(bounds, inset, 0.0)).ToList() };
			case Shape.CutCornerTopRight:
				return new List<List<BezierPoint>> { BezierPoint.FromPolygon(CutCornerEffects.GetCornerPoints(bounds, inset, 0.0).Select(FlipHorizontal)).ToList() };
			case Shape.CutCornerBottomLeft:
				return new List<List<BezierPoint>> { BezierPoint.FromPolygon(CutCornerEffects.GetCornerPoints(bounds, inset, 0.0).Select(FlipVertical)).ToList() };
			case Shape.CutCornerBottomRight:
				return new List<List<BezierPoint>> { BezierPoint.FromPolygon(CutCornerEffects.GetCornerPoints(bounds, inset, 0.0).Select(RotateHalf)).ToList() };
			case Shape.Placeholder:
				return PlaceholderOutline(bounds, inset);
			case Shape.TriangleUp:
			case Shape.Triangle:
				return PolygonOutline(PolygonEffects.TrianglePoints);
			case Shape.TriangleRight:
				return PolygonOutline(PolygonEffects.TrianglePoints.Select(RotateClockwise));
			case Shape.TriangleDown:
				return PolygonOutline(PolygonEffects.TrianglePoints.Select(FlipVertical));
			case Shape.TriangleLeft:
				return PolygonOutline(PolygonEffects.TrianglePoints.Select(RotateCounterClockwise));
			case Shape.Ellipse:
				return BezierOutline(BezierCurve.EllipsePoints);
			case Shape.SpeechBubbleRight:
				return new List<List<BezierPoint>> { BezierPoint.FromBezier(CurvedShapeEffects.GetSpeechBubblePoints(bounds, cornerRadius, 0.0)).ToList() };
			case Shape.SpeechBubbleLeft:
				return new List<List<BezierPoint>> { BezierPoint.FromBezier(CurvedShapeEffects.GetSpeechBubblePoints(bounds, cornerRadius, 0.0).Select(FlipHorizontal)).ToList() };
			case Shape.Drop:
				return BezierOutline(CurvedShapeEffects.GetDropPoints(bounds, 0.0));
			case Shape.SquareBracket:
				return BracketOutline(borderWidth / 2.0, ((Bounds)bounds).ToRect(), ShapeHelpers.IsCentered(boxModel));
			case Shape.CurlyBracket:
				return new List<List<BezierPoint>> { BezierPoint.FromPolygon(CurlyBracketOutline(bounds, inset)).ToList() };
			case Shape.DropUpsideDown:
				return BezierOutline(CurvedShapeEffects.GetDropPoints(bounds, 0.0).Select(FlipVertical));
			case Shape.Star:
				return PolygonOutline(PolygonEffects.GetStarPoints(5));
			case Shape.Cloud:
				return BezierOutline(CurvedShapeEffects.GetCloudPoints(bounds, 0.0));
			case Shape.Cross:
				return PolygonOutline(PolygonEffects.GetCrossPoints(null, 0.0, 0.37, 0.37));
			case Shape.ArrowRight:
				return PolygonOutline(PolygonEffects.GetArrowRightPoints(parameters, 0.0, 0.0));
			case Shape.ArrowLeft:
				return PolygonOutline(PolygonEffects.GetArrowLeftPoints(parameters, 0.0, 0.0));
			case Shape.Callout:
				return BezierOutline(CurvedShapeEffects.GetCalloutPoints(bounds, cornerRadius, parameters, true, 0.0));
			case Shape.HorizontalLine:
				return new List<List<BezierPoint>> { OpenPolyline(HorizontalLinePoints).ToList() };
			case Shape.VerticalLine:
				return new List<List<BezierPoint>> { OpenPolyline(VerticalLinePoints).ToList() };
			case Shape.ArrowDouble:
				return PolygonOutline(PolygonEffects.GetDoubleArrowPoints(parameters, 0.0, 0.0));
			case Shape.Heart:
				return BezierOutline(HeartEffects.GetHeartPoints(parameters));
			case Shape.RightTriangle:
				return PolygonOutline(PolygonEffects.RightTrianglePoints);
			case Shape.Octagon:
				return PolygonOutline(PolygonEffects.GetOctagonPoints(bounds, 0.15, 0.0));
			case Shape.Diamond:
				return PolygonOutline(PolygonEffects.DiamondPoints);
			case Shape.Card:
				return CardOutline(bounds, borderWidth * 0.5);
			case Shape.PredefinedProcess:
				return PredefinedProcessOutline(bounds, inset);
			case Shape.Semicircle:
				return BezierOutline(ArchPoints);
			case Shape.Trapezoid:
				return PolygonOutline(PolygonEffects.GetTrapezoidPoints(bounds, 0.3, 0.0));
			case Shape.Hexagon:
				return PolygonOutline(PolygonEffects.GetHexagonPoints(bounds, 0.3, 0.0));
			case Shape.Parallelogram:
				return PolygonOutline(PolygonEffects.GetParallelogramPoints(bounds, 0.3, 0.0));
			case Shape.Actor:
				return ActorOutline(bounds);
			case Shape.Database:
				return DatabaseOutline(bounds, inset);
			case Shape.Cube:
				return CubeOutline(bounds, cornerRadius, borderWidth, boxModel);
			case Shape.Folder:
				return FolderOutline(bounds, borderWidth, boxModel);
			default:
				return PolygonOutline(RectangleEffects.RectanglePoints);
			}
		}

		/// <summary>
		/// A head ellipse in the top band, twice the vertical ratio tall and centred horizontally,
		/// plus open polylines for the body from ActorEffects.
		/// </summary>
		private static List<List<BezierPoint>> ActorOutline(object bounds)
		{
			double horizontalOffset = HorizontalRatio(((Bounds)bounds).ToRect(), 0.2);
			double vertical = VerticalRatio(((Bounds)bounds).ToRect(), 0.2);
			double chin = vertical * 2.0;
			List<List<BezierPoint>> outline = BezierOutline(BezierCurve.EllipsePoints.Select((Vector2D point) => ScalePoint(point, 0.0, chin, 0.5 - horizontalOffset, 0.5 + horizontalOffset)).ToList());
			IEnumerable<List<Vector2D>> body = ActorEffects.GetBodyPoints(horizontalOffset, vertical);
			outline.AddRange(body.Select((List<Vector2D> component) => OpenPolyline(component).ToList()));
			return outline;
		}

		/// <summary>
		/// Fills first, then strokes the border. With no image and no inner shadow, the fill brush
		/// paints Strokes directly. Otherwise the fill is rendered into an offscreen layer keyed by
		/// a copy of effectInfo, extended with the image key, the clip offset and the scale. When
		/// useCache is set, a cached layer is reused unless the context forces a render.
		/// </summary>
		public void Draw(DrawContext context, StrokeStyle strokeStyle, ImageRef image, ClipRegion clip = null, bool skipFill = false, bool useCache = false)
		{
			Canvas canvas = context.Canvas;
			if (Strokes.Any() && !skipFill)
			{
				PathFigure figure = new PathFigure(default(FigureOptions?), BoxModel.BorderBox);
				figure.BoxModel = boxModel;
				figure.AddSegments(Strokes, true);
				Shadow innerShadow = effectInfo.InnerShadow;
				if (image.IsEmpty() && !innerShadow.On)
				{
					FillBrush brush = Fill.CreateBrush((Bounds)FillShape, true);
					canvas.FillPath(brush, figure);
				}
				else
				{
					RectD? clipRect = context.ClipRect;
					RectD visible = clipRect.HasValue ? clipRect.GetValueOrDefault() : canvas.GetVisibleRect();
					double scale;
					RectD target = GetRenderRect(visible, FillShape, context.Scale, out scale);
					EffectInfo cacheKey = new EffectInfo(effectInfo);
					cacheKey.SetImage(image.GetKey());
					cacheKey.ClipOffset = target - FillShape.Location;
					cacheKey.Scale = context.Scale;
					SizeD targetSize = target.Size;
					// An empty render target returns from the whole method, so the border strokes
					// are not drawn either.
					if (targetSize.IsEmpty())
					{
						return;
					}
					ImageCacheEntry cached = useCache ? InnerShadowPathCache[cacheKey] : null;
					if (cached != null && !context.ForceRender)
					{
						canvas.DrawImage(cached.Image, target);
					}
					else
					{
						RenderBitmap bitmap = RenderFill(canvas, image, context.HighQuality, FillShape, target, scale, new List<PathFigure> { figure }, cacheKey, innerShadow.On, CreateInnerShadowClip);
						if (useCache)
						{
							ImageCacheEntry entry = new ImageCacheEntry();
							entry.Image = bitmap;
							entry.SetBounds(FillShape);
							InnerShadowPathCache[cacheKey] = entry;
						}
					}
				}
			}
			if (!OpenStrokes.Any() && !ClosedStrokes.Any())
			{
				return;
			}
			if (strokeStyle.IsEmpty())
			{
				return;
			}
			// A border width with a non-zero remainder modulo 2, such as 1, 3 or 1.5, gets a 0.5
			// pixel offset, while a width of 2 does not; lines are excluded. The previous offset
			// is put back at the end.
			bool halfPixel = MathUtil.IsNonZero(BorderWidth % 2.0, 1E-05) && !ShapeHelpers.IsLine(Type);
			double previousOffset = strokeStyle.PixelOffset;
			if (halfPixel)
			{
				strokeStyle.PixelOffset = 0.5;
			}
			List<PathFigure> openFigures = OpenStrokes.Select((List<PathFigure.Segment> segments) => PathFigure.Create(BorderWidth, false, segments)).ToList();
			// In this case the closed figures already outline the border region, so they are
			// filled with the stroke brush instead of being stroked.
			if (RequireClippingForShape() || ShapeHelpers.IsLine(Type))
			{
				List<PathFigure> closedFigures = ClosedStrokes.Select((List<PathFigure.Segment> segments) => PathFigure.Create(BorderWidth, true, segments)).ToList();
				if (closedFigures.Any())
				{
					canvas.FillPaths(strokeStyle.GetBrush(), closedFigures);
				}
				StrokeFigures(canvas, strokeStyle, clip, FillShape, openFigures);
			}
			else
			{
				List<PathFigure> closedFigures = ClosedStrokes.Select((List<PathFigure.Segment> segments) => PathFigure.Create(BorderWidth, true, segments)).ToList();
				// The high miter limit keeps sharp polygon corners mitred rather than bevelled; it
				// stays on strokeStyle after this call.
				strokeStyle.MiterLimit = 10000.0;
				if (closedFigures.Any())
				{
					canvas.StrokePaths(strokeStyle, closedFigures);
				}
				StrokeFigures(canvas, strokeStyle, clip, FillShape, openFigures);
			}
			if (halfPixel)
			{
				strokeStyle.PixelOffset = previousOffset;
			}
		}

		/// <summary>
		/// Renders the layer at target.Size times scale, then translates and scales it so that
		/// drawing can use shape coordinates. The figures clip a fill over the whole bounds,
		/// followed by the image and the inner shadow. The bitmap is drawn onto the canvas at
		/// target and also returned, so that Draw can cache it.
		/// </summary>
		internal static RenderBitmap RenderFill(object canvas, ImageRef image, bool highQuality, RectD bounds, RectD target, double scale, IEnumerable<PathFigure> figures, object info, bool drawInnerShadow, Func<List<PathFigure>> getInnerShadowClip)
		{
			Canvas offscreen;
			RenderBitmap bitmap = RenderDevice.Current().CreateLayer(target.Size * scale, LineHeightOptions.Browser, out offscreen, false, true);
			Canvas layer = CanvasFactory.Wrap(offscreen, null, true);
			layer.Translate(-target.Location * scale);
			layer.Scale(scale, scale);
			CanvasState state = layer.Save();
			layer.Clip(figures, CombineMode.Replace, true);
			FillBrush brush = ((IFillInfo)info).Fill.CreateBrush((Bounds)bounds, true);
			layer.FillRect(brush, bounds);
			if (!image.IsEmpty())
			{
				DrawImageFill(bounds, target, image, layer, info, highQuality);
			}
			if (drawInnerShadow)
			{
				List<PathFigure> clipFigures = getInnerShadowClip();
				Shadow shadow = ((IFillInfo)info).InnerShadow;
				Vector2D offset = shadow.kc2q();
				// The shadow clip is the fill outline plus a rectangle around the bounds, grown by
				// the largest of the offset measure, the blur radius and the spread, so the shadow
				// has an outer edge to fall from.
				double extent = Math.Max(offset.VcjF(), Math.Max(shadow.BlurRadius, shadow.Spread));
				PathFigure outer = new PathFigure(default(FigureOptions?), BoxModel.BorderBox);
				outer.AddRect((Bounds)(bounds + extent));
				clipFigures.Add(outer);
				offset = shadow.kc2q();
				// The exact bounds are used only for a shadow with an offset and no spread; any
				// other shadow uses the bounds plus one.
				RectD shadowBounds = (!MathUtil.IsZero(offset.VcjF(), 1E-05) && MathUtil.IsZero(shadow.Spread, 1E-05)) ? bounds : (bounds + 1.0);
				layer.DrawInnerShadow(shadowBounds, clipFigures, shadow.Spread + ((IBorderInfo)info).BorderWidth, shadow);
			}
			layer.Restore(state);
			layer.EndDraw().Dispose();
			((Canvas)canvas).DrawImage(bitmap, target);
			return bitmap;
		}

		/// <summary>
		/// Expects StrokeLines to have been set by AddFillStrokes or the database branch; the loop
		/// is closed before it becomes a path with zero width.
		/// </summary>
		private List<PathFigure> CreateInnerShadowClip()
		{
			List<List<Curve>> loops = new List<List<Curve>> { StrokeLines };
			CurveListUtil.CloseLoops(ref loops);
			List<Curve> loop = loops.First();
			return new List<PathFigure> { PathFigure.Create(0.0, true, loop.Select((Curve segment) => segment.ToSegment()).ToList()) };
		}

		/// <summary>
		/// Example: a 5000×300 shape exceeds the 4096 limit, so it is cut down to the visible
		/// rectangle, from wcj8, plus 100. If the result is still too large, the scale drops to the
		/// requested scale capped at 1; otherwise the scale stays 1.
		/// </summary>
		internal static RectD GetRenderRect(RectD visible, RectD bounds, double requestedScale, out double scale)
		{
			RectD result = bounds;
			scale = 1.0;
			if (IsTooLarge(bounds))
			{
				result = bounds.Intersection(visible.wcj8(false) + 100.0);
				if (IsTooLarge(result))
				{
					scale = Math.Min(requestedScale, 1.0);
				}
			}
			return result;
		}

		private static bool IsTooLarge(RectD rect)
		{
			if (rect.Width > 4096.0)
			{
				return true;
			}
			return rect.Height > 4096.0;
		}

		private static void StrokeFigures(object canvas, object strokeStyle, object clip, RectD bounds, List<PathFigure> figures)
		{
			// Nothing is stroked, and no clip is pushed, when there are no figures.
			if (figures.Any())
			{
				if ((ClipRegion)clip != null)
				{
					((Canvas)canvas).PushClip((Bounds)clip, (Bounds)bounds);
				}
				((Canvas)canvas).StrokePaths((StrokeStyle)strokeStyle, figures);
			}
		}

		/// <summary>
		/// Draws the image once per tile, skipping any tile whose overlap with a non-empty clip has
		/// zero width and zero height. A scalable image is rendered at the size scaled for its
		/// placement, and the stretch modes then adjust the source rectangle to the rendered
		/// bitmap.
		/// </summary>
		internal static void DrawImageFill(RectD bounds, RectD clip, ImageRef image, object canvas, object info, bool highQuality)
		{
			bool scalable = image.IsScalable();
			ImagePlacement placement = default(ImagePlacement);
			placement.Alignment = ((IFillInfo)info).ImageAlignment;
			placement.Repeat = ((IFillInfo)info).ImageRepeat;
			placement.ImageSize = image.Size;
			Vector2D scaleFactor;
			foreach (Pair<RectD, RectD> tile in GetTiles(bounds, clip, placement, scalable, out scaleFactor))
			{
				if (!clip.IsEmpty(false))
				{
					RectD visible = tile.First.Intersection(clip);
					if (MathUtil.IsZero(visible.Width, 1E-05) && MathUtil.IsZero(visible.Height, 1E-05))
					{
						continue;
					}
				}
				RectD source = tile.Second();
				RenderBitmap bitmap;
				if (scalable)
				{
					SizeD size = new SizeD(image.Size.Width * scaleFactor.X, image.Size.Height * scaleFactor.Y);
					ImageRef repeated = image.ForRepeat(((IFillInfo)info).ImageRepeat, false);
					bitmap = repeated.Render(size, false);
					if (ShapeHelpers.IsStretch(((IFillInfo)info).ImageRepeat))
					{
						AdjustSourceRect(((IFillInfo)info).ImageRepeat, bitmap.Size, ref source);
					}
				}
				else
				{
					bitmap = image.GetBitmap();
				}
				Pair<RectD, RectD> clipped = ClipTile(new Pair<RectD, RectD>(tile.First, source), clip);
				((Canvas)canvas).DrawImage(bitmap, clipped.First, clipped.Second(), (double[][])null);
			}
		}

		/// <summary>
		/// Shrinks the destination to the clip and trims the source in proportion, rounding outward
		/// to whole pixels. Example: target (0,0,100,100), source (0,0,50,50) and visible
		/// (20,0,80,100) give scaleX 0.5 and a new left edge of floor(50 - 0.5×80) = 10, so the
		/// source becomes (10,0,40,50).
		/// </summary>
		private static Pair<RectD, RectD> ClipTile(Pair<RectD, RectD> tile, RectD clip)
		{
			if (clip.IsEmpty(false))
			{
				return tile;
			}
			RectD target = tile.First;
			RectD visible = target.Intersection(clip);
			if (visible == tile.First)
			{
				return tile;
			}
			RectD source = tile.Second();
			double left = source.Left;
			double right = source.Right;
			double top = source.Top;
			double bottom = source.Bottom;
			double scaleX = source.Width / target.Width;
			double scaleY = source.Height / target.Height;
			if (!MathUtil.ApproxEqual(visible.Left, target.Left, 1E-05))
			{
				left = Math.Floor(source.Right - scaleX * (target.Right - visible.Left));
			}
			if (!MathUtil.ApproxEqual(visible.Right, target.Right, 1E-05))
			{
				right = Math.Ceiling(source.Left + scaleX * (visible.Right - target.Left));
			}
			if (!MathUtil.ApproxEqual(visible.Top, target.Top, 1E-05))
			{
				top = Math.Floor(source.Bottom - scaleY * (target.Bottom - visible.Top));
			}
			if (!MathUtil.ApproxEqual(visible.Bottom, target.Bottom, 1E-05))
			{
				bottom = Math.Ceiling(source.Top + scaleY * (visible.Bottom - target.Top));
			}
			return Pairs.New(visible, new RectD(left, top, right - left, bottom - top));
		}

		/// <summary>
		/// Every stretch mode except cover takes the whole bitmap. Cover scales the source
		/// rectangle by the smaller of the bitmap-to-source ratios and rounds its position and
		/// size.
		/// </summary>
		private static void AdjustSourceRect(ImageRepeat repeat, SizeD bitmapSize, ref RectD source)
		{
			if (repeat != ImageRepeat.StretchCover)
			{
				source = bitmapSize.ToRect();
				return;
			}
			double ratio = Math.Min(bitmapSize.Width / source.Width, bitmapSize.Height / source.Height);
			int width;
			int height;
			ScaleSize(source.Size, ratio, ratio, out width, out height);
			source = new RectD(Math.Round(source.X * ratio), Math.Round(source.Y * ratio), width, height);
		}

		/// <summary>
		/// Returns pairs of a destination rectangle and a source rectangle, and reports the image
		/// scale through scale. The repeat modes go to GetRepeatedTiles. For contain, the factor is
		/// the larger of the two axis scales for a scalable image and 1 otherwise. Cover fits the
		/// axis with the larger scale and aligns the other one. Stretch fits both axes.
		/// </summary>
		private static IEnumerable<Pair<RectD, RectD>> GetTiles(RectD bounds, RectD clip, ImagePlacement placement, bool scalable, out Vector2D scale)
		{
			LayoutAlignment horizontal = placement.Alignment.Horizontal;
			LayoutAlignment vertical = placement.Alignment.Vertical;
			ImageRepeat repeat = placement.Repeat;
			SizeD imageSize = placement.ImageSize.Value;
			scale = Vector2D.EcjT;
			if (repeat == ImageRepeat.Repeat || repeat == ImageRepeat.RepeatX || repeat == ImageRepeat.RepeatY)
			{
				return GetRepeatedTiles(bounds, clip, imageSize, horizontal, vertical, repeat);
			}
			double scaleY = bounds.Height / imageSize.Height;
			double scaleX = bounds.Width / imageSize.Width;
			if (repeat == ImageRepeat.StretchContain)
			{
				double factor = !scalable ? 1.0 : Math.Max(scaleX, scaleY);
				SizeD size = new SizeD(imageSize.Width * factor, imageSize.Height * factor);
				RectD placed = GeometryUtil.AlignRect(bounds, size, horizontal, vertical, ImageRepeat.StretchContain);
				scale = new Vector2D(factor, factor);
				return new List<Pair<RectD, RectD>> { new Pair<RectD, RectD>(placed, new RectD(Vector2D.BcjK, size)) };
			}
			int left = (int)Math.Round(bounds.Left);
			int right = (int)Math.Round(bounds.Right);
			int top = (int)Math.Round(bounds.Top);
			int bottom = (int)Math.Round(bounds.Bottom);
			int width;
			int height;
			if (repeat == ImageRepeat.StretchCover)
			{
				// For cover, the axis with the larger scale is forced to Fit and the other axis is
				// aligned. A bitmap that is not scalable keeps its native size, so the other
				// axis's bounds are divided by the scale to stay in bitmap pixels.
				if (scaleX > scaleY)
				{
					horizontal = LayoutAlignment.Fit;
					scale = new Vector2D(scaleX, scaleX);
					if (!scalable)
					{
						top = (int)Math.Round(bounds.Top / scaleX);
						bottom = (int)Math.Round(bounds.Bottom / scaleX);
						ScaleSize(imageSize, 1.0, 1.0, out width, out height);
					}
					else
					{
						ScaleSize(imageSize, scaleX, scaleX, out width, out height);
					}
				}
				else
				{
					vertical = LayoutAlignment.Fit;
					scale = new Vector2D(scaleY, scaleY);
					if (!scalable)
					{
						left = (int)Math.Round(bounds.Left / scaleY);
						right = (int)Math.Round(bounds.Right / scaleY);
						ScaleSize(imageSize, 1.0, 1.0, out width, out height);
					}
					else
					{
						ScaleSize(imageSize, scaleY, scaleY, out width, out height);
					}
				}
				Pair<int, int> horizontalSource;
				GetSpan(left, right, width, horizontal, out horizontalSource);
				Pair<int, int> verticalSource;
				GetSpan(top, bottom, height, vertical, out verticalSource);
				return new List<Pair<RectD, RectD>> { new Pair<RectD, RectD>(bounds, new RectD(horizontalSource.First, verticalSource.First, horizontalSource.Second(), verticalSource.Second())) };
			}
			if (repeat == ImageRepeat.Stretch)
			{
				scale = new Vector2D(scaleX, scaleY);
				horizontal = LayoutAlignment.Fit;
				vertical = LayoutAlignment.Fit;
				if (scalable)
				{
					imageSize = bounds.Size;
				}
			}
			ScaleSize(imageSize, 1.0, 1.0, out width, out height);
			Pair<int, int> horizontalSpanSource;
			Pair<int, int> horizontalSpan = GetSpan(left, right, width, horizontal, out horizontalSpanSource);
			Pair<int, int> verticalSpanSource;
			Pair<int, int> verticalSpan = GetSpan(top, bottom, height, vertical, out verticalSpanSource);
			return new List<Pair<RectD, RectD>> { new Pair<RectD, RectD>(new RectD(horizontalSpan.First, verticalSpan.First, horizontalSpan.Second(), verticalSpan.Second()), new RectD(horizontalSpanSource.First, verticalSpanSource.First, horizontalSpanSource.Second(), verticalSpanSource.Second())) };
		}

		private static void ScaleSize(SizeD size, double scaleX, double scaleY, out int width, out int height)
		{
			width = (int)Math.Round(size.Width * scaleX);
			height = (int)Math.Round(size.Height * scaleY);
		}

		/// <summary>
		/// RepeatY places one column, aligned by GetSpan, and repeats it downward. The other modes
		/// repeat across and then down, or, for RepeatX, use one aligned row. Tiles lying
		/// completely outside the clip are skipped.
		/// </summary>
		private static IEnumerable<Pair<RectD, RectD>> GetRepeatedTiles(RectD bounds, RectD clip, SizeD imageSize, LayoutAlignment horizontal, LayoutAlignment vertical, ImageRepeat repeat)
		{
			int width = (int)Math.Round(imageSize.Width);
			int height = (int)Math.Round(imageSize.Height);
			List<Pair<RectD, RectD>> tiles = new List<Pair<RectD, RectD>>();
			int left = (int)Math.Round(bounds.Left);
			int right = (int)Math.Round(bounds.Right);
			if (repeat == ImageRepeat.RepeatY)
			{
				Pair<int, int> source;
				Pair<int, int> span = GetSpan(left, right, width, horizontal, out source);
				AddVerticalTiles(bounds, clip, vertical, height, tiles, span.First, span.Second(), source.First);
			}
			else
			{
				foreach (Pair<int, int> repeatSpan in GetRepeats(left, right, width, horizontal))
				{
					int x;
					int tileWidth;
					int sourceX;
					// A span with length 0 is a full tile and a positive length is a trailing part
					// of a tile. A negative length is a leading part that ends at its start
					// position, so its source begins at width plus that length.
					if (repeatSpan.Second() >= 0)
					{
						if (repeatSpan.First < left)
						{
							x = left;
							sourceX = left - repeatSpan.First;
						}
						else
						{
							x = repeatSpan.First;
							sourceX = 0;
						}
						tileWidth = (repeatSpan.Second() <= 0) ? width : repeatSpan.Second();
					}
					else
					{
						x = repeatSpan.First + repeatSpan.Second();
						tileWidth = -repeatSpan.Second();
						sourceX = width + repeatSpan.Second();
					}
					if (!(x > clip.Right) && !(x + tileWidth < clip.Left))
					{
						if (repeat == ImageRepeat.RepeatX)
						{
							Pair<int, int> source;
							Pair<int, int> span = GetSpan((int)Math.Round(bounds.Top), (int)Math.Round(bounds.Bottom), height, vertical, out source);
							tiles.Add(new Pair<RectD, RectD>(new RectD(x, span.First, tileWidth, span.Second()), new RectD(sourceX, source.First, tileWidth, source.Second())));
						}
						else
						{
							AddVerticalTiles(bounds, clip, vertical, height, tiles, x, tileWidth, sourceX);
						}
					}
				}
			}
			return tiles;
		}

		/// <summary>
		/// The vertical counterpart of the horizontal loop in GetRepeatedTiles, emitting one tile
		/// per vertical repeat of the given column.
		/// </summary>
		private static void AddVerticalTiles(RectD bounds, RectD clip, LayoutAlignment vertical, int height, List<Pair<RectD, RectD>> tiles, int x, int tileWidth, int sourceX)
		{
			int top = (int)Math.Round(bounds.Top);
			foreach (Pair<int, int> repeatSpan in GetRepeats(top, (int)Math.Round(bounds.Bottom), height, vertical))
			{
				int y;
				int tileHeight;
				int sourceY;
				if (repeatSpan.Second() >= 0)
				{
					if (repeatSpan.First < top)
					{
						y = top;
						sourceY = top - repeatSpan.First;
					}
					else
					{
						y = repeatSpan.First;
						sourceY = 0;
					}
					tileHeight = (repeatSpan.Second() <= 0) ? height : repeatSpan.Second();
				}
				else
				{
					y = repeatSpan.First + repeatSpan.Second();
					tileHeight = -repeatSpan.Second();
					sourceY = height + repeatSpan.Second();
				}
				if (!(y > clip.Bottom) && !(y + tileHeight < clip.Top))
				{
					tiles.Add(new Pair<RectD, RectD>(new RectD(x, y, tileWidth, tileHeight), new RectD(sourceX, sourceY, tileWidth, tileHeight)));
				}
			}
		}

		/// <summary>
		/// Returns the destination as (start, length) and the source through source as (offset,
		/// length). Fit fills the whole span with the whole image. Example for Center: span 0..100
		/// with size 60 gives (20,60) from source (0,60), while span 0..40 with size 60 gives
		/// (0,40) from source (10,40). An alignment not handled here yields zero-size pairs.
		/// </summary>
		private static Pair<int, int> GetSpan(int start, int end, int size, LayoutAlignment alignment, out Pair<int, int> source)
		{
			if (alignment == LayoutAlignment.Fit)
			{
				source = new Pair<int, int>(0, size);
				return new Pair<int, int>(start, end - start);
			}
			int length = end - start;
			if (length >= size)
			{
				source = new Pair<int, int>(0, size);
				switch (alignment)
				{
				case LayoutAlignment.Near:
					return new Pair<int, int>(start, size);
				case LayoutAlignment.Center:
				{
					int offset = (length - size) / 2;
					return new Pair<int, int>(start + offset, size);
				}
				case LayoutAlignment.Far:
					return new Pair<int, int>(end - size, size);
				default:
					source = new Pair<int, int>(0, 0);
					return new Pair<int, int>(0, 0);
				}
			}
			switch (alignment)
			{
			case LayoutAlignment.Near:
				source = new Pair<int, int>(0, length);
				break;
			case LayoutAlignment.Center:
			{
				int offset = (size - length) / 2;
				source = new Pair<int, int>(offset, length);
				break;
			}
			case LayoutAlignment.Far:
				source = new Pair<int, int>(size - length, length);
				break;
			default:
				source = new Pair<int, int>(0, 0);
				break;
			}
			return new Pair<int, int>(start, end - start);
		}

		/// <summary>
		/// Lists the tile positions across a span. Near, 0..250, size 100 gives (0,0), (100,0),
		/// (200,50). Center gives (75,-75), (75,0), (175,75), and a single part when the image is
		/// longer than the span. Far starts at 250 mod 100 = 50, with a leading (50,-50), then
		/// (50,0), (150,0) and no trailing part. Other alignments give nothing.
		/// </summary>
		private static IEnumerable<Pair<int, int>> GetRepeats(int start, int end, int size, LayoutAlignment alignment)
		{
			int length = end - start;
			List<Pair<int, int>> spans = new List<Pair<int, int>>();
			switch (alignment)
			{
			case LayoutAlignment.Center:
			case LayoutAlignment.Near:
			case LayoutAlignment.Far:
			{
				int position = start;
				if (alignment == LayoutAlignment.Center)
				{
					int centered = (length - size) / 2 + start;
					if (size > length)
					{
						return new List<Pair<int, int>> { new Pair<int, int>(centered, end - centered) };
					}
					position = centered;
					int limit = start + size;
					while (position >= limit)
					{
						position -= size;
					}
				}
				else if (alignment == LayoutAlignment.Far)
				{
					position = (size <= length) ? (start + length % size) : end;
				}
				// The leading partial tile is added only when the alignment is not the zero-valued
				// member of the enum and the first full tile starts after the span start.
				if (alignment != 0 && position > start)
				{
					spans.Add(new Pair<int, int>(position, start - position));
				}
				int current = position;
				int last = end - size;
				for (; current <= last; current += size)
				{
					spans.Add(new Pair<int, int>(current, 0));
				}
				if (alignment != LayoutAlignment.Far && current < end)
				{
					spans.Add(new Pair<int, int>(current, end - current));
				}
				return spans;
			}
			default:
				return spans;
			}
		}

		/// <summary>
		/// Returns early when the shadow is off, there is no fill path or there are no stroke
		/// lines. ClosedStrokeLines is closed in place, so this call changes that list for later
		/// readers.
		/// </summary>
		public void PrepareInnerShadow(Canvas canvas, Shadow shadow)
		{
			if (!shadow.On || !Strokes.Any())
			{
				return;
			}
			if (!ClosedStrokeLines.Any() && !OpenStrokeLines.Any())
			{
				return;
			}
			double extent;
			Bounds shadowBounds = GetShadowBounds(shadow, BorderVisibility, boxModel, FillShape, BorderWidth, out extent);
			List<PathFigure> figures = new List<PathFigure>();
			PathFigure.Create(BorderWidth, true, Strokes);
			if (ClosedStrokeLines.Any())
			{
				CurveListUtil.CloseLoops(ref ClosedStrokeLines);
				figures.AddRange(CreateShadowFigures(ClosedStrokeLines, shadowBounds, Strokes, true));
			}
			if (OpenStrokeLines.Any())
			{
				figures.AddRange(CreateShadowFigures(OpenStrokeLines, shadowBounds, Strokes, false));
			}
		}

		/// <summary>
		/// Maps the loops from FillShape into the shadow bounds and turns each loop into a path
		/// figure with zero width, closed only when closeIt is set.
		/// </summary>
		private List<PathFigure> CreateShadowFigures(List<List<Curve>> loops, Bounds bounds, List<PathFigure.Segment> segments, bool closeIt)
		{
			if (!segments.Any())
			{
				return new List<PathFigure>();
			}
			List<List<Curve>> mapped = CurveListUtil.MapCurves(loops, FillShape, bounds);
			return mapped.Select((List<Curve> loop) => loop.Select((Curve segment) => segment.ToSegment()).ToList()).Select((List<PathFigure.Segment> strokeRun) => PathFigure.Create(0.0, closeIt, strokeRun)).ToList();
		}

		/// <summary>
		/// The extent is the largest of the absolute offsets and the blur, plus twice the spread,
		/// plus 3: offsets 4 and 2, blur 6 and spread 1 give 11. For the centered model, the width
		/// becomes 1 for an odd border and 0 otherwise, and the bounds grow by one at the top-left.
		/// </summary>
		public static Bounds GetShadowBounds(object shadow, Position visibility, BoxModel boxModel, object bounds, double borderWidth, out double extent)
		{
			Shadow innerShadow = (Shadow)shadow;
			double spread = innerShadow.Spread;
			extent = MathUtil.Max(new double[]
			{
				MathUtil.Abs(innerShadow.OffsetX),
				MathUtil.Abs(innerShadow.OffsetY),
				innerShadow.BlurRadius
			}) + spread * 2.0 + 3.0;
			double width = Math.Max(borderWidth, 1.0);
			if (ShapeHelpers.IsCentered(boxModel))
			{
				width = MathUtil.IsOdd(width) ? 1.0 : 0.0;
				bounds = ((Bounds)bounds).Inflate(SizeD.One, Position.TopLeft);
			}
			// The anchor is the visibility with all four side flags toggled; when nothing remains,
			// it becomes Center.
			Position anchor = visibility ^ Position.Left ^ Position.Right ^ Position.Top ^ Position.Bottom;
			if (ShapeHelpers.IsNone(anchor))
			{
				anchor = Position.Center;
			}
			// The inflation loses the border width and twice the spread, with the border width
			// counted twice when the anchor is Center. An axis with no fill flags gets 0, and an
			// axis with only one of its two fill flags gets half.
			double horizontal = (anchor == Position.Center) ? (extent - (width + spread) * 2.0) : (extent - width - spread * 2.0);
			double vertical = horizontal;
			Position horizontalFill = visibility & Position.FillHorizontal;
			if (horizontalFill == 0)
			{
				horizontal = 0.0;
			}
			else if (horizontalFill != Position.FillHorizontal)
			{
				horizontal /= 2.0;
			}
			Position verticalFill = visibility & Position.FillVertical;
			if (verticalFill == 0)
			{
				vertical = 0.0;
			}
			else if (verticalFill != Position.FillVertical)
			{
				vertical /= 2.0;
			}
			// The bounds grow only when both axes have fill flags or the anchor is Center; in any
			// other case they are returned unchanged.
			if ((horizontalFill != 0 && verticalFill != 0) || anchor == Position.Center)
			{
				return ((Bounds)bounds).Inflate(new SizeD(horizontal, vertical), anchor);
			}
			return (Bounds)bounds;
		}
	}
}
