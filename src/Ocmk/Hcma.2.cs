/*
 * Builds the editor's context menus and applies property changes to selected diagram objects. Each
 * menu has a static field with a public getter and a private setter. Its builder method creates a
 * new NMoE.tMoG, stores it through the setter, and then adds MenuItem entries through the getter,
 * so each new build replaces the earlier menu. The property methods take optional ids, narrow
 * Ecm7(true) to one object type with SelectionFilter, and pass a new value to qcm6 together with a
 * getter and setter delegate pair. Dialog and combo-box handlers collect a value from the user,
 * then call those methods with null ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AIVB;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using eI6b;
using eIpl;
using eVaz;
using Quaratia.Client.DiagramEditing.Helpers;
using Menus;
using hM6v;
using JVaR;
using kN8C;
using lLQ0;
using LVaf;
using OMn7;
using qsM;
using R1w1;
using RIkh;
using SOWk;
using u1fA;
using uyMC;
using v1Gq;
using vNWY;
using wORE;

namespace Ocmk
{
    public abstract partial class Hcma
    {
        /// <summary>
        /// Returns whatever the builder last stored; before the first Pchh call it returns the
        /// field's current value, which is null unless it is set elsewhere.
        /// </summary>
        [SpecialName]
        public static NMoE.tMoG scQD()
        {
            return Scfp;
        }

        [SpecialName]
        private static void pcQC(object menu)
        {
            // The cast means only an NMoE.tMoG (or null) can be stored; any other object throws
            // InvalidCastException.
            Scfp = (NMoE.tMoG)menu;
        }

        /// <summary>
        /// The setter must run first, because every later line adds its item through the getter,
        /// which reads the field just assigned. Each command comes from casting commands to VMnk,
        /// so any other type throws at the first cast. The item list is bracketed by the shared
        /// MenuItem.YMQR entry.
        /// </summary>
        public static void Pchh(object commands)
        {
            pcQC(new NMoE.tMoG(sIVi.UIVh(ELQe.ULf1(196680)), 0));
            scQD().dMo8(global::Menus.MenuItem.YMQR);
            scQD().dMo8(new global::Menus.MenuItem(((VMnk)commands).TriggerMouseIxCommand, sIVi.UIVh(ELQe.ULf1(85248)), null));
            scQD().dMo8(new global::Menus.MenuItem(((VMnk)commands).ERROR, sIVi.UIVh(ELQe.ULf1(12198)), null));
            scQD().dMo8(new global::Menus.MenuItem(((VMnk)commands).mMua(), sIVi.UIVh(ELQe.ULf1(84988)), null));
            scQD().dMo8(new global::Menus.MenuItem(((VMnk)commands).jMuD(), sIVi.UIVh(ELQe.ULf1(85008)), null));
            scQD().dMo8(new global::Menus.MenuItem(((VMnk)commands).bMKu(), sIVi.UIVh(ELQe.ULf1(196236)), null));
            scQD().dMo8(Bcmp(commands));
            scQD().dMo8(global::Menus.MenuItem.YMQR);
        }

        [SpecialName]
        public static NMoE.tMoG gcQ6()
        {
            return bcfz;
        }

        [SpecialName]
        private static void fcQP(object menu)
        {
            bcfz = (NMoE.tMoG)menu;
        }

        public static void Vcho(object commands)
        {
            // Unlike the other builders, this one passes null to the constructor and assigns Text
            // separately afterwards.
            NMoE.tMoG menu = new NMoE.tMoG(null, 0);
            menu.Text = sIVi.UIVh(ELQe.ULf1(196704));
            fcQP(menu);
            gcQ6().dMo8(new global::Menus.MenuItem(((VMnk)commands).OMum(), sIVi.UIVh(ELQe.ULf1(89670)), null));
            gcQ6().dMo8(new global::Menus.MenuItem(((VMnk)commands).mMua(), sIVi.UIVh(ELQe.ULf1(84988)), null));
            gcQ6().dMo8(Bcmp(commands));
        }

        [SpecialName]
        public static NMoE.tMoG FcQ4()
        {
            return scvx;
        }

        [SpecialName]
        private static void HcQ8(object menu)
        {
            scvx = (NMoE.tMoG)menu;
        }

        public static void dchQ(object commands)
        {
            HcQ8(new NMoE.tMoG(sIVi.UIVh(ELQe.ULf1(112402)), 0));
            FcQ4().dMo8(new global::Menus.MenuItem(((VMnk)commands).lMun(), sIVi.UIVh(ELQe.ULf1(196730)), null));
            FcQ4().dMo8(new global::Menus.MenuItem(((VMnk)commands).ERROR, sIVi.UIVh(ELQe.ULf1(12198)), null));
            FcQ4().dMo8(new global::Menus.MenuItem(((VMnk)commands).mMua(), sIVi.UIVh(ELQe.ULf1(84988)), null));
            FcQ4().dMo8(new global::Menus.MenuItem(((VMnk)commands).jMuD(), sIVi.UIVh(ELQe.ULf1(85008)), null));
            // Kcmz and Bcmp are evaluated at build time, and the items they return are appended
            // after the fixed command items.
            FcQ4().dMo8(Kcmz(commands));
            FcQ4().dMo8(Bcmp(commands));
        }

        [SpecialName]
        public static NMoE.tMoG jcQ2()
        {
            return Ncvr;
        }

        [SpecialName]
        private static void VcQp(object menu)
        {
            Ncvr = (NMoE.tMoG)menu;
        }

        public static void kchf(object commands)
        {
            // This menu gets only the item from Bcmp, so its contents depend entirely on that
            // method.
            VcQp(new NMoE.tMoG(sIVi.UIVh(ELQe.ULf1(196770)), 0));
            jcQ2().dMo8(Bcmp(commands));
        }

        [SpecialName]
        public static NMoE.tMoG Acfx()
        {
            return Acvg;
        }

        [SpecialName]
        private static void zcfr(object menu)
        {
            Acvg = (NMoE.tMoG)menu;
        }

        public static void Gchv(object commands)
        {
            zcfr(new NMoE.tMoG(sIVi.UIVh(ELQe.ULf1(112372)), 0));
            Acfx().dMo8(new global::Menus.MenuItem(((VMnk)commands).lMun(), sIVi.UIVh(ELQe.ULf1(196730)), null));
            // The shared MenuItem.YMQR entry follows the first item, which sets it apart from the
            // other builders that use the same commands.
            Acfx().dMo8(global::Menus.MenuItem.YMQR);
            Acfx().dMo8(new global::Menus.MenuItem(((VMnk)commands).ERROR, sIVi.UIVh(ELQe.ULf1(12198)), null));
            Acfx().dMo8(new global::Menus.MenuItem(((VMnk)commands).mMua(), sIVi.UIVh(ELQe.ULf1(84988)), null));
            Acfx().dMo8(new global::Menus.MenuItem(((VMnk)commands).jMuD(), sIVi.UIVh(ELQe.ULf1(85008)), null));
            Acfx().dMo8(Kcmz(commands));
            Acfx().dMo8(Bcmp(commands));
        }

        [SpecialName]
        public static NMoE.tMoG zcfN()
        {
            return ncvN;
        }

        [SpecialName]
        private static void Vcfc(object menu)
        {
            ncvN = (NMoE.tMoG)menu;
        }

        public static void Fchn(object commands)
        {
            Vcfc(new NMoE.tMoG(sIVi.UIVh(ELQe.ULf1(196802)), 0));
            zcfN().dMo8(new global::Menus.MenuItem(((VMnk)commands).OMum(), sIVi.UIVh(ELQe.ULf1(89670)), null));
            zcfN().dMo8(new global::Menus.MenuItem(((VMnk)commands).vMu5(), sIVi.UIVh(ELQe.ULf1(85404)), null));
            zcfN().dMo8(new global::Menus.MenuItem(((VMnk)commands).ERROR, sIVi.UIVh(ELQe.ULf1(12198)), null));
            zcfN().dMo8(new global::Menus.MenuItem(((VMnk)commands).mMua(), sIVi.UIVh(ELQe.ULf1(84988)), null));
            zcfN().dMo8(new global::Menus.MenuItem(((VMnk)commands).jMuD(), sIVi.UIVh(ELQe.ULf1(85008)), null));
            zcfN().dMo8(Kcmz(commands));
            zcfN().dMo8(Bcmp(commands));
        }

        [SpecialName]
        public static NMoE.tMoG KcfI()
        {
            return Mcvc;
        }

        [SpecialName]
        private static void Ncfy(object menu)
        {
            Mcvc = (NMoE.tMoG)menu;
        }

        private static void Rch0(object sender, object e)
        {
            // The dialog is seeded with the MaxLength of the first TextBox that Ecm7(true) yields,
            // so with several boxes it shows only the first one's value.
            jNWB dialog = new jNWB();
            dialog.MaxLength = ((TextBox)mVap.First<FI6j>(Ecm7(true))).MaxLength;
            if (dialog.cNUw() == AxDialogResult.OK)
            {
                // Null ids means the new length goes to every TextBox that SelectionFilter keeps
                // from Ecm7(true), not only the one that seeded the dialog.
                bchW(null, dialog.MaxLength);
            }
        }

        public static void bchW(ICollection<string> ids, int maxLength)
        {
            // The closure object carries the length into the closure.frq predicate that AV7e
            // checks below.
            va closure = new va();
            closure.length = maxLength;
            List<TextBox> textBoxes = mVap.lVD1<TextBox>(DiagramObjectExtensions.SelectionFilter<TextBox>(Ecm7(true), ids));
            if (mVap.AV7e<TextBox>(textBoxes, new gVah<TextBox, bool>(closure.frq)))
            {
                // qcm6 runs only when AV7e accepts the list with that predicate. The getter and
                // setter delegates are created on first use and cached in the uz fields, so later
                // calls reuse the same instances.
                qcm6<int, TextBox>(textBoxes, closure.length,
                    uz.fjy ?? (uz.fjy = new gVah<TextBox, int>(uz.fjm.fnz)),
                    uz.fjz ?? (uz.fjz = new kVa7<TextBox, int>(uz.fjm.foa)));
            }
        }

        public static void WchX(ICollection<string> ids, object hint)
        {
            vb closure = new vb();
            // A non-string hint throws InvalidCastException here, while a null hint passes through
            // as null.
            closure.hint = (string)hint;
            List<PlainTextObject> textObjects = mVap.lVD1<PlainTextObject>(DiagramObjectExtensions.SelectionFilter<PlainTextObject>(Ecm7(true), ids));
            if (mVap.AV7e<PlainTextObject>(textObjects, new gVah<PlainTextObject, bool>(closure.frr)))
            {
                qcm6<string, PlainTextObject>(textObjects, closure.hint,
                    uz.fka ?? (uz.fka = new gVah<PlainTextObject, string>(uz.fjm.fob)),
                    uz.fkb ?? (uz.fkb = new kVa7<PlainTextObject, string>(uz.fjm.foc)));
            }
        }

        private static void CchZ(object sender, object e)
        {
            // The combo's selected index is used directly as a position in the list built from
            // InputTypeFunctions.vy6O(), so the combo entries must be in the same order. An index
            // outside that list throws ArgumentOutOfRangeException.
            QchS(null, mVap.lVD1<InputType>(InputTypeFunctions.vy6O())[((JM6f)sender).zFcR()]);
        }

        public static void QchS(ICollection<string> ids, InputType inputType)
        {
            IEnumerable<TextBox> textBoxes = DiagramObjectExtensions.SelectionFilter<TextBox>(Ecm7(true), ids);
            // Unlike bchW and WchX, there is no AV7e check first, so qcm6 always receives the
            // filtered boxes.
            qcm6<InputType, TextBox>(textBoxes, inputType,
                uz.fkc ?? (uz.fkc = new gVah<TextBox, InputType>(uz.fjm.fod)),
                uz.fkd ?? (uz.fkd = new kVa7<TextBox, InputType>(uz.fjm.foe)));
        }

        [SpecialName]
        public static NMoE.tMoG bcfU()
        {
            return GcvI;
        }

        [SpecialName]
        private static void CcfO(object menu)
        {
            GcvI = (NMoE.tMoG)menu;
        }

        public static void tchu(object commands)
        {
            // This menu holds a single command item.
            CcfO(new NMoE.tMoG(sIVi.UIVh(ELQe.ULf1(196908)), 0));
            bcfU().dMo8(new global::Menus.MenuItem(((VMnk)commands).KMuZ(), sIVi.UIVh(ELQe.ULf1(196200)), null));
        }

        [SpecialName]
        public static NMoE.tMoG HcfM()
        {
            return ncvq;
        }

        [SpecialName]
        private static void Mcfq(object menu)
        {
            ncvq = (NMoE.tMoG)menu;
        }

        public static void pchl(IEnumerable<InlineFrame> frames, object owner)
        {
            // The frames are copied into a List because the code enumerates them several times and
            // indexes frameList[0], so at least one frame is required.
            List<InlineFrame> frameList = mVap.lVD1<InlineFrame>(frames);
            IxTarget target = null;
            gVah<InlineFrame, IxTarget> targetSelector = uz.fke ?? (uz.fke = new gVah<InlineFrame, IxTarget>(uz.fjm.fof));
            foreach (IxTarget frameTarget in mVap.Select<InlineFrame, IxTarget>(frameList, targetSelector))
            {
                // The first frame's target is copied and kept as the shared value. Each later
                // frame is compared with that copy.
                if (target == null)
                {
                    // The copy is edited in place by the dialog, so the frames' own targets are
                    // not changed while the dialog is open.
                    target = (IxTarget)frameTarget.Copy(frameTarget.FORD());
                }
                else if (target.TargetType != IxTargetType.Literal || frameTarget.TargetType != IxTargetType.Literal || target.LinkLiteral.LiteralTextValue != frameTarget.LinkLiteral.LiteralTextValue)
                {
                    if (target.TargetType != IxTargetType.Page || frameTarget.TargetType != IxTargetType.Page || target.TargetPagePackageId != frameTarget.TargetPagePackageId)
                    {
                        // On the first mismatch, the shared target becomes a new empty IxTarget
                        // built from the first frame's FORD() value, and the loop stops.
                        target = new IxTarget(frameList[0].FORD());
                        break;
                    }
                }
            }

            gVah<InlineFrame, ayMD> ownerSelector = uz.fkf ?? (uz.fkf = new gVah<InlineFrame, ayMD>(uz.fjm.fog));
            // X1fM chooses a single owner from the frames with the cached selector. Repeater data
            // is passed to the dialog only when an owner is found.
            ayMD repeaterOwner = h1fO.X1fM<ayMD, InlineFrame>(frameList, ownerSelector);
            WIkm repeaterData;
            if (repeaterOwner != null)
            {
                repeaterData = repeaterOwner.Repeater.Data;
            }
            else
            {
                repeaterData = null;
            }

            // The dialog receives the shared target, the repeater data and the first frame, and
            // its edits are written into that target object.
            if (new BN8D((MsA)owner, target, false, repeaterData, frameList[0], false).cNUw() == AxDialogResult.OK)
            {
                // Every frame gets its own InlineFrameEdit carrying the same target, while keeping
                // its own ShowBorder and Scrollbars. All of these are grouped in one
                // CompositeEdit, so xcm8 applies them together.
                CompositeEdit edits = new CompositeEdit(Array.Empty<D1wy>());
                foreach (InlineFrame frame in frameList)
                {
                    edits.Add(new InlineFrameEdit(frame, target, frame.ShowBorder, frame.Scrollbars));
                }

                xcm8(edits);
            }
        }

        private static void ocha(object sender, object e)
        {
            // Only the first selected object is cast to InlineFrame and wrapped into a one-item
            // sequence, so just that frame is edited, with Client as the dialog owner.
            pchl(mVap.yVDZ<InlineFrame>((InlineFrame)mVap.First<FI6j>(Selection)), Client);
        }

        private static void Ichk(object sender, object e)
        {
            IEnumerable<InlineFrame> frames = mVap.qVk1<InlineFrame>(Selection);
            // The constant true is applied through the foh and foi delegate pair to every
            // InlineFrame that qVk1 returns from Selection.
            qcm6<bool, InlineFrame>(frames, true,
                uz.fkg ?? (uz.fkg = new gVah<InlineFrame, bool>(uz.fjm.foh)),
                uz.fkh ?? (uz.fkh = new kVa7<InlineFrame, bool>(uz.fjm.foi)));
        }

        private static void ach7(object sender, object e)
        {
            // The handlers for Auto, Scroll and Hidden differ only in the enum value they forward.
            nchR(FrameScrollBars.Auto);
        }

        private static void GchD(object sender, object e)
        {
            nchR(FrameScrollBars.Scroll);
        }

        private static void schC(object sender, object e)
        {
            nchR(FrameScrollBars.Hidden);
        }

        private static void nchR(FrameScrollBars scrollBars)
        {
            // Null ids leaves the choice of frames to SelectionFilter over Ecm7(true).
            Gch6(null, scrollBars);
        }

        public static void Gch6(ICollection<string> ids, FrameScrollBars scrollBars)
        {
            IEnumerable<InlineFrame> frames = DiagramObjectExtensions.SelectionFilter<InlineFrame>(Ecm7(true), ids);
            qcm6<FrameScrollBars, InlineFrame>(frames, scrollBars,
                uz.fki ?? (uz.fki = new gVah<InlineFrame, FrameScrollBars>(uz.fjm.foj)),
                uz.fkj ?? (uz.fkj = new kVa7<InlineFrame, FrameScrollBars>(uz.fjm.fok)));
        }

        private static void hchP(object sender, object e)
        {
            JM6f comboBox = (JM6f)sender;
            // Index 0, and any index not listed below, falls through to None.
            FramePreview preview = FramePreview.None;
            int selectedIndex = comboBox.zFcR();
            switch (selectedIndex)
            {
                case 1:
                    preview = FramePreview.Video;
                    break;
                case 2:
                    preview = FramePreview.Map;
                    break;
                case 3:
                    // Index 3 opens an image picker instead of setting a value directly.
                    CacheableImageSource? customPreview = ReadWriteHelpers.PickImage(false);
                    if (customPreview.HasValue)
                    {
                        // The preview mode is set to Custom before the picked image is applied
                        // with Qch4.
                        Vch5(null, FramePreview.Custom);
                        Qch4(null, customPreview.Value);
                    }

                    // This return skips the final Vch5 call. When the picker is cancelled, no
                    // value is set and the current preview stays unchanged.
                    return;
            }

            Vch5(null, preview);
        }
    }
}
