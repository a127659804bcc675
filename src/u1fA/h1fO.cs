/*
 * Extension that returns a property value the list's elements share, or null.
 */
using eVaz;
using eI6b;
using LVaf;
using System.Collections.Generic;

namespace u1fA
{
    public static class h1fO
    {
        public static T X1fM<T, T2>(this IEnumerable<T2> list, gVah<T2, T> prop)
            where T : class
            where T2 : FI6j
        {
            var one = list.WV7Y();
            if (one == null) return null;

            var value = prop(one);

            // T is only class-constrained, so != compares references, and equal but distinct
            // instances make the result null.
            return list.qVCM(1).AV7e(obj => prop(obj) != value) ? null : value;
        }
    }
}
