namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Image resampling mode (the values of System.Drawing.Drawing2D.InterpolationMode).
    /// </summary>
    public enum InterpolationMode
    {
        Invalid = -1,
        Default = 0,
        /// <summary>No smoothing: nearest-neighbour (System.Drawing's NearestNeighbor).</summary>
        None = 5
    }
}
