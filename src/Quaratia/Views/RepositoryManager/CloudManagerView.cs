/*
 * A drop-down picker for browsing a cloud repository. It posts the user's credentials or cookies
 * to a check endpoint, and a successful reply's "RepoTree" map becomes a tree of folder and file
 * items. The search box filters that tree by text, and in folder-only mode it also hides files.
 * Show and the two login methods set showFolderOnly, reapply the filter and open the floating
 * window under an anchor. Enter or a double-click on an item of the expected kind hides the window
 * and raises SelectedChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Quaratia.CloudShare.Connect;
using Quaratia.Constants;
using Quaratia.Controlls;
using Quaratia.Platform;
using Quaratia.Rp;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Views.RepositoryManager
{
	public class CloudManagerView : ContentView<StackPanel>
	{
		private readonly WinformFloatingWindow floatingWindow;

		private readonly SearchTextBox uiTxtSearch;

		/// <summary>
		/// The tree that shows the account data; its Data setter rebuilds every node.
		/// </summary>
		private readonly CloudManagerView.CloudRepositoryTree service;

		/// <summary>
		/// Set by Show. It decides whether the filter keeps only folders and which node kind Enter
		/// or a double-click may commit.
		/// </summary>
		private bool showFolderOnly;

		private CloudUser currentUser;

		private readonly EventInvoker<TreeControl.ItemEventArgs> onSelectedChangeInvoker;

		private readonly VisualElement bottomPanel;

		private static string GetCheckAccountUrl(object user, bool isUserAuth)
		{
			// The suffix "UserAuth" is added only for the device-bound check, giving Host +
			// "igc/checkRepositoryAccountUserAuth".
			return ((CloudUser)user).Host + "igc/checkRepositoryAccount" + (isUserAuth ? "UserAuth" : "");
		}

		public CloudUser CurrentUser
		{
			get
			{
				return currentUser;
			}
			set
			{
				currentUser = value;
			}
		}

		public event EventHandler<TreeControl.ItemEventArgs> SelectedChanged
		{
			add
			{
				onSelectedChangeInvoker.Add(value, true);
			}
			remove
			{
				onSelectedChangeInvoker.Remove(value);
			}
		}

		public VisualElement BottomContent
		{
			set
			{
				// Each assignment replaces the previous bottom content rather than adding to it.
				bottomPanel.Clear();
				bottomPanel.AddChild(new SpacerElement(), true);
				bottomPanel.AddChild(value, true);
			}
		}

		public void ClearBottomContent()
		{
			bottomPanel.Clear();
		}

		private void SearchValueChanged(object sender, EventArgs e)
		{
			SearchValueChanged();
		}

		/// <summary>
		/// Rebuilds the predicate from the current search text each time, so a change of mode in
		/// Show takes effect on reopen even when the text is unchanged.
		/// </summary>
		private void SearchValueChanged()
		{
			Predicate<TreeItem> filter;
			if (showFolderOnly)
			{
				filter = uiTxtSearch.CreateFilter((TreeItem node) => ((CloudTreeItem)node).Type == CloudTreeItem.NodeType.Folder);
			}
			else
			{
				filter = uiTxtSearch.CreateFilter(null);
			}
			service.Search(filter, "", false);
		}

		public void Show(bool showFolderOnly, VisualElement anchor)
		{
			this.showFolderOnly = showFolderOnly;
			SearchValueChanged();
			// The vertical offset equals the anchor's height, which places the window just below
			// the anchor.
			floatingWindow.SetOffset(new Point2D(0d, anchor.Height));
			floatingWindow.SetAnchor(anchor);
			floatingWindow.Show();
			uiTxtSearch.Focus();
		}

		public bool ShowLogin(bool showFolderOnly, VisualElement anchor, out string errorMessage, bool isFolder = false, params ShortcutFileType[] fileTypes)
		{
			// The wait cursor is restored in finally, so a failed or throwing network call still
			// resets it.
			CursorManager.GetInstance().SetCursor(AppCursor.GetWait());
			try
			{
				// On failure, errorMessage comes from the server's "Error" field or the
				// missing-tree text, and the window stays closed.
				if (!CheckAuthTokenOrPassword(CurrentUser, out var data, out errorMessage, isFolder, false, fileTypes))
				{
					return false;
				}
				service.Data = data;
				Show(showFolderOnly, anchor);
				return true;
			}
			finally
			{
				CursorManager.GetInstance().SetCursor(AppCursor.Default);
			}
		}

		public bool Logged(VisualElement owner, out string errorMessage)
		{
			CursorManager.GetInstance().SetCursor(AppCursor.GetWait());
			try
			{
				// Unlike ShowLogin, this uses the UserAuth endpoint with a device id, asks only
				// for TeamLib and TeamRp files, and never opens in folder-only mode.
				if (CheckAuthTokenOrPassword(CurrentUser, out var data, out errorMessage, false, true, ShortcutFileType.TeamLib, ShortcutFileType.TeamRp))
				{
					service.Data = data;
					Show(false, owner);
					return true;
				}
				return false;
			}
			finally
			{
				CursorManager.GetInstance().SetCursor(AppCursor.Default);
			}
		}

		private void SearchKeyPressed(object sender, KeyboardEventArgs e)
		{
			if (e.Key != AxKeys.Enter)
			{
				return;
			}
			if (service.SelectedItem == null)
			{
				return;
			}
			CloudTreeItem repositoryItem = service.SelectedItem as CloudTreeItem;
			if (repositoryItem == null)
			{
				return;
			}
			// Enter commits only a node of the kind the current mode expects; otherwise the key is
			// left unhandled.
			CloudTreeItem.NodeType type = showFolderOnly ? CloudTreeItem.NodeType.Folder : CloudTreeItem.NodeType.File;
			if (repositoryItem.Type != type)
			{
				return;
			}
			OnSelectedChanged(new TreeControl.ItemEventArgs(service.SelectedItem));
			e.Handled = true;
		}

		protected internal override void OnKeyUp(KeyboardEventArgs e)
		{
			if (e.Key == AxKeys.Escape)
			{
				// Escape closes the picker without raising SelectedChanged.
				floatingWindow.Hide();
				e.Handled = true;
			}
			base.OnKeyUp(e);
		}

		private void TreeItemDoubleClicked(object sender, EventArgs e)
		{
			CloudTreeItem repositoryItem = service.SelectedItem as CloudTreeItem;
			if (repositoryItem == null)
			{
				return;
			}
			CloudTreeItem.NodeType type = showFolderOnly ? CloudTreeItem.NodeType.Folder : CloudTreeItem.NodeType.File;
			if (repositoryItem.Type == type)
			{
				OnSelectedChanged(new TreeControl.ItemEventArgs(service.SelectedItem));
			}
		}

		private void OnSelectedChanged(TreeControl.ItemEventArgs args)
		{
			// The window is hidden before handlers run, so a handler that opens another view does
			// not find the picker still shown.
			floatingWindow.Hide();
			onSelectedChangeInvoker?.Invoke(this, args);
		}

		public static bool CheckAuthTokenOrPassword(object user, out PropertyMap<string, object> data, out string errMsg, bool isFolder = false, bool isUserAuth = false, params ShortcutFileType[] types)
		{
			PropertyMap<string, string> parameters = new PropertyMap<string, string>
			{
				["email"] = ((CloudUser)user).Email,
				["passwordHash"] = PasswordHasher.Hash(((CloudUser)user).Password),
				["repoUrl"] = ((CloudUser)user).GetRepoTree(),
				["isFolder"] = isFolder.ToString(),
				["_allowLocalCall"] = LocalizedResourceManager.Language
			};
			// The stored token is sent as "syncPath" only when the user has one; the email and
			// password hash are always sent.
			if (((CloudUser)user).HasToken())
			{
				parameters["syncPath"] = ((CloudUser)user).Token;
			}
			if (isUserAuth)
			{
				parameters["deviceId"] = MachineInfo.GetMachineId().ToString();
			}
			// Each type is sent under an indexed key with its integer value in invariant culture;
			// for two types this gives "fileTypes[0]" and "fileTypes[1]".
			for (int i = 0; i < types.Length; i++)
			{
				parameters["fileTypes[" + i + "]"] = ((int)types[i]).ToString(CultureInfo.InvariantCulture);
			}
			PropertyMap<string, object> dictionary = HttpConnect.PostForm(GetCheckAccountUrl(user, isUserAuth), parameters, null, null, null);
			return ParseCheckResult(user, out data, out errMsg, dictionary);
		}

		public static bool CheckToken(object user, out PropertyMap<string, object> data, out string errMsg, bool isFolder = false, params ShortcutFileType[] types)
		{
			PropertyMap<string, string> parameters = new PropertyMap<string, string>
			{
				["isFolder"] = isFolder.ToString(),
				["_allowLocalCall"] = LocalizedResourceManager.Language
			};
			for (int i = 0; i < types.Length; i++)
			{
				parameters["fileTypes[" + i + "]"] = ((int)types[i]).ToString(CultureInfo.InvariantCulture);
			}
			// This check sends no password; it relies on the cookies that HttpConnect.AddCookies
			// attaches for the user.
			CookieContainer cookies = new CookieContainer();
			HttpConnect.AddCookies(cookies, user);
			PropertyMap<string, object> dictionary = HttpConnect.PostForm(((CloudUser)user).Host + "igc/checkRepositoryToken", parameters, null, null, cookies);
			return ParseCheckResult(user, out data, out errMsg, dictionary);
		}

		private static bool ParseCheckResult(object user, out PropertyMap<string, object> data, out string errMsg, PropertyMap<string, object> result)
		{
			if (!(bool)result["Ok"])
			{
				errMsg = (string)result["Error"];
				data = null;
				// A failed reply that reports "HasUploading" as true also clears the user's last
				// upload result.
				if (result.ContainsKey("HasUploading") && (bool)result["HasUploading"])
				{
					((CloudUser)user).ClearLastUploadResult();
				}
				return false;
			}
			// An "Ok" reply without "RepoTree" still counts as a failure and gets a localized
			// message.
			if (!result.TryGetValue("RepoTree", out var value))
			{
				errMsg = LocalizedResourceManager.GetString("PlatformConnect.NoTree");
				data = null;
				return false;
			}
			// data is null if "RepoTree" is not a PropertyMap, even though the method returns
			// true.
			data = value as PropertyMap<string, object>;
			errMsg = null;
			return true;
		}

		public class CloudRepositoryTree : TreeControl
		{
			private PropertyMap<string, object> data;

			public PropertyMap<string, object> Data
			{
				set
				{
					data = value;
					RebuildHeaderAndChildren();
				}
			}

			public override void RebuildHeaderAndChildren()
			{
				ClearItems();
				object children;
				// The account map itself becomes the root node at indent 0; its "Children" list is
				// expanded beneath it.
				CloudTreeItem cloudTreeItem = CreateItem(data, null, out children);
				AppendChild(cloudTreeItem);
				CreateDir(children, cloudTreeItem);
				base.RebuildHeaderAndChildren();
			}

			private CloudTreeItem CreateItem(PropertyMap<string, object> folder, TreeItem parent, out object children)
			{
				// A node is a folder only when "Children" exists and is non-null; an empty list
				// still makes a folder.
				bool isFolder = folder.TryGetValue("Children", out children) && children != null;
				string path = folder["Path"] as string;
				string name = folder["Name"] as string;
				CloudTreeItem cloudTreeItem = new CloudTreeItem(path, name, isFolder ? CloudTreeItem.NodeType.Folder : CloudTreeItem.NodeType.File);
				cloudTreeItem.SetTree(this);
				cloudTreeItem.SetParent(parent);
				cloudTreeItem.Indent = ((parent != null) ? (parent.Indent + 1) : 0);
				if (cloudTreeItem.Type == CloudTreeItem.NodeType.File)
				{
					// A missing, empty or unparsable "FileType" leaves the file as
					// ShortcutFileType.Unknown.
					string fileType = folder.TryGetValue("FileType", out var value) ? (value as string) : "";
					if (StringUtility.HasValue(fileType) && Enum.TryParse<ShortcutFileType>(fileType, out var result))
					{
						cloudTreeItem.SubType = result;
					}
					else
					{
						cloudTreeItem.SubType = ShortcutFileType.Unknown;
					}
				}
				return cloudTreeItem;
			}

			private void CreateDir(object children, CloudTreeItem node)
			{
				// Anything other than a List<object> ends the recursion, as do list entries that
				// are not PropertyMaps.
				if (!(children is List<object> list))
				{
					return;
				}
				List<CloudTreeItem> items = new List<CloudTreeItem>();
				// Keeps each item's raw children so they can still be found after the sort
				// reorders the items.
				Dictionary<CloudTreeItem, object> dic = new Dictionary<CloudTreeItem, object>();
				foreach (object child in list)
				{
					if (!(child is PropertyMap<string, object> folder))
					{
						continue;
					}
					object itemChildren;
					CloudTreeItem item = CreateItem(folder, node, out itemChildren);
					dic.Add(item, itemChildren);
					items.Add(item);
				}
				// Sorts with CompareTo: folders first, then names in case-insensitive order.
				items.Sort();
				foreach (CloudTreeItem item in items)
				{
					// Each item is appended before its subtree, so items reach the tree
					// depth-first in sorted order.
					AppendChild(item);
					CreateDir(dic[item], item);
				}
			}
		}

		public class CloudTreeItem : TreeItem, IComparable
		{
			private ShortcutFileType fileType = ShortcutFileType.Unknown;

			private readonly Guid guid;

			private readonly string path;

			private readonly NodeType type;

			public ShortcutFileType SubType
			{
				get
				{
					return fileType;
				}
				set
				{
					fileType = value;
				}
			}

			/// <summary>
			/// A new Guid is made for each construction, so rebuilding the tree gives every node a
			/// new identity.
			/// </summary>
			public override Guid Guid => guid;

			public string Path => path;

			public NodeType Type => type;

			public CloudTreeItem(string path, string name, NodeType nodeType)
			{
				guid = Guid.NewGuid();
				this.path = path;
				type = nodeType;
				ShowIconInTree = true;
				Text = name;
			}

			public string ArtifactId
			{
				get
				{
					if (Type != NodeType.File)
					{
						return null;
					}
					// Removes a trailing rplib or lib extension and trims, so "Core.rplib" becomes
					// "Core"; folders give null.
					return Regex.Replace(Text, ".(rplib|lib)$", "").Trim();
				}
			}

			public override string ImageKey
			{
				// The key depends only on node type and expansion state; a value set through the
				// setter is never returned here.
				get
				{
					if (Type == NodeType.Folder)
					{
						if (!IsExpanded)
						{
							return "folder_closed";
						}
						return "folder_open";
					}
					return "file_rp";
				}
				set
				{
					base.ImageKey = value;
				}
			}

			/// <summary>
			/// Joins the Text of each ancestor with "/", starting at the root; root "Repo", folder
			/// "A" and file "x.rplib" give "Repo/A/x.rplib".
			/// </summary>
			public string GetFullLocation()
			{
				CloudTreeItem parent = Parent as CloudTreeItem;
				if (parent == null)
				{
					return Text;
				}
				return parent.GetFullLocation() + "/" + Text;
			}

			public string GetPath()
			{
				// A leading "/" is removed, then the text is cut at the first backslash past
				// position 0; "Repo/A\b" gives "Repo/A".
				string text = StringUtility.Replace(GetFullLocation(), "^/", "", 0);
				int num = text.IndexOf('\\');
				if (num <= 0)
				{
					return text;
				}
				return text.Remove(num);
			}

			/// <summary>
			/// Toggles a folder between expanded and collapsed; for a file it does nothing.
			/// </summary>
			public override void TryExpand()
			{
				if (Type != NodeType.Folder)
				{
					return;
				}
				if (IsExpanded)
				{
					Tree.Collapse(this, true, true);
				}
				else
				{
					Tree.Expand(this, true, true, true);
				}
			}

			/// <summary>
			/// Two folders compare by name; a folder against a file returns -1, so folders sort
			/// ahead of files.
			/// </summary>
			public int CompareTo(object obj)
			{
				if (obj == null)
				{
					throw new ArgumentNullException();
				}
				CloudTreeItem cloudTreeItem = obj as CloudTreeItem;
				if (cloudTreeItem == null)
				{
					throw new ArgumentException("PlatformConnect.TypeNotExist");
				}
				if (Type == cloudTreeItem.Type)
				{
					return string.Compare(Text, cloudTreeItem.Text, StringComparison.OrdinalIgnoreCase);
				}
				if (Type == NodeType.Folder)
				{
					return -1;
				}
				return 1;
			}

			/// <summary>
			/// Two items are equal when type, Path, Text and SubType all match, whatever their
			/// Guids.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (!(obj is CloudTreeItem cloudTreeItem))
				{
					return false;
				}
				if (Type != cloudTreeItem.Type)
				{
					return false;
				}
				if (Path != cloudTreeItem.Path)
				{
					return false;
				}
				if (Text != cloudTreeItem.Text)
				{
					return false;
				}
				return SubType == cloudTreeItem.SubType;
			}

			public override int GetHashCode()
			{
				return Guid.GetHashCode();
			}

			public enum NodeType
			{
				Folder = 0,
				File = 1
			}
		}
	}
}
