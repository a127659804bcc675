/*
 * Shows the active workspace's pages in an editable tree. The title, subtitle, sub-tag and
 * add-item texts switch between sitemap and pages wording depending on whether the active
 * workspace reports itself as a sitemap. IsSitemap is evaluated again on every read and falls back
 * to the pages wording when there is no client or workspace. The tree is built once in the
 * constructor. ReloadTree and UpdatePreview let callers refresh its contents, or its preview mode
 * from ClientSettings.
 */
using System;
using Quaratia;
using Quaratia.Client;
using Quaratia.Platform;
using RP.App.ToolboxItems;
using RP.App.UI;

namespace PagesToolbox
{
	public class PagesToolboxItem : ToolboxItem
	{
		public PagesToolboxItem()
		{
			this.uniqueId = Guid.NewGuid();
			ResourcesTree resourcesTree = new ResourcesTree();
			resourcesTree.IncludeSampleImages(true);
			resourcesTree.IncludeFormHelpers(false);
			resourcesTree.StoreSelectedAfterOfflining(true);
			resourcesTree.ReadOnly = false;
			resourcesTree.SetShowInTypePreview(ClientSettings.ShowPagesToolboxPreview);
			resourcesTree.EnableColFix = true;
			this.tree = resourcesTree;
		}

		protected override ResourceTreeControl Content
		{
			get
			{
				return this.tree;
			}
		}

		protected override ImageResourceKey IconKey
		{
			get
			{
				return ToolboxIcons.Sitemap;
			}
		}

		public void ReloadTree()
		{
			ResourcesTree resourcesTree = this.tree;
			// When there is no tree, the method returns without reloading.
			if (resourcesTree == null)
			{
				return;
			}
			resourcesTree.Reload();
		}

		public void UpdatePreview()
		{
			// Call this after ShowPagesToolboxPreview changes, because the setting is otherwise
			// read only in the constructor.
			this.tree.SetShowInTypePreview(ClientSettings.ShowPagesToolboxPreview);
		}

		public override int MinimumWidth
		{
			get
			{
				return 800;
			}
		}

		public override string Count
		{
			get
			{
				// Without a client or an active workspace, count stays null and becomes 0, so the
				// label reads "0".
				int? count = null;
				ClientSession client = this.Client;
				if (client != null)
				{
					IWorkspace workspace = client.ActiveWorkspace();
					if (workspace != null)
					{
						count = CollectionUtil.Count<Guid>(workspace.PageIds());
					}
				}
				return count.GetValueOrDefault().ToString();
			}
		}

		public bool IsSitemap
		{
			get
			{
				ClientSession client = this.Client;
				// A missing client or workspace counts as not a sitemap, so the dependent
				// properties use the pages wording.
				if (client == null)
				{
					return false;
				}
				IWorkspace workspace = client.ActiveWorkspace();
				if (workspace == null)
				{
					return false;
				}
				return workspace.IsSitemap();
			}
		}

		public override string Title
		{
			get
			{
				// For example, with a sitemap workspace the panel reports Title "Sitemap",
				// Subtitle "sitemap" and SubTag "Folder". Otherwise it reports "Pages", "pages"
				// and "Page". Tag stays "Page" in both cases.
				if (this.IsSitemap)
				{
					return Translator.Instance.Text("Sitemap");
				}
				return Translator.Instance.Text("Pages");
			}
		}

		public override string Subtitle
		{
			get
			{
				if (this.IsSitemap)
				{
					return Translator.Instance.Text("sitemap");
				}
				return Translator.Instance.Text("pages");
			}
		}

		public override ToolBoxContext Context
		{
			get
			{
				return ToolBoxContext.InterfaceControl;
			}
		}

		public override string Tag
		{
			get
			{
				return "Page";
			}
		}

		public override string SubTag
		{
			get
			{
				if (this.IsSitemap)
				{
					return "Folder";
				}
				return "Page";
			}
		}

		protected override void SetupToolTips()
		{
			// IsSitemap is read when this runs. The hints, item texts and add-button tooltip
			// therefore match the workspace at that moment and do not follow later changes until
			// this is called again.
			if (!this.IsSitemap)
			{
				// In each branch, one string entry supplies the page item's hint and text as well
				// as the add button's tooltip.
				this.AddPageItem.Hint = Translator.Instance.Text(StringTable.Default.Get(36696));
				this.AddFolderItem.Hint = Translator.Instance.Text(StringTable.Default.Get(36670));
				this.AddPageItem.Text = Translator.Instance.Text(StringTable.Default.Get(36696));
				this.AddFolderItem.Text = Translator.Instance.Text(StringTable.Default.Get(36670));
				this.AddButton.ToolTip = Translator.Instance.Text(StringTable.Default.Get(36696));
			}
			else
			{
				this.AddPageItem.Hint = Translator.Instance.Text(StringTable.Default.Get(36904));
				this.AddFolderItem.Hint = Translator.Instance.Text(StringTable.Default.Get(36928));
				this.AddPageItem.Text = Translator.Instance.Text(StringTable.Default.Get(36904));
				this.AddFolderItem.Text = Translator.Instance.Text(StringTable.Default.Get(36928));
				this.AddButton.ToolTip = Translator.Instance.Text(StringTable.Default.Get(36904));
			}
		}

		public override void OnActivated()
		{
			base.OnActivated();
			// The search box tooltip is set on each activation, after the base activation has run.
			this.SearchBox.TextBox.ToolTip = Translator.Instance.Text(StringTable.Default.Get(36958));
		}

		public override Guid UniqueId
		{
			get
			{
				return this.uniqueId;
			}
		}

		private readonly ResourcesTree tree;

		private readonly Guid uniqueId;
	}
}
