/*
 * Shows and edits the pan X, pan Y and zoom of the screenshots held by the owning inspector
 * (vVVu), plus a fit-to-contain checkbox. Edits in the three numeric fields are written to every
 * screenshot in vVVu.Screenshots through the inspector's SetPropertyValue. Writes are skipped when
 * all screenshots already hold the value. In the other direction, PanChanged and ZoomChanged
 * events from a screenshot copy its values back into the fields. Zoom is shown as a percentage but
 * stored as a fraction. SetupScreenshotHandlers and RemoveScreenshotEventHandler are meant to be
 * called in pairs for the same screenshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.Forms
{
  public partial class RuntimePropertiesInspector : GroupPanel
  {
    private partial class RuntimePropertiesPanel : Panel
    {
      /// <summary>
      /// Builds a 230-wide vertical panel holding the checkbox above a horizontal row of three
      /// labelled numeric fields; each field accepts negatives and hides its spinner.
      /// </summary>
      public RuntimePropertiesPanel(RuntimePropertiesInspector inspector)
        : base(true, 0.0, true, (IEnumerable<Control>) null)
      {
        this.vVVu = inspector;
        this.AddSpacing(17.0);
        this.Width = 230.0;
        // Created at regular size and then reduced to small before being stored in sVVW.
        Checkbox checkbox1 = new Checkbox(UI.UI.Localize("MaintainConstantSize"), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
        checkbox1.SetControlSize(Quaratia.Platform.ControlSize.Small);
        this.sVVW = checkbox1;
        this.GetFitToContainCheckbox().CheckedChanged += new EventHandler(this.FitToContain_CheckedChanged);
        Panel panel = new Panel(true, 0.0, true, (IEnumerable<Control>) null);
        panel.Vertical = false;
        panel.AddSpacing(11.0);
        this.KVV0 = panel;
        NumericField numericField1 = new NumericField(true);
        numericField1.SetControlSize(Quaratia.Platform.ControlSize.Regular);
        numericField1.SetAllowNegative(true);
        numericField1.Width = 29.0;
        numericField1.SetShowSpinner(false);
        this.xVVX = numericField1;
        // Both text edits and value changes go to the same handler, so the screenshots update
        // while typing as well as when a value is committed.
        this.xVVX.TextChanged += new EventHandler(this.PanX_ValueChanged);
        this.xVVX.ValueChanged += new EventHandler<Quaratia.Events.NumericFieldValueChangedEventArgs>(this.PanX_ValueChanged);
        NumericField numericField2 = new NumericField(true);
        numericField2.SetControlSize(Quaratia.Platform.ControlSize.Regular);
        numericField2.SetAllowNegative(true);
        numericField2.Width = 29.0;
        numericField2.SetShowSpinner(false);
        this.iVVZ = numericField2;
        this.iVVZ.TextChanged += new EventHandler(this.PanY_ValueChanged);
        this.iVVZ.ValueChanged += new EventHandler<Quaratia.Events.NumericFieldValueChangedEventArgs>(this.PanY_ValueChanged);
        NumericField numericField3 = new NumericField(true);
        numericField3.SetControlSize(Quaratia.Platform.ControlSize.Regular);
        numericField3.SetAllowNegative(true);
        numericField3.Width = 40.0;
        numericField3.SetShowSpinner(false);
        // The zoom field starts with the text "∞" until a screenshot's ZoomChanged event writes a
        // real percentage into it.
        numericField3.SetText("∞");
        this.aVVS = numericField3;
        this.aVVS.TextChanged += new EventHandler(this.ZoomValue_ValueChanged);
        this.aVVS.ValueChanged += new EventHandler<Quaratia.Events.NumericFieldValueChangedEventArgs>(this.ZoomValue_ValueChanged);
        this.GetValuesPanel().AddRange((IEnumerable<Control>) new Control[3]
        {
          GroupPanel.WithLabel(UI.UI.Localize("X:"), (Control) this.xVVX, 2, Quaratia.Platform.ControlSize.Micro),
          GroupPanel.WithLabel(UI.UI.Localize("Y:"), (Control) this.iVVZ, 2, Quaratia.Platform.ControlSize.Micro),
          GroupPanel.WithLabel(UI.UI.Localize("Zoom:"), (Control) this.aVVS, 2, Quaratia.Platform.ControlSize.Micro)
        });
        this.AddRange((IEnumerable<Control>) new Control[2]
        {
          (Control) this.GetFitToContainCheckbox(),
          (Control) this.GetValuesPanel()
        });
      }

      /// <summary>
      /// Undoes SetupScreenshotHandlers for the same screenshot, so its pan and zoom changes stop
      /// being copied into this panel's fields.
      /// </summary>
      public void RemoveScreenshotEventHandler(Screenshot obj)
      {
        obj.PanChanged -= new EventHandler(this.ScreenshotSelectionPan);
        obj.ZoomChanged -= new EventHandler(this.ScreenshotSelectionZoom);
      }

      public void SetupScreenshotHandlers(Screenshot widget)
      {
        widget.PanChanged += new EventHandler(this.ScreenshotSelectionPan);
        widget.ZoomChanged += new EventHandler(this.ScreenshotSelectionZoom);
      }

      private void ScreenshotSelectionPan(object sender, EventArgs e)
      {
        // The cast assumes this handler is only attached to Screenshot events, as
        // SetupScreenshotHandlers does; both pan fields are refreshed from the one event.
        Screenshot screenshot = (Screenshot) sender;
        this.xVVX.Value = screenshot.PanX;
        this.iVVZ.Value = screenshot.PanY;
      }

      private void ScreenshotSelectionZoom(object sender, EventArgs e)
      {
        Screenshot screenshot = (Screenshot) sender;
        // Converts the stored fraction to the displayed percentage, e.g. Zoom 0.75 shows as 75.
        this.aVVS.Value = screenshot.Zoom * 100.0;
      }

      private void FitToContain_CheckedChanged(object sender, EventArgs e)
      {
        bool selected = ((Checkbox) sender).Selected;
        // The scroll position is saved before the fit-to-contain action and restored after it, so
        // any scrolling the action causes in the host is undone.
        var scrollLocation = this.Host.ScrollLocation;
        RuntimePropertiesActions.FitToContainClick(this.vVVu.DiagramEditor, this.vVVu.Screenshots, selected);
        this.Host.ScrollLocation = scrollLocation;
      }

      private void PanX_ValueChanged(object sender, EventArgs e)
      {
        this.ChangePanX(((NumericField) sender).Value);
        RuntimePropertiesActions.ValueFieldChanged(e, (NumericField) sender);
      }

      private void ChangePanX(double value)
      {
        IEnumerable<Screenshot> screenshots = this.vVVu.Screenshots;
        // Returns without writing when every screenshot already has this value. This includes an
        // empty selection, since All is true for an empty sequence.
        if (screenshots.All<Screenshot>((Func<Screenshot, bool>) (screenshot => screenshot.PanX == value)))
          return;
        // Applies the value to all the screenshots through the inspector, which is given both a
        // getter and a setter for PanX.
        this.vVVu.SetPropertyValue<double, Screenshot>(screenshots, value, (Func<Screenshot, double>) (obj => obj.PanX), (Action<Screenshot, double>) ((obj, val) => obj.PanX = val), false);
      }

      private void PanY_ValueChanged(object sender, EventArgs e)
      {
        this.ChangePanY(((NumericField) sender).Value);
        RuntimePropertiesActions.ValueFieldChanged(e, (NumericField) sender);
      }

      private void ChangePanY(double value)
      {
        IEnumerable<Screenshot> screenshots = this.vVVu.Screenshots;
        // Same early return as for pan X, checked against PanY.
        if (screenshots.All<Screenshot>((Func<Screenshot, bool>) (screenshot => screenshot.PanY == value)))
          return;
        this.vVVu.SetPropertyValue<double, Screenshot>(screenshots, value, (Func<Screenshot, double>) (obj => obj.PanY), (Action<Screenshot, double>) ((obj, val) => obj.PanY = val), false);
      }

      private void ZoomValue_ValueChanged(object sender, EventArgs e)
      {
        this.ChangeZoom(((NumericField) sender).Value);
        RuntimePropertiesActions.ValueFieldChanged(e, (NumericField) sender);
      }

      private void ChangeZoom(double value)
      {
        IEnumerable<Screenshot> screenshots = this.vVVu.Screenshots;
        // The percentage is divided by 100 before comparing, e.g. a field value of 150 is compared
        // with a Zoom of 1.5.
        if (screenshots.All<Screenshot>((Func<Screenshot, bool>) (screenshot => screenshot.Zoom == value / 100.0)))
          return;
        // Stores the fraction, e.g. 150 becomes a Zoom of 1.5 on each screenshot.
        this.vVVu.SetPropertyValue<double, Screenshot>(screenshots, value / 100.0, (Func<Screenshot, double>) (obj => obj.Zoom), (Action<Screenshot, double>) ((obj, val) => obj.Zoom = val), false);
      }
    }
  }
}
