/*
 * Builds a panel stacked from a header, a one-unit separator and a container that hosts the
 * annotations view, and wires it to client events, search results and editor commands. One flag,
 * pageNotesMode, holds the mode: AFN9 sets it, aFNl clears it, and the fields dialog opened from
 * the header is created with its current value. Selected search matches for design notes or page
 * notes move the client to the match's page and pass the match span to the annotations view.
 * Changes in the view and in the panel are both forwarded through RaiseStateChanged.
 */
namespace fbE {
    using Quaratia.Component;
    using Quaratia.Platform;
    using Quaratia.Platform.Configuration;
    using bvq;
    using DfF;
    using Dni;
    using DrxM;
    using dRW;
    using E92;
    using fn3;
    using fraD;
    using FRF;
    using Gei;
    using gJQ;
    using GridSizing;
    using hOX;
    using hrN1;
    using iw7;
    using K7T;
    using kWb;
    using XRB = AnnotationModel.Annotation;
    using mbP;
    using NrVy;
    using DocumentDataNames;
    using P57;
    using qJU;
    using Qw3;
    using sJ6;
    using t5F;
    using System;
    using System.Collections.Generic;
    using UJo;

    public partial class NotesPanel : tb4 {
        private readonly ToolBoxContext toolBoxContext;

        public wnX AnnotationsView { get; private set; }

        public uWV AnnotationsContainer { get; private set; }

        public rnG Header { get; private set; }

        public override string LFm2() {
            return nf1.i2JE("Notes.Name");
        }

        public override ToolBoxContext GFvb() {
            return toolBoxContext;
        }

        public override string FFvi() {
            return "Notes";
        }


        public NotesPanel() {
        }

        private static readonly string annotationSearchDialogName = nf1.i2JE("AnnotationSearchDialog.Name");
        private static readonly string pageNoteName = nf1.i2JE("PageNote.Name");
        private static readonly string fragmentNoteName = nf1.i2JE("FragmentNote.Name");


        /// <summary>
        /// The three row sizes line up, in order, with the three controls RFvU adds: Fit for the
        /// header, a fixed 1.0 for the separator, and Star so the annotations container takes the
        /// remaining height.
        /// </summary>
        public override void iFvk() {
            qYrN(new List<GridSizing.GridSize> {
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Fixed(1.0, double.MinValue),
                GridSizing.GridSize.Star
            });
            CYrC(new List<GridSizing.GridSize> { GridSizing.GridSize.Star });
        }

        /// <summary>
        /// Passed to the Ivu dialog in EditAnnotationFields; it starts false, and the most recent
        /// call to AFN9 or aFNl decides its value.
        /// </summary>
        protected bool pageNotesMode;
        public override void RFvU() {
            Header = new rnG(Client, true);
            Header.Jjxv().eYmH(OnHeaderFieldsRequested);

            AnnotationsView = new wnX(Client, "JXH.NotesPanel-Annotations_View");
            AnnotationsView.mjmJ(OnAnnotationsViewChanged);

            uWV container = new uWV("JXH.NotesPanel-AnnotationsDisplay", true, false, null);
            container.Content = AnnotationsView;
            container.iYQg(BorderStyle.None);
            container.UY3p(new prKz(0.0));
            container.fY3b(true);
            container.UY3z(true);
            container.eYL5(260.0);
            AnnotationsContainer = container;

            // Mouse events on the view's host are split by OnAnnotationsHostMouse according to
            // whether they fall inside LjmL's bounds.
            AnnotationsView.Host.IYPI(OnAnnotationsHostMouse);
            Header.tYo2(Yzn);

            kwG separator = new kwG();
            uYL4(1.0);
            separator.Height = 1.0;
            separator.xFEv("JXH.NotesPanel_GeneratedByRstudioNamespace");
            LYU6(new kwG[] {
                Header,
                separator,
                AnnotationsContainer
            });

            // These client and command subscriptions stay in place for the panel's lifetime; only
            // the TOf.Current handler is detached in Dispose.
            Client.GF3z().W2gY(new eJJ(D85));
            Client.GF3z().T2gI(new cJH(OnSearchResultSelected));
            Client.KF3R().ShowPageNotesEditor.Info.ncof(ShowPageNotesEditor);
            Client.KF3R().ShowAnnotationsEditor.Info.ncof(OnShowAnnotationsEditor);
            Client.KF3R().EditNotes.Info.ncof(OnEditNotes);
            Client.kF3O(OnClientHandling);
            TOf.Current.WqDA(OnCurrentStateChanged);

            base.RFvU();
        }


        public override void Dispose() {
            // Detaches the handler registered at the end of RFvU before the base class disposes.
            TOf.Current.qqD6(OnCurrentStateChanged);

            base.Dispose();
        }

        void OnCurrentStateChanged(object sender, EventArgs e) {
            AnnotationsView.ResetView(false);
        }

        void OnClientHandling(object sender, d51 e) {
            // Only client events whose nq38 check passes reach the view; all others are ignored.
            if (!e.nq38()) {
                return;
            }

            AnnotationsView.LjmL.jZY(null);
        }

        void OnAnnotationsHostMouse(object sender, C7v e) {
            prxs annotationsViewBounds = AnnotationsView.LjmL.SYQV();
            // Points inside LjmL's bounds go to MFNL with SkipAnnTreeView; every other point is
            // passed to vzc unchanged.
            if (annotationsViewBounds.Contains(e.Location)) {
                MFNL((tw5)sender, d51.HandlingType.SkipAnnTreeView);
            } else {
                vzc(sender, e);
            }
        }

        void OnEditNotes(object sender, EventArgs e) {
            Client.siP().LFK6("Notes");
            AnnotationsView.gjmg();
        }

        void OnAnnotationsViewChanged(object sender, EventArgs e) {
            RaiseStateChanged();
        }

        void RaiseStateChanged() {
            ozg(EventArgs.Empty);
        }

        /// <summary>
        /// True when Fjmn reports true, or otherwise when oTT exceeds one. For example, oTT
        /// returning 1 gives false, and 2 gives true.
        /// </summary>
        public override bool iFmt() {
            if (AnnotationsView.Fjmn()) {
                return true;
            }
            return AnnotationsView.LjmL.oTT() > 1;
        }

        public override void iFmG(bool a) {
            base.iFmG(a);
        }

        protected override void eFmq(object a, EventArgs b) {
            // The header is refreshed before listeners are notified, so they see the updated
            // selection.
            UpdateHeaderEditor();
            RaiseStateChanged();
            base.eFmq(a, b);
        }

        void UpdateHeaderEditor() {
            // The header gets the editor selection only while deX.hEC is true; otherwise it is
            // given null.
            Header.WjxD(deX.hEC ? Client.Editor.Selection : null);
        }

        void OnHeaderFieldsRequested(object sender, H55 e) {
            EditAnnotationFields();
        }

        void EditAnnotationFields() {
            Ivu dialog = new Ivu(Client, pageNotesMode);
            // Any result other than OK leaves the field set untouched.
            if (dialog.J7Nn() != AxDialogResult.OK) {
                return;
            }

            // The chosen fields are written first, then BF3d runs and the view refreshes through
            // qj9b, so the view reads the new field set.
            Client.bF35().DiagramObjectAnnotationFieldSet.WnAC(dialog.i7sn().BnA0());
            Client.BF3d();
            AnnotationsView.qj9b();
        }

        void OnSearchResultSelected(object sender, SearchResultEventArgs e) {
            SearchMatch match = e.GetResult().X22Q();
            SearchMatchType matchType = match.GetMatchType();

            // Only DesignNote and PageNote matches are handled; every other match type returns
            // without effect.
            if (matchType == SearchMatchType.DesignNote) {
                NavigateToPage(match.GetId(), Guid.Empty);
                Client.siP().LFK6(this, false);
                // An explicit cast of a property value of another type throws InvalidCastException
                // here.
                PropertyNameData section = (PropertyNameData)match.GetProperties()["section"];
                XRB field = (XRB)match.GetProperties()[xraI.qESJ(35244)];
                if (match.GetTarget() != null) {
                    ActivateDiagram((sR1)match.GetTarget());
                }

                hrNc current = AnnotationsView.cjml();
                // vF3y(null) runs only when a current item exists and Ln6u rejects the match's
                // section; with no current item, nothing is cleared.
                if (current != null && !current.Ln6u(section)) {
                    Client.vF3y(null);
                }

                AnnotationsView.Replace(field, section, match.GetStart(), match.GetLength(), e.GetResult().o22h());
                return;
            }

            if (matchType != SearchMatchType.PageNote) {
                return;
            }

            // Page-note matches also need page notes enabled in the active configuration and a
            // target of type f9C.
            if (!Configurations.Active.AllowPageNotes) {
                return;
            }

            if (!(match.GetTarget() is f9C)) {
                return;
            }

            NavigateToPage(match.GetId(), Guid.Empty);
            PropertyNameData pageSection = (PropertyNameData)match.GetProperties()["section"];
            // Yn6M receives the section name before the view selects the match span.
            Client.bF35().PageFragmentAnnotationFieldSet.Dn6r().Yn6M(pageSection.Name);
            AnnotationsView.Ijm2(pageSection, match.GetStart(), match.GetLength(), e.GetResult().o22h());
            Client.siP().LFK6(this, false);
        }

        void OnShowAnnotationsEditor(object sender, EventArgs e) {
            if (!Configurations.Active.AllowAnnotations) {
                return;
            }

            // Clears pageNotesMode before resetting the view.
            aFNl(true);
            AnnotationsView.ResetView(false);
        }

        void ShowPageNotesEditor(object sender, EventArgs e) {
            // Sets pageNotesMode only when the active configuration allows page notes; the view is
            // not reset here.
            if (!Configurations.Active.AllowPageNotes) return;
            AFN9();
        }

        void ActivateDiagram(sR1 a) {
            // The diagram is first mapped through BR2.cgqH, and the client is switched only when
            // the result differs from the one LFYl returns.
            a = BR2.cgqH(a, false);
            if (Client.LFYl() != a) {
                Client.RFY1(a);
            }
        }

        void NavigateToPage(Guid a, Guid b) {
            // Navigation happens only when the target page differs from the one viB returns, and
            // it always passes Guid.Empty and false.
            if (a != Client.viB()) {
                Client.uFYD(a, Guid.Empty, false);
            }
        }


        protected override void SFmz(List<sR1> a) {
        }


        protected override void EFNo() {
        }


        protected override void aFNl(bool a = true) {
            pageNotesMode = false;
        }

        protected override void AFN9() {
            pageNotesMode = true;
        }
    }
}
