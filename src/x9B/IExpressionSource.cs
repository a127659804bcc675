/*
 * Supplies a sequence of j27 values and a single j27.
 */
using System.Collections.Generic;
using x2q;

namespace x9B
{
    public interface IExpressionSource
    {
        IEnumerable<j27> cCYH();
        j27 eCYb();
    }
}
