namespace PxQv
{
    /// <summary>
    /// Base of every element of an imported vector drawing: the widgets (paths, text, images) and
    /// the groups that hold them.
    /// </summary>
    public abstract class NxQ2
    {
    }
}
