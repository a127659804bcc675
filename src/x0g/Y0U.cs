namespace x0g
{
    /// <summary>
    /// Direction of a toolbox item's port: In takes incoming links, Out starts outgoing ones.
    /// </summary>
    public enum Y0U
    {
        In,
        Out
    }
}
