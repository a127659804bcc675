using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace TdI
{
    /// <summary>
    /// The application object that AppEngine.Start receives (build B's twin is Aos.FoP). Build C
    /// keeps no list of clients: each main window holds the desktop client bound to it, and the
    /// client last made current is hdw.Xdn.kxd().
    /// </summary>
    public class DesktopApplication : MainForm
    {
        private readonly WXG.XX8 window;

        public DesktopApplication(WXG.XX8 window)
        {
            this.window = window;
        }

        /// <summary>
        /// This always yields exactly the one client of the main window.
        /// </summary>
        public IEnumerable<Ppf.opO> LCvR()
        {
            yield return window.Client;
        }

        public Ppf.opO GetActiveView()
        {
            return hdw.Xdn.kxd();
        }

        /// <summary>
        /// Runs the program again as a child process with the commands as its arguments, each in
        /// quotes; the task ends with the child's exit code, or -1 when it was not started.
        /// </summary>
        public Task<int> TCvs(string[] commands)
        {
            TaskCompletionSource<int> result = new TaskCompletionSource<int>();
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + string.Join("\" \"", commands) + "\"") { CreateNoWindow = true };
            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) => result.SetResult(process.ExitCode);
            if (!process.Start())
            {
                result.SetResult(-1);
            }
            return result.Task;
        }
    }
}
