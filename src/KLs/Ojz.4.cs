/*
 * Builds the row and column command entries for Ojz, keeps their enabled state in step with the
 * selection, and routes each command to the row or column operation it calls. yhD4 creates the
 * VxTl entries and groups them into up to three GxTp sets. HhDO then enables each entry from edit
 * mode and a predicate on the selected row or column. Handlers take a position either from the
 * cell given by Whor through DsMd or from YsTi and csTk, and pass it on with an offset of 0, +1 or
 * -1. ShDn and rhDU stop when yhoJ() is false, and every column predicate returns false while
 * ghoq() is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RepeaterEdits.Rows;
using E0c;
using G0o;
using jxTc;
using mxTP;
using oP8;
using pjm;
using yxTX;

namespace KLs
{
    public partial class Ojz : j0F<G0B>
    {
        private void yhD4()
        {
            // Each entry pairs a handler object with text looked up through DT1g from a numeric
            // key. HhDO later enables or disables these same handler objects, so the pairing here
            // decides which predicate governs which entry.
            lh89 = new VxTl(ch8n, hVv.VV2.DT1g(wxDc.FxDB.bJku(117190)), null);
            Qh8H = new VxTl(Nh8U, hVv.VV2.DT1g(wxDc.FxDB.bJku(117228)), null);
            sh8F = new VxTl(rh8Y, hVv.VV2.DT1g(wxDc.FxDB.bJku(117262)), null);
            lh8V = new VxTl(Eh86, hVv.VV2.DT1g(wxDc.FxDB.bJku(87318)), null);
            Uh82 = new VxTl(Wh8r, hVv.VV2.DT1g(wxDc.FxDB.bJku(117286)), null);
            Ah8f = new VxTl(wh8p, hVv.VV2.DT1g(wxDc.FxDB.bJku(117312)), null);
            mh85 = new VxTl(Oh8X, hVv.VV2.DT1g(wxDc.FxDB.bJku(117342)), null);
            Xh8e = new VxTl(lh8A, hVv.VV2.DT1g(wxDc.FxDB.bJku(87424)), null);
            gh8c = new VxTl(Bh8j, hVv.VV2.DT1g(wxDc.FxDB.bJku(117372)), null);
            ch8N = new VxTl(Kh8L, hVv.VV2.DT1g(wxDc.FxDB.bJku(117408)), null);
            wh8S = new VxTl(Xh8z, hVv.VV2.DT1g(wxDc.FxDB.bJku(117446)), null);

            // list gathers the entries for sh8o and always starts with the first two. list3
            // receives only the first group and list2 only the second, and each becomes its own
            // set further down.
            List<VxTl> list = new List<VxTl>();
            list.Add(lh89);
            list.Add(Qh8H);
            List<VxTl> list2 = new List<VxTl>();
            List<VxTl> list3 = new List<VxTl>();

            // The first group of four is included only when yhoJ() is true; it goes into list
            // behind a PW8R entry and into list3 without one.
            if (yhoJ())
            {
                VxTl[] items = new VxTl[4]
                {
                    sh8F,
                    lh8V,
                    Uh82,
                    Ah8f
                };
                list.Add(VxTl.PW8R);
                list.AddRange(items);
                list3.AddRange(items);
            }

            // The second group is included only when Vsy2() is true, and in list2 it follows wh8S.
            // With both conditions true, list holds 2 + 1 + 4 + 1 + 4 = 12 entries and list2 holds
            // 5.
            if (Vsy2())
            {
                VxTl[] items2 = new VxTl[4]
                {
                    mh85,
                    Xh8e,
                    gh8c,
                    ch8N
                };
                list.Add(VxTl.PW8R);
                list.AddRange(items2);
                if (list2.Count > 0)
                {
                    list2.Add(VxTl.PW8R);
                }
                list2.Add(wh8S);
                list2.AddRange(items2);
            }

            // sh8o is always replaced, even when it holds only the two leading entries.
            GxTp gxTp = new GxTp(null);
            gxTp.aWoN(list.ToArray());
            sh8o = gxTp;

            // oh8d and Ah88 are assigned only when their list has entries; otherwise these fields
            // keep whatever value they already held.
            if (list3.Any())
            {
                GxTp gxTp2 = new GxTp(null);
                gxTp2.aWoN(list3.ToArray());
                oh8d = gxTp2;
            }

            if (list2.Any())
            {
                GxTp gxTp3 = new GxTp(null);
                gxTp3.aWoN(list2.ToArray());
                Ah88 = gxTp3;
            }
        }

        /// <summary>
        /// Outside edit mode every handler is disabled. Inside it, ch8n, Nh8U and Oh8X are always
        /// enabled, and each of the others depends on the row or column predicate paired with it
        /// below.
        /// </summary>
        private void HhDO(int selectedRow, int selectedColumn)
        {
            bool enabled = Client.IsEditMode;
            ch8n.eWdI(enabled);
            Nh8U.eWdI(enabled);
            rh8Y.eWdI(enabled && khD8(selectedRow));
            Eh86.eWdI(enabled && JhD9(selectedRow));
            Wh8r.eWdI(enabled && QhDF(selectedRow));
            wh8p.eWdI(enabled && PhDV(selectedRow));
            Oh8X.eWdI(enabled);
            lh8A.eWdI(enabled && fhD5(selectedColumn));
            Bh8j.eWdI(enabled && ehDc(selectedColumn));
            Kh8L.eWdI(enabled && GhDN(selectedColumn));
            Xh8z.eWdI(enabled && JhDS(selectedColumn));
        }

        private void KhDR(object sender, EventArgs e)
        {
            // Each handler reads the current cell from Whor through DsMd; First is the row and
            // Second is the column.
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            Ph7h(one.First, one.Second);
        }

        private void ghDx(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            LinkToPage(one.First, one.Second);
        }

        private void rhDa(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            ShDn(one.First);
        }

        private void thDi(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            VhD6(one.First);
        }

        private void MhDg(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            // Calls RhDp with the cell's row and the index one lower; HhDP uses one higher. QhDF
            // and PhDV test these bounds before the matching entries are enabled.
            RhDp(one.First, one.First - 1);
        }

        private void HhDP(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            RhDp(one.First, one.First + 1);
        }

        private void qhDk(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            DhDX(one.Second);
        }

        private void DhD3(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            KhDA(one.Second);
        }

        private void AhD1(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            hhDL(one.Second, one.Second - 1);
        }

        private void ChDK(object sender, EventArgs e)
        {
            ValueTypes.ValuePair<int, int> one = DsMd(Whor());
            hhDL(one.Second, one.Second + 1);
        }

        private void GhDQ(object sender, EventArgs e)
        {
            // When the cell from Whor differs from what rsTK returns, JsTQ gets that cell inside
            // the scope opened by lsM9. NsM8 then receives qsTJ and csTk as read after JsTQ has
            // run. TsF3 and usyT follow in the same pairing rhDU uses.
            if (rsTK() != Whor())
            {
                using (lsM9())
                {
                    JsTQ(Whor());
                    NsM8(new ValueTypes.ValuePair<int, int>(qsTJ(), csTk()));
                }
            }

            fnN.xn3.TsF3(Whor(), GnV.JnP.ksFi, Whor().Text);
            usyT();
        }

        private void lhDG(object sender, EventArgs e)
        {
            // These handlers take the row from YsTi and the column from csTk instead of the cell.
            // The +1 variants act on the next index; for example, YsTi() = 2 inserts at 3.
            ShDn(YsTi());
        }

        private void hhDE(object sender, EventArgs e)
        {
            ShDn(YsTi() + 1);
        }

        private void NhDI(object sender, EventArgs e)
        {
            // Passes CsMY's result straight to ihDr, the same call VhD6 reaches for a single row.
            ihDr(CsMY());
        }

        private void RhDl(object sender, EventArgs e)
        {
            RhDp(YsTi(), YsTi() - 1);
        }

        private void DhDZ(object sender, EventArgs e)
        {
            RhDp(YsTi(), YsTi() + 1);
        }

        private void ChDC(object sender, EventArgs e)
        {
            DhDX(csTk());
        }

        private void whDb(object sender, EventArgs e)
        {
            DhDX(csTk() + 1);
        }

        private void mhDD(object sender, EventArgs e)
        {
            NhDj(JsMU());
        }

        private void fhD7(object sender, EventArgs e)
        {
            hhDL(csTk(), csTk() - 1);
        }

        private void OhDo(object sender, EventArgs e)
        {
            hhDL(csTk(), csTk() + 1);
        }

        /// <summary>
        /// -1 stands for no selected row; any other index is accepted as long as yhoJ() holds.
        /// </summary>
        private bool khD8(int selectedRow)
        {
            if (!yhoJ())
            {
                return false;
            }

            return selectedRow != -1;
        }

        /// <summary>
        /// True only when yhoJ() holds and the row is not the index lTjr() returns.
        /// </summary>
        private bool VhDd(int selectedRow)
        {
            if (!yhoJ())
            {
                return false;
            }

            return selectedRow != qhoT().lTjr();
        }

        private bool JhD9(params int[] selectedRows)
        {
            return ghDH(selectedRows);
        }

        /// <summary>
        /// Every index must be a real selection and none may equal lTjr(); an empty set gives
        /// false. With lTjr() = 4, {1, 2} gives true, but {1, -1} or {4} gives false.
        /// </summary>
        private bool ghDH(IEnumerable<int> selectedRows)
        {
            if (selectedRows.Any() && !selectedRows.Contains(-1))
            {
                return !selectedRows.Contains(qhoT().lTjr());
            }

            return false;
        }

        /// <summary>
        /// Row 0 and -1 both fail the first check, so Wh8r stays disabled for row 0.
        /// </summary>
        private bool QhDF(int selectedRow)
        {
            if (selectedRow <= 0)
            {
                return false;
            }

            return selectedRow != qhoT().lTjr();
        }

        /// <summary>
        /// The highest passing index is lTjr() - 2: with lTjr() = 5, row 3 passes and row 4 fails.
        /// </summary>
        private bool PhDV(int selectedRow)
        {
            if (selectedRow == -1)
            {
                return false;
            }

            return selectedRow < qhoT().lTjr() - 1;
        }

        private bool XhD2(int selectedColumn)
        {
            if (selectedColumn == -1)
            {
                return false;
            }

            return !ghoq();
        }

        /// <summary>
        /// Like XhD2, but it also rejects the index equal to dTj8().
        /// </summary>
        private bool mhDf(int selectedColumn)
        {
            if (selectedColumn == -1)
            {
                return false;
            }

            if (selectedColumn == qhoT().dTj8())
            {
                return false;
            }

            return !ghoq();
        }

        private bool fhD5(params int[] selectedColumns)
        {
            return MhDe(selectedColumns);
        }

        /// <summary>
        /// Rejects empty selections, any that contain dTj8(), and any whose size equals dTj8().
        /// With dTj8() = 3, {0, 1, 2} gives false, while {0, 1} gives true when ghoq() is false.
        /// </summary>
        private bool MhDe(IEnumerable<int> selectedColumns)
        {
            if (selectedColumns.Any() && !selectedColumns.Contains(qhoT().dTj8()) && selectedColumns.Count() != qhoT().dTj8())
            {
                return !ghoq();
            }

            return false;
        }

        /// <summary>
        /// Column 0 and -1 fail first, then dTj8() itself, so Bh8j stays off for column 0.
        /// </summary>
        private bool ehDc(int selectedColumn)
        {
            if (selectedColumn <= 0)
            {
                return false;
            }

            if (selectedColumn == qhoT().dTj8())
            {
                return false;
            }

            return !ghoq();
        }

        /// <summary>
        /// With dTj8() = 4, columns 0 to 2 pass and column 3 fails.
        /// </summary>
        private bool GhDN(int selectedColumn)
        {
            if (selectedColumn == -1)
            {
                return false;
            }

            if (selectedColumn < qhoT().dTj8() - 1)
            {
                return !ghoq();
            }

            return false;
        }

        /// <summary>
        /// Besides a selection and ghoq() being false, the cell from Whor must be an ajw instance.
        /// </summary>
        private bool JhDS(int selectedColumn)
        {
            if (selectedColumn == -1)
            {
                return false;
            }

            if (ghoq())
            {
                return false;
            }

            return Whor() is ajw;
        }

        /// <summary>
        /// The edit targets qhoT() at the given index, with the column from csTk. rh7Q and ph7E are
        /// attached before dhb1 receives the edit, so both handlers are already in place when it
        /// does.
        /// </summary>
        private void ShDn(int index)
        {
            if (!yhoJ())
            {
                return;
            }

            InsertRowEdit dhg = new InsertRowEdit(qhoT(), index, csTk(), true);
            dhg.cvhW(true);
            Rh71(dhg);
            dhg.DvwS(new EventHandler(rh7Q));
            dhg.DvwY(new EventHandler(ph7E));
            dhb1(dhg);
        }

        /// <summary>
        /// Inserts at index lTjr() through ShDn. With onlySelected, it stops if rsTK() returns
        /// null, and it calls TsF3 with GsTE's text and usyT only when NsMl is false for the column
        /// from csTk.
        /// </summary>
        public void rhDU(bool onlySelected)
        {
            if (!yhoJ())
            {
                return;
            }

            ShDn(qhoT().lTjr());
            if (!onlySelected)
            {
                return;
            }

            GnV.JnP value = rsTK();
            if (value == null)
            {
                return;
            }

            if (!NsMl(csTk()))
            {
                fnN.xn3.TsF3(value, GnV.JnP.ksFi, GsTE());
                usyT();
            }
        }

        /// <summary>
        /// Calls DhDX with dTj8() itself, the bound the column predicates keep other operations
        /// away from; it does nothing while ghoq() is true.
        /// </summary>
        public void xhDY()
        {
            if (ghoq())
            {
                return;
            }

            DhDX(qhoT().dTj8());
        }

        /// <summary>
        /// Collects one or more indices into an array for ihDr.
        /// </summary>
        private void VhD6(params int[] indices)
        {
            ihDr(indices);
        }
    }
}
