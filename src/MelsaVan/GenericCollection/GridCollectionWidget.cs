/*
 * Handles keyboard navigation and typing in a grid, and reorders, adds and removes its rows and
 * columns. The key handler runs in order: Tab and Shift+Tab handling, then arrow keys, then keys
 * that start editing. When a typed key starts editing, it sets KY2B and leaves the key unhandled,
 * so the later HandleTextInput call puts the typed text into the first text editor found under
 * YYOY() and clears the flag. MoveColumn keeps the header rows, the column list vYGx() and every
 * row's cells in the same order.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

namespace MelsaVan.GenericCollection
{
    public abstract partial class GridCollectionWidget<TBase> : GridDefinitions.GridDefinition
        where TBase : Ywq.Gwu, zCf.kCd
    {
        /// <summary>
        /// Does nothing if sqFt() is true or YYOY() is null, and marks the key handled through CqFz
        /// only where a move or edit took place.
        /// </summary>
        private void ToReviseHGridKeyHandel(P7V.y7K keyParame)
        {
            if (keyParame.sqFt())
                return;

            if (YYOY() == null)
                return;

            //IF TAB or SHIFT + TAB
            if (keyParame.sqFb() == AxKeys.Tab || keyParame.sqFb() == (AxKeys.Cancel | AxKeys.Back | AxKeys.Shift))
            {
                Qw3.kwG curRoot = YYOY();
                // wasEditing is read before focus moves, so the commit after a successful move
                // still runs even though HFdY() may change meanwhile.
                bool wasEditing = HFdY();

                if (HFdY())
                {
                    if (!(curRoot is eCr.MCy))
                    {
                        // A root that is not eCr.MCy is replaced by its first child only if that
                        // child casts to eCr.MCy; a failed cast gives null and keeps the root.
                        Qw3.kwG firstRow = FHt.jHD.F2en<Qw3.kwG>(curRoot.FYQI()) ? curRoot.YYUQ(0) as eCr.MCy : null;
                        if (firstRow != null)
                            curRoot = firstRow;
                    }

                    // The text widget is taken from the last child of curRoot.
                    var textwidget = (b2b.T2V) ((k2w.T2W) curRoot.YYUQ(curRoot.SYUU() - 1)).qYul();
                    // If the text equals the value stored in the AYfM property, QYG8(true) is
                    // called.
                    if (((v2g.k2S) textwidget).Text == global::Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(curRoot, Qw3.kwG.AYfM))
                        QYG8(true);

                    // When cY2X rejects the text, the method returns before any move, and the key
                    // is not marked handled.
                    if (cY2X != null && !cY2X.Invoke(((v2g.k2S) textwidget).Text))
                        return;

                    bYG2().Focus();
                }

                if (curRoot.SYUU() != 0)
                {
                    Qw3.kwG firstChild = curRoot.YYUQ(0);
                    curRoot.nFrK(firstChild);
                    curRoot.lYUx(firstChild, true);
                }

                bool moved = true;
                int colCount = FHt.jHD.Count((object) Columns);
                int rowCount = bYG2().GetItemCount();

                if (keyParame.sqFb() == AxKeys.Tab)
                {
                    // lastIndex is the highest column from which Tab still moves right. With 5
                    // columns it is 3, so column 3 goes to 4 and column 4 wraps to column 0 of the
                    // next row. With SYGd() on a real row it drops to 2, so column 4 is skipped.
                    // On row -1 while editing with uYGC() false, it rises to 4, which permits one
                    // further move from column 4.
                    int lastIndex = colCount - 2;
                    if (SYGd() && EYO7() != -1)
                        lastIndex--;
                    else if (SYGd() && EYO7() == -1 && wasEditing && !uYGC())
                        lastIndex++;

                    if (JYO2() <= lastIndex)
                    {
                        TYOg(JYO2() + 1);
                    }
                    else if (EYO7() < rowCount - 1)
                    {
                        TYOg(0);
                        FYOG(EYO7() + 1);
                    }
                    else
                    {
                        // On the last cell of the last row nothing moves, which also skips the
                        // commit below.
                        moved = false;
                    }
                }
                else
                {
                    if (JYO2() > 0)
                    {
                        TYOg(JYO2() - 1);
                    }
                    else if (EYO7() > -1)
                    {
                        // FYOG runs first, so EYO7() in the next line is the new row. Moving from
                        // row 0 to row -1 lands on column colCount - 1 even when SYGd() is true.
                        FYOG(EYO7() - 1);
                        TYOg(SYGd() && EYO7() != -1 ? colCount - 2 : colCount - 1);
                    }
                    else
                    {
                        moved = false;
                    }
                }

                if (wasEditing && moved)
                {
                    // Commits the edit by copying sYOI() into the AYfM property before RY7V() is
                    // called.
                    global::Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(YYOY(), Qw3.kwG.AYfM, sYOI());
                    RY7V();
                }

                // When not editing and unable to move, the key stays unhandled, so Tab can leave
                // the grid.
                keyParame.CqFz(wasEditing || moved);
            }

            // While editing, arrow keys and typed keys are left to the editor.
            if (HFdY())
                return;

            // With Shift held and mYGF() true, the arrows move the selection from kY2m.Cc8n()
            // instead of the current cell; First is the row and Second is the column.
            bool useSelection = mYGF() && Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2());
            ValueTypes.ValuePair<int, int> selection = default(ValueTypes.ValuePair<int, int>);
            if (useSelection)
                selection = kY2m.Cc8n();

            //handle the arrow keys
            switch (keyParame.bqSG())
            {
                //IF Left Arrow
                case AxKeys.Left:
                {
                    int column = useSelection ? selection.Second : JYO2();
                    if (column <= 0)
                        return;

                    if (useSelection)
                        wYOu(selection.Second - 1);
                    else
                        TYOg(JYO2() - 1);

                    keyParame.CqFz(true);
                    return;
                }
                //IF Up Arrow
                case AxKeys.Up:
                {
                    int row = useSelection ? selection.First : EYO7();
                    // When AYGR() is true, Up may reach row -1; otherwise it stops at row 0.
                    if (row <= (AYGR() ? -1 : 0))
                        return;

                    if (useSelection)
                        QYOR(selection.First - 1);
                    else
                        FYOG(EYO7() - 1);

                    keyParame.CqFz(true);
                    return;
                }
                //IF Right Arrow
                case AxKeys.Right:
                {
                    int column = useSelection ? selection.Second : JYO2();
                    // Right stops at the last column, Count(Columns) - 1.
                    if (column >= FHt.jHD.Count((object) Columns) - 1)
                        return;

                    if (useSelection)
                        wYOu(selection.Second + 1);
                    else
                        TYOg(JYO2() + 1);

                    keyParame.CqFz(true);
                    return;
                }
                //IF Down Arrow
                case AxKeys.Down:
                {
                    int row = useSelection ? selection.First : EYO7();
                    // Down stops at the last row, GetItemCount() - 1.
                    if (row >= bYG2().GetItemCount() - 1)
                        return;

                    if (useSelection)
                        QYOR(selection.First + 1);
                    else
                        FYOG(EYO7() + 1);

                    keyParame.CqFz(true);
                    return;
                }
            }

            // Typing starts an edit only if yYLP() is true, the current column is not in IYg7, and
            // no modifier other than Shift is held.
            if (!yYLP())
                return;

            if (IYg7.Contains(JYO2()))
                return;

            if (keyParame.MqSj() != AxKeys.None && keyParame.MqSj() != AxKeys.Shift)
                return;

            // Typing a character starts editing the current cell
            AxKeys key = keyParame.bqSG();
            // Letters, top-row and numpad digits, and the two OEM punctuation ranges are checked
            // through bqSG(), while Space, Enter and F2 are checked through sqFb().
            bool startsEditing = (key >= AxKeys.A && key <= AxKeys.Z)
                                 || keyParame.sqFb() == AxKeys.Space
                                 || keyParame.sqFb() == AxKeys.Enter
                                 || keyParame.sqFb() == AxKeys.F2
                                 || (key >= AxKeys.D0 && key <= AxKeys.D9)
                                 || (key >= AxKeys.NumPad0 && key <= AxKeys.NumPad9)
                                 || (key >= AxKeys.OemSemicolon && key <= AxKeys.OemTilde)
                                 || (key >= AxKeys.OemOpenBrackets && key <= AxKeys.OemQuotes);
            if (!startsEditing)
                return;

            // The cell's AYfM value is set from sYOI() before RY7V() is called; QYG8 and KYgj are
            // cleared first.
            global::Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(YYOY(), Qw3.kwG.AYfM, sYOI());
            QYG8(false);
            KYgj = false;
            RY7V();

            // For any key but Enter, KY2B is set and the key is left unhandled, so the matching
            // text input event reaches HandleTextInput. Enter is consumed here.
            if (keyParame.sqFb() != AxKeys.Enter)
            {
                KY2B = true;
                return;
            }

            keyParame.CqFz(true);
        }

        public void HandleTextInput(c7p.z7M a)
        {
            // Acts only once after a key started an edit. The flag is cleared and the event is
            // marked handled even when no editor is found.
            if (!KY2B)
                return;

            var textEditor = FindTextEditor(YYOY());
            if (textEditor != null)
                ((v2g.k2S) textEditor).Text = a.Text;

            KY2B = false;
            a.Jq57(true);
        }

        private b2b.T2V FindTextEditor(Qw3.kwG cur)
        {
            // Depth-first search. A k2w.T2W ends the search of its branch, and yields null if its
            // qYul() is not a b2b.T2V, in which case the parent moves on to its next child.
            var textWidget = cur as k2w.T2W;
            if (textWidget != null) //IF TEXT WIDGET
                return textWidget.qYul() as b2b.T2V;

            foreach (Qw3.kwG child in cur.FYQI())
            {
                var editor = FindTextEditor(child);
                if (editor != null)
                    return editor;
            }

            return null;
        }

        private void ApplyEditFlag()
        {
            GYGp(KYgj);
        }

        protected virtual void PaintHeaderCorner(object sender, N7s.v7P e)
        {
            lrbk.FrbA g = e.OqSN();
            DrxM.prxs bounds = OY2L.CYQ8();
            // The width is clamped to at least 1 before drawing.
            bounds.Width = Math.Max(1d, bounds.Width);

            ControlState state = ControlState.Normal;
            if (!yYLP())
                state = state | ControlState.Disabled;

            g7i.Q7X info = new g7i.Q7X();
            info.Iqsw(bounds.Vcjt(0));
            info.PqsL(ControlContext.Form);
            info.nqsK(ControlSize.Regular);
            info.Pqsx(ControlType.GridHeader);
            info.Jqsb(false);
            info.State = state;
            info.Text = "";

            hOX.TOf.fqMz(g, info, false, false, false, 3d);
        }

        public void RemoveRow(int index)
        {
            // The new value passed to uYL4 subtracts the removed row's fYLJ() and
            // bYG2().QYee().Height. Both are read before row.Dispose().
            Qw3.kwG row = FHt.jHD.S21S<Qw3.kwG>(bYG2(), index);
            bYG2().RemoveItem(row);
            uYL4(fYLJ() - row.fYLJ() - bYG2().QYee().Height);
            row.Dispose();

            // If RY2f has any children, its last child is detached and disposed, and
            // LY2K.WYUT(false, false) is called in between.
            if (FHt.jHD.F2en<Qw3.kwG>(RY2f))
            {
                Qw3.kwG last = FHt.jHD.Last<Qw3.kwG>(RY2f);
                RY2f.nFrK(last);
                LY2K.WYUT(false, false);
                last.Dispose();
            }
        }

        public void MoveColumn(int from, int to)
        {
            // The insert index applies after removal. For columns A,B,C,D with from 1 and to 3,
            // removing B leaves A,C,D, and inserting at 3 gives A,C,D,B. The headers, vYGx() and
            // each row all use these same two steps.
            Qw3.kwG header = LY2U.YYUQ(from);
            LY2U.nFrK(header);
            LY2U.cYU9(to, header, true);

            // When TFED() is true, the second header row eY2Q is reordered the same way.
            if (TFED())
            {
                Qw3.kwG extraHeader = eY2Q.YYUQ(from);
                eY2Q.nFrK(extraHeader);
                eY2Q.cYU9(to, extraHeader, true);
            }

            var column = vYGx()[from];
            vYGx().RemoveAt(from);
            vYGx().Insert(to, column);

            for (int i = 0; i < bYG2().GetItemCount(); i++)
            {
                var row = (cwp.AwM) FHt.jHD.S21S<Qw3.kwG>(bYG2(), i);
                Qw3.kwG cell = row.YYUQ(from);
                row.nFrK(cell);
                row.cYU9(to, cell, true);
            }

            if (SYGd())
            {
                Qw3.kwG last = FHt.jHD.Last<Qw3.kwG>(LY2U);
                LY2U.nFrK(last);
                LY2U.lYUx(last, true);
            }

            // Only columns between from and to change position, so only that span is renumbered
            // through fcCu. From 3 to 1, indices 1, 2 and 3 are updated.
            int end = Math.Max(from, to);
            for (int k = Math.Min(from, to); k <= end; k++)
            {
                vYGx()[k].fcCu(k);
            }
        }

        public void MoveRow(int from, int to)
        {
            // Only the children of Content are reordered; no other list is updated here.
            Qw3.kwG content = bYG2().Content;
            Qw3.kwG row = content.YYUQ(from);
            content.nFrK(row);
            content.cYU9(to, row, true);
        }

        public cwp.AwM AddRow(params string[] strings)
        {
            return AddRowValues(strings, false);
        }

        public cwp.AwM AddRowValues(IEnumerable<string> values, bool flag = false)
        {
            // Appends by passing the current item count as the insert index to LYj8.
            return LYj8(values, bYG2().GetItemCount(), flag);
        }
    }
}
