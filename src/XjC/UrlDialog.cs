/*
 * Shows a dialog that holds one url and offers it through a link. ShowForUrl creates the dialog
 * and calls Khp2 on it. The private constructor stores the url and then builds the content: a grid
 * with three fit-sized tracks one way and one proportional track the other, holding a label, the
 * link and a second label. Clicking the link hands the stored url to the host services.
 */
namespace xjc
{
    public partial class UrlDialog : H4h.k4c
    {
        private readonly string url;

        private string Url
        {
            get { return url; }
        }

        /// <summary>
        /// The state argument is cast to string, so an object of any other type throws
        /// InvalidCastException, while null passes through as a null url.
        /// </summary>
        public static void ShowForUrl(object state) { new UrlDialog((string)state).Khp2(); }

        private UrlDialog(string url)
        {
            this.url = url;
            BuildContent();
        }

        /// <summary>
        /// The link opens the dialog's url through the host's services (B's twin UvL.Dvt.U792).
        /// </summary>
        private void QhZK(object sender, C20.a2t e)
        {
            AppRuntime.AppHost.Services.dClV(Url);
        }

        private void BuildContent()
        {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[3] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            layout.eshP(10);
            layout.Margin = new global::Quaratia.RectD(10, 10, 10, 10);

            var firstButton = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(113670)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            var link = new Eff.wfO
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(114158)),
                Link = true
            };
            link.Qs8T(true);
            var secondButton = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(113942)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            // The three controls go in label, link, label order, one for each of the three
            // fit-sized tracks given to nshJ.
            layout.AddControls(new GnV.JnP[3] { firstButton, link, secondButton });
            link.osDP(QhZK);

            AddControl(layout, true);
        }
    }
}
