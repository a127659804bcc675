namespace noS
{
    /// <summary>
    /// Event handler delegate taking the sender and an Ooe.aoK argument.
    /// </summary>
    public delegate void NotifyEventHandler(object sender, Ooe.aoK e);
}
