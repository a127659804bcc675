using System.Collections;
using System.Collections.Generic;

namespace lFX
{
    /// <summary>
    /// Scope of an expression: the named literals (NFW.LFD) it defines, in the order added. An
    /// empty scope enumerates nothing.
    /// </summary>
    public class aFp : IEnumerable<NFW.LFD>
    {
        private readonly List<NFW.LFD> literals = new List<NFW.LFD>();

        public void P04A(NFW.LFD literal)
        {
            literals.Add(literal);
        }

        /// <summary>
        /// A new scope with the same literals in the same order, so a filter that keeps it is not
        /// changed by later additions to this one. The literals themselves are shared.
        /// </summary>
        public aFp Copy()
        {
            aFp copy = new aFp();
            copy.literals.AddRange(literals);
            return copy;
        }

        public IEnumerator<NFW.LFD> GetEnumerator()
        {
            return literals.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
