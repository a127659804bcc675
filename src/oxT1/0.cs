namespace oxT1
{
    /// <summary>
    /// Event handler delegate taking the sender and a PxTr.JxTI argument.
    /// </summary>
    public delegate void StateEventHandler(object sender, PxTr.JxTI e);
}
