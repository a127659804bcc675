/*
 * An abstract diagram panel whose position, size and collapsed state live in a layout object that
 * is read from and written to the document settings under this panel's id. Focus on the main
 * editor controls host subscriptions: when the editor gains focus, the panel listens to the editor
 * host and forwards host changes and activation to the client. When the editor loses focus, those
 * handlers are removed. Between PF8s and vFY2, client changes refresh both the header editor and
 * the main editor. gOkU must run before any member that reads Layout.
 */
namespace jB2 {
    public abstract class vBC : Doc.DocumentPanelBase, RJr.VJy, System.IDisposable, pJN.kJe {
        private readonly sQP.HQ4 diagramEditor;

        protected abstract double rF8k();
        public abstract xrnm.wrnp lF8U();
        public abstract xrnm.wrnp MF8A();
        public abstract System.Guid xF8R();
        protected abstract xDv.MDh AF87();

        protected sQP.HQ4 DiagramEditor => diagramEditor;

        protected vBC(sQP.HQ4 diagramEditor) {
            this.diagramEditor = diagramEditor;
            // Client comes from the diagram editor here. Dispose sets it to null, after which
            // DocumentSettings and the client handlers would throw.
            Client = DiagramEditor.Client;
        }

        protected Quaratia.Core.Document DocumentSettings => Client.MF3x().DocumentSettings;

        protected void gOkU() {
            // A layout stored for this id takes precedence. AF87 supplies a default only when the
            // settings return null for it.
            Layout = DocumentSettings.GetItemInfo(xF8R()) ?? AF87();
        }

        private Qw3.kwG editor;

        public Qw3.kwG Editor {
            get => editor;
            protected set {
                // Reassigning the same editor returns early, so the focus handlers are never
                // attached twice.
                if (value == editor) {
                    return;
                }

                // Handlers are removed from the old editor before the swap, so it stops driving
                // this panel.
                if (editor != null) {
                    editor.LostFocus -= OnEditorLostFocus;
                    editor.GotFocus -= OnEditorGotFocus;
                }

                editor = value;

                if (editor == null) {
                    return;
                }

                editor.GotFocus += OnEditorGotFocus;
                editor.LostFocus += OnEditorLostFocus;
            }
        }

        private Qw3.kwG headerEditor;

        /// <summary>
        /// Stays null until nOkM is called. OnClientChanged and rOkX dereference it.
        /// </summary>
        public Qw3.kwG yOkw() => headerEditor;

        protected void nOkM(Qw3.kwG editor) {
            headerEditor = editor;
        }

        public iw7.tw5 rFYb() => Editor.Host;

        private void OnEditorGotFocus(object sender, System.EventArgs e) {
            // Host handlers are added on focus and removed in OnEditorLostFocus. A null host is
            // skipped in both places.
            if (rFYb() == null) {
                return;
            }

            rFYb().IYPI += OnHostChanged;
            rFYb().fYZ0 += OnHostActivated;
        }

        private void OnEditorLostFocus(object sender, System.EventArgs e) {
            if (rFYb() != null) {
                rFYb().IYPI -= OnHostChanged;
                rFYb().fYZ0 -= OnHostActivated;
            }
        }

        private void OnHostChanged(object sender, K7T.C7v e) {
            Client.vF3i(this, null);
        }

        private void OnHostActivated(object sender, System.EventArgs e) {
            YFYi();
        }

        public void YFYi() {
            (Client as iej.eew).HRD(this);
        }

        protected override void PF8s(System.EventArgs e) {
            Client.MF30 += OnClientChanged;
            base.PF8s(e);
        }

        protected override void vFY2(System.EventArgs e) {
            Client.MF30 -= OnClientChanged;
            base.vFY2(e);
        }

        private void OnClientChanged(object sender, t5F.d51 e) {
            yOkw().OYUP();
            Editor.OYUP();
        }

        public virtual void Dispose() {
            Client = null;
        }

        internal void Hide() {
            if (Editor.FYQh()) {
                DiagramEditor.eGb7(null);
            }
        }

        public virtual bool LFYQ() => canCut;
        public virtual bool SFYW() => canCopy;
        public virtual bool zFYH() => canPaste;
        public virtual bool aFYX() => canDelete;
        public virtual void Cut() {}
        public virtual void Copy() {}
        public virtual void Paste() {}
        public virtual void SelectAll() {}
        public virtual void Delete() {}

        public xrnm.wrnp mOkH() => Layout.VgLM();

        public void BOkV(xrnm.wrnp size) {
            Layout.BgLa(size);
        }

        public irxv.srxh Location {
            get {
                // The stored location is converted by the diagram editor in each direction,
                // through HYUR on read and yYUi on write.
                return DiagramEditor.HYUR(Layout.Location);
            }
            set {
                Layout.Location = DiagramEditor.yYUi(value);
            }
        }

        public xrnm.wrnp rOkX() => new xrnm.wrnp(rF8k(), yOkw().Height);

        public xrnm.wrnp Size {
            // When collapsed, the width comes from rF8k and the height from the header editor. For
            // example, 200 and 24 give 200×24. When expanded, the size is the stored layout size.
            get => XOk8() ? rOkX() : mOkH();
            set {
                // Writes made while collapsed are ignored, so the stored expanded size survives a
                // later Expand.
                if (XOk8()) {
                    return;
                }

                BOkV(value);
            }
        }

        /// <summary>
        /// The bounds use the effective Size, so a collapsed panel reports header-sized bounds.
        /// </summary>
        public DrxM.prxs POk0() => new DrxM.prxs(Location, Size);

        public bool XOk8() => Layout.PgLV();

        protected void pOkt(bool collapsed) {
            Layout.hgLD(collapsed);
        }

        public virtual void Collapse() {
            pOkt(true);
        }

        public virtual void Expand() {
            pOkt(false);
        }

        private xDv.MDh layout;

        protected xDv.MDh Layout {
            get => layout;
            private set {
                layout = value;
            }
        }

        public void zOkf() {
            // Saves the layout under the same id that gOkU reads, so a later gOkU restores this
            // state.
            DocumentSettings.SetItemInfo(xF8R(), Layout);
        }

        private readonly bool canCut, canCopy, canPaste, canDelete;

        /// <summary>
        /// The same enabled flag goes to both the header editor and the main editor.
        /// </summary>
        public void cOA7(bool enabled) {
            yOkw().VYLW(enabled);
            Editor.VYLW(enabled);
        }
    }
}
