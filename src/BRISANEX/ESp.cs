/*
 * An editor interaction state that puts a set of image boxes under a single jSW.ISD handler.
 * Callers set the boxes and a flag first, and uCMR reads both when the state is entered. While the
 * state is active, mouse events go straight to the handler. xCUR undoes the entry steps and clears
 * the selection.
 */
namespace BRISANEX {
    using System.Collections.Generic;
    using Quaratia.DocumentModel;
    using Quaratia.DocumentModel.Objects;


    public class ESp : uSF.InteractionState {
        /// <summary>
        /// Built once in the constructor and reused each time the state is entered; its Editor is
        /// set on entry and cleared on exit.
        /// </summary>
        private readonly jSW.ISD handler;
        private System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ImageBox> imageBoxes;
        private bool handlerFlag;

        public ESp(PM6.RMZ a) : base(a) {
            VxDz.txDm.oWct5B();
            handler = new jSW.ISD(a, this);
        }

        public System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ImageBox> Kyax() => imageBoxes;
        /// <summary>
        /// Set this before the state is entered, because both uCMR and xCUR read the list through
        /// Kyax.
        /// </summary>
        public void Wyaa(System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ImageBox> a) {
            imageBoxes = a;
        }
        public bool Cyag() => handlerFlag;
        public void nyaP(bool a) {
            handlerFlag = a;
        }
        public override bool pCUv() {
            return true;
        }
        public override bool wCUA() {
            return true;
        }
        public override bool vCUQ() {
            return true;
        }
        public override bool fCUM() {
            return true;
        }
        /// <summary>
        /// When Pen(a) is true, the base vCUk is not called.
        /// </summary>
        public override void vCUk(uSF.InteractionState a) {
            if (!jSk.DiagramModeExtMethods.Pen(a)) {
                base.vCUk(a);
            }
        }
        public override void uCMR(PM6.RMZ a) {
            a.AMXJ(false);
            a.SelectOnly(Kyax(), false, false);
            a.WMSu(Kyax());
            // The handler gets its editor before Enter and before a.JMnL, and the flag is passed
            // with vyxj only after that.
            handler.Editor = a;
            handler.Enter();
            a.JMnL(handler);
            handler.vyxj(Cyag());
        }
        /// <summary>
        /// The inherited iygm runs, and true is always returned.
        /// </summary>
        public override bool kCSZ(PM6.RMZ a) {
            iygm();
            return true;
        }
        public override bool ECUp(PM6.RMZ a, QvZ.Sv4 b, Ix7j.jx7C c) {
            handler.MouseDown(b, c);
            return true;
        }
        public override bool zCUV(PM6.RMZ a, QvZ.Sv4 b, Ix7j.jx7C c) {
            handler.MouseMove(b, c);
            return true;
        }
        /// <summary>
        /// Whether the release goes to aCSL or to the handler's MouseUp depends on a.aMjY(), and
        /// the event is always reported as handled.
        /// </summary>
        public override bool kCUC(PM6.RMZ a, QvZ.Sv4 b, Ix7j.jx7C c) {
            if (a.aMjY()) {
                handler.aCSL(b, c);
            } else {
                handler.MouseUp(b, c);
            }

            return true;
        }
        /// <summary>
        /// The steps run in roughly the reverse of uCMR. The handler is left and detached through
        /// oMnz, AMXJ gets true again, and the same list goes back to WMSu before everything is
        /// deselected.
        /// </summary>
        public override void xCUR(PM6.RMZ a, uSF.InteractionState b) {
            handler.Kyxp();
            handler.Leave();
            handler.Editor = null;
            a.oMnz(handler);
            a.SetEditable(true);
            a.AMXJ(true);
            a.WMSu(Kyax());
            a.DeselectAll();
        }
    }

}
