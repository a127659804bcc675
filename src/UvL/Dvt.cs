/*
 * Shows a dialog with a title, a link button and an info text; the link opens the stored url. Y79G
 * builds it from an object that must be a string, since the cast throws InvalidCastException
 * otherwise, and then calls J7Nn.
 */
using System;
using Quaratia.Platform;
namespace UvL
{
  public partial class Dvt:mEc.hEL
  {
    /// <summary>
    /// Set once by the constructor; read by the link handler through Url.
    /// </summary>
    private readonly string url;

    public static void Y79G(object a){
      new Dvt((string)a).J7Nn();
    }

    private string Url
    {
      get { return url; }
    }

    public Dvt(string url){
      // Assigned before InitializeLayout so the url is set before any click can arrive.
      this.url=url;
      InitializeLayout();
    }

    /// <summary>
    /// The link button opens the url in the browser.
    /// </summary>
    private void U792(object sender, P57.H55 e){
      B7o.O78.jq5V().HF7B(Url);
    }

    private void InitializeLayout(){
      GridDefinitions.GridDefinition panel=new GridDefinitions.GridDefinition();
      panel.PYL2(new NrVy.prKz(10d, 10d, 10d, 10d));
      // Three fit rows hold, in order, the title, the link button and the info label.
      panel.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit});
      panel.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
      panel.eYjO(10d);

      eCr.MCy titleLabel=new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(113320)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      eCr.MCy infoLabel=new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(113592)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

      sWC.MWO linkButton=new sWC.MWO();
      linkButton.Text=DfF.nf1.i2JE(fraD.xraI.qESJ(113808));
      linkButton.Link=true;
      linkButton.bYLx(true);
      linkButton.eYmH(new EventHandler<P57.H55>(U792));

      panel.LYU6(new Qw3.kwG[]{titleLabel, linkButton, infoLabel});
      lYUx(panel, true);
    }
  }
}
