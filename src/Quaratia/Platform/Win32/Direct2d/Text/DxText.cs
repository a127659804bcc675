/*
 * Keeps one paragraph of rich text as a character buffer plus a DirectWrite layout that stores all
 * per-character formatting, and converts between that layout and Paragraph/Run/HyperlinkInline
 * objects. EditText builds a fresh layout from a paragraph; InsertText and RemoveText edit the
 * buffer, create a new layout over the new display text, and copy each old format range into it at
 * shifted positions. ChangeFormat writes a format change straight onto the layout, and
 * GetParagraph reads the ranges back into runs. A frozen Paragraph is cached between calls, and
 * every edit path clears or replaces that cache so readers never get stale runs.
 */
namespace Quaratia.Platform.Win32.Direct2d.Text
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Quaratia.Platform.RichTextServices;
    using Extensions;
    using SharpDX;

    using SharpDX.DirectWrite;
    using Drawing.Renderings;

    using FontMetrics = SharpDX.DirectWrite.FontMetrics;
    using FontStretch = SharpDX.DirectWrite.FontStretch;
    using FontWeight = SharpDX.DirectWrite.FontWeight;
    using LineSpacingMethod = SharpDX.DirectWrite.LineSpacingMethod;
    using TextFormat = SharpDX.DirectWrite.TextFormat;
    using TextLayout = SharpDX.DirectWrite.TextLayout;
    using TextLayout1 = SharpDX.DirectWrite.TextLayout1;
    using TextRange = SharpDX.DirectWrite.TextRange;

    /// <summary>
    /// Wraps a text buffer and its DirectWrite layout; the layout is the only place run formatting
    /// is held, so Text and Layout must be changed together.
    /// </summary>
    public class DxText : ITextRun, IDisposable
    {
        /// <summary>
        /// Backing field for Layout; the Layout setter disposes whatever it held before.
        /// </summary>
        private TextLayout1 layout;

        /// <summary>
        /// Last paragraph produced by GetParagraph or given to EditText; null means it has to be
        /// rebuilt from the layout.
        /// </summary>
        private Paragraph cachedParagraph;

        public DxTextElement Host { get; private set; }

        /// <summary>
        /// Text.
        /// </summary>
        public StringBuilder Text { get; private set; }

        /// <summary>
        /// Get the text as a net string.
        /// </summary>
        string ITextRun.Text => this.Text.ToString();

        /// <summary>
        /// For a password host every character is shown as a bullet, so the layout built from this
        /// string has the same length as Text and character positions line up with it.
        /// </summary>
        public string DisplayText =>
            this.Host != null && this.Host.IsPassword()
                ? new string('•', this.LengthCharacters)
                : this.Text.ToString();

        public int LengthCharacters => this.Text.Length;

        public TextLayout1 Layout
        {
            get => this.layout;
            // Assigning a layout takes ownership: the previous layout is disposed first, so
            // callers must not keep using a layout they replaced.
            set
            {
                this.layout?.Dispose();
                this.layout = value;
            }
        }

        public ListInfo ListInfo { get; set; }

        public double LineSpacing { get; set; }

        public Quaratia.Platform.RichTextServices.LineHeightOptions LineHeightOption => this.Host.GetLineHeightOption();

        public NumberingFormattingItem[] NumberingFormatting { get; set; }

        public DoubleSize Size { get; set; }

        public bool IsDirty { get; private set; }

        public void Dispose()
        {
            this.Layout?.Dispose();
            this.Layout = null;
        }

        /// <summary>
        /// Marks the run as needing work and drops the cached paragraph, so the next GetParagraph
        /// rebuilds it from the layout.
        /// </summary>
        public void SetDirty()
        {
            this.IsDirty = true;
            this.cachedParagraph = null;
        }

        public void SetClean() => this.IsDirty = false;

        /// <summary>
        /// Rebuilds a paragraph by walking the layout's format ranges over the requested range (the
        /// whole text by default), turning each range into a Run and grouping neighbouring
        /// hyperlink runs. Unless skipCache is set, a cached result is returned as is, and a newly
        /// built one is frozen and stored.
        /// </summary>
        public Paragraph GetParagraph(RichTextRange? range = null,
                                      bool skipCache = false,
                                      DxTextFormat defaultProperties = null,
                                      bool noHyperlinks = false)
        {
            if (this.cachedParagraph != null && !skipCache)
            {
                return this.cachedParagraph;
            }

            // With no range given, the paragraph covers the whole text, for example (0, 10) for
            // ten characters.
            var textRange = range ?? (RichTextRange)(0, this.LengthCharacters);
            var runs = DxText.TextRunsAndPropertiesFromLayout(this.Layout,
                                                              this.LengthCharacters,
                                                              textRange,
                                                              true).ToList();
            var inlines = new List<Inline>();
            List<Run> hyperlinkRuns = null;
            object hyperlink = null;
            Run lastRun = null;
            foreach (var (runRange, properties) in runs)
            {
                // Zero-length ranges would give empty runs in the middle of the paragraph, so they
                // are skipped; an empty text is handled after the loop.
                if (runRange.Length == 0)
                {
                    continue;
                }

                // A hyperlink group ends as soon as a run carries a different hyperlink object or
                // none at all; for example link A, link A, plain gives one HyperlinkInline with
                // two runs followed by a plain run.
                if (hyperlinkRuns != null && properties.Hyperlink != hyperlink)
                {
                    inlines.Add(new HyperlinkInline(hyperlinkRuns, hyperlink, null));
                    hyperlinkRuns = null;
                    hyperlink = null;
                }

                lastRun = new Run(this.Text.ToString(runRange.Start, runRange.Length), null);
                DxTextFormatChanges.Apply(lastRun, properties);
                // With noHyperlinks set, runs that carry a hyperlink are added as ordinary runs.
                if (properties.Hyperlink != null && !noHyperlinks)
                {
                    if (hyperlinkRuns == null)
                    {
                        hyperlinkRuns = new List<Run>();
                        hyperlink = properties.Hyperlink;
                    }

                    hyperlinkRuns.Add(lastRun);
                }
                else
                {
                    inlines.Add(lastRun);
                }
            }

            // When no run was produced (empty text) the paragraph still gets one empty Run, so its
            // formatting is kept; it uses defaultProperties if given, else the format at position
            // 0.
            if (lastRun == null)
            {
                lastRun = new Run("", null);
                var properties = defaultProperties ?? this.GetPropertiesAt(0);
                if (noHyperlinks && properties.Hyperlink != null)
                {
                    properties.Hyperlink = null;
                }

                if (properties != null)
                {
                    DxTextFormatChanges.Apply(lastRun, properties);
                }

                inlines.Add(lastRun);
            }

            // Flushes a hyperlink group that was still open when the last run ended.
            if (hyperlink != null)
            {
                inlines.Add(new HyperlinkInline(hyperlinkRuns, hyperlink, null));
                hyperlinkRuns = null;
                hyperlink = null;
            }

            var returnValue = new Paragraph(inlines, (ParagraphStyle)null);
            // Only uniform line spacing is copied to the paragraph; with the default method its
            // LineSpacing is left unset.
            this.Layout.GetLineSpacing(out var method, out var lineSpacing, out _);
            if (method == LineSpacingMethod.Uniform)
            {
                returnValue.LineSpacing = Units.FromDips(lineSpacing);
            }

            returnValue.HorizontalAlignment = DxConverters.ToHorizontalAlignment(this.Layout.TextAlignment);
            if (!skipCache)
            {
                returnValue.Freeze();
                this.cachedParagraph = returnValue;
            }

            // ListInfo is assigned after the paragraph is frozen and cached.
            returnValue.ListInfo = this.ListInfo;
            return returnValue;
        }

        /// <summary>
        /// Applies one run's formatting to the layout from position up to the run's length, then
        /// advances position by that length so the next run starts where this one ended.
        /// </summary>
        private static void AddTextRunPortion(object layout, object runPortion,
                                              object inlineHyperlink, ref int position, bool isLast)
        {
            var run = (IRunProperties)runPortion;
            var textLayout = (TextLayout1)layout;
            var directWriteTextRange = new TextRange(position, run.Length);
            if (isLast)
            {
                // For the last run the range length is set to 1048576, so its formatting also
                // covers positions after the final character.
                directWriteTextRange.Length = 1048576;
            }

            // Font family.
            var fontCollection = DxResources.Instance.GetFontCollection(run.Family,
                                                                        run.Weight,
                                                                        run.Stretch,
                                                                        run.Style);
            textLayout.SetFontCollection(fontCollection, directWriteTextRange);
            textLayout.SetFontFamilyName(run.Family, directWriteTextRange);

            // Font size.
            var fontSize = (float)Units.ToDips(run.Size);
            textLayout.SetFontSize(fontSize, directWriteTextRange);

            // Font properties.
            textLayout.SetFontWeight((FontWeight)run.Weight, directWriteTextRange);
            textLayout.SetFontStyle(DxConverters.ToFontStyle(run.Style), directWriteTextRange);
            textLayout.SetFontStretch((FontStretch)run.Stretch, directWriteTextRange);

            // Underline.
            textLayout.SetUnderline(DxConverters.ToRawBool(run.Underline), directWriteTextRange);

            // Letter spacing.
            textLayout.SetCharacterSpacing(0f, (float)Units.ToDips(run.CharacterSpacing),
                                           0f, directWriteTextRange);

            // Strikethrough.
            textLayout.SetStrikethrough(DxConverters.ToRawBool(run.Strikethrough), directWriteTextRange);

            // In some cases needs to be added as a drawing effect
            using (var effect = new DxDrawingEffect())
            {
                // The vertical shift is the baseline's offset factor times a font-dependent offset
                // measured at the run start; it is stored on the drawing effect along with color
                // and hyperlink.
                var baseline = BaselineOffsets.GetOffsetFactor(run.TextBaseline)
                               * DxText.GetBaselineOffset(textLayout, directWriteTextRange.StartPosition);
                effect.Baseline = baseline;
                effect.Color = run.Color;
                effect.Hyperlink = inlineHyperlink;
                textLayout.SetDrawingEffect(effect, directWriteTextRange);
            }

            position = position + run.Length;
        }

        /// <summary>
        /// Replaces the whole text and layout from a paragraph, then sets Size either from the size
        /// given or from the measured layout.
        /// </summary>
        public void EditText(Paragraph paragraph, DoubleSize size = default)
        {
            this.Text = paragraph.GetText();
            var displayText = this.DisplayText;
            // The layout is built from DisplayText, so a password host lays out bullets while Text
            // keeps the real characters.
            this.Layout = DxText.CreateLayout(paragraph, displayText, this.Host.Size);
            this.ListInfo = paragraph.ListInfo;
            float extraHeight = 0f;
            // Browser line height changes the layout and returns extra height, which is added to
            // the measured height below; it also yields the numbering formatting.
            if (this.LineHeightOption == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
            {
                extraHeight = DxTextMetrics.ApplyBrowserLineHeight(this.Layout,
                                                                   Units.IsZero(paragraph.LineSpacing, 1e-05),
                                                                   out var numberingFormatting);
                this.NumberingFormatting = numberingFormatting;
            }

            // A non-default size is used as is; otherwise width and height come from the layout's
            // metrics, the height plus any extra browser line height.
            if (size != default(DoubleSize))
            {
                this.Size = size;
            }
            else
            {
                var textMetrics = this.Layout.Metrics;
                this.Size = (DoubleSize)((double)textMetrics.Width, (double)(textMetrics.Height + extraHeight));
            }

            // The incoming paragraph becomes the cache, so a GetParagraph right after this returns
            // it without reading the layout.
            this.cachedParagraph = paragraph;
        }

        /// <summary>
        /// Creates a layout whose base format comes from the paragraph's default run, then
        /// overwrites each run's span with that run's own formatting, walking inlines in order and
        /// tracking the character position.
        /// </summary>
        public static TextLayout1 CreateLayout(object paragraph, object text, DoubleSize size)
        {
            var textString = (string)text;
            var defaultRun = ((IParagraphProperties)paragraph).GetDefaultRun();
            var position = 0;

            // DirectWrite throws an exception if the values are invalid, so we make
            // sure they are valid.
            size = size.AtLeast(DoubleSize.MinimumLayoutSize);

            // The TextLayout wrapper is disposed at the end of the using block; the TextLayout1
            // obtained by QueryInterface holds its own COM reference, so the returned layout stays
            // valid.
            TextLayout1 returnValue;
            using (var textFormat = DxText.CreateTextFormat(paragraph, defaultRun))
            using (var textLayout = new TextLayout(DxResources.Instance.GetFactory(),
                                                   textString,
                                                   textFormat,
                                                   (float)size.Width,
                                                   (float)size.Height))
            {
                returnValue = textLayout.QueryInterface<TextLayout1>();
            }

            foreach (var inline in ((TextElement)paragraph).Inlines)
            {
                // Inlines that are neither runs nor hyperlinks add no formatting and do not
                // advance position.
                if (inline is IRunProperties run)
                {
                    // A run counts as last when it ends exactly at the text length, so its
                    // formatting is stretched past the end.
                    var isLast = position + run.Length == textString.Length;
                    DxText.AddTextRunPortion(returnValue, run, null, ref position, isLast);
                }

                // Each run inside a hyperlink is applied with the hyperlink object, which ends up
                // on its drawing effect.
                if (inline is HyperlinkInline hyperlink)
                {
                    foreach (var hyperlinkRun in inline.GetRuns())
                    {
                        var isLast = position + hyperlinkRun.Length == textString.Length;
                        DxText.AddTextRunPortion(returnValue, hyperlinkRun, hyperlink.GetHyperlink(), ref position, isLast);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Builds a text format from a DxTextFormat; line spacing is set from the format's line
        /// spacing with a ratio of font size to line spacing.
        /// </summary>
        public static TextFormat CreateTextFormat(object format)
        {
            var properties = (DxTextFormat)format;
            var fontSize = properties.FontSize;
            var lineSpacing = properties.LineSpacing;
            var returnValue = new TextFormat(DxResources.Instance.GetFactory(),
                                             properties.GetFontFamily(),
                                             properties.FontWeight,
                                             properties.FontStyle,
                                             properties.FontStretch,
                                             (float)fontSize);
            // When line spacing is near zero the ratio may be infinite or NaN, but SetLineSpacing
            // returns early in that case and never reads it.
            DxText.SetLineSpacing(lineSpacing, returnValue, fontSize / lineSpacing);
            returnValue.SetTextAlignment(properties.HorizontalAlignment);
            DxConverters.ApplyDefaults(returnValue);
            return returnValue;
        }

        /// <summary>
        /// A line spacing near zero selects DirectWrite's default method; otherwise uniform spacing
        /// is set with the baseline placed at 0.5 × (1 + ratio) of the line height.
        /// </summary>
        private static void SetLineSpacing(double lineSpacing, object format, double ratio)
        {
            var textFormat = (TextFormat)format;
            if (Units.AreClose(lineSpacing, 0d, 1e-05))
            {
                textFormat.SetLineSpacing(LineSpacingMethod.Default, 0f, 0f);
                return;
            }

            if (DxText.TryGetFontMetrics(textFormat, out var metrics))
            {
                // When font metrics are found, the ratio is scaled by ascent minus descent over
                // design units per em; without metrics the given ratio is used as is.
                ratio = ratio * (((double)metrics.Ascent - (double)metrics.Descent) / metrics.DesignUnitsPerEm);
            }

            // Example: ratio 0.8 with no metrics gives a factor of 0.9, so a 20 DIP line spacing
            // puts the baseline at 18 DIPs.
            var baselineFactor = 0.5f * (1f + (float)ratio);
            textFormat.SetLineSpacing(LineSpacingMethod.Uniform, (float)lineSpacing, (float)(baselineFactor * lineSpacing));
        }

        /// <summary>
        /// Builds the layout's base format from the paragraph and its default run: font, size in
        /// DIPs, optional uniform line spacing, alignment, wrapping and trimming.
        /// </summary>
        private static TextFormat CreateTextFormat(object paragraph, object defaultRun)
        {
            var properties = (IParagraphProperties)paragraph;
            var run = (IRunProperties)defaultRun;
            var returnValue = new TextFormat(DxResources.Instance.GetFactory(),
                                             run.Family,
                                             (FontWeight)run.Weight,
                                             DxConverters.ToFontStyle(run.Style),
                                             (FontStretch)run.Stretch,
                                             (float)Units.ToDips(run.Size));
            // Line spacing is converted to DIPs for DirectWrite, while the ratio uses run size and
            // line spacing in the same source units.
            if (!Units.AreClose(properties.LineSpacing, 0d, 1e-05))
            {
                var lineSpacing = Units.ToDips(properties.LineSpacing);
                var ratio = run.Size / properties.LineSpacing;
                DxText.SetLineSpacing(lineSpacing, returnValue, ratio);
            }

            returnValue.SetTextAlignment(DxConverters.ToTextAlignment(properties.HorizontalAlignment));
            returnValue.SetWordWrapping(DxConverters.ToWordWrapping(properties.Wrapping));
            // Trimming is only configured when asked for; an ellipsis sign is created only for
            // trimming modes that use one, and null is passed otherwise.
            if (properties.Trimming != TextTrimming.None)
            {
                using (var trimmingSign = DxConverters.UsesEllipsis(properties.Trimming)
                                              ? new EllipsisTrimming(DxResources.Instance.GetFactory(), returnValue)
                                              : null)
                {
                    returnValue.SetTrimming(DxConverters.ToTrimming(properties.Trimming), trimmingSign);
                }
            }

            DxConverters.ApplyDefaults(returnValue);
            return returnValue;
        }

        /// <summary>
        /// Creates a layout for new text that takes its base format from the old layout and keeps
        /// its maximum width and height.
        /// </summary>
        private static TextLayout1 GetNewLayout(object layout, object text)
        {
            var textLayout = (TextLayout)layout;
            using (var newLayout = new TextLayout(DxResources.Instance.GetFactory(),
                                                  (string)text,
                                                  textLayout,
                                                  textLayout.MaxWidth,
                                                  textLayout.MaxHeight))
            {
                return newLayout.QueryInterface<TextLayout1>();
            }
        }

        /// <summary>
        /// Deletes a range of characters, builds a new layout for the shorter text and copies the
        /// old format ranges around the gap into it, shifting the ones after the gap back by its
        /// length.
        /// </summary>
        public void RemoveText(RichTextRange range)
        {
            // An empty range changes nothing, so the cache and layout are left untouched.
            if (range.Length == 0)
            {
                return;
            }

            this.cachedParagraph = null;
            var oldLayout = this.Layout;
            var oldLength = this.Text.Length;
            try
            {
                this.Text.Remove(range.Start, range.Length);
                var newLayout = DxText.GetNewLayout(oldLayout, this.DisplayText);

                // Copy the old layout state into the new layout
                DxText.CopyTextLayoutState(oldLayout, newLayout);

                // Example: removing (3, 2) from ten characters copies old ranges 0..3 unchanged
                // and old ranges 5..10 to 3..8; removing from the start only copies the tail.
                if (range.Start == 0)
                {
                    DxText.CopyRuns(oldLayout, range.Length, oldLength, range.Length, newLayout, true);
                }
                else
                {
                    DxText.CopyRuns(oldLayout, 0, range.Start, 0, newLayout, true);
                    DxText.CopyRuns(oldLayout, range.Start + range.Length, oldLength, range.Length, newLayout, true);
                }

                // The format at the old end position is copied from the new end onward, so the
                // position after the last character keeps its format.
                DxText.CopyRunFormat(oldLayout, oldLength, newLayout, this.LengthCharacters, 1048576, null);
                this.Layout = newLayout;
                // After the layout is swapped the max width is reset from the host and the host's
                // layout version is bumped by one.
                DxTextMetrics.SetMaxWidth(this, (float)this.Host.Width);
                this.Host.SetLayoutVersion(this.Host.GetLayoutVersion(this) + 1);
            }
            catch (Exception)
            {
                this.Layout = oldLayout;
                throw;
            }
        }

        /// <summary>
        /// Copies the format found at one source position onto a destination range; the range is
        /// clipped so that it never extends past position 1048576.
        /// </summary>
        private static void CopyRunFormat(object srcLayout, int srcPosition, object destLayout,
                                          int destStart, int length, DxTextFormat properties = null)
        {
            var src = (TextLayout1)srcLayout;
            var dest = (TextLayout1)destLayout;
            var range = new TextRange(destStart, Math.Min(length, 1048576 - destStart));
            using (var fontCollection = src.GetFontCollection(srcPosition))
            {
                dest.SetFontCollection(fontCollection, range);
            }

            using (var drawingEffect = src.GetDrawingEffect(srcPosition))
            {
                // When the source has no drawing effect, an empty DxDrawingEffect is set so the
                // destination range still gets a drawing effect.
                if (drawingEffect != null)
                {
                    dest.SetDrawingEffect(drawingEffect, range);
                }
                else
                {
                    using (var emptyEffect = new DxDrawingEffect())
                    {
                        dest.SetDrawingEffect(emptyEffect, range);
                    }
                }
            }

            // With properties given they are applied as a full format over the copied font
            // collection and drawing effect; otherwise each attribute is read from the source
            // position and written to the destination.
            if (properties != null)
            {
                DxText.ApplyFormat(dest, properties, range);
            }
            else
            {
                dest.SetFontCollection(src.GetFontCollection(srcPosition), range);
                dest.SetFontFamilyName(src.GetFontFamilyName(srcPosition), range);
                dest.SetLocaleName(src.GetLocaleName(srcPosition), range);
                dest.SetFontWeight(src.GetFontWeight(srcPosition), range);
                dest.SetFontStyle(src.GetFontStyle(srcPosition), range);
                dest.SetFontStretch(src.GetFontStretch(srcPosition), range);
                dest.SetFontSize(src.GetFontSize(srcPosition), range);
                dest.SetUnderline(src.HasUnderline(srcPosition), range);
                // Only the middle spacing value is carried over; leading spacing and minimum
                // advance are set to zero.
                src.GetCharacterSpacing(srcPosition, out _, out var letterSpacing, out _, out _);
                dest.SetCharacterSpacing(0f, letterSpacing, 0f, range);
                dest.SetStrikethrough(src.HasStrikethrough(srcPosition), range);
                src.GetLineSpacing(out var method, out var lineSpacing, out var baseline);
                dest.SetLineSpacing(method, lineSpacing, baseline);
                dest.SetTextAlignment(src.TextAlignment);
            }

            // Inline object and typography are copied in both branches.
            using (var inlineObject = src.GetInlineObject(srcPosition))
            {
                dest.SetInlineObject(inlineObject, range);
            }

            using (var typography = src.GetTypography(srcPosition))
            {
                dest.SetTypography(typography, range);
            }
        }

        /// <summary>
        /// Applies a format change to a character range of the layout and records new list info
        /// when the change carries it.
        /// </summary>
        public void ChangeFormat(DxTextFormatChange change, TextRange range)
        {
            // A range that reaches the end of the text is extended by one so the position just
            // past the last character also carries the new format.
            if (range.StartPosition + range.Length == this.LengthCharacters)
            {
                range.Length = range.Length + 1;
            }

            DxText.ApplyFormatChange(this.Layout, change, range);
            var listInfo = change.ListInfo;
            if (listInfo.HasValue)
            {
                this.ListInfo = listInfo.Value;
            }

            // The cache is dropped because the layout now differs from any cached paragraph.
            this.cachedParagraph = null;
        }

        public void PopulateProperties(DxTextFormat properties, int position)
        {
            DxText.PopulatePropertiesFromLayout(properties, this.Layout, position);
        }

        /// <summary>
        /// Returns a new DxTextFormat filled from the layout at one character position.
        /// </summary>
        public DxTextFormat GetPropertiesAt(int position)
        {
            var returnValue = new DxTextFormat();
            this.PopulateProperties(returnValue, position);
            return returnValue;
        }

        /// <summary>
        /// Writes only the attributes that the change marks as changed; all other formatting in the
        /// range is left as it is.
        /// </summary>
        private static void ApplyFormatChange(object layout, DxTextFormatChange change, TextRange range)
        {
            var textLayout = (TextLayout1)layout;
            var changes = change.GetChanges();
            var properties = change.Format;

            if (DxTextFormatChanges.FontFamily(changes))
            {
                var fontFamily = properties.GetFontFamily();
                textLayout.SetFontCollection(DxResources.Instance.GetFontCollection(fontFamily), range);
                textLayout.SetFontFamilyName(fontFamily, range);
            }

            if (DxTextFormatChanges.FontWeight(changes))
            {
                textLayout.SetFontWeight(properties.FontWeight, range);
            }

            if (DxTextFormatChanges.FontStyle(changes))
            {
                textLayout.SetFontStyle(properties.FontStyle, range);
            }

            if (DxTextFormatChanges.FontStretch(changes))
            {
                textLayout.SetFontStretch(properties.FontStretch, range);
            }

            // The font size stays NaN unless this change sets it; the line-spacing step below
            // reads it to pick a ratio.
            var fontSize = float.NaN;
            if (DxTextFormatChanges.FontSize(changes))
            {
                fontSize = (float)properties.FontSize;
                textLayout.SetFontSize(fontSize, range);
            }

            if (DxTextFormatChanges.Underline(changes))
            {
                textLayout.SetUnderline(properties.GetUnderline(), range);
            }

            if (DxTextFormatChanges.Strikethrough(changes))
            {
                textLayout.SetStrikethrough(properties.GetStrikethrough(), range);
            }

            if (DxTextFormatChanges.CharacterSpacing(changes))
            {
                textLayout.SetCharacterSpacing(0f, (float)properties.CharacterSpacing, 0f, range);
            }

            // Color, hyperlink and baseline all live on one drawing effect, so a new effect is
            // started from the one at the range start and only the changed fields are replaced
            // before it is set on the whole range.
            if (DxTextFormatChanges.Color(changes)
                || DxTextFormatChanges.Hyperlink(changes)
                || DxTextFormatChanges.TextBaseline(changes))
            {
                using (var oldEffect = (DxDrawingEffect)textLayout.GetDrawingEffect(range.StartPosition))
                using (var effect = new DxDrawingEffect())
                {
                    if (oldEffect != null)
                    {
                        effect.Color = oldEffect.Color;
                        effect.Hyperlink = oldEffect.Hyperlink;
                        effect.Baseline = oldEffect.Baseline;
                    }

                    if (DxTextFormatChanges.Color(changes))
                    {
                        effect.Color = properties.Color;
                    }

                    if (DxTextFormatChanges.Hyperlink(changes))
                    {
                        effect.Hyperlink = properties.Hyperlink;
                    }

                    if (DxTextFormatChanges.TextBaseline(changes))
                    {
                        // The baseline offset is measured at the range start after any font or
                        // size change above has been applied.
                        effect.Baseline = BaselineOffsets.GetOffsetFactor(properties.TextBaseline)
                                          * DxText.GetBaselineOffset(textLayout, range.StartPosition);
                    }

                    textLayout.SetDrawingEffect(effect, range);
                }
            }

            if (DxTextFormatChanges.LineSpacing(changes))
            {
                var lineSpacing = properties.LineSpacing;
                // The ratio falls back to 1 when line spacing is zero or the change does not set a
                // font size; example: size 12 and spacing 16 give 0.75.
                var ratio = Units.IsZero(lineSpacing, 1e-05) || float.IsNaN(fontSize)
                    ? 1d
                    : fontSize / lineSpacing;
                DxText.SetLineSpacing(lineSpacing, textLayout, ratio);
            }

            if (DxTextFormatChanges.HorizontalAlignment(changes))
            {
                textLayout.SetTextAlignment(properties.HorizontalAlignment);
            }
        }

        /// <summary>
        /// Applies every attribute of a format to a range by treating the format as a change with
        /// all properties set.
        /// </summary>
        private static void ApplyFormat(object layout, object properties, TextRange range)
        {
            DxText.ApplyFormatChange(layout,
                                     (DxTextFormatChange)((DxTextFormat)properties, DxTextProps.All),
                                     range);
        }

        /// <summary>
        /// Reads the layout's format at one position into a DxTextFormat, turning the drawing
        /// effect into color, hyperlink and baseline.
        /// </summary>
        public static void PopulatePropertiesFromLayout(object properties, object layout, int start)
        {
            var props = (DxTextFormat)properties;
            var textLayout = (TextLayout1)layout;
            props.SetFontFamily(textLayout.GetFontFamilyName(start));
            props.FontWeight = textLayout.GetFontWeight(start);
            props.FontStyle = textLayout.GetFontStyle(start);
            props.FontStretch = textLayout.GetFontStretch(start);
            props.FontSize = textLayout.GetFontSize(start);
            props.SetUnderline(textLayout.HasUnderline(start));
            props.SetStrikethrough(textLayout.HasStrikethrough(start));

            textLayout.GetCharacterSpacing(start, out _, out var letterSpacing, out _, out _);
            props.CharacterSpacing = letterSpacing;

            // Line spacing is a layout-wide setting, so the same value is returned for every
            // position.
            textLayout.GetLineSpacing(out _, out var lineSpacing, out _);
            props.LineSpacing = lineSpacing;

            using (var effect = (DxDrawingEffect)textLayout.GetDrawingEffect(start))
            {
                props.Color = DxDrawingEffects.GetColor(effect);
                props.Hyperlink = effect?.Hyperlink;
                var baseline = Quaratia.Platform.Baseline.Normal;
                // A stored baseline shift near zero means normal; a negative shift means
                // superscript and a positive one subscript.
                if (effect != null && !Units.IsZero(effect.Baseline, 1e-05f))
                {
                    baseline = effect.Baseline < 0f
                        ? Quaratia.Platform.Baseline.Superscript
                        : Quaratia.Platform.Baseline.Subscript;
                }

                props.TextBaseline = baseline;
            }

            props.HorizontalAlignment = textLayout.TextAlignment;
        }

        /// <summary>
        /// Copy run info from srcLayout to the destination.
        /// </summary>
        private static void CopyRuns(object srcLayout, int start, int end, int offset,
                                     object destLayout, bool shiftBack = false)
        {
            // Walks the source from start to end one format range at a time, each clipped to end,
            // and copies it to the destination shifted forward by offset, or back when shiftBack
            // is set.
            var position = start;
            while (position < end)
            {
                var length = DxText.GetFontLengthFromFontWeight(srcLayout, position);
                length = Math.Min(length, end - position);
                var destPosition = shiftBack ? position - offset : position + offset;
                DxText.CopyRunFormat(srcLayout, position, destLayout, destPosition, length, null);
                position = position + length;
            }
        }

        /// <summary>
        /// Returns each format range of the text, with its properties, over the given range or the
        /// whole text.
        /// </summary>
        public IEnumerable<(RichTextRange Range, DxTextFormat Properties)> RunsAndProperties(RichTextRange? range = null)
        {
            return DxText.TextRunsAndPropertiesFromLayout(this.Layout,
                                                          this.LengthCharacters,
                                                          range,
                                                          true);
        }

        /// <summary>
        /// Returns only the format ranges, without reading properties for each.
        /// </summary>
        public IEnumerable<RichTextRange> RunsAndFontChanges(RichTextRange? range = null)
        {
            return RunsAndFontChangesFromLayout(this.Layout,
                                                this.LengthCharacters,
                                                range);
        }

        /// <summary>
        /// Splits a range into pieces by the layout's format ranges and pairs each with its
        /// properties when includeProperties is set; the range defaults to (0, 1048576) and is
        /// clipped to the text length.
        /// </summary>
        public static IEnumerable<(RichTextRange, DxTextFormat)>
            TextRunsAndPropertiesFromLayout(object layout,
                                            int length,
                                            RichTextRange? range = null,
                                            bool includeProperties = true)
        {
            var returnValue = new List<(RichTextRange, DxTextFormat)>();
            var textRange = range ?? (RichTextRange)(0, 1048576);
            var (startPosition, lengthCharacters) = textRange;

            // A zero-length range still yields one entry holding the format at its start, so a
            // caret position can report its formatting.
            if (lengthCharacters == 0)
            {
                var props = new DxTextFormat();
                DxText.PopulatePropertiesFromLayout(props, layout, startPosition);
                returnValue.Add(((RichTextRange)(startPosition, 0), props));
                return returnValue;
            }

            var range1 = startPosition;
            // Example: text length 10 and range (2, 5) stop at 7; range (8, 1048576) stops at 10.
            var maxLength = Math.Min(length, startPosition + lengthCharacters);
            while (range1 < maxLength)
            {
                var length1 = DxText.GetFontLengthFromFontWeight(layout, range1);
                length1 = Math.Min(length1, maxLength - range1);
                DxTextFormat props = null;
                if (includeProperties)
                {
                    props = new DxTextFormat();
                    DxText.PopulatePropertiesFromLayout(props, layout, range1);
                }

                returnValue.Add(((RichTextRange)(range1, length1), props));
                range1 = range1 + length1;
            }

            return returnValue;
        }

        public static IEnumerable<RichTextRange>
            RunsAndFontChangesFromLayout(object layout,
                                         int length,
                                         RichTextRange? range = null)
        {
            return TextRunsAndPropertiesFromLayout(layout,
                                                   length,
                                                   range,
                                                   false)
                .Select(x => x.Item1)
                .ToList();
        }

        /// <summary>
        /// Returns how many characters from start to the end of the range DirectWrite reports for
        /// the font weight there; example: a range at 3 of length 10 seen from 5 gives 8.
        /// </summary>
        private static int GetFontLengthFromFontWeight(object layout, int start)
        {
            ((TextLayout)layout).GetFontWeight(start, out var fontRange);
            return fontRange.Length - (start - fontRange.StartPosition);
        }

        /// <summary>
        /// Copies paragraph-wide settings from the old layout to the new one: alignment, wrapping,
        /// direction, tab stop, trimming and line spacing.
        /// </summary>
        private static void CopyTextLayoutState(object src, object dest)
        {
            var srcFormat = (TextFormat)src;
            var destFormat = (TextFormat)dest;
            destFormat.SetTextAlignment(srcFormat.TextAlignment);
            destFormat.SetParagraphAlignment(srcFormat.ParagraphAlignment);
            destFormat.SetWordWrapping(srcFormat.WordWrapping);
            destFormat.SetReadingDirection(srcFormat.ReadingDirection);
            destFormat.SetFlowDirection(srcFormat.FlowDirection);
            destFormat.SetIncrementalTabStop(srcFormat.IncrementalTabStop);

            srcFormat.GetTrimming(out var trimmingOptions, out var trimmingSign);
            destFormat.SetTrimming(trimmingOptions, trimmingSign);
            (trimmingSign as IDisposable)?.Dispose();

            srcFormat.GetLineSpacing(out var method, out var lineSpacing, out var baseline);
            destFormat.SetLineSpacing(method, lineSpacing, baseline);
        }

        /// <summary>
        /// Rebuilds the layout from the cached paragraph when there is none, for example after
        /// Dispose.
        /// </summary>
        public void EnsureLayout()
        {
            if (this.Layout == null)
            {
                this.EditText(this.cachedParagraph, default(DoubleSize));
            }
        }

        /// <summary>
        /// Inserts text at a position, builds a new layout and copies the old format ranges into
        /// it, shifting those after the insertion forward by the inserted length.
        /// </summary>
        public void InsertText(int position, string text, DxTextFormat properties)
        {
            var oldLayout = this.Layout;
            var oldLength = this.LengthCharacters;
            this.Text.Insert(position, text);
            var newLayout = DxText.GetNewLayout(oldLayout, this.DisplayText);

            // Copy the old layout state into the new layout
            DxText.CopyTextLayoutState(oldLayout, newLayout);

            // Example: inserting three characters at 4 into ten copies old 0..4 unchanged, formats
            // new 4..7 from old character 3 plus any given properties, and moves old 4..10 to
            // 7..13.
            if (position != 0)
            {
                DxText.CopyRuns(oldLayout, 0, position, 0, newLayout, false);
                DxText.CopyRunFormat(oldLayout, position - 1, newLayout, position, text.Length, properties);
                DxText.CopyRuns(oldLayout, position, oldLength, text.Length, newLayout, false);
            }
            else
            {
                // At position 0 there is no earlier character, so the inserted text takes the
                // format of the first old character.
                DxText.CopyRunFormat(oldLayout, 0, newLayout, 0, text.Length, properties);
                DxText.CopyRuns(oldLayout, 0, oldLength, text.Length, newLayout, false);
            }

            DxText.CopyRunFormat(oldLayout, oldLength, newLayout, this.Text.Length, 1048576, null);
            this.Layout = newLayout;
            DxTextMetrics.SetMaxWidth(this, (float)this.Host.Width);
            this.Host.SetLayoutVersion(this.Host.GetLayoutVersion(this) + 1);
        }

        /// <summary>
        /// Returns the font size times the font's strikethrough position over its design units per
        /// em; without metrics half the font size is used, for example 8 for a 16 DIP font.
        /// </summary>
        private static float GetBaselineOffset(object layout, int position)
        {
            var fontSize = ((TextLayout)layout).GetFontSize(position);
            if (DxText.TryGetFontMetrics(layout, position, out var metrics))
            {
                return fontSize * metrics.StrikethroughPosition / metrics.DesignUnitsPerEm;
            }

            return fontSize * 0.5f;
        }

        /// <summary>
        /// Looks up metrics for the font used at a layout position, taking the first matching font
        /// in the found families whose weight is within 50 and whose style and stretch match
        /// exactly.
        /// </summary>
        public static bool TryGetFontMetrics(object layout, int position, out FontMetrics metrics)
        {
            var textLayout = (TextLayout)layout;
            var familyName = textLayout.GetFontFamilyName(position);
            foreach (var family in DxResources.Instance.FindFontFamilies(familyName))
            {
                using (family)
                {
                    if (family == null)
                    {
                        continue;
                    }

                    var weight = DxText.NormalizeFontWeight(textLayout.GetFontWeight(position));
                    var stretch = textLayout.GetFontStretch(position);
                    var style = textLayout.GetFontStyle(position);
                    using (var font = family.GetFirstMatchingFont(weight, stretch, style))
                    {
                        // Example: requested weight 400 accepts a font of weight 350 but rejects
                        // one of 500.
                        if (DxText.IsCloseFontWeight(font.Weight, weight)
                            && font.Style == style
                            && font.Stretch == stretch)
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

        private static FontWeight NormalizeFontWeight(FontWeight weight)
        {
            return (FontWeight)FontWeightHelper.Normalize((int)weight);
        }

        private static bool IsCloseFontWeight(FontWeight first, FontWeight second)
        {
            // Weights count as close when they differ by at most 50.
            return Math.Abs((int)first - (int)second) <= 50;
        }

        /// <summary>
        /// Same lookup as the layout version, but uses a text format's family, weight, stretch and
        /// style.
        /// </summary>
        public static bool TryGetFontMetrics(object format, out FontMetrics metrics)
        {
            var textFormat = (TextFormat)format;
            var familyName = textFormat.FontFamilyName;
            foreach (var family in DxResources.Instance.FindFontFamilies(familyName))
            {
                using (family)
                {
                    if (family == null)
                    {
                        continue;
                    }

                    var weight = DxText.NormalizeFontWeight(textFormat.FontWeight);
                    var stretch = textFormat.FontStretch;
                    var style = textFormat.FontStyle;
                    using (var font = family.GetFirstMatchingFont(weight, stretch, style))
                    {
                        if (DxText.IsCloseFontWeight(font.Weight, weight)
                            && font.Style == style
                            && font.Stretch == stretch)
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
