/*
 * Builds a proxy settings panel with two checkboxes. The use-proxy checkbox switches a server row
 * and a detect link on and off together, and the secondary checkbox switches its own offset row.
 * Each row's active state follows its checkbox's Selected value, set once at build time and again
 * by a change handler. The detect link fills the server text box from the system default web
 * proxy. On an OK result, the closing handler stops if proxy use is selected with an empty server,
 * and otherwise writes the checkbox state and server text to DvI.Yv1.
 */
using System;
using Quaratia.Platform;

namespace IRS
{
    public class YRM : H4h.k4c
    {
        #region Controls
        private Htz.utm useProxyCheckBox;
        private global::MelsaVan.Models.Grid.GridTrackSizeList proxyServerRow;
        private P0y.H0b proxyServerTextBox;
        private Tto.JnPProvider detectContainer;
        private Eff.wfO detectLink;
        private Htz.utm secondaryCheckBox;
        private global::MelsaVan.Models.Grid.GridTrackSizeList secondaryRow;
        private P0y.H0b secondaryTextBox;
        #endregion

        #region Ctors
        /// <summary>
        /// Creates every control and sets each dependent row's starting state from its checkbox. It
        /// then wires the handlers, nests the controls and assigns the outer layout to Content. The
        /// handlers read the fields assigned here.
        /// </summary>
        private void InitializeControls()
        {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            // Five Fit tracks are passed, matching the five controls added to this layout at the
            // end of the method.
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            layout.eshP(10);

            useProxyCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167338)) };

            proxyServerRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            proxyServerRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            proxyServerRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            proxyServerRow.eshP(5);

            var proxyServerLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167366)) };

            proxyServerTextBox = new P0y.H0b(); proxyServerTextBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(167394)));

            detectContainer = new Tto.JnPProvider { HorizontalAlignment = LayoutAlignment.Near, VerticalAlignment = LayoutAlignment.Fit };

            detectLink = new Eff.wfO { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167456)), Link = true };
            detectLink.Qs8T(true);
            detectLink.osDP(OnDetectClicked);

            secondaryCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167512)) };

            secondaryRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            secondaryRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            secondaryRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            secondaryRow.eshP(5);
            // Only the secondary row gets a margin: 25 in its first component and 0 in the rest.
            secondaryRow.Margin = new global::Quaratia.RectD(25d, 0d, 0d, 0d);

            var secondaryLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167562)) };

            secondaryTextBox = new P0y.H0b(); secondaryTextBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(167572)));

            // The rows start in step with the checkboxes' initial Selected values, so a row starts
            // inactive when its checkbox starts unselected.
            proxyServerRow.SetActive(useProxyCheckBox.Selected);
            detectContainer.SetActive(useProxyCheckBox.Selected);
            secondaryRow.SetActive(secondaryCheckBox.Selected);

            // The handlers passed here repeat the SetActive calls above, so the rows also follow
            // later toggles.
            useProxyCheckBox.Av6m(OnUseProxyChanged);
            secondaryCheckBox.Av6m(OnSecondaryChanged);

            secondaryRow.AddControls(secondaryLabel, secondaryTextBox);

            detectContainer.AddControl(detectLink, true);

            proxyServerRow.AddControls(proxyServerLabel, proxyServerTextBox);

            // The controls are added in this order: the use-proxy checkbox, its server row, the
            // detect link, the secondary checkbox and its row.
            layout.AddControls(useProxyCheckBox, proxyServerRow, detectContainer, secondaryCheckBox, secondaryRow);

            Content = layout;
        }
        #endregion

        /// <summary>
        /// The server row and the detect container share the use-proxy state, so they always switch
        /// together.
        /// </summary>
        private void OnUseProxyChanged(object sender, EventArgs e)
        {
            proxyServerRow.SetActive(useProxyCheckBox.Selected);
            detectContainer.SetActive(useProxyCheckBox.Selected);
        }

        private void OnSecondaryChanged(object sender, EventArgs e)
        {
            secondaryRow.SetActive(secondaryCheckBox.Selected);
        }

        /// <summary>
        /// Only an OK result is checked. Any other result returns before validation or saving. If
        /// proxy use is selected and the server text is null or empty, the handler shows a message,
        /// sets e.Value to true and returns before writing anything, so neither stored setting
        /// changes.
        /// </summary>
        private void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            if (qhp5().DialogResult != AxDialogResult.OK) return;

            if (useProxyCheckBox.Selected && String.IsNullOrEmpty(proxyServerTextBox.Text))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(167660)));
                e.Value = true;
                return;
            }

            // Both values are written even when proxy use is off, so the server text is stored as
            // typed, including empty.
            DvI.Yv1.ProxyEnabled = useProxyCheckBox.Selected;
            DvI.Yv1.ProxyServer = proxyServerTextBox.Text;
        }

        /// <summary>
        /// Tests the system default web proxy against a fixed URI. If that URI is bypassed, the
        /// handler shows a message and leaves the text box as it was. Otherwise it writes the proxy
        /// address that GetProxy returns for that URI into the text box. The use-proxy checkbox is
        /// not touched.
        /// </summary>
        private void OnDetectClicked(object sender, C20.a2t e)
        {
            var proxy = System.Net.WebRequest.DefaultWebProxy;

            Uri uriObject = new Uri(wxDc.FxDB.bJku(40752));

            if (proxy.IsBypassed(uriObject))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(167724)));
                return;
            }

            // A new Uri is built from the same string as the bypass check, so both calls see the
            // same address.
            proxyServerTextBox.Text = proxy.GetProxy(new Uri(wxDc.FxDB.bJku(40752))).ToString();
        }
    }
}
