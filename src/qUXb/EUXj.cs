namespace qUXb
{
    /// <summary>
    /// A column header of the list grid (hUXG.TUXY); the grid tells it whether its column is the
    /// sorted one.
    /// </summary>
    public interface EUXj
    {
        void jLpz(bool sorted);
    }
}
