namespace tY1
{
    /// <summary>
    /// Event handler delegate taking the sender and site tree map arguments.
    /// </summary>
    public delegate void MessageEventHandler(object sender, OYr.SiteTreeMapEventArgs e);
}
