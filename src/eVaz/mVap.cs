/*
 * Lazy filters over sequences, each walking its source with foreach and yielding the elements that
 * pass a test: a predicate with or without a running index, a null check, or a runtime type check.
 * Nothing runs until the result is enumerated, and each enumeration walks the source again.
 * MatchesNoType returns a predicate instead of a sequence.
 */
using LVaf;
using System;
using System.Collections;
using System.Collections.Generic;

namespace eVaz
{
    /// <summary>
    /// 提供指定对象列表类型匹配功能的静态类
    /// </summary>
    public static partial class mVap
    {
        /// <summary>
        /// 筛选出对象集合中，满足带索引条件的元素
        /// </summary>
        /// <typeparam name="T">筛选后的返回类型</typeparam>
        /// <param name="source">要筛选的可枚举序列</param>
        /// <param name="predicate">测试每个源元素及其索引是否满足的函数。</param>
        /// <returns>筛选后的对象集合</returns>
        private static IEnumerable<T> WhereIterator<T>(IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            int index = 0;
            foreach (T current in source)
            {
                if (predicate(current, index))
                {
                    yield return current;
                }
                // The index counts every element, not only yielded ones: for [a, b, c] the
                // predicate sees 0, 1, 2 even if b is dropped.
                index++;
            }
        }

        private static IEnumerable<T> NotOfTypeIterator<T>(IEnumerable<T> source, Type type)
        {
            foreach (T current in source)
            {
                // IsInstanceOfType is false for null, so null elements are yielded.
                if (!type.IsInstanceOfType(current))
                {
                    yield return current;
                }
            }
        }

        private static IEnumerable<T> WhereNotIterator<T>(IEnumerable<T> source, gVah<T, bool> predicate)
        {
            foreach (T current in source)
            {
                if (!predicate(current))
                {
                    yield return current;
                }
            }
        }

        private static IEnumerable<T> WhereNotNullIterator<T>(IEnumerable<T> source) where T : class
        {
            foreach (T current in source)
            {
                if (current != null)
                {
                    yield return current;
                }
            }
        }

        private static IEnumerable<T> OfTypeIterator<T>(IEnumerable source)
        {
            foreach (object obj in source)
            {
                // The is test is false for null, so nulls are skipped.
                if (obj is T)
                {
                    yield return (T)obj;
                }
            }
        }

        private static gVah<T, bool> MatchesNoType<T>(Type[] types)
        {
            // The lambda captures the types array, so later changes to that array affect later
            // tests.
            return item => All<Type>(types, type => !type.IsInstanceOfType(item));
        }
    }
}
