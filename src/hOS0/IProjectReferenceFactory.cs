namespace hOS0
{
    /// <summary>
    /// Gives the stored object a package reference connects to in a package, making it when the
    /// package holds none yet (build C's twin is rzK.QzN).
    /// </summary>
    public interface IProjectReferenceFactory
    {
        wORE.RORG GetOrCreateForProject(ProjectObjectReference reference, cOam.GOad package);
    }
}
