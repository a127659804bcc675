namespace gXH
{
    /// <summary>
    /// An editor that takes the clipboard and selection commands of the desktop client's Edit
    /// menu (build C): the client enables each command by the matching query and sends it to the
    /// editor of the active host.
    /// </summary>
    public interface XXd
    {
        /// <summary>Whether Cut can run.</summary>
        bool JCQF();

        /// <summary>Whether Copy can run.</summary>
        bool BCQc();

        /// <summary>Whether Paste can run.</summary>
        bool vCQa();

        /// <summary>Whether Delete can run.</summary>
        bool dCQY();

        void Cut();

        void Copy();

        void Paste();

        void Delete();

        void SelectAll();
    }
}
