namespace ArVF
{
    /// <summary>
    /// Common base of vector elements (Quaratia.View.Core.VectorElement) and of a selection of
    /// them (lrV7.TrV5), so one list can hold either.
    /// </summary>
    public abstract class grV1
    {
    }
}
