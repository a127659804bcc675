using System;

namespace Xjt
{
    /// <summary>
    /// The server file picker of build C (readable twin: Quaratia.Platform.ServerAPIFileCollectionPicker).
    /// This half holds only its tree node; the picker itself (file list request, picker window)
    /// is not written yet.
    /// </summary>
    public partial class gjv
    {
        private Hvl.kvr accountInfo;

        private EventHandler<fQd.wQx.Pee> fileSelected;

        /// <summary>The server account whose files the picker lists (readable twin: AccountInfo).</summary>
        public void IhC7(Hvl.kvr value)
        {
            accountInfo = value;
        }

        /// <summary>
        /// Adds a handler of a file (or, in folder mode, a folder) being chosen in the picker
        /// (readable twin: FileSelected).
        /// </summary>
        public void VhC9(EventHandler<fQd.wQx.Pee> handler)
        {
            fileSelected += handler;
        }

        /// <summary>Removes a handler added with VhC9.</summary>
        public void RhCH(EventHandler<fQd.wQx.Pee> handler)
        {
            fileSelected -= handler;
        }

        /// <summary>
        /// Releases the picker: the file-selected handlers and the account are let go, so the
        /// contents that listened to it can be collected.
        /// </summary>
        public void Dispose()
        {
            fileSelected = null;
            accountInfo = null;
        }

        /// <summary>
        /// One folder or file of the server's file list (readable twin: ServerNode).
        /// </summary>
        public class fDK : tQX.ElementBase, IComparable
        {
            private Quaratia.Platform.ShortcutFileType fileType;
            private readonly Guid id;
            private readonly string serverId;
            private readonly NodeType type;

            public Quaratia.Platform.ShortcutFileType sy5G()
            {
                return fileType;
            }

            public void ty5E(Quaratia.Platform.ShortcutFileType value)
            {
                fileType = value;
            }

            public override Guid GetId()
            {
                return id;
            }

            public string wy5l()
            {
                return serverId;
            }

            public NodeType Type
            {
                get { return type; }
            }

            public fDK(string serverId, string text, NodeType type)
            {
                fileType = Quaratia.Platform.ShortcutFileType.Unknown;
                // Each node gets a new Guid, so the id and the hash code are unique to this
                // instance even when the server data repeats.
                id = Guid.NewGuid();
                this.serverId = serverId;
                this.type = type;
                Text = text;
            }

            /// <summary>
            /// Folders sort before files. Nodes of the same kind sort by text, ignoring case. Null
            /// or a non-fDK argument throws.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException();
                }
                fDK other = obj as fDK;
                if (other == null)
                {
                    // The twin's message is a hidden string; it is left out here.
                    throw new ArgumentException();
                }
                if (Type == other.Type)
                {
                    return string.Compare(Text, other.Text, StringComparison.OrdinalIgnoreCase);
                }
                if (Type != NodeType.Folder)
                {
                    return 1;
                }
                return -1;
            }

            public override bool Equals(object obj)
            {
                fDK other = obj as fDK;
                if (other == null)
                {
                    return false;
                }
                if (Type != other.Type || wy5l() != other.wy5l())
                {
                    return false;
                }
                if (Text != other.Text)
                {
                    return false;
                }
                return sy5G() == other.sy5G();
            }

            public override int GetHashCode()
            {
                return id.GetHashCode();
            }

            public enum NodeType
            {
                Folder = 0,
                File = 1,
            }
        }
    }
}
