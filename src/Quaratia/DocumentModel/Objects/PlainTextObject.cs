#nullable enable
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
    /// Represents common functionality of text fields and text areas.
    /// </summary>
    public abstract partial class PlainTextObject : DiagramObject, IHasText
    {
        /// <summary>
        /// Adding this to a single-line text rectangle stretches it without limit to the right and
        /// 50 units taller, so the layout does not trim the line. The clip to the field shape in
        /// EnsureTextFits then limits what is visible.
        /// </summary>
        protected static Size TextBoundsAdjustment = new Size(double.MaxValue, 50.0);

        /// <summary>
        /// If true, the text cannot be changed by the user or from actions.
        /// </summary>
        bool read_only;
        /// <summary>
        /// A hint to be displayed if the text is empty.
        /// </summary>
        string hintText = "";
        /// <summary>
        /// If true, the hint will be hidden if the user has selected the text box/area.
        /// </summary>
        bool hide_hint_on_focus;
        /// <summary>
        /// The input type of this text box.
        /// </summary>
        InputType _type;
        /// <summary>
        /// Gets the text panel, which handles all editing and other functions regarding this field's text.
        /// </summary>
        readonly global::Overrides.OverridableValue<PlainTextPanel> textPanel = new global::Overrides.OverridableValue<PlainTextPanel>(null, true);
        public bool ForcePlaceholderText;
        protected readonly Thickness borderReductions = new Thickness(2, 2, 2, 1);
        public bool UsesBorder = true;

        protected PlainTextObject(gzw.qzn a, Guid b) : base(a, b)
        {
            TextPanel = new PlainTextPanel(this, "");
        }

        /// <summary>A new object with a fresh id and its own style, based on the named style when given.</summary>
        protected PlainTextObject(gzw.qzn a, string styleName) : this(a, Guid.NewGuid())
        {
            d0M4(styleName);
        }

        /// <summary>
        /// Gets whether the user is currently editing the text in this field or not.
        /// </summary>
        internal bool IsBeingEdited => TextPanel.IsBeingEdited;

        /// <summary>
        /// Gets the capabilities for a text element
        /// </summary>
        public override Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return Quaratia.Platform.Controls.Capabilities.FontBasics |
                    Quaratia.Platform.Controls.Capabilities.AllHorizontalAlign |
                    Quaratia.Platform.Controls.Capabilities.StyleName |
                    Quaratia.Platform.Controls.Capabilities.LinePattern |
                    Quaratia.Platform.Controls.Capabilities.AllFill |
                    Quaratia.Platform.Controls.Capabilities.AllBorders |
                    Quaratia.Platform.Controls.Capabilities.Pin |
                    Quaratia.Platform.Controls.Capabilities.FixedWidth |
                    Quaratia.Platform.Controls.Capabilities.FixedHeight |
                    Quaratia.Platform.Controls.Capabilities.AllStates |
                    Quaratia.Platform.Controls.Capabilities.Opacity |
                    Quaratia.Platform.Controls.Capabilities.CornerRadius |
                    Quaratia.Platform.Controls.Capabilities.Visible |
                    Quaratia.Platform.Controls.Capabilities.OuterShadow |
                    Quaratia.Platform.Controls.Capabilities.InnerShadow |
                    Quaratia.Platform.Controls.Capabilities.BorderVisibility |
                    Quaratia.Platform.Controls.Capabilities.CornerVisibility |
                    Quaratia.Platform.Controls.Capabilities.CharacterSpacing |
                    Quaratia.Platform.Controls.Capabilities.LetterCase;
            }
        }
        /// <summary>
        /// Gets or sets whether the user can change the text in this field or not.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return read_only;
            }
            set
            {
                read_only = value;
            }
        }
        /// <summary>
        /// Gets whether the text should be hidden from users or not.
        /// </summary>
        public bool MaskText => Type == InputType.Password;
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
                    QuaratiaRPProgram.SetDocumentModified(true);
            }
        }
        /// <summary>
        /// Gets whether the hint disappears when the user selects the field.
        /// </summary>
        public bool HideHintOnFocus
        {
            get
            {
                return hide_hint_on_focus;
            }
            set
            {
                hide_hint_on_focus = value;
            }
        }
        /// <summary>
        /// Gets or sets the input type of this field.
        /// </summary>
        public InputType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public virtual bool SupportsHint
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets whether the text area object supports multiline text or not.
        /// </summary>
        internal virtual bool Multiline
        {
            get
            {
                return true;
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
                    QuaratiaRPProgram.SetDocumentModified(true);
                }
            }
        }

        /// <summary>
        /// Gets the text panel responsible for the text of this field.
        /// </summary>
        public PlainTextPanel TextPanel
        {
            get
            {
                return textPanel.Value;
            }
            private set
            {
                textPanel.Value = value;
            }
        }

        bool ShowPlaceholder
        {
            get
            {
                // The placeholder is suppressed in the 2D editor while any text editing is active,
                // so an empty field shows nothing instead of the hint.
                if (QuaratiaRPProgram.IsIn2DEditor && QuaratiaRPProgram.IsEditingText())
                    return false;
                return string.IsNullOrEmpty(Text);
            }
        }

        /// <summary>
        /// Gets the text that should actually be rendered.
        /// </summary>
        string RenderText
        {
            get
            {
                // The placeholder takes precedence over masking. A password field with empty text
                // shows its hint unmasked.
                if (ShowPlaceholder || ForcePlaceholderText)
                    return PlaceholderText;
                else if (MaskText)
                    return MaskString(Text);
                return Text;
            }
        }

        /// <summary>
        /// Builds one mask unit per character, so the masked text keeps the length of the real
        /// text. Empty text gives an empty string.
        /// </summary>
        static string MaskString(string text)
        {
            string newText = "";
            for (int i = 0; i < text.Length; i++)
            {
                newText += EncryptedStrings.Get(336264);
            }
            return newText;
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
                PlatformContext context = c.U0uJ();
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
            rxAc.PathData path = VectorShape.CreatePath(ShapePath.GetPointLists(area, Quaratia.Platform.Shape.Rectangle, cornerRadius, 0.0, Quaratia.Platform.BoxModel.BorderBox, null, Quaratia.Platform.Position.All, Quaratia.Platform.Position.All).First(), area, 0.0, Quaratia.Platform.BoxModel.BorderBox, 0.0);
            if (clip == null)
            {
                clip = context.Save();
            }
            context.UCx7(path, Quaratia.Platform.Drawing.CombineMode.Intersect);
        }

        protected global::Quaratia.RectD GetBorderInsets(PlatformContext context)
        {
            kxuF.SxuJ.fW4G(context, out _, out var borderPadding);
            var width = BorderWidth + borderPadding;
            // One unit is taken off the snapped border width, with a floor of 0. For example,
            // width 1 plus padding 0.5 gives an inset of 0.5, and width 0.5 gives 0.
            return exQj.dxQC.Um6L(BorderVisibility, Math.Max(width - 1.0, 0.0));
        }

        /// <summary>
        /// Renders the background, border and shadows of the field.
        /// </summary>
        /// <param name="c">the rendering context</param>
        protected void RenderBackground(RenderContext c)
        {
            PlatformContext context = c.U0uJ();
            Rectangle area = Rect;
            kxuF.SxuJ.fW4G(context, out var snapOffset, out var borderPadding);
            ElementStyle style = r00O();
            var borderWidth = style.BorderWidth + borderPadding;
            var path = ShapePath.Create(new WeakNullable<ElementStyle>(style, true), Quaratia.Platform.Shape.Rectangle, area, borderWidth, BoxModel, null, snapOffset, false);
            path.Normalize();
            // The outer shadow is pushed only around the fill and border paint. The finally block
            // pops it even if painting throws. The inner shadow is drawn afterwards, outside that
            // scope.
            var cleanup = exQj.dxQC.am6V(context, OuterShadow, OffsetByShadow(area, this));
            try
            {
                var fill = CreateFill((Bounds)area, style);
                RenderOptions options = c.GetRenderOptions();
                // The render clip is shifted by this object's render offset so that it is in the
                // same coordinates as the path.
                if (options.ClipRect.HasValue)
                {
                    var clipRect = options.ClipRect;
                    var offset = GetRenderOffset(null);
                    Rectangle? newClipRect;
                    if (!clipRect.HasValue)
                        newClipRect = null;
                    else
                        newClipRect = clipRect.GetValueOrDefault() - offset;
                    options.ClipRect = newClipRect;
                }
                path.Paint(options, fill, PaintMode.Normal, null, false, true);
            }
            finally
            {
                if (cleanup != null)
                    cleanup.Dispose();
            }
            path.DrawInnerShadow(context, style.InnerShadow);
        }
        /// <summary>
        /// Moves a rectangle into a new location determined by the shadow that it casts/has cast on itself.
        /// </summary>
        /// <param name="Rect">The rectangle in context.</param>
        /// <param name="b">The object casting/being cast by the shadow. In this case, the current object.</param>
        /// <returns></returns>
        internal static Rectangle OffsetByShadow(Rectangle Rect, object b)
        {
            var newRect = Rect;
            var effectBounds = ((DiagramObject)b).u0hj(null, true, false);
            return newRect + effectBounds.lWMF(false);
        }
        /// <summary>The rectangle the text is laid out in: the field less its padding.</summary>
        public virtual Rectangle GetTextArea()
        {
            return Rect - GetPadding();
        }

        public Rectangle GetRelativeTextBounds()
        {
            return GetTextBounds(null) - Location;
        }

        /// <summary>
        /// Computes the bounds of the text in this field.
        /// </summary>
        /// <param name="context">Context to use when computing text size.</param>
        /// <returns>The bounds of the text.</returns>
        public Rectangle GetTextBounds(PlatformContext? context = null)
        {
            if (context == null)
                context = TextServices.GetInstance().CreateMeasuringContext(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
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
        /// <summary>
        /// Compute the height of the text in this box.
        /// </summary>
        /// <param name="drawLoc">The location on the screen to draw the text.</param>
        /// <param name="drawSize">The size of the text.</param>
        /// <returns>The height to which to constrain the text.</returns>
        protected virtual double ComputeTextHeight(Rectangle drawLoc, Size drawSize)
        {
            // Multiline text always takes the full area height. Edited single-line text keeps its
            // measured height even when that is taller than the area. Otherwise the measured
            // height is capped at the area height.
            if (Multiline)
                return drawLoc.Height;
            else if (IsBeingEdited)
                return drawSize.Height;
            else
                return Math.Min(drawSize.Height, drawLoc.Height);
        }
    }
}
