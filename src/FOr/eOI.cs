namespace FOr
{
    /// <summary>
    /// What a windowless control asks of the window or popup that hosts it (build C): its editor
    /// area, context menus, command keys and the dialog size stack. The form base sxLR.dxL6 and the
    /// popup host stp.ContainerPopupHost are ones.
    /// </summary>
    public interface eOI
    {
        gxqi.Qxqy EditorRect { get; }

        void ShowContextMenu(mxTP.VxTl menu, gxqi.Qxqy location);

        void ProcessCommandKey(Cvq.gv7 message);

        void PushDialogSize(global::Quaratia.SizeD size, bool flag = true);

        void PopDialogSize();
    }
}
