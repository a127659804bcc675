using System;
using SharpDX.DirectWrite;

namespace Tx40
{
    /// <summary>
    /// DirectWrite layouts and formats of build C's rich text (the readable twin is
    /// Quaratia.Platform.Win32.Direct2d.Text.DxText): a paragraph's layout with each run's
    /// formatting, a text format from text properties, and the metrics of the font that a layout
    /// position or a format uses. The DirectWrite factory and the fonts come from the font
    /// manager, OxLM.RxLi.FBJz().
    /// </summary>
    public abstract class Ix4t
    {
        /// <summary>
        /// Lays out the text with the paragraph's settings and formats each run of it in turn. The
        /// caller owns the layout.
        /// </summary>
        public static TextLayout1 PBZg(object paragraph, object text, global::Quaratia.SizeD size)
        {
            var textString = (string)text;
            var source = (TextLayout.Paragraph)paragraph;
            var position = 0;
            // DirectWrite throws for a negative layout size, so the size is kept at least zero.
            size = size.Min(global::Quaratia.SizeD.Zero);
            TextLayout1 returnValue;
            using (var textFormat = CreateTextFormat(source, source.FirstRun))
            using (var textLayout = new SharpDX.DirectWrite.TextLayout((Factory)OxLM.RxLi.FBJz().Factory, textString, textFormat, (float)size.Width, (float)size.Height))
            {
                // Only the TextLayout1 interface is kept. The temporary format and base layout are
                // released when the using block ends.
                returnValue = textLayout.QueryInterface<TextLayout1>();
            }
            foreach (G2L.B2j run in source.Runs)
            {
                // A run counts as last when it ends exactly at the text length.
                var isLast = position + run.Length == textString.Length;
                AddTextRunPortion(returnValue, run, ref position, isLast);
            }
            return returnValue;
        }

        /// <summary>
        /// Formats one run at the given position and advances position by the run's length.
        /// </summary>
        private static void AddTextRunPortion(TextLayout1 textLayout, G2L.B2j run, ref int position, bool isLast)
        {
            var range = new TextRange(position, run.Length);
            // On the final run the range is stretched far past the text end. Text typed at the end
            // then inherits this run's format instead of the layout default.
            if (isLast)
            {
                range.Length = 1048576;
            }
            textLayout.SetFontCollection(OxLM.RxLi.FBJz().GetFontCollection(run.Family, run.Weight, run.Stretch, run.Style), range);
            textLayout.SetFontFamilyName(run.Family, range);
            textLayout.SetFontSize((float)global::Shared.Numerics.NumberExtensions.PointsToPixels(run.Size), range);
            textLayout.SetFontWeight((FontWeight)run.Weight, range);
            textLayout.SetFontStyle(txLv.FxL2.RBx4(run.Style), range);
            textLayout.SetFontStretch((FontStretch)run.Stretch, range);
            textLayout.SetUnderline(txLv.FxL2.cBR3(run.Underline), range);
            textLayout.SetCharacterSpacing(0f, (float)global::Shared.Numerics.NumberExtensions.PointsToPixels(run.CharacterSpacing), 0f, range);
            textLayout.SetStrikethrough(txLv.FxL2.cBR3(run.Strikethrough), range);
            using (var effect = new Px49.TextEffect())
            {
                // The baseline shift scales with this range's font size and metrics, so the font
                // size must already be set on the range above.
                effect.VerticalShift = ScriptOffset(run.TextBaseline) * GetBaselineOffset(textLayout, range.StartPosition);
                effect.Color = run.Color;
                textLayout.SetDrawingEffect(effect, range);
            }
            // Runs must be applied in text order, because position is the only link between runs
            // and layout offsets.
            position = position + run.Length;
        }

        /// <summary>Superscript moves up by one offset, subscript down by one.</summary>
        private static float ScriptOffset(Quaratia.Platform.Baseline baseline)
        {
            switch (baseline)
            {
                case Quaratia.Platform.Baseline.Superscript:
                    return -1f;
                case Quaratia.Platform.Baseline.Subscript:
                    return 1f;
                default:
                    return 0f;
            }
        }

        private static float GetBaselineOffset(SharpDX.DirectWrite.TextLayout layout, int position)
        {
            var fontSize = layout.GetFontSize(position);
            if (dBZ2(layout, position, out var metrics))
            {
                // The offset is the strikethrough position scaled from design units to this font
                // size. Without metrics it falls back to half the size.
                return fontSize * metrics.StrikethroughPosition / metrics.DesignUnitsPerEm;
            }
            return fontSize * 0.5f;
        }

        /// <summary>A text format with the given text properties' font, spacing and alignment.</summary>
        public static TextFormat rBZP(object format)
        {
            var properties = (Qx4N.TextStyle)format;
            var fontSize = properties.FontSize;
            var lineSpacing = properties.LineSpacing;
            var returnValue = new TextFormat((Factory)OxLM.RxLi.FBJz().Factory, properties.GetFontFamily(), properties.FontWeight, properties.FontStyle, properties.FontStretch, (float)fontSize);
            // The ratio is font size over line spacing; it is used only when spacing is non-zero.
            SetLineSpacing(lineSpacing, returnValue, fontSize / lineSpacing);
            returnValue.TextAlignment = properties.HorizontalAlignment;
            txLv.FxL2.wBxq(returnValue);
            return returnValue;
        }

        private static void SetLineSpacing(double lineSpacing, TextFormat textFormat, double ratio)
        {
            // Zero spacing selects DirectWrite's default line spacing, and the ratio is ignored.
            if (global::Shared.Numerics.NumberExtensions.IsNear(lineSpacing, 0d, 1e-05))
            {
                textFormat.SetLineSpacing(LineSpacingMethod.Default, 0f, 0f);
                return;
            }
            if (ABZe(textFormat, out var metrics))
            {
                // The ratio is scaled by the font's ascent-minus-descent over em size, when
                // metrics are found. Otherwise the plain size ratio is used.
                ratio = ratio * (((double)metrics.Ascent - (double)metrics.Descent) / metrics.DesignUnitsPerEm);
            }
            // The baseline sits at half of (1 + ratio) of the line height.
            var baselineFactor = 0.5f * (1f + (float)ratio);
            textFormat.SetLineSpacing(LineSpacingMethod.Uniform, (float)lineSpacing, (float)(baselineFactor * lineSpacing));
        }

        private static TextFormat CreateTextFormat(TextLayout.Paragraph paragraph, G2L.B2j defaultRun)
        {
            var factory = (Factory)OxLM.RxLi.FBJz().Factory;
            var returnValue = new TextFormat(factory, defaultRun.Family, (FontWeight)defaultRun.Weight, txLv.FxL2.RBx4(defaultRun.Style), (FontStretch)defaultRun.Stretch, (float)global::Shared.Numerics.NumberExtensions.PointsToPixels(defaultRun.Size));
            // Explicit spacing is applied only when non-zero. Otherwise the format keeps
            // DirectWrite's default spacing.
            if (!global::Shared.Numerics.NumberExtensions.IsNear(paragraph.LineSpacing, 0d, 1e-05))
            {
                var lineSpacing = global::Shared.Numerics.NumberExtensions.PointsToPixels(paragraph.LineSpacing);
                var ratio = defaultRun.Size / paragraph.LineSpacing;
                SetLineSpacing(lineSpacing, returnValue, ratio);
            }
            returnValue.TextAlignment = txLv.FxL2.gBxR(paragraph.HorizontalAlignment);
            returnValue.WordWrapping = txLv.FxL2.BBxk(paragraph.Wrapping);
            if (paragraph.Trimming != Quaratia.Platform.AxStringTrimming.None)
            {
                // The ellipsis sign is used only for the SetTrimming call and then disposed. A
                // null sign means trimming without an ellipsis.
                using (var trimmingSign = txLv.FxL2.VBxg(paragraph.Trimming) ? new EllipsisTrimming(factory, returnValue) : null)
                {
                    returnValue.SetTrimming(txLv.FxL2.IBx3(paragraph.Trimming), trimmingSign);
                }
            }
            txLv.FxL2.wBxq(returnValue);
            return returnValue;
        }

        /// <summary>
        /// The metrics of the font used at the position: the first family of that name whose best
        /// match has the same style and stretch and a weight within 50 of the normalised one.
        /// </summary>
        public static bool dBZ2(object layout, int position, out FontMetrics metrics)
        {
            var textLayout = (SharpDX.DirectWrite.TextLayout)layout;
            return TryGetFontMetrics(textLayout.GetFontFamilyName(position), textLayout.GetFontWeight(position), textLayout.GetFontStretch(position), textLayout.GetFontStyle(position), out metrics);
        }

        /// <summary>The metrics of the font the format uses, matched as in dBZ2.</summary>
        public static bool ABZe(object format, out FontMetrics metrics)
        {
            var textFormat = (TextFormat)format;
            return TryGetFontMetrics(textFormat.FontFamilyName, textFormat.FontWeight, textFormat.FontStretch, textFormat.FontStyle, out metrics);
        }

        private static bool TryGetFontMetrics(string familyName, FontWeight fontWeight, FontStretch stretch, FontStyle style, out FontMetrics metrics)
        {
            var weight = (FontWeight)xxAk.dxAN.Imft((int)fontWeight);
            foreach (FontFamily family in OxLM.RxLi.FBJz().GetFontFamilies(familyName))
            {
                using (family)
                {
                    if (family == null)
                    {
                        continue;
                    }
                    using (var font = family.GetFirstMatchingFont(weight, stretch, style))
                    {
                        // A family whose best match is too far off is skipped, and the next family
                        // with the name is tried.
                        if (Math.Abs((int)font.Weight - (int)weight) <= 50 && font.Style == style && font.Stretch == stretch)
                        {
                            metrics = font.Metrics;
                            return true;
                        }
                    }
                }
            }
            metrics = default(FontMetrics);
            return false;
        }
    }
}
