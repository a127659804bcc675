/*
 * Builds and drives the row and column actions of Ovz: y7Uv creates eleven hrkq entries, each
 * bound to a field such as C7oe, and groups them into up to three Vrk8.mrka lists, while j7UX
 * enables or disables those fields through fchP using the predicates further down. Event handlers
 * either resolve a position from C7hR() through AY7S or read the current indices from EYO7() and
 * JYO2(), then forward to methods such as U7Qd, t7Q9, r7Qx and C7QQ. B7LH() gates the row group
 * and U7Qd, while every column predicate returns false when D7LD() is true.
 */
using Qvl;
using Xvf;
using System;
using Fng;
using System.Linq;
using fraD;
using Qw3;
using udi;
using Kdn;
using System.Collections.Generic;
using xcU;
using Okr;
using CBW;
using Ndh;
using Quaratia.Platform.Controls;
using IIB;
using Ydi;
using LSu;
using TBx;
using iCD;
using tTy;
using Gvg;
using NC9;
using urkG;
using DfF;

namespace tTy
{
    public partial class Ovz : ACY<KCI>
    {
        private void y7Uv()
        {
            // Each entry pairs one of the fields that j7UX later enables with a text obtained
            // through nf1.i2JE; the third argument is null for all eleven.
            C7o7 = new hrkq(C7oe, nf1.i2JE(xraI.qESJ(116840)), null);
            g7oG = new hrkq(x7o1, nf1.i2JE(xraI.qESJ(116878)), null);
            W7oO = new hrkq(R7ou, nf1.i2JE(xraI.qESJ(116912)), null);
            R7o2 = new hrkq(f7ol, nf1.i2JE(xraI.qESJ(86930)), null);
            T7og = new hrkq(T7oR, nf1.i2JE(xraI.qESJ(116936)), null);
            j7oq = new hrkq(M7oi, nf1.i2JE(xraI.qESJ(116962)), null);
            o7oY = new hrkq(l7o3, nf1.i2JE(xraI.qESJ(116992)), null);
            j7on = new hrkq(L7oF, nf1.i2JE(xraI.qESJ(87036)), null);
            w7oc = new hrkq(O7oS, nf1.i2JE(xraI.qESJ(117022)), null);
            I7oI = new hrkq(L7o5, nf1.i2JE(xraI.qESJ(117058)), null);
            T7oE = new hrkq(o7oy, nf1.i2JE(xraI.qESJ(117096)), null);

            // allActions always starts with C7o7 and g7oG; each optional group is appended after
            // an hrkq.ycLs entry.
            List<hrkq> allActions = new List<hrkq>();
            allActions.Add(C7o7);
            allActions.Add(g7oG);

            var columnActions = new List<hrkq>();
            var rowActions = new List<hrkq>();

            if (B7LH())
            {
                hrkq[] rowOptions =
                    new[] { W7oO, R7o2, T7og, j7oq };

                allActions.Add(hrkq.ycLs);
                allActions.AddRange(rowOptions);
                rowActions.AddRange(rowOptions);
            }

            // The column list gets T7oE at its head, but T7oE is never added to allActions, so of
            // these lists only s7or holds it.
            if (SYGd())
            {
                hrkq[] columnOptions = new []
                    { o7oY, j7on, w7oc, I7oI };

                allActions.Add(hrkq.ycLs);
                allActions.AddRange(columnOptions);

                columnActions.Add(T7oE);
                columnActions.AddRange(columnOptions);
            }

            // g7hz is rebuilt on every call, whereas L7oj and s7or are assigned only when their
            // group was added and otherwise keep whatever they held before.
            g7hz = new Vrk8.mrka(null);
            g7hz.dcLr(allActions.ToArray());

            if (rowActions.Any())
            {
                L7oj = new Vrk8.mrka(null);
                L7oj.dcLr(rowActions.ToArray());
            }

            if (columnActions.Any())
            {
                s7or = new Vrk8.mrka(null);
                s7or.dcLr(columnActions.ToArray());
            }
        }

        /// <summary>
        /// When Client.hFYT() is false all eleven fields are disabled; otherwise C7oe, x7o1 and
        /// l7o3 are enabled outright and the rest depend on a predicate, with minCol fed to F7Qe,
        /// r7Qu, i7QR and O7Qi and maxCol fed to H7QS, S7Qy, x7QJ and O7Q4.
        /// </summary>
        private void j7UX(int minCol, int maxCol)
        {
            bool clientIsSettings = Client.hFYT();

            C7oe.fchP(clientIsSettings);
            x7o1.fchP(clientIsSettings);

            R7ou.fchP(clientIsSettings ? F7Qe(minCol) : false);
            f7ol.fchP(clientIsSettings ? r7Qu(minCol) : false);

            T7oR.fchP(clientIsSettings ? i7QR(minCol) : false);
            M7oi.fchP(clientIsSettings ? O7Qi(minCol) : false);

            l7o3.fchP(clientIsSettings);
            L7oF.fchP(clientIsSettings ? H7QS(maxCol) : false);

            O7oS.fchP(clientIsSettings ? S7Qy(maxCol) : false);
            L7o5.fchP(clientIsSettings ? x7QJ(maxCol) : false);

            o7oy.fchP(clientIsSettings ? O7Q4(maxCol) : false);
        }

        /// <summary>
        /// The handlers from here to T7Qj resolve the position of C7hR() through AY7S and pass
        /// First to U7Qd, q7Q6 or r7Qx, or Second to t7Q9, u7Qm or C7QQ.
        /// </summary>
        private void O7UB(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            F7QK(position.First, position.Second);
        }

        private void f7Ub(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            LinkToPage(position.First, position.Second);
        }

        private void D7UN(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            U7Qd(position.First);
        }

        private void f7U0(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            q7Q6(position.First);
        }

        private void k7UC(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            // Targets the index one lower, e.g. First 3 gives r7Qx(3, 2); J7U8 below targets the
            // index one higher.
            r7Qx(position.First, position.First - 1);
        }

        private void J7U8(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            r7Qx(position.First, position.First + 1);
        }

        private void c7Ut(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            t7Q9(position.Second);
        }

        private void s7Uz(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            u7Qm(position.Second);
        }

        private void b7Qr(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            C7QQ(position.Second, position.Second - 1);
        }

        private void T7Qj(object sender, EventArgs e)
        {
            var position = AY7S(C7hR());

            C7QQ(position.Second, position.Second + 1);
        }

        /// <summary>
        /// If YYOY() is not the very same object as C7hR(), TYOn and HY7F run inside the scope
        /// returned by tY75(), which is disposed before the property is written; in both cases
        /// kwG.AYfM then receives the control's current Text and RY7V() runs last.
        /// </summary>
        private void R7Q7(object sender, EventArgs e)
        {
            if (!ReferenceEquals(YYOY(), C7hR()))
            {
                using (tY75())
                {
                    TYOn(C7hR());
                    HY7F(new ValueTypes.ValuePair<int, int>(EYGN(), JYO2()));
                }
            }

            Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(C7hR(),
                        kwG.AYfM,
                        C7hR().Text);

            RY7V();
        }

        /// <summary>
        /// These handlers use the current indices from EYO7() and JYO2() instead of a control
        /// position; the +1 variants target the next index, e.g. EYO7() 2 gives U7Qd(3).
        /// </summary>
        private void X7QG(object sender, EventArgs e) => U7Qd(EYO7());

        private void A7QO(object sender, EventArgs e) => U7Qd(EYO7() + 1);

        private void o7Q2(object sender, EventArgs e) => e7Qs(wY7Q());

        private void R7Qg(object sender, EventArgs e) => r7Qx(EYO7(), EYO7() - 1);

        private void F7Qq(object sender, EventArgs e) => r7Qx(EYO7(), EYO7() + 1);

        private void D7QY(object sender, EventArgs e) => t7Q9(JYO2());

        private void C7Qn(object sender, EventArgs e) => t7Q9(JYO2() + 1);

        private void q7Qc(object sender, EventArgs e) => y7QU(EY7U());

        private void Y7QI(object sender, EventArgs e) => C7QQ(JYO2(), JYO2() - 1);

        private void Q7QE(object sender, EventArgs e) => C7QQ(JYO2(), JYO2() + 1);

        /// <summary>
        /// Most predicates below reject -1, and I2CZ() and K2C4() act as upper bounds for row and
        /// column indices.
        /// </summary>
        private bool F7Qe(int row) => row != -1 && B7LH();

        private bool j7Q1(int row) => B7LH() && row != s7LZ().I2CZ();

        private bool r7Qu(params int[] selectedRows) => Q7Ql(selectedRows);

        /// <summary>
        /// False for an empty sequence, or when any entry is -1 or equals I2CZ(); one such entry
        /// fails the whole set.
        /// </summary>
        private bool Q7Ql(IEnumerable<int> rows)
        {
            return rows.Any() && !rows.Contains(-1) &&
                !rows.Contains(s7LZ().I2CZ());
        }

        /// <summary>
        /// row &gt; 0 excludes both 0 and -1, and the row must also differ from I2CZ().
        /// </summary>
        private bool i7QR(int row)
        {
            return row > 0 && (row != s7LZ().I2CZ());
        }

        /// <summary>
        /// True only below I2CZ() - 1: with I2CZ() 5, rows 0 to 3 pass and 4 fails.
        /// </summary>
        private bool O7Qi(int row)
        {
            return row != -1 && row < s7LZ().I2CZ() - 1;
        }

        private bool w7Q3(int column) => column != -1 && !D7LD();

        private bool H7QF(int column)
        {
            return column != -1 && column != s7LZ().K2C4() && !D7LD();
        }

        private bool H7QS(params int[] selectedColumns) => o7Q5(selectedColumns);

        /// <summary>
        /// Besides rejecting K2C4() itself, this fails when the number of given columns equals
        /// K2C4(); with the single column passed by j7UX that happens whenever K2C4() is 1.
        /// </summary>
        private bool o7Q5(IEnumerable<int> columns)
        {
            return columns.Any() && !columns.Contains(s7LZ().K2C4()) &&
                columns.Count() != s7LZ().K2C4() && !D7LD();
        }

        /// <summary>
        /// Column 0 and -1 fail here, as does K2C4().
        /// </summary>
        private bool S7Qy(int column) => column > 0 && column != s7LZ().K2C4() && !D7LD();

        /// <summary>
        /// With K2C4() 4, columns 0 to 2 pass.
        /// </summary>
        private bool x7QJ(int column)
        {
            return column != -1 && column < s7LZ().K2C4() - 1 && !D7LD();
        }

        /// <summary>
        /// Also requires C7hR() to be a Uvj, so o7oy stays disabled for any other control.
        /// </summary>
        private bool O7Q4(int column) => column != -1 && !D7LD() && C7hR() is Uvj;

        /// <summary>
        /// Does nothing unless B7LH() is true; otherwise builds an hcJ for s7LZ() at the given row
        /// and the column from JYO2(), sets Eqrv(true), passes it to u7Lr and attaches f7L7 and
        /// p7LO through lgzs and Ngzm before r7Ug receives it.
        /// </summary>
        private void U7Qd(int row)
        {
            if (B7LH())
            {
                var dialog = new hcJ(s7LZ(), row, JYO2(), true);
                dialog.Eqrv(true);

                u7Lr(dialog);

                dialog.lgzs(new EventHandler(f7L7));
                dialog.Ngzm(new EventHandler(p7LO));

                r7Ug(dialog);
            }
        }

        /// <summary>
        /// Passes I2CZ() as the row to U7Qd; with checkCell it then takes YYOY(), and when that is
        /// non-null and wY7e(JYO2()) is false writes sYOI() into kwG.AYfM and calls RY7V(). The
        /// early B7LH() return skips the cell step as well.
        /// </summary>
        public void N7Qk(bool checkCell)
        {
            if (!B7LH())
                return;

            U7Qd(s7LZ().I2CZ());

            if (!checkCell)
                return;

            var w = YYOY();

            if (w == null)
                return;

            if (!wY7e(JYO2()))
            {
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(w,
                             kwG.AYfM,
                             sYOI());

                RY7V();
            }
        }

        /// <summary>
        /// Returns without action when D7LD() is true; otherwise passes K2C4() to t7Q9, an index
        /// that H7QF, S7Qy and o7Q5 reject.
        /// </summary>
        public void Q7QA()
        {
            if (D7LD())
                return;

            t7Q9(s7LZ().K2C4());
        }

        /// <summary>
        /// Gathers the given row indices into an array for e7Qs; f7U0 passes a single one.
        /// </summary>
        private void q7Q6(params int[] indices) => e7Qs(indices);
    }
}
