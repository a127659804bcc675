/*
 * Converts the application's geometry, color, font, text, input and clipboard types to and from
 * their SharpDX Direct2D, DirectWrite, WIC and WinForms counterparts through static extension
 * methods. Most members are one-step value mappings. The larger paths build Direct2D brushes from
 * solid, linear or radial fills, stroke styles from pens, and path geometries by feeding each path
 * segment into a GeometrySink, either directly or, when a usable transform is given, by first
 * turning arcs into Bezier curves. The scope helpers return IDisposable objects that undo a lock,
 * a BeginDraw or a saved drawing state, so callers pair them with using blocks. The keyboard
 * converters read Shift, Control and Alt from InputState when they are called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using AngleHelper = Vrxd.Qrx3;
using AxColor = XrKJ.WrKo;
using AxDataObject = b5T.p5v;
using AxDataSource = qOh.bOk;
using AxFont = NrKX.CrKf;
using AxFontStyle = Quaratia.Platform.AxFontStyle;
using AxGradientStop = jrVc.SrVL;
using AxImageFormat = Quaratia.Platform.AxImageFormat;
using AxIntPoint = Wras.kraP;
using AxIntRect = XraB.ura0;
using AxIntSize = VraU.HraJ;
using AxKeys = Quaratia.Constants.AxKeys;
using AxLinearGradient = crKZ.LinearGradient;
using AxMatrix = NU7.LU5;
using AxMouseButtons = Quaratia.Platform.AxMouseButtons;
using AxMouseEvent = K7T.C7v;
using AxPath = ShapeGeometry.ShapePath;
using AxPen = Rendering.Stroke;
using AxPoint = irxv.srxh;
using AxRadialGradient = FrK8.RadialGradient;
using AxRect = DrxM.prxs;
using AxSize = xrnm.wrnp;
using AxSolidColor = FrKM.ErKs;
using AxStringAlignment = Quaratia.Platform.AxStringAlignment;
using AxStringTrimming = Quaratia.Platform.AxStringTrimming;
using AxTextRange = CiN.Kie;
using AxWordWrapping = Quaratia.Platform.AxWordWrapping;
using BoolFormatter = hUM.aUs;
using CharArgs = qrQv.NrQh;
using DataObjectAdapter = prTU.brTJ;
using DisposableAction = Disposal.DisposableAction;
using DisposeCallback = gHU.FHJ;
using DoubleClickEventArgs = RrBC.YrBO;
using FontCatalog = B7o.O78;
using FontNameHelper = IOo.qO8;
using GdiHelper = JrZC.mrZO;
using GraphicsFactories = urTp.SrTM;
using InputState = XrBV.erBK;
using KeyArgs = RrQE.crQT;
using KeyConverter = Dix.KeyExtensions;
using KeyEvent = P7V.y7K;
using MouseButton = Quaratia.Win32Wrapper.Windows.MouseButton;
using MouseButtonArgs = jrQM.frQs;
using MouseDoubleClickArgs = LrQm.urQp;
using MouseInputKeyStateFlags = Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags;
using MouseMoveArgs = crQP.DrQ4;
using MouseWheelArgs = UrQ0.LrQQ;
using NumberHelper = global::MathUtilities.MathExtensions;
using PathArc = ShapeGeometry.ShapePath.ArcSegment;
using PathBezier = ShapeGeometry.ShapePath.BezierSegment;
using PathClose = ShapeGeometry.ShapePath.CloseSegment;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PathEllipse = ShapeGeometry.ShapePath.EllipseSegment;
using PathLine = ShapeGeometry.ShapePath.LineSegment;
using PathPolyBezier = ShapeGeometry.ShapePath.PolyBezierSegment;
using PathSegment = ShapeGeometry.ShapePath.PathSegment;
using PathTrueArc = ShapeGeometry.ShapePath.TrueArcSegment;
using PointerPacket = MrQO.frQ7;
using RawKeyArgs = QrmN.mrme;
using TextInputEvent = c7p.z7M;
using VirtualKey = Quaratia.Win32Wrapper.User32.VirtualKey;
#nullable disable

namespace DirectXInterop
{
  public static class PlatformExtensions
  {
    /// <summary>
    /// Shared, writable defaults that have no initializer here, so they hold the struct's default
    /// value until some caller assigns them.
    /// </summary>
    public static BitmapProperties1 DefaultBitmapProperties;
    public static PixelFormat DefaultPixelFormat;

    /// <summary>
    /// Each component is truncated toward zero by the cast, so 2.7 becomes 2 and -2.7 becomes -2.
    /// </summary>
    public static AxIntSize ToIntSize(this AxSize size) => new AxIntSize((int) size.Width, (int) size.Height);

    public static AxIntPoint ToIntPoint(this AxPoint point) => new AxIntPoint((int) point.X, (int) point.Y);

    public static AxRect ToAxRect(this AxIntRect axrect) => new AxRect((double) axrect.LE3u, (double) axrect.UE3l, (double) axrect.Width, (double) axrect.Height);

    /// <summary>
    /// The four edges are truncated one by one, so the result can differ in size from
    /// ToDrawingRectangle. For X 0.6 and Width 1.6, Right is 2.2, which gives the edges 0 and 2
    /// (width 2), while ToDrawingRectangle truncates the width itself to 1.
    /// </summary>
    public static AxIntRect ToIntRect(this AxRect rect) => new AxIntRect((int) rect.Left, (int) rect.Top, (int) rect.Right, (int) rect.Bottom);

    public static System.Drawing.Rectangle ToDrawingRectangle(this AxRect rect) => new System.Drawing.Rectangle((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);

    public static RawBool ToRawBool(this bool b) => new RawBool(b);

    public static AxSize ToAxSize(this AxIntSize size) => new AxSize(size.pEFI, size.REFE);

    public static AxSize ToAxSize(this Size2F size) => new AxSize(size.Width, size.Height);

    public static AxSize ToAxSize(this Size2 size) => new AxSize(size.Width, size.Height);

    public static Size2F ToSize2F(this AxSize size) => new Size2F((float) size.Width, (float) size.Height);

    public static Size2 ToSize2(this AxSize size) => new Size2((int) size.Width, (int) size.Height);

    public static AxPoint ToAxPoint(this AxIntPoint point) => new AxPoint(point.UEiw, point.yEiM);

    public static AxPoint ToAxPoint(this Vector2 v) => new AxPoint(v.X, v.Y);

    /// <summary>
    /// Direct2D rectangles store edges rather than a size, so Right and Bottom are passed instead
    /// of Width and Height.
    /// </summary>
    public static RawRectangleF ToRawRectangleF(this AxRect rect) => new RawRectangleF((float) rect.X, (float) rect.Y, (float) rect.Right, (float) rect.Bottom);

    public static RawPoint ToRawPoint(this AxPoint point) => new RawPoint((int) point.X, (int) point.Y);

    /// <summary>
    /// The edges are truncated to integers, in the same edge form as ToRawRectangleF.
    /// </summary>
    public static RawRectangle ToRawRectangle(this AxRect rect) => new RawRectangle((int) rect.X, (int) rect.Y, (int) rect.Right, (int) rect.Bottom);

    public static RawBox ToRawBox(this AxRect rect) => new RawBox((int) rect.X, (int) rect.Y, (int) rect.Right, (int) rect.Bottom);

    /// <summary>
    /// This is the inverse of ToRawRectangleF: the width and height are recovered by subtracting
    /// the edges.
    /// </summary>
    public static AxRect ToAxRect(this RawRectangleF rect) => new AxRect((double) rect.Left, (double) rect.Top, (double) (rect.Right - rect.Left), (double) (rect.Bottom - rect.Top));

    public static AxRect ToAxRect(this SharpDX.DirectWrite.HitTestMetrics m) => new AxRect((double) m.Left, (double) m.Top, (double) m.Width, (double) m.Height);

    /// <summary>
    /// The tuple from gnQq is reordered so that its first item becomes the last RawColor4 argument,
    /// the alpha, and items two to four fill red, green and blue.
    /// </summary>
    public static RawColor4 ToRawColor4(this AxColor color)
    {
      (float, float, float, float) components = color.gnQq();
      return new RawColor4(components.Item2, components.Item3, components.Item4, components.Item1);
    }

    public static IntPtr ToColorRef(this AxColor color) => GdiHelper.HERn((uint) color.VnQg());

    public static Brush CreateSolidBrush(this AxColor color, object renderTarget) => new SolidColorBrush((RenderTarget) renderTarget, color.ToRawColor4());

    /// <summary>
    /// Builds a Direct2D brush for a fill object and, only for radial gradients, returns through
    /// brushTransform the matrix that the caller must apply when painting. For every other fill,
    /// brushTransform stays null and the work is passed on to CreateNonRadialBrush.
    /// </summary>
    public static Brush CreateBrush(this object ax, object renderTarget, out AxMatrix? brushTransform)
    {
      // brushTransform is cleared first so that it is null on the non-radial path.
      brushTransform = new AxMatrix?();
      AxRadialGradient axRadialGradient = ax as AxRadialGradient;
      if (axRadialGradient == null)
        return ax.CreateNonRadialBrush(renderTarget);
      AxPoint center = axRadialGradient.Center();
      // Both handle positions are made relative to the center before the principal axes are
      // derived from them.
      AxPoint firstAxis = axRadialGradient.fnUP() - center;
      AxPoint secondAxis = axRadialGradient.GetThirdHandle() - center;
      AxRadialGradient.GetPrincipalAxes(firstAxis, secondAxis, out AxPoint majorAxis, out AxPoint minorAxis);
      float radiusX = (float) majorAxis.VcjF();
      float radiusY = (float) minorAxis.VcjF();
      // The major axis divided by radiusX supplies the cosine and sine entries of the rotation
      // matrix filled in below.
      double cos = majorAxis.X / radiusX;
      double sin = majorAxis.Y / radiusX;
      AxMatrix rotation = new AxMatrix();
      rotation.L2Ij(cos);
      rotation.e2Iq(-sin);
      rotation.U2IO(sin);
      rotation.W2Ic(cos);
      // The gradient itself is centered at the origin, and this translation-times-rotation matrix
      // places and orients it. That is why Center and GradientOriginOffset below are both zero.
      brushTransform = new AxMatrix?(AxMatrix.b2c0(center.X, center.Y) * rotation);
      RadialGradientBrushProperties gradientProp = new RadialGradientBrushProperties()
      {
        Center = CreateVector(0.0, 0.0),
        GradientOriginOffset = CreateVector(0.0, 0.0),
        RadiusX = radiusX,
        RadiusY = radiusY
      };
      // The using block releases the local stop-collection wrapper once the brush has been created
      // from it.
      using (GradientStopCollection stops = CreateGradientStops(renderTarget, axRadialGradient.OnUa()))
      {
        BrushProperties brushProperties = new BrushProperties()
        {
          Transform = (RawMatrix3x2) Matrix3x2.Rotation((float) NumberHelper.ToRadians(axRadialGradient.mnUW().Rotation), (Vector2) axRadialGradient.mnUW().Center.ToRawVector2()),
          Opacity = 1f
        };
        return new RadialGradientBrush((RenderTarget) renderTarget, gradientProp, brushProperties, stops);
      }
    }

    /// <summary>
    /// Handles solid colors and linear gradients and throws ArgumentException, naming the runtime
    /// type, for any other fill object. A radial gradient that reaches this method directly also
    /// throws.
    /// </summary>
    public static Brush CreateNonRadialBrush(this object ax, object renderTarget)
    {
      AxSolidColor axSolidColorBrush = ax as AxSolidColor;
      if (axSolidColorBrush != null)
        return new SolidColorBrush((RenderTarget) renderTarget, axSolidColorBrush.Color.ToRawColor4());
      AxLinearGradient axLinearGradient = ax as AxLinearGradient;
      if (axLinearGradient != null)
      {
        LinearGradientBrushProperties gradientProp = new LinearGradientBrushProperties()
        {
          StartPoint = axLinearGradient.Center().ToRawVector2(),
          EndPoint = axLinearGradient.fnUP().ToRawVector2()
        };
        using (GradientStopCollection br = CreateGradientStops(renderTarget, axLinearGradient.OnUa()))
          return new LinearGradientBrush((RenderTarget) renderTarget, gradientProp, br);
      }
      throw new ArgumentException("AxColor type " + ax.GetType().Name);
    }

    private static GradientStopCollection CreateGradientStops(
      object renderTarget, IEnumerable<AxGradientStop> gradStops)
    {
      // Each stop's color goes through ToRawColor4, and its position comes from gnNW, narrowed to
      // float.
      GradientStop[] gradientStopArray = gradStops.Select(stop => new GradientStop()
      {
        Color = stop.Color.ToRawColor4(),
        Position = (float) stop.gnNW()
      }).ToArray();
      return new GradientStopCollection((RenderTarget) renderTarget, gradientStopArray);
    }

    public static RawVector2 ToRawVector2(this AxPoint p) => new RawVector2((float) p.X, (float) p.Y);

    public static RawVector2 ToRawVector2(this AxPoint p, AxMatrix unrotateMatrix)
    {
      AxPoint quaratiaPoint = unrotateMatrix * p;
      return new RawVector2((float) quaratiaPoint.X, (float) quaratiaPoint.Y);
    }

    /// <summary>
    /// Narrows both doubles to float, which is the precision Direct2D works in.
    /// </summary>
    public static RawVector2 CreateVector(double x, double y) => new RawVector2((float) x, (float) y);

    /// <summary>
    /// Only the off-diagonal terms M12 and M21 are checked, each with a 1e-5 tolerance, so pure
    /// scaling, mirroring and translation count as having no rotation or skew.
    /// </summary>
    public static bool HasRotationOrSkew(this Matrix3x2 matrix) => !NumberHelper.IsClose(matrix.M12, 0.0f, 1E-05f) || !NumberHelper.IsClose(matrix.M21, 0.0f, 1E-05f);

    /// <summary>
    /// Uses the row-vector convention of Matrix3x2: x' = x*M11 + y*M21 + M31 and y' = x*M12 + y*M22
    /// + M32.
    /// </summary>
    public static Vector2 TransformBy(this Vector2 v, Matrix3x2 mat) => new Vector2(v.X * mat.M11 + v.Y * mat.M21 + mat.M31, v.X * mat.M12 + v.Y * mat.M22 + mat.M32);

    /// <summary>
    /// Returns the axis-aligned box that encloses the transformed rectangle.
    /// </summary>
    public static AxRect TransformBounds(this Matrix3x2 matrix, AxRect rect)
    {
      Matrix3x2 mat = matrix;
      // Without rotation or skew, two opposite corners are enough. Min and Abs handle mirroring:
      // with M11 = -1, the rectangle (0,0,10,5) maps its corners to (0,0) and (-10,5), which gives
      // left -10 and width 10.
      if (!mat.HasRotationOrSkew())
      {
        Vector2 vector2_1 = new Vector2((float) rect.X, (float) rect.Y).TransformBy(mat);
        Vector2 vector2_2 = new Vector2((float) rect.Right, (float) rect.Bottom).TransformBy(mat);
        return new AxRect((double) Math.Min(vector2_1.X, vector2_2.X), (double) Math.Min(vector2_1.Y, vector2_2.Y), (double) Math.Abs(vector2_2.X - vector2_1.X), (double) Math.Abs(vector2_2.Y - vector2_1.Y));
      }
      // With rotation or skew, all four corners are transformed and their extremes are taken,
      // because the mapped rectangle is no longer axis-aligned.
      List<Vector2> list = new AxPoint[4]
      {
        rect.OFWM(),
        rect.lFWF(),
        rect.GFWh(),
        rect.YFWe()
      }.Select(point => new Vector2((float) point.X, (float) point.Y).TransformBy(mat)).ToList();
      float min1 = list.Min(point => point.X);
      float max1 = list.Max(point => point.X);
      float min2 = list.Min(point => point.Y);
      float max2 = list.Max(point => point.Y);
      float left = min1;
      float top = min2;
      float width = max1 - left;
      float height = max2 - top;
      return new AxRect((double) left, (double) top, (double) width, (double) height);
    }

    public static AxPoint Transform(this Matrix3x2 mat, AxPoint srcPoint) => new Vector2((float) srcPoint.X, (float) srcPoint.Y).TransformBy(mat).ToAxPoint();

    /// <summary>
    /// The ellipse is centered in the rectangle, with radii equal to half its width and half its
    /// height.
    /// </summary>
    public static Ellipse ToEllipse(this AxRect viewport) => new Ellipse(viewport.Center.ToRawVector2(), (float) viewport.Width * 0.5f, (float) viewport.Height * 0.5f);

    public static Matrix3x2 ToMatrix3x2(this AxMatrix axMatrix) => new Matrix3x2((float) axMatrix.n2Ir(), (float) axMatrix.d2IG(), (float) axMatrix.d2Ig(), (float) axMatrix.M2In(), (float) axMatrix.a2IE(), (float) axMatrix.F2Iu());

    /// <summary>
    /// The six entries are printed in the order M11, M12, M31, M21, M22, M32.
    /// </summary>
    public static string Print(this RawMatrix3x2 m) => string.Format("{0}, {1}, {2}, {3}, {4}, {5}", m.M11, m.M12, m.M31, m.M21, m.M22, m.M32);

    public static CombineMode ToD2DCombineMode(this Quaratia.Platform.Drawing.CombineMode axCombineMode)
    {
      // Replace and Union both map to Direct2D Union. Any other value throws.
      switch (axCombineMode)
      {
        case Quaratia.Platform.Drawing.CombineMode.Replace:
          return CombineMode.Union;
        case Quaratia.Platform.Drawing.CombineMode.Intersect:
          return CombineMode.Intersect;
        case Quaratia.Platform.Drawing.CombineMode.Union:
          return CombineMode.Union;
        default:
          throw new ArgumentException("Unknown Quaratia.Platform.Drawing.CombineMode", nameof (axCombineMode));
      }
    }

    /// <summary>
    /// Builds a Direct2D stroke style from the pen, using flat caps everywhere and the pen's miter
    /// limit and dash offset.
    /// </summary>
    internal static StrokeStyle CreateStrokeStyle(this object axPen)
    {
      AxPen pen = (AxPen) axPen;
      // The dash lengths are always converted, but they are only passed to Direct2D when the pen
      // is not solid.
      float[] dashes = pen.qnH3().Select(length => (float) length).ToArray();
      bool solid = pen.UnHe() == Quaratia.Platform.AxDashStyle.Solid;
      // A NaN miter limit overrides the pen's join and forces MiterOrBevel. Otherwise jnH5 is
      // mapped through ToD2DLineJoin.
      LineJoin lineJoin = NumberHelper.IsNaN(pen.MiterLimit) ? LineJoin.MiterOrBevel : ToD2DLineJoin(pen.jnH5());
      StrokeStyleProperties properties = new StrokeStyleProperties()
      {
        StartCap = CapStyle.Flat,
        EndCap = CapStyle.Flat,
        DashCap = CapStyle.Flat,
        LineJoin = lineJoin,
        MiterLimit = (float) pen.MiterLimit,
        DashStyle = solid ? DashStyle.Solid : DashStyle.Custom,
        DashOffset = (float) pen.DashOffset
      };
      // Solid pens use the constructor without a dash array, matching DashStyle.Solid. Custom dash
      // styles need the array.
      if (solid)
        return new StrokeStyle(GraphicsFactories.tIIO().vIIS(), properties);
      return new StrokeStyle(GraphicsFactories.tIIO().vIIS(), properties, dashes);
    }

    internal static LineJoin ToD2DLineJoin(Quaratia.Platform.Drawing.LineJoin lineJoin)
    {
      // MiterClipped has no direct Direct2D counterpart here and becomes plain Miter. Any value
      // not listed becomes MiterOrBevel instead of throwing.
      switch (lineJoin)
      {
        case Quaratia.Platform.Drawing.LineJoin.Miter:
          return LineJoin.Miter;
        case Quaratia.Platform.Drawing.LineJoin.Bevel:
          return LineJoin.Bevel;
        case Quaratia.Platform.Drawing.LineJoin.Round:
          return LineJoin.Round;
        case Quaratia.Platform.Drawing.LineJoin.MiterClipped:
          return LineJoin.Miter;
        default:
          return LineJoin.MiterOrBevel;
      }
    }

    /// <summary>
    /// Writes every path and then every rectangle into the Direct2D path geometry through one
    /// GeometrySink. A Direct2D path geometry can be opened only once, so this can run only once
    /// per geometry, and the sink is closed and disposed at the end.
    /// </summary>
    public static void AddPaths(
      this object pathGeometry,
      IEnumerable<AxPath> paths,
      IEnumerable<AxRect> rectangles = null,
      bool filled = true,
      AxMatrix? transform = null,
      FillMode fillMode = FillMode.Winding)
    {
      FigureBegin figureBegin = filled ? FigureBegin.Filled : FigureBegin.Hollow;
      // The transform is used only when one is given and both G2cb and W2cB are false on it.
      // Otherwise segments are added without any transform.
      bool useTransform = transform.HasValue;
      AxMatrix matrix = AxMatrix.s2Ii();
      if (useTransform)
      {
        matrix = transform.Value;
        useTransform &= !matrix.G2cb() && !matrix.W2cB();
      }
      GeometrySink sink = ((PathGeometry) pathGeometry).Open();
      // Direct2D expects the fill mode to be set before the first figure begins, so this comes
      // right after Open.
      sink.SetFillMode(fillMode);
      if (paths != null)
      {
        foreach (AxPath path in paths)
        {
          // Paths with no segments, or whose first segment is a Close, are skipped and produce no
          // figure.
          if (!path.TnaU().Any())
            continue;
          PathSegment first = path.TnaU().First();
          if (first.PathType == PathDataType.Close)
            continue;
          bool closed = false;
          if (useTransform)
          {
            // The figure starts at the first segment's start point. The loop then adds every
            // segment, the first included, so each segment only has to add the part after the
            // current point.
            sink.BeginFigure((matrix * first.GetStartPoint()).ToRawVector2(), figureBegin);
            foreach (PathSegment segment in path.TnaU())
              AddTransformedSegment(segment, sink, ref closed, matrix);
          }
          else
          {
            sink.BeginFigure(first.GetStartPoint().ToRawVector2(), figureBegin);
            foreach (PathSegment segment in path.TnaU())
              AddSegment(segment, sink, ref closed);
          }
          // A figure that met no Close segment is ended as open, so that each BeginFigure is
          // matched by exactly one EndFigure when the path holds at most one Close.
          if (!closed)
            sink.EndFigure(FigureEnd.Open);
        }
      }
      if (rectangles != null)
      {
        foreach (AxRect rectangle in rectangles)
        {
          // Each rectangle becomes a closed four-sided figure that starts and ends at its
          // Location. Rectangles are never transformed, even when a transform is given.
          sink.BeginFigure(rectangle.Location.ToRawVector2(), figureBegin);
          RawVector2[] points = new RawVector2[]
          {
            rectangle.lFWF().ToRawVector2(),
            rectangle.YFWe().ToRawVector2(),
            rectangle.GFWh().ToRawVector2(),
            rectangle.Location.ToRawVector2()
          };
          sink.AddLines(points);
          sink.EndFigure(FigureEnd.Closed);
        }
      }
      sink.Close();
      sink.Dispose();
    }

    /// <summary>
    /// Type tests run in a fixed order. A segment of an unlisted type adds nothing, and a Close
    /// ends the figure and sets closed so that AddPaths does not end it a second time.
    /// </summary>
    private static void AddSegment(object segment, GeometrySink sink, ref bool closed)
    {
      if (segment is PathArc arc)
      {
        AddArc(arc, sink);
        return;
      }
      if (segment is PathEllipse ellipse)
      {
        AddEllipse(ellipse, sink);
        return;
      }
      if (segment is PathTrueArc trueArc)
      {
        AddTrueArc(trueArc, sink);
        return;
      }
      if (segment is PathLine line)
      {
        AddLine(line, sink);
        return;
      }
      if (segment is PathBezier bezier)
      {
        AddBezier(bezier, sink);
        return;
      }
      if (segment is PathPolyBezier polyBezier)
      {
        AddPolyBezier(polyBezier, sink);
        return;
      }
      if (!(segment is PathClose))
        return;
      sink.EndFigure(FigureEnd.Closed);
      closed = true;
    }

    private static void AddTransformedSegment(object segment, GeometrySink sink, ref bool closed, AxMatrix transform)
    {
      // Dispatch here uses PathType instead of type tests. Ellipse segments have no case, so they
      // reach the default and throw.
      switch (((PathSegment) segment).PathType)
      {
        case PathDataType.Arc:
          AddTransformedArc(segment as PathArc, sink, transform);
          break;
        case PathDataType.Close:
          sink.EndFigure(FigureEnd.Closed);
          closed = true;
          break;
        case PathDataType.Line:
          AddTransformedLine(segment as PathLine, sink, transform);
          break;
        case PathDataType.Bezier:
          AddTransformedBezier(segment as PathBezier, sink, transform);
          break;
        case PathDataType.TrueArc:
          AddTransformedTrueArc(segment as PathTrueArc, sink, transform);
          break;
        case PathDataType.PolyBezier:
          AddTransformedPolyBezier(segment as PathPolyBezier, sink, transform);
          break;
        default:
          throw new ArgumentException("Unsupported path segment type", nameof (segment));
      }
    }

    /// <summary>
    /// The arc's radii are half the absolute width and height. The sign of jI7H picks the
    /// direction, and a magnitude above 180 picks the large arc: -270 gives a counter-clockwise
    /// large arc, and 90 gives a clockwise small arc.
    /// </summary>
    private static void AddArc(object arcSegment, GeometrySink sink)
    {
      PathArc arc = (PathArc) arcSegment;
      sink.AddArc(new ArcSegment()
      {
        Point = arc.GetEndPoint().ToRawVector2(),
        Size = new Size2F((float) Math.Abs(arc.Width) / 2f, (float) Math.Abs(arc.Height) / 2f),
        RotationAngle = 0.0f,
        SweepDirection = arc.jI7H() > 0.0 ? SweepDirection.Clockwise : SweepDirection.CounterClockwise,
        ArcSize = Math.Abs(arc.jI7H()) > 180.0 ? ArcSize.Large : ArcSize.Small
      });
    }

    /// <summary>
    /// The arc is rebuilt as Bezier control points centered on the middle of its bounding box, with
    /// the direction flag set when jI7H is negative, so that the transform can be applied point by
    /// point.
    /// </summary>
    private static void AddTransformedArc(object arcSegment, GeometrySink sink, AxMatrix transform)
    {
      PathArc arc = (PathArc) arcSegment;
      PathBezier bezier = new PathBezier();
      bezier.ControlPoints = AxPath.ArcToBezier(((PathSegment) arcSegment).GetStartPoint(), arc.GetEndPoint(), arc.X + arc.Width * 0.5, arc.Y + arc.Height * 0.5, arc.jI7H() < 0.0);
      AddTransformedBezier(bezier, sink, transform);
    }

    /// <summary>
    /// The arc is added with its end point set to the segment's own start point, with Large size
    /// and a clockwise sweep.
    /// </summary>
    private static void AddEllipse(object ellipseSegment, GeometrySink sink)
    {
      PathEllipse ellipse = (PathEllipse) ellipseSegment;
      sink.AddArc(new ArcSegment()
      {
        Point = ((PathSegment) ellipseSegment).GetStartPoint().ToRawVector2(),
        Size = new Size2F((float) ellipse.Width / 2f, (float) ellipse.Height / 2f),
        RotationAngle = 0.0f,
        SweepDirection = SweepDirection.Clockwise,
        ArcSize = ArcSize.Large
      });
    }

    /// <summary>
    /// Converts a start and end angle arc into Direct2D's endpoint form, where the large or small
    /// choice must be derived from the sweep.
    /// </summary>
    private static void AddTrueArc(object trueArcSegment, GeometrySink sink)
    {
      PathTrueArc arc = (PathTrueArc) trueArcSegment;
      double startAngle = AngleHelper.CcOM(arc.eIGn());
      // After CcOM, the angles are compared against π, so the sweep is in radians.
      double sweep = AngleHelper.CcOM(arc.WIGE()) - startAngle;
      // The sweep is wrapped so that its sign agrees with LIGg. If CcOM yields 6.0 and 0.5 with
      // LIGg false, the sweep -5.5 becomes about 0.78, so the arc is Small and clockwise.
      if (sweep < 0.0 && !arc.LIGg())
        sweep += 2.0 * Math.PI;
      if (sweep > 0.0 && arc.LIGg())
        sweep -= 2.0 * Math.PI;
      sink.AddArc(new ArcSegment()
      {
        Point = new RawVector2((float) arc.PIGr(), (float) arc.IIG7()),
        Size = new Size2F((float) arc.Width / 2f, (float) arc.Height / 2f),
        RotationAngle = (float) arc.Rotation,
        SweepDirection = arc.LIGg() ? SweepDirection.CounterClockwise : SweepDirection.Clockwise,
        ArcSize = Math.Abs(sweep) > Math.PI ? ArcSize.Large : ArcSize.Small
      });
    }

    /// <summary>
    /// As with plain arcs, the arc is turned into Bezier control points through ArcToBezier so that
    /// the transform can be applied to each point.
    /// </summary>
    private static void AddTransformedTrueArc(object trueArcSegment, GeometrySink sink, AxMatrix transform)
    {
      PathTrueArc arc = (PathTrueArc) trueArcSegment;
      AxPoint start = new AxPoint(arc.vI7C(), arc.XI7t());
      AxPoint end = new AxPoint(arc.PIGr(), arc.IIG7());
      PathBezier bezier = new PathBezier();
      bezier.ControlPoints = AxPath.ArcToBezier(start, end, arc.zIGu(), arc.bIGi(), arc.LIGg());
      AddTransformedBezier(bezier, sink, transform);
    }

    private static void AddLine(object lineSegment, GeometrySink sink) => sink.AddLine(((PathLine) lineSegment).End.ToRawVector2());

    /// <summary>
    /// Only the end point is transformed, because the start point is already the sink's current
    /// point.
    /// </summary>
    private static void AddTransformedLine(object lineSegment, GeometrySink sink, AxMatrix transform) => sink.AddLine(((PathLine) lineSegment).End.ToRawVector2(transform));

    private static void AddBezier(object bezierSegment, GeometrySink sink)
    {
      PathBezier bezier = (PathBezier) bezierSegment;
      // ControlPoints[0] is skipped because the sink's current point already serves as the curve's
      // start. Indexes 1 to 3 are the two control points and the end point.
      sink.AddBezier(new BezierSegment()
      {
        Point1 = bezier.ControlPoints[1].ToRawVector2(),
        Point2 = bezier.ControlPoints[2].ToRawVector2(),
        Point3 = bezier.ControlPoints[3].ToRawVector2()
      });
    }

    private static void AddTransformedBezier(object bezierSegment, GeometrySink sink, AxMatrix transform)
    {
      PathBezier bezier = (PathBezier) bezierSegment;
      sink.AddBezier(new BezierSegment()
      {
        Point1 = bezier.ControlPoints[1].ToRawVector2(transform),
        Point2 = bezier.ControlPoints[2].ToRawVector2(transform),
        Point3 = bezier.ControlPoints[3].ToRawVector2(transform)
      });
    }

    private static void AddPolyBezier(object polyBezierSegment, GeometrySink sink)
    {
      PathPolyBezier polyBezier = (PathPolyBezier) polyBezierSegment;
      // Integer division drops any leftover points, so 7 control points give 2 curves and the
      // seventh point is ignored. Unlike AddBezier, indexing starts at 0, because every group of
      // three points continues from the previous end.
      int count = polyBezier.ControlPoints.Length / 3;
      BezierSegment[] beziers = new BezierSegment[count];
      for (int index = 0; index < count; ++index)
      {
        int pointIndex = index * 3;
        beziers[index] = new BezierSegment()
        {
          Point1 = polyBezier.ControlPoints[pointIndex].ToRawVector2(),
          Point2 = polyBezier.ControlPoints[pointIndex + 1].ToRawVector2(),
          Point3 = polyBezier.ControlPoints[pointIndex + 2].ToRawVector2()
        };
      }
      sink.AddBeziers(beziers);
    }

    private static void AddTransformedPolyBezier(object polyBezierSegment, GeometrySink sink, AxMatrix transform)
    {
      PathPolyBezier polyBezier = (PathPolyBezier) polyBezierSegment;
      int count = polyBezier.ControlPoints.Length / 3;
      BezierSegment[] beziers = new BezierSegment[count];
      for (int index = 0; index < count; ++index)
      {
        int pointIndex = index * 3;
        beziers[index] = new BezierSegment()
        {
          Point1 = polyBezier.ControlPoints[pointIndex].ToRawVector2(transform),
          Point2 = polyBezier.ControlPoints[pointIndex + 1].ToRawVector2(transform),
          Point3 = polyBezier.ControlPoints[pointIndex + 2].ToRawVector2(transform)
        };
      }
      sink.AddBeziers(beziers);
    }

    /// <summary>
    /// Picks the best-matching string from DirectWrite localized strings for the current UI
    /// culture. An exact locale name match is returned at once. Otherwise the highest score wins,
    /// and on a tie the earliest locale wins.
    /// </summary>
    public static string Name(this object vals)
    {
      SharpDX.DirectWrite.LocalizedStrings strings = (SharpDX.DirectWrite.LocalizedStrings) vals;
      CultureInfo uiCulture = CultureInfo.CurrentUICulture;
      int index;
      if (strings.FindLocaleName(uiCulture.Name, out index))
        return strings.GetString(index);
      // Because the starting score is -1, the first locale is taken even when it scores 0. The
      // result is an empty string only when the collection holds no entries.
      int bestScore = -1;
      string bestName = string.Empty;
      for (int i = 0; i < strings.Count; ++i)
      {
        int score = GetCultureMatchScore(new CultureInfo(strings.GetLocaleName(i)), uiCulture);
        if (score > bestScore)
        {
          bestScore = score;
          bestName = strings.GetString(i);
        }
      }
      return bestName;
    }

    /// <summary>
    /// Scores how well a locale fits the target: 2 for the same neutral language, 1 for a related
    /// regional locale, 0 otherwise. For UI culture en-US the target becomes en, so the locale en
    /// scores 2, en-GB scores 1 (en is a prefix of en-GB), and de-DE scores 0.
    /// </summary>
    private static int GetCultureMatchScore(CultureInfo locale, CultureInfo target)
    {
      try
      {
        // Specific cultures are reduced to their parent, so all regional variants are compared at
        // the language level.
        if (!target.IsNeutralCulture)
          target = target.Parent;
        string localeName = locale.Name;
        string targetName = target.Name;
        if (IsNamePrefix(localeName, targetName) || target.Equals(locale))
          return 2;
        if (IsNamePrefix(GetParentName(targetName), localeName) || target.Equals(locale.Parent))
          return 1;
      }
      catch (ArgumentException)
      {
      }
      return 0;
    }

    private static string GetParentName(string name)
    {
      // Removes the last hyphen-separated part, so zh-Hant-TW gives zh-Hant. A name with no
      // hyphen, or one that starts with a hyphen, is returned unchanged.
      int index = name.LastIndexOf('-');
      return index > 0 ? name.Substring(0, index) : name;
    }

    private static bool IsNamePrefix(string prefix, string name)
    {
      // The prefix must be strictly shorter and must be followed by a hyphen in name, so en
      // matches en-US but not eng or en itself.
      if (prefix.Length >= name.Length || name[prefix.Length] != '-')
        return false;
      return string.CompareOrdinal(prefix, 0, name, 0, prefix.Length) == 0;
    }

    public static SharpDX.DirectWrite.Font ToDirectWriteFont(this object font)
    {
      AxFont axFont = (AxFont) font;
      // Weights outside 1 to 999 throw a plain Exception whose message includes the font and three
      // of its properties, before any DirectWrite lookup is made.
      if (axFont.Weight < 1 || axFont.Weight > 999)
        throw new Exception(string.Format("Font weight is out of range: {0} ({1}, {2}, {3})", font, axFont.YnPs(), BoolFormatter.l2q8(axFont.cnPm()), BoolFormatter.l2q8(!axFont.rnPL())));
      return GraphicsFactories.JIIc().OIep(axFont.Family, axFont.Style, axFont.Weight, axFont.Stretch, axFont.FullName);
    }

    public static AxFont ToAxFont(this object font)
    {
      SharpDX.DirectWrite.Font dwFont = (SharpDX.DirectWrite.Font) font;
      SharpDX.DirectWrite.FontSimulations simulations = dwFont.Simulations;
      // The family name and face name are chosen through Name, so they follow the current UI
      // culture. The size is set to 0.
      AxFont axFont = new AxFont(Name(dwFont.FontFamily.FamilyNames), (int) dwFont.Weight, dwFont.Style.ToAxFontStyle(), (int) dwFont.Stretch, 0.0);
      axFont.FullName = Name(dwFont.FaceNames);
      // The flag passed to rnPv is true when DirectWrite simulates bold or oblique for this face.
      axFont.rnPv(simulations.Bold() || simulations.Oblique());
      axFont.PnP1(FontNameHelper.pqWO(FontCatalog.Information.cFAH(axFont)), "");
      return axFont;
    }

    public static KeyEvent ToRawKeyEvent(this object keyArgs)
    {
      // The modifier flags are taken from GetModifierKeys at call time, not from the raw key
      // arguments.
      KeyEvent keyEvent = new KeyEvent(KeyConverter.S2UE(((RawKeyArgs) keyArgs).pICU), new char?());
      AxKeys modifiers = GetModifierKeys();
      keyEvent.mqSn(KeyConverter.HasControl(modifiers));
      keyEvent.GqSE(KeyConverter.a2mH(modifiers));
      keyEvent.OqSg(KeyConverter.l2mv(modifiers));
      return keyEvent;
    }

    /// <summary>
    /// Does nothing. It lets a caller discard a value in an expression.
    /// </summary>
    public static void Ignore(this object value)
    {
    }

    public static SharpDX.DirectWrite.FontStyle ToFontStyle(this AxFontStyle fontStyle)
    {
      // Default and Normal both map to Normal, so ToAxFontStyle never returns Default and a round
      // trip turns Default into Normal.
      switch (fontStyle)
      {
        case AxFontStyle.Default:
          return SharpDX.DirectWrite.FontStyle.Normal;
        case AxFontStyle.Italic:
          return SharpDX.DirectWrite.FontStyle.Italic;
        case AxFontStyle.Normal:
          return SharpDX.DirectWrite.FontStyle.Normal;
        case AxFontStyle.Oblique:
          return SharpDX.DirectWrite.FontStyle.Oblique;
        default:
          throw new ArgumentException("Unknown Quaratia.Platform.AxFontStyle", nameof (fontStyle));
      }
    }

    public static AxFontStyle ToAxFontStyle(this SharpDX.DirectWrite.FontStyle fontStyle)
    {
      switch (fontStyle)
      {
        case SharpDX.DirectWrite.FontStyle.Normal:
          return AxFontStyle.Normal;
        case SharpDX.DirectWrite.FontStyle.Oblique:
          return AxFontStyle.Oblique;
        case SharpDX.DirectWrite.FontStyle.Italic:
          return AxFontStyle.Italic;
        default:
          throw new ArgumentException("Unknown Quaratia.Platform.AxFontStyle", nameof (fontStyle));
      }
    }

    public static SharpDX.DirectWrite.TextAlignment ToTextAlignment(this AxStringAlignment alignment)
    {
      // Default and Near both map to Leading, and the reverse mapping returns Near.
      switch (alignment)
      {
        case AxStringAlignment.Default:
          return SharpDX.DirectWrite.TextAlignment.Leading;
        case AxStringAlignment.Near:
          return SharpDX.DirectWrite.TextAlignment.Leading;
        case AxStringAlignment.Center:
          return SharpDX.DirectWrite.TextAlignment.Center;
        case AxStringAlignment.Far:
          return SharpDX.DirectWrite.TextAlignment.Trailing;
        case AxStringAlignment.Justify:
          return SharpDX.DirectWrite.TextAlignment.Justified;
        default:
          throw new ArgumentException("Unknown Quaratia.Platform.AxStringAlignment", nameof (alignment));
      }
    }

    /// <summary>
    /// A null input gives a null output. Otherwise the value goes through the non-nullable
    /// overload.
    /// </summary>
    public static SharpDX.DirectWrite.TextAlignment? ToTextAlignment(this AxStringAlignment? axAlignment) => axAlignment.HasValue ? new SharpDX.DirectWrite.TextAlignment?(axAlignment.Value.ToTextAlignment()) : new SharpDX.DirectWrite.TextAlignment?();

    public static AxStringAlignment ToAxStringAlignment(this SharpDX.DirectWrite.TextAlignment alignment)
    {
      switch (alignment)
      {
        case SharpDX.DirectWrite.TextAlignment.Leading:
          return AxStringAlignment.Near;
        case SharpDX.DirectWrite.TextAlignment.Trailing:
          return AxStringAlignment.Far;
        case SharpDX.DirectWrite.TextAlignment.Center:
          return AxStringAlignment.Center;
        case SharpDX.DirectWrite.TextAlignment.Justified:
          return AxStringAlignment.Justify;
        default:
          throw new ArgumentException("Unknown Quaratia.Platform.AxStringAlignment", nameof (alignment));
      }
    }

    public static AxStringAlignment? ToAxStringAlignment(this SharpDX.DirectWrite.TextAlignment? textAlignment) => textAlignment.HasValue ? new AxStringAlignment?(textAlignment.Value.ToAxStringAlignment()) : new AxStringAlignment?();

    public static bool UsesEllipsis(this AxStringTrimming trimming) => trimming == AxStringTrimming.EllipsisCharacter;

    /// <summary>
    /// EllipsisCharacter only selects character granularity. Whether an ellipsis is drawn is left
    /// to callers that check UsesEllipsis.
    /// </summary>
    public static SharpDX.DirectWrite.TrimmingGranularity ToTrimmingGranularity(this AxStringTrimming trimming)
    {
      switch (trimming)
      {
        case AxStringTrimming.None:
          return SharpDX.DirectWrite.TrimmingGranularity.None;
        case AxStringTrimming.Word:
          return SharpDX.DirectWrite.TrimmingGranularity.Word;
        case AxStringTrimming.EllipsisCharacter:
          return SharpDX.DirectWrite.TrimmingGranularity.Character;
        default:
          throw new ArgumentException("Unknown Quaratia.Platform.AxStringTrimming", nameof (trimming));
      }
    }

    public static SharpDX.DirectWrite.WordWrapping ToWordWrapping(this AxWordWrapping axWordWrapping)
    {
      // Values that are not listed fall back to Wrap instead of throwing, unlike the other enum
      // mappings.
      switch (axWordWrapping)
      {
        case AxWordWrapping.Wrap:
          return SharpDX.DirectWrite.WordWrapping.Wrap;
        case AxWordWrapping.NoWrap:
          return SharpDX.DirectWrite.WordWrapping.NoWrap;
        case AxWordWrapping.EmergencyBreak:
          return SharpDX.DirectWrite.WordWrapping.EmergencyBreak;
        case AxWordWrapping.WholeWord:
          return SharpDX.DirectWrite.WordWrapping.WholeWord;
        case AxWordWrapping.Character:
          return SharpDX.DirectWrite.WordWrapping.Character;
        default:
          return SharpDX.DirectWrite.WordWrapping.Wrap;
      }
    }

    /// <summary>
    /// Only the granularity is set. The delimiter fields keep their default values.
    /// </summary>
    public static SharpDX.DirectWrite.Trimming ToTrimming(this AxStringTrimming axTrimming)
    {
      SharpDX.DirectWrite.Trimming trimming = new SharpDX.DirectWrite.Trimming();
      trimming.Granularity = axTrimming.ToTrimmingGranularity();
      return trimming;
    }

    /// <summary>
    /// Tests the bit with value 1, the bold simulation flag in DirectWrite's FontSimulations.
    /// </summary>
    public static bool Bold(this SharpDX.DirectWrite.FontSimulations sims) => ((int) sims & 1) > 0;

    /// <summary>
    /// Tests the bit with value 2, the oblique simulation flag.
    /// </summary>
    public static bool Oblique(this SharpDX.DirectWrite.FontSimulations sims) => ((int) sims & 2) > 0;

    public static bool None(this SharpDX.DirectWrite.FontSimulations sims) => sims == SharpDX.DirectWrite.FontSimulations.None;

    public static Guid ToContainerFormat(this AxImageFormat imgFormat, bool requireExactMatch = true)
    {
      // Emf, Exif and Icon have no WIC container here. They throw when requireExactMatch is true
      // and return the empty Guid otherwise. Values that are not listed always throw.
      switch (imgFormat)
      {
        case AxImageFormat.Bmp:
        case AxImageFormat.MemoryBmp:
          return SharpDX.WIC.ContainerFormatGuids.Bmp;
        case AxImageFormat.Emf:
        case AxImageFormat.Exif:
        case AxImageFormat.Icon:
          if (requireExactMatch)
            throw new ArgumentOutOfRangeException(nameof (imgFormat));
          return Guid.Empty;
        case AxImageFormat.Gif:
          return SharpDX.WIC.ContainerFormatGuids.Gif;
        case AxImageFormat.Jpg:
          return SharpDX.WIC.ContainerFormatGuids.Jpeg;
        case AxImageFormat.Png:
          return SharpDX.WIC.ContainerFormatGuids.Png;
        case AxImageFormat.Tiff:
          return SharpDX.WIC.ContainerFormatGuids.Tiff;
        default:
          throw new ArgumentOutOfRangeException(nameof (imgFormat));
      }
    }

    /// <summary>
    /// Enters the factory's Direct2D multithread lock at once. Disposing the returned object leaves
    /// the lock and then releases the queried interface, in that order, so each call must be
    /// disposed exactly once.
    /// </summary>
    public static IDisposable Lock(this object factory)
    {
      Multithread multithread = ((ComObject) factory).QueryInterface<Multithread>();
      multithread.Enter();
      return new DisposableAction(new DisposeCallback(() =>
      {
        multithread.Leave();
        multithread.Dispose();
      }), null);
    }

    /// <summary>
    /// Calls BeginDraw now and EndDraw when the scope is disposed, so any failure reported by
    /// EndDraw surfaces at disposal.
    /// </summary>
    public static IDisposable BeginDrawScope(this object renderTarget)
    {
      RenderTarget target = (RenderTarget) renderTarget;
      target.BeginDraw();
      return new DisposableAction(new DisposeCallback(target.EndDraw), null);
    }

    /// <summary>
    /// Saves the target's transform and other drawing state into a new state block. Disposal
    /// restores that state and then disposes the block, so nested scopes must be disposed in
    /// reverse order.
    /// </summary>
    public static IDisposable PushDrawingState(this object renderTarget)
    {
      RenderTarget target = (RenderTarget) renderTarget;
      DrawingStateBlock block = new DrawingStateBlock(GraphicsFactories.tIIO().vIIS());
      target.SaveDrawingState(block);
      return new DisposableAction(new DisposeCallback(() =>
      {
        target.RestoreDrawingState(block);
        block.Dispose();
      }), null);
    }

    public static SharpDX.DirectWrite.TextRange ToTextRange(this AxTextRange range) => new SharpDX.DirectWrite.TextRange(range.B29v, range.l29X);

    public static AxMouseButtons ToAxMouseButtons(this MouseButton mouseButton)
    {
      switch (mouseButton)
      {
        case MouseButton.Left:
          return AxMouseButtons.Left;
        case MouseButton.Middle:
          return AxMouseButtons.Middle;
        case MouseButton.Other:
          return AxMouseButtons.None;
        case MouseButton.Right:
          return AxMouseButtons.Right;
        case MouseButton.XButton1:
          return AxMouseButtons.XButton1;
        case MouseButton.XButton2:
          return AxMouseButtons.XButton2;
        default:
          throw new ArgumentException("Unknown Quaratia.Win32Wrapper.Windows.MouseButton", nameof (mouseButton));
      }
    }

    public static AxMouseButtons ToAxMouseButtons(this MouseInputKeyStateFlags keyStateFlags)
    {
      // Only one button is reported, chosen in the fixed order Left, Right, Middle, XButton1,
      // XButton2, so Left plus Right held together gives Left.
      if (keyStateFlags.HasLeftButton())
        return AxMouseButtons.Left;
      if (keyStateFlags.HasRightButton())
        return AxMouseButtons.Right;
      if (keyStateFlags.HasMiddleButton())
        return AxMouseButtons.Middle;
      if (keyStateFlags.HasXButton1())
        return AxMouseButtons.XButton1;
      return keyStateFlags.HasXButton2() ? AxMouseButtons.XButton2 : AxMouseButtons.None;
    }

    public static bool HasLeftButton(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_LBUTTON);

    public static bool HasRightButton(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_RBUTTON);

    public static bool HasShift(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_SHIFT);

    public static bool HasControl(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_CONTROL);

    public static bool HasMiddleButton(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_MBUTTON);

    public static bool HasXButton1(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_XBUTTON1);

    public static bool HasXButton2(this MouseInputKeyStateFlags keyStateFlags) => keyStateFlags.HasFlag(MouseInputKeyStateFlags.MK_XBUTTON2);

    /// <summary>
    /// The position is offset by the viewport and then divided by zoom: point (100,50), viewport
    /// (20,10) and zoom 2 give (60,30). The click count is fixed at 2.
    /// </summary>
    public static AxMouseEvent ToMouseEvent(this MouseDoubleClickArgs msEventArgs, float zoom = 1f, AxPoint viewportLocation = default (AxPoint)) => new AxMouseEvent(msEventArgs.gEjY().ToAxMouseButtons(), 2L, (msEventArgs.Point.ToAxPoint() + viewportLocation) / (double) zoom, 0.0, 0.0, (double) InputState.uEcW(), 0.0, false);

    public static AxMouseEvent ToMouseEvent(this MouseButtonArgs msEventArgs, float zoom = 1f, AxPoint viewportLocation = default (AxPoint)) => new AxMouseEvent(msEventArgs.NErV().ToAxMouseButtons(), 1L, (msEventArgs.Point.ToAxPoint() + viewportLocation) / (double) zoom, 0.0, 0.0, (double) InputState.uEcW(), 0.0, false);

    /// <summary>
    /// The click count is 1 when oEro is true and 0 otherwise.
    /// </summary>
    public static AxMouseEvent ToMouseEvent(this MouseMoveArgs msEventArgs, float zoom = 1f, AxPoint viewportLocation = default (AxPoint))
    {
      AxMouseButtons btn = msEventArgs.VErQ().ToAxMouseButtons();
      return new AxMouseEvent(btn, (long) (!msEventArgs.oEro() ? 0 : 1), (msEventArgs.Point.ToAxPoint() + viewportLocation) / (double) zoom, 0.0, 0.0, (double) InputState.uEcW(), 0.0, false);
    }

    /// <summary>
    /// Only one axis carries a value, chosen by dEjs. Vertical deltas are negated and scaled, and
    /// horizontal deltas are scaled and truncated: wEjk 120 at zoom 1.5 gives -180 vertically or
    /// 180 horizontally. The position is used as given, with no zoom division.
    /// </summary>
    public static AxMouseEvent ToMouseEvent(this MouseWheelArgs msEventArgs, AxPoint mousePosition, float zoom = 1f)
    {
      float wheelDelta;
      int horizontalWheelDelta;
      if (msEventArgs.dEjs())
      {
        wheelDelta = 0.0f;
        horizontalWheelDelta = (int) (msEventArgs.wEjk() * zoom);
      }
      else
      {
        wheelDelta = -msEventArgs.wEjk() * zoom;
        horizontalWheelDelta = 0;
      }
      return new AxMouseEvent(AxMouseButtons.None, 0L, mousePosition, (double) wheelDelta, (double) horizontalWheelDelta, (double) InputState.uEcW(), 0.0, false);
    }

    public static AxMouseEvent ToMouseEvent(this DoubleClickEventArgs args, AxPoint mousePosition, double timestamp, bool isRetarget = false) => new AxMouseEvent(AxMouseButtons.None, 0L, mousePosition, 0.0, 0.0, (double) InputState.uEcW(), timestamp, isRetarget);

    /// <summary>
    /// Shift, Control and Alt (the MENU key) are read from InputState at call time, not from the
    /// event.
    /// </summary>
    private static void ApplyModifierKeys(KeyEvent keyEvent)
    {
      keyEvent.GqSE(InputState.fEny(VirtualKey.SHIFT).DEqh());
      keyEvent.mqSn(InputState.fEny(VirtualKey.CONTROL).DEqh());
      keyEvent.OqSg(InputState.fEny(VirtualKey.MENU).DEqh());
    }

    public static AxKeys GetModifierKeys()
    {
      AxKeys axKeys = AxKeys.None;
      if (InputState.fEny(VirtualKey.SHIFT).DEqh())
        axKeys |= AxKeys.Shift;
      if (InputState.fEny(VirtualKey.CONTROL).DEqh())
        axKeys |= AxKeys.Control;
      if (InputState.fEny(VirtualKey.MENU).DEqh())
        axKeys |= AxKeys.Alt;
      return axKeys;
    }

    public static KeyEvent ToKeyEvent(this KeyArgs keyEvent, bool up)
    {
      // On key up, RErA is used when it has a value. Otherwise the event's Key is converted.
      int keyCode = up && keyEvent.RErA.HasValue ? (int) keyEvent.RErA.Value : (int) keyEvent.Key;
      KeyEvent result = new KeyEvent(KeyConverter.S2UE(keyCode), new char?());
      ApplyModifierKeys(result);
      return result;
    }

    public static KeyEvent ToCharKeyEvent(this CharArgs axKeyEvent)
    {
      // The character's code becomes the key value, and the character itself is kept as the
      // event's char.
      KeyEvent keyEvent = new KeyEvent((AxKeys) axKeyEvent.Key, new char?(axKeyEvent.Key));
      ApplyModifierKeys(keyEvent);
      return keyEvent;
    }

    /// <summary>
    /// Returns null whenever Control or Alt is held, so those combinations are not treated as text
    /// input.
    /// </summary>
    public static TextInputEvent ToTextInput(this CharArgs args)
    {
      bool control = InputState.fEny(VirtualKey.CONTROL).DEqh();
      bool alt = InputState.fEny(VirtualKey.MENU).DEqh();
      // ConvertFromUtf32 throws ArgumentOutOfRangeException for surrogate or out-of-range code
      // points, and it runs before the modifier check.
      string keyData = char.ConvertFromUtf32(args.gIzz());
      if (control | alt)
        return null;
      return new TextInputEvent(keyData);
    }

    public static AxDataObject FromWinFormsDataObject(this object dataObject) => new AxDataObject((AxDataSource) new DataObjectAdapter((System.Windows.Forms.IDataObject) dataObject));

    /// <summary>
    /// The COM object must also implement the WinForms IDataObject interface, because it is cast to
    /// it before being wrapped. Otherwise the cast throws InvalidCastException.
    /// </summary>
    public static AxDataObject FromComDataObject(this object comDataObject) => new AxDataObject((AxDataSource) new DataObjectAdapter((System.Windows.Forms.IDataObject) comDataObject));

    /// <summary>
    /// Any object is first wrapped in a new WinForms DataObject, then adapted the same way as the
    /// other two factories.
    /// </summary>
    public static AxDataObject FromData(this object obj) => new AxDataObject((AxDataSource) new DataObjectAdapter(new System.Windows.Forms.DataObject(obj)));

    public static System.Runtime.InteropServices.ComTypes.IDataObject ToComDataObject(this object dataObj) => (System.Runtime.InteropServices.ComTypes.IDataObject) ((AxDataObject) dataObj).vqlO().NativeObject;

    /// <summary>
    /// Divides GEOI by 96, so a value of 144 gives 1.5.
    /// </summary>
    public static float Scale(this PointerPacket packet) => packet.GEOI() / 96f;

    /// <summary>
    /// BS_HOLLOW and BS_NULL share the value 1, so the two names cannot be told apart at run time.
    /// </summary>
    public enum BrushStyle : uint
    {
      BS_SOLID = 0,
      BS_HOLLOW = 1,
      BS_NULL = 1,
      BS_HATCHED = 2,
      BS_PATTERN = 3,
      BS_INDEXED = 4,
      BS_DIBPATTERN = 5,
      BS_DIBPATTERNPT = 6,
      BS_PATTERN8X8 = 7,
      BS_DIBPATTERN8X8 = 8,
      BS_MONOPATTERN = 9,
    }

    public enum HatchStyle
    {
      HS_HORIZONTAL = 0,
      HS_VERTICAL = 1,
      HS_FDIAGONAL = 2,
      HS_BDIAGONAL = 3,
      HS_CROSS = 4,
      HS_DIAGCROSS = 5,
    }

    /// <summary>
    /// Fields are in the same order as the Win32 LOGBRUSH structure: style, color, then hatch.
    /// </summary>
    private struct LogBrush
    {
      public PlatformExtensions.BrushStyle Style;
      public uint Color;
      public PlatformExtensions.HatchStyle Hatch;
    }
  }
}
