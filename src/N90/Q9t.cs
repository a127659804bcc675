using System.Collections.Generic;

namespace N90
{
    /// <summary>
    /// A piece of formatted text that holds inlines (build C): a paragraph or a run within it.
    /// </summary>
    public interface Q9t
    {
        IEnumerable<Q9t> Inlines { get; }

        /// <summary>The text runs of this piece.</summary>
        IEnumerable<a9v.l92> cCYH();
    }
}
