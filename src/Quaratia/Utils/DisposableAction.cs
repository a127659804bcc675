using System;

namespace Quaratia.Utils
{
    /// <summary>
    /// Runs an action when disposed, so a using block can undo what its start did. Dispose runs
    /// the action first, then disposes the inner disposable if there is one; the same order as
    /// the builds' own DisposableAction classes.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private readonly Procedure action;
        private readonly IDisposable inner;

        public DisposableAction(Procedure action, IDisposable inner = null)
        {
            this.action = action;
            this.inner = inner;
        }

        public void Dispose()
        {
            action?.Invoke();
            inner?.Dispose();
        }
    }
}
