using Quaratia.Platform;

namespace mZd
{
    /// <summary>
    /// The dialog service of build C: it shows the welcome screen, find and replace, the tree
    /// dialogs and message dialogs, and places open dialog windows. TdI.AppEngine.esm() hands out
    /// the one instance (np5.Epg, the Windows Forms implementation).
    /// </summary>
    public abstract class YZx
    {
        public abstract bool YCsP();

        public abstract void cCsA(Ppf.opO client);

        /// <summary>
        /// Shows the given dialog object modally and returns how it was closed; objects the service
        /// cannot show give None.
        /// </summary>
        public abstract AxDialogResult ACs4(object dialogObject);

        /// <summary>
        /// Moves the window of an open dialog to the location.
        /// </summary>
        public abstract void GCss(h49.O4E dialog, global::Geometry.Vector2D location);

        /// <summary>
        /// The location of the window of an open dialog.
        /// </summary>
        public abstract global::Geometry.Vector2D hCsU(h49.O4E dialog);

        /// <summary>
        /// Opens find and replace in the given mode for the client, reusing the open one.
        /// </summary>
        public abstract void YCsM(Ppf.opO client, FindReplaceMode mode);

        public abstract void bCs2(Ppf.opO client);

        /// <summary>
        /// Shows the welcome screen for the client.
        /// </summary>
        public abstract void tCsR(Ppf.opO client);

        /// <summary>
        /// Shows the message dialog with the given text, or its default text when the text is
        /// empty.
        /// </summary>
        public abstract void dCsD(string text = "");

        public abstract void HCs6();
    }
}
