/*
 * Keeps an ordered, list-backed set of PatternRule objects on top of CollectionBase, with typed
 * indexing, adding, searching, inserting and removing that forward to the base class's inner list.
 * The copying constructors take an array or another collection and append its rules in order
 * through Add. GetRuleEnumerator hands out a rule enumerator over the collection.
 */
using System;
using System.Collections;
using Matching.Rules;
using Matching.Enumeration;

namespace Matching.Collections
{
    public class PatternRuleCollection : CollectionBase
    {
        public PatternRuleCollection()
        {
            dLvA.DLvO.MTTr();
        }

        public PatternRuleCollection(PatternRuleCollection rules)
        {
            dLvA.DLvO.MTTr();
            // Only references are appended, so the rules are shared: a change to a rule through
            // one collection shows in the other.
            AddRange(rules);
        }

        public PatternRuleCollection(PatternRule[] rules)
        {
            dLvA.DLvO.MTTr();
            AddRange(rules);
        }

        public PatternRule this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 makes the inner list throw
                // ArgumentOutOfRangeException, both when reading and when writing.
                return (PatternRule)base.List[index];
            }
            set
            {
                base.List[index] = value;
            }
        }

        public void Add(PatternRule value)
        {
            base.List.Add(value);
        }

        public void AddRange(PatternRule[] rules)
        {
            PatternRule[] array = rules;
            // A null array throws NullReferenceException at array.Length before anything is added,
            // and an empty array adds nothing.
            for (int index = 0; index < array.Length; index++)
            {
                PatternRule rule = array[index];
                Add(rule);
            }
        }

        public void AddRange(PatternRuleCollection rules)
        {
            PatternRuleEnumerator enumerator = rules.GetRuleEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    PatternRule rule = enumerator.Current;
                    Add(rule);
                }
            }
            finally
            {
                // The as-cast yields null when the enumerator lacks IDisposable, which
                // PatternRuleEnumerator does, so Dispose runs only if the type provides it.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        public bool Contains(PatternRule value)
        {
            // Contains, IndexOf and Remove compare with Equals. PatternRule does not override it,
            // so they find the same instance, not a rule with equal contents.
            return base.List.Contains(value);
        }

        public void CopyTo(PatternRule[] array, int index)
        {
            ((ICollection)base.List).CopyTo(array, index);
        }

        public int IndexOf(PatternRule value)
        {
            return base.List.IndexOf(value);
        }

        public void Insert(int index, PatternRule value)
        {
            base.List.Insert(index, value);
        }

        public PatternRuleEnumerator GetRuleEnumerator()
        {
            return new PatternRuleEnumerator(this);
        }

        public void Remove(PatternRule value)
        {
            base.List.Remove(value);
        }
    }
}
