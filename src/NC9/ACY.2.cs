/*
 * Builds grid rows with one text cell per column, inserts them into GridList, routes mouse events
 * from cells and rows into selection logic, and refits cell widths on layout. LYj8 and mYj0 go
 * through DYjt and vYjz. When UYGI() holds, oY7r wraps each cell in a padded frame and NY7O
 * attaches the mouse handlers to that frame, and OnLayoutUpdated later unwraps the frame to size
 * the inner cell. While the scope returned by bY77 is open, qY7G only records a pending refresh
 * instead of calling uYL4. gY7g sets zY2t, which sY7q needs before calling CYO3, and it toggles
 * lY28, which blocks sY7Y.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using B7o;
using cwp;
using Dix;
using eCr;
using FHt;
using Quaratia.Platform.Controls;
using gHU;
using K7T;
using OUX;
using P57;
using Qw3;
using sO9;
using GridDefinitions;
using Ywq;
using zCf;
using NrVy;
using wrnp = xrnm.wrnp;

namespace NC9
{
    public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Gwu, kCd
    {
        /// <summary>
        /// Inserts a row built from the given texts at the specified index.
        /// </summary>
        public AwM LYj8(IEnumerable<string> texts, int index, bool emphasized = false)
        {
            // The row is fully built, and mY7j has already run, before it goes into GridList.
            var row = DYjt(texts, emphasized);
            GridList.InsertItem(index, row);
            if (UYGI())
                iY7y();
            // Inside a bY77 scope this only sets vY2N and returns.
            qY7G();
            return row;
        }

        /// <summary>
        /// Appends a row built from the given texts after the current last row.
        /// </summary>
        public AwM mYj0(params string[] texts)
        {
            // GetItemCount() used as the index puts the row after the last one; on an empty list
            // that index is 0.
            return LYj8(texts, GridList.GetItemCount(), false);
        }

        /// <summary>
        /// Creates a row with one cell per text.
        /// </summary>
        private AwM DYjt(IEnumerable<string> texts, bool emphasized = false)
        {
            // Each value's position in the array becomes its column index in vYjz.
            string[] values = jHD.T2ep<string>(texts);
            var row = new AwM(false, MFw4(), true, null);
            // Every cell of the row gets this one height from RFwy(), and mY7j receives it too.
            double height = RFwy();
            for (int i = 0; i < values.Length; i++)
                row.lYUx(vYjz(values[i], height, i, emphasized), true);
            mY7j(height);
            return row;
        }

        /// <summary>
        /// Creates the cell for the given column.
        /// </summary>
        protected kwG vYjz(string text, double height, int column, bool emphasized)
        {
            // The column definition at this index supplies the Width that sizes the cell.
            var columnInfo = vYGx()[column];
            var cell = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            cell.bYLx(false);
            cell.Text = text;
            cell.LYL7(new wrnp(columnInfo.Width, height));
            // Emphasized cells use the AnWW variant of FYG6(); other cells use FYG6() as it is.
            cell.Font = !emphasized ?
 FYG6() : FYG6().AnWW();
            cell.Trimming = AxStringTrimming.EllipsisCharacter;
            // For ucCS() columns the full text is also stored under kwG.AYfM; OnLayoutUpdated
            // fills this in for cells that still lack it.
            if (columnInfo.ucCS())
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(cell, kwG.AYfM, text);
            // In framed mode the cell returns inside its frame, so only unframed first-column
            // cells get the 10-unit left padding below.
            if (UYGI())
                return oY7r(cell);
            if (column == 0)
                cell.PYL2(new prKz(10d, 0d, 0d, 0d));
            return cell;
        }

        /// <summary>
        /// Wraps a cell in a padded frame.
        /// </summary>
        private UIBase oY7r(MCy cell)
        {
            // The cell shrinks by the padding size so that cell plus padding keeps the original
            // size; e.g. a cell 120 wide with padding 8 wide becomes 112 wide.
            cell.LYL7(cell.tYLj() - uY2V.Size);
            var frame = new UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(prKz))
            {
                Height = Math.Max(cell.Height, cell.fYLJ()),
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = cell,
                Visible = cell.SYLQ(),
                Padding = uY2V
            };
            // NY7O is called here, so only framed cells get the table's mouse handlers.
            NY7O(frame);
            return frame;
        }

        private void mY7j(double height)
        {
            kwG column;
            // IFE9 receives the height and RY2f's current child count, and RY2f gains a child only
            // when IFE9 returns non-null.
            if ((column = IFE9(height, RY2f.SYUU())) != null)
            {
                RY2f.lYUx(column, true);
            }
        }

        [SpecialName]
        public double BYGZ()
        {
            // LY2U's height wins when LY2U exists; otherwise eY2Q counts only when TFED() holds
            // and eY2Q exists, and the result is 0 if neither applies.
            if (LY2U != null)
                return LY2U.Height;
            return 0 + (!TFED() ? 0 : (eY2Q == null ? 0 : eY2Q.Height));
        }

        [SpecialName]
        private bool dYGW()
        {
            return RY2b;
        }

        [SpecialName]
        private void vYGw(bool value)
        {
            RY2b = value;
        }

        [SpecialName]
        private bool OYGa()
        {
            return vY2N;
        }

        [SpecialName]
        private void TYGH(bool value)
        {
            vY2N = value;
        }

        /// <summary>
        /// The first call sets RY2b, clears vY2N and returns an action that runs NYGr when
        /// disposed; a nested call while RY2b is set returns null, which a using block accepts.
        /// </summary>
        protected Disposal.DisposableAction bY77()
        {
            if (!dYGW())
            {
                vYGw(true);
                TYGH(false);
                return new Disposal.DisposableAction(new FHJ(NYGr), null);
            }
            return null;
        }

        private void qY7G()
        {
            // While deferred, the refresh is only recorded in vY2N; otherwise uYL4 runs at once
            // with rYOt().
            if (dYGW())
            {
                TYGH(true);
                return;
            }
            uYL4(rYOt());
        }

        /// <summary>
        /// Subscribes the table's mouse handlers to a cell.
        /// </summary>
        private void NY7O(Gwu cell)
        {
            cell.MouseDown += gY7g;
            cell.eYhz(sY7q);
            cell.DYhv(PY72);
            cell.eYmH(sY7Y);
        }

        /// <summary>
        /// Double-click handler: it only works while yYLP() and ColumnsEnabled hold, and it first selects
        /// the clicked row if it is not already selected.
        /// </summary>
        private void PY72(object sender, C7v e)
        {
            if (!yYLP())
            {
                return;
            }

            var row = sender as SCR;
            if (row == null || !ColumnsEnabled)
            {
                return;
            }
            // A row that is not already YYOY() is selected inside the tY75() scope, and HY7F
            // receives the pair (last item index, JYO2()).
            if (YYOY() != row)
            {
                using (tY75())
                {
                    TYOn(row);

                    HY7F(new ValueTypes.ValuePair<int, int>(EYGN(), JYO2()));
                }
            }
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(row, kwG.AYfM, row.Text);
            KYgj = false;
            RY7V();
        }

        [SpecialName]
        public void iY2r(EventHandler<C7v> handler)
        {
            // gY7g raises these handlers before any of its own logic.
            VY20.Add(handler, true);
        }

        [SpecialName]
        public void GY2j(EventHandler<C7v> handler)
        {
            VY20.Remove(handler);
        }

        [SpecialName]
        public void sY2G(EventHandler<H55> handler)
        {
            // sY7Y raises these first; if rqFE() is true afterwards, the table does nothing more.
            PY2C.Add(handler, true);
        }

        [SpecialName]
        public void EY2O(EventHandler<H55> handler)
        {
            PY2C.Remove(handler);
        }

        [SpecialName]
        private bool kYGD()
        {
            return lY28;
        }

        [SpecialName]
        private void GYGp(bool value)
        {
            lY28 = value;
        }

        [SpecialName]
        public bool KYGX()
        {
            return zY2t;
        }

        [SpecialName]
        public void LYGB(bool value)
        {
            zY2t = value;
        }

        void gY7g(object sender, C7v e)
        {
            // If BqSW() is true after the subscribers have run, the table's own handling is
            // skipped.
            VY20.Raise(sender, e);
            if (e.BqSW())
            {
                return;
            }
            if (e.CqSd() == AxMouseButtons.Right)
            {
                return;
            }
            // With columns disabled, clicks on whole rows are ignored, but clicks on cells still
            // go on.
            if (!ColumnsEnabled && sender is SCR)
            {
                return;
            }
            kwG cell = sender as kwG;
            // Setting zY2t lets sY7q continue this press; sY7q clears zY2t on any event that is
            // not a left-button one.
            LYGB(true);
            // Shift, together with mYGF() and an existing YYOY(), goes to CYO3 instead of starting
            // a new selection.
            if (mYGF() && KeyExtensions.HasShift(O78.jq5V().TFR2()) && YYOY() != null)
            {
                CYO3(cell);
                return;
            }
            // Pressing the current YYOY() again only toggles lY28, which makes sY7Y stop early
            // while it is set.
            if (cell == YYOY())
            {
                GYGp(!kYGD());
                return;
            }
            bool isRow = cell is SCR;
            using (isRow ? tY75() : null)
            {
                // The second argument is true unless Control is held.
                oY7u(cell, !KeyExtensions.HasControl(O78.jq5V().TFR2()));
                if (isRow)
                {
                    HY7F(new ValueTypes.ValuePair<int, int>(EYGN(), JYO2()));
                }
                GYGp(true);
                GridList.Focus();
            }
        }

        private void sY7q(object sender, C7v e)
        {
            // This goes on into CYO3 only while zY2t is set and the left button is the one
            // reported; any other event clears zY2t.
            if (!KYGX() || e.CqSd() != AxMouseButtons.Left)
            {
                LYGB(false);
                return;
            }
            CYO3(sender as kwG);
        }

        private void sY7Y(object sender, H55 e)
        {
            PY2C.Raise(sender, e);
            if (e.rqFE())
            {
                return;
            }
            if (!yYLP())
            {
                return;
            }
            // No YYOY(), lY28 set, or JYO2() listed in IYg7 each stop the update.
            if (YYOY() == null)
            {
                return;
            }
            if (kYGD())
            {
                return;
            }
            if (IYg7.Contains(JYO2()))
            {
                return;
            }

            ValueTypes.ValuePair<int, int> position = AY7S(sender as kwG);
            // A First value of -1 from AY7S means the sender has no position, so nothing is
            // updated.
            if (position.First == -1)
                return;
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(YYOY(), kwG.AYfM, sYOI());
            KYgj = false;
            RY7V();
        }

        [SpecialName]
        protected int EYGN()
        {
            // The result is -1 when GridList is empty.
            return GridList.GetItemCount() - 1;
        }

        /// <summary>
        /// Fits the header and every row's cells to the column widths.
        /// </summary>
        protected override void OnLayoutUpdated()
        {
            // The header is resized only when its child count equals the column count, so YYUQ(i)
            // exists for each column; QYUJ(true) and cYU4() bracket the width changes.
            if ((LY2U != null) && (LY2U.SYUU() == vYGx().Count))
            {
                LY2U.QYUJ(true);
                for (int i = 0, ii = vYGx().Count; i < ii; ++i)
                    LY2U.YYUQ(i).eYL5(vYGx()[i].Width);
                LY2U.cYU4();
            }

            foreach (var row in Items)
            {
                row.QYUJ(true);
                int count = vYGx().Count;
                // When SYGd() holds, the last column is left out.
                if (SYGd())
                    count -= 1;

                for (int i = 0; i < count; i++)
                {
                    double offset = 0;
                    kwG cell = row.YYUQ(i);
                    // A framed cell holds its content at child 0; when that content is an AwM, its
                    // first child is sized, narrowed by the negative OYLS() of its second child if
                    // there is one.
                    if (UYGI())
                    {
                        cell = cell.YYUQ(0);
                        var panel = cell as AwM;
                        if (panel != null)
                        {
                            cell = panel.YYUQ(0);
                            if (panel.SYUU() > 1)
                                offset = -panel.YYUQ(1).OYLS();
                        }
                    }
                    // E.g. Width 120, second-child OYLS() 16 and padding width 8 give 120 - 16 =
                    // 104, then 104 - 8 = 96.
                    double width = vYGx()[i].Width + offset;
                    cell.eYL5(width - (!UYGI() ? 0 : uY2V.Width));
                    // A cell in a ucCS() column without a stored AYfM value gets its current text,
                    // read through a cast to MCy.
                    if (vYGx()[i].ucCS() && Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(cell, kwG.AYfM) == null)
                        Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(cell, kwG.AYfM, ((MCy)cell).Text);
                }
                row.cYU4();
            }

            // WYUT runs after every row is refitted and before the base layout update.
            WYUT(false, false);
            base.OnLayoutUpdated();
        }

        [SpecialName]
        public bool uYGC()
        {
            return KY2z;
        }

        [SpecialName]
        public void QYG8(bool value)
        {
            KY2z = value;
        }

        [SpecialName]
        public bool zYGz()
        {
            return RYgr;
        }

        [SpecialName]
        public void OYOr(bool value)
        {
            RYgr = value;
        }
    }
}
