/*
 * Event handlers of nNy either open an item in Editor or, when that item is already current, call
 * Editor.yGpn() in its place, and the grid's command lists and menus are built here. The handlers
 * that pass string keys go through GSm, the handlers that pass vJ3() members go through YSP, and
 * PSh and tSo act on whatever q0Y.U0i.KOFR accepts. XSW fills the shared command lists that ISw
 * reads to build its menus, so XSW has to run before ISw. ISw extends the parallel arrays q4A, j46
 * and L4s in debug runs before any menu reads them.
 */
using System;
using System.Collections.Generic;

namespace BNr
{
    public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
    {
        /// <summary>
        /// Each of these ten handlers differs only in the key it passes to GSm, so one handler both
        /// opens its C0n.i0x item and, if that item is already current, calls yGpn instead.
        /// </summary>
        private void aSy(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16224));
        }

        private void YSJ(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16288));
        }

        private void DS4(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16360));
        }

        private void wSd(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16426));
        }

        private void zSk(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16486));
        }

        private void hSA(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16554));
        }

        private void iS6(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16612));
        }

        private void USs(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16672));
        }

        private void NSx(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16738));
        }

        private void nS9(object sender, EventArgs e)
        {
            GSm(fraD.xraI.qESJ(16798));
        }

        /// <summary>
        /// Toggles by key. yGpn is called only when Editor.dGCA() is a C0n.i0x whose kO1K() equals
        /// key. In every other case a new item is made by TO1Q and passed to jGpq with both flags
        /// true, and that includes a null current item, an item of another type, or a C0n.i0x with
        /// a different key.
        /// </summary>
        private void GSm(string key)
        {
            C0n.i0x current = Editor.dGCA() as C0n.i0x;
            // The as-cast yields null for any other type, so the null check also covers items that
            // are not C0n.i0x; string == compares by value.
            if (current != null && current.kO1K() == key)
            {
                Editor.yGpn();
                return;
            }
            Editor.jGpq(C0n.i0x.TO1Q(Editor, key), true, true);
        }

        /// <summary>
        /// hSU and FSQ differ only in the bool they pass to JOSc on vJ3().aOSy.
        /// </summary>
        private void hSU(object sender, EventArgs e)
        {
            vJ3().aOSy.JOSc(true);
        }

        private void FSQ(object sender, EventArgs e)
        {
            vJ3().aOSy.JOSc(false);
        }

        /// <summary>
        /// This handler and the four below pass a vJ3() member to YSP, which decides between yGpn
        /// and jGpq.
        /// </summary>
        private void tSL(object sender, EventArgs e)
        {
            YSP(vJ3().OOSJ);
        }

        /// <summary>
        /// When KOFR rejects the current item, RORF is called with false. Otherwise the item is
        /// cast straight to M0m.A0p, so this path relies on KOFR accepting only such items.
        /// </summary>
        private void PSh(object sender, EventArgs e)
        {
            if (!q0Y.U0i.KOFR(Editor.dGCA()))
            {
                vJ3().fOS4.RORF(false, Editor);
                return;
            }
            // The state is read before yGpn runs, so the choice rests on the item that was current
            // when the handler fired; a null state counts as no reopen.
            Q0M.v0s state = ((M0m.A0p)Editor.dGCA()).QORo();
            bool reopen = state != null && state.pOR1;
            Editor.yGpn();
            if (reopen)
            {
                vJ3().fOS4.RORF(false, Editor);
            }
        }

        /// <summary>
        /// Works the opposite way to PSh: yGpn runs when KOFR accepts the current item, and
        /// otherwise RORF gets true where PSh passes false.
        /// </summary>
        private void tSo(object sender, EventArgs e)
        {
            if (q0Y.U0i.KOFR(Editor.dGCA()))
            {
                Editor.yGpn();
                return;
            }
            vJ3().fOS4.RORF(true, Editor);
        }

        private void RSK(object sender, EventArgs e)
        {
            YSP(vJ3().aOSs);
        }

        private void USf(object sender, EventArgs e)
        {
            YSP(vJ3().qOS9);
        }

        private void WST(object sender, EventArgs e)
        {
            YSP(vJ3().tOSx);
        }

        private void kSZ(object sender, EventArgs e)
        {
            YSP(vJ3().EOSm);
        }

        /// <summary>
        /// Matches by exact runtime type, so a subclass of the target's type does not count. When
        /// the types match and the target is a Q0K.K0N, JO1E() must also be equal, so two K0N items
        /// of the same type with different JO1E values lead to jGpq. Any other type match is enough
        /// for yGpn.
        /// </summary>
        private void YSP(P09.T0R target)
        {
            if (Editor.dGCA().GetType() == target.GetType())
            {
                Q0K.K0N targetView = target as Q0K.K0N;
                // The cast of the current item to Q0K.K0N is valid here because it has the same
                // runtime type as a target that passed the as-cast.
                if (targetView == null || ((Q0K.K0N)Editor.dGCA()).JO1E() == targetView.JO1E())
                {
                    Editor.yGpn();
                    return;
                }
            }
            Editor.jGpq(target, true, true);
        }

        /// <summary>
        /// L43 holds in one list the commands the smaller lists split up: group, ordering,
        /// alignment, the IcTI/wcT1 pair and lock. Wrkl.irkj.Tcav entries separate the groups.
        /// </summary>
        public void XSW()
        {
            L43 = new List<DrkD.irkI>
            {
                Client.KF3R().Group,
                Client.KF3R().Ungroup,
                Wrkl.irkj.Tcav,
                Client.KF3R().BringToFront,
                Client.KF3R().SendToBack,
                Client.KF3R().BringForward,
                Client.KF3R().SendBackward,
                Wrkl.irkj.Tcav,
                Client.KF3R().hcfB(),
                Client.KF3R().Hcf0(),
                Client.KF3R().Jcft(),
                Client.KF3R().QcTj(),
                Client.KF3R().AlignWidgetsVertMiddle,
                Client.KF3R().KcTg(),
                Wrkl.irkj.Tcav,
                Client.KF3R().IcTI(),
                Client.KF3R().wcT1(),
                Wrkl.irkj.Tcav,
                Client.KF3R().LockObjects,
                Client.KF3R().UnlockObjects
            };
            // The four ordering commands, read by arrangeMenu and objectMenu alike.
            R4F = new List<DrkD.irkI>
            {
                Client.KF3R().BringToFront,
                Client.KF3R().SendToBack,
                Client.KF3R().BringForward,
                Client.KF3R().SendBackward
            };
            b4S = new List<DrkD.irkI>
            {
                Client.KF3R().Group,
                Client.KF3R().Ungroup
            };
            // The same six alignment commands as in L43, but with a Tcav entry after the third,
            // which splits them into two groups of three. Both alignMenu and alignOptionsMenu are
            // built from this list.
            g45 = new List<DrkD.irkI>
            {
                Client.KF3R().hcfB(),
                Client.KF3R().Hcf0(),
                Client.KF3R().Jcft(),
                Wrkl.irkj.Tcav,
                Client.KF3R().QcTj(),
                Client.KF3R().AlignWidgetsVertMiddle,
                Client.KF3R().KcTg()
            };
            i4y = new List<DrkD.irkI>
            {
                Client.KF3R().IcTI(),
                Client.KF3R().wcT1()
            };
            H4J = new List<DrkD.irkI>
            {
                Client.KF3R().LockObjects,
                Client.KF3R().UnlockObjects
            };
        }

        private void ISw()
        {
            // In debug runs five extra entries are put in front of the three parallel arrays q4A, j46
            // and L4s. They must grow together so each index still lines up: labels, keys and five
            // empty slots. The membership check on j46 stops a repeated call from adding them
            // twice.
            if (OXk.DebugSettings.RunDebug && !FHt.jHD.D21i<string>(j46, fraD.xraI.qESJ(15586)))
            {
                q4A = FHt.jHD.T2ep<string>(FHt.jHD.J2e5<string>(q4A, new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(16858)), DfF.nf1.i2JE(fraD.xraI.qESJ(16922)), DfF.nf1.i2JE(fraD.xraI.qESJ(16980)), DfF.nf1.i2JE(fraD.xraI.qESJ(17026)), DfF.nf1.i2JE(fraD.xraI.qESJ(17074)) }));
                j46 = FHt.jHD.T2ep<string>(FHt.jHD.J2e5<string>(j46, new string[] { fraD.xraI.qESJ(15556), fraD.xraI.qESJ(15586), fraD.xraI.qESJ(16004), fraD.xraI.qESJ(16062), fraD.xraI.qESJ(16090) }));
                L4s = FHt.jHD.T2ep<BrbP.Jrb4>(FHt.jHD.J2e5<BrbP.Jrb4>(L4s, new BrbP.Jrb4[5]));
            }

            // Within this file R4F, g45, i4y, b4S and H4J are assigned only in XSW. Unlike the
            // submenus after it, arrangeMenu is not passed to VcUT and reaches the UI only through
            // F4I.
            erkJ.MenuItem arrangeMenu = erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17126)), R4F, 0);
            arrangeMenu.pcQu(false);

            erkJ.MenuItem alignMenu = erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17142)), g45, 0);
            EFY6().VcUT(alignMenu);
            alignMenu.pcQu(false);

            erkJ.MenuItem distributeMenu = erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17158)), i4y, 0);
            EFY6().VcUT(distributeMenu);
            distributeMenu.pcQu(false);

            // This menu is built after the debug step, so in debug runs it, objectMenu and F4I all
            // list the five extra entries from q4A, j46 and L4s.
            erkJ.MenuItem extendedMenu = erkJ.MenuItem.Create(DfF.nf1.i2JE(fraD.xraI.qESJ(17184)), q4A, EFY6().jcUw(), j46, L4s, 0);
            EFY6().VcUT(extendedMenu);
            extendedMenu.pcQu(false);

            // secondaryMenu uses its own parallel arrays j4x, s49 and V4m. The same object is
            // later added to F4I and to secondaryStrip.
            erkJ.MenuItem secondaryMenu = erkJ.MenuItem.Create(DfF.nf1.i2JE(fraD.xraI.qESJ(17204)), j4x, EFY6().jcUw(), s49, V4m, 0);
            EFY6().VcUT(secondaryMenu);
            // The item with this key is hidden, not removed, and only when the active
            // configuration disallows annotations. The lookup runs after secondaryMenu has been
            // passed to VcUT.
            if (!Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
            {
                EFY6().GcUm(fraD.xraI.qESJ(15812)).Visible = false;
            }
            secondaryMenu.pcQu(false);

            // objectMenu groups the group, ordering, align, distribute, lock and q4A blocks with
            // ycLs separators, then two keyed items and RaisedEventsDialog. Unlike the other
            // submenus, pcQu(false) is never called on it.
            erkJ.MenuItem objectMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(17234)), 5);
            objectMenu.ecQL(urkG.hrkq.dcQf(b4S));
            objectMenu.lcQQ(urkG.hrkq.ycLs);
            objectMenu.ecQL(urkG.hrkq.dcQf(R4F));
            objectMenu.lcQQ(urkG.hrkq.ycLs);
            objectMenu.lcQQ(alignMenu);
            objectMenu.lcQQ(distributeMenu);
            objectMenu.lcQQ(erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17254)), H4J, 0));
            objectMenu.lcQQ(urkG.hrkq.ycLs);
            objectMenu.ecQL(urkG.hrkq.EcQK(q4A, EFY6().jcUw(), j46, L4s));
            objectMenu.lcQQ(urkG.hrkq.ycLs);
            objectMenu.lcQQ(new urkG.hrkq(EFY6().bcUK(fraD.xraI.qESJ(15212)), DfF.nf1.i2JE(fraD.xraI.qESJ(17274)), null));
            objectMenu.lcQQ(new urkG.hrkq(EFY6().bcUK(fraD.xraI.qESJ(15174)), DfF.nf1.i2JE(fraD.xraI.qESJ(17322)), null));
            objectMenu.lcQQ(urkG.hrkq.ycLs);
            objectMenu.lcQQ(new urkG.hrkq(Client.KF3R().RaisedEventsDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(17372)), null));
            EFY6().VcUT(objectMenu);

            erkJ.MenuItem noteMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(17460)), 0);
            noteMenu.dcLr(new urkG.hrkq[] { new urkG.hrkq(EFY6().bcUK(fraD.xraI.qESJ(16138)), DfF.nf1.i2JE(fraD.xraI.qESJ(17490)), null) });
            EFY6().VcUT(noteMenu);
            noteMenu.pcQu(false);

            // F4I is filled in a fixed order: noteMenu, the D4U/a4Q/t4L items, secondaryMenu, an
            // icon item, Hidden, arrangeMenu, LimboObjects and whatever GSM adds. It is passed to
            // scUP at that point, and the group, lock, align, distribute and q4A entries are added
            // only afterwards.
            F4I = new Vrk8.mrka(fraD.xraI.qESJ(17506));
            F4I.lcQQ(urkG.hrkq.ycLs);
            F4I.lcQQ(noteMenu);
            F4I.lcQQ(urkG.hrkq.ycLs);
            F4I.ecQL(urkG.hrkq.EcQK(D4U, EFY6().jcUw(), a4Q, t4L));
            F4I.lcQQ(secondaryMenu);
            urkG.hrkq iconItem = new urkG.hrkq(EFY6().bcUK(fraD.xraI.qESJ(15464)), DfF.nf1.i2JE(fraD.xraI.qESJ(17524)), t7O.c77.mqfy());
            F4I.lcQQ(iconItem);
            F4I.lcQQ(urkG.hrkq.ycLs);
            urkG.hrkq hiddenItem = new urkG.hrkq(Client.KF3R().Hidden, DfF.nf1.i2JE(fraD.xraI.qESJ(17542)), null);
            F4I.lcQQ(hiddenItem);
            F4I.lcQQ(urkG.hrkq.ycLs);
            F4I.lcQQ(arrangeMenu);
            F4I.lcQQ(urkG.hrkq.ycLs);
            urkG.hrkq limboItem = new urkG.hrkq(Client.KF3R().LimboObjects, DfF.nf1.i2JE(fraD.xraI.qESJ(17560)), null);
            F4I.lcQQ(limboItem);
            F4I.lcQQ(urkG.hrkq.ycLs);
            GSM(F4I);
            F4I.lcQQ(urkG.hrkq.ycLs);
            EFY6().scUP(F4I);
            F4I.ecQL(urkG.hrkq.dcQf(b4S));
            F4I.lcQQ(erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17254)), H4J, 0));

            // ScQN adds AlignWidgetsOption to a menu built from the same g45 list as alignMenu;
            // the distribute menu below gets DistributeWidgetsOption the same way.
            erkJ.MenuItem alignOptionsMenu = erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17600)), g45, 0);
            alignOptionsMenu.ScQN(Client.KF3R().AlignWidgetsOption);
            F4I.lcQQ(alignOptionsMenu);

            erkJ.MenuItem distributeOptionsMenu = erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(17614)), i4y, 0);
            distributeOptionsMenu.ScQN(Client.KF3R().DistributeWidgetsOption);
            F4I.lcQQ(distributeOptionsMenu);
            F4I.lcQQ(urkG.hrkq.ycLs);
            F4I.ecQL(urkG.hrkq.EcQK(q4A, EFY6().jcUw(), j46, L4s));
            F4I.lcQQ(urkG.hrkq.ycLs);

            // The strip comes from j4h, s4o and O4K together with the shared jcUw() source. It is
            // passed to scUP before wcQh places secondaryMenu in it at position 1.
            Vrk8.mrka secondaryStrip = Vrk8.mrka.jcQg(fraD.xraI.qESJ(17638), j4h, EFY6().jcUw(), s4o, O4K);
            EFY6().scUP(secondaryStrip);
            secondaryStrip.wcQh(1, secondaryMenu);
            secondaryStrip.lcQQ(urkG.hrkq.ycLs);
            secondaryStrip.lcQQ(Client.KF3R().Icwr());

            // dSH runs once all menus exist. JSD then tags the F4I item found by key and
            // secondaryMenu with NonTree, Multi and Single, while noteMenu gets NonTree only.
            dSH();
            JSD(F4I.DcQm(fraD.xraI.qESJ(15424)), nNy.ItemType.NonTree | nNy.ItemType.Multi | nNy.ItemType.Single);
            JSD(secondaryMenu, nNy.ItemType.NonTree | nNy.ItemType.Multi | nNy.ItemType.Single);
            JSD(noteMenu, nNy.ItemType.NonTree);
        }
    }
}
