/*
 * A panel that shows the current journey's name above a style property editor and keeps that
 * editor and the journey's panel state in step. Edits in the editor go through RequestStateMutate,
 * which snapshots the state in a Pcj.kcw, applies the change and hands the snapshot to the
 * client's editor. Changes in the journey state, the client's document or its undo state flow back
 * into the panel. Handlers check suppressEvents, which DisposableAction.Set manages around each
 * update, and return early while it is true.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;

namespace hxY
{
  public class Lxi : cwp.AwM
  {
    public readonly wE0.xEQ yjR8;
    private readonly eCr.MCy displayLabel;
    private Pcj.kcw pendingChange;
    private bool suppressEvents;
    private EIy.G9z journey;
    private iej.eew client;

    public Lxi(iej.eew client) : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null) {
      // Assigning Client first hooks the client's document and undo events before the rest of the
      // panel is built.
      this.Client = client;
      var label = new eCr.MCy(fraD.xraI.qESJ(54474),
                              hOX.TOf.Current.BqaN(),
                              AxStringAlignment.Near,
                              AxStringAlignment.Center,
                              ControlSize.Regular,
                              true);
      label.PYL2(new NrVy.prKz(15d, 0d, 0d, 0d));
      this.displayLabel = label;
      var labelRow = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Center, default(NrVy.prKz));
      // The theme's row height sizes both the panel and the label row.
      var rowHeight = hOX.TOf.Current.sqHo();
      uYL4(rowHeight);
      labelRow.Height = rowHeight;
      labelRow.Content = this.displayLabel;
      labelRow.SYhT(this.LabelRowPaint);
      // The editor gets its own Yrro style. StyleModified and StyleReset listen on it through the
      // Style property, which casts yjR8.Style back to Yrro.
      this.yjR8 = new wE0.xEQ(true, null) { Style = new hrrJ.Yrro((SzW.rz2)null, fraD.xraI.qESJ(54488), true) };
      this.Style.tnnf(this.StyleModified);
      this.Style.EnnP(this.StyleReset);
      LYU6(new Qw3.kwG[] { labelRow, this.yjR8 });
    }

    void BeginChange() {
      this.pendingChange = new Pcj.kcw(this.State);
    }

    void CommitChange() {
      this.Client.Editor.SGpA(this.pendingChange, false);
      this.pendingChange = null;
    }

    /// <summary>
    /// A change left pending by alertUndo false is reused. So a reset followed by a modification
    /// produces one snapshot, taken before the reset and committed after the modification.
    /// </summary>
    void RequestStateMutate(gHU.FHJ a, bool alertUndo = true) {
      if (this.suppressEvents) {
        return;
      }
      if (this.pendingChange == null) {
        this.BeginChange();
      }
      // The action runs inside a DisposableAction scope over suppressEvents, which is given the
      // flag's current value. vgrD on jgFU() is then called with an empty array even when no
      // commit follows.
      using (Disposal.DisposableAction.Set(k => this.suppressEvents = k, this.suppressEvents)) {
        a();
      }
      this.State.jgFU().vgrD(Array.Empty<DrxM.prxs>());
      if (alertUndo) {
        this.CommitChange();
      }
    }

    void StyleReset(object sender, C5a.j5B<qreK.PropertyValue> e) {
      // Resets write the reset value into State.bgif() without committing, which leaves the
      // snapshot open for the next committed edit.
      this.RequestStateMutate(() => this.State.bgif().znll(e.Value.Name, e.Value.Value), false);
    }

    void StyleModified(object sender, u7n.R7b<PName> e) {
      if (this.suppressEvents) {
        return;
      }
      this.RequestStateMutate(() => {
        // Only the first changed property name is applied. An outer shadow change first calls
        // Pgjs(true, true) on jgFU(), then the value is copied into bgif().
        var name = FHt.jHD.First<PName>(e.sqSS());
        if (name == PName.OUTER_SHADOW) {
          this.State.jgFU().Pgjs(true, true);
        }
        this.State.bgif().znll(name, this.Style[name].Value);
      });
    }

    void LabelRowPaint(object sender, N7s.v7P e) {
      var bounds = ((Qw3.kwG)sender).xYLk();
      var graphics = e.OqSN();
      var borderColor = hOX.TOf.Uqam().PrimaryBorderColor;
      // Paints with the primary border colour, passing two points from the row's bounds to dF52.
      graphics.dF52(borderColor.cnQc(1d), bounds.OFWM(), bounds.lFWF());
    }

    hrrJ.Yrro Style => (hrrJ.Yrro)(object)this.yjR8.Style;

    /// <summary>
    /// State reads through journey, so it needs AjRb to have set a non-null journey.
    /// </summary>
    global::Quaratia.Diagram.Interface.PanelState State => this.journey.State;

    /// <summary>
    /// Unhooks the old journey state's handler before hooking the new one, so only the current
    /// journey feeds the editor. A null journey clears the label and passes false to VYLW. A
    /// non-null journey's mgFe() values are loaded into Style inside the suppressEvents scope.
    /// </summary>
    public void AjRb(EIy.G9z j) {
      using var _ = Disposal.DisposableAction.Set(k => this.suppressEvents = k, this.suppressEvents);
      if (this.journey != null) {
        this.journey.State.jg3n(this.JourneyPageStylePropertiesModified);
      }
      this.journey = j;
      var enabled = this.journey != null && this.Client.hFYJ();
      VYLW(enabled);
      this.displayLabel.Text = this.journey == null ? "" : this.journey.Name;
      if (this.journey != null) {
        this.journey.State.fg3Y(this.JourneyPageStylePropertiesModified);
        this.Style.Nnn1<errH.zrrU>(this.journey.mgFe(), true);
      }
    }

    iej.eew Client {
      get => this.client;
      set {
        // Both handlers are removed from the previous client before the new client is hooked. A
        // null value leaves the panel unsubscribed.
        if (this.client != null) {
          this.client.MF3x().DocumentChanged -= this.ClientDocumentChange;
          this.client.MF30(this.AppUndoStateChanged);
        }
        this.client = value;
        if (this.client != null) {
          this.client.MF3x().DocumentChanged += this.ClientDocumentChange;
          this.client.kF3O(this.AppUndoStateChanged);
        }
      }
    }

    void AppUndoStateChanged(object sender, t5F.d51 e) {
      OYUP();
    }

    void ClientDocumentChange(object sender, C5a.j5B<DocumentChangeAction> e) {
      // Any document change reloads the editor from the client's page style sheet.
      this.yjR8.m7D1<errH.zrrU>(this.client.bF35().PageStyleSheet);
    }

    void JourneyPageStylePropertiesModified(object sender, EventArgs e) {
      // Skipped while suppressEvents is true. Otherwise Style is reloaded from State.bgif() inside
      // a new suppressEvents scope.
      if (this.suppressEvents) {
        return;
      }
      using var _ = Disposal.DisposableAction.Set(k => this.suppressEvents = k, this.suppressEvents);
      this.Style.Nnn1<errH.zrrU>(this.State.bgif(), true);
    }
  }
}
