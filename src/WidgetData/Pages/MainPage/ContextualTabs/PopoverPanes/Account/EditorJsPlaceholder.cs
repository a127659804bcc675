/*
 * Builds a one-row grid with two equal columns. The first cell holds a small link-style control
 * exposed as Feature. The second holds a similar control exposed as ServerLink, pushed to the far
 * edge of its cell. ServerLink is visible only while the active configuration allows multiple
 * servers. Its visibility is set once in the constructor and again each time the active
 * configuration changes.
 */
using System;

namespace WidgetData.Pages.MainPage.ContextualTabs.PopoverPanes.Account {
  public class EditorJsPlaceholder : GridDefinitions.GridDefinition {
    sWC.MWO _feature;
    sWC.MWO _serverLink;

    public sWC.MWO Feature {
      get {
        return _feature;
      }
      set {
        _feature = value;
      }
    }

    public sWC.MWO ServerLink {
      get {
        return _serverLink;
      }
      set {
        _serverLink = value;
      }
    }

    public EditorJsPlaceholder() {
      Lraj.eraw.uYtZJ6();

      // Two star columns split the width evenly, so each item gets half; the single Fit row takes
      // the height of the content.
      CYrC(new GridSizing.GridSize[] {
        GridSizing.GridSize.Star,
        GridSizing.GridSize.Star
      });

      qYrN(new GridSizing.GridSize[] {
        GridSizing.GridSize.Fit
      });

      eYjO(5d);

      var o = new sWC.MWO();

      o.fYdw(Quaratia.Platform.ControlSize.Small);
      o.Link = true;
      o.bYLx(true);

      // This control gets no text in the constructor, unlike ServerLink.
      Feature = o;

      var featureItem = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.FitCenter, default(NrVy.prKz));
      featureItem.Content = Feature;

      var link = new sWC.MWO();

      link.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(149240));
      link.fYdw(Quaratia.Platform.ControlSize.Small);
      link.Link = true;
      link.bYLx(true);

      ServerLink = link;

      var serverItem = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz));
      // The cell fills its half, but the content is placed at the far edge and centred vertically.
      serverItem.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
      serverItem.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
      serverItem.Content = ServerLink;

      LYU6(new Qw3.kwG[] {
        featureItem,
        serverItem
      });

      // Initial visibility must be set here because the handler below runs only on later changes
      // of the active configuration.
      ServerLink.Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
      Quaratia.Platform.Configuration.Configurations.ActiveChanged += new EventHandler(ConfigurationActiveChanged);
    }

    void ConfigurationActiveChanged(object sender, EventArgs e) {
      ServerLink.Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
    }
  }
}
