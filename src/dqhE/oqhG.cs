using System;
using System.Collections.Generic;
using System.Text;
using SharpDX.DirectWrite;
using SharpDX.Mathematics.Interop;

namespace dqhE
{
    /// <summary>
    /// The most basic building block of the text editor.
    /// This layout encapulates the SharpDX TextLayout class along with the text it displays.
    /// </summary>
    public class oqhG : uqhO.TqhU, IDisposable
    {
        private oqob.jqoj owner;
        private TextLayout1 layout;
        private DAAo.LAAh listInfo;
        private M1kH.V1k9 cachedContent;
        private double lineHeight;
        private VqBX.TqBW[] lineMetrics;
        private global::Geometry.Size2D measuredSize;
        private bool isEditing;

        /// <summary>
        /// The process which this RichTextSource is a part of.
        /// </summary>
        public oqob.jqoj nqhp()
        {
            return owner;
        }
        private void SetOwner(oqob.jqoj value)
        {
            owner = value;
        }

        /// <summary>
        /// The string content contained in the text layout.
        /// </summary>
        public StringBuilder Text { get; private set; }
        string uqhO.TqhU.Text => Text.ToString();
        public string UqoN()
        {
            // In masked mode each character is shown as the character with code 8226, so the
            // layout's length always equals Text.Length. Because of this, positions line up with
            // Text.
            if (nqhp()?.Cqof() ?? false)
                return new string(Convert.ToChar(8226), sFIY());
            return Text.ToString();
        }
        public int sFIY()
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
        public DAAo.LAAh ListInfo
        {
            get
            {
                return listInfo;
            }
            set
            {
                listInfo = value;
            }
        }
        /// <summary>
        /// The recommended line height of the text layout.
        /// </summary>
        public double BFIB()
        {
            return lineHeight;
        }
        public void fqoy(double a)
        {
            lineHeight = a;
        }
        public Quaratia.Platform.RichTextServices.LineHeightOptions nFIc()
        {
            return nqhp().Gqoe();
        }
        public VqBX.TqBW[] yFIb()
        {
            return lineMetrics;
        }
        public void NFIi(VqBX.TqBW[] a)
        {
            lineMetrics = a;
        }
        public global::Geometry.Size2D qFIT()
        {
            return measuredSize;
        }
        public void yFIj(global::Geometry.Size2D a)
        {
            measuredSize = a;
        }

        /// <summary>
        /// Whether or not this RichTextSource is in an edit state.
        /// </summary>
        public bool jqo1()
        {
            return isEditing;
        }
        private void SetEditing(bool a)
        {
            isEditing = a;
        }
        public oqhG(oqob.jqoj a)
        {
            SetOwner(a);
        }

        /// <summary>
        /// Disposes of the text layout.
        /// Do not attempt to use the text layout or any of its content after calling this method.
        /// </summary>
        public void Dispose()
        {
            if (Layout != null)
                Layout.Dispose();
            Layout = null;
        }

        public void Pqhw()
        {
            // Starting an edit drops the cached content.
            SetEditing(true);
            cachedContent = null;
        }
        public void bqht()
        {
            SetEditing(false);
        }

        /// <summary>
        /// Asserts the current text layout content into a LayoutContent object.
        /// </summary>
        /// <returns>The LayoutContent object.</returns>
        public M1kH.V1k9 Mqhd(nIFf.KIFQ? range = null, bool refresh = false, Rqdm.Dqdd defaultFormat = null, bool stripHyperlinks = false)
        {
            if (cachedContent != null && !refresh)
                return cachedContent;

            var fullRange = range ?? (nIFf.KIFQ)(0, sFIY());
            var spans = eVaz.mVap.lVD1(kqh7(Layout, sFIY(), fullRange)); // retains formatting

            var inlines = new List<J1aX.q1aW>();
            List<Y1ko.g1kh> hyperlinkRuns = null;
            object hyperlink = null;

            Y1ko.g1kh run = null;

            // Runs of zero length are skipped. Runs next to each other that share the same
            // hyperlink object are grouped into one hyperlink inline, and the group is closed when
            // the hyperlink changes.
            foreach (var (spanRange, format) in spans) // consolidates formatting spans
            {
                if (spanRange.pIFZ != 0)
                {
                    // The hyperlink is compared by reference, so two equal but separate hyperlink
                    // objects start a new group.
                    if (hyperlinkRuns != null && format.Hyperlink != hyperlink)
                    {
                        inlines.Add(new g1kx.e1az(hyperlinkRuns, hyperlink));
                        hyperlinkRuns = null;
                        hyperlink = null;
                    }

                    var length = spanRange.pIFZ;
                    run = new Y1ko.g1kh(Text.ToString(spanRange.DIFX, length));
                    rqd1.DxTextPropsExtensions.ApplyTo(run, format);

                    if (format.Hyperlink != null && !stripHyperlinks)
                    {
                        if (hyperlinkRuns == null)
                        {
                            hyperlinkRuns = new List<Y1ko.g1kh>();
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
                run = new Y1ko.g1kh("");
                var fallback = defaultFormat;
                if (defaultFormat == null)
                    fallback = kqhZ(0);
                var runFormat = fallback;

                // runFormat is used here before its null check below; it comes from defaultFormat
                // or kqhZ.
                if (stripHyperlinks && runFormat.Hyperlink != null)
                    runFormat.Hyperlink = null;

                if (runFormat != null)
                    rqd1.DxTextPropsExtensions.ApplyTo(run, runFormat);

                inlines.Add(run);
            }

            // A hyperlink group still open after the last span has not been added yet.
            if (hyperlink != null) // handles the last non-added hyperlink section
            {
                inlines.Add(new g1kx.e1az(hyperlinkRuns, hyperlink));
                hyperlinkRuns = null;
                hyperlink = null;
            }

            var content = new M1kH.V1k9(inlines);

            // Line spacing is saved on the content only when the layout uses uniform spacing.
            // Otherwise it is left at the content's own value.
            Layout.GetLineSpacing(out LineSpacingMethod method, out float spacing, out float baseline);

            if (method == LineSpacingMethod.Uniform)
            {
                content.LineSpacing = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(spacing);
            }
            content.HorizontalAlignment = global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(Layout.TextAlignment);

            // Only a full read without refresh is cached. A refresh is returned without replacing
            // the cache.
            if (!refresh)
            {
                content.qL4L();
                cachedContent = content; // caches the result of this method until the layout is edited
            }

            content.ListInfo = ListInfo;
            return content;
        }

        private static void ApplyRunFormatting(TextLayout1 layout, U1an.D1av run, object hyperlink, ref int position, bool extendToEnd)
        {
            TextRange range = new TextRange(position, run.Length);

            // The last run's formatting is stretched to 1048576 characters so the position past
            // the text end is formatted too. This affects the caret and inserted text.
            if (extendToEnd)
            {
                range.Length = 1048576;
            }

            var fontCollection = cqAG.NqA3.tqAn().KqLd(run.Family, run.Weight, run.Stretch, run.Style);
            layout.SetFontCollection(fontCollection, range);
            layout.SetFontFamilyName(run.Family, range);
            layout.SetFontSize((float)global::Utilities.Numerics.NumericExtensions.PointsToPixels(run.Size), range);
            layout.SetFontWeight((FontWeight)run.Weight, range);
            layout.SetFontStyle(global::Quaratia.Platform.Tools.WindowsHelper.Font(run.Style), range);
            layout.SetFontStretch((FontStretch)run.Stretch, range);
            layout.SetUnderline(global::Quaratia.Platform.Tools.WindowsHelper.ToRawBool(run.Underline), range);
            layout.SetCharacterSpacing(0f, (float)global::Utilities.Numerics.NumericExtensions.PointsToPixels(run.CharacterSpacing), 0f, range);
            layout.SetStrikethrough(global::Quaratia.Platform.Tools.WindowsHelper.ToRawBool(run.Strikethrough), range);

            using (var effect = new eqhM.fqhA()) // allows for textLayout drawing effects that are strictly passive
            {
                // The baseline shift is computed from the font that was just set on this range, so
                // it has to come after SetFontSize and SetFontFamilyName.
                float baselineOffset = global::Quaratia.Platform.PlatformEnumExtensions.S16I(run.TextBaseline) * GetBaselineOffset(layout, range.StartPosition);
                effect.qqhT = baselineOffset;
                effect.Color = run.Color;
                effect.Hyperlink = hyperlink;
                layout.SetDrawingEffect(effect, range);
            }

            // position moves forward by this run's length so the next run starts where this one
            // ended.
            position = position + run.Length; // update from total char position from start of string (i.e. character offset)
        }
        public void Oqhh(M1kH.V1k9 content, global::Geometry.Size2D size = default(global::Geometry.Size2D))
        {
            // Create textLayout with the recommended width and height
            Text = content.K1a6();
            string text = UqoN();

            Layout = aqho(content, text, nqhp().Size);
            ListInfo = content.ListInfo;

            float extraHeight = 0f;
            // Only the browser line height option measures extra height and per-line metrics.
            // Otherwise the previous line metrics stay as they were.
            if (nFIc() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
            {
                extraHeight = QqB5.gqBP.dqB8(Layout, global::Utilities.Numerics.NumericExtensions.IsZero(content.LineSpacing, 1e-05), out VqBX.TqBW[] metrics);
                NFIi(metrics);
            }

            // A non-default size passed in takes the place of the measured size.
            if (size != default(global::Geometry.Size2D))
            {
                yFIj(size);
            }
            else
            {
                var layoutMetrics = Layout.Metrics;
                // The measured height includes the extra height from browser line spacing.
                yFIj((global::Geometry.Size2D)((double)layoutMetrics.Width, (double)(layoutMetrics.Height + extraHeight)));
            }

            // The content used to build the layout becomes the cache, so Mqhd can return it until
            // the next edit.
            cachedContent = content;
        }

        /// <summary>
        /// Creates a SharpDX TextLayout with the given content, text and size.
        /// </summary>
        /// <param name="content">The paragraph content that carries the formatting.</param>
        /// <param name="text">The text content to build a layout from.</param>
        /// <param name="size">The maximum size to use in creating the TextLayout.</param>
        /// <returns>The newly created text layout.</returns>
        public static TextLayout1 aqho(object content, object text, global::Geometry.Size2D size)
        {
            var defaults = ((e1af.C1aQ)content).oL56();
            int position = 0;
            // The requested size is combined with XMN2.OMcQ before use.
            size = size.Max(global::Geometry.Size2D.Zero);

            TextLayout1 result;
            using (var format = CreateTextFormat((e1af.C1aQ)content, defaults))
            using (var textLayout = new TextLayout(cqAG.NqA3.tqAn().DqLe(), (string)text, format, (float)size.Width, (float)size.Height))
            {
                // QueryInterface adds its own reference, so disposing the base TextLayout at the
                // end of the using block leaves result alive. The caller owns result.
                result = textLayout.QueryInterface<TextLayout1>();
            }

            foreach (var inline in ((p1a0.e1ae)content).Inlines) // Use asserted layout content to build TextLayout object with formatting spans
            {
                if (inline is U1an.D1av run)
                {
                    // Only the run that ends exactly at the text length is extended to the end.
                    var isLast = position + run.Length == ((string)text).Length;
                    ApplyRunFormatting(result, run, null, ref position, isLast);
                }
                else if (inline is g1kx.e1az hyperlinkInline)
                {
                    foreach (var linkRun in inline.YL5R())
                    {
                        var isLastLink = position + linkRun.Length == ((string)text).Length;
                        ApplyRunFormatting(result, linkRun, hyperlinkInline.U1kN(), ref position, isLastLink);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Creates a text format that carries the given formatting properties, ready for passing into a TextLayout constructor.
        /// </summary>
        /// <param name="format">The formatting properties to transfer into the DirectWrite object.</param>
        /// <returns>The text format.</returns>
        public static TextFormat AqhQ(object format)
        {
            var runFormat = (Rqdm.Dqdd)format;
            var fontSize = (double)runFormat.FontSize;
            var lineSpacing = (double)runFormat.LineSpacing;
            var textFormat = new TextFormat(cqAG.NqA3.tqAn().DqLe(), runFormat.qqdQ(), runFormat.FontWeight, runFormat.FontStyle, runFormat.FontStretch, (float)fontSize);

            // Unlike CreateTextFormat, line spacing is not checked for zero before dividing, so 0
            // gives an infinite or NaN emSize. ApplyLineSpacing then takes its default branch and
            // ignores it.
            ApplyLineSpacing(lineSpacing, textFormat, fontSize / lineSpacing);

            textFormat.SetTextAlignment(runFormat.HorizontalAlignment);
            global::Quaratia.Platform.Tools.WindowsHelper.Ignore(textFormat);

            return textFormat;
        }

        private static void ApplyLineSpacing(double lineSpacing, TextFormat textFormat, double emSize)
        {
            // Near-zero spacing means default DirectWrite spacing; uniform spacing is used
            // otherwise.
            if (global::Utilities.Numerics.NumericExtensions.IsNear(lineSpacing, 0.0, 1e-05))
            {
                textFormat.SetLineSpacing(LineSpacingMethod.Default, 0f, 0f);
            }
            else
            {
                const float DIP_DEFAULT_BASELINE_RATIO = 0.5f;
                if (uqh2(textFormat, out FontMetrics fontMetrics))
                {
                    // emSize is scaled by the font's ascent minus its descent, in em units.
                    // Example: ascent 1800, descent -400 (stored as negative) over 2048 gives
                    // 2200/2048, about 1.07 times the ratio.
                    emSize = emSize * (((double)fontMetrics.Ascent - fontMetrics.Descent) / fontMetrics.DesignUnitsPerEm);
                }

                // The baseline is half of (1 + emSize), times the line spacing. Example: an emSize
                // of 1.07 with spacing 20 gives 0.5 * 2.07 * 20, about 20.7.
                float baseline = DIP_DEFAULT_BASELINE_RATIO * (1f + (float)emSize);
                textFormat.SetLineSpacing(LineSpacingMethod.Uniform, (float)lineSpacing, (float)(baseline * lineSpacing));
            }
        }
        /// <summary>
        /// Creates a text format with the paragraph's line spacing, alignment, wrapping and trimming.
        /// </summary>
        /// <param name="paragraph">The paragraph formatting to apply.</param>
        /// <param name="defaults">The default run formatting of the paragraph.</param>
        private static TextFormat CreateTextFormat(e1af.C1aQ paragraph, U1an.D1av defaults)
        {
            // Converting formatting properties
            TextFormat textFormat = new TextFormat(cqAG.NqA3.tqAn().DqLe(), defaults.Family, (FontWeight)defaults.Weight, global::Quaratia.Platform.Tools.WindowsHelper.Font(defaults.Style), (FontStretch)defaults.Stretch, (float)global::Utilities.Numerics.NumericExtensions.PointsToPixels(defaults.Size));

            if (!global::Utilities.Numerics.NumericExtensions.IsNear(paragraph.LineSpacing, 0.0, 1e-05))
            {
                double lineSpacing = global::Utilities.Numerics.NumericExtensions.PointsToPixels(paragraph.LineSpacing);

                // This is the ratio of font size to line spacing. The check above ensures
                // LineSpacing is not near zero.
                double emSize = defaults.Size / paragraph.LineSpacing;

                ApplyLineSpacing(lineSpacing, textFormat, emSize);
            }

            textFormat.SetTextAlignment(global::Quaratia.Platform.Tools.WindowsHelper.TextAlignment(paragraph.HorizontalAlignment));
            textFormat.SetWordWrapping(global::Quaratia.Platform.Tools.WindowsHelper.WordWrapping(paragraph.Wrapping));

            if (paragraph.Trimming != Quaratia.Platform.RichTextServices.TextTrimmingOptions.None)
            {
                EllipsisTrimming ellipsis;

                if (global::Quaratia.Platform.Tools.WindowsHelper.IsEllipsis(paragraph.Trimming))
                {
                    ellipsis = new EllipsisTrimming(cqAG.NqA3.tqAn().DqLe(), textFormat);
                }
                else
                {
                    ellipsis = null;
                }

                // The trimming sign is disposed after SetTrimming, which holds its own reference.
                try
                {
                    textFormat.SetTrimming(global::Quaratia.Platform.Tools.WindowsHelper.Trimming(paragraph.Trimming), ellipsis);
                }
                finally
                {
                    ellipsis?.Dispose();
                }
            }

            global::Quaratia.Platform.Tools.WindowsHelper.Ignore(textFormat);
            return textFormat;
        }
        /// <summary>
        /// Creates a TextLayout by cloning another TextLayout.
        /// </summary>
        /// <param name="source">The text layout to clone.</param>
        /// <param name="text">The text contents of the new layout.</param>
        /// <returns>The newly created layout.</returns>
        private static TextLayout1 CloneLayout(TextLayout source, string text)
        {
            TextLayout1 clone;

            // The new layout takes its format from source, as a TextLayout is also a TextFormat.
            // Per-range formatting is not carried over, and callers copy it afterwards.
            using (TextLayout textLayout = new TextLayout(cqAG.NqA3.tqAn().DqLe(), text, source, source.MaxWidth, source.MaxHeight))
            {
                clone = textLayout.QueryInterface<TextLayout1>();
            }

            return clone;
        }

        public void Nqhe(nIFf.KIFQ range)
        {
            // An empty range changes nothing, and returning here also leaves the cached content
            // valid.
            if (range.pIFZ == 0)
                return;

            cachedContent = null;

            var previousLayout = Layout;
            int previousLength = Text.Length;

            TextLayout1 newLayout;

            try
            {
                // Text is changed before the clone because CloneLayout takes the new string
                // (masked, in password mode) as the layout's text.
                Text.Remove(range.DIFX, range.pIFZ);

                newLayout = CloneLayout(previousLayout, UqoN());
                CopyLayoutProperties(previousLayout, newLayout);

                if (range.DIFX == 0)
                {
                    // Deleting from the start: the formatting of everything after the removed
                    // range moves back by its length, so the new text starts at 0.
                    CopyFormattingRuns(previousLayout, range.pIFZ, previousLength, range.pIFZ, newLayout, true);
                }
                else
                {
                    // Deleting in the middle: the prefix keeps its positions, and the suffix after
                    // the removed range is shifted back by the removed length.
                    CopyFormattingRuns(previousLayout, 0, range.DIFX, 0, newLayout, true);
                    CopyFormattingRuns(previousLayout, range.DIFX + range.pIFZ, previousLength, range.pIFZ, newLayout, true);
                }

                // Carries the formatting found just past the old text (at previousLength) onto
                // everything from the new end onward. This keeps the caret position after the last
                // character styled the same way the old end was.
                CopyFormatting(previousLayout, previousLength, newLayout, sFIY(), 1048576);

                // The setter disposes the previous layout, so this assignment must come after
                // every copy from previousLayout.
                Layout = newLayout;
                QqB5.gqBP.uqBJ(this, (float)nqhp().Width);
                // Updates the owner's value for this source by one after the edit.
                nqhp().Fqot(nqhp().Uqow(this) + 1);
            }
            catch (Exception)
            {
                Layout = previousLayout;
                throw;
            }
        }

        /// <summary>
        /// Efficiently copy the font styles (i.e. formatting spans) from one text layout to another
        /// </summary>
        /// <param name="source">The text layout to copy from.</param>
        /// <param name="sourcePosition">The character position of the contents to copy.</param>
        /// <param name="destination">The text layout to copy to.</param>
        /// <param name="destinationPosition">The character position to copy the contents to.</param>
        /// <param name="length">The length of the contents to copy.</param>
        /// <param name="format">Formatting to apply instead of the source formatting.</param>
        private static void CopyFormatting(TextLayout1 source, int sourcePosition, TextLayout1 destination, int destinationPosition, int length, Rqdm.Dqdd format = null)
        {
            // The length is clamped so that destinationPosition + length never goes past 1048576,
            // the value used throughout as "to the end of the text".
            TextRange range = new TextRange(destinationPosition, Math.Min(length, 1048576 - destinationPosition));

            // Each COM object returned by a Get call is disposed in finally after it has been set
            // on the destination. This keeps the reference released even when the Set call throws.
            var fontCollection = source.GetFontCollection(sourcePosition);
            try
            {
                destination.SetFontCollection(fontCollection, range);
            }
            finally
            {
                if (fontCollection != null)
                {
                    fontCollection.Dispose();
                }
            }

            var drawingEffect = source.GetDrawingEffect(sourcePosition);
            try
            {
                // A drawing effect is always set, even if it is only the default one. This way,
                // reading the format back (zqhK) finds the effect fields on every character.
                if (drawingEffect != null)
                { // if a drawing effect exists (from a previous layout), then copy it (even if it's the default drawing effect)
                    destination.SetDrawingEffect(drawingEffect, range);
                }
                else
                {
                    using (var defaultEffect = new eqhM.fqhA()) // otherwise use default drawing effect settings
                    {
                        destination.SetDrawingEffect(defaultEffect, range);
                    }
                }
            }
            finally
            {
                if (drawingEffect != null)
                {
                    drawingEffect.Dispose();
                }
            }

            if (format != null) // set formatting to match given run formatting
            {
                ApplyRunFormat(destination, format, range);
            }
            else // otherwise copy the formatting of the source position
            {
                // General Formatting
                destination.SetFontCollection(source.GetFontCollection(sourcePosition), range);
                destination.SetFontFamilyName(source.GetFontFamilyName(sourcePosition), range);
                destination.SetLocaleName(source.GetLocaleName(sourcePosition), range);
                destination.SetFontWeight(source.GetFontWeight(sourcePosition), range);
                destination.SetFontStyle(source.GetFontStyle(sourcePosition), range);
                destination.SetFontStretch(source.GetFontStretch(sourcePosition), range);
                destination.SetFontSize(source.GetFontSize(sourcePosition), range);
                destination.SetUnderline((RawBool)source.HasUnderline(sourcePosition), range);
                source.GetCharacterSpacing(sourcePosition, out float leading, out float trailing, out float minimumAdvance, out TextRange spacingRange);
                // Only the trailing spacing is carried over; leading and minimum advance are
                // forced to 0, matching how spacing is set everywhere else in this class.
                destination.SetCharacterSpacing(0, trailing, 0, range);
                destination.SetStrikethrough((RawBool)source.HasStrikethrough(sourcePosition), range);
                // Line spacing
                source.GetLineSpacing(out var spacingMethod, out float spacing, out float baseline);
                // Line spacing and alignment apply to the whole layout, not the range, so each run
                // copy sets them again.
                destination.SetLineSpacing(spacingMethod, spacing, baseline);
                destination.SetTextAlignment(source.TextAlignment);
            }

            InlineObject inlineObject = source.GetInlineObject(sourcePosition);
            try
            {
                destination.SetInlineObject(inlineObject, range);
            }
            finally
            {
                if (inlineObject != null)
                {
                    inlineObject.Dispose();
                }
            }
            var typography = source.GetTypography(sourcePosition);
            try
            {
                destination.SetTypography(typography, range);
            }
            finally
            {
                if (typography != null)
                {
                    typography.Dispose();
                }
            }
        }

        public void jqhW(HqmH.Yqm9 change, TextRange range)
        {
            // When the range ends at the text end, it is widened by one so that the position just
            // past the last character also gets the format. Text typed at the end then inherits
            // it.
            if (range.StartPosition + range.Length == sFIY())
            {
                range.Length++;
            }

            ApplyFormat(Layout, change, range);

            var changedListInfo = change.ListInfo;
            if (changedListInfo.HasValue)
            {
                ListInfo = changedListInfo.Value;
            }

            // The formatting changed, so the next Mqhd must read it back from the layout.
            cachedContent = null;
        }

        /// <summary>
        /// Given a run formatting (i.e. Rqdm.Dqdd) object, this populates the object with the formatting properties from the text layout.
        /// </summary>
        /// <param name="format">Destination Rqdm.Dqdd object to transfer data to.</param>
        /// <param name="position">The start position of the formatting to check.</param>
        public void UqhX(Rqdm.Dqdd format, int position)
        {
            zqhK(format, Layout, position);
        }
        public Rqdm.Dqdd kqhZ(int position)
        {
            var format = new Rqdm.Dqdd();
            UqhX(format, position);
            return format;
        }

        /// <summary>
        /// Sets the changed properties of a run formatting (i.e. Rqdm.Dqdd) object to a range of the text layout.
        /// </summary>
        /// <param name="textLayout">The SharpDX text layout to apply to.</param>
        /// <param name="change">The formatting to set, along with which properties changed.</param>
        /// <param name="range">The range of the text to set the formatting to.</param>
        private static void ApplyFormat(TextLayout1 textLayout, HqmH.Yqm9 change, TextRange range)
        {
            if (rqd1.DxTextPropsExtensions.HasFontFamilyName(change.AqmG()))
            {
                var familyName = change.Format.qqdQ();
                textLayout.SetFontCollection(cqAG.NqA3.tqAn().bqLt(familyName), range);
                textLayout.SetFontFamilyName(familyName, range);
            }
            if (rqd1.DxTextPropsExtensions.FontWeight(change.AqmG()))
            {
                textLayout.SetFontWeight(change.Format.FontWeight, range);
            }
            if (rqd1.DxTextPropsExtensions.FontStyle(change.AqmG()))
            {
                textLayout.SetFontStyle(change.Format.FontStyle, range);
            }
            if (rqd1.DxTextPropsExtensions.FontStretch(change.AqmG()))
            {
                textLayout.SetFontStretch(change.Format.FontStretch, range);
            }
            // NaN marks that this change carries no font size. The line spacing step then falls
            // back to a ratio of 1.
            float fontSize = float.NaN;
            if (rqd1.DxTextPropsExtensions.FontSize(change.AqmG()))
            {
                fontSize = (float)change.Format.FontSize;
                textLayout.SetFontSize(fontSize, range);
            }
            if (rqd1.DxTextPropsExtensions.HasUnderline(change.AqmG()))
            {
                textLayout.SetUnderline((RawBool)change.Format.Wqd7(), range);
            }
            if (rqd1.DxTextPropsExtensions.HasStrikethrough(change.AqmG()))
            {
                textLayout.SetStrikethrough((RawBool)change.Format.fqdR(), range);
            }
            if (rqd1.DxTextPropsExtensions.CharacterSpacing(change.AqmG()))
            {
                textLayout.SetCharacterSpacing(0f, (float)change.Format.CharacterSpacing, 0f, range);
            }

            // Color, hyperlink and baseline share one drawing effect, so a new effect is made from
            // the old one's values. This way, changing one of them keeps the other two.
            if (rqd1.DxTextPropsExtensions.Color(change.AqmG()) || rqd1.DxTextPropsExtensions.Hyperlink(change.AqmG()) || rqd1.DxTextPropsExtensions.TextBaseline(change.AqmG()))
            {
                using (eqhM.fqhA previousEffect = (eqhM.fqhA)(object)textLayout.GetDrawingEffect(range.StartPosition))
                using (var effect = new eqhM.fqhA())
                {
                    if (previousEffect != null)
                    {
                        effect.Color = previousEffect.Color;
                        effect.Hyperlink = previousEffect.Hyperlink;
                        effect.qqhT = previousEffect.qqhT;
                    }

                    if (rqd1.DxTextPropsExtensions.Color(change.AqmG()))
                    {
                        effect.Color = change.Format.Color;
                    }
                    if (rqd1.DxTextPropsExtensions.Hyperlink(change.AqmG()))
                    {
                        effect.Hyperlink = change.Format.Hyperlink;
                    }
                    if (rqd1.DxTextPropsExtensions.TextBaseline(change.AqmG()))
                    {
                        var baselineFactor = global::Quaratia.Platform.PlatformEnumExtensions.S16I(change.Format.TextBaseline);

                        // The shift is a signed factor times the font's strikethrough height at
                        // this position. It must be computed after any font size change above,
                        // since it reads the size from the layout.
                        effect.qqhT = baselineFactor * GetBaselineOffset(textLayout, range.StartPosition);
                    }

                    textLayout.SetDrawingEffect(effect, range);
                }
            }
            if (rqd1.DxTextPropsExtensions.LineSpacing(change.AqmG()))
            {
                double lineSpacing = change.Format.LineSpacing;
                double ratio;

                // Zero line spacing gives ratio 1, which avoids dividing by zero.
                if (global::Utilities.Numerics.NumericExtensions.IsZero(lineSpacing, 1e-05))
                    ratio = 1;
                else if (!float.IsNaN(fontSize))
                    ratio = fontSize / lineSpacing;
                else ratio = 1;
                double emSize = ratio;

                ApplyLineSpacing(lineSpacing, textLayout, emSize);
            }
            if (rqd1.DxTextPropsExtensions.HorizontalAlignment(change.AqmG()))
            {
                textLayout.SetTextAlignment(change.Format.HorizontalAlignment);
            }
        }

        /// <summary>
        /// Takes the formatting from the given run format object and sets it to the font layout.
        /// </summary>
        /// <param name="textLayout">Text layout to set to.</param>
        /// <param name="format">Run formatting to copy over.</param>
        /// <param name="range">Text range to perform formatting on.</param>
        private static void ApplyRunFormat(TextLayout1 textLayout, Rqdm.Dqdd format, TextRange range)
        {
            ApplyFormat(textLayout, (HqmH.Yqm9)(format, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.All), range);
        }

        /// <summary>
        /// Checks a position in the text layout for specific formatting at that position.
        /// </summary>
        /// <param name="format">The run formatting object to apply the formatting to.</param>
        /// <param name="layout">The text layout to check formatting at.</param>
        /// <param name="position">The position to check.</param>
        public static void zqhK(object format, object layout, int position)
        {
            var runFormat = (Rqdm.Dqdd)format;
            var textLayout = (TextLayout)layout;

            runFormat.vqdf(textLayout.GetFontFamilyName(position));
            runFormat.FontWeight = textLayout.GetFontWeight(position);
            runFormat.FontStyle = textLayout.GetFontStyle(position);
            runFormat.FontStretch = textLayout.GetFontStretch(position);
            runFormat.FontSize = textLayout.GetFontSize(position);
            runFormat.RqdD(textLayout.HasUnderline(position));
            runFormat.Eqd6(textLayout.HasStrikethrough(position));
            ((TextLayout1)layout).GetCharacterSpacing(position, out float leading, out float trailing, out float minimumAdvance, out TextRange spacingRange);
            runFormat.CharacterSpacing = trailing;
            textLayout.GetLineSpacing(out var spacingMethod, out float lineSpacing, out float baseline);
            runFormat.LineSpacing = lineSpacing;
            using (eqhM.fqhA effect = (eqhM.fqhA)(object)textLayout.GetDrawingEffect(position))
            {
                runFormat.Color = Aqhi.cqhb.jqhY(effect);
                // effect may be null for a position that has never had a drawing effect set.
                runFormat.Hyperlink = effect?.Hyperlink;

                var textBaseline = Quaratia.Platform.Baseline.Normal;
                // A near-zero offset means normal text. Otherwise the sign decides the baseline:
                // negative is superscript, positive is subscript.
                if (effect != null && !global::Utilities.Numerics.NumericExtensions.IsZero(effect.qqhT, 1e-05f))
                {
                    if (effect.qqhT < 0f)
                        textBaseline = Quaratia.Platform.Baseline.Superscript;
                    else
                        textBaseline = Quaratia.Platform.Baseline.Subscript;
                }
                runFormat.TextBaseline = textBaseline;
            }
            runFormat.HorizontalAlignment = textLayout.TextAlignment;
        }

        /// <summary>
        /// Copies the formatting runs of a range of one text layout into another, shifted by an offset.
        /// </summary>
        /// <param name="source">The layout to copy from.</param>
        /// <param name="start">The first position to copy.</param>
        /// <param name="end">The position to stop copying at.</param>
        /// <param name="offset">The amount to shift the copied formatting by.</param>
        /// <param name="destination">The layout to copy to.</param>
        /// <param name="shiftBack">Whether the formatting is shifted towards the start rather than the end.</param>
        private static void CopyFormattingRuns(TextLayout1 source, int start, int end, int offset, TextLayout1 destination, bool shiftBack = false)
        {
            int readPosition = start;

            while (readPosition < end)
            {
                int runLength = GetRunLength(source, readPosition);
                // Clamps so a run that reaches past end is never copied beyond the requested
                // range.
                runLength = Math.Min(runLength, end - readPosition);

                // With shiftBack the copy moves toward the start, as after a deletion, and
                // otherwise toward the end, as after an insertion. Example: deleting 3 characters
                // at 5 copies source 8..end to 5..end.
                int writePosition = shiftBack ? readPosition - offset : readPosition + offset;

                // Copy over the entire run of formatting at once
                CopyFormatting(source, readPosition, destination, writePosition, runLength, null);

                readPosition += runLength;
            }
        }

        public IEnumerable<(nIFf.KIFQ, Rqdm.Dqdd)> oqha(nIFf.KIFQ? a = null)
        {
            return kqh7(Layout, sFIY(), a);
        }

        public IEnumerable<nIFf.KIFQ> Sqhk(nIFf.KIFQ? a = null)
        {
            return KqhD(Layout, sFIY(), a);
        }

        /// <summary>
        /// Gets the ranges of formatting in the TextLayout, along with Rqdm.Dqdd objects that contain the formatting in that corresponding range.
        /// </summary>
        /// <param name="layout">The TextLayout to check for formatting on.</param>
        /// <param name="maxLength">The maximum length of the text to check.</param>
        /// <param name="range">The range to get formatting for (as a pair of positions)</param>
        /// <param name="readFormatting">Whether to read the formatting of each range.</param>
        /// <returns>List of KIFQ (TextRange) and Rqdm.Dqdd (for the corresponding key) pairs as a list of the found font layout ranges and corresponding formatting.</returns>
        public static IEnumerable<(nIFf.KIFQ, Rqdm.Dqdd)> kqh7(object layout, int maxLength, nIFf.KIFQ? range = null, bool readFormatting = true)
        {
            var result = new List<(nIFf.KIFQ, Rqdm.Dqdd)>();

            int start, length;
            // 1048576 here means "to the end"; the loop below clamps it with maxLength.
            var requested = range ?? (nIFf.KIFQ)(0, 1048576);
            requested.NIFe(out int requestedStart, out int requestedLength);
            start = requestedStart;
            length = requestedLength;

            // An empty range still returns one entry with the format at start. This lets callers
            // read the format at the caret when nothing is selected.
            if (length == 0)
            {
                var format = new Rqdm.Dqdd();
                zqhK(format, layout, start);
                result.Add(((nIFf.KIFQ)(start, 0), format));

                return result;
            }

            int position, end;

            position = start;
            // Stops at the text length, so the default range of 1048576 only reads as far as the
            // real text.
            end = Math.Min(maxLength, start + length); // the upper bound for searching for formatting data

            while (position < end)
            {
                int runLength = GetRunLength(layout, position);
                runLength = Math.Min(runLength, end - position);

                Rqdm.Dqdd runFormat = null;
                if (readFormatting)
                {
                    runFormat = new Rqdm.Dqdd();
                    zqhK(runFormat, layout, position);
                }

                result.Add(((nIFf.KIFQ)(position, runLength), runFormat));

                position += runLength;
            }

            return result;
        }

        public static IEnumerable<nIFf.KIFQ> KqhD(object layout, int maxLength, nIFf.KIFQ? range = null)
        {
            var spans = kqh7(layout, maxLength, range, false);

            return eVaz.mVap.lVD1(eVaz.mVap.Select(spans, ((nIFf.KIFQ, Rqdm.Dqdd) x) => x.Item1));
        }

        /// <summary>
        /// Gets the amount of characters that share the same font weight starting at the given position.
        /// </summary>
        /// <param name="layout">The text layout to search through</param>
        /// <param name="position">The start position to search from</param>
        /// <returns>The number of characters from the position to the end of the run.</returns>
        private static int GetRunLength(object layout, int position)
        {
            // Runs are detected by font weight only. Callers that split text by formatting
            // therefore see one span wherever the weight stays the same, even if other properties
            // differ.
            TextRange range;

            ((TextLayout)layout).GetFontWeight(position, out range);

            // The run length counts from position, not from the start of the run. Example: a
            // weight run spanning 10..19 (start 10, length 10) read at position 14 gives 10 - (14
            // - 10) = 6, which is characters 14..19.
            return range.Length - (position - range.StartPosition);
        }

        /// <summary>
        /// Set most layout properties from one layout to another
        /// </summary>
        /// <param name="source">The layout to copy from</param>
        /// <param name="destination">The layout to apply changes to</param>
        private static void CopyLayoutProperties(TextFormat source, TextFormat destination)
        {
            Trimming trimming;
            InlineObject trimmingSign;

            destination.SetTextAlignment(source.TextAlignment);
            destination.SetReadingDirection(source.ReadingDirection);

            source.GetTrimming(out trimming, out trimmingSign);
            destination.SetTrimming(trimming, trimmingSign);
            source.GetLineSpacing(out var spacingMethod, out float spacing, out float baseline);
            destination.SetLineSpacing(spacingMethod, spacing, baseline);
            destination.SetWordWrapping(source.WordWrapping);
            destination.SetFlowDirection(source.FlowDirection);
            destination.SetParagraphAlignment(source.ParagraphAlignment);
            destination.SetIncrementalTabStop(source.IncrementalTabStop);

            // GetTrimming returns a referenced sign, which is released once it has been set on the
            // destination.
            if (trimmingSign != null)
                trimmingSign.Dispose();
        }

        /// <summary>
        /// Rebuilds the text layout from the cached content when no layout exists.
        /// </summary>
        public void Rqh6()
        {
            // Rebuilds only when the layout has been disposed; this relies on cachedContent having
            // been kept.
            if (Layout != null)
                return;

            Oqhh(cachedContent);
        }

        /// <summary>
        /// Performs insertion for literal character editing at the specified position.
        /// </summary>
        /// <param name="_pos">The position to insert the string at.</param>
        /// <param name="_txt">The string to insert.</param>
        /// <param name="_formatPrev">The formatting to retain for the inserted characters.</param>
        public void yqhP(int _pos, string _txt, Rqdm.Dqdd _formatPrev)
        {
            var _sourceLayout = Layout;
            int sourceLength = sFIY();

            // Text is changed first so the cloned layout gets the new string, masked if the owner
            // requires it.
            Text.Insert(_pos, _txt);

            var _destLayout = CloneLayout(_sourceLayout, UqoN());
            CopyLayoutProperties(_sourceLayout, _destLayout);

            // Inserting at 0 has no earlier character to take format from, so source position 0 is
            // read. The existing runs then move forward by the inserted length.
            if (_pos == 0)
            {
                // give the inserted text the provided formatting
                CopyFormatting(_sourceLayout, 0, _destLayout, 0, _txt.Length, _formatPrev);

                // move the existing formatting behind the inserted text
                CopyFormattingRuns(_sourceLayout, 0, sourceLength, _txt.Length, _destLayout, false);
            }
            else
            {
                // keep the formatting in front of the insertion point
                CopyFormattingRuns(_sourceLayout, 0, _pos, 0, _destLayout, false);

                // give the inserted text the provided formatting
                CopyFormatting(_sourceLayout, _pos - 1, _destLayout, _pos, _txt.Length, _formatPrev);

                // move the remaining formatting behind the inserted text
                CopyFormattingRuns(_sourceLayout, _pos, sourceLength, _txt.Length, _destLayout, false);
            }

            // Extends the formatting of the old end position past the new end, matching the
            // trailing-character handling in Nqhe. Unlike Nqhe, there is no rollback: if something
            // throws here, Text already holds the inserted string.
            CopyFormatting(_sourceLayout, sourceLength, _destLayout, Text.Length, 1048576, null);

            Layout = _destLayout;

            QqB5.gqBP.uqBJ(this, (float)nqhp().Width);
            nqhp().Fqot(nqhp().Uqow(this) + 1);
        }

        /// <summary>
        /// Calculates a baseline value to move the text, which helps with superscripting or subscripting.
        /// This is based on the strikethrough position of the font.
        /// </summary>
        /// <param name="textLayout">The text layout to check.</param>
        /// <param name="position">The position of the text.</param>
        /// <returns>The calculated baseline value. Returns half the font size if no font metrics can be found for the layout.</returns>
        private static float GetBaselineOffset(TextLayout textLayout, int position)
        {
            float fontSize = textLayout.GetFontSize(position);
            if (Kqh4(textLayout, position, out var metrics))
            {
                // The strikethrough position is in design units, so it is scaled by font size over
                // units per em. Example: 12 * 600 / 2048 gives about 3.5.
                return fontSize * metrics.StrikethroughPosition / metrics.DesignUnitsPerEm;
            }
            else
            {
                // Without metrics, half the font size is used as the offset.
                return fontSize * 0.5f;
            }
        }

        /// <summary>
        /// Gets the <see cref="FontMetrics"/> of the system font matching the layout at the given position.
        /// </summary>
        /// <param name="layout">The layout to check.</param>
        /// <param name="position">The position within the layout.</param>
        /// <param name="metrics">The metrics found - only corresponds if the method returns true.</param>
        /// <returns>True if the metrics were found, false if not</returns>
        public static bool Kqh4(object layout, int position, out FontMetrics metrics)
        {
            var textLayout = (TextLayout)layout;
            string familyName = textLayout.GetFontFamilyName(position);

            // Each family is disposed in finally, including when the method returns early with
            // metrics.
            foreach (var family in cqAG.NqA3.tqAn().kqLo(familyName))
            {
                try
                {
                    if (family is null)
                        continue;

                    var weight = NormalizeWeight(textLayout.GetFontWeight(position));
                    FontStretch stretch = textLayout.GetFontStretch(position);
                    FontStyle style = textLayout.GetFontStyle(position);
                    // GetFirstMatchingFont may return a close font rather than an exact one.
                    // Metrics are used only if style and stretch match exactly and the weights are
                    // within 50.
                    var font = family.GetFirstMatchingFont(weight, stretch, style);
                    try
                    {
                        if (WeightsMatch(font.Weight, weight))//weights within 50 of each other count as equal
                        {
                            if (font.Style == style && font.Stretch == stretch)
                            {
                                metrics = font.Metrics;
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        if (font != null) font.Dispose();
                    }
                }
                finally
                {
                    if (family != null) family.Dispose();
                }
            }

            metrics = default(FontMetrics);
            return false;
        }
        private static FontWeight NormalizeWeight(FontWeight weight)
        {
            return (FontWeight)eAhI.tAhV.RAhi((int)weight);
        }

        private static bool WeightsMatch(FontWeight a, FontWeight b)
        {
            // Example: a weight of 600 matches 650 but not 700.
            return Math.Abs((int)a - (int)b) <= 50;
        }

        /// <summary>
        /// Gets the metrics of the font selected in a text format object.
        /// </summary>
        /// <param name="format">The text format to check.</param>
        /// <param name="metrics">The metrics found - only corresponds if the method returns true.</param>
        /// <returns>True if found, false if the metrics could not be found.</returns>
        public static bool uqh2(object format, out FontMetrics metrics)
        {
            var textFormat = (TextFormat)format;
            var familyName = textFormat.FontFamilyName;

            foreach (var family in cqAG.NqA3.tqAn().kqLo(familyName))
            {
                try
                {
                    if (family is null)
                        continue;

                    var weight = NormalizeWeight(textFormat.FontWeight);
                    FontStretch stretch = textFormat.FontStretch;
                    FontStyle style = textFormat.FontStyle;
                    var font = family.GetFirstMatchingFont(weight, stretch, style);
                    try
                    {
                        if (WeightsMatch(font.Weight, weight) && font.Style == style && font.Stretch == stretch)
                        {
                            metrics = font.Metrics;

                            return true;
                        }
                    }
                    finally
                    {
                        if (font != null) font.Dispose();
                    }
                }
                finally
                {
                    if (family != null) family.Dispose();
                }
            }

            metrics = default(FontMetrics);
            return false;
        }
    }
}
