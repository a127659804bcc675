/*
 * Implements a DirectWrite text-renderer callback that paints glyph runs, underlines and
 * strikethroughs onto a Direct2D render target. As DirectWrite draws a layout it calls the Draw
 * methods, and each one resolves a GlyphRunE effect from the client effect or, failing that, from
 * the drawing context. Painting uses a solid brush in that effect's color, created and disposed on
 * every call. An optional Clip rectangle skips glyph runs that lie below it and decorations that
 * it rejects. Target must be set, normally through Create, before any drawing callback runs.
 */
using RrEc;
using SharpDX;
using SharpDX.DirectWrite;
using Color = XrKJ.WrKo;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace lrER
{
    public class DirectWriteTextRenderer : CallbackBase, TextRenderer
    {
        
        private RenderTarget _Target;
        public RenderTarget Target { get { return _Target; } set { _Target = value; } }
        

        /// <summary>
        /// Null means no clipping. The value is read on each draw call, so it can be changed
        /// between calls.
        /// </summary>
        private DrxM.prxs? _clip;
        public DrxM.prxs? Clip { get { return _clip; } set { _clip = value; } }

        private DirectWriteTextRenderer()
        {
        }
        /// <summary>
        /// The constructor is private, so this is the only way to build a renderer. A non-null
        /// target that is not a RenderTarget makes the cast throw InvalidCastException.
        /// </summary>
        public static DirectWriteTextRenderer Create(object target)
        {
            var renderer = new DirectWriteTextRenderer();            
            renderer.Target = (RenderTarget)target;
            return renderer;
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
        /// Casting a null client effect yields null, and in that case the effect falls back to the
        /// one carried by the drawing context.
        /// </summary>
        GlyphRunE CoLRAlign(object drawingContext, ComObject clientDrawingEffect)
        {
            var a = (GlyphRunE)clientDrawingEffect;
            if (a == null)
                a = ((GlyphRunDrawingEffect)drawingContext).InnerGlyphRunEffect;
            return a;
        }
        public Result DrawGlyphRun(object drawingContext, float baselineOriginX, float baselineOriginY, MeasuringMode measuringMode, GlyphRun glyphRun, GlyphRunDescription glyphRunDescription, ComObject clientDrawingEffect)
        {
            var clip = Clip;
            if (clip.HasValue)
            {
                var metrics = glyphRun.FontFace.Metrics;
                // Design units per em convert the font's descent into drawing units. For example,
                // size 16 with 2048 units per em and a descent of 410 gives 3.2.
                var dpu = (double)glyphRun.FontSize / metrics.DesignUnitsPerEm;
                // With a baseline of 100 that becomes floor(103.2) = 103. A clip bottom of 102
                // then skips the run while still reporting success.
                if (global::MathUtilities.MathExtensions.Floor(baselineOriginY + metrics.Descent * dpu) > clip.Value.Bottom)
                    return Result.Ok;
            }

            var effect = CoLRAlign(drawingContext, clientDrawingEffect);
            inCoLRAlign(baselineOriginX, baselineOriginY, measuringMode, glyphRun, effect);
            return Result.Ok;
        }

        void inCoLRAlign(float baselineOriginX, float baselineOriginY, MeasuringMode measuringMode, GlyphRun glyphRun, GlyphRunE glyphRunEffect)
        {
            using (var brush = DirectXInterop.PlatformExtensions.CreateSolidBrush(glyphRunEffect.Color, Target))
                Target.DrawGlyphRun(new RawVector2(baselineOriginX, OffsetBaseline(baselineOriginY, glyphRunEffect)), glyphRun, brush, measuringMode);
        }

        /// <summary>
        /// Glyph runs and both decorations call this, so underlines and strikethroughs move by the
        /// same amounts as their text.
        /// </summary>
        private static float OffsetBaseline(float baselineOriginY, object glyphRunEffect)
        {
            return baselineOriginY + ((GlyphRunE)glyphRunEffect).Shift + ((GlyphRunE)glyphRunEffect).OffsetX;
        }

        public Result DrawInlineObject(object drawingContext, float originX, float originY, InlineObject inlineObject, bool isSideways, bool isRightToLeft, ComObject clientDrawingEffect)
        {
            // The copy keeps the inline object's effect change from altering the caller's context,
            // and it inherits the caller's effect when no client effect is given.
            var context = new GlyphRunDrawingEffect((GlyphRunDrawingEffect)drawingContext);
            if(clientDrawingEffect != null)
            {
                context.InnerGlyphRunEffect = (GlyphRunE) clientDrawingEffect;
            }
            // Passing this renderer lets the inline object draw back through these same callbacks.
            // The sideways and right-to-left flags are passed as false.
            inlineObject.Draw(context, this, originX, originY, false, false, context.InnerGlyphRunEffect);
            return Result.Ok;
        }

        public Result DrawStrikethrough(object drawingContext, float baselineOriginX, float baselineOriginY, ref Strikethrough strikethrough, ComObject clientDrawingEffect)
        {
            var effect = CoLRAlign(drawingContext, clientDrawingEffect);
            using (var brush = DirectXInterop.PlatformExtensions.CreateSolidBrush(effect.Color, Target))
            {
                var y = OffsetBaseline(baselineOriginY, effect) + strikethrough.Offset;
                var r = new DrxM.prxs(baselineOriginX, y, strikethrough.Width, strikethrough.Thickness);
                var clip = Clip;
                // The rectangle is filled only when no clip is set or the clip's EFWK check
                // accepts it.
                if (!clip.HasValue || clip.Value.EFWK(r))
                Target.FillRectangle(DirectXInterop.PlatformExtensions.ToRawRectangleF(r), brush);
            }
            return Result.Ok;
        }

        public Result DrawUnderline(object drawingContext, float baselineOriginX, float baselineOriginY, ref Underline underline, ComObject clientDrawingEffect)
        {
            var effect = CoLRAlign(drawingContext, clientDrawingEffect);
            using (var brush = DirectXInterop.PlatformExtensions.CreateSolidBrush(effect.Color, Target))
            {
                var y = OffsetBaseline(baselineOriginY, effect) + underline.Offset;
                var r = new DrxM.prxs(baselineOriginX, y, underline.Width, underline.Thickness);
                var clip = Clip;
                if (!clip.HasValue || clip.Value.EFWK(r))
                Target.FillRectangle(DirectXInterop.PlatformExtensions.ToRawRectangleF(r), brush);
            }
            return Result.Ok;
        }

        public RawMatrix3x2 GetCurrentTransform(object drawingContext)
        {
            return Target.Transform;
        }

        public float GetPixelsPerDip(object drawingContext)
        {
            // Returning 1 makes DirectWrite treat one device-independent pixel as one pixel.
            return 1f;
        }

        public bool IsPixelSnappingDisabled(object drawingContext)
        {
            // Returning false leaves pixel snapping enabled.
            return false;
        }

        /// <summary>
        /// Serves as the drawing-context object for inline objects, carrying the effect that
        /// CoLRAlign falls back to.
        /// </summary>
        private class GlyphRunDrawingEffect
        {
            private GlyphRunE _InnerGlyphRunEffect;
            public GlyphRunE InnerGlyphRunEffect { get { return _InnerGlyphRunEffect; } set { _InnerGlyphRunEffect = value; } }

            public GlyphRunDrawingEffect(GlyphRunDrawingEffect source)
            {
                if (source != null)
                    InnerGlyphRunEffect = source.InnerGlyphRunEffect;
            }
        }
    }
}
