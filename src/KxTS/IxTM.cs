namespace KxTS
{
    /// <summary>
    /// The menus of the main window as the desktop client fills them (build C; HxLG.rxL8 is the
    /// Windows Forms version, the main window's MenuHost): each component's root menu item is
    /// added to the menu bar, the bar is shown once startup has filled it, and the shortcuts
    /// shown in the menus are reapplied when the shortcut setting changes.
    /// </summary>
    public interface IxTM
    {
        /// <summary>Adds a root menu item and its sub-items to the menu bar.</summary>
        void CChm(SxTg.ExTU rootItem);

        /// <summary>Shows the menu bar, which stays hidden until the menus are filled.</summary>
        void bChk();

        /// <summary>Reapplies the shortcuts of every menu item.</summary>
        void BCh8();
    }
}
