using System.Threading.Tasks;

namespace PxZo
{
    /// <summary>
    /// The prototype preview service: starts the local preview server, builds the prototype and
    /// opens it in the browser (TCHe), and stops the server. rxZc.vxZB implements it.
    /// </summary>
    public interface VxZY
    {
        Task Start();

        Task TCHe();

        Task Stop();
    }
}
