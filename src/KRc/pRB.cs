/*
 * Builds a settings view with a four-entry preset selector, two groups of four numeric inputs laid
 * out in label/input grids, and one switch, then mirrors user edits back into public properties.
 * Callers set the nine properties before InitializeControls runs, since that method copies them
 * into the controls once. Afterwards each change handler rounds its control's value to an int and
 * writes it to the matching property. Picking a preset writes fixed numbers into the first group's
 * inputs only, leaving the second group and the switch as they are.
 */
using System;
using System.Collections.Generic;

namespace KRc
{
  /// <summary>
  /// The int and bool properties below hold whatever was last copied from a control, not a live
  /// view of it.
  /// </summary>
  public class pRB : H4h.k4c
  {
    /// <summary>
    /// Its selected index drives OnPresetChanged, and it is filled with four localized entries.
    /// </summary>
    private Qf6.QfZ presetSelector;
    /// <summary>
    /// The eight input fields are only assigned in InitializeControls and read by the handlers, so
    /// they stay null until that method has run.
    /// </summary>
    private R0q.G07 firstInput1;
    private R0q.G07 firstInput2;
    private R0q.G07 firstInput3;
    private R0q.G07 firstInput4;
    private R0q.G07 secondInput1;
    private R0q.G07 secondInput2;
    private R0q.G07 secondInput3;
    private R0q.G07 secondInput4;
    private Htz.utm optionSwitch;

    /// <summary>
    /// Each of the eight int properties seeds its input once, then is overwritten by the rounded
    /// input value on every change.
    /// </summary>
    public int FirstValue1 { get; set; }

    public int FirstValue2 { get; set; }

    public int FirstValue3 { get; set; }

    public int FirstValue4 { get; set; }

    public int SecondValue1 { get; set; }

    public int SecondValue2 { get; set; }

    public int SecondValue3 { get; set; }

    public int SecondValue4 { get; set; }

    public bool OptionSelected { get; set; }

    private void InitializeControls()
    {
      // Passes a numeric key through two lookup calls to get display text; labels, headers, preset
      // entries and the switch all take their text this way, with the keys used as given.
      string Localized(int key) => hVv.VV2.DT1g(wxDc.FxDB.bJku(key));

      V0H.TextLabel CreateLabel(int key)
      {
        V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
        label.Text = Localized(key);
        return label;
      }

      R02.d09 CreateHeader(int key)
      {
        R02.d09 header = new R02.d09();
        header.Text = Localized(key);
        header.SssB(new global::Quaratia.RectD(0d, 10d, 0d, 0d));
        return header;
      }

      global::MelsaVan.Models.Grid.GridTrackSizeList CreateGrid()
      {
        global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
        // One list holds four Fit tracks and the other a Fit track plus a fixed 60-unit track,
        // leaving room for the four label/input pairs that each group adds in order.
        grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
        grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(60d, double.MinValue) });
        grid.eshP(5d);
        return grid;
      }

      VnM.jni mainPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
      mainPanel.zsCZ(10d);

      VnM.jni presetRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
      presetRow.Vertical = false;
      presetRow.zsCZ(5d);

      V0H.TextLabel presetLabel = CreateLabel(172390);

      presetSelector = new Qf6.QfZ();
      presetSelector.MinimumWidth = 170d;
      presetSelector.zskA(false);
      presetSelector.ys3i(true);
      // Entry order matters: OnPresetChanged maps indexes 0 to 3 to these four strings in this
      // order.
      presetSelector.Ms3A(new string[]
      {
        Localized(172410),
        Localized(172452),
        Localized(172494),
        Localized(172538)
      });
      presetSelector.Cs1s(true);
      presetSelector.Ns1g(new EventHandler(OnPresetChanged));

      VnM.jni groupsRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
      groupsRow.Vertical = false;
      groupsRow.zsCZ(10d);

      R02.d09 firstHeader = CreateHeader(151092);
      global::MelsaVan.Models.Grid.GridTrackSizeList firstGrid = CreateGrid();

      V0H.TextLabel firstLabel1 = CreateLabel(172582);
      firstInput1 = new R0q.G07(true);
      V0H.TextLabel firstLabel2 = CreateLabel(172612);
      firstInput2 = new R0q.G07(true);
      V0H.TextLabel firstLabel3 = CreateLabel(172642);
      firstInput3 = new R0q.G07(true);
      V0H.TextLabel firstLabel4 = CreateLabel(172672);
      firstInput4 = new R0q.G07(true);

      R02.d09 secondHeader = CreateHeader(172690);
      global::MelsaVan.Models.Grid.GridTrackSizeList secondGrid = CreateGrid();

      V0H.TextLabel secondLabel1 = CreateLabel(172702);
      secondInput1 = new R0q.G07(true);
      V0H.TextLabel secondLabel2 = CreateLabel(172726);
      secondInput2 = new R0q.G07(true);
      V0H.TextLabel secondLabel3 = CreateLabel(172752);
      secondInput3 = new R0q.G07(true);
      // The fourth row of the second group reuses the key of the first group's fourth label, so
      // both rows show the same text.
      V0H.TextLabel secondLabel4 = CreateLabel(172672);
      secondInput4 = new R0q.G07(true);

      optionSwitch = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
      optionSwitch.Text = Localized(172784);

      // Controls are seeded before any handler is attached. If assigning Value or Selected raises
      // a change notification, none of the handlers here sees it, so the properties are not
      // rewritten during setup.
      firstInput1.Value = FirstValue1;
      firstInput2.Value = FirstValue2;
      firstInput3.Value = FirstValue3;
      firstInput4.Value = FirstValue4;
      secondInput1.Value = SecondValue1;
      secondInput2.Value = SecondValue2;
      secondInput3.Value = SecondValue3;
      secondInput4.Value = SecondValue4;
      optionSwitch.Selected = OptionSelected;

      firstInput1.pvXv(new EventHandler(OnFirstInput1Changed));
      firstInput2.pvXv(new EventHandler(OnFirstInput2Changed));
      firstInput3.pvXv(new EventHandler(OnFirstInput3Changed));
      firstInput4.pvXv(new EventHandler(OnFirstInput4Changed));
      secondInput1.pvXv(new EventHandler(OnSecondInput1Changed));
      secondInput2.pvXv(new EventHandler(OnSecondInput2Changed));
      secondInput3.pvXv(new EventHandler(OnSecondInput3Changed));
      secondInput4.pvXv(new EventHandler(OnSecondInput4Changed));
      optionSwitch.Av6m(new EventHandler(OnOptionSwitchChanged));

      // Assembly goes inside out: the pairs fill each grid, each grid goes under its header, then
      // both rows and the switch go into the main panel, which becomes the view's content.
      secondGrid.AddControls(new GnV.JnP[] { secondLabel1, secondInput1, secondLabel2, secondInput2, secondLabel3, secondInput3, secondLabel4, secondInput4 });
      secondHeader.AddControl(secondGrid, true);

      firstGrid.AddControls(new GnV.JnP[] { firstLabel1, firstInput1, firstLabel2, firstInput2, firstLabel3, firstInput3, firstLabel4, firstInput4 });
      firstHeader.AddControl(firstGrid, true);

      groupsRow.AddControls(new GnV.JnP[] { firstHeader, secondHeader });
      presetRow.AddControls(new GnV.JnP[] { presetLabel, presetSelector });
      mainPanel.AddControls(new GnV.JnP[] { presetRow, groupsRow, optionSwitch });

      Content = mainPanel;
    }

    private void OnFirstInput1Changed(object sender, EventArgs e)
    {
      // Rounds the input's value to 0 decimals with MidpointRounding.AwayFromZero and casts it to
      // int, so 2.5 becomes 3 and -2.5 becomes -3. The other seven input handlers do the same for
      // their own input/property pair.
      FirstValue1 = (int)global::Shared.Numerics.NumberExtensions.Round(firstInput1.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnFirstInput2Changed(object sender, EventArgs e)
    {
      FirstValue2 = (int)global::Shared.Numerics.NumberExtensions.Round(firstInput2.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnFirstInput3Changed(object sender, EventArgs e)
    {
      FirstValue3 = (int)global::Shared.Numerics.NumberExtensions.Round(firstInput3.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnFirstInput4Changed(object sender, EventArgs e)
    {
      FirstValue4 = (int)global::Shared.Numerics.NumberExtensions.Round(firstInput4.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnSecondInput1Changed(object sender, EventArgs e)
    {
      SecondValue1 = (int)global::Shared.Numerics.NumberExtensions.Round(secondInput1.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnSecondInput2Changed(object sender, EventArgs e)
    {
      SecondValue2 = (int)global::Shared.Numerics.NumberExtensions.Round(secondInput2.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnSecondInput3Changed(object sender, EventArgs e)
    {
      SecondValue3 = (int)global::Shared.Numerics.NumberExtensions.Round(secondInput3.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnSecondInput4Changed(object sender, EventArgs e)
    {
      SecondValue4 = (int)global::Shared.Numerics.NumberExtensions.Round(secondInput4.Value, 0, MidpointRounding.AwayFromZero);
    }

    private void OnOptionSwitchChanged(object sender, EventArgs e)
    {
      // Copies the switch state as it is, with no conversion, because both sides are bool.
      OptionSelected = optionSwitch.Selected;
    }

    private void OnPresetChanged(object sender, EventArgs e)
    {
      // Indexes 0 to 3 follow the entry order set in InitializeControls. Any other index matches
      // no case and changes nothing.
      switch (presetSelector.sskJ())
      {
        case 0:
          // Every preset sets input 4 to 10 and input 3 to 20, and the presets differ only in
          // inputs 1 and 2: 12/60, 16/40, 12/80 and 15/60. The FirstValue properties follow only
          // through the inputs' change handlers, if assigning Value raises that event.
          firstInput1.Value = 12d;
          firstInput2.Value = 60d;
          firstInput4.Value = 10d;
          firstInput3.Value = 20d;
          break;
        case 1:
          firstInput1.Value = 16d;
          firstInput2.Value = 40d;
          firstInput4.Value = 10d;
          firstInput3.Value = 20d;
          break;
        case 2:
          firstInput1.Value = 12d;
          firstInput2.Value = 80d;
          firstInput4.Value = 10d;
          firstInput3.Value = 20d;
          break;
        case 3:
          firstInput1.Value = 15d;
          firstInput2.Value = 60d;
          firstInput4.Value = 10d;
          firstInput3.Value = 20d;
          break;
      }
    }
  }
}
