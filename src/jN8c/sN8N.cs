using System;

namespace jN8c
{
    /// <summary>
    /// A task that a dialog starts and is told the end of.
    /// </summary>
    public interface sN8N
    {
        /// <summary>Starts the task.</summary>
        void rN8I();

        /// <summary>Adds a handler told when the task finishes.</summary>
        void BN8w(EventHandler handler);

        /// <summary>Removes a handler added with BN8w.</summary>
        void JN8t(EventHandler handler);
    }
}
