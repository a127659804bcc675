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
        /// Each literal's expression is copied too, so editing the copy never changes this scope's
        /// literals.
        /// </summary>
        public aFp Copy()
        {
            aFp copy = new aFp();
            foreach (NFW.LFD literal in literals)
                copy.P04A(new NFW.LFD(literal.Name, literal.I04Y()?.Copy() as Quaratia.DocumentModel.Expressions.Expr));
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
