namespace qUXb
{
    /// <summary>
    /// A column header of the list grid (hUXG.TUXY); the grid tells it whether its column is the
    /// sorted one.
    /// </summary>
    public interface EUXj
    {
        void jLpz(bool sorted);

        /// <summary>Whether the column can be resized by dragging its header.</summary>
        void SLzr(bool resizable);

        /// <summary>Adds a handler raised when a drag has resized the column.</summary>
        void sLzg(System.EventHandler handler);

        void zLzN(System.EventHandler handler);
    }
}
