/*
 * Implements a DirectWrite TextRenderer that draws glyph runs, underlines and strikethroughs onto
 * a Direct2D render target, using TextEffect objects for color and vertical placement. Each draw
 * callback resolves an effect through GetBrush. That method prefers the drawing effect attached to
 * the range and otherwise uses the one carried by the InlineDrawingContext. GetOffsetY then shifts
 * the baseline. An optional TextRect clips: runs whose descent falls below its bottom are skipped,
 * and so are decorations that fail its MChw check. Target must be set, normally through Create,
 * before layout drawing calls arrive.
 */
using SharpDX.DirectWrite;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using SharpDX;
using nx4v;
using gxqi;

namespace Nx4Y
{
    /// <summary>
    /// Every draw callback returns Result.Ok, even when content is clipped, so layout drawing
    /// continues with the next run.
    /// </summary>
    public class EffectTextRenderer : CallbackBase, TextRenderer
    {
        RenderTarget renderTarget;

        public RenderTarget Target
        {
            get
            {
                return renderTarget;
            }
            set
            {
                renderTarget = value;
            }
        }

        /// <summary>
        /// When null, no clipping is applied.
        /// </summary>
        Qxqy? textRect = null;
        public Qxqy? TextRect { get { return textRect; } set { textRect = value; } }

        private EffectTextRenderer()
        {

        }
        public static EffectTextRenderer Create(object target)
        {
            var result = new EffectTextRenderer();
            // The cast throws if target is not a RenderTarget; a null target is accepted and
            // leaves Target unset.
            result.Target = (RenderTarget)target;
            return result;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the reference is dropped; the render target itself is not disposed here.
                Target = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns null when neither the range's effect nor the context's effect is set; callers
        /// read fields from the result directly.
        /// </summary>
        private Px49.TextEffect GetBrush(object clientDrawingContext, ComObject clientDrawingEffect)
        {            
            var brush = (Px49.TextEffect)clientDrawingEffect ??
                ((InlineDrawingContext)clientDrawingContext).Effect;
            return brush;
        }

        public Result DrawGlyphRun(object clientDrawingContext, float baselineOriginX,
            float baselineOriginY, MeasuringMode measuringMode, GlyphRun glyphRun, GlyphRunDescription glyphRunDescription,
            ComObject clientDrawingEffect)
        {
            //Bounds check
            var textRect = TextRect;
            if (textRect != null)
            {
                var metrics = glyphRun.FontFace.Metrics;
                // Scale from font design units to layout units; e.g. FontSize 16 with 2048 units
                // per em gives 0.0078125, so a descent of 410 units becomes about 3.2.
                var num = (double)glyphRun.FontSize / (double)metrics.DesignUnitsPerEm;
                // Skip the run when its floored descender line lies below the clip bottom:
                // baseline 100 plus 3.2 floors to 103, hidden if Bottom is 102.
                if (global::Shared.Numerics.NumberExtensions.Floor(baselineOriginY + metrics.Descent * num) > textRect.Value.Bottom)
                    return Result.Ok;
            }
            var context = (InlineDrawingContext)clientDrawingContext;
            var brush = GetBrush(context, clientDrawingEffect);
            //Checks
            global::Shared.Numerics.NumberExtensions.IsZero(brush.VerticalShift, 0.00001f);
            //Render
            DrawGlyphRun(baselineOriginX, baselineOriginY, measuringMode, glyphRun, brush);
            return Result.Ok;
        }

        private void DrawGlyphRun(float x, float y, MeasuringMode measuringMode, GlyphRun glyphRun, Px49.TextEffect args)
        {
            Brush brush = null;
            try
            {
                //Brush
                brush = txLv.FxL2.NBR9(args.Color, Target);
                //Render
                Target.DrawGlyphRun(new RawVector2(x, GetOffsetY(y, args)), glyphRun, brush, measuringMode);
            }
            finally
            {
                // Brushes are created per run and released even if drawing throws.
                brush?.Dispose();
            }
        }

        static float GetOffsetY(float y, object args)
        {
            // e.g. y 50, BaselineOffset 2, VerticalShift -3 gives 49; underline and strikethrough
            // add their own offset on top of this.
            return y + ((Px49.TextEffect)args).BaselineOffset + ((Px49.TextEffect)args).VerticalShift;
        }

        public Result DrawInlineObject(object clientDrawingContext, float originX, float originY,
            InlineObject inlineObject, bool isSideways, bool isRightToLeft, ComObject clientDrawingEffect)
        {
            //Use new inline object to set properties from passed effect
            var inlineObject2 = new InlineDrawingContext((InlineDrawingContext)clientDrawingContext);
            // Copying the context keeps the caller's context unchanged when the range's effect
            // replaces it; the inline object draws back through this renderer with the copy.
            if (clientDrawingEffect != null)
                inlineObject2.Effect = (Px49.TextEffect)clientDrawingEffect;
            //Draw
            inlineObject.Draw(inlineObject2, this, originX, originY, false, false, inlineObject2.Effect);
            return Result.Ok;
        }

        public Result DrawStrikethrough(object clientDrawingContext, float originX, float originY, ref Strikethrough strikethrough, ComObject clientDrawingEffect)
        {
            var brush = GetBrush(clientDrawingContext, clientDrawingEffect);
            var brush2 = txLv.FxL2.NBR9(brush.Color, Target);
            try
            {
                //Get our offset origin
                var originY2 = GetOffsetY(originY, brush) + strikethrough.Offset;
                //Get our strikethrough rect
                var rect = new Qxqy(originX, originY2, strikethrough.Width, strikethrough.Thickness);
                var textRect = TextRect;
                if (textRect != null)
                {
                    var textRect2 = TextRect.Value;
                    // When TextRect is set and its MChw check on the line rectangle fails, nothing
                    // is drawn; the finally block still disposes the brush.
                    if (!textRect2.MChw(rect))
                        return Result.Ok;
                }
                //Draw strikethrough
                Target.FillRectangle(txLv.FxL2.hBRZ(rect), brush2);
            }
            finally
            {
                brush2?.Dispose();
            }

            return Result.Ok;
        }

        public Result DrawUnderline(object clientDrawingContext, float originX, float originY, ref Underline underline, ComObject clientDrawingEffect)
        {
            var brush = GetBrush(clientDrawingContext, clientDrawingEffect);
            Brush brush2 = null;
            try
            {
                brush2 = txLv.FxL2.NBR9(brush.Color, Target);
                //Get our offset origin
                var originY2 = GetOffsetY(originY, brush) + underline.Offset;
                //Get our underline rect
                var rect = new Qxqy(originX, originY2, underline.Width, underline.Thickness);
                var textRect = TextRect;
                if (textRect != null)
                {
                    var textRect2 = TextRect.Value;
                    if (!textRect2.MChw(rect))
                        return Result.Ok;
                }
                //Draw underline
                Target.FillRectangle(txLv.FxL2.hBRZ(rect), brush2);
            }
            finally
            {
                brush2?.Dispose();
            }

            return Result.Ok;
        }

        public RawMatrix3x2 GetCurrentTransform(object clientDrawingContext)
        {
            return Target.Transform;
        }

        public float GetPixelsPerDip(object clientDrawingContext)
        {
            // Returning 1 treats layout units as pixels, so no DPI scaling is applied.
            return 1;
        }

        public bool IsPixelSnappingDisabled(object clientDrawingContext)
        {
            // Pixel snapping stays enabled.
            return false;
        }

        /// <summary>
        /// Carries the effect inherited by inline objects, which GetBrush falls back to when a
        /// range has no drawing effect of its own.
        /// </summary>
        class InlineDrawingContext
        {
            private Px49.TextEffect effect;

            public Px49.TextEffect Effect { get { return effect; } set { effect = value; } }

            public InlineDrawingContext(InlineDrawingContext value)
            {

                // A null source leaves Effect null.
                if (value == null) return;
                Effect = value.Effect;
            }
        }
    }
}
