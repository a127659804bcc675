/*
 * Builds a one-row toolbar strip that floats above the dynamic panel being edited. The strip holds
 * a button listing the other open panels, a panel navigator and an all-states button, in Fit,
 * proportional and Fit columns. gyQp binds the strip to a panel and decides whether the list
 * button appears; uyQA sizes and places the strip through the HyGT handle, using the panel's
 * scaled bounds. The strip re-places itself when it becomes visible, or when the bound panel's
 * data changes while it is visible, and it closes its popups when the editor scrolls.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.CrossPlatform.WindowlessControls.States;
using C20;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using Eff;
using GnV;
using gxqi;
using PM6;
using SxQx = global::Quaratia.RectD;
using S2p;
using sSn;
using zxA9 = global::Strokes.StrokePen;
using uvO;
using vxqL = global::Geometry.Vector2D;
using VxDz;
using Wgh;
using YJv;
using yxAb;
using Shared.Numerics;
using YvD;

namespace cKE {
  // cKE.rKh
  public class rKh : GridTrackSizeList {
    // Fields

    internal readonly EmbeddedZone HyGT;
    /// <summary>
    /// Holds the bound panel; PyGw is the only method here that swaps it, which keeps the
    /// DataChanged subscription in step.
    /// </summary>
    private DynamicPanelToolbar.StateNavigator panelPicker;
    private global::EditorControls.ParentDynamicPanelButton stateList;
    private readonly DynamicPanelToolbar editor;
    private readonly RMZ editorRoot;
    private wfO button;

    public rKh(
      DynamicPanelToolbar editor,
      RMZ editorRoot
    ) {
      txDm.oWct5B();
      this.editor = editor;
      this.editorRoot = editorRoot;
      this.editorRoot.OMpT().Scrolled += new EventHandler<Ave>(OnScrolled);
      HyGT = new global::EditorHandles.PivotHandle(editorRoot, this);
      InitializeComponents();
    }

    private void OnScrolled(
      object sender,
      Ave e
    ) {
      stateList.HidePopup();
      panelPicker.HideDropDown();
    }

    public DynamicPanel qyQz(
    ) {
      return panelPicker.CurrentPanel;
    }

    public void PyGw(
      DynamicPanel panel
    ) {
      // Unsubscribing from the previous panel first means only the bound panel's data changes move
      // the strip; passing null just unhooks.
      if (panelPicker.CurrentPanel != null) {
        panelPicker.CurrentPanel.DataChanged -= new EventHandler<ValueEventArgs<object>>(this.OnPanelChanged);
      }
      panelPicker.CurrentPanel = panel;
      if (panelPicker.CurrentPanel != null) {
        panelPicker.CurrentPanel.DataChanged += new EventHandler<ValueEventArgs<object>>(this.OnPanelChanged);
      }
    }

    private void OnPanelChanged(
      object sender,
      ValueEventArgs<object> e
    ) {
      // A hidden strip is not moved; OnVisibleChanged places it when it is shown.
      if (this.Visible) {
        uyQA();
      }
    }

    private void InitializeComponents(
    ) {
      nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
      // Three columns, in the order used by AddControls below: the list button and the all-states
      // button fit their content, and the navigator takes the remaining width.
      Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit});
      tCsB(wxDc.FxDB.bJku(199580));
      CornerRadius = 2.0;
      this.stateList = new global::EditorControls.ParentDynamicPanelButton(editorRoot);
      this.stateList.Margin = new SxQx(4.0, 0.0, 7.0, 0.0);
      this.stateList.ClickedDynamicPanel += new EventHandler<ValueEventArgs<DynamicPanel>>(this.OnStateSelected);
      this.panelPicker = new DynamicPanelToolbar.StateNavigator(editorRoot, editorRoot.Client.DCA6(), editor);
      this.panelPicker.Margin = new SxQx(4.0, 0.0, 0.0, 0.0);
      wfO stateButton = new wfO(Hv0.all_states, new UxuM(0.0, 1.0), false, false, (Func<GxAR, GxAR>)null);
      stateButton.WsGT(Quaratia.Platform.ControlSize.Small);
      stateButton.esGr(false);
      stateButton.vsGA(false);
      stateButton.YsQS(new Func<zxA9, zxA9>(this.GetButtonColor));
      stateButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(199618));
      // Stored before the click hookup and AddControls, both of which read it back through IyGh.
      LyGM(stateButton);
      IyGh().osDP(new EventHandler<a2t>(this.OnButtonClicked));
      AddControls(new JnP[] {this.stateList, this.panelPicker, IyGh()});
    }

    private void OnButtonClicked(
      object sender,
      a2t e
    ) {
      editorRoot.iMrO(qyQz());
    }

    private void OnStateSelected(
      object sender,
      ValueEventArgs<DynamicPanel> e
    ) {
      editor.OpenDiagram(e.Value.CurrentPanelDiagram);
    }

    public wfO IyGh(
    ) {
      return button;
    }

    public void LyGM(
      wfO value
    ) {
      button = value;
    }

    private Qxqy GetViewBounds(
      oJ2 handle
    ) {
      Qxqy bounds = handle.BoundingRectInEditorDiagram();
      // Shifts the rect by the editor offset WMjv before scaling by BMAA, whereas uyQA scales the
      // diagram rect directly.
      return new Qxqy(bounds.Location - editorRoot.WMjv(), bounds.Size) * editorRoot.BMAA();
    }

    public void gyQp(
      DynamicPanel panel
    ) {
      // The edit ability is refreshed from the client each time a panel is bound.
      FyQX(editorRoot.Client.nCA0().kCQR());
      PyGw(panel);
      if (qyQz() == null) {
        return;
      }
      // Every open edit container except the bound panel. The list button is inserted at the front
      // only when this has an item; otherwise it is passed to cC2p.
      IEnumerable<DynamicPanel> otherPanels = zgc.OTqZ<DynamicPanel>(zgc.ATu5<DynamicPanel>(editorRoot.GetOpenEditContainers()), new DynamicPanel[] {qyQz()});
      stateList.SetDynamicPanels(otherPanels);
      if (zgc.PTqx<DynamicPanel>(otherPanels)) {
        InsertControl(0, stateList, true);
      } else {
        cC2p(stateList);
      }
      uyQA();
      Invalidate(false, false);
    }

    internal void FyQX(
      bool enabled
    ) {
      this.panelPicker.CanEdit = enabled;
    }

    internal void uyQA(
    ) {
      if (this.qyQz() == null) {
        return;
      }
      Qxqy target = this.qyQz().BoundingRectInEditorDiagram() * this.editorRoot.BMAA();
      // The width follows the panel but stays within 200 to 400, so a panel 150 wide gets a strip
      // 200 wide, and a panel 500 wide gets one 400 wide.
      double num = NumberExtensions.Clamp(target.Width, 200.0, 400.0);
      vxqL location = target.Location;
      vxqL targetLeftTopScreen;
      // Normally the strip, 26 high, sits just above the panel, so a panel top at Y 100 puts the
      // strip at Y 74. When the top is under 26 and nMph is false, placement uses LChf of the
      // panel rect instead.
      if (location.Y < 26.0 && !editorRoot.nMph()) {
        targetLeftTopScreen = target.LChf();
      } else {
        targetLeftTopScreen = target.Location - new vxqL(0.0, 26.0);
      }
      this.HyGT.SetRectangle(new Qxqy(targetLeftTopScreen, num, 26.0));
      this.panelPicker.UpdateLabelWidth();
    }

    protected override void OnVisibleChanged(
      EventArgs e
    ) {
      base.OnVisibleChanged(e);
      this.uyQA();
    }

    internal void CyQj(
    ) {
      this.panelPicker.ResetTree();
    }

    private zxA9 GetButtonColor(
      zxA9 color
    ) {
      // While RsoB reports true, the incoming pen is swapped for one built from the shared HtN
      // source; otherwise it passes through unchanged.
      if (IyGh().RsoB()) {
        return norratra.HtN.avcn().GvEz().lm7n(1.0);
      }
      return color;
    }
  }
}
