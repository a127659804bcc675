/*
 * Lays out two small link controls in a grid: a primary link aligned to the near edge and a server
 * link with fixed text aligned to the far edge. The server link shows only while the active
 * configuration allows multiple servers; the constructor sets that once and a handler on the
 * configuration-change event reapplies it.
 */
using System;
using iU02;
using oOIL;
using VNjv;
using vUEa;
using WUWq;
using Quaratia.Platform.Configuration;
using Quaratia.Platform;
using lLQ0;
using AIVB;
using XOFN;
using BAW8;

namespace VNjv
{
    public class LinkBarView : GridDefinition
    {
        zOIq primaryLink;
        public zOIq PrimaryLink
        {
            get => primaryLink;
            set => primaryLink = value;
        }

        zOIq serverLink;
        public zOIq ServerLink
        {
            get => serverLink;
            set => serverLink = value;
        }

        public LinkBarView()
        {
            this.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.PUWI });
            this.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            this.pUWp(5d);

            // The primary link gets no text here, so its caption comes from whoever sets it
            // through PrimaryLink.
            zOIq primary = new zOIq();
            primary.nOIp(Quaratia.Platform.ControlSize.Small);
            primary.Link = true;
            primary.UO9S(true);
            this.PrimaryLink = primary;
            vUEa.oUEl primaryCell = new vUEa.oUEl(LayoutAlignment.Near, LayoutAlignment.Center, default(BoundingBox));
            primaryCell.Content = this.PrimaryLink;

            zOIq server = new zOIq();
            server.Text = sIVi.UIVh(lLQ0.ELQe.ULf1(147650));
            server.nOIp(Quaratia.Platform.ControlSize.Small);
            server.Link = true;
            server.UO9S(true);
            this.ServerLink = server;
            vUEa.oUEl serverCell = new vUEa.oUEl(LayoutAlignment.Far, LayoutAlignment.FitCenter, default(BoundingBox));
            serverCell.Content = this.ServerLink;

            this.WOFX(new XOFN.YOFg[] { primaryCell, serverCell });

            // This is set now because the handler below only fires on later configuration changes.
            this.ServerLink.Visible = Configurations.Active.AllowMultipleServers;

            Configurations.ActiveChanged += this.OnActiveConfigurationChanged;
        }

        /// <summary>
        /// Reads the current active configuration rather than the sender.
        /// </summary>
        void OnActiveConfigurationChanged(object sender, EventArgs e) => this.ServerLink.Visible = Configurations.Active.AllowMultipleServers;
    }
}
