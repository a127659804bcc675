using System;

namespace Ufz
{
    /// <summary>
    /// The base of build B's weak events: the shared target that stands in for static handlers,
    /// and a weak reference to it.
    /// </summary>
    public class cfl
    {
        /// <summary>Stands in as the target of static handlers.</summary>
        protected static readonly object E24W;

        /// <summary>
        /// A weak reference to the static handler target; the target is held by E24W for the life
        /// of the process, so it never loses it.
        /// </summary>
        protected static readonly WeakReference J24w;

        static cfl()
        {
            E24W = new object();
            J24w = new WeakReference(E24W);
        }
    }
}
