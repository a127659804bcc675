using System;

namespace LayoutWindows
{
    public class HostedPaneWindow : JU8a.Popup
    {
        private ReK.Reu content;

        public HostedPaneWindow(qsM.MsA data, bool option, bool baseOption = true) : base(baseOption)
        {
            content = new ReK.Reu(data, option);
            // A pick in the content hides this window rather than closing it.
            content.CurrentPickSelectionChanged += OnHideRequested;
            Content = content;
            IsDetached = true;
        }

        private void OnHideRequested(object sender, EventArgs e)
        {
            Hide();
        }
    }
}
