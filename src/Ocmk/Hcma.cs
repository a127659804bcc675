/*
 * Turns editor commands into edits on the current diagram, mostly for image boxes and dynamic
 * panels. Handlers with the (parameter, context) signature read a bool or nothing from the command
 * and forward to public methods that take an optional id collection, so the same logic can target
 * either the selection or objects chosen by id. Edits reach the editor by two routes: xcm8 hands a
 * finished edit object to the editor in one call, while TcmJ opens a disposable scope around an
 * edit so that property writes made inside a using block happen while it is open. Several panel
 * methods fall back to the objects of the diagram being edited when their filtered input is empty.
 * The client and editor are looked up through the Client property on every call rather than held
 * in a field.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using AIVB;
using B1hG;
using cyM2;
using eI6b;
using eIpl;
using eVaz;
using F1Q5;
using Quaratia.Client.DiagramEditing.Helpers;
using Menus;
using HIz6;
using HMfC;
using JVaR;
using Lc1K;
using lLQ0;
using lMoT;
using LVaf;
using mcdv;
using NMoE;
using OMn7;
using pA5n = global::Geometry.Rect;
using qsM;
using R1w1;
using rVaK;
using SyMy;
using uyMC;
using v1Gq;
using wORE;
using zNl9;

namespace Ocmk
{
    public abstract partial class Hcma
    {
        private static readonly RMfD ocf0;

        private static readonly RMfD HcfW;

        private static readonly RMfD kcfX;

        private static readonly RMfD pcfZ;

        public static tMoG tcfS = null;

        private static readonly RMfD ccfu;

        private static readonly RMfD ycfK;

        private static readonly RMfD ucfl;

        private static readonly RMfD Tcfa;

        private static readonly RMfD mcfk;

        private static readonly RMfD Rcf7;

        private static readonly RMfD xcfD;

        private static readonly RMfD xcfC;

        private static readonly RMfD ccfR;

        private static readonly string mcf6;

        private static readonly string YcfP;

        private static readonly string fcf5;

        private static readonly string Acf4;

        private static readonly string acf8;

        public static tMoG TcfJ = null;

        public static tMoG Ecf2 = null;

        private static tMoG Scfp = null;

        private static tMoG bcfz = null;

        private static tMoG scvx = null;

        private static tMoG Ncvr = null;

        private static tMoG Acvg = null;

        private static tMoG ncvN = null;

        private static tMoG Mcvc = null;

        private static RMfD ocvV = null;

        private static tMoG GcvI = null;

        private static readonly RMfD gcvy;

        private static readonly RMfD Rcv1;

        private static readonly RMfD AcvU;

        private static readonly RMfD LcvO;

        private static readonly RMfD TcvA;

        private static RMfD ucvM = null;

        private static tMoG ncvq = null;

        private static tMoG hcvL = null;

        private static RMfD QcvF = null;

        private static RMfD Ccvs = null;

        private static readonly RMfD ocv9;

        public static tMoG lcvH = null;

        public static tMoG tcvT = null;

        private static readonly RMfD ecvj;

        private static tMoG Scvb = null;

        internal static MMoH rcvi = null;

        private static readonly RMfD AcvB;

        private static readonly RMfD xcvY;

        private static readonly RMfD Vcv3;

        private static readonly RMfD WcvG;

        internal static MMoH vcvE = null;

        private static readonly RMfD Ocvw;

        private static readonly RMfD Pcvt;

        private static readonly RMfD Ucvd;

        private static readonly RMfD Fcvm;

        private static MMoH ncvh = null;

        private static global::Menus.MenuItem ucvo = null;

        private static global::Menus.MenuItem EcvQ = null;

        private static global::Menus.MenuItem Xcvf = null;

        private static global::Menus.MenuItem Hcvv = null;

        private static global::Menus.MenuItem Vcvn = null;

        private static global::Menus.MenuItem Fcve = null;

        private static TableCell pcv0 = null;

        private static int fcvW = 0;

        private static int vcvX = 0;

        private static MMoH BcvZ = null;

        private static readonly RMfD UcvS;

        private static readonly RMfD Ccvu;

        private static readonly RMfD FcvK;

        private static readonly RMfD scvl;

        private static readonly RMfD acva;

        private static readonly RMfD ccvk;

        internal static MMoH vcv7 = null;

        private static readonly RMfD PcvD;

        private static tMoG BcvC = null;

        private static MMoH bcvR = null;

        private static readonly RMfD Gcv6;

        private static readonly RMfD EcvP;

        private static readonly RMfD lcv5;

        private static readonly RMfD xcv4;

        private static readonly RMfD lcv8;

        private static readonly RMfD hcvJ;

        private static readonly RMfD Icv2;

        private static readonly RMfD Tcvp;

        private static readonly RMfD bcvz;

        private static readonly RMfD hcnx;

        private static tMoG acnr = null;

        private static readonly RMfD rcng;

        private static readonly RMfD jcnN;

        private static readonly RMfD Ocnc;

        private static readonly RMfD YcnV;

        private static readonly RMfD BcnI;

        private static readonly RMfD Vcny;

        private static tMoG icn1 = null;

        internal static MMoH scnU = null;

        internal static MMoH wcnO = null;

        private static Hcma sFuV = null;

        /// <summary>
        /// Calls MsA.LH9() on each access; WcQS reads its DiagramEditor from the returned object.
        /// </summary>
        private static MsA Client
        {
            get
            {
                return MsA.LH9();
            }
        }

        /// <summary>
        /// Casts the client's DiagramEditor to Mc1u, so any other editor type throws
        /// InvalidCastException here and in every helper that goes through it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private static Mc1u WcQS()
        {
            return (Mc1u)Hcma.Client.DiagramEditor;
        }

        private static TopLevelObjectList Selection
        {
            get
            {
                return Hcma.WcQS().ccHV();
            }
        }

        /// <summary>
        /// Passes includeAll straight to the editor's rcAT; every caller in this class passes true.
        /// </summary>
        private static IEnumerable<FI6j> Ecm7(bool includeAll = true)
        {
            return Hcma.WcQS().rcAT(includeAll);
        }

        /// <summary>
        /// When ids is non-null and lacks the key looked up by ELQe.ULf1(17240), the filter runs
        /// over every object from Ecm7(true). When ids is null or contains that key, it runs over
        /// the current selection instead, and ids is still handed to SelectionFilter.
        /// </summary>
        private static IEnumerable<FI6j> McmD(ICollection<string> ids)
        {
            if (ids != null && !ids.Contains(ELQe.ULf1(17240)))
            {
                return DiagramObjectExtensions.SelectionFilter(Hcma.Ecm7(true), ids);
            }
            return DiagramObjectExtensions.SelectionFilter(Hcma.Selection, ids);
        }

        /// <summary>
        /// For a syMJ diagram the panel state comes from its nyqg() result; otherwise the diagram
        /// itself is tried as ByMI. If a panel state is found, its dyMB() panel is wrapped by
        /// mVap.yVDZ. Failing that, an ayMD diagram yields its Repeater, and any other diagram
        /// yields null, which callers then hand on to qVk1 or CVkx.
        /// </summary>
        private static IEnumerable<FI6j> VcmC()
        {
            ByMI panelState;
            RORG diagram = Hcma.Client.fLer();
            syMJ stateDiagram = diagram as syMJ;
            if (stateDiagram != null)
            {
                panelState = stateDiagram.nyqg();
            }
            else
            {
                panelState = diagram as ByMI;
            }
            if (panelState != null)
            {
                return mVap.yVDZ<DynamicPanel>(panelState.dyMB());
            }
            ayMD repeaterDiagram = diagram as ayMD;
            if (repeaterDiagram == null)
            {
                return null;
            }
            return mVap.yVDZ<Repeater>(repeaterDiagram.Repeater);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private static bool TcQl()
        {
            return Hcma.WcQS().Jc9d();
        }

        /// <summary>
        /// Only packages the items, value, getter and setter into an s1QR edit and submits it
        /// through xcm8; the edit object, not this method, applies the value.
        /// </summary>
        private static void qcm6<TValue, TItem>(IEnumerable<TItem> items, TValue value, gVah<TItem, TValue> getter, kVa7<TItem, TValue> setter) where TItem : FI6j
        {
            Hcma.xcm8(new s1QR<TValue, TItem>(items, value, getter, setter));
        }

        /// <summary>
        /// The argument must be a D1wy or the cast throws. The editor's ycM1 always receives true
        /// as its second argument from here.
        /// </summary>
        private static void xcm8(object edit)
        {
            Hcma.WcQS().ycM1((D1wy)edit, true);
        }

        /// <summary>
        /// The closure captures the edit, and its fjk delegate is what d9s receives. Callers write
        /// properties inside a using block on the returned object, so those writes happen after d9s
        /// and before disposal, even if one of them throws.
        /// </summary>
        private static IDisposable TcmJ(object edit)
        {
            Hcma.ux closure = new Hcma.ux();
            closure.edit = (D1wy)edit;
            return Hcma.Client.d9s(new dVau(closure.fjk));
        }

        [System.Runtime.CompilerServices.SpecialName]
        private static hcdf ocQk()
        {
            return Hcma.WcQS().ics0();
        }

        /// <summary>
        /// Runs twenty calls in a fixed order. Fifteen of them receive target, and five (dcoI,
        /// OchK, YcoY, ccoO, ocof) take no argument.
        /// </summary>
        public static void Lcm2(object target)
        {
            OcQF(target);
            fcoD(target);
            dcoI();
            jchM(target);
            Vchx(target);
            OchK();
            tchu(target);
            YcoY();
            pchE(target);
            ccox(target);
            ccoO();
            sche(target);
            ocof();
            Vcho(target);
            dchQ(target);
            kchf(target);
            Gchv(target);
            Fchn(target);
            Pchh(target);
            mch8(target);
        }

        /// <summary>
        /// The first menu argument comes from the VMnk's EMKe(), the second from sIVi.UIVh on the
        /// string ELQe.ULf1(195940), and the third is null. A non-VMnk argument makes the cast
        /// throw.
        /// </summary>
        private static global::Menus.MenuItem Bcmp(object item)
        {
            return new global::Menus.MenuItem(((VMnk)item).EMKe(), sIVi.UIVh(ELQe.ULf1(195940)), null);
        }

        /// <summary>
        /// Same shape as Bcmp but uses pMKX() and the string key 195964.
        /// </summary>
        private static global::Menus.MenuItem Kcmz(object item)
        {
            return new global::Menus.MenuItem(((VMnk)item).pMKX(), sIVi.UIVh(ELQe.ULf1(195964)), null);
        }

        /// <summary>
        /// Always passes false as ReplaceImage's flag.
        /// </summary>
        private static void Nchr(object parameter, object context)
        {
            ReadWriteHelpers.ReplaceImage(Hcma.WcQS(), false);
        }

        private static void vchg(object parameter, object context)
        {
            ReadWriteHelpers.OptimizeImageFromCommand(Hcma.WcQS());
        }

        /// <summary>
        /// The parameter must be a Command whose Value is a boxed bool, or the cast throws.
        /// </summary>
        private static void YchN(object parameter, object context)
        {
            Hcma.wchy(null, (bool)((CommandModel.Command)parameter).Value);
        }

        /// <summary>
        /// Converts the current selection, ignoring any ids.
        /// </summary>
        private static void Lchc(object parameter, object context)
        {
            ReadWriteHelpers.ConvertToSvg(Hcma.WcQS(), Hcma.Selection);
        }

        /// <summary>
        /// SchV and nchI differ only in the flag passed to FlipImages: true here, false below.
        /// </summary>
        private static void SchV(object parameter, object context)
        {
            ReadWriteHelpers.FlipImages(Hcma.WcQS(), true);
        }

        private static void nchI(object parameter, object context)
        {
            ReadWriteHelpers.FlipImages(Hcma.WcQS(), false);
        }

        /// <summary>
        /// Image boxes are filtered from all objects by ids and materialized. Only those passing
        /// uz.fjm.fno are kept, and each is mapped through closure.fjl, which carries enable. All
        /// resulting PreserveCornersEdit objects are wrapped in one CompositeEdit, so a single
        /// submission covers every image.
        /// </summary>
        public static void wchy(ICollection<string> ids, bool enable)
        {
            Hcma.uy closure = new Hcma.uy();
            closure.value = enable;
            List<ImageBox> images = mVap.lVD1<ImageBox>(DiagramObjectExtensions.SelectionFilter<ImageBox>(Hcma.Ecm7(true), ids));
            Hcma.xcm8(new CompositeEdit(mVap.Select<ImageBox, PreserveCornersEdit>(mVap.CVkx<ImageBox>(images, new gVah<ImageBox, bool>(Hcma.uz.fjm.fno)), new gVah<ImageBox, PreserveCornersEdit>(closure.fjl))));
        }

        /// <summary>
        /// Turning corners off stores pA5n.Empty. Turning them on keeps a rect that is already
        /// enabled, so the user's region is not reset, and uses 0.25, 0.25, 0.5, 0.5 only when none
        /// was set.
        /// </summary>
        private static PreserveCornersEdit jch1(object image, bool enable)
        {
            pA5n newValue;
            if (!enable)
            {
                newValue = pA5n.Empty;
            }
            else if (((ImageBox)image).PreserveCornersEnabled)
            {
                newValue = ((ImageBox)image).PreserveCornersRect;
            }
            else
            {
                newValue = new pA5n(0.25, 0.25, 0.5, 0.5);
            }
            // A non-ImageBox argument makes each cast throw.
            return new PreserveCornersEdit((ImageBox)image, newValue, null);
        }

        /// <summary>
        /// Focus() runs before dcA4 in both XchU and MchO. The two handlers differ only in the bool
        /// passed with the selection: false here, true in MchO.
        /// </summary>
        private static void XchU(object parameter, object context)
        {
            Hcma.WcQS().Focus();
            Hcma.WcQS().dcA4(Hcma.Selection, false);
        }

        private static void MchO(object parameter, object context)
        {
            Hcma.WcQS().Focus();
            Hcma.WcQS().dcA4(Hcma.Selection, true);
        }

        /// <summary>
        /// The list is materialized once, so the Y1h3 edit and the loop see the same image boxes.
        /// FitToImage is written inside the TcmJ scope, and an empty list just opens and disposes
        /// the scope.
        /// </summary>
        public static void QchA(ICollection<string> ids, bool fit)
        {
            List<ImageBox> list = mVap.lVD1<ImageBox>(DiagramObjectExtensions.SelectionFilter<ImageBox>(Hcma.Ecm7(true), ids));
            using (Hcma.TcmJ(new Y1h3(list)))
            {
                foreach (ImageBox image in list)
                {
                    image.FitToImage = fit;
                }
            }
        }

        private static void Lchq(object parameter, object context)
        {
            // The as cast yields null when the first selected object is not a DynamicPanel, and
            // that null is passed on to UcFt unchanged.
            DynamicPanel dynamicPanel = mVap.First<FI6j>(Hcma.Selection) as DynamicPanel;
            Hcma.WcQS().UcFt(dynamicPanel);
        }

        private static void ochL(object parameter, object context)
        {
            // Passes null ids and null panels, so dchF always filters the objects itself.
            bool value = (bool)((CommandModel.Command)parameter).Value;
            Hcma.dchF(null, value, null);
        }

        /// <summary>
        /// A non-null panels argument wins and ids is then ignored. Unlike Dch9 and MchY, an empty
        /// result gets no fallback to the diagram's own panels; the scope simply opens over
        /// nothing.
        /// </summary>
        public static void dchF(ICollection<string> ids, bool fit, IEnumerable<DynamicPanel> panels = null)
        {
            IEnumerable<DynamicPanel> enumerable = panels ?? DiagramObjectExtensions.SelectionFilter<DynamicPanel>(Hcma.Ecm7(true), ids);
            using (Hcma.TcmJ(new Y1h3(enumerable)))
            {
                foreach (DynamicPanel panel in enumerable)
                {
                    panel.FitToContent = fit;
                }
            }
        }

        private static void uchs(object parameter, object context)
        {
            bool value = (bool)((CommandModel.Command)parameter).Value;
            Hcma.Dch9(null, value, null);
        }

        /// <summary>
        /// When the supplied or filtered panels fail yV7Q, the panels of the diagram being edited
        /// (from VcmC through qVk1) are used instead. The value is then applied through the generic
        /// edit with uz.fjm.fnp as getter and fnq as setter.
        /// </summary>
        public static void Dch9(ICollection<string> ids, bool value, IEnumerable<DynamicPanel> panels = null)
        {
            IEnumerable<DynamicPanel> enumerable = panels ?? DiagramObjectExtensions.SelectionFilter<DynamicPanel>(Hcma.Ecm7(true), ids);
            if (!mVap.yV7Q<DynamicPanel>(enumerable))
            {
                enumerable = mVap.qVk1<DynamicPanel>(Hcma.VcmC());
            }
            Hcma.qcm6<bool, DynamicPanel>(enumerable, value, Hcma.uz.fjm.fnp, Hcma.uz.fjm.fnq);
        }

        private static void gchH(object parameter, object context)
        {
            Hcma.WcQS().UcMo();
        }

        /// <summary>
        /// IchT, qchj, ychb and Rchi each map to one PanelScrollbars value: BothAsNeeded, None,
        /// VerticalAsNeeded and HorizontalAsNeeded.
        /// </summary>
        private static void IchT(object parameter, object context)
        {
            Hcma.uchB(PanelScrollbars.BothAsNeeded);
        }

        private static void qchj(object parameter, object context)
        {
            Hcma.uchB(PanelScrollbars.None);
        }

        private static void ychb(object parameter, object context)
        {
            Hcma.uchB(PanelScrollbars.VerticalAsNeeded);
        }

        private static void Rchi(object parameter, object context)
        {
            Hcma.uchB(PanelScrollbars.HorizontalAsNeeded);
        }

        /// <summary>
        /// Passes null ids and null panels, so MchY filters the objects and can reach its fallback.
        /// </summary>
        private static void uchB(PanelScrollbars scrollbars)
        {
            Hcma.MchY(null, scrollbars, null);
        }

        /// <summary>
        /// Works like Dch9, except that both the filtered panels and the fallback panels are
        /// materialized into lists before the edit is built.
        /// </summary>
        public static void MchY(ICollection<string> ids, PanelScrollbars scrollbars, IEnumerable<DynamicPanel> panels = null)
        {
            IEnumerable<DynamicPanel> enumerable = panels ?? mVap.lVD1<DynamicPanel>(DiagramObjectExtensions.SelectionFilter<DynamicPanel>(Hcma.Ecm7(true), ids));
            if (!mVap.yV7Q<DynamicPanel>(enumerable))
            {
                enumerable = mVap.lVD1<DynamicPanel>(mVap.qVk1<DynamicPanel>(Hcma.VcmC()));
            }
            Hcma.qcm6<PanelScrollbars, DynamicPanel>(enumerable, scrollbars, Hcma.uz.fjm.fnr, Hcma.uz.fjm.fns);
        }

        private static void pch3(object parameter, object context)
        {
            // A first selected object that is not a DynamicPanel becomes null here. FchG then
            // builds its dialog over a one-element array holding that null.
            Hcma.FchG(mVap.First<FI6j>(Hcma.Selection) as DynamicPanel);
        }

        /// <summary>
        /// Nothing is edited unless the dialog's cNUw() returns OK. The pin edit then takes
        /// PinToBrowser followed by five dialog readings, passed in the order LNlm, MNln, xNlQ,
        /// WNlW, fNlS.
        /// </summary>
        private static void FchG(object panel)
        {
            xNls dialog = new xNls(new DynamicPanel[] { (DynamicPanel)panel });
            if (dialog.cNUw() != AxDialogResult.OK)
            {
                return;
            }
            Hcma.xcm8(new DynamicPanelPinEdit((DynamicPanel)panel, dialog.PinToBrowser, dialog.LNlm(), dialog.MNln(), dialog.xNlQ(), dialog.WNlW(), dialog.fNlS()));
        }

        private static void lchw(object parameter, object context)
        {
            // The command's Value must be a boxed bool. True calls tcMH and false calls FcMT, and
            // the early return keeps both from running.
            if ((bool)((CommandModel.Command)parameter).Value)
            {
                Hcma.WcQS().tcMH();
                return;
            }
            Hcma.WcQS().FcMT();
        }

        private static void mcht(object parameter, object context)
        {
            // Always calls scMm with null and true, whatever the command carries.
            Hcma.WcQS().scMm(null, true);
        }

        /// <summary>
        /// A non-null items argument wins. Otherwise the filtered objects are materialized. If that
        /// result fails yV7Q, the diagram's own objects from VcmC that pass uz.fjm.fnt are used
        /// instead. The bool is then applied through the generic edit with fnu as getter and fnv as
        /// setter.
        /// </summary>
        public static void Gchd(ICollection<string> ids, bool value, IEnumerable<FI6j> items = null)
        {
            IEnumerable<FI6j> enumerable = items ?? mVap.lVD1<FI6j>(DiagramObjectExtensions.SelectionFilter(Hcma.Ecm7(true), ids));
            if (!mVap.yV7Q<FI6j>(enumerable))
            {
                IEnumerable<FI6j> diagramItems = Hcma.VcmC();
                enumerable = mVap.lVD1<FI6j>(mVap.CVkx<FI6j>(diagramItems, new gVah<FI6j, bool>(Hcma.uz.fjm.fnt)));
            }
            Hcma.qcm6<bool, FI6j>(enumerable, value, Hcma.uz.fjm.fnu, Hcma.uz.fjm.fnv);
        }

        /// <summary>
        /// Same structure as Gchd, but the fallback filter is uz.fjm.fnw and the getter and setter
        /// are fnx and fny.
        /// </summary>
        public static void Vchm(ICollection<string> ids, bool value, IEnumerable<FI6j> items = null)
        {
            IEnumerable<FI6j> enumerable = items ?? mVap.lVD1<FI6j>(DiagramObjectExtensions.SelectionFilter(Hcma.Ecm7(true), ids));
            if (!mVap.yV7Q<FI6j>(enumerable))
            {
                IEnumerable<FI6j> diagramItems = Hcma.VcmC();
                enumerable = mVap.lVD1<FI6j>(mVap.CVkx<FI6j>(diagramItems, new gVah<FI6j, bool>(Hcma.uz.fjm.fnw)));
            }
            Hcma.qcm6<bool, FI6j>(enumerable, value, Hcma.uz.fjm.fnx, Hcma.uz.fjm.fny);
        }
    }
}
