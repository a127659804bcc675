/*
 * Builds a small windowless popup that shows one text label in a size-13 font. The label sits in a
 * container inside a one-track grid, which in turn is placed in the outer content grid. The
 * popup's width is derived from the label's measured width, and a popup with a downward arrow gets
 * an extra margin on its content. A static Handle field has two accessors.
 */
namespace Quaratia.Popups
{
  public class LabelPopup : g0X.r0p
  {
    private static LabelPopup Handle = null;

    public LabelPopup(string text, Quaratia.Platform.WindowlessControls.PopupShape shape)
      : base()
    {
      VxDz.txDm.oWct5B();

      var Content = new global::MelsaVan.Models.Grid.GridTrackSizeList();
      Content.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
      Content.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
      Content.Margin = new global::Quaratia.RectD(0, 0, 0, 0);

      var Button = new V0H.TextLabel(text, new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 13), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      Button.Margin = new global::Quaratia.RectD(0, 3, 0, 1);

      // The width is read once, before the label is placed; the popup later adds 24 to it, so a
      // 100-wide label gives a popup 124 wide.
      double Width = Button.Width;

      var ButtonContainer = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
      ButtonContainer.Content = Button;

      var Stack = new global::MelsaVan.Models.Grid.GridTrackSizeList();
      Stack.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
      Stack.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
      Stack.AddControls(new GnV.JnP[] { ButtonContainer });

      Content.AddControl(Stack, true);

      // Only the ArrowDown shape changes the content margin; every other shape keeps a zero
      // margin.
      if (shape == Quaratia.Platform.WindowlessControls.PopupShape.ArrowDown)
      {
        Content.Margin = new global::Quaratia.RectD(0, 0, 0, 10);
      }

      // The 8 * 3 padding is added to the label's width as measured above.
      this.Width = Width + (8 * 3);
      this.Content = Content;

      rswC(nxAg.NxAU.Um7F(183, 34, 184));

      Hst4 = shape;

      IstK.rsaJ(true);
      osw5(false);
      kswS(false);
    }

    /// <summary>
    /// True while the static Handle field is null.
    /// </summary>
    internal static bool IsHandleMissing() {
        return LabelPopup.Handle == null;
    }

    internal static LabelPopup GetHandle() {
        return LabelPopup.Handle;
    }
  }
}
