namespace Vp0
{
    /// <summary>
    /// A layer handler of the diagram editor (build C): something drawn over the diagram that the
    /// editor refreshes. Handlers queued while the editor is busy are updated once, together, when
    /// it is done (PM6.RMZ.SMns).
    /// </summary>
    public interface Gpt
    {
        void DCDF();
    }
}
