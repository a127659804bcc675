namespace wUsS
{
    /// <summary>
    /// Handler of a change of the stored logins (yUsD.YUs7). Build C's twin is
    /// svn.ActionEventHandler.
    /// </summary>
    public delegate void MUsZ(object sender, yUsK.uUsu e);
}
