namespace XUkp
{
    /// <summary>
    /// A control placed in a host window: the view (or editor) it shows, the listener that takes
    /// its input, its background colour, its offset and content size inside the host, whether it
    /// is active, and the pointer input the host forwards to it. Setting the offset or the content
    /// size lets the implementer re-layout. Disposing the control disposes what it shows.
    /// </summary>
    public interface FUk2 : System.IDisposable
    {
        /// <summary>
        /// The object the control shows (its view or editor).
        /// </summary>
        object HLzF();

        MU4H.IU49 JLzs();

        void rLz9(MU4H.IU49 listener);

        KABK.fABu HLzH();

        void bLzT(KABK.fABu background);

        global::Quaratia.Geometry.Vector2D TLzb();

        void GLzi(global::Quaratia.Geometry.Vector2D offset);

        global::Geometry.Size2D gLzB();

        void LLzY(global::Geometry.Size2D size);

        bool CLz3();

        void QLzG(bool active);

        /// <summary>
        /// Gives keyboard focus to what the control shows.
        /// </summary>
        void Focus();

        /// <summary>
        /// Pointer input forwarded by the host.
        /// </summary>
        void PLzj(q1JU.P1J1 args);
    }
}
