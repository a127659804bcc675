/*
 * Holds the flags for one update request about a view: events, forced chain and diagram updates,
 * text, diagram, animation and preview. Three factory methods preset common combinations. Three
 * methods return IDisposable values built by passing a private setter to dVSP helpers, covering
 * the view, the continue-events flag and animation. YOvr combines animation with zOvL and the
 * diagram flag, and it decides which of those values are created.
 */
namespace cOf5 {
    public class oOfP {
        public COnD.eOn7 xOvI;
        public readonly object tOvy;
        public readonly bool hOv1;
        public readonly bool zOvU;
        public bool BOvO = true;
        public readonly bool xOvA;
        public readonly bool FOvM;
        private bool anim;
        public bool zOvL = true;
        public readonly bool ROvF;
        public bool LOvs;

        public System.IDisposable aOf4(COnD.eOn7 view) {
            return YVS5.dVSP.lVSp<COnD.eOn7>(SetView, xOvI, view);
        }

        /// <summary>
        /// Animation counts only when anim is on, and with zOvL off it also needs the diagram flag.
        /// For example, Preview sets diagram to false, so once zOvL is cleared YOvr returns false.
        /// </summary>
        public bool YOvr() {
            if (!this.anim) {
                return false;
            }
            if (!this.zOvL) {
                return this.FOvM;
            }
            return true;
        }

        private void SetAnimate(bool value) {
            this.anim = value;
        }

        /// <summary>
        /// Returns null when YOvr is false; otherwise it passes SetContinueEvents and the current
        /// zOvL to HVS8.
        /// </summary>
        public System.IDisposable jOf8() {
            if (!YOvr()) {
                return null;
            }
            return YVS5.dVSP.HVS8(SetContinueEvents, this.zOvL);
        }

        /// <summary>
        /// Applies only to a request where YOvr is false and whose stored target is this same
        /// object reference; otherwise it returns null.
        /// </summary>
        public System.IDisposable hOfJ(object target) {
            if (this.YOvr()) {
                return null;
            }
            if (tOvy != target) {
                return null;
            }
            return YVS5.dVSP.QVS4(ResetAnimate, false);
        }

        public oOfP(COnD.eOn7 view, object target, bool events, bool forceUpdateChain, bool text, bool diagram, bool animate, bool preview) {
            this.xOvI = view;
            this.tOvy = target;
            this.hOv1 = events;
            this.zOvU = forceUpdateChain;
            this.xOvA = text;
            this.FOvM = diagram;
            this.SetAnimate(animate);
            this.ROvF = preview;
        }

        public static oOfP Normal(object view, bool events = true, bool forceUpdateChain = false, bool text = false, bool forceUpdateDiagram = true) {
            // Normal always requests diagram and animation, with no target and no preview.
            // forceUpdateDiagram goes to BOvO, not to the diagram argument.
            var options = new oOfP((COnD.eOn7)view, null, events, forceUpdateChain, text, true, true, false);
            options.BOvO = forceUpdateDiagram;
            return options;
        }

        public static oOfP oOf2(object view) {
            // Every flag is off except events, and LOvs is set. Because anim is false, YOvr is
            // false and jOf8 returns null.
            var options = new oOfP((COnD.eOn7)view, null, true, false, false, false, false, false);
            options.LOvs = true;
            return options;
        }

        public static oOfP Preview(COnD.eOn7 view = null, bool events = true, bool forceUpdateChain = false, bool text = false) {
            return new oOfP(view, null, events, forceUpdateChain, text, false, true, true);
        }

        public bool xOvc() {
            // True only when events are off and text is requested.
            return !this.hOv1 && this.xOvA;
        }

        private void SetView(COnD.eOn7 view) {
            this.xOvI = view;
        }

        private void SetContinueEvents(bool value) {
            this.zOvL = value;
        }

        private void ResetAnimate(bool value) {
            this.SetAnimate(value);
        }
    }
}
