namespace uRi
{
    /// <summary>
    /// The two choices of the yRy panel's first group: standard or retina.
    /// </summary>
    public enum BoxModel
    {
        Standard,
        Retina
    }
}
