/*
 * Builds a notes panel from three stacked controls: a header bar, a one-unit separator and a panel
 * hosting the Wu3 notes view. It wires that panel to search, editor command and selection events
 * of the client. A search match on a widget note or a page note opens the owning page, selects the
 * matched object or field set, then either replaces or selects text in the view. The Ij6 flag, set
 * by the hooks inherited from e7Z, records which editor was last chosen and is passed to the field
 * set dialog.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Component;

using C20;
using EO3;
using eX5;
using ejI;
using GnV;
using gxqi;
using hF7;
using hVv;
using norratra;
using SearchMatches;
using L2v;
using NXU;
using nxH2;
using pdN;
using QvZ;
using SxQx = global::Quaratia.RectD;
using rJw;
using Tul;
using tn0;
using IxHz = global::DocumentNames.DocumentNameProperty;
using VxDz;
using wfu;
using wxDc;
using MelsaVan.Models.Grid;
using yFn;
using YJv;
using YJW;
using YuN;
using zXI;
using Q76;

namespace y74
{
   public partial class H7L : e7Z
   {
      private Wu3 notesView;

      private Ofq notesPanel;

      private readonly ToolBoxContext toolBoxContext;

      private pur headerBar;

      private static readonly string firstTitle;

      private static readonly string secondTitle;

      private static readonly string thirdTitle;

      /// <summary>
      /// True after wCPb and false after ICPH, so the page notes command sets it and the
      /// annotations command clears it; EditFieldSets hands it to the rj1 dialog.
      /// </summary>
      protected bool Ij6;

      internal static H7L pa6;

      public Wu3 ij8()
      {
         return this.notesView;
      }

      private void SetNotesView(Wu3 view)
      {
         this.notesView = view;
      }

      public Ofq NjH()
      {
         return this.notesPanel;
      }

      private void SetNotesPanel(Ofq panel)
      {
         this.notesPanel = panel;
      }

      public override string kCPG()
      {
         return VV2.DT1g(FxDB.bJku(35506));
      }

      public override ToolBoxContext FCMQ()
      {
         return this.toolBoxContext;
      }

      public override string UCMM()
      {
         return FxDB.bJku(7964);
      }

      public override void uCMR()
      {
         // Three tracks for the three controls KCMP adds in order: the header bar sized to fit,
         // the separator fixed at 1.0 to match its height, and the notes panel taking the rest.
         this.nshJ(new List<GridTrackSize> { GridTrackSize.Fit, GridTrackSize.Fixed(1.0, double.MinValue), GridTrackSize.OneProportion });
         this.Oshq(new List<GridTrackSize> { GridTrackSize.OneProportion });
      }

      public pur Pj2()
      {
         return this.headerBar;
      }

      private void SetHeaderBar(pur bar)
      {
         this.headerBar = bar;
      }

      static H7L()
      {
         VxDz.txDm.oWct5B();
         H7L.firstTitle = VV2.DT1g(FxDB.bJku(35694));
         H7L.secondTitle = VV2.DT1g(FxDB.bJku(35730));
         H7L.thirdTitle = VV2.DT1g(FxDB.bJku(35772));
      }

      public H7L()
      {
         VxDz.txDm.oWct5B();
      }

      internal static bool Haf()
      {
         return H7L.pa6 == null;
      }

      internal static H7L oaW()
      {
         return H7L.pa6;
      }

      /// <summary>
      /// Controls are created before any subscription because the handlers reach them through ij8
      /// and Pj2; base.KCMP runs last and adds the selection and document handlers from e7Z.
      /// </summary>
      public override void KCMP()
      {
         this.SetHeaderBar(new pur(Client, true));
         this.Pj2().UtZB().osDP(new EventHandler<a2t>(this.OnFieldSetsRequested));
         this.SetNotesView(new Wu3(Client, FxDB.bJku(35520)));
         this.ij8().UtCf(new EventHandler(this.OnNotesViewChanged));

         Ofq panel = new Ofq(FxDB.bJku(35548), true, false, (kOV)null);
         panel.Content = this.ij8();
         panel.hs7F(BorderStyle.None);
         panel.hsgv(new SxQx(0.0));
         panel.TsgB(true);
         panel.MsgR(true);
         panel.MinimumWidth = 260.0;
         this.SetNotesPanel(panel);

         this.ij8().Host.Bs2S(new EventHandler<Sv4>(this.OnHostMouseDown));
         this.Pj2().MouseDown += new EventHandler<Sv4>(this.RzP);

         JnP separator = new JnP();
         double separatorHeight = 1.0;
         // The same 1.0 sets this control's minimum height and the separator height, matching the
         // fixed track from uCMR.
         MinimumHeight = separatorHeight;
         separator.Height = separatorHeight;
         separator.tCsB(FxDB.bJku(32224));
         // The order of this array decides which control takes each track from uCMR.
         this.AddControls(new JnP[] { this.Pj2(), separator, this.NjH() });

         Client.VCAy().WTvR(new VXg(this.yjD));
         Client.VCAy().uTvi(new kX1(this.OnSearchMatchSelected));
         Client.DCA6().ShowPageNotesEditor.Info.uW9Q(new EventHandler(this.ShowPageNotesEditor));
         Client.DCA6().ShowAnnotationsEditor.Info.uW9Q(new EventHandler(this.OnShowAnnotationsEditor));
         Client.DCA6().EditNotes.Info.uW9Q(new EventHandler(this.OnEditNotes));
         Client.dCAI(new EventHandler<n22>(this.OnSelectionHandled));
         HtN.Current.Svn5(new EventHandler(this.OnResetRequested));
         base.KCMP();
      }

      public override void Dispose()
      {
         // Detaches from HtN.Current before base disposal, undoing the subscription made in KCMP.
         HtN.Current.Uvne(new EventHandler(this.OnResetRequested));
         base.Dispose();
      }

      private void OnResetRequested(object sender, EventArgs e)
      {
         this.ij8().ResetView(false);
      }

      private void OnSelectionHandled(object sender, n22 e)
      {
         if (e.IvgR())
         {
            this.ij8().qtCX.NFg(null);
         }
      }

      private void OnHostMouseDown(object sender, Sv4 e)
      {
         Qxqy bounds = this.ij8().qtCX.HostBounds;
         // A press inside qtCX.HostBounds is handled with SkipAnnTreeView and goes no further; any
         // other press goes to Pzk.
         if (bounds.Contains(e.Location))
         {
            this.fCP3((Vnt)sender, n22.HandlingType.SkipAnnTreeView);
            return;
         }
         this.Pzk(sender, e);
      }

      private void OnEditNotes(object sender, EventArgs e)
      {
         // Passes the same string that UCMM returns, then calls the view's jtCQ.
         Client.fxV().oCvv(FxDB.bJku(7964));
         this.ij8().jtCQ();
      }

      private void OnNotesViewChanged(object sender, EventArgs e)
      {
         this.RaiseChanged();
      }

      private void RaiseChanged()
      {
         this.eza(EventArgs.Empty);
      }

      public override bool nCPE()
      {
         if (this.ij8().mtCI())
         {
            return true;
         }
         // Without mtCI this is true only when qtCX.GH6() exceeds 1; for example, 2 gives true,
         // while 1 or 0 gives false.
         return this.ij8().qtCX.GH6() > 1;
      }

      public override void rCPy(bool value)
      {
         base.rCPy(value);
      }

      protected override void JCPx(object sender, EventArgs e)
      {
         // The header bar and change notice update first, then the base handler runs, which may
         // call Pjr and so change Ij6.
         this.UpdateHeaderBar();
         this.RaiseChanged();
         base.JCPx(sender, e);
      }

      private void UpdateHeaderBar()
      {
         pur bar = this.Pj2();
         // When Yd3.YJA is false, the bar receives null instead of the editor selection.
         SameContainerObjectList selection = Yd3.YJA ? Client.Editor.GetEffectiveSelection() : null;
         bar.OtZm(selection);
      }

      private void OnFieldSetsRequested(object sender, a2t e)
      {
         this.EditFieldSets();
      }

      private void EditFieldSets()
      {
         rj1 dialog = new rj1(Client, this.Ij6);
         // Any result other than OK leaves the field set, the client and the view untouched.
         if (dialog.Khp2() != AxDialogResult.OK)
         {
            return;
         }
         // The dialog result is stored on the client first, then UCAX and the view's StCq run in
         // that order.
         Client.rCA5().DiagramObjectAnnotationFieldSet.ymIo(dialog.BhII().ImI7());
         Client.UCAX();
         this.ij8().StCq();
      }

      private void OnSearchMatchSelected(object sender, cXX e)
      {
         SearchMatchInfo match = e.YT0U().GetMatch();
         SearchMatchType matchType = match.GetMatchType();
         // Widget note matches carry the name field and the mJD annotation in the match values;
         // the source, when present, is cast to oJ2 and selected.
         if (matchType == SearchMatchType.WidgetNote)
         {
            this.OpenPage(match.GetOwnerId(), Guid.Empty);
            Client.fxV().oCvv(this, false);
            IxHz field = (IxHz)match.GetValues()[FxDB.bJku(35578)];
            mJD annotation = (mJD)match.GetValues()[FxDB.bJku(35608)];
            if (match.GetSource() != null)
            {
               this.SelectDiagramObject((oJ2)match.GetSource());
            }
            NameManager current = this.ij8().itCo();
            // When the current NameManager does not accept the matched field, dCAi(null) is called
            // before the text is replaced.
            if (current != null && !current.fmIp(field))
            {
               Client.dCAi(null);
            }
            this.ij8().Replace(annotation, field, match.GetStart(), match.GetLength(), e.YT0U().GetText());
            return;
         }

         if (matchType != SearchMatchType.PageNote)
         {
            return;
         }
         // Page note matches need the AllowPageNotes setting and an SFf source; otherwise nothing
         // is opened.
         if (!Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes)
         {
            return;
         }
         if (!(match.GetSource() is SFf))
         {
            return;
         }
         this.OpenPage(match.GetOwnerId(), Guid.Empty);
         IxHz pageField = (IxHz)match.GetValues()[FxDB.bJku(35578)];
         // The page field set is pointed at the matched field by name before XtCK receives the
         // match's start, length and replacement text.
         Client.rCA5().PageFragmentAnnotationFieldSet.jmIH().aml1(pageField.Name);
         this.ij8().XtCK(pageField, match.GetStart(), match.GetLength(), e.YT0U().GetText());
         Client.fxV().oCvv(this, false);
      }

      /// <summary>
      /// A match found by the search is shown as OnSearchMatchSelected does before it replaces,
      /// but the view only selects the matched characters.
      /// </summary>
      private void yjD(object sender, SearchEvents.SearchMatchEventArgs e)
      {
         SearchMatchInfo match = e.MatchInfo;
         SearchMatchType matchType = match.GetMatchType();
         if (matchType == SearchMatchType.WidgetNote)
         {
            this.OpenPage(match.GetOwnerId(), Guid.Empty);
            Client.fxV().oCvv(this, false);
            IxHz field = (IxHz)match.GetValues()[FxDB.bJku(35578)];
            mJD annotation = (mJD)match.GetValues()[FxDB.bJku(35608)];
            if (match.GetSource() != null)
            {
               this.SelectDiagramObject((oJ2)match.GetSource());
            }
            NameManager current = this.ij8().itCo();
            if (current != null && !current.fmIp(field))
            {
               Client.dCAi(null);
            }
            // Unlike the replace path, the view receives annotation.EmsJ() rather than the
            // annotation itself, and no text.
            this.ij8().Select(annotation.EmsJ(), field, match.GetStart(), match.GetLength());
            return;
         }

         if (matchType != SearchMatchType.PageNote)
         {
            return;
         }
         if (!Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes)
         {
            return;
         }
         if (!(match.GetSource() is SFf))
         {
            return;
         }
         this.OpenPage(match.GetOwnerId(), Guid.Empty);
         IxHz pageField = (IxHz)match.GetValues()[FxDB.bJku(35578)];
         Client.rCA5().PageFragmentAnnotationFieldSet.jmIH().aml1(pageField.Name);
         this.ij8().AtC1(pageField, match.GetStart(), match.GetLength());
         Client.fxV().oCvv(this, false);
      }

      private void OnShowAnnotationsEditor(object sender, EventArgs e)
      {
         if (!Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
         {
            return;
         }
         // Switches modes through ICPH, which clears Ij6, then resets the view.
         this.ICPH(true);
         this.ij8().ResetView(false);
      }

      private void ShowPageNotesEditor(object sender, EventArgs e)
      {
         if (Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes)
         {
            this.wCPb();
         }
      }

      private void SelectDiagramObject(oJ2 diagramObject)
      {
         // The object is first mapped through PJn.Q0sL, and RCAO is called only when the result
         // differs from the current lCAh object.
         diagramObject = PJn.Q0sL(diagramObject, false);
         if (Client.lCAh() != diagramObject)
         {
            Client.RCAO(diagramObject);
         }
      }

      private void OpenPage(Guid pageId, Guid targetId)
      {
         // The page switch happens only when pageId is not the current ux6 page, so a match on the
         // open page causes no navigation.
         if (pageId != Client.ux6())
         {
            Client.DCAH(pageId, default(Guid), false);
         }
      }

      /// <summary>
      /// Both hooks are empty here, so in this class Pjr changes only Ij6.
      /// </summary>
      protected override void pCPh(List<oJ2> objects)
      {
      }

      protected override void vCPd()
      {
      }

      protected override void ICPH(bool a = true)
      {
         this.Ij6 = false;
      }

      protected override void wCPb()
      {
         this.Ij6 = true;
      }
   }
}
