/*
 * Wraps another drawing context and desaturates colour on the way through. Pens, brushes, dot
 * colours and shadow colours are passed through WithSaturation, using the saturation read from the
 * current ElementStyle. Images and cached layers get either a cached colour matrix or a
 * DrawingOptions scope carrying that saturation. Rectangles and lines are built into GraphicsPath
 * objects and sent through FillPath or DrawPath, so they go through the same saturation step.
 * Transform, clip, state, measurement and most property calls are forwarded unchanged to the inner
 * context, and assigning Style rebuilds the cached image matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.PresenceGraphic.Elements;
using TextFormat = global::TextFormatting.TextFormat;
using RectangleD = global::Geometry.Rect;

namespace Quaratia.Platform.CSSGeneration.Animation
{
    /// <summary>
    /// Composes an IDrawingContext to convert all drawn elements from color to grayscale.
    /// </summary>
    public class ColorSaturationContext : IDrawingContext, INativeObjectProvider, IDisposable
    {
        /// <summary>
        /// Colour matrix built from the clamped saturation of the style. It is rebuilt only when
        /// Style is assigned, and the image overloads use it, cloning it before they change
        /// anything.
        /// </summary>
        private double[][] _grayscaleMatrix;
        private ElementStyle _style;
        private readonly IDrawingContext _innerContext;
        /// <summary>
        /// Kept on this wrapper only; unlike most properties here, it is not forwarded to the inner
        /// context.
        /// </summary>
        private bool _forceStroking;

        #region Static Methods
        /// <summary>
        /// Takes untyped arguments and casts them, so a context that is not an IDrawingContext or a
        /// style that is not an ElementStyle throws InvalidCastException. With enabled false or a
        /// null style, the caller gets the original context back unwrapped.
        /// </summary>
        public static IDrawingContext CreateInstance(object context, object style, bool enabled = true)
        {
            // When disabled, or without a style, return the same context (i.e. do not perform any grayscale conversion)
            if (!enabled || style == null)
                return (IDrawingContext)context;
            return new ColorSaturationContext((IDrawingContext)context, (ElementStyle)style);
        }
        #endregion

        /// <summary>
        /// ColorSaturation reads the style on every drawing call, but the image matrix is rebuilt
        /// only in this setter.
        /// </summary>
        public ElementStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                UpdateGrayscaleMatrix();
            }
        }

        /// <summary>
        /// Read fresh at each call and not clamped, unlike the value the matrix is built from.
        /// </summary>
        private double ColorSaturation
        {
            get { return StyleValues.ColorSaturation(Style); }
        }

        private string FontFamily
        {
            get { return Style.FontFamily().Value; }
        }

        public IDrawingContext InnerContext
        {
            get { return _innerContext; }
        }

        #region Constructors
        /// <summary>
        /// Private, so instances come only through CreateInstance. Style is assigned before the
        /// inner context; this order works because the setter's matrix update reads only the style.
        /// </summary>
        private ColorSaturationContext(IDrawingContext innerContext, ElementStyle style)
        {
            FeatureCheck.Full();
            this.Style = style;
            this._innerContext = innerContext;
        }
        #endregion

        private void UpdateGrayscaleMatrix()
        {
            // Negative saturation is clamped to 0 for the matrix, so -0.3 builds the same matrix
            // as 0.
            double colorSaturation = ColorSaturation < 0 ? 0 : ColorSaturation;
            this._grayscaleMatrix = Color.CreateGrayscaleMatrix(colorSaturation);
        }

        /// <summary>
        /// Releases nothing and does not dispose the inner context, so whoever created that context
        /// keeps ownership of it.
        /// </summary>
        public void Dispose()
        {
        }

        #region IDrawingContext Interface

        public void DrawPath(Pen pen, GraphicsPath graphicsPath)
        {
            // Wraps the single path in a list so the saturation step lives only in DrawPaths.
            DrawPaths(pen, new List<GraphicsPath> { graphicsPath });
        }

        public void DrawPaths(Pen pen, List<GraphicsPath> graphicsPaths)
        {
            // The inner context strokes a copy of the pen adjusted to the style's saturation, not
            // the caller's pen.
            Pen saturatedPen = pen.WithSaturation(ColorSaturation);
            InnerContext.DrawPaths(saturatedPen, graphicsPaths);
        }

        public bool ForceStroking
        {
            get { return _forceStroking; }
            set { _forceStroking = value; }
        }

        public void FillPath(Brush brush, GraphicsPath graphicsPath)
        {
            // The fill is dropped entirely, without calling the inner context, when
            // Util.Approximately(-ColorSaturation, 1e-05) holds; FillPaths applies the same test.
            if (Util.Approximately(-ColorSaturation, 1e-05))
                return;
            Brush saturatedBrush = brush.WithSaturation(ColorSaturation);
            InnerContext.FillPath(saturatedBrush, graphicsPath);
        }

        public void FillPaths(Brush brush, List<GraphicsPath> graphicsPaths)
        {
            if (!Util.Approximately(-ColorSaturation, 1e-05))
            {
                Brush saturatedBrush = brush.WithSaturation(ColorSaturation);
                InnerContext.FillPaths(saturatedBrush, graphicsPaths);
            }
        }

        public void FillRectangles(Brush brush, params RectangleD[] rects)
        {
            // Each rectangle goes separately through FillRectangle, and so through FillPath's skip
            // test and saturation. An empty array draws nothing.
            foreach (RectangleD rect in rects)
            {
                FillRectangle(brush, rect);
            }
        }

        public void FillRectangle(Brush brush, double x, double y, double width, double height)
        {
            RectangleD rect = new RectangleD(x, y, width, height);
            // Builds a closed quad path so rectangles share the path fill route instead of calling
            // a rectangle fill on the inner context.
            GraphicsPath graphicsPath = new GraphicsPath(default(Length?), BoxModel.BorderBox);
            graphicsPath.AddQuad((Quad)rect);
            graphicsPath.CloseFigure();
            FillPath(brush, graphicsPath);
        }

        public void DrawString(string text, FontInformation font, Brush brush, RectangleD bounds)
        {
            RectangleD measuredBounds;
            // The measured bounds from ApplyFontFamily are not passed on; the inner context
            // receives the caller's original bounds.
            FontInformation styledFont = ApplyFontFamily(font, bounds, text, out measuredBounds);
            Brush saturatedBrush = brush.WithSaturation(ColorSaturation);
            InnerContext.DrawString(text, styledFont, saturatedBrush, bounds);
        }

        public void DrawString(string text, FontInformation font, Brush brush, RectangleD bounds, TextFormat format)
        {
            RectangleD measuredBounds;
            FontInformation styledFont = ApplyFontFamily(font, bounds, text, out measuredBounds);
            Brush saturatedBrush = brush.WithSaturation(ColorSaturation);
            InnerContext.DrawString(text, styledFont, saturatedBrush, bounds, format);
        }

        private FontInformation ApplyFontFamily(FontInformation font, RectangleD bounds, string text, out RectangleD measuredBounds)
        {
            FontInformation result = font;
            measuredBounds = bounds;
            // The style's family replaces the caller's only when it differs from the string-table
            // entry. Otherwise the caller's font and bounds come back as they were.
            if (FontFamily != StringTable.Get(207888))
            {
                FontInformation styledFont = new FontInformation(FontFamily, font.Size);
                styledFont.FontStyle = font.FontStyle;
                result = styledFont;
                // The height is taken from a wrapped measurement at the bounds width. For example,
                // a box 100 wide gets the height of the text wrapped to 100 in the new family.
                TextMeasurement measurement = MeasureString(text, result, measuredBounds.Width, true);
                measuredBounds.Height = measurement.Height;
            }
            return result;
        }

        public void DrawEllipse(Pen pen, RectangleD bounds)
        {
            // Ellipses are not supported through this wrapper; callers get NotSupportedException
            // instead of a pass-through.
            throw new NotSupportedException();
        }

        public void FillEllipse(Brush brush, RectangleD bounds)
        {
            throw new NotSupportedException();
        }

        //  IRendererContext
        public bool IsGraphicRendering
        {
            get
            {
                // Pure pass-through; the wrapper keeps no copy of this flag.
                return InnerContext.IsGraphicRendering;
            }
            set
            {
                InnerContext.IsGraphicRendering = value;
            }
        }

        public void DrawDot(double x, double y, double radius, Color color, bool filled = false)
        {
            // Only the dot colour is adjusted; position, radius and the fill flag pass unchanged.
            InnerContext.DrawDot(x, y, radius, color.WithSaturation(ColorSaturation), filled);
        }

        public void ClearRectangle(RectangleD rect = default(RectangleD))
        {
            InnerContext.ClearRectangle(rect);
        }

        public void Flush()
        {
            InnerContext.Flush();
        }

        public RectangleD GetShadowBounds(RectangleD rect, Shadow shadow)
        {
            return InnerContext.GetShadowBounds(rect, shadow);
        }

        public void DrawShadow(RectangleD rect, List<GraphicsPath> graphicsPaths, double opacity, Shadow shadow)
        {
            // Copies the shadow, passing null for each nullable setting and supplying only the
            // saturated colour.
            Shadow saturatedShadow = shadow.Copy(default(bool?), default(double?), default(double?), default(double?), default(double?), shadow.Color.WithSaturation(ColorSaturation));
            InnerContext.DrawShadow(rect, graphicsPaths, opacity, saturatedShadow);
        }

        public double TextScaleFactor
        {
            get { return InnerContext.TextScaleFactor; }
            set { InnerContext.TextScaleFactor = value; }
        }

        public bool Antialias
        {
            get { return InnerContext.Antialias; }
            set { InnerContext.Antialias = value; }
        }

        public DrawingOptions Options
        {
            get
            {
                // Unlike the other forwards, Options tolerates a null inner context: the getter
                // returns null and the setter does nothing.
                IDrawingContext innerContext = InnerContext;
                if (innerContext == null)
                    return null;
                return innerContext.Options;
            }
            set
            {
                if (InnerContext != null)
                    InnerContext.Options = value;
            }
        }

        public void DrawImage(WpfImage image, RectangleD bounds, double[][] colorMatrix)
        {
            // The caller's colorMatrix is ignored. When the saturation test fails, the cached
            // grayscale matrix is used; when it holds, the plain two-argument inner overload draws
            // the image.
            if (!Util.Approximately(ColorSaturation, 1e-05))
            {
                InnerContext.DrawImage(image, bounds, _grayscaleMatrix);
            }
            else
            {
                InnerContext.DrawImage(image, bounds);
            }
        }

        public void DrawImage(WpfImage image, RectangleD bounds, double opacity)
        {
            if (!Util.Approximately(ColorSaturation, 1e-05))
            {
                // Rows are cloned so the opacity write below does not alter the shared
                // _grayscaleMatrix used by later calls.
                double[][] colorMatrix = _grayscaleMatrix.Select(row => (double[])row.Clone()).ToArray();
                // The fourth diagonal entry takes the opacity. For example, 0.5 puts 0.5 at [3][3]
                // of the copy, while the other entries stay as in the grayscale matrix.
                colorMatrix[3][3] = opacity;
                InnerContext.DrawImage(image, bounds, colorMatrix);
            }
            else
            {
                InnerContext.DrawImage(image, bounds, opacity);
            }
        }

        public void DrawImage(WpfImage image, RectangleD destinationRectangle, RectangleD sourceRectangle, double[][] colorMatrix = null)
        {
            // When the saturation test holds, the caller's colorMatrix passes straight through.
            // Otherwise the matrix is replaced by null and the saturation travels in
            // DrawingOptions instead.
            if (Util.Approximately(ColorSaturation, 1e-05))
            {
                InnerContext.DrawImage(image, destinationRectangle, sourceRectangle, colorMatrix);
                return;
            }
            DrawingOptions options = new DrawingOptions();
            options.ColorSaturation = ColorSaturation;
            // The scope is applied to this wrapper, whose Options setter forwards to the inner
            // context. It ends with the using block, after the draw.
            using (DrawingOptionsScope.Apply(this, options))
            {
                InnerContext.DrawImage(image, destinationRectangle, sourceRectangle, null);
            }
        }

        public void DrawLayer(CachedLayer layer, RectangleD bounds, bool highQuality)
        {
            // The scope stays null when no saturation change applies. A using block on null simply
            // skips disposal, so one code path serves both cases.
            IDisposable scope = null;
            if (!Util.Approximately(ColorSaturation, 1e-05))
            {
                DrawingOptions options = new DrawingOptions();
                options.ColorSaturation = ColorSaturation;
                // Unlike the source-rectangle DrawImage, this scope targets the inner context
                // directly rather than this wrapper.
                scope = DrawingOptionsScope.Apply(InnerContext, options);
            }
            using (scope)
            {
                InnerContext.DrawLayer(layer, bounds, highQuality);
            }
        }

        public void DrawLine(Pen pen, double x1, double y1, double x2, double y2)
        {
            GraphicsPath graphicsPath = new GraphicsPath(default(Length?), BoxModel.BorderBox);
            // The path carries the pen width as its stroke width before DrawPath strokes it with
            // the saturated pen.
            graphicsPath.SetStrokeWidth(new Length(pen.Width));
            graphicsPath.AddLine(x1, y1, x2, y2);
            DrawPath(pen, graphicsPath);
        }

        public void DrawRectangle(Pen pen, double x, double y, double width, double height)
        {
            GraphicsPath graphicsPath = new GraphicsPath(default(Length?), BoxModel.BorderBox);
            RectangleD rect = new RectangleD(x, y, width, height);
            // Three edges are added explicitly; CloseFigure supplies the fourth, from bottom-left
            // back to top-left.
            graphicsPath.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
            graphicsPath.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
            graphicsPath.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            graphicsPath.CloseFigure();
            DrawPath(pen, graphicsPath);
        }

        public object NativeObject
        {
            // Requires the inner context to implement INativeObjectProvider; if it does not, the
            // cast throws InvalidCastException.
            get { return ((INativeObjectProvider)InnerContext).NativeObject; }
        }

        public RectangleD ClipBounds
        {
            get { return InnerContext.ClipBounds; }
        }

        public IEnumerable<RectangleD> ClipRectangles
        {
            get { return InnerContext.ClipRectangles; }
        }

        public double Width
        {
            get { return InnerContext.Width; }
        }

        public double Height
        {
            get { return InnerContext.Height; }
        }

        public InterpolationMode InterpolationMode
        {
            get
            {
                return InnerContext.InterpolationMode;
            }
            set
            {
                InnerContext.InterpolationMode = value;
            }
        }

        #endregion

        #region IImageDrawingContext Interface
        public void Clear(Color color)
        {
            InnerContext.Clear(color);
        }

        public void DrawImage(WpfImage image, double x, double y, double width, double height)
        {
            // Routes through the bounds overload and then the colour-matrix overload, so the
            // saturation choice is made in one place.
            DrawImage(image, new RectangleD(x, y, width, height));
        }

        public void DrawImage(WpfImage image, Vector2 location)
        {
            DrawImage(image, new RectangleD(location, image.Size));
        }

        public void DrawImage(WpfImage image, RectangleD bounds)
        {
            // This 5x5 identity matrix goes to the colorMatrix overload, which ignores it and
            // chooses the grayscale matrix or a plain draw itself.
            DrawImage(image, bounds, new double[][] { new double[] { 1, 0, 0, 0, 0 },
                                                      new double[] { 0, 1, 0, 0, 0 },
                                                      new double[] { 0, 0, 1, 0, 0 },
                                                      new double[] { 0, 0, 0, 1, 0 },
                                                      new double[] { 0, 0, 0, 0, 1 } });
        }

        public TextMeasurement MeasureString(string text, FontInformation font, double maxWidth, bool wrap = true)
        {
            return InnerContext.MeasureString(text, font, maxWidth, wrap);
        }
        #endregion

        public DrawingState Save()
        {
            // The saved state belongs to the inner context; ForceStroking and Style on this
            // wrapper are not part of it.
            return InnerContext.Save();
        }

        public void ResetTransform()
        {
            InnerContext.ResetTransform();
        }

        public void Restore(DrawingState state)
        {
            InnerContext.Restore(state);
        }

        public void ScaleTransform(double sx, double sy)
        {
            InnerContext.ScaleTransform(sx, sy);
        }

        public void SetClip(RectangleD rect, CombineMode combineMode)
        {
            InnerContext.SetClip(rect, combineMode);
        }

        public void SetClip(GraphicsPath graphicsPath, CombineMode combineMode)
        {
            InnerContext.SetClip(graphicsPath, combineMode);
        }

        public void SetClip(IEnumerable<GraphicsPath> graphicsPaths, CombineMode combineMode, bool union)
        {
            InnerContext.SetClip(graphicsPaths, combineMode, union);
        }

        public void ResetClip()
        {
            InnerContext.ResetClip();
        }

        public void TransformPoints(AxCoordinateSpace destinationSpace, AxCoordinateSpace sourceSpace, Vector2[] points)
        {
            InnerContext.TransformPoints(destinationSpace, sourceSpace, points);
        }

        public void TranslateTransform(Vector2 t)
        {
            TranslateTransform(t.X, t.Y);
        }

        public void TranslateTransform(double dx, double dy)
        {
            InnerContext.TranslateTransform(dx, dy);
        }

        public void RotateTransform(double angle)
        {
            InnerContext.RotateTransform(angle);
        }

        public void SetOpacity(double opacity)
        {
            InnerContext.SetOpacity(opacity);
        }

        public bool PixelSnapping
        {
            get { return InnerContext.PixelSnapping; }
            set { InnerContext.PixelSnapping = value; }
        }

        public void DrawLine(Pen pen, Vector2 p1, Vector2 p2)
        {
            DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
        }

        public void DrawLines(Pen pen, Vector2[] points)
        {
            // n points draw n-1 segments, each as its own path, so 4 points give 3 lines. With
            // fewer than two points, nothing is drawn.
            for (int i = 0; i < points.Length - 1; i++)
            {
                DrawLine(pen, points[i], points[i + 1]);
            }
        }

        public void DrawRectangle(Pen pen, RectangleD rect)
        {
            DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void DrawRectangle(Pen pen, int x, int y, int width, int height)
        {
            // Integer coordinates are widened to double and take the same path route as the double
            // overload.
            DrawRectangle(pen, (double)x, (double)y, (double)width, (double)height);
        }

        public void FillRectangle(Brush brush, RectangleD rect)
        {
            FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void FillRectangle(Brush brush, int x, int y, int width, int height)
        {
            FillRectangle(brush, (double)x, (double)y, (double)width, (double)height);
        }

        public void SetTransform(Quad source, Quad destination)
        {
            InnerContext.SetTransform(source, destination);
        }
    }
}
