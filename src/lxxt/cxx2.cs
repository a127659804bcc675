using System.Collections.Generic;

namespace lxxt
{
    /// <summary>
    /// The style stack of page styles (build C; build A's FAyf.kAyo): typed accessors for the page
    /// settings of the styles it holds.
    /// </summary>
    public abstract class cxx2<TStyle> : nxxY.StyleStack<TStyle> where TStyle : Rxx1.cxx5
    {
        protected cxx2(params TStyle[] styles) : base(styles)
        {
        }

        protected cxx2(IEnumerable<TStyle> styles) : base(styles)
        {
        }
    }
}
