/*
 * Builds a settings panel where one checkbox governs a proxy-server row and a link that fills that
 * row from the system proxy, and a second checkbox governs an indented label-and-text-box row.
 * InitializeControls creates the controls, passes each checkbox's Selected state to the rows it
 * governs, and wires the change handlers that keep them in step. When the dialog closes with OK,
 * the closing handler rejects an empty server address while proxy use is selected, and otherwise
 * stores the proxy checkbox state and address in Y1pD.T1p7. Static helpers report on and return
 * the shared FFnQ instance.
 */
using System;
using System.Net;

using Quaratia.Platform;

using BAW8;
using iU02;
using KUQl;
using O155;
using WUWq;
using XOFN;
using vUEa;
using HUwh;
using CNUY;
using nUd5;
using oOIL;
using lLQ0;

namespace eNeq
{
    public class yNeM : lNUB
    {
        private IUwm useProxyCheckBox;
        private GridDefinition proxyGrid;
        private PUQK proxyServerTextBox;
        private oUEl detectProxyPanel;
        private zOIq detectProxyLink;
        private IUwm secondaryCheckBox;
        private GridDefinition secondaryGrid;
        private PUQK secondaryTextBox;
        internal static yNeM FFnQ;

        private void InitializeControls()
        {
            GridDefinition layout = new GridDefinition();
            // One column and five rows, one row for each of the five children added to layout at
            // the end of this method.
            layout.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            layout.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            layout.pUWp(10d);

            IUwm useProxy = new IUwm("", ControlSize.Regular, true, false, false, true);
            useProxy.Text = AIVB.sIVi.UIVh(ELQe.ULf1(171458));
            useProxyCheckBox = useProxy;

            GridDefinition grid = new GridDefinition();
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.pUWp(5d);
            proxyGrid = grid;

            yUdP proxyServerLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            proxyServerLabel.Text = AIVB.sIVi.UIVh(ELQe.ULf1(171486));

            PUQK serverTextBox = new PUQK();
            serverTextBox.xUfe(AIVB.sIVi.UIVh(ELQe.ULf1(171514)));
            proxyServerTextBox = serverTextBox;

            oUEl panel = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BoundingBox));
            panel.HorizontalAlignment = LayoutAlignment.Near;
            panel.VerticalAlignment = LayoutAlignment.Fit;
            detectProxyPanel = panel;

            zOIq link = new zOIq();
            link.Text = AIVB.sIVi.UIVh(ELQe.ULf1(171576));
            link.Link = true;
            link.UO9S(true);
            detectProxyLink = link;
            detectProxyLink.GOLJ(new EventHandler<b14t.c14w>(DetectProxyLink_Clicked));

            IUwm secondary = new IUwm("", ControlSize.Regular, true, false, false, true);
            secondary.Text = AIVB.sIVi.UIVh(ELQe.ULf1(171632));
            secondaryCheckBox = secondary;

            GridDefinition indentedGrid = new GridDefinition();
            indentedGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            indentedGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            indentedGrid.pUWp(5d);
            // The 25-unit first component of this BoundingBox is the only offset set on any grid
            // here.
            indentedGrid.KO99(new BoundingBox(25d, 0d, 0d, 0d));
            secondaryGrid = indentedGrid;

            yUdP secondaryLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            secondaryLabel.Text = AIVB.sIVi.UIVh(ELQe.ULf1(171682));

            PUQK secondaryBox = new PUQK();
            secondaryBox.xUfe(AIVB.sIVi.UIVh(ELQe.ULf1(171692)));
            secondaryTextBox = secondaryBox;

            // Initial sync: the change handlers are attached only afterwards, so without these
            // calls the governed rows would not reflect the checkboxes' starting states.
            proxyGrid.nO94(useProxyCheckBox.Selected);
            detectProxyPanel.nO94(useProxyCheckBox.Selected);
            secondaryGrid.nO94(secondaryCheckBox.Selected);

            useProxyCheckBox.uUtw(new EventHandler(UseProxyCheckBox_Changed));
            secondaryCheckBox.uUtw(new EventHandler(SecondaryCheckBox_Changed));

            secondaryGrid.WOFX(new YOFg[] { secondaryLabel, secondaryTextBox });
            detectProxyPanel.vOFS(detectProxyLink, true);
            proxyGrid.WOFX(new YOFg[] { proxyServerLabel, proxyServerTextBox });
            // Child order fixes row order: checkbox, server row, detect link, second checkbox,
            // indented row.
            layout.WOFX(new YOFg[] { useProxyCheckBox, proxyGrid, detectProxyPanel, secondaryCheckBox, secondaryGrid });

            Content = layout;
        }

        private void UseProxyCheckBox_Changed(object sender, EventArgs e)
        {
            proxyGrid.nO94(useProxyCheckBox.Selected);
            detectProxyPanel.nO94(useProxyCheckBox.Selected);
        }

        private void SecondaryCheckBox_Changed(object sender, EventArgs e)
        {
            secondaryGrid.nO94(secondaryCheckBox.Selected);
        }

        private void Dialog_Closing(object sender, J15P e)
        {
            // Any result other than OK returns at once, so stored settings stay as they were and
            // nothing is validated.
            if (TNUd().GetDialogResult() != AxDialogResult.OK)
            {
                return;
            }

            // An empty address is refused only while proxy use is selected; with it cleared, an
            // empty address passes and is stored.
            if (useProxyCheckBox.Selected && string.IsNullOrEmpty(proxyServerTextBox.Text))
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(ELQe.ULf1(171780)));
                // After the message, the closing argument is flagged with true and the method
                // returns before anything is written.
                e.d158(true);
                return;
            }

            Y1pD.T1p7.ProxyEnabled = useProxyCheckBox.Selected;
            // The address is written even when proxy use is off, so a typed value is kept for next
            // time.
            Y1pD.T1p7.ProxyServer = proxyServerTextBox.Text;
        }

        private void DetectProxyLink_Clicked(object sender, b14t.c14w e)
        {
            // Asks the system-wide proxy which proxy it would use for a fixed test address.
            IWebProxy systemProxy = WebRequest.DefaultWebProxy;
            Uri testUri = new Uri(ELQe.ULf1(39502));
            Uri proxyUri = null;

            // A bypassed test address leaves proxyUri null, which leads to the message below
            // instead of a filled field.
            if (!systemProxy.IsBypassed(testUri))
            {
                proxyUri = systemProxy.GetProxy(testUri);
            }

            if (proxyUri == null)
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(ELQe.ULf1(171844)));
                return;
            }

            // Overwrites whatever the user typed with the detected proxy's full URI text.
            proxyServerTextBox.Text = proxyUri.ToString();
        }

        internal static bool XFnf()
        {
            // True when no shared instance is stored.
            return FFnQ == null;
        }

        internal static yNeM jFnv()
        {
            return FFnQ;
        }
    }
}
