namespace BNM3
{
    /// <summary>
    /// Build A's dialog service: it shows dialogs modally, opens find and replace and the other
    /// tool dialogs of a client window, and places open dialog windows. ClientApp.AppHost hands it
    /// out; eVhz.EVhp is the Windows Forms implementation. Build C holds the same service as
    /// mZd.YZx.
    /// </summary>
    public interface GNMY
    {
        /// <summary>Shows the given dialog object modally and returns how it was closed.</summary>
        Quaratia.Platform.AxDialogResult qLl7(object options);

        /// <summary>Opens find and replace in the given mode for the window, reusing an open one.</summary>
        void PLlS(rVnT.aVnH parentWindow, Quaratia.Platform.FindReplaceMode findOrReplace);

        void CLlu(rVnT.aVnH parentWindow);

        void qLlK(rVnT.aVnH parentWindow);

        void MLlX(rVnT.aVnH parentWindow);

        void OLla(string path = "");

        bool iLll();

        /// <summary>The location of the window of an open dialog.</summary>
        global::Quaratia.Geometry.Vector2D nLlC(TNOc.DialogControl optionsWrapper);

        /// <summary>Moves the window of an open dialog to the location.</summary>
        void ELlD(TNOc.DialogControl optionsWrapper, global::Quaratia.Geometry.Vector2D location);
    }
}
