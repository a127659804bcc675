/*
 * Holds a text style that is filled from a TextFormat and its ParagraphFormat. It copies every
 * value, or, given an AxInteractionStyles snapshot, only the values that differ from it or that it
 * reports as Indeterminate. GetStyleValue checks the class's ValueDefaults table before deferring
 * to the base lookup. PopulateCachedProperties resolves each name in ApplicablePropNames through
 * that lookup and caches it. The static constructor builds the name list, then the defaults, then
 * DefaultObj, which DefaultStyle returns.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Styles;
using System.Collections.Generic;
using Util;

namespace Quaratia.Utils.Styles
{
    public class TextFormatStyle : TextStyleBase
    {
        public static readonly List<PName> ApplicablePropNames;
        public static readonly Dictionary<PName, object> ValueDefaults;
        public static readonly TextFormatStyle DefaultObj;

        protected override object GetStyleValue(PName propName)
        {
            // ValueDefaults holds only HORIZONTAL_ALIGNMENT, so this lookup yields Near for that
            // name and calls the base for every other name.
            if (ValueDefaults.ContainsKey(propName))
            {
                return ValueDefaults[propName];
            }

            return base.GetStyleValue(propName);
        }

        public override void PopulateCachedProperties()
        {
            // When caching is off, nothing is cached and the method returns at once.
            if (!this.IsCaching)
            {
                return;
            }

            foreach (PName current in ApplicablePropNames)
            {
                // Each of the 14 applicable names is cached under a label made of an
                // EncodedStrings prefix followed by this style's Name.
                CacheProperty(CachedProperty.Create(current, this.GetStyleValue(current), string.Concat(EncodedStrings.Get(407902), this.Name)));
            }
        }

        public override Style DefaultStyle => DefaultObj;

        public TextFormatStyle(string name, bool isDefault = false) : base(null, name, isDefault)
        {
        }

        public TextFormatStyle(TextFormat format, string name) : base(null, name, false)
        {
            this.ApplyTextFormat(format, null);
        }

        /// <summary>
        /// With no snapshot, every font field is copied and the paragraph format is applied too.
        /// With a snapshot, Capabilities is taken from it and the paragraph format is left
        /// untouched, so callers apply it separately.
        /// </summary>
        public void ApplyTextFormat(TextFormat format, AxInteractionStyles current = null)
        {
            if (current == null)
            {
                this.FontName = format.Family;
                this.FontSize = format.Size;
                this.FontWeight = format.Weight;
                this.FontStyle = format.Style;
                this.FontStretch = format.Stretch;
                this.Underline = format.Underline;
                this.ForeGroundFill = format.Color.ToFill();
                this.CharacterSpacing = format.CharacterSpacing;
                this.TextBaseline = format.TextBaseline;
                this.Strikethrough = format.Strikethrough;
                this.ApplyParagraphFormat(format.Paragraph, null);
                return;
            }

            this.Capabilities = current.Capabilities;

            // Each field below is assigned only when the format's value differs from the snapshot
            // or the snapshot marks that field Indeterminate. Otherwise the field is left as it
            // is.
            if (format.Family != current.FontName || current.FontNameState().Indeterminate)
            {
                this.FontName = format.Family;
            }

            // Sizes count as equal when within a 1E-05 tolerance rather than only when exactly
            // equal.
            if (!MathUtil.AreClose(format.Size, current.FontSize, 1E-05) || current.FontSizeState().Indeterminate)
            {
                this.FontSize = format.Size;
            }

            if (format.Weight != current.FontWeight || current.FontWeightState().Indeterminate)
            {
                this.FontWeight = format.Weight;
            }

            if (format.Style != current.FontStyle || current.FontStyleState().Indeterminate)
            {
                this.FontStyle = format.Style;
            }

            if (format.Stretch != current.FontStretch || current.FontStretchState().Indeterminate)
            {
                this.FontStretch = format.Stretch;
            }

            if (format.Underline != current.Underline || current.UnderlineState().Indeterminate)
            {
                this.Underline = format.Underline;
            }

            // The format's Color is compared with the Color of the snapshot's fill, and a new fill
            // is built from it only on a change.
            if (format.Color != current.ForeGroundFill.Color || current.ForeGroundFillState().Indeterminate)
            {
                this.ForeGroundFill = format.Color.ToFill();
            }

            // Character spacing uses the same 1E-05 tolerance as font size.
            if (!MathUtil.AreClose(format.CharacterSpacing, current.CharacterSpacing, 1E-05) || current.CharacterSpacingState().Indeterminate)
            {
                this.CharacterSpacing = format.CharacterSpacing;
            }

            if (format.TextBaseline != current.TextBaseline || current.TextBaselineState().Indeterminate)
            {
                this.TextBaseline = format.TextBaseline;
            }

            if (format.Strikethrough != current.Strikethrough || current.StrikethroughState().Indeterminate)
            {
                this.Strikethrough = format.Strikethrough;
            }
        }

        /// <summary>
        /// This follows the same two paths as ApplyTextFormat, covering alignment, line spacing and
        /// list info. A null snapshot copies all three.
        /// </summary>
        public void ApplyParagraphFormat(ParagraphFormat format, AxInteractionStyles current = null)
        {
            if (current == null)
            {
                this.HorizontalAlignment = format.HorizontalAlignment;
                this.LineSpacing = format.LineSpacing;
                this.ListInfo = format.ListInfo;
                return;
            }

            this.Capabilities = current.Capabilities;

            if (format.HorizontalAlignment != current.HorizontalAlignment || current.HorizontalAlignmentState().Indeterminate)
            {
                this.HorizontalAlignment = format.HorizontalAlignment;
            }

            if (format.LineSpacing != current.LineSpacing || current.LineSpacingState().Indeterminate)
            {
                this.LineSpacing = format.LineSpacing;
            }

            if (format.ListInfo != current.ListInfo || current.ListInfoState().Indeterminate)
            {
                this.ListInfo = format.ListInfo;
            }
        }

        /// <summary>
        /// The list and defaults are assigned before DefaultObj is constructed. Horizontal
        /// alignment is the only property given a class-level default.
        /// </summary>
        static TextFormatStyle()
        {
            List<PName> result = new List<PName>
            {
                PName.FONT_NAME,
                PName.FONT_SIZE,
                PName.FONT_WEIGHT,
                PName.FONT_STYLE,
                PName.FONT_STRETCH,
                PName.UNDERLINE,
                PName.FORE_GROUND_FILL,
                PName.HORIZONTAL_ALIGNMENT,
                PName.LINE_SPACING,
                PName.BULLETED_LIST,
                PName.CHARACTER_SPACING,
                PName.TEXT_BASELINE,
                PName.LETTER_CASE,
                PName.STRIKETHROUGH
            };
            ApplicablePropNames = result;
            ValueDefaults = new Dictionary<PName, object>
            {
                {
                    PName.HORIZONTAL_ALIGNMENT,
                    AxStringAlignment.Near
                }
            };
            // DefaultObj is created with isDefault true and is the instance DefaultStyle hands
            // out.
            DefaultObj = new TextFormatStyle(EncodedStrings.Get(408098), true);
        }
    }
}
