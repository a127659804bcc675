namespace ItemSelection
{
    /// <summary>
    /// The output settings a SelectionFilter carries along with its pages and items
    /// (SelectionFilter.Settings). Nothing reads a member of them through the filter yet.
    /// </summary>
    public class OutputSettings
    {
    }
}
