using System;
using System.Windows.Forms;

namespace TdI
{
    /// <summary>
    /// The program's entry point: sets up the platform services, creates the main window and its
    /// desktop client, and runs the message loop. The rest of startup (the shell, a new document,
    /// the command-line options and the licence load) runs from the client's startup timer once
    /// the loop is running. AppEngine.Start gets the application object before the loop runs, so
    /// the client's startup and its dialogs find it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Read by the client's command-line handling during startup.
            AppRuntime.AppHost.CommandLineArgs = args;
            // The operating-system information is set first, since the platform services and the
            // OperatingSystem, IsWindows and IsMac checks read it.
            AppRuntime.AppHost.SetInformation(new kxj2.Sxj9());
            AppRuntime.AppHost.Initialize(new ixjn.Fxjf());
            // Sets up the handler of credential requests before anything can ask for a sign-in.
            AppEngine.EnsureInitialized();
            WXG.XX8 window = WXG.XX8.Create(AppRuntime.AppHost.DefaultCaption);
            // The client binds itself to the window, becomes the current client and starts its
            // startup timer.
            new hdw.DesktopClient(window);
            AppEngine.Start(new DesktopApplication(window));
            arTr.FormRunner.Current.run(window);
        }
    }
}
