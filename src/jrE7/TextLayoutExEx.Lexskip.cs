/*
 * Keeps a block of editable rich text as a StringBuilder plus a DirectWrite TextLayout1 whose
 * per-range formatting matches it, and converts between that layout and an H5N.B5e rich-text
 * object. iIsx builds the layout from rich text through UIs9, CreateTextFormat and ApplyRun. KIs6
 * goes the other way, walking the layout's format runs with yIsH and EIsW, and caches the result
 * in _cachedRichText until an edit clears it. Deleting (oIsh) and inserting (RIsX) change the
 * text, make a fresh layout from the old one, and copy format runs across with CopyFormatRuns and
 * CopyFormat, shifting positions by the edited length. Formatting after the last character is kept
 * by giving the final range a length of 1048576.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SharpDX.DirectWrite;

namespace jrE7
{
    public class KrE5 : FrEt.TrED, IDisposable
    {
        private IrEC.UrEO _owner;
        private StringBuilder _text;
        /// <summary>
        /// Owned by this object: assigning a new layout through the property disposes the one it
        /// replaces.
        /// </summary>
        private TextLayout1 _layout;
        private zalrevo.TextIndent _listInfo;
        /// <summary>
        /// Last rich text built by KIs6 or passed to iIsx. Edits and lIsk set it to null so the
        /// next KIs6 rebuilds it from the layout; SIsv uses it to recreate a missing layout.
        /// </summary>
        private H5N.B5e _cachedRichText;
        private double _offset;
        /// <summary>
        /// Only refreshed by iIsx when the owner's line height option is Browser; otherwise the
        /// previous value stays.
        /// </summary>
        private srEa.RrEZ[] _lineMetrics;
        private xrnm.wrnp _size;
        private bool _suspended;

        public IrEC.UrEO UIs8()
        {
            return _owner;
        }

        private void SetOwner(IrEC.UrEO owner)
        {
            _owner = owner;
        }

        public StringBuilder Text
        {
            get
            {
                return _text;
            }
            private set
            {
                _text = value;
            }
        }

        string FrEt.TrED.Text
        {
            get
            {
                return Text.ToString();
            }
        }

        /// <summary>
        /// Returns the string the layout is built from: the real text, or one U+2022 bullet per
        /// character when the owner exists and its wIx9 returns true. Either way the length equals
        /// Text.Length, so positions in the layout and in Text line up.
        /// </summary>
        public string QIx7()
        {
            var owner = UIs8();
            if (owner == null || !owner.wIx9())
            {
                return Text.ToString();
            }
            return new string('\u2022', yFXb());
        }

        public int yFXb()
        {
            return Text.Length;
        }

        public TextLayout1 Layout
        {
            get
            {
                return _layout;
            }
            set
            {
                // The previous layout is disposed before the field is overwritten, so a caller
                // must not keep using the old instance after assigning a new one.
                if (_layout != null)
                {
                    _layout.Dispose();
                }
                _layout = value;
            }
        }

        public zalrevo.TextIndent ListInfo
        {
            get
            {
                return _listInfo;
            }
            set
            {
                _listInfo = value;
            }
        }

        public double XFXZ()
        {
            return _offset;
        }

        public void AIxg(double offset)
        {
            _offset = offset;
        }

        public Quaratia.Platform.RichTextServices.LineHeightOptions qFXP()
        {
            return UIs8().GIxQ();
        }

        public srEa.RrEZ[] eFX8()
        {
            return _lineMetrics;
        }

        public void PFX6(srEa.RrEZ[] lineMetrics)
        {
            _lineMetrics = lineMetrics;
        }

        public xrnm.wrnp XFXE()
        {
            return _size;
        }

        public void tFXj(xrnm.wrnp size)
        {
            _size = size;
        }

        public bool qIxq()
        {
            return _suspended;
        }

        private void SetSuspended(bool suspended)
        {
            _suspended = suspended;
        }

        /// <summary>
        /// Releases the layout and leaves the field null so later calls see no layout.
        /// </summary>
        public void Dispose()
        {
            if (Layout != null)
            {
                Layout.Dispose();
            }
            Layout = null;
        }

        /// <summary>
        /// Marks the object suspended and drops the cached rich text, so the next KIs6 builds a
        /// fresh copy.
        /// </summary>
        public void lIsk()
        {
            SetSuspended(true);
            _cachedRichText = null;
        }

        public void PIsA()
        {
            SetSuspended(false);
        }

        /// <summary>
        /// Builds rich text from the layout's format runs over range, which defaults to the whole
        /// text. A non-forced call returns the cache when present and caches its result; a forced
        /// call always rebuilds and neither reads nor replaces the cache. Consecutive runs sharing
        /// the same hyperlink object are grouped into one QFz.WFl unless convertHyperlinks is set,
        /// in which case they stay plain runs.
        /// </summary>
        public H5N.B5e KIs6(CiN.Kie? range = null, bool forceRebuild = false, HrEf.OrEd preferredFormat = null, bool convertHyperlinks = false)
        {
            if (_cachedRichText != null && !forceRebuild)
            {
                return _cachedRichText;
            }
            CiN.Kie range2 = range ?? (CiN.Kie)(0, yFXb());
            var substrings = FHt.jHD.c2ed(yIsH(Layout, yFXb(), range2, true));
            var textRuns = new List<zFC.InlineElement>();
            List<U5V.I5K> hyperlinkPortions = null;
            object hyperlink = null;
            U5V.I5K newRun = null;
            foreach (var (substring, format) in substrings)
            {
                // Zero-length entries come from yIsH's empty-range case and carry no text.
                // Skipping them leaves newRun null when the text is empty.
                if (substring.l29X == 0)
                {
                    continue;
                }
                // A group ends as soon as a run's hyperlink is a different object (reference
                // comparison). It also ends on a plain run, whose null hyperlink differs from the
                // open one.
                if (hyperlinkPortions != null && format.Hyperlink != hyperlink)
                {
                    textRuns.Add(new QFz.WFl(hyperlinkPortions, hyperlink, null));
                    hyperlinkPortions = null;
                    hyperlink = null;
                }
                int newRunLength = substring.l29X;
                newRun = new U5V.I5K(Text.ToString(substring.B29v, newRunLength), null);
                qrE3.irEG.eIAW(newRun, format);
                if (format.Hyperlink != null && !convertHyperlinks)
                {
                    if (hyperlinkPortions == null)
                    {
                        hyperlinkPortions = new List<U5V.I5K>();
                        hyperlink = format.Hyperlink;
                    }
                    hyperlinkPortions.Add(newRun);
                }
                else
                {
                    textRuns.Add(newRun);
                }
            }
            // No run was produced, for example on empty text: range2 is (0,0), yIsH returns one
            // zero-length entry, and it is skipped. An empty run styled from preferredFormat or
            // the format at position 0 keeps the character formatting for typing.
            if (newRun == null)
            {
                newRun = new U5V.I5K("", null);
                var thisFormat = preferredFormat ?? vIsT(0);
                if (convertHyperlinks && thisFormat.Hyperlink != null)
                {
                    thisFormat.Hyperlink = null;
                }
                if (thisFormat != null)
                {
                    qrE3.irEG.eIAW(newRun, thisFormat);
                }
                textRuns.Add(newRun);
            }
            // Flushes a hyperlink group still open when the last run was part of it.
            if (hyperlink != null)
            {
                textRuns.Add(new QFz.WFl(hyperlinkPortions, hyperlink, null));
                hyperlinkPortions = null;
                hyperlink = null;
            }
            var toReturn = new H5N.B5e(textRuns, null);
            // Line spacing and alignment are layout-wide, so they are read once rather than per
            // run. Only a Uniform spacing is carried over, converted from layout pixels to points.
            Layout.GetLineSpacing(out var method, out var lineSpacing, out var baseline);
            if (method == LineSpacingMethod.Uniform)
            {
                toReturn.LineSpacing = global::MathUtilities.MathExtensions.PixelsToPoints(lineSpacing);
            }
            toReturn.HorizontalAlignment = DirectXInterop.PlatformExtensions.ToAxStringAlignment(Layout.TextAlignment);
            if (!forceRebuild)
            {
                toReturn.pFkv();
                _cachedRichText = toReturn;
            }
            // Set after caching, so the cached object also receives the current ListInfo through
            // the same reference.
            toReturn.ListInfo = ListInfo;
            return toReturn;
        }

        /// <summary>
        /// Applies one run's full character format to the layout starting at currentPosition, then
        /// advances currentPosition by the run's length. For the final run the range length is
        /// widened to 1048576 so the position after the last character, where new text is typed,
        /// inherits this format too.
        /// </summary>
        private static void ApplyRun(TextLayout1 layout, QFF.yF1 run, object hyperlink, ref int currentPosition, bool finalSet)
        {
            var range = new TextRange(currentPosition, run.Length);
            if (finalSet)
            {
                range.Length = 1048576;
            }
            var collection = urTp.SrTM.JIIc().GetFontCollection(run.Family, run.Weight, run.Stretch, run.Style);
            layout.SetFontCollection(collection, range);
            layout.SetFontFamilyName(run.Family, range);
            // Run sizes and character spacing are in points; the layout works in pixels, so both
            // are converted.
            float size = (float)global::MathUtilities.MathExtensions.PointsToPixels(run.Size);
            layout.SetFontSize(size, range);
            layout.SetFontWeight((FontWeight)run.Weight, range);
            layout.SetFontStyle(DirectXInterop.PlatformExtensions.ToFontStyle(run.Style), range);
            layout.SetFontStretch((FontStretch)run.Stretch, range);
            layout.SetUnderline(DirectXInterop.PlatformExtensions.ToRawBool(run.Underline), range);
            layout.SetCharacterSpacing(0f, (float)global::MathUtilities.MathExtensions.PointsToPixels(run.CharacterSpacing), 0f, range);
            layout.SetStrikethrough(DirectXInterop.PlatformExtensions.ToRawBool(run.Strikethrough), range);
            using (var effect = new RrEc.GlyphRunE())
            {
                // The vertical shift is rqRe of the run's baseline times the font's baseline shift
                // at the range start; EIsW later reads its sign back as superscript or subscript.
                effect.Shift = l50.i5Q.rqRe(run.TextBaseline) * GetBaselineShift(layout, range.StartPosition);
                effect.Color = run.Color;
                effect.Hyperlink = hyperlink;
                layout.SetDrawingEffect(effect, range);
            }
            currentPosition += run.Length;
        }

        /// <summary>
        /// Replaces the text and layout from rich text. The layout is sized from the owner's Size,
        /// and the stored size is maxSize when one is given, otherwise the laid-out width and
        /// height plus any extra Browser-mode height. The given format becomes the cached rich
        /// text, so an immediate KIs6 returns it unchanged.
        /// </summary>
        public void iIsx(H5N.B5e format, xrnm.wrnp maxSize = default)
        {
            Text = format.RqEs();
            var str = QIx7().ToString();
            Layout = UIs9(format, str, UIs8().Size);
            ListInfo = format.ListInfo;
            float extraHeight = 0f;
            if (qFXP() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
            {
                // The zero test on the format's line spacing is passed to GI5i together with the
                // layout; the extra height it returns is added to the measured height below.
                extraHeight = orEo.RrE8.GI5i(Layout, global::MathUtilities.MathExtensions.IsZero(format.LineSpacing, 1e-05), out var lineMetrics);
                PFX6(lineMetrics);
            }
            if (maxSize != default(xrnm.wrnp))
            {
                tFXj(maxSize);
            }
            else
            {
                var metrics = Layout.Metrics;
                tFXj((xrnm.wrnp)((double)metrics.Width, (double)(metrics.Height + extraHeight)));
            }
            _cachedRichText = format;
        }

        /// <summary>
        /// Creates a TextLayout1 for textString using the paragraph settings and the first run's
        /// font as defaults, then applies each inline run in order. Hyperlink groups pass their
        /// WqEo value to every part. The base TextLayout and the TextFormat are disposed once the
        /// TextLayout1 interface has been obtained.
        /// </summary>
        public static TextLayout1 UIs9(object data, object textString, xrnm.wrnp layerSize)
        {
            var firstRun = ((YFc.ITextBlock)data).SFk9();
            int currentPosition = 0;
            layerSize = layerSize.EcIn(xrnm.wrnp.ncIT);
            TextLayout1 factoryLayout1;
            using (TextFormat textFormat = CreateTextFormat((YFc.ITextBlock)data, firstRun))
            {
                using (TextLayout factoryLayout = new TextLayout(urTp.SrTM.JIIc().Factory, (string)textString, textFormat, (float)layerSize.Width, (float)layerSize.Height))
                {
                    factoryLayout1 = factoryLayout.QueryInterface<TextLayout1>();
                }
            }
            foreach (var inline in ((yF7.kF5)data).Inlines)
            {
                if (inline is QFF.yF1 run)
                {
                    // A run is final when it ends exactly at the text length. For example, runs of
                    // 3 and 4 characters over a 7-character string make only the second run final.
                    bool isFinalRun = currentPosition + run.Length == ((string)textString).Length;
                    ApplyRun(factoryLayout1, run, null, ref currentPosition, isFinalRun);
                }
                if (inline is QFz.WFl document)
                {
                    foreach (QFF.yF1 part in inline.OFkl())
                    {
                        bool isFinalRun = currentPosition + part.Length == ((string)textString).Length;
                        ApplyRun(factoryLayout1, part, document.WqEo(), ref currentPosition, isFinalRun);
                    }
                }
            }
            return factoryLayout1;
        }

        /// <summary>
        /// Builds a TextFormat from a format object, using its FontSize as given, with no point
        /// conversion. The height factor fontSize / multiplier is ignored when the multiplier is
        /// near zero, because ApplyLineSpacing then returns before using it.
        /// </summary>
        public static TextFormat rIsm(object p)
        {
            var format = (HrEf.OrEd)p;
            double fontSize = format.FontSize;
            double multiplier = format.LineSpacing;
            var toReturn = new TextFormat(urTp.SrTM.JIIc().Factory, format.GIAa(), format.FontWeight, format.FontStyle, format.FontStretch, (float)fontSize);
            ApplyLineSpacing(multiplier, toReturn, fontSize / multiplier);
            toReturn.SetTextAlignment(format.HorizontalAlignment);
            DirectXInterop.PlatformExtensions.Ignore(toReturn);
            return toReturn;
        }

        /// <summary>
        /// Near-zero spacing restores DirectWrite's default spacing. Otherwise spacing becomes
        /// Uniform with baseline 0.5 × (1 + heightFactor) × lineSpacing, where heightFactor is
        /// first scaled by the font's (ascent − descent) / design units per em when xIsC finds
        /// metrics. Without metrics, lineSpacing 20 and heightFactor 0.6 give a baseline of 0.5 ×
        /// 1.6 × 20 = 16.
        /// </summary>
        private static void ApplyLineSpacing(double lineSpacing, TextFormat coreFormat, double heightFactor)
        {
            if (global::MathUtilities.MathExtensions.IsClose(lineSpacing, 0.0, 1e-05))
            {
                coreFormat.SetLineSpacing(LineSpacingMethod.Default, 0f, 0f);
                return;
            }
            if (xIsC(coreFormat, out var fontMetrics))
            {
                heightFactor *= ((double)fontMetrics.Ascent - fontMetrics.Descent) / fontMetrics.DesignUnitsPerEm;
            }
            var fullLineHeight = .5f * (1f + (float)heightFactor);
            coreFormat.SetLineSpacing(LineSpacingMethod.Uniform, (float)lineSpacing, (float)(fullLineHeight * lineSpacing));
        }

        private static TextFormat CreateTextFormat(YFc.ITextBlock data, QFF.yF1 firstRun)
        {
            // The default font comes from the first run, with its size converted from points to
            // pixels; ApplyRun later overrides it per range.
            var computedTextFormat = new TextFormat(urTp.SrTM.JIIc().Factory, firstRun.Family, (FontWeight)firstRun.Weight, DirectXInterop.PlatformExtensions.ToFontStyle(firstRun.Style), (FontStretch)firstRun.Stretch, (float)global::MathUtilities.MathExtensions.PointsToPixels(firstRun.Size));
            if (!global::MathUtilities.MathExtensions.IsClose(data.LineSpacing, 0.0, 1e-05))
            {
                // The spacing is converted to pixels for the layout. The height factor is the
                // first run's size divided by the line spacing, both in points, so the ratio has
                // no unit.
                ApplyLineSpacing(global::MathUtilities.MathExtensions.PointsToPixels(data.LineSpacing), computedTextFormat, firstRun.Size / data.LineSpacing);
            }
            computedTextFormat.SetTextAlignment(DirectXInterop.PlatformExtensions.ToTextAlignment(data.HorizontalAlignment));
            computedTextFormat.SetWordWrapping(DirectXInterop.PlatformExtensions.ToWordWrapping(data.Wrapping));
            if (data.Trimming != default)
            {
                // An ellipsis sign is created only when the trimming mode uses one; otherwise null
                // is passed, and the using block accepts null.
                EllipsisTrimming trimming = DirectXInterop.PlatformExtensions.UsesEllipsis(data.Trimming) ? new EllipsisTrimming(urTp.SrTM.JIIc().Factory, computedTextFormat) : null;
                using (trimming)
                {
                    computedTextFormat.SetTrimming(DirectXInterop.PlatformExtensions.ToTrimming(data.Trimming), trimming);
                }
            }
            DirectXInterop.PlatformExtensions.Ignore(computedTextFormat);
            return computedTextFormat;
        }

        /// <summary>
        /// Uses the old layout as the TextFormat of the new one, since a DirectWrite layout is also
        /// a text format, and keeps its maximum width and height. Only the TextLayout1 interface is
        /// returned; the base wrapper is disposed.
        /// </summary>
        private static TextLayout1 CreateLayoutFrom(TextLayout1 coreTextFormat, string textString)
        {
            using (var toReturn = new TextLayout(urTp.SrTM.JIIc().Factory, textString, coreTextFormat, coreTextFormat.MaxWidth, coreTextFormat.MaxHeight))
            {
                return toReturn.QueryInterface<TextLayout1>();
            }
        }

        /// <summary>
        /// Deletes characterRange from the text and rebuilds the layout so that formatting before
        /// the gap stays in place and formatting after it moves left by the deleted length.
        /// Deleting (1,2) from "Hello" copies old [0,1) to 0, old [3,5) to 1, and the formatting
        /// after the end from old 5 to new 3.
        /// </summary>
        public void oIsh(CiN.Kie characterRange)
        {
            // An empty range changes nothing and keeps the cache.
            if (characterRange.l29X == 0)
            {
                return;
            }
            _cachedRichText = null;
            var coreFormat = Layout;
            int textLength = Text.Length;
            try
            {
                Text.Remove(characterRange.B29v, characterRange.l29X);
                var newLayout = CreateLayoutFrom(coreFormat, QIx7());
                CopyParagraphFormat(coreFormat, newLayout);
                if (characterRange.B29v == 0)
                {
                    // With nothing kept before the gap, only the remainder is copied, shifted left
                    // by the deleted length.
                    CopyFormatRuns(coreFormat, characterRange.l29X, textLength, characterRange.l29X, newLayout, true);
                }
                else
                {
                    CopyFormatRuns(coreFormat, 0, characterRange.B29v, 0, newLayout, true);
                    CopyFormatRuns(coreFormat, characterRange.B29v + characterRange.l29X, textLength, characterRange.l29X, newLayout, true);
                }
                // Carries the format after the old end (position textLength) to the new end,
                // covering through 1048576, so typing at the end keeps its style.
                CopyFormat(coreFormat, textLength, newLayout, yFXb(), 1048576);
                Layout = newLayout;
                // Once the new layout is in place, the owner is updated with lI53 (given the
                // owner's width) and RIxd (given vIx4(this) + 1).
                orEo.RrE8.lI53(this, (float)UIs8().Width);
                UIs8().RIxd(UIs8().vIx4(this) + 1);
            }
            catch (Exception)
            {
                // If the failure came after the new layout was installed, the old layout reference
                // is put back before the exception is rethrown. The text removal is not undone.
                if (!ReferenceEquals(Layout, coreFormat))
                {
                    Layout = coreFormat;
                }
                throw;
            }
        }

        /// <summary>
        /// Copies every character property found at substringStart in one layout onto a range
        /// starting at textStart in another. The range length is capped so the range never ends
        /// past 1048576. A missing drawing effect is replaced with an empty GlyphRunE. When
        /// preferredFormat is given, it supplies the character format instead of the source
        /// position.
        /// </summary>
        private static void CopyFormat(TextLayout1 coreFromFormat, int substringStart, TextLayout1 coreToFormat, int textStart, int substringLength, HrEf.OrEd preferredFormat = null)
        {
            var range = new TextRange(textStart, Math.Min(substringLength, 1048576 - textStart));
            using (var coreFromFormatFontCollection = coreFromFormat.GetFontCollection(substringStart))
            {
                coreToFormat.SetFontCollection(coreFromFormatFontCollection, range);
            }
            using (var drawingEffect = coreFromFormat.GetDrawingEffect(substringStart))
            {
                if (drawingEffect != null)
                {
                    coreToFormat.SetDrawingEffect(drawingEffect, range);
                }
                else
                {
                    using (var drawingEffect2 = new RrEc.GlyphRunE())
                    {
                        coreToFormat.SetDrawingEffect(drawingEffect2, range);
                    }
                }
            }
            if (preferredFormat != null)
            {
                ApplyFullFormat(coreToFormat, preferredFormat, range);
            }
            else
            {
                coreToFormat.SetFontCollection(coreFromFormat.GetFontCollection(substringStart), range);
                coreToFormat.SetFontFamilyName(coreFromFormat.GetFontFamilyName(substringStart), range);
                coreToFormat.SetLocaleName(coreFromFormat.GetLocaleName(substringStart), range);
                coreToFormat.SetFontWeight(coreFromFormat.GetFontWeight(substringStart), range);
                coreToFormat.SetFontStyle(coreFromFormat.GetFontStyle(substringStart), range);
                coreToFormat.SetFontStretch(coreFromFormat.GetFontStretch(substringStart), range);
                coreToFormat.SetFontSize(coreFromFormat.GetFontSize(substringStart), range);
                coreToFormat.SetUnderline(coreFromFormat.HasUnderline(substringStart), range);
                coreFromFormat.GetCharacterSpacing(substringStart, out var leadingSpacing, out var trailingSpacing, out var minimumAdvanceWidth, out var spacingRange);
                // Only the trailing spacing is copied; leading spacing and minimum advance are set
                // to 0, matching how ApplyRun and ApplyFormat write spacing.
                coreToFormat.SetCharacterSpacing(0f, trailingSpacing, 0f, range);
                coreToFormat.SetStrikethrough(coreFromFormat.HasStrikethrough(substringStart), range);
                // Line spacing and alignment are layout-wide, so these lines reset them on the
                // whole target layout each time a range is copied.
                coreFromFormat.GetLineSpacing(out var lineSpacingMethod, out var lineSpacing, out var baseline);
                coreToFormat.SetLineSpacing(lineSpacingMethod, lineSpacing, baseline);
                coreToFormat.SetTextAlignment(coreFromFormat.TextAlignment);
            }
            using (var inlineObject = coreFromFormat.GetInlineObject(substringStart))
            {
                coreToFormat.SetInlineObject(inlineObject, range);
            }
            using (var typography = coreFromFormat.GetTypography(substringStart))
            {
                coreToFormat.SetTypography(typography, range);
            }
        }

        /// <summary>
        /// Restyles range with only the properties the masked format enables. A range ending at the
        /// text end is lengthened by one so the position after the last character is restyled too:
        /// on 5 characters, (2,3) becomes (2,4). The list info is updated only if the run has one,
        /// and the cache is cleared.
        /// </summary>
        public void IIsK(DrEi.MaskedFormat run, TextRange range)
        {
            if (range.StartPosition + range.Length == yFXb())
            {
                range.Length++;
            }
            ApplyFormat(Layout, run, range);
            var listInfo = run.ListInfo;
            if (listInfo.HasValue)
            {
                ListInfo = listInfo.Value;
            }
            _cachedRichText = null;
        }

        public void zIsf(HrEf.OrEd format, int position)
        {
            EIsW(format, Layout, position);
        }

        /// <summary>
        /// Returns a new format object filled from the layout at position.
        /// </summary>
        public HrEf.OrEd vIsT(int position)
        {
            var toReturn = new HrEf.OrEd();
            zIsf(toReturn, position);
            return toReturn;
        }

        /// <summary>
        /// Each property is written only when its mask bit, tested by the irEG helpers on xI6h(),
        /// is set. FontSize is taken as given with no point conversion, and is remembered so the
        /// line-spacing step can use it.
        /// </summary>
        private static void ApplyFormat(TextLayout1 coreFormat, DrEi.MaskedFormat run, TextRange range)
        {
            if (qrE3.irEG.gIAJ(run.xI6h()))
            {
                var newFamily = run.Format.GIAa();
                coreFormat.SetFontCollection(urTp.SrTM.JIIc().GetFontCollection(newFamily), range);
                coreFormat.SetFontFamilyName(newFamily, range);
            }
            if (qrE3.irEG.FontWeight(run.xI6h()))
            {
                coreFormat.SetFontWeight(run.Format.FontWeight, range);
            }
            if (qrE3.irEG.FontStyle(run.xI6h()))
            {
                coreFormat.SetFontStyle(run.Format.FontStyle, range);
            }
            if (qrE3.irEG.FontStretch(run.xI6h()))
            {
                coreFormat.SetFontStretch(run.Format.FontStretch, range);
            }
            float newFontSize = float.NaN;
            if (qrE3.irEG.FontSize(run.xI6h()))
            {
                newFontSize = (float)run.Format.FontSize;
                coreFormat.SetFontSize(newFontSize, range);
            }
            if (qrE3.irEG.vIA4(run.xI6h()))
            {
                coreFormat.SetUnderline(run.Format.XI6r(), range);
            }
            if (qrE3.irEG.YIAd(run.xI6h()))
            {
                coreFormat.SetStrikethrough(run.Format.kI6G(), range);
            }
            if (qrE3.irEG.CharacterSpacing(run.xI6h()))
            {
                coreFormat.SetCharacterSpacing(0f, (float)run.Format.CharacterSpacing, 0f, range);
            }
            if (qrE3.irEG.Color(run.xI6h()) || qrE3.irEG.Hyperlink(run.xI6h()) || qrE3.irEG.TextBaseline(run.xI6h()))
            {
                // Color, hyperlink and shift share one drawing effect. The new effect starts from
                // the effect found at the range start, and only the masked fields are replaced;
                // the result is applied across the whole range.
                using (var previousEffect = (RrEc.GlyphRunE)coreFormat.GetDrawingEffect(range.StartPosition))
                {
                    using (var newEffect = new RrEc.GlyphRunE())
                    {
                        if (previousEffect != null)
                        {
                            newEffect.Color = previousEffect.Color;
                            newEffect.Hyperlink = previousEffect.Hyperlink;
                            newEffect.Shift = previousEffect.Shift;
                        }
                        if (qrE3.irEG.Color(run.xI6h()))
                        {
                            newEffect.Color = run.Format.Color;
                        }
                        if (qrE3.irEG.Hyperlink(run.xI6h()))
                        {
                            newEffect.Hyperlink = run.Format.Hyperlink;
                        }
                        if (qrE3.irEG.TextBaseline(run.xI6h()))
                        {
                            newEffect.Shift = l50.i5Q.rqRe(run.Format.TextBaseline) * GetBaselineShift(coreFormat, range.StartPosition);
                        }
                        coreFormat.SetDrawingEffect(newEffect, range);
                    }
                }
            }
            if (qrE3.irEG.LineSpacing(run.xI6h()))
            {
                var lineSpacing = run.Format.LineSpacing;
                // The height factor is the new size divided by the spacing when both are known.
                // For example, size 16 with spacing 20 gives 0.8; otherwise it is 1.0.
                double internalLeading = (!global::MathUtilities.MathExtensions.IsZero(lineSpacing, 1e-05) && !float.IsNaN(newFontSize)) ? newFontSize / lineSpacing : 1.0;
                ApplyLineSpacing(lineSpacing, coreFormat, internalLeading);
            }
            if (qrE3.irEG.HorizontalAlignment(run.xI6h()))
            {
                coreFormat.SetTextAlignment(run.Format.HorizontalAlignment);
            }
        }

        /// <summary>
        /// Applies a complete format by pairing it with the DxTextProps.All mask, so every property
        /// branch in ApplyFormat runs.
        /// </summary>
        private static void ApplyFullFormat(TextLayout1 coreTo, HrEf.OrEd from, TextRange range)
        {
            ApplyFormat(coreTo, (DrEi.MaskedFormat)(from, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.All), range);
        }

        /// <summary>
        /// Reads the character format at position, plus the layout-wide line spacing and alignment,
        /// into format. The baseline is derived from the effect's shift: near zero means Normal,
        /// negative means Superscript, positive means Subscript. A null effect leaves Normal and a
        /// null hyperlink.
        /// </summary>
        public static void EIsW(object format, object coreFormat, int position)
        {
            var target = (HrEf.OrEd)format;
            var layout = (TextLayout1)coreFormat;
            target.cIAH(layout.GetFontFamilyName(position));
            target.FontWeight = layout.GetFontWeight(position);
            target.FontStyle = layout.GetFontStyle(position);
            target.FontStretch = layout.GetFontStretch(position);
            target.FontSize = layout.GetFontSize(position);
            target.CI6j(layout.HasUnderline(position));
            target.nI6O(layout.HasStrikethrough(position));
            layout.GetCharacterSpacing(position, out var leadingSpacing, out var trailingSpacing, out var minimumAdvanceWidth, out var textRange);
            target.CharacterSpacing = trailingSpacing;
            layout.GetLineSpacing(out var method, out var lineSpacing, out var baseline);
            target.LineSpacing = lineSpacing;
            using (var effect = (RrEc.GlyphRunE)layout.GetDrawingEffect(position))
            {
                target.Color = trEF.GlyphRunEffectExtensions.GetEffectColor(effect);
                target.Hyperlink = effect?.Hyperlink;
                var textBaseline = Quaratia.Platform.Baseline.Normal;
                if (effect != null && !global::MathUtilities.MathExtensions.IsZero(effect.Shift, 1e-05f))
                {
                    textBaseline = (effect.Shift < 0f) ? Quaratia.Platform.Baseline.Superscript : Quaratia.Platform.Baseline.Subscript;
                }
                target.TextBaseline = textBaseline;
            }
            target.HorizontalAlignment = layout.TextAlignment;
        }

        /// <summary>
        /// Copies formatting from [low, target) of coreFormat into newLayout one run at a time,
        /// each piece clipped at target and moved by offset: right normally, left when
        /// subtractOffset is set. For low 3, target 5, offset 2 with subtraction, a single
        /// 2-character run lands at 1.
        /// </summary>
        private static void CopyFormatRuns(TextLayout1 coreFormat, int low, int target, int offset, TextLayout1 newLayout, bool subtractOffset = false)
        {
            int intermediatePosition = low;
            while (intermediatePosition < target)
            {
                int windowSize = GetRunLength(coreFormat, intermediatePosition);
                windowSize = Math.Min(windowSize, target - intermediatePosition);
                int targetPosition = subtractOffset ? intermediatePosition - offset : intermediatePosition + offset;
                CopyFormat(coreFormat, intermediatePosition, newLayout, targetPosition, windowSize);
                intermediatePosition += windowSize;
            }
        }

        public IEnumerable<ValueTuple<CiN.Kie, HrEf.OrEd>> tIsM(CiN.Kie? range = null)
        {
            return yIsH(Layout, yFXb(), range, true);
        }

        public IEnumerable<CiN.Kie> RIsa(CiN.Kie? range = null)
        {
            return hIsV(Layout, yFXb(), range);
        }

        /// <summary>
        /// Splits [start, start+length) of the layout into runs clipped to textLength and pairs
        /// each with a format read at its start when toFormat is set, or null otherwise. The
        /// default range (0,1048576) covers the whole text. A zero-length range gives one entry at
        /// its position with length 0. A non-empty range on empty text gives an empty list.
        /// </summary>
        public static IEnumerable<ValueTuple<CiN.Kie, HrEf.OrEd>> yIsH(object coreLayout, int textLength, CiN.Kie? range = null, bool toFormat = true)
        {
            var toReturn = new List<ValueTuple<CiN.Kie, HrEf.OrEd>>();
            CiN.Kie rangeV = range ?? (CiN.Kie)(0, 1048576);
            rangeV.f29V(out var position, out var length);
            var startPosition = position;
            var length1 = length;
            if (length1 == 0)
            {
                var format = new HrEf.OrEd();
                EIsW(format, coreLayout, startPosition);
                toReturn.Add(new ValueTuple<CiN.Kie, HrEf.OrEd>((CiN.Kie)(startPosition, 0), format));
                return toReturn;
            }
            var position1 = startPosition;
            var endPosition = Math.Min(textLength, startPosition + length1);
            while (position1 < endPosition)
            {
                // Run boundaries come from GetRunLength, which measures the span GetFontWeight
                // reports for the position.
                var substringLength = GetRunLength((TextLayout)coreLayout, position1);
                substringLength = Math.Min(substringLength, endPosition - position1);
                HrEf.OrEd format = null;
                if (toFormat)
                {
                    format = new HrEf.OrEd();
                    EIsW(format, coreLayout, position1);
                }
                toReturn.Add(new ValueTuple<CiN.Kie, HrEf.OrEd>((CiN.Kie)(position1, substringLength), format));
                position1 += substringLength;
            }
            return toReturn;
        }

        /// <summary>
        /// Same run boundaries as yIsH, but without reading formats, keeping only the ranges.
        /// </summary>
        public static IEnumerable<CiN.Kie> hIsV(object coreLayout, int textLength, CiN.Kie? range = null)
        {
            var items = yIsH(coreLayout, textLength, range, false);
            return FHt.jHD.c2ed<CiN.Kie>(FHt.jHD.Select<ValueTuple<CiN.Kie, HrEf.OrEd>, CiN.Kie>(items, x => x.Item1));
        }

        /// <summary>
        /// Returns how much of the run containing position lies at or after it. For a run starting
        /// at 4 with length 6, position 7 gives 6 − 3 = 3.
        /// </summary>
        private static int GetRunLength(TextLayout coreLayout, int position)
        {
            coreLayout.GetFontWeight(position, out var textRange);
            return textRange.Length - (position - textRange.StartPosition);
        }

        private static void CopyParagraphFormat(TextFormat oldFormat, TextFormat newFormat)
        {
            newFormat.SetTextAlignment(oldFormat.TextAlignment);
            newFormat.SetParagraphAlignment(oldFormat.ParagraphAlignment);
            newFormat.SetWordWrapping(oldFormat.WordWrapping);
            newFormat.SetReadingDirection(oldFormat.ReadingDirection);
            newFormat.SetFlowDirection(oldFormat.FlowDirection);
            newFormat.SetIncrementalTabStop(oldFormat.IncrementalTabStop);
            // GetTrimming hands back an inline object reference, which is disposed after it has
            // been passed to the new format.
            oldFormat.GetTrimming(out Trimming trimming, out InlineObject inlineObject);
            newFormat.SetTrimming(trimming, inlineObject);
            if (inlineObject != null)
            {
                inlineObject.Dispose();
            }
            oldFormat.GetLineSpacing(out var method, out var lineSpacing, out var baseline);
            newFormat.SetLineSpacing(method, lineSpacing, baseline);
        }

        /// <summary>
        /// Rebuilds the layout from the cached rich text only when no layout exists; an existing
        /// layout is kept.
        /// </summary>
        public void SIsv()
        {
            if (Layout != null)
            {
                return;
            }
            iIsx(_cachedRichText);
        }

        /// <summary>
        /// Inserts span at position and rebuilds the layout. Formatting before the insertion stays,
        /// formatting after it moves right by span.Length, and the span takes format when given,
        /// otherwise the format of the character before it (or of position 0 when inserting at the
        /// start). Inserting "XY" at 1 in "abc" copies old [0,1) to 0, styles 1–2 from old 0, moves
        /// old [1,3) to 3, and carries the format after the end from old 3 to new 5.
        /// </summary>
        public void RIsX(int position, string span, HrEf.OrEd format)
        {
            var coreOldLayout = Layout;
            int oldLength = yFXb();
            Text.Insert(position, span);
            var coreNewLayout = CreateLayoutFrom(coreOldLayout, QIx7());
            CopyParagraphFormat(coreOldLayout, coreNewLayout);
            if (position == 0)
            {
                CopyFormat(coreOldLayout, 0, coreNewLayout, 0, span.Length, format);
                CopyFormatRuns(coreOldLayout, 0, oldLength, span.Length, coreNewLayout);
            }
            else
            {
                CopyFormatRuns(coreOldLayout, 0, position, 0, coreNewLayout);
                CopyFormat(coreOldLayout, position - 1, coreNewLayout, position, span.Length, format);
                CopyFormatRuns(coreOldLayout, position, oldLength, span.Length, coreNewLayout);
            }
            CopyFormat(coreOldLayout, oldLength, coreNewLayout, Text.Length, 1048576);
            Layout = coreNewLayout;
            orEo.RrE8.lI53(this, (float)UIs8().Width);
            UIs8().RIxd(UIs8().vIx4(this) + 1);
        }

        /// <summary>
        /// Returns the font size scaled by the font's strikethrough position over its design units
        /// per em. For example, size 20 with position 600 of 2048 gives about 5.86. Half the font
        /// size is used when no font metrics are found.
        /// </summary>
        private static float GetBaselineShift(TextLayout coreFormat, int position)
        {
            float fontSize = coreFormat.GetFontSize(position);
            if (IIsb(coreFormat, position, out var fontMetrics))
            {
                return fontSize * fontMetrics.StrikethroughPosition / fontMetrics.DesignUnitsPerEm;
            }
            return fontSize * .5f;
        }

        /// <summary>
        /// Looks up metrics for the font used at position. It tries each family returned for the
        /// font name and accepts that family's first matching font only if its weight is within 50
        /// of the normalized weight and its style and stretch match exactly. It returns false with
        /// default metrics when no family qualifies.
        /// </summary>
        public static bool IIsb(object coreFormat, int position, out FontMetrics metrics)
        {
            var layout = (TextLayout)coreFormat;
            var fontName = layout.GetFontFamilyName(position);
            foreach (var f in urTp.SrTM.JIIc().GetFontFamilies(fontName))
            {
                using (f)
                {
                    if (f == null)
                    {
                        continue;
                    }
                    var weight = NormalizeWeight(layout.GetFontWeight(position));
                    var stretch = layout.GetFontStretch(position);
                    var style = layout.GetFontStyle(position);
                    var matchingFont = f.GetFirstMatchingFont(weight, stretch, style);
                    if (WeightsMatch(matchingFont.Weight, weight) && matchingFont.Style == style && matchingFont.Stretch == stretch)
                    {
                        metrics = matchingFont.Metrics;
                        return true;
                    }
                }
            }
            metrics = default(FontMetrics);
            return false;
        }

        private static FontWeight NormalizeWeight(FontWeight weight)
        {
            return (FontWeight)NrKX.CrKf.znPi((int)weight);
        }

        /// <summary>
        /// Weights 400 and 450 match, and 400 and 500 do not.
        /// </summary>
        private static bool WeightsMatch(FontWeight first, FontWeight second)
        {
            return Math.Abs((int)first - (int)second) <= 50;
        }

        /// <summary>
        /// Same lookup as IIsb, but uses the format-wide family, weight, stretch and style of a
        /// TextFormat instead of a layout position.
        /// </summary>
        public static bool xIsC(object format, out FontMetrics metrics)
        {
            var textFormat = (TextFormat)format;
            var fontName = textFormat.FontFamilyName;
            foreach (var f in urTp.SrTM.JIIc().GetFontFamilies(fontName))
            {
                using (f)
                {
                    if (f == null)
                    {
                        continue;
                    }
                    var weight = NormalizeWeight(textFormat.FontWeight);
                    var stretch = textFormat.FontStretch;
                    var style = textFormat.FontStyle;
                    var matchingFont = f.GetFirstMatchingFont(weight, stretch, style);
                    if (WeightsMatch(matchingFont.Weight, weight) && matchingFont.Style == style && matchingFont.Stretch == stretch)
                    {
                        metrics = matchingFont.Metrics;
                        return true;
                    }
                }
            }
            metrics = default(FontMetrics);
            return false;
        }
    }
}
