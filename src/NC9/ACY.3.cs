/*
 * Handles in-place editing and cell selection for a grid built from widget trees. The current cell
 * is a row index (the grid list's selection; -1 means cells come from LY2U) plus a column index
 * kept in fYgG. FYOG, TYOg and rY7i turn row or column changes into a widget for oY7u, which
 * records the pair in kY2m and raises the change event. Editor children get text-change and key
 * handlers attached and detached in matching pairs. bFEo turns key presses into keeping, reverting
 * or moving the cell.
 */
using System;
using Quaratia.Constants;
using Qw3;
using eCr;
using orKY;
using k2w;
using v2g;
using c7p;
using P7V;
using b2b;
using R2e;
using irxv;
using Kdn;
using GridDefinitions;
using Ywq;
using zCf;

namespace NC9
{
    public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Gwu, kCd
    {
        public override void JFSh(kwG widget, string text)
        {
            OYOr(false);
            // If the widget is not itself an MCy, its first child may stand in for it when the
            // F2en check passes. Text is then applied to that container instead.
            MCy container = widget as MCy;
            if (container == null)
            {
                container = FHt.jHD.F2en<kwG>(widget.FYQI()) ? widget.YYUQ(0) as MCy : null;
                if (container != null)
                {
                    widget = container;
                }
            }
            DrKi originalFont = null;
            if (container != null)
            {
                originalFont = container.Font;
                // The container's font is swapped for FYG6() only while the base call runs, then
                // restored below.
                container.Font = FYG6();
            }
            if (widget is SCR)
            {
                originalFont = widget.Font;
            }
            // When YYGy() is true and the saved font is italic, an empty string is passed instead
            // of the text.
            base.JFSh(widget, !YYGy() || originalFont == null || !originalFont.Italic ? text : "");
            if (container != null)
            {
                container.Font = originalFont;
            }
            T2W last = (T2W)widget.YYUQ(widget.SYUU() - 1);
            // Centres the last child vertically, rounding down. For example, a height of 30 and a
            // child height of 17 give floor(6.5) = 6.
            last.Y = Math.Floor((widget.Height - last.Height) / 2d);
        }

        protected override void sFSe(T2W child)
        {
            base.sFSe(child);
            // Each subscription here must be undone in FFSO, or a removed child keeps calling iY7c
            // and KY7n.
            if (child.qYul() is k2S textBox)
            {
                textBox.DFSU(new EventHandler(iY7c));
            }
            if (B7o.O78.HqyR())
            {
                child.KeyPress += new EventHandler<z7M>(KY7n);
            }
        }

        private void KY7n(object sender, z7M e)
        {
            PYjp(e);
        }

        protected override void FFSO(T2W child)
        {
            base.FFSO(child);
            if (child.qYul() is k2S textBox)
            {
                textBox.tFSA(new EventHandler(iY7c));
            }
            if (B7o.O78.HqyR())
            {
                child.uYKc(new EventHandler<z7M>(KY7n));
            }
        }

        protected override void bFEo(object sender, y7K args)
        {
            // A key already marked handled is ignored. When UYGI() is false, the grid list's own
            // editor handling takes over.
            if (args.sqFt())
            {
                return;
            }
            if (!UYGI())
            {
                GridList.HandleEditorKeyDown((T2W)sender, args);
                return;
            }
            // Clears KYgj and QYG8 at the start; each branch below sets them again as needed.
            KYgj = false;
            QYG8(false);
            T2W editor = (T2W)sender;
            kwG widget = editor.xYQN();
            T2V textBox = (T2V)editor.qYul();
            if (widget == null || textBox == null)
            {
                throw new NullReferenceException(string.Format(fraD.xraI.qESJ(393004), widget == null, textBox == null));
            }
            string text = ((k2S)textBox).Text;
            AxKeys key = args.sqFb();
            // Up and Down move focus back to the grid list and let XYjD move the cell. The key is
            // marked handled.
            if (key == AxKeys.Up || key == AxKeys.Down)
            {
                KYgj = true;
                if (GridList == null)
                {
                    throw new NullReferenceException(fraD.xraI.qESJ(393058));
                }
                GridList.Focus();
                XYjD(args);
                args.CqFz(true);
            }
            else if (args.sqFb() == AxKeys.Escape)
            {
                // Escape restores the text box to the widget's stored AYfM value. If the widget is
                // an MCy, the value comes from its parent.
                QYG8(true);
                if (widget is MCy)
                {
                    widget = widget.xYQN();
                }
                if (widget == null)
                {
                    throw new NullReferenceException(fraD.xraI.qESJ(393086));
                }
                ((k2S)textBox).Text = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(widget, kwG.AYfM);
            }
            // Enter and Escape always count as handled. Tab and DbeRoman count only when cY2X
            // rejects the text, which was read before any Escape restore.
            args.CqFz(args.sqFt() || args.sqFb() == AxKeys.Enter || args.sqFb() == AxKeys.Escape);
            args.CqFz(args.sqFt() || ((args.sqFb() == AxKeys.Tab || args.sqFb() == AxKeys.DbeRoman) && !cY2X.Invoke(text)));
            if (!args.sqFt())
            {
                return;
            }
            // Unchanged text (equal to the stored AYfM value) sets QYG8 to true.
            if (text == Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(widget, kwG.AYfM))
            {
                QYG8(true);
            }
            KYgj = true;
            if (GridList == null)
            {
                throw new NullReferenceException(fraD.xraI.qESJ(393126));
            }
            GridList.Focus();
            // The first child of the widget is passed to nFrK and then to lYUx before the value is
            // committed.
            if (widget.SYUU() != 0)
            {
                kwG firstChild = widget.YYUQ(0);
                widget.nFrK(firstChild);
                widget.lYUx(firstChild, true);
            }
            // When zYGz() holds, the edit is committed: RY7V runs and sYOI()'s text for the
            // current cell is written back to AYfM.
            if (zYGz())
            {
                RY7V();
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(widget, kwG.AYfM, sYOI());
                OYOr(false);
                return;
            }
            // Enter otherwise advances one row, stopping at the last one. With 5 items, row 3
            // moves to 4, but row 4 stays put.
            if (args.sqFb() == AxKeys.Enter && EYO7() < GridList.GetItemCount() - 1)
            {
                FYOG(EYO7() + 1);
            }
        }

        private void iY7c(object sender, EventArgs e)
        {
            k2S textBox = (k2S)sender;
            T2W editor = ((t2r)textBox).WFSY();
            if (editor == null)
            {
                // A text box with no editor counts as unchanged.
                QYG8(true);
                return;
            }
            kwG widget = editor.xYQN();
            QYG8(textBox.Text == Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(widget, kwG.AYfM));
        }

        public void VY7I(int index)
        {
            // Adds without duplicates, so a single lY7E call fully removes an index.
            if (!IYg7.Contains(index))
            {
                IYg7.Add(index);
            }
        }

        public void lY7E(int index)
        {
            IYg7.Remove(index);
        }

        public bool wY7e(int index)
        {
            return IYg7.Contains(index);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int EYO7()
        {
            return GridList.SelectedIndex;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void FYOG(int value)
        {
            if (GridList.SelectedIndex == value)
            {
                return;
            }
            // Outside oY7u (KYgO false) and when UYGI() holds, a row change goes through rY7i with
            // the current column. That way the selected widget and kY2m stay in step.
            if (!KYgO && UYGI())
            {
                rY7i(value, JYO2());
                return;
            }
            GridList.SelectedIndex = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int JYO2()
        {
            return fYgG;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void TYOg(int value)
        {
            if (JYO2() == value)
            {
                return;
            }
            // Inside oY7u only the field is stored. Calling rY7i here would re-enter oY7u.
            if (KYgO)
            {
                fYgG = value;
                return;
            }
            rY7i(EYO7(), value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public kwG YYOY()
        {
            // A column of -1 means no current widget. Row -1 takes the cell from LY2U, and any
            // other row takes it from bYO9().
            if (JYO2() == -1)
            {
                return null;
            }
            if (EYO7() == -1)
            {
                return LY2U.YYUQ(JYO2());
            }
            return bYO9().YYUQ(JYO2());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void TYOn(kwG value)
        {
            oY7u(value, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void uY2g(EventHandler value)
        {
            BYg2.Add(value, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void TY2q(EventHandler value)
        {
            BYg2.Remove(value);
        }

        private void NY71()
        {
            BYg2.Raise(this, EventArgs.Empty);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string sYOI()
        {
            return TY7A(EYO7(), JYO2());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool xYOe()
        {
            return YYOY() is SCR;
        }

        private void oY7u(kwG widget, bool select = true)
        {
            // Re-selecting the current widget, including null when none is current, does nothing,
            // and no event is raised.
            if (ReferenceEquals(widget, YYOY()))
            {
                return;
            }
            // KYgO stays set while row and column are written, so FYOG and TYOg store values
            // directly instead of calling back into rY7i.
            KYgO = true;
            ValueTypes.ValuePair<int, int> region = AY7S(widget);
            mYgq = region;
            FYOG(region.First);
            TYOg(region.Second);
            // The extra suffix is added only when a null widget is selected.
            kY2m.lc8S = string.Format(fraD.xraI.qESJ(393174), region.First, region.Second, (!select || widget != null) ? "" : fraD.xraI.qESJ(393200));
            if (select)
            {
                kY2m.Clear();
            }
            if (widget != null)
            {
                kY2m.Ic8j(region.First, region.Second);
            }
            else if (select)
            {
                LYGB(false);
            }
            iY7y();
            // KYgO is cleared before nY7l and the change event run, so handlers see the finished
            // row and column and can change the selection again.
            KYgO = false;
            nY7l();
            NY71();
        }

        public void nY7l()
        {
            PY7R(YYOY(), true);
        }

        protected void PY7R(kwG widget, bool topLevel = false)
        {
            if (widget == null)
            {
                return;
            }
            srxh bounds = widget.yYQp();
            // For a top-level widget in row -1, the bounds are moved to Y = 0 and shifted right by
            // the host's yFxh() X. The hcIq result plus 10 is then passed to the host's LYTy.
            if (EYO7() == -1 && topLevel)
            {
                bounds.Y = 0d;
                bounds.X += GridList.Host.yFxh().X;
            }
            GridList.Host.LYTy(widget.Size.hcIq(bounds) + 10d, true);
        }

        protected void rY7i(int rowIndex, int columnIndex)
        {
            // When SYGd() holds, the last LY2U column always resolves to LY2U's own child. For
            // example, with 4 LY2U children, column 3 forces the row to -1.
            if (SYGd() && columnIndex == LY2U.SYUU() - 1)
            {
                rowIndex = -1;
            }
            if (rowIndex != -1)
            {
                TYOn(columnIndex != -1 ? FHt.jHD.S21S<kwG>(GridList, rowIndex).YYUQ(columnIndex) : null);
                return;
            }
            TYOn(columnIndex != -1 ? FHt.jHD.S21S<kwG>(LY2U, columnIndex) : null);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void wYOu(int value)
        {
            // Changes only one part of kY2m's region and calls HY7F only when that part really
            // changes. QYOR does the same for the other part.
            ValueTypes.ValuePair<int, int> region = kY2m.Cc8n();
            if (value == region.Second)
            {
                return;
            }
            region.Second = value;
            HY7F(region);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void QYOR(int value)
        {
            ValueTypes.ValuePair<int, int> region = kY2m.Cc8n();
            if (value == region.First)
            {
                return;
            }
            region.First = value;
            HY7F(region);
        }
    }
}
