/*
 * Shows and edits the style of the currently selected page or master page. A selection change
 * calls ujlO, which swaps the tracked document, moves the document-style handler, switches which
 * view selector and style editor are shown, and loads the document's style into the editor. Edits
 * made in the editor flow back through ApplyChange, which writes them onto the document style
 * inside a pending Tcz.ocl and hands that to Client.Editor.SGpA on commit. The isSyncing flag is
 * shared by both directions so that an update in one is not echoed back by the other.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Saving;

namespace hxG
{
  /// <summary>
  /// Nests viewPopup and contentPanel. contentPanel holds the master selector, the page selector
  /// and the style editor, in that order.
  /// </summary>
  public class Vxq : cwp.AwM
  {
    private readonly wE0.xEQ styleEditor;
    private readonly yxd.ox3 pageViewSelector;
    private readonly yxd.ox3 masterViewSelector;
    private readonly PxX.Fxf viewPopup;
    private readonly cwp.AwM contentPanel;
    /// <summary>
    /// Non-null only between BeginFormatChange and CommitFormatChange. Edits applied with commit
    /// set to false build up in the same pending change until a later committing edit.
    /// </summary>
    private Tcz.ocl pendingFormatChange;
    /// <summary>
    /// Checked by ApplyChange, OnStylePropertiesChanged and OnDocumentStyleChanged so that changes
    /// made inside a sync scope are not written back.
    /// </summary>
    private bool isSyncing;
    private E92.f9C document;
    private readonly Xxw.FxW styleActions;
    private iej.eew client;

    public Vxq(iej.eew a) : base(true, 0d, true, (IEnumerable<Qw3.kwG>) null)
    {
      this.Client = a;
      this.viewPopup = new PxX.Fxf(a);
      this.lYUx(this.viewPopup, true);
      this.contentPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>) null);
      this.masterViewSelector = new yxd.ox3(a, true);
      this.contentPanel.lYUx(this.masterViewSelector, true);
      this.pageViewSelector = new yxd.ox3(a, false);
      this.contentPanel.lYUx(this.pageViewSelector, true);
      this.pageViewSelector.xjlC(new EventHandler<C5a.j5B<bool>>(OnViewSelectorToggled));
      this.styleActions = new Xxw.FxW(new EventHandler<P57.H55>(OnUpdateBaseStyle), new EventHandler<P57.H55>(OnCreateStyle), new EventHandler<P57.H55>(OnManageStyles), true, Quaratia.Platform.ControlSize.Regular);
      wE0.xEQ editor = new wE0.xEQ(true, this.styleActions);
      // Must be assigned before the handlers below, because they subscribe through the Style
      // property, which reads styleEditor.Style.
      editor.Style = new errH.zrrU((SzW.rz2) null, fraD.xraI.qESJ(53378), true);
      this.styleEditor = editor;
      this.Style.tnnf(new EventHandler<u7n.R7b<PName>>(OnStylePropertiesChanged));
      this.Style.EnnP(new EventHandler<C5a.j5B<qreK.PropertyValue>>(OnStylePropertyChanged));
      this.styleEditor.h7vE(new EventHandler(OnManageStyles));
      this.contentPanel.lYUx(this.styleEditor, true);
      this.lYUx(this.contentPanel, true);
    }

    /// <summary>
    /// A master page is detected by its P9J.f9o type. With no document, this returns false.
    /// </summary>
    private bool IsMasterPage()
    {
      return GetDocument() is P9J.f9o;
    }

    private E92.f9C GetDocument()
    {
      return document;
    }

    private void SetDocument(E92.f9C a)
    {
      document = a;
    }

    public E92.f9C WjlG()
    {
      return GetDocument();
    }

    public void ujlO(E92.f9C a)
    {
      // All visibility and style updates run inside the cYUy scope and the isSyncing scope.
      // Loading the new style therefore does not trigger ApplyChange.
      using (this.cYUy(true))
      {
        using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => this.isSyncing = value), false))
        {
          // The handler goes to the outgoing document's jg3n before the swap. Only non-master
          // documents pass it to fg3Y again further down.
          if (GetDocument() != null)
            GetDocument().jg3n(new EventHandler<u7n.R7b<PName>>(OnDocumentStyleChanged));
          SetDocument(a);
          // The page selector shows only for ordinary pages and the master selector only for
          // master pages. The style editor is hidden whenever znOW() is true.
          this.pageViewSelector.VYLW(!IsMasterPage());
          this.pageViewSelector.Visible = !IsMasterPage();
          this.pageViewSelector.LjRA = this.Client.bF35().znOW();
          this.styleEditor.VYLW(!this.Client.bF35().znOW());
          this.styleEditor.Visible = !this.Client.bF35().znOW();
          this.styleEditor.q7pN(IsMasterPage());
          this.masterViewSelector.VYLW(IsMasterPage());
          this.masterViewSelector.Visible = IsMasterPage();
          VYLW(GetDocument() != null && this.Client.hFYJ());
          // Master pages load their style but get no OnDocumentStyleChanged subscription and no
          // UpdateStyleActions call.
          if (IsMasterPage())
          {
            if (GetDocument() != null)
              this.Style.Nnn1<errH.zrrU>(GetDocument().bgif(), true);
            else
              this.Style.vnne(errH.zrrU.Wn13, true, false);
          }
          else
          {
            if (GetDocument() != null)
            {
              GetDocument().fg3Y(new EventHandler<u7n.R7b<PName>>(OnDocumentStyleChanged));
              this.Style.Nnn1<errH.zrrU>(GetDocument().bgif(), true);
            }
            else
            {
              this.Style.vnne(errH.zrrU.Wn13, true, false);
            }
            this.UpdateStyleActions();
          }
        }
      }
    }

    /// <summary>
    /// Does nothing without a document. Otherwise it clears the selector that does not apply and
    /// fills the active one with the document and its CurrentAdaptiveView.
    /// </summary>
    public void QjuP()
    {
      if (WjlG() == null)
        return;
      if (!IsMasterPage())
      {
        masterViewSelector.Tjlw(null);
        masterViewSelector.ajlH(null);
        pageViewSelector.Tjlw(WjlG().CurrentAdaptiveView);
        pageViewSelector.ajlH(WjlG());
      }
      else
      {
        pageViewSelector.Tjlw(null);
        pageViewSelector.ajlH(null);
        masterViewSelector.Tjlw(WjlG().CurrentAdaptiveView);
        masterViewSelector.ajlH(WjlG());
      }
    }

    private Nryr.kryy StyleSheet => this.Client.bF35().PageStyleSheet;

    private KrrO.Orr7 GetDocumentStyle() => GetDocument().bgif();

    /// <summary>
    /// Falls back to the sheet's DefaultStyle when no document is set or when EgiM() returns null.
    /// </summary>
    private errH.zrrU GetBaseStyle() => WjlG() != null ? GetDocument().EgiM() ?? this.StyleSheet.DefaultStyle : this.StyleSheet.DefaultStyle;

    private wWE.mWT GetStyleView() => this.styleEditor.f7vc();

    /// <summary>
    /// Needs a document to be set, because GetDocumentStyle dereferences it. For each base-style
    /// property kept by the Inl6 filter, it adds the document's own value when Kn5y accepts it and
    /// it differs. For example, base Fill=Red with document Fill=Blue adds Blue, while document
    /// Fill=Red adds nothing.
    /// </summary>
    private List<qreK.PropertyValue> GetChangedProperties()
    {
      List<qreK.PropertyValue> list = new List<qreK.PropertyValue>();
      foreach (qreK.PropertyValue oreN1 in this.StyleSheet.xnGo(new errH.zrrU[1]
      {
        this.GetBaseStyle()
      }).Inl6(Nryr.kryy.LnGP))
      {
        qreK.PropertyValue oreN2 = (qreK.PropertyValue) this.GetDocumentStyle()[oreN1.Name];
        if (vrr2.wrrC.Kn5y(oreN2) && !oreN2.HasSameValue(oreN1))
          list.Add(oreN2);
      }
      return list;
    }

    private void UpdateStyleActions()
    {
      Xxw.FxW fxW = this.styleActions;
      if (fxW == null)
        return;
      // GetChangedProperties is passed as a delegate, so FxW can recompute the differences itself
      // when it needs them.
      fxW.Update(this.GetStyleView(), this.GetBaseStyle(), Quaratia.Platform.Controls.Capabilities.All, new EH4.bHT<List<qreK.PropertyValue>>(GetChangedProperties));
    }

    /// <summary>
    /// Stops when F2en rejects the list. Otherwise it submits the differences against the base
    /// style as one a1x.E1b edit, then refreshes the actions.
    /// </summary>
    private void OnUpdateBaseStyle(object a, P57.H55 b)
    {
      List<qreK.PropertyValue> oreNList = this.GetChangedProperties();
      if (!FHt.jHD.F2en<qreK.PropertyValue>(oreNList))
        return;
      this.Client.Editor.SGpA(new a1x.E1b(this.GetBaseStyle(), oreNList, this.WjlG()), true);
      this.UpdateStyleActions();
    }

    private iej.eew Client
    {
      get => this.client;
      // Subscribes three handlers every time it is set. The constructor sets it once.
      set
      {
        this.client = value;
        this.client.MF3x().DocumentChanged += new EventHandler<C5a.j5B<DocumentChangeAction>>(OnDocumentChanged);
        this.client.kF3O(new EventHandler<t5F.d51>(OnClientRefresh));
        this.Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(OnSelectionChanged));
      }
    }

    /// <summary>
    /// If QnYu holds for the base style, it only opens the dialog on that style. Otherwise it
    /// creates a style from qF5o(null) and uses the result as the editor's BaseStyle when one comes
    /// back.
    /// </summary>
    private void OnCreateStyle(object a, P57.H55 b)
    {
      errH.zrrU baseStyle = this.GetBaseStyle();
      if (Gryj.sryw.QnYu(baseStyle))
      {
        hT9.STR.c7Mc(this.Client, baseStyle);
        return;
      }
      errH.zrrU newStyle = hT9.STR.c7Mc(this.Client, this.StyleSheet.qF5o(null));
      if (newStyle != null)
        this.Style.BaseStyle = newStyle;
    }

    private void OnManageStyles(object a, EventArgs b) => hT9.STR.c7Mc(this.Client, null);

    /// <summary>
    /// The editor's Q7p0 receives the opposite of the toggle's value.
    /// </summary>
    private void OnViewSelectorToggled(object a, C5a.j5B<bool> b) => this.styleEditor.Q7p0(!b.Value);

    private void OnStylePropertyChanged(object a, C5a.j5B<qreK.PropertyValue> b)
    {
      // Passes false, so the change stays pending rather than being committed.
      this.ApplyChange(new gHU.FHJ(() => this.WjlG().bgif().znll(b.Value.Name, b.Value.Value)), false);
    }

    private void OnStylePropertiesChanged(object a, u7n.R7b<PName> b)
    {
      // Applies only the first property name reported by the event and commits immediately.
      if (this.isSyncing)
        return;
      this.ApplyChange(new gHU.FHJ(() =>
      {
        PName name = FHt.jHD.First<PName>(b.sqSS());
        this.WjlG().bgif().znll(name, this.Style[name].Value);
      }), true);
    }

    private void BeginFormatChange()
    {
      this.pendingFormatChange = new Tcz.ocl(this.WjlG());
    }

    private void CommitFormatChange()
    {
      // The completion callback is attached only when SGpA returns true. The pending change is
      // cleared in either case, so the next ApplyChange starts a fresh one.
      if (this.Client.Editor.SGpA(this.pendingFormatChange, false))
        this.pendingFormatChange.kgzk(new EventHandler(OnFormatChangeCommitted));
      this.pendingFormatChange = (Tcz.ocl) null;
    }

    private void OnFormatChangeCommitted(object a, EventArgs b)
    {
      // Runs only after a committed change. It records the action and turns on
      // ShowPageStyleEditor.
      this.Client.siP().LFK6("Formatted Theme from Style Editor Panel");
      this.Client.KF3R().ShowPageStyleEditor.Info.Value = true;
    }

    private void ApplyChange(gHU.FHJ a, bool b = true)
    {
      if (this.isSyncing)
        return;
      // The pending change is created lazily, so consecutive non-committing edits share it.
      if (this.pendingFormatChange == null)
        this.BeginFormatChange();
      // The edit runs inside a sync scope, so document-style notifications it causes do not copy
      // the style back into the editor.
      using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => this.isSyncing = value), this.isSyncing))
        a();
      if (!b)
        return;
      this.CommitFormatChange();
    }

    /// <summary>
    /// A PanelState selection, or any selection that is not an E92.f9C, becomes a null document.
    /// </summary>
    private void OnSelectionChanged(object a, EventArgs b) => this.ujlO(this.Client.sFYo() is global::Quaratia.Diagram.Interface.PanelState ? (E92.f9C) null : this.Client.sFYo() as E92.f9C);

    private void OnClientRefresh(object a, t5F.d51 b) => this.OYUP();

    private void OnDocumentChanged(object a, C5a.j5B<DocumentChangeAction> b)
    {
      // On each document change it subscribes to the new document's page style sheet and reloads
      // that sheet into the editor.
      this.Client.MF3x().agK7().PageStyleSheet.unJ6(new EventHandler(OnPageStyleSheetChanged));
      this.styleEditor.m7D1<errH.zrrU>(this.client.bF35().PageStyleSheet);
    }

    private void OnPageStyleSheetChanged(object a, EventArgs b)
    {
      this.styleEditor.m7D1<errH.zrrU>(this.client.bF35().PageStyleSheet);
      this.UpdateStyleActions();
    }

    private void OnDocumentStyleChanged(object a, EventArgs b)
    {
      // The copy into the editor is skipped while syncing, but the actions are refreshed either
      // way.
      if (!this.isSyncing)
      {
        using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => this.isSyncing = value), this.isSyncing))
          this.Style.Nnn1<errH.zrrU>(this.GetDocumentStyle(), true);
      }
      this.UpdateStyleActions();
    }

    /// <summary>
    /// Hides the content panel while the popup shows the page selector's current value.
    /// OnViewPopupClosed restores it.
    /// </summary>
    internal void xjuB()
    {
      this.viewPopup.Show(this.pageViewSelector.TjlN());
      this.contentPanel.Visible = false;
      this.viewPopup.XYoD(new EventHandler(OnViewPopupClosed));
    }

    private void OnViewPopupClosed(object a, EventArgs b)
    {
      // Unsubscribes itself, so each xjuB call gets exactly one close callback. The popup's result
      // is then handed to the page selector.
      this.viewPopup.aYop(new EventHandler(OnViewPopupClosed));
      this.contentPanel.Visible = true;
      this.pageViewSelector.ujl4(this.viewPopup.rjRU());
    }

    /// <summary>
    /// The editor's Style is cast through object to errH.zrrU.
    /// </summary>
    private errH.zrrU Style => (errH.zrrU) (object) this.styleEditor.Style;
  }
}
