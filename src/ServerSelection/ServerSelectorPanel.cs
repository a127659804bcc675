/*
 * Shows a label, a combo box of login accounts and a manage link in a three-column grid. It
 * reports the chosen account through SelectedServer and the SelectedServerChanged weak event. The
 * combo list comes from yUsD.YUs7.bUHt, and a combo selection change reads the account back from
 * YUs7.aUHv. The SelectedServer setter, a server-updated notification and an OK from the manage
 * dialog all raise the same event. The panel is visible only when the active configuration allows
 * multiple servers.
 */
namespace ServerSelection
{
    public class ServerSelectorPanel : WUWq.GridDefinition
    {
        private readonly Quaratia.Components.ComboBox serverList;
        private readonly pIyO.SimpleWeakEvent selectedServerChangedHandlers;
        private Accounts.LoginAccount selectedServer;
        private readonly vUEa.oUEl serverLabelCell;
        private readonly oOIL.zOIq manageLink;

        public event System.EventHandler SelectedServerChanged
        {
            add
            {
                // Handlers are stored in a SimpleWeakEvent rather than in a delegate field.
                selectedServerChangedHandlers.Add(value, true);
            }
            remove
            {
                selectedServerChangedHandlers.Remove(value);
            }
        }

        public Accounts.LoginAccount SelectedServer
        {
            get
            {
                return selectedServer;
            }
            set
            {
                selectedServer = value;
                // The account's GetVersion value is used as the combo index, or -1 when the
                // account is null. MOrh is called only when cOrm differs, so assigning the server
                // already shown leaves the combo untouched.
                int index = selectedServer != null ? value.GetVersion() : -1;
                if (serverList.cOrm() != index)
                    serverList.MOrh(index);
                // Raised on every assignment, including one that repeats the current server.
                selectedServerChangedHandlers.Raise(this, System.EventArgs.Empty);
            }
        }

        private void OnServerUpdated(object sender, yUsK.uUsu e)
        {
            // A null argument counts as a change to the current server; otherwise only an update
            // whose vUsl matches the selected server's GetVersion is forwarded.
            if (e == null || e.vUsl() == SelectedServer.GetVersion())
                selectedServerChangedHandlers.Raise(this, System.EventArgs.Empty);
        }

        public ServerSelectorPanel()
        {
            // MTTr runs before any field or child is created.
            dLvA.DLvO.MTTr();
            selectedServerChangedHandlers = new pIyO.SimpleWeakEvent();
            pUWp(5d);
            KO99(new BAW8.BoundingBox(0d, 10d, 0d, 0d));
            // Three column sizes for the three children added in order (label cell, combo box,
            // manage link) and one row size.
            iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            nUd5.yUdP label = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113786)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            serverLabelCell = new vUEa.oUEl();
            // The label cell starts at 80; AlignColumns later overwrites this through the same
            // RO9Q call.
            serverLabelCell.RO9Q(80d);
            serverLabelCell.vOFS(label, true);
            serverList = new Quaratia.Components.ComboBox();
            serverList.IsEditable = false;
            serverList.OpenOnClick = true;
            serverList.nON7(OnServerListSelectionChanged);
            manageLink = new oOIL.zOIq() { Link = true, Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83036)) };
            manageLink.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
            manageLink.GOLJ(OnManageClicked);
            WOFX(new XOFN.YOFg[] { serverLabelCell, serverList, manageLink });
            yUsD.YUs7.XUTB(OnServerUpdated);
            LoadServers();
            // Visibility is set once, at construction, from the active configuration.
            Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
        }

        public void AlignColumns(WUWq.GridDefinition grid)
        {
            // Copies the widths of the other grid's first and last children onto the label cell
            // and manage link so the columns line up. The grid needs at least one child, since
            // SOFl() - 1 is used as an index.
            XOFN.YOFg firstColumn = grid.mOFa(0);
            XOFN.YOFg lastColumn = grid.mOFa(grid.SOFl() - 1);
            serverLabelCell.RO9Q(firstColumn.Width);
            manageLink.RO9Q(lastColumn.Width);
        }

        private void OnManageClicked(object sender, b14t.c14w e)
        {
            ManageServers();
        }

        private void OnServerListSelectionChanged(object sender, System.EventArgs e)
        {
            serverList.cOrm();
            // The new account is taken from YUs7.aUHv, not looked up from the combo's index.
            SelectedServer = yUsD.YUs7.aUHv();
        }

        private void LoadServers()
        {
            System.Collections.Generic.List<string> names = eVaz.mVap.lVD1(eVaz.mVap.Select(yUsD.YUs7.bUHt(), GetServerDisplayName));
            serverList.PONF(names);
            // The index from dUH0 is clamped into the list. With three names, -1 becomes 0 and 5
            // becomes 2; with no names the result is Min(0, -1) = -1.
            serverList.MOrh(System.Math.Min(System.Math.Max(yUsD.YUs7.dUH0(), 0), names.Count - 1));
        }

        private static string GetServerDisplayName(Accounts.LoginAccount server)
        {
            // Accounts for which IsQuaratiaLogin is true show a localized label instead of their
            // Host.
            string name = server.IsQuaratiaLogin() ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147624)) : server.Host;
            // When the email is not blank, it is appended between two looked-up strings.
            if (!string.IsNullOrWhiteSpace(server.Email))
                name += lLQ0.ELQe.ULf1(21116) + server.Email + lLQ0.ELQe.ULf1(21124);
            return name;
        }

        public void ManageServers()
        {
            // Only an OK result reloads the list and raises SelectedServerChanged; the
            // selectedServer field itself is not reassigned here.
            if (new wgKQ.pgKo().cNUw() == Quaratia.Platform.AxDialogResult.OK)
            {
                LoadServers();
                selectedServerChangedHandlers.Raise(this, System.EventArgs.Empty);
            }
        }
    }
}
