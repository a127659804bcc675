/*
 * Runs a drag-to-pan interaction for the editor. ECUp records a start point and calls UM6I; each
 * zCUV call then sets the editor's cMjs value from that start; kCUC or xCUR ends the drag.
 * Separately, mykM sets isActive from the app services and the editor's diagram mode, and Eyky
 * reads it.
 */
namespace XKs { 
	public class eSz : uSF.InteractionState {
        public eSz(PM6.RMZ editor) : base(editor) { 
        }

		public override bxT8.rxTa jCUE() {
			return bxT8.rxTa.IWbO();
		}

        public bool Eyky() {
            return this.isActive;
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

        public void mykM(PM6.RMZ editor) { 
            // The flag is true only when either wNu check passes and the editor's current mode is
            // Pan.
            bool flag = (DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()) || DNa.wNu.HTDM(AppRuntime.AppHost.Services.yCtE()))
                && jSk.DiagramModeExtMethods.Pan(editor.cMjt());
            // Returns early when nothing changed, so SMNp runs only when the state flips.
            if (this.Eyky() == flag)
                return;
            this.SetActive(flag);
            editor.SMNp();
        }

        private void SetActive(bool value) { 
            this.isActive = value;
        }

		public override bool ECUp(PM6.RMZ editor, QvZ.Sv4 args, Ix7j.jx7C g) {
			// Only the first call of a drag records panStart, so later zCUV calls always measure
			// from the original point.
			if (!this.isPanning) { 
				this.isPanning = true;
				this.panStart = editor.DMLM();
				editor.UM6I(bxT8.rxTa.aWbx());
			}
			return true;
		}

        public override bool zCUV(PM6.RMZ editor, QvZ.Sv4 args, Ix7j.jx7C g) {
            // isScrolling blocks re-entry, so a nested zCUV call made during cMjs does nothing.
            if (this.isPanning && !this.isScrolling) { 
                this.isScrolling = true;
                // Example: WMjv 100, mMzT 30, panStart 10 gives cMjs(80).
                editor.cMjs(editor.WMjv() - (editor.mMzT() - this.panStart));
                this.isScrolling = false;
                editor.LMSM();
            }
            return true;
        }

		public override bool kCUC(PM6.RMZ editor, QvZ.Sv4 args, Ix7j.jx7C g) {
			// Clearing isPanning lets the next ECUp record a fresh start.
			this.isPanning = false;
			editor.fM6l();
			return true;
		}

		public override void xCUR(PM6.RMZ editor, uSF.InteractionState nextTool) {
			this.isPanning = false;
			editor.fM6l();
		}

		private bool isPanning;
		private global::Geometry.Vector2D panStart;
		private bool isActive;
		private bool isScrolling;
    }
}
