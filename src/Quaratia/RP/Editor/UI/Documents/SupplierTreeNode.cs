namespace Quaratia.Rp.Editor.UI.Documents
{
	using Quaratia.DocumentModel;
	using Quaratia.Rp.Editor.UI;
	using Quaratia.Rp;

	/// <typeparam name="TParent"/>
	public abstract class SupplierTreeNode<TParent> : DocumentTreeNode<TParent>
		where TParent : IDocumentTreeViewNode
	{
		private QueryState<TParent> queryState;

		/// <summary>Gets the supplier.</summary>
		/// <value>The supplier.</value>
		public abstract IEntrySupplier ISupplier { get; }

		/// <summary>Gets a value indicating whether this instance has properties.</summary>
		/// <value>true if this instance has properties; otherwise, false.</value>
		public abstract bool HasProperties { get; }

		/// <summary>Reloads this instance.</summary>
		/// <param name="refreshProperty"/>
		/// <param name="isSilent"/>
		public abstract void Reload(bool refreshProperty, bool isSilent = false);

		/// <summary>Fetches this instance.</summary>
		public abstract void Fetch();

		/// <summary>Determines whether the item is of the supplier.</summary>
		/// <value><c>true</c> if the item is of the supplier; otherwise, <c>false</c>.</value>
		public bool InSupplierType
		{
			// Requires ISupplier to be non-null.
			get { return this.ISupplier.IsRelatedEntry(this.Item); }
		}

		public QueryState<TParent> State
		{
			get { return this.queryState; }
			set { this.queryState = value; }
		}

		public bool HasProperty
		{
			get { return this.Current && this.HasProperties; }
		}

		public override bool IsBusy
		{
			get
			{
				// A current node with properties never reports busy, even while its parent is
				// busy.
				if (this.HasProperty)
				{
					return false;
				}
				// Busy state is inherited from the parent node, so loading a parent marks its
				// children busy too.
				return base.IsBusy || this.ParentNode.IsBusy;
			}
		}

		public override bool CanReset
		{
			get
			{
				// The same current-with-properties condition also blocks reset.
				if (this.HasProperty)
				{
					return false;
				}
				return base.CanReset;
			}
		}

		public void Refresh()
		{
			// Refresh reloads without refreshing properties and with the default non-silent mode.
			this.Reload(false);
		}

		/// <summary>Initializes a new instance of the <see cref="SupplierTreeNode{TParent}"/> class.</summary>
		protected SupplierTreeNode()
		{
		}
	}
}
