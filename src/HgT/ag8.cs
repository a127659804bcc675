namespace HgT
{
    /// <summary>
    /// A test on one value, as build C's callers pass to the zgc sequence helpers.
    /// </summary>
    public delegate bool ag8<in T>(T obj);
}
