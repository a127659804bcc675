namespace n2u
{
    /// <summary>
    /// What a windowless control asks of the window or popup that hosts it: its editor area,
    /// context menus and command keys. The form base HrT4.frTE and DOa.zOZ are ones.
    /// </summary>
    public interface w26
    {
        DrxM.prxs EditorRect { get; }

        void ShowContextMenu(urkG.hrkq menu, DrxM.prxs location);

        void ProcessCommandKey(P7V.y7K message);
    }
}
