using System;

namespace Quaratia.Utilities
{
    /// <summary>
    /// Puts a setting back when a using block ends: the block may change it freely, and on
    /// disposal the setter is given the value captured when the scope was opened.
    /// </summary>
    public static class ScopedValue
    {
        public static IDisposable Restore<T>(Action<T> setter, T value)
        {
            return new Scope<T>(setter, value);
        }

        private sealed class Scope<T> : IDisposable
        {
            private Action<T> setter;
            private readonly T value;

            public Scope(Action<T> setter, T value)
            {
                this.setter = setter;
                this.value = value;
            }

            /// <summary>Only the first call restores; later calls do nothing.</summary>
            public void Dispose()
            {
                Action<T> s = setter;
                setter = null;
                s?.Invoke(value);
            }
        }
    }
}
