namespace gR7
{
    /// <summary>
    /// Build B's holder of interactions: a diagram object or a page. OFi7 gives its interaction
    /// model, FFb8 the document it belongs to.
    /// </summary>
    public interface TR5
    {
        string TypeName { get; }

        y90.h9Q OFi7();

        SzW.rz2 FFb8();
    }
}
