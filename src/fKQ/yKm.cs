namespace fKQ
{
    /// <summary>
    /// A pane that a split grid places between its cells: its size in the grid, whether it is
    /// locked against dragging, and the control to put in the grid.
    /// </summary>
    public interface yKm
    {
        GridSizing.GridSize GridSize { get; }

        bool NFre();

        Qw3.kwG XFrB();
    }
}
