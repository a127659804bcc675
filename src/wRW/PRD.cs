/*
 * Lets the user pick an item from one of two trees over a project document, the module tree rooted
 * at Sitemap and the node tree at DefaultConfiguration, switching between them with two buttons
 * inside a mode switch. OnModeChanged keeps only the active tree's host in the grid, moves the
 * preselected id into that tree and reruns ApplySearch, which filters only the active tree.
 * OnAccepted, registered on qhp5(), stores the active tree's Ut8y() result for gMif. IsNodeMode,
 * read from the node button, decides which tree the selection, acceptance and search code uses.
 */
using System;

namespace wRW
{
	public class PRD : H4h.k4c
	{
		private global::MelsaVan.Models.Grid.GridTrackSizeList rootPanel;
		private x0G.g08 modeSwitch;
		private ctw.ltn moduleButton;
		private ctw.ltn nodeButton;
		private KLX.nLp searchBox;
		private wfu.Ofq moduleHost;
		private QaQ.maA moduleTree;
		private wfu.Ofq nodeHost;
		private uuw.Oun nodeTree;
		/// <summary>
		/// Guid.Empty until OnAccepted stores the active tree's pick.
		/// </summary>
		private Guid selectedId;
		private readonly Guid preselectedId;

		private void InitializeComponents()
		{
			rootPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			rootPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			// Four tracks for five added controls: OnModeChanged passes the inactive host to cC2p
			// and re-adds only the active one.
			rootPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			{
				Eff.wfO tempavLabel = new Eff.wfO();
				tempavLabel.Link = true;
				tempavLabel.Qs8T(true);
				tempavLabel.Text = hVv.VV2.DT1g("Links");
				// Clicking the link runs OnClearClicked, which passes null to NFg on both trees
				// whatever the mode.
				tempavLabel.osDP(OnClearClicked);
				modeSwitch = new x0G.g08();
				modeSwitch.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
				modeSwitch.cvXz(OnModeChanged);
				VnM.jni tempPanel = new VnM.jni(true, 0.0, true, null);
				tempPanel.Vertical = false;
				tempPanel.zsCZ(10.0);
				moduleButton = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
				moduleButton.Text = hVv.VV2.DT1g("Module");
				nodeButton = new ctw.ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
				nodeButton.Text = hVv.VV2.DT1g("Node");
				searchBox = new KLX.nLp(null, false, false, true, Quaratia.Platform.ControlSize.Small, true);
				searchBox.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
				searchBox.FilterTextChanged += OnSearchChanged;
				moduleHost = new wfu.Ofq();
				moduleHost.psgq(false);
				moduleHost.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 0.0);
				moduleTree = new QaQ.maA();
				// Both trees share this handler, which reads only the tree of the current mode.
				moduleTree.TVP(OnTreeSelectionChanged);
				nodeHost = new wfu.Ofq();
				nodeHost.psgq(false);
				nodeTree = new uuw.Oun();
				nodeTree.TVP(OnTreeSelectionChanged);
				moduleHost.Content = moduleTree;
				nodeHost.Content = nodeTree;
				tempPanel.AddControls(new GnV.JnP[] { moduleButton, nodeButton });
				modeSwitch.AddControl(tempPanel, true);
				rootPanel.AddControls(new GnV.JnP[] { tempavLabel, modeSwitch, searchBox, moduleHost, nodeHost });
			}
			Content = rootPanel;
		}
		
		/// <summary>
		/// A picker over the document's pages (the module tree, its sitemap) and, with
		/// includeMasters, its masters (the node tree, its default configuration); the trees only
		/// pick, they open nothing. It starts on the module tree.
		/// </summary>
		public PRD(VJc.ProjectDocument document, Guid preselectedId, bool includeMasters)
		{
			VxDz.txDm.oWct5B();
			// Stored before the mode button is selected, because that selection runs
			// OnModeChanged, which reads PreselectedId.
			this.preselectedId = preselectedId;
			InitializeComponents();
			// Both trees get their document and root before the mode switch fires, so kt8T runs on
			// trees already set up.
			moduleTree.Yt8s(false);
			moduleTree.Rt8B(document);
			moduleTree.QCDk(document.Sitemap);
			nodeTree.Yt8s(false);
			nodeTree.Rt8B(document);
			nodeTree.QCDk(document.DefaultConfiguration);
			// Without includeMasters the node button is hidden, leaving no button that switches to
			// node mode.
			nodeButton.Visible = includeMasters;
			// Selecting the mode button raises the switch's change, which shows the module tree
			// and selects the preselected id in it.
			moduleButton.Selected = true;
			// The Shown handler added here is removed again in Dispose.
			AttachFocusHandler();
			qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnAccepted));
		}

		private void OnAccepted(object a, h2J.VariableEventArgs b)
		{
			SetSelectedId(nodeButton.Selected ? nodeTree.Ut8y() : moduleTree.Ut8y());
		}
		
		public override void Dispose()
		{
			DetachFocusHandler();
			base.Dispose();
		}
		
		private void AttachFocusHandler()
		{
			qhp5().Shown += OnFocusRequested;
		}

		private void DetachFocusHandler()
		{
			qhp5().Shown -= OnFocusRequested;
		}

		private void OnFocusRequested(object a, EventArgs b)
		{
			searchBox.Focus();
		}
		
		private bool IsNodeMode
		{
			get { return nodeButton.Selected; }
		}

		private void OnModeChanged(object a, tvx.evs b)
		{
			if (IsNodeMode)
			{
				// Node mode: the module host goes to cC2p, the node host is added, the module tree
				// gets Guid.Empty and the node tree the preselected id; the else branch mirrors
				// this.
				rootPanel.cC2p(moduleHost);
				rootPanel.AddControl(nodeHost, true);
				moduleTree.kt8T(Guid.Empty);
				nodeTree.kt8T(PreselectedId);
			}
			else
			{
				rootPanel.cC2p(nodeHost);
				rootPanel.AddControl(moduleHost, true);
				nodeTree.kt8T(Guid.Empty);
				moduleTree.kt8T(PreselectedId);
			}
			// Reapplies the current search text so the newly shown tree gets the same filter.
			ApplySearch();
		}

        private void OnClearClicked(object a, C20.a2t b)
        {
            nodeTree.NFg(null);
            moduleTree.NFg(null);
        }

        private void OnTreeSelectionChanged(object a, tvx.evs b)
		{
			tQX.ElementBase v = IsNodeMode
				? nodeTree.GetSelectedItem()
				: moduleTree.GetSelectedItem();

			// A null result means nothing is selected, so qhp5().Accept() is called only when a real
			// item is chosen.
			if (v != null)
				qhp5().Accept();
		}

		private void OnSearchChanged(object a, EventArgs b)
		{
			ApplySearch();
		}

		private void ApplySearch()
		{
			System.Predicate<tQX.ElementBase> filter = searchBox.CreateSearchFilter(null);
			if (IsNodeMode)
			{
				// TreeView points at the active tree before searching; the hidden tree keeps its
				// last filter until a mode change reruns this method.
				searchBox.TreeView = nodeTree;
				nodeTree.Search(filter, "", false);
			}
			else
			{
				searchBox.TreeView = moduleTree;
				moduleTree.Search(filter, "", false);
			}
		}

		public Guid gMif()
		{
			return selectedId;
		}

		private void SetSelectedId(Guid a)
		{
			selectedId = a;
		}

		private Guid PreselectedId
		{
			get { return preselectedId; }
		}
	}
}
