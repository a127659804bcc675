using System;
using System.Collections.Generic;
using Quaratia.Platform;
using VQp = tQX.ElementBase;

namespace fQd
{
public partial class wQx : Gnl.Unr
{
	public readonly cxCd.qxCx HVl;

	private int DVZ;

	private int SVC;

	private int RVb;

	private bool aVz;

	public bool TV7;

	private bool zVo;

	private global::Geometry.Vector2D YV8;

	public readonly List<nQS.jQM> cVd;

	protected V0H.TextLabel gV9;

	protected readonly SeK hVH;

	private double scale;

	private bool isCollapsed;

	private bool isPinned;

	private bool isVisible = true;

	private bool isEnabled = true;

	private bool isLocked = false;

	private QuaratiaRP.SearchTreeView alignment;

	private TreeNodeFit treeNodeFit;

	private bool isDetached = false;

	private readonly List<Guid> oVn;

	private readonly rVz.qVm XVU;

	private readonly rVz.qVm YVY;

	private readonly global::Events.WeakEvent<Pee> wV6;

	private readonly global::Events.WeakEvent<tvx.evs> yVr;

	private readonly global::Events.WeakEvent<VTQ.WTA> UVp;

	private readonly global::Events.WeakEvent<tvx.evs> GVX;

	private readonly rVz.qVm RVA;

	private int jVj;

	private bool sVD;

	public bool AllowsSelection = true;

	private bool wVL;

	private bool z2G;

	private static readonly LO1.jO5 O2t;

	private static bool S2h;

	private Guid t2M;

	private Guid P2y;

	private static readonly LO1.jO5 A2T;

	private static Guid f20;

	private static wQx J2v;

	private string T2s;

	private string L2m;

	private hdw.Xdn u2W;

	protected bool c2J;

	protected bool P2B;

	private global::Geometry.Vector2D P2u;

	private Guid C2q;

	private readonly Jr9.brh<VQp> A24;

	protected readonly Jr9.brh<VQp> F2O;

	private readonly rVz.qVm x2R;

	protected System.Predicate<VQp> s2x;

	protected string I2a;

	protected Jr9.brh<VQp> L2i;

	private readonly Jr9.brh<Guid> m2g;

	private VQp o2P;

	private GOm.vOw E2k;

	private tOu.ICachedVectorSource o23;

	private bool V2w;

	private bool g21;

	private nfA.afH n2Q;

	private bool h2K;

	private static wQx UOF;

		public nQS.jQM q9i(VQp item)
		{
			return Wgh.zgc.dTqq<nQS.jQM>(cVd, new HgT.ag8<nQS.jQM>(model => model.Aes() == item));
		}

		public IEnumerable<VQp> zHS()
		{
			return hVH;
		}

		public IEnumerable<VQp> dHU()
		{
			return hVH.QyDo();
		}

		/// <summary>
		/// The selected items in row order over all rows, hidden ones included.
		/// </summary>
		public IEnumerable<VQp> KF1()
		{
			return Wgh.zgc.bTuF<VQp>(hVH.QyDo(), new YgM.igb<VQp, bool>(item => z9I(item.GetId())));
		}

		/// <summary>
		/// The checked items (button state Selected) in row order over all rows, hidden ones included.
		/// </summary>
		public IEnumerable<VQp> hFD()
		{
			return Wgh.zgc.bTuF<VQp>(hVH.QyDo(), new YgM.igb<VQp, bool>(item => item.IsSelected()));
		}

		public int GH6()
		{
			return hVH.Count;
		}

		public VQp UHp()
		{
			return F91(0);
		}

		public VQp y9g(Guid id)
		{
			return hVH.hyDE(id);
		}

		protected internal int m9P(VQp item)
		{
			return hVH.qyDP(item);
		}

		public int X9k(Guid id)
		{
			return hVH.tyDk(id);
		}

		protected bool ContainsChild(VQp item)
		{
			return Wgh.zgc.zT4Q<VQp>(hVH, item);
		}

		public VQp F91(int index)
		{
			return hVH[index];
		}

		protected nQS.jQM A9K(int index)
		{
			return q9i(F91(index));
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

		public double pHA()
		{
			return scale;
		}

		public void dHj(double value)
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

		public QuaratiaRP.SearchTreeView GetAlignment()
		{
			return alignment;
		}

		public void SetAlignment(QuaratiaRP.SearchTreeView value)
		{
			alignment = value;
		}

		public TreeNodeFit PFq()
		{
			return treeNodeFit;
		}

		public void UF4(TreeNodeFit value)
		{
			treeNodeFit = value;
		}

		public virtual bool IsSelectable()
		{
			return true;
		}

		protected virtual int VC2s()
		{
			return OrderRevision;
		}

		protected virtual void GC2U(int value)
		{
			SetTrackedValue(value);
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

		public void L9Q()
		{
			// On an empty collection nothing happens; UHp would otherwise call the
			// indexer with 0 on an empty collection.
			if (GH6() > 0)
			{
				NFg(UHp());
				zHT();
			}
		}

		public void SelectFirstEligibleChild()
		{
			// Children are visited in order and the first one for which IsSelected returns true is
			// selected; when none qualifies, the selection stays as it was.
			foreach (VQp item in zHS())
			{
				if (item.IsSelected())
				{
					NFg(item);
					return;
				}
			}
		}

		public bool E9E()
		{
			if (GH6() <= 0)
			{
				return false;
			}
			// Reference equality is used, so this is true only when the first selected id resolves
			// to the very same object as child 0.
			return ReferenceEquals(GetSelectedItem(), UHp());
		}

		public VQp GetSelectedItem()
		{
			if (xFQ().Count <= 0)
			{
				return null;
			}
			// Only the first id counts as "the" selected item; GetChild may still return null when
			// that id no longer names a child.
			return y9g(xFQ()[0]);
		}

		/// <summary>
		/// Selects the item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void NFg(VQp item)
		{
			// A null item maps to Guid.Empty, which fFE treats as clearing the selection.
			Guid id;
			if (item == null)
			{
				id = Guid.Empty;
			}
			else
			{
				id = item.GetId();
			}
			fFE(id);
		}

		public IEnumerable<VQp> nFk()
		{
			// Ids are mapped through GetChild, so an id whose child is gone passes whatever
			// GetChild returns into the sequence.
			return Wgh.zgc.ATuf<VQp>(Wgh.zgc.Select<Guid, VQp>(xFQ(), new YgM.igb<Guid, VQp>(y9g)));
		}

		/// <summary>
		/// Gets the selected designIds.
		/// </summary>
		/// <returns>A <see cref="T:System.Collections.Generic.List`1" /> of GUIDs containing the designIds of this collection's members that are selected.</returns>
		public List<Guid> xFQ()
		{
			// The live backing list is returned, not a copy, so callers that edit it bypass the
			// lock check, the refresh and the change notification.
			return oVn;
		}

		/// <summary>
		/// This method replaces the selection with the passed-in items.
		/// </summary>
		/// <param name="ids">The list.</param>
		protected virtual void bC25(IReadOnlyCollection<Guid> ids)
		{
			// A locked selection ignores every replacement; fFE still goes on to raise
			// Selected afterwards.
			if (IsSelectionLocked())
			{
				return;
			}
			// When the new ids match the current ones, nothing is cleared, refreshed or announced.
			if (Wgh.zgc.LTqb<Guid>(xFQ(), ids, false))
			{
				return;
			}
			// The old ids are copied before Clear, because xFQ returns the live list
			// and clearing it would also empty the comparison source.
			List<Guid> previous = Wgh.zgc.ITqD<Guid>(xFQ());
			xFQ().Clear();
			xFQ().AddRange(ids);
			// Only ids present before and absent now are refreshed here; newly selected items are
			// left for the caller to refresh.
			foreach (Guid id in Wgh.zgc.vTqG<Guid>(previous, ids))
			{
				EHm(y9g(id), -1);
			}
			oC2Y(SelectionType.Set);
		}

		/// <summary>
		/// Selects the design ID specified.
		/// </summary>
		/// <param name="designId">The designid.</param>
		protected virtual void qC2F(Guid designId)
		{
			if (IsSelectionLocked())
			{
				return;
			}
			// Add does not check for duplicates, so adding an id that is already selected leaves
			// it in the list twice, and LC2c takes out only one copy per call.
			xFQ().Add(designId);
			EHm(y9g(designId), -1);
			oC2Y(SelectionType.Add);
		}

		/// <summary>
		/// Unselects the specified design of this collection.
		/// </summary>
		/// <param name="designId">The designid.</param>
		protected virtual void LC2c(Guid designId)
		{
			// Removing an id that is not selected does nothing and raises no event; unlike adding,
			// removal ignores the selection lock.
			if (!xFQ().Contains(designId))
			{
				return;
			}
			xFQ().Remove(designId);
			EHm(y9g(designId), -1);
			oC2Y(SelectionType.Remove);
		}

		/// <summary>
		/// Selects the design id specified.
		/// </summary>
		/// <param name="designId">The designid.</param>
		public void fFE(Guid designId)
		{
			// An empty selection asked to select Guid.Empty is already in the requested state, so
			// this returns before opening a batch or raising any event.
			if (Wgh.zgc.prs(xFQ()) && designId == Guid.Empty)
			{
				return;
			}
			// Reselecting the sole selected id is a no-op; without this check every click on the
			// current item would refresh it and raise Selected again.
			if (xFQ().Count == 1 && xFQ()[0] == designId)
			{
				return;
			}
			// The refresh, selection change and Selected notification all run inside one batch
			// from Host, which is disposed even if a handler throws.
			using (IDisposable batch = Host.rCEY())
			{
				// Refreshing before the change redraws the items that are about to lose their
				// selection, since bC25 only refreshes ids that drop out of the old list.
				LC2a();
				// Guid.Empty stands for "select nothing" and becomes an empty list rather than a
				// one-element list holding Guid.Empty.
				Guid[] ids = designId == Guid.Empty ? new Guid[0] : new Guid[] { designId };
				bC25(ids);
				// The second refresh runs only when the new selection is not empty, and it draws
				// the newly selected item.
				if (Wgh.zgc.PTqx<Guid>(xFQ()))
				{
					LC2a();
				}
				// Selected is raised even when bC25 returned early because the selection
				// is locked, so listeners may see it without any change.
				b9Z(EventArgs.Empty);
			}
		}

		internal bool z9I(Guid designId)
		{
			return xFQ().Contains(designId);
		}

		protected virtual void LC2a()
		{
			IEnumerator<VQp> enumerator = nFk().GetEnumerator();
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

		public void j9l(VQp item, bool recursive = false)
		{
			EHm(item, -1);
			if (recursive)
			{
				// The recursion has no cycle guard and relies on GetChildren describing a tree.
				foreach (VQp child in item.GetChildren())
				{
					j9l(child, true);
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
			// xFQ is empty.
			return Wgh.zgc.PTqx<VQp>(nFk());
		}

		public VQp GetFirstSelectedItem()
		{
			return Wgh.zgc.First<VQp>(nFk());
		}

		public void nVv(EventHandler handler)
		{
			XVU.Add(handler, true);
		}

		public void RemoveSelectedHandler(EventHandler handler)
		{
			XVU.Remove(handler);
		}

		protected void b9Z(EventArgs args)
		{
			XVU.Raise(this, args);
		}

		public void AddSelectionChangedHandler(EventHandler handler)
		{
			YVY.Add(handler, true);
		}

		public void RemoveSelectionChangedHandler(EventHandler handler)
		{
			YVY.Remove(handler);
		}

		protected virtual void oC2Y(SelectionType type)
		{
			YVY.Raise(this, EventArgs.Empty);
		}

		public void iVu(EventHandler<Pee> handler)
		{
			wV6.Add(handler, true);
		}

		public void RemoveItemEventHandler(EventHandler<Pee> handler)
		{
			wV6.Remove(handler);
		}

		public virtual void XC2i(Pee args)
		{
			wV6.Raise(this, args);
		}

		public void TVP(EventHandler<tvx.evs> handler)
		{
			yVr.Add(handler, true);
		}

		public void RemoveModelEventHandler(EventHandler<tvx.evs> handler)
		{
			yVr.Remove(handler);
		}

		public virtual void KC2e(tvx.evs args)
		{
			yVr.Raise(this, args);
		}

		public void AddChangeHandler(EventHandler<VTQ.WTA> handler)
		{
			UVp.Add(handler, true);
		}

		public void RemoveChangeHandler(EventHandler<VTQ.WTA> handler)
		{
			UVp.Remove(handler);
		}

		public virtual void NC2n(VTQ.WTA args)
		{
			UVp.Raise(this, args);
		}

		public void MVO(EventHandler<tvx.evs> handler)
		{
			GVX.Add(handler, true);
		}

		public void RemoveChildModelEventHandler(EventHandler<tvx.evs> handler)
		{
			GVX.Remove(handler);
		}

		public void c9C(tvx.evs args)
		{
			GVX.Raise(this, args);
		}

		public void AddUpdatedHandler(EventHandler handler)
		{
			RVA.Add(handler, true);
		}

		public void RemoveUpdatedHandler(EventHandler handler)
		{
			RVA.Remove(handler);
		}

		protected void X9b(EventArgs args)
		{
			RVA.Raise(this, args);
		}

		public IEnumerable<VQp> GetFilteredChildren()
		{
			return Wgh.zgc.bTuF<VQp>(hVH.QyDo(), new YgM.igb<VQp, bool>(item => s2x(item)));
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

		/// <summary>
		/// Ctrl+Enter and Ctrl+Shift+Enter call their hooks and Ctrl+A selects all. With a selection,
		/// Escape clears it, Tab and Ctrl+Right indent, Shift+Tab and Ctrl+Left outdent, Ctrl+Up and
		/// Ctrl+Down move the selected rows, the page, Home, End and arrow keys move the current row,
		/// Left collapses and Right expands; a key left unhandled goes to the first selected row.
		/// </summary>
		public void Q9D(Cvq.gv7 args)
		{
			switch (args.ivPu())
			{
				case Quaratia.Constants.AxKeys.Enter | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control:
				case Quaratia.Constants.AxKeys.Enter | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.MacControl:
					Focus();
					PostMoveCheck();
					args.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.Enter | Quaratia.Constants.AxKeys.Control:
				case Quaratia.Constants.AxKeys.Enter | Quaratia.Constants.AxKeys.MacControl:
					Focus();
					oC2x();
					args.RvPa(true);
					break;
				case Quaratia.Constants.AxKeys.A | Quaratia.Constants.AxKeys.Control:
					if (!oCRB())
					{
						Focus();
						SelectAll();
					}
					args.RvPa(true);
					break;
			}
			if (args.rvPx())
			{
				return;
			}
			// Stays null unless a row is selected; only then is an unhandled key passed on.
			VQp selectedNode = null;
			if (Wgh.zgc.IsEmpty(nFk()))
			{
				Quaratia.Constants.AxKeys navigationKeys = args.ivPu();
				if (navigationKeys == Quaratia.Constants.AxKeys.Up || navigationKeys == Quaratia.Constants.AxKeys.Down)
				{
					L9Q();
					if (!Wgh.zgc.IsEmpty(nFk()))
					{
						selectedNode = Wgh.zgc.First<VQp>(nFk());
					}
					args.RvPa(true);
				}
			}
			else
			{
				selectedNode = Wgh.zgc.First<VQp>(nFk());
				Quaratia.Constants.AxKeys keys = args.ivPu();
				switch (keys)
				{
					case Quaratia.Constants.AxKeys.Escape:
						NFg(null);
						if (GetAlignment() != null && !GetAlignment().FilterCollapsed)
						{
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Tab:
					case Quaratia.Constants.AxKeys.Right | Quaratia.Constants.AxKeys.Control:
						if ((keys == Quaratia.Constants.AxKeys.Tab || !oCRB()) && Qs7I() && mC22())
						{
							Focus();
							MoveNodes(MoveNodesDirection.Indent, true);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Tab | Quaratia.Constants.AxKeys.Shift:
					case Quaratia.Constants.AxKeys.Left | Quaratia.Constants.AxKeys.Control:
						if ((keys != (Quaratia.Constants.AxKeys.Left | Quaratia.Constants.AxKeys.Control) || !oCRB()) && Qs7I() && mC22() && !E9E())
						{
							Focus();
							MoveNodes(MoveNodesDirection.Outdent, true);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Up | Quaratia.Constants.AxKeys.Control:
						if (Qs7I())
						{
							Focus();
							MoveNodes(MoveNodesDirection.Up, true);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Down | Quaratia.Constants.AxKeys.Control:
						if (Qs7I())
						{
							Focus();
							MoveNodes(MoveNodesDirection.Down, true);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.PageUp:
					case Quaratia.Constants.AxKeys.PageUp | Quaratia.Constants.AxKeys.Shift:
						if (!oCRB())
						{
							SetCurrentIndex(-RowsPerPage, false);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.PageDown:
					case Quaratia.Constants.AxKeys.PageDown | Quaratia.Constants.AxKeys.Shift:
						if (!oCRB())
						{
							SetCurrentIndex(RowsPerPage, false);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Home:
						if (!oCRB() && GH6() > 0)
						{
							VQp firstNode = Wgh.zgc.First<VQp>(zHS());
							TH0(firstNode);
							qHh(firstNode, new QvZ.Sv4(AxMouseButtons.Left, 0L, global::Geometry.Vector2D.Zero, 0d, 0d, 0d, 0d, false), true);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.End:
						if (!oCRB() && GH6() > 0)
						{
							VQp lastNode = Wgh.zgc.Last<VQp>(zHS());
							TH0(lastNode);
							qHh(lastNode, new QvZ.Sv4(AxMouseButtons.Left, 0L, global::Geometry.Vector2D.Zero, 0d, 0d, 0d, 0d, false), true);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Left:
						if (!oCRB())
						{
							BHW();
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Right:
						if (!oCRB())
						{
							qHB();
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Up:
						if (!E9E())
						{
							// While oCRB holds the selection is extended by one row and that row edited.
							if (oCRB())
							{
								SetCurrentIndex(-1, true);
								VQp upNode = Wgh.zgc.RTqu<VQp>(nFk());
								if (upNode != null)
								{
									AHP(upNode);
								}
							}
							else
							{
								SetCurrentIndex(-1, false);
							}
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Down:
						if (oCRB())
						{
							SetCurrentIndex(1, true);
							VQp downNode = Wgh.zgc.RTqu<VQp>(nFk());
							if (downNode != null)
							{
								AHP(downNode);
							}
						}
						else
						{
							SetCurrentIndex(1, false);
						}
						args.RvPa(true);
						break;
					case Quaratia.Constants.AxKeys.Up | Quaratia.Constants.AxKeys.Shift:
						if (!oCRB())
						{
							SetCurrentIndex(-1, false);
							args.RvPa(true);
						}
						break;
					case Quaratia.Constants.AxKeys.Down | Quaratia.Constants.AxKeys.Shift:
						if (!oCRB())
						{
							SetCurrentIndex(1, false);
							args.RvPa(true);
						}
						break;
				}
			}
			if (args.rvPx())
			{
				return;
			}
			if (selectedNode != null)
			{
				nQS.jQM row = q9i(selectedNode);
				if (row != null)
				{
					row.OnKeyStroke(args);
				}
			}
		}

		/// <summary>
		/// Ctrl+Enter: adds a new item to the tree; nothing by default.
		/// </summary>
		protected virtual void oC2x()
		{
		}

		static wQx()
		{
			// Both timers run once per start: O2t marks the end of a scroll pause, A2T ends the
			// pause after a click on a selected row before its text is edited.
			O2t = AppRuntime.AppHost.TimeoutInvoke(500.0, false, new EventHandler(OnScrollTimerElapsed), string.Empty, false);
			A2T = AppRuntime.AppHost.TimeoutInvoke(500.0, false, new EventHandler(AHt), string.Empty, false);
		}

		/// <summary>
		/// While set, resizing does not rebuild the row views and host updates drive the rebuild.
		/// </summary>
		public virtual bool cC24()
		{
			return false;
		}

		/// <summary>Whether Ctrl and Shift clicks may select more than one row.</summary>
		public virtual bool kC2P()
		{
			return false;
		}

		/// <summary>Whether a selection of several rows must keep to one parent.</summary>
		public virtual bool tC26()
		{
			return false;
		}

		/// <summary>Whether a drop may go under another row rather than only between rows.</summary>
		public virtual bool QC2R()
		{
			return true;
		}

		/// <summary>Whether the current and hover fills behind the rows are left out.</summary>
		protected virtual bool HC2S()
		{
			return false;
		}

		/// <summary>Whether the drop-parent highlight starts after the row's indent.</summary>
		public virtual bool mC22()
		{
			return true;
		}

		/// <summary>Whether the rows may be edited; each row also checks its own lock.</summary>
		public virtual bool UC2M()
		{
			return true;
		}

		private bool selectionFillHidden;

		public bool cFR()
		{
			return selectionFillHidden;
		}

		public void iFm(bool value)
		{
			selectionFillHidden = value;
		}

		private bool focusFollowsClick;

		public bool lFl()
		{
			return focusFollowsClick;
		}

		public void XF0(bool value)
		{
			focusFollowsClick = value;
		}

		private bool acceptsExternalData;

		public bool dFh()
		{
			return acceptsExternalData;
		}

		public void kFw(bool value)
		{
			acceptsExternalData = value;
		}

		private bool outlinesShown;

		public bool JFT()
		{
			return outlinesShown;
		}

		public void fFM(bool value)
		{
			outlinesShown = value;
		}

		private bool rowDragEnabled;

		public bool XHz()
		{
			return rowDragEnabled;
		}

		public void bVT(bool value)
		{
			rowDragEnabled = value;
		}

		private bool checkBoxesShown;

		/// <summary>Whether the rows show check boxes; rows get their own flag (kcn) only then.</summary>
		public bool jFs()
		{
			return checkBoxesShown;
		}

		public void SetCheckBoxesShown(bool value)
		{
			checkBoxesShown = value;
		}

		/// <summary>
		/// Ends a text edit when the editor loses focus: the node leaves edit mode, is told the
		/// final text and the editor is taken off the tree.
		/// </summary>
		private void vH3(object sender, EventArgs e)
		{
			VQp node = o2P;
			o2P = null;
			if (node == null)
			{
				return;
			}
			node.SetEditing(false);
			OnRowNodeEditComplete(node, o23.Text);
			cC2p(E2k);
			EHm(node, -1);
		}

		/// <summary>
		/// Groups the nodes by the id of their parent (Guid.Empty for top-level nodes), each group
		/// in sibling order.
		/// </summary>
		private IEnumerable<KeyValuePair<Guid, IEnumerable<VQp>>> N92(IEnumerable<VQp> nodes)
		{
			Dictionary<Guid, List<VQp>> groups = new Dictionary<Guid, List<VQp>>();
			foreach (VQp node in nodes)
			{
				Guid parentId = node.GetParent() == null ? Guid.Empty : node.GetParent().GetId();
				if (!groups.TryGetValue(parentId, out List<VQp> group))
				{
					group = new List<VQp>();
					groups.Add(parentId, group);
				}
				group.Add(node);
			}
			foreach (KeyValuePair<Guid, List<VQp>> group in groups)
			{
				group.Value.Sort((a, b) => a.GetIndex().CompareTo(b.GetIndex()));
				yield return new KeyValuePair<Guid, IEnumerable<VQp>>(group.Key, group.Value);
			}
		}
}
}
