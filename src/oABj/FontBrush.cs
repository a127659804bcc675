/*
 * Carries only an xAkT font fixed at construction; having no color, its Color getter throws
 * NotSupportedException and CreateWithAlpha returns null.
 */
namespace oABj;

using System;
using EAkj;
using KABK;
using uABq;

public class FontBrush : BrushBase
{
    public FontBrush(xAkT font)
    {
        this.font = font;
    }

    private readonly xAkT font;

    public xAkT GetFont()
    {
        return this.font;
    }

    public override fABu Color
    {
        get => throw new NotSupportedException();
    }

    protected override BrushBase CreateWithAlpha(double alpha)
    {
        return null;
    }
}
