namespace aty
{
    /// <summary>
    /// The resource services of the platform (PtI.Ft1.GCtU()): the rich text of a resource by its
    /// id at a scale. bxjt.Ixjv is the Windows version.
    /// </summary>
    public interface Gtb
    {
        Y2a.I2u oCtj(string id, double scale);
    }
}
