namespace HAA8
{
    /// <summary>
    /// The diagram a package holds (SIDp.xID2), as packages and design objects hand it out; callers
    /// only compare it or cast it to the concrete diagram.
    /// </summary>
    public interface XAA4
    {
    }
}
