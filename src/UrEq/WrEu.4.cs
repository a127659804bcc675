/*
 * Moves the caret and selection of a multi-paragraph text editor in response to a selection
 * command, and works out the on-screen caret rectangle from DirectWrite text layouts. xIyL is the
 * entry point: it drops cached state, dispatches on the mode to set FIAc and mIAI, then rereads
 * the caret through gI4s and, unless extending, collapses hIAY, NIAn and lIAg onto it. Up/Down go
 * through jIyh, which keeps a remembered horizontal x in aIAE across consecutive vertical moves;
 * word moves go through wIyo and aIyT, which group characters by the classes YIyf returns.
 * Home/End go through VIyP, and QIyW maps a paragraph offset to its line. MIyH caches the caret
 * rectangle in gIkl until xIyL resets it to the Pc7C sentinel.
 */
using Quaratia.Platform.Win32.Direct2d.Text;
using SharpDX.DirectWrite;
using SharpDX.Mathematics.Interop;
using System;

namespace UrEq
{
    public partial class WrEu : drTq.YrTu, DrT7.xrT5, Joz.Dol, RJr.VJy, IDisposable
    {
        /// <summary>
        /// start and end are read only by AbsoluteLeading and Range, which call .Value on them, so
        /// those modes need non-null arguments or Nullable throws InvalidOperationException.
        /// </summary>
        private void xIyL(WrEu.SetSelectionMode mode, bool extend, LrEU.TextPosition? start = default(LrEU.TextPosition?), LrEU.TextPosition? end = default(LrEU.TextPosition?), bool updateStyle = true, bool reset = false, bool persist = false)
        {
            hIJu((DrEi.MaskedFormat)new ValueTuple<HrEf.OrEd, DxTextProps>(null, DxTextProps.None));
            NIJE(null);
            // Resetting gIkl to the Pc7C sentinel makes the next MIyH call recompute the caret
            // rectangle instead of returning the old one.
            gIkl = DrxM.prxs.Pc7C;
            if (!extend)
            {
                aIAq = persist;
            }
            // reset runs before caret and anchor are captured below, so the change test at the end
            // compares against the state after it.
            if (reset)
            {
                eI5C();
                iIyu();
            }
            // Every mode other than Up and Down forgets the remembered x in aIAE, so the next
            // vertical move measures it afresh; a run of Up/Down presses keeps one column.
            switch (mode)
            {
                case SetSelectionMode.Up:
                case SetSelectionMode.Down:
                    break;
                default:
                    aIAE = null;
                    break;
            }
            // caret, previousCaret and anchor are snapshots used at the end to decide whether
            // anything moved and in which direction.
            var caret = gI4s();
            var previousCaret = caret;

            var anchor = NI4A();
            switch (mode)
            {
                // Without extend and with a non-empty range, FIAc collapses to vIyA(caret, anchor)
                // and does not step further; when caret equals anchor, or when extending from the
                // current FIAc, it also steps one back with RIym unless it is already at zero.
                case SetSelectionMode.Left:
                    {
                        bool collapsed;
                        if (!extend)
                        {
                            collapsed = caret == anchor;
                        }
                        else
                        {
                            collapsed = true;
                        }
                        if (!extend)
                        {
                            FIAc = vIyA(caret, anchor);
                        }
                        mIAI = 0;

                        if (collapsed && !FIAc.IsZero)
                        {
                            FIAc = RIym(FIAc, -1);
                            aIyX();
                        }
                    }
                    break;
                // Mirror of Left: collapses to aIy6(caret, anchor) on a range, otherwise steps one
                // forward unless NIyU reports FIAc cannot advance.
                case SetSelectionMode.Right:
                    {
                        bool collapsed;
                        if (!extend)
                        {
                            collapsed = caret == anchor;
                        }
                        else
                        {
                            collapsed = true;
                        }
                        if (!extend)
                        {
                            FIAc = aIy6(caret, anchor);
                        }
                        mIAI = 0;

                        if (collapsed && !NIyU(FIAc))
                        {
                            FIAc = RIym(FIAc, 1);
                        }
                    }
                    break;
                // LeftChar always steps one back from the caret, whether or not a range is
                // selected.
                case SetSelectionMode.LeftChar:
                    FIAc = caret;

                    FIAc = RIym(caret, -1);
                    mIAI = 0;
                    break;
                case SetSelectionMode.RightChar:
                    break;
                case SetSelectionMode.Up:
                case SetSelectionMode.Down:
                    jIyh(mode, extend);
                    break;
                case SetSelectionMode.LeftWord:
                case SetSelectionMode.RightWord:
                    {
                        // moveAcross true lets the word move cross paragraph boundaries; Item2 of
                        // the result becomes the trailing value mIAI.
                        var wordPosition = wIyo(mode, caret, 0, true);
                        FIAc = wordPosition.Item1;
                        mIAI = wordPosition.Item2;
                    }
                    break;
                case SetSelectionMode.Home:
                case SetSelectionMode.End:
                    VIyP(mode);
                    break;
                case SetSelectionMode.First:
                    FIAc = (LrEU.TextPosition)new ValueTuple<int, int>(0, 0);
                    mIAI = 0;
                    break;
                case SetSelectionMode.All:
                    hIAY = (LrEU.TextPosition)new ValueTuple<int, int>(0, 0);
                    NIAn = 0;

                    FIAc = (LrEU.TextPosition)new ValueTuple<int, int>(Data.EIxK() - 1, int.MaxValue);
                    mIAI = 0;
                    aIyX();
                    extend = true;
                    break;
                // Last uses the same end position as All but leaves extend as passed, so without
                // extend the selection collapses there.
                case SetSelectionMode.Last:
                    FIAc = (LrEU.TextPosition)new ValueTuple<int, int>(Data.EIxK() - 1, int.MaxValue);
                    mIAI = 0;
                    aIyX();
                    break;
                case SetSelectionMode.AbsoluteLeading:
                    FIAc = start.Value;
                    mIAI = 0;
                    break;
                // Range sets the start from start and the caret from end, then forces extend like
                // All so both ends survive.
                case SetSelectionMode.Range:
                    hIAY = start.Value;
                    NIAn = 0;

                    FIAc = end.Value;
                    mIAI = 0;
                    aIyX();
                    extend = true;
                    break;
                default:
                    throw new ArgumentException(fraD.xraI.qESJ(563494), fraD.xraI.qESJ(563540));
            }
            switch (mode)
            {
                case SetSelectionMode.Up:
                case SetSelectionMode.Down:
                    break;
                default:
                    aIAE = null;
                    break;
            }
            // Reread after the mode has been applied; the checks below compare this against
            // previousCaret.
            caret = gI4s();
            // A non-extending move collapses the selection: start and lIAg become the caret and
            // NIAn is cleared.
            if (!extend)
            {
                lIAg = caret;
                hIAY = caret;
                NIAn = 0;
            }

            if (persist || aIAq)
            {
                NIyp();
            }

            // pIyv gets true when the caret moved forward, e.g. (2,5) after (2,3); it is skipped
            // when nId5 returns true and for All.
            if (!nId5() && mode != SetSelectionMode.All)
            {
                pIyv(caret > previousCaret);
            }

            // Style, caret bounds and host updates run only when caret or anchor changed, or when
            // UIyz has not been created yet.
            if (gI4s() != previousCaret || NI4A() != anchor || UIyz() == null)
            {
                if (updateStyle)
                {
                    gIyD();
                }

                // Because gIkl was reset at the top, MIyH recomputes the rectangle here from the
                // new position.
                var caretBounds = MIyH();
                PIyw(caretBounds);
                pIke = true;
                wI5p();
                var host = iIJR();
                if (host != null)
                {
                    var root = host.Root;
                    if (root != null)
                    {
                        root.gF8K(yIJU());
                    }
                }
            }

            // OI5M runs on every call, even when nothing moved.
            OI5M();
        }
        /// <summary>
        /// Moves the caret one visual line up or down. Without extend, a selected range collapses
        /// first: Up starts from its earlier end, Down from its later end, and x is taken from that
        /// end.
        /// </summary>
        private void jIyh(WrEu.SetSelectionMode mode, bool extend)
        {
            LrEU.TextPosition caret = gI4s();
            var sorted = Sort(NI4A(), gI4s());
            LrEU.TextPosition selectionStart = sorted.Item1;
            LrEU.TextPosition selectionEnd = sorted.Item2;
            if (!extend)
            {
                caret = mode == WrEu.SetSelectionMode.Up ? selectionStart : selectionEnd;
            }

            jrE7.KrE5 caretParagraph = Data[caret.ParagraphIndex];
            int paragraphIndex = caret.ParagraphIndex;
            jrE7.KrE5 targetParagraph = caretParagraph;
            LineMetrics[] lines = caretParagraph.Layout.GetLineMetrics();
            int lineIndex, lineStart;
            // QIyW finds which line of the caret's paragraph holds the caret and the offset where
            // that line starts.
            QIyW(lines, caret.Location, out lineIndex, out lineStart);

            if (mode == WrEu.SetSelectionMode.Up)
            {
                if (lineIndex > 0)
                {
                    lineIndex = lineIndex - 1;
                    // The new line's start offset is derived from the lengths of the lines in the
                    // array through a21G and Y2eX.
                    lineStart = FHt.jHD.a21G<LineMetrics>(FHt.jHD.Y2eX<LineMetrics>(lines, lineIndex), new kHp.VHP<LineMetrics, int>(line => line.Length));
                }
                else if (caret.ParagraphIndex == 0)
                {
                    // Up from the first line of paragraph 0 goes to (0,0) and drops the remembered
                    // x.
                    FIAc = (LrEU.TextPosition)new ValueTuple<int, int>(0, 0);
                    mIAI = 0;
                    aIAE = null;
                    return;
                }
                else
                {
                    paragraphIndex = caret.ParagraphIndex - 1;
                    targetParagraph = Data[paragraphIndex];
                    lines = targetParagraph.Layout.GetLineMetrics();
                    lineIndex = lines.Length - 1;
                    // Moving up into the previous paragraph targets its last line, whose start is
                    // yFXb() minus that line's length.
                    lineStart = targetParagraph.yFXb() - lines[lineIndex].Length;
                }
            }
            else
            {
                if (lineIndex + 1 < lines.Length)
                {
                    lineIndex = lineIndex + 1;
                    lineStart = FHt.jHD.a21G<LineMetrics>(FHt.jHD.Y2eX<LineMetrics>(lines, lineIndex), new kHp.VHP<LineMetrics, int>(line => line.Length));
                }
                else if (caret.ParagraphIndex < Data.EIxK() - 1)
                {
                    paragraphIndex = caret.ParagraphIndex + 1;
                    targetParagraph = Data[paragraphIndex];
                    lineIndex = 0;
                    lineStart = 0;
                }
                else
                {
                    // Down from the last line of the last paragraph jumps to Data.End.
                    FIAc = Data.End;
                    mIAI = 0;
                    aIAE = null;
                    return;
                }
            }

            float targetX;
            float unusedY;
            // x comes from the collapsed edge when a range is collapsed, from aIAE when a vertical
            // move already stored it, or from the current caret (trailing if mIAI > 0), which is
            // then stored in aIAE.
            if (selectionStart != selectionEnd && !extend)
            {
                caretParagraph.Layout.HitTestTextPosition(caret.Location, false, out targetX, out unusedY);
            }
            else if (aIAE.HasValue)
            {
                targetX = aIAE.Value;
            }
            else
            {
                caretParagraph.Layout.HitTestTextPosition(gI4s().Location, mIAI > 0, out targetX, out unusedY);
                aIAE = targetX;
            }

            float lineX, lineY;
            // The target line's top comes from hit-testing its start, and half its height is added
            // so the point hit-test below lands inside that line.
            HitTestMetrics lineMetrics = targetParagraph.Layout.HitTestTextPosition(lineStart, false, out lineX, out lineY);
            lineY = lineY + lineMetrics.Height / 2f;

            RawBool isTrailingHit, isInside;
            HitTestMetrics hit = targetParagraph.Layout.HitTestPoint(targetX, lineY, out isTrailingHit, out isInside);
            // hit.Length > 0 is checked before Text is indexed with hit.TextPosition.
            bool isWhitespace = hit.Length > 0 && char.IsWhiteSpace(targetParagraph.Text[hit.TextPosition]);
            FIAc = (LrEU.TextPosition)new ValueTuple<int, int>(paragraphIndex, hit.TextPosition);
            bool trailing = isTrailingHit;
            // A trailing hit on a visible character sets mIAI to 1 so the caret sits after it; on
            // whitespace the caret stays before the character.
            mIAI = trailing && hit.Length > 0 && !isWhitespace ? 1 : 0;
        }
        /// <summary>
        /// Returns the new position and a trailing value. Calls that leave the position unchanged
        /// return it with offset as the trailing value; calls that move it return 0.
        /// </summary>
        private ValueTuple<LrEU.TextPosition, int> wIyo(WrEu.SetSelectionMode mode, LrEU.TextPosition position, int offset, bool moveAcross)
        {
            LrEU.TextPosition target = position + offset;

            var result = new ValueTuple<LrEU.TextPosition, int>(target, 0);
            if (mode == WrEu.SetSelectionMode.LeftWord)
            {
                // At the very start of the document LeftWord cannot move.
                if (target.IsZero)
                {
                    return new ValueTuple<LrEU.TextPosition, int>(position, offset);
                }
                // At the start of a paragraph, moveAcross steps back with RIym into the previous
                // paragraph; otherwise the position is unchanged.
                if (target.IsZeroLocation)
                {
                    if (!moveAcross)
                    {
                        return new ValueTuple<LrEU.TextPosition, int>(position, offset);
                    }
                    result.Item1 = RIym(target, -1);
                    return result;
                }
                var word = aIyT(target).Item1;
                // If target already equals B29v of its word, it moves to B29v of the word found
                // one position earlier; otherwise it moves to B29v of its own word.
                if (word.B29v == target.Location && moveAcross)
                {
                    var previousWord = aIyT(target - 1).Item1;
                    result.Item1.Location = previousWord.B29v;
                }
                else
                {
                    result.Item1.Location = word.B29v;
                }
                return result;
            }
            if (mode == WrEu.SetSelectionMode.RightWord)
            {
                // When RIyQ holds for target, moveAcross moves to (next paragraph, 0), or stays at
                // target in the last paragraph.
                if (RIyQ(target))
                {
                    if (!moveAcross)
                    {
                        return new ValueTuple<LrEU.TextPosition, int>(position, offset);
                    }
                    if (result.Item1.ParagraphIndex != Data.EIxK() - 1)
                    {
                        result.Item1 = (LrEU.TextPosition)new ValueTuple<int, int>(target.ParagraphIndex + 1, 0);
                    }
                    return result;
                }
                var wordBounds = aIyT(target);
                if (wordBounds.Item1.B29v == target.Location && !moveAcross)
                {
                    return new ValueTuple<LrEU.TextPosition, int>(position, offset);
                }
                // With a following word in the same paragraph the caret jumps to its start;
                // otherwise to yFXb() of the paragraph.
                if (wordBounds.Item2.HasValue)
                {
                    result.Item1.Location = wordBounds.Item2.Value;
                }
                else
                {
                    result.Item1.Location = Data.Paragraphs[result.Item1.ParagraphIndex].yFXb();
                }
                return result;
            }
            throw new ArgumentException(fraD.xraI.qESJ(563560), fraD.xraI.qESJ(563540));
        }
        /// <summary>
        /// Tests whether a character belongs to a class; the Other class matches every character.
        /// </summary>
        private bool PIyK(char character, WrEu.CharType type)
        {
            switch (type)
            {
                case WrEu.CharType.LetterOrNumber:
                    return char.IsLetterOrDigit(character);
                case WrEu.CharType.Punctuation:
                    return char.IsPunctuation(character);
                case WrEu.CharType.Whitespace:
                    return char.IsWhiteSpace(character);
                default:
                    return true;
            }
        }
        /// <summary>
        /// Letters and digits are tested first, then punctuation, then whitespace; anything else is
        /// Other.
        /// </summary>
        private WrEu.CharType YIyf(char character)
        {
            if (char.IsLetterOrDigit(character))
            {
                return WrEu.CharType.LetterOrNumber;
            }
            if (char.IsPunctuation(character))
            {
                return WrEu.CharType.Punctuation;
            }
            if (char.IsWhiteSpace(character))
            {
                return WrEu.CharType.Whitespace;
            }
            return WrEu.CharType.Other;
        }
        /// <summary>
        /// Finds the character run around a position and the start of the next run. Example in "ab
        /// cd" at 0: start 0, end 2, length max(0, 2-0-1) = 1, next start 3. Item2 stays null when
        /// the run reaches the end of the text.
        /// </summary>
        private ValueTuple<CiN.Kie, int?> aIyT(LrEU.TextPosition position)
        {
            jrE7.KrE5 paragraph = Data.Paragraphs[position.ParagraphIndex];
            var result = new ValueTuple<CiN.Kie, int?>(default(CiN.Kie), default(int?));
            var wordStart = position.Location;
            // A position at the end of the text steps back one so Text can be indexed.
            if (wordStart == paragraph.Text.Length)
            {
                wordStart--;
            }
            // Whitespace and control characters are skipped backwards, so the run is classified
            // from the nearest visible character before them.
            while (wordStart > 0 && KIyZ(paragraph.Text[wordStart]))
            {
                wordStart--;
            }
            WrEu.CharType type = YIyf(paragraph.Text[wordStart]);
            while (wordStart > 0 && PIyK(paragraph.Text[wordStart - 1], type))
            {
                wordStart--;
            }
            // The end scan starts from the original location, not from wordStart.
            var wordEnd = position.Location;

            while (wordEnd < paragraph.Text.Length && PIyK(paragraph.Text[wordEnd], type))
            {
                wordEnd++;
            }
            var wordLength = Math.Max(0, wordEnd - wordStart - 1);
            result.Item1 = (CiN.Kie)new ValueTuple<int, int>(wordStart, wordLength);
            if (wordEnd < paragraph.Text.Length)
            {
                var nextWordStart = wordEnd;
                // After the run, separators are skipped so Item2 points at the next run's first
                // character.
                while (nextWordStart < paragraph.yFXb() && KIyZ(paragraph.Text[nextWordStart]))
                {
                    nextWordStart++;
                }
                result.Item2 = nextWordStart;
            }
            return result;
        }
        /// <summary>
        /// Whitespace and control characters both count as separators for word scanning.
        /// </summary>
        private bool KIyZ(char character)
        {
            if (char.IsWhiteSpace(character))
            {
                return true;
            }
            return char.IsControl(character);
        }
        /// <summary>
        /// Home moves FIAc to the start of its line in paragraph GI49(). End adds the line length
        /// minus trailing whitespace, e.g. a line starting at 10 with length 6 and 1 trailing space
        /// gives 15.
        /// </summary>
        private void VIyP(WrEu.SetSelectionMode mode)
        {
            LineMetrics[] lines = GI49().Layout.GetLineMetrics();
            int lineIndex, lineStart;
            QIyW(lines, FIAc.Location, out lineIndex, out lineStart);
            FIAc.Location = lineStart;
            mIAI = 0;
            if (mode == WrEu.SetSelectionMode.End)
            {
                int lineLength = lines[lineIndex].Length;
                mIAI = 0;
                FIAc = FIAc + (lineLength - lines[lineIndex].TrailingWhitespaceLength);
                aIyX();
            }
        }
        private void QIyW(LineMetrics[] lines, int position, out int lineIndex, out int lineStart)
        {
            int index = 0;
            int start = 0;
            int next = 0;
            while (index < lines.Length)
            {
                start = next;
                next = start + lines[index].Length;
                if (next > position)
                {
                    break;
                }
                index++;
            }
            lineStart = start;
            lineIndex = Math.Min(index, lines.Length - 1);
        }
        /// <summary>
        /// Returns only the hit-tested x within the paragraph layout, with no indent, paragraph
        /// offset or scale applied.
        /// </summary>
        private double uIyM(LrEU.TextPosition position)
        {
            float x, y;
            Data.Paragraphs[position.ParagraphIndex].Layout.HitTestTextPosition(position.Location, false, out x, out y);
            return x;
        }
        /// <summary>
        /// Converts the cached caret rectangle back to unscaled coordinates relative to yIJU(),
        /// rounding X away from zero. Width is XIkP, and height is the cached height.
        /// </summary>
        public DrxM.prxs bIya()
        {
            var caretBounds = MIyH();
            var origin = yIJU();
            var scale = Scale;
            return new DrxM.prxs(global::MathUtilities.MathExtensions.Round((caretBounds.X - origin.X) / scale, 0, MidpointRounding.AwayFromZero), (caretBounds.Y - origin.Y) / scale, (double)XIkP, caretBounds.Height);
        }
        /// <summary>
        /// Computes the rectangle lazily on first use after gIkl was reset to Pc7C.
        /// </summary>
        private DrxM.prxs MIyH()
        {
            if (this.gIkl == DrxM.prxs.Pc7C)
            {
                this.gIkl = this.IIyV(this.kIJN(), this.MIJC());
            }
            return this.gIkl;
        }
        /// <summary>
        /// Builds the scaled caret rectangle. x includes the list indent, then x * scale -
        /// caretOffset + origin.X, rounded. Example: x 10, indent 20, scale 1.5, offset 1, origin 5
        /// gives 49. Height is the hit-test height times scale.
        /// </summary>
        private DrxM.prxs IIyV(double caretWidth, double caretOffset)
        {
            jrE7.KrE5 paragraph = GI49();
            TextLayout1 layout = paragraph.Layout;
            LrEU.TextPosition position = gI4s() + EIkB;
            float x, y;
            HitTestMetrics metrics = layout.HitTestTextPosition(position.Location, false, out x, out y);
            float paragraphOffset = qIy4(y, paragraph);
            zalrevo.TextIndent listInfo = paragraph.ListInfo;
            x = x + listInfo.GetIndentWidth();
            // When qI4U is true, the top and height come from a zero-length range hit-test at
            // FIAc.Location instead of the position hit-test.
            if (qI4U())
            {
                HitTestMetrics[] rangeMetrics = layout.HitTestTextRange(FIAc.Location, 0, 0f, 0f);
                metrics = rangeMetrics[0];
                y = rangeMetrics[0].Top + (float)paragraph.XFXZ();
            }
            else
            {
                y = y + (float)paragraph.XFXZ();
            }
            DrxM.prxs origin = yIJU();
            double scale = Scale;
            return (DrxM.prxs)new ValueTuple<double, double, double, double>(global::MathUtilities.MathExtensions.Round(x * scale - caretOffset + origin.X, 0, MidpointRounding.AwayFromZero), (y + paragraphOffset) * scale + origin.Y, caretWidth, metrics.Height * scale);
        }
        /// <summary>
        /// Creates UIyz with a default implementation when it is missing, then passes it to zIsf
        /// with the location one before the caret, or location 0 when the caret is at the paragraph
        /// start.
        /// </summary>
        private void gIyD()
        {
            if (UIyz() == null)
            {
                fIJr(new mrE6.DefaultImplementation());
            }
            LrEU.TextPosition position = gI4s();
            if (position.Location > 0)
            {
                position.Location = position.Location - 1;
            }
            jrE7.KrE5 paragraph = GI49();
            paragraph.zIsf(UIyz(), position.Location);
        }
    }
}
