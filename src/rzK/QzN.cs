namespace rzK
{
    /// <summary>
    /// Builds the stored object that a package record (nzb.TzV) names by its type name, for the
    /// package that will own it; nzb.TzV.OYtd resolves every record through the one instance set
    /// with nzb.TzV.wYt6 (u99.I9R is build B's). Build A calls the same thing
    /// hOS0.IProjectReferenceFactory.
    /// </summary>
    public interface QzN
    {
        MryA.pryg IFiz(nzb.TzV source, SzW.rz2 context);
    }
}
