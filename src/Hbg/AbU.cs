/*
 * Builds a dialog that edits the interactions of one target, laid out as seven tracks: a tab panel
 * of event and action lists, the interaction tree with its header, and a properties panel, with
 * r0i controls in the 1-unit tracks between them. Picking from the lists calls the tree to add or
 * select nodes. Tree selection switches the active tab and fills or clears the properties panel.
 * Each committed edit reruns eMED and SyncTitle. When the dialog is shown, eMED runs and the focus
 * row is selected; on closing, the tree's target is cleared and the tree disposed, so the tree
 * must not be used after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using global::MelsaVanLib.Edits;
using aTy;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using Eff;
using exQj;
using g0M;
using GnV;
using gxqi;
using h2J;
using H4h;
using hdw;
using hVv;
using iFk;
using IFe;
using inW;
using Ix7j;
using k2n;
using nxAg;
using ox7b;
using Pb1;
using pxAF;
using Qf6;
using SxQx = global::Quaratia.RectD;
using rvy;
using rxAc;
using S2p;
using tQX;
using Tto;
using uJ0;
using static uTC.ETT;
using uvO;
using V0H;
using vxqL = global::Geometry.Vector2D;
using wfu;
using Wgh;
using static Interactions.UIComponents.InteractionPanel;
using wxDc;
using MelsaVan.Models.Grid;
using yxAb;
using YgM;

namespace Hbg {
	public partial class AbU : k4c {
		/// <summary>
		/// Created in Build; Target and almost every handler read it, so Build must run before
		/// anything else touches it.
		/// </summary>
		private Nb5 interactionTree;

		private readonly Xdn treeClient;

		private lnD addTabs;

		private Quaratia.ObjectListbox<IxRaisedEventControl> eventList;

		private Quaratia.ObjectListbox<TextLabel> actionList;

		private JnPProvider propertiesPanel;

		private Ofq propertiesScroller;

		private GridTrackSizeList rootGrid;

		private GridTrackSizeList headerGrid;

		/// <summary>
		/// Guid.Empty means no row is selected when the dialog is shown.
		/// </summary>
		private readonly Guid focusTargetId;

		private IImage emptyIndicator;

		/// <summary>
		/// Filled by both placeholder painters for their grey rectangles.
		/// </summary>
		private static readonly GxAR placeholderBrush;

		/// <summary>
		/// Reads the tree's current object on every access, so it follows whatever QCDk last set.
		/// </summary>
		private lFK Target => (lFK)interactionTree.CCD8();

		private Guid FocusTargetId => focusTargetId;

		private static gxAJ DefaultFont => AppRuntime.AppHost.Assets.yvN3();

		/// <summary>
		/// The dialog edits a copy of the interaction target; its tree works in the given diagram
		/// context and selects the row of focusTargetId once shown.
		/// </summary>
		public AbU(lFK target, Xdn client, Guid focusTargetId, pJE.tJh context)
		{
			VxDz.txDm.oWct5B();
			// Assigned before Build because Build hands it to the new tree as its Client.
			treeClient = client;
			this.focusTargetId = focusTargetId;
			Build(target);
			// Must follow Build, which is where interactionTree is created.
			interactionTree.Dh0L(context);
			qhp5().VhA8(new EventHandler<VariableEventArgs>(OnClosing));
			qhp5().Shown += OnShown;
			qhp5().DialogActivated += OnActivated;
		}

		private void Build(lFK target)
		{
			GridTrackSizeList grid = new GridTrackSizeList();
			// Track 1 (235 units) holds the tabs, track 3 the tree grid, and track 5 the
			// properties grid, whose minimum comes from ovnO(). The 1-unit tracks hold the r0i
			// controls added at the end of Build.
			grid.Oshq(new GridTrackSize[7]
			{
				GridTrackSize.Fixed(1.0, double.MinValue),
				GridTrackSize.Fixed(235.0, double.MinValue),
				GridTrackSize.Fixed(1.0, double.MinValue),
				GridTrackSize.Proportional(1.0, double.MinValue, double.MaxValue),
				GridTrackSize.Fixed(1.0, double.MinValue),
				GridTrackSize.Proportional(1.0, norratra.HtN.Current.ovnO(), double.MaxValue),
				GridTrackSize.Fixed(1.0, double.MinValue)
			});
			grid.nshJ(new GridTrackSize[1] { GridTrackSize.OneProportion });
			rootGrid = grid;

			Nb5 tree = new Nb5();
			tree.Client = treeClient;
			tree.Ws7G(true);
			tree.UF4(Quaratia.Platform.TreeNodeFit.Wrap);
			tree.QCDk(target);
			interactionTree = tree;
			// The handlers are attached after QCDk, so setting the initial target does not go
			// through them.
			interactionTree.nVv(OnTreeSelectionChanged);
			interactionTree.Hhvl(OnTreeRefreshed);
			interactionTree.Et7q(OnEditCommitted);
			interactionTree.KeyPress += OnTreePaint;

			emptyIndicator = dxQC.omri(Hv0.empty_ix_indicator, new UxuM(13.0, 13.0), true);

			lnD tabs = new lnD(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Center);
			tabs.AsbW(Quaratia.Platform.ControlSize.Mini);
			tabs.Nsbn(true);
			tabs.csbY(true);
			// Both tabs get identical sizing. Their order must match Pages and the indices used by
			// ShowEventsTab (0) and ShowActionsTab (1).
			wfO addEventTab = new wfO(Hv0.add_event, VV2.DT1g(FxDB.bJku(178952)), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Mini);
			addEventTab.dsGB(new UxuM(15.0, 0.0));
			addEventTab.bsGs(new UxuM(15.0, 0.0));
			addEventTab.esQd(new vxqL(8.0, 0.0));
			addEventTab.MinimumHeight = 36.0;
			wfO addActionTab = new wfO(Hv0.add_action, VV2.DT1g(FxDB.bJku(178974)), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Mini);
			addActionTab.dsGB(new UxuM(15.0, 0.0));
			addActionTab.bsGs(new UxuM(15.0, 0.0));
			addActionTab.esQd(new vxqL(8.0, 0.0));
			addActionTab.MinimumHeight = 36.0;
			tabs.Esbk(new wfO[2] { addEventTab, addActionTab });
			tabs.Margin = new SxQx(0.0, 1.0, 0.0, 0.0);
			addTabs = tabs;

			Quaratia.ObjectListbox<IxRaisedEventControl> events = new Quaratia.ObjectListbox<IxRaisedEventControl>(FxDB.bJku(178998), false);
			events.FilterBoxSize = Quaratia.Platform.ControlSize.Small;
			UxuM tabSize = addTabs.esbZ();
			// The first padding value is half the width that esbZ reports, so a width of 40 gives
			// 20.
			events.Padding = new SxQx(tabSize.Width / 2.0, 3.0);
			events.DrawBorder = false;
			events.HandlesNavigationKeys = true;
			eventList = events;
			// Grouped event types come first; the raised-event items from e04V are appended after
			// them.
			AddTargetEvents();
			if (zgc.tTqa(Target.e04V()))
			{
				eventList.InnerList.DsWz(zgc.Select(Target.e04V(), new igb<IxRaisedEventInfo, IxRaisedEventControl>(CreateRaisedEventItem)));
			}
			eventList.InnerList.HsJ2(OnEventPicked);
			eventList.InnerList.esBS(true);
			eventList.InnerList.isBY(true);

			Quaratia.ObjectListbox<TextLabel> actions = new Quaratia.ObjectListbox<TextLabel>(FxDB.bJku(179040), false);
			actions.FilterBoxSize = Quaratia.Platform.ControlSize.Small;
			tabSize = addTabs.esbZ();
			actions.Padding = new SxQx(tabSize.Width / 2.0, 5.0);
			actions.DrawBorder = false;
			actions.HandlesNavigationKeys = true;
			actionList = actions;
			actionList.InnerList.esBS(true);
			actionList.InnerList.isBY(true);
			IEnumerable<string> actionNames;
			// The two branches differ only in which localized action name the predicate is tested
			// against, chosen by whether the type name matches the looked-up string.
			if (interactionTree.Dhvx() != null && interactionTree.Dhvx().qCEh().TypeName == FxDB.bJku(2338))
			{
				actionNames = zgc.aTu2(ID4.iy2L, new igb<string, bool>(s => s == IxConstants.Localize("ResolveHovered")));
			}
			else
			{
				actionNames = zgc.aTu2(ID4.iy2L, new igb<string, bool>(s => s == IxConstants.Localize("ResolveSelected")));
			}
			actionList.InnerList.DsWz(zgc.Select(actionNames, new igb<string, TextLabel>(CreateActionItem)));
			actionList.InnerList.HsJ2(OnActionPicked);

			addTabs.Pages = new JnP[2] { eventList, actionList };
			headerGrid = new GridTrackSizeList(new GridTrackSize[2] { GridTrackSize.Fit, GridTrackSize.OneProportion }, new GridTrackSize[1] { GridTrackSize.OneProportion });
			SyncTitle();

			Ofq treeScroller = new Ofq(FxDB.bJku(179084), true, false, null);
			treeScroller.Content = interactionTree;
			treeScroller.hs7F(Quaratia.Platform.BorderStyle.None);
			treeScroller.hsgv(new SxQx(0.0));
			treeScroller.MsgR(true);

			gxAJ headerFont = new gxAJ(norratra.HtN.Current.cvNI().Family, norratra.HtN.Current.GvNv());
			headerFont.Om5e().CharacterSpacing = 1.0;

			TextLabel treeHeader = new TextLabel(VV2.DT1g(FxDB.bJku(179124)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true);
			treeHeader.Font = headerFont;
			SxQx scrollerPadding = treeScroller.Margin;
			// Adds the scroller's left margin to 16 so the header text lines up with the tree
			// content inside the scroller.
			treeHeader.Margin = new SxQx(16.0 + scrollerPadding.Left, 10.0);
			treeHeader.SetStyleName(FxDB.bJku(32816));
			headerGrid.AddControls(new JnP[2] { treeHeader, treeScroller });

			JnPProvider panel = new JnPProvider(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Center, default(SxQx));
			panel.Padding = new SxQx(16.0, 0.0);
			propertiesPanel = panel;

			Ofq scroller = new Ofq(FxDB.bJku(179170), true, false, null);
			scroller.Content = propertiesPanel;
			scroller.MsgR(true);
			scroller.hs7F(Quaratia.Platform.BorderStyle.None);
			propertiesScroller = scroller;
			propertiesScroller.KeyPress += OnPropertiesPaint;

			GridTrackSizeList propertiesGrid = new GridTrackSizeList(new GridTrackSize[2] { GridTrackSize.Fit, GridTrackSize.OneProportion }, new GridTrackSize[1] { GridTrackSize.OneProportion });
			propertiesGrid.NshR(15.0);
			TextLabel propertiesHeader = new TextLabel(VV2.DT1g(FxDB.bJku(179206)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true);
			propertiesHeader.Font = headerFont;
			propertiesHeader.Margin = new SxQx(16.0, 10.0, 16.0, 0.0);
			propertiesHeader.SetStyleName(FxDB.bJku(32816));
			propertiesGrid.AddControls(new JnP[2] { propertiesHeader, propertiesScroller });

			rootGrid.AddControls(new JnP[7]
			{
				new r0i(true),
				addTabs,
				new r0i(true),
				headerGrid,
				new r0i(true),
				propertiesGrid,
				new r0i(true)
			});
			Content = rootGrid;
		}

		public override void Dispose()
		{
			// Releases the 13x13 indicator icon created in Build before the base cleanup.
			emptyIndicator?.Dispose();
			base.Dispose();
		}

		private void AddTargetEvents()
		{
			if (zgc.tTqa(Target.V04H()))
			{
				// Each group becomes a header item followed by one item per event type, all bound
				// to the same member reference.
				foreach (KeyValuePair<string, IEnumerable<IxEventType>> section in IxEvent.GroupEventType(Target.V04H(), Target.MemberDiagramObjectReference))
				{
					AddEventSection(section.Key, section.Value, Target.MemberDiagramObjectReference);
				}
			}
		}

		private void AddEventSection(string title, IEnumerable<IxEventType> events, ILifeCycleItem target)
		{
			// Materializes the sequence once, because it is both tested and iterated.
			IxEventType[] array = events as IxEventType[] ?? events.ToArray();
			// Empty groups add nothing, not even their header.
			if (zgc.tTqa(array))
			{
				eventList.InnerList.DsWX(IxRaisedEventControl.CreateHeader(title));
				IxEventType[] array2 = array;
				foreach (IxEventType x in array2)
				{
					eventList.InnerList.DsWX(new IxRaisedEventControl(x, false, target));
				}
			}
		}

		private void SyncTitle()
		{
			string text = interactionTree.fhvG();
			// Updates and invalidates only when the text actually changed, so repeated commits
			// with the same title cause no redraw.
			if (interactionTree.rC29() != text)
			{
				interactionTree.tCsB(text);
				headerGrid.tCsB(text);
				headerGrid.Invalidate(false, false);
			}
		}

		private void OnEventPicked(object sender, k2n.VariableEventArgs<IxRaisedEventControl> e)
		{
			IxRaisedEventControl seo = e.nvgd();
			// Selectable items have no event in the target yet and add one; the others take the
			// else branch, which selects the existing event's node.
			if (seo.IsSelectable)
			{
				if (seo.IsRaisedEvent)
				{
					interactionTree.yh0E(seo.RaisedEventId);
				}
				else if (!seo.IsStyleState)
				{
					interactionTree.yh0G(seo.EventType);
				}
			}
			else
			{
				TreeMapNode d = Target.g0qU(seo.EventType);
				interactionTree.KtDn(d);
				interactionTree.zHT();
			}
			e.IvgF(true);
		}

		public override void OnPaint(pvb e)
		{
			base.OnPaint(e);
			Qxqy bounds = rootGrid.AbsoluteBounds;
			NxAU borderColor = norratra.HtN.avcn().PrimaryBorderColor;
			// Draws two 1-unit lines in the primary border color, each between a pair of points
			// taken from the root grid's absolute bounds.
			e.uvkq().oCyy(borderColor.lm7n(1.0), bounds.wChI(), bounds.dCh9());
			borderColor = norratra.HtN.avcn().PrimaryBorderColor;
			e.uvkq().oCyy(borderColor.lm7n(1.0), bounds.LChf(), bounds.QChL());
		}

		public void fMEb()
		{
			Nb5 nb = interactionTree;
			if (nb != null)
			{
				nb.QCRL();
			}
		}

		public void eMED()
		{
			// Recomputes IsSelectable for every item, header items included. Raised-event items
			// are matched by package and id. All other items are matched by event type with empty
			// Guids. An item is selectable only while the target has no match, which is the flag
			// OnEventPicked branches on.
			foreach (IxRaisedEventControl item in eventList.Items)
			{
				if (item.IsRaisedEvent)
				{
					item.IsSelectable = Target.x0qr(item.PackageId, item.RaisedEventId) == null;
				}
				else
				{
					item.IsSelectable = Target.s0qV(item.EventType, default(Guid), default(Guid)) == null;
				}
			}
		}

		private void OnActionPicked(object sender, k2n.VariableEventArgs<TextLabel> e)
		{
			// With no selected row there is nothing to attach the action to, so the pick is left
			// unhandled.
			if (interactionTree.GetSelectedItem() == null)
			{
				return;
			}
			// The list shows localized names, so the text is mapped back before the tree adds the
			// action of that type beside the selected item.
			string ixTypeByDisplayName = IxConstants.Unlocalize(e.nvgd().Text);
			ElementBase vQp = interactionTree.GetSelectedItem();
			ID4.jpC editMode = ID4.jpC.fyLr(interactionTree.m9P(vQp), true);
			interactionTree.kh0Y(ixTypeByDisplayName, editMode);
			e.IvgF(true);
		}

		private void OnClosing(object sender, VariableEventArgs e)
		{
			// The target is cleared inside the scope returned by fh0P, and only then is the tree
			// disposed.
			using (IDisposable scope = interactionTree.fh0P())
			{
				interactionTree.QCDk(null);
			}
			interactionTree.Dispose();
		}

		private void OnShown(object sender, EventArgs e)
		{
			// Refreshes selectability first, so the lists reflect the target as it is at show
			// time.
			eMED();
			if (FocusTargetId != Guid.Empty)
			{
				interactionTree.NFg(interactionTree.y9g(FocusTargetId));
				interactionTree.zHT();
			}
		}

		private void OnActivated(object sender, EventArgs e)
		{
			interactionTree.Focus();
		}

		private void OnEditCommitted(object sender, ValueEventArgs<CommandEditBase> e)
		{
			// A null edit is skipped, but the refresh steps after it still run.
			e.Value?.Commit();
			eMED();
			interactionTree.X96(false);
			SyncTitle();
		}

		private void OnTreeRefreshed(object sender, EventArgs e)
		{
		}

		private void ShowEventsTab()
		{
			addTabs.esb9(0);
		}

		private void ShowActionsTab()
		{
			addTabs.esb9(1);
		}

		private void OnTreeSelectionChanged(object sender, EventArgs e)
		{
			// With nothing selected, the events tab is shown and the properties panel is emptied,
			// which lets its placeholder paint.
			if (interactionTree.GetSelectedItem() == null)
			{
				ShowEventsTab();
				propertiesPanel.Content = null;
				propertiesScroller.Invalidate(false, false);
				return;
			}
			ShowActionsTab();
			// Only HTb rows get an editor; any other selection leaves the panel empty.
			HTb hTb = interactionTree.GetSelectedItem() as HTb;
			if (hTb != null)
			{
				ShowActionEditor(hTb);
			}
			else
			{
				propertiesPanel.Content = null;
			}
			propertiesScroller.Invalidate(false, false);
		}

		// Shows the row's inline editor in the properties panel (AbU.2.cs).
		partial void ShowActionEditor(HTb hTb);

		private void OnTreePaint(object sender, pvb e)
		{
			// Draws only when GH6() returns zero; otherwise the tree paints normally.
			if (interactionTree.GH6() != 0)
			{
				return;
			}
			Qxqy qxqy = new Qxqy(16.0, 32.0, 7.0, 5.0);
			PathData arrow = PathData.FromTriangle(qxqy, -90.0, null);
			e.uvkq().gCy3(norratra.HtN.avcn().PrimaryTextColor.Pm7S(), arrow);
			// With the 7x5 triangle placed at x 16, the text starts at 16 + 7 + 5 = 28 and spans y
			// 28 to 48. The first placeholder block therefore starts at 58, ends at 115, and the
			// second block starts at 139.
			Qxqy qxqy2 = new Qxqy(qxqy.Right + 5.0, 28.0, interactionTree.Width, 20.0);
			e.uvkq().fCxL(VV2.DT1g(FxDB.bJku(179244)), AppRuntime.AppHost.Assets.yvN3(), norratra.HtN.avcn().PrimaryTextColor.Pm7S(), qxqy2);
			double y = DrawPlaceholderRows(e.uvkq(), qxqy2.Bottom + 10.0);
			DrawPlaceholderRows(e.uvkq(), y + 24.0);
		}

		private void OnPropertiesPaint(object sender, pvb e)
		{
			// The placeholder is drawn only while the panel shows no editor.
			if (propertiesPanel.Content != null)
			{
				return;
			}
			SxQx padding = propertiesPanel.Padding;
			Qxqy block = new Qxqy(padding.Left, 20.0, propertiesPanel.Width - padding.Width, 90.0);
			// With a block 300 wide, the first line is 180 wide at y 127, the second line is 72
			// wide at y 164, and its remainder is 135 wide and starts 10 units to the right.
			Qxqy firstLine = new Qxqy(block.X, block.Bottom + 17.0, block.Width * 0.6, 20.0);
			Qxqy secondLine = new Qxqy(firstLine.X, firstLine.Bottom + 17.0, firstLine.Width * 0.4, 20.0);
			Qxqy secondLineRest = new Qxqy(secondLine.Right + 10.0, secondLine.Y, firstLine.Width * 0.75, 20.0);
			e.uvkq().tCym(placeholderBrush, block);
			e.uvkq().tCym(placeholderBrush, firstLine);
			e.uvkq().tCym(placeholderBrush, secondLine);
			e.uvkq().tCym(placeholderBrush, secondLineRest);
		}

		private IxRaisedEventControl CreateRaisedEventItem(IxRaisedEventInfo info)
		{
			// The cast needs the member reference to be a ReferenceDiagramObject; any other type
			// throws InvalidCastException.
			ReferenceDiagramObject referenceDiagramObject = (ReferenceDiagramObject)Target.MemberDiagramObjectReference;
			Guid referredPackageId = referenceDiagramObject.ReferredPackageId;
			string displayName = referenceDiagramObject.DisplayName;
			IxRaisedEventControl seo2 = new IxRaisedEventControl(info.Name, displayName, referredPackageId, info.RaisedEventInfoId, false);
			seo2.Font = AppRuntime.AppHost.Assets.yvN3();
			return seo2;
		}

		private static TextLabel CreateActionItem(string action)
		{
			// Replace strips every occurrence of the marker, not just the leading one, so
			// "Value:X" becomes "X" before QfZ.VsPN builds the item.
			if (action.StartsWith("Value:"))
			{
				return QfZ.VsPN(action.Replace("Value:", ""));
			}
			return new TextLabel(action, DefaultFont, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
		}

		private double DrawPlaceholderRows(jx7C canvas, double top)
		{
			// Bar widths scale with the tree width. At width 400, the base bar is 140 and the
			// first row is bars of 140, 56 and 112 separated by 10-unit gaps. The second row
			// starts 37 below the first, with bars of 56 and 168.
			double num = interactionTree.Width * 0.35;
			Qxqy qxqy = new Qxqy(16.0, top, num, 20.0);
			Qxqy qxqy2 = new Qxqy(qxqy.Right + 10.0, qxqy.Y, num * 0.4, 20.0);
			Qxqy qxqy3 = new Qxqy(qxqy2.Right + 10.0, qxqy.Y, num * 0.8, 20.0);
			Qxqy qxqy4 = new Qxqy(16.0, qxqy.Bottom + 17.0, num * 0.4, 20.0);
			Qxqy qxqy5 = new Qxqy(qxqy4.Right + 10.0, qxqy4.Y, num * 1.2, 20.0);
			canvas.zCy8(placeholderBrush, new Qxqy[5] { qxqy, qxqy2, qxqy3, qxqy4, qxqy5 });
			// Returns top + 57, the bottom of the second row, so the caller can stack another
			// block below it.
			return qxqy5.Bottom;
		}
	}
}
