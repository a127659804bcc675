  /*
   * Builds a hidden popup list of size presets from yxd.ox3.bjRS. Each preset becomes either a
   * marker-wrapped label or a pZf row that shows a shortcut and a size text. The constructor keeps
   * the rows whose shortcuts match gjRi and AjR3. Show rewrites those two rows' size text from the
   * client's current control bounds, selects the given index, makes the popup visible and
   * registers two client handlers, which Hide passes back to the client to remove. Committing a
   * selection hides the popup.
   */
  using System;
using nPF;
using sX2;
using System.Linq;
using static System.Linq.Enumerable;
using System.Collections.Generic;
using System.ServiceModel;
using static System.Environment;

namespace PxX {
  public class Fxf : cwp.AwM {
    readonly W20.X2m<Qw3.kwG> menu;
    readonly Fxf.pZf functionalKeyPair;
    readonly Fxf.pZf shiftKeyPair;
    readonly iej.eew client;

    /// <summary>
    /// Item1 picks the kind. True gives a label with Item2 as its text and ignores Item3 and Item4.
    /// False gives a pZf with Item2 as the shortcut and Item3 and Item4 as width and height.
    /// </summary>
    static Qw3.kwG CreateItem(ValueTuple<bool, string, int, int> preset) {
      if (preset.Item1) {
        return sCQ.KCm.WithMarker<eCr.MCy>(new eCr.MCy(preset.Item2, hOX.TOf.Current.EqHg(), Quaratia.Platform.AxStringAlignment.Near,
                                                 Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true));
      }
      return new Fxf.pZf(preset.Item2, preset.Item3, preset.Item4);
    }

    public int rjRU() {
      return this.menu.SelectedIndex;
    }

    public Fxf(iej.eew client) : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null) {
      var list = new W20.X2m<Qw3.kwG>(false);
      list.ItemPadding = new NrVy.prKz(15d, 5d);
      list.HotTracking = false;
      list.ClearSelectionOnMouseLeave = false;
      list.AllowMultipleSelection = false;
      list.IsCanvasDropTarget = true;
      this.menu = list;
      foreach (var preset in yxd.ox3.bjRS) {
        var item = CreateItem(preset);
        // The search stops once both fields are set, and label items never match because they are
        // not pZf. Until then, a later row with an already-matched shortcut replaces the earlier
        // one.
        if ((this.functionalKeyPair == null || this.shiftKeyPair == null) && item is Fxf.pZf pair) {
          if (pair.KOh1() == yxd.ox3.gjRi) {
            this.functionalKeyPair = pair;
          } else if (pair.KOh1() == yxd.ox3.AjR3) {
            this.shiftKeyPair = pair;
          }
        }
        this.menu.AddItem(item);
      }
      lYUx(this.menu, true);
      this.Visible = false;
      this.client = client;
      // Committing a selection closes the popup through the two-argument Hide overload.
      this.menu.SelectionCommitted += this.Hide;
    }

    void Hide(object _, M52.L5O<Qw3.kwG> __) {
      this.Hide();
    }

    internal void Show(int selectedIndex) {
      var controlBounds = this.client.ziC().Mgiz();
      // Zero or negative bounds fall back to fixed sizes. For example, bounds of 800 by 0 give
      // width 800, currentWidth 800 and height 667. A zero width gives 1024 for the functional row
      // but 375 for the shift row.
      var width = controlBounds.Width > 0d ? controlBounds.Width : 1024d;
      var currentWidth = controlBounds.Width > 0d ? controlBounds.Width : 375d;
      var height = controlBounds.Height > 0d ? controlBounds.Height : 667d;
      this.functionalKeyPair.GOhR().Text = System.String.Format(fraD.xraI.qESJ(54438), width);
      this.shiftKeyPair.GOhR().Text = System.String.Format(fraD.xraI.qESJ(54452), currentWidth, height);
      this.menu.SelectedIndex = selectedIndex;
      this.Visible = true;
      // AutoHide and the conditional Hide are registered here with xF3l and d3A. Hide() passes the
      // same handlers to iF39 and o36, so these calls stay paired.
      this.client.xF3l(this.AutoHide);
      this.client.d3A(this.Hide);
    }
    void Hide() {
      this.Visible = false;
      this.client.iF39(this.AutoHide);
      this.client.o36(this.Hide);
    }

    void AutoHide(object _, EventArgs __) {
      this.Hide();
    }
    void Hide(object _, EventArgs __) {
      // Hides only when the client's LF3U() and jF3w() return the same object; otherwise the popup
      // stays open.
      if (ReferenceEquals(this.client.LF3U(), this.client.jF3w())) {
        this.Hide();
      }
    }

    /// <summary>
    /// A grid with a fitted and a star column over one fitted row. It holds the shortcut label and
    /// a far-aligned layout that contains the size label.
    /// </summary>
    public class pZf : GridDefinitions.GridDefinition {
      string shortcut;
      eCr.MCy sizeLabel;

      public string KOh1() {
        return this.shortcut;
      }

      void SetShortcut(string value) {
        this.shortcut = value;
      }

      public eCr.MCy GOhR() {
        return this.sizeLabel;
      }

      void SetSizeLabel(eCr.MCy value) {
        this.sizeLabel = value;
      }

      public pZf(string shortcut, int width, int height) {
        CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
        qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
        this.SetShortcut(shortcut);
        lYUx(new eCr.MCy(shortcut, hOX.TOf.Current.EqHg(), Quaratia.Platform.AxStringAlignment.Near,
                         Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), true);
        var label = new eCr.MCy(string.Empty, hOX.TOf.Current.EqHg(), Quaratia.Platform.AxStringAlignment.Near,
                                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
        label.FF7y(fraD.xraI.qESJ(32452));
        this.SetSizeLabel(label);
        var layout = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Stretch, default(NrVy.prKz));
        layout.lYUx(this.GOhR(), true);
        lYUx(layout, true);
        // A negative width leaves the size label's text empty. Otherwise the text is formatted
        // from width and height with the same format key that Show uses for shiftKeyPair.
        if (width < 0) {
          return;
        }
        this.GOhR().Text = System.String.Format(fraD.xraI.qESJ(54452), width, height);
      }
    }
  }
}
