/*
 * Lets the user pick a target id from one of two trees: the first is filled from the document's
 * Sitemap and the second from its package tree. Only one tree's scroller sits in the grid at a
 * time, and OnOptionChanged swaps them, resets selections and reapplies the search filter to the
 * visible tree. Selection changes reported through TNUd() copy the visible tree's drKQ() result
 * into SelectedId, and activating an item with a non-null Sus() result calls Accept. A Shown
 * handler focuses the search box and is removed again in Dispose.
 */
using AIVB;
using Quaratia.Platform;
using BAW8;
using CNUY;
using fD0;
using iU02;
using lLQ0;
using System;
using V15o;
using XOFN;

namespace GNek
{
	public class TargetPicker : CNUY.lNUB
	{
		/// <summary>
		/// Starts on the first list with the initial id selected. The choice between the two
		/// lists is offered only when allowSecondList is set (screenshots may point at either
		/// kind; page links only at the first). The chosen id is read when the dialog closes.
		/// </summary>
		public TargetPicker(dIDy.DesignDocument document, Guid initialId, bool allowSecondList)
		{
			dLvA.DLvO.MTTr();
			this.initialId = initialId;
			// SelectedId starts equal to the initial id, so it returns that id if the selection
			// never changes.
			this.selectedId = initialId;
			this.InitializeLayout();
			this.firstTree.vrKX(document);
			this.firstTree.Document = document.Sitemap;
			this.secondTree.vrKX(document);
			this.secondTree.Document = document.GetPackageTree();
			this.optionPanel.Visible = allowSecondList;
			this.firstOption.Selected = true;
			// Running the option handler here removes one of the two scrollers that
			// InitializeLayout added to the grid and selects the initial id in the tree that stays
			// visible. Without this call, both scrollers would stay in the grid.
			this.OnOptionChanged(this, null);
			// This is attached only after the initial setup, and from then on SelectedId follows
			// the visible tree's drKQ() on each reported change.
			base.TNUd().CNAt(new EventHandler<O155.J15P>(this.OnTreeSelectionChanged));
			this.AttachFocusHandler();
		}

		#region Layout

		private void InitializeLayout()
		{
			this.layoutGrid = new WUWq.GridDefinition();
			this.layoutGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			this.layoutGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });

			oOIL.zOIq clearLink = new oOIL.zOIq();
			clearLink.Link = true;
			clearLink.UO9S(true);
			clearLink.Text = sIVi.UIVh(ELQe.ULf1(171082));
			clearLink.GOLJ(new EventHandler<b14t.c14w>(this.OnClearClicked));

			this.optionPanel = new FUoH.WUo9();
			this.optionPanel.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
			this.optionPanel.IUoh(new EventHandler<B148.r144>(this.OnOptionChanged));

			hOM0.wOMe optionStack = new hOM0.wOMe(true, 0.0, true, null);
			optionStack.Vertical = false;
			optionStack.IOM4(10.0);

			this.firstOption = new AUwd.kUwt("", ControlSize.Regular, true, false, false, true);
			this.firstOption.Text = sIVi.UIVh(ELQe.ULf1(35566));

			this.secondOption = new AUwd.kUwt("", ControlSize.Regular, true, false, false, true);
			this.secondOption.Text = sIVi.UIVh(ELQe.ULf1(35544));

			this.searchBox = new sgJE.UgJG(null, false, false, true, ControlSize.Small);
			this.searchBox.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
			this.searchBox.sgJP(new EventHandler<N15m<bool>>(this.OnSearchTextChanged));

			this.firstScroller = new YUp2.JUpJ();
			this.firstScroller.NUzB(false);
			this.firstScroller.KO99(new BoundingBox(0.0, 5.0, 0.0, 0.0));

			this.firstTree = new urKz.OrKp();
			this.firstTree.LKH(new EventHandler<B148.r144>(this.OnTreeActivated));

			this.secondScroller = new YUp2.JUpJ();
			this.secondScroller.NUzB(false);

			this.secondTree = new XrSz.trSp();
			this.secondTree.LKH(new EventHandler<B148.r144>(this.OnTreeActivated));

			this.firstScroller.Content = this.firstTree;
			this.secondScroller.Content = this.secondTree;

			optionStack.WOFX(new YOFg[] { this.firstOption, this.secondOption });
			this.optionPanel.vOFS(optionStack, true);

			this.layoutGrid.WOFX(new YOFg[] { clearLink, this.optionPanel, this.searchBox, this.firstScroller, this.secondScroller });
			Content = this.layoutGrid;
		}

		#endregion

		#region Event handlers

		private void OnOptionChanged(object sender, B148.r144 e)
		{
			if (IsSecondOptionSelected)
			{
				this.layoutGrid.ALWB(this.firstScroller);
				this.layoutGrid.vOFS(this.secondScroller, true);
				// The hidden tree is cleared with Guid.Empty. The visible tree gets InitialId
				// rather than the current selectedId, so switching lists returns the selection to
				// the initial id.
				this.firstTree.arKf(Guid.Empty);
				this.secondTree.arKf(InitialId);
			}
			else
			{
				this.layoutGrid.ALWB(this.secondScroller);
				this.layoutGrid.vOFS(this.firstScroller, true);
				this.secondTree.arKf(Guid.Empty);
				this.firstTree.arKf(InitialId);
			}
			ApplyFilter();
		}

		private void OnTreeActivated(object sender, B148.r144 e)
		{
			// Only the visible tree is asked for its activated item, and Accept runs only when it
			// returns non-null.
			rDe activated = IsSecondOptionSelected ? this.secondTree.Sus() : this.firstTree.Sus();
			if (activated != null)
				TNUd().Accept();
		}

		private void OnClearClicked(object sender, b14t.c14w args)
		{
			// Both trees get Cu9(null), whichever list is currently shown.
			this.secondTree.Cu9(null as fD0.rDe);
			this.firstTree.Cu9(null as fD0.rDe);
		}

		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			ApplyFilter();
		}

		#endregion

		private WUWq.GridDefinition layoutGrid;
		private FUoH.WUo9 optionPanel;
		private AUwd.kUwt firstOption;
		private AUwd.kUwt secondOption;
		private sgJE.UgJG searchBox;
		private YUp2.JUpJ firstScroller;
		private urKz.OrKp firstTree;
		private YUp2.JUpJ secondScroller;
		private XrSz.trSp secondTree;
		private Guid selectedId;
		private readonly Guid initialId;

		public override void Dispose()
		{
			// The Shown handler is removed before base disposal, which pairs with
			// AttachFocusHandler in the constructor.
			DetachFocusHandler();
			base.Dispose();
		}

		private void AttachFocusHandler()
		{
			TNUd().Shown += new EventHandler(this.FocusSearchBox);
		}

		private void DetachFocusHandler()
		{
			// A new delegate for the same instance and method compares equal to the one added in
			// AttachFocusHandler, so this removes it.
			TNUd().Shown -= new EventHandler(this.FocusSearchBox);
		}

		private void FocusSearchBox(object sender, EventArgs args)
		{
			searchBox.Focus();
		}

		private bool IsSecondOptionSelected => secondOption.Selected;

		public Guid SelectedId
		{
			get => selectedId;
			private set => selectedId = value;
		}

		private Guid InitialId => initialId;

		private void ApplyFilter()
		{
			// The predicate is taken before DgJl binds the search box to the visible tree. Only
			// that tree is searched, so the hidden one keeps its last filter until the option
			// changes.
			Predicate<rDe> filter = this.searchBox.GgJe(null);
			if (IsSecondOptionSelected)
			{
				this.searchBox.DgJl(this.secondTree);
				this.secondTree.Search(filter, "", false);
			}
			else
			{
				this.searchBox.DgJl(this.firstTree);
				this.firstTree.Search(filter, "", false);
			}
		}

		private void OnTreeSelectionChanged(object sender, O155.J15P e)
		{
			// This reads secondOption.Selected directly, which is the same test as
			// IsSecondOptionSelected.
			SelectedId = secondOption.Selected ? secondTree.drKQ() : firstTree.drKQ();
		}
	}
}
