using System;
using System.Collections.Generic;

namespace AXa
{
    /// <summary>
    /// A document editor of the desktop client (build C), such as iHx.QHs: a component with its
    /// own edit history that edits the documents of the type names it lists. The client keeps the
    /// editors by those type names and makes the one of the open document the active editor.
    /// </summary>
    public interface EXu : Ipz.apm
    {
        /// <summary>The document type names this editor edits.</summary>
        IEnumerable<string> GCQ2();

        bool kCQR();

        /// <summary>Records an edit in the editor's history.</summary>
        void RCQS(global::MelsaVanLib.Edits.CommandEditBase edit);

        /// <summary>Commits an edit to the document and records it.</summary>
        void OCQ5(global::MelsaVanLib.Edits.CommandEditBase edit, bool flag = false);
    }
}
