namespace Quaratia.Rp.Editor.UI.Interactions
{
	using Quaratia.DocumentModel;
	using Quaratia.DocumentModel.Interaction;
	using Quaratia.Rp.Editor.UI;
	using System.Collections.Generic;
	using System.Linq;

	public class QueryActionTreeItem : Quaratia.Rp.Editor.UI.QueryTreeItem
	{
		private IxAction action;

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryActionTreeItem"/> class.
		/// </summary>
		public QueryActionTreeItem()
		{
			this.InitializeNode(true);
		}

		/// <summary>
		/// Gets or sets the action.
		/// </summary>
		/// <value>The action.</value>
		public IxAction Action
		{
			get { return this.action; }
			set
			{
				// Text is refreshed only when a different action is assigned, so setting the same
				// action twice does not rebuild it.
				if (this.action != value)
				{
					this.action = value;
					this.UpdateInternal();
					return;
				}
			}
		}

		public override RenderText RenderString
		{
			get
			{
				var b = base.RenderString;
				if (this.IsStateShown())
				{
					// Highlight needs both an active node and an action covering its path;
					// otherwise the normal node color is set, but only when state is shown.
					b.Color = ((!this.IsInactive() && this.ContainsPath()) ? EditorTheme.Current.HighlightTextColor : EditorTheme.Current.NodeTextColor);
				}
				return b;
			}
		}

		public bool ContainsPath()
		{
			// Actions that cannot hold multiple infos never count as covering the path, and a null
			// action yields false.
			return (this.Action != null)
				&& ((this.Action.CanHaveMultipleInfos) ? this.Action.ContainsPath(this.Path) : false);
		}

		public IDataSet DataSet
		{
			// Throws when no action is set.
			get { return this.Action.DataSet; }
		}

		public override void Dispose()
		{
			// Clearing the action goes through the setter before base disposal; UpdateInternal
			// then returns early on null.
			this.Action = null;
			base.Dispose();
		}

		/// <summary>
		/// Updates the internal.
		/// </summary>
		protected virtual void UpdateInternal()
		{
			if (this.Action == null)
			{
				return;
			}
			this.SetText();
		}

		/// <summary>
		/// Updates this instance.
		/// </summary>
		public void Update()
		{
			if (this.Action == null)
			{
				return;
			}
			this.SetText();
		}

		/// <summary>
		/// Sets the text.
		/// </summary>
		protected virtual void SetText()
		{
		}

		/// <summary>
		/// Gets all action info.
		/// </summary>
		/// <typeparam name="Info">The type of the info.</typeparam>
		/// <returns>The infos of the actions for the path of this item.</returns>
		internal IEnumerable<Info> GetAllActionInfos<Info>()
			where Info : ActionInfo
		{
			// Repeaters come from every top-level opened item that is active, plus the editor's
			// current repeater, so actions outside the open repeaters are never searched.
			var repeaters = this.App.Client.Editor.GetProject().GetTopLevelOpenedContainingItems<RepeaterWidget>(true, true, true)
				.Where(item => item.IsActive())
				.Select(item => (IxRepeater)item)
				.Concat(new IxRepeater[] { this.App.Client.Editor.CurrentRepeater });
			// Each action is asked only for the info at this node's path, and OfType then drops
			// nulls and infos of other types.
			return EnumerableHelper.SelectMany(
				repeaters,
				repeater => repeater.GetInteractions().GetAllActions()
					.OfType<IxPathInfoMapAction<Info>>()
					.Select(item => (ActionInfo)item.GetInfoByPath(this.Path)),
				true).OfType<Info>();
		}
	}
}
