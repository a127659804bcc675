using System.Collections.Generic;

namespace Cx4B
{
    /// <summary>A rich text layout: its paragraphs, stacked from the top.</summary>
    public interface bx4o
    {
        IEnumerable<Lx4h.dx4c> Paragraphs { get; }
    }
}
