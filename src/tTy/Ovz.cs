/*
 * Handles pointer-driven reordering of grid columns, and the matching row-drag state. A left press
 * on a column records where it was grabbed. Movement of more than two units turns the press into a
 * drag, and each later move maps the pointer to a target index. Release commits the move only for
 * an active drag whose target differs, then clears the state. The edge-scroll helpers nudge the
 * view while the pointer is outside the list area, and G7Ul steps the current cell toward the
 * pointer. The fields c7hV and e7hN hold the dragged column and row and are null when idle.
 */
namespace tTy
{
    public partial class Ovz : NC9.ACY<iCD.KCI>
    {
        #region Methods
        private void M7U1(irxv.srxh a)
        {
            // Scrolling happens only while the pointer a7hT lies outside the band from X 30 to the
            // grid width, or outside the control height.
            if (a7hT.X > 30d && a7hT.X <= GridList.wYFn().Width && a7hT.Y > 0d && a7hT.Y <= Height)
                return;

            // Each call moves a fifth of the given delta, so a.X of 50 scrolls by 10.
            irxv.srxh offset = (irxv.srxh)new System.ValueTuple<double, double>(a.X / 5d, 0d);
            // The clamp keeps U7ha + n7hM between 0 and the content width, so V7Uy is asked only
            // for a point inside the content.
            U7ha = global::MathUtilities.MathExtensions.Clamp(U7ha + offset.X, -n7hM, GridList.EYFe().Width - n7hM);
            C7hW = V7Uy(U7ha + n7hM);
            H29.T2R view = GridList;
            view.IYFq(view.uYFg() + offset);
            GridList.Content.WYUT(false, false);
        }

        private void u7Uu(irxv.srxh a)
        {
            // This is the vertical counterpart, with BYGZ() as the top edge instead of 0.
            if (a7hT.X > 0d && a7hT.X <= GridList.wYFn().Width && a7hT.Y > BYGZ() && a7hT.Y <= Height)
                return;

            irxv.srxh offset = (irxv.srxh)new System.ValueTuple<double, double>(0d, a.Y / 5d);
            // The clamp keeps g7hB + m7hX between 0 and the content height before B7UJ maps it to
            // a row.
            g7hB = global::MathUtilities.MathExtensions.Clamp(g7hB + offset.Y, -m7hX, GridList.EYFe().Height - m7hX);
            T7hp = B7UJ(g7hB + m7hX);
            H29.T2R view = GridList;
            view.IYFq(view.uYFg() + offset);
            GridList.Content.WYUT(false, false);
        }

        private void G7Ul(irxv.srxh a)
        {
            // Row -1 stands for the header row when xYOe() is true.
            int row = xYOe() ? -1 : mYgq.First;
            int column = mYgq.Second;
            DrxM.prxs bounds = pY7k(row, column).YYQa();
            if (row != -1)
            {
                // Body-cell bounds are moved down by BYGZ() and back by the scroll offset into
                // control coordinates; header bounds are used unchanged.
                bounds.Y = bounds.Y + BYGZ();
                bounds.Location = bounds.Location - ScrollState;
            }

            irxv.srxh point = a7hT;
            point.X = point.X - 30d;

            // Each axis steps at most one column and one row per call, toward the side of the
            // bounds the pointer lies past.
            int columnStep = 0;
            if (point.X > bounds.Right || point.X > Width)
                columnStep = 1;
            else if (point.X < bounds.Left || point.X < 0d)
                columnStep = -1;

            int rowStep = 0;
            if (point.Y > bounds.Bottom)
                rowStep = 1;
            else if (point.Y < bounds.Top)
                rowStep = -1;

            if (columnStep == 0 && rowStep == 0)
                return;

            column = column + columnStep;
            row = row + rowStep;
            // The row stays within -1 to EYGN() and the column within 0 to n7L4().
            if (row < -1)
                row = -1;
            if (row > EYGN())
                row = EYGN();
            if (column < 0)
                column = 0;
            if (column > n7L4())
                column = n7L4();

            Qw3.kwG cell = pY7k(row, column);
            if (cell == null)
                return;
            CYO3(cell);
            // When the target is the header row, PY7R receives the first body row of that column
            // instead of the header cell.
            PY7R(row == -1 ? pY7k(0, column) : cell, false);
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool R7LN()
        {
            Qvl.Uvj column = c7hV;
            return column != null && column.x7Ur();
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool e7LC()
        {
            Ovz.HaB row = e7hN;
            return row != null && row.IOwD();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool V7Lt()
        {
            // This is true for a pressed column that has not started dragging; R7LN covers the
            // active drag.
            return c7hV != null && !c7hV.x7Ur();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool d7hr()
        {
            return e7hN != null && !e7hN.IOwD();
        }

        private void q7UR(Qvl.Uvj a, double b)
        {
            c7hV = a;
            j7hw = a.Width;
            int index = a.IFSF();
            A7hP = index;
            C7hW = index;
            // With widths 100 and 80, index 2 and spacing 1, W7hH = 180 + 1 = 181.
            W7hH = System.Linq.Enumerable.Sum(System.Linq.Enumerable.Take<double>(CYGL(), A7hP)) + System.Math.Max(0, A7hP - 1) * MFw4();
            // n7hM is the content X of the press point, so later U7ha = x - n7hM is the
            // displacement since the press.
            n7hM = 30d + W7hH + b;
            U7ha = 0d;
            Host.IYTe(srkn.frkx.pc9Q(), false);
        }

        private void H7Ui(Ovz.HaB a, double b)
        {
            e7hN = a;
            B7hv = a.Height;
            int index = a.OOwa();
            r7hD = index;
            T7hp = index;
            // The row start is index times the dragged row's height, because every row is taken to
            // share that height.
            e7hb = r7hD * B7hv;
            m7hX = e7hb + b;
            g7hB = 0d;
            Host.IYTe(srkn.frkx.pc9Q(), false);
        }

        private void b7U3()
        {
            TYOn(null);
            e7hN.AOwp(true);
            GridList.Content.WYUT(false, false);
        }

        private void y7UF(bool a = false)
        {
            // The reorder runs only when a commit is requested and the target row differs from the
            // source.
            if (a && r7hD != T7hp)
            {
                r7Qx(r7hD, T7hp);
                nY7l();
            }
            Host.VYT1();
            e7hN.AOwp(false);
            e7hN = null;
            GridList.Content.WYUT(false, false);
        }

        private void L7US()
        {
            c7hV.r7Uj(true);
            if (TFED())
            {
                ETb.pTV header = (object)eY2Q.YYUQ(c7hV.IFSF()) as ETb.pTV;
                if (header != null)
                    header.i7ob(true);
            }
            TYOn(null);
            GridList.Content.WYUT(false, false);
        }

        private void H7U5(bool a = false)
        {
            if (a)
            {
                int visibleColumns = System.Linq.Enumerable.Count<NC9.ACY<iCD.KCI>.frhG>(Columns) - (SYGd() ? 1 : 0);
                // A target at or past the visible column count, or equal to the source, does not
                // move anything; the dragged column is reselected instead.
                if (A7hP != C7hW && C7hW < visibleColumns)
                {
                    C7QQ(A7hP, C7hW);
                }
                else
                {
                    TYOn(c7hV);
                    HY7F(new ValueTypes.ValuePair<int, int>(EYGN(), JYO2()));
                }
            }
            Host.VYT1();
            c7hV.r7Uj(false);
            if (TFED())
            {
                ETb.pTV header = (object)eY2Q.YYUQ(c7hV.IFSF()) as ETb.pTV;
                if (header != null)
                    header.i7ob(false);
            }
            c7hV = null;
            GridList.Content.WYUT(false, false);
        }

        /// <summary>
        /// Example with widths 100, 80, 60, spacing 1 and a = 150: the first column ends at 130, so
        /// left becomes 131; 150 &lt; 211, so the result is 1.
        /// </summary>
        private int V7Uy(double a)
        {
            double left = 30d;
            int index = 0;
            foreach (double width in CYGL())
            {
                // When SYGd() is true, the walk stops before the last column, so it is never a
                // target.
                if (SYGd() && index + 1 == System.Linq.Enumerable.Count<double>(CYGL()) - 1)
                    break;
                if (a < left + width)
                    break;
                left = left + (width + MFw4());
                index = index + 1;
            }
            return System.Math.Min(index, n7L4());
        }

        private int B7UJ(double a)
        {
            // Example: height 20 and a = 45 give 2.25, which truncates to row 2.
            return (int)global::MathUtilities.MathExtensions.Clamp(a / e7hN.Height, 0d, EYGN());
        }

        private void n7U4(object a, K7T.C7v b)
        {
            if (b.CqSd() != Quaratia.Platform.AxMouseButtons.Left)
                return;
            Qvl.Uvj column = a as Qvl.Uvj;
            if (column == null || (object)column != (object)YYOY())
                return;
            // Only a single click starts a column press; repeated clicks are ignored.
            if (b.UqSA() != 1L)
                return;
            if (!ColumnsEnabled)
                return;
            // When SYGd() is true, the last column cannot be grabbed.
            if (SYGd() && column.IFSF() == System.Linq.Enumerable.Count<double>(CYGL()) - 1)
                return;
            q7UR(column, b.Location.X);
        }

        private void h7Ud(object a, K7T.C7v b)
        {
            // Moving without the left button cancels only presses that never became drags.
            if (!l50.i5Q.Left(b.CqSd()))
            {
                if (V7Lt())
                    H7U5(false);
                if (d7hr())
                    y7UF(false);
                return;
            }

            if (V7Lt() || R7LN())
            {
                irxv.srxh location = b.Location;
                double x = location.X + ScrollState.X;
                U7ha = x - n7hM;
                // The two-unit threshold keeps a plain click from starting a drag.
                if (V7Lt() && System.Math.Abs(U7ha) > 2d)
                    L7US();
                if (R7LN())
                {
                    C7hW = V7Uy(x);
                    GridList.Content.WYUT(false, false);
                }
                return;
            }

            if (d7hr() || e7LC())
            {
                irxv.srxh location = b.Location;
                // y is measured in content coordinates below the header, matching m7hX.
                double y = location.Y + ScrollState.Y - BYGZ();
                g7hB = y - m7hX;
                if (d7hr() && System.Math.Abs(g7hB) > 2d)
                    b7U3();
                if (e7LC())
                {
                    T7hp = B7UJ(y);
                    GridList.Content.WYUT(false, false);
                }
            }
        }

        private void x7Uk(object a, K7T.C7v b)
        {
            LYGB(false);
            // A press that never became a drag is ended with no commit.
            if (V7Lt() || R7LN())
                H7U5(R7LN());
            if (d7hr() || e7LC())
                y7UF(e7LC());
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool E7h7()
        {
            // This is true whenever wYOC() differs from the control width.
            return !(wYOC() == Width);
        }
        #endregion
    }
}
