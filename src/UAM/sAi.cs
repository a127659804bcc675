namespace UAM
{
    /// <summary>
    /// A divider between the tracks of a split grid: the track size it takes, whether it is hidden,
    /// and the element that stands for it in the grid.
    /// </summary>
    public interface sAi
    {
        global::MelsaVan.Models.Grid.GridTrackSize GridSize { get; }

        bool IC2u();

        GnV.JnP hC2j();
    }
}
