namespace Ahc
{
    /// <summary>
    /// Build B's step of a wizard: a title and a description to show above it, and CFwU, which
    /// hands the step's choices to the wizard's generator before any move back, skip or next.
    /// </summary>
    public interface IhL
    {
        string Title { get; }

        string Description { get; }

        void CFwU();
    }
}
