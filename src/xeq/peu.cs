namespace xeq
{
    /// <summary>
    /// Build B's application host: the application object (its clients, printing, installer and
    /// child-process commands) and the shared dialog service. Build C's twin is TdI.AppEngine
    /// (MainWindow, esm()), build A's ClientApp.AppHost (GetInstance(), GetConnections()).
    /// </summary>
    public static class peu
    {
        private static Aos.FoP application;

        private static moU.joJ dialogService;

        /// <summary>
        /// The application object; it is created on first use.
        /// </summary>
        public static Aos.FoP AYg()
        {
            if (application == null)
            {
                application = new Aos.FoP();
            }
            return application;
        }

        /// <summary>
        /// The shared dialog service that shows find and replace, the model dialogs and the
        /// other dialogs; it is created on first use, as build C's esm() does.
        /// </summary>
        public static moU.joJ gYn()
        {
            if (dialogService == null)
            {
                dialogService = new moU.joJ();
            }
            return dialogService;
        }
    }
}
