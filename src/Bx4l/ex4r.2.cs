using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quaratia.Platform.Win32.Direct2d.Text;
using Lx4f;
using nx45;
using Tx40;
using VNQ;
using Shared.Numerics;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;

namespace Bx4l
{
    public partial class ex4r
    {
        /// <summary>
        /// The anchor end of the selection, with its extra offset.
        /// </summary>
        private mx4g GetAnchor()
        {
            return anchor + anchorShift;
        }

        /// <summary>
        /// The caret end of the selection, with its extra offset.
        /// </summary>
        private mx4g GetCaret()
        {
            return caret + caretOffsetShift;
        }

        private Ix4t GetCaretParagraph()
        {
            return Data.Paragraphs[caret.Paragraph];
        }

        public bool HasSelection()
        {
            return GetAnchor() != GetCaret();
        }

        public (mx4g, mx4g) Sort(mx4g p1, mx4g p2)
        {
            if (p1 > p2)
            {
                return (p2, p1);
            }
            return (p1, p2);
        }

        /// <summary>
        /// True when the selection is empty.
        /// </summary>
        public bool vBQo()
        {
            return GetAnchor() == GetCaret();
        }

        /// <summary>
        /// True only when both ends are in the same paragraph and at the same offset after adding
        /// their extra offsets.
        /// </summary>
        public bool LBQD()
        {
            if (anchor.Paragraph != caret.Paragraph)
            {
                return false;
            }
            return GetCaret().Location == GetAnchor().Location;
        }

        /// <summary>
        /// Splits the ordered selection into per-paragraph (index, start, length) ranges: the tail
        /// of the first paragraph, every whole paragraph in between, and the head of the last. A
        /// selection inside one paragraph yields a single range, possibly of length zero.
        /// </summary>
        public List<(int, sNA)> mB1a()
        {
            (mx4g start, mx4g end) = Sort(GetAnchor(), GetCaret());
            List<(int, sNA)> ranges = new List<(int, sNA)>();
            if (start.Paragraph == end.Paragraph)
            {
                ranges.Add((start.Paragraph, new sNA(start.Location, end.Location - start.Location)));
                return ranges;
            }
            ranges.Add((start.Paragraph, new sNA(start.Location, Data[start.Paragraph].lCHP() - start.Location)));
            for (int i = start.Paragraph + 1; i < end.Paragraph; i++)
            {
                ranges.Add((i, new sNA(0, Data[i].lCHP())));
            }
            ranges.Add((end.Paragraph, new sNA(0, end.Location)));
            return ranges;
        }

        private List<(int, sNA)> GetAllRanges()
        {
            List<(int, sNA)> ranges = new List<(int, sNA)>();
            for (int i = 0; i < Data.GetParagraphCount(); i++)
            {
                ranges.Add((i, new sNA(0, Data[i].lCHP())));
            }
            return ranges;
        }

        /// <summary>
        /// The selection as a flat (start, length) span. Without countNewlines the offsets ignore
        /// paragraph breaks; with it each crossed break counts as one character. For example a
        /// start at (0,3) and an end at (2,1) with paragraph lengths 5 and 4 gives length
        /// -3+5+4+1 = 7, plus 2 breaks with countNewlines.
        /// </summary>
        public sNA mB1g(bool countNewlines = false)
        {
            (mx4g start, mx4g end) = Sort(GetAnchor(), GetCaret());
            int offset = start.Location;
            for (int i = 0; i < start.Paragraph; i++)
            {
                offset += Data[i].lCHP();
            }
            int length = -start.Location;
            for (int i = start.Paragraph; i < end.Paragraph; i++)
            {
                length += Data[i].lCHP();
            }
            length += end.Location;
            if (countNewlines)
            {
                offset += start.Paragraph;
                length += end.Paragraph - start.Paragraph;
            }
            return new sNA(offset, length);
        }

        /// <summary>
        /// Moves a place by delta characters, counting each paragraph break as one character, and
        /// clamps to the start of the first paragraph and the end of the last.
        /// </summary>
        private mx4g MoveBy(mx4g position, int delta)
        {
            int offset = position.Location + delta;
            if (offset < 0)
            {
                if (position.Paragraph == 0)
                {
                    return (0, 0);
                }
                int previous = position.Paragraph - 1;
                // The +1 spends one unit of delta on the break between the two paragraphs.
                return MoveBy((previous, Data[previous].lCHP()), offset + 1);
            }
            Ix4t paragraph = Data[position.Paragraph];
            if (offset <= paragraph.lCHP())
            {
                return (position.Paragraph, offset);
            }
            int next = position.Paragraph + 1;
            if (next < Data.GetParagraphCount())
            {
                return MoveBy((next, 0), offset - paragraph.lCHP() - 1);
            }
            return (position.Paragraph, paragraph.lCHP());
        }

        /// <summary>
        /// True only at the very end of the text: the last paragraph at its full length.
        /// </summary>
        private bool IsTextEnd(mx4g position)
        {
            if (position.Paragraph != Data.GetParagraphCount() - 1)
            {
                return false;
            }
            return Data[position.Paragraph].lCHP() == position.Location;
        }

        /// <summary>
        /// Pulls the caret back to the end of its paragraph when it lies past it.
        /// </summary>
        private void ClampCaret()
        {
            Ix4t paragraph = Data.Paragraphs[caret.Paragraph];
            if (caret.Location > paragraph.lCHP())
            {
                caret.Location = paragraph.lCHP();
            }
        }

        public Y2a.I2u wBQ1()
        {
            return GetContent(mB1a());
        }

        public void wBQK(Y2a.I2u value)
        {
            InsertContent(value, false);
        }

        public string oBQG()
        {
            return GetText(mB1a());
        }

        public void yBQE(string value)
        {
            InsertText(value, false);
        }

        /// <summary>
        /// Joins the plain text of each range with '\n' between paragraphs, with no trailing
        /// newline.
        /// </summary>
        private string GetText(List<(int, sNA)> ranges)
        {
            StringBuilder builder = new StringBuilder();
            bool first = true;
            foreach (var (index, range) in ranges)
            {
                if (!first)
                {
                    builder.Append('\n');
                }
                builder.Append(Data[index].Text.ToString(range.OTbM, range.gTby));
                first = false;
            }
            return builder.ToString();
        }

        /// <summary>
        /// The formatted content of the ranges, one paragraph each. Every paragraph except the
        /// last is ended with its break.
        /// </summary>
        private Y2a.I2u GetContent(List<(int, sNA)> ranges)
        {
            List<T2Q.M2A> list = new List<T2Q.M2A>();
            foreach (var (index, range) in ranges)
            {
                list.Add(Data[index].PBZx(range, true, null, false));
            }
            for (int i = 0; i < list.Count - 1; i++)
            {
                list[i].lvqW();
            }
            return new Y2a.I2u(list);
        }

        public Y2a.I2u AttributedString
        {
            get
            {
                return GetContent(GetAllRanges());
            }
            set
            {
                // An equal value changes nothing, so the caret and selection stay where they are.
                if (!Y2a.I2u.op_Inequality(AttributedString, value))
                {
                    return;
                }
                using (BeginBatch())
                {
                    if (IsRecording())
                    {
                        CommitEdit();
                    }
                    RichTextDocument previous = Data;
                    // With no previous document the width defaults to 500 and the height to
                    // float.MaxValue.
                    double width = previous != null ? previous.Width : 500.0;
                    Data = RichTextDocument.Create(value, width, oBKB(), GetLineHeightOptions(), previous != null ? previous.Height : 3.4028234663852886E+38);
                    // Rebuilt paragraphs can be shorter than before, so both ends go back to the
                    // start of paragraph 0.
                    caret = anchor = (0, 0);
                    anchorShift = caretOffsetShift = 0;
                    NotifyTextChanged();
                }
            }
        }

        public string Text
        {
            get
            {
                // Paragraphs are joined with '\n', and no newline follows the last one.
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < Data.GetParagraphCount(); i++)
                {
                    builder.Append(Data[i].Text);
                    if (i != Data.GetParagraphCount() - 1)
                    {
                        builder.Append('\n');
                    }
                }
                return builder.ToString();
            }
            set
            {
                using (BeginBatch())
                {
                    if (IsRecording())
                    {
                        CommitEdit();
                    }
                    // The new text takes the properties of the first paragraph, so any formatting
                    // elsewhere is lost.
                    T2Q.M2A firstParagraph = Data.Paragraphs[0].PBZx(null, false, null, false);
                    AttributedString = Y2a.I2u.gv4y(value, firstParagraph.eCYb());
                }
            }
        }

        /// <summary>
        /// The formatting shared by the whole selection. It is computed on demand and cached until
        /// the selection or the formatting changes.
        /// </summary>
        public lx4J.Ax4k jBQd()
        {
            lx4J.Ax4k selection = GetSelectionPropsCache();
            if (selection.Format == null)
            {
                SetSelectionPropsCache(Data.GetCommonTextProps(mB1a()));
            }
            return GetSelectionPropsCache();
        }

        public pxAF.gxAJ Font
        {
            set
            {
                JB1e(Ix4V.dx4P.FromFont(value));
            }
        }

        /// <summary>
        /// The text colour of the selection; black when no colour is set.
        /// </summary>
        public nxAg.NxAU wBQj()
        {
            return jBQd().Color ?? nxAg.NxAU.Black;
        }

        public void XBQL(nxAg.NxAU value)
        {
            Qx4N.TextStyle format = new Qx4N.TextStyle();
            format.Color = value;
            JB1e((format, DxTextProps.Color));
        }

        /// <summary>
        /// The formatting of the selection as a text style: each property that the whole selection
        /// shares is filled in, and each one that differs is left mixed.
        /// </summary>
        public PxxW.gxxD GetSelectionStyle()
        {
            lx4J.Ax4k sel = Data.GetCommonTextProps(mB1a());
            // The style's name is a hidden string in build A (ULf1(552066)) whose build C id is not
            // known, so the style is made without one.
            PxxW.gxxD style = new PxxW.gxxD(null, true);
            style[Quaratia.Constants.PName.FONT_NAME].UCyC(sel.FontFamily);
            style[Quaratia.Constants.PName.FONT_SIZE].UCyC(sel.FontSize.PixelsToPoints());
            style[Quaratia.Constants.PName.FONT_WEIGHT].UCyC(sel.FontWeightValue);
            style[Quaratia.Constants.PName.FONT_STYLE].UCyC(sel.PlatformFontStyle);
            style[Quaratia.Constants.PName.FONT_STRETCH].UCyC(sel.FontStretchValue);
            style[Quaratia.Constants.PName.UNDERLINE].UCyC(sel.HasUnderline);
            style[Quaratia.Constants.PName.FORE_GROUND_FILL].UCyC(sel.Fill);
            style[Quaratia.Constants.PName.CHARACTER_SPACING].UCyC(sel.CharacterSpacing.PixelsToPoints());
            style[Quaratia.Constants.PName.STRIKETHROUGH].UCyC(sel.HasStrikethrough);
            style[Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT].UCyC(sel.PlatformHorizontalAlignment);
            style[Quaratia.Constants.PName.BULLETED_LIST].UCyC(sel.ListInfo);
            style[Quaratia.Constants.PName.LINE_SPACING].UCyC(sel.LineSpacing.PixelsToPoints());
            style[Quaratia.Constants.PName.TEXT_BASELINE].UCyC(sel.TextBaseline);
            return style;
        }

        public void hB15(HxxX.lxxp textStyle, bool includeImageFill = false)
        {
            if (bBKN())
            {
                return;
            }
            JB1e(Ix4V.dx4P.iBIl(textStyle));
        }

        /// <summary>
        /// Applies the properties to the ranges (the selection when none are given) as one
        /// undoable edit. Properties that change nothing are not applied and nothing is redrawn.
        /// </summary>
        public void JB1e(lx4J.Ax4k sel, IEnumerable<(int, sNA)> ranges = null)
        {
            lx4J.Ax4k current = jBQd();
            if (!current.Differs(sel))
            {
                return;
            }
            // The cached selection format is cleared so the next jBQd recomputes it.
            SetSelectionPropsCache(((Qx4N.TextStyle)null, DxTextProps.None));
            Edit edit = new Edit();
            // The edit is anchored on the paragraph of the earlier end of the selection.
            mx4g first = Sort(GetAnchor(), GetCaret()).Item1;
            using (BeginBatch())
            {
                using (edit.Open(this, Data.Paragraphs[first.Paragraph]))
                {
                    IEnumerable<(int, sNA)> targets;
                    // Without rich formatting, no ranges are passed and the whole text takes the
                    // properties. Otherwise the caller's ranges, or the selection.
                    if (!sBKU())
                    {
                        targets = null;
                    }
                    else
                    {
                        targets = ranges ?? mB1a();
                    }
                    NotifyTextChanged();
                    Data.ApplyTextProps(sel, targets);
                    // The caret's pending format is updated only when no ranges were given.
                    if (ranges == null)
                    {
                        if (GetPendingFormat() == null)
                        {
                            UpdatePendingFormat();
                        }
                        else
                        {
                            sel.ApplyTo(GetPendingFormat());
                        }
                    }
                }
            }
            Redraw(true);
        }

        /// <summary>
        /// Gives the list style to the ranges (the selection when none are given) as one undoable
        /// edit.
        /// </summary>
        private void ApplyListInfo(TextLists.TextListStyle value, IEnumerable<(int, sNA)> ranges = null)
        {
            Qx4N.TextStyle format = new Qx4N.TextStyle();
            format.ListInfo = value;
            JB1e((format, DxTextProps.ListInfo), ranges);
        }

        /// <summary>
        /// Tab or Shift+Tab with the caret at the start of a list item raises or lowers its level
        /// by one; false when the caret is elsewhere, so the key is handled as usual.
        /// </summary>
        private bool ChangeListLevel(bool outdent)
        {
            mx4g position = GetCaret();
            if (!vBQo() || position.Location != 0)
            {
                return false;
            }
            Ix4t paragraph = Data[position.Paragraph];
            if (!paragraph.ListInfo.HasIndent())
            {
                return false;
            }
            ApplyListInfo(TextLists.TextListStyle.CreateBullet(paragraph.ListInfo.IndentLevel + (outdent ? -1 : 1)), new (int, sNA)[] { (position.Paragraph, sNA.WTbh) });
            return true;
        }

        /// <summary>
        /// Reads the format that typing at the caret uses: that of the character before the caret,
        /// or of the first character at the start of a paragraph.
        /// </summary>
        private void UpdatePendingFormat()
        {
            mx4g position = GetCaret();
            if (position.Location > 0)
            {
                position.Location = position.Location - 1;
            }
            SetPendingFormat(GetCaretParagraph().GetFormatAt(position.Location));
        }

        /// <summary>
        /// Removes the selected text, merging the first and the last paragraph it touches, and
        /// leaves the caret at the join.
        /// </summary>
        private void DeleteSelection(bool recordHistory)
        {
            List<(int, sNA)> ranges = mB1a();
            if (ranges.Count == 0)
            {
                return;
            }
            // A single empty range is a bare caret, so there is nothing to delete.
            if (ranges.Count == 1 && ranges[0].Item2.gTby == 0)
            {
                return;
            }
            Edit history = recordHistory ? new Edit() : null;
            (int firstIndex, sNA firstRange) = ranges[0];
            (int lastIndex, sNA lastRange) = ranges.Last();
            IDisposable historyScope = history?.Open(this, Data[firstIndex]);
            try
            {
                SetSelection(SelectionMove.None, false, (firstIndex, firstRange.OTbM), null, true, false);
                Ix4t first = Data[firstIndex];
                if (ranges.Count == 1)
                {
                    first.DeleteText(firstRange);
                }
                else
                {
                    Ix4t last = Data[lastIndex];
                    int end = lastRange.End;
                    // The tail of the last paragraph is taken before anything changes.
                    T2Q.M2A tail = last.PBZx(new sNA(end, last.lCHP() - end), true, null, false);
                    first.DeleteText(firstRange);
                    T2Q.M2A merged = first.PBZx(null, true, null, false);
                    merged.Inlines.AddRange(tail.Inlines);
                    first.DBZi(merged, default(UxuM));
                    // Every paragraph after the first one is removed, the last one included.
                    Data.RemoveParagraphs(ranges[1].Item1, ranges.Count - 1);
                }
                NotifyTextChanged();
            }
            finally
            {
                historyScope?.Dispose();
            }
            Redraw(true);
        }

        public void Paste()
        {
            Paste(false);
        }

        /// <summary>
        /// Pastes the clipboard in place of the selection, after the paste handlers had their say.
        /// With rich formatting and not raw, the clipboard's formatted content is taken, cut down
        /// to what the editor's capabilities allow. Else the clipboard's HTML text is taken first,
        /// the program's own format second; without multi-line editing line breaks are collapsed.
        /// </summary>
        public void Paste(bool raw)
        {
            using (BeginBatch())
            {
                if (bBKN())
                {
                    return;
                }
                h2J.VariableEventArgs check = new h2J.VariableEventArgs(false);
                OnPasteRequested(check);
                if (check.Value)
                {
                    return;
                }
                I2Z.b24 clipboard = AppRuntime.AppHost.Services.qCt5().fC6y();
                if (!raw && sBKU())
                {
                    Y2a.I2u fragment = DalvoBex.LxHj.ImGG(clipboard, oBKB());
                    if (fragment != null)
                    {
                        fragment.Cv4o(Capabilities, GetSelectionStyle());
                        InsertContent(fragment);
                        return;
                    }
                }
                // Without rich paste, or when it yields no content, the text path is taken.
                string text = clipboard.vvRu("Html Format") ? (string)clipboard.BvRB("Html Format") : (string)clipboard.BvRB("WAX FlowView");
                if (text != null)
                {
                    DeleteSelection();
                    string content = global::MelsaVan.StringExtensions.CleanText(text);
                    if (!IsMultiline())
                    {
                        content = global::MelsaVan.StringExtensions.ReplaceLineBreaksWith(content, "\n");
                    }
                    InsertText(content);
                }
            }
        }

        /// <summary>
        /// Puts the formatted selection on the clipboard.
        /// </summary>
        public void Copy()
        {
            I2Z.b24 data = new I2Z.b24(false);
            DalvoBex.LxHj.imGP(wBQ1(), data);
            AppRuntime.AppHost.Services.qCt5().mCnH(data);
        }

        /// <summary>
        /// Inserts text at the caret, one paragraph per line; a run of CR and LF characters counts
        /// as one break. With one-paragraph editing all of it goes into one paragraph.
        /// </summary>
        private void InsertText(string text, bool selectInserted = false)
        {
            string[] lines;
            if (!IsSingleParagraph())
            {
                lines = new Regex("[\\r\\n]+").Split(text);
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    lines[i] += "\u000a";
                }
            }
            else
            {
                lines = new string[1] { global::MelsaVan.StringExtensions.ReplaceLineBreaksWith(text, "\n") };
            }
            HxxX.lxxp style = GetSelectionStyle();
            InsertContent(new Y2a.I2u(lines.Select(line => new T2Q.M2A(line, style)).ToList()), selectInserted);
        }

        /// <summary>
        /// Replaces the selection with the content as one undoable edit: its first paragraph joins
        /// the text before the caret, its last one the text after it. The caret lands at the end of
        /// the inserted content, or the content is selected.
        /// </summary>
        private void InsertContent(Y2a.I2u fragment, bool selectInserted = false)
        {
            fragment.Pv4G();
            using (BeginBatch())
            {
                DeleteSelection(false);
                mx4g start = GetCaret();
                int paragraphIndex = start.Paragraph;
                Ix4t paragraph = Data.Paragraphs[paragraphIndex];
                using (new Edit().Open(this, paragraph))
                {
                    int offset = start.Location;
                    T2Q.M2A head = paragraph.PBZx(new sNA(0, offset), true, null, false);
                    T2Q.M2A tail = paragraph.PBZx(new sNA(offset, paragraph.lCHP() - offset), true, null, false);
                    head.Inlines.AddRange(fragment.Paragraphs[0].Inlines);
                    int endOffset = 0;
                    List<T2Q.M2A> inserted = new List<T2Q.M2A>();
                    if (fragment.Paragraphs.Count > 2)
                    {
                        inserted.AddRange(fragment.Paragraphs.Skip(1).Take(fragment.Paragraphs.Count - 2));
                    }
                    if (fragment.Paragraphs.Count > 1)
                    {
                        T2Q.M2A lastParagraph = fragment.Paragraphs.Last();
                        endOffset = lastParagraph.Length;
                        lastParagraph.Inlines.AddRange(tail.Inlines);
                        inserted.Add(lastParagraph);
                    }
                    if (fragment.Paragraphs.Count == 1)
                    {
                        endOffset = head.Length;
                        head.Inlines.AddRange(tail.Inlines);
                    }
                    NotifyTextChanged();
                    paragraph.DBZi(head, default(UxuM));
                    if (inserted.Count > 0)
                    {
                        Data.InsertParagraphs(paragraphIndex + 1, inserted);
                    }
                    mx4g insertionEnd = (paragraphIndex + inserted.Count, endOffset);
                    if (selectInserted)
                    {
                        SetSelection(SelectionMove.None, false, start, null, true, false);
                        SetSelection(SelectionMove.None, true, insertionEnd, null, true, false);
                    }
                    else
                    {
                        SetSelection(SelectionMove.None, false, insertionEnd, null, true, false);
                    }
                }
            }
            Redraw(true);
        }

        /// <summary>
        /// Turns a flat offset into a (paragraph, offset) place and selects length characters from
        /// there. With includeParagraphNewlines each paragraph break counts as one character. An
        /// offset past all text selects from (0, 0).
        /// </summary>
        public void Select(int start, int length = 0, bool includeParagraphNewlines = false)
        {
            mx4g location = (0, 0);
            int end = 0;
            for (int i = 0; i < Data.GetParagraphCount(); ++i)
            {
                Ix4t paragraph = Data[i];
                // An offset equal to the paragraph length stays at the end of that paragraph.
                if (start - end <= paragraph.lCHP())
                {
                    location = (i, start - end);
                    break;
                }
                end += paragraph.lCHP();
                if (includeParagraphNewlines)
                {
                    ++end;
                }
            }
            SetSelection(SelectionMove.Range, false, location, MoveBy(location, length), true, true);
        }

        /// <summary>
        /// Every caret move goes through here. With extend the anchor stays, so the move extends
        /// the selection; otherwise the anchor collapses onto the new caret. place and end are read
        /// by None (the caret's new place) and Range (the anchor and the caret).
        /// </summary>
        private void SetSelection(SelectionMove move, bool extend, mx4g? place = null, mx4g? end = null, bool updateFormat = true, bool commit = false)
        {
            SetSelectionPropsCache(((Qx4N.TextStyle)null, DxTextProps.None));
            SetSelectionRectsCache(null);
            caretRect = gxqi.Qxqy.rWyH;
            if (commit)
            {
                CommitEdit();
            }
            if (move != SelectionMove.Up && move != SelectionMove.Down)
            {
                // Every move but Up and Down drops the remembered x, so the next vertical move
                // measures it afresh.
                caretX = null;
            }
            mx4g before = GetCaret();
            mx4g last = GetAnchor();
            switch (move)
            {
            case SelectionMove.None:
                caret = place.Value;
                caretOffsetShift = 0;
                break;
            case SelectionMove.Left:
            {
                // Without extend, a left move over a selection only collapses it to its start.
                bool step = extend || before == last;
                if (!extend)
                {
                    caret = Sort(before, last).Item1;
                }
                caretOffsetShift = 0;
                if (step && !(caret.Paragraph == 0 && caret.Location == 0))
                {
                    caret = MoveBy(caret, -1);
                    ClampCaret();
                }
                break;
            }
            case SelectionMove.Right:
            {
                bool step = extend || before == last;
                if (!extend)
                {
                    caret = Sort(before, last).Item2;
                }
                caretOffsetShift = 0;
                if (step && !IsTextEnd(caret))
                {
                    caret = MoveBy(caret, 1);
                }
                break;
            }
            case SelectionMove.Up:
            case SelectionMove.Down:
                MoveVertically(move, extend);
                break;
            case SelectionMove.LeftWord:
            case SelectionMove.RightWord:
                (caret, caretOffsetShift) = GetWordMove(move, before, 0, true);
                break;
            case SelectionMove.Home:
            case SelectionMove.End:
                MoveToLineEdge(move);
                break;
            case SelectionMove.First:
                caret = (0, 0);
                caretOffsetShift = 0;
                break;
            case SelectionMove.All:
                anchor = (0, 0);
                anchorShift = 0;
                caret = (Data.GetParagraphCount() - 1, int.MaxValue);
                caretOffsetShift = 0;
                ClampCaret();
                // All and Range set the anchor themselves.
                extend = true;
                break;
            case SelectionMove.Last:
                caret = (Data.GetParagraphCount() - 1, int.MaxValue);
                caretOffsetShift = 0;
                ClampCaret();
                break;
            case SelectionMove.Range:
                anchor = place.Value;
                anchorShift = 0;
                caret = end.Value;
                caretOffsetShift = 0;
                ClampCaret();
                extend = true;
                break;
            }
            mx4g moved = GetCaret();
            if (!extend)
            {
                anchor = moved;
                anchorShift = 0;
            }
            if (!IsMultiline() && move != SelectionMove.All)
            {
                ScrollToCaret(moved > before);
            }
            // Repaints and notifies only when an end moved or no pending format is known yet.
            if (GetCaret() != before || GetAnchor() != last || GetPendingFormat() == null)
            {
                if (updateFormat)
                {
                    UpdatePendingFormat();
                }
                caretVisible = true;
                RestartCaret();
                Host?.Root?.Invalidate(GetBounds());
            }
            NotifySelectionChanged();
        }

        /// <summary>
        /// Moves the caret one line up or down, into the previous or next paragraph past its first
        /// or last line, and to the very start or end of the text past the first or last line. The
        /// x comes from the end a collapsing selection starts from, else from the remembered x of
        /// the previous vertical move, else from the caret (then remembered), so the column does
        /// not drift across short lines.
        /// </summary>
        private void MoveVertically(SelectionMove move, bool extend)
        {
            mx4g position = GetCaret();
            (mx4g start, mx4g end) = Sort(GetAnchor(), GetCaret());
            if (!extend)
            {
                // A selection collapses: Up starts from its top end and Down from its bottom end.
                position = move == SelectionMove.Up ? start : end;
            }
            Ix4t paragraph = Data[position.Paragraph];
            int paragraphIndex = position.Paragraph;
            Ix4t target = paragraph;
            SharpDX.DirectWrite.LineMetrics[] metrics = paragraph.Layout.GetLineMetrics();
            FindLine(metrics, position.Location, out int line, out int lineStart);
            if (move == SelectionMove.Up)
            {
                if (line > 0)
                {
                    --line;
                    lineStart = metrics.Take(line).Sum(m => m.Length);
                }
                else if (position.Paragraph == 0)
                {
                    caret = (0, 0);
                    caretOffsetShift = 0;
                    caretX = null;
                    return;
                }
                else
                {
                    // The previous paragraph's last line starts at its length less that line's.
                    paragraphIndex = position.Paragraph - 1;
                    target = Data[paragraphIndex];
                    metrics = target.Layout.GetLineMetrics();
                    line = metrics.Length - 1;
                    lineStart = target.lCHP() - metrics[line].Length;
                }
            }
            else
            {
                if (line + 1 < metrics.Length)
                {
                    ++line;
                    lineStart = metrics.Take(line).Sum(m => m.Length);
                }
                else if (position.Paragraph < Data.GetParagraphCount() - 1)
                {
                    paragraphIndex = position.Paragraph + 1;
                    target = Data[paragraphIndex];
                    line = 0;
                    lineStart = 0;
                }
                else
                {
                    caret = Data.End;
                    caretOffsetShift = 0;
                    caretX = null;
                    return;
                }
            }
            float x;
            if (start != end && !extend)
            {
                paragraph.Layout.HitTestTextPosition(position.Location, false, out x, out _);
            }
            else if (caretX.HasValue)
            {
                x = caretX.Value;
            }
            else
            {
                paragraph.Layout.HitTestTextPosition(GetCaret().Location, caretOffsetShift > 0, out x, out _);
                caretX = x;
            }
            // The target line is hit at its vertical middle, so the point falls inside that line.
            SharpDX.DirectWrite.HitTestMetrics hit = target.Layout.HitTestTextPosition(lineStart, false, out _, out float lineY);
            lineY += hit.Height / 2f;
            hit = target.Layout.HitTestPoint(x, lineY, out SharpDX.Mathematics.Interop.RawBool trailing, out _);
            bool whitespace = hit.Length > 0 && char.IsWhiteSpace(target.Text[hit.TextPosition]);
            caret = (paragraphIndex, hit.TextPosition);
            // A trailing hit is kept only off whitespace, so the caret does not stick to the far
            // side of a space.
            caretOffsetShift = trailing && hit.Length > 0 && !whitespace ? 1 : 0;
        }

        /// <summary>
        /// The place a word move from position (plus shift) lands on. With jump the move passes
        /// the current word: left to the start of this or the previous word, crossing into the end
        /// of the previous paragraph at a paragraph start; right to the start of the next word, or
        /// the paragraph end when none follows, crossing into the next paragraph at a paragraph
        /// end (the last paragraph stays). Without jump only the boundary of the word at the
        /// position is given, and the input comes back unchanged at a boundary or paragraph edge.
        /// </summary>
        private (mx4g, int) GetWordMove(SelectionMove move, mx4g position, int shift, bool jump)
        {
            mx4g at = position + shift;
            (mx4g, int) result = (at, 0);
            if (move == SelectionMove.LeftWord)
            {
                if (at.Paragraph == 0 && at.Location == 0)
                {
                    return (position, shift);
                }
                if (at.Location == 0)
                {
                    if (!jump)
                    {
                        return (position, shift);
                    }
                    result.Item1 = MoveBy(at, -1);
                    return result;
                }
                sNA wordStart = FindWord(at).Item1;
                if (wordStart.OTbM == at.Location && jump)
                {
                    // Already at a word start: the search starts one character earlier, to reach
                    // the start of the previous word.
                    result.Item1.Location = FindWord(at + (-1)).Item1.OTbM;
                }
                else
                {
                    result.Item1.Location = wordStart.OTbM;
                }
                return result;
            }
            if (Data[at.Paragraph].lCHP() == at.Location)
            {
                if (!jump)
                {
                    return (position, shift);
                }
                if (at.Paragraph != Data.GetParagraphCount() - 1)
                {
                    result.Item1 = (at.Paragraph + 1, 0);
                }
                return result;
            }
            (sNA word, int? nextWordStart) = FindWord(at);
            if (word.OTbM == at.Location && !jump)
            {
                return (position, shift);
            }
            result.Item1.Location = nextWordStart ?? Data.Paragraphs[at.Paragraph].lCHP();
            return result;
        }

        /// <summary>
        /// The word around the place as a start and a length, and the start of the next word after
        /// any whitespace or control characters; null when the word reaches the paragraph end. At
        /// the paragraph end the last character is classified.
        /// </summary>
        private (sNA, int?) FindWord(mx4g place)
        {
            Ix4t paragraph = Data.Paragraphs[place.Paragraph];
            int start = place.Location;
            if (start == paragraph.Text.Length)
            {
                --start;
            }
            while (start > 0 && IsTransparent(paragraph.Text[start]))
            {
                --start;
            }
            CharType type = GetCharType(paragraph.Text[start]);
            while (start > 0 && IsOfType(paragraph.Text[start - 1], type))
            {
                --start;
            }
            int end = place.Location;
            while (end < paragraph.Text.Length && IsOfType(paragraph.Text[end], type))
            {
                ++end;
            }
            sNA word = new sNA(start, Math.Max(0, end - start - 1));
            int? next = null;
            if (end < paragraph.Text.Length)
            {
                int after = end;
                while (after < paragraph.lCHP() && IsTransparent(paragraph.Text[after]))
                {
                    ++after;
                }
                next = after;
            }
            return (word, next);
        }

        /// <summary>
        /// Other matches every character, so a run that starts on one spans the paragraph.
        /// </summary>
        private static bool IsOfType(char c, CharType type)
        {
            switch (type)
            {
            case CharType.LetterOrNumber:
                return char.IsLetterOrDigit(c);
            case CharType.Punctuation:
                return char.IsPunctuation(c);
            case CharType.Whitespace:
                return char.IsWhiteSpace(c);
            }
            return true;
        }

        private static CharType GetCharType(char c)
        {
            if (char.IsLetterOrDigit(c))
            {
                return CharType.LetterOrNumber;
            }
            if (char.IsWhiteSpace(c))
            {
                return CharType.Whitespace;
            }
            if (char.IsPunctuation(c))
            {
                return CharType.Punctuation;
            }
            return CharType.Other;
        }

        private static bool IsTransparent(char c)
        {
            return char.IsWhiteSpace(c) || char.IsControl(c);
        }

        /// <summary>
        /// Home puts the caret at the start of its line; End after the line's text, before the
        /// trailing whitespace or break.
        /// </summary>
        private void MoveToLineEdge(SelectionMove move)
        {
            SharpDX.DirectWrite.LineMetrics[] metrics = GetCaretParagraph().Layout.GetLineMetrics();
            FindLine(metrics, caret.Location, out int line, out int lineStart);
            caret.Location = lineStart;
            caretOffsetShift = 0;
            if (move == SelectionMove.End)
            {
                caret = caret + (metrics[line].Length - metrics[line].TrailingWhitespaceLength);
                ClampCaret();
            }
        }

        /// <summary>
        /// The line that holds the offset and the offset where it starts; an offset at or past the
        /// end falls in the last line. With line lengths 4 and 6, offset 4 is line 1 from 4.
        /// </summary>
        private static void FindLine(SharpDX.DirectWrite.LineMetrics[] metrics, int offset, out int line, out int lineStart)
        {
            int index;
            int start = 0;
            int end = 0;
            for (index = 0; index < metrics.Length; ++index)
            {
                start = end;
                end = start + metrics[index].Length;
                if (end > offset)
                {
                    break;
                }
            }
            line = Math.Min(index, metrics.Length - 1);
            lineStart = start;
        }

        /// <summary>
        /// Scrolls a one-line editor sideways so the caret stays visible: left up to the caret
        /// when it lies before the visible part, or so that it sits at the right edge, never past
        /// the end of the line.
        /// </summary>
        private void ScrollToCaret(bool forward)
        {
            mx4g position = GetCaret();
            SharpDX.DirectWrite.TextLayout1 layout = Data.Paragraphs[position.Paragraph].Layout;
            layout.HitTestTextPosition(position.Location, false, out float x, out _);
            if (forward && IsInverted())
            {
                x = x + (float)GetCaretWidth();
            }
            UxuM visibleSize = GetBounds().Size / Scale;
            if (x < scrollX)
            {
                scrollX = Math.Max(0.0, x);
                Redraw(true);
                return;
            }
            if (!(x > scrollX + visibleSize.Width))
            {
                return;
            }
            float layoutWidth = layout.Metrics.Width;
            scrollX = Math.Min(layoutWidth - visibleSize.Width, x - visibleSize.Width);
            Redraw(true);
        }

        /// <summary>
        /// The caret rectangle in unscaled units relative to the editor, with x rounded to whole
        /// units.
        /// </summary>
        public gxqi.Qxqy TB17()
        {
            gxqi.Qxqy point = GetCaretRect();
            gxqi.Qxqy area = GetBounds();
            double scale = Scale;
            return new gxqi.Qxqy(Math.Round((point.X - area.X) / scale, 0, MidpointRounding.AwayFromZero), (point.Y - area.Y) / scale, caretWidth, point.Height);
        }

        /// <summary>
        /// The caret rectangle in host units. It is computed once after each move.
        /// </summary>
        private gxqi.Qxqy GetCaretRect()
        {
            if (caretRect.Equals(gxqi.Qxqy.rWyH))
            {
                caretRect = ComputeCaretRect(GetCaretWidth(), GetCaretCentring());
            }
            return caretRect;
        }

        private gxqi.Qxqy ComputeCaretRect(double width, double centring)
        {
            Ix4t paragraph = GetCaretParagraph();
            SharpDX.DirectWrite.TextLayout1 layout = paragraph.Layout;
            mx4g position = GetCaret();
            SharpDX.DirectWrite.HitTestMetrics metrics = layout.HitTestTextPosition(position.Location, false, out float x, out float y);
            float lineOffset = GetLineOffset(y, paragraph);
            // The list indent moves the caret past a bullet or number.
            x += paragraph.ListInfo.GetIndentWidth();
            if (HasSelection())
            {
                SharpDX.DirectWrite.HitTestMetrics[] hit = layout.HitTestTextRange(caret.Location, 0, 0f, 0f);
                metrics = hit[0];
                y = hit[0].Top + (float)paragraph.PCHR();
            }
            else
            {
                y += (float)paragraph.PCHR();
            }
            gxqi.Qxqy pane = GetBounds();
            double scale = Scale;
            return new gxqi.Qxqy(Math.Round(x * scale - centring + pane.X, 0, MidpointRounding.AwayFromZero), (y + lineOffset) * scale + pane.Y, width, metrics.Height * scale);
        }

        /// <summary>
        /// Only browser line heights give a per-line offset: that of the first line whose bottom
        /// lies below y. Otherwise 0.
        /// </summary>
        private float GetLineOffset(float y, Ix4t paragraph)
        {
            if (GetLineHeightOptions() != Quaratia.Platform.RichTextServices.LineHeightOptions.Browser)
            {
                return 0f;
            }
            float top = 0f;
            foreach (Jx4p.LineInfo line in paragraph.xCHM())
            {
                float bottom = top + line.Metrics.Height;
                if (bottom > y)
                {
                    return line.Y;
                }
                top = bottom;
            }
            return 0f;
        }

        /// <summary>
        /// Maps a host point into the editor: local is in unscaled editor units; the result tells
        /// whether the point lies inside the visible bounds.
        /// </summary>
        public bool HitTest(vxqL point, out vxqL local)
        {
            gxqi.Qxqy origin = GetBounds();
            local = (point - origin.Location) / Scale;
            return GetVisibleBounds().Contains(point);
        }

        /// <summary>
        /// Focuses the editor and clicks it at the point with the button, as a press of the mouse
        /// would.
        /// </summary>
        public void AB10(vxqL point, Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left)
        {
            HitTest(point, out _);
            SB1c();
            Host.oCHf();
            dragging = true;
            Press(point, button, false);
        }

        /// <summary>
        /// A left press places the caret (extending the selection with shift). A middle press
        /// changes nothing. A right press inside the selection keeps it, for a context menu to
        /// act on; elsewhere it places the caret like a left press.
        /// </summary>
        private bool Press(vxqL point, Quaratia.Platform.AxMouseButtons button, bool shift)
        {
            if (button == Quaratia.Platform.AxMouseButtons.Left)
            {
                leftDown = true;
                PlaceCaret(point, shift);
            }
            if (button == Quaratia.Platform.AxMouseButtons.Right && !GetSelectionRects().Any(r => r.Contains(point * Scale)))
            {
                leftDown = true;
                PlaceCaret(point, shift);
            }
            return true;
        }

        /// <summary>
        /// The last paragraph whose top lies above y, or -1 when none does; paragraphs are stored
        /// top to bottom.
        /// </summary>
        private int GetParagraphAt(double y)
        {
            int result = -1;
            for (int i = 0; i < Data.Paragraphs.Count; i++)
            {
                if (!(Data.Paragraphs[i].PCHR() < y))
                {
                    break;
                }
                result = i;
            }
            return result;
        }

        /// <summary>
        /// Puts the caret at the character nearest to the point (in unscaled editor units). A point
        /// at or above the top edge counts as y = 1, so it still lands in the first paragraph.
        /// </summary>
        private void PlaceCaret(vxqL point, bool extend)
        {
            if (point.Y <= 0.0)
            {
                point.Y = 1.0;
            }
            if (!IsMultiline())
            {
                point.X += scrollX;
            }
            int paragraphIndex = GetParagraphAt(point.Y);
            if (paragraphIndex < 0)
            {
                return;
            }
            Ix4t paragraph = Data.Paragraphs[paragraphIndex];
            float lineOffset = GetLineOffset((float)point.Y, paragraph);
            SharpDX.DirectWrite.TextLayout layout = paragraph.Layout;
            // The hit test is local to the paragraph: x drops the list indent, y the paragraph top
            // and the line offset. A trailing hit places the caret after the hit cluster.
            SharpDX.DirectWrite.HitTestMetrics metrics = layout.HitTestPoint((float)point.X - paragraph.ListInfo.GetIndentWidth(), (float)(point.Y - paragraph.PCHR() - lineOffset), out SharpDX.Mathematics.Interop.RawBool isTrailingHit, out _);
            int position = metrics.TextPosition + (isTrailingHit ? metrics.Length : 0);
            SetSelection(SelectionMove.None, extend, (paragraphIndex, position), null, true, true);
        }
    }
}
