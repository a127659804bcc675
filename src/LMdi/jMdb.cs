using System;

namespace LMdi
{
    /// <summary>
    /// An editor that a text format controller targets: it reports the style of its selection and
    /// its state changes, and takes back the style the controller edits.
    /// </summary>
    public interface jMdb
    {
        TextFormatting.TextFormatController Controller { get; set; }

        /// <summary>The style of the current selection.</summary>
        UO8i.zO8b GLeS();

        /// <summary>Whether a link can be inserted at the selection.</summary>
        bool vLeu();

        /// <summary>Applies the style to the selection.</summary>
        void mLea(UO8i.zO8b style);

        void Focus();

        /// <summary>Adds a handler told when the editor's state changes.</summary>
        void wLeK(EventHandler handler);

        /// <summary>Removes a handler added with wLeK.</summary>
        void ELel(EventHandler handler);
    }
}
