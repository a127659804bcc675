using System;

namespace OUX
{
    /// <summary>
    /// Build B's scope object: Dispose runs the action, then disposes the inner object. The
    /// static helpers set a flag or value now and put it back on Dispose; they return null when
    /// there is nothing to do, which a using block accepts.
    /// </summary>
    public class PUf : IDisposable
    {
        private readonly gHU.FHJ action;
        private readonly IDisposable inner;

        public PUf(gHU.FHJ action, IDisposable inner = null)
        {
            this.action = action;
            this.inner = inner;
        }

        /// <summary>
        /// Guard: guard(true) now and guard(false) on dispose; when skip is set (the flag is
        /// already up) nothing is called and null is returned.
        /// </summary>
        public static PUf Q2nK(sHu.JHH<bool> guard, bool skip = false)
        {
            if (skip)
            {
                return null;
            }
            guard(true);
            return new PUf(() => guard(false), null);
        }

        /// <summary>
        /// Swap: set(newValue) now and set(oldValue) on dispose. Returns null and calls set zero
        /// times when the values are the same reference or equal by Equals.
        /// </summary>
        public static PUf k2nT<T>(sHu.JHH<T> set, T oldValue, T newValue)
        {
            if ((object)oldValue == (object)newValue)
            {
                return null;
            }
            if ((object)oldValue != null && oldValue.Equals(newValue))
            {
                return null;
            }
            set(newValue);
            return new PUf(() => set(oldValue), null);
        }

        public void Dispose()
        {
            // If the action throws, the inner object is not disposed.
            action();
            IDisposable disposable = inner;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
