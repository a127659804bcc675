/*
 * Handles clipboard commands, pasting, keyboard input and Enter-driven paragraph splitting for an
 * editor whose text is a list of paragraphs held in Data. Cut, Copy and Paste share one clipboard
 * object. Paste reads text or annotated content from it and passes the resulting paragraphs to
 * KIyr, which first deletes the selection through II5t and then splices the new paragraphs in
 * around the caret. Keyboard messages enter at sFX1: messages for which UErS returns true go to
 * LIyj, and its result is kept in lIkV, while other messages raise TIkH handlers. Most edits run
 * inside a using scope on fI5a() and then call nI5b(true).
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VirtualKey = Quaratia.Win32Wrapper.User32.VirtualKey;

namespace UrEq
{
    public partial class WrEu : drTq.YrTu, DrT7.xrT5, Joz.Dol, RJr.VJy, IDisposable
    {
        /// <summary>
        /// Deletes the text covered by the selection ranges from GIys, each paired with its
        /// paragraph index, and can record an undo step. With one range it only cuts that range.
        /// With several it keeps the part of the last paragraph after the last range, cuts the
        /// first range, appends the kept part to the first paragraph and drops the later
        /// paragraphs.
        /// </summary>
        private void II5t(bool withUndo)
        {
            List<(int, CiN.Kie)> ranges = GIys();
            if (ranges.Count == 0)
            {
                return;
            }

            // A single range whose l29X is zero is treated as nothing to delete, so no undo step
            // is created and the caret does not move.
            if (ranges.Count == 1 && ranges[0].Item2.l29X == 0)
            {
                return;
            }

            // When withUndo is false, undo is null and the using statement below accepts null, so
            // the same block runs with no undo record.
            Wr4E undo = withUndo ? new Wr4E() : null;
            (int firstIndex, CiN.Kie firstRange) = ranges[0];
            (int lastIndex, CiN.Kie lastRange) = FHt.jHD.Last<(int, CiN.Kie)>(ranges);
            using (undo?.DIUM(this, Data[firstIndex]))
            {
                // The caret moves to the start of the first range before any paragraph changes,
                // which puts it at the join point once the text is removed.
                xIyL(SetSelectionMode.Location, false, (LrEU.TextPosition)(firstIndex, firstRange.B29v), null, true, false, false);
                jrE7.KrE5 first = Data[firstIndex];
                if (ranges.Count == 1)
                {
                    first.oIsh(firstRange);
                }
                else
                {
                    jrE7.KrE5 last = Data[lastIndex];
                    int end = lastRange.End;
                    // The tail is copied before anything is removed. Example: ranges on paragraphs
                    // 2, 3 and 4, with the last range ending at offset 5. The tail is paragraph 4
                    // from offset 5 to its end.
                    H5N.B5e tail = last.KIs6((CiN.Kie)(end, last.yFXb() - end), true, null, false);
                    first.oIsh(firstRange);
                    H5N.B5e merged = first.KIs6(null, true, null, false);
                    merged.Inlines.AddRange(tail.Inlines);
                    first.iIsx(merged, default(xrnm.wrnp));
                    // Removes Count - 1 paragraphs starting at the second range's paragraph. This
                    // relies on the ranges covering consecutive paragraphs; in the example above
                    // it removes paragraphs 3 and 4.
                    Data.LIx5(ranges[1].Item1, ranges.Count - 1);
                }

                RI5w();
            }

            nI5b(true);
        }

        /// <summary>
        /// This accessor and the next three return the same value, true exactly when GIJt() is
        /// false, so all four switch together.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool LFYQ()
        {
            return !GIJt();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool SFYW()
        {
            return !GIJt();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool zFYH()
        {
            return !GIJt();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool aFYX()
        {
            return !GIJt();
        }

        public void Cut()
        {
            // The copy runs first so the clipboard holds the text before PI58 removes the
            // selection.
            Copy();
            using (fI5a())
            {
                PI58();
            }
        }

        public void Copy()
        {
            // A new data object is filled from mI4L() by kndP and then handed to the shared
            // clipboard object through fFRo.
            b5T.p5v dataObject = new b5T.p5v(false);
            arNh.erNk.kndP(mI4L(), dataObject);
            B7o.O78.jq5V().LFRS().fFRo(dataObject);
        }

        public void Paste()
        {
            Paste(false);
        }

        /// <summary>
        /// When plainText is true, the annotated-content path is skipped and only plain string
        /// formats are read.
        /// </summary>
        public void Paste(bool plainText)
        {
            using (fI5a())
            {
                // Pasting does nothing while GIJt() is true, the same condition that turns off the
                // four accessors above.
                if (GIJt())
                {
                    return;
                }

                f5i.F5X clipboard = new f5i.F5X(false);
                iFXJ(clipboard);
                // If Xq3W() is true for the object iFXJ filled in, the paste stops before the
                // clipboard is read.
                if (clipboard.Xq3W())
                {
                    return;
                }

                b5T.p5v dataObject = B7o.O78.jq5V().LFRS().gFIG();
                if (!plainText)
                {
                    if (VI4j())
                    {
                        // andV can return null. In that case the code falls through to the
                        // plain-string path instead of failing.
                        P5x.t5b annotatedText = arNh.erNk.andV(dataObject, RIJ5());
                        if (annotatedText != null)
                        {
                            annotatedText.aq1R(Capabilities, GetSelectionStyle());
                            KIyr(annotatedText);
                            return;
                        }
                    }
                }

                // The first format is read when the data object has it; otherwise the second
                // format is read. Either read may give null.
                string text = dataObject.mqub(fraD.xraI.qESJ(113854)) ? (string)dataObject.OquX(fraD.xraI.qESJ(113854)) : (string)dataObject.OquX(fraD.xraI.qESJ(79806));
                if (text == null)
                {
                    return;
                }

                // The selection is deleted only after usable text was found, so a paste with no
                // usable text leaves the selection in place.
                PI58();
                text = hUM.aUs.j2qx(text);
                if (!nId5())
                {
                    // When nId5() is false, the text gets an extra g2qs pass with the same
                    // argument OI5z uses in its single-line mode.
                    text = hUM.aUs.g2qs(text, fraD.xraI.qESJ(3272));
                }

                OI5z(text);
            }
        }

        /// <summary>
        /// Turns plain text into styled paragraphs and inserts them with KIyr. Every paragraph
        /// takes the current selection style.
        /// </summary>
        private void OI5z(string text, bool selectPasted = false)
        {
            string[] lines;
            if (GIdA())
            {
                // In GIdA() mode the whole text, after g2qs, becomes a single paragraph and is
                // never split.
                lines = new string[] { hUM.aUs.g2qs(text, fraD.xraI.qESJ(3272)) };
            }
            else
            {
                lines = new Regex(fraD.xraI.qESJ(563462)).Split(text);
                // Every piece except the last gets the same suffix appended. With three pieces,
                // pieces 0 and 1 get it and piece 2 stays as it is.
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    lines[i] += fraD.xraI.qESJ(2700);
                }
            }

            var style = GetSelectionStyle();
            P5x.t5b pasted = new P5x.t5b(FHt.jHD.c2ed<H5N.B5e>(FHt.jHD.Select<string, H5N.B5e>(lines, x => K45V.gXQB(new vPSQ
            {
                text = x,
                style = style
            }))));
            KIyr(pasted, selectPasted);
        }

        /// <summary>
        /// Splices pasted paragraphs into the paragraph at the caret. Example: caret at offset 4 in
        /// paragraph 7 and pasted paragraphs P0, P1, P2. Head becomes paragraph 7 up to offset 4
        /// followed by P0, and the tail is paragraph 7 from offset 4 on. The inserted list is P1,
        /// then P2 followed by the tail. Paragraph 7 is replaced by head, the inserted list goes in
        /// at index 8, and the caret ends at (9, length of P2).
        /// </summary>
        private void KIyr(P5x.t5b pasted, bool selectPasted = false)
        {
            pasted.oq1Y();
            using (fI5a())
            {
                // The selection is deleted first without its own undo record. The caret position
                // read next is then the collapsed point where the paste begins.
                II5t(false);
                LrEU.TextPosition selection = gI4s();
                int index = selection.ParagraphIndex;
                jrE7.KrE5 paragraph = Data.Paragraphs[index];
                using (new Wr4E().DIUM(this, paragraph))
                {
                    selection.Deconstruct(out _, out int offset);
                    H5N.B5e head = paragraph.KIs6((CiN.Kie)(0, offset), true, null, false); // beginning to the current position
                    H5N.B5e tail = paragraph.KIs6((CiN.Kie)(offset, paragraph.yFXb() - offset), true, null, false); // the current position to the end
                    head.Inlines.AddRange(pasted.Paragraphs[0].Inlines); // adding it to the selected paragraph

                    int caretOffset = 0;
                    List<H5N.B5e> inserted = new List<H5N.B5e>();
                    if (pasted.Paragraphs.Count > 2)
                    {
                        // The middle paragraphs are all pasted paragraphs except the first and the
                        // last, which are merged with head and tail.
                        inserted.AddRange(FHt.jHD.Y2eX<H5N.B5e>(FHt.jHD.b2ev<H5N.B5e>(pasted.Paragraphs, 1), pasted.Paragraphs.Count - 2));
                    }

                    if (pasted.Paragraphs.Count > 1)
                    {
                        H5N.B5e last = FHt.jHD.Last<H5N.B5e>(pasted.Paragraphs);
                        // The caret offset is taken before the tail is appended, so the caret
                        // lands at the end of the pasted text rather than at the end of the line.
                        caretOffset = last.Length;
                        last.Inlines.AddRange(tail.Inlines);
                        inserted.Add(last);
                    }

                    if (pasted.Paragraphs.Count == 1)
                    {
                        // With one pasted paragraph everything stays in one paragraph, and the
                        // caret offset is head plus the pasted text, taken before the tail is
                        // added.
                        caretOffset = head.Length;
                        head.Inlines.AddRange(tail.Inlines);
                    }

                    RI5w();
                    paragraph.iIsx(head, default(xrnm.wrnp));
                    if (inserted.Count > 0)
                    {
                        Data.rIxJ(index + 1, inserted);
                    }

                    (int, int) caret = (index + inserted.Count, caretOffset);
                    // The anchor is placed at the original caret, then the selection is extended
                    // (second argument true, as Shift does in LIyj) to the end of the paste, so
                    // the pasted text ends up selected.
                    if (selectPasted)
                    {
                        xIyL(SetSelectionMode.Location, false, selection, null, true, false, false);
                        xIyL(SetSelectionMode.Location, true, (LrEU.TextPosition)caret, null, true, false, false);
                    }
                    else
                    {
                        xIyL(SetSelectionMode.Location, false, (LrEU.TextPosition)caret, null, true, false, false);
                    }
                }
            }

            nI5b(true);
        }

        public void SelectAll()
        {
            xIyL(SetSelectionMode.FullText, true, null, null, true, true, false);
        }

        public void Delete()
        {
            using (fI5a())
            {
                PI58();
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void kIdb(global::System.EventHandler<P7V.y7K> handler)
        {
            // Adds and removes handlers on TIkH, which sFX1 raises for messages that do not go
            // through LIyj.
            TIkH.Add(handler, true);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void HIdN(global::System.EventHandler<P7V.y7K> handler)
        {
            TIkH.Remove(handler);
        }

        public override bool sFX1(Jrm4.HrmE sender, ref RrQE.crQT message)
        {
            // LIyj's result is kept in lIkV so that later messages of the other kind are also
            // reported as handled after a handled key.
            if (message.UErS())
            {
                lIkV = LIyj(ref message);
                return lIkV;
            }

            P7V.y7K eventArgs = DirectXInterop.PlatformExtensions.ToKeyEvent(message, false);
            TIkH.Raise(this, eventArgs);
            if (lIkV)
            {
                return true;
            }

            return base.sFX1(sender, ref message);
        }

        /// <summary>
        /// Reads the live Shift, Control and Alt state. controlOnly is true only when Control is
        /// down with neither Shift nor Alt.
        /// </summary>
        private bool LIyj(ref RrQE.crQT message)
        {
            bool shift = XrBV.erBK.fEny(VirtualKey.SHIFT).DEqh();
            bool control = XrBV.erBK.fEny(VirtualKey.CONTROL).DEqh();
            bool alt = XrBV.erBK.fEny(VirtualKey.MENU).DEqh();
            bool controlOnly = control ? !(shift | alt) : false;

            if (message.Key == VirtualKey.TAB)
            {
                using (fI5a())
                {
                    // Tab is consumed only if oIyG accepts it. Otherwise it goes on to the handler
                    // check and reaches the default case, which returns false.
                    if (oIyG(shift))
                    {
                        return true;
                    }
                }
            }

            // Enter in an editable multiline editor skips the YFvo handlers. All other keys go
            // through YFvo first and stop there if sqFt() reports them handled.
            bool enterInMultiline = message.Key == VirtualKey.RETURN && UId4() && nId5() && !GIJt();
            if (!enterInMultiline)
            {
                P7V.y7K eventArgs = DirectXInterop.PlatformExtensions.ToKeyEvent(message, false);
                YFvo(eventArgs);
                if (eventArgs.sqFt())
                {
                    return true;
                }
            }

            bool handled;
            using (fI5a())
            {
                switch (message.Key)
                {
                    case VirtualKey.BACK:
                        LIy2(controlOnly);
                        handled = true;
                        break;
                    case VirtualKey.RETURN:
                        if (UId4() && nId5())
                        {
                            QIy7(shift, alt);
                        }
                        // Return is reported as handled even when QIy7 is not called.
                        handled = true;
                        break;
                    case VirtualKey.END:
                        // Control without Alt switches Home, End, Left and Right to their
                        // text-wide or word-wise modes, and Shift extends the selection instead of
                        // moving it.
                        xIyL(control && !alt ? SetSelectionMode.TextEnd : SetSelectionMode.LineEnd, shift, null, null, true, true, false);
                        handled = true;
                        break;
                    case VirtualKey.HOME:
                        xIyL(control && !alt ? SetSelectionMode.TextStart : SetSelectionMode.LineStart, shift, null, null, true, true, false);
                        handled = true;
                        break;
                    case VirtualKey.LEFT:
                        xIyL(control && !alt ? SetSelectionMode.WordLeft : SetSelectionMode.CharLeft, shift, null, null, true, true, false);
                        handled = true;
                        break;
                    case VirtualKey.UP:
                        xIyL(SetSelectionMode.LineUp, shift, null, null, true, true, false);
                        handled = true;
                        break;
                    case VirtualKey.RIGHT:
                        xIyL(control && !alt ? SetSelectionMode.WordRight : SetSelectionMode.CharRight, shift, null, null, true, true, false);
                        handled = true;
                        break;
                    case VirtualKey.DOWN:
                        xIyL(SetSelectionMode.LineDown, shift, null, null, true, true, false);
                        handled = true;
                        break;
                    case VirtualKey.INSERT:
                        // Toggles the flag that jI43 reports.
                        aI4F(!jI43());
                        handled = true;
                        break;
                    case VirtualKey.DELETE:
                        WIyO(true, controlOnly);
                        handled = true;
                        break;
                    case VirtualKey.A:
                        // Letter shortcuts act only when controlOnly is true. Otherwise they
                        // return false, so the letter is passed on.
                        if (controlOnly)
                        {
                            xIyL(SetSelectionMode.FullText, true, null, null, true, true, false);
                        }
                        handled = controlOnly;
                        break;
                    case VirtualKey.C:
                        if (controlOnly)
                        {
                            Copy();
                        }
                        handled = controlOnly;
                        break;
                    case VirtualKey.V:
                        if (controlOnly)
                        {
                            Paste();
                        }
                        handled = controlOnly;
                        break;
                    case VirtualKey.X:
                        if (controlOnly)
                        {
                            Cut();
                        }
                        handled = controlOnly;
                        break;
                    case VirtualKey.Y:
                        if (controlOnly)
                        {
                            Redo();
                        }
                        handled = controlOnly;
                        break;
                    case VirtualKey.Z:
                        if (controlOnly)
                        {
                            Undo();
                        }
                        handled = controlOnly;
                        break;
                    default:
                        // Unlisted keys return false directly and leave handled unset.
                        return false;
                }
            }

            return handled;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        private bool qI4R()
        {
            // True when jI43() is true or when qIkz is set.
            if (jI43())
            {
                return true;
            }
            return qIkz;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        private bool jI43()
        {
            return IIkp;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        private void aI4F(bool value)
        {
            // Only a real change writes IIkp and stamps gIkl with DrxM.prxs.Pc7C. Setting the same
            // value again does nothing.
            if (IIkp != value)
            {
                IIkp = value;
                gIkl = DrxM.prxs.Pc7C;
            }
        }

        /// <summary>
        /// Handles Enter. It either clears a list indent, inserts a string at the caret (Shift or
        /// Alt), or splits the current paragraph at the caret.
        /// </summary>
        private void QIy7(bool shift, bool alt)
        {
            if (UIyz().Hyperlink != null)
            {
                (LrEU.TextPosition, LrEU.TextPosition) range = Sort(gI4s(), NI4A());
                // Inside hyperlink styling, Enter goes on only with a collapsed selection at a
                // position where RIyQ returns true.
                if (range.Item1 != range.Item2 || !RIyQ(range.Item1))
                {
                    return;
                }
            }

            eI5C();
            if (uI4H())
            {
                LrEU.TextPosition caret = gI4s();
                if (caret.IsZeroLocation)
                {
                    zalrevo.TextIndent listInfo = ListInfo.Value;
                    // Enter on an empty paragraph that has a list indent, with the caret at the
                    // zero location, only resets the indent to NoIndent. ListInfo must have a
                    // value on this path, since .Value is read directly.
                    if (listInfo.HasIndent() && GI49().yFXb() == 0)
                    {
                        ListInfo = new zalrevo.TextIndent?(zalrevo.TextIndent.NoIndent);
                        return;
                    }
                }
            }

            PI58();
            // With Shift or Alt the paragraph is not split. The string is inserted at the caret,
            // the caret moves one character right past it, and bI50 runs first when RI4u() is
            // false.
            if (shift | alt)
            {
                jrE7.KrE5 paragraph = GI49();
                if (!RI4u())
                {
                    bI50(paragraph);
                }

                paragraph.RIsX(gI4s().Location, fraD.xraI.qESJ(2700), UIyz());
                RI5w();
                xIyL(SetSelectionMode.CharRight, false, null, null, false, false, false);
                eI5C();
                nI5b(true);
                iIJR().Update();
                return;
            }

            LrEU.TextPosition location = gI4s();
            jrE7.KrE5 current = GI49();
            using (new Wr4E().DIUM(this, current))
            {
                // The rest of the paragraph runs from the caret to the end. Example: caret at 5 in
                // a paragraph of length 12 gives (5, 7).
                CiN.Kie rest = (CiN.Kie)(location.Location, current.yFXb() - location.Location);
                H5N.B5e newParagraph;
                if (UIyz().Hyperlink != null)
                {
                    HrEf.OrEd style = UIyz();
                    int index = location.ParagraphIndex;
                    // Starting from the current paragraph and working back, this reads the style
                    // at offset 0 of each paragraph until one has no hyperlink. If none does, a
                    // copy of the current style with Hyperlink cleared is used.
                    while (index >= 0 && style.Hyperlink != null)
                    {
                        style = Data[index].vIsT(0);
                        index--;
                    }

                    if (style.Hyperlink != null)
                    {
                        style = UIyz().RIAw();
                        style.Hyperlink = null;
                    }

                    newParagraph = qrE3.irEG.IIAP(style);
                }
                else
                {
                    // Without a hyperlink, the new paragraph is a copy of the rest of the text,
                    // carrying the current style.
                    newParagraph = current.KIs6(rest, true, UIyz(), true);
                }

                // The rest is cut from the current paragraph only after the new paragraph was
                // built from it. The caret then moves to the start of the inserted paragraph.
                current.oIsh(rest);
                Data.TIxy(location.ParagraphIndex + 1, newParagraph, default(xrnm.wrnp));
                RI5w();
                xIyL(SetSelectionMode.Location, false, (LrEU.TextPosition)(location.ParagraphIndex + 1, 0), null, true, false, false);
                nI5b(true);
            }
        }
    }
}
