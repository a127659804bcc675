namespace W72
{
    /// <summary>
    /// Handler of a change of the stored logins (n7l.f7j.oqPK); the argument carries the index of
    /// the changed login, or null when the whole list changed. Build C's twin is
    /// svn.ActionEventHandler.
    /// </summary>
    public delegate void E7C(object sender, T7w.F7W e);
}
