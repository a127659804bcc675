/*
 * Builds a one-row grid for picking a server: a label cell, a list of formatted server entries and
 * an add-host link. Choosing a list entry assigns Server, which re-syncs the list index and raises
 * ServerChanged through a WeakEvent. Clicking the link runs AddHostUrl, which opens a dialog and,
 * on OK, rebuilds the list and raises the event. A handler registered with n7l.f7j also raises
 * ServerChanged for change notifications that are null or match the current server's id.
 */
using System;
using System.Collections.Generic;

namespace WidgetData.Pages.MainPage.ContextualTabs.PopoverPanes.Server
{
    public class ServerSelectorHostAddTab : GridDefinitions.GridDefinition
    {
        private readonly wWE.mWT _serverList;
        private readonly EventHelpers.WeakEvent _serverChanged;
        private Quaratia.User _server;
        private readonly sO9.UIBase _serverLabelItem;
        private readonly sWC.MWO _addHostUrlLabel;

        public event EventHandler ServerChanged
        {
            add
            {
                _serverChanged.Add(value, true);
            }
            remove
            {
                _serverChanged.Remove(value);
            }
        }

        public Quaratia.User Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;

                // A null server maps to index -1; the list is only written when its index differs,
                // so assigning the same server again leaves the list untouched while the event
                // still fires.
                var index = _server != null ? value.GetId() : -1;
                if (_serverList.sYSN() != index)
                {
                    _serverList.fYS0(index);
                }

                _serverChanged.Raise(this, EventArgs.Empty);
            }
        }

        public ServerSelectorHostAddTab()
        {
            Lraj.eraw.uYtZJ6();

            _serverChanged = new EventHelpers.WeakEvent();
            eYjO(5d);
            PYL2(new NrVy.prKz(0d, 10d, 0d, 0d));
            // The three column sizes line up, in order, with the three items added further down,
            // so the list takes the stretching middle column.
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });

            var serverLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(114328)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            var serverLabelItem = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz));
            // This starting width holds until MatchColumnWidths copies a width from another grid.
            serverLabelItem.eYL5(80d);
            _serverLabelItem = serverLabelItem;
            _serverLabelItem.lYUx(serverLabel, true);

            var serverList = new wWE.mWT();
            serverList.iY5f(false);
            serverList.tYy7(true);
            _serverList = serverList;
            _serverList.WYJE(new EventHandler<B5z.g5l>(ServerListSelectedIndexChanged));

            var addHostUrlLabel = new sWC.MWO();
            addHostUrlLabel.Link = true;
            addHostUrlLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(83564));
            addHostUrlLabel.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));
            _addHostUrlLabel = addHostUrlLabel;
            _addHostUrlLabel.eYmH(new EventHandler<P57.H55>(AddHostUrlLabelEventClick));

            LYU6(new Qw3.kwG[] { _serverLabelItem, _serverList, _addHostUrlLabel });

            n7l.f7j.oqPK(new W72.E7C(ServersChanged));
            // The list is filled once here; later it is only rebuilt by AddHostUrl.
            RefreshControl();

            // The row is built in full even when the configuration hides it.
            Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
        }

        /// <summary>
        /// Copies the widths of the items at index 0 and at SYUU() - 1 of the other grid, so the
        /// label and link columns line up with it.
        /// </summary>
        public void MatchColumnWidths(GridDefinitions.GridDefinition other)
        {
            var firstItem = other.YYUQ(0);
            var lastItem = other.YYUQ(other.SYUU() - 1);

            _serverLabelItem.eYL5(firstItem.Width);
            _addHostUrlLabel.eYL5(lastItem.Width);
        }

        private void ServersChanged(object sender, T7w.F7W e)
        {
            // A null argument is treated as a change that concerns every server.
            if (e == null || e.NqT2() == Server.GetId())
            {
                _serverChanged.Raise(this, EventArgs.Empty);
            }
        }

        void AddHostUrlLabelEventClick(object sender, P57.H55 e)
        {
            AddHostUrl();
        }

        void ServerListSelectedIndexChanged(object sender, EventArgs e)
        {
            _serverList.sYSN();
            // Server is taken from n7l.f7j.QqZB(), not from the list's index.
            Server = n7l.f7j.QqZB();
        }

        private void RefreshControl()
        {
            List<string> servers = FHt.jHD.c2ed<string>(FHt.jHD.Select<Quaratia.User, string>(n7l.f7j.hqZa(), new kHp.VHP<Quaratia.User, string>(FormatServer)));

            _serverList.bYyf(servers);
            // Clamps the index into the list: with 3 entries, -1 becomes 0 and 5 becomes 2; an
            // empty list gives -1.
            _serverList.fYS0(Math.Min(Math.Max(n7l.f7j.fqZ0(), 0), servers.Count - 1));
        }

        private static string FormatServer(Quaratia.User server)
        {
            string text = server.IsQuaratia() ? DfF.nf1.i2JE(fraD.xraI.qESJ(149214)) : server.Host;

            // A non-blank email is appended between two looked-up strings; otherwise the entry is
            // the looked-up name or the host alone.
            if (!string.IsNullOrWhiteSpace(server.Email))
            {
                text = string.Concat(text, fraD.xraI.qESJ(22062), server.Email, fraD.xraI.qESJ(22070));
            }

            return text;
        }

        public void AddHostUrl()
        {
            var dialog = new Ev1.Gvc();
            var dialogResult = dialog.J7Nn();

            // Any result other than OK leaves the list and listeners untouched.
            if (dialogResult != Quaratia.Platform.AxDialogResult.OK)
                return;

            // The list is rebuilt before the event is raised, so handlers see the updated entries.
            RefreshControl();
            _serverChanged.Raise(this, EventArgs.Empty);
        }
    }
}
