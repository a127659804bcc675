using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SharpDX.DirectWrite;
using SharpDX.Mathematics.Interop;

namespace Tx40
{
    /// <summary>
    /// One paragraph of build C's rich text editor (build A's twin is dqhE.oqhG): its text, its
    /// DirectWrite layout holding each run's formatting, its list settings and its place in the
    /// document. The static helpers make DirectWrite layouts and formats of rich text (the
    /// readable twin is Quaratia.Platform.Win32.Direct2d.Text.DxText): a paragraph's layout with
    /// each run's formatting, a text format from text properties, and the metrics of the font that
    /// a layout position or a format uses. The DirectWrite factory and the fonts come from the font
    /// manager, OxLM.RxLi.FBJz().
    /// </summary>
    public class Ix4t : Lx4h.dx4c, IDisposable
    {
        private Lx4f.RichTextDocument owner;
        private TextLayout1 layout;
        private T2Q.M2A cachedContent;
        private double top;
        private Jx4p.LineInfo[] lineInfos;
        private global::Quaratia.SizeD size;

        public Ix4t(Lx4f.RichTextDocument document)
        {
            owner = document;
        }

        /// <summary>
        /// The string content contained in the text layout.
        /// </summary>
        public StringBuilder Text { get; private set; }

        private string GetDisplayText()
        {
            // In masked mode each character is shown as the character with code 8226, so the
            // layout's length always equals Text.Length. Because of this, positions line up with
            // Text.
            if (owner?.GetFlag() ?? false)
                return new string(Convert.ToChar(8226), lCHP());
            return Text.ToString();
        }

        public int lCHP()
        {
            return Text.Length;
        }

        /// <summary>
        /// The layout that contains the actual text. Setting it disposes the previous layout.
        /// </summary>
        public TextLayout1 Layout
        {
            get
            {
                return layout;
            }
            set
            {
                if (layout != null)
                    layout.Dispose();
                layout = value;
            }
        }

        /// <summary>
        /// information about a possible list we're part of
        /// </summary>
        public global::TextLists.TextListStyle ListInfo { get; private set; }

        /// <summary>The paragraph's top inside the whole document.</summary>
        public double PCHR()
        {
            return top;
        }

        public void cBZX(double value)
        {
            top = value;
        }

        public Quaratia.Platform.RichTextServices.LineHeightOptions QCHj()
        {
            return owner.GetLineHeightOptions();
        }

        public Jx4p.LineInfo[] xCHM()
        {
            return lineInfos;
        }

        public void JCH2(Jx4p.LineInfo[] value)
        {
            lineInfos = value;
        }

        public global::Quaratia.SizeD GCHA()
        {
            return size;
        }

        public void PCHQ(global::Quaratia.SizeD value)
        {
            size = value;
        }

        /// <summary>
        /// Disposes of the text layout (the Layout setter disposes it).
        /// Do not attempt to use the text layout or any of its content after calling this method.
        /// </summary>
        public void Dispose()
        {
            Layout = null;
        }

        /// <summary>
        /// Asserts the current text layout content into a paragraph.
        /// </summary>
        public T2Q.M2A PBZx(VNQ.sNA? range = null, bool refresh = false, Qx4N.TextStyle defaultFormat = null, bool stripHyperlinks = false)
        {
            if (cachedContent != null && !refresh)
                return cachedContent;

            var fullRange = range ?? new VNQ.sNA(0, lCHP());
            var spans = Wgh.zgc.mTq7(GetFormatRanges(Layout, lCHP(), fullRange)); // retains formatting

            var inlines = new List<C9f.z9O>();
            List<C9f.z9O> hyperlinkRuns = null;
            object hyperlink = null;

            x2q.j27 run = null;

            // Runs of zero length are skipped. Runs next to each other that share the same
            // hyperlink object are grouped into one hyperlink span, and the group is closed when
            // the hyperlink changes.
            foreach (var (spanRange, format) in spans) // consolidates formatting spans
            {
                if (spanRange.gTby != 0)
                {
                    // The hyperlink is compared by reference, so two equal but separate hyperlink
                    // objects start a new group.
                    if (hyperlinkRuns != null && format.Hyperlink != hyperlink)
                    {
                        inlines.Add(new D2x.C2s(hyperlinkRuns, hyperlink));
                        hyperlinkRuns = null;
                        hyperlink = null;
                    }

                    run = new x2q.j27(Text.ToString(spanRange.OTbM, spanRange.gTby));
                    ApplyTo(run, format);

                    if (format.Hyperlink != null && !stripHyperlinks)
                    {
                        if (hyperlinkRuns == null)
                        {
                            hyperlinkRuns = new List<C9f.z9O>();
                            hyperlink = format.Hyperlink;
                        }

                        hyperlinkRuns.Add(run);
                    }
                    else
                    {
                        inlines.Add(run);
                    }
                }
            }

            // With empty text no span produces a run. This step adds one empty run carrying
            // defaultFormat, or the format at position 0, so the paragraph still has formatting.
            if (run == null) // handles case when text is entirely empty, so spans is empty
            {
                run = new x2q.j27("");
                var runFormat = defaultFormat ?? GetFormatAt(0);

                if (stripHyperlinks && runFormat.Hyperlink != null)
                    runFormat.Hyperlink = null;

                if (runFormat != null)
                    ApplyTo(run, runFormat);
                inlines.Add(run);
            }

            // A hyperlink group still open after the last span has not been added yet.
            if (hyperlink != null) // handles the last non-added hyperlink section
            {
                inlines.Add(new D2x.C2s(hyperlinkRuns, hyperlink));
            }

            var content = new T2Q.M2A(inlines);

            // Line spacing is saved on the content only when the layout uses uniform spacing.
            // Otherwise it is left at the content's own value.
            Layout.GetLineSpacing(out LineSpacingMethod method, out float spacing, out float baseline);

            if (method == LineSpacingMethod.Uniform)
            {
                content.LineSpacing = global::Shared.Numerics.NumberExtensions.PixelsToPoints(spacing);
            }
            content.HorizontalAlignment = txLv.FxL2.cBxa(Layout.TextAlignment);

            // Only a full read without refresh is cached. A refresh is returned without replacing
            // the cache.
            if (!refresh)
            {
                content.CCiX();
                cachedContent = content; // caches the result of this method until the layout is edited
            }

            content.ListInfo = ListInfo;
            return content;
        }

        /// <summary>
        /// Copies every run field from the format, as build A's DxTextPropsExtensions.ApplyTo does.
        /// Size and character spacing are stored in points on the run.
        /// </summary>
        private static void ApplyTo(x2q.j27 run, Qx4N.TextStyle format)
        {
            run.Family = format.GetFontFamily();
            run.Weight = (int)format.FontWeight;
            run.Style = txLv.FxL2.fBxO(format.FontStyle);
            run.Stretch = (int)format.FontStretch;
            run.Size = global::Shared.Numerics.NumberExtensions.PixelsToPoints(format.FontSize);
            run.Underline = format.GetUnderline();
            run.Strikethrough = format.GetStrikethrough();
            run.Color = format.Color;
            run.CharacterSpacing = global::Shared.Numerics.NumberExtensions.PixelsToPoints(format.CharacterSpacing);
            run.TextBaseline = format.TextBaseline;
        }

        public void DBZi(T2Q.M2A content, global::Quaratia.SizeD size = default(global::Quaratia.SizeD))
        {
            // Create textLayout with the recommended width and height
            Text = content.CvuS();

            Layout = PBZg(content, GetDisplayText(), owner.Size);
            ListInfo = content.ListInfo;

            float extraHeight = 0f;
            // Only the browser line height option measures extra height and per-line metrics.
            // Otherwise the previous line metrics stay as they were.
            if (QCHj() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
            {
                extraHeight = gx4U.Cx4X.BB3v(Layout, global::Shared.Numerics.NumberExtensions.IsZero(content.LineSpacing, 1e-05), out Jx4p.LineInfo[] metrics);
                JCH2(metrics);
            }

            // A non-default size passed in takes the place of the measured size.
            if (size != default(global::Quaratia.SizeD))
            {
                PCHQ(size);
            }
            else
            {
                var layoutMetrics = Layout.Metrics;
                // The measured height includes the extra height from browser line spacing.
                PCHQ(new global::Quaratia.SizeD(layoutMetrics.Width, layoutMetrics.Height + extraHeight));
            }

            // The content used to build the layout becomes the cache, so PBZx can return it until
            // the next edit.
            cachedContent = content;
        }

        /// <summary>
        /// Rebuilds the text layout from the cached content when no layout exists.
        /// </summary>
        public void PBZH()
        {
            // Rebuilds only when the layout has been disposed; this relies on cachedContent having
            // been kept.
            if (Layout != null)
                return;

            DBZi(cachedContent);
        }

        public void DeleteText(VNQ.sNA range)
        {
            // An empty range changes nothing, and returning here also leaves the cached content
            // valid.
            if (range.gTby == 0)
                return;

            cachedContent = null;

            var previousLayout = Layout;
            int previousLength = Text.Length;

            try
            {
                // Text is changed before the clone because CloneLayout takes the new string
                // (masked, in password mode) as the layout's text.
                Text.Remove(range.OTbM, range.gTby);

                var newLayout = CloneLayout(previousLayout, GetDisplayText());
                CopyLayoutProperties(previousLayout, newLayout);

                if (range.OTbM == 0)
                {
                    // Deleting from the start: the formatting of everything after the removed
                    // range moves back by its length, so the new text starts at 0.
                    CopyFormattingRuns(previousLayout, range.gTby, previousLength, range.gTby, newLayout, true);
                }
                else
                {
                    // Deleting in the middle: the prefix keeps its positions, and the suffix after
                    // the removed range is shifted back by the removed length.
                    CopyFormattingRuns(previousLayout, 0, range.OTbM, 0, newLayout, true);
                    CopyFormattingRuns(previousLayout, range.OTbM + range.gTby, previousLength, range.gTby, newLayout, true);
                }

                // Carries the formatting found just past the old text (at previousLength) onto
                // everything from the new end onward. This keeps the caret position after the last
                // character styled the same way the old end was.
                CopyFormatting(previousLayout, previousLength, newLayout, lCHP(), 1048576);

                // The setter disposes the previous layout, so this assignment must come after
                // every copy from previousLayout.
                Layout = newLayout;
                gx4U.Cx4X.RB3s(this, (float)owner.Width);
                // The paragraphs after this one move to its new height.
                owner.UpdateParagraphPositions(owner.IndexOf(this) + 1);
            }
            catch (Exception)
            {
                Layout = previousLayout;
                throw;
            }
        }

        public void IBZG(lx4J.Ax4k change, TextRange range)
        {
            // When the range ends at the text end, it is widened by one so that the position just
            // past the last character also gets the format. Text typed at the end then inherits
            // it.
            if (range.StartPosition + range.Length == lCHP())
            {
                range.Length++;
            }

            ApplyFormat(Layout, change, range);

            var changedListInfo = change.ListInfo;
            if (changedListInfo.HasValue)
            {
                ListInfo = changedListInfo.Value;
            }

            // The formatting changed, so the next PBZx must read it back from the layout.
            cachedContent = null;
        }

        /// <summary>The formatting of the text layout at the position.</summary>
        public Qx4N.TextStyle GetFormatAt(int position)
        {
            var format = new Qx4N.TextStyle();
            ReadFormat(format, Layout, position);
            return format;
        }

        public IEnumerable<(VNQ.sNA, Qx4N.TextStyle)> yBZD(VNQ.sNA? range = null)
        {
            return GetFormatRanges(Layout, lCHP(), range);
        }

        public IEnumerable<VNQ.sNA> CBZ7(VNQ.sNA? range = null)
        {
            return GetFormatRanges(Layout, lCHP(), range, false).Select(x => x.Item1).ToList();
        }

        /// <summary>
        /// Lays out the text with the paragraph's settings and formats each run of it in turn. The
        /// paragraph is a layout paragraph or an editor paragraph (T2Q.M2A), whose hyperlink spans
        /// pass their link to their runs. The caller owns the layout.
        /// </summary>
        public static TextLayout1 PBZg(object paragraph, object text, global::Quaratia.SizeD size)
        {
            var textString = (string)text;
            var source = (C99.H9E)paragraph;
            var position = 0;
            // DirectWrite throws for a negative layout size, so the size is kept at least zero.
            size = size.Max(global::Quaratia.SizeD.Zero);
            TextLayout1 returnValue;
            using (var textFormat = CreateTextFormat(source, ToRun(source.eCYb())))
            using (var textLayout = new SharpDX.DirectWrite.TextLayout((Factory)OxLM.RxLi.FBJz().Factory, textString, textFormat, (float)size.Width, (float)size.Height))
            {
                // Only the TextLayout1 interface is kept. The temporary format and base layout are
                // released when the using block ends.
                returnValue = textLayout.QueryInterface<TextLayout1>();
            }
            foreach (N90.Q9t inline in source.Inlines)
            {
                var hyperlink = (inline as D2x.C2s)?.NvuA();
                foreach (a9v.l92 item in inline.cCYH())
                {
                    var run = ToRun(item);
                    // A run counts as last when it ends exactly at the text length.
                    var isLast = position + run.Length == textString.Length;
                    AddTextRunPortion(returnValue, run, hyperlink, ref position, isLast);
                }
            }
            return returnValue;
        }

        /// <summary>An editor run (x2q.j27) is read through a layout run made from it.</summary>
        private static G2L.B2j ToRun(a9v.l92 run)
        {
            return run as G2L.B2j ?? new G2L.B2j((x2q.j27)run);
        }

        /// <summary>
        /// Formats one run at the given position and advances position by the run's length.
        /// </summary>
        private static void AddTextRunPortion(TextLayout1 textLayout, G2L.B2j run, object hyperlink, ref int position, bool isLast)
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
                effect.Hyperlink = hyperlink;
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

        private static TextFormat CreateTextFormat(C99.H9E paragraph, G2L.B2j defaultRun)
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

        /// <summary>
        /// The ranges of formatting in the layout, each with the formatting found there. Only
        /// ranges up to maxLength are read; an empty range gives one entry with the format at its
        /// start, so callers can read the format at the caret when nothing is selected.
        /// </summary>
        private static IEnumerable<(VNQ.sNA, Qx4N.TextStyle)> GetFormatRanges(TextLayout1 layout, int maxLength, VNQ.sNA? range = null, bool readFormatting = true)
        {
            var result = new List<(VNQ.sNA, Qx4N.TextStyle)>();

            // 1048576 here means "to the end"; the loop below clamps it with maxLength.
            var requested = range ?? new VNQ.sNA(0, 1048576);
            requested.HTbw(out int start, out int length);

            if (length == 0)
            {
                var format = new Qx4N.TextStyle();
                ReadFormat(format, layout, start);
                result.Add((new VNQ.sNA(start, 0), format));

                return result;
            }

            int position = start;
            int end = Math.Min(maxLength, start + length); // the upper bound for searching for formatting data

            while (position < end)
            {
                int runLength = Math.Min(GetRunLength(layout, position), end - position);

                Qx4N.TextStyle runFormat = null;
                if (readFormatting)
                {
                    runFormat = new Qx4N.TextStyle();
                    ReadFormat(runFormat, layout, position);
                }

                result.Add((new VNQ.sNA(position, runLength), runFormat));

                position += runLength;
            }

            return result;
        }

        /// <summary>
        /// The number of characters from the position to the end of the run that shares its font
        /// weight. Runs are detected by font weight only.
        /// </summary>
        private static int GetRunLength(SharpDX.DirectWrite.TextLayout layout, int position)
        {
            layout.GetFontWeight(position, out TextRange range);

            // The run length counts from position, not from the start of the run. Example: a
            // weight run spanning 10..19 read at position 14 gives 10 - (14 - 10) = 6.
            return range.Length - (position - range.StartPosition);
        }

        /// <summary>
        /// Set most layout properties from one layout to another
        /// </summary>
        private static void CopyLayoutProperties(TextFormat source, TextFormat destination)
        {
            destination.TextAlignment = source.TextAlignment;
            destination.ReadingDirection = source.ReadingDirection;

            source.GetTrimming(out Trimming trimming, out InlineObject trimmingSign);
            destination.SetTrimming(trimming, trimmingSign);
            source.GetLineSpacing(out var spacingMethod, out float spacing, out float baseline);
            destination.SetLineSpacing(spacingMethod, spacing, baseline);
            destination.WordWrapping = source.WordWrapping;
            destination.FlowDirection = source.FlowDirection;
            destination.ParagraphAlignment = source.ParagraphAlignment;
            destination.IncrementalTabStop = source.IncrementalTabStop;

            // GetTrimming returns a referenced sign, which is released once it has been set on the
            // destination.
            if (trimmingSign != null)
                trimmingSign.Dispose();
        }

        /// <summary>
        /// A new layout of the text with the source's format and size. Per-range formatting is
        /// not carried over, and callers copy it afterwards.
        /// </summary>
        private static TextLayout1 CloneLayout(SharpDX.DirectWrite.TextLayout source, string text)
        {
            using (var textLayout = new SharpDX.DirectWrite.TextLayout((Factory)OxLM.RxLi.FBJz().Factory, text, source, source.MaxWidth, source.MaxHeight))
            {
                return textLayout.QueryInterface<TextLayout1>();
            }
        }

        /// <summary>
        /// Copies the formatting of one source position onto a range of the destination layout.
        /// </summary>
        private static void CopyFormatting(TextLayout1 source, int sourcePosition, TextLayout1 destination, int destinationPosition, int length)
        {
            // The length is clamped so that destinationPosition + length never goes past 1048576,
            // the value used throughout as "to the end of the text".
            var range = new TextRange(destinationPosition, Math.Min(length, 1048576 - destinationPosition));

            // Each COM object returned by a Get call is disposed after it has been set on the
            // destination.
            using (var fontCollection = source.GetFontCollection(sourcePosition))
            {
                destination.SetFontCollection(fontCollection, range);
            }

            using (var drawingEffect = source.GetDrawingEffect(sourcePosition))
            {
                // A drawing effect is always set, even if it is only the default one. This way,
                // reading the format back finds the effect fields on every character.
                if (drawingEffect != null)
                {
                    destination.SetDrawingEffect(drawingEffect, range);
                }
                else
                {
                    using (var defaultEffect = new Px49.TextEffect())
                    {
                        destination.SetDrawingEffect(defaultEffect, range);
                    }
                }
            }

            destination.SetFontFamilyName(source.GetFontFamilyName(sourcePosition), range);
            destination.SetLocaleName(source.GetLocaleName(sourcePosition), range);
            destination.SetFontWeight(source.GetFontWeight(sourcePosition), range);
            destination.SetFontStyle(source.GetFontStyle(sourcePosition), range);
            destination.SetFontStretch(source.GetFontStretch(sourcePosition), range);
            destination.SetFontSize(source.GetFontSize(sourcePosition), range);
            destination.SetUnderline(source.HasUnderline(sourcePosition), range);
            source.GetCharacterSpacing(sourcePosition, out float leading, out float trailing, out float minimumAdvance, out TextRange spacingRange);
            // Only the trailing spacing is carried over; leading and minimum advance are forced to
            // 0, matching how spacing is set everywhere else in this class.
            destination.SetCharacterSpacing(0f, trailing, 0f, range);
            destination.SetStrikethrough(source.HasStrikethrough(sourcePosition), range);
            // Line spacing and alignment apply to the whole layout, not the range, so each run
            // copy sets them again.
            source.GetLineSpacing(out var spacingMethod, out float spacing, out float baseline);
            destination.SetLineSpacing(spacingMethod, spacing, baseline);
            destination.TextAlignment = source.TextAlignment;

            using (var inlineObject = source.GetInlineObject(sourcePosition))
            {
                destination.SetInlineObject(inlineObject, range);
            }
            using (var typography = source.GetTypography(sourcePosition))
            {
                destination.SetTypography(typography, range);
            }
        }

        /// <summary>
        /// Copies the formatting runs of a range of one text layout into another, shifted by an
        /// offset: toward the start with shiftBack, as after a deletion, otherwise toward the end.
        /// Example: deleting 3 characters at 5 copies source 8..end to 5..end.
        /// </summary>
        private static void CopyFormattingRuns(TextLayout1 source, int start, int end, int offset, TextLayout1 destination, bool shiftBack = false)
        {
            int readPosition = start;

            while (readPosition < end)
            {
                // Clamps so a run that reaches past end is never copied beyond the requested
                // range.
                int runLength = Math.Min(GetRunLength(source, readPosition), end - readPosition);
                int writePosition = shiftBack ? readPosition - offset : readPosition + offset;

                // Copy over the entire run of formatting at once
                CopyFormatting(source, readPosition, destination, writePosition, runLength);

                readPosition += runLength;
            }
        }

        /// <summary>
        /// Sets the properties the change names to a range of the text layout.
        /// </summary>
        private static void ApplyFormat(TextLayout1 textLayout, lx4J.Ax4k change, TextRange range)
        {
            var props = change.Props;
            var format = change.Format;
            if (Ix4V.dx4P.qBIu(props))
            {
                var familyName = format.GetFontFamily();
                textLayout.SetFontCollection(OxLM.RxLi.FBJz().GetFontCollection(familyName), range);
                textLayout.SetFontFamilyName(familyName, range);
            }
            if (Ix4V.dx4P.FontWeight(props))
            {
                textLayout.SetFontWeight(format.FontWeight, range);
            }
            if (Ix4V.dx4P.FontStyle(props))
            {
                textLayout.SetFontStyle(format.FontStyle, range);
            }
            if (Ix4V.dx4P.FontStretch(props))
            {
                textLayout.SetFontStretch(format.FontStretch, range);
            }
            // NaN marks that this change carries no font size. The line spacing step then falls
            // back to a ratio of 1.
            float fontSize = float.NaN;
            if (Ix4V.dx4P.FontSize(props))
            {
                fontSize = (float)format.FontSize;
                textLayout.SetFontSize(fontSize, range);
            }
            if (Ix4V.dx4P.HBIq(props))
            {
                textLayout.SetUnderline(format.GetUnderline(), range);
            }
            if (Ix4V.dx4P.HBI4(props))
            {
                textLayout.SetStrikethrough(format.GetStrikethrough(), range);
            }
            if (Ix4V.dx4P.CharacterSpacing(props))
            {
                textLayout.SetCharacterSpacing(0f, (float)format.CharacterSpacing, 0f, range);
            }

            // Color, hyperlink and baseline share one drawing effect, so a new effect is made from
            // the old one's values. This way, changing one of them keeps the other two.
            if (Ix4V.dx4P.Color(props) || Ix4V.dx4P.Hyperlink(props) || Ix4V.dx4P.TextBaseline(props))
            {
                using (var previousEffect = textLayout.GetDrawingEffect(range.StartPosition) as Px49.TextEffect)
                using (var effect = new Px49.TextEffect())
                {
                    if (previousEffect != null)
                    {
                        effect.Color = previousEffect.Color;
                        effect.Hyperlink = previousEffect.Hyperlink;
                        effect.VerticalShift = previousEffect.VerticalShift;
                    }

                    if (Ix4V.dx4P.Color(props))
                    {
                        effect.Color = format.Color;
                    }
                    if (Ix4V.dx4P.Hyperlink(props))
                    {
                        effect.Hyperlink = format.Hyperlink;
                    }
                    if (Ix4V.dx4P.TextBaseline(props))
                    {
                        // The shift is a signed factor times the font's strikethrough height at
                        // this position. It must be computed after any font size change above,
                        // since it reads the size from the layout.
                        effect.VerticalShift = ScriptOffset(format.TextBaseline) * GetBaselineOffset(textLayout, range.StartPosition);
                    }

                    textLayout.SetDrawingEffect(effect, range);
                }
            }
            if (Ix4V.dx4P.LineSpacing(props))
            {
                double lineSpacing = format.LineSpacing;
                double ratio;

                // Zero line spacing gives ratio 1, which avoids dividing by zero.
                if (global::Shared.Numerics.NumberExtensions.IsZero(lineSpacing, 1e-05))
                    ratio = 1;
                else if (!float.IsNaN(fontSize))
                    ratio = fontSize / lineSpacing;
                else ratio = 1;

                SetLineSpacing(lineSpacing, textLayout, ratio);
            }
            if (Ix4V.dx4P.HorizontalAlignment(props))
            {
                textLayout.TextAlignment = format.HorizontalAlignment;
            }
        }

        /// <summary>
        /// Fills the format with the formatting of the text layout at the position.
        /// </summary>
        private static void ReadFormat(Qx4N.TextStyle format, TextLayout1 textLayout, int position)
        {
            format.SetFontFamily(textLayout.GetFontFamilyName(position));
            format.FontWeight = textLayout.GetFontWeight(position);
            format.FontStyle = textLayout.GetFontStyle(position);
            format.FontStretch = textLayout.GetFontStretch(position);
            format.FontSize = textLayout.GetFontSize(position);
            format.SetUnderline(textLayout.HasUnderline(position));
            format.SetStrikethrough(textLayout.HasStrikethrough(position));
            textLayout.GetCharacterSpacing(position, out float leading, out float trailing, out float minimumAdvance, out TextRange spacingRange);
            format.CharacterSpacing = trailing;
            textLayout.GetLineSpacing(out var spacingMethod, out float lineSpacing, out float baseline);
            format.LineSpacing = lineSpacing;
            using (var effect = textLayout.GetDrawingEffect(position) as Px49.TextEffect)
            {
                format.Color = nx4v.TextEffectExtensions.GetColorOrBlack(effect);
                // effect may be null for a position that has never had a drawing effect set.
                format.Hyperlink = effect?.Hyperlink;

                var textBaseline = Quaratia.Platform.Baseline.Normal;
                // A near-zero offset means normal text. Otherwise the sign decides the baseline:
                // negative is superscript, positive is subscript.
                if (effect != null && !global::Shared.Numerics.NumberExtensions.IsZero(effect.VerticalShift, 1e-05f))
                {
                    if (effect.VerticalShift < 0f)
                        textBaseline = Quaratia.Platform.Baseline.Superscript;
                    else
                        textBaseline = Quaratia.Platform.Baseline.Subscript;
                }
                format.TextBaseline = textBaseline;
            }
            format.HorizontalAlignment = textLayout.TextAlignment;
        }
    }
}
