namespace Igmq
{
    /// <summary>
    /// Build A's step of the import wizard: a title and a description to show above it, and ELKk,
    /// which hands the step's choices to the import context (build B's twin: Ahc.IhL).
    /// </summary>
    public interface WgmM
    {
        string Title { get; }

        string Description { get; }

        void ELKk();
    }
}
