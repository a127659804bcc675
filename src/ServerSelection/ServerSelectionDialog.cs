/*
 * Shows a dialog with a label and a picker of server accounts, then applies the chosen account
 * when the dialog is closed with OK. update fills the picker, and SelectionChanged watches for the
 * trailing entry that adds a server, opens a nested dialog for it and rebuilds the list if that
 * dialog returns OK. OnClosing checks SelectedServer and calls SwitchAccount. On any failure it
 * sets e.Value to true, showing a warning when SwitchAccount fails.
 */
using System;
using System.Collections.Generic;

namespace ServerSelection
{
    public class ServerSelectionDialog : H4h.k4c
    {
        private Qf6.QfZ serverPicker;
        private readonly AwX.Lwp serverValidator;
        /// <summary>
        /// Picker index of the trailing add-server entry; update assigns it only when multiple
        /// servers are allowed.
        /// </summary>
        private int newServerIndex;
        /// <summary>
        /// Last index chosen that was not the add-server entry, restored when the nested dialog is
        /// cancelled.
        /// </summary>
        private int previousIndex;

        /// <summary>
        /// The repoint dialog of a team project (C's callers know it as I6c.w6B; build A's twin
        /// is BNmL.yNmq): lists the servers, and an OK close switches the project to the chosen
        /// one through serverValidator (see OnClosing). No build keeps the constructor; the
        /// caller passes the project's team file (Dop.Team.cvWj()). The title is left unset: no
        /// file holds its hidden string.
        /// </summary>
        public ServerSelectionDialog(AwX.Lwp serverValidator)
        {
            VxDz.txDm.oWct5B();
            this.serverValidator = serverValidator;
            // Passing -1 makes update take the initial selection from AppSettings.Rv2J().
            BuildContent(-1);
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnClosing));
        }

        private void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            if (qhp5().DialogResult != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }

            // If the Ns6 check on the selection fails, the close event is flagged without a
            // message.
            if (!pdN.Yd3.Ns6(SelectedServer))
            {
                e.Value = true;
                return;
            }

            if (serverValidator.SwitchAccount(SelectedServer, out string message))
            {
                return;
            }

            // An empty or whitespace-only message is replaced by a fixed text, so the warning is
            // never blank.
            if (global::MelsaVan.StringExtensions.IsEmpty(message) || global::MelsaVan.StringExtensions.IsAllWhiteSpace(message))
            {
                message = wxDc.FxDB.bJku(161474);
            }

            AppRuntime.AppHost.ShowWarningMessage(message, null);
            e.Value = true;
        }

        private void BuildContent(int selectedIndex)
        {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // One OneProportion track and two Fit tracks, matching the label and the picker added
            // below.
            layout.Oshq(new[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            layout.nshJ(new[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            layout.Margin = new global::Quaratia.RectD(10d, 0d, 10d, 5d);
            layout.eshP(5d);

            var label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(161668));

            var picker = new Qf6.QfZ();
            picker.zskA(false);
            picker.ksk8(Quaratia.Platform.ControlSize.RegularTall);
            picker.Ss3e(0d);
            picker.Cs1s(true);
            picker.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
            // The field is assigned before update runs, because update fills and selects through
            // serverPicker.
            serverPicker = picker;

            serverPicker.Bs1I(new EventHandler<tvx.evs>(SelectionChanged));

            update(selectedIndex);

            layout.AddControls(new GnV.JnP[] { label, serverPicker });
            Content = layout;
        }

        /// <summary>
        /// Maps the picker's index through AppSettings.wvF9, so the picker order has to match the
        /// order that lookup expects.
        /// </summary>
        public Hvl.kvr SelectedServer => ets.AppSettings.wvF9(serverPicker.sskJ());

        void update(int fordiff = -1)
        {
            var displayList = new List<string>();
            var servers = Wgh.zgc.ITqD<Hvl.kvr>(ets.AppSettings.Jv2h());

            // Position 0 always holds the server from Tv2y(), whatever the other settings are.
            var current = plot(ets.AppSettings.Tv2y());
            displayList.Add(current);

            if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
            {
                // The loop starts at 1, so element 0 of the Jv2h() list is never shown; for
                // example, with three servers the list becomes current, servers[1], servers[2],
                // then the add entry at index 3.
                for (var i = 1; i < servers.Count; i++)
                {
                    var s = plot(servers[i]);
                    displayList.Add(s);
                }

                displayList.Add(wxDc.FxDB.bJku(161846));
                newServerIndex = displayList.IndexOf(wxDc.FxDB.bJku(161846));
            }

            serverPicker.Ms3A(displayList);

            // A non-negative argument selects that index; otherwise the saved index from Rv2J() is
            // used.
            serverPicker.Fsku(fordiff >= 0 ? fordiff : ets.AppSettings.Rv2J());
        }

        static string plot(Hvl.kvr s)
        {
            var t = s.SvQT();

            // When SvQT() is true, the text is a fixed prefix plus the email; otherwise it is
            // host, separator and email.
            var result = t ? string.Concat(wxDc.FxDB.bJku(161880), s.Email) : string.Concat(s.Host, wxDc.FxDB.bJku(36058), s.Email);
            return result;
        }

        private void SelectionChanged(object sender, tvx.evs e)
        {
            if (serverPicker.sskJ() != newServerIndex)
            {
                previousIndex = serverPicker.sskJ();
                return;
            }

            serverPicker.DismissPopup();

            // The popup is closed before the nested dialog opens. Cancelling restores the earlier
            // selection, while OK rebuilds the list and takes the selection from settings again.
            if (new cjE.pjh().Khp2() != Quaratia.Platform.AxDialogResult.OK)
            {
                serverPicker.Fsku(previousIndex);
                return;
            }

            update(-1);
        }
    }
}
