using System;

namespace RUk
{
    /// <summary>
    /// A scope that runs an action once when it is disposed, used with using blocks. kTWc and
    /// HTWS build one that sets a flag through a setter for the scope and puts the old value back
    /// at the end; when the value is already the one to set, they call nothing and return null
    /// (as build C's Disposables.DisposableAction.Guard/Swap and build B's Disposal.DisposableAction
    /// Set/Change do).
    /// </summary>
    public class lUN : IDisposable
    {
        private Lg5.Ogg onDispose;
        private readonly object state;

        /// <summary>
        /// onDispose runs on the first Dispose only; state is kept with the scope and not used
        /// otherwise.
        /// </summary>
        public lUN(Lg5.Ogg onDispose, object state = null)
        {
            this.onDispose = onDispose;
            this.state = state;
        }

        /// <summary>
        /// Sets the flag to true now and back to restoreValue when the scope ends; restoreValue is
        /// usually the flag's value before the scope. When it is already true, returns null.
        /// </summary>
        public static lUN kTWc(ugr.Callback<bool> setter, bool restoreValue)
        {
            return HTWS<bool>(setter, restoreValue, true);
        }

        /// <summary>
        /// Sets the value to value now and back to restoreValue when the scope ends; returns null
        /// when the two are equal.
        /// </summary>
        public static lUN HTWS<T>(ugr.Callback<T> setter, T restoreValue, T value)
        {
            if (Equals(restoreValue, value))
                return null;
            setter(value);
            return new lUN(() => setter(restoreValue));
        }

        public void Dispose()
        {
            Lg5.Ogg action = onDispose;
            onDispose = null;
            if (action != null)
            {
                action();
            }
        }
    }
}
