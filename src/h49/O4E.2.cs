using System;

namespace h49
{
    public partial class O4E
    {
        /// <summary>Removes a listener of the dialog's activation (DialogActivated).</summary>
        public void NhAS(EventHandler handler) { DialogActivated -= handler; }
    }
}
