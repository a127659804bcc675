/*
 * Handles the structural and value edits of a grid of rows and columns. Each structural change is
 * built as an edit object, passed to Rh71, given two EventHandler callbacks through DvwS and DvwY,
 * and submitted with dhb1. Row and column deletions are grouped into one RepeaterEditGroup that
 * first blanks non-empty cells and then removes the row or column. Backspace and Delete clear the
 * selection through a single edit whose callbacks swap in the resulting selection. Sh7v reacts to
 * a cell value change: it detaches handlers tied to the old value's kind, sets up the new kind and
 * refreshes the text.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace KLs
{
    public partial class Ojz : G0o.j0F<E0c.G0B>
    {
        void ihDr(IEnumerable<int> rows)
        {
            // All per-row edits go into this one group, so the deletion of every row is submitted
            // as a single edit.
            var batch = new RepeaterEdits.Repeaters.RepeaterEditGroup();
            Rh71(batch);
            // Rows are handled from the highest index down, so removing one row never shifts the
            // index of a row still waiting to be removed; for rows {2, 5}, row 5 goes first and
            // row 2 still means the same row.
            foreach (var row in rows.OrderByDescending(i => i))
            {
                for (int column = 0; column < qhoT().dTj8(); column++)
                {
                    // Only non-empty cells get a clearing edit, so empty rows add nothing but the
                    // row removal.
                    if (!string.IsNullOrEmpty(UsM5(row, column)))
                    {
                        var clear = new dhZ.xh4(qhoT(), row, column, "", Jhbj(column), jhbL(column), false);
                        batch.Add(clear);
                    }
                }
                var remove = new RepeaterEdits.Rows.DeleteRowEdit(qhoT(), row, csTk(), false);
                remove.DvwS(new EventHandler(ph7E));
                remove.DvwY(new EventHandler(rh7Q));
                batch.Add(remove);
            }
            // The group is submitted only after all rows are added; qhdM listeners are then told
            // the row indices as passed in, not in the sorted order.
            dhb1(batch);
            qhdM.Raise(this, new uv8.Tvu<int>(rows));
        }
        /// <summary>
        /// Builds a single chl.ghr edit from an index and a count, wires Ch7Z and Nh7C as its two
        /// callbacks, and submits it.
        /// </summary>
        void RhDp(int index, int count)
        {
            var action = new chl.ghr(qhoT(), index, count, csTk());
            Rh71(action);
            action.DvwS(new EventHandler(Ch7Z));
            action.DvwY(new EventHandler(Nh7C));
            dhb1(action);
        }
        /// <summary>
        /// Inserts a column through one edit; NhDj's DeleteColumnEdit wires the same two handlers
        /// in swapped order.
        /// </summary>
        void DhDX(int column)
        {
            var action = new RepeaterEdits.Indexes.InsertColumnEdit(qhoT(), column, true);
            Rh71(action);
            action.DvwS(new EventHandler(Gh7b));
            action.DvwY(new EventHandler(Vh7D));
            dhb1(action);
        }
        /// <summary>
        /// Params convenience over NhDj, so callers can pass column indices inline.
        /// </summary>
        void KhDA(params int[] indices)
        {
            NhDj(indices);
        }
        void NhDj(IEnumerable<int> columns)
        {
            var batch = new RepeaterEdits.Repeaters.RepeaterEditGroup();
            Rh71(batch);
            // Columns are removed from the highest index down for the same reason as rows in ihDr:
            // lower indices stay valid while higher columns go.
            foreach (var column in columns.OrderByDescending(i => i))
            {
                // Columns for which fTj9(column).PTAQ() is true get a GroupColumnEdit first, ahead
                // of clearing their cells.
                if (qhoT().fTj9(column).PTAQ())
                {
                    var reset = new RepeaterEdits.Groups.GroupColumnEdit(qhoT(), column);
                    reset.DvwY(new EventHandler(Ah7w));
                    batch.Add(reset);
                }
                // The loop starts at -1, so the cell at row index -1 is cleared as well when it
                // has text.
                for (int row = -1; row < qhoT().lTjr(); row++)
                {
                    if (!string.IsNullOrEmpty(UsM5(row, column)))
                    {
                        var clear = new dhZ.xh4(qhoT(), row, column, "", Jhbj(row), jhbL(column), false);
                        batch.Add(clear);
                    }
                }
                var remove = new RepeaterEdits.Indexes.DeleteColumnEdit(qhoT(), column, false);
                // Vh7D and Gh7b are wired in the opposite order to DhDX, so deleting a column runs
                // the callbacks that inserting one runs, but reversed.
                remove.DvwS(new EventHandler(Vh7D));
                remove.DvwY(new EventHandler(Gh7b));
                batch.Add(remove);
            }
            dhb1(batch);
        }
        void hhDL(int source, int target)
        {
            var action = new RepeaterEdits.Indexes.MoveColumnEdit(qhoT(), source, target);
            Rh71(action);
            action.DvwS(new EventHandler(sh78));
            action.DvwY(new EventHandler(lh7d));
            dhb1(action);
        }
        /// <summary>
        /// Applies a column setting as one undoable edit; Wh7t and Ah7w push the edit's two stored
        /// values (KvhY and zvhn) to the column's control.
        /// </summary>
        public void LhDz(int column, CF6.oFZ setting)
        {
            var action = new DhD.lhe(qhoT(), column, setting);
            Rh71(action);
            action.DvwS(new EventHandler(Wh7t));
            action.DvwY(new EventHandler(Ah7w));
            dhb1(action);
        }
        void Ah7w(object sender, EventArgs e)
        {
            var action = sender as DhD.lhe;
            (Bs0Y.GetControl(action.Column) as YL7.eLQ).Thd4(action.zvhn());
        }
        void Wh7t(object sender, EventArgs e)
        {
            var action = sender as DhD.lhe;
            (Bs0Y.GetControl(action.Column) as YL7.eLQ).Thd4(action.KvhY());
        }
        /// <summary>
        /// Opens a page picker preset to the cell's current page id; cancelling changes nothing,
        /// choosing a page links it, and an empty choice submits an edit with empty text for the
        /// cell.
        /// </summary>
        void LinkToPage(int row, int column)
        {
            NJk.BJN value = qhoT().eTLs(row, column);
            Guid current = value.cTAz();
            var dialog = new wRW.PRD(Client.rCA5(), current, false);
            if (dialog.Khp2() != AxDialogResult.OK)
            {
                return;
            }
            Guid selected = dialog.gMif();
            if (selected != Guid.Empty)
            {
                var link = Oh7H(selected, row, column);
                dhb1(link);
            }
            else
            {
                var unlink = lh79("", row, column);
                dhb1(unlink);
            }
        }
        /// <summary>
        /// JyKQ returns null when no path is chosen, and eyKR yields no value when the file's
        /// format is not accepted; either case leaves the cell unchanged.
        /// </summary>
        void Ph7h(int row, int column)
        {
            string path = hKg.eKU.JyKQ(true);
            if (path != null)
            {
                var format = hKg.eKU.eyKR(path, true, false, 0, true);
                if (format.HasValue)
                {
                    // The file name is the last segment after splitting on the platform's
                    // directory separator, for example "a/b/pic.png" gives "pic.png" on a system
                    // using '/'.
                    var name = System.Linq.Enumerable.Last(path.Split(Path.DirectorySeparatorChar));
                    var stored = qhoT().VTj3(format.Value, name);
                    var action = ah7V(UJo.BJY.KTLh(stored.First, stored.Second), row, column, false, false, true);
                    dhb1(action);
                }
            }
        }
        /// <summary>
        /// Refreshes the display of the cell named by the clearing edit that raised the event.
        /// </summary>
        void Kh7M(object sender, EventArgs e)
        {
            var action = sender as dhZ.xh4;
            JsTQ(msMf(action.Row, action.Column));
        }
        protected internal override void OnKeyStroke(Cvq.gv7 args)
        {
            // Only Backspace and Delete are handled here; every other key goes to the base class.
            var key = args.evPk();
            if (key != AxKeys.Back && key != AxKeys.Delete)
            {
                base.OnKeyStroke(args);
                return;
            }
            // While IsActive is true the key is left unhandled and nothing is cleared.
            if (IsActive)
            {
                return;
            }
            var ranges = ys0n.Bounds;
            // A range spans cells when either pair of its corner coordinates differs;
            // ((2,3),(2,3)) is a single cell, while ((2,3),(4,3)) spans and blocks the clear.
            var spansCells = ranges.Any(range => range.Second.Second - range.First.Second > 0 || range.Second.First - range.First.First > 0);
            // The clear runs only when there is at least one range and every range is a single
            // cell.
            if (ranges.Any() && !spansCells)
            {
                var action = new LhL.ehj(qhoT(), ys0n, Hsyk().Isg3(), true);
                Rh71(action);
                action.DvwS(new EventHandler(Lh7y));
                action.DvwY(new EventHandler(Lh7y));
                dhb1(action);
            }
            // The key is marked handled even when no edit was built, so it does not reach the base
            // class.
            args.RvPa(true);
        }
        void Lh7y(object sender, EventArgs e)
        {
            var action = sender as LhL.ehj;
            // Nothing is changed when uCYv() is true.
            if (action.uCYv())
            {
                return;
            }
            // The handler is taken off the old selection before replacing it, so the discarded
            // selection no longer calls oshU, and then attached to the new one.
            ys0n.SelectionChanged -= new EventHandler(oshU);
            ys0n = action.YvhK();
            ys0n.SelectionChanged += new EventHandler(oshU);
            Hsyk().fsg1(action.tvhi());
            HsMH();
            RC4n();
        }
        /// <summary>
        /// Subscribers added here are raised by Sh7v with the row, column and final value after a
        /// cell value change.
        /// </summary>
        public void Nhoz(EventHandler<Mjn.ljf> handler)
        {
            xhdw.Add(handler, true);
        }
        public void Eh8w(EventHandler<Mjn.ljf> handler)
        {
            xhdw.Remove(handler);
        }
        void ih7T(ValueTypes.ValuePair<Guid, Guid> ids)
        {
            var cell = qhoT().pTLJ(ids.First, ids.Second);
            NJk.BJN value = qhoT().eTLs(cell.First, cell.Second);
            vzf.wzO page = Client.rCA5().Wm04(value.cTAz());
            // Only a Page value whose page still exists updates the cell text; anything else is
            // ignored.
            if (value.Type != DataType.Page || page == null)
            {
                return;
            }
            vsMe(cell.First, cell.Second, page.rmhH());
        }
        /// <summary>
        /// Runs on the value given by jTjJ, which Sh7v treats as the previous value; for an
        /// existing page it passes the first Uhdt entry at the same row and column to Jmhz and
        /// removes only that entry.
        /// </summary>
        void Dh70(fJF.oJJ change)
        {
            NJk.BJN value = change.jTjJ();
            vzf.wzO page = Client.rCA5().Wm04(value.cTAz());
            if (value.Type != DataType.Page)
            {
                return;
            }
            if (page == null)
            {
                return;
            }
            for (int index = 0; index < Uhdt.Count; index++)
            {
                var entry = Uhdt[index];
                if (change.Row == entry.Row && change.Column == entry.Column)
                {
                    page.Jmhz(entry.py52());
                    Uhdt.RemoveAt(index);
                    return;
                }
            }
        }
        void Sh7v(fJF.oJJ change)
        {
            NJk.BJN value = change.vTjq();
            NJk.BJN previous = change.jTjJ();
            vzf.wzO page = Client.rCA5().Wm04(value.cTAz());
            bool isPage = value.Type == DataType.Page && page != null;
            BmV.ImageAsset format = value.aTjw();
            bool isImage = value.Type == DataType.Image && format != BmV.ImageAsset.Empty;
            StringLiteral literal = value.gTjt();
            bool isLiteral = value.Type == DataType.Literal && literal != null;
            // Handlers tied to the old kind are detached only when the new value is not a usable
            // value of that same kind, so a page replaced by another page keeps its click handler.
            if ((previous.Type == DataType.Page && !isPage)
                || (previous.Type == DataType.Image && !isImage)
                || (previous.Type == DataType.Literal && !isLiteral))
            {
                var editor = OsMN(change.Row, change.Column) as Gnl.Unr;
                if (editor != null)
                {
                    var previousType = previous.Type;
                    if (previousType == DataType.Page)
                    {
                        editor.Click -= new EventHandler<C20.a2t>(Rh7W);
                    }
                    else if (previousType == DataType.Literal)
                    {
                        editor.Click -= new EventHandler<C20.a2t>(rh7m);
                    }
                    else
                    {
                        // The remaining previous kind here is Image, which had hover and leave
                        // handlers as well as a click.
                        editor.Click -= new EventHandler<C20.a2t>(Eh7B);
                        editor.MouseHover -= new EventHandler<QvZ.Sv4>(Ph7J);
                        editor.MouseLeave -= new EventHandler(Ih7q);
                    }
                }
            }
            if (isPage)
            {
                page.AmhL(xh7s(change.Row, change.Column));
                Rh7a(change.Row, change.Column);
                JsTQ(msMf(change.Row, change.Column));
            }
            else if (isImage)
            {
                uh7i(change.Row, change.Column);
                JsTQ(msMf(change.Row, change.Column));
            }
            else if (isLiteral)
            {
                JsTQ(msMf(change.Row, change.Column));
            }
            else if (value.Type == DataType.Page)
            {
                value = new NJk.BJN(string.Empty);
            }
            // After that replacement a Page value here always has an existing page, so Wm04 finds
            // one.
            string text = value.Type == DataType.Page
                ? Client.rCA5().Wm04(value.cTAz()).rmhH()
                : value.PTAL();
            vsMe(change.Row, change.Column, text);
            xhdw.Raise(this, new Mjn.ljf(change.Row, change.Column, value));
        }
    }
}
