/*
 * Builds a UI that edits an HxxX.lxxp style against the client's style sheet and keeps one toggle
 * in step with the editor's AllOverridden state. BuildLayout assembles the toggle, the style
 * editor and two action buttons. The Style setter moves OnStylePropertyChanged from the outgoing
 * style to the incoming one and resyncs the toggle. Toggle changes flow into
 * styleEditor.AllOverridden unless isSyncing is set, which keeps a resync from echoing back.
 * Document changes reload the base styles, and OnDetach ends the link to Client, which is usable
 * only until then.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.Constants;

namespace QLz
{
    public partial class gLm : H4h.k4c
    {
        /// <summary>
        /// Set through Client and cleared at the end of OnDetach, after which Controller and the
        /// document handlers cannot be used.
        /// </summary>
        private Ppf.opO client;

        private Htz.utm textToggle;
        private z4y.G4b styleEditor;

        /// <summary>
        /// Written only by SetSyncing, which the guard in SyncTextToggle calls; while true,
        /// OnTextToggleChanged leaves the editor untouched.
        /// </summary>
        private bool isSyncing;

        /// <summary>
        /// Order matters here: Style = null runs the setter, which calls ImBa on the current style,
        /// and both the V092 call and the diagram editor lookup read Client, so Client is cleared
        /// last. Focus returns to the diagram editor only when it is a PM6.RMZ.
        /// </summary>
        private void OnDetach(object a, h2J.VariableEventArgs b)
        {
            this.Blur();
            this.Style = null;
            this.Client.PCAU().V092(this.OnDocumentChanged);
            PM6.RMZ c = this.Client.DiagramEditor as PM6.RMZ;
            if (c != null)
            {
                c.Focus();
            }
            this.Client = null;
        }

        /// <summary>
        /// Every change action, whatever its kind, reloads the base styles so the editor follows
        /// the current style sheet.
        /// </summary>
        private void OnDocumentChanged(object a, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> b)
        {
            this.LoadStyleSheet(this.Client);
        }

        private void LoadStyleSheet(Ppf.opO a)
        {
            this.styleEditor.SetBaseStyles<HxxX.lxxp>(a.rCA5().StyleSheet);
        }

        private Ppf.opO Client
        {
            get
            {
                return this.client;
            }
            set
            {
                this.client = value;
            }
        }

        /// <summary>
        /// Reads through Client, so it throws NullReferenceException once OnDetach has cleared
        /// Client.
        /// </summary>
        private kxTi.KxTy Controller
        {
            get
            {
                return this.Client.Controller;
            }
        }

        private HxxX.lxxp Style
        {
            get
            {
                return (HxxX.lxxp)this.styleEditor.Style;
            }
            set
            {
                // ImBa on the outgoing style and smBx on the incoming one use the same handler,
                // and each is skipped for null. Assigning null, as OnDetach does, therefore only
                // calls ImBa on the old style.
                if (this.Style != null)
                {
                    this.Style.ImBa(this.OnStylePropertyChanged);
                }
                this.styleEditor.SetStyle(value, true);
                // Runs before smBx, since the editor already holds the new style.
                this.SyncTextToggle();
                if (this.Style != null)
                {
                    this.Style.smBx(this.OnStylePropertyChanged);
                }
            }
        }

        private void BuildLayout(double a)
        {
            // Outer grid has one proportional column and three rows: Fit for the toggle,
            // OneProportion for the editor panel so it takes the spare height, and Fit for the
            // button grid.
            global::MelsaVan.Models.Grid.GridTrackSizeList h05 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            h05.eshP(H4h.k4c.thXy);
            h05.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            h05.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            this.textToggle = new Htz.utm("", ControlSize.Regular, true, false, false, true);
            this.textToggle.Qs8T(true);
            this.textToggle.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(135816));
            this.textToggle.Av6m(this.OnTextToggleChanged);
            this.styleEditor = new z4y.G4b(a, ControlSize.Regular, true);
            // Two calls to SetItemsVisible with true and false configure the editor; the second call covers
            // BOLD and ITALIC.
            this.styleEditor.SetItemsVisible(true, new PName[1] { PName.IX_STYLES });
            this.styleEditor.SetItemsVisible(false, new PName[2] { PName.BOLD, PName.ITALIC });
            wfu.Ofq content = new wfu.Ofq(wxDc.FxDB.bJku(133514), true, false, null)
            {
                Content = this.styleEditor
            };
            content.hsgv(new global::Quaratia.RectD(1d));
            content.MsgR(true);
            content.tCsB(wxDc.FxDB.bJku(31478));
            // Inner grid has a fixed 80-wide column, matching both buttons' MinimumWidth, then a
            // proportional column for the labels, over three Fit rows.
            global::MelsaVan.Models.Grid.GridTrackSizeList h05B = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            h05B.cshi(5d);
            h05B.NshR(H4h.k4c.thXy);
            h05B.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);
            h05B.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(80d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            h05B.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            Eff.wfO wfO = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(20982)), ControlSize.Regular, true, true, ControlContext.Panel);
            wfO.MinimumWidth = 80d;
            wfO.osDP(this.OnApplyControllerStyle);
            V0H.TextLabel h0D = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(135838)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            Eff.wfO wfO2 = new Eff.wfO(hVv.VV2.DT1g(wxDc.FxDB.bJku(135916)), ControlSize.Regular, true, true, ControlContext.Panel);
            wfO2.MinimumWidth = 80d;
            wfO2.osDP(this.OnCreateStyle);
            V0H.TextLabel h0D2 = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(135930)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            afV.SfP sfP = new afV.SfP();
            sfP.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
            sfP.GsKX(true);
            sfP.osDP(this.lhpH);
            // The constructor's Center alignments are replaced right away with Fit vertically and
            // Far horizontally.
            Tto.JnPProvider ftY = new Tto.JnPProvider(LayoutAlignment.Center, LayoutAlignment.Center, default(global::Quaratia.RectD));
            ftY.VerticalAlignment = LayoutAlignment.Fit;
            ftY.HorizontalAlignment = LayoutAlignment.Far;
            ftY.Content = sfP;
            ftY.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
            // Six controls for the two-column, three-row grid; the empty GnV.JnP pads the fifth
            // slot so ftY takes the sixth.
            h05B.AddControls(new GnV.JnP[] { wfO, h0D, wfO2, h0D2, new GnV.JnP(), ftY });
            h05.AddControls(new GnV.JnP[] { this.textToggle, content, h05B });
            this.AddControl(h05, true);
        }

        private void OnStylePropertyChanged(object a, EventArgs b)
        {
            this.SyncTextToggle();
        }

        private void SyncTextToggle()
        {
            // The guard calls SetSyncing around the assignment so that the change event raised by
            // setting Selected is ignored by OnTextToggleChanged.
            using (Disposables.DisposableAction guard = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetSyncing), false))
            {
                this.textToggle.Selected = this.styleEditor.AllOverridden;
            }
        }

        private void OnTextToggleChanged(object a, EventArgs b)
        {
            // Skipped while isSyncing holds, so mirroring the editor into the toggle does not
            // reassign AllOverridden.
            if (!this.isSyncing)
            {
                this.styleEditor.AllOverridden = this.textToggle.Selected;
            }
        }

        private void OnApplyControllerStyle(object a, C20.a2t b)
        {
            this.ApplyControllerStyle();
        }

        /// <summary>
        /// Needs a non-null Style and Client. After smWX applies the controller style, the imBj and
        /// nmJP Overridden flags are captured before Typeface is set and restored afterwards, with
        /// SmJ3 and jmJK also taking nmJP's flag. For example, if nmJP was overridden and imBj was
        /// not, nmJP, SmJ3 and jmJK end up overridden and imBj does not.
        /// </summary>
        private void ApplyControllerStyle()
        {
            HxxX.lxxp style = this.Style;
            style.smWX(this.Controller.Style);
            bool overridden = style.imBj().Overridden;
            bool overridden2 = style.nmJP().Overridden;
            style.Typeface = this.Controller.Style.TypefaceForRender;
            style.imBj().Overridden = overridden;
            style.nmJP().Overridden = overridden2;
            style.SmJ3().Overridden = overridden2;
            style.jmJK().Overridden = overridden2;
            // Reassigning the same instance still runs the setter, which refreshes the editor and
            // the toggle.
            this.Style = style;
        }

        private void OnCreateStyle(object a, C20.a2t b)
        {
            this.Blur();
            // Built from SmBq of the current style with capabilities All. When the typeface's
            // xm2c(false) is true, bold and italic become IGNORE before xWD3 hands the result to
            // the controller.
            HxxX.lxxp style = HxxX.lxxp.Create(this.Style.SmBq(), wxDc.FxDB.bJku(136022), null, Quaratia.Platform.Controls.Capabilities.All);
            if (style.Typeface.xm2c(false))
            {
                style.Bold = BoolOverride.IGNORE;
                style.Italic = BoolOverride.IGNORE;
            }
            this.Controller.xWD3(style.SmBq());
        }

        /// <summary>
        /// Callback passed to the guard in SyncTextToggle.
        /// </summary>
        private void SetSyncing(bool a)
        {
            this.isSyncing = a;
        }
    }
}
