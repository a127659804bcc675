/*
 * Unwind empties a stack now and refills it on dispose, suiting using blocks.
 */
using System.Collections.Generic;

namespace Quaratia.Axvg.Extensions
{
    internal static class StackExtensions
    {
        public static StackUnwindDisposable<T> Unwind<T>(this Stack<T> stack)
        {
            return new StackUnwindDisposable<T>(stack);
        }
    }
}
