namespace wyg
{
    /// <summary>
    /// Action page of the close-current-window action, which has nothing to set: the page shows
    /// one message label. Build C's port of build A's qN4O.IN4U (made where A's
    /// tNDH.CaseEditorDialog makes it, as C's Ebc.hbB makes this; B's dispatcher makes PpH.LpU,
    /// declared nowhere). A's message (ULf1(185210)) is bJku(181102), pinned by the readable twin
    /// Quaratia/Controls/MessageSection.cs, which holds 181102 for the same label.
    /// </summary>
    public class NyU : JbL.sbj
    {
        public NyU()
        {
            VxDz.txDm.oWct5B();
            V0H.TextLabel messageLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            messageLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(181102));
            Content = messageLabel;
        }
    }
}
