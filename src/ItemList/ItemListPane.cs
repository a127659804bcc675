/*
 * Builds a preferences pane that stacks a caption above a list control and loads that list from
 * the configuration whenever one is assigned. The constructor only creates and arranges controls.
 * The list gets its data only through the Configuration setter, so it stays empty until a
 * configuration is set.
 */
namespace ItemList {
    public class ItemListPane : PreferencePanes.PreferencePane {
        private uQ8.YQa itemList;

        public ItemListPane() {
            VxDz.txDm.oWct5B();
            VnM.jni layout = new VnM.jni(true, 0d, true, null);
            layout.zsCZ(H4h.k4c.thXy);

            V0H.TextLabel caption = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            caption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(158026));

            itemList = new uQ8.YQa();
            // The minimum width and height stop the list from shrinking below 250 by 163 when its
            // host fits it to the space available.
            itemList.MinimumWidth = 250d;
            itemList.MinimumHeight = 163d;
            itemList.Ws7G(true);
            itemList.ifO(Quaratia.Platform.ControlSize.Small);
            var listHost = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Content = itemList,
            };

            layout.AddControls(new GnV.JnP[] { caption, listHost });

            Content = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
                Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d),
                Content = layout,
            };
        }

        public override jcQ.vcA Configuration {
            set {
                // The base setter runs first, so the pane already holds the new configuration when
                // the list is filled from value.w0UT().
                base.Configuration = value;
                itemList.Efu(value.w0UT());
            }
        }
    }
}
