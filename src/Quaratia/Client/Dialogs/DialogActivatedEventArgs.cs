using System;

namespace Quaratia.Client.Dialogs
{
    /// <summary>
    /// Passed to a dialog's Activated listeners; a listener that sets Handled keeps the dialog from
    /// moving focus to its initial control (build C's twin: h2J.VariableEventArgs).
    /// </summary>
    public class DialogActivatedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
