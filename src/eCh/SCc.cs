namespace eCh
{
    /// <summary>
    /// A step of the import wizard: a title and a description shown above it, and GC46, which
    /// hands the step's choices to the wizard before any move back, skip or next. Build B holds it
    /// as Ahc.IhL.
    /// </summary>
    public interface SCc
    {
        string Title { get; }

        string Description { get; }

        void GC46();
    }
}
