using System.Collections.Generic;
using System.Threading.Tasks;

namespace TdI
{
    /// <summary>
    /// The application object that AppEngine.Start receives: it holds the open desktop clients and
    /// runs application commands (build A's twin is the FFm of ClientApp.AppHost). DesktopApplication
    /// implements it.
    /// </summary>
    public interface MainForm
    {
        /// <summary>
        /// The open clients, the first being the one that dialogs without a client of their own
        /// belong to.
        /// </summary>
        IEnumerable<Ppf.opO> LCvR();

        /// <summary>
        /// The client whose window is active.
        /// </summary>
        Ppf.opO GetActiveView();

        /// <summary>
        /// Runs the given application commands (such as reloading the libraries) in the background;
        /// callers continue on the task once they have run.
        /// </summary>
        Task<int> TCvs(string[] commands);
    }
}
