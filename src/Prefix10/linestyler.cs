/*
 * Turns a shape style and a bounding rectangle into fill, outline and open-stroke geometry, then
 * paints it onto a canvas. Create or CreateRectangle picks the renderer type, copies the style
 * into a ShapeStyle and derives the insets. BuildGeometry must run next to fill FillSegments,
 * OutlineRuns, OpenRuns and their curve twins, which Render and RenderShadow then read. Render
 * fills with a brush directly, or paints an image or inner shadow into a bitmap kept in a static
 * cache keyed by a copy of the style, and then strokes or fills the border runs with the pen.
 * Static helpers build unit-square outlines for ShapeOutline and split image areas into
 * target/source rectangle pairs for tiling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using Shadow = global::VrxX.brxf;
using LineEnds = global::Rrkv.frkh;

namespace Prefix10 {

  /// <summary>
  ///   Builds the fill, outline and decoration geometry of a shape from its style and draws it, including background
  ///   images and inner shadows. Shape families with their own geometry derive from this class.
  /// </summary>
  public class LineStyler {
    /// <summary>
    /// Path segments of the fill area. The list is null until BuildGeometry creates it, so
    /// BuildGeometry must run before Render or RenderShadow, which both call Any() on it.
    /// </summary>
    public List<RenderPath.Segment> FillSegments;
    /// <summary>
    /// Curve form of the fill, set by AddFill and the Database branch only when the inner shadow is
    /// on, and read back by ShadowPaths when the shadow bitmap is drawn.
    /// </summary>
    public List<Curve> FillCurves;
    /// <summary>
    /// Closed border runs. Render strokes them, or fills them with the pen's brush when the border
    /// is drawn as a filled ring.
    /// </summary>
    public List<List<RenderPath.Segment>> OutlineRuns;
    /// <summary>
    /// Open runs that are always stroked, never filled. ComputeInsets resets them to empty, while
    /// BuildGeometry leaves them alone, so they survive a rebuild unless a BuildOutline branch
    /// replaces them.
    /// </summary>
    public List<List<RenderPath.Segment>> OpenRuns;
    /// <summary>
    /// Closed outline loops in Bounds space, used for shadow clipping. RenderShadow joins them in
    /// place through a ref argument.
    /// </summary>
    public List<List<Curve>> OutlineCurves;
    public List<List<Curve>> OpenCurves;
    /// <summary>
    /// Backing field. Assign through Bounds so that boundsMatrix stays in step with it.
    /// </summary>
    private Rect bounds;
    private Rect strokeBounds;
    /// <summary>
    /// Signed distance from Bounds to the stroke centreline: half the border width inward for
    /// inside strokes, zero for centred strokes, and half the width outward (negative) otherwise.
    /// </summary>
    protected double inset;
    /// <summary>
    /// Distance that the fill edge is pulled in from Bounds. It is negative (-0.5) only in the
    /// outer-stroke case with a solid, opaque border.
    /// </summary>
    protected double fillInset;
    /// <summary>
    /// BorderWidth for inside strokes, 0 for centred and -BorderWidth for outside strokes. It feeds
    /// the too-narrow test and the displacement of the Database inner rim.
    /// </summary>
    protected double strokeOffset;
    /// <summary>
    /// Maps unit-square coordinates onto Bounds. Point lists such as BezierCurve.UnitEllipse and
    /// HorizontalLinePoints are multiplied by it.
    /// </summary>
    protected Matrix boundsMatrix;
    /// <summary>
    /// Same mapping onto StrokeBounds, used for outlines whose centreline sits at the inset.
    /// </summary>
    protected Matrix strokeMatrix;
    protected bool hasFill;
    protected bool noInset;
    /// <summary>
    /// Only set for inside strokes. BuildGeometry then draws a single line instead of the outline.
    /// </summary>
    protected bool tooShort;
    protected bool tooNarrow;
    protected BoxModel boxModel;
    protected LineStyle lineStyle = LineStyle.Solid;
    protected LineEnds lineEnds;
    /// <summary>
    /// Used by Init when it is called with a null style, so a styler can still be built without
    /// one.
    /// </summary>
    protected Cached<WidgetStyle> defaultStyle =
      new Cached<WidgetStyle>(new WidgetStyle(new StyleRule[] { new StyleRule((Selector)null, "", false), StyleRule.Empty }), true);
    protected ShapeStyle shapeStyle;
    /// <summary>
    /// Shapes for which UsesFillForBorder may return true, drawing the border as a filled ring
    /// instead of a stroke.
    /// </summary>
    public static readonly Shape[] BorderFillShapes;
    public static readonly List<Vector> HorizontalLinePoints;
    public static readonly List<Vector> VerticalLinePoints;
    /// <summary>
    /// Unit-space half-ellipse control point list, shared by Semicircle, the Database rim and body,
    /// and ShapeOutline.
    /// </summary>
    private static readonly List<Vector> HalfEllipse;
    /// <summary>
    /// Rendered fill bitmaps keyed by a ShapeStyle copy that also carries the image key, the
    /// visible image rectangle and the scale.
    /// </summary>
    private static readonly ImageCache<ShapeStyle, CachedImage> imageCache;

    /// <summary>
    /// The setter recomputes boundsMatrix, so each change of Bounds also moves every later
    /// unit-space mapping.
    /// </summary>
    protected Rect Bounds {
      get { return bounds; }
      set {
        bounds = value;
        boundsMatrix = bounds.ToMatrix();
      }
    }

    /// <summary>
    /// The setter recomputes strokeMatrix. Create and ComputeInsets both assign here rather than to
    /// the field.
    /// </summary>
    protected Rect StrokeBounds {
      get { return strokeBounds; }
      set {
        strokeBounds = value;
        strokeMatrix = strokeBounds.ToMatrix();
      }
    }

    /// <summary>
    /// Reads through shapeStyle, so Init or CreateRectangle must have set shapeStyle before any of
    /// these properties are used.
    /// </summary>
    protected Shape Type {
      get { return shapeStyle.GetShape(); }
    }

    protected ShapeParameters Parameters {
      get { return shapeStyle.GetParameters(); }
    }

    protected double BorderWidth {
      get { return shapeStyle.BorderWidth; }
    }

    protected double SketchFactor {
      get { return shapeStyle.SketchFactor; }
    }

    /// <summary>
    /// Writing here changes the shared shapeStyle, which also serves as the cache key source in
    /// Render.
    /// </summary>
    protected double CornerRadius {
      get { return shapeStyle.CornerRadius; }
      set { shapeStyle.CornerRadius = value; }
    }

    protected Fill Fill {
      get { return shapeStyle.Fill; }
    }

    protected Position BorderVisibility {
      get { return shapeStyle.BorderVisibility; }
    }

    protected Position CornerVisibility {
      get { return shapeStyle.CornerVisibility; }
    }

    /// <summary>
    /// The shape picks the renderer class. Ellipse, the brackets, Semicircle and Database use this
    /// base class, whose BuildOutline handles them, and any shape not listed falls to
    /// RectangleRenderer. A parameters object that is not a ShapeParameters makes the cast throw,
    /// while null passes through.
    /// </summary>
    public static LineStyler Create(Cached<WidgetStyle> style, Shape shape, Rect bounds, double borderWidth, BoxModel boxModel,
                                    object parameters, double sketchFactor, bool noInset = false) {
      LineStyler styler;
      switch (shape) {
        case Shape.RightTriangle:
        case Shape.RightTriangleFlippedX:
        case Shape.RightTriangleFlippedY:
        case Shape.RightTriangleRotated:
          styler = new RightTriangleRenderer();
          break;
        case Shape.Triangle:
        case Shape.TriangleRight:
        case Shape.TriangleDown:
        case Shape.TriangleLeft:
        case Shape.Pentagon:
        case Shape.Star:
        case Shape.Polygon:
        case Shape.Starburst:
        case Shape.Arrow:
        case Shape.Hexagon:
        case Shape.Trapezoid:
        case Shape.Diamond:
        case Shape.IsoscelesTriangle:
        case Shape.Parallelogram:
        case Shape.Chevron:
        case Shape.BlockArrow:
          styler = new PolygonRenderer();
          break;
        case Shape.Ellipse:
        case Shape.SquareBracket:
        case Shape.CurlyBracket:
        case Shape.Semicircle:
        case Shape.Database:
          styler = new LineStyler();
          break;
        case Shape.Flag:
        case Shape.FlagFlipped:
        case Shape.Wave:
        case Shape.WaveFlipped:
        case Shape.Banner:
        case Shape.RoundedPolygon:
          styler = new CurvedShapeRenderer();
          break;
        case Shape.HorizontalLine:
        case Shape.VerticalLine:
          styler = new LineRenderer();
          break;
        case Shape.CustomPath:
          styler = new PathRenderer();
          break;
        case Shape.Document:
          styler = new DocumentRenderer();
          break;
        case Shape.BracketPair:
          styler = new BracketPairRenderer();
          break;
        case Shape.Actor:
          styler = new ActorRenderer();
          break;
        case Shape.Card:
          styler = new CardRenderer();
          break;
        case Shape.Cloud:
          styler = new CloudRenderer();
          break;
        default:
          styler = new RectangleRenderer();
          break;
      }
      // Init runs first, so the noInset overrides below win over the values ComputeInsets derived.
      styler.Init(style, shape, bounds, borderWidth, boxModel, sketchFactor, noInset, (ShapeParameters)parameters);
      // With noInset the stroke path lies on Bounds itself, the fill is not pulled in, and hasFill
      // is forced true even for a transparent fill. tooShort and tooNarrow keep what ComputeInsets
      // computed.
      if (noInset) {
        styler.fillInset = 0.0;
        styler.inset = 0.0;
        styler.strokeOffset = styler.BorderWidth;
        styler.StrokeBounds = styler.Bounds;
        styler.hasFill = true;
      }
      return styler;
    }

    /// <summary>
    /// A null fill keeps the current one. hasFill is not recomputed, so a styler built with a
    /// transparent fill still skips the fill.
    /// </summary>
    public void SetFill(Fill fill) {
      if (fill != null)
        shapeStyle.Fill = fill;
    }

    /// <summary>
    /// Shorthand that takes the fill from the style.
    /// </summary>
    public static LineStyler CreateRectangle(object style, Rect bounds, double borderWidth) {
      return CreateRectangle(style, bounds, borderWidth, null);
    }

    /// <summary>
    /// Builds a plain rectangle without Init. The style object must be a
    /// StyleAccessor&lt;StyleProperties&gt;, the box model is always BorderBox and noInset is
    /// false. lineStyle and lineEnds keep their field defaults, so the inset rules treat the border
    /// as solid.
    /// </summary>
    public static LineStyler CreateRectangle(object style, Rect bounds, double borderWidth, object fill) {
      var renderer = new RectangleRenderer();
      LineStyler styler = renderer;
      var accessor = (StyleAccessor<StyleProperties>)style;
      var rectangleStyle = new ShapeStyle();
      rectangleStyle.BorderVisibility = accessor.GetBorderVisibility().Value;
      rectangleStyle.CornerVisibility = accessor.GetCornerVisibility().Value;
      rectangleStyle.ImageAlignment = accessor.GetImageAlignment().Value;
      rectangleStyle.ImageRepeat = accessor.GetImageRepeat().Value;
      rectangleStyle.SetShape(Shape.Rectangle);
      rectangleStyle.SketchFactor = accessor.GetSketchFactor().Value;
      // The corner radius is clamped to the shorter side. For a 40×20 rectangle with radius 30,
      // the stored radius is 20.
      rectangleStyle.CornerRadius = Math.Min(accessor.GetCornerRadius().Value, Math.Min(bounds.Height, bounds.Width));
      rectangleStyle.BorderWidth = borderWidth;
      rectangleStyle.Size = bounds.Size;
      // An explicit fill wins over the style's fill.
      rectangleStyle.Fill = (Fill)(fill ?? accessor.GetFill().Value);
      ImageRef image = accessor.GetImage().Value;
      rectangleStyle.SetImageKey(image.GetKey());
      // InnerShadow is set here because ComputeInsets and Render both read InnerShadow.On.
      rectangleStyle.InnerShadow = new Shadow(false, 0.0, 0.0, 10.0, 0.0, null);
      styler.shapeStyle = rectangleStyle;
      // The insets are computed before SetVisibility receives the same border and corner
      // visibility values.
      styler.ComputeInsets(bounds, BoxModel.BorderBox, false, accessor.GetBorderFill().Value);
      renderer.SetVisibility(bounds, accessor.GetBorderVisibility().Value, accessor.GetCornerVisibility().Value);
      return renderer;
    }

    /// <summary>
    /// Copies every style value the geometry needs into a fresh ShapeStyle, replacing any earlier
    /// one. ComputeInsets comes last because it reads BorderWidth, Fill, the image key and the
    /// inner shadow through shapeStyle.
    /// </summary>
    protected virtual void Init(Cached<WidgetStyle> style, Shape shape, Rect bounds, double borderWidth, BoxModel boxModel,
                                double sketchFactor, bool noInset, ShapeParameters parameters) {
      if (style == null)
        style = defaultStyle;
      WidgetStyle values = style.Value;
      // lineStyle must be set before ComputeInsets, since AdjustInset and UsesFillForBorder test
      // it for Solid.
      lineStyle = values.LinePattern;
      var newStyle = new ShapeStyle();
      newStyle.InnerShadow = values.InnerShadow;
      newStyle.BorderVisibility = values.BorderVisibility;
      newStyle.CornerVisibility = values.CornerVisibility;
      newStyle.ImageAlignment = values.ImageAlignment;
      newStyle.ImageRepeat = values.ImageRepeat;
      newStyle.SetShape(shape);
      newStyle.SketchFactor = sketchFactor;
      // Clamped like in CreateRectangle: a radius can never exceed the shorter side of the bounds.
      newStyle.CornerRadius = Math.Min(values.CornerRadius, Math.Min(bounds.Height, bounds.Width));
      newStyle.BorderWidth = borderWidth;
      newStyle.Size = bounds.Size;
      newStyle.Fill = values.Fill;
      ImageRef image = values.Image;
      newStyle.SetImageKey(image.GetKey());
      newStyle.SetParameters(parameters);
      shapeStyle = newStyle;
      lineEnds = values.LineEnds;
      ComputeInsets(bounds, boxModel, noInset, values.BorderFill);
    }

    /// <summary>
    /// Derives inset, fillInset, strokeOffset, StrokeBounds and hasFill from the box model. With a
    /// 4-wide solid, opaque border that is not drawn as a fill: inside gives inset 2, fillInset 3.5
    /// and strokeOffset 4; centred gives 0, 1.5 and 0; any other model gives -2, -0.5 and -4.
    /// </summary>
    private void ComputeInsets(Rect bounds, BoxModel boxModel, bool noInset, Fill borderFill) {
      this.boxModel = boxModel;
      this.noInset = noInset;
      // Only the open lists are reset here. The fill and outline lists are reset in BuildGeometry,
      // and BuildLine appends to OpenCurves starting from this empty list.
      OpenRuns = new List<List<RenderPath.Segment>>();
      OpenCurves = new List<List<Curve>>();
      // Assigning through the property sets boundsMatrix before the code below and the later
      // BuildOutline read it.
      Bounds = bounds;
      double halfWidth = BorderWidth * 0.5;
      if (StyleHelpers.IsInsideStroke(this.boxModel)) {
        // When the border is a filled ring, the outer edge of that ring is Bounds itself, so the
        // stroke path gets no inset.
        inset = UsesFillForBorder() ? 0.0 : halfWidth;
        fillInset = AdjustInset(BorderWidth, borderFill);
        strokeOffset = BorderWidth;
      } else if (StyleHelpers.IsCenteredStroke(this.boxModel)) {
        inset = 0.0;
        fillInset = AdjustInset(halfWidth, borderFill);
        strokeOffset = 0.0;
      } else {
        inset = UsesFillForBorder() ? 0.0 : -halfWidth;
        // Only a solid, opaque border lets the fill reach half a unit past Bounds, under the
        // outward stroke.
        fillInset = lineStyle == LineStyle.Solid && !borderFill.IsTranslucent() ? -0.5 : 0.0;
        strokeOffset = -BorderWidth;
      }
      // Within 1e-5 of zero the stroke bounds are Bounds itself. Otherwise they are Bounds -
      // inset, so a negative inset gives the outward case.
      StrokeBounds = MathEx.IsZero(inset, 1e-05) ? Bounds : Bounds - inset;
      // A fill is only built when there is something to paint (an opaque fill, an image key or an
      // on inner shadow) and the bounds are at least twice fillInset on each side. With fillInset
      // 3.5, both sides must be at least 7.
      hasFill = (!Fill.IsTransparent || shapeStyle.GetImageKey() != null || shapeStyle.InnerShadow.On)
                && Bounds.Width >= 2.0 * fillInset && Bounds.Height >= 2.0 * fillInset;
      // The size tests only apply to inside strokes. Other models keep the previous values, which
      // are false on a fresh instance.
      if (!StyleHelpers.IsInsideStroke(this.boxModel))
        return;
      // A side counts as too small when it is below the full border width or within 1e-5 of it. A
      // 4-wide inside border on a 3.99999-wide box marks it tooNarrow.
      tooNarrow = Bounds.Width < strokeOffset || MathEx.AreClose(Bounds.Width, strokeOffset, 1e-05);
      tooShort = Bounds.Height < strokeOffset || MathEx.AreClose(Bounds.Height, strokeOffset, 1e-05);
    }

    /// <summary>
    /// Takes half a unit off for a solid, opaque border and never returns a negative value. A value
    /// of 0.3 becomes -0.2 and is clamped to 0.
    /// </summary>
    private double AdjustInset(double value, Fill borderFill) {
      if (lineStyle == LineStyle.Solid && !borderFill.IsTranslucent())
        value = value - 0.5;
      return Math.Max(0.0, value);
    }

    /// <summary>
    /// All five conditions must hold: an inset is allowed, the line is solid, the stroke is inside,
    /// the shape is listed in BorderFillShapes, and there is no sketch effect. Subclasses may
    /// override this.
    /// </summary>
    protected virtual bool UsesFillForBorder() {
      return !noInset && lineStyle == LineStyle.Solid && StyleHelpers.IsInsideStroke(boxModel)
             && BorderFillShapes.Contains(shapeStyle.GetShape()) && MathEx.IsZero(SketchFactor, 1e-05);
    }

    /// <summary>
    /// Rebuilds the fill and outline lists. A box too small for its border becomes a single line
    /// instead, which is vertical when tooNarrow is set, even if tooShort is set too.
    /// </summary>
    public virtual void BuildGeometry() {
      FillSegments = new List<RenderPath.Segment>();
      OutlineRuns = new List<List<RenderPath.Segment>>();
      OutlineCurves = new List<List<Curve>>();
      if (tooShort || tooNarrow)
        BuildLine(tooNarrow, false);
      else
        BuildOutline();
    }

    /// <summary>
    /// The base class only handles Ellipse, Semicircle, CurlyBracket, Database and SquareBracket.
    /// Any other shape leaves the lists empty here, and the subclasses chosen in Create override
    /// this method.
    /// </summary>
    public virtual void BuildOutline() {
      Shape shape = Type;
      switch (shape) {
        case Shape.Ellipse:
        case Shape.Semicircle: {
          // The fill edge stops half a unit short of the ring's inner edge. With fillInset 3.5 the
          // fill shrinks by 3 while the inner ring edge lies 3.5 in, so the two overlap.
          Rect fillRect = Bounds - Math.Max(fillInset - 0.5, 0.0);
          Rect innerRect = Bounds - fillInset;
          List<Vector> points = Type == Shape.Ellipse ? BezierCurve.UnitEllipse : HalfEllipse;
          if (hasFill)
            AddFill(ToBezierCurves(fillRect.ToMatrix(), points));
          // The stroked or outer outline follows StrokeBounds.
          OutlineRuns.Add(ToCubicSegments(strokeMatrix, points));
          // For a filled-ring border, a second run on the inner rectangle is added with the point
          // order reversed by ReverseLoop, so it runs opposite to the outer run.
          if (UsesFillForBorder())
            OutlineRuns.Add(ToCubicSegments(innerRect.ToMatrix(), ReverseLoop(points)));
          // The shadow outline uses Bounds, not StrokeBounds, and only the first loop from the
          // conversion is kept.
          List<List<BezierCurve>> curves = CurveUtil.ToBezierCurves(SingleBezier(points));
          OutlineCurves.Add(curves[0].Select(curve => curve.Transform(p => boundsMatrix * p)).ToList());
          return;
        }
        case Shape.CurlyBracket: {
          // The inset is expressed as a fraction of the height. An inset of 2 on a 40-high box
          // gives upper 0.05 and lower 0.95.
          double upper = inset / Bounds.Height;
          double lower = 1.0 - upper;
          var brackets = new List<List<Vector>> { UpperBracketPoints(upper), LowerBracketPoints(lower) };
          // Each four-point half becomes one curve list, added to OpenCurves rather than replacing
          // it.
          OpenCurves.AddRange(brackets.Select(points => ToBezierPoints(points))
                                      .Select(axBezierPoints => ToCurves(axBezierPoints, false).ToList()));
          // Replaces OpenRuns, and is empty when the border width is zero.
          OpenRuns = ToPathRuns(OpenCurves, BorderWidth);
          return;
        }
        case Shape.Database: {
          // The rim depth is 0.2 of the shorter side, as a fraction of the height. A box 100 wide
          // and 200 high gives 0.1, so the rim band is 2 × 0.1 × 200 = 40 high.
          double offsetPercentHeight = VerticalRatio(Bounds, 0.2);
          IEnumerable<Vector> body = DatabaseBodyPoints(Bounds, inset, offsetPercentHeight);
          List<BezierPoint> bodyPoints = ToBezierPoints(body);
          OpenCurves = new List<List<Curve>> { ToCurves(bodyPoints, false).ToList() };
          OpenRuns = ToPathRuns(OpenCurves, BorderWidth);
          List<Vector> rim = DatabaseRimPoints(offsetPercentHeight, 0.0, null).ToList();
          Size size = Bounds.Size;
          // The rim points are scaled by size but not offset by Bounds.Location. That is why
          // topRect and bottomRect below are built from the origin, in the same local space.
          List<BezierPoint> rimPoints = BezierPoint.FromCurvePoints(rim.Select(point => point * size)).ToList();
          double rimHeight = 2.0 * offsetPercentHeight * Bounds.Height;
          var rimSize = new Size(Bounds.Width, rimHeight);
          var bottomRect = new Rect(0.0, Bounds.Height - rimHeight, rimSize);
          var topRect = new Rect(Vector.Zero, rimSize);
          if (hasFill) {
            // Only the first clipped loop is used, and segments shorter than 0.01 are dropped
            // before they become path segments.
            List<Curve> fill = DatabaseRim(rimPoints, bottomRect, topRect, fillInset, false).First()
                                 .Where(segment => !segment.IsTiny(0.01)).ToList();
            if (fill.Any()) {
              // The curve form is kept only when the shadow pass will need it.
              if (shapeStyle.InnerShadow.On)
                FillCurves = fill;
              FillSegments.AddRange(fill.Select(segment => segment.ToPathSegment()));
            }
          }
          OutlineRuns.Add(ToCubicSegments(strokeMatrix, rim));
          // A filled-ring border adds the inner rim, displaced inward by strokeOffset and
          // reversed.
          if (UsesFillForBorder())
            OutlineRuns.AddRange(ToPathRuns(DatabaseRim(rimPoints, bottomRect, topRect, strokeOffset, true), BorderWidth));
          List<BezierCurve> outline = CurveUtil.ToBezierCurves(SingleBezier(rim).First());
          OutlineCurves.Add(outline.Select(curve => curve.Transform(p => boundsMatrix * p)).ToList());
          return;
        }
        case Shape.SquareBracket:
          OpenCurves = BracketLines(inset, Bounds, false).Select(points => ToLineSegments(points)).ToList();
          OpenRuns = ToPathRuns(OpenCurves, BorderWidth);
          return;
        default:
          return;
      }
    }

    /// <summary>
    /// Builds one loop from six rim points: points 3–5 pushed toward the edge of bottomRect, then
    /// points 0–2 toward the edge of topRect. The points list must hold at least six entries or
    /// GetRange throws. The loop is clipped against Bounds.Inflated() and Bounds before it is
    /// returned.
    /// </summary>
    private IEnumerable<List<Curve>> DatabaseRim(List<BezierPoint> points, Rect bottomRect, Rect topRect, double displacement,
                                                 bool reverse) {
      List<BezierPoint> rim = points.GetRange(3, 3)
                                    .Select(axPoint => DisplaceTowardsEdge(axPoint, displacement, bottomRect)).ToList();
      rim.AddRange(points.GetRange(0, 3).Select(axPoint => DisplaceTowardsEdge(axPoint, displacement, topRect)));
      if (reverse)
        rim = BezierPoint.Reverse(rim).ToList();
      var loops = new List<List<Curve>> { ToCurves(rim, false).ToList() };
      return CurveUtil.ClipLoops(loops, Bounds.Inflated(), Bounds);
    }

    /// <summary>
    /// Treats the points as a closed loop: the first curve runs from the last point to the first,
    /// so n points give up to n curves. Zero-length curves are dropped unless keepEmpty is set. An
    /// empty list makes Last() throw.
    /// </summary>
    public static IEnumerable<Curve> ToCurves(List<BezierPoint> points, bool keepEmpty = false) {
      BezierPoint previous = points.Last();
      var curves = new List<Curve>();
      foreach (BezierPoint point in points) {
        var curve = new BezierCurve(previous, point, -1);
        if (curve.HasLength | keepEmpty)
          curves.Add(curve);
        previous = point;
      }
      return curves;
    }

    public static IEnumerable<Curve> TransformToCurves(List<BezierPoint> points, Matrix matrix, bool keepEmpty = false) {
      return ToCurves(TransformPoints(matrix, points), keepEmpty);
    }

    /// <summary>
    /// Open polyline in Bounds space. Fewer than two points gives an empty list, and n points give
    /// n-1 segments, with coincident neighbours kept.
    /// </summary>
    protected List<Curve> ToLineSegments(List<Vector> points) {
      var segments = new List<Curve>();
      if (points.Count < 2)
        return segments;
      Vector previous = boundsMatrix * points.First();
      foreach (Vector point in points.Skip(1).Select(p => boundsMatrix * p)) {
        segments.Add(new LineSegment(previous, point));
        previous = point;
      }
      return segments;
    }

    /// <summary>
    /// A width within 1e-5 of zero yields no runs at all, so nothing is stroked. Otherwise every
    /// run is kept, even one left empty after segments shorter than 0.01 are removed.
    /// </summary>
    public static List<List<RenderPath.Segment>> ToPathRuns(IEnumerable<List<Curve>> curves, double width = 1.0) {
      if (!MathEx.AreClose(width, 0.0, 1e-05))
        return curves.Select(strokeRun => strokeRun.Where(segment => !segment.IsTiny(0.01))
                                                   .Select(segment => segment.ToPathSegment()).ToList()).ToList();
      return new List<List<RenderPath.Segment>>();
    }

    /// <summary>
    /// Keeps the first point and reverses the rest. For an anchor/control layout this reverses each
    /// curve correctly: [P0,c1,c2,P1,c3,c4] becomes [P0,c4,c3,P1,c2,c1].
    /// </summary>
    protected static IEnumerable<Vector> ReverseLoop(List<Vector> points) {
      int count = points.Count;
      var reversed = new List<Vector>(count);
      reversed.Add(points[0]);
      for (int index = count - 1; index > 0; index--)
        reversed.Add(points[index]);
      return reversed;
    }

    /// <summary>
    /// Expects groups of three points (anchor, control, control) and closes the loop. With six
    /// points, last is 3, giving the segments 0→3 and 3→0.
    /// </summary>
    protected static List<RenderPath.Segment> ToCubicSegments(Matrix rectMatrix, IEnumerable<Vector> points) {
      List<Vector> mapped = points.Select(point => rectMatrix * point).ToList();
      int last = mapped.Count - 3;
      var segments = new List<RenderPath.Segment>();
      for (int index = 0; index < last; index += 3)
        AddCubicSegment(mapped, index, index + 3, segments);
      AddCubicSegment(mapped, last, 0, segments);
      return segments;
    }

    private static void AddCubicSegment(List<Vector> points, int start, int end, List<RenderPath.Segment> segments) {
      Vector control1 = points[start + 1];
      // An empty control point falls back to its own anchor, so a missing handle gives a straight
      // tangent.
      if (control1.IsEmpty())
        control1 = points[start];
      Vector control2 = points[start + 2];
      if (control2.IsEmpty())
        control2 = points[end];
      AddCubic(points[start], control1, control2, points[end], segments);
    }

    private static void AddCubic(Vector start, Vector control1, Vector control2, Vector end, List<RenderPath.Segment> segments) {
      // Only a fully collapsed cubic, with all four points equal, is skipped.
      if (start != end || start != control1 || control2 != end)
        segments.Add(new RenderPath.Cubic { ControlPoints = new[] { start, control1, control2, end } });
    }

    /// <summary>
    /// Same closed three-point grouping as ToCubicSegments, but it produces BezierCurve objects
    /// that the fill and shadow code can offset.
    /// </summary>
    protected static List<Curve> ToBezierCurves(Matrix rectMatrix, IEnumerable<Vector> points) {
      List<Vector> mapped = points.Select(point => rectMatrix * point).ToList();
      int last = mapped.Count - 3;
      var curves = new List<Curve>();
      for (int index = 0; index < last; index += 3)
        AddBezierCurve(mapped, index, index + 3, curves);
      AddBezierCurve(mapped, last, 0, curves);
      return curves;
    }

    private static void AddBezierCurve(List<Vector> points, int start, int end, List<Curve> curves) {
      Vector control1 = points[start + 1];
      if (control1.IsEmpty())
        control1 = points[start];
      Vector control2 = points[start + 2];
      if (control2.IsEmpty())
        control2 = points[end];
      Vector first = points[start];
      Vector last = points[end];
      if (first != last || first != control1 || control2 != last)
        curves.Add(new BezierCurve(first, control1, control2, last, 0));
    }

    /// <summary>
    /// Maps the anchors and controls with the matrix before building segments.
    /// </summary>
    protected static List<RenderPath.Segment> ToPathSegments(Matrix rectMatrix, IEnumerable<BezierPoint> points) {
      return ToPathSegments(TransformPoints(rectMatrix, points));
    }

    /// <summary>
    /// Walks the loop from the last point. A point whose HigherSegmentExists is false leaves a gap
    /// before the next point, so one closed list can describe open runs. No handles on either side
    /// gives a line, skipped if its ends coincide. Otherwise a cubic is built, with any missing
    /// handle replaced by its anchor.
    /// </summary>
    public static List<RenderPath.Segment> ToPathSegments(List<BezierPoint> points) {
      var segments = new List<RenderPath.Segment>();
      BezierPoint previous = points.Last();
      foreach (BezierPoint point in points) {
        if (!previous.HigherSegmentExists) {
          previous = point;
          continue;
        }
        bool noOutControl = previous.OutControl.IsEmpty();
        bool noInControl = point.InControl.IsEmpty();
        if (noOutControl & noInControl) {
          if (previous.Point != point.Point)
            segments.Add(new RenderPath.Line(previous.Point, point.Point));
        } else {
          Vector outControl = !noOutControl ? previous.OutControl : previous.Point;
          Vector inControl = !noInControl ? point.InControl : point.Point;
          AddCubic(previous.Point, outControl, inControl, point.Point, segments);
        }
        previous = point;
      }
      return segments;
    }

    /// <summary>
    /// Each anchor and its controls pass through the same matrix.
    /// </summary>
    public static List<BezierPoint> TransformPoints(Matrix rectMatrix, IEnumerable<BezierPoint> points) {
      return points.Select(axPoint => axPoint.Transform(point => rectMatrix * point)).ToList();
    }

    /// <summary>
    /// Maps unit points into Bounds and turns them into straight-edged BezierPoints.
    /// </summary>
    protected List<BezierPoint> ToBezierPoints(IEnumerable<Vector> points) {
      return BezierPoint.FromLinePoints(points.Select(point => boundsMatrix * point)).ToList();
    }

    /// <summary>
    /// Closed polyline in Bounds space that includes the segment from the last point back to the
    /// first and skips zero-length edges. An empty list makes Last() throw.
    /// </summary>
    protected List<Curve> ToClosedLineSegments(List<Vector> points) {
      Vector previous = boundsMatrix * points.Last();
      var segments = new List<Curve>();
      foreach (Vector point in points.Select(p => boundsMatrix * p)) {
        if (previous != point)
          segments.Add(new LineSegment(previous, point));
        previous = point;
      }
      return segments;
    }

    /// <summary>
    /// The curves are materialised once because they are read twice. With the shadow on, FillCurves
    /// holds the loop offset by shadow.kc2q(). The fill segments drop only pieces shorter than
    /// 0.0001, a finer cut than the 0.01 used by ToPathRuns.
    /// </summary>
    protected void AddFill(IEnumerable<Curve> curves) {
      List<Curve> fill = curves.ToList();
      Shadow shadow = shapeStyle.InnerShadow;
      if (shadow.On)
        FillCurves = Curve.OffsetLoops(new List<List<Curve>> { fill }, shadow.kc2q()).First();
      FillSegments.AddRange(fill.Where(segment => !segment.IsTiny(0.0001)).Select(segment => segment.ToPathSegment()));
    }

    /// <summary>
    /// Moves a rim point by displacement toward the centre of rect, and moves its handles onto a
    /// guide line through the new point. A point level with the centre on X moves vertically: with
    /// centre (50,20), point (50,40) and displacement 3, the start is (50,37) and the guide runs to
    /// (150,37). A point level on Y moves horizontally. Any other point moves along the line to the
    /// centre, with the guide pointing outward from the centre in unit space. When both tests hold,
    /// the X case wins.
    /// </summary>
    protected static BezierPoint DisplaceTowardsEdge(BezierPoint axPoint, double displacement, Rect rect) {
      Vector center = rect.Center;
      Vector start;
      LineSegment guide;
      bool sameX = axPoint.Point.HasSameX(center);
      bool sameY = axPoint.Point.HasSameY(center);
      if (sameX) {
        double y = axPoint.Point.Y > center.Y ? axPoint.Point.Y - displacement : axPoint.Point.Y + displacement;
        start = new Vector(center.X, y);
        guide = new LineSegment(start, new Vector(center.X + 100.0, y));
      } else if (sameY) {
        double x = axPoint.Point.X > center.X ? axPoint.Point.X - displacement : axPoint.Point.X + displacement;
        start = new Vector(x, center.Y);
        guide = new LineSegment(start, new Vector(x, center.Y + 100.0));
      } else {
        Vector offset = axPoint.Point - center;
        // The fraction is the displacement over the distance to the centre, carrying the
        // displacement's sign. A distance of 20 and a displacement of 2 give 0.1.
        double fraction = Math.Sqrt(displacement * displacement / offset.LengthSquared()) * Math.Sign(displacement);
        start = GeometryMath.MoveTowards(axPoint.Point, center, fraction);
        Vector unit = rect.ToUnit(start - rect.Location);
        Vector fromCenter = unit - new Vector(0.5, 0.5);
        Vector direction = fromCenter.Normalize(true);
        Vector end = rect.ToMatrix() * (unit + direction);
        guide = new LineSegment(start, end);
      }
      Vector outControl = axPoint.OutControl.IsEmpty() ? Vector.Empty : ProjectControlPoint(axPoint.OutControl, center, guide);
      Vector inControl = axPoint.InControl.IsEmpty() ? Vector.Empty : ProjectControlPoint(axPoint.InControl, center, guide);
      // The new point always has a segment after it, whatever the input flag was.
      return new BezierPoint(start, inControl, outControl, true);
    }

    /// <summary>
    /// Intersects a ray from the centre through the control point with the guide and takes the
    /// first hit, so the ray must meet the guide or the indexing throws.
    /// </summary>
    private static Vector ProjectControlPoint(Vector control, Vector center, object line) {
      var ray = new LineSegment(center, control);
      return ((CurveSegment)line).Intersect(ray, false, true, false)[0][0].Point;
    }

    /// <summary>
    /// Builds a border as one straight line across the unit square. Without ends it becomes a
    /// single open run. With ends, LineEndBuilder gets the segments, and its open paths, remaining
    /// segments and closed paths are read back once Build has run.
    /// </summary>
    protected void BuildLine(bool vertical, bool withEnds) {
      List<Vector> points = vertical ? VerticalLinePoints : HorizontalLinePoints;
      List<Curve> line = ToLineSegments(points);
      if (!withEnds) {
        OpenCurves = new List<List<Curve>> { line };
        OpenRuns = ToPathRuns(OpenCurves, BorderWidth);
        return;
      }
      var builder = new LineEndBuilder {
        Width = BorderWidth,
        LineEnds = lineEnds,
        BoxModel = BoxModel.Pre7,
        Segments = line.Select(x => (CurveSegment)x).ToList(),
        OpenPaths = new List<List<CurveSegment>>()
      };
      builder.Build();
      // Appends to OpenCurves, which ComputeInsets left empty.
      OpenCurves.AddRange(builder.OpenPaths.Select(loop => loop.Select(x => (Curve)x).ToList()));
      List<Curve> trimmed = builder.Segments.Select(x => (Curve)x).ToList();
      if (trimmed.Any())
        OpenCurves.Add(trimmed);
      OutlineCurves.AddRange(builder.ClosedPaths.Select(loop => loop.Select(x => (Curve)x).ToList()));
      // Converts all of OutlineCurves, including loops added before this call.
      OutlineRuns.AddRange(ToPathRuns(OutlineCurves, BorderWidth));
      OpenRuns = ToPathRuns(OpenCurves, BorderWidth);
    }

    /// <summary>
    /// Builds a rectangle in unit space from eight BezierPoints. Point k uses slot 3k+1 as its
    /// anchor, 3k as its in-handle and 3k+2 as its out-handle. Slots 0, 5, 6, 11, 12, 17, 18 and 23
    /// stay empty, so the edges are straight. Hidden borders leave gaps, and the loop is then split
    /// into separate open runs.
    /// </summary>
    private static List<List<BezierPoint>> RectangleOutline(object bounds, double cornerRadius, double inset, Position borders,
                                                            Position corners) {
      var points = new Vector[24];
      for (int index = 0; index < 24; index++)
        points[index] = Vector.Empty;
      bool top = StyleHelpers.HasTop(borders);
      bool bottom = StyleHelpers.HasBottom(borders);
      bool left = StyleHelpers.HasLeft(borders);
      bool right = StyleHelpers.HasRight(borders);
      bool allBorders = top & bottom & left & right;
      // A corner is rounded only when it is enabled and both of its edges are visible.
      bool topLeft = StyleHelpers.HasTopLeft(corners) & top & left;
      bool topRight = StyleHelpers.HasTopRight(corners) & top & right;
      bool bottomLeft = StyleHelpers.HasBottomLeft(corners) & bottom & left;
      bool bottomRight = StyleHelpers.HasBottomRight(corners) & bottom & right;
      // Two rounded corners on one side cap the radius at half that side. A 100×40 box with all
      // corners rounded and radius 30 gets maxHeight 20 and maxWidth 50, so the radius becomes 20.
      bool halfHeight = (topLeft & bottomLeft) || (topRight & bottomRight);
      bool halfWidth = (topLeft & topRight) || (bottomLeft & bottomRight);
      var rect = (IRect)bounds;
      double maxHeight = halfHeight ? rect.Height / 2.0 : rect.Height;
      double maxWidth = halfWidth ? rect.Width / 2.0 : rect.Width;
      cornerRadius = Math.Min(cornerRadius, Math.Min(maxHeight, maxWidth));
      // When all four borders are visible the outline gets no inset.
      if (allBorders)
        inset = 0.0;
      // The radius is at least the inset in magnitude, so a corner never turns tighter than the
      // inset.
      double radius = Math.Abs(cornerRadius) > Math.Abs(inset) ? cornerRadius : inset;
      double insetX = inset / rect.Width;
      double insetY = inset / rect.Height;
      double leftX = left ? insetX : 0.0;
      double topY = top ? insetY : 0.0;
      double rightX = 1.0 - (right ? insetX : 0.0);
      double bottomY = 1.0 - (bottom ? insetY : 0.0);
      double radiusX = radius / rect.Width;
      double radiusY = radius / rect.Height;
      // Each handle sits 0.44 of the way from the inset to the radius. For width 100, inset 2 and
      // radius 10: insetX 0.02, radiusX 0.1 and controlX = 0.08 × 0.44 + 0.02 = 0.0552.
      double controlX = (radiusX - insetX) * 0.43999999999999995 + insetX;
      double controlY = (radiusY - insetY) * 0.43999999999999995 + insetY;
      if (topLeft) {
        points[1] = new Vector(leftX, radiusY);
        points[2] = new Vector(leftX, controlY);
        points[3] = new Vector(controlX, topY);
        points[4] = new Vector(radiusX, topY);
      } else {
        // A square corner puts both anchors on the same point, and MergeCoincident then folds them
        // into one.
        points[1] = points[4] = new Vector(left ? leftX : 0.0, top ? topY : 0.0);
      }
      if (topRight) {
        points[7] = new Vector(1.0 - radiusX, topY);
        points[8] = new Vector(1.0 - controlX, topY);
        points[9] = new Vector(rightX, controlY);
        points[10] = new Vector(rightX, radiusY);
      } else {
        points[7] = points[10] = new Vector(right ? rightX : 1.0, top ? topY : 0.0);
      }
      if (bottomRight) {
        points[13] = new Vector(rightX, 1.0 - radiusY);
        points[14] = new Vector(rightX, 1.0 - controlY);
        points[15] = new Vector(1.0 - controlX, bottomY);
        points[16] = new Vector(1.0 - radiusX, bottomY);
      } else {
        points[13] = points[16] = new Vector(right ? rightX : 1.0, bottom ? bottomY : 1.0);
      }
      if (bottomLeft) {
        points[19] = new Vector(radiusX, bottomY);
        points[20] = new Vector(controlX, bottomY);
        points[21] = new Vector(leftX, 1.0 - controlY);
        points[22] = new Vector(leftX, 1.0 - radiusY);
      } else {
        points[19] = points[22] = new Vector(left ? leftX : 0.0, bottom ? bottomY : 1.0);
      }
      // Each flag governs the segment leaving that point: a corner flag for the arc, and an edge
      // flag such as top for the straight run to the next corner.
      var outline = new List<BezierPoint> {
        new BezierPoint(points[1], points[0], points[2], topLeft),
        new BezierPoint(points[4], points[3], points[5], top),
        new BezierPoint(points[7], points[6], points[8], topRight),
        new BezierPoint(points[10], points[9], points[11], right),
        new BezierPoint(points[13], points[12], points[14], bottomRight),
        new BezierPoint(points[16], points[15], points[17], bottom),
        new BezierPoint(points[19], points[18], points[20], bottomLeft),
        new BezierPoint(points[22], points[21], points[23], left)
      };
      List<BezierPoint> merged = MergeCoincident(outline, 0);
      // With fewer than two gaps, one list is enough, because ToPathSegments already skips a
      // single gap.
      if (merged.Count(axPoint => !axPoint.HigherSegmentExists) < 2)
        return new List<List<BezierPoint>> { merged };
      int breakIndex = -1;
      int count = merged.Count;
      for (int index = 0; index < count; index++) {
        if (!merged[index].HigherSegmentExists) {
          breakIndex = index;
          break;
        }
      }
      var runs = new List<List<BezierPoint>>();
      // The walk starts right after the first gap, so each run begins at a point that starts a
      // segment.
      int current = breakIndex + 1;
      if (current == count)
        current = 0;
      var run = new List<BezierPoint>();
      BezierPoint previous = merged[breakIndex];
      do {
        BezierPoint point = merged[current];
        if (point.HigherSegmentExists || previous.HigherSegmentExists)
          run.Add(point);
        // A run ends at the first point that has no segment after it.
        if (previous.HigherSegmentExists && !point.HigherSegmentExists) {
          runs.Add(run);
          run = new List<BezierPoint>();
        }
        current++;
        if (current == count)
          current = 0;
        previous = point;
      } while (current != breakIndex);
      BezierPoint closing = merged[current];
      if (previous.HigherSegmentExists)
        run.Add(closing);
      if (run.Any())
        runs.Add(run);
      return runs;
    }

    /// <summary>
    /// Keeps the earlier point's in-handle and the later point's out-handle and flag, so the curves
    /// on both sides survive the merge.
    /// </summary>
    private static BezierPoint MergePoints(BezierPoint previous, BezierPoint next) {
      return new BezierPoint(next.Point, previous.InControl, next.OutControl, next.HigherSegmentExists);
    }

    /// <summary>
    /// Removes neighbours that coincide, checking the last and first points when start is 0. After
    /// each removal it recurses from the merged point, so runs of three or more equal points
    /// collapse to one.
    /// </summary>
    private static List<BezierPoint> MergeCoincident(List<BezierPoint> points, int start) {
      if (start == 0) {
        BezierPoint first = points.First();
        BezierPoint last = points.Last();
        if (BezierPoint.Coincident(last, first)) {
          points.RemoveAt(points.Count - 1);
          points[0] = MergePoints(last, first);
        }
      }
      BezierPoint previous = points[0];
      for (int index = start + 1; index < points.Count; index++) {
        BezierPoint point = points[index];
        if (BezierPoint.Coincident(previous, point)) {
          points.RemoveAt(index);
          points[index - 1] = MergePoints(previous, point);
          return MergeCoincident(points, index - 1);
        }
        previous = point;
      }
      return points;
    }

    /// <summary>
    /// Each bracket line becomes its own open polyline.
    /// </summary>
    private static List<List<BezierPoint>> BracketOutline(double inset, object bounds, bool centered) {
      return BracketLines(inset, bounds, centered).Select(list => ToPolyline(list).ToList()).ToList();
    }

    /// <summary>
    /// The rectangle outline is extended with both diagonals when the inset margin is below half,
    /// so there is room for them.
    /// </summary>
    private static List<List<BezierPoint>> PlaceholderOutline(object bounds, double inset) {
      double margin = RectangleRenderer.InsetFraction(bounds, inset);
      List<List<BezierPoint>> outline = SinglePolyline(RectangleRenderer.UnitPoints);
      if (margin < 0.5) {
        double far = 1.0 - margin;
        IEnumerable<BezierPoint> rising = ToPolyline(new List<Vector> { new Vector(far, margin), new Vector(margin, far) });
        IEnumerable<BezierPoint> falling = ToPolyline(new List<Vector> { new Vector(margin, margin), new Vector(far, far) });
        outline.Add(rising.ToList());
        outline.Add(falling.ToList());
      }
      return outline;
    }

    /// <summary>
    /// Three lines, top, right side and bottom, with the bracket open on the left. Centred lines
    /// sit on the edges and extend past them by the inset; other lines are pulled inside by the
    /// inset. An inset of 2 on a width of 100 gives insetX 0.02.
    /// </summary>
    private static IEnumerable<List<Vector>> BracketLines(double inset, object bounds, bool centered) {
      double insetX = inset / ((IRect)bounds).Width;
      double insetY = inset / ((IRect)bounds).Height;
      List<Vector> top, side, bottom;
      if (centered) {
        top = new List<Vector> { new Vector(-insetX, 0.0), new Vector(1.0 + insetX, 0.0) };
        side = new List<Vector> { new Vector(1.0, -insetY), new Vector(1.0, 1.0 + insetY) };
        bottom = new List<Vector> { new Vector(1.0 + insetX, 1.0), new Vector(-insetX, 1.0) };
      } else {
        top = new List<Vector> { new Vector(0.0, insetY), new Vector(1.0, insetY) };
        side = new List<Vector> { new Vector(1.0 - insetX, 0.0), new Vector(1.0 - insetX, 1.0) };
        bottom = new List<Vector> { new Vector(1.0, 1.0 - insetY), new Vector(0.0, 1.0 - insetY) };
      }
      return new List<List<Vector>> { top, side, bottom };
    }

    /// <summary>
    /// Combines the first three upper points with all four lower points, giving seven points in one
    /// list.
    /// </summary>
    private static IEnumerable<Vector> CurlyBracketPoints(object bounds, double inset) {
      double upper = inset / ((IRect)bounds).Height;
      double lower = 1.0 - upper;
      List<Vector> points = UpperBracketPoints(upper).GetRange(0, 3);
      points.AddRange(LowerBracketPoints(lower));
      return points;
    }

    private static List<Vector> UpperBracketPoints(double y) {
      return new List<Vector> { new Vector(0.0, y), new Vector(1.0, y), new Vector(0.0, 0.5), new Vector(1.0, 0.5) };
    }

    private static List<Vector> LowerBracketPoints(double y) {
      return new List<Vector> { new Vector(1.0, 0.5), new Vector(0.0, 0.5), new Vector(1.0, y), new Vector(0.0, y) };
    }

    /// <summary>
    /// Offsets each edge of a closed polygon by distance, converted to unit space per axis, and
    /// intersects neighbouring offset edges. Edge i runs from point i-1 to point i, so corners[k]
    /// is the offset corner at points[k]. An entry is left at its default when two edges do not
    /// meet.
    /// </summary>
    protected static CurveIntersection[] OffsetCorners(List<Vector> points, object bounds, double distance, bool flip) {
      Vector previous = points.Last();
      var edges = new List<LineSegment>();
      foreach (Vector point in points) {
        edges.Add(new LineSegment(previous, point));
        previous = point;
      }
      double scaleX = distance / ((IRect)bounds).Width;
      double scaleY = distance / ((IRect)bounds).Height;
      var offsetEdges = new List<LineSegment>();
      foreach (LineSegment edge in edges) {
        OffsetSegment(edge, scaleX, scaleY, out Vector start, out Vector end, flip);
        offsetEdges.Add(new LineSegment(start, end));
      }
      LineSegment current = offsetEdges.First();
      var corners = new CurveIntersection[offsetEdges.Count];
      for (int index = 1; index < offsetEdges.Count; index++) {
        LineSegment next = offsetEdges[index];
        List<CurveIntersection[]> hits = current.Intersect(next, true, true, false);
        if (hits.Any())
          corners[index - 1] = hits[0][0];
        current = next;
      }
      List<CurveIntersection[]> closing = current.Intersect(offsetEdges.First(), true, true, false);
      if (closing.Any())
        corners[offsetEdges.Count - 1] = closing[0][0];
      return corners;
    }

    /// <summary>
    /// The unit normal comes from a 1.0 offset of the segment and is then scaled per axis, so with
    /// distance 5 on a box 100 wide, x moves by 0.05 in unit space. Both ends move by the same
    /// vector.
    /// </summary>
    protected static void OffsetSegment(object segment, double scaleX, double scaleY, out Vector start, out Vector end, bool flip) {
      Vector normal = ((CurveSegment)segment).Offset(1.0, flip).Start - ((Curve)segment).Start;
      var offset = new Vector(scaleX * normal.X, scaleY * normal.Y);
      start = ((Curve)segment).Start + offset;
      end = ((Curve)segment).End + offset;
    }

    /// <summary>
    /// Linear interpolation that also extrapolates: from (0,0) to (10,5), x=4 gives 2. A
    /// near-vertical span uses a fraction of ±1000, or 0 when the span is exactly zero, which
    /// returns from.Y.
    /// </summary>
    protected static double YAtX(Vector from, Vector to, double x) {
      double distance = x - from.X;
      double span = to.X - from.X;
      double fraction;
      if (MathEx.IsZero(span, 1e-05))
        fraction = Math.Sign(span) * 1000;
      else
        fraction = distance / span;
      return from.Y + (to.Y - from.Y) * fraction;
    }

    /// <summary>
    /// Mirror of YAtX with the axes swapped, using the same ±1000 rule when the span is near zero.
    /// </summary>
    protected static double XAtY(Vector from, Vector to, double y) {
      double distance = y - from.Y;
      double span = to.Y - from.Y;
      double fraction;
      if (!MathEx.IsZero(span, 1e-05))
        fraction = distance / span;
      else
        fraction = Math.Sign(span) * 1000;
      return from.X + (to.X - from.X) * fraction;
    }

    /// <summary>
    /// The document body carries no inset, while the fold is inset by half the border width on each
    /// axis.
    /// </summary>
    private static List<List<BezierPoint>> DocumentOutline(object bounds, double inset) {
      double horizontal = HorizontalRatio(((IRect)bounds).ToRect(), 0.2);
      double vertical = VerticalRatio(((IRect)bounds).ToRect(), 0.2);
      double insetX = inset / ((IRect)bounds).Width;
      double insetY = inset / ((IRect)bounds).Height;
      List<List<BezierPoint>> outline = SinglePolyline(DocumentRenderer.OutlinePoints(horizontal, vertical, 0.0, 0.0));
      List<Vector> fold = DocumentRenderer.FoldPoints(horizontal, vertical, insetX, insetY);
      outline.Add(ToPolyline(fold).ToList());
      return outline;
    }

    /// <summary>
    /// The bracket depth is 0.1 of the shorter side. A 200×100 box gives 0.05 of its width, which
    /// is 10 units. Each bracket is an open polyline: the right one runs top to bottom, the left
    /// one bottom to top.
    /// </summary>
    private static List<List<BezierPoint>> BracketPairOutline(object bounds, double inset) {
      double depth = HorizontalRatio(((IRect)bounds).ToRect(), 0.1);
      double insetX = inset / ((IRect)bounds).Width;
      double insetY = inset / ((IRect)bounds).Height;
      double right = 1.0 - insetX;
      double bottom = 1.0 - insetY;
      var leftTop = new Vector(insetX + depth, insetY);
      var leftBottom = new Vector(insetX + depth, bottom);
      var rightTop = new Vector(right - depth, insetY);
      var rightBottom = new Vector(right - depth, bottom);
      List<BezierPoint> rightBracket = ToPolyline(new List<Vector> {
        rightTop, new Vector(right, insetY), new Vector(right, bottom), rightBottom
      }).ToList();
      List<BezierPoint> leftBracket = ToPolyline(new List<Vector> {
        leftBottom, new Vector(insetX, bottom), new Vector(insetX, insetY), leftTop
      }).ToList();
      return new List<List<BezierPoint>> { rightBracket, leftBracket };
    }

    /// <summary>
    /// Returns the rim as a curve loop and the body as a straight-edged point list.
    /// </summary>
    private static List<List<BezierPoint>> DatabaseOutline(object bounds, double inset) {
      double offsetPercentHeight = VerticalRatio(((IRect)bounds).ToRect(), 0.2);
      IEnumerable<Vector> body = DatabaseBodyPoints(bounds, inset, offsetPercentHeight);
      IEnumerable<Vector> rim = DatabaseRimPoints(offsetPercentHeight, 0.0, null);
      return new List<List<BezierPoint>> {
        BezierPoint.FromCurvePoints(rim).ToList(),
        BezierPoint.FromLinePoints(body).ToList()
      };
    }

    /// <summary>
    /// Maps the half-ellipse into the band from displacementHeight down to offsetPercentHeight,
    /// then appends its point-mirrored copy to close the rim. The displacement is only used when it
    /// is nonzero and bounds is given.
    /// </summary>
    private static IEnumerable<Vector> DatabaseRimPoints(double offsetPercentHeight, double displacement = 0.0, IRect bounds = null) {
      double displacementHeight = 0.0;
      double displacementWidth = 0.0;
      if (!MathEx.IsZero(displacement, 1e-05) && bounds != null) {
        displacementHeight = displacement / bounds.Height;
        displacementWidth = displacement / bounds.Width;
      }
      List<Vector> upper = HalfEllipse.Select(x => MapToRange(x, displacementHeight, offsetPercentHeight, displacementWidth,
                                                              1.0 - displacementWidth)).ToList();
      List<Vector> lower = upper.Select(mirrorXY).ToList();
      upper.AddRange(lower);
      return upper;
    }

    /// <summary>
    /// Takes the first seven points of the mirrored half-ellipse, pulls x in by the inset on both
    /// sides, and maps y from offsetPercentHeight to twice that value less the top inset.
    /// </summary>
    private static IEnumerable<Vector> DatabaseBodyPoints(object bounds, double inset, double offsetPercentHeight) {
      double effectiveLeft = inset / ((IRect)bounds).Width;
      double effectiveRight = 1.0 - effectiveLeft;
      double effectiveTop = inset / ((IRect)bounds).Height;
      return HalfEllipse.Select(mirrorXY).ToList().GetRange(0, 7)
                        .Select(x => MapToRange(x, offsetPercentHeight, offsetPercentHeight * 2.0 - effectiveTop, effectiveLeft,
                                                effectiveRight));
    }

    /// <summary>
    /// The corner radius is capped by CardRenderer for the aspect ratio. Inner outlines are added
    /// only when there is a border.
    /// </summary>
    private static List<List<BezierPoint>> CardOutline(object bounds, double cornerRadius, double borderWidth, BoxModel boxModel) {
      double ratio = ShapeMetrics.AspectRatio(bounds);
      double maxRadius = CardRenderer.MaxCornerRadius(bounds, ratio);
      cornerRadius = Math.Min(cornerRadius, maxRadius);
      var outline = new List<List<BezierPoint>> { CardRenderer.Outline(bounds, cornerRadius, ratio) };
      if (!MathEx.IsZero(borderWidth, 1e-05))
        outline.AddRange(CardRenderer.InnerOutlines(bounds, cornerRadius, borderWidth, boxModel, ratio));
      return outline;
    }

    /// <summary>
    /// Same pattern as CardOutline without a corner radius: inner outlines only for a nonzero
    /// border.
    /// </summary>
    private static List<List<BezierPoint>> CloudOutline(object bounds, double borderWidth, BoxModel boxModel) {
      double ratio = ShapeMetrics.AspectRatio(bounds);
      var outline = new List<List<BezierPoint>> { CloudRenderer.Outline(bounds, ratio) };
      if (!MathEx.IsZero(borderWidth, 1e-05))
        outline.AddRange(CloudRenderer.InnerOutlines(bounds, borderWidth, boxModel, ratio));
      return outline;
    }

    /// <summary>
    /// Measures the ratio against the shorter side. A 200×100 box with 0.2 gives 0.1 of the width,
    /// which is 20 units, the same as 0.2 of the height.
    /// </summary>
    protected static double HorizontalRatio(Rect rect, double ratio) {
      if (rect.Width < rect.Height)
        return ratio;
      return ratio * rect.Height / rect.Width;
    }

    /// <summary>
    /// Vertical twin of HorizontalRatio: a 100×200 box with 0.2 gives 0.1 of the height.
    /// </summary>
    protected static double VerticalRatio(Rect rect, double ratio) {
      if (rect.Height < rect.Width)
        return ratio;
      return ratio * rect.Width / rect.Height;
    }

    /// <summary>
    /// Every point has a segment after it, so the result is a closed polygon.
    /// </summary>
    protected static List<List<BezierPoint>> SinglePolyline(IEnumerable<Vector> points) {
      return new List<List<BezierPoint>> { points.Select(x => new BezierPoint(x, true)).ToList() };
    }

    /// <summary>
    /// Only the last point lacks a following segment, so the result is open. An empty input gives
    /// an empty list.
    /// </summary>
    public static IEnumerable<BezierPoint> ToPolyline(List<Vector> points) {
      if (!points.Any())
        return new List<BezierPoint>();
      int last = points.Count - 1;
      var polyline = new List<BezierPoint>();
      for (int index = 0; index < last; index++)
        polyline.Add(new BezierPoint(points[index], true));
      polyline.Add(new BezierPoint(points[last], false));
      return polyline;
    }

    internal static List<List<BezierPoint>> SingleBezier(IEnumerable<Vector> points) {
      IEnumerable<BezierPoint> curve = BezierPoint.FromCurvePoints(points);
      return new List<List<BezierPoint>> { curve.ToList() };
    }

    public static Vector mirrorY(Vector m) {
      return new Vector(m.X, 1.0 - m.Y);
    }

    public static Vector mirrorX(Vector m) {
      return new Vector(1.0 - m.X, m.Y);
    }

    protected static Vector mirrorXY(Vector m) {
      return new Vector(1.0 - m.X, 1.0 - m.Y);
    }

    /// <summary>
    /// Turns the unit square a quarter turn: (0.5,0) becomes (1,0.5).
    /// </summary>
    protected static Vector flipY(Vector m) {
      return new Vector(1.0 - m.Y, m.X);
    }

    /// <summary>
    /// The opposite quarter turn: (0.5,0) becomes (0,0.5).
    /// </summary>
    protected static Vector flipX(Vector m) {
      return new Vector(m.Y, 1.0 - m.X);
    }

    /// <summary>
    /// Maps a unit point into the given box. (0.5,1) with top 0.1, bottom 0.3, left 0 and right 1
    /// gives (0.5,0.3). A NaN point is returned unchanged.
    /// </summary>
    internal static Vector MapToRange(Vector point, double top, double bottom, double left, double right) {
      if (point.IsNaN())
        return point;
      double x = left + (right - left) * point.X;
      double y = top + (bottom - top) * point.Y;
      return new Vector(x, y);
    }

    /// <summary>
    /// Unit-space outlines for every shape, used without a styler instance. The inset is half the
    /// border width except for centred strokes. Only rectangular shapes honour the visibility
    /// arguments, tab shapes force one filled side, and many generators get 0.0 instead of the
    /// inset. An unknown shape falls back to the unit rectangle.
    /// </summary>
    public static List<List<BezierPoint>> ShapeOutline(object bounds, Shape shape, double cornerRadius, double borderWidth,
                                                       BoxModel boxModel, ShapeParameters parameters = null,
                                                       Position borderVisibility = Position.All,
                                                       Position cornerVisibility = Position.All) {
      double inset = !StyleHelpers.IsCenteredStroke(boxModel) ? borderWidth / 2.0 : 0.0;
      if (StyleHelpers.IsRectangular(shape))
        return RectangleOutline(bounds, cornerRadius, inset, borderVisibility, cornerVisibility);
      switch (shape) {
        case Shape.TopTab:
          return RectangleOutline(bounds, cornerRadius, inset, Position.TopFill, Position.TopFill);
        case Shape.BottomTab:
          return RectangleOutline(bounds, cornerRadius, inset, Position.BottomFill, Position.BottomFill);
        case Shape.LeftTab:
          return RectangleOutline(bounds, cornerRadius, inset, Position.LeftFill, Position.LeftFill);
        case Shape.RightTab:
          return RectangleOutline(bounds, cornerRadius, inset, Position.RightFill, Position.RightFill);
        case Shape.RightTriangle:
          return new List<List<BezierPoint>> {
            BezierPoint.FromLinePoints(RightTriangleRenderer.Points(bounds, inset, 0.0)).ToList()
          };
        case Shape.RightTriangleFlippedX:
          return new List<List<BezierPoint>> {
            BezierPoint.FromLinePoints(RightTriangleRenderer.Points(bounds, inset, 0.0).Select(mirrorX)).ToList()
          };
        case Shape.RightTriangleFlippedY:
          return new List<List<BezierPoint>> {
            BezierPoint.FromLinePoints(RightTriangleRenderer.Points(bounds, inset, 0.0).Select(mirrorY)).ToList()
          };
        case Shape.RightTriangleRotated:
          return new List<List<BezierPoint>> {
            BezierPoint.FromLinePoints(RightTriangleRenderer.Points(bounds, inset, 0.0).Select(mirrorXY)).ToList()
          };
        case Shape.Placeholder:
          return PlaceholderOutline(bounds, inset);
        case Shape.Triangle:
          return SinglePolyline(PolygonRenderer.TrianglePoints);
        case Shape.TriangleRight:
          return SinglePolyline(PolygonRenderer.TrianglePoints.Select(flipY));
        case Shape.TriangleDown:
          return SinglePolyline(PolygonRenderer.TrianglePoints.Select(mirrorY));
        case Shape.TriangleLeft:
          return SinglePolyline(PolygonRenderer.TrianglePoints.Select(flipX));
        case Shape.Ellipse:
          return SingleBezier(BezierCurve.UnitEllipse);
        case Shape.Flag:
          return new List<List<BezierPoint>> {
            BezierPoint.FromCurvePoints(CurvedShapeRenderer.FlagPoints(bounds, cornerRadius, 0.0)).ToList()
          };
        case Shape.FlagFlipped:
          return new List<List<BezierPoint>> {
            BezierPoint.FromCurvePoints(CurvedShapeRenderer.FlagPoints(bounds, cornerRadius, 0.0).Select(mirrorX)).ToList()
          };
        case Shape.Wave:
          return SingleBezier(CurvedShapeRenderer.WavePoints(bounds, 0.0));
        case Shape.SquareBracket:
          // The bracket always receives half the border width and is told separately whether the
          // stroke is centred.
          return BracketOutline(borderWidth / 2.0, ((IRect)bounds).ToRect(), StyleHelpers.IsCenteredStroke(boxModel));
        case Shape.CurlyBracket:
          return new List<List<BezierPoint>> { BezierPoint.FromLinePoints(CurlyBracketPoints(bounds, inset)).ToList() };
        case Shape.WaveFlipped:
          return SingleBezier(CurvedShapeRenderer.WavePoints(bounds, 0.0).Select(mirrorY));
        case Shape.Pentagon:
          return SinglePolyline(PolygonRenderer.RegularPolygon(5));
        case Shape.Banner:
          return SingleBezier(CurvedShapeRenderer.BannerPoints(bounds, 0.0));
        case Shape.Star:
          return SinglePolyline(PolygonRenderer.StarPoints(null, 0.0, 0.37, 0.37));
        case Shape.Polygon:
          return SinglePolyline(PolygonRenderer.PolygonPoints(parameters, 0.0, 0.0));
        case Shape.Starburst:
          return SinglePolyline(PolygonRenderer.StarburstPoints(parameters, 0.0, 0.0));
        case Shape.RoundedPolygon:
          return SingleBezier(CurvedShapeRenderer.RoundedPoints(bounds, cornerRadius, parameters, true, 0.0));
        case Shape.HorizontalLine:
          return new List<List<BezierPoint>> { ToPolyline(HorizontalLinePoints).ToList() };
        case Shape.VerticalLine:
          return new List<List<BezierPoint>> { ToPolyline(VerticalLinePoints).ToList() };
        case Shape.Arrow:
          return SinglePolyline(PolygonRenderer.ArrowPoints(parameters, 0.0, 0.0));
        case Shape.CustomPath:
          return SingleBezier(PathRenderer.Points(parameters));
        case Shape.Hexagon:
          return SinglePolyline(PolygonRenderer.HexagonPoints);
        case Shape.Trapezoid:
          return SinglePolyline(PolygonRenderer.TrapezoidPoints(bounds, 0.15, 0.0));
        case Shape.Diamond:
          return SinglePolyline(PolygonRenderer.DiamondPoints);
        case Shape.Document:
          // The document fold always gets half the border width, even for centred strokes.
          return DocumentOutline(bounds, borderWidth * 0.5);
        case Shape.BracketPair:
          return BracketPairOutline(bounds, inset);
        case Shape.Semicircle:
          return SingleBezier(HalfEllipse);
        case Shape.IsoscelesTriangle:
          return SinglePolyline(PolygonRenderer.TrianglePoints);
        case Shape.Parallelogram:
          return SinglePolyline(PolygonRenderer.ParallelogramPoints(bounds, 0.3, 0.0));
        case Shape.Chevron:
          return SinglePolyline(PolygonRenderer.ChevronPoints(bounds, 0.3, 0.0));
        case Shape.BlockArrow:
          return SinglePolyline(PolygonRenderer.BlockArrowPoints(bounds, 0.3, 0.0));
        case Shape.Actor:
          return ActorOutline(bounds);
        case Shape.Database:
          return DatabaseOutline(bounds, inset);
        case Shape.Card:
          return CardOutline(bounds, cornerRadius, borderWidth, boxModel);
        case Shape.Cloud:
          return CloudOutline(bounds, borderWidth, boxModel);
        default:
          return SinglePolyline(RectangleRenderer.UnitPoints);
      }
    }

    /// <summary>
    /// The head is the unit ellipse squeezed into a band from the top down to twice headHeight,
    /// centred horizontally with half-width horizontalOffset. The body lines become open polylines.
    /// </summary>
    private static List<List<BezierPoint>> ActorOutline(object bounds) {
      double horizontalOffset = HorizontalRatio(((IRect)bounds).ToRect(), 0.2);
      double headHeight = VerticalRatio(((IRect)bounds).ToRect(), 0.2);
      double chin = headHeight * 2.0;
      List<List<BezierPoint>> outline = SingleBezier(BezierCurve.UnitEllipse
        .Select(x => MapToRange(x, 0.0, chin, 0.5 - horizontalOffset, 0.5 + horizontalOffset)).ToList());
      outline.AddRange(ActorRenderer.BodyLines(horizontalOffset, headHeight).Select(component => ToPolyline(component).ToList()));
      return outline;
    }

    /// <summary>
    /// Paints the fill first and the border second. A plain fill goes straight to the canvas. An
    /// image or inner shadow goes through a cached bitmap, and an empty visible image area returns
    /// from Render entirely, so the border is skipped as well.
    /// </summary>
    public void Render(RenderContext context, Pen pen, ImageRef image, ClipRegion clip = null, bool skipFill = false) {
      Canvas canvas = context.Canvas;
      if (FillSegments.Any() && !skipFill) {
        var fillPath = new RenderPath(null, BoxModel.BorderBox) { BoxModel = boxModel };
        fillPath.AddSegments(FillSegments, true);
        Shadow shadow = shapeStyle.InnerShadow;
        if (image.IsEmpty() && !shadow.On) {
          Brush brush = Fill.CreateBrush((IRect)Bounds, true);
          canvas.FillPath(brush, fillPath);
        } else {
          Rect? clipRect = context.Clip;
          Rect visible = clipRect.HasValue ? clipRect.GetValueOrDefault() : canvas.GetVisibleBounds();
          Rect imageArea = VisibleArea(visible, Bounds, context.Scale, out double renderScale);
          // The cache key copies the style and adds the image key, the image rectangle relative to
          // Bounds and the scale, so any change in those makes a new bitmap.
          var cacheKey = new ShapeStyle(shapeStyle);
          cacheKey.SetImageKey(image.GetKey());
          cacheKey.ImageRect = imageArea - Bounds.Location;
          cacheKey.Scale = context.Scale;
          if (imageArea.Size.IsEmpty())
            return;
          CachedImage cached = imageCache[cacheKey];
          // The cache is only used when images are cached and no redraw is forced. Otherwise a new
          // bitmap is rendered and stored under the key.
          if (cached != null && !context.ForceRedraw && context.CacheImages) {
            canvas.DrawImage(cached.Image, imageArea);
          } else {
            Bitmap rendered = RenderFillImage(canvas, image, context.CacheImages, Bounds, imageArea, renderScale,
                                              new List<RenderPath> { fillPath }, cacheKey, shadow.On, ShadowPaths);
            var entry = new CachedImage { Image = rendered };
            entry.SetBounds(Bounds);
            imageCache[cacheKey] = entry;
          }
        }
      }
      if (!OpenRuns.Any() && !OutlineRuns.Any())
        return;
      if (pen.IsEmpty())
        return;
      // Odd or fractional border widths, such as 1 or 3, shift the pen by half a pixel unless the
      // shape's border is filled. The previous offset is restored at the end.
      bool alignToPixels = MathEx.IsNonZero(BorderWidth % 2.0, 1e-05) && !StyleHelpers.HasFilledBorder(Type);
      double pixelOffset = pen.PixelOffset;
      if (alignToPixels)
        pen.PixelOffset = 0.5;
      List<RenderPath> openPaths = OpenRuns.Select(run => RenderPath.FromSegments(BorderWidth, false, run)).ToList();
      // Filled borders are painted with the pen's brush. Open runs are still stroked in both
      // branches.
      if (UsesFillForBorder() || StyleHelpers.HasFilledBorder(Type)) {
        List<RenderPath> outlinePaths = OutlineRuns.Select(run => RenderPath.FromSegments(BorderWidth, true, run)).ToList();
        if (outlinePaths.Any())
          canvas.FillPaths(pen.GetBrush(), outlinePaths);
        StrokeOpenPaths(canvas, pen, clip, Bounds, openPaths);
      } else {
        List<RenderPath> outlinePaths = OutlineRuns.Select(run => RenderPath.FromSegments(BorderWidth, true, run)).ToList();
        // The very high miter limit keeps sharp corners mitred instead of beveled. It stays set on
        // the pen after Render returns.
        pen.MiterLimit = 10000.0;
        if (outlinePaths.Any())
          canvas.StrokePaths(pen, outlinePaths);
        StrokeOpenPaths(canvas, pen, clip, Bounds, openPaths);
      }
      if (alignToPixels)
        pen.PixelOffset = pixelOffset;
    }

    /// <summary>
    /// Renders into a bitmap the size of imageArea times scale. The canvas is translated so that
    /// imageArea's corner is the origin and clipped to the fill paths. It then paints the fill
    /// brush over bounds, the image and, optionally, the inner shadow, copies the bitmap onto the
    /// caller's canvas and returns it for caching.
    /// </summary>
    internal static Bitmap RenderFillImage(object canvas, ImageRef image, bool cacheImages, Rect bounds, Rect imageArea,
                                           double scale, IEnumerable<RenderPath> clipPaths, object style, bool drawShadow,
                                           Func<List<RenderPath>> shadowPaths) {
      Bitmap bitmap = RenderTargets.Current().CreateBitmap(imageArea.Size * scale,
                                                           Quaratia.Platform.RichTextServices.LineHeightOptions.Browser,
                                                           out Canvas bitmapCanvas, false, true);
      Canvas target = CanvasFactory.Create(bitmapCanvas, null, true);
      target.Translate(-imageArea.Location * scale);
      target.Scale(scale, scale);
      CanvasState state = target.Save();
      target.SetClip(clipPaths, Quaratia.Platform.Drawing.CombineMode.Replace, true);
      Brush brush = ((IFillStyle)style).Fill.CreateBrush((IRect)bounds, true);
      target.FillRectangle(brush, bounds);
      if (!image.IsEmpty())
        DrawImage(bounds, imageArea, image, target, style, cacheImages);
      if (drawShadow) {
        // The shadow paths are only produced when needed, through the delegate. A frame rectangle
        // grown by the largest of the offset length, blur and spread is added around them.
        List<RenderPath> paths = shadowPaths();
        Shadow shadow = ((IFillStyle)style).InnerShadow;
        Vector offset = shadow.kc2q();
        double extent = Math.Max(offset.Length(), Math.Max(shadow.BlurRadius, shadow.Spread));
        var frame = new RenderPath(null, BoxModel.BorderBox);
        frame.AddRectangle((IRect)(bounds + extent));
        paths.Add(frame);
        offset = shadow.kc2q();
        // The shadow keeps the plain bounds when there is an offset but no spread. Otherwise it
        // grows them by one unit.
        Rect shadowBounds = !MathEx.IsZero(offset.Length(), 1e-05) && MathEx.IsZero(shadow.Spread, 1e-05) ? bounds : bounds + 1.0;
        target.DrawInnerShadow(shadowBounds, paths, shadow.Spread + ((IBorderStyle)style).BorderWidth, shadow);
      }
      target.Restore(state);
      target.EndDraw().Dispose();
      ((Canvas)canvas).DrawImage(bitmap, imageArea);
      return bitmap;
    }

    /// <summary>
    /// Needs FillCurves, which is set only when the inner shadow was on while the geometry was
    /// built. It joins the loops and returns the first as one closed path of zero width.
    /// </summary>
    private List<RenderPath> ShadowPaths() {
      var loops = new List<List<Curve>> { FillCurves };
      CurveUtil.JoinLoops(ref loops);
      List<RenderPath.Segment> segments = loops.First().Select(segment => segment.ToPathSegment()).ToList();
      return new List<RenderPath> { RenderPath.FromSegments(0.0, true, segments) };
    }

    /// <summary>
    /// Bounds up to 4096 on both sides are rendered whole at scale 1. Larger bounds are cut to the
    /// visible rectangle grown by 100. For example, 10000×300 bounds with a 1920×1080 view give an
    /// area about 2120 wide, and only an area still over the limit lowers the scale to min(scale,
    /// 1).
    /// </summary>
    internal static Rect VisibleArea(Rect visible, Rect bounds, double scale, out double renderScale) {
      Rect area = bounds;
      renderScale = 1.0;
      if (IsTooLarge(bounds)) {
        area = bounds.Intersection(visible.Rounded(false) + 100.0);
        if (IsTooLarge(area))
          renderScale = Math.Min(scale, 1.0);
      }
      return area;
    }

    private static bool IsTooLarge(Rect rect) {
      return rect.Width > 4096.0 || rect.Height > 4096.0;
    }

    /// <summary>
    /// The optional clip is applied to the canvas before the open paths are stroked and is not
    /// undone here.
    /// </summary>
    private static void StrokeOpenPaths(object canvas, object pen, object clip, Rect bounds, List<RenderPath> paths) {
      if (paths.Any()) {
        if ((ClipRegion)clip != null)
          ((Canvas)canvas).ClipTo((IRect)clip, (IRect)bounds);
        ((Canvas)canvas).StrokePaths((Pen)pen, paths);
      }
    }

    /// <summary>
    /// Draws each image tile that touches the visible rectangle. Vector images are re-rendered for
    /// each tile at the tile scale, and the stretch modes refit the source rectangle to that
    /// rendering. Each tile is then trimmed to the visible area before drawing.
    /// </summary>
    internal static void DrawImage(Rect bounds, Rect visible, ImageRef image, object canvas, object style, bool cacheImages) {
      Bitmap bitmap = image.Load();
      bool isVector = image.IsVector();
      var layout = default(ImageLayout);
      layout.Alignment = ((IFillStyle)style).ImageAlignment;
      layout.Repeat = ((IFillStyle)style).ImageRepeat;
      layout.Size = image.Size;
      IEnumerable<Pair<Rect, Rect>> tiles = ImageTiles(bounds, visible, layout, isVector, out Vector scale);
      foreach (Pair<Rect, Rect> tile in tiles) {
        if (!visible.IsEmpty()) {
          Rect clipped = tile.First.Intersection(visible);
          // A tile is skipped only when its overlap with the visible area is empty in both
          // directions.
          if (MathEx.IsZero(clipped.Width, 1e-05) && MathEx.IsZero(clipped.Height, 1e-05))
            continue;
        }
        Rect source = tile.Second();
        if (isVector) {
          var size = new Size(image.Size.Width * scale.X, image.Size.Height * scale.Y);
          ImageRef repeated = image.ForRepeat(((IFillStyle)style).ImageRepeat, false);
          bitmap = repeated.Render(size, false);
          if (StyleHelpers.IsStretched(((IFillStyle)style).ImageRepeat))
            FitToImage(((IFillStyle)style).ImageRepeat, bitmap.Size, ref source);
        }
        Pair<Rect, Rect> target = ClipToVisible(new Pair<Rect, Rect>(tile.First, source), visible);
        ((Canvas)canvas).DrawImage(bitmap, target.First, target.Second(), (double[][])null);
      }
    }

    /// <summary>
    /// Crops the target to the visible rectangle and moves the source edges in proportion, rounding
    /// outward. With target 0–100, source 0–50 and the clip starting at 30, the source left is
    /// floor(50 - 0.5 × 70) = 15.
    /// </summary>
    private static Pair<Rect, Rect> ClipToVisible(Pair<Rect, Rect> tile, Rect visible) {
      if (visible.IsEmpty())
        return tile;
      Rect clipped = tile.First.Intersection(visible);
      if (clipped == tile.First)
        return tile;
      Rect target = tile.First;
      Rect source = tile.Second();
      double left = source.Left;
      double right = source.Right;
      double top = source.Top;
      double bottom = source.Bottom;
      double scaleX = source.Width / target.Width;
      double scaleY = source.Height / target.Height;
      if (!MathEx.AreClose(clipped.Left, target.Left, 1e-05))
        left = Math.Floor(source.Right - scaleX * (target.Right - clipped.Left));
      if (!MathEx.AreClose(clipped.Right, target.Right, 1e-05))
        right = Math.Ceiling(source.Left + scaleX * (clipped.Right - target.Left));
      if (!MathEx.AreClose(clipped.Top, target.Top, 1e-05))
        top = Math.Floor(source.Bottom - scaleY * (target.Bottom - clipped.Top));
      if (!MathEx.AreClose(clipped.Bottom, target.Bottom, 1e-05))
        bottom = Math.Ceiling(source.Top + scaleY * (clipped.Bottom - target.Top));
      return Pair.Create(clipped, new Rect(left, top, right - left, bottom - top));
    }

    /// <summary>
    /// Every mode except StretchCover uses the whole rendered image. Cover scales the source
    /// rectangle by the smaller size ratio and rounds it to whole pixels.
    /// </summary>
    private static void FitToImage(ImageRepeat repeat, Size imageSize, ref Rect source) {
      if (repeat != ImageRepeat.StretchCover) {
        source = imageSize.ToRect();
        return;
      }
      double factor = Math.Min(imageSize.Width / source.Width, imageSize.Height / source.Height);
      ScaledSize(source.Size, factor, factor, out int width, out int height);
      source = new Rect(Math.Round(source.X * factor), Math.Round(source.Y * factor), width, height);
    }

    /// <summary>
    /// Turns an image layout into target/source rectangle pairs. Repeat modes go to RepeatTiles,
    /// and StretchContain aligns one tile of the scaled image size. StretchCover fits the axis with
    /// the larger scale and crops the other. Stretch fits both axes, and any other mode places one
    /// tile of natural size: on a 300-wide area, a 100-wide centred image gets target (100, 100)
    /// and source (0, 100).
    /// </summary>
    private static IEnumerable<Pair<Rect, Rect>> ImageTiles(Rect bounds, Rect visible, ImageLayout layout, bool isVector,
                                                           out Vector scale) {
      LayoutAlignment horizontal = layout.Alignment.Horizontal;
      LayoutAlignment vertical = layout.Alignment.Vertical;
      ImageRepeat repeat = layout.Repeat;
      Size imageSize = layout.Size.Value;
      scale = Vector.One;
      if (repeat == ImageRepeat.Repeat || repeat == ImageRepeat.RepeatX || repeat == ImageRepeat.RepeatY)
        return RepeatTiles(bounds, visible, imageSize, horizontal, vertical, repeat);
      double scaleY = bounds.Height / imageSize.Height;
      double scaleX = bounds.Width / imageSize.Width;
      int width, height;
      if (repeat == ImageRepeat.StretchContain) {
        // Raster images keep their own size here. Only vector images are scaled by the larger of
        // the two axis ratios.
        double factor = isVector ? Math.Max(scaleX, scaleY) : 1.0;
        var size = new Size(imageSize.Width * factor, imageSize.Height * factor);
        Rect target = GeometryMath.Align(bounds, size, horizontal, vertical, ImageRepeat.StretchContain);
        scale = new Vector(factor, factor);
        return new List<Pair<Rect, Rect>> { new Pair<Rect, Rect>(target, new Rect(Vector.Zero, size)) };
      }
      int left = (int)Math.Round(bounds.Left);
      int right = (int)Math.Round(bounds.Right);
      int top = (int)Math.Round(bounds.Top);
      int bottom = (int)Math.Round(bounds.Bottom);
      if (repeat == ImageRepeat.StretchCover) {
        if (scaleX > scaleY) {
          horizontal = LayoutAlignment.Fit;
          scale = new Vector(scaleX, scaleX);
          if (!isVector) {
            // For raster images the cropped axis is measured in source pixels, so the bounds are
            // divided by the scale and the image size stays unscaled.
            top = (int)Math.Round(bounds.Top / scaleX);
            bottom = (int)Math.Round(bounds.Bottom / scaleX);
            ScaledSize(imageSize, 1.0, 1.0, out width, out height);
          } else {
            ScaledSize(imageSize, scaleX, scaleX, out width, out height);
          }
        } else {
          vertical = LayoutAlignment.Fit;
          scale = new Vector(scaleY, scaleY);
          if (!isVector) {
            left = (int)Math.Round(bounds.Left / scaleY);
            right = (int)Math.Round(bounds.Right / scaleY);
            ScaledSize(imageSize, 1.0, 1.0, out width, out height);
          } else {
            ScaledSize(imageSize, scaleY, scaleY, out width, out height);
          }
        }
        AlignSpan(left, right, width, horizontal, out Pair<int, int> sourceColumns);
        AlignSpan(top, bottom, height, vertical, out Pair<int, int> sourceRows);
        return new List<Pair<Rect, Rect>> {
          new Pair<Rect, Rect>(bounds, new Rect(sourceColumns.First, sourceRows.First, sourceColumns.Second(), sourceRows.Second()))
        };
      }
      if (repeat == ImageRepeat.Stretch) {
        scale = new Vector(scaleX, scaleY);
        horizontal = LayoutAlignment.Fit;
        vertical = LayoutAlignment.Fit;
        // A stretched vector image is sized to the bounds directly.
        if (isVector)
          imageSize = bounds.Size;
      }
      ScaledSize(imageSize, 1.0, 1.0, out width, out height);
      Pair<int, int> columns = AlignSpan(left, right, width, horizontal, out Pair<int, int> sourceColumn);
      Pair<int, int> rows = AlignSpan(top, bottom, height, vertical, out Pair<int, int> sourceRow);
      return new List<Pair<Rect, Rect>> {
        new Pair<Rect, Rect>(new Rect(columns.First, rows.First, columns.Second(), rows.Second()),
                             new Rect(sourceColumn.First, sourceRow.First, sourceColumn.Second(), sourceRow.Second()))
      };
    }

    /// <summary>
    /// Both sides are rounded to whole pixels after scaling.
    /// </summary>
    private static void ScaledSize(Size size, double scaleX, double scaleY, out int width, out int height) {
      width = (int)Math.Round(size.Width * scaleX);
      height = (int)Math.Round(size.Height * scaleY);
    }

    /// <summary>
    /// RepeatY aligns one column and stacks tiles down it. The other modes walk horizontal spans: a
    /// span with a non-negative second value is a full tile or a trailing partial one, and a
    /// negative value marks a leading partial that takes the right end of the tile. Columns outside
    /// the visible range are skipped.
    /// </summary>
    private static IEnumerable<Pair<Rect, Rect>> RepeatTiles(Rect bounds, Rect visible, Size imageSize, LayoutAlignment horizontal,
                                                            LayoutAlignment vertical, ImageRepeat repeat) {
      int tileWidth = (int)Math.Round(imageSize.Width);
      int tileHeight = (int)Math.Round(imageSize.Height);
      var tiles = new List<Pair<Rect, Rect>>();
      int left = (int)Math.Round(bounds.Left);
      int right = (int)Math.Round(bounds.Right);
      if (repeat == ImageRepeat.RepeatY) {
        Pair<int, int> column = AlignSpan(left, right, tileWidth, horizontal, out Pair<int, int> sourceColumn);
        AddVerticalTiles(bounds, visible, vertical, tileHeight, tiles, column.First, column.Second(), sourceColumn.First);
      } else {
        foreach (Pair<int, int> span in TileSpans(left, right, tileWidth, horizontal)) {
          int x, width, sourceX;
          if (span.Second() >= 0) {
            // A span that starts before the area, as with a centred tile wider than the area, is
            // drawn from left and skips left − span.First source pixels.
            if (span.First < left) {
              x = left;
              sourceX = left - span.First;
            } else {
              x = span.First;
              sourceX = 0;
            }
            width = span.Second() <= 0 ? tileWidth : span.Second();
          } else {
            // Leading partial: a span of (first, start − first) covers start to first and uses the
            // last −Second pixels of the tile.
            x = span.First + span.Second();
            width = -span.Second();
            sourceX = tileWidth + span.Second();
          }
          if (!(x > visible.Right) && !(x + width < visible.Left)) {
            if (repeat == ImageRepeat.RepeatX) {
              Pair<int, int> row = AlignSpan((int)Math.Round(bounds.Top), (int)Math.Round(bounds.Bottom), tileHeight, vertical,
                                             out Pair<int, int> sourceRow);
              tiles.Add(new Pair<Rect, Rect>(new Rect(x, row.First, width, row.Second()),
                                             new Rect(sourceX, sourceRow.First, width, sourceRow.Second())));
            } else {
              AddVerticalTiles(bounds, visible, vertical, tileHeight, tiles, x, width, sourceX);
            }
          }
        }
      }
      return tiles;
    }

    /// <summary>
    /// Vertical version of the span decoding in RepeatTiles, adding one tile per span in the given
    /// column and skipping those outside the visible range.
    /// </summary>
    private static void AddVerticalTiles(Rect bounds, Rect visible, LayoutAlignment vertical, int tileHeight,
                                         List<Pair<Rect, Rect>> tiles, int x, int width, int sourceX) {
      int top = (int)Math.Round(bounds.Top);
      foreach (Pair<int, int> span in TileSpans(top, (int)Math.Round(bounds.Bottom), tileHeight, vertical)) {
        int y, height, sourceY;
        if (span.Second() >= 0) {
          if (span.First < top) {
            y = top;
            sourceY = top - span.First;
          } else {
            y = span.First;
            sourceY = 0;
          }
          height = span.Second() <= 0 ? tileHeight : span.Second();
        } else {
          y = span.First + span.Second();
          height = -span.Second();
          sourceY = tileHeight + span.Second();
        }
        if (!(y > visible.Bottom) && !(y + height < visible.Top))
          tiles.Add(new Pair<Rect, Rect>(new Rect(x, y, width, height), new Rect(sourceX, sourceY, width, height)));
      }
    }

    /// <summary>
    /// Returns the target span and, through source, the tile window to draw. Fit uses the whole
    /// range and the whole tile. When the range is at least the tile length, the tile is placed: a
    /// 0–300 range with a 100 tile, Center, gives (100, 100). A shorter range is cropped from the
    /// tile: a 60 range, Center, gives source (20, 60). Unknown alignments give zero pairs.
    /// </summary>
    private static Pair<int, int> AlignSpan(int start, int end, int tileLength, LayoutAlignment alignment,
                                            out Pair<int, int> source) {
      if (alignment == LayoutAlignment.Fit) {
        source = new Pair<int, int>(0, tileLength);
        return new Pair<int, int>(start, end - start);
      }
      int length = end - start;
      if (length >= tileLength) {
        source = new Pair<int, int>(0, tileLength);
        switch (alignment) {
          case LayoutAlignment.Near:
            return new Pair<int, int>(start, tileLength);
          case LayoutAlignment.Center:
            int offset = (length - tileLength) / 2;
            return new Pair<int, int>(start + offset, tileLength);
          case LayoutAlignment.Far:
            return new Pair<int, int>(end - tileLength, tileLength);
          default:
            source = new Pair<int, int>(0, 0);
            return new Pair<int, int>(0, 0);
        }
      }
      switch (alignment) {
        case LayoutAlignment.Near:
          source = new Pair<int, int>(0, length);
          break;
        case LayoutAlignment.Center:
          int sourceOffset = (tileLength - length) / 2;
          source = new Pair<int, int>(sourceOffset, length);
          break;
        case LayoutAlignment.Far:
          source = new Pair<int, int>(tileLength - length, length);
          break;
        default:
          source = new Pair<int, int>(0, 0);
          break;
      }
      return new Pair<int, int>(start, end - start);
    }

    /// <summary>
    /// Splits a range into tile spans, where a second value of 0 marks a full tile, a positive
    /// value a trailing partial and a negative value a leading partial. With 0–250 and tile 100:
    /// Near gives (0,0), (100,0), (200,50); Far gives (50,-50), (50,0), (150,0); Center gives
    /// (75,-75), (75,0), (175,75). Other alignments give no spans.
    /// </summary>
    private static IEnumerable<Pair<int, int>> TileSpans(int start, int end, int tileLength, LayoutAlignment alignment) {
      int length = end - start;
      var spans = new List<Pair<int, int>>();
      switch (alignment) {
        case LayoutAlignment.Center:
        case LayoutAlignment.Near:
        case LayoutAlignment.Far:
          int first = start;
          if (alignment == LayoutAlignment.Center) {
            int centered = (length - tileLength) / 2 + start;
            if (tileLength > length)
              return new List<Pair<int, int>> { new Pair<int, int>(centered, end - centered) };
            first = centered;
            int limit = start + tileLength;
            while (first >= limit)
              first -= tileLength;
          } else if (alignment == LayoutAlignment.Far) {
            // Far starts at the remainder, so the full tiles end exactly at end. A tile longer
            // than the range starts at end and becomes a single leading partial.
            first = tileLength <= length ? start + length % tileLength : end;
          }
          if (alignment != LayoutAlignment.Near && first > start)
            spans.Add(new Pair<int, int>(first, start - first));
          int position = first;
          int last = end - tileLength;
          for (; position <= last; position += tileLength)
            spans.Add(new Pair<int, int>(position, 0));
          if (alignment != LayoutAlignment.Far && position < end)
            spans.Add(new Pair<int, int>(position, end - position));
          return spans;
      }
      return spans;
    }

    /// <summary>
    /// Returns early when the shadow is off, there is no fill, or there are no curves to clip with.
    /// Joining OutlineCurves through ref replaces the field's loops in place, and that change
    /// remains for later calls.
    /// </summary>
    public void RenderShadow(Canvas canvas, Shadow shadow) {
      if (!shadow.On || !FillSegments.Any())
        return;
      if (!OutlineCurves.Any() && !OpenCurves.Any())
        return;
      IRect clip = ShadowBounds(shadow, BorderVisibility, boxModel, Bounds, BorderWidth, out double extent);
      var paths = new List<RenderPath>();
      RenderPath.FromSegments(BorderWidth, true, FillSegments);
      if (OutlineCurves.Any()) {
        CurveUtil.JoinLoops(ref OutlineCurves);
        paths.AddRange(ClippedShadowPaths(OutlineCurves, clip, FillSegments, true));
      }
      if (OpenCurves.Any())
        paths.AddRange(ClippedShadowPaths(OpenCurves, clip, FillSegments, false));
    }

    /// <summary>
    /// Clips the loops against Bounds and the shadow clip and turns each one into a zero-width
    /// path, closed or open as requested. An empty fill gives no paths.
    /// </summary>
    private List<RenderPath> ClippedShadowPaths(List<List<Curve>> loops, IRect clip, List<RenderPath.Segment> fill, bool closeIt) {
      if (!fill.Any())
        return new List<RenderPath>();
      List<List<Curve>> clipped = CurveUtil.ClipLoops(loops, Bounds, clip);
      return clipped.Select(loop => loop.Select(segment => segment.ToPathSegment()).ToList())
                    .Select(strokeRun => RenderPath.FromSegments(0.0, closeIt, strokeRun)).ToList();
    }

    /// <summary>
    /// Works out how far the shadow clip reaches beyond the bounds. The extent is the largest of
    /// the two offsets and the blur, plus twice the spread plus 3: offsets (4,-6), blur 5 and
    /// spread 1 give 11. A centred anchor with border width 2 then leaves 11 - 2 × (2 + 1) = 5 on
    /// each axis.
    /// </summary>
    public static IRect ShadowBounds(object shadow, Position borders, BoxModel boxModel, object bounds, double borderWidth,
                                     out double extent) {
      var innerShadow = (Shadow)shadow;
      double spread = innerShadow.Spread;
      extent = MathEx.Max(new[] { MathEx.Abs(innerShadow.OffsetX), MathEx.Abs(innerShadow.OffsetY), innerShadow.BlurRadius })
               + spread * 2.0 + 3.0;
      double width = Math.Max(borderWidth, 1.0);
      if (StyleHelpers.IsCenteredStroke(boxModel)) {
        // For centred strokes only odd widths keep one unit, and the bounds grow by one unit at
        // the top left.
        width = MathEx.IsOdd(width) ? 1.0 : 0.0;
        bounds = ((IRect)bounds).Expand(Size.Unit, Position.TopLeft);
      }
      // Flips the Left, Right, Top and Bottom bits of borders. When nothing remains, the expansion
      // is anchored at the centre.
      Position anchor = borders ^ Position.Left ^ Position.Right ^ Position.Top ^ Position.Bottom;
      if (StyleHelpers.IsNone(anchor))
        anchor = Position.Center;
      double horizontal = anchor == Position.Center ? extent - (width + spread) * 2.0 : extent - width - spread * 2.0;
      double vertical = horizontal;
      // An axis with no fill bits gets no expansion, and one with only part of them gets half.
      Position horizontalFill = borders & Position.FillHorizontal;
      if (horizontalFill == 0)
        horizontal = 0.0;
      else if (horizontalFill != Position.FillHorizontal)
        horizontal = horizontal / 2.0;
      Position verticalFill = borders & Position.FillVertical;
      if (verticalFill == 0)
        vertical = 0.0;
      else if (verticalFill != Position.FillVertical)
        vertical = vertical / 2.0;
      // Expands only when both axes have fill bits or the anchor is the centre. Otherwise the
      // bounds come back unchanged.
      if ((horizontalFill != 0 && verticalFill != 0) || anchor == Position.Center)
        return ((IRect)bounds).Expand(new Size(horizontal, vertical), anchor);
      return (IRect)bounds;
    }
  }
}
