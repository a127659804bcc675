/*
 * Places a block of cells into a grid and handles the grid's right-click menus. O7UK takes a
 * jagged array of CellData and adjusts each cell for its target position. It wraps the block in a
 * pcf.Wcd region and, unless the region reports Pqjv, builds header and cell edit objects for it
 * before passing the region to r7Ug. Region and header events come back to the private handlers
 * here, which reselect cells through TYOn and CYO3. Right-click handling stores the clicked
 * element in N7ht through U7hi, so C7hR and ShowContextMenu read the same element, and b7UD
 * decides whether a menu applies at all.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using tPY;
using iCD;
using Mc3;
using Qw3;
using Dvd7;
using ocs;
using GcT;
using Kdn;
using CL3;
using KhF;
using pcf;
using irxv;
using Vrk8;
using DrkD;
using crkW = Quaratia.Commands.Shortcuts.CommandShortcut;
using urk9;
using ycS;
using csbc;
using fic3;
using P57;
using xcU;
using K7T;
using Ey7p;
using XYi3;
using Quaratia;
using ygtJ;
using JRX;
using ALT;
using NC9;
using uSN;
namespace tTy
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Drawing;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Windows.Forms;
    using global::System.Xml.Linq;
    using global::Newtonsoft.Json;
    using global::Newtonsoft.Json.Linq;
    public partial class Ovz : ACY<KCI>
    {
        /// <summary>
        /// Returns without change when YYOY() is null, when the source gives no CellData[][] or an
        /// empty one, or when ColumnsEnabled is false and EYO7() is -1. A row offset of -1 is
        /// therefore accepted only when ColumnsEnabled is true.
        /// </summary>
        public void O7UK()
        {
            if (YYOY() == null)
                return;
            JRX.CellData[][] rows = B7o.O78.jq5V().LFRS().gFIG().OquX((fraD.xraI.qESJ(116572))) as JRX.CellData[][];
            if (rows == null || rows.Length == 0)
                return;
            int columnOffset = JYO2();
            int rowOffset = EYO7();
            bool hasHeader = ColumnsEnabled;
            if (!hasHeader && rowOffset == -1)
                return;
            for (int row = 0; row < rows.Length; row++)
            {
                JRX.CellData[] cells = rows[row];
                for (int column = 0; column < cells.Length; column++)
                {
                    // Each cell is passed to e7L3 with its target position, which is the index
                    // plus the offset: row 1 and column 2 with offsets 3 and 4 become (4, 6). When
                    // e7L3 returns null, the value s7LZ().h2C0 gives for that position is used
                    // instead, so every slot of rows is refilled before the region is built.
                    System.Nullable<JRX.CellData> value = e7L3(cells[column], row + rowOffset, column + columnOffset);
                    cells[column] = value.HasValue ? value.GetValueOrDefault() : s7LZ().h2C0(row + rowOffset, column + columnOffset);
                }
            }
            pcf.Wcd region = new pcf.Wcd(this.s7LZ(), rows, columnOffset, rowOffset, hasHeader);
            u7Lr(region);
            // P7UZ is attached to both region events, so either event reselects the region's
            // cells.
            region.lgzs(new System.EventHandler(this.P7UZ));
            region.Ngzm(new System.EventHandler(this.P7UZ));
            // When Pqjv returns true, the region stays registered through u7Lr but gets no edit
            // objects, and r7Ug is not called.
            if (region.Pqjv())
                return;
            Mc3.scG elements = new Mc3.scG();
            int firstColumn = s7LZ().K2C4();
            int firstRow = s7LZ().I2CZ();
            // One column header is made for each of Iq7n, numbered from s7LZ().K2C4(). Row headers
            // follow from I2CZ() in the same way, and each header kind gets its own pair of
            // handlers.
            for (int n = 0; n < region.Iq7n; n++)
            {
                ocs.kcP columnHeader = new ocs.kcP(s7LZ(), firstColumn + n, false);
                columnHeader.lgzs(new System.EventHandler(this.N7UM));
                columnHeader.Ngzm(new System.EventHandler(this.e7Uw));
                elements.Add((CL3.EditBase)columnHeader);
            }
            for (int p = 0; p < region.Iq7c; p++)
            {
                xcU.hcJ rowHeader = new xcU.hcJ(s7LZ(), firstRow + p, -1, false);
                rowHeader.lgzs(new System.EventHandler(this.B7UW));
                rowHeader.Ngzm(new System.EventHandler(this.f7UP));
                elements.Add((CL3.EditBase)rowHeader);
            }
            foreach (int key in region.sq7Y.Keys)
            {
                // WqjH(true) is set on the list once any key left of firstColumn has an s2Ck entry
                // whose v201 is true. The object for each key is placed at row -1.
                if (key < firstColumn && s7LZ().s2Ck(key).v201())
                    elements.WqjH(true);
                elements.Add((CL3.EditBase)new GcT.ocv(s7LZ(), -1, key, region.sq7Y[key], w7UU(key), c7UQ(key), false));
            }
            for (int v = 0; v < rows.Length; v++)
            {
                JRX.CellData[] cells = rows[v];
                for (int x = 0; x < cells.Length; x++)
                {
                    // Cell objects are positioned from the region's YqjC and Uqjt origin, while
                    // w7UU and c7UQ receive the index within the row.
                    elements.Add((CL3.EditBase)new GcT.ocv(s7LZ(), region.YqjC() + v, region.Uqjt() + x, cells[x], w7UU(x), c7UQ(x), false));
                }
            }
            // The full list goes to the region through zqjN before r7Ug receives the region.
            region.zqjN(elements);
            r7Ug(region);
        }

        /// <summary>
        /// Shows nothing when b7UD finds no coordinates for b. Otherwise b is stored before its
        /// type is checked, so isHeader reflects b itself. If lY7L rejects the position, b is
        /// selected with TYOn; KCI elements do this inside a tY75() scope and also call HY7F with
        /// EYGN() and JYO2(). The menu shown is s7or for KCI elements and g7hz otherwise.
        /// </summary>
        public override void ShowContextMenu(irxv.srxh a, kwG b)
        {
            System.Nullable<ValueTypes.ValuePair<int, int>> d = b7UD(b);
            if (!d.HasValue)
                return;
            ValueTypes.ValuePair<int, int> S = d.Value;
            U7hi(b);
            bool isHeader = C7hR() is KCI;
            if (!lY7L(S.First, S.Second))
            {
                // A using statement on a null expression is legal in C# and disposes nothing, so
                // other elements run without the tY75 scope.
                using (isHeader ? tY75() : null)
                {
                    TYOn(b);
                    if (isHeader)
                        HY7F(new ValueTypes.ValuePair<int, int>(EYGN(), JYO2()));
                }
            }
            b.GYUw(a, isHeader ? s7or : g7hz);
        }

        private void l7Uf(object a, System.EventArgs b)
        {
            ycS.Vcn C = a as ycS.Vcn;
            Y7Lj(C);
        }

        private void h7UT(object a, System.EventArgs b)
        {
            ycS.Vcn C = a as ycS.Vcn;
            // Same as l7Uf, except that Y7Lj is skipped when SFsj() reports true.
            if (C.SFsj())
                return;
            Y7Lj(C);
        }

        private void P7UZ(object a, System.EventArgs b)
        {
            pcf.Wcd Z = a as pcf.Wcd;
            // Both lookups run inside one tY75() scope. TYOn receives the cell at YqjC/Uqjt first,
            // and CYO3 receives the cell at Kq7O/Dq7g after it.
            using (tY75())
            {
                TYOn(pY7k(Z.YqjC(), Z.Uqjt()));
                CYO3(pY7k(Z.Kq7O(), Z.Dq7g()));
            }
        }

        /// <summary>
        /// This and the three header handlers below first clear the selection with TYOn(null), then
        /// pass the header's Row or Column on.
        /// </summary>
        private void f7UP(object a, System.EventArgs b)
        {
            TYOn(null);
            xcU.hcJ P = a as xcU.hcJ;
            hYjB(P.Row);
        }

        private void B7UW(object a, System.EventArgs b)
        {
            TYOn(null);
            xcU.hcJ R = a as xcU.hcJ;
            i7LG(R, false, true);
        }

        private void e7Uw(object a, System.EventArgs b)
        {
            TYOn(null);
            ocs.kcP e = a as ocs.kcP;
            D7LE(e.Column);
        }

        private void N7UM(object a, System.EventArgs b)
        {
            TYOn(null);
            ocs.kcP v = a as ocs.kcP;
            x7LI(v.Column);
        }

        private kwG C7hR()
        {
            return N7ht;
        }

        /// <summary>
        /// Stores a as N7ht, which C7hR returns, then calls j7UX with the pair AY7S derives from
        /// it. ShowContextMenu and d7Ua call this before anything that reads C7hR.
        /// </summary>
        private void U7hi(kwG a)
        {
            N7ht = a;
            ValueTypes.ValuePair<int, int> cell = AY7S(C7hR());
            j7UX(cell.First, cell.Second);
        }

        private void d7Ua(irxv.srxh a, HaB b)
        {
            mrka menu = L7oj;
            if (menu == null)
                return;
            // Looks up the element at b.OOwa() with 0 as the second coordinate. A missing L7oj
            // menu or a null lookup ends the call early.
            kwG cell = pY7k(b.OOwa(), 0);
            if (cell == null)
                return;
            U7hi(cell);
            A7LS(b);
            b.GYUw(a, menu);
        }

        private void Y7UH(object a, K7T.C7v b)
        {
            // Only the right button is handled. fqSw(true) is set on the event before the menu
            // opens at b.Location for the sender, which is cast to kwG.
            if (b.CqSd() == Quaratia.Platform.AxMouseButtons.Right)
            {
                b.fqSw(true);
                kwG qS = (kwG)a;
                ShowContextMenu(b.Location, qS);
            }
        }

        private void U7UV(object a, P57.H55 b)
        {
            // Sets kqFe to true exactly when b7UD yields no coordinates, which is the case in
            // which ShowContextMenu returns without a menu.
            b.kqFe(!b7UD((kwG)a).HasValue);
        }

        private System.Nullable<ValueTypes.ValuePair<int, int>> b7UD(kwG a)
        {
            // A KCI element gets no coordinates while ColumnsEnabled is false or s7or is null;
            // s7or is the menu ShowContextMenu would show for it. Any element whose second
            // coordinate wY7e accepts is also excluded.
            if ((a is KCI) && (!ColumnsEnabled || s7or == null))
                return null;
            ValueTypes.ValuePair<int, int> cell = AY7S(a);
            if (wY7e(cell.Second))
                return null;
            return new System.Nullable<ValueTypes.ValuePair<int, int>>(cell);
        }

        /// <summary>
        /// Creates eleven irkI entries and stores each in its own field. Each entry wraps a
        /// separate EditCommand that has no shortcuts and gets its click handler through ncof.
        /// </summary>
        private void W7Up()
        {
            urk9.EditCommand menu1 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu1.ncof(new System.EventHandler(f7Ub));
            C7oe = new irkI(fraD.xraI.qESJ(116586), menu1, null, null, null, null);
            urk9.EditCommand menu2 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu2.ncof(new System.EventHandler(O7UB));
            x7o1 = new irkI(fraD.xraI.qESJ(116610), menu2, null, null, null, null);
            urk9.EditCommand menu3 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu3.ncof(new System.EventHandler(D7UN));
            R7ou = new irkI(fraD.xraI.qESJ(116630), menu3, null, null, null, null);
            urk9.EditCommand menu4 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu4.ncof(new System.EventHandler(f7U0));
            f7ol = new irkI(fraD.xraI.qESJ(116652), menu4, null, null, null, null);
            urk9.EditCommand menu5 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu5.ncof(new System.EventHandler(k7UC));
            T7oR = new irkI(fraD.xraI.qESJ(116674), menu5, null, null, null, null);
            urk9.EditCommand menu6 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu6.ncof(new System.EventHandler(J7U8));
            M7oi = new irkI(fraD.xraI.qESJ(116688), menu6, null, null, null, null);
            urk9.EditCommand menu7 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu7.ncof(new System.EventHandler(c7Ut));
            l7o3 = new irkI(fraD.xraI.qESJ(116706), menu7, null, null, null, null);
            urk9.EditCommand menu8 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu8.ncof(new System.EventHandler(s7Uz));
            L7oF = new irkI(fraD.xraI.qESJ(116734), menu8, null, null, null, null);
            urk9.EditCommand menu9 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu9.ncof(new System.EventHandler(b7Qr));
            O7oS = new irkI(fraD.xraI.qESJ(116762), menu9, null, null, null, null);
            urk9.EditCommand menu10 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu10.ncof(new System.EventHandler(T7Qj));
            L7o5 = new irkI(fraD.xraI.qESJ(116786), menu10, null, null, null, null);
            urk9.EditCommand menu11 = new urk9.EditCommand(null, null, System.Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>());
            menu11.ncof(new System.EventHandler(R7Q7));
            o7oy = new irkI(fraD.xraI.qESJ(116812), menu11, null, null, null, null);
        }
    }
}
