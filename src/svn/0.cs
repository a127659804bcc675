namespace svn
{
    /// <summary>
    /// Event handler delegate taking the sender and a Qvm.Rvw argument.
    /// </summary>
    public delegate void ActionEventHandler(object sender, Qvm.Rvw e);
}
