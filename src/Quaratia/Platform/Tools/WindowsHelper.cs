/*
 * Converts the app's geometry, brush, pen, font, text, input and clipboard types to and from their
 * Direct2D, DirectWrite, WIC and Win32 counterparts, mostly as one-line extension methods. The
 * main flow is path building: FillGeometry opens a PathGeometry sink and starts one figure per
 * usable path. It passes each segment through AddSegment to the matching Add* helper, choosing the
 * matrix-aware overloads when a transform applies, and then closes the sink. Lock, BeginDraw and
 * BeginDrawState pair an entry step with a delegate that undoes it, so the returned object should
 * be disposed once, after the guarded work. The keyboard and pointer converters read modifier-key
 * state through hLHR.dLHC.OLjw at the moment they are called.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.WIC;

using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System;

namespace Quaratia.Platform.Tools
{
    public static class WindowsHelper
    {


        /// <summary>
        /// Brush-style codes with the numeric values of the Win32 LOGBRUSH lbStyle constants.
        /// BS_NULL and BS_HOLLOW are aliases that share the value 1.
        /// </summary>
        public enum BrushStyle : uint
        {
            BS_SOLID = 0,
            BS_NULL = 1,
            BS_HOLLOW = 1,
            BS_HATCHED = 2,
            BS_PATTERN = 3,
            BS_INDEXED = 4,
            BS_DIBPATTERN = 5,
            BS_DIBPATTERNPT = 6,
            BS_PATTERN8X8 = 7,
            BS_DIBPATTERN8X8 = 8,
            BS_MONOPATTERN = 9,
        }

        /// <summary>
        /// Hatch codes in Win32 HS_* order. The members after the first take the implicit values 1
        /// through 5.
        /// </summary>
        public enum HatchStyle
        {
            HS_HORIZONTAL = 0,
            HS_VERTICAL,
            HS_FDIAGONAL,
            HS_BDIAGONAL,
            HS_CROSS,
            HS_DIAGCROSS
        }

        /// <summary>
        /// Fields in LOGBRUSH order (style, colour, hatch), so the struct can mirror that record
        /// field by field.
        /// </summary>
        private struct SolidBrushInfo
        {
            public BrushStyle BrushStyle;
            public uint ColorRef;
            public HatchStyle HatchStyle;
        }

        public static SharpDX.Direct2D1.BitmapProperties1 s_d2d1BmpProp1;
        public static SharpDX.Direct2D1.PixelFormat s_pixelFormat;


        /// <summary>
        /// Each component is truncated toward zero by the int casts, not rounded: 2.9 becomes 2 and
        /// -2.9 becomes -2.
        /// </summary>
        public static global::Geometry.SizeI IntSize(this global::Geometry.Size2D a)
        {
            return new global::Geometry.SizeI((int)a.Width, (int)a.Height);
        }

        public static dLmz.oLmp Point(this global::Quaratia.Geometry.Vector2D a)
        {
            return new dLmz.oLmp((int)a.X, (int)a.Y);
        }

        /// <summary>
        /// Reads position from iLhW and wLhX plus Width and Height, so the result is an
        /// origin-and-size rectangle.
        /// </summary>
        public static global::Geometry.Rect Rect(this gLh9.lLhs a)
        {
            return new global::Geometry.Rect((double)a.iLhW, (double)a.wLhX, (double)a.Width, (double)a.Height);
        }

        /// <summary>
        /// Passes edge coordinates (Left, Top, Right, Bottom) rather than a size, unlike Rectangle
        /// below, which passes X, Y, Width and Height. Each value is truncated toward zero.
        /// </summary>
        public static gLh9.lLhs IntRect(this global::Geometry.Rect a)
        {
            return new gLh9.lLhs((int)a.Left, (int)a.Top, (int)a.Right, (int)a.Bottom);
        }

        public static System.Drawing.Rectangle Rectangle(this global::Geometry.Rect a)
        {

            return new System.Drawing.Rectangle((int)a.X, (int)a.Y, (int)a.Width, (int)a.Height);
        }

        public static SharpDX.Mathematics.Interop.RawBool ToRawBool(this bool a)
        {
            return new SharpDX.Mathematics.Interop.RawBool(a);
        }

        public static global::Geometry.Size2D pSize(this global::Geometry.SizeI a)
        {
            return new global::Geometry.Size2D(a.Width, a.Height);
        }

        public static global::Geometry.Size2D pSize(this Size2F a)
        {
            return new global::Geometry.Size2D(a.Width, a.Height);
        }

        public static global::Geometry.Size2D pSize(this Size2 a)
        {
            return new global::Geometry.Size2D(a.Width, a.Height);
        }

        public static Size2F Size(this global::Geometry.Size2D a)
        {
            return new Size2F((float)a.Width, (float)a.Height);
        }

        public static Size2 TSize(this global::Geometry.Size2D a)
        {
            return new Size2((int)a.Width, (int)a.Height);
        }

        public static global::Quaratia.Geometry.Vector2D ToPointD(this dLmz.oLmp a)
        {
            return new global::Quaratia.Geometry.Vector2D(a.dLhg, a.eLhN);
        }

        public static global::Quaratia.Geometry.Vector2D ToPointD(this Vector2 a)
        {
            return new global::Quaratia.Geometry.Vector2D(a.X, a.Y);
        }

        /// <summary>
        /// RawRectangleF stores edges, so Right and Bottom are passed where a size might be
        /// expected; Rect(RawRectangleF) below reverses this by subtracting the edges.
        /// </summary>
        public static SharpDX.Mathematics.Interop.RawRectangleF ToRawRectangleF(this global::Geometry.Rect a)
        {
            return new SharpDX.Mathematics.Interop.RawRectangleF((float)a.X, (float)a.Y, (float)a.Right, (float)a.Bottom);
        }

        public static SharpDX.Mathematics.Interop.RawPoint ToRawPoint(this global::Quaratia.Geometry.Vector2D a)
        {
            return new SharpDX.Mathematics.Interop.RawPoint((int)a.X, (int)a.Y);
        }

        public static SharpDX.Mathematics.Interop.RawRectangle ToRawRectangle(this global::Geometry.Rect a)
        {
            return new SharpDX.Mathematics.Interop.RawRectangle((int)a.X, (int)a.Y, (int)a.Right, (int)a.Bottom);
        }

        public static SharpDX.Mathematics.Interop.RawBox Box(this global::Geometry.Rect a)
        {
            return new SharpDX.Mathematics.Interop.RawBox((int)a.X, (int)a.Y, (int)a.Right, (int)a.Bottom);
        }

        public static global::Geometry.Rect Rect(this SharpDX.Mathematics.Interop.RawRectangleF a)
        {
            // Width and height come from edge differences: Left 10 and Right 30 give width 20. An
            // inverted rectangle yields a negative width.
            return new global::Geometry.Rect((double)a.Left, (double)a.Top, (double)(a.Right - a.Left), (double)(a.Bottom - a.Top));
        }

        public static global::Geometry.Rect Rect(this SharpDX.DirectWrite.HitTestMetrics a)
        {
            return new global::Geometry.Rect((double)a.Left, (double)a.Top, (double)a.Width, (double)a.Height);
        }

        /// <summary>
        /// CABJ returns its channels alpha first, but RawColor4 takes red, green, blue and then
        /// alpha, so the tuple is reordered here.
        /// </summary>
        public static SharpDX.Mathematics.Interop.RawColor4 Color4(this KABK.fABu a)
        {
            (float alpha, float red, float green, float blue) = a.CABJ();
            return new SharpDX.Mathematics.Interop.RawColor4(red, green, blue, alpha);
        }

        public static nint UInt32(this KABK.fABu a)
        {
            return cLtT.iLtH.VLdg((uint)a.TAB8());
        }

        /// <summary>
        /// The device object must be a Direct2D RenderTarget; any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static SharpDX.Direct2D1.Brush Brush(this KABK.fABu a, object device)
        {
            return new SharpDX.Direct2D1.SolidColorBrush((SharpDX.Direct2D1.RenderTarget)device, Color4(a));
        }

        /// <summary>
        /// Handles the radial-gradient case itself and sends every other brush type to the
        /// two-argument overload, leaving the out matrix null. For a radial gradient the brush is
        /// built centred at the origin, and the out matrix carries the translation to the gradient
        /// centre combined with the axis rotation, so the caller must apply that matrix when
        /// drawing.
        /// </summary>
        public static SharpDX.Direct2D1.Brush Brush(this object value, object resource, out global::Geometry.Matrix? matrix)
        {
            matrix = null;
            jABW.vAB0 radialGradient = value as jABW.vAB0;
            if (radialGradient == null)
            {
                return Brush(value, resource);
            }

            global::Quaratia.Geometry.Vector2D center = radialGradient.Center();
            // Both axes are taken relative to the centre, so rABX receives pure direction vectors,
            // not absolute points.
            global::Quaratia.Geometry.Vector2D xAxis = radialGradient.SecondPoint() - center;
            global::Quaratia.Geometry.Vector2D yAxis = radialGradient.SABZ() - center;
            global::Quaratia.Geometry.Vector2D major;
            global::Quaratia.Geometry.Vector2D minor;
            jABW.vAB0.rABX(xAxis, yAxis, out major, out minor);
            // The radii are the lengths of the major and minor axes that rABX produced from the
            // two raw axes.
            float radiusX = (float)major.Length();
            float radiusY = (float)minor.Length();
            // Dividing by the major radius gives the unit direction of the major axis: a major
            // axis of (3, 4) has radiusX 5, so cos is 0.6 and sin is 0.8. A zero-length major axis
            // makes both values non-finite.
            double cos = major.X / radiusX;
            double sin = major.Y / radiusX;
            global::Geometry.Matrix rotation = default(global::Geometry.Matrix);
            rotation.lVKv(cos);
            rotation.jVKZ(-sin);
            rotation.OVK0(sin);
            rotation.XVKK(cos);
            matrix = global::Geometry.Matrix.eVKd(center.X, center.Y) * rotation;

            SharpDX.Direct2D1.RadialGradientBrushProperties properties = default(SharpDX.Direct2D1.RadialGradientBrushProperties);
            // The ellipse sits at the origin because the out matrix supplies the placement.
            properties.Center = Vector(0.0, 0.0);
            properties.GradientOriginOffset = Vector(0.0, 0.0);
            properties.RadiusX = radiusX;
            properties.RadiusY = radiusY;
            // The brush keeps its own COM reference to the stop collection, so disposing this
            // wrapper once the brush exists releases only the local reference.
            using (SharpDX.Direct2D1.GradientStopCollection collection = GetColors(resource, radialGradient.GetElements()))
            {
                SharpDX.Direct2D1.BrushProperties brushProperties = default(SharpDX.Direct2D1.BrushProperties);
                // The gradient's own matrix rotation is converted from degrees to radians and
                // applied about that matrix's centre, on top of the out matrix the caller applies.
                brushProperties.Transform = Matrix3x2.Rotation((float)global::Utilities.Numerics.NumericExtensions.ToRadians(radialGradient.GetMatrix().Rotation), Vector(radialGradient.GetMatrix().Center));
                brushProperties.Opacity = 1f;
                return new SharpDX.Direct2D1.RadialGradientBrush((SharpDX.Direct2D1.RenderTarget)resource, properties, brushProperties, collection);
            }
        }

        /// <summary>
        /// Supports only solid colour brushes and linear gradients (from Center to SecondPoint).
        /// Any other type throws ArgumentException, and a null value throws NullReferenceException,
        /// because value.GetType() is evaluated while the message is built.
        /// </summary>
        public static SharpDX.Direct2D1.Brush Brush(this object value, object resource)
        {
            if (value is oABs.ColorBrush solidBrush)
            {
                return new SharpDX.Direct2D1.SolidColorBrush((SharpDX.Direct2D1.RenderTarget)resource, Color4(solidBrush.Color));
            }

            if (value is VABn.hABv linearGradientBrush)
            {

                SharpDX.Direct2D1.LinearGradientBrushProperties linearGradientBrushProperties = default(SharpDX.Direct2D1.LinearGradientBrushProperties);
                linearGradientBrushProperties.StartPoint = Vector(linearGradientBrush.Center());
                linearGradientBrushProperties.EndPoint = Vector(linearGradientBrush.SecondPoint());

                using (SharpDX.Direct2D1.GradientStopCollection collection = GetColors(resource, linearGradientBrush.GetElements()))
                {
                    return new SharpDX.Direct2D1.LinearGradientBrush((SharpDX.Direct2D1.RenderTarget)resource, linearGradientBrushProperties, collection);
                }
            }
            throw new ArgumentException("aasda" + value.GetType().Name);
        }

        /// <summary>
        /// Turns each stop into a Direct2D GradientStop with yAl2() as its position. The caller
        /// owns the returned collection and must dispose it.
        /// </summary>
        private static SharpDX.Direct2D1.GradientStopCollection GetColors(object resource, IEnumerable<AAl4.DAl5> colorStops)
        {
            SharpDX.Direct2D1.GradientStop[] gradientStops = colorStops.Select(stop => new SharpDX.Direct2D1.GradientStop
            {
                Position = (float)stop.yAl2(),
                Color = Color4(stop.Color)
            }).ToArray();
            return new SharpDX.Direct2D1.GradientStopCollection((SharpDX.Direct2D1.RenderTarget)resource, gradientStops);
        }


        public static SharpDX.Mathematics.Interop.RawVector2 Vector(this global::Quaratia.Geometry.Vector2D a)
        {
            return new SharpDX.Mathematics.Interop.RawVector2((float)a.X, (float)a.Y);
        }

        /// <summary>
        /// Applies the matrix in double precision first and narrows to float only at the end, which
        /// keeps rounding error out of the transform itself.
        /// </summary>
        public static SharpDX.Mathematics.Interop.RawVector2 Vector(this global::Quaratia.Geometry.Vector2D a, global::Geometry.Matrix m)
        {
            global::Quaratia.Geometry.Vector2D vector = m * a;
            return new SharpDX.Mathematics.Interop.RawVector2((float)vector.X, (float)vector.Y);
        }

        public static SharpDX.Mathematics.Interop.RawVector2 Vector(double x, double y)
        {
            return new SharpDX.Mathematics.Interop.RawVector2((float)x, (float)y);
        }

        /// <summary>
        /// Any off-diagonal term beyond 1e-5 counts as rotated, so a pure shear also returns true.
        /// Only scale and translation leave it false.
        /// </summary>
        public static bool IsRotated(this Matrix3x2 a)
        {
            return !global::Utilities.Numerics.NumericExtensions.IsNear(a.M12, 0f, 1E-05f) || !global::Utilities.Numerics.NumericExtensions.IsNear(a.M21, 0f, 1E-05f);
        }

        public static Vector2 Transform(this Vector2 a, Matrix3x2 b)
        {

            // Uses SharpDX's row-vector convention: x' = x*M11 + y*M21 + M31 and y' = x*M12 +
            // y*M22 + M32.
            return new Vector2(a.X * b.M11 + a.Y * b.M21 + b.M31, a.X * b.M12 + a.Y * b.M22 + b.M32);
        }

        /// <summary>
        /// Returns the axis-aligned bounds of the transformed rectangle. With rotation or shear,
        /// all four corners are transformed and their extremes are taken. Otherwise two opposite
        /// corners are enough, and Min and Abs keep the size positive under mirroring: scaling x by
        /// -1 maps (0,0,10,5) to corners (0,0) and (-10,5), which gives Rect(-10, 0, 10, 5).
        /// </summary>
        public static global::Geometry.Rect Transform(this Matrix3x2 a, global::Geometry.Rect b)
        {
            if (IsRotated(a))
            {
                List<Vector2> vector = (from point in new global::Quaratia.Geometry.Vector2D[4]
                                          {
                            b.rFN8(),
                            b.lFNJ(),
                            b.SFN2(),
                            b.WFNp()
                                          }
                    select new Vector2((float)point.X, (float)point.Y).Transform(a)).ToList();
                float num = vector.Min((Vector2 point) => point.X);
                float num2 = vector.Max((Vector2 point) => point.X);
                float num3 = vector.Min((Vector2 point) => point.Y);
                float num4 = vector.Max((Vector2 point) => point.Y);
                return new global::Geometry.Rect(num, num3, num2 - num, num4 - num3);
            }

            Vector2 vector2 = new Vector2((float)b.X, (float)b.Y).Transform(a);
            Vector2 vector3 = new Vector2((float)b.Right, (float)b.Bottom).Transform(a);
            return new global::Geometry.Rect(Math.Min(vector2.X, vector3.X), Math.Min(vector2.Y, vector3.Y), Math.Abs(vector3.X - vector2.X), Math.Abs(vector3.Y - vector2.Y));

        }

        public static global::Quaratia.Geometry.Vector2D Transform(this Matrix3x2 a, global::Quaratia.Geometry.Vector2D b)
        {
            return new Vector2((float)b.X, (float)b.Y).Transform(a).ToPointD();
        }

        /// <summary>
        /// The rectangle's centre becomes the ellipse centre and half of its width and height
        /// become the radii.
        /// </summary>
        public static SharpDX.Direct2D1.Ellipse Ellipse(this global::Geometry.Rect a)
        {
            return new SharpDX.Direct2D1.Ellipse(Vector(a.Center), (float)a.Width * 0.5f, (float)a.Height * 0.5f);
        }




        public static Matrix3x2 Matrix(this global::Geometry.Matrix a)
        {
            // Matrix3x2 takes its arguments in the order M11, M12, M21, M22, M31, M32, so the six
            // getters must stay in this order.
            return new Matrix3x2((float)a.jVKf(), (float)a.NVKe(), (float)a.iVKX(), (float)a.UVKu(), (float)a.DVKa(), (float)a.mVKD());
        }

        public static string Print(this SharpDX.Mathematics.Interop.RawMatrix3x2 m)
        {
            return string.Format("[{0}, {1}, {2}, {3}, {4}, {5}]", m.M11, m.M12,
                            m.M31, m.M21, m.M22, m.M32);
        }



        /// <summary>
        /// Replace and Union both map to Direct2D Union, and Intersect maps to Intersect. Any other
        /// value throws ArgumentException.
        /// </summary>
        public static SharpDX.Direct2D1.CombineMode CombineMode(this Quaratia.Platform.Drawing.CombineMode a)
        {

            switch (a)
            {
                case Quaratia.Platform.Drawing.CombineMode.Replace:
                    return SharpDX.Direct2D1.CombineMode.Union;
                case Quaratia.Platform.Drawing.CombineMode.Intersect:
                    return SharpDX.Direct2D1.CombineMode.Intersect;
                case Quaratia.Platform.Drawing.CombineMode.Union:
                    return SharpDX.Direct2D1.CombineMode.Union;
            }

            throw new ArgumentException("无效的CombineMode类型", "CombineMode");
        }

        /// <summary>
        /// The object must be an AxLinePen. A NaN miter limit (fAnW) forces the MiterOrBevel join,
        /// while any other value uses the mapped LineJoin. MiterLimit is still assigned (float)fAnW
        /// in both cases. The dash array is passed to Direct2D only for non-solid styles, because a
        /// Custom dash style needs it and a Solid style takes none.
        /// </summary>
        internal static SharpDX.Direct2D1.StrokeStyle ToStrokeStyle(this object a)
        {
            AxShape.AxLinePen style = (AxShape.AxLinePen)a;
            float[] array = style.aAno().Select((double length) => (float)length).ToArray();
            bool flag = style.wAnE() == Quaratia.Platform.AxDashStyle.Solid;
            SharpDX.Direct2D1.LineJoin lineJoin = global::Utilities.Numerics.NumericExtensions.IsNaN(style.fAnW) ? SharpDX.Direct2D1.LineJoin.MiterOrBevel : LineJoin(style.rAnv());
            SharpDX.Direct2D1.StrokeStyleProperties strokeStyleProperties = default(SharpDX.Direct2D1.StrokeStyleProperties);
            strokeStyleProperties.StartCap = SharpDX.Direct2D1.CapStyle.Flat;
            strokeStyleProperties.EndCap = SharpDX.Direct2D1.CapStyle.Flat;
            strokeStyleProperties.DashCap = SharpDX.Direct2D1.CapStyle.Flat;
            strokeStyleProperties.LineJoin = lineJoin;
            strokeStyleProperties.MiterLimit = (float)style.fAnW;
            strokeStyleProperties.DashStyle = (flag ? SharpDX.Direct2D1.DashStyle.Solid : SharpDX.Direct2D1.DashStyle.Custom);
            strokeStyleProperties.DashOffset = (float)style.AAnk;
            if (flag)
            {
                return new SharpDX.Direct2D1.StrokeStyle(cqAG.NqA3.wqAm().OqAD(), strokeStyleProperties);
            }
            return new SharpDX.Direct2D1.StrokeStyle(cqAG.NqA3.wqAm().OqAD(), strokeStyleProperties, array);
        }

        /// <summary>
        /// Miter and MiterClipped both become Direct2D Miter. Unrecognised joins fall back to
        /// MiterOrBevel instead of throwing.
        /// </summary>
        internal static SharpDX.Direct2D1.LineJoin LineJoin(Quaratia.Platform.Drawing.LineJoin a)
        {

            switch (a)
            {
                case Quaratia.Platform.Drawing.LineJoin.Miter:
                case Quaratia.Platform.Drawing.LineJoin.MiterClipped:
                    return SharpDX.Direct2D1.LineJoin.Miter;
                case Quaratia.Platform.Drawing.LineJoin.Bevel:
                    return SharpDX.Direct2D1.LineJoin.Bevel;
                case Quaratia.Platform.Drawing.LineJoin.Round:
                    return SharpDX.Direct2D1.LineJoin.Round;
                default:
                    return SharpDX.Direct2D1.LineJoin.MiterOrBevel;
            }
        }

        /// <summary>
        /// Fills the PathGeometry passed as a. Paths come first and then the optional rectangles,
        /// each as its own figure with the shared fill or hollow begin mode. Paths with no
        /// segments, or whose first segment is a Close, are skipped. Rectangles are never
        /// transformed by ctm. Direct2D lets a PathGeometry be opened only once, so this method can
        /// run at most once per geometry.
        /// </summary>
        public static void FillGeometry(this object a, IEnumerable<AAfl.ShapePath> vals, IEnumerable<global::Geometry.Rect> rs = null, bool filled = true, global::Geometry.Matrix? ctm = default(global::Geometry.Matrix?), SharpDX.Direct2D1.FillMode mode = SharpDX.Direct2D1.FillMode.Winding)
        {
            SharpDX.Direct2D1.FigureBegin figureBegin = (filled ? SharpDX.Direct2D1.FigureBegin.Filled : SharpDX.Direct2D1.FigureBegin.Hollow);
            // The transformed route is taken only when a matrix is supplied and both its UVKw()
            // and JVKE() checks are false. In every other case the points are written
            // untransformed.
            bool flag = ctm.HasValue;
            global::Geometry.Matrix matrix = global::Geometry.Matrix.BVK6();
            if (flag)
            {
                matrix = ctm.Value;
                flag = !matrix.UVKw() && !matrix.JVKE();
            }
            SharpDX.Direct2D1.GeometrySink geometrySink = ((SharpDX.Direct2D1.PathGeometry)a).Open();
            ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).SetFillMode(mode);
            if (vals != null)
            {
                foreach (AAfl.ShapePath item in vals)
                {
                    if (!item.tAvu().Any())
                    {
                        continue;
                    }
                    AAfl.ShapePath.PathSegment first = item.tAvu().First();
                    if (first.PathType == Quaratia.Platform.Drawing.PathDataType.Close)
                    {
                        continue;
                    }
                    bool flag2 = false;
                    // The start point gets the same transform as the segments, so the figure
                    // begins where the transformed segment points expect. Every segment, including
                    // the first one, is then passed to AddSegment.
                    if (flag)
                    {
                        ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).BeginFigure(Vector(matrix * first.HFc5()), figureBegin);
                        foreach (AAfl.ShapePath.PathSegment item2 in item.tAvu())
                        {
                            AddSegment(item2, geometrySink, ref flag2, matrix);
                        }
                    }
                    else
                    {
                        ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).BeginFigure(Vector(first.HFc5()), figureBegin);
                        foreach (AAfl.ShapePath.PathSegment item3 in item.tAvu())
                        {
                            AddSegment(item3, geometrySink, ref flag2);
                        }
                    }

                    // A Close segment ends the figure itself and sets flag2, so the figure is
                    // ended here as open only when no Close was seen. Calling EndFigure twice for
                    // the same figure would break the sink.
                    if (!flag2)
                    {
                        ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).EndFigure(SharpDX.Direct2D1.FigureEnd.Open);
                    }
                }
            }
            if (rs != null)
            {
                foreach (global::Geometry.Rect r in rs)
                {
                    ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).BeginFigure(Vector(r.Location), figureBegin);
                    // Traces the rectangle from the start corner through the three other corners
                    // and back to Location, then ends the figure closed.
                    SharpDX.Mathematics.Interop.RawVector2[] vertices = new SharpDX.Mathematics.Interop.RawVector2[4] { Vector(r.lFNJ()), Vector(r.WFNp()), Vector(r.SFN2()), Vector(r.Location) };
                    ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).AddLines(vertices);
                    ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
                }
            }
            ((SharpDX.Direct2D1.SimplifiedGeometrySink)geometrySink).Close();
            // The sink is closed before it is disposed, which commits the figures to the geometry.
            geometrySink.Dispose();
        }

        /// <summary>
        /// Untransformed dispatch that tests the segment's runtime type in a fixed order. A
        /// CloseSegment ends the current figure as closed and reports this through closed, and any
        /// segment type that matches none of the tests is silently ignored.
        /// </summary>
        private static void AddSegment(object a, object sink, ref bool closed)
        {
            AAfl.ShapePath.ArcSegment val = a as AAfl.ShapePath.ArcSegment;
            if (val != null)
            {
                AddArc(val, sink);
                return;
            }

            AAfl.ShapePath.EllipseSegment val2 = a as AAfl.ShapePath.EllipseSegment;
            if (val2 != null)
            {
                AddEllipse(val2, sink);
                return;
            }

            AAfl.ShapePath.EllipticalArcSegment val3 = a as AAfl.ShapePath.EllipticalArcSegment;
            if (val3 != null)
            {
                AddTrueArc(val3, sink);
                return;
            }

            AAfl.ShapePath.LineSegment val4 = a as AAfl.ShapePath.LineSegment;
            if (val4 != null)
            {
                AddLine(val4, sink);
                return;
            }

            AAfl.ShapePath.BezierSegment val5 = a as AAfl.ShapePath.BezierSegment;
            if (val5 != null)
            {
                AddBezier(val5, sink);
                return;
            }

            AAfl.ShapePath.PolyBezierSegment val6 = a as AAfl.ShapePath.PolyBezierSegment;
            if (val6 != null)
            {
                AddPolyBezier(val6, sink);
                return;
            }

            if (a is AAfl.ShapePath.CloseSegment)
            {
                ((SharpDX.Direct2D1.SimplifiedGeometrySink)sink).EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
                closed = true;
            }
        }

        /// <summary>
        /// Transformed dispatch that selects on PathType rather than on the runtime type. There is
        /// no ellipse case here, so an ellipse segment, like any other unlisted type, throws
        /// ArgumentException on this route.
        /// </summary>
        private static void AddSegment(object a, object sink, ref bool closed, global::Geometry.Matrix ctm)
        {
            switch (((AAfl.ShapePath.PathSegment)a).PathType)
            {
                case Quaratia.Platform.Drawing.PathDataType.Arc:
                    AddArc(a as AAfl.ShapePath.ArcSegment, sink, ctm);
                    return;
                case Quaratia.Platform.Drawing.PathDataType.Close:
                    ((SharpDX.Direct2D1.SimplifiedGeometrySink)sink).EndFigure(SharpDX.Direct2D1.FigureEnd.Closed);
                    closed = true;
                    return;
                case Quaratia.Platform.Drawing.PathDataType.Line:
                    AddLine(a as AAfl.ShapePath.LineSegment, sink, ctm);
                    return;
                case Quaratia.Platform.Drawing.PathDataType.Bezier:
                    AddBezier(a as AAfl.ShapePath.BezierSegment, sink, ctm);
                    return;
                case Quaratia.Platform.Drawing.PathDataType.TrueArc:
                    AddTrueArc(a as AAfl.ShapePath.EllipticalArcSegment, sink, ctm);
                    return;
                case Quaratia.Platform.Drawing.PathDataType.PolyBezier:
                    AddPolyBezier(a as AAfl.ShapePath.PolyBezierSegment, sink, ctm);
                    return;
                default:
                    throw new ArgumentException("Unsupported path segment", nameof(a));
            }
        }

        private static void AddLine(object a, object sink)
        {
            ((SharpDX.Direct2D1.GeometrySink)sink).AddLine(Vector(((AAfl.ShapePath.LineSegment)a).End));
        }

        private static void AddLine(object a, object sink, global::Geometry.Matrix ctm)
        {
            ((SharpDX.Direct2D1.GeometrySink)sink).AddLine(Vector(((AAfl.ShapePath.LineSegment)a).End, ctm));
        }

        /// <summary>
        /// Draws a Direct2D arc to the endpoint sqr0(), with radii equal to half the absolute width
        /// and height. The sign of cqra() picks the sweep and its magnitude beyond 180 picks the
        /// large arc: -270 gives counter-clockwise and large, 90 gives clockwise and small, and 0
        /// gives counter-clockwise and small.
        /// </summary>
        private static void AddArc(object a, object sink)
        {
            SharpDX.Direct2D1.ArcSegment arc = default(SharpDX.Direct2D1.ArcSegment);
            arc.Point = Vector(((AAfl.ShapePath.ArcSegment)a).sqr0());
            arc.Size = new Size2F((float)Math.Abs(((AAfl.ShapePath.ArcSegment)a).Width) / 2f, (float)Math.Abs(((AAfl.ShapePath.ArcSegment)a).Height) / 2f);
            arc.RotationAngle = 0f;
            arc.SweepDirection = ((((AAfl.ShapePath.ArcSegment)a).cqra() > 0.0) ? SharpDX.Direct2D1.SweepDirection.Clockwise : SharpDX.Direct2D1.SweepDirection.CounterClockwise);
            arc.ArcSize = ((Math.Abs(((AAfl.ShapePath.ArcSegment)a).cqra()) > 180.0) ? SharpDX.Direct2D1.ArcSize.Large : SharpDX.Direct2D1.ArcSize.Small);
            ((SharpDX.Direct2D1.GeometrySink)sink).AddArc(arc);
        }

        /// <summary>
        /// Under a transform, the arc is rebuilt as a Bezier from the segment start HFc5() to
        /// sqr0(), around the bounding-box centre (X + Width/2, Y + Height/2), with a negative
        /// cqra() meaning counter-clockwise. AddBezier reads only control points 1 to 3, so any
        /// further points returned by GetArcControlPoints are not emitted.
        /// </summary>
        private static void AddArc(object a, object sink, global::Geometry.Matrix ctm)
        {
            AAfl.ShapePath.BezierSegment val = new AAfl.ShapePath.BezierSegment();
            val.ControlPoints = AAfl.ShapePath.GetArcControlPoints(((AAfl.ShapePath.PathSegment)a).HFc5(), ((AAfl.ShapePath.ArcSegment)a).sqr0(), ((AAfl.ShapePath.ArcSegment)a).X + ((AAfl.ShapePath.ArcSegment)a).Width * 0.5, ((AAfl.ShapePath.ArcSegment)a).Y + ((AAfl.ShapePath.ArcSegment)a).Height * 0.5, ((AAfl.ShapePath.ArcSegment)a).cqra() < 0.0);
            AddBezier(val, sink, ctm);
        }

        /// <summary>
        /// Emits a single large clockwise arc ending at the segment's HFc5() point, with radii
        /// equal to half its width and height.
        /// </summary>
        private static void AddEllipse(object a, object sink)
        {
            SharpDX.Direct2D1.ArcSegment arc = default(SharpDX.Direct2D1.ArcSegment);
            arc.Point = Vector(((AAfl.ShapePath.PathSegment)a).HFc5());
            arc.Size = new Size2F((float)((AAfl.ShapePath.EllipseSegment)a).Width / 2f, (float)((AAfl.ShapePath.EllipseSegment)a).Height / 2f);
            arc.RotationAngle = 0f;
            arc.SweepDirection = SharpDX.Direct2D1.SweepDirection.Clockwise;
            arc.ArcSize = SharpDX.Direct2D1.ArcSize.Large;
            ((SharpDX.Direct2D1.GeometrySink)sink).AddArc(arc);
        }

        /// <summary>
        /// Uses the start and end angles through wAJ5 only to decide between a large and a small
        /// arc. The 2π wrap and the π test treat those results as radians. With start 5.5 and end
        /// 0.5, the raw difference is -5.0. Clockwise, that becomes -5.0 + 2π ≈ 1.28, which gives a
        /// small arc. Counter-clockwise, it stays -5.0, and since |-5.0| &gt; π the arc is large.
        /// </summary>
        private static void AddTrueArc(object a, object sink)
        {
            double num = oAJZ.dAJX.wAJ5(((AAfl.ShapePath.EllipticalArcSegment)a).StartAngle);
            double num2 = oAJZ.dAJX.wAJ5(((AAfl.ShapePath.EllipticalArcSegment)a).EndAngle) - num;
            if (num2 < 0.0 && !((AAfl.ShapePath.EllipticalArcSegment)a).IsCounterClockwise)
            {
                num2 += Math.PI * 2.0;
            }
            if (num2 > 0.0 && ((AAfl.ShapePath.EllipticalArcSegment)a).IsCounterClockwise)
            {
                num2 -= Math.PI * 2.0;
            }
            SharpDX.Direct2D1.ArcSegment arc = default(SharpDX.Direct2D1.ArcSegment);
            // The endpoint, radii, rotation and sweep direction are passed straight through, and
            // the computed sweep only selects ArcSize.
            arc.Point = new SharpDX.Mathematics.Interop.RawVector2((float)((AAfl.ShapePath.EllipticalArcSegment)a).EndX, (float)((AAfl.ShapePath.EllipticalArcSegment)a).EndY);
            arc.Size = new Size2F((float)((AAfl.ShapePath.EllipticalArcSegment)a).Width / 2f, (float)((AAfl.ShapePath.EllipticalArcSegment)a).Height / 2f);
            arc.RotationAngle = (float)((AAfl.ShapePath.EllipticalArcSegment)a).Rotation;
            arc.SweepDirection = (((AAfl.ShapePath.EllipticalArcSegment)a).IsCounterClockwise ? SharpDX.Direct2D1.SweepDirection.CounterClockwise : SharpDX.Direct2D1.SweepDirection.Clockwise);
            arc.ArcSize = ((Math.Abs(num2) > Math.PI) ? SharpDX.Direct2D1.ArcSize.Large : SharpDX.Direct2D1.ArcSize.Small);
            ((SharpDX.Direct2D1.GeometrySink)sink).AddArc(arc);
        }

        /// <summary>
        /// Under a transform, the arc is rebuilt as a Bezier from (StartX, StartY) to (EndX, EndY)
        /// around (CenterX, CenterY). Width, Height and Rotation are not passed to
        /// GetArcControlPoints.
        /// </summary>
        private static void AddTrueArc(object a, object sink, global::Geometry.Matrix ctm)
        {
            global::Quaratia.Geometry.Vector2D b = new global::Quaratia.Geometry.Vector2D(((AAfl.ShapePath.EllipticalArcSegment)a).StartX, ((AAfl.ShapePath.EllipticalArcSegment)a).StartY);
            global::Quaratia.Geometry.Vector2D point = new global::Quaratia.Geometry.Vector2D(((AAfl.ShapePath.EllipticalArcSegment)a).EndX, ((AAfl.ShapePath.EllipticalArcSegment)a).EndY);
            AAfl.ShapePath.BezierSegment val = new AAfl.ShapePath.BezierSegment();
            val.ControlPoints = AAfl.ShapePath.GetArcControlPoints(b, point, ((AAfl.ShapePath.EllipticalArcSegment)a).CenterX, ((AAfl.ShapePath.EllipticalArcSegment)a).CenterY, ((AAfl.ShapePath.EllipticalArcSegment)a).IsCounterClockwise);
            AddBezier(val, sink, ctm);
        }

        /// <summary>
        /// Groups the control points in threes, one cubic per group, starting at index 0. Leftover
        /// points are dropped by the integer division: 7 points give 2 segments and the seventh
        /// point is ignored.
        /// </summary>
        private static void AddPolyBezier(object a, object sink)
        {
            int num = ((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints.Length / 3;
            SharpDX.Direct2D1.BezierSegment[] array = new SharpDX.Direct2D1.BezierSegment[num];

            for (int i = 0; i < num; i++)
            {
                int num2 = i * 3;
                array[i] = new SharpDX.Direct2D1.BezierSegment
                {
                    Point1 = Vector(((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints[num2]),
                    Point2 = Vector(((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints[num2 + 1]),
                    Point3 = Vector(((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints[num2 + 2])
                };
            }

            ((SharpDX.Direct2D1.SimplifiedGeometrySink)sink).AddBeziers(array);
        }

        /// <summary>
        /// The same grouping as the untransformed overload, with each point passed through ctm
        /// before the narrowing to float.
        /// </summary>
        private static void AddPolyBezier(object a, object sink, global::Geometry.Matrix ctm)
        {
            int num = ((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints.Length / 3;
            SharpDX.Direct2D1.BezierSegment[] array = new SharpDX.Direct2D1.BezierSegment[num];
            for (int i = 0; i < num; i++)
            {
                int num2 = i * 3;
                array[i] = new SharpDX.Direct2D1.BezierSegment
                {
                    Point1 = Vector(((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints[num2], ctm),
                    Point2 = Vector(((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints[num2 + 1], ctm),
                    Point3 = Vector(((AAfl.ShapePath.PolyBezierSegment)a).ControlPoints[num2 + 2], ctm)
                };
            }

            ((SharpDX.Direct2D1.SimplifiedGeometrySink)sink).AddBeziers(array);
        }

        /// <summary>
        /// Reads control points 1 to 3 and skips index 0, which is taken to be the current start
        /// point already in the sink, so every BezierSegment needs at least four points.
        /// </summary>
        private static void AddBezier(object a, object sink)
        {
            SharpDX.Direct2D1.BezierSegment bezier = default(SharpDX.Direct2D1.BezierSegment);
            bezier.Point1 = Vector(((AAfl.ShapePath.BezierSegment)a).ControlPoints[1]);
            bezier.Point2 = Vector(((AAfl.ShapePath.BezierSegment)a).ControlPoints[2]);
            bezier.Point3 = Vector(((AAfl.ShapePath.BezierSegment)a).ControlPoints[3]);
            ((SharpDX.Direct2D1.GeometrySink)sink).AddBezier(bezier);
        }

        private static void AddBezier(object a, object sink, global::Geometry.Matrix ctm)
        {
            SharpDX.Direct2D1.BezierSegment bezier = default(SharpDX.Direct2D1.BezierSegment);
            bezier.Point1 = Vector(((AAfl.ShapePath.BezierSegment)a).ControlPoints[1], ctm);
            bezier.Point2 = Vector(((AAfl.ShapePath.BezierSegment)a).ControlPoints[2], ctm);
            bezier.Point3 = Vector(((AAfl.ShapePath.BezierSegment)a).ControlPoints[3], ctm);
            ((SharpDX.Direct2D1.GeometrySink)sink).AddBezier(bezier);
        }

        /// <summary>
        /// Returns the string for the current UI culture when the exact locale exists. Otherwise
        /// each entry is scored with CompareCultures and the first entry with the highest score
        /// wins, because the comparison is strict. The running best starts at -1, so even an entry
        /// scoring 0 beats it, and any non-empty collection returns a string. An empty collection
        /// returns string.Empty.
        /// </summary>
        public static string Name(this object vals)
        {
            SharpDX.DirectWrite.LocalizedStrings strings = (SharpDX.DirectWrite.LocalizedStrings)vals;
            CultureInfo culture = CultureInfo.CurrentUICulture;
            int num;
            if (strings.FindLocaleName(culture.Name, out num))
            {
                return strings.GetString(num);
            }

            int num2 = -1;
            string result = string.Empty;

            for (int i = 0; i < strings.Count; i++)
            {
                int num3 = CompareCultures(new CultureInfo(strings.GetLocaleName(i)), culture);
                if (num3 > num2)
                {
                    num2 = num3;
                    result = strings.GetString(i);
                }
            }

            return result;
        }

        /// <summary>
        /// Scores how well the locale culture1 fits the UI culture culture2, after culture2 is
        /// reduced to its parent unless it is already neutral. With UI culture en-US, which reduces
        /// to en, the locale en scores 2, en-GB scores 1 (its parent is en), and fr-FR scores 0. An
        /// ArgumentException raised during the comparison also scores 0.
        /// </summary>
        private static int CompareCultures(CultureInfo culture1, CultureInfo culture2)
        {
            try
            {
                if (!culture2.IsNeutralCulture)
                {
                    culture2 = culture2.Parent;
                }
                string name = culture1.Name;
                string text = culture2.Name;
                if (IsParentCultureName(name, text) || culture2.Equals(culture1))
                {
                    return 2;
                }
                if (IsParentCultureName(ParentCultureName(text), name) || culture2.Equals(culture1.Parent))
                {
                    return 1;
                }
                return 0;
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Drops the last hyphen-separated part: zh-Hant-TW gives zh-Hant. A name with no hyphen,
        /// or only a leading one, is returned unchanged.
        /// </summary>
        private static string ParentCultureName(string subcultureName)
        {
            int num = subcultureName.LastIndexOf('-');
            if (num > 0)
            {
                return subcultureName.Substring(0, num);
            }

            return subcultureName;
        }

        /// <summary>
        /// True when a is a strict hyphen-bounded prefix of b, so en matches en-US but not eng. The
        /// length check comes first so that b[a.Length] never indexes past the end.
        /// </summary>
        private static bool IsParentCultureName(string a, string b)
        {
            if (a.Length >= b.Length || b[a.Length] != '-')
            {
                return false;
            }
            return string.CompareOrdinal(a, 0, b, 0, a.Length) == 0;
        }

        /// <summary>
        /// The object must be a tAhV. Weights outside 1 to 999, the range DirectWrite accepts,
        /// throw before any lookup, and the exception message includes the font's properties.
        /// </summary>
        public static SharpDX.DirectWrite.Font Font(this object a)
        {
            eAhI.tAhV textFont = (eAhI.tAhV)a;
            if (textFont.Weight < 1 || textFont.Weight > 999)
            {
                throw new Exception(string.Format("a磎青{0},Size={1},Weight={2},IsItalic={3},磫磢璕ŵ磖",
                        a, textFont.yAhQ(), EVXj.StringExtensions.ToFlagText(textFont.pAhn()), EVXj.StringExtensions.ToFlagText(!textFont.mAhW())));
            }
            return cqAG.NqA3.tqAn().JqLv(textFont.Family, textFont.Style, textFont.Weight, textFont.Stretch, textFont.oAof);
        }

        public static eAhI.tAhV TextFont(this object a)
        {
            SharpDX.DirectWrite.Font font = (SharpDX.DirectWrite.Font)a;
            SharpDX.DirectWrite.FontSimulations simulations = font.Simulations;
            // The size argument is 0.0, and the face name is filled in afterwards. TAh4 is set
            // when DirectWrite reports bold or oblique simulation for this face.
            eAhI.tAhV textFont = new eAhI.tAhV(Name(font.FontFamily.FamilyNames), (int)font.Weight, Font(font.Style), (int)font.Stretch, 0.0);
            textFont.oAof = Name(font.FaceNames);
            textFont.TAh4(Bold(simulations) || Oblique(simulations));
            textFont.TAhH(LUTz.GUTp.UUjF(B12G.C123.Information.WLJS(textFont)), "");
            return textFont;
        }

        /// <summary>
        /// Builds key arguments with no character, taking the key code from mLcn and the modifiers
        /// from ModifierKeys as they are at call time.
        /// </summary>
        public static S18i.p18b KeyArgs(this object a)
        {
            Quaratia.Constants.AxKeys key = global::Quaratia.Constants.AxKeysExtensions.FromInt32(((BLcv.NLcf)a).mLcn);
            S18i.p18b result = new S18i.p18b(key, default(char?));
            Quaratia.Constants.AxKeys modifiers = ModifierKeys;
            result.H18a(global::Quaratia.Constants.AxKeysExtensions.HasControlKey(modifiers));
            result.s18D(global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(modifiers));
            result.H18u(global::Quaratia.Constants.AxKeysExtensions.HasAltKey(modifiers));
            return result;
        }

        public static void Ignore(this object a)
        {
        }

        /// <summary>
        /// Bold maps to the Normal style because DirectWrite keeps boldness in the weight, not the
        /// style. Values outside the four listed throw.
        /// </summary>
        public static SharpDX.DirectWrite.FontStyle Font(this Quaratia.Platform.AxFontStyle a)
        {
            switch (a)
            {
                case Quaratia.Platform.AxFontStyle.Normal:
                case Quaratia.Platform.AxFontStyle.Bold:
                    return SharpDX.DirectWrite.FontStyle.Normal;
                case Quaratia.Platform.AxFontStyle.Italic:
                    return SharpDX.DirectWrite.FontStyle.Italic;
                case Quaratia.Platform.AxFontStyle.Oblique:
                    return SharpDX.DirectWrite.FontStyle.Oblique;
                default:
                    throw new System.ArgumentException("磎计云淢п", "AxFontStyle");
            }
        }

        /// <summary>
        /// The reverse mapping never produces Bold, so converting Bold there and back returns
        /// Normal.
        /// </summary>
        public static Quaratia.Platform.AxFontStyle Font(this SharpDX.DirectWrite.FontStyle a)
        {
            switch (a)
            {
                case SharpDX.DirectWrite.FontStyle.Normal:
                    return Quaratia.Platform.AxFontStyle.Normal;
                case SharpDX.DirectWrite.FontStyle.Oblique:
                    return Quaratia.Platform.AxFontStyle.Oblique;
                case SharpDX.DirectWrite.FontStyle.Italic:
                    return Quaratia.Platform.AxFontStyle.Italic;
                default:
                    throw new System.ArgumentException("磎计云淢п", "AxFontStyle");
            }
        }

        /// <summary>
        /// Near and NearAlign both map to Leading. The reverse overload turns Leading back into
        /// Near, so NearAlign does not survive a round trip.
        /// </summary>
        public static SharpDX.DirectWrite.TextAlignment TextAlignment(this Quaratia.Platform.AxStringAlignment a)
        {
            switch (a)
            {
                case Quaratia.Platform.AxStringAlignment.Near:
                case Quaratia.Platform.AxStringAlignment.NearAlign:
                    return SharpDX.DirectWrite.TextAlignment.Leading;
                case Quaratia.Platform.AxStringAlignment.Center:
                    return SharpDX.DirectWrite.TextAlignment.Center;
                case Quaratia.Platform.AxStringAlignment.Far:
                    return SharpDX.DirectWrite.TextAlignment.Trailing;
                case Quaratia.Platform.AxStringAlignment.Justify:
                    return SharpDX.DirectWrite.TextAlignment.Justified;
                default:
                    throw new System.ArgumentException("磎dǓ走", "AxStringAlignment");
            }
        }

        /// <summary>
        /// A null alignment passes through as null instead of throwing.
        /// </summary>
        public static SharpDX.DirectWrite.TextAlignment? TextAlignment(this Quaratia.Platform.AxStringAlignment? a)
        {
            return a?.TextAlignment();
        }

        public static Quaratia.Platform.AxStringAlignment TextAlignment(this SharpDX.DirectWrite.TextAlignment a)
        {
            switch (a)
            {
                case SharpDX.DirectWrite.TextAlignment.Leading:
                    return Quaratia.Platform.AxStringAlignment.Near;
                case SharpDX.DirectWrite.TextAlignment.Trailing:
                    return Quaratia.Platform.AxStringAlignment.Far;
                case SharpDX.DirectWrite.TextAlignment.Center:
                    return Quaratia.Platform.AxStringAlignment.Center;
                case SharpDX.DirectWrite.TextAlignment.Justified:
                    return Quaratia.Platform.AxStringAlignment.Justify;
                default:
                    throw new System.ArgumentException("磎dǓ走", "AxStringAlignment");
            }
        }

        public static Quaratia.Platform.AxStringAlignment? TextAlignment(this SharpDX.DirectWrite.TextAlignment? a)
        {
            return a?.TextAlignment();
        }

        public static bool IsEllipsis(this Quaratia.Platform.AxStringTrimming a)
        {
            return a == Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
        }

        /// <summary>
        /// EllipsisCharacter trims at character granularity. Any value not listed throws
        /// ArgumentException.
        /// </summary>
        public static SharpDX.DirectWrite.TrimmingGranularity TrimmingGranularity(this Quaratia.Platform.AxStringTrimming a)
        {
            switch (a)
            {
                case Quaratia.Platform.AxStringTrimming.None:
                    return SharpDX.DirectWrite.TrimmingGranularity.None;
                case Quaratia.Platform.AxStringTrimming.EllipsisCharacter:
                    return SharpDX.DirectWrite.TrimmingGranularity.Character;
                case Quaratia.Platform.AxStringTrimming.Word:
                    return SharpDX.DirectWrite.TrimmingGranularity.Word;
                default:
                    throw new System.ArgumentException("磎dabnǓ走", "AxStringTrimming");
            }
        }


        public static SharpDX.DirectWrite.WordWrapping WordWrapping(this Quaratia.Platform.AxWordWrapping a)
        {
            switch (a)
            {
                case Quaratia.Platform.AxWordWrapping.Wrap:
                    return SharpDX.DirectWrite.WordWrapping.Wrap;
                case Quaratia.Platform.AxWordWrapping.NoWrap:
                    return SharpDX.DirectWrite.WordWrapping.NoWrap;
                case Quaratia.Platform.AxWordWrapping.EmergencyBreak:
                    return SharpDX.DirectWrite.WordWrapping.EmergencyBreak;
                case Quaratia.Platform.AxWordWrapping.WholeWord:
                    return SharpDX.DirectWrite.WordWrapping.WholeWord;
                case Quaratia.Platform.AxWordWrapping.Character:
                    return SharpDX.DirectWrite.WordWrapping.Character;
                default:
                    throw new ArgumentOutOfRangeException(nameof(a));
            }
        }

        /// <summary>
        /// Only the granularity is set. The delimiter fields keep their default zero values.
        /// </summary>
        public static SharpDX.DirectWrite.Trimming Trimming(this Quaratia.Platform.AxStringTrimming a)
        {
            SharpDX.DirectWrite.Trimming result = default(SharpDX.DirectWrite.Trimming);
            result.Granularity = TrimmingGranularity(a);
            return result;
        }


        /// <summary>
        /// Tests bit 1, which DirectWrite uses for bold simulation. Oblique below tests bit 2.
        /// </summary>
        public static bool Bold(this SharpDX.DirectWrite.FontSimulations sims)
        {
            return ((int)sims & 1) > 0;
        }

        public static bool Oblique(this SharpDX.DirectWrite.FontSimulations sims)
        {
            return ((int)sims & 2) > 0;
        }

        public static bool None(this SharpDX.DirectWrite.FontSimulations sims)
        {
            return sims == SharpDX.DirectWrite.FontSimulations.None;
        }

        /// <summary>
        /// MemoryBmp is encoded as BMP. Icon, Emf, Exif and unknown formats have no container
        /// mapped here: they throw by default and return Guid.Empty when throwException is false.
        /// </summary>
        public static System.Guid GetContainerFormatGuid(this Quaratia.Platform.AxImageFormat a, bool throwException = true)
        {
            switch (a)
            {
                case Quaratia.Platform.AxImageFormat.MemoryBmp:
                case Quaratia.Platform.AxImageFormat.Bmp:
                    return ContainerFormatGuids.Bmp;
                case Quaratia.Platform.AxImageFormat.Jpg:
                    return ContainerFormatGuids.Jpeg;
                case Quaratia.Platform.AxImageFormat.Gif:
                    return ContainerFormatGuids.Gif;
                case Quaratia.Platform.AxImageFormat.Tiff:
                    return ContainerFormatGuids.Tiff;
                case Quaratia.Platform.AxImageFormat.Png:
                    return ContainerFormatGuids.Png;
                case Quaratia.Platform.AxImageFormat.Icon:
                case Quaratia.Platform.AxImageFormat.Emf:
                case Quaratia.Platform.AxImageFormat.Exif:
                default:
                    if (throwException)
                    {
                        throw new System.ArgumentOutOfRangeException("磎磧车Υ㨫磫磬筇БBAPP");
                    }
                    return System.Guid.Empty;
            }
        }

        /// <summary>
        /// Takes the Direct2D multithread lock on the factory. The delegate given to the returned
        /// wrapper leaves the lock and then releases the queried interface, in that order, so
        /// disposing the result ends the critical section.
        /// </summary>
        public static IDisposable Lock(this object factory)
        {
            SharpDX.Direct2D1.Multithread multithread = ((SharpDX.ComObject)factory).QueryInterface<SharpDX.Direct2D1.Multithread>();
            multithread.Enter();

            return new YVS5.dVSP(new rVaK.dVau(delegate
            {
                multithread.Leave();
                multithread.Dispose();
            }), null);
        }

        /// <summary>
        /// Pairs BeginDraw with a wrapper around EndDraw, so drawing commands belong between this
        /// call and the disposal of the result.
        /// </summary>
        public static IDisposable BeginDraw(this object a)
        {
            SharpDX.Direct2D1.RenderTarget target = (SharpDX.Direct2D1.RenderTarget)a;
            target.BeginDraw();
            return new YVS5.dVSP(new rVaK.dVau(target.EndDraw), null);
        }

        /// <summary>
        /// Saves the target's transform and drawing state into a new state block. The delegate
        /// restores that state before it disposes the block, because the block must still be alive
        /// when RestoreDrawingState reads it.
        /// </summary>
        public static IDisposable BeginDrawState(this object a)
        {
            SharpDX.Direct2D1.RenderTarget target = (SharpDX.Direct2D1.RenderTarget)a;
            SharpDX.Direct2D1.DrawingStateBlock block = new SharpDX.Direct2D1.DrawingStateBlock(cqAG.NqA3.wqAm().OqAD());
            target.SaveDrawingState(block);

            return new YVS5.dVSP(new rVaK.dVau(delegate
            {
                target.RestoreDrawingState(block);
                block.Dispose();
            }), null);
        }

        public static TextRange Range(this nIFf.KIFQ a)
        {
            return new TextRange(a.DIFX, a.pIFZ);
        }

        public static Quaratia.Platform.AxMouseButtons AxMouseButton(this Quaratia.Win32Wrapper.Windows.MouseButton a)
        {
            switch (a)
            {
                case Quaratia.Win32Wrapper.Windows.MouseButton.Left:
                    return Quaratia.Platform.AxMouseButtons.Left;
                case Quaratia.Win32Wrapper.Windows.MouseButton.Right:
                    return Quaratia.Platform.AxMouseButtons.Right;
                case Quaratia.Win32Wrapper.Windows.MouseButton.Middle:
                    return Quaratia.Platform.AxMouseButtons.Middle;
                case Quaratia.Win32Wrapper.Windows.MouseButton.Other:
                    return Quaratia.Platform.AxMouseButtons.None;
                case Quaratia.Win32Wrapper.Windows.MouseButton.XButton1:
                    return Quaratia.Platform.AxMouseButtons.XButton1;
                case Quaratia.Win32Wrapper.Windows.MouseButton.XButton2:
                    return Quaratia.Platform.AxMouseButtons.XButton2;
                default:
                    throw new System.ArgumentException("Unsupported mouse button", nameof(a));
            }
        }

        /// <summary>
        /// When several buttons are down, only one is reported, by priority: left, right, middle,
        /// X1, X2. With left and right both down the result is Left. Shift and Control flags do not
        /// affect the result.
        /// </summary>
        public static Quaratia.Platform.AxMouseButtons AxMouseButton(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            if (a.MK_LBUTTON())
            {
                return Quaratia.Platform.AxMouseButtons.Left;
            }
            else if (a.MK_RBUTTON())
            {
                return Quaratia.Platform.AxMouseButtons.Right;
            }
            else if (a.MK_MBUTTON())
            {
                return Quaratia.Platform.AxMouseButtons.Middle;
            }
            else if (a.MK_XBUTTON1())
            {
                return Quaratia.Platform.AxMouseButtons.XButton1;
            }
            else if (a.MK_XBUTTON2())
            {
                return Quaratia.Platform.AxMouseButtons.XButton2;
            }
            return Quaratia.Platform.AxMouseButtons.None;
        }

        public static bool MK_LBUTTON(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_LBUTTON);
        }

        public static bool MK_RBUTTON(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_RBUTTON);
        }

        public static bool MK_SHIFT(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_SHIFT);
        }

        public static bool MK_CONTROL(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_CONTROL);
        }

        public static bool MK_MBUTTON(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_MBUTTON);
        }

        public static bool MK_XBUTTON1(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_XBUTTON1);
        }

        public static bool MK_XBUTTON2(this Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags a)
        {
            return a.HasFlag(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_XBUTTON2);
        }

        /// <summary>
        /// The pointer position is offset first and then divided by zoom: point (100, 50) with
        /// offset (20, 10) and zoom 2 gives (60, 30). The second constructor argument is fixed at 2
        /// in this overload.
        /// </summary>
        public static q1JU.P1J1 ActionContext(this KLOb.nLOj a, float zoom = 1f, global::Quaratia.Geometry.Vector2D ptOffset = default(global::Quaratia.Geometry.Vector2D))
        {
            return new q1JU.P1J1(AxMouseButton(a.WLOd()), 2L, (ToPointD(a.Point) + ptOffset) / (double)zoom, 0.0, 0.0, (double)hLHR.dLHC.zLb7(), 0.0, false);
        }

        public static q1JU.P1J1 ActionContext(this wLUp.ALU2 a, float zoom = 1f, global::Quaratia.Geometry.Vector2D ptOffset = default(global::Quaratia.Geometry.Vector2D))
        {
            return new q1JU.P1J1(AxMouseButton(a.MLOy()), 1L, (ToPointD(a.Point) + ptOffset) / (double)zoom, 0.0, 0.0, (double)hLHR.dLHC.zLb7(), 0.0, false);
        }

        /// <summary>
        /// The second argument is 1 when JLU4() is true and 0 otherwise.
        /// </summary>
        public static q1JU.P1J1 ActionContext(this XLUl.nLUK a, float zoom = 1f, global::Quaratia.Geometry.Vector2D ptOffset = default(global::Quaratia.Geometry.Vector2D))
        {
            return new q1JU.P1J1(AxMouseButton(a.dLU6()), a.JLU4() ? 1L : 0L, (ToPointD(a.Point) + ptOffset) / (double)zoom, 0.0, 0.0, (double)hLHR.dLHC.zLb7(), 0.0, false);
        }

        /// <summary>
        /// The scaled pLOC() amount goes into exactly one of two slots: when pLOP() is true it
        /// fills the second value, truncated to int, and otherwise the first, negated. With pLOC()
        /// 120 and zoom 1.5 this gives num 180 or delta -180. Truncation can zero small values: 1 ×
        /// 0.5 gives num 0.
        /// </summary>
        public static q1JU.P1J1 ActionContext(this CLOX.VLOW a, global::Quaratia.Geometry.Vector2D pt, float zoom = 1f)
        {
            float delta;
            int num;
            if (a.pLOP())
            {
                delta = 0f;
                num = (int)(a.pLOC() * zoom);
            }
            else
            {
                delta = (float)(-a.pLOC() * zoom);
                num = 0;
            }

            return new q1JU.P1J1(Quaratia.Platform.AxMouseButtons.None, 0L, pt, (double)delta, (double)num, (double)hLHR.dLHC.zLb7(), 0.0, false);
        }

        public static q1JU.P1J1 ActionContext(this gLYl.OLYK a, global::Quaratia.Geometry.Vector2D pt, double time, bool isPressed = false)
        {
            return new q1JU.P1J1(Quaratia.Platform.AxMouseButtons.None, 0L, pt, 0.0, 0.0, (double)hLHR.dLHC.zLb7(), time, isPressed);
        }

        /// <summary>
        /// Reads Shift, Control and Menu (the Win32 Alt key) and writes them to the same setters
        /// that KeyArgs(object) uses for those keys.
        /// </summary>
        private static void SetModifierKeys(object args)
        {
            sLHn.RLHv state = hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.SHIFT);
            ((S18i.p18b)args).s18D(state.ULHe());

            state = hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.CONTROL);
            ((S18i.p18b)args).H18a(state.ULHe());

            state = hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.MENU);
            ((S18i.p18b)args).H18u(state.ULHe());
        }

        /// <summary>
        /// Builds a flag set from the current Shift, Control and Alt state each time it is read.
        /// The value is not cached.
        /// </summary>
        public static Quaratia.Constants.AxKeys ModifierKeys
        {
            get
            {
                Quaratia.Constants.AxKeys keys = Quaratia.Constants.AxKeys.None;
                if (hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.SHIFT).ULHe())
                {
                    keys |= Quaratia.Constants.AxKeys.Shift;
                }
                if (hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.CONTROL).ULHe())
                {
                    keys |= Quaratia.Constants.AxKeys.Control;
                }
                if (hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.MENU).ULHe())
                {
                    keys |= Quaratia.Constants.AxKeys.Alt;
                }
                return keys;
            }
        }

        public static S18i.p18b KeyArgs(this xLUw.JLUE a, bool isUp)
        {
            // On key-up, kLUu takes precedence when it has a value, and Key is used otherwise.
            Quaratia.Win32Wrapper.User32.VirtualKey key = ((isUp && a.kLUu.HasValue) ? a.kLUu.Value : a.Key);
            Quaratia.Constants.AxKeys a2 = global::Quaratia.Constants.AxKeysExtensions.FromInt32((int)key);
            S18i.p18b result = new S18i.p18b(a2, default(char?));
            SetModifierKeys(result);
            return result;
        }

        public static S18i.p18b KeyArgs(this GLUU.ELU1 a)
        {
            Quaratia.Constants.AxKeys a2 = global::Quaratia.Constants.AxKeysExtensions.FromInt32(a.Key);
            S18i.p18b result = new S18i.p18b(a2, default(char?));
            SetModifierKeys(result);
            return result;
        }

        /// <summary>
        /// Returns null while Control or Alt is held, so shortcut keystrokes produce no text. The
        /// code point is converted before that check, and char.ConvertFromUtf32 throws for
        /// surrogate or out-of-range values even when a modifier is down.
        /// </summary>
        public static j1J6.r1JR TextInputArgs(this GLUU.ELU1 a)
        {
            bool control = hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.CONTROL).ULHe();
            bool alt = hLHR.dLHC.OLjw(Quaratia.Win32Wrapper.User32.VirtualKey.MENU).ULHe();
            string text = char.ConvertFromUtf32(a.sLUq());

            if (!(control || alt))
            {
                return new j1J6.r1JR(text);
            }
            return null;
        }

        /// <summary>
        /// The object must implement the Windows Forms IDataObject, and ToClipboardPackage below
        /// wraps it the same way.
        /// </summary>
        public static G1Ch.m1Cm ToDataPackage(this object a)
        {
            return new G1Ch.m1Cm(new iqMd.yqMt((System.Windows.Forms.IDataObject)a));
        }

        public static G1Ch.m1Cm ToClipboardPackage(this object a)
        {
            return new G1Ch.m1Cm(new iqMd.yqMt((System.Windows.Forms.IDataObject)a));
        }

        /// <summary>
        /// Accepts any object, which is first placed in a new Windows Forms DataObject.
        /// </summary>
        public static G1Ch.m1Cm WrapDataPackage(this object a)
        {
            return new G1Ch.m1Cm(new iqMd.yqMt(new System.Windows.Forms.DataObject(a)));
        }

        public static System.Runtime.InteropServices.ComTypes.IDataObject ToNativeDataObject(this object a)
        {
            return (System.Runtime.InteropServices.ComTypes.IDataObject)((G1Ch.m1Cm)a).J1CC().NativeObject;
        }

        public static float Scale(this cLLg.ALLr packet)
        {
            // Divides the reported value by 96, the Windows baseline DPI, so 144 gives a scale of
            // 1.5.
            return packet.xLLN() / 96f;
        }
    }
}
