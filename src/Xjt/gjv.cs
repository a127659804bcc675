using System;

namespace Xjt
{
    /// <summary>
    /// The server file picker of build C (readable twin: Quaratia.Platform.ServerAPIFileCollectionPicker).
    /// This half holds its tree node and the file list request (GhCC); the picker window itself is
    /// not written yet.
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

        /// <summary>
        /// The file list address: the login's host (readable twin: GetFileListUrl with sharedOnly
        /// false). The list path and the non-shared query are hidden strings whose build C ids are
        /// not known, so they are left out.
        /// </summary>
        private static string GetFileListUrl(object login)
        {
            return ((Hvl.kvr)login).Host;
        }

        /// <summary>
        /// Asks the login's host for its file tree (readable twin: LoadFileList). C's callers pass no
        /// shared-only flag, so the readable twin's shared-only branch (client id field, shared query)
        /// is not part of this build. The string ids are build C's for the readable (= build B) ids,
        /// each pinned by a first-commit build C site of the same role: the login fields and the
        /// session-expired flag by the readable Quaratia/PublishDialog.cs (C's ids), the reply's
        /// success and message keys by Ewx.Rws.PostForm. The show-all and file-type fields, the
        /// result key and its missing-result message (B's 115658, 115710, 115772, 115796) are
        /// hidden strings whose build C ids are not known, so they are left out, and a reply's
        /// result cannot be read.
        /// </summary>
        public static bool GhCC(object login, out sPO.LPv<string, object> data, out string error, bool showAll = false, params Quaratia.Platform.ShortcutFileType[] types)
        {
            Hvl.kvr account = (Hvl.kvr)login;
            sPO.LPv<string, string> fields = new sPO.LPv<string, string>();
            fields[wxDc.FxDB.bJku(74350)] = account.Email;
            fields[wxDc.FxDB.bJku(74488)] = global::MelsaVan.Crypto.StringEncryption.Decrypt(account.Password);
            fields[wxDc.FxDB.bJku(74398)] = account.AvKz();
            fields[wxDc.FxDB.bJku(69328)] = hVv.VV2.iT1E;
            // The token is sent only when the login has one.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(account.Token))
            {
                fields[wxDc.FxDB.bJku(74460)] = account.Token;
            }

            sPO.LPv<string, object> response = Ewx.Rws.PostForm(GetFileListUrl(login), fields, null, null, null);
            return ReadFileListResponse(login, out data, out error, response);
        }

        private static bool ReadFileListResponse(object login, out sPO.LPv<string, object> data, out string error, sPO.LPv<string, object> response)
        {
            // On failure the server's message is passed back and data is null.
            if (!(bool)response[wxDc.FxDB.bJku(69180)])
            {
                error = (string)response[wxDc.FxDB.bJku(69216)];
                data = null;
                // When the server sets this flag, the stored credentials are cleared so they aren't
                // reused.
                if (response.ContainsKey(wxDc.FxDB.bJku(74000)) && (bool)response[wxDc.FxDB.bJku(74000)])
                {
                    ((Hvl.kvr)login).HvKK();
                }
                return false;
            }

            // The result key is not known (see GhCC), so a successful reply counts as a failure,
            // as one without the result key does, without its message.
            error = string.Empty;
            data = null;
            return false;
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
                SetClickable(true);
                Text = text;
            }

            /// <summary>
            /// The file name without its library extension, trimmed; folders give null. The
            /// pattern is the one the second readable copy (CloudManagerView.ArtifactId) spells out.
            /// </summary>
            public string Ty5Q()
            {
                if (Type != NodeType.File)
                {
                    return null;
                }
                return System.Text.RegularExpressions.Regex.Replace(Text, ".(rplib|lib)$", "").Trim();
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
