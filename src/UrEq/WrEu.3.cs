/*
 * Maps between flat character offsets, per-paragraph (paragraph, location) positions, screen
 * points and the current selection of a paragraph-based rich text control. The selection is kept
 * as two anchor positions (hIAY, FIAc), each with an extra offset (NIAn, mIAI); start and end are
 * always derived from these pairs. Point hit-testing finds a paragraph by its vertical value
 * XFXZ(), then asks that paragraph's text layout for a character position. Range helpers split the
 * selection or the whole document into per-paragraph ranges, and the text and attributed-string
 * accessors join those ranges back together. Setting the whole content rebuilds Data and resets
 * the selection to (0,0).
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform.RichTextServices;
using CiN;
using drTq;
using DrT7;
using fraD;
using H5N;
using IrEC;
using irxv;
using Joz;
using jrE7;
using LrEU;
using DirectXInterop;
using P5x;
using RJr;
using SharpDX;

namespace UrEq
{
    public partial class WrEu : YrTu, xrT5, Dol, VJy, IDisposable
    {
        private Matrix3x2 GetTransform(WrEu.MatrixContext context)
        {
            // Only DrawingControlToPage is handled, and it returns the inverse of the control
            // matrix; any other context throws.
            switch (context)
            {
                case MatrixContext.DrawingControlToPage:
                    Matrix3x2 gp = this.BuildControlMatrix();
                    gp.Invert();
                    return gp;
            }
            throw new ArgumentException(xraI.qESJ(563476));
        }

        /// <summary>
        /// The three matrices combine as translation by the location plus lIJo(), then rotation by
        /// SIJT(), then a shift by half the right and bottom edges rounded down, in SharpDX's
        /// row-vector order. Example: a right edge of 101 and a bottom edge of 50 give a shift of
        /// (50, 25).
        /// </summary>
        private Matrix3x2 BuildControlMatrix()
        {
            var bounds = this.yIJU();
            var rect = this.yIJU();
            var translation = Matrix3x2.Translation((Vector2)PlatformExtensions.ToRawVector2(rect.Location + this.lIJo()));
            var rotation = Matrix3x2.Rotation(this.SIJT());
            float num = 0.5f;
            var offset = new Matrix3x2(1f, 0f, 0f, 1f, (float)Math.Floor(bounds.Right * num), (float)Math.Floor(bounds.Bottom * num));
            return translation * rotation * offset;
        }

        private void AdjustPoint(ref srxh point)
        {
        }

        /// <summary>
        /// Returns the last paragraph whose XFXZ() is below y, or -1 when there are no paragraphs
        /// or the first one already reaches y. Example: values 0, 20, 50 with y = 30 give 1; y = 0
        /// gives -1.
        /// </summary>
        private int FindParagraphIndexAt(double y)
        {
            int num = -1;
            for (int i = 0; i < base.Data.Paragraphs.Count; i++)
            {
                if (base.Data.Paragraphs[i].XFXZ() >= y)
                {
                    return num;
                }
                num = i;
            }
            return num;
        }

        private void SelectAtPoint(srxh point, bool extendSelection, bool scrollIntoView)
        {
            // A point at or above zero is moved to 1, so a first paragraph whose XFXZ() is 0 is
            // still found rather than returning -1.
            if (point.Y <= 0.0)
            {
                point.Y = 1.0;
            }
            this.GetTransform(MatrixContext.DrawingControlToPage);
            if (!this.nId5())
            {
                point.X += this.JIk1;
            }
            int paragraphIndex = this.FindParagraphIndexAt(point.Y);
            if (paragraphIndex < 0)
            {
                return;
            }
            var paragraph = base.Data.Paragraphs[paragraphIndex];
            float lineOffset = this.GetLineOffset((float)point.Y, paragraph);
            var textLayout = paragraph.Layout;
            // The hit test needs coordinates local to the paragraph: X loses the list indent from
            // snJC(), and Y loses the paragraph's XFXZ() and the line offset.
            float pointX = (float)point.X - paragraph.ListInfo.snJC();
            float pointY = (float)(point.Y - paragraph.XFXZ() - lineOffset);
            var testMetrics = textLayout.HitTestPoint(pointX, pointY, out var isTrailingHit, out _);
            // A trailing-edge hit places the caret after the hit cluster, so its length is added
            // to its start.
            int position = testMetrics.TextPosition + (isTrailingHit ? testMetrics.Length : 0);
            this.xIyL(WrEu.SetSelectionMode.Caret, extendSelection, (TextPosition)(paragraphIndex, position), null, true, true, scrollIntoView);
        }

        /// <summary>
        /// The offset is non-zero only in Browser line-height mode. It walks the lines, adding up
        /// their heights from 0, and takes pI5I() from the first line whose bottom passes y. If no
        /// line reaches y, the result is 0.
        /// </summary>
        private float GetLineOffset(float y, KrE5 paragraph)
        {
            bool browser = this.UIJO() == LineHeightOptions.Browser;
            var lines = paragraph.eFX8();
            float offset = 0f;
            if (browser)
            {
                float top = 0f;
                foreach (var line in lines)
                {
                    float bottom = top + line.wI52().Height;
                    if (bottom > y)
                    {
                        offset = line.pI5I();
                        break;
                    }
                    top = bottom;
                }
            }
            return offset;
        }

        /// <summary>
        /// Start and end each combine an anchor with its separate offset, so callers never read
        /// hIAY or FIAc alone as the selection.
        /// </summary>
        private TextPosition GetSelectionStart() => this.hIAY + this.NIAn;

        private TextPosition GetSelectionEnd() => this.FIAc + this.mIAI;

        private KrE5 GetCurrentParagraph() => base.Data.Paragraphs[this.FIAc.ParagraphIndex];

        public bool HasSelection() => this.GetSelectionStart() != this.GetSelectionEnd();

        public t5b GetSelectedAttributedString() => this.GetAttributedString(this.GetSelectedRanges());

        public void SetSelectedAttributedString(t5b value)
        {
            this.KIyr(value, false);
        }

        public string GetSelectedText() => this.GetRangesText(this.GetSelectedRanges());

        public void SetSelectedText(string value)
        {
            this.OI5z(value, false);
        }

        /// <summary>
        /// Each range is turned into a substring of its paragraph, and the substrings are joined
        /// with '\n' between them, with none after the last. Example: ranges in two paragraphs give
        /// "abc\nde".
        /// </summary>
        private string GetRangesText(List<(int Paragraph, Kie Range)> ranges)
        {
            var stringBuilder = new StringBuilder();
            bool flag = true;
            foreach (var item in ranges)
            {
                int paragraph = item.Paragraph;
                var range = item.Range;
                if (!flag)
                {
                    stringBuilder.Append('\n');
                }
                var text = this.Data[paragraph].Text;
                stringBuilder.Append(text.ToString(range.B29v, range.l29X));
                flag = false;
            }
            return stringBuilder.ToString();
        }

        private t5b GetAttributedString(List<(int Paragraph, Kie Range)> ranges)
        {
            var list = new List<B5e>();
            foreach (var v in ranges)
            {
                int item = v.Paragraph;
                var range = v.Range;
                // Each paragraph's runs are cut to its range.
                var runs = this.Data[item].KIs6(new Kie?(range), true, null, false);
                list.Add(runs);
            }
            // YqEv() is called on every run list except the last one, which is kept as returned.
            for (int i = 0; i < list.Count - 1; i++)
            {
                var runs = list[i];
                runs.YqEv();
            }
            return new t5b(list);
        }

        public t5b AttributedString
        {
            get => GetAttributedString(GetAllRanges());
            set
            {
                // Assigning an equal value does nothing, so the selection stays as it was.
                if (AttributedString != value)
                {
                    using (fI5a())
                    {
                        if (RI4u())
                        {
                            eI5C();
                        }
                        // With no current Data, the rebuild uses a width of 500 and an unbounded
                        // height.
                        Data = UrEO.cIxS(value, Data?.Width ?? 500.0, RIJ5(), UIJO(), Data?.Height ?? float.MaxValue);
                        // Old positions may point past the rebuilt paragraphs, so both anchors and
                        // both offsets go back to the document start.
                        hIAY = FIAc = (TextPosition)(0, 0);
                        NIAn = mIAI = 0;
                        RI5w();
                    }
                }
            }
        }

        public string Text
        {
            // The getter joins the paragraph texts with '\n'. With zero paragraphs it returns an
            // empty string.
            get
            {
                var stringBuilder = default(StringBuilder);
                int i;
                for (i = 0; i < this.Data.EIxK(); i++)
                {
                    if (stringBuilder == null)
                    {
                        stringBuilder = new StringBuilder();
                    }
                    else
                    {
                        stringBuilder.Append('\n');
                    }
                    stringBuilder.Append(this.Data[i].Text);
                }
                return (stringBuilder == null) ? string.Empty : stringBuilder.ToString();
            }
            set
            {
                using (fI5a())
                {
                    if (RI4u()) eI5C();

                    // The new content takes the value of SFk9() from the first paragraph's
                    // unranged runs, so Data must hold at least one paragraph. The assignment goes
                    // through the AttributedString setter, which resets the selection.
                    AttributedString = t5b.oqeM(value, Data.Paragraphs[0].KIs6(null, false, null, false).SFk9());
                }
            }
        }

        public bool IsCaretSelection()
        {
            var right = default(TextPosition);
            // The paragraph test uses the raw anchors hIAY and FIAc, while the location test uses
            // the offset-adjusted start and end.
            if (hIAY.ParagraphIndex != FIAc.ParagraphIndex || (right = this.GetSelectionEnd()).Location != GetSelectionStart().Location)
            {
                return false;
            }
            return true;
        }

        public (TextPosition Item1, TextPosition Item2) Sort(TextPosition p1, TextPosition p2)
        {
            TextPosition first = p1;
            TextPosition second = p2;
            // Positions are swapped only when strictly greater, so equal positions keep their
            // order.
            if (first > second)
            {
                TextPosition tmp = first;
                first = second;
                second = tmp;
            }
            return (first, second);
        }

        public TextPosition GetFirst(TextPosition p1, TextPosition p2) => Sort(p1, p2).Item1;

        public TextPosition GetLast(TextPosition p1, TextPosition p2) => Sort(p1, p2).Item2;

        public bool IsSelectionEmpty() => this.GetSelectionStart() == this.GetSelectionEnd();

        /// <summary>
        /// The selection becomes one range per touched paragraph: the tail of the first, the whole
        /// of each middle paragraph, and the head of the last. Example: start (1,3), end (3,2),
        /// paragraph 1 length 10 give (1,(3,7)), (2,(0,len2)), (3,(0,2)). An empty selection gives
        /// one zero-length range.
        /// </summary>
        public List<(int Paragraph, Kie Range)> GetSelectedRanges()
        {
            var tuple = Sort(GetSelectionStart(), GetSelectionEnd());
            var start = tuple.Item1;
            var end = tuple.Item2;
            if (start.ParagraphIndex == end.ParagraphIndex) return new() { (start.ParagraphIndex, (Kie)(start.Location, end.Location - start.Location)) };
            var list = new List<(int, Kie)>
            {
                (start.ParagraphIndex, (Kie)(start.Location, Data[start.ParagraphIndex].yFXb() - start.Location))
            };

            for (int i = start.ParagraphIndex + 1; i < end.ParagraphIndex; i++)
            {
                list.Add((i, (Kie)(0, Data[i].yFXb())));
            }
            list.Add((end.ParagraphIndex, (Kie)(0, end.Location)));
            return list;
        }

        public List<(int Paragraph, Kie Range)> GetAllRanges()
        {
            var list = new List<(int, Kie)>();

            for (int i = 0; i < Data.EIxK(); i++)
            {
                list.Add((i, (Kie)(0, Data[i].yFXb())));
            }
            return list;
        }

        /// <summary>
        /// The selection is flattened into a document-wide offset and length by summing the yFXb()
        /// lengths of paragraphs. With includeParagraphNewlines, each paragraph break counts as one
        /// more character. Example: lengths 5 and 4, start (0,2), end (1,3) give (2,6), or (2,7)
        /// with breaks.
        /// </summary>
        public Kie GetSelectionRange(bool includeParagraphNewlines = false)
        {
            TextPosition start = GetSelectionStart();
            TextPosition end = this.GetSelectionEnd();
            if (start > end)
            {
                TextPosition t = start;
                start = end;
                end = t;
            }
            int offset = start.Location;
            for (int i = 0; i < start.ParagraphIndex; i++)
            {
                offset += Data[i].yFXb();
            }
            int length = -start.Location;
            for (int i = start.ParagraphIndex; i < end.ParagraphIndex; i++)
            {
                length += Data[i].yFXb();
            }
            length += end.Location;
            if (includeParagraphNewlines)
            {
                offset += start.ParagraphIndex;
                length += end.ParagraphIndex - start.ParagraphIndex;
            }
            return (Kie)(offset, length);
        }

        /// <summary>
        /// Moves by delta characters, counting each paragraph break as one character, and stops at
        /// the document start or end. Example: paragraph 0 of length 5, (0,3) plus 4 gives location
        /// 7, which moves on to (1,0) with 1 left, giving (1,1).
        /// </summary>
        private TextPosition OffsetPosition(TextPosition position, int delta)
        {
            int location = position.Location + delta;
            if (location < 0)
            {
                if (position.ParagraphIndex == 0)
                {
                    return (TextPosition)(0, 0);
                }
                int previous = position.ParagraphIndex - 1;
                // The remainder is moved one step toward zero because stepping back to the
                // previous paragraph's end already crossed the break.
                return OffsetPosition((TextPosition)(previous, Data[previous].yFXb()), location + 1);
            }
            var paragraph = Data[position.ParagraphIndex];
            if (location <= paragraph.yFXb())
            {
                return (TextPosition)(position.ParagraphIndex, location);
            }
            int next = position.ParagraphIndex + 1;
            if (next >= Data.EIxK())
            {
                // Past the last paragraph, the position stops at its end instead of moving on.
                return (TextPosition)(position.ParagraphIndex, paragraph.yFXb());
            }
            return OffsetPosition((TextPosition)(next, 0), location - paragraph.yFXb() - 1);
        }

        private bool IsAtDocumentEnd(TextPosition position)
        {
            if (position.ParagraphIndex == this.Data.EIxK() - 1)
            {
                return this.IsAtParagraphEnd(position);
            }
            return false;
        }

        private bool IsAtParagraphEnd(TextPosition position)
        {
            return this.Data[position.ParagraphIndex].yFXb() == position.Location;
        }

        /// <summary>
        /// A flat start offset is mapped to a position by subtracting paragraph lengths, plus one
        /// per break when includeParagraphNewlines is set. An offset equal to a paragraph's length
        /// stays at that paragraph's end. An offset past every paragraph leaves (0,0). Example:
        /// lengths 5 and 4 with start 7 give (1,2), or (1,1) with breaks.
        /// </summary>
        public void Select(int start, int length = 0, bool includeParagraphNewlines = false)
        {
            var value = (TextPosition)(0, 0);
            int num = 0;
            for (int i = 0; i < this.Data.EIxK(); i++)
            {
                var paragraph = this.Data[i];
                if (start - num <= paragraph.yFXb())
                {
                    value = (TextPosition)(i, start - num);
                    break;
                }
                num += paragraph.yFXb();
                if (includeParagraphNewlines)
                {
                    num++;
                }
            }
            // The end is found by OffsetPosition, which always counts a paragraph break as one
            // character, whatever includeParagraphNewlines says.
            this.xIyL(WrEu.SetSelectionMode.Range, false, value, this.OffsetPosition(value, length), true, true, false);
        }
    }
}
