/*
 * Implements DirectWrite's text renderer callbacks by drawing glyph runs, underlines and
 * strikethroughs onto a Direct2D render target. Each callback builds its brush from the effect's
 * color. The effect comes from the per-run drawing effect or, if none is passed, from the drawing
 * context, and its baseline shift and vertical offset move every drawn item. An optional Bounds
 * rectangle lets glyph runs and decorations be skipped, while the callback still returns Ok.
 * Create must set the target before any callback runs.
 */
namespace TextRendering
{
    using SharpDX;
    using SharpDX.Direct2D1;
    using SharpDX.DirectWrite;
    using SharpDX.Mathematics.Interop;
    using pA5n = global::Geometry.Rect;
    using TextEffects;

    public class DirectWriteTextRenderer : CallbackBase, TextRenderer
    {
        // Properties
        public RenderTarget Target { get; set; }

        /// <summary>
        /// Null turns off every culling check below.
        /// </summary>
        public pA5n? Bounds { get; set; }

        private DirectWriteTextRenderer() { }

        /// <summary>
        /// The argument is cast to RenderTarget, so any other type throws InvalidCastException
        /// here.
        /// </summary>
        public static DirectWriteTextRenderer Create(object target)
        {
            return new DirectWriteTextRenderer()
            {
                Target = (RenderTarget)target,
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only drops the reference; the target is not disposed here.
                this.Target = null;
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// The per-run effect wins and the context's Effect is only a fallback, so when no effect
        /// is passed the context must be a non-null DrawingContext.
        /// </summary>
        private TextDrawingEffect GetEffect(object clientDrawingContext, ComObject clientDrawingEffect)
        {
            return ((TextDrawingEffect)(object)clientDrawingEffect) ?? ((DrawingContext)clientDrawingContext).Effect;
        }

        public Result DrawGlyphRun(object clientDrawingContext, float baselineOriginX, float baselineOriginY, MeasuringMode measuringMode, GlyphRun glyphRun, GlyphRunDescription glyphRunDescription,
            ComObject clientDrawingEffect)
        {
            pA5n? bounds = this.Bounds;
            if (bounds != null)
            {
                FontMetrics metrics = glyphRun.FontFace.Metrics;
                // Converts design units to drawing units: size 16 at 2048 units per em gives
                // 0.0078125, so a descent of 512 becomes 4.
                double scale = (double)glyphRun.FontSize / metrics.DesignUnitsPerEm;
                // The run is skipped, but still reported as drawn, when its lowest descender point
                // lies below the bounds; for example, baseline 100 plus descent 4 floors to 104,
                // which exceeds a Bottom of 103.
                if (global::Utilities.Numerics.NumericExtensions.Floor(baselineOriginY + metrics.Descent * scale) > bounds.Value.Bottom)
                {
                    return Result.Ok;
                }
            }

            var context = (DrawingContext)clientDrawingContext;
            var effect = GetEffect(context, clientDrawingEffect);
            global::Utilities.Numerics.NumericExtensions.IsZero(effect.VerticalOffset, 1e-05f);
            this.DrawGlyphs(baselineOriginX, baselineOriginY, measuringMode, glyphRun, effect);
            return Result.Ok;
        }

        private void DrawGlyphs(float x, float y, MeasuringMode measuringMode, GlyphRun glyphRun, TextDrawingEffect effect)
        {
            // A new brush is created and disposed for every run.
            using (Brush textBrush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(effect.Color, this.Target))
                this.Target.DrawGlyphRun(
                    new RawVector2(x, GetBaselineY(y, effect)),
                    glyphRun,
                    textBrush,
                    measuringMode);
        }

        public Result DrawInlineObject(object clientDrawingContext, float originX, float originY, InlineObject inlineObject, bool isSideways, bool isRightToLeft, ComObject clientDrawingEffect)
        {
            // Copies the parent's effect into a fresh context, so an override for this inline
            // object does not leak back into the caller's context; a null parent leaves Effect
            // null.
            DrawingContext context = new DrawingContext((DrawingContext)clientDrawingContext);
            if (clientDrawingEffect != null)
            {
                context.Effect = (TextDrawingEffect)(object)clientDrawingEffect;
            }
            // The inline object receives this renderer, so its own drawing can come back through
            // these callbacks.
            inlineObject.Draw(context, this, originX, originY, false, false, context.Effect);
            return Result.Ok;
        }

        public Result DrawStrikethrough(object clientDrawingContext, float baselineOriginX, float baselineOriginY, ref Strikethrough strikethrough, ComObject clientDrawingEffect)
        {
            TextDrawingEffect effect = this.GetEffect(clientDrawingContext, clientDrawingEffect);
            Brush brush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(effect.Color, this.Target);
            using (brush)
            {
                // Decorations sit on the same shifted baseline as glyphs and then add
                // DirectWrite's offset from it.
                float y = GetBaselineY(baselineOriginY, effect) + strikethrough.Offset;
                pA5n rect = new pA5n((double)baselineOriginX, (double)y, (double)strikethrough.Width, (double)strikethrough.Thickness);
                pA5n? bounds = this.Bounds;
                // Culling here tests the whole decoration rect against the bounds, unlike glyph
                // runs, which test only their descent.
                if (bounds != null && !bounds.Value.HFcI(rect))
                {
                    return Result.Ok;
                }
                this.Target.FillRectangle(global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rect), brush);
                return Result.Ok;
            }
        }

        public Result DrawUnderline(object clientDrawingContext, float baselineOriginX, float baselineOriginY, ref Underline underline, ComObject clientDrawingEffect)
        {
            TextDrawingEffect effect = this.GetEffect(clientDrawingContext, clientDrawingEffect);
            Brush brush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(effect.Color, this.Target);
            using (brush)
            {
                // Laid out like the strikethrough: the rect starts at the origin x, spans the
                // reported width and is one thickness tall.
                float y = GetBaselineY(baselineOriginY, effect) + underline.Offset;
                pA5n rect = new pA5n((double)baselineOriginX, (double)y, (double)underline.Width, (double)underline.Thickness);
                pA5n? bounds = this.Bounds;
                if (bounds != null && !bounds.Value.HFcI(rect))
                {
                    return Result.Ok;
                }
                this.Target.FillRectangle(global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(rect), brush);
                return Result.Ok;
            }
        }

        public RawMatrix3x2 GetCurrentTransform(object clientDrawingContext)
        {
            return this.Target.Transform;
        }

        public float GetPixelsPerDip(object clientDrawingContext)
        {
            // One pixel per DIP, so DirectWrite applies no DPI scaling of its own.
            return 1f;
        }

        public bool IsPixelSnappingDisabled(object clientDrawingContext)
        {
            return false;
        }

        private static float GetBaselineY(float y, object effect)
        {
            // For example, y 50 with shift -3 and offset 2 gives 49; the effect must be a non-null
            // TextDrawingEffect.
            return y + ((TextDrawingEffect)effect).BaselineShift + ((TextDrawingEffect)effect).VerticalOffset;
        }

        /// <summary>
        /// Carries the effect that nested inline objects inherit through the client drawing
        /// context.
        /// </summary>
        private class DrawingContext
        {
            public TextDrawingEffect Effect { get; set; }

            public DrawingContext(DrawingContext parent)
            {
                if (parent == null)
                {
                    return;
                }
                Effect = parent.Effect;
            }
        }
    }
}
