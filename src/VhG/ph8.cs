using System;
using UJo;

namespace VhG
{
    /// <summary>
    /// An edit of one repeater data table, as the data grid sees it: the grid hooks the edit's
    /// commit and rollback starts to show that table again before undo or redo.
    /// </summary>
    public interface ph8
    {
        BJY Data { get; }

        /// <summary>True until the edit, and every edit holding it, has been committed once.</summary>
        bool uCYv();

        /// <summary>Adds a handler for the start of each commit.</summary>
        void XCYQ(EventHandler handler);

        /// <summary>Adds a handler for the start of each rollback.</summary>
        void hCY2(EventHandler handler);
    }
}
