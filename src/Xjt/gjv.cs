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
        /// The file list address: the login's host, the list path and the non-shared query
        /// (readable twin: GetFileListUrl with sharedOnly false).
        /// </summary>
        private static string GetFileListUrl(object login)
        {
            return string.Concat(((Hvl.kvr)login).Host, wxDc.FxDB.bJku(115884), wxDc.FxDB.bJku(115896));
        }

        /// <summary>
        /// Asks the login's host for its file tree (readable twin: LoadFileList). C's callers pass no
        /// shared-only flag, so the readable twin's shared-only branch (client id field, shared query)
        /// is not part of this build. The string ids are the readable (= build B) ids placed into
        /// build C: B + 388 in 68792..74376 (pinned: 68792/69180 and 68856/69244 in Hvl/kvr.cs,
        /// 68828/69216 in Ewx/Rws.cs PostForm, 74088/74476, 74376/74764; 73962/74350 is the email key
        /// of ft5/PingInfo.cs, 74072/74460 the token cookie of Rws.AddTokenCookie), B + 350 in
        /// 114140..116812 (114140/114490, 114622/114972, 116262/116612, 116572/116922 and on),
        /// B + 364 in 45340..56240 (45786/46150 is the indexed-key suffix of AwX/Lwp.4.cs).
        /// </summary>
        public static bool GhCC(object login, out sPO.LPv<string, object> data, out string error, bool showAll = false, params Quaratia.Platform.ShortcutFileType[] types)
        {
            Hvl.kvr account = (Hvl.kvr)login;
            sPO.LPv<string, string> fields = new sPO.LPv<string, string>();
            fields[wxDc.FxDB.bJku(74350)] = account.Email;
            fields[wxDc.FxDB.bJku(74488)] = global::MelsaVan.Crypto.StringEncryption.Decrypt(account.Password);
            fields[wxDc.FxDB.bJku(74398)] = account.AvKz();
            fields[wxDc.FxDB.bJku(116008)] = showAll.ToString();
            fields[wxDc.FxDB.bJku(69328)] = hVv.VV2.iT1E;
            // The token is sent only when the login has one.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(account.Token))
            {
                fields[wxDc.FxDB.bJku(74460)] = account.Token;
            }
            for (int i = 0; i < types.Length; i++)
            {
                // One indexed key per requested type (prefix, index, suffix), numbered from 0; the
                // value is the enum's integer in the invariant culture.
                string key = wxDc.FxDB.bJku(116060) + i.ToString() + wxDc.FxDB.bJku(46150);
                fields[key] = ((int)types[i]).ToString(System.Globalization.CultureInfo.InvariantCulture);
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

            object result;
            // A successful reply without the result key still counts as a failure, with a
            // translated message.
            if (!response.TryGetValue(wxDc.FxDB.bJku(116122), out result))
            {
                error = hVv.VV2.DT1g(wxDc.FxDB.bJku(116146));
                data = null;
                return false;
            }

            data = result as sPO.LPv<string, object>;
            error = null;
            return true;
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
