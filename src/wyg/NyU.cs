namespace wyg
{
    /// <summary>
    /// Action page of the close-current-window action, which has nothing to set: the page shows
    /// one message label. Build C's port of build A's qN4O.IN4U (made where A's
    /// tNDH.CaseEditorDialog makes it, as C's Ebc.hbB makes this; B's dispatcher makes PpH.LpU,
    /// declared nowhere). A's message (ULf1(185210)) has no pinned build C id, so the label is
    /// shown without text.
    /// </summary>
    public class NyU : JbL.sbj
    {
        public NyU()
        {
            VxDz.txDm.oWct5B();
            V0H.TextLabel messageLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            Content = messageLabel;
        }
    }
}
