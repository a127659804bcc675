/*
 * Keeps a style editor, its toolbar and two page panels in step with the client's current page,
 * and writes edits back to that page's style. The Client setter hooks document, refresh and sync
 * events, and the sync callback feeds PtO1, which swaps the page, shows the matching panel and
 * reloads the editor. Editor events go through ApplyChange into a pending instruction handed to
 * Client.Editor. Page style events come back through OnPageStyleChanged. Both directions share the
 * isUpdating flag so that one side's update is not echoed back to the other.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace uqr
{
    public class XqI : VnM.jni
    {
        private readonly S4S.ImageStyleInspector styleEditor;
        private readonly tqP.zql mainPanel;
        private readonly tqP.zql alternatePanel;
        private readonly Rq3.kqV overlayPanel;
        private readonly VnM.jni contentContainer;
        private IEx.LEs pendingInstruction;
        private bool isUpdating;
        private yFn.SFf currentPage;
        private readonly hqn.Iqf styleToolbar;
        private hdw.Xdn currentClient;

        /// <summary>
        /// Client is assigned first, so its setter's subscriptions exist before any panel is built.
        /// The alternate panel is added to the container ahead of the main one, and the style
        /// editor is added last.
        /// </summary>
        public XqI(hdw.Xdn client)
            : base()
        {
            Client = client;
            overlayPanel = new Rq3.kqV(client);
            AddControl(overlayPanel);
            contentContainer = new VnM.jni();
            alternatePanel = new tqP.zql(client, true);
            contentContainer.AddControl(alternatePanel);
            mainPanel = new tqP.zql(client, false);
            contentContainer.AddControl(mainPanel);
            mainPanel.btRR(OnPanelToggled);
            styleToolbar = new hqn.Iqf(OnApplyClicked, OnEditStyleClicked, OnManageStylesClicked, true, Quaratia.Platform.ControlSize.Regular);
            styleEditor = new S4S.ImageStyleInspector(true, styleToolbar)
            {
                Style = new Rxx1.cxx5((gzw.qzn)null, wxDc.FxDB.bJku(53742), true)
            };
            Style.smBx(OnStylePropertiesReset);
            Style.BmBg(OnStylePropertyChanged);
            styleEditor.BaseStyleChanged += OnManageStylesClicked;
            contentContainer.AddControl(styleEditor);
            AddControl(contentContainer);
        }

        /// <summary>
        /// When e.Value is true the page alignment section is hidden, and when it is false it is
        /// shown.
        /// </summary>
        private void OnPanelToggled(object sender, S2p.ValueEventArgs<bool> e)
        {
            styleEditor.SetPageAlignmentVisible(!e.Value);
        }

        private void CreatePendingInstruction()
        {
            pendingInstruction = new IEx.LEs(GtO3());
        }

        /// <summary>
        /// The Changed handler is attached only when mMUh returns true. The field is cleared either
        /// way, so the next ApplyChange starts a new instruction.
        /// </summary>
        private void SubmitPendingInstruction()
        {
            if (Client.Editor.mMUh(pendingInstruction, false))
            {
                pendingInstruction.Changed += OnInstructionApplied;
            }
            pendingInstruction = null;
        }

        private void OnInstructionApplied(object sender, EventArgs e)
        {
            Client.fxV().oCvv(wxDc.FxDB.bJku(7994));
            Client.DCA6().ShowPageStyleEditor.Info.Value = true;
        }

        /// <summary>
        /// Returns at once while isUpdating is set, so changes made while loading the editor do not
        /// become edits. With submit false the pending instruction stays open, and later changes
        /// are added to it until a submitting call. The finally block disposes the guard even if
        /// change throws, and the null check allows Guard to return nothing.
        /// </summary>
        private void ApplyChange(Lg5.Ogg change, bool submit = true)
        {
            if (isUpdating)
                return;
            if (pendingInstruction == null)
                CreatePendingInstruction();
            Disposables.DisposableAction suspender = Disposables.DisposableAction.Guard(SetUpdatingFromChange, isUpdating);
            try
            {
                change();
            }
            finally
            {
                suspender?.Dispose();
            }
            if (submit)
                SubmitPendingInstruction();
        }

        /// <summary>
        /// Each property edit is copied onto the current page's style but not submitted, so a run
        /// of edits shares one pending instruction.
        /// </summary>
        private void OnStylePropertyChanged(object sender, S2p.ValueEventArgs<dxd7.PropertyValue> e)
        {
            ApplyChange(() => GtO3().f0aU().SetProp(e.Value.Name, e.Value.LCyV()), submit: false);
        }

        /// <summary>
        /// Only the first name in the event is used. The page gets the value the editor's Style
        /// holds for that name, and the instruction is submitted.
        /// </summary>
        private void OnStylePropertiesReset(object sender, uv8.Tvu<PName> e)
        {
            if (!isUpdating)
                ApplyChange(() =>
                {
                    PName name = Wgh.zgc.First<PName>(e.TvPH());
                    GtO3().f0aU().SetProp(name, Style[name].LCyV());
                });
        }

        private Rxx1.cxx5 Style => (Rxx1.cxx5)styleEditor.Style;

        private bool IsAlternatePage()
        {
            return GetCurrentPage() is xFg.gFU;
        }

        private yFn.SFf GetCurrentPage()
        {
            return currentPage;
        }

        private void SetCurrentPage(yFn.SFf page)
        {
            currentPage = page;
        }

        public yFn.SFf GtO3()
        {
            return GetCurrentPage();
        }

        /// <summary>
        /// Builds on the outer update scope and a guard over isUpdating. The old page is passed
        /// OnPageStyleChanged through J0ig before it is replaced. For an alternate page the editor
        /// switches to fill-only and only the alternate panel is active. The editor is visible only
        /// when Wm0P() is false.
        /// </summary>
        public void PtO1(yFn.SFf page)
        {
            using (BeginUpdateScope(true))
            {
                using (Disposables.DisposableAction suspender = Disposables.DisposableAction.Guard(SetUpdatingFromPage, false))
                {
                    if (GetCurrentPage() != null)
                        GetCurrentPage().J0ig(OnPageStyleChanged);
                    SetCurrentPage(page);
                    bool showMain = !IsAlternatePage();
                    mainPanel.SetActive(showMain);
                    mainPanel.Visible = showMain;
                    mainPanel.EtRN = Client.rCA5().Wm0P();
                    bool showEditor = !Client.rCA5().Wm0P();
                    styleEditor.SetActive(showEditor);
                    styleEditor.Visible = showEditor;
                    styleEditor.SetFillOnly(IsAlternatePage());
                    bool showAlternate = IsAlternatePage();
                    alternatePanel.SetActive(showAlternate);
                    alternatePanel.Visible = showAlternate;
                    SetActive(GetCurrentPage() != null && Client.NCQo());
                    // Only a non-alternate page gets the style change handler through Q0ii and a
                    // toolbar refresh. The alternate branch below only loads the style.
                    if (!IsAlternatePage())
                    {
                        if (GetCurrentPage() == null)
                            Style.AmWY(Rxx1.cxx5.fm4j, true, false);
                        else
                        {
                            GetCurrentPage().Q0ii(OnPageStyleChanged);
                            Style.TmWA<Rxx1.cxx5>(GetCurrentPage().f0aU(), true);
                        }
                        UpdateToolbar();
                        return;
                    }
                    if (GetCurrentPage() == null)
                        Style.AmWY(Rxx1.cxx5.fm4j, true, false);
                    else
                        Style.TmWA<Rxx1.cxx5>(GetCurrentPage().f0aU(), true);
                }
            }
        }

        /// <summary>
        /// Binds the panel matching the page kind to the page and its CurrentAdaptiveView, and
        /// clears the other panel with nulls, so at most one panel holds the page. It does nothing
        /// when there is no page.
        /// </summary>
        public void StOh()
        {
            if (GtO3() == null)
                return;
            if (IsAlternatePage())
            {
                mainPanel.TtRy(null);
                mainPanel.etRv(null);
                alternatePanel.TtRy(GtO3().CurrentAdaptiveView);
                alternatePanel.etRv(GtO3());
            }
            else
            {
                alternatePanel.TtRy(null);
                alternatePanel.etRv(null);
                mainPanel.TtRy(GtO3().CurrentAdaptiveView);
                mainPanel.etRv(GtO3());
            }
        }

        private exsH.dxsd StyleSheet => Client.rCA5().PageStyleSheet;

        private IxxO.hxx0 GetPageStyle()
        {
            return GetCurrentPage().f0aU();
        }

        /// <summary>
        /// Falls back to the sheet's DefaultStyle both when there is no page and when the page's
        /// x0aA() is null.
        /// </summary>
        private Rxx1.cxx5 GetBaseStyle()
        {
            if (GtO3() == null)
                return StyleSheet.DefaultStyle;
            return GetCurrentPage().x0aA() ?? StyleSheet.DefaultStyle;
        }

        private Qf6.QfZ GetEditorState()
        {
            return styleEditor.BaseStyleControl;
        }

        /// <summary>
        /// Walks the properties of the merged base style selected by cmTg and keeps the page's own
        /// value for each name where Fm3h accepts it and its value differs. For example, a base
        /// value of 10 against a page value of 12 adds the page's 12.
        /// </summary>
        private List<dxd7.PropertyValue> GetChangedProperties()
        {
            List<dxd7.PropertyValue> list = new List<dxd7.PropertyValue>();
            foreach (dxd7.PropertyValue item in StyleSheet.mmTO(new Rxx1.cxx5[] { GetBaseStyle() }).SelectProps(exsH.dxsd.cmTg))
            {
                dxd7.PropertyValue pageProperty = GetPageStyle()[item.Name];
                if (Jxxn.nxxf.Fm3h(pageProperty) && !pageProperty.SameValue(item))
                    list.Add(pageProperty);
            }
            return list;
        }

        /// <summary>
        /// GetChangedProperties is passed as a method, not a list, so the toolbar can compute the
        /// differences when it needs them.
        /// </summary>
        private void UpdateToolbar()
        {
            styleToolbar?.Update(GetEditorState(), GetBaseStyle(), Quaratia.Platform.Controls.Capabilities.All, GetChangedProperties);
        }

        /// <summary>
        /// Nothing is submitted unless PTqx accepts the list. Otherwise a vEu built from the base
        /// style, the differing values and the page goes to Client.Editor, and the toolbar is
        /// refreshed.
        /// </summary>
        private void OnApplyClicked(object sender, C20.a2t e)
        {
            List<dxd7.PropertyValue> list = GetChangedProperties();
            if (Wgh.zgc.PTqx<dxd7.PropertyValue>(list))
            {
                Client.Editor.mMUh(new PEa.vEu(GetBaseStyle(), list, GtO3()), true);
                UpdateToolbar();
            }
        }

        /// <summary>
        /// If Pmmr rejects the current base style, a new style is created in the sheet and opened
        /// instead. It becomes the editor's base style only if Jh5f returns non-null.
        /// </summary>
        private void OnEditStyleClicked(object sender, C20.a2t e)
        {
            Rxx1.cxx5 baseStyle = GetBaseStyle();
            if (Xxsz.fxsm.Pmmr(baseStyle))
                DLF.mLJ.Jh5f(Client, baseStyle);
            else
            {
                Rxx1.cxx5 createdStyle = DLF.mLJ.Jh5f(Client, StyleSheet.CreateStyle(null));
                if (createdStyle != null)
                    Style.BaseStyle = createdStyle;
            }
        }

        private void OnManageStylesClicked(object sender, EventArgs e)
        {
            DLF.mLJ.Jh5f(Client, null);
        }

        /// <summary>
        /// The setter wires handlers to the new client and does not remove any from a previous one.
        /// The sync callback passes null to PtO1 when the client's object is a PanelState or is not
        /// an SFf.
        /// </summary>
        private hdw.Xdn Client
        {
            get
            {
                return currentClient;
            }
            set
            {
                currentClient = value;
                currentClient.PCAU().X09V(OnDocumentChanged);
                currentClient.dCAI(OnClientRefreshed);
                Client.DCA6().SyncOuterObject.Info.uW9Q(delegate
                {
                    PtO1(Client.cCAx() is global::Quaratia.Diagram.Interface.PanelState ? null : Client.cCAx() as yFn.SFf);
                });
            }
        }

        private void OnClientRefreshed(object sender, L2v.n22 e)
        {
            Blur();
        }

        /// <summary>
        /// Subscribes to the style sheet taken from PCAU().Q09P(), then reloads the editor's base
        /// style list from rCA5().
        /// </summary>
        private void OnDocumentChanged(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            Client.PCAU().Q09P().PageStyleSheet.StyleChanged += OnStyleSheetChanged;
            styleEditor.SetBaseStyles<Rxx1.cxx5>(currentClient.rCA5().PageStyleSheet);
        }

        private void OnStyleSheetChanged(object sender, EventArgs e)
        {
            styleEditor.SetBaseStyles<Rxx1.cxx5>(currentClient.rCA5().PageStyleSheet);
            UpdateToolbar();
        }

        /// <summary>
        /// Reloads the editor from the page only when no update is already running. The toolbar is
        /// refreshed in every case.
        /// </summary>
        private void OnPageStyleChanged(object sender, EventArgs e)
        {
            if (!isUpdating)
            {
                using (Disposables.DisposableAction suspender = Disposables.DisposableAction.Guard(SetUpdatingFromStyle, isUpdating))
                {
                    Style.TmWA<Rxx1.cxx5>(GetPageStyle(), true);
                }
            }
            UpdateToolbar();
        }

        /// <summary>
        /// Hides the main content while the overlay shows ftR4() from the main panel.
        /// OnOverlayClosed restores the content.
        /// </summary>
        internal void MtOu()
        {
            overlayPanel.Show(mainPanel.ftR4());
            contentContainer.Visible = false;
            overlayPanel.VisibleChanged += OnOverlayClosed;
        }

        /// <summary>
        /// Unsubscribes first, so the handler runs once per MtOu call, on the overlay's next
        /// visibility change. It then passes the overlay's SelectedIndex to the main panel.
        /// </summary>
        private void OnOverlayClosed(object sender, EventArgs e)
        {
            overlayPanel.VisibleChanged -= OnOverlayClosed;
            contentContainer.Visible = true;
            mainPanel.dtO5(overlayPanel.SelectedIndex);
        }

        /// <summary>
        /// All three setters write the same isUpdating flag. They exist so that each guard has its
        /// own callback.
        /// </summary>
        private void SetUpdatingFromChange(bool value)
        {
            isUpdating = value;
        }

        private void SetUpdatingFromPage(bool value)
        {
            isUpdating = value;
        }

        private void SetUpdatingFromStyle(bool value)
        {
            isUpdating = value;
        }
    }
}
