/*
 * Declares Suspend and Resume plus a Dispose method, without inheriting IDisposable.
 */
namespace AppServices {
    public interface ISuspendable
    {
        void Suspend();
        void Resume();
        void Dispose();
    }
}
