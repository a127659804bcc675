/*
 * Wraps the enumerator of any IEnumerable and returns its current element as a PatternRule,
 * passing MoveNext and Reset straight through. The public and explicit interface members share the
 * single inner enumerator, so advancing through either one moves both.
 */
using System.Collections;
using Matching.Rules;

namespace Matching.Enumeration
{
    public class PatternRuleEnumerator : IEnumerator
    {
        private readonly IEnumerator inner;

        public PatternRuleEnumerator(IEnumerable rules)
        {
            dLvA.DLvO.MTTr();
            inner = rules.GetEnumerator();
        }

        public PatternRule Current
        {
            get
            {
                // Throws InvalidCastException when the wrapped sequence yields something other
                // than a PatternRule. The untyped Current returns the element unchanged.
                return (PatternRule)inner.Current;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return inner.Current;
            }
        }

        public bool MoveNext()
        {
            return inner.MoveNext();
        }

        bool IEnumerator.MoveNext()
        {
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
        }

        void IEnumerator.Reset()
        {
            inner.Reset();
        }
    }
}
