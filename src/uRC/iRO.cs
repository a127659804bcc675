namespace uRC
{
    /// <summary>
    /// Build B's part of a document: FFb8 gives the document (SzW.rz2) it belongs to.
    /// </summary>
    public interface iRO
    {
        SzW.rz2 FFb8();
    }
}
