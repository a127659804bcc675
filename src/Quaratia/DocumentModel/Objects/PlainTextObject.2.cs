using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using System;
using System.Collections.Generic;
using System.Linq;
using Size = global::Quaratia.SizeD;
using Rectangle = global::gxqi.Qxqy;
using Point = global::Geometry.Vector2D;
using PlatformContext = global::Ix7j.jx7C;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using ElementStyle = global::Sxxh.ixxc;
using ClipSnapshot = global::Qx74.Nx7L;
using AttributedString = global::Y2a.I2u;
using AdaptiveView = global::Jm8.Pma;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// PlainTextObject's members that wait on pieces the tree lacks (DuplicateContext,
    /// RenderUtilities, AdaptiveViews, DocumentModeling.TextRun/StyleUpdating, the render
    /// context's IsDrawingText and text export, RoundedRectangles/ShapePath.GetPointLists/
    /// VectorShape.CreatePath, the painter's inner shadow yxqY.VApP and the model's Font); out of
    /// build until those exist. The document-modified flag and the text-editing test go through
    /// build C's current client (hdw.Xdn.kxd(): its document's IsModified, its editor's vMLB).
    /// RenderBackground paints through build C's painter (yxqY.dWvW, iCh4, vWsv) as
    /// SelectionButton does.
    /// </summary>
    public abstract partial class PlainTextObject
    {
        bool showsDefaultText;

        public override void Duplicate(DuplicateContext a)
        {
            // The panel is replaced with a copy owned by this object before the base duplication
            // runs. The copy carries only the text.
            textPanel.ProtectedRewrite(a, (b) => new PlainTextPanel(this, b.Text));
            base.Duplicate(a);
        }

        /// <summary>
        /// Replaces the text with its translation (build C's Translate, the readable
        /// ResetTargetedText; TextRectObject and DynamicPanel translate their texts the same way).
        /// </summary>
        public override void Translate()
        {
            Text = global::Quaratia.Localization.Localizer.Translate(Text);
        }

        /// <summary>The text a translation covers (build C's GetTranslationStrings, the readable GetTextChoices).</summary>
        public override IEnumerable<string> GetTranslationStrings()
        {
            yield return Text;
        }

        /// <summary>
        /// Draws the up and down arrows at the right edge of the field.
        /// </summary>
        /// <param name="g">Graphics context.</param>
        /// <param name="area">The area of the field.</param>
        protected void DrawSpinner(PlatformContext g, Rectangle area)
        {
            // The field rectangle is shrunk by 1 before the button is placed at its right edge.
            // The button spans the full height, and each arrow is a square of arrow size at the
            // top or bottom.
            var bounds = area - 1.0;
            int size = RenderUtilities.GetArrowSize();
            double left = bounds.Right - size;
            double top = bounds.Top;
            var buttonBounds = new Rectangle(left, top, size, bounds.Height);
            RenderUtilities.DrawButton(g, buttonBounds, false, false);
            RenderUtilities.DrawArrow(g, new Rectangle(left, top, size, size), Quaratia.Platform.Direction.Up, false);
            RenderUtilities.DrawArrow(g, new Rectangle(left, buttonBounds.Bottom - size, size, size), Quaratia.Platform.Direction.Down, false);
        }

        /// <summary>
        /// Gets whether this text object shows its default text, re-evaluating it first if requested.
        /// </summary>
        public virtual bool ShowsPlaceholderText(bool a)
        {
            // With false, the cached result of the last evaluation is returned. Re-evaluation can
            // switch adaptive views and update the object, so it is expensive.
            if (a)
                showsDefaultText = EvaluateAcrossViews(new Func<bool>(HasDefaultText));
            return showsDefaultText;
        }

        /// <summary>
        /// Returns true as soon as any adaptive view in which the object is placed reports true.
        /// The remaining views are skipped after the first match. Without adaptive views, the check
        /// runs once on the current state.
        /// </summary>
        private bool EvaluateAcrossViews(Func<bool> a)
        {
            bool result = false;
            bool updated = false;
            if (RFO.SF0.AdaptiveViews(this).Any())
            {
                updated = true;
                foreach (AdaptiveView view in RFO.SF0.AdaptiveViews(this))
                {
                    B00k(view);
                    Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, false, true));
                    if (!Placed || !a())
                        continue;
                    result = true;
                    break;
                }
                // Clears the view override so that the object goes back to its base view after the
                // loop.
                B00k(null);
            }
            else
            {
                result = a();
            }
            // After the views were iterated, the object is updated once more so that its state
            // matches the restored view.
            if (updated)
            {
                // Restore this object.
                Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, false, true));
            }
            return result;
        }

        private bool HasDefaultText()
        {
            return ShowPlaceholder;
        }

        bool needsImage;

        /// <summary>
        /// Whether the output writes this field's background as an image, re-evaluating it first
        /// if requested (build C's Ecx.Rcs reads it). As in ShowsPlaceholderText, false returns the
        /// result of the last evaluation, and the evaluation asks every adaptive view in which the
        /// object is placed.
        /// </summary>
        internal bool NeedsImage(bool a)
        {
            if (a)
                needsImage = EvaluateAcrossViews(new Func<bool>(NeedsImageFallback));
            return needsImage;
        }

        /// <summary>
        /// The background needs an image when it has an image that plain styles can't place as
        /// painted: with rounded corners, with a fill that is not one colour, or with a border of
        /// 1.01 or wider (the rule of VectorShape's image fallback). Without an image it never does.
        /// </summary>
        private bool NeedsImageFallback()
        {
            var style = r00O();
            if (style.Image.IsEmpty())
                return false;
            if (!Quaratia.Platform.MathUtil.NearlyZero(style.CornerRadius, 1e-05))
                return true;
            if (!(style.Fill is hxuX.Dxup))
                return true;
            return !(style.BorderWidth < 1.01);
        }

        /// <summary>
        /// Gets or sets the hint that is displayed on top of this field.
        /// </summary>
        public string PlaceholderText
        {
            get
            {
                return hintText;
            }
            set
            {
                hintText = value;
                // Changes made while loading do not mark the document modified.
                if (!YmsR())
                    hdw.Xdn.kxd().PCAU().IsModified = true;
            }
        }

        public override AttributedString AttributedString
        {
            get
            {
                return AttributedString.gv4y(Text, r00O());
            }
            set
            {
                Text = value.Text;
                StyleUpdating(new DocumentModeling.TextRun(value.ToRichString(), EncryptedStrings.Get(336196)));
            }
        }

        public override string Text
        {
            get
            {
                // During editing the live editor text is returned, not the panel text, which only
                // holds the last committed value.
                if (!IsBeingEdited)
                    return TextPanel.Text;
                return TextPanel.RtfEditor.Text;
            }
            set
            {
                // Assigning an equal value is a no-op, so it neither relayouts nor marks the
                // document modified.
                if (TextPanel.Text != value)
                {
                    TextPanel.Text = value;
                    // Layout is refreshed only when the object is not overridden. The document is
                    // marked modified either way.
                    if (!Overridden)
                        k0hw(false, null);
                    hdw.Xdn.kxd().PCAU().IsModified = true;
                }
            }
        }

        bool ShowPlaceholder
        {
            get
            {
                // The placeholder is suppressed in the 2D editor while any text editing is active,
                // so an empty field shows nothing instead of the hint.
                if (hdw.Xdn.kxd()?.Editor?.vMLB() != null)
                    return false;
                return string.IsNullOrEmpty(Text);
            }
        }

        public override void Render(RenderContext c)
        {
            // While the field is being edited, the editor draws the text. Only the base rendering
            // runs then.
            if (!IsBeingEdited && c.IsDrawingText())
            {
                var style = r00O();
                Rectangle layoutArea = Rect;
                var padding = GetPadding();
                var borderThickness = BorderWidth * 2.0;
                // Nothing is drawn when the field is narrower or shorter than its padding or than
                // twice its border width. This avoids negative layout sizes.
                if (layoutArea.Width < padding.Width || layoutArea.Height < padding.Height || layoutArea.Width < borderThickness || layoutArea.Height < borderThickness)
                    return;
                PlatformContext context = c.z0uW();
                using (exQj.dxQC.km68(context, default(Point), style.Opacity, double.NaN))
                {
                    string text = RenderText ?? "";
                    ClipSnapshot? clip = null;
                    Size adjustment;
                    // Multiline text keeps its measured bounds and wraps inside them. Single-line
                    // text that is centred or right-aligned only gets extra height, because
                    // widening it would move the alignment point. Left-aligned single-line text
                    // gets both extra width and extra height.
                    if (Multiline)
                        adjustment = Size.Zero;
                    else if (style.HorizontalAlignment != Quaratia.Platform.AxStringAlignment.Near)
                        adjustment = new Size(0.0, TextBoundsAdjustment.Height);
                    else
                        adjustment = TextBoundsAdjustment;
                    Rectangle textArea = GetTextBounds(context) + adjustment;
                    // The clip is applied only when the text rectangle spills out of the rounded
                    // field shape. The added adjustment usually makes single-line text spill, so
                    // single-line text is usually clipped.
                    EnsureTextFits(layoutArea, textArea, ref clip, context);
                    DrawText(c, context, text, textArea, null);
                    // The clip is set only inside EnsureTextFits, so a saved state exists only
                    // when a clip was pushed.
                    if (clip != null)
                        context.kCyG(clip);
                }
            }
            base.Render(c);
        }

        protected void DrawText(RenderContext renderContext, PlatformContext context, string text, Rectangle layoutArea, ElementStyle? overrideTextStyle = null)
        {
            var characterStyle = r00O();
            Quaratia.Platform.LetterCasing letterCasing;
            if (characterStyle == null)
                letterCasing = Quaratia.Platform.LetterCasing.Normal;
            else
                letterCasing = characterStyle.LetterCase;

            var text2 = text;

            ElementStyle textStyle;
            if (overrideTextStyle == null)
                textStyle = r00O();
            else
                textStyle = overrideTextStyle;
            var layout = Quaratia.DocumentModel.Objects.TextPanel.CreateFormattedText(AttributedString.gv4y(text2, textStyle), letterCasing, context);
            // When exporting, the layout is handed to the export target instead of being drawn.
            // Empty text is not exported at all.
            if (renderContext.IsExporting())
            {
                if (text.Length > 0)
                    ((ITextExporter)context.GetExportTarget()).ExportText(layout, layoutArea);
            }
            else
                layout.TCSv(context, layoutArea, Quaratia.Platform.AxStringAlignment.Near, true, Quaratia.Platform.AxStringTrimming.Word);
        }

        /// <summary>
        /// Clips context to the rect area as chosen by alignment.
        /// </summary>
        protected void EnsureTextFits(Rectangle area, Rectangle textArea, ref ClipSnapshot? clip, PlatformContext context)
        {
            double cornerRadius = CornerRadius;
            if (RoundedRectangles.Contains(area, cornerRadius, textArea))
                return;
            rxAc.PathData path = VectorShape.GetRenderPaths(jxqo.yxqY.TWsT(area, Quaratia.Platform.Shape.Rectangle, cornerRadius, 0.0, Quaratia.Platform.BoxModel.BorderBox, null, Quaratia.Platform.Position.All, Quaratia.Platform.Position.All).First(), area, 0.0, Quaratia.Platform.BoxModel.BorderBox, 0.0);
            if (clip == null)
            {
                clip = context.Save();
            }
            context.UCx7(path, Quaratia.Platform.Drawing.CombineMode.Intersect);
        }

        /// <summary>
        /// Renders the background, border and shadows of the field.
        /// </summary>
        /// <param name="c">the rendering context</param>
        protected void RenderBackground(RenderContext c)
        {
            PlatformContext context = c.z0uW();
            Rectangle area = Rect;
            kxuF.SxuJ.fW4G(context, out var snapOffset, out var borderPadding);
            ElementStyle style = r00O();
            var borderWidth = style.BorderWidth + borderPadding;
            jxqo.yxqY path = jxqo.yxqY.dWvW(e00q(), Quaratia.Platform.Shape.Rectangle, area, borderWidth, BoxModel, null, snapOffset, false);
            path.iCh4();
            // The outer shadow is pushed only around the fill and border paint. The finally block
            // pops it even if painting throws. The inner shadow is drawn afterwards, outside that
            // scope.
            var cleanup = exQj.dxQC.am6V(context, OuterShadow, OffsetByShadow(area, this));
            try
            {
                var fill = w0hz((nxqb.IPointQuad)area, style);
                IxqF.nxqJ options = c.CreateRenderOptions();
                // The render clip is shifted by this object's render offset so that it is in the
                // same coordinates as the path.
                if (options.MWvs.HasValue)
                {
                    var clipRect = options.MWvs;
                    var offset = OffsetToEditorDiagram(null);
                    Rectangle? newClipRect;
                    if (!clipRect.HasValue)
                        newClipRect = null;
                    else
                        newClipRect = clipRect.GetValueOrDefault() - offset;
                    options.MWvs = newClipRect;
                }
                path.vWsv(options, fill, style.Image, null, false, true);
            }
            finally
            {
                if (cleanup != null)
                    cleanup.Dispose();
            }
            path.VApP(context, style.InnerShadow);
        }

        /// <summary>
        /// Computes the bounds of the text in this field.
        /// </summary>
        /// <param name="context">Context to use when computing text size.</param>
        /// <returns>The bounds of the text.</returns>
        public Rectangle GetTextBounds(PlatformContext? context = null)
        {
            if (context == null)
                context = AppRuntime.AppHost.DebugConsole.QChJ(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
            // With no context given, a browser-style measuring context is created for this call.
            Rectangle textArea = GetTextArea();
            string text = RenderText ?? "";
            Size size;
            if (text.Length > 0)
            {
                // Multiline or edited text wraps at the text area width. Other single-line text is
                // measured with a very wide limit, so it stays on one line.
                if (Multiline || IsBeingEdited)
                    size = context.XCxp(text, Font, textArea.Width, true);
                else
                    size = context.XCxp(text, Font, 65000.0, true);
            }
            else
                size = context.XCxp(EncryptedStrings.Get(32292), Font, 65000.0, true);
            // The reported width is always the full text area width, whatever width was measured.
            size.Width = textArea.Width;
            Point location;
            // While editing with middle or bottom alignment, the position is computed from a
            // single line's height. This keeps the caret line placed as for one line rather than
            // for the full wrapped block.
            if (IsBeingEdited && VerticalAlignment != Quaratia.Platform.AxStringAlignment.Near)
            {
                var lineSize = context.XCxp(EncryptedStrings.Get(32292), Font, 65000.0, true);
                location = TextPanel.TextLocation(textArea, lineSize);
            }
            else
                location = TextPanel.TextLocation(textArea, size);
            // The width can never exceed the text area, and the height follows ComputeTextHeight.
            return new Rectangle(location, new Size(Math.Min(size.Width, textArea.Width), ComputeTextHeight(textArea, size)));
        }
    }
}
