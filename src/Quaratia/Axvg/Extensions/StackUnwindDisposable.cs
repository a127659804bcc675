/*
 * Empties a stack for a scope and restores its items when disposed.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Axvg.Extensions
{
    internal class StackUnwindDisposable<T> : IDisposable
    {
        private readonly Stack<T> targetStack;
        private readonly T[] savedItems;

        public StackUnwindDisposable(Stack<T> stack)
        {
            targetStack = stack;
            savedItems = stack.ToArray();
            stack.Clear();
        }

        public void Dispose()
        {
            // ToArray lists top first; pushing from the end restores the order, above anything
            // pushed meanwhile.
            for (var index = savedItems.Length - 1; index >= 0; --index)
                targetStack.Push(savedItems[index]);
        }
    }
}
