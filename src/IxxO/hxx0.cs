using System.Collections.Generic;

namespace IxxO
{
    /// <summary>The style stack of a page (build C; build A's iA1F.HA1L).</summary>
    public class hxx0 : lxxt.cxx2<Rxx1.cxx5>
    {
        public hxx0(params Rxx1.cxx5[] styles) : base(styles)
        {
        }

        public hxx0(IEnumerable<Rxx1.cxx5> styles) : base(styles)
        {
        }

        /// <summary>An empty stack of this same type, so code that copies stacks keeps the type.</summary>
        public override nxxY.StyleStack<Rxx1.cxx5> Create() => new hxx0();
    }
}
