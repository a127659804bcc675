/*
 * Declares a lifecycle whose Start, Restart and Stop each return a Task, plus a Dispose method.
 */
using System.Threading.Tasks;

namespace AppServices {
    public interface IBackgroundService
    {
        Task Start();
        Task Restart();
        Task Stop();
        void Dispose();
    }
}
