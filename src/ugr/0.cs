namespace ugr
{
    /// <summary>
    /// One-argument callback; contravariant T lets a callback for a base type serve derived
    /// arguments.
    /// </summary>
    public delegate void Callback<in T>(T first);
}
