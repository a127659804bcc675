/*
 * Shows the active workspace's masters in an editable tree and gives the toolbox host this panel's
 * title, width, icon, master count and add and edit actions. The constructor builds and configures
 * the tree once and subscribes to its content changes, so any later change in the tree calls
 * DeSelectMasters on the client for this panel. Whether the tree shows type previews follows
 * ClientSettings when the panel is built and again each time UpdatePreview is called.
 */
using System;
using Quaratia;
using Quaratia.Client;
using Quaratia.Platform;
using RP.App.ToolboxItems;
using RP.App.UI;

namespace MastersToolbox
{
	public class MastersToolboxItem : ToolboxItem
	{
		public override int MinimumWidth
		{
			get
			{
				return 200;
			}
		}

		public override string Title
		{
			get
			{
				return Translator.Instance.Text("Masters");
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
				return "Master";
			}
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
				return ToolboxIcons.Masters();
			}
		}

		public MastersToolboxItem()
		{
			// A new id is generated for every instance, so each panel reports its own UniqueId.
			this.uniqueId = Guid.NewGuid();
			MastersTree mastersTree = new MastersTree();
			mastersTree.IncludeSampleImages(true);
			mastersTree.IncludeFormHelpers(false);
			mastersTree.StoreSelectedAfterOfflining(true);
			mastersTree.ReadOnly = false;
			mastersTree.SetShowInTypePreview(ClientSettings.ShowMastersToolboxPreview);
			mastersTree.EnableColFix = true;
			this.tree = mastersTree;
			// From here on, every content change in the tree runs OnTreeContentChanged.
			this.tree.AddContentChangedHandler(this.OnTreeContentChanged);
		}

		public override string Count
		{
			get
			{
				// Without a client or an active workspace, count stays null and GetValueOrDefault
				// turns it into 0, so the label reads "0".
				int? count = null;
				ClientSession client = this.Client;
				if (client != null)
				{
					IWorkspace workspace = client.ActiveWorkspace();
					if (workspace != null)
					{
						count = CollectionUtil.Count<Guid>(workspace.MasterIds());
					}
				}
				return count.GetValueOrDefault().ToString();
			}
		}

		protected override void SetupToolTips()
		{
			this.AddButton.ToolTip = Translator.Instance.Text(StringTable.Default.Get(36434));
		}

		public void UpdatePreview()
		{
			// The preview setting is read only here and in the constructor, so call this after
			// ShowMastersToolboxPreview changes.
			this.tree.SetShowInTypePreview(ClientSettings.ShowMastersToolboxPreview);
		}

		public override ToolboxAction EditAction()
		{
			// Whether the action is enabled is read from the permissions each time this is called.
			return new ToolboxAction(this.Permissions().CanEditMasters(), Translator.Instance.Text(StringTable.Default.Get(36464)), ToolbarImages.edit_dynamic_panel_state);
		}

		public override ToolboxAction AddAction()
		{
			// The label uses the same string entry as the add button's tooltip in SetupToolTips.
			return new ToolboxAction(this.Permissions().CanAddMaster(), Translator.Instance.Text(StringTable.Default.Get(36434)), ToolbarImages.add_page);
		}

		private void OnTreeContentChanged(object sender, EventArgs e)
		{
			this.Client.DeSelectMasters(this);
		}

		public override Guid UniqueId
		{
			get
			{
				return this.uniqueId;
			}
		}

		public override void OnActivated()
		{
			base.OnActivated();
			this.SearchBox.TextBox.ToolTip = Translator.Instance.Text(StringTable.Default.Get(36500));
		}

		private readonly MastersTree tree;

		private readonly Guid uniqueId;
	}
}
