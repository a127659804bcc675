/*
 * Describes the size of one grid track as a kind, such as proportional, fixed or fit, plus a size
 * and optional minimum and maximum bounds. Instances are immutable, and because the constructor is
 * private, outside code gets them only through the static factories or the shared instances.
 */
namespace MelsaVan.Models.Grid;

using System.Diagnostics;
using global::Quaratia.Platform.WindowlessControls;

[DebuggerDisplay("{Type} - {Size}")]
public class GridTrackSize
{
    public static readonly GridTrackSize OneProportion = Proportional(1d);

    /// <summary>
    /// Fit has a size of 0 and a minimum of double.MinValue, and its maximum stays at the default
    /// of double.MaxValue.
    /// </summary>
    public static readonly GridTrackSize Fit = new(GridSizeType.Fit, 0d, double.MinValue);

    private readonly GridSizeType type;

    private readonly double size;

    private readonly double minSize;

    private readonly double maxSize;

    public static GridTrackSize Proportional(double size, double minSize = double.MinValue, double maxSize = double.MaxValue) => new(GridSizeType.Proportional, size, minSize, maxSize);

    /// <summary>
    /// Fixed takes no maximum argument, so a fixed track's maximum is always double.MaxValue.
    /// </summary>
    public static GridTrackSize Fixed(double size, double minSize = double.MinValue) => new(GridSizeType.Fixed, size, minSize);

    public GridSizeType Type => type;

    public double Size => size;

    public double GetMinSize() => minSize;

    public double GetMaxSize() => maxSize;

    private GridTrackSize(GridSizeType type, double size, double minSize = double.MinValue, double maxSize = double.MaxValue)
    {
        this.type = type;
        this.size = size;
        this.minSize = minSize;
        this.maxSize = maxSize;
    }

    public override string ToString() => Type.ToString() + wxDc.FxDB.bJku(14028) + Size;
}
