namespace Qoi
{
    /// <summary>
    /// The handler of a document's open listeners (Dop.V09U/i09Y), called with the coy of the file
    /// about to be opened (build C).
    /// </summary>
    public delegate void poR(object sender, coy e);
}
