using System;

namespace AppRuntime
{
    public abstract partial class AppHost
    {
        /// <summary>
        /// Seeds the generator behind temporary folder names from the clock ticks truncated to
        /// int; the counter starts at 1 and varies the names further within one run.
        /// </summary>
        static AppHost()
        {
            random = new Random((int)DateTime.Now.Ticks);
            directoryCounter = 1;
        }
    }
}
