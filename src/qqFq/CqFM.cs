/*
 * Implements a drawing surface on a Direct2D DeviceContext: shapes, text and images are drawn on
 * whatever context JqFu returns, and the transform, opacity and clip state are kept in fields.
 * Clips and opacity go through a stack of BqfK entries pushed as Direct2D layers, and dFgj
 * intersects their recorded bounds to get the visible area. bFgz starts a shadow by swapping the
 * current context for a ShadowLayer's offscreen bitmap. OFNx ends it by compositing that bitmap
 * over an offset, blurred copy onto the parent and restoring the parent, so the two calls must be
 * paired. Save and XFg0 record and restore the drawing state, the shadow layer and the layer
 * depth. Images are drawn through chains of scale, crop and color-matrix effects created on the
 * parent context.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace qqFq
{
    // SharpDX's Direct2D geometries; the global namespaces Geometry and PathGeometry would hide them.
    using Geometry = global::SharpDX.Direct2D1.Geometry;
    using PathGeometry = global::SharpDX.Direct2D1.PathGeometry;

    public partial class CqFM : xAkU.PAk1, ttR.INativeWrapper, IDisposable
    {
        /// <summary>
        /// The context all drawing goes to. While a shadow is open, bFgz replaces it with the
        /// shadow layer's offscreen context, and OFNx puts the parent back.
        /// </summary>
        private DeviceContext _deviceContext;
        private Quaratia.Platform.RichTextServices.LineHeightOptions _lineHeight;
        private bool _isLayerPushed;
        /// <summary>
        /// Decides whether Dispose ends drawing and releases the context. A false value leaves both
        /// to the caller.
        /// </summary>
        private bool _endDrawOnDispose;
        /// <summary>
        /// Opacity of the innermost opacity layer, starting at 1. PushLayer divides a new layer's
        /// opacity by this value, and PopLayer resets it.
        /// </summary>
        private float _opacity;
        /// <summary>
        /// Clip rectangles from the constructor, kept in device space. Null makes KFgb fall back to
        /// the single rectangle from dFgj.
        /// </summary>
        private List<global::Geometry.Rect> _clipBoundingRect;
        /// <summary>
        /// Page transform. Only sqFv with n set writes it. LqFf restores it and nFg4 converts
        /// points through it.
        /// </summary>
        private Matrix3x2 _transform;
        /// <summary>
        /// Fallback visible area used when no render bounds are given. It spans -65000 to 65000 on
        /// both axes.
        /// </summary>
        public static readonly global::Geometry.Rect qqsM;
        private bool _isPixelSnappingEnabled;
        private global::Geometry.Rect? _renderBounds;
        /// <summary>
        /// When true, PushLayer limits layer content to the canvas rectangle instead of an infinite
        /// rectangle.
        /// </summary>
        private bool _limitLayerBounds;
        /// <summary>
        /// When set, SetOpacity does nothing.
        /// </summary>
        private bool _isPageLayerPushed;
        /// <summary>
        /// When set, bFgz and NFNc return without changing any shadow state.
        /// </summary>
        private bool _isEffectPushed;
        private double _pageLayerOpacity;
        /// <summary>
        /// When set and JAZ1 returns false, the image draw methods route pixels through the matrix
        /// from xAZI.
        /// </summary>
        private yAZN.mAZg _colorTransform;
        /// <summary>
        /// Initial bounds of every new BqfK entry, spanning -1000 to 65000 on both axes, until oqfl
        /// replaces them. The field is writable.
        /// </summary>
        public static global::Geometry.Rect Rqsj;
        /// <summary>
        /// Holds the shadow settings and the offscreen target. XFg0 replaces it with the one stored
        /// in a saved state.
        /// </summary>
        private ShadowLayer _shadowLayer;
        /// <summary>
        /// Pushed layers in push order. OFNx and PopLayer read the entry returned by cVCr to decide
        /// what to pop and which opacity to restore.
        /// </summary>
        private List<BqfK> _layers;

        static CqFM()
        {
            dLvA.DLvO.MTTr();
            CqFM.qqsM = new global::Geometry.Rect(-65000.0, -65000.0, 130000.0, 130000.0);
            CqFM.Rqsj = new global::Geometry.Rect(-1000.0, -1000.0, 66000.0, 66000.0);
        }

        /// <summary>
        /// Returns the current context. Between bFgz and OFNx this is the shadow's offscreen
        /// context, not the one passed to the constructor.
        /// </summary>
        public DeviceContext JqFu()
        {
            return _deviceContext;
        }

        private void SetDeviceContext(DeviceContext value)
        {
            _deviceContext = value;
        }

        public Quaratia.Platform.RichTextServices.LineHeightOptions pqFa()
        {
            return _lineHeight;
        }

        public void TqFk(Quaratia.Platform.RichTextServices.LineHeightOptions value)
        {
            _lineHeight = value;
        }

        private void SetLayerPushed(bool value)
        {
            _isLayerPushed = value;
        }

        public bool FqF6()
        {
            return _endDrawOnDispose;
        }

        private void SetEndDrawOnDispose(bool value)
        {
            _endDrawOnDispose = value;
        }

        public float OqF4()
        {
            return _opacity;
        }

        private void SetOpacityValue(float value)
        {
            _opacity = value;
        }

        public Matrix3x2 CqF2()
        {
            return _transform;
        }

        private void SetPageTransform(Matrix3x2 value)
        {
            _transform = value;
        }

        /// <summary>
        /// Sets the opacity, transform and layer defaults first, then the clip list, render bounds
        /// and context. The shadow layer starts inactive because Active defaults to false.
        /// </summary>
        public CqFM(DeviceContext deviceContext, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeight, IEnumerable<global::Geometry.Rect> clipBoundingRect = null, global::Geometry.Rect? renderBounds = null, bool endDrawOnDispose = true, bool limitLayerBounds = false)
        {
            _opacity = 1f;
            _transform = Matrix3x2.Identity;
            _pageLayerOpacity = 1.0;
            _layers = new List<BqfK>();
            List<global::Geometry.Rect> list;
            // A null clip argument is kept as null so KFgb can tell that no clip was given.
            // Otherwise the rectangles are stored as a list produced by lVD1.
            if (clipBoundingRect == null)
            {
                list = null;
            }
            else
            {
                list = eVaz.mVap.lVD1<global::Geometry.Rect>(clipBoundingRect);
            }
            _clipBoundingRect = list;
            Xqsr(renderBounds);
            _deviceContext = deviceContext;
            SetEndDrawOnDispose(endDrawOnDispose);
            _shadowLayer = new ShadowLayer();
            _limitLayerBounds = limitLayerBounds;
        }

        public global::Geometry.Rect? eqsx()
        {
            return _renderBounds;
        }

        public void Xqsr(global::Geometry.Rect? value)
        {
            _renderBounds = value;
        }

        /// <summary>
        /// Computes the visible area in the current user space. It starts from the render bounds or
        /// qqsM and intersects them with each layer's mask bounds, mapped by the transform recorded
        /// when that mask was built. The device-space result is then mapped back through the
        /// inverse of the current transform. Example: render bounds (0,0,100,100), no layers and a
        /// current scale of 2 give (0,0,50,50).
        /// </summary>
        public global::Geometry.Rect dFgj()
        {
            global::Geometry.Rect? renderBounds = eqsx();
            global::Geometry.Rect bounds = renderBounds.HasValue ? renderBounds.GetValueOrDefault() : qqsM;
            foreach (BqfK layer in _layers)
            {
                global::Geometry.Rect layerBounds = layer.Kqf2();
                // Layers pushed under an identity transform already have bounds in device space,
                // so the mapping is skipped.
                if (!layer.gqvx().IsIdentity)
                {
                    layerBounds = global::Quaratia.Platform.Tools.WindowsHelper.Transform(layer.gqvx(), layerBounds);
                }
                bounds = bounds.Intersection(layerBounds);
            }
            // The intersection is in device space. The inverse of the current transform turns it
            // back into the coordinates callers draw in.
            return global::Quaratia.Platform.Tools.WindowsHelper.Transform(Matrix3x2.Invert((Matrix3x2)JqFu().Transform), bounds);
        }

        /// <summary>
        /// Returns the clip rectangles in current user space. Without a clip list it wraps the dFgj
        /// rectangle with yVDZ.
        /// </summary>
        public IEnumerable<global::Geometry.Rect> KFgb()
        {
            if (_clipBoundingRect == null)
            {
                return eVaz.mVap.yVDZ<global::Geometry.Rect>(dFgj());
            }
            // The inverse is computed once here and captured by the lambda, which maps each stored
            // device-space rectangle.
            Matrix3x2 inverseTransform = Matrix3x2.Invert((Matrix3x2)JqFu().Transform);
            return eVaz.mVap.Select<global::Geometry.Rect, global::Geometry.Rect>(_clipBoundingRect, new LVaf.gVah<global::Geometry.Rect, global::Geometry.Rect>(rect => global::Quaratia.Platform.Tools.WindowsHelper.Transform(inverseTransform, rect)));
        }

        /// <summary>
        /// Returns the constant 72 whatever the state of the surface.
        /// </summary>
        public double zFgi()
        {
            return 72.0;
        }

        public double gFgB()
        {
            return 72.0;
        }

        public bool LFgG()
        {
            return _isPixelSnappingEnabled;
        }

        public void pFgE(bool value)
        {
            _isPixelSnappingEnabled = value;
        }

        /// <summary>
        /// Exposes this instance through the PAk1 interface.
        /// </summary>
        public xAkU.PAk1 pFgw()
        {
            return this;
        }

        public bool GFgt()
        {
            return _isPageLayerPushed;
        }

        public void vFgd(bool value)
        {
            _isPageLayerPushed = value;
        }

        public bool AFgm()
        {
            return _isEffectPushed;
        }

        public void JFgh(bool value)
        {
            _isEffectPushed = value;
        }

        public double mFgo()
        {
            return _pageLayerOpacity;
        }

        public void aFgQ(double value)
        {
            _pageLayerOpacity = value;
        }

        /// <summary>
        /// Opens a shadow redirection. It picks the area to render, sets up an offscreen bitmap at
        /// device resolution, adjusts the parent transform so that bitmap maps one-to-one onto
        /// device pixels, and makes the offscreen context current. OFNx must be called afterwards
        /// to composite and restore.
        /// </summary>
        public void bFgz(global::Geometry.Rect overrideBounds = default)
        {
            // A zero width or height, which includes the default argument, is replaced by a 2000
            // by 2000 square whose corner is at (-1000,-1000).
            if (global::Utilities.Numerics.NumericExtensions.IsZero(overrideBounds.Height, 1e-05) || global::Utilities.Numerics.NumericExtensions.IsZero(overrideBounds.Width, 1e-05))
            {
                overrideBounds = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(-1000d, -1000d), 2000d, 2000d);
            }
            // With the effect flag set, nothing is redirected and no context or transform changes.
            // Only the local bounds substitution above has happened.
            if (AFgm())
            {
                return;
            }
            RawMatrix3x2 current = _deviceContext.Transform;
            // Snapping applies when M11 or M12 is within 1e-5 of zero, as with an unrotated or
            // quarter-turned transform.
            bool snapToPixels = global::Utilities.Numerics.NumericExtensions.IsZero(current.M11, 1e-05f) || global::Utilities.Numerics.NumericExtensions.IsZero(current.M12, 1e-05f);
            double scale = GetScale(current);
            double inverseScale = 1d / scale;
            // The render area is the override rectangle intersected with the visible bounds
            // widened for the shadow, then combined with 5 through Rect's + operator.
            global::Geometry.Rect rect = overrideBounds.Intersection(_shadowLayer.ExpandForShadow(dFgj())) + 5d;
            global::Geometry.Rect clipBounds = rect.WA5K(false);
            // Only the size is multiplied by the device scale, so the bitmap holds device pixels.
            // Example: 100 by 50 at scale 2 becomes 200 by 100 at the same location.
            clipBounds = new global::Geometry.Rect(clipBounds.Location, clipBounds.Size * scale);
            // Scales by 1/scale about the clip origin, by moving the origin to zero, scaling and
            // moving it back. Combined with the parent transform, which itself scales by about
            // scale, the 200-pixel bitmap from a scale of 2 lands on 200 device pixels.
            Matrix3x2 newTransform = Matrix3x2.Translation(-(float)clipBounds.X, -(float)clipBounds.Y) * Matrix3x2.Scaling((float)inverseScale, (float)inverseScale) * Matrix3x2.Translation((float)clipBounds.X, (float)clipBounds.Y);
            // The parent transform is read before it is changed so that OFNx can restore it
            // exactly.
            RawMatrix3x2 parentTransform = JqFu().Transform;
            Matrix3x2 finalTransform = newTransform * (Matrix3x2)parentTransform;
            // This line changes the parent context, which is still current here. The swap to the
            // offscreen context happens below.
            JqFu().Transform = (RawMatrix3x2)finalTransform;
            // These four values are what CreateTarget and OFNx rely on, so they must be set before
            // CreateTarget runs.
            _shadowLayer.ParentContext = _deviceContext;
            _shadowLayer.Bounds = clipBounds;
            _shadowLayer.Scale = scale;
            _shadowLayer.ParentTransform = (Matrix3x2)parentTransform;
            // From here JqFu returns the offscreen context, while GetEffectContext returns the
            // parent, so bitmaps and effects are still created on the parent.
            _deviceContext = new DeviceContext(_shadowLayer.CreateTarget().NativePointer);
            // Moves the fractional part of the parent translation into the offscreen transform so
            // the composite lands on whole pixels. Example: M31 = 10.4 gives an offset of 0.4, the
            // parent becomes 10.0 and the offscreen translation gains 0.4. M31 = 10.6 gives -0.4
            // and the parent becomes 11.0.
            if (snapToPixels)
            {
                RawMatrix3x2 targetTransform = GetEffectContext().Transform;
                float offsetX = targetTransform.M31 - (float)Math.Round((double)targetTransform.M31);
                float offsetY = targetTransform.M32 - (float)Math.Round((double)targetTransform.M32);
                ShiftTranslation(GetEffectContext(), offsetX, offsetY);
                ShiftTranslation(JqFu(), -offsetX, -offsetY);
            }
            // The offscreen target starts cleared to the QAY8 color so only what is drawn
            // afterwards shows in the composite.
            JqFu().BeginDraw();
            JqFu().Clear(global::Quaratia.Platform.Tools.WindowsHelper.Color4(KABK.fABu.QAY8()));
        }

        /// <summary>
        /// Subtracts x and y from the translation part, so negative arguments move it the other
        /// way.
        /// </summary>
        private void ShiftTranslation(DeviceContext context, float x, float y)
        {
            RawMatrix3x2 transform = context.Transform;
            transform.M31 = transform.M31 - x;
            transform.M32 = transform.M32 - y;
            context.Transform = transform;
        }

        /// <summary>
        /// Gets one scale factor from a transform. With M21 near zero it uses |M11|. Otherwise it
        /// uses the square root of the absolute determinant. Example: a 90-degree rotation scaled
        /// by 2 (M11=0, M12=2, M21=-2, M22=0) gives sqrt(4) = 2.
        /// </summary>
        private double GetScale(RawMatrix3x2 m)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsZero(m.M21, 1e-05f))
            {
                return Math.Abs(m.M11);
            }
            return Math.Sqrt((double)Math.Abs(m.M11 * m.M22 - m.M21 * m.M12));
        }

        public void Clear(KABK.fABu color)
        {
            JqFu().Clear(global::Quaratia.Platform.Tools.WindowsHelper.Color4(color));
        }

        /// <summary>
        /// Finalization is suppressed whether or not the context is released. With the end-draw
        /// flag off, the context stays open and owned by the caller.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            if (!FqF6())
            {
                return;
            }
            JqFu().EndDraw();
            ((DisposeBase)JqFu()).Dispose();
            // After this JqFu returns null, so the surface cannot draw any more.
            SetDeviceContext(null);
        }

        /// <summary>
        /// Strokes the ellipse inscribed in the rectangle. Brushes that come with a transform are
        /// rejected with an ArgumentException before anything is drawn. The stroke style and brush
        /// are disposed in reverse order even on that throw.
        /// </summary>
        public void aFgW(AxShape.AxLinePen pen, global::Geometry.Rect rectangle)
        {
            Brush brush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(pen.qAnO(), JqFu(), out global::Geometry.Matrix? brushTransform);
            try
            {
                StrokeStyle strokeStyle = global::Quaratia.Platform.Tools.WindowsHelper.ToStrokeStyle(pen);
                try
                {
                    if (brushTransform.HasValue)
                    {
                        throw new ArgumentException(lLQ0.ELQe.ULf1(550658));
                    }
                    JqFu().DrawEllipse(global::Quaratia.Platform.Tools.WindowsHelper.Ellipse(rectangle), brush, (float)pen.Width, strokeStyle);
                }
                finally
                {
                    if (strokeStyle != null)
                    {
                        strokeStyle.Dispose();
                    }
                }
            }
            finally
            {
                if (brush != null)
                {
                    brush.Dispose();
                }
            }
        }

        public yAZN.mAZg zFgn()
        {
            return _colorTransform;
        }

        public void uFge(yAZN.mAZg value)
        {
            _colorTransform = value;
        }

        /// <summary>
        /// Draws at the image's own size with the value 1.0, which the three-argument overload
        /// passes on as full bitmap opacity.
        /// </summary>
        public void bFg8(EAkj.xAkT img, global::Quaratia.Geometry.Vector2D location)
        {
            bFg8(img, new global::Geometry.Rect(location, img.Size), 1.0);
        }

        /// <summary>
        /// Builds Direct2D's 5x4 color matrix from a jagged array read as 4 rows of 5 values, so
        /// entry Mij takes m[j-1][i-1]. Example: m[3][3] becomes M44, the alpha-to-alpha term, and
        /// m[0][4] becomes M51, a red offset. Fewer than 4 rows or 5 columns throws
        /// IndexOutOfRangeException.
        /// </summary>
        public RawMatrix5x4 nqFs(double[][] m)
        {
            RawMatrix5x4 matrix = default(RawMatrix5x4);
            matrix.M11 = (float)m[0][0];
            matrix.M12 = (float)m[1][0];
            matrix.M13 = (float)m[2][0];
            matrix.M14 = (float)m[3][0];
            matrix.M21 = (float)m[0][1];
            matrix.M22 = (float)m[1][1];
            matrix.M23 = (float)m[2][1];
            matrix.M24 = (float)m[3][1];
            matrix.M31 = (float)m[0][2];
            matrix.M32 = (float)m[1][2];
            matrix.M33 = (float)m[2][2];
            matrix.M34 = (float)m[3][2];
            matrix.M41 = (float)m[0][3];
            matrix.M42 = (float)m[1][3];
            matrix.M43 = (float)m[2][3];
            matrix.M44 = (float)m[3][3];
            matrix.M51 = (float)m[0][4];
            matrix.M52 = (float)m[1][4];
            matrix.M53 = (float)m[2][4];
            matrix.M54 = (float)m[3][4];
            return matrix;
        }

        /// <summary>
        /// Draws the whole image into rect through a color-matrix effect. With an active shadow,
        /// the effect becomes the composite's foreground input. Otherwise the image is scaled from
        /// its size times uqHJ to the rect size and drawn at the rect location.
        /// </summary>
        public void bFg8(EAkj.xAkT img, global::Geometry.Rect rect, double[][] colorMatrix)
        {
            global::Quaratia.Platform.Win32.Direct2d.AxImage image = (global::Quaratia.Platform.Win32.Direct2d.AxImage)(object)img;
            Effect colorMatrixEffect = CreateColorMatrixEffect(colorMatrix);
            try
            {
                if (_shadowLayer != null && _shadowLayer.Active)
                {
                    // The bitmap comes at its default size, because DrawThroughShadow sizes it
                    // through the destination rectangle.
                    YVS5.dVSP release = AcquireBitmap(image, null, out Bitmap cached);
                    try
                    {
                        DrawThroughShadow(cached, global::Quaratia.Platform.Tools.WindowsHelper.Vector(rect.Location), rect.Size, colorMatrixEffect);
                        // Returning inside try still runs both finally blocks, so the bitmap is
                        // released before the color effect is disposed.
                        return;
                    }
                    finally
                    {
                        if (release != null)
                        {
                            ((IDisposable)release).Dispose();
                        }
                    }
                }
                Effect effect = CreateScaleEffect(rect.Size, image.Size * image.uqHJ(), out float xScale, out float yScale);
                try
                {
                    // The source is the full image, so the crop in DrawScaledImage covers the
                    // whole scaled output.
                    DrawScaledImage(image, new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, img.Size), xScale, yScale, global::Quaratia.Platform.Tools.WindowsHelper.Vector(rect.Location), effect, colorMatrixEffect);
                }
                finally
                {
                    if (effect != null)
                    {
                        effect.Dispose();
                    }
                }
            }
            finally
            {
                if (colorMatrixEffect != null)
                {
                    colorMatrixEffect.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws the image into rect. The value named scale is passed as DrawBitmap's opacity, and
        /// in the color path it is written into m[3][3], the alpha multiplier.
        /// </summary>
        public void bFg8(EAkj.xAkT img, global::Geometry.Rect rect, double scale)
        {
            // UU1c can handle the draw by itself. A true result means nothing more is drawn here.
            if (VUyP.qUy6.UU1c(this, img, rect, scale, (KABK.fABu?)null))
            {
                return;
            }
            global::Quaratia.Platform.Win32.Direct2d.AxImage image = (global::Quaratia.Platform.Win32.Direct2d.AxImage)(object)img;
            // An active color transform sends the draw through the color-matrix overload, with the
            // alpha term replaced by the scale value.
            if (zFgn() != null && !zFgn().JAZ1())
            {
                double[][] colorMatrix = zFgn().xAZI();
                colorMatrix[3][3] = scale;
                bFg8(img, rect, colorMatrix);
                return;
            }
            // The bitmap is requested at the destination size multiplied by pqTr.
            YVS5.dVSP release = AcquireBitmap(image, new global::Geometry.Size2D?(rect.Size * image.pqTr()), out Bitmap cached);
            try
            {
                ((RenderTarget)JqFu()).DrawBitmap(cached, global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rect), (float)scale, BitmapInterpolationMode.Linear);
            }
            finally
            {
                if (release != null)
                {
                    ((IDisposable)release).Dispose();
                }
            }
        }

        /// <summary>
        /// Gets a bitmap from vqHv on the effect context and returns a disposable. Disposing it
        /// releases the bitmap only when vqHv reported that it was not cached, so cached bitmaps
        /// stay alive. Callers dispose the result in a finally block once drawing is done.
        /// </summary>
        private YVS5.dVSP AcquireBitmap(global::Quaratia.Platform.Win32.Direct2d.AxImage image, global::Geometry.Size2D? size, out Bitmap bitmap)
        {
            Bitmap acquired = image.vqHv(GetEffectContext(), out bool cached, size);
            bitmap = acquired;
            return new YVS5.dVSP(new rVaK.dVau(() =>
            {
                if (!cached && acquired != null)
                {
                    acquired.Dispose();
                }
            }), null);
        }

        public void bFg8(EAkj.xAkT img, global::Geometry.Rect rect)
        {
            bFg8(img, rect, 1.0);
        }

        /// <summary>
        /// Draws the part of the image picked by croppingRect, after mapping through PqHo, into
        /// rect. An active color transform replaces any matrix passed in, and any matrix sends the
        /// draw through DrawCroppedImage. Otherwise a scale effect and a crop effect are used.
        /// </summary>
        public void bFg8(EAkj.xAkT img, global::Geometry.Rect rect, global::Geometry.Rect croppingRect, double[][] colorMatrix = null)
        {
            global::Quaratia.Platform.Win32.Direct2d.AxImage image = (global::Quaratia.Platform.Win32.Direct2d.AxImage)(object)img;
            global::Geometry.Rect source = image.PqHo(croppingRect);
            if (zFgn() != null && !zFgn().JAZ1())
            {
                colorMatrix = zFgn().xAZI();
            }
            if (colorMatrix != null)
            {
                DrawCroppedImage(image, rect, croppingRect, colorMatrix);
                return;
            }
            Effect effect = CreateScaleEffect(rect.Size, source.Size, out float xScale, out float yScale);
            try
            {
                RawVector2 position = GetDrawPosition(rect, source, xScale, yScale);
                DrawScaledImage(image, source, xScale, yScale, position, effect, null);
            }
            finally
            {
                if (effect != null)
                {
                    effect.Dispose();
                }
            }
        }

        /// <summary>
        /// Places the scaled image so that the cropped region's corner, which sits at src.Left*x in
        /// the effect output, lands on rect.Left. Example: rect.Left 100, src.Left 20 and x 2 give
        /// 100 - 40 = 60. Both coordinates are rounded to whole units.
        /// </summary>
        private static RawVector2 GetDrawPosition(global::Geometry.Rect rect, global::Geometry.Rect src, float x, float y)
        {
            return new RawVector2((float)Math.Round(rect.Left - src.Left * x), (float)Math.Round(rect.Top - src.Top * y));
        }

        /// <summary>
        /// Same geometry as the plain cropped draw but with a color-matrix effect at the end of the
        /// chain. With an active shadow, the whole bitmap is drawn at the computed position with
        /// the rect size instead.
        /// </summary>
        private void DrawCroppedImage(global::Quaratia.Platform.Win32.Direct2d.AxImage image, global::Geometry.Rect rect, global::Geometry.Rect croppingRect, double[][] colorMatrix)
        {
            global::Geometry.Rect source = image.PqHo(croppingRect);
            Effect composition = CreateScaleEffect(rect.Size, source.Size, out float xScale, out float yScale);
            try
            {
                RawVector2 position = GetDrawPosition(rect, source, xScale, yScale);
                Effect effects = CreateColorMatrixEffect(colorMatrix);
                try
                {
                    if (_shadowLayer != null && _shadowLayer.Active)
                    {
                        YVS5.dVSP release = AcquireBitmap(image, null, out Bitmap cached);
                        try
                        {
                            DrawThroughShadow(cached, position, rect.Size, effects);
                            return;
                        }
                        finally
                        {
                            if (release != null)
                            {
                                ((IDisposable)release).Dispose();
                            }
                        }
                    }
                    DrawScaledImage(image, source, xScale, yScale, position, composition, effects);
                }
                finally
                {
                    if (effects != null)
                    {
                        effects.Dispose();
                    }
                }
            }
            finally
            {
                if (composition != null)
                {
                    composition.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs the bitmap through the scale effect, then a crop to the source region scaled by the
        /// same factors, then the optional extra effect. Example: source (10,10,50,50) with scales
        /// 2 crops (20,20,100,100) of the scaled output.
        /// </summary>
        private void DrawScaledImage(global::Quaratia.Platform.Win32.Direct2d.AxImage image, global::Geometry.Rect source, float xScale, float yScale, RawVector2 position, Effect composition, Effect effects)
        {
            global::Geometry.Rect scaled = new global::Geometry.Rect(source.X * xScale, source.Y * yScale, source.Width * xScale, source.Height * yScale);
            Effect crop = CreateCropEffect(scaled.WA5K(false));
            try
            {
                global::Geometry.Size2D? size;
                // The bitmap is requested at the source size only when the source is the whole
                // image. For a cropped source the default size keeps the source offsets valid.
                if (source.Size == image.Size)
                {
                    size = new global::Geometry.Size2D?(source.Size);
                }
                else
                {
                    size = null;
                }
                YVS5.dVSP release = AcquireBitmap(image, size, out Bitmap cached);
                try
                {
                    if (effects == null)
                    {
                        DrawEffectChain(cached, position, composition, crop);
                    }
                    else
                    {
                        DrawEffectChain(cached, position, composition, crop, effects);
                    }
                }
                finally
                {
                    if (release != null)
                    {
                        ((IDisposable)release).Dispose();
                    }
                }
            }
            finally
            {
                if (crop != null)
                {
                    crop.Dispose();
                }
            }
        }

        /// <summary>
        /// Chains the effects in the order given: the first takes the bitmap, each later one takes
        /// the previous one's output, and the last is drawn at position. Example with scale, crop
        /// and color: scale reads the bitmap, crop reads scale, color reads crop, and color is
        /// drawn. At least one effect is required.
        /// </summary>
        private void DrawEffectChain(Bitmap image, RawVector2 position, params Effect[] effects)
        {
            effects[0].SetInput(0, image, (RawBool)false);
            int last = effects.Length - 1;
            for (int i = 0; i < last; i++)
            {
                effects[i + 1].SetInputEffect(0, effects[i], true);
            }
            JqFu().DrawImage(effects[last], position, InterpolationMode.Linear, CompositeMode.SourceOver);
        }

        /// <summary>
        /// Makes the effect the shadow composite's foreground over the target bitmap, then draws
        /// the bitmap into the offscreen target over the given size.
        /// </summary>
        private void DrawThroughShadow(Bitmap image, RawVector2 position, global::Geometry.Size2D size, Effect effect)
        {
            _shadowLayer.ApplyEffect(effect);
            RawRectangleF rect = new RawRectangleF(position.X, position.Y, position.X + (float)size.Width, position.Y + (float)size.Height);
            ((RenderTarget)JqFu()).DrawBitmap(image, rect, 1f, BitmapInterpolationMode.Linear);
        }

        /// <summary>
        /// Passes the four numbers to the Rect constructor in the order received and draws at full
        /// opacity.
        /// </summary>
        public void bFg8(EAkj.xAkT img, double top, double left, double height, double width)
        {
            bFg8(img, new global::Geometry.Rect(top, left, height, width), 1.0);
        }

        /// <summary>
        /// Returns the shadow layer's parent context once bFgz has set it, and the current context
        /// otherwise. Effects and bitmaps are therefore made on the parent even while drawing goes
        /// to the offscreen target.
        /// </summary>
        private DeviceContext GetEffectContext()
        {
            DeviceContext context = _shadowLayer != null ? _shadowLayer.ParentContext : null;
            if (context != null)
            {
                return context;
            }
            return JqFu();
        }

        /// <summary>
        /// Builds an affine-transform effect that scales from the source size to the destination
        /// size and returns the factors it used. Example: a 100 by 50 destination with a 200 by 100
        /// source gives 0.5 on both axes. Property 2 is the effect's transform matrix.
        /// </summary>
        private Effect CreateScaleEffect(global::Geometry.Size2D imageSize, global::Geometry.Size2D compositionSize, out float xScale, out float yScale)
        {
            Effect effect = new Effect(GetEffectContext(), Effect.AffineTransform2D);
            xScale = (float)(imageSize.Width / compositionSize.Width);
            yScale = (float)(imageSize.Height / compositionSize.Height);
            RawMatrix3x2 scale = new RawMatrix3x2(xScale, 0f, 0f, yScale, 0f, 0f);
            effect.SetValue(2, scale);
            return effect;
        }

        /// <summary>
        /// Property 0 of the color-matrix effect is the matrix, converted with nqFs.
        /// </summary>
        private Effect CreateColorMatrixEffect(double[][] m)
        {
            Effect effect = new Effect(GetEffectContext(), Effect.ColorMatrix);
            effect.SetValue(0, nqFs(m));
            return effect;
        }

        /// <summary>
        /// Property 0 of the crop effect is the rectangle to keep.
        /// </summary>
        private Effect CreateCropEffect(global::Geometry.Rect rect)
        {
            Effect effect = new Effect(GetEffectContext(), Effect.Crop);
            effect.SetValue(0, global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rect));
            return effect;
        }

        /// <summary>
        /// Draws a spread shadow of the geometries. They are filled in the shadow color on an
        /// offscreen target covering clipBounds, and the result is dilated by the spread, blurred
        /// by the blur radius and drawn onto the current context at clipBounds.
        /// </summary>
        public void bFgJ(global::Geometry.Rect clipBounds, List<AAfl.ShapePath> geometries, double spread, Dast.Effects.Shadow shadow)
        {
            oABs.ColorBrush solidColorBrush = new oABs.ColorBrush(shadow.Color);
            SpreadLayer spreadLayer = new SpreadLayer();
            spreadLayer.Configure(spread, shadow.BlurRadius);
            spreadLayer.ParentContext = JqFu();
            spreadLayer.Bounds = clipBounds;
            // The offscreen context wraps the spread layer's bitmap target. Its transform already
            // maps clipBounds' corner to the bitmap origin.
            DeviceContext copyDeviceContext = new DeviceContext(spreadLayer.CreateTarget().NativePointer);
            IDisposable layer = global::Quaratia.Platform.Tools.WindowsHelper.BeginDraw(copyDeviceContext);
            try
            {
                copyDeviceContext.Clear(global::Quaratia.Platform.Tools.WindowsHelper.Color4(KABK.fABu.QAY8()));
                PathGeometry path = new PathGeometry(cqAG.NqA3.wqAm().OqAD());
                try
                {
                    Brush brush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(solidColorBrush, copyDeviceContext, out global::Geometry.Matrix? brushTransform);
                    try
                    {
                        if (!brushTransform.HasValue)
                        {
                            // The shadow fill uses even-odd (Alternate) filling, whereas YFga
                            // fills with Winding.
                            global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, geometries, null, true, default(global::Geometry.Matrix?), FillMode.Alternate);
                            copyDeviceContext.FillGeometry(path, brush);
                        }
                        else
                        {
                            FillWithBrushTransform(brushTransform.Value, geometries, brush);
                        }
                    }
                    finally
                    {
                        if (brush != null)
                        {
                            brush.Dispose();
                        }
                    }
                }
                finally
                {
                    if (path != null)
                    {
                        path.Dispose();
                    }
                }
                // The blurred result is drawn onto the parent while the offscreen draw scope is
                // still open. The scope is closed in the finally block.
                spreadLayer.DrawToParent();
            }
            finally
            {
                if (layer != null)
                {
                    layer.Dispose();
                }
            }
            spreadLayer.Dispose();
        }

        /// <summary>
        /// Forwards to the overload that takes two Vector2D end points.
        /// </summary>
        public void GFgX(AxShape.AxLinePen pen, double x1, double y1, double x2, double y2)
        {
            GFgX(pen, new global::Quaratia.Geometry.Vector2D(x1, y1), new global::Quaratia.Geometry.Vector2D(x2, y2));
        }

        public void sqFE(AxShape.AxLinePen pen, KABK.fABu color, List<AAfl.ShapePath> geometries)
        {
        }

        /// <summary>
        /// Premultiplies the brush transform onto the current transform so the brush and the
        /// geometry drawn next are both mapped by it. It returns the previous transform, which the
        /// caller must assign back afterwards. The inverse it outputs is passed by callers as the
        /// geometry matrix to FillGeometry.
        /// </summary>
        private RawMatrix3x2 ApplyBrushTransform(global::Geometry.Matrix transform, out global::Geometry.Matrix inverse)
        {
            RawMatrix3x2 originalTransform = JqFu().Transform;
            JqFu().Transform = (RawMatrix3x2)(global::Quaratia.Platform.Tools.WindowsHelper.Matrix(transform) * (Matrix3x2)JqFu().Transform);
            global::Geometry.Matrix toInverse = transform;
            toInverse.vVKk(0d);
            toInverse.HVKC(0d);
            global::Geometry.Matrix scaling = global::Geometry.Matrix.eVKd(transform.DVKa(), transform.mVKD());
            inverse = toInverse * scaling.bVKh();
            return originalTransform;
        }

        /// <summary>
        /// Strokes the outlines of all geometries with the pen, as an open (not filled) path with
        /// Winding. A brush transform is applied to the context only for the stroke and then
        /// undone.
        /// </summary>
        public void CFgS(AxShape.AxLinePen pen, List<AAfl.ShapePath> geometries)
        {
            PathGeometry path = new PathGeometry(cqAG.NqA3.wqAm().OqAD());
            try
            {
                Brush brush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(pen.qAnO(), JqFu(), out global::Geometry.Matrix? brushTransform);
                try
                {
                    StrokeStyle strokeStyle = global::Quaratia.Platform.Tools.WindowsHelper.ToStrokeStyle(pen);
                    try
                    {
                        if (!brushTransform.HasValue)
                        {
                            global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, geometries, null, false, default(global::Geometry.Matrix?), FillMode.Winding);
                            JqFu().DrawGeometry(path, brush, (float)pen.Width, strokeStyle);
                            return;
                        }
                        RawMatrix3x2 originalTransform = ApplyBrushTransform(brushTransform.Value, out global::Geometry.Matrix inverse);
                        global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, geometries, null, false, new global::Geometry.Matrix?(inverse), FillMode.Winding);
                        JqFu().DrawGeometry(path, brush, (float)pen.Width, strokeStyle);
                        // Restores the transform changed by ApplyBrushTransform. The early return
                        // above skips this because the context was not changed in that branch.
                        JqFu().Transform = originalTransform;
                    }
                    finally
                    {
                        if (strokeStyle != null)
                        {
                            strokeStyle.Dispose();
                        }
                    }
                }
                finally
                {
                    if (brush != null)
                    {
                        brush.Dispose();
                    }
                }
            }
            finally
            {
                if (path != null)
                {
                    path.Dispose();
                }
            }
        }

        /// <summary>
        /// Strokes a single geometry through the list-based stroke method.
        /// </summary>
        public void nFgu(AxShape.AxLinePen pen, AAfl.ShapePath geometry)
        {
            CFgS(pen, eVaz.mVap.yVDZ<AAfl.ShapePath>(geometry));
        }

        public void tFgK(AxShape.AxLinePen pen, global::Geometry.Rect rect)
        {
            DrawRectangleOutline(pen, global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rect));
        }

        /// <summary>
        /// Builds a closed rectangle path with a BoundingBox set from the pen width, then strokes
        /// it through nFgu so pens with brush transforms go through the same path as other shapes.
        /// </summary>
        private void DrawRectangleOutline(AxShape.AxLinePen pen, RawRectangleF rawRect)
        {
            AAfl.ShapePath geometry = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            geometry.XAvW(new BAW8.BoundingBox(pen.Width));
            geometry.AddRectangle((NA5v.GA5f)global::Quaratia.Platform.Tools.WindowsHelper.Rect(rawRect));
            geometry.Close();
            nFgu(pen, geometry);
        }

        public void tFgK(AxShape.AxLinePen pen, double top, double left, double width, double height)
        {
            DrawRectangleOutline(pen, new RawRectangleF((float)top, (float)left, (float)(top + width), (float)(left + height)));
        }

        public void tFgK(AxShape.AxLinePen pen, int top, int left, int width, int height)
        {
            DrawRectangleOutline(pen, new RawRectangleF((float)top, (float)left, (float)(top + width), (float)(left + height)));
        }

        public void PFgp(string text, FontServices.FontSpec font, uABq.BrushBase brush, global::Geometry.Rect rect)
        {
            PFgp(text, font, brush, rect, EAnD.cAn7.Default);
        }

        /// <summary>
        /// Lays out and draws text in rect. A width of zero or less, or no trimming with near
        /// alignment, sets the width to 10000. Rect is a struct, so only the local copy changes.
        /// </summary>
        public void PFgp(string text, FontServices.FontSpec font, uABq.BrushBase brush, global::Geometry.Rect rect, EAnD.cAn7 info)
        {
            if (rect.Width <= 0d || (info.Trimming == Quaratia.Platform.AxStringTrimming.None && info.HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Near))
            {
                rect.Width = 10000d;
            }
            bool trimmed = info.Trimming != Quaratia.Platform.AxStringTrimming.None;
            Quaratia.Platform.AxWordWrapping wordWrapping;
            // Wrapping choice: ellipsis trimming gives NoWrap, otherwise the nqIG flag gives Wrap,
            // otherwise WrapWithOverflow. Example: a trimming that IsEllipsis rejects with nqIG
            // false gives WrapWithOverflow.
            if (global::Quaratia.Platform.Tools.WindowsHelper.IsEllipsis(info.Trimming))
            {
                wordWrapping = Quaratia.Platform.AxWordWrapping.NoWrap;
            }
            else if (sqIA.UqIO.nqIG)
            {
                wordWrapping = Quaratia.Platform.AxWordWrapping.Wrap;
            }
            else
            {
                wordWrapping = Quaratia.Platform.AxWordWrapping.WrapWithOverflow;
            }
            // The text layout takes the surface's line-height options and draws into this surface,
            // so the current transform and layers apply.
            new QqB5.gqBP(new T1Db.CompositeTextSpan(text, font, brush.Color, info.HorizontalAlignment, wordWrapping, info.Trimming), pqFa()).Draw(this, rect, info.VerticalAlignment, trimmed, info.Trimming);
        }

        /// <summary>
        /// Ends a shadow redirection opened by bFgz. Layers pushed on the offscreen context are
        /// popped while the entry from cVCr belongs to it, because they must be popped before that
        /// context's EndDraw. Then the composite is drawn onto the parent, the parent context and
        /// transform are restored, and the shadow target is released.
        /// </summary>
        public void OFNx()
        {
            while (eVaz.mVap.yV7Q<BqfK>(_layers) && ReferenceEquals(eVaz.mVap.cVCr<BqfK>(_layers).XqvU, _deviceContext))
            {
                PopLayer();
            }
            // The composite reads the offscreen bitmap, so it is drawn before EndDraw and before
            // the target is disposed.
            _shadowLayer.DrawToParent();
            _deviceContext.EndDraw();
            _deviceContext = _shadowLayer.ParentContext;
            // Restoring the saved transform undoes both the 1/scale change and the pixel-snap
            // shift that bFgz applied to the parent.
            JqFu().Transform = (RawMatrix3x2)_shadowLayer.ParentTransform;
            _shadowLayer.Dispose();
            // Clearing Active makes ExpandForShadow stop widening bounds and lets XFg0 and NFNc
            // know no redirection is open.
            _shadowLayer.Active = false;
        }

        /// <summary>
        /// Fills the ellipse inscribed in the rectangle. As with stroked ellipses, a brush
        /// transform throws an ArgumentException before drawing.
        /// </summary>
        public void LFgl(uABq.BrushBase brush, global::Geometry.Rect rectangle)
        {
            Brush sqFP = global::Quaratia.Platform.Tools.WindowsHelper.Brush(brush, JqFu(), out global::Geometry.Matrix? brushTransform);
            try
            {
                if (brushTransform.HasValue)
                {
                    throw new ArgumentException(lLQ0.ELQe.ULf1(550734));
                }
                JqFu().FillEllipse(global::Quaratia.Platform.Tools.WindowsHelper.Ellipse(rectangle), sqFP);
            }
            finally
            {
                if (sqFP != null)
                {
                    sqFP.Dispose();
                }
            }
        }

        /// <summary>
        /// Fills all geometries as one path with Winding. With a brush transform,
        /// FillWithBrushTransform builds its own path under the changed transform.
        /// </summary>
        public void YFga(uABq.BrushBase brush, List<AAfl.ShapePath> geometries)
        {
            PathGeometry path = new PathGeometry(cqAG.NqA3.wqAm().OqAD());
            try
            {
                Brush sqFP = global::Quaratia.Platform.Tools.WindowsHelper.Brush(brush, JqFu(), out global::Geometry.Matrix? brushTransform);
                try
                {
                    if (!brushTransform.HasValue)
                    {
                        global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, geometries, null, true, default(global::Geometry.Matrix?), FillMode.Winding);
                        JqFu().FillGeometry(path, sqFP);
                        return;
                    }
                    FillWithBrushTransform(brushTransform.Value, geometries, sqFP);
                }
                finally
                {
                    if (sqFP != null)
                    {
                        sqFP.Dispose();
                    }
                }
            }
            finally
            {
                if (path != null)
                {
                    path.Dispose();
                }
            }
        }

        public void QFgk(uABq.BrushBase brush, AAfl.ShapePath geometry)
        {
            YFga(brush, eVaz.mVap.yVDZ<AAfl.ShapePath>(geometry));
        }

        /// <summary>
        /// Fills a rectangle. With a brush transform it is turned into a four-point polygon built
        /// from the rectangle, so the inverse geometry matrix can be applied. Otherwise
        /// FillRectangle is used directly.
        /// </summary>
        public void aFg7(uABq.BrushBase brush, global::Geometry.Rect rectangle)
        {
            Brush sqFP = global::Quaratia.Platform.Tools.WindowsHelper.Brush(brush, JqFu(), out global::Geometry.Matrix? brushTransform);
            try
            {
                if (brushTransform.HasValue)
                {
                    AAfl.ShapePath geometry = AAfl.ShapePath.CreatePolygon(new global::Quaratia.Geometry.Vector2D[]
                    {
                        rectangle.rFN8(),
                        rectangle.lFNJ(),
                        rectangle.WFNp(),
                        rectangle.SFN2()
                    });
                    FillWithBrushTransform(brushTransform.Value, eVaz.mVap.yVDZ<AAfl.ShapePath>(geometry), sqFP);
                    return;
                }
                JqFu().FillRectangle(global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rectangle), sqFP);
            }
            finally
            {
                if (sqFP != null)
                {
                    sqFP.Dispose();
                }
            }
        }

        /// <summary>
        /// Fills each rectangle separately with the same brush, so overlapping parts are painted
        /// twice. An empty array draws nothing.
        /// </summary>
        public void fFgD(uABq.BrushBase brush, params global::Geometry.Rect[] rects)
        {
            for (int i = 0; i < rects.Length; i++)
            {
                aFg7(brush, rects[i]);
            }
        }

        /// <summary>
        /// Fills the geometries under the brush transform, with the inverse as the geometry matrix,
        /// then restores the previous transform.
        /// </summary>
        private void FillWithBrushTransform(global::Geometry.Matrix transform, IEnumerable<AAfl.ShapePath> geometries, Brush brush)
        {
            RawMatrix3x2 originalTransform = ApplyBrushTransform(transform, out global::Geometry.Matrix inverse);
            PathGeometry path = new PathGeometry(cqAG.NqA3.wqAm().OqAD());
            try
            {
                global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, geometries, null, true, new global::Geometry.Matrix?(inverse), FillMode.Winding);
                JqFu().FillGeometry(path, brush);
            }
            finally
            {
                if (path != null)
                {
                    path.Dispose();
                }
            }
            JqFu().Transform = originalTransform;
        }

        public void aFg7(uABq.BrushBase b, double top, double left, double height, double width)
        {
            aFg7(b, new global::Geometry.Rect(top, left, height, width));
        }

        public void aFg7(uABq.BrushBase b, int top, int left, int height, int width)
        {
            aFg7(b, new global::Geometry.Rect((double)top, (double)left, (double)height, (double)width));
        }

        /// <summary>
        /// Grows bounds to hold a shadow. It moves the corner back by the blur and adds three times
        /// the blur to the size. A negative offset moves the corner back by twice the offset and
        /// grows the size by it; a positive one only grows the size. Example: (0,0,100,50) with
        /// blur 4 and offset (-3,2) gives (-10,-4,115,64). Empty bounds start from the default
        /// rectangle.
        /// </summary>
        public global::Geometry.Rect AFNr(global::Geometry.Rect bounds, Dast.Effects.Shadow shadow)
        {
            global::Geometry.Rect result = bounds;
            if (result.IsEmpty(false))
            {
                result = default(global::Geometry.Rect);
            }
            result.X = result.X - shadow.BlurRadius;
            result.Y = result.Y - shadow.BlurRadius;
            result.Width = result.Width + 3.0 * shadow.BlurRadius;
            result.Height = result.Height + 3.0 * shadow.BlurRadius;
            if (shadow.OffsetX < 0.0)
            {
                result.X = result.X + 2.0 * shadow.OffsetX;
                result.Width = result.Width - shadow.OffsetX;
            }
            else
            {
                result.Width = result.Width + shadow.OffsetX;
            }
            if (shadow.OffsetY < 0.0)
            {
                result.Y = result.Y + 2.0 * shadow.OffsetY;
                result.Height = result.Height - shadow.OffsetY;
            }
            else
            {
                result.Height = result.Height + shadow.OffsetY;
            }
            return result;
        }

        /// <summary>
        /// Measures the text with fixed black, near-aligned, wrapping and untrimmed settings and
        /// the surface's line height. The maxWidth default of 65000 matches the extent of qqsM.
        /// </summary>
        public global::Geometry.Size2D dFNg(string text, FontServices.FontSpec font, double maxWidth = 65000.0, bool allowMultiline = true)
        {
            return new QqB5.gqBP(new T1Db.CompositeTextSpan(text, font, KABK.fABu.Black, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming.None), pqFa()).Layout(maxWidth, true).Size;
        }

        /// <summary>
        /// Restores a state returned by Save. An open shadow is composited first, so the drawing
        /// state goes back on the parent context. The saved shadow layer is then restored, and
        /// reopened at its bounds if active. Layers are popped down to the saved count. The state
        /// block is disposed here, so each saved state can be restored only once.
        /// </summary>
        public void XFg0(xAkA.tAkO state)
        {
            if (_shadowLayer.Active)
            {
                OFNx();
            }
            SavedState saved = (SavedState)(object)state;
            ((RenderTarget)JqFu()).RestoreDrawingState(saved.DrawingState);
            _shadowLayer = saved.Shadow;
            if (_shadowLayer.Active)
            {
                bFgz(_shadowLayer.Bounds);
            }
            saved.DrawingState.Dispose();
            while (_layers.Count > saved.LayerCount)
            {
                PopLayer();
            }
        }

        /// <summary>
        /// Records the Direct2D drawing state of the current context along with the layer depth and
        /// the shadow layer object. XFg0 uses all three to return to this point.
        /// </summary>
        public xAkA.tAkO Save()
        {
            DrawingStateBlock drawingState = new DrawingStateBlock(cqAG.NqA3.wqAm().OqAD());
            ((RenderTarget)JqFu()).SaveDrawingState(drawingState);
            SavedState result = new SavedState();
            result.DrawingState = drawingState;
            result.LayerCount = _layers.Count;
            result.Shadow = _shadowLayer;
            return result;
        }

        /// <summary>
        /// Fills rect with a color by drawing the AAGe color into a temporary target of the rect's
        /// size, then filling a rect path with a bitmap brush over that bitmap. The 10000 by 10000
        /// fill covers the whole temporary target whatever its size.
        /// </summary>
        public void OqFh(global::Geometry.Rect rect, Quaratia.Platform.Drawing.CombineMode mode)
        {
            Size2F size = new Size2F((float)rect.Size.Width, (float)rect.Size.Height);
            BitmapRenderTarget tmpTarget = new BitmapRenderTarget(JqFu(), CompatibleRenderTargetOptions.None, size);
            try
            {
                IDisposable drawScope = global::Quaratia.Platform.Tools.WindowsHelper.BeginDraw(tmpTarget);
                try
                {
                    Brush fill = global::Quaratia.Platform.Tools.WindowsHelper.Brush(new oABs.ColorBrush(KABK.fABu.AAGe()), tmpTarget, out _);
                    try
                    {
                        tmpTarget.FillRectangle(new RawRectangleF(0f, 0f, 10000f, 10000f), fill);
                    }
                    finally
                    {
                        if (fill != null)
                        {
                            fill.Dispose();
                        }
                    }
                }
                finally
                {
                    if (drawScope != null)
                    {
                        drawScope.Dispose();
                    }
                }
                BitmapBrush image = new BitmapBrush(JqFu(), tmpTarget.Bitmap);
                try
                {
                    AAfl.ShapePath geometry = new AAfl.ShapePath((NA5v.GA5f)rect);
                    geometry.Close();
                    PathGeometry path = new PathGeometry(cqAG.NqA3.wqAm().OqAD());
                    try
                    {
                        global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, eVaz.mVap.yVDZ<AAfl.ShapePath>(geometry), null, true, default(global::Geometry.Matrix?), FillMode.Winding);
                        JqFu().FillGeometry(path, image);
                    }
                    finally
                    {
                        if (path != null)
                        {
                            path.Dispose();
                        }
                    }
                }
                finally
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
            }
            finally
            {
                if (tmpTarget != null)
                {
                    tmpTarget.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws a rectangle outline with a shadow. It opens redirection over the 2000-square
        /// fallback area and configures the shadow through NFNc with f false, so NFNc opens no
        /// second redirection. It then strokes the rectangle from mA4m minus 50 at width 3 and
        /// composites with OFNx.
        /// </summary>
        public void BqFo(global::Geometry.Rect r)
        {
            bFgz(default(global::Geometry.Rect));
            NFNc(3.0, 4.0, 5.0, KABK.fABu.uAGH(), false);
            global::Geometry.Rect bounds = r.mA4m() - 50d;
            AxShape.AxLinePen pen = new AxShape.AxLinePen((uABq.BrushBase)new oABs.ColorBrush(KABK.fABu.AAGe()));
            Brush systemStroke = global::Quaratia.Platform.Tools.WindowsHelper.Brush(pen.qAnO(), JqFu(), out _);
            try
            {
                StrokeStyle strokeStyle = global::Quaratia.Platform.Tools.WindowsHelper.ToStrokeStyle(pen);
                try
                {
                    JqFu().DrawRectangle(global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(bounds), systemStroke, 3f, strokeStyle);
                }
                finally
                {
                    if (strokeStyle != null)
                    {
                        strokeStyle.Dispose();
                    }
                }
            }
            finally
            {
                if (systemStroke != null)
                {
                    systemStroke.Dispose();
                }
            }
            OFNx();
        }

        /// <summary>
        /// Pushes an opacity-only layer unless the page-layer flag is set or the value is within
        /// 1e-5 of the current opacity. Example: at 0.5, asking for 0.25 pushes a layer of 0.25 /
        /// 0.5 = 0.5, and inside the outer 0.5 layer that gives 0.25.
        /// </summary>
        public void SetOpacity(double opacity)
        {
            if (GFgt())
            {
                return;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNear(opacity, OqF4(), 1e-05))
            {
                return;
            }
            BqfK layer = new BqfK();
            layer.Opacity = new float?((float)opacity);
            PushLayer(layer, true);
            SetOpacityValue((float)opacity);
        }

        /// <summary>
        /// Sets the shadow offsets (w, d), blur (ss) and color. Any open redirection is composited
        /// first. With f set, a redirection is opened: for visible areas under 2000 on both sides
        /// for which xA4n is false, over the area grown by 100 + max(w,d) + 2*ss (w 3, d 4, ss 5
        /// give 114); otherwise over the fallback square.
        /// </summary>
        public void NFNc(double w, double d, double ss, KABK.fABu c, bool f = false)
        {
            if (AFgm())
            {
                return;
            }
            if (_shadowLayer.Active)
            {
                OFNx();
            }
            _shadowLayer.Configure(w, d, ss, c);
            // Configure always sets Active, so the non-short-circuit & here depends only on f.
            if (!(_shadowLayer.Active & f))
            {
                return;
            }
            global::Geometry.Rect bounds = dFgj();
            if (!bounds.xA4n() && bounds.Height < 2000d && bounds.Width < 2000d)
            {
                double margin = 100.0 + Math.Max(w, d) + ss * 2.0;
                bFgz(dFgj() + margin);
                return;
            }
            bFgz(default(global::Geometry.Rect));
        }

        /// <summary>
        /// The interface call restores the page transform rather than the identity.
        /// </summary>
        void xAkU.PAk1.hFgC()
        {
            LqFf(false);
        }

        /// <summary>
        /// Resets the context transform to the page transform, or to the identity when i is true.
        /// Any translate, rotate or scale applied since is lost.
        /// </summary>
        public void LqFf(bool i = false)
        {
            Matrix3x2 m;
            if (!i)
            {
                m = CqF2();
            }
            else
            {
                m = Matrix3x2.Identity;
            }
            JqFu().Transform = (RawMatrix3x2)m;
        }

        /// <summary>
        /// Converts points in place between two coordinate spaces. From World to Page, a point goes
        /// through the page transform and then the inverse of the current transform. Every other
        /// unequal pair goes through the current transform and then the inverse of the page
        /// transform. Example: page scale 2 and current scale 4 turn (1,1) into (0.5,0.5) from
        /// World to Page.
        /// </summary>
        public void nFg4(Quaratia.Platform.Drawing.AxCoordinateSpace from, Quaratia.Platform.Drawing.AxCoordinateSpace to, global::Quaratia.Geometry.Vector2D[] points)
        {
            if (from == to)
            {
                return;
            }
            Matrix3x2 destTransform = (Matrix3x2)JqFu().Transform;
            if (to == Quaratia.Platform.Drawing.AxCoordinateSpace.Page && from == Quaratia.Platform.Drawing.AxCoordinateSpace.World)
            {
                Matrix3x2 sourceTransform = Matrix3x2.Invert(destTransform);
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = global::Quaratia.Platform.Tools.WindowsHelper.Transform(sourceTransform, global::Quaratia.Platform.Tools.WindowsHelper.Transform(CqF2(), points[i]));
                }
                return;
            }
            Matrix3x2 currentTransform = Matrix3x2.Invert(CqF2());
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = global::Quaratia.Platform.Tools.WindowsHelper.Transform(currentTransform, global::Quaratia.Platform.Tools.WindowsHelper.Transform(destTransform, points[i]));
            }
        }

        /// <summary>
        /// Prepends a translation, so it moves along the current user-space axes. Moves within 1e-5
        /// of zero on both axes are skipped.
        /// </summary>
        public void jFgP(double x, double y)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsZero(x, 1e-05) && global::Utilities.Numerics.NumericExtensions.IsZero(y, 1e-05))
            {
                return;
            }
            Matrix3x2 newTransform = Matrix3x2.Translation((float)x, (float)y) * (Matrix3x2)JqFu().Transform;
            JqFu().Transform = (RawMatrix3x2)newTransform;
        }

        public void jFgP(global::Quaratia.Geometry.Vector2D p)
        {
            jFgP(p.X, p.Y);
        }

        /// <summary>
        /// Prepends a rotation given in degrees, converted to radians. A zero angle is still
        /// applied.
        /// </summary>
        public void gFgR(double angle)
        {
            Matrix3x2 rotated = Matrix3x2.Rotation((float)global::Utilities.Numerics.NumericExtensions.ToRadians(angle)) * (Matrix3x2)JqFu().Transform;
            JqFu().Transform = (RawMatrix3x2)rotated;
        }

        /// <summary>
        /// The interface call scales without updating the page transform.
        /// </summary>
        void xAkU.PAk1.DFg6(double scaleX, double scaleY)
        {
            sqFv(scaleX, scaleY, false);
        }

        /// <summary>
        /// Prepends a scale and, when n is set, also stores the result as the page transform; this
        /// is the only place that sets it. Scales within 1e-5 of 1 on both axes return early, so
        /// even with n set the page transform is then left as it was.
        /// </summary>
        public void sqFv(double scaleX, double scaleY, bool n = false)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsOne(scaleX, 1e-05) && global::Utilities.Numerics.NumericExtensions.IsOne(scaleY, 1e-05))
            {
                return;
            }
            Matrix3x2 scaling = Matrix3x2.Scaling((float)scaleX, (float)scaleY);
            RawMatrix3x2 transform = (RawMatrix3x2)(scaling * (Matrix3x2)JqFu().Transform);
            JqFu().Transform = transform;
            if (n)
            {
                SetPageTransform((Matrix3x2)transform);
            }
        }

        /// <summary>
        /// Pushes a Replace-mode layer from the paths CreateContainerPaths builds from the two
        /// shapes, masked with even-odd (Alternate) filling.
        /// </summary>
        public void xFg5(NA5v.GA5f g1, NA5v.GA5f g2)
        {
            YFNV((IEnumerable<AAfl.ShapePath>)AAfl.ShapePath.CreateContainerPaths(g1, g2), Quaratia.Platform.Drawing.CombineMode.Replace, false);
        }

        /// <summary>
        /// Pushes a geometry layer. The flag a picks Winding when true and Alternate when false.
        /// </summary>
        public void YFNV(IEnumerable<AAfl.ShapePath> geometries, Quaratia.Platform.Drawing.CombineMode mode, bool a)
        {
            BqfK layer = new BqfK();
            layer.eqfk(eVaz.mVap.eVCO<AAfl.ShapePath>(geometries));
            layer.Combine = mode;
            PushLayer(layer, a);
        }

        public void dqFn(IEnumerable<global::Geometry.Rect> bounds, Quaratia.Platform.Drawing.CombineMode mode)
        {
            BqfK layer = new BqfK();
            layer.cqfC(eVaz.mVap.eVCO<global::Geometry.Rect>(bounds));
            layer.Combine = mode;
            PushLayer(layer, true);
        }

        public void YFNV(global::Geometry.Rect bound, Quaratia.Platform.Drawing.CombineMode mode)
        {
            BqfK layer = new BqfK();
            layer.cqfC(new global::Geometry.Rect[] { bound });
            layer.Combine = mode;
            PushLayer(layer, true);
        }

        /// <summary>
        /// Records the entry, then pushes a Direct2D layer with its mask and relative opacity. The
        /// entry is added first and stores the context it was pushed on, which OFNx compares when
        /// ending a shadow. The whole push runs inside the logging scope from sqTP.
        /// </summary>
        private void PushLayer(BqfK entity, bool useWinding = true)
        {
            eVaz.mVap.WVDJ<BqfK>(_layers, entity);
            entity.XqvU = JqFu();
            FillMode mode;
            if (!useWinding)
            {
                mode = FillMode.Alternate;
            }
            else
            {
                mode = FillMode.Winding;
            }
            IDisposable logScope = SqTR.LqTC.sqTP(Quaratia.Platform.Win32.Direct2d.DxEvent.PushLayer, null);
            try
            {
                // oqfl returns null for an entry with no geometry and no rectangles. A null
                // geometric mask leaves the layer unmasked, so it only applies opacity.
                Geometry maskGeometry = entity.oqfl(this, mode);
                try
                {
                    float layerOpacity = 1f;
                    if (entity.Opacity.HasValue)
                    {
                        // Layer opacity multiplies with the enclosing layers, so it is stored
                        // relative to the current value. Example: 0.3 inside 0.6 gives a layer
                        // opacity of 0.5.
                        layerOpacity = entity.Opacity.Value / OqF4();
                        SetOpacityValue(entity.Opacity.Value);
                    }
                    RawRectangleF contentBounds;
                    if (_limitLayerBounds)
                    {
                        // Limited bounds use the canvas origin and extent; otherwise the layer
                        // content is unbounded.
                        contentBounds = global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(new global::Geometry.Rect(Lc1K.Mc1u.CanvasOrigin, Lc1K.Mc1u.CanvasExtent));
                    }
                    else
                    {
                        contentBounds = (RawRectangleF)RectangleF.Infinite;
                    }
                    LayerParameters layerParams = default(LayerParameters);
                    layerParams.ContentBounds = contentBounds;
                    layerParams.GeometricMask = maskGeometry;
                    layerParams.MaskTransform = (RawMatrix3x2)Matrix3x2.Identity;
                    layerParams.Opacity = layerOpacity;
                    ((RenderTarget)JqFu()).PushLayer(ref layerParams, (Layer)null);
                }
                finally
                {
                    // The mask geometry is released once the layer has been pushed.
                    if (maskGeometry != null)
                    {
                        maskGeometry.Dispose();
                    }
                }
                SetLayerPushed(true);
            }
            finally
            {
                if (logScope != null)
                {
                    logScope.Dispose();
                }
            }
        }

        public void YFNV(AAfl.ShapePath geo, Quaratia.Platform.Drawing.CombineMode mode)
        {
            BqfK layer = new BqfK();
            layer.eqfk(new AAfl.ShapePath[] { geo });
            layer.Combine = mode;
            PushLayer(layer, true);
        }

        public void TFNN()
        {
            PopLayer();
        }

        /// <summary>
        /// Removes the entry with lVDz, sets the opacity to the Opacity of the entry cVCr then
        /// returns, or to 1 if there is none or it has no opacity, and pops the Direct2D layer.
        /// </summary>
        private void PopLayer()
        {
            BqfK layer = eVaz.mVap.lVDz<BqfK>(_layers);
            float restoredOpacity = 1f;
            if (eVaz.mVap.yV7Q<BqfK>(_layers))
            {
                float? opacity = eVaz.mVap.cVCr<BqfK>(_layers).Opacity;
                if (opacity.HasValue)
                {
                    restoredOpacity = opacity.Value;
                }
            }
            SetOpacityValue(restoredOpacity);
            JqFu().PopLayer();
            layer.Dispose();
        }

        /// <summary>
        /// Leaves the drawing to the image source, passing full opacity and the flag m.
        /// </summary>
        public void lFg2(SOWk.CacheableImageSource vector, global::Geometry.Rect rect, bool m)
        {
            vector.Draw(this, rect, 1.0, m);
        }

        /// <summary>
        /// Draws the replica from FastReplica at its own position and size with full opacity,
        /// disposing it afterwards only if it was not cached.
        /// </summary>
        public void zqFW(EAkj.xAkT image, global::Geometry.Size2D size)
        {
            Bitmap cachedBitmap = ((global::Quaratia.Platform.Win32.Direct2d.AxImage)(object)image).FastReplica(JqFu(), size, out bool cached);
            ((RenderTarget)JqFu()).DrawBitmap(cachedBitmap, 1f, BitmapInterpolationMode.Linear);
            if (!cached)
            {
                cachedBitmap.Dispose();
            }
        }

        /// <summary>
        /// Draws the part of the image at location into a rectangle of the same size at the origin.
        /// </summary>
        public void vqFX(EAkj.xAkT image, global::Geometry.Rect location)
        {
            lqFZ(image, location, new global::Geometry.Rect(0.0, 0.0, location.Size));
        }

        public void lqFZ(EAkj.xAkT image, global::Geometry.Rect location, global::Geometry.Rect rect)
        {
            Bitmap img = ((global::Quaratia.Platform.Win32.Direct2d.AxImage)(object)image).GetBitmapPart(JqFu(), location);
            ((RenderTarget)JqFu()).DrawBitmap(img, global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rect), 1f, BitmapInterpolationMode.Linear);
        }

        /// <summary>
        /// Draws the bitmap from GetRotatedBitmap at the origin, sized to the bounding rectangle
        /// JA8x gives for the image rectangle and scale.
        /// </summary>
        public void WqFS(EAkj.xAkT image, double scale)
        {
            Bitmap img = ((global::Quaratia.Platform.Win32.Direct2d.AxImage)(object)image).GetRotatedBitmap(JqFu(), scale);
            global::Geometry.Rect size = FA45.EA4P.JA8x(new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, image.Size), scale).BoundingRect;
            ((RenderTarget)JqFu()).DrawBitmap(img, global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(new global::Geometry.Rect(0d, 0d, size.Width, size.Height)), 1f, BitmapInterpolationMode.Linear);
        }

        /// <summary>
        /// Snapshot returned by Save: the drawing state block, the layer depth and the shadow layer
        /// object. NativeObject exposes the state block.
        /// </summary>
        private class SavedState : xAkA.tAkO, ttR.INativeWrapper
        {
            internal DrawingStateBlock DrawingState;
            internal ShadowLayer Shadow;

            public int LayerCount { get; set; }

            public object NativeObject
            {
                get
                {
                    return DrawingState;
                }
            }
        }

        /// <summary>
        /// Offscreen target for shadows. Its bitmap feeds a Shadow effect and then an offset
        /// effect, and a Composite effect draws the unmodified bitmap over that offset shadow.
        /// DrawToParent draws the composite on the parent context.
        /// </summary>
        private class ShadowLayer : IDisposable
        {
            private Effect _shadowEffect;
            private Effect _offsetEffect;
            private Effect _compositeEffect;
            private BitmapRenderTarget _target;
            internal DeviceContext ParentContext;
            internal global::Geometry.Rect Bounds;
            private double _offsetX;
            private double _offsetY;
            private double _blurRadius;
            private KABK.fABu _color;
            /// <summary>
            /// Set by Configure and cleared by OFNx. While true, ExpandForShadow widens bounds and
            /// image draws go through the composite.
            /// </summary>
            internal bool Active;
            /// <summary>
            /// Device scale from bFgz. The bitmap is sized in device pixels, and the blur and
            /// offset are multiplied by this value.
            /// </summary>
            internal double Scale;
            internal Matrix3x2 ParentTransform;

            /// <summary>
            /// Only stores the values and marks the layer active. The effects read them when
            /// CreateTarget runs, so a Configure made after CreateTarget does not change an
            /// existing target.
            /// </summary>
            internal void Configure(double offsetX, double offsetY, double blurRadius, KABK.fABu color)
            {
                _offsetX = offsetX;
                _offsetY = offsetY;
                _blurRadius = blurRadius;
                _color = color;
                Active = true;
            }

            internal RenderTarget CreateTarget()
            {
                _shadowEffect = CreateShadowEffect();
                // The bitmap is Bounds.Size + 1 in premultiplied BGRA. Bounds already carries the
                // device scale from bFgz.
                _target = new BitmapRenderTarget(ParentContext, CompatibleRenderTargetOptions.None, new Size2F?(global::Quaratia.Platform.Tools.WindowsHelper.Size(Bounds.Size + 1d)), (Size2?)null, new PixelFormat?(new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)));
                // A scale other than 1 makes drawing into the target happen at device resolution.
                if (!global::Utilities.Numerics.NumericExtensions.IsOne(Scale, 1e-05))
                {
                    _target.Transform = (RawMatrix3x2)((Matrix3x2)_target.Transform * Matrix3x2.Scaling((float)Scale));
                }
                // The Bitmap reference obtained from the property is released once it has been set
                // as an effect input.
                Bitmap bitmap = _target.Bitmap;
                try
                {
                    _shadowEffect.SetInput(0, bitmap, (RawBool)false);
                    _offsetEffect = CreateOffsetEffect();
                    _offsetEffect.SetInputEffect(0, _shadowEffect, false);
                    // Input 0 is the offset shadow and input 1 is the original bitmap, so the
                    // original is composited over its shadow.
                    _compositeEffect = new Effect(ParentContext, Effect.Composite);
                    _compositeEffect.SetInputEffect(0, _offsetEffect, true);
                    _compositeEffect.SetInput(1, bitmap, (RawBool)false);
                }
                finally
                {
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
                // The translation is added after the scale, so Bounds' corner lands on the bitmap
                // origin. Example: Bounds.X 40 at scale 2 maps to 40*2 - 80 = 0.
                _target.Transform = (RawMatrix3x2)((Matrix3x2)_target.Transform * Matrix3x2.Translation(-(float)(Bounds.X * Scale), -(float)(Bounds.Y * Scale)));
                return _target;
            }

            /// <summary>
            /// Gives the effect the target bitmap as input and makes it the composite's foreground
            /// in place of the plain bitmap. The shadow input stays unchanged.
            /// </summary>
            internal void ApplyEffect(Effect effect)
            {
                Bitmap bitmap = _target.Bitmap;
                try
                {
                    effect.SetInput(0, bitmap, (RawBool)false);
                    _compositeEffect.SetInputEffect(1, effect, false);
                }
                finally
                {
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
            }

            /// <summary>
            /// Draws the composite at Bounds.Location on the parent. The parent's transform at that
            /// point is the 1/scale one set by bFgz.
            /// </summary>
            internal void DrawToParent()
            {
                ParentContext.DrawImage(_compositeEffect, global::Quaratia.Platform.Tools.WindowsHelper.Vector(Bounds.Location), InterpolationMode.Linear, CompositeMode.SourceOver);
            }

            /// <summary>
            /// Returns the result of zAZk applied to the bounds and a shadow rectangle. While
            /// inactive, that rectangle is Empty; while active, it is the bounds plus the blur
            /// radius, moved by the negated offsets.
            /// </summary>
            internal global::Geometry.Rect ExpandForShadow(global::Geometry.Rect bounds)
            {
                global::Geometry.Rect shadowBounds;
                if (!Active)
                {
                    shadowBounds = global::Geometry.Rect.Empty;
                }
                else
                {
                    shadowBounds = bounds + _blurRadius + new global::Quaratia.Geometry.Vector2D(-_offsetX, -_offsetY);
                }
                return eAZd.PAZt.zAZk(bounds, shadowBounds, true);
            }

            /// <summary>
            /// Every field it disposes is created in CreateTarget, so that must have run first. The
            /// fields are then set to null.
            /// </summary>
            public void Dispose()
            {
                _shadowEffect.Dispose();
                _shadowEffect = null;
                _offsetEffect.Dispose();
                _offsetEffect = null;
                _compositeEffect.Dispose();
                _compositeEffect = null;
                _target.Bitmap.Dispose();
                _target.Dispose();
                _target = null;
            }

            private Effect CreateShadowEffect()
            {
                Effect effect = new Effect(ParentContext, Effect.Shadow);
                effect.SetValue(1, global::Quaratia.Platform.Tools.WindowsHelper.Color4(_color));
                // Property 0 is the blur standard deviation, set to half the blur radius in device
                // pixels. Example: blur 5 at scale 2 gives 5. Property 1 is the shadow color.
                effect.SetValue(0, (float)(_blurRadius * Scale) * 0.5f);
                return effect;
            }

            private Effect CreateOffsetEffect()
            {
                Effect effect = new Effect(ParentContext, Effect.AffineTransform2D);
                // Offsets are in device pixels. Example: offset 3 at scale 2 moves the shadow 6
                // pixels.
                effect.SetValue(2, (RawMatrix3x2)Matrix3x2.Translation((float)(_offsetX * Scale), (float)(_offsetY * Scale)));
                return effect;
            }
        }

        /// <summary>
        /// Offscreen target whose bitmap is dilated and then blurred, with the blurred result drawn
        /// onto the parent at Bounds. bFgJ uses it for spread shadows.
        /// </summary>
        private class SpreadLayer : IDisposable
        {
            private Effect _dilateEffect;
            private Effect _blurEffect;
            private BitmapRenderTarget _target;
            internal DeviceContext ParentContext;
            internal global::Geometry.Rect Bounds;
            private double _spread;
            private double _blurDeviation;

            /// <summary>
            /// Stores twice the spread as the dilation size and the square root of half the blur
            /// radius as the blur deviation. Example: spread 2 and blur 8 give 4 and 2.
            /// </summary>
            internal void Configure(double spread, double blurRadius)
            {
                _spread = spread * 2d;
                _blurDeviation = Math.Sqrt(blurRadius * 0.5);
            }

            internal RenderTarget CreateTarget()
            {
                _dilateEffect = CreateDilateEffect();
                _target = new BitmapRenderTarget(ParentContext, CompatibleRenderTargetOptions.None, global::Quaratia.Platform.Tools.WindowsHelper.Size(Bounds.Size));
                Bitmap bitmap = _target.Bitmap;
                try
                {
                    _dilateEffect.SetInput(0, bitmap, (RawBool)false);
                    _blurEffect = CreateBlurEffect();
                    // The dilate output becomes the blur input. The local Image reference is
                    // released after it has been connected.
                    Image output = _dilateEffect.Output;
                    try
                    {
                        _blurEffect.SetInput(0, output, (RawBool)false);
                    }
                    finally
                    {
                        if (output != null)
                        {
                            output.Dispose();
                        }
                    }
                }
                finally
                {
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
                // Maps Bounds' corner to the bitmap origin, so callers draw in the parent's
                // coordinates.
                _target.Transform = (RawMatrix3x2)((Matrix3x2)_target.Transform * Matrix3x2.Translation(-(float)Bounds.X, -(float)Bounds.Y));
                return _target;
            }

            internal void DrawToParent()
            {
                ParentContext.DrawImage(_blurEffect, global::Quaratia.Platform.Tools.WindowsHelper.Vector(Bounds.Location), InterpolationMode.Linear, CompositeMode.SourceOver);
            }

            public void Dispose()
            {
                _dilateEffect.Dispose();
                _dilateEffect = null;
                _blurEffect.Dispose();
                _blurEffect = null;
                _target.Bitmap.Dispose();
                _target.Dispose();
                _target = null;
            }

            private Effect CreateDilateEffect()
            {
                Effect effect = new Effect(ParentContext, Effect.Morphology);
                // Width (1) and height (2) both take the spread, truncated by the uint cast.
                // Example: 2.5 becomes 2. Property 0 selects dilation.
                effect.SetValue(1, (uint)_spread);
                effect.SetValue(2, (uint)_spread);
                effect.SetEnumValue<MorphologyMode>(0, MorphologyMode.Dilate);
                return effect;
            }

            private Effect CreateBlurEffect()
            {
                Effect effect = new Effect(ParentContext, Effect.GaussianBlur);
                // Property 0 of the Gaussian blur is its standard deviation.
                effect.SetValue(0, (float)_blurDeviation);
                return effect;
            }
        }

        /// <summary>
        /// Entry on the layer stack. It holds the shapes and rectangles that form the clip mask, a
        /// combine mode, an optional opacity, the context it was pushed on, and the bounds and
        /// transform recorded when its mask was built. dFgj uses the bounds and transform.
        /// </summary>
        public class BqfK : IDisposable
        {
            private static readonly AAfl.ShapePath[] EmptyGeometries;
            private static readonly global::Geometry.Rect[] EmptyRects;

            static BqfK()
            {
                dLvA.DLvO.MTTr();
                CqFM.BqfK.EmptyGeometries = new AAfl.ShapePath[0];
                CqFM.BqfK.EmptyRects = new global::Geometry.Rect[0];
            }

            private AAfl.ShapePath[] _geometries;
            private global::Geometry.Rect[] _rects;
            private Quaratia.Platform.Drawing.CombineMode _combine;
            private float? _opacity;
            /// <summary>
            /// Set by PushLayer to the context the layer was pushed on. OFNx compares it with the
            /// current context.
            /// </summary>
            public DeviceContext XqvU;
            /// <summary>
            /// Starts as Rqsj and is replaced by the mask's bounds in oqfl.
            /// </summary>
            private global::Geometry.Rect _bounds;
            private Matrix3x2 _transform;

            public AAfl.ShapePath[] Uqfa()
            {
                return _geometries;
            }

            public void eqfk(AAfl.ShapePath[] value)
            {
                _geometries = value;
            }

            public global::Geometry.Rect[] QqfD()
            {
                return _rects;
            }

            public void cqfC(global::Geometry.Rect[] value)
            {
                _rects = value;
            }

            public Quaratia.Platform.Drawing.CombineMode Combine
            {
                get
                {
                    return _combine;
                }
                set
                {
                    _combine = value;
                }
            }

            public float? Opacity
            {
                get
                {
                    return _opacity;
                }
                set
                {
                    _opacity = value;
                }
            }

            /// <summary>
            /// True when the entry has any geometry or rectangle, which decides whether oqfl builds
            /// a mask.
            /// </summary>
            public bool Aqf8()
            {
                return Uqfa().Length != 0 || QqfD().Length != 0;
            }

            public global::Geometry.Rect Kqf2()
            {
                return _bounds;
            }

            private void SetBounds(global::Geometry.Rect value)
            {
                _bounds = value;
            }

            public Matrix3x2 gqvx()
            {
                return _transform;
            }

            private void SetTransform(Matrix3x2 value)
            {
                _transform = value;
            }

            /// <summary>
            /// Builds the mask geometry from the shapes and rectangles with the given fill mode. It
            /// records the mask's bounds and the context transform in effect, so dFgj can map the
            /// bounds to device space later. Returns null when there is nothing to mask. The path
            /// is disposed after being wrapped in an identity TransformedGeometry.
            /// </summary>
            public Geometry oqfl(CqFM context, FillMode fillMode)
            {
                if (!Aqf8())
                {
                    return null;
                }
                PathGeometry path = new PathGeometry(cqAG.NqA3.wqAm().OqAD());
                Geometry mask;
                try
                {
                    global::Quaratia.Platform.Tools.WindowsHelper.FillGeometry(path, Uqfa(), QqfD(), true, default(global::Geometry.Matrix?), fillMode);
                    TransformedGeometry transformed = new TransformedGeometry(cqAG.NqA3.wqAm().OqAD(), path, (RawMatrix3x2)Matrix3x2.Identity);
                    SetBounds(global::Quaratia.Platform.Tools.WindowsHelper.Rect(transformed.GetBounds()));
                    SetTransform((Matrix3x2)context.JqFu().Transform);
                    mask = transformed;
                }
                finally
                {
                    if (path != null)
                    {
                        path.Dispose();
                    }
                }
                return mask;
            }

            public void Dispose()
            {
            }

            /// <summary>
            /// A new entry has empty shape and rectangle arrays, so it builds no mask until they
            /// are set. Its bounds start at Rqsj and its transform at the identity.
            /// </summary>
            public BqfK()
            {
                _geometries = EmptyGeometries;
                _rects = EmptyRects;
                _bounds = CqFM.Rqsj;
                _transform = Matrix3x2.Identity;
            }
        }
    }
}
