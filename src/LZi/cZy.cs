/*
 * Builds a publish form on a grid: a user name box with a clickable location label beside its
 * caption, a password box, a multi-line note box and a toggle at the bottom. The constructor lays
 * everything out once through InitializeLayout. After that, callers read and write the fields
 * through accessor methods and properties that go straight to the child controls. The toggle's on
 * state drives its own caption and the brush and pen it draws with, and clicks on the location
 * label are relayed to handlers registered with SMtQ.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;

using norratra;
using nxAg;
using Eff;

namespace LZi
{
  public class cZy : global::MelsaVan.Models.Grid.GridTrackSizeList, QZc.OZB, QZE.XZh
  {
    private P0y.H0b userNameTextBox;
    private V0H.TextLabel locationLabel;
    private P0y.H0b passwordTextBox;
    private Eff.wfO publishOptionToggle;
    private W0C.d0T publishNoteTextBox;
    private string workspaceName;
    /// <summary>
    /// Holds the subscribers added by SMtQ and removed by WMtG; OnLocationLabelClicked raises them.
    /// </summary>
    private readonly rVz.qVm locationClickHandlers = new rVz.qVm();

    public cZy() : base() {
      Margin = H4h.k4c.ehXM;
      // Runs after the base constructor, because the layout adds child controls to this grid.
      InitializeLayout();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Quaratia.Platform.WindowlessControls.PublishType hCsS() {
      return Quaratia.Platform.WindowlessControls.PublishType.Initial;
    }

    private void InitializeLayout() {
      VnM.jni userRow, userLabelColumn, passwordRow;
      V0H.TextLabel userLabel, passwordLabel, noteLabel;
      Tto.JnPProvider toggleHost;
      // Declares five row tracks, one for each of the five children added to this grid below: the
      // user row, the password row, the note label, the note box and the toggle host. The fourth
      // track sizes proportionally and the rest fit their content.
      nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {
        global::MelsaVan.Models.Grid.GridTrackSize.Fit,
        global::MelsaVan.Models.Grid.GridTrackSize.Fit,
        global::MelsaVan.Models.Grid.GridTrackSize.Fit,
        global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
        global::MelsaVan.Models.Grid.GridTrackSize.Fit
      });
      Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
      userRow = new VnM.jni(true, 6d, true);
      userLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      userLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147074));
      userNameTextBox = new P0y.H0b();
      MinimumWidth = 223d;
      userNameTextBox.Width = 223d;
      userNameTextBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(147104)));
      userNameTextBox.Jvje(false);
      locationLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      locationLabel.Font = norratra.HtN.Current.BvNx().vm5G();
      locationLabel.Trimming = AxStringTrimming.EllipsisCharacter;
      locationLabel.Vvrr(150d);
      locationLabel.Text = wxDc.FxDB.bJku(147132);
      // The state handler restyles the label, and the click handler relays clicks to outside
      // subscribers.
      locationLabel.vsdj(new EventHandler(OnLocationLabelStateChanged));
      locationLabel.osDP(new EventHandler<C20.a2t>(OnLocationLabelClicked));
      userLabelColumn = new VnM.jni(false, 5d, true);
      userLabelColumn.AddControls(new GnV.JnP[] { userLabel, locationLabel });
      userRow.AddControls(new GnV.JnP[] { userLabelColumn, userNameTextBox });
      AddControl(userRow, true);
      passwordRow = new VnM.jni(true, 0d, true);
      passwordRow.zsCZ(5d);
      passwordRow.Margin = new global::Quaratia.RectD(0, 15, 0, 0);
      passwordLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      passwordLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147174));
      passwordTextBox = new P0y.H0b();
      passwordTextBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(147232)));
      MinimumWidth = 223d;
      passwordTextBox.Width = 223d;
      passwordTextBox.Jvje(false);
      passwordRow.AddControls(new GnV.JnP[] { passwordLabel, passwordTextBox });
      AddControl(passwordRow, true);
      noteLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      noteLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147270));
      noteLabel.Margin = new global::Quaratia.RectD(0, 15, 0, 0);
      publishNoteTextBox = new W0C.d0T();
      publishNoteTextBox.SvAJ(false);
      publishNoteTextBox.Font = norratra.HtN.Current.yvN3();
      publishNoteTextBox.MinimumHeight = 80d;
      publishNoteTextBox.hs7F(BorderStyle.FixedSingle);
      publishNoteTextBox.Margin = new global::Quaratia.RectD(0, 5, 0, 0);
      AddControls(new GnV.JnP[] { noteLabel, publishNoteTextBox });
      // The caption given here is the same one OnPublishOptionToggled shows when VsE0 is true, so
      // the first display agrees with the on state.
      var toggle = new mf0.xft(uvO.Hv0.comment, hVv.VV2.DT1g(wxDc.FxDB.bJku(147300)), 5d, 1d);
      toggle.KsEv(true);
      // These callbacks let the toggle keep its own brush and pen only while it is on; see
      // ResolveBrush and ResolvePen.
      toggle.KsQe(new Func<yxAb.GxAR, yxAb.GxAR>(ResolveBrush));
      toggle.YsQS(new Func<global::Strokes.StrokePen, global::Strokes.StrokePen>(ResolvePen));
      publishOptionToggle = toggle;
      publishOptionToggle.osDP(new EventHandler<C20.a2t>(OnPublishOptionToggled));
      toggleHost = new Tto.JnPProvider(
        LayoutAlignment.Fit,
        LayoutAlignment.Fit,
        default(global::Quaratia.RectD)) {
        VerticalAlignment = LayoutAlignment.Fit,
        HorizontalAlignment = LayoutAlignment.Near,
        Content = publishOptionToggle
      };
      toggleHost.Margin = new global::Quaratia.RectD(0, 10, 0, 0);
      AddControl(toggleHost, true);
    }

    private void OnLocationLabelStateChanged(object a, EventArgs b) {
      // Chooses between two style names by the label's RsoB() result each time its state changes.
      locationLabel.SetStyleName((locationLabel.RsoB() ? wxDc.FxDB.bJku(147336) : wxDc.FxDB.bJku(53518)));
    }

    private void OnPublishOptionToggled(object a, C20.a2t b) {
      // Switches the caption between two strings by the toggle's current VsE0 state on each click.
      publishOptionToggle.Text = (publishOptionToggle.VsE0() ? hVv.VV2.DT1g(wxDc.FxDB.bJku(147300)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(147380)));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string KMtu() {
      return userNameTextBox.Text;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void oMtq(string a) {
      userNameTextBox.Text = a;
    }

    public string Password {
      get {
        return passwordTextBox.Text;
      }
      set {
        passwordTextBox.Text = value;
      }
    }

    /// <summary>
    /// Shows a location in the label, shortening it from the front when it would not fit. The text,
    /// with a suffix appended, is measured against the label width from gvr6(), using 10000 as the
    /// measuring limit. If it fits, it is shown whole. Otherwise the code keeps the tail starting
    /// at the first separator. While a fixed prefix plus that tail is still too wide and the tail
    /// holds another separator past its start, it cuts the tail again. The label then shows the
    /// prefix plus the tail.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void DMtx(string a) {
      a = a + wxDc.FxDB.bJku(147418);
      var numWidth = locationLabel.gvr6();
      var fullStr = a;
      if (GnV.JnP.AsDf(fullStr, locationLabel.Font, 10000, true).Width > numWidth) {
        var endStr = fullStr.Substring(fullStr.IndexOf(wxDc.FxDB.bJku(29814), StringComparison.Ordinal));
        while (GnV.JnP.AsDf(wxDc.FxDB.bJku(147424) + endStr, locationLabel.Font, 10000, true).Width > numWidth
               && endStr.LastIndexOf(wxDc.FxDB.bJku(29814), StringComparison.Ordinal) > 0) {
          endStr = endStr.Substring(global::MelsaVan.StringExtensions.LastIndexOfFrom(endStr, wxDc.FxDB.bJku(29814), 0, StringComparison.Ordinal));
        }
        locationLabel.Text = wxDc.FxDB.bJku(147424) + endStr;
        return;
      }
      locationLabel.Text = fullStr;
    }

    public string WorkspaceName {
      get {
        return workspaceName;
      }
      set {
        workspaceName = value;
      }
    }

    public string PublishNote {
      get {
        return publishNoteTextBox.Text;
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool YMtP() {
      // Reports the toggle's on state, the same value that picks its caption, brush and pen.
      return publishOptionToggle.VsE0();
    }

    private void OnLocationLabelClicked(object a, C20.a2t b) {
      // Passes the label's sender and arguments unchanged to every registered handler.
      locationClickHandlers.Raise(a, b);
    }

    /// <summary>
    /// tMt3 and BMt1 hand the handler straight to the user name box, so those subscriptions are
    /// held by that control, not by this form.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void tMt3(System.EventHandler a) {
      userNameTextBox.qvzJ(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void BMt1(System.EventHandler a) {
      userNameTextBox.Yvzu(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SMtQ(System.EventHandler a) {
      locationClickHandlers.Add(a, true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void WMtG(System.EventHandler a) {
      locationClickHandlers.Remove(a);
    }

    private yxAb.GxAR ResolveBrush(yxAb.GxAR a) {
      // While the toggle is off, the given brush is swapped for one taken from HtN.avcn().HCiA().
      // While it is on, the brush is returned as given.
      return (publishOptionToggle.VsE0() ? a : norratra.HtN.avcn().HCiA().Pm7S());
    }

    private global::Strokes.StrokePen ResolvePen(global::Strokes.StrokePen a) {
      // Follows the same rule as ResolveBrush, with the off-state pen built at width 1.
      return (publishOptionToggle.VsE0() ? a : norratra.HtN.avcn().HCiA().lm7n(1d));
    }
  }
}
