/*
 * Edits a maximum length through a labelled numeric field and keeps it as text in MaxLengthText.
 * MaxLength converts between that text and an int, where int.MaxValue means no limit.
 */
using System;
using Quaratia.Platform;
using EditorPanel = H4h.k4c;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using LabelControl = V0H.TextLabel;
using LayoutChild = GnV.JnP;
using LocalizedStrings = hVv.VV2;
using NumericField = R0q.G07;
using UnitSize = global::MelsaVan.Models.Grid.GridTrackSize;

namespace RP10.Core {
    using StringTable = wxDc.FxDB;
  public class MaxLengthEditor : EditorPanel {
    private NumericField fMPt;
    private string AMPh;

    /// <summary>
    /// Builds the label and number field, so MaxLength can be set before the dialog is shown
    /// (gM2.bM9's max-length command does so).
    /// </summary>
    public MaxLengthEditor() {
      BuildLayout();
    }

    private void BuildLayout() {
      GridLayout engine = new GridLayout();
      engine.Oshq(new UnitSize[] { UnitSize.Fit, UnitSize.OneProportion });
      engine.nshJ(new UnitSize[] { UnitSize.Fit });
      engine.eshP(5d);
      LabelControl var = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      var.Text = LocalizedStrings.DT1g(StringTable.bJku(86700));
      fMPt = new NumericField(true);
      fMPt.Width = 115d;
      fMPt.Text = MaxLengthText;
      fMPt.qvzJ(new EventHandler(OnTextChanged));
      engine.AddControls(new LayoutChild[] { var, fMPt });
      Content = engine;
    }

    private void OnTextChanged(object a, EventArgs b) {
      MaxLengthText = fMPt.Text;
    }

    private void FocusField(object a, EventArgs b) {
      fMPt.Focus();
      fMPt.SelectAll();
    }

    public string MaxLengthText {
      get {
        return this.AMPh;
      }
      set {
        this.AMPh = value;
      }
    }

    public int MaxLength
    {
      get {
        int maxValue = int.MaxValue;
        try {
          // Empty text gives int.MaxValue. Text that is null, does not parse, or overflows an int
          // is caught and also gives int.MaxValue. Math.Max then clamps negative numbers, so "-5"
          // gives 0 and "120" gives 120.
          if (this.MaxLengthText.Length > 0) {
            maxValue = int.Parse(this.MaxLengthText);
          }
        } catch {
          maxValue = int.MaxValue;
        }
        return Math.Max(maxValue, 0);
      }

      set {
        this.MaxLengthText = value.ToString();
        // int.MaxValue is stored as empty text, so it reads back as no limit and shows as a blank
        // field.
        if (value == int.MaxValue) {
          this.MaxLengthText = "";
        }
        // The field has to be set here directly, because OnTextChanged only copies from the field
        // into the property, never the other way.
        this.fMPt.Text = this.MaxLengthText;
      }
    }
  }
}
