namespace nAMp
{
    /// <summary>
    /// The diagram a small document item belongs to (fAMU.cAM1.Diagram). The item only holds it;
    /// no member of it is read through the item.
    /// </summary>
    public class HAM2
    {
    }
}
