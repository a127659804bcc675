namespace cjE
{
    /// <summary>
    /// Build C's sign-in dialog, which the start page, the team pages and the server lists open
    /// to sign in to a server (new cjE.pjh().Khp2()); the server list is read again after OK.
    /// Build A's twin is mNMR.LoginDialog. Only what the callers use is written: the dialog
    /// content in its own host, shown through k4c.Khp2. The title is a hidden string of
    /// unknown id, so it is left out.
    /// </summary>
    public class pjh : H4h.k4c
    {
        /// <summary>
        /// A compact dialog: as the twin's compact mode, 100 high and 150 to 1000 wide.
        /// </summary>
        public pjh()
        {
            VxDz.txDm.oWct5B();
            qhp5().MinSize = new global::Quaratia.SizeD(150d, 100d);
            qhp5().MaxSize = new global::Quaratia.SizeD(1000d, 100d);
        }
    }
}
