using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sequence helpers under the name the readable files call them by: each walks the sequence it
/// is given, as the LINQ operator of the same name does.
/// </summary>
public static class CollectionUtil
{
    public static bool Any<T>(IEnumerable<T> source)
    {
        return source.Any();
    }

    public static bool Any<T>(IEnumerable<T> source, Func<T, bool> predicate)
    {
        return source.Any(predicate);
    }

    public static bool IsEmpty<T>(IEnumerable<T> source)
    {
        return !source.Any();
    }

    /// <summary>True for a null sequence as well as an empty one.</summary>
    public static bool IsNullOrEmpty<T>(IEnumerable<T> source)
    {
        return source == null || !source.Any();
    }

    public static bool HasItems<T>(IEnumerable<T> source)
    {
        return source != null && source.Any();
    }

    public static int Count<T>(IEnumerable<T> source)
    {
        return source.Count();
    }

    public static int Count(IEnumerable source)
    {
        return source.Cast<object>().Count();
    }

    public static bool Contains<T>(IEnumerable<T> source, T item)
    {
        return source.Contains(item);
    }

    /// <summary>The position of the first item equal to item, or -1.</summary>
    public static int IndexOf<T>(IEnumerable<T> source, T item)
    {
        int index = 0;
        foreach (T candidate in source)
        {
            if (EqualityComparer<T>.Default.Equals(candidate, item))
                return index;
            index++;
        }
        return -1;
    }

    /// <summary>The position of the last item that matches, or -1.</summary>
    public static int FindLastIndex<T>(IEnumerable<T> source, Func<T, bool> match)
    {
        int found = -1;
        int index = 0;
        foreach (T item in source)
        {
            if (match(item))
                found = index;
            index++;
        }
        return found;
    }

    public static T First<T>(IEnumerable<T> source)
    {
        return source.First();
    }

    public static T FirstOrDefault<T>(IEnumerable<T> source)
    {
        return source.FirstOrDefault();
    }

    public static T FirstOrDefault<T>(IEnumerable<T> source, Func<T, bool> predicate)
    {
        return source.FirstOrDefault(predicate);
    }

    public static T Last<T>(IEnumerable<T> source)
    {
        return source.Last();
    }

    public static T LastOrDefault<T>(IEnumerable<T> source)
    {
        return source.LastOrDefault();
    }

    public static T[] ToArray<T>(IEnumerable<T> source)
    {
        return source.ToArray();
    }

    public static List<T> ToList<T>(IEnumerable<T> source)
    {
        return source.ToList();
    }

    public static IEnumerable<TResult> OfType<TResult>(IEnumerable source)
    {
        return source.OfType<TResult>();
    }

    public static void ForEach<T>(IEnumerable<T> source, Action<T> action)
    {
        foreach (T item in source)
            action(item);
    }

    /// <summary>
    /// True when both sequences hold equal items; in order when ordered is true, otherwise
    /// the same items in any order, each as many times. Two nulls are equal.
    /// </summary>
    public static bool ItemsEqual<T>(IEnumerable<T> a, IEnumerable<T> b, bool ordered)
    {
        if (a == null || b == null)
            return a == null && b == null;
        if (ordered)
            return a.SequenceEqual(b);
        List<T> rest = b.ToList();
        foreach (T item in a)
        {
            if (!rest.Remove(item))
                return false;
        }
        return rest.Count == 0;
    }
}
