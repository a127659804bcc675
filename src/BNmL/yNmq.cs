/*
 * Fills the server dropdown and maps its selection back to a login account through NU9U. The first
 * entry is always labelled from VUHm. Entries from index 1 of bUHt's list follow, and then
 * "Manage", but only when multiple servers are allowed. Picking "Manage" opens a pgKo dialog. On
 * OK the list is rebuilt, otherwise the previous position is reselected.
 */
namespace BNmL
{
    public partial class yNmq
    {
        public Accounts.LoginAccount sNmj()
        {
            return yUsD.YUs7.NU9U(serverList.cOrm());
        }
        /// <summary>
        /// With multiple servers allowed and three accounts, items are [current, servers[1],
        /// servers[2], "Manage"] and manageItemIndex becomes 3.
        /// </summary>
        private void LoadServers(int selectedIndex = -1)
        {
            var items = new System.Collections.Generic.List<string>();
            string currentLabel;
            System.Collections.Generic.List<Accounts.LoginAccount> servers = eVaz.mVap.lVD1<Accounts.LoginAccount>(yUsD.YUs7.bUHt());
            currentLabel = GetServerLabel(yUsD.YUs7.VUHm());
            items.Add(currentLabel);
            if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
            {
                if (servers.Count > 1)
                {
                    for (int i = 1; i < servers.Count; i++)
                    {
                        string serverLabel;
                        serverLabel = GetServerLabel(servers[i]);
                        items.Add(serverLabel);
                    }
                }
                items.Add("Manage");
                // Every server label contains a comma or starts with "Manage for ", so IndexOf
                // finds the appended entry.
                manageItemIndex = items.IndexOf("Manage");
            }
            serverList.PONF(items);
            // A negative index, the default, defers to dUH0 for the initial selection.
            serverList.MOrh((selectedIndex < 0) ? yUsD.YUs7.dUH0() : selectedIndex);
        }
        private static string GetServerLabel(object server)
        {
            // A non-Quaratia login with host "a" and email "b" shows "a,b"; a Quaratia login shows
            // "Manage for b".
            if (!((Accounts.LoginAccount)server).IsQuaratiaLogin())
            {
                return ((Accounts.LoginAccount)server).Host + "," + ((Accounts.LoginAccount)server).Email;
            }
            return "Manage for " + ((Accounts.LoginAccount)server).Email;
        }
        private void OnServerListSelectionChanged(object sender, B148.r144 e)
        {
            if (serverList.cOrm() != manageItemIndex)
            {
                lastServerIndex = serverList.cOrm();
                return;
            }
            serverList.SOF2();
            if (new wgKQ.pgKo().cNUw() == Quaratia.Platform.AxDialogResult.OK)
            {
                // Reloading with the default index lets dUH0 choose the selection again.
                LoadServers();
            }
            else
            {
                serverList.MOrh(lastServerIndex);
            }
        }
    }
}
