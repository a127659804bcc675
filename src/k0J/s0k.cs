namespace k0J
{
    /// <summary>
    /// The list with column headers (G0o.j0F) closed over the column header button E0c.G0B; its
    /// rows are stacks of cell controls. It adds no members of its own.
    /// </summary>
    public class s0k : G0o.j0F<E0c.G0B>
    {
    }
}
