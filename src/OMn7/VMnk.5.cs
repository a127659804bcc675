/*
 * Holds a set of HMfC.RMfD values on VMnk, each tied to a named editor mode, layout, dialog or
 * action, and lets other code read them while limiting who can replace them. Instance values sit
 * in backing fields behind properties or getter/setter method pairs whose setter is private, so
 * only code inside VMnk, across its partial parts, can change them. Static values are shared by
 * every VMnk and are replaced through setters that take object and cast it to HMfC.RMfD. qMZQ is
 * the one member that combines values, putting two pointer modes into a list.
 */
using System.Collections.Generic;

namespace OMn7
{
    public partial class VMnk
    {
        /// <summary>
        /// Reads return the backing field hMka directly, and the setter is private, so outside code
        /// can read the value but not reassign it.
        /// </summary>
        public HMfC.RMfD LineMode
        {
            get => hMka;
            private set { hMka = value; if(OHMG() != null) { } }
        }
        /// <summary>
        /// yMZx and kMZr are a getter/setter pair over UMkk in method form rather than a property;
        /// kMZr is private, so the same read-only-from-outside rule holds as for the properties.
        /// </summary>
        public HMfC.RMfD yMZx() => UMkk;
        void kMZr(HMfC.RMfD a) { UMkk = a; if(OHMG() == null) { } }
        /// <summary>
        /// Same pattern for qMk7: vMZN reads it and the private JMZc replaces it.
        /// </summary>
        public HMfC.RMfD vMZN() => qMk7;
        void JMZc(HMfC.RMfD a) { qMk7 = a; if(OHMG() == null) { } }
        public HMfC.RMfD TextFieldMode
        {
            get => fMkD;
            private set { fMkD = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD TextAreaMode
        {
            get => XMkC;
            private set { XMkC = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD CheckboxMode
        {
            get => AMkR;
            private set { AMkR = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD RadioButtonMode
        {
            get => QMk6;
            private set { QMk6 = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD DroplistMode
        {
            get => eMkP;
            private set { eMkP = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD ListBoxMode
        {
            get => mMk5;
            private set { mMk5 = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD DynamicPanelMode
        {
            get => vMk4;
            private set { vMk4 = value; if(yHM3()) { } }
        }
        public HMfC.RMfD RepeaterMode
        {
            get => DMk8;
            private set { DMk8 = value; if(yHM3()) { } }
        }
        public HMfC.RMfD InlineFrameMode
        {
            get => gMkJ;
            private set { gMkJ = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD ImageMapMode
        {
            get => IMk2;
            private set { IMk2 = value; if(yHM3()) { } }
        }
        public HMfC.RMfD ScreenshotMode
        {
            get => uMkp;
            private set { uMkp = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD StartInteraction
        {
            get => jMkz;
            private set { jMkz = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD EditNotes
        {
            get => TM7x;
            private set { TM7x = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD InsertImage
        {
            get => tM7r;
            private set { tM7r = value; if(OHMG() == null) { } }
        }
        /// <summary>
        /// Returns PointerIntersectMode followed by PointerContainsMode, in that order, as a
        /// two-item sequence. Both are read at call time, so reassigning either property later is
        /// not reflected in a sequence already returned.
        /// </summary>
        public System.Collections.Generic.IEnumerable<HMfC.RMfD> qMZQ()
        {
            // A new list is built on every call, so callers may add to or clear the result without
            // touching VMnk's state; if both properties hold the same value, it appears twice.
            var a = new List<HMfC.RMfD>();
            a.Add(PointerIntersectMode);
            a.Add(PointerContainsMode);
            return a;
        }
        public HMfC.RMfD WebLayout
        {
            get => qM7g;
            private set { qM7g = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD PrintLayout
        {
            get => EM7N;
            private set { EM7N = value; if(yHM3()) { } }
        }
        public HMfC.RMfD WidgetStyleDialog
        {
            get => GM7c;
            private set { GM7c = value; if(yHM3()) { } }
        }
        public HMfC.RMfD PageStyleDialog
        {
            get => YM7V;
            private set { YM7V = value; if(yHM3()) { } }
        }
        public HMfC.RMfD CustomFieldsDialog
        {
            get => BM7I;
            private set { BM7I = value; if(yHM3()) { } }
        }
        /// <summary>
        /// FMZl and the private JMZa are the method-form accessors for aM7y, kept among the dialog
        /// properties.
        /// </summary>
        public HMfC.RMfD FMZl() => aM7y;
        void JMZa(HMfC.RMfD a) { aM7y = a; if(yHM3()) { } }
        public HMfC.RMfD GlobalVariablesDialog
        {
            get => lM71;
            private set { lM71 = value; if(yHM3()) { } }
        }
        public HMfC.RMfD RaisedEventsDialog
        {
            get => iM7U;
            private set { iM7U = value; if(yHM3()) { } }
        }
        public HMfC.RMfD PreviewPrototype
        {
            get => sM7O;
            private set { sM7O = value; if(yHM3()) { } }
        }
        public HMfC.RMfD PreviewPrototypeOptions
        {
            get => iM7A;
            private set { iM7A = value; if(yHM3()) { } }
        }
        public HMfC.RMfD ValdeRo
        {
            get => vM7M;
            private set { vM7M = value; if(yHM3()) { } }
        }
        public HMfC.RMfD SignInValdeRo
        {
            get => SM7q;
            private set { SM7q = value; if(OHMG() == null) { } }
        }
        /// <summary>
        /// Static value shared by all VMnk instances; mMZz reads vM7L without needing an instance.
        /// </summary>
        public static HMfC.RMfD mMZz() => vM7L;
        /// <summary>
        /// Takes object rather than HMfC.RMfD, so the argument is cast on assignment; an object of
        /// another type throws InvalidCastException and vM7L keeps its old value.
        /// </summary>
        static void KMSx(object a) { vM7L = (HMfC.RMfD)a; }
        public HMfC.RMfD ProxySettings
        {
            get => FM7F;
            private set { FM7F = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD ManageServers
        {
            get => XM7s;
            private set { XM7s = value; if(yHM3()) { } }
        }
        public HMfC.RMfD SignInQuaratiaOptions
        {
            get => HM79;
            private set { HM79 = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD Prototype
        {
            get => LM7H;
            private set { LM7H = value; if(yHM3()) { } }
        }
        public HMfC.RMfD PrototypeOnePage
        {
            get => SM7T;
            private set { SM7T = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD Specification
        {
            get => xM7j;
            private set { xM7j = value; if(yHM3()) { } }
        }
        public HMfC.RMfD Configurations
        {
            get => wM7b;
            private set { wM7b = value; if(OHMG() != null) { } }
        }
        public HMfC.RMfD GenerateSnapshotAsSvg
        {
            get => vM7i;
            private set { vM7i = value; if(yHM3()) { } }
        }
        public HMfC.RMfD PublishOptions
        {
            get => MM7B;
            private set { MM7B = value; if(OHMG() == null) { } }
        }
        public HMfC.RMfD SpellCheck
        {
            get => yM7Y;
            private set { yM7Y = value; if(yHM3()) { } }
        }
        public HMfC.RMfD ResetView
        {
            get => XM73;
            private set { XM73 = value; if(OHMG() == null) { } }
        }
        /// <summary>
        /// The static pairs that follow use the same pattern as vM7L: a public static reader plus a
        /// private static setter that casts an object argument into the field. A change made
        /// through any of them is seen by every VMnk instance.
        /// </summary>
        public static HMfC.RMfD NMSB() => hM7G;
        static void BMSY(object a) { hM7G = (HMfC.RMfD)a; }
        public static HMfC.RMfD UMS3() => JM7E;
        static void TMSG(object a) { JM7E = (HMfC.RMfD)a; }
        public static HMfC.RMfD TMSE() => VM7w;
        static void gMSw(object a) { VM7w = (HMfC.RMfD)a; }
        public static HMfC.RMfD MMSt() => aM7t;
        static void GMSd(object a) { aM7t = (HMfC.RMfD)a; }
        public static HMfC.RMfD PMSm() => BM7d;
        static void hMSh(object a) { BM7d = (HMfC.RMfD)a; }
        public static HMfC.RMfD wMSo() => oM7m;
        static void AMSQ(object a) { oM7m = (HMfC.RMfD)a; }
        public static HMfC.RMfD hMSf() => MM7h;
        static void bMSv(object a) { MM7h = (HMfC.RMfD)a; }
        public static HMfC.RMfD sMSn() => FM7o;
        static void XMSe(object a) { FM7o = (HMfC.RMfD)a; }
        public static HMfC.RMfD AMS0() => QM7Q;
        static void gMSW(object a) { QM7Q = (HMfC.RMfD)a; }
        public static HMfC.RMfD NMSX() => tM7f;
        static void gMSZ(object a) { tM7f = (HMfC.RMfD)a; }
        public static HMfC.RMfD gMSu() => YM7v;
        static void iMSK(object a) { YM7v = (HMfC.RMfD)a; }
        /// <summary>
        /// Unlike its neighbours, this pair holds an NMoE.tMoG rather than an HMfC.RMfD and is per
        /// instance; HMSa is private and takes the typed value, so no cast is involved.
        /// </summary>
        public NMoE.tMoG XMSl() => hM7n;
        void HMSa(NMoE.tMoG a) { hM7n = a; if(yHM3()) { } }
        public static HMfC.RMfD SMS7() => GM7e;
        static void sMSD(object a) { GM7e = (HMfC.RMfD)a; }
        public static HMfC.RMfD RMSC() => HM70;
        static void VMSR(object a) { HM70 = (HMfC.RMfD)a; }
        public static HMfC.RMfD GMS6() => lM7W;
        static void PMSP(object a) { lM7W = (HMfC.RMfD)a; }
        /// <summary>
        /// GridSettings is an instance property, so each VMnk keeps its own value even though it
        /// sits among static members.
        /// </summary>
        public HMfC.RMfD GridSettings
        {
            get => BM7X;
            private set { BM7X = value; if(yHM3()) { } }
        }
        /// <summary>
        /// rMS8 and CMSp are the only static values here whose setters, xMSJ and jMSz, are public,
        /// so code outside VMnk can replace them for every instance at once.
        /// </summary>
        public static HMfC.RMfD rMS8() => QM7Z;
        /// <summary>
        /// The cast runs before the assignment, so a wrong-typed argument throws
        /// InvalidCastException and QM7Z keeps its old value.
        /// </summary>
        public static void xMSJ(object a) { QM7Z = (HMfC.RMfD)a; }
        public static HMfC.RMfD CMSp() => lM7S;
        /// <summary>
        /// Same cast rule as xMSJ, applied to lM7S.
        /// </summary>
        public static void jMSz(object a) { lM7S = (HMfC.RMfD)a; }
    }
}
