/*
 * Wraps one fABu color fixed at construction; alpha variants are new instances built with tAYx,
 * and Equals and GetHashCode depend on the color alone.
 */
namespace oABs;

using KABK;
using uABq;

/// <summary>
/// General brush.
/// </summary>
public partial class ColorBrush : BrushBase
{
    private readonly fABu color;

    public ColorBrush(fABu color)
    {
        this.color = color;
    }

    public override fABu Color
    {
        get => this.color;
    }

    protected override BrushBase CreateWithAlpha(double alpha)
    {
        var color = Color;
        return new ColorBrush(color.tAYx(alpha));
    }

    public override bool Equals(object obj)
    {
        var b = obj as ColorBrush;
        if (b == null)
        {
            return false;
        }

        return Color == b.Color;
    }

    public override int GetHashCode()
    {
        return (unchecked(0 * 397) ^ Color.GetHashCode());
    }

    public static ColorBrush Create(fABu color, object template, bool copy)
    {
        // Only when copy is true is the template cast to yAZN.mAZg and passed to MAYy; otherwise
        // the template is ignored.
        var brushColor = copy ? color.MAYy((yAZN.mAZg)template) : color;
        return new ColorBrush(brushColor);
    }
}
