namespace DUR8
{
    /// <summary>
    /// The window that hosts controls: shows their context menus, gets their command keys and
    /// keeps the stack of dialog sizes.
    /// </summary>
    public interface YUR4
    {
        void ShowContextMenu(global::Menus.MenuItem menu, global::Geometry.Rect bounds);

        void ProcessCommandKey(S18i.p18b args);

        void PushDialogSize(global::Geometry.Size2D size, bool resize);

        void PopDialogSize();

        global::Geometry.Rect EditorRect { get; }
    }
}
