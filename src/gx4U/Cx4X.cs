/*
 * Lays out and draws rich text with DirectWrite through SharpDX, one TextLayout per paragraph of
 * RenderString. RichTextLayout.cB7T builds the per-paragraph layouts, measures each with RB3s,
 * stacks them with UpdateParagraphTops and stores the result in a per-thread cache keyed by
 * string, width and line-height option. RB3s narrows each layout by its list indent. For the
 * Browser line-height option it also runs BB3v and AdjustLineSpacing, which grow lines to
 * font-based heights and shift their baselines through TextEffect drawing effects. TCSv and UB3u
 * draw the cached layout with bullets and vertical alignment, and OCSQ measures it and collects
 * hit-test rectangles. UCSM and MCS2 build throwaway layouts to report line lengths and run
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UxuM = global::Quaratia.SizeD;
using Tx40;
using txLv;
using YwE;

namespace gx4U
{
    public class Cx4X : hwh
    {
        /// <summary>
        /// Cap on a range end when walking drawing-effect ranges: when a returned range is at least
        /// this long, the walk position jumps to this value, which ends the loop for any line that
        /// ends before it.
        /// </summary>
        private const int MaxTextPosition = 1048576;

        /// <summary>
        /// Each thread gets its own layout cache, so a RichTextLayout built on one thread is only
        /// found again on that thread; the property below hands out the current thread's instance,
        /// created on first use.
        /// </summary>
        static ThreadLocal<Rln.bl0<ExC0, RichTextLayout>> _tslBulletTextLayoutProvider2 = new ThreadLocal<Rln.bl0<ExC0, RichTextLayout>>(
            () => new Rln.bl0<ExC0, RichTextLayout>());

        static Rln.bl0<ExC0, RichTextLayout> _tslBulletTextLayoutProvider => _tslBulletTextLayoutProvider2.Value;

        /// <summary>
        /// Disposes the RichTextLayout carried as Value in the event argument, releasing its
        /// paragraph TextLayouts.
        /// </summary>
        private static void DisposeRemovedLayout(object sender, Nlc.glY<ExC0, RichTextLayout> e)
        {
            e.Value.Dispose();
        }

        /// <summary>
        /// One paragraph's DirectWrite layout plus what RB3s and RichTextLayout compute for it:
        /// measured size, offset within the whole text, per-line info for the Browser option, and
        /// the paragraph item and text it was built from. The odd-named new methods are plain
        /// getters and setters over the fields below.
        /// </summary>
        private class ParagraphLayout : Lx4h.dx4c, IDisposable
        {
            private SharpDX.DirectWrite.TextLayout1 _layout;
            private TextLayout.Paragraph _textItem;
            private Quaratia.Platform.RichTextServices.LineHeightOptions _lineHeightOption;
            /// <summary>
            /// Filled by RB3s only when the line-height option is Browser; otherwise it keeps its
            /// last value, null for a new paragraph.
            /// </summary>
            private Jx4p.LineInfo[] _lineInfos;
            /// <summary>
            /// Set by RB3s to the layout's measured width and its height plus any extra line
            /// spacing.
            /// </summary>
            private global::Quaratia.SizeD _size;
            /// <summary>
            /// Offset from the top of the first paragraph, assigned by UpdateParagraphTops.
            /// </summary>
            private double _top;
            private string _text;

            public SharpDX.DirectWrite.TextLayout1 Layout
            {
                get { return _layout; }

                set { _layout = value; }
            }

            public new TextLayout.Paragraph gBD6()
            {
                return _textItem;
            }

            public new void kBDr(TextLayout.Paragraph textItem)
            {
                _textItem = textItem;
            }

            public new Quaratia.Platform.RichTextServices.LineHeightOptions QCHj()
            {
                return _lineHeightOption;
            }

            private void SetLineHeightOption(Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption)
            {
                _lineHeightOption = lineHeightOption;
            }

            public new Jx4p.LineInfo[] xCHM()
            {
                return _lineInfos;
            }

            public new void JCH2(Jx4p.LineInfo[] lineInfos)
            {
                _lineInfos = lineInfos;
            }

            public new global::Quaratia.SizeD GCHA()
            {
                return _size;
            }

            public new void PCHQ(global::Quaratia.SizeD size)
            {
                _size = size;
            }

            public new double PCHR()
            {
                return _top;
            }

            public new void dBDA(double top)
            {
                _top = top;
            }

            public string Text
            {
                get { return _text; }

                set { _text = value; }
            }

            public ParagraphLayout(Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption)
            {
                SetLineHeightOption(lineHeightOption);
            }

            /// <summary>
            /// Nulls the layout after disposing it, so a second Dispose call does nothing.
            /// </summary>
            public void Dispose()
            {
                if (Layout != null)
                {
                    Layout.Dispose();
                    Layout = null;
                }
            }

            /// <summary>
            /// Reads through the paragraph item, so kBDr must have been called before RB3s or UB3u
            /// use this.
            /// </summary>
            public global::TextLists.TextListStyle ListInfo
            {
                get { return gBD6().ListInfo; }
            }

            /// <summary>
            /// Length of the text the layout was built from; UB3u skips the text draw when it is
            /// zero, and OCSQ uses it to advance its position counter.
            /// </summary>
            public new int lCHP()
            {
                return Text.Length;
            }
        }

        /// <summary>
        /// Stack of ParagraphLayouts for a whole rich string. Instances come from cB7T and are
        /// shared through the per-thread cache, so every caller asking with the same key gets one
        /// object.
        /// </summary>
        private class RichTextLayout : Cx4B.bx4o, IDisposable
        {
            private global::Quaratia.SizeD _size;
            private Quaratia.Platform.RichTextServices.LineHeightOptions _lineHeightOption;
            private global::Quaratia.SizeD _layoutSize;
            /// <summary>
            /// Kept in document order; UpdateParagraphTops relies on that order to stack the tops.
            /// </summary>
            private readonly List<ParagraphLayout> _paragraphs;

            public RichTextLayout()
            {
                _paragraphs = new List<ParagraphLayout>();
            }

            public double Width
            {
                get { return Size.Width; }
            }

            public double Height
            {
                get { return Size.Height; }
            }

            /// <summary>
            /// Disposes and removes every paragraph, leaving an empty list, so nothing is left to
            /// draw afterwards.
            /// </summary>
            public void Dispose()
            {
                GC.SuppressFinalize(this);
                foreach (var value in Paragraphs)
                {
                    value.Dispose();
                }

                Paragraphs.Clear();
            }

            public global::Quaratia.SizeD Size
            {
                get
                {
                    return _size;
                }

                // Changing the size re-measures every paragraph at the new width and then restacks
                // all tops from zero, since any paragraph's height may have changed.
                set
                {
                    _size = value;
                    RelayoutParagraphs();
                    UpdateParagraphTops(0);
                }
            }

            public new Quaratia.Platform.RichTextServices.LineHeightOptions VB7J()
            {
                return _lineHeightOption;
            }

            private void SetLineHeightOption(Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption)
            {
                _lineHeightOption = lineHeightOption;
            }

            public new global::Quaratia.SizeD HB74()
            {
                return _layoutSize;
            }

            public new void mB7O(global::Quaratia.SizeD layoutSize)
            {
                _layoutSize = layoutSize;
            }

            public List<ParagraphLayout> Paragraphs
            {
                get { return _paragraphs; }
            }

            IEnumerable<Lx4h.dx4c> Cx4B.bx4o.Paragraphs
            {
                get { return Paragraphs; }
            }

            /// <summary>
            /// Returns the current thread's cached layout for this string, width and line-height
            /// option. Only the width of size goes into the key, so calls that differ only in
            /// height share a result. On a miss it builds one ParagraphLayout per item of NvOq,
            /// measures each with RB3s at size.Width, stacks the tops and caches the result. An
            /// empty NvOq gives a cached layout with no paragraphs.
            /// </summary>
            public static RichTextLayout cB7T(object renderString, UxuM size, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption)
            {
                var richString = (y2G.f28)renderString;
                var thisExC0 = new YwE.hwh.ExC0(richString, size.Width, lineHeightOption, true);
                // A hit returns the shared instance as it is, with whatever width RB3s last
                // applied to its paragraphs.
                RichTextLayout result = Cx4X._tslBulletTextLayoutProvider[thisExC0];
                if (result != null)
                {
                    return result;
                }

                var newLayout = new RichTextLayout();
                newLayout.SetLineHeightOption(lineHeightOption);
                result = newLayout;
                for (int i = 0; i < richString.NvOq.Count; i++)
                {
                    var textItem = richString.NvOq[i];

                    string tmpString;
                    // The last item takes its Text while every earlier item takes NvOo(); UCSM and
                    // MCS2 repeat this same choice.
                    if (i == richString.NvOq.Count - 1)
                    {
                        tmpString = textItem.Text;
                    }
                    else
                    {
                        tmpString = textItem.NvOo();
                    }

                    var textString = tmpString;

                    var textLayout = Tx40.Ix4t.PBZg(textItem, textString, size);

                    var paragraph = new ParagraphLayout(lineHeightOption);
                    paragraph.Layout = textLayout;
                    paragraph.kBDr(textItem);
                    paragraph.Text = textString;

                    // Measuring here sets the paragraph's size, which UpdateParagraphTops needs
                    // before it can stack the paragraphs.
                    Cx4X.RB3s(paragraph, (float)size.Width);

                    result.Paragraphs.Add(paragraph);
                }

                result.UpdateParagraphTops();

                // Stored only after all paragraphs are measured and stacked, so a cache hit never
                // returns a half-built layout.
                Cx4X._tslBulletTextLayoutProvider[thisExC0] = result;

                return result;
            }

            /// <summary>
            /// Re-measures each paragraph at the current Size.Width. Tops are not touched here, so
            /// a caller must follow this with UpdateParagraphTops.
            /// </summary>
            private void RelayoutParagraphs()
            {
                var width = Size.Width;
                foreach (var paragraph in Paragraphs)
                {
                    Cx4X.RB3s(paragraph, (float)width);
                }
            }

            // The y coordinate of every paragraph is calculated according to its index in the list and layout of previous items
            // we should call this function to recalculate y coordinate of every paragraph if any paragraph is insert or remove
            private void UpdateParagraphTops(int startIndex = 0)
            {
                // Heights 20, 30 and 15 give tops 0, 20 and 50; starting at index 2 continues from
                // 20 + 30 = 50 and leaves earlier tops as they are.
                double top = 0;
                if (startIndex > 0)
                {
                    var previous = Paragraphs[startIndex - 1];
                    top = previous.PCHR() + previous.GCHA().Height;
                }

                for (int j = startIndex; j < Paragraphs.Count; j++)
                {
                    var paragraph = Paragraphs[j];
                    paragraph.dBDA((float)top);
                    top += paragraph.GCHA().Height;
                }
            }
        }

        /// <summary>
        /// Walks the layout's lines in order and returns the total extra height AdjustLineSpacing
        /// adds. With adjustLineSpacing false nothing is added, every LineInfo gets Width 0 and Y
        /// 0, and the result is 0. For each line, Width holds that line's own increase and Y the
        /// running total after it: increases of 2 and 3 give (2, 2) and (3, 5), and a return of 5.
        /// </summary>
        public static float BB3v(object textLayout, bool adjustLineSpacing, out Jx4p.LineInfo[] lineInfos)
        {
            SharpDX.DirectWrite.LineMetrics[] lineMetrics = ((SharpDX.DirectWrite.TextLayout)textLayout).GetLineMetrics();
            float totalOffset = 0f;
            // Text position where the current line starts; AdjustLineSpacing advances it to the
            // next line's start through its ref parameter.
            int lineStart = 0;
            lineInfos = new Jx4p.LineInfo[lineMetrics.Length];
            for (int i = 0; i < lineMetrics.Length; i++)
            {
                var lineMetric = lineMetrics[i];
                float previousOffset = totalOffset;
                if (adjustLineSpacing)
                {
                    Cx4X.AdjustLineSpacing(textLayout, lineMetric, ref lineStart, ref totalOffset);
                }

                var lineInfo = default(Jx4p.LineInfo);
                lineInfo.Metrics = lineMetric;
                lineInfo.Width = totalOffset - previousOffset;
                lineInfo.Y = totalOffset;
                lineInfos[i] = lineInfo;
            }

            return totalOffset;
        }

        /// <summary>
        /// Sets the layout's wrap width to maxWidth minus the list indent, clamped at zero, then
        /// stores the paragraph's measured size: 300 with an indent of 40 gives 260, and 30 gives
        /// 0. Only the Browser line-height option runs BB3v, stores line infos and adds the extra
        /// height, and lines are adjusted only when the layout uses the Default spacing method.
        /// </summary>
        public static void RB3s(object paragraphLayout, float maxWidth)
        {
            var paragraph = (Lx4h.dx4c)paragraphLayout;
            global::TextLists.TextListStyle listInfo = paragraph.ListInfo;
            maxWidth = Math.Max(maxWidth - listInfo.GetIndentWidth(), 0f);
            SharpDX.DirectWrite.TextLayout1 layout = paragraph.Layout;
            // Setting MaxWidth re-wraps the layout, so the metrics read below reflect the new
            // width.
            layout.MaxWidth = maxWidth;
            float extraHeight = 0f;
            if (paragraph.QCHj() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
            {
                layout.GetLineSpacing(out SharpDX.DirectWrite.LineSpacingMethod spacingMethod, out float lineSpacing, out float baseline);
                extraHeight = Cx4X.BB3v(layout, spacingMethod == SharpDX.DirectWrite.LineSpacingMethod.Default, out Jx4p.LineInfo[] lineInfos);
                paragraph.JCH2(lineInfos);
            }

            // Width comes straight from DirectWrite; only the height includes the extra spacing,
            // because BB3v only moves lines down.
            SharpDX.DirectWrite.TextMetrics metrics = layout.Metrics;
            paragraph.PCHQ(new global::Quaratia.SizeD(metrics.Width, metrics.Height + extraHeight));
        }

        /// <summary>
        /// Handles one line. It finds the height the line should have and adds the difference from
        /// DirectWrite's line height to the running offset. Then it moves every character of the
        /// line down to that offset by setting TextEffect.BaselineOffset over its drawing-effect
        /// ranges. Calls must come in line order, because lineStart and offset carry from one line
        /// to the next.
        /// </summary>
        private static void AdjustLineSpacing(object textLayout, SharpDX.DirectWrite.LineMetrics lineMetric,
            ref int lineStart, ref float offset)
        {
            var layout = (SharpDX.DirectWrite.TextLayout)textLayout;
            var position = lineStart;
            var lineEnd = lineStart + lineMetric.Length;
            float extraSpacing = 0f;

            layout.GetLineSpacing(out SharpDX.DirectWrite.LineSpacingMethod spacingMethod, out float lineSpacing, out float baseline);

            float halfLineGap = 0f;
            double lineHeight;
            // With Default spacing the height comes from fonts: it starts from the font at text
            // position 0, then rises to the tallest font used by any TextEffect run in this line.
            if (spacingMethod == SharpDX.DirectWrite.LineSpacingMethod.Default)
            {
                lineHeight = Cx4X.GetLineHeight(layout, 0, out halfLineGap);
                while (position < lineEnd)
                {
                    using (SharpDX.ComObject drawingEffect = layout.GetDrawingEffect(position, out SharpDX.DirectWrite.TextRange range))
                    {
                        if (drawingEffect is Px49.TextEffect textEffect)
                        {
                            // A run's font height minus its vertical shift. A negative shift is
                            // subtracted again, so a shift of -3 on a height of 20 gives 26. A
                            // positive shift of 3 gives 17, and the 3 is kept in extraSpacing,
                            // which is added to the offset after the line.
                            double height = Cx4X.GetLineHeight(layout, position, out float gap) - textEffect.VerticalShift;
                            if (!global::Shared.Numerics.NumberExtensions.IsZero(textEffect.VerticalShift, 0.00001f))
                            {
                                if (textEffect.VerticalShift < 0)
                                {
                                    height -= textEffect.VerticalShift;
                                }
                                else
                                {
                                    extraSpacing = Math.Max(extraSpacing, textEffect.VerticalShift);
                                }
                            }

                            // The half gap follows whichever run sets the line height, so the
                            // baseline is placed by the tallest run's font.
                            if (height > lineHeight)
                            {
                                lineHeight = height;
                                halfLineGap = gap;
                            }
                        }
                        else
                        {
                            // Called only to get the range over which the font size stays the
                            // same, so the walk can step past runs that have no TextEffect.
                            layout.GetFontSize(position, out range);
                        }

                        position = range.Length >= MaxTextPosition ? MaxTextPosition : range.StartPosition + range.Length;
                    }
                }
            }
            else
            {
                // With a non-default spacing method the line height is the layout's line spacing,
                // rounded.
                lineHeight = Math.Round(lineSpacing);
            }

            // Example: a wanted height of 24 against a DirectWrite line height of 20 adds 4 to
            // offset, which already holds the growth of earlier lines.
            float heightDelta = (float)lineHeight - lineMetric.Height;
            if (!global::Shared.Numerics.NumberExtensions.IsZero(heightDelta, 0.00001f))
            {
                offset += heightDelta;
            }

            // The line's text is shifted by the accumulated offset less half the gap, so an offset
            // of 4 with a half gap of 1 gives 3. When that is zero, no effects are written.
            float baselineOffset = offset - halfLineGap;
            if (!global::Shared.Numerics.NumberExtensions.IsZero(baselineOffset, 0.00001f))
            {
                position = lineStart;
                while (position < lineEnd)
                {
                    var created = false;
                    Px49.TextEffect effect;
                    // An existing TextEffect is reused if it already has this offset; otherwise it
                    // is copied with the new offset, so effects shared with other ranges keep
                    // their values. A range without one gets a new effect that holds only the
                    // offset.
                    using (var existing = layout.GetDrawingEffect(position, out SharpDX.DirectWrite.TextRange range) as Px49.TextEffect)
                    {
                        if (existing == null)
                        {
                            created = true;
                            effect = new Px49.TextEffect { BaselineOffset = baselineOffset };
                        }
                        else if (global::Shared.Numerics.NumberExtensions.IsNear(baselineOffset, existing.BaselineOffset, 0.00001f))
                        {
                            effect = existing;
                        }
                        else
                        {
                            effect = existing.Copy();
                            effect.BaselineOffset = baselineOffset;
                            created = true;
                        }

                        // The applied range runs from the walk position to the end of the returned
                        // range, clipped at the line end, so effects never spill into the next
                        // line.
                        var next = range.Length >= MaxTextPosition ? MaxTextPosition : range.StartPosition + range.Length;
                        range.StartPosition = position;
                        if (next > lineEnd)
                        {
                            range.Length = lineEnd - range.StartPosition;
                        }
                        else
                        {
                            range.Length = next - range.StartPosition;
                        }

                        layout.SetDrawingEffect(effect, range);
                        position = next;
                        // Effects made in this pass are disposed once assigned; a reused existing
                        // effect is disposed by the using block instead.
                        if (created)
                        {
                            effect.Dispose();
                        }
                    }
                }
            }

            // Positive vertical shifts push only later lines down, after this line's baseline has
            // been set.
            offset += extraSpacing;
            // Leaves lineStart at the next line's first position for the following call.
            lineStart = lineEnd;
        }

        /// <summary>
        /// Height of the font at position: ascent, descent and line gap are each scaled from design
        /// units to the font size, rounded on their own, then summed. Font size 20 with 1000 units
        /// per em, ascent 900, descent 200 and gap 100 gives 18 + 4 + 2 = 24 and a half gap of 1.
        /// If font metrics can't be read, it returns the rounded font size with a half gap of 0.
        /// </summary>
        private static double GetLineHeight(SharpDX.DirectWrite.TextLayout layout, int position, out float halfLineGap)
        {
            halfLineGap = 0f;
            float fontSize = layout.GetFontSize(position);
            if (!Tx40.Ix4t.dBZ2(layout, position, out SharpDX.DirectWrite.FontMetrics fontMetrics))
            {
                return global::Shared.Numerics.NumberExtensions.Round(fontSize);
            }

            double scale = (double)fontSize / fontMetrics.DesignUnitsPerEm;
            double lineGap = fontMetrics.LineGap * scale;

            // Math.Round rounds halves to even, so a gap of 3 gives a half gap of 2 and a gap of 5
            // also gives 2.
            halfLineGap = (float)Math.Round(lineGap * 0.5);
            return Math.Round(fontMetrics.Ascent * scale) + Math.Round(fontMetrics.Descent * scale) + Math.Round(lineGap);
        }

        /// <summary>
        /// Uses the same font-based line height as GetLineHeight, but for the text format built
        /// from style rather than a position in a layout; the format is disposed on return.
        /// </summary>
        public override double dCSR(HxxX.lxxp style)
        {
            lx4J.Ax4k textInfo = Ix4V.dx4P.iBIl(style);
            using var textFormat = Tx40.Ix4t.rBZP(textInfo.Format);
            var fontSize = textFormat.FontSize;
            if (!Tx40.Ix4t.ABZe(textFormat, out SharpDX.DirectWrite.FontMetrics fontMetrics))
            {
                return global::Shared.Numerics.NumberExtensions.Round(fontSize);
            }

            double scale = (double)fontSize / fontMetrics.DesignUnitsPerEm;
            double lineGap = fontMetrics.LineGap * scale;
            double lineHeight = Math.Round(fontMetrics.Ascent * scale) + Math.Round(fontMetrics.Descent * scale) +
                           Math.Round(lineGap);

            return lineHeight;
        }

        public Cx4X(y2G.f28 renderString, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption) : base(renderString,
            lineHeightOption)
        {
        }

        /// <summary>
        /// Goes through the per-thread cache, so repeated calls at one width return the same
        /// RichTextLayout.
        /// </summary>
        private RichTextLayout GetTextLayout(double width, double height = double.MaxValue)
        {
            return RichTextLayout.cB7T(RenderString, new global::Quaratia.SizeD(width, height), Isr1());
        }

        /// <summary>
        /// Draws nothing when rect has no positive width or height, or when RenderString.PvOJ()
        /// times graphics.qCyi() is below 1. Otherwise it lays the string out at rect.Width with
        /// unbounded height and hands the underlying render target to UB3u.
        /// </summary>
        public override void TCSv(Ix7j.jx7C graphics, gxqi.Qxqy rect,
            Quaratia.Platform.AxStringAlignment alignment = Quaratia.Platform.AxStringAlignment.Near, bool clip = false,
            Quaratia.Platform.AxStringTrimming trimming = Quaratia.Platform.AxStringTrimming.Word)
        {
            RichTextLayout textLayout;
            if (rect.Width > 0 && rect.Height > 0)
            {
                if (RenderString.PvOJ() * graphics.qCyi() < 1)
                {
                    return;
                }

                textLayout = GetTextLayout(rect.Width, double.MaxValue);
                // A graphics object of type ixuW.hxuD is replaced by what its pCy5() returns
                // before the render target is taken from it.
                if (graphics is ixuW.hxuD)
                {
                    graphics = graphics.pCy5();
                }
            }
            else
            {
                return;
            }

            UB3u(((mxL9.QxLE)(object)graphics).XBO9(), textLayout, rect, alignment, clip);
        }

        /// <summary>
        /// Builds a new TextFormat from the font family, collection, weight, style, stretch and
        /// size at position 0 of the layout, aligned trailing. The caller owns it and must dispose
        /// it, as UB3u does for bullet markers.
        /// </summary>
        public static SharpDX.DirectWrite.TextFormat EB3J(object textLayout)
        {
            var layout = (SharpDX.DirectWrite.TextLayout)textLayout;
            var textFormat = new SharpDX.DirectWrite.TextFormat((SharpDX.DirectWrite.Factory)OxLM.RxLi.FBJz().Factory, layout.GetFontFamilyName(0),
                layout.GetFontCollection(0), layout.GetFontWeight(0), layout.GetFontStyle(0),
                layout.GetFontStretch(0), layout.GetFontSize(0));
            textFormat.TextAlignment = SharpDX.DirectWrite.TextAlignment.Trailing;
            txLv.FxL2.wBxq(textFormat);
            return textFormat;
        }

        /// <summary>
        /// Draws each paragraph at the aligned top plus its stacked top: first its list marker,
        /// then its text through an EffectTextRenderer so TextEffect drawing effects apply. With
        /// visibleArea set, paragraphs wholly above the area are skipped, and drawing stops at the
        /// first paragraph that starts below it, because tops grow with list order.
        /// </summary>
        public static void UB3u(object renderTarget, object textLayout, gxqi.Qxqy rect,
            Quaratia.Platform.AxStringAlignment alignment = Quaratia.Platform.AxStringAlignment.Near, bool clip = false,
            gxqi.Qxqy? visibleArea = null)
        {
            var target = (SharpDX.Direct2D1.RenderTarget)renderTarget;
            var layout = (Cx4B.bx4o)textLayout;
            // The block height used for alignment is the sum of paragraph heights as last measured
            // by RB3s.
            var totalHeight = layout.Paragraphs.Sum(x => x.GCHA().Height);
            var top = Cx4X.GetTextTop(alignment, rect, totalHeight);
            foreach (var paragraph in layout.Paragraphs)
            {
                var paragraphTop = top + paragraph.PCHR();
                // render visible area
                if (visibleArea.HasValue)
                {
                    if (paragraphTop > visibleArea.Value.Bottom)
                    {
                        break;
                    }

                    if (paragraphTop + paragraph.GCHA().Height < visibleArea.Value.Y)
                    {
                        continue;
                    }
                }

                double indent = 0d;
                var listInfo = paragraph.ListInfo;
                // Paragraphs with a list level are drawn 40 units further right per level, so
                // level 2 puts the text at rect.X + 80.
                if (listInfo.IndentLevel > 0)
                {
                    indent = listInfo.IndentLevel * 40f;

                    // The marker's rect is computed from the paragraph top and the font size at
                    // position 0, then moved by rect.X.
                    var bulletRect = listInfo.GetBulletLayout(paragraphTop, ((SharpDX.DirectWrite.TextLayout)paragraph.Layout).GetFontSize(0),
                        100d);
                    bulletRect.X = bulletRect.X + rect.X;

                    // The marker takes its colour from the TextEffect on the first character and
                    // is drawn with the trailing-aligned format from EB3J.
                    using (var effect = ((SharpDX.DirectWrite.TextLayout)paragraph.Layout).GetDrawingEffect(0) as Px49.TextEffect)
                    {
                        using (var brush = FxL2.NBR9(effect.Color, renderTarget))
                        {
                            using (var bulletFormat = Cx4X.EB3J(paragraph.Layout))
                            {
                                target.DrawText(listInfo.GetMarker(), bulletFormat, FxL2.hBRZ(bulletRect), brush);
                            }
                        }
                    }
                }

                // An empty paragraph still gets its marker but no text draw.
                if (paragraph.lCHP() <= 0)
                {
                    continue;
                }

                using (var textRenderer = Nx4Y.EffectTextRenderer.Create(renderTarget))
                {
                    // Clipping is left to the renderer by giving it the target rect.
                    if (clip)
                    {
                        textRenderer.TextRect = rect;
                    }

                    ((SharpDX.DirectWrite.TextLayout)paragraph.Layout).Draw(textRenderer, (float)(rect.X + indent), (float)paragraphTop);
                }
            }
        }

        /// <summary>
        /// Picks the block's top. Near uses rect.Y, Center centres the block and Far puts it
        /// against the bottom, and neither of the last two goes above rect.Y. With Y 10, height 100
        /// and text 60, Center gives 30 and Far 50; text of 150 makes both 10, so tall text
        /// overflows downward.
        /// </summary>
        private static double GetTextTop(Quaratia.Platform.AxStringAlignment alignment, gxqi.Qxqy rect, double textHeight)
        {
            double top = rect.Y;
            if (alignment == Quaratia.Platform.AxStringAlignment.Center)
            {
                top = Math.Max(rect.Y + (rect.Height - textHeight) / 2, rect.Y);
            }
            else if (alignment == Quaratia.Platform.AxStringAlignment.Far)
            {
                top = Math.Max(rect.Bottom - textHeight, rect.Y);
            }

            return top;
        }

        /// <summary>
        /// Returns the character count of every wrapped line across all paragraphs, in order, as
        /// one flat list. Each paragraph gets a fresh, uncached layout at this width and a height
        /// of 20000, and no list indent is subtracted from the width.
        /// </summary>
        public override System.Collections.Generic.List<int> UCSM(double width)
        {
            List<int> result = new List<int>();
            for (var i = 0; i < RenderString.NvOq.Count; i++)
            {
                var textItem = RenderString.NvOq[i];
                string text;
                if (i == RenderString.NvOq.Count - 1)
                {
                    text = textItem.Text;
                }
                else
                {
                    text = textItem.NvOo();
                }

                using (var textLayout = Tx40.Ix4t.PBZg(textItem, text, new global::Quaratia.SizeD(width, 20000d)))
                {
                    result.AddRange(textLayout.GetLineMetrics().Select(lineMetric => lineMetric.Length));
                }
            }

            return result;
        }

        /// <summary>
        /// Pairs each run of each line with a point, taking x from GetLeftPositions and y from the
        /// line's running baseline. Each paragraph is laid out afresh at rect.Width without the
        /// cache, and its y starts again from its layout top plus rect.Top.
        /// </summary>
        public override System.Collections.Generic.List<ValueTypes.ValuePair<G2L.B2j, global::Geometry.Vector2D>> MCS2(gxqi.Qxqy rect)
        {
            var result = new System.Collections.Generic.List<ValueTypes.ValuePair<G2L.B2j, global::Geometry.Vector2D>>();

            for (var i = 0; i < RenderString.NvOq.Count; i++)
            {
                double currentY;
                var textItem = RenderString.NvOq[i];

                string text;
                if (i == RenderString.NvOq.Count - 1)
                {
                    text = textItem.Text;
                }
                else
                {
                    text = textItem.NvOo();
                }

                using (var textLayout = Ix4t.PBZg(textItem, text, new global::Quaratia.SizeD(rect.Width, 20000d)))
                {
                    var lineMetrics = textLayout.GetLineMetrics();
                    var metrics = textLayout.Metrics;
                    currentY = metrics.Top + rect.Top;

                    bool isFirstLine = true;
                    var clusterMetrics = textLayout.GetClusterMetrics();

                    var clusterStart = 0;
                    int itemOffset = 0;
                    int position = 0;
                    foreach (var lineMetric in lineMetrics)
                    {
                        // The first line moves y to its baseline; each later line adds a full line
                        // height, which keeps y on later baselines when the lines are equally
                        // tall.
                        if (isFirstLine)
                        {
                            currentY += lineMetric.Baseline;
                            isFirstLine = false;
                        }
                        else
                        {
                            currentY += lineMetric.Height;
                        }

                        var length = lineMetric.Length;
                        int end = position + length;

                        // SplitRuns is given the line's length and two cursors that carry across
                        // lines of the same paragraph, and returns the runs that fill the line.
                        var runs = textItem.SplitRuns(length, ref clusterStart, ref itemOffset);

                        double[] runWidths = new double[runs.Count];
                        for (var j = 0; j < runs.Count; j++)
                        {
                            int runLength = runs[j].Length;
                            // A run's width is the sum of the cluster widths from the running
                            // position over its length, so position advances by each run's length.
                            runWidths[j] = GetClusterWidth(clusterMetrics, position, runLength);
                            position += runLength;
                        }

                        var leftPositions = GetLeftPositions(runs, textItem, metrics, runWidths);

                        result.AddRange(runs.Select((run, j) =>
                            new ValueTypes.ValuePair<G2L.B2j, global::Geometry.Vector2D>(run, new global::Geometry.Vector2D(leftPositions[j], currentY))));
                        // Sets position to the line end taken from the line metrics, whatever the
                        // run lengths summed to.
                        position = end;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Places runs side by side according to the item's alignment. With a layout Left of 0,
        /// Width 100 and runs 20 and 30 wide, Near gives 0 and 20, and Center gives 25 and 45. Far
        /// fills from the right edge, giving 50 and 70.
        /// </summary>
        private static double[] GetLeftPositions(System.Collections.Generic.List<G2L.B2j> runs, TextLayout.Paragraph textItem,
            SharpDX.DirectWrite.TextMetrics metrics, double[] runWidths)
        {
            var leftPositions = new double[runs.Count];
            if (textItem.HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Far)
            {
                double right = metrics.Left + metrics.Width;
                for (int j = runs.Count - 1; j >= 0; --j)
                {
                    right = right - runWidths[j];
                    leftPositions[j] = right;
                }
            }
            else
            {
                double left = metrics.Left;
                if (textItem.HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Center)
                {
                    left = metrics.Left + 0.5f * metrics.Width -
                           runWidths.Sum() * 0.5;
                }

                for (int j = 0; j < runs.Count; j++)
                {
                    leftPositions[j] = left;
                    left = left + runWidths[j];
                }
            }

            return leftPositions;
        }

        /// <summary>
        /// Sums count consecutive entries from start; start plus count must stay inside the cluster
        /// array.
        /// </summary>
        private static double GetClusterWidth(SharpDX.DirectWrite.ClusterMetrics[] clusterMetrics, int start, int count)
        {
            var width = 0.0;
            for (var k = 0; k < count; ++k)
            {
                width += clusterMetrics[start + k].Width;
            }

            return width;
        }

        /// <summary>
        /// Measures the string at this width using the cached layout. It returns a size that is the
        /// widest paragraph, including its list indent, by the sum of all heights, rounded up. It
        /// also returns hit-test rectangles for each range of every paragraph item, and whether any
        /// paragraph wraps to more than one line.
        /// </summary>
        protected override YwE.hwh.MxCO OCSQ(double width)
        {
            RichTextLayout textLayout = GetTextLayout(width, double.MaxValue);
            var rangeBounds = new Dictionary<VNQ.sNA, List<gxqi.Qxqy>>();
            var totalHeight = 0f;
            var maxWidth = 0f;
            var isMultiLine = false;
            var textOffset = 0;
            foreach (var paragraph in textLayout.Paragraphs)
            {
                foreach (var range in paragraph.gBD6().Ranges)
                {
                    // Subtracting textOffset turns a range start into a position inside this
                    // paragraph. The y origin is the height of earlier paragraphs, so the
                    // rectangles land in whole-text coordinates, with x measured from the
                    // paragraph's own left.
                    var hitTestMetrics = paragraph.Layout.HitTestTextRange(range.OTbM - textOffset, range.gTby, 0f, totalHeight);
                    // Dictionary.Add throws if two ranges share the same start and length key.
                    rangeBounds.Add(new VNQ.sNA(range.OTbM, range.gTby), hitTestMetrics.Select(r => FxL2.UBRo(r)).ToList());
                }

                // Re-measures at width after hit testing, updating the shared cached paragraph's
                // size that the sums below read.
                Cx4X.RB3s(paragraph, (float)width);

                global::Quaratia.SizeD paragraphSize = paragraph.GCHA();
                var listInfo = paragraph.gBD6().ListInfo;
                if (listInfo.HasIndent())
                {
                    paragraphSize = paragraphSize + new global::Quaratia.SizeD(listInfo.GetIndentWidth(), 0d);
                }

                totalHeight += (float)paragraphSize.Height;
                // The +1 counts one separator position between paragraphs, so paragraphs of 5 and
                // 3 characters put the third paragraph at offset 10.
                textOffset += (paragraph.lCHP() + 1);
                maxWidth = Math.Max(maxWidth, (float)paragraphSize.Width);

                bool hasMultipleLines;
                // Once any paragraph has more than one line, the flag stays true.
                if (isMultiLine)
                {
                    hasMultipleLines = true;
                }
                else
                {
                    hasMultipleLines = paragraph.Layout.GetLineMetrics().Length > 1;
                }

                isMultiLine = hasMultipleLines;
            }

            var size = new global::Quaratia.SizeD(maxWidth, totalHeight);
            return new YwE.hwh.MxCO(size.Ceiling(), rangeBounds, isMultiLine);
        }
    }
}
