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
        public bool PlaceholderPreviewOverride;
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

        /// <summary>
        /// Gets the text that should actually be rendered.
        /// </summary>
        string RenderText
        {
            get
            {
                // The placeholder takes precedence over masking. A password field with empty text
                // shows its hint unmasked.
                if (ShowPlaceholder || PlaceholderPreviewOverride)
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

        protected global::Quaratia.RectD GetBorderInsets(PlatformContext context)
        {
            kxuF.SxuJ.fW4G(context, out _, out var borderPadding);
            var width = BorderWidth + borderPadding;
            // One unit is taken off the snapped border width, with a floor of 0. For example,
            // width 1 plus padding 0.5 gives an inset of 0.5, and width 0.5 gives 0.
            return exQj.dxQC.Um6L(BorderVisibility, Math.Max(width - 1.0, 0.0));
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
