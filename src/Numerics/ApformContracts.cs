/*
 * Gathers small independent helpers: an immutable complex value with cube roots, a lazily sorted
 * sequence ordered by a chain of keys, a list that keeps one copy of each item, a stack that drops
 * its oldest entry when full, and a quadratic solver. The types do not call one another. The
 * solver reports its roots through MC5v and uses the flag OTu0 so that a second Solve call adds no
 * roots.
 */
using System;
using System.Collections.Generic;

namespace Numerics
{
    /// <summary>
    /// Immutable: every operation builds a new instance and leaves both operands unchanged.
    /// </summary>
    public class Complex
    {
        public readonly double Real;
        public readonly double Imaginary;

        public Complex(double real, double imaginary)
        {
            Real = real;
            Imaginary = imaginary;
        }

        public Complex Plus(Complex other)
        {
            return new Complex(Real + other.Real, Imaginary + other.Imaginary);
        }

        public Complex MultiplyParts(Complex other)
        {
            // Multiplies matching parts and negates the imaginary product, for example (2,3) with
            // (4,5) gives (8,-15).
            return new Complex(Real * other.Real, -Imaginary * other.Imaginary);
        }

        public Complex Conjugate()
        {
            return new Complex(Real, -Imaginary);
        }

        public Complex Scale(double factor)
        {
            return new Complex(Real * factor, Imaginary * factor);
        }

        // Return all complex roots of z^3 == this.
        public List<Complex> CubeRoots()
        {
            var v = new Mgq.qg7(this);
            // Takes the real cube root of v.MTuC, which is shared by all three results.
            var rho = Math.Pow(v.MTuC, 1.0/3.0);
            var roots = new List<Complex>();

            // The three results keep rho and differ only in v.zTub / 3 shifted by 0, +2π/3 and
            // -2π/3; each pair is turned back into a Complex by ETuZ.
            roots.Add(new Mgq.qg7(rho, v.zTub / 3).ETuZ());
            roots.Add(new Mgq.qg7(rho, v.zTub / 3 + 2 * Math.PI / 3).ETuZ());
            roots.Add(new Mgq.qg7(rho, v.zTub / 3 - 2 * Math.PI / 3).ETuZ());

            return roots;
        }
    }
}

#pragma warning disable
namespace Sorting
{
    /// <summary>
    /// Stores the source and its key chain without sorting; sorting happens on each enumeration.
    /// </summary>
    internal class OrderedSequence<T> : frU.Orp<T>, IEnumerable<T>
    {
        private IEnumerable<T> source;

        /// <summary>
        /// Parallel to keySelectors: entry j gives the direction for key j, so both lists must
        /// always grow together.
        /// </summary>
        private readonly List<Quaratia.Linq.Ordering> directions = new List<Quaratia.Linq.Ordering>();
        private readonly List<YgM.igb<T, IComparable>> keySelectors = new List<YgM.igb<T, IComparable>>();

        private OrderedSequence() { }
        public OrderedSequence(IEnumerable<T> items, YgM.igb<T, IComparable> keySelector, Quaratia.Linq.Ordering direction = Quaratia.Linq.Ordering.Ascending)
        {
            keySelectors.Add(keySelector);
            directions.Add(direction);

            source = items;
        }

        public frU.Orp<T> ThenBy<TKey>(YgM.igb<T, TKey> keySelector)
        {
            // Builds a new sequence holding copies of both lists plus the new key, so the
            // receiver's own ordering is left unchanged.
            var tack = new OrderedSequence<T>();
            tack.source = source;
            tack.directions.AddRange(directions);
            tack.keySelectors.AddRange(keySelectors);
            tack.directions.Add(Quaratia.Linq.Ordering.Ascending);
            // The key is boxed and cast, so a TKey that does not implement IComparable throws
            // InvalidCastException only when the sequence is enumerated.
            tack.keySelectors.Add(item => (IComparable)(object)keySelector(item));

            return tack;
        }

        public frU.Orp<T> ThenByDescending<TKey>(YgM.igb<T, TKey> keySelector)
        {
            var tack = new OrderedSequence<T>();
            tack.source = source;
            tack.directions.AddRange(directions);
            tack.keySelectors.AddRange(keySelectors);
            tack.directions.Add(Quaratia.Linq.Ordering.Descending);
            tack.keySelectors.Add(item => (IComparable)(object)keySelector(item));

            return tack;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Copies the source on every enumeration, so later changes to it show up and the
            // source itself is never reordered.
            var temp = new List<T>(source);
            // List.Sort is not stable, so items equal on every key may come out in any order.
            temp.Sort(Compare);
            return temp.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int Compare(T first, T second)
        {
            for (var j = 0; j < keySelectors.Count; j++)
            {
                var firstKey = keySelectors[j](first);
                var secondKey = keySelectors[j](second);
                // Descending is handled by swapping operands rather than negating the result.
                var result = directions[j] == Quaratia.Linq.Ordering.Ascending ? firstKey.CompareTo(secondKey) : secondKey.CompareTo(firstKey);
                // The first key that differs decides; later keys only break ties.
                if (result != 0)
                    return result;
            }

            return 0;
        }
    }
}

#pragma warning restore


namespace Collections
{
    public class UniqueList<T> : ICollection<T>
    {
        private readonly List<T> items;

        #region ICollection<T> Members

        public UniqueList()
        {
            items = new List<T>();
        }

        public UniqueList(int _capacity)
        {
            items = new List<T>(_capacity);
        }

        public UniqueList(IEnumerable<T> source)
            : this()
        {
            items.AddRange(Wgh.zgc.jTqX<T>(source));
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Re-adding an existing item moves it to the end, for example [a,b,c] plus a gives
        /// [b,c,a].
        /// </summary>
        public void Add(T item)
        {
            if (items.Contains(item))
                items.Remove(item);

            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] _array, int _arrayIndex)
        {
            items.CopyTo(_array, _arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        #endregion

        #region IEnumerable Members

        public void Move(int currentIndex, int newIndex)
        {
            // newIndex counts positions after the removal, for example [a,b,c] with Move(0,2)
            // gives [b,c,a]; an index past the shortened list throws ArgumentOutOfRangeException.
            var item = items[currentIndex];
            items.RemoveAt(currentIndex);

            items.Insert(newIndex, item);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

namespace Buffers
{
    //--------------------------------------------//
    // GENERIC LAST IN, FIRST OUT (STACK) ADAPTER //
    //--------------------------------------------//
    public class BoundedStack<T> : IEnumerable<T>
    {
        /// <summary>
        /// Once Count reaches Capacity, each Push evicts the bottom entry.
        /// </summary>
        public readonly int Capacity;
        private readonly List<T> items;

        public BoundedStack(int storageSize)
        {
            this.Capacity = storageSize;
            this.items = new List<T>(storageSize);
        }

        public void Push(T item)
        {
            // For example, with capacity 3, pushing 1,2,3,4 leaves 2,3,4 with 4 on top.
            if (items.Count == Capacity)
                items.RemoveAt(0);

            items.Add(item);
        }

        public T Peek()
        {
            // The top is the list's last element; on an empty stack this throws
            // ArgumentOutOfRangeException, as Pop does.
            return items[items.Count - 1];
        }

        public void Pop()
        {
            // Discards the top without returning it, so callers read it with Peek first.
            items.RemoveAt(items.Count - 1);
        }

        public int Count => items.Count;


        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates from top to bottom, the reverse of storage order.
            for (var i = items.Count - 1; i >= 0; --i)
            {
                yield return items[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}

namespace Solvers
{
    public class QuadraticSolver : oUw.fUn
    {
        public QuadraticSolver(Numerics.Polynomial polynomial)
            : base(polynomial)
        {
            // The discriminant below shows index 2 is the squared term's coefficient, index 1 the
            // linear one and index 0 the constant.
            BTuw = polynomial.Coefficients()[0];
            JTJz = polynomial.Coefficients()[1];
            kTJL = polynomial.Coefficients()[2];
        }

        public void Solve()
        {
            // OTu0 is set on every exit path, so a later call adds no roots again.
            if (OTu0)
            {
                return;
            }

            // A vanishing squared coefficient reduces to a linear equation, for example 2x+4 gives
            // -2.
            if (global::Shared.Numerics.NumberExtensions.IsZero(kTJL, 0.00001) && !global::Shared.Numerics.NumberExtensions.IsZero(JTJz, 0.00001))
            {
                MC5v(-BTuw / JTJz, 1);

                OTu0 = true;
                return;
            }

            var discriminant = JTJz*JTJz - 4*kTJL*BTuw;

            // Negative discriminant: no roots are reported, but the solve still counts as done.
            if (discriminant < 0)
            {
                OTu0 = true;
                return;
            }

            // A near-zero discriminant gives one root, passed with 2 instead of 1.
            if (global::Shared.Numerics.NumberExtensions.IsNear(discriminant, 0, 0.000001))
            {
                var doubleRoot = -1*JTJz/(2*kTJL);
                MC5v(doubleRoot, 2);

                OTu0 = true;
                return;
            }

            // For example, coefficients [2,-3,1] give discriminant 1 and roots 1 then 2; with a
            // positive squared coefficient the smaller root comes first.
            var root = System.Math.Sqrt(discriminant);
            MC5v((-1*JTJz - root)/(2*kTJL), 1);
            MC5v((-1*JTJz + root)/(2*kTJL), 1);

            OTu0 = true;
        }
    }
}
