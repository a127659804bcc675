/*
 * Shows a server's file list in a popup tree so the user can pick a file or a folder. A static
 * loader posts the account's credentials, or auth cookies, plus the requested file types to the
 * server. It then unpacks the response into a nested dictionary. Assigning that dictionary to the
 * embedded tree view rebuilds the nodes recursively, sorted with folders first. The selectFolder
 * flag set by ShowPicker decides both the filter applied and which node type Enter or double-click
 * may choose. A valid choice hides the window and raises FileSelected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Quaratia.Constants;
using Quaratia.Localization;
using StringUtil = global::MelsaVan.StringExtensions;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.Platform
{
    /// <summary>
    /// Popup picker over a server-side file tree; ShowFilePicker or ShowTeamFilePicker must load
    /// data before ShowPicker has anything to display.
    /// </summary>
    public class ServerAPIFileCollectionPicker : FileCollectionPicker<TreeNode>
    {
        private readonly PickerWindow pickerWindow;
        private readonly FilterTextBox filterTextBox;
        private readonly ServerFileTreeView pickerView;
        /// <summary>
        /// Set on every ShowPicker call; read by ApplyFilter and SelectableType, so filter and
        /// selection rules always match the current mode.
        /// </summary>
        private bool selectFolder;
        private AccountInfo accountInfo;
        private readonly DelegateList<RichTreeView.NodeEventArgs> fileSelected;
        private readonly UIControl footerPanel;

        /// <summary>
        /// Builds the list URL as host + fixed path + one of two query strings chosen by
        /// sharedOnly. The account is cast to AccountInfo, so any other object throws
        /// InvalidCastException.
        /// </summary>
        private static string GetFileListUrl(object account, bool sharedOnly)
        {
            string host = ((AccountInfo)account).Host;
            string path = StringTable.Get(115534);
            string query = sharedOnly ? StringTable.Get(115594) : StringTable.Get(115546);
            return string.Concat(host, path, query);
        }

        #region Properties

        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            set { accountInfo = value; }
        }

        public event EventHandler<RichTreeView.NodeEventArgs> FileSelected
        {
            add { fileSelected.Add(value, true); }
            remove { fileSelected.Remove(value); }
        }

        /// <summary>
        /// Each assignment replaces the whole footer: previous children are cleared, then a
        /// separator line and the new control are added in that order.
        /// </summary>
        public UIControl FooterControl
        {
            set
            {
                footerPanel.ClearChildren();
                footerPanel.AddChild(new SeparatorLine(), true);
                footerPanel.AddChild(value, true);
            }
        }

        #endregion

        public void ClearFooterControl()
        {
            footerPanel.ClearChildren();
        }

        private void FilterTextChangedHandler(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// In folder mode the filter box's predicate also requires the node to be a folder;
        /// otherwise only the typed text filters. The cast assumes every node in the view is a
        /// ServerNode.
        /// </summary>
        private void ApplyFilter()
        {
            Predicate<RichTreeNode> filter = selectFolder
                ? filterTextBox.CreateFilter(node => ((ServerNode)node).Type == ServerNode.NodeType.Folder)
                : filterTextBox.CreateFilter(null);
            pickerView.Search(filter, "", false);
        }

        #region Control Methods

        public void ShowPicker(bool selectFolder, UIControl owner)
        {
            // Stored before ApplyFilter so the filter built there reflects the new mode.
            this.selectFolder = selectFolder;
            ApplyFilter();
            // Offsets the window vertically by the owner's height before attaching, so it opens at
            // the owner's lower edge rather than over it.
            pickerWindow.SetLocationOffset(new PointD(0d, owner.Height));
            pickerWindow.AttachTo(owner);
            pickerWindow.Show();
            filterTextBox.Focus();
        }

        /// <summary>
        /// Returns false with errorMessage set when loading fails, leaving the current tree
        /// untouched; the wait cursor is restored in finally even if loading throws.
        /// </summary>
        public bool ShowFilePicker(bool selectFolder, UIControl owner, out string errorMessage, bool showAll = false, params ShortcutFileType[] fileTypes)
        {
            CursorService.Instance.SetCursor(AppCursor.Wait);
            try
            {
                DataDictionary<string, object> data;
                if (!LoadFileList(AccountInfo, out data, out errorMessage, showAll, false, fileTypes))
                {
                    return false;
                }
                // Setting Data rebuilds the whole tree, so the picker never shows stale nodes from
                // an earlier load.
                pickerView.Data = data;
                ShowPicker(selectFolder, owner);
                return true;
            }
            finally
            {
                CursorService.Instance.SetCursor(AppCursor.Default);
            }
        }

        public bool ShowTeamFilePicker(UIControl owner, out string errorMessage)
        {
            CursorService.Instance.SetCursor(AppCursor.Wait);
            try
            {
                DataDictionary<string, object> data;
                // Uses the shared-only list restricted to the two team file types, and always
                // opens in file-selection mode.
                if (!LoadFileList(AccountInfo, out data, out errorMessage, false, true, ShortcutFileType.TeamLib, ShortcutFileType.TeamRp))
                {
                    return false;
                }
                pickerView.Data = data;
                ShowPicker(false, owner);
                return true;
            }
            finally
            {
                CursorService.Instance.SetCursor(AppCursor.Default);
            }
        }

        #endregion

        /// <summary>
        /// The only node type Enter or double-click may accept: folders in folder mode, files
        /// otherwise.
        /// </summary>
        private ServerNode.NodeType SelectableType
        {
            get { return selectFolder ? ServerNode.NodeType.Folder : ServerNode.NodeType.File; }
        }

        private void TreeKeyDownHandler(object sender, PickerKeyEventArgs e)
        {
            // Only Enter with a selected node is handled; other keys fall through unmarked.
            if (e.KeyCode != AxKeys.Enter || pickerView.SelectedNode == null)
            {
                return;
            }
            ServerNode node = pickerView.SelectedNode as ServerNode;
            if (node != null && node.Type == SelectableType)
            {
                OnFileSelected(new RichTreeView.NodeEventArgs(pickerView.SelectedNode));
                // Marked handled only when a selection was actually made, so Enter on a
                // non-selectable node stays available to other handlers.
                e.Handled = true;
            }
        }

        protected internal override void OnPickerKeyDown(PickerKeyEventArgs e)
        {
            if (e.KeyCode == AxKeys.Escape)
            {
                // Escape hides the picker, but the event is still passed to the base class
                // afterwards.
                pickerWindow.Hide();
                e.Handled = true;
            }
            base.OnPickerKeyDown(e);
        }

        private void DoubleClickHandler(object sender, EventArgs e)
        {
            ServerNode node = pickerView.SelectedNode as ServerNode;
            if (node != null && node.Type == SelectableType)
            {
                OnFileSelected(new RichTreeView.NodeEventArgs(pickerView.SelectedNode));
            }
        }

        private void OnFileSelected(RichTreeView.NodeEventArgs e)
        {
            // The window is hidden before handlers run, so a handler that opens another picker or
            // dialog is not covered by this one.
            pickerWindow.Hide();
            DelegateList<RichTreeView.NodeEventArgs> handlers = fileSelected;
            if (handlers != null)
            {
                handlers.Invoke(this, e);
            }
        }

        #region Project Loading Methods

        /// <summary>
        /// Posts a form of email, encoded password, session id, showAll flag and UI language. It
        /// adds the token only when the account has one, and the client id only for sharedOnly.
        /// Each file type adds a key built from a prefix, its index and a suffix. With two types,
        /// keys for index 0 and 1 carry their integer enum values as invariant-culture text.
        /// </summary>
        public static bool LoadFileList(object account, out DataDictionary<string, object> data, out string errorMessage, bool showAll = false, bool sharedOnly = false, params ShortcutFileType[] types)
        {
            AccountInfo accountInfo = (AccountInfo)account;
            DataDictionary<string, string> parameters = new DataDictionary<string, string>();
            parameters[StringTable.Get(73962)] = accountInfo.Email;
            parameters[StringTable.Get(74100)] = PasswordEncoder.Encode(accountInfo.Password);
            parameters[StringTable.Get(74010)] = accountInfo.GetSessionId();
            parameters[StringTable.Get(115658)] = showAll.ToString();
            parameters[StringTable.Get(68940)] = Localization.Language;

            if (accountInfo.HasToken())
            {
                parameters[StringTable.Get(74072)] = accountInfo.Token;
            }
            if (sharedOnly)
            {
                parameters[StringTable.Get(115692)] = ClientInfo.GetCurrentId().ToString();
            }
            for (int i = 0; i < types.Length; i++)
            {
                string key = StringTable.Get(115710) + i.ToString() + StringTable.Get(45786);
                parameters[key] = ((int)types[i]).ToString(CultureInfo.InvariantCulture);
            }

            DataDictionary<string, object> response = WebRequestHelper.Post(GetFileListUrl(account, sharedOnly), parameters, null, null, null);
            return ReadFileListResponse(account, out data, out errorMessage, response);
        }

        /// <summary>
        /// Same listing request, but authentication comes from cookies added to a fresh container
        /// instead of credential fields. It posts to a separate fixed path and has no shared-only
        /// option.
        /// </summary>
        public static bool LoadFileListByCookie(object account, out DataDictionary<string, object> data, out string errorMessage, bool showAll = false, params ShortcutFileType[] types)
        {
            DataDictionary<string, string> parameters = new DataDictionary<string, string>();
            parameters[StringTable.Get(115658)] = showAll.ToString();
            parameters[StringTable.Get(68940)] = Localization.Language;

            for (int i = 0; i < types.Length; i++)
            {
                string key = StringTable.Get(115710) + i.ToString() + StringTable.Get(45786);
                parameters[key] = ((int)types[i]).ToString(CultureInfo.InvariantCulture);
            }

            CookieContainer cookies = new CookieContainer();
            WebRequestHelper.AddAuthCookies(cookies, account);
            DataDictionary<string, object> response = WebRequestHelper.Post(((AccountInfo)account).Host + StringTable.Get(115726), parameters, null, null, cookies);
            return ReadFileListResponse(account, out data, out errorMessage, response);
        }

        private static bool ReadFileListResponse(object account, out DataDictionary<string, object> data, out string errorMessage, DataDictionary<string, object> response)
        {
            // The first response flag decides success; on failure the server's message is returned
            // and data is null.
            if (!(bool)response[StringTable.Get(68792)])
            {
                errorMessage = (string)response[StringTable.Get(68828)];
                data = null;
                // When the response also carries a true value under this second key, the account's
                // stored credentials are reset so the next attempt must re-authenticate.
                if (response.ContainsKey(StringTable.Get(73612)) && (bool)response[StringTable.Get(73612)])
                {
                    ((AccountInfo)account).ResetCredentials();
                }
                return false;
            }

            object result;
            if (!response.TryGetValue(StringTable.Get(115772), out result))
            {
                // A successful response without the result entry still fails, with a localized
                // message instead of a server one.
                errorMessage = Localizer.GetString(StringTable.Get(115796));
                data = null;
                return false;
            }

            // If the result is present but not a DataDictionary, data becomes null while the
            // method still returns true.
            data = result as DataDictionary<string, object>;
            errorMessage = null;
            return true;
        }

        #endregion

        public class ServerFileTreeView : RichTreeView
        {
            private DataDictionary<string, object> data;

            /// <summary>
            /// Write-only; every assignment triggers a full Reload.
            /// </summary>
            public DataDictionary<string, object> Data
            {
                set
                {
                    data = value;
                    Reload();
                }
            }

            /// <summary>
            /// Clears all nodes, builds the root from the stored dictionary, then adds descendants
            /// recursively before the base reload runs.
            /// </summary>
            public override void Reload()
            {
                ClearNodes();
                object children;
                ServerNode root = CreateNode(data, null, out children);
                AddNode(root);
                AddChildren(children, root);
                base.Reload();
            }

            private ServerNode CreateNode(DataDictionary<string, object> item, RichTreeNode parent, out object children)
            {
                // A node is a folder exactly when its dictionary has the children key, even if
                // that value is empty or not a list.
                bool hasChildren = item.TryGetValue(StringTable.Get(53278), out children);
                string serverId = item[StringTable.Get(53298)] as string;
                string name = item[StringTable.Get(53306)] as string;

                ServerNode node = new ServerNode(serverId, name, hasChildren ? ServerNode.NodeType.Folder : ServerNode.NodeType.File);
                node.SetTreeView(this);
                node.Parent = parent;
                // Root has indent 0; each level adds 1, so a grandchild of the root gets 2.
                node.Indent = parent == null ? 0 : parent.Indent + 1;

                if (node.Type == ServerNode.NodeType.File)
                {
                    object value;
                    // Files read an optional type name. A missing, empty or non-matching name
                    // (Enum.TryParse is case-sensitive here) leaves ShortcutFileType.Unknown.
                    // Folders keep Unknown from the constructor.
                    string typeName = item.TryGetValue(StringTable.Get(53318), out value) ? value as string : "";
                    ShortcutFileType fileType;
                    if (StringUtil.HasText(typeName) && Enum.TryParse<ShortcutFileType>(typeName, out fileType))
                    {
                        node.FileType = fileType;
                    }
                    else
                    {
                        node.FileType = ShortcutFileType.Unknown;
                    }
                }
                return node;
            }

            private void AddChildren(object children, ServerNode parent)
            {
                // File nodes have no children entry, so the recursion stops here for them.
                List<object> items = children as List<object>;
                if (items == null)
                {
                    return;
                }

                List<ServerNode> nodes = new List<ServerNode>();
                // Keeps each node's raw child list across the sort, since sorting reorders nodes
                // but not their pending children.
                Dictionary<ServerNode, object> childrenByNode = new Dictionary<ServerNode, object>();
                foreach (object item in items)
                {
                    DataDictionary<string, object> itemData = item as DataDictionary<string, object>;
                    if (itemData == null)
                    {
                        continue;
                    }
                    object grandChildren;
                    ServerNode node = CreateNode(itemData, parent, out grandChildren);
                    childrenByNode.Add(node, grandChildren);
                    nodes.Add(node);
                }

                // Sorted via ServerNode.CompareTo: folders first, then case-insensitive by name.
                nodes.Sort();

                // Each node is added immediately followed by its whole subtree, giving a
                // depth-first order that matches the displayed hierarchy.
                foreach (ServerNode node in nodes)
                {
                    AddNode(node);
                    AddChildren(childrenByNode[node], node);
                }
            }
        }

        public class ServerNode : RichTreeNode, IComparable
        {
            private ShortcutFileType fileType;
            /// <summary>
            /// A new Guid per instance, so two nodes built from the same server item still have
            /// different Ids.
            /// </summary>
            private readonly Guid id;
            private readonly string serverId;
            private readonly NodeType type;

            public ShortcutFileType FileType
            {
                get { return fileType; }
                set { fileType = value; }
            }

            public override Guid Id
            {
                get { return id; }
            }

            public string ServerId
            {
                get { return serverId; }
            }

            public NodeType Type
            {
                get { return type; }
            }

            public ServerNode(string serverId, string text, NodeType type)
            {
                fileType = ShortcutFileType.Unknown;
                id = Guid.NewGuid();
                this.serverId = serverId;
                this.type = type;
                SetSelectable(true);
                Text = text;
            }

            /// <summary>
            /// Null for folders; for files, removes every match of a table pattern from Text and
            /// trims the result.
            /// </summary>
            public string FileName
            {
                get
                {
                    if (Type != NodeType.File)
                    {
                        return null;
                    }
                    return Regex.Replace(Text, StringTable.Get(207118), "").Trim();
                }
            }

            public override string IconKey
            {
                get
                {
                    // All non-folders share one icon; folders switch icon with their expanded
                    // state.
                    if (Type != NodeType.Folder)
                    {
                        return StringTable.Get(207158);
                    }
                    return IsExpanded() ? StringTable.Get(64114) : StringTable.Get(64086);
                }
                set
                {
                    base.IconKey = value;
                }
            }

            /// <summary>
            /// Joins ancestor texts with a separator, root first: root "A", child "B", node "C"
            /// gives "A", separator, "B", separator, "C".
            /// </summary>
            public string GetPath()
            {
                ServerNode parent = Parent as ServerNode;
                if (parent != null)
                {
                    return parent.GetPath() + StringTable.Get(29814) + Text;
                }
                return Text;
            }

            /// <summary>
            /// Removes the first occurrence of a table string from the path. It then cuts at the
            /// first backslash; a backslash at position 0 or none at all returns the whole string.
            /// For example, "X\\Y" gives "X".
            /// </summary>
            public string GetRootName()
            {
                string path = StringUtil.ReplaceFirst(GetPath(), StringTable.Get(150498), "", 0);
                int index = path.IndexOf('\\');
                if (index > 0)
                {
                    return path.Remove(index);
                }
                return path;
            }

            public override void ToggleExpanded()
            {
                // Files ignore expand and collapse requests.
                if (Type != NodeType.Folder)
                {
                    return;
                }
                if (!IsExpanded())
                {
                    GetTreeView().Expand(this, true, true, true);
                }
                else
                {
                    GetTreeView().Collapse((RichTreeNode)this, true, true);
                }
            }

            /// <summary>
            /// Folders sort before files: a folder against a file returns -1, the reverse returns
            /// 1. Same-type nodes compare Text ordinally, ignoring case.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null)
                {
                    throw new ArgumentNullException();
                }
                ServerNode other = obj as ServerNode;
                if (other == null)
                {
                    throw new ArgumentException(StringTable.Get(207180));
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

            /// <summary>
            /// Equality uses Type, ServerId, Text and FileType, not the per-instance Id.
            /// </summary>
            public override bool Equals(object obj)
            {
                ServerNode other = obj as ServerNode;
                if (other == null)
                {
                    return false;
                }
                if (Type != other.Type || ServerId != other.ServerId)
                {
                    return false;
                }
                if (Text != other.Text)
                {
                    return false;
                }
                return FileType == other.FileType;
            }

            /// <summary>
            /// Hashes the per-instance Guid Id.
            /// </summary>
            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }

            public enum NodeType
            {
                Folder = 0,
                File = 1,
            }
        }
    }
}
