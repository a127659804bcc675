using System;

namespace M3x
{
    /// <summary>
    /// The base of build C's weak events (build A's IIyM.WeakEventBase): the shared target that
    /// stands in for static handlers, and a weak reference to it.
    /// </summary>
    public class n3s
    {
        /// <summary>Stands in as the target of static handlers.</summary>
        protected static readonly object HTKY;

        /// <summary>
        /// A weak reference to the static handler target; the target is held by HTKY for the life
        /// of the process, so it never loses it.
        /// </summary>
        protected static readonly WeakReference sTK6;

        static n3s()
        {
            HTKY = new object();
            sTK6 = new WeakReference(HTKY);
        }
    }
}
