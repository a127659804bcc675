/*
 * Three panels bind controls to settings objects. BZV and LZN each keep a qca.fcu. A setter copies
 * its values into checkboxes, value boxes or a page tree, and change handlers write each edit
 * straight back, so the setter must run after the controls are built and before the user edits.
 * LZN also selects ancestors of a newly checked node and makes the tree inactive while its
 * include-all box is set. NZJ lists servers from ets.AppSettings in a combo box, tracks the chosen
 * Hvl.kvr, and raises VMy2 when the selection, a matching server update or the manage dialog
 * changes what it shows.
 */
using System;
using System.Collections.Generic;

namespace kZ3
{
	public class BZV : wfu.Ofq
	{
		private uQ8.YQa firstValueBox;

		private uQ8.YQa secondValueBox;

		private Htz.utm firstOptionCheckBox;

		private Htz.utm secondOptionCheckBox;

		private Htz.utm thirdOptionCheckBox;

		private Htz.utm fourthOptionCheckBox;

		private qca.fcu settings;

		public qca.fcu aMyu()
		{
			return settings;
		}

		/// <summary>
		/// Stores the settings object, then pushes its four flags and two values into the controls.
		/// The controls must already exist, and the handlers below write back into this same
		/// object.
		/// </summary>
		public void jMyq(qca.fcu value)
		{
			settings = value;
			firstOptionCheckBox.Selected = settings.U06t();
			secondOptionCheckBox.Selected = settings.d06v();
			thirdOptionCheckBox.Selected = settings.F0YU();
			fourthOptionCheckBox.Selected = settings.Q0YA();
			firstValueBox.Efu(settings.A0Yz());
			secondValueBox.Efu(settings.F0Yr());
		}

		/// <summary>
		/// Builds one vertical stack in two groups. The first is a header, two checkboxes and a
		/// label over the first value box. The second is a header, two checkboxes, a label and the
		/// second value box. The stack sits in a padded holder that fills horizontally and uses
		/// FitCenter vertically.
		/// </summary>
		private void BuildLayout()
		{
			VnM.jni stack = new VnM.jni();
			stack.zsCZ(H4h.k4c.thXy);

			d0Q.UpperCaseTextControl firstHeader = new d0Q.UpperCaseTextControl("");
			firstHeader.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149156));
			stack.AddControl(firstHeader, true);

			firstOptionCheckBox = new Htz.utm();
			firstOptionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149184));
			firstOptionCheckBox.Av6m(OnFirstOptionChanged);

			secondOptionCheckBox = new Htz.utm();
			secondOptionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149242));
			secondOptionCheckBox.Av6m(OnSecondOptionChanged);

			V0H.TextLabel firstValueLabel = new V0H.TextLabel();
			firstValueLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149308));
			stack.AddControls(new GnV.JnP[] { firstOptionCheckBox, secondOptionCheckBox, firstValueLabel });

			uQ8.YQa firstBox = new uQ8.YQa();
			firstBox.MinimumHeight = 130.0;
			firstBox.MinimumWidth = 200.0;
			firstBox.Ws7G(true);
			firstBox.ifO(Quaratia.Platform.ControlSize.Small);
			firstValueBox = firstBox;

			// The Fill alignments passed to the constructor are overridden to Fit on both axes
			// right after; the box inside keeps its own 200 by 130 minimum.
			Tto.JnPProvider firstBoxHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
			firstBoxHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			firstBoxHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			firstBoxHolder.Content = firstValueBox;
			stack.AddControl(firstBoxHolder, true);

			d0Q.UpperCaseTextControl secondHeader = new d0Q.UpperCaseTextControl("");
			secondHeader.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149384));
			// Only the top margin is set, separating the second group from the first value box
			// above it.
			secondHeader.Margin = new global::Quaratia.RectD(0.0, H4h.k4c.lhXT, 0.0, 0.0);

			thirdOptionCheckBox = new Htz.utm();
			thirdOptionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134800));
			thirdOptionCheckBox.Av6m(OnThirdOptionChanged);

			fourthOptionCheckBox = new Htz.utm();
			fourthOptionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149408));
			fourthOptionCheckBox.Av6m(OnFourthOptionChanged);
			stack.AddControls(new GnV.JnP[] { secondHeader, thirdOptionCheckBox, fourthOptionCheckBox });

			V0H.TextLabel secondValueLabel = new V0H.TextLabel();
			secondValueLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149454));

			uQ8.YQa secondBox = new uQ8.YQa();
			secondBox.MinimumHeight = 130.0;
			secondBox.MinimumWidth = 200.0;
			secondBox.Ws7G(true);
			secondBox.ifO(Quaratia.Platform.ControlSize.Small);
			secondValueBox = secondBox;

			Tto.JnPProvider secondBoxHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
			secondBoxHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			secondBoxHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			secondBoxHolder.Content = secondValueBox;
			stack.AddControls(new GnV.JnP[] { secondValueLabel, secondBoxHolder });

			Tto.JnPProvider content = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
			content.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			content.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
			content.Padding = H4h.k4c.ehXM;
			content.Content = stack;
			Content = content;
		}

		/// <summary>
		/// Each handler writes its checkbox's new state straight into settings with no buffering,
		/// so settings must be assigned through jMyq before the user can click.
		/// </summary>
		private void OnThirdOptionChanged(object a, EventArgs b)
		{
			settings.s0YY(thirdOptionCheckBox.Selected);
		}

		private void OnFourthOptionChanged(object a, EventArgs b)
		{
			settings.j0Yj(fourthOptionCheckBox.Selected);
		}

		private void OnSecondOptionChanged(object a, EventArgs b)
		{
			settings.T06s(secondOptionCheckBox.Selected);
		}

		private void OnFirstOptionChanged(object a, EventArgs b)
		{
			settings.G06h(firstOptionCheckBox.Selected);
		}
	}
}
namespace oZk
{
	public class LZN : Tto.JnPProvider
	{
		private QaQ.maA pageTree;

		private Htz.utm includeAllCheckBox;

		private qca.fcu settings;

		public qca.fcu XMyG()
		{
			return settings;
		}

		/// <summary>
		/// The w0Y8() flag both ticks the checkbox and makes the tree inactive. The tree still
		/// receives F0Yf() but cannot be edited while the flag is set.
		/// </summary>
		public void HMyE(qca.fcu value)
		{
			settings = value;
			// The tree is bound to the document before its sitemap is loaded; both casts require
			// uCEn() to return a VJc.ProjectDocument.
			pageTree.Rt8B((VJc.ProjectDocument)settings.uCEn());
			pageTree.QCDk(((VJc.ProjectDocument)settings.uCEn()).Sitemap);
			pageTree.ot7t(settings.F0Yf());
			pageTree.SetActive(!settings.w0Y8());
			includeAllCheckBox.Selected = settings.w0Y8();
		}

		/// <summary>
		/// Places the include-all checkbox above a second grid holding the tree toolbar and the
		/// tree host. In both grids the first track fits its content and the second takes the
		/// remaining proportion.
		/// </summary>
		private void BuildLayout()
		{
			includeAllCheckBox = new Htz.utm();
			includeAllCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(149526));
			includeAllCheckBox.Av6m(OnIncludeAllChanged);

			QaQ.maA tree = new QaQ.maA();
			tree.XF0(false);
			tree.iFm(true);
			tree.bVT(false);
			tree.Yt8s(false);
			tree.kFw(false);
			pageTree = tree;
			pageTree.iVu(OnNodeChecked);

			VQs.tAz toolbar = new VQs.tAz(pageTree, 10.0, 5.0);

			wfu.Ofq treeHost = new wfu.Ofq();
			treeHost.psgq(false);
			treeHost.Content = pageTree;

			global::MelsaVan.Models.Grid.GridTrackSizeList treeStack = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			treeStack.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			treeStack.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			treeStack.AddControls(new GnV.JnP[] { toolbar, treeHost });

			global::MelsaVan.Models.Grid.GridTrackSizeList mainStack = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			mainStack.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			mainStack.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			mainStack.eshP(H4h.k4c.thXy);
			mainStack.AddControls(new GnV.JnP[] { includeAllCheckBox, treeStack });

			Padding = H4h.k4c.ehXM;
			Content = mainStack;
		}

		/// <summary>
		/// Keeps the tree's active state the inverse of the checkbox, the same rule HMyE applies
		/// when settings are loaded.
		/// </summary>
		private void OnIncludeAllChanged(object a, EventArgs b)
		{
			settings.i0Yd(includeAllCheckBox.Selected);
			pageTree.SetActive(!includeAllCheckBox.Selected);
		}

		/// <summary>
		/// A newly selected node pulls its nearest eligible ancestor into the selection, and a
		/// deselected node is passed to jC2G. The whole tree selection is then stored back into
		/// settings, even when the event carried no node.
		/// </summary>
		private void OnNodeChecked(object a, fQd.wQx.Pee b)
		{
			tQX.ElementBase node = b.ayD2();
			if (node != null)
			{
				if (node.IsSelected())
				{
					ExpandParent(node);
				}
				else
				{
					pageTree.jC2G(node);
				}
			}
			StoreSelection();
		}

		/// <summary>
		/// Selects rather than expands. It walks up past any Fu0.Yut ancestors and ticks the first
		/// other ancestor if it is not already selected. Example: node N under a Fu0.Yut under node
		/// P selects P. A node with no parent changes nothing.
		/// </summary>
		private void ExpandParent(tQX.ElementBase node)
		{
			tQX.ElementBase parent = node.GetParent();
			if (parent is Fu0.Yut)
			{
				ExpandParent(parent);
				return;
			}
			if (parent != null && !parent.IsSelected())
			{
				parent.SetSelected(true);
			}
		}

		/// <summary>
		/// Reads settings through XMyG() and hands it the tree's current selection from Qt7w().
		/// </summary>
		private void StoreSelection()
		{
			XMyG().t0Y5(pageTree.Qt7w());
		}
	}
}
namespace bZF
{
	public class NZJ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		private readonly Qf6.QfZ serverComboBox;

		private readonly rVz.qVm changedHandlers;

		private Hvl.kvr server;

		private readonly Tto.JnPProvider labelHolder;

		private readonly Eff.wfO manageLink;

		/// <summary>
		/// Subscribers are kept in changedHandlers, which this class raises with EventArgs.Empty in
		/// EMyF, OnServerUpdated and UMy9.
		/// </summary>
		public event EventHandler VMy2
		{
			add
			{
				changedHandlers.Add(value, true);
			}
			remove
			{
				changedHandlers.Remove(value);
			}
		}

		public Hvl.kvr XMyH()
		{
			return server;
		}

		/// <summary>
		/// A null server maps to index -1. The combo box is re-selected only when its current index
		/// differs, but the change event is raised every time, even for an unchanged value.
		/// </summary>
		public void EMyF(Hvl.kvr value)
		{
			server = value;
			int index = server != null ? value.SvKd() : -1;
			if (serverComboBox.sskJ() != index)
			{
				serverComboBox.Fsku(index);
			}
			changedHandlers.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises the change event when the update carries no argument or its value equals the
		/// current server's SvKd(). Updates with any other value are ignored.
		/// </summary>
		private void OnServerUpdated(object A_0, Qvm.Rvw A_1)
		{
			if (A_1 == null || A_1.GetValue() == XMyH().SvKd())
			{
				changedHandlers.Raise(this, EventArgs.Empty);
			}
		}

		public NZJ()
		{
			VxDz.txDm.oWct5B();
			// The handler list is created before the combo box's selection handler is attached and
			// before RefreshServerList, since selection changes lead to EMyF, which raises through
			// it.
			changedHandlers = new rVz.qVm();
			eshP(5.0);
			Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
			// Three tracks from Oshq and one from nshJ match the three controls added below: label
			// holder, combo box and link.
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			V0H.TextLabel label = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(114678)));
			labelHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
			labelHolder.MinimumWidth = 80.0;
			labelHolder.AddControl(label, true);
			Qf6.QfZ comboBox = new Qf6.QfZ();
			comboBox.zskA(false);
			comboBox.ys3i(true);
			serverComboBox = comboBox;
			serverComboBox.Bs1I(new EventHandler<tvx.evs>(OnServerSelectionChanged));
			Eff.wfO link = new Eff.wfO
			{
				Link = true,
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(83952))
			};
			link.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
			manageLink = link;
			manageLink.osDP(OnManageLinkClicked);
			AddControls(new GnV.JnP[] { labelHolder, serverComboBox, manageLink });
			ets.AppSettings.rv2p(OnServerUpdated);
			RefreshServerList();
			// The row is built and filled in every case, but shown only when the active
			// configuration allows multiple servers.
			Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
		}

		private void OnManageLinkClicked(object A_0, C20.a2t A_1)
		{
			UMy9();
		}

		private void OnServerSelectionChanged(object A_0, EventArgs A_1)
		{
			serverComboBox.sskJ();
			EMyF(ets.AppSettings.Tv2m());
		}

		/// <summary>
		/// Rebuilds the combo box entries from the server list in AppSettings and clamps the stored
		/// index into range. Example: stored index 5 with three entries selects 2, and a negative
		/// index selects 0. An empty list gives Min(0, -1) = -1.
		/// </summary>
		private void RefreshServerList()
		{
			List<string> list = Wgh.zgc.ITqD<string>(Wgh.zgc.Select<Hvl.kvr, string>(ets.AppSettings.Jv2h(), new YgM.igb<Hvl.kvr, string>(FormatServerName)));
			serverComboBox.Ms3A(list);
			serverComboBox.Fsku(Math.Min(Math.Max(ets.AppSettings.Rv2J(), 0), list.Count - 1));
		}

		/// <summary>
		/// Takes object so it can serve as the selector delegate. An entry for which SvQT() is true
		/// gets a fixed localized label instead of its Host, and a non-blank Email is appended
		/// between two fixed strings.
		/// </summary>
		private static string FormatServerName(object A_0)
		{
			Hvl.kvr entry = (Hvl.kvr)A_0;
			string text = entry.SvQT() ? hVv.VV2.DT1g(wxDc.FxDB.bJku(149564)) : entry.Host;
			if (!string.IsNullOrWhiteSpace(entry.Email))
			{
				text = string.Concat(text, wxDc.FxDB.bJku(22062), entry.Email, wxDc.FxDB.bJku(22070));
			}
			return text;
		}

		/// <summary>
		/// Copies widths from another grid's first and last controls onto the label holder and the
		/// link. With a single control both widths come from it.
		/// </summary>
		public void zMyD(global::MelsaVan.Models.Grid.GridTrackSizeList A_0)
		{
			GnV.JnP first = A_0.GetControl(0);
			GnV.JnP last = A_0.GetControl(A_0.GetControlCount() - 1);
			labelHolder.MinimumWidth = first.Width;
			manageLink.MinimumWidth = last.Width;
		}

		/// <summary>
		/// Shows the cjE.pjh dialog and stops unless it returns OK. Otherwise the list is reloaded
		/// and subscribers are told, because the entries may have changed.
		/// </summary>
		public void UMy9()
		{
			if (new cjE.pjh().Khp2() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			RefreshServerList();
			changedHandlers.Raise(this, EventArgs.Empty);
		}
	}
}
