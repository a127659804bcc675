using System;
using System.Collections.Generic;
using Quaratia.Platform;
using VQp = tQX.ElementBase;

namespace fQd
{
public partial class wQx : Gnl.Unr
{
	public readonly cxCd.qxCx Context;

	private int updateVersion = 0;

	private int suspendCount = 0;

	private int pendingUpdateCount = 0;

	private bool updateStarted = false;

	public bool TracksChanges = false;

	private bool isDirty = false;

	private global::Geometry.Vector2D layoutState;

	public readonly List<nQS.jQM> Models;

	protected V0H.TextLabel renderState;

	protected readonly SeK children;

	private double scale;

	private bool isCollapsed;

	private bool isPinned;

	private bool isVisible = true;

	private bool isEnabled = true;

	private bool isLocked = false;

	private TLr.jLI alignment;

	private TreeNodeFit treeNodeFit;

	private bool isDetached = false;

	private readonly List<Guid> selectedIds = new List<Guid>();

	private readonly rVz.qVm selectedHandlers = new rVz.qVm();

	private readonly rVz.qVm selectionChangedHandlers = new rVz.qVm();

	private readonly global::Events.WeakEvent<Pee> itemEventHandlers = new global::Events.WeakEvent<Pee>();

	private readonly global::Events.WeakEvent<tvx.evs> modelEventHandlers = new global::Events.WeakEvent<tvx.evs>();

	private readonly global::Events.WeakEvent<VTQ.WTA> changeHandlers = new global::Events.WeakEvent<VTQ.WTA>();

	private readonly global::Events.WeakEvent<tvx.evs> childModelEventHandlers = new global::Events.WeakEvent<tvx.evs>();

	private readonly rVz.qVm updatedHandlers = new rVz.qVm();

	private int pendingVersion;

	private bool isInitialized = false;

	public bool AllowsSelection = true;

	private bool isClosing;

	private static readonly LO1.jO5 DefaultStyle;

	private static bool staticInitialized;

	private Guid ownerId;

	private Guid parentId;

	private static readonly LO1.jO5 EmptyStyle;

	private Guid linkedId;

	private static wQx lastInstance;

	private string title;

	private string label;

	private hdw.Xdn metadata = null;

	protected bool isReadOnly;

	protected bool isTemplate;

	private global::Geometry.Vector2D savedLayoutState = null;

	private Guid sourceId;

	private readonly Jr9.brh<VQp> childChanges;

	internal readonly Jr9.brh<VQp> pendingChildren;

	private readonly rVz.qVm refreshHandlers = new rVz.qVm();

	protected System.Predicate<VQp> itemFilter;

	protected string sortToken;

	protected Jr9.brh<VQp> subItems;

	protected readonly Jr9.brh<Guid> references;

	private VQp hoverItem = null;

	private GOm.vOw dragState;

	private tOu.ICachedVectorSource constraintChange = tOu.ICachedVectorSource.None;

	private bool hasPendingLayout = false;

	private bool isMeasured = false;

	private nfA.afH treeSelectionTarget;

	private bool isRestoring;

	private static wQx clipboardParent = null;

		public nQS.jQM FindModel(VQp item)
		{
			ea closure = new ea();
			closure.tn = item;
			return Wgh.zgc.dTqq<nQS.jQM>(Models, new HgT.ag8<nQS.jQM>(closure.cus));
		}

		public IEnumerable<VQp> GetChildren()
		{
			return children;
		}

		public IEnumerable<VQp> GetChildrenSnapshot()
		{
			return children.QyDo();
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		public VQp GetFirstChild()
		{
			return GetChildAt(0);
		}

		public VQp GetChild(Guid id)
		{
			return children.hyDE(id);
		}

		protected internal int AddChild(VQp item)
		{
			return children.qyDP(item);
		}

		public int IndexOfChild(Guid id)
		{
			return children.tyDk(id);
		}

		protected bool ContainsChild(VQp item)
		{
			return Wgh.zgc.zT4Q<VQp>(children, item);
		}

		public VQp GetChildAt(int index)
		{
			return children[index];
		}

		protected nQS.jQM GetModelAt(int index)
		{
			return FindModel(GetChildAt(index));
		}

		public virtual bool CanApplyPresets()
		{
			return true;
		}

		public virtual bool CanHaveChildren()
		{
			return true;
		}

		public virtual bool CanHaveFlows()
		{
			return true;
		}

		public double GetScale()
		{
			return scale;
		}

		public void SetScale(double value)
		{
			scale = value;
		}

		public bool IsCollapsed()
		{
			return isCollapsed;
		}

		public void SetCollapsed(bool value)
		{
			isCollapsed = value;
		}

		public virtual bool IsPinned()
		{
			return isPinned;
		}

		public virtual void SetPinned(bool value)
		{
			isPinned = value;
		}

		public virtual bool IsExternal()
		{
			return false;
		}

		public bool IsVisible()
		{
			return isVisible;
		}

		public void SetVisible(bool value)
		{
			isVisible = value;
		}

		public bool IsEnabled()
		{
			return isEnabled;
		}

		public void SetEnabled(bool value)
		{
			isEnabled = value;
		}

		public bool IsLocked()
		{
			return isLocked;
		}

		public void SetLocked(bool value)
		{
			isLocked = value;
		}

		public TLr.jLI GetAlignment()
		{
			return alignment;
		}

		public void SetAlignment(TLr.jLI value)
		{
			alignment = value;
		}

		public TreeNodeFit GetTreeNodeFit()
		{
			return treeNodeFit;
		}

		public void SetTreeNodeFit(TreeNodeFit value)
		{
			treeNodeFit = value;
		}

		public virtual bool IsSelectable()
		{
			return true;
		}

		protected virtual int GetSortIndex()
		{
			return nFF();
		}

		protected virtual void SetSortIndex(int value)
		{
			oFV(value);
		}

		private bool IsDetached()
		{
			return isDetached;
		}

		public void SetDetached(bool value)
		{
			isDetached = value;
		}

		protected virtual bool IsSelectionLocked()
		{
			return false;
		}

		public void SelectFirstChild()
		{
			// On an empty collection nothing happens; GetFirstChild would otherwise call the
			// indexer with 0 on an empty collection.
			if (GetChildCount() > 0)
			{
				Select(GetFirstChild());
				zHT();
			}
		}

		public void SelectFirstEligibleChild()
		{
			// Children are visited in order and the first one for which Ncp returns true is
			// selected; when none qualifies, the selection stays as it was.
			foreach (VQp item in GetChildren())
			{
				if (item.Ncp())
				{
					Select(item);
					return;
				}
			}
		}

		public bool IsFirstChildSelected()
		{
			if (GetChildCount() <= 0)
			{
				return false;
			}
			// Reference equality is used, so this is true only when the first selected id resolves
			// to the very same object as child 0.
			return ReferenceEquals(GetSelectedItem(), GetFirstChild());
		}

		public VQp GetSelectedItem()
		{
			if (GetSelectedIds().Count <= 0)
			{
				return null;
			}
			// Only the first id counts as "the" selected item; GetChild may still return null when
			// that id no longer names a child.
			return GetChild(GetSelectedIds()[0]);
		}

		/// <summary>
		/// Selects the item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Select(VQp item)
		{
			// A null item maps to Guid.Empty, which SelectOnly treats as clearing the selection.
			Guid id;
			if (item == null)
			{
				id = Guid.Empty;
			}
			else
			{
				id = item.GetId();
			}
			SelectOnly(id);
		}

		public IEnumerable<VQp> GetSelectedItems()
		{
			// Ids are mapped through GetChild, so an id whose child is gone passes whatever
			// GetChild returns into the sequence.
			return Wgh.zgc.ATuf<VQp>(Wgh.zgc.Select<Guid, VQp>(GetSelectedIds(), new YgM.igb<Guid, VQp>(GetChild)));
		}

		/// <summary>
		/// Gets the selected designIds.
		/// </summary>
		/// <returns>A <see cref="T:System.Collections.Generic.List`1" /> of GUIDs containing the designIds of this collection's members that are selected.</returns>
		public List<Guid> GetSelectedIds()
		{
			// The live backing list is returned, not a copy, so callers that edit it bypass the
			// lock check, the refresh and the change notification.
			return selectedIds;
		}

		/// <summary>
		/// This method replaces the selection with the passed-in items.
		/// </summary>
		/// <param name="ids">The list.</param>
		protected virtual void SetSelection(IReadOnlyCollection<Guid> ids)
		{
			// A locked selection ignores every replacement; SelectOnly still goes on to raise
			// Selected afterwards.
			if (IsSelectionLocked())
			{
				return;
			}
			// When the new ids match the current ones, nothing is cleared, refreshed or announced.
			if (Wgh.zgc.LTqb<Guid>(GetSelectedIds(), ids, false))
			{
				return;
			}
			// The old ids are copied before Clear, because GetSelectedIds returns the live list
			// and clearing it would also empty the comparison source.
			List<Guid> previous = Wgh.zgc.ITqD<Guid>(GetSelectedIds());
			GetSelectedIds().Clear();
			GetSelectedIds().AddRange(ids);
			// Only ids present before and absent now are refreshed here; newly selected items are
			// left for the caller to refresh.
			foreach (Guid id in Wgh.zgc.vTqG<Guid>(previous, ids))
			{
				EHm(GetChild(id), -1);
			}
			OnSelectionChanged(SelectionType.Set);
		}

		/// <summary>
		/// Selects the design ID specified.
		/// </summary>
		/// <param name="designId">The designid.</param>
		protected virtual void AddToSelection(Guid designId)
		{
			if (IsSelectionLocked())
			{
				return;
			}
			// Add does not check for duplicates, so adding an id that is already selected leaves
			// it in the list twice, and RemoveFromSelection takes out only one copy per call.
			GetSelectedIds().Add(designId);
			EHm(GetChild(designId), -1);
			OnSelectionChanged(SelectionType.Add);
		}

		/// <summary>
		/// Unselects the specified design of this collection.
		/// </summary>
		/// <param name="designId">The designid.</param>
		protected virtual void RemoveFromSelection(Guid designId)
		{
			// Removing an id that is not selected does nothing and raises no event; unlike adding,
			// removal ignores the selection lock.
			if (!GetSelectedIds().Contains(designId))
			{
				return;
			}
			GetSelectedIds().Remove(designId);
			EHm(GetChild(designId), -1);
			OnSelectionChanged(SelectionType.Remove);
		}

		/// <summary>
		/// Selects the design id specified.
		/// </summary>
		/// <param name="designId">The designid.</param>
		public void SelectOnly(Guid designId)
		{
			// An empty selection asked to select Guid.Empty is already in the requested state, so
			// this returns before opening a batch or raising any event.
			if (Wgh.zgc.prs(GetSelectedIds()) && designId == Guid.Empty)
			{
				return;
			}
			// Reselecting the sole selected id is a no-op; without this check every click on the
			// current item would refresh it and raise Selected again.
			if (GetSelectedIds().Count == 1 && GetSelectedIds()[0] == designId)
			{
				return;
			}
			// The refresh, selection change and Selected notification all run inside one batch
			// from Host, which is disposed even if a handler throws.
			using (IDisposable batch = Host.rCEY())
			{
				// Refreshing before the change redraws the items that are about to lose their
				// selection, since SetSelection only refreshes ids that drop out of the old list.
				RefreshSelectedItems();
				// Guid.Empty stands for "select nothing" and becomes an empty list rather than a
				// one-element list holding Guid.Empty.
				Guid[] ids = designId == Guid.Empty ? new Guid[0] : new Guid[] { designId };
				SetSelection(ids);
				// The second refresh runs only when the new selection is not empty, and it draws
				// the newly selected item.
				if (Wgh.zgc.PTqx<Guid>(GetSelectedIds()))
				{
					RefreshSelectedItems();
				}
				// Selected is raised even when SetSelection returned early because the selection
				// is locked, so listeners may see it without any change.
				OnSelected(EventArgs.Empty);
			}
		}

		internal bool IsSelected(Guid designId)
		{
			return GetSelectedIds().Contains(designId);
		}

		protected virtual void RefreshSelectedItems()
		{
			IEnumerator<VQp> enumerator = GetSelectedItems().GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					VQp current = enumerator.Current;
					EHm(current, -1);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		public void RefreshItem(VQp item, bool recursive = false)
		{
			EHm(item, -1);
			if (recursive)
			{
				// The recursion has no cycle guard and relies on DNJ describing a tree.
				foreach (VQp child in item.GetChildren())
				{
					RefreshItem(child, true);
				}
			}
		}

		/// <summary>
		/// Determines whether any item in this collection is selected.
		/// </summary>
		/// <returns><c>true</c> if an item is selected, <c>false</c> otherwise.</returns>
		public bool HasSelection()
		{
			// This counts resolved items, not ids, so its answer can differ from checking whether
			// GetSelectedIds is empty.
			return Wgh.zgc.PTqx<VQp>(GetSelectedItems());
		}

		public VQp GetFirstSelectedItem()
		{
			return Wgh.zgc.First<VQp>(GetSelectedItems());
		}

		public void AddSelectedHandler(EventHandler handler)
		{
			selectedHandlers.Add(handler, true);
		}

		public void RemoveSelectedHandler(EventHandler handler)
		{
			selectedHandlers.Remove(handler);
		}

		protected void OnSelected(EventArgs args)
		{
			selectedHandlers.Raise(this, args);
		}

		public void AddSelectionChangedHandler(EventHandler handler)
		{
			selectionChangedHandlers.Add(handler, true);
		}

		public void RemoveSelectionChangedHandler(EventHandler handler)
		{
			selectionChangedHandlers.Remove(handler);
		}

		protected virtual void OnSelectionChanged(SelectionType type)
		{
			selectionChangedHandlers.Raise(this, EventArgs.Empty);
		}

		public void AddItemEventHandler(EventHandler<Pee> handler)
		{
			itemEventHandlers.Add(handler, true);
		}

		public void RemoveItemEventHandler(EventHandler<Pee> handler)
		{
			itemEventHandlers.Remove(handler);
		}

		public virtual void RaiseItemEvent(Pee args)
		{
			itemEventHandlers.Raise(this, args);
		}

		public void AddModelEventHandler(EventHandler<tvx.evs> handler)
		{
			modelEventHandlers.Add(handler, true);
		}

		public void RemoveModelEventHandler(EventHandler<tvx.evs> handler)
		{
			modelEventHandlers.Remove(handler);
		}

		public virtual void RaiseModelEvent(tvx.evs args)
		{
			modelEventHandlers.Raise(this, args);
		}

		public void AddChangeHandler(EventHandler<VTQ.WTA> handler)
		{
			changeHandlers.Add(handler, true);
		}

		public void RemoveChangeHandler(EventHandler<VTQ.WTA> handler)
		{
			changeHandlers.Remove(handler);
		}

		public virtual void RaiseChange(VTQ.WTA args)
		{
			changeHandlers.Raise(this, args);
		}

		public void AddChildModelEventHandler(EventHandler<tvx.evs> handler)
		{
			childModelEventHandlers.Add(handler, true);
		}

		public void RemoveChildModelEventHandler(EventHandler<tvx.evs> handler)
		{
			childModelEventHandlers.Remove(handler);
		}

		public void RaiseChildModelEvent(tvx.evs args)
		{
			childModelEventHandlers.Raise(this, args);
		}

		public void AddUpdatedHandler(EventHandler handler)
		{
			updatedHandlers.Add(handler, true);
		}

		public void RemoveUpdatedHandler(EventHandler handler)
		{
			updatedHandlers.Remove(handler);
		}

		protected void OnUpdated(EventArgs args)
		{
			updatedHandlers.Raise(this, args);
		}

		public IEnumerable<VQp> GetFilteredChildren()
		{
			return Wgh.zgc.bTuF<VQp>(children.QyDo(), new YgM.igb<VQp, bool>(eb.cuu.cvf));
		}

		public virtual void OnActivated()
		{
		}

		public virtual void OnDeactivated()
		{
		}

		public virtual void OnChildAdded(VQp item)
		{
		}

		public virtual void OnChildRemoved(VQp item)
		{
		}

		/// <summary>
		/// Q9D runs before the base handling of the same arguments.
		/// </summary>
		protected internal override void OnKeyStroke(Cvq.gv7 args)
		{
			Q9D(args);
			base.OnKeyStroke(args);
		}
}
}
