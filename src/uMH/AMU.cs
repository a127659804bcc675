/*
 * Builds and runs an editor panel laid out as a seven-column grid: a fixed 235-wide tab column
 * with an event page and an action page, a proportional tree column and a proportional properties
 * column, with 1-wide separator columns between and around them. BuildLayout must run first,
 * because every handler reads the fields it assigns and Model reads through interactionTree.
 * Clicking an event item adds to or acts on the tree, and clicking an action item inserts into the
 * tree relative to the selected node. A selection change switches the tab page and fills the
 * properties panel from the selected node's accessor. While the tree or the panel is empty, paint
 * handlers draw a hint and placeholder bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace uMH {

	public class AMU : mEc.hEL {

		RMu.MM6 interactionTree;
		readonly iej.eew treeClient;
		CwZ.OwB addTabs;
		w2T.n2h<znZ.VnB.VZ9> eventList;
		w2T.n2h<eCr.MCy> actionList;
		sO9.UIBase propertiesPanel;
		BrbP.Jrb4 emptyIndicator;
		kWb.uWV propertiesSection;
		GridDefinitions.GridDefinition rootGrid;
		GridDefinitions.GridDefinition treeGrid;

		/////////////////////////////////////////////////////////////////

		y90.h9Q Model {
			// The cast throws InvalidCastException if the tree returns another type, and the
			// getter only works once BuildLayout has created interactionTree.
			get { return (y90.h9Q)interactionTree.SFIc(); }
		}

		readonly Guid selectedEventId;
		Guid SelectedEventId {
			get { return selectedEventId; }
		}

		static orKY.DrKi DefaultFont {
			get { return B7o.O78.cq50().EqHg(); }
		}

		static readonly PrKP.xrK4 PlaceholderFill;

		void BuildLayout(y90.h9Q model) {
			rootGrid = new GridDefinitions.GridDefinition();
			// The column order is separator, 235-wide tabs, separator, tree, separator,
			// properties, separator. The properties column's minimum comes from the current theme,
			// and the tree column has none. The seven children added to rootGrid at the end of
			// this method map to these columns in the same order.
			rootGrid.CYrC(new[] {
				GridSizing.GridSize.Fixed(1, double.MinValue),
				GridSizing.GridSize.Fixed(235, double.MinValue),
				GridSizing.GridSize.Fixed(1, double.MinValue),
				GridSizing.GridSize.Proportional(1, double.MinValue, double.MaxValue),
				GridSizing.GridSize.Fixed(1, double.MinValue),
				GridSizing.GridSize.Proportional(1, hOX.TOf.Current.VqVt(), double.MaxValue),
				GridSizing.GridSize.Fixed(1, double.MinValue)
			});
			rootGrid.qYrN(new[] {
				GridSizing.GridSize.Star,
			});

			interactionTree = new RMu.MM6();
			interactionTree.Client = treeClient;
			interactionTree.iYUB(true);
			interactionTree.gZ7(Quaratia.Platform.TreeNodeFit.Wrap);
			// The model is assigned before the handlers below are attached, so a notification
			// raised synchronously by this call reaches none of them.
			interactionTree.dFIp(model);
			interactionTree.NZN((System.EventHandler)OnSelectionChanged);
			interactionTree.h7qc((System.EventHandler)OnTreeItemsChanged);
			interactionTree.zjQb((System.EventHandler<C5a.j5B<CL3.EditBase>>)OnTreeItemChanged);
			interactionTree.SYhT((System.EventHandler<N7s.v7P>)OnPaintEmptyTree);

			emptyIndicator = lrVk.hrVA.XnXh(t7O.c77.empty_ix_indicator, new xrnm.wrnp(13, 13), true);

			addTabs = new CwZ.OwB(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Center);
			addTabs.DY9L(Quaratia.Platform.ControlSize.Mini);
			addTabs.pYmu(true);
			addTabs.vYmR(true);
			var addEventTab = new sWC.MWO(t7O.c77.add_event, DfF.nf1.i2JE(fraD.xraI.qESJ(178602)), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Mini);
			addEventTab.CYdp(new xrnm.wrnp(15, 0));
			addEventTab.LYdH(new xrnm.wrnp(15, 0));
			addEventTab.MYdF(new irxv.srxh(8, 0));
			addEventTab.uYL4(36);
			var addActionTab = new sWC.MWO(t7O.c77.add_action, DfF.nf1.i2JE(fraD.xraI.qESJ(178624)), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Mini);
			addActionTab.CYdp(new xrnm.wrnp(15, 0));
			addActionTab.LYdH(new xrnm.wrnp(15, 0));
			addActionTab.MYdF(new irxv.srxh(8, 0));
			addActionTab.uYL4(36);
			addTabs.EY9V(new[] { addEventTab, addActionTab });
			addTabs.PYL2(new NrVy.prKz(0, 1, 0, 0));

			eventList = new w2T.n2h<znZ.VnB.VZ9>(fraD.xraI.qESJ(178648), false);
			eventList.uYYN(Quaratia.Platform.ControlSize.Small);
			// The horizontal padding is half the tab strip's width. The action list below uses the
			// same width but a vertical padding of 5.
			eventList.UYYa(new NrVy.prKz(addTabs.rY9C().Width / 2, 3));
			eventList.qYYX(false);
			eventList.FYn2 = true;

			// Grouped event sections go in first, and raised-event items from Hg1x are appended
			// after them, behind the same L2ec check that AddEventSection uses.
			AddEventSections();
			if (FHt.jHD.L2ec(Model.Hg1x())) {
				eventList.QYYP().HYnP(FHt.jHD.Select(Model.Hg1x(), new kHp.VHP<Quaratia.DocumentModel.Interaction.IxRaisedEventInfo, znZ.VnB.VZ9>(CreateRaisedEventItem)));
			}
			eventList.QYYP().PYId((System.EventHandler<M52.L5O<znZ.VnB.VZ9>>)OnEventItemClicked);
			eventList.QYYP().pYc9(true);
			eventList.QYYP().fYcQ(true);

			actionList = new w2T.n2h<eCr.MCy>(fraD.xraI.qESJ(178690), false);
			actionList.uYYN(Quaratia.Platform.ControlSize.Small);
			actionList.UYYa(new NrVy.prKz(addTabs.rY9C().Width / 2, 5));
			actionList.qYYX(false);
			actionList.FYn2 = true;
			actionList.QYYP().pYc9(true);
			actionList.QYYP().fYcQ(true);

			IEnumerable<string> actionNames;
			// The name filter depends on the tree's selected node only at build time. The action
			// list is built once here and is not rebuilt when the selection changes later.
			if (interactionTree.P7g8() != null && interactionTree.P7g8().FFVG().TypeName == fraD.xraI.qESJ(2338)) {
				actionNames = FHt.jHD.n2EQ<string>(Mkh.gkk.Rav.KOPB, s => s == Quaratia.DocumentModel.Expressions.IxConstants.Localize(fraD.xraI.qESJ(59750)));
			} else {
				actionNames = FHt.jHD.n2EQ<string>(Mkh.gkk.Rav.KOPB, s => s == Quaratia.DocumentModel.Expressions.IxConstants.Localize(fraD.xraI.qESJ(61648)));
			}
			actionList.QYYP().HYnP(FHt.jHD.Select<string, eCr.MCy>(actionNames, action => {
				// Names with this prefix are not turned into text items. They go through
				// hUM.aUs.E2qD, with the prefix and an empty string, and the result is passed to
				// wWE.mWT.tYSx.
				if (action.StartsWith(fraD.xraI.qESJ(54242))) {
					return wWE.mWT.tYSx(hUM.aUs.E2qD(action, fraD.xraI.qESJ(54242), "", 0));
				}
				return new eCr.MCy(action, DefaultFont, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			}));
			actionList.QYYP().PYId((System.EventHandler<M52.L5O<eCr.MCy>>)OnActionItemClicked);

			// The page indexes are fixed here: 0 is events and 1 is actions. ShowEventsPage and
			// ShowActionsPage depend on this order.
			addTabs.Pages = new Qw3.kwG[] { eventList, actionList };

			treeGrid = new GridDefinitions.GridDefinition(new[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star }, new[] { GridSizing.GridSize.Star });
			// Must come after treeGrid is created, because UpdateTreeText writes to treeGrid.
			UpdateTreeText();

			var treeSection = new kWb.uWV(fraD.xraI.qESJ(178734), true, false, (s2d.o23)null);
			treeSection.Content = interactionTree;
			treeSection.iYQg(Quaratia.Platform.BorderStyle.None);
			treeSection.UY3p(new NrVy.prKz(0));
			treeSection.UY3z(true);

			var headerFont = new orKY.DrKi(hOX.TOf.Current.pqHE().Family, hOX.TOf.Current.rqap());
			headerFont.Dnw7().CharacterSpacing = 1;

			var treeHeader = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(178774)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true);
			treeHeader.Font = headerFont;
			// Adds the section's left inset to the 16 used elsewhere, so the header lines up with
			// the tree content.
			treeHeader.PYL2(new NrVy.prKz(16 + treeSection.dYLO().Left, 10));
			treeHeader.FF7y(fraD.xraI.qESJ(32452));
			treeGrid.LYU6(new Qw3.kwG[] { treeHeader, treeSection });

			propertiesPanel = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Top, default(NrVy.prKz));
			propertiesPanel.Padding = new NrVy.prKz(16, 0);

			propertiesSection = new kWb.uWV(fraD.xraI.qESJ(178820), true, false, (s2d.o23)null);
			propertiesSection.Content = propertiesPanel;
			propertiesSection.UY3z(true);
			propertiesSection.iYQg(Quaratia.Platform.BorderStyle.None);
			propertiesSection.SYhT((System.EventHandler<N7s.v7P>)OnPaintEmptyProperties);

			var propertiesGrid = new GridDefinitions.GridDefinition(new[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star }, new[] { GridSizing.GridSize.Star });
			propertiesGrid.vYrz(15);
			var propertiesHeader = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(178856)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true);
			propertiesHeader.Font = headerFont;
			propertiesHeader.PYL2(new NrVy.prKz(16, 10, 16, 0));
			propertiesHeader.FF7y(fraD.xraI.qESJ(32452));
			propertiesGrid.LYU6(new Qw3.kwG[] { propertiesHeader, propertiesSection });

			rootGrid.LYU6(new Qw3.kwG[] {
				new GCp.tCM(true),
				addTabs,
				new GCp.tCM(true),
				treeGrid,
				new GCp.tCM(true),
				propertiesGrid,
				new GCp.tCM(true)
			});
			Content = rootGrid;
		}

		/// <summary>
		/// Only emptyIndicator is released here; the tree is detached and disposed in OnClosed.
		/// </summary>
		public override void Dispose() {
			emptyIndicator?.Dispose();
			base.Dispose();
		}

		void AddEventSections() {
			if (!FHt.jHD.L2ec(Model.bg16())) {
				return;
			}
			foreach (var p in Quaratia.DocumentModel.Interaction.IxEvent.GroupEventType(
				Model.bg16(),
				Model.Ig1J()
			)) {
				AddEventSection(title: p.Key, types: p.Value, localDataFactory: Model.Ig1J());
			}
		}

		void AddEventSection(string title, IEnumerable<Quaratia.Constants.IxEventType> types, gR7.TR5 localDataFactory) {
			// Reuses the sequence when it is already an array, so it is not enumerated twice. A
			// group gets its title item only when the L2ec check on its types passes.
			var eventTypes = types as Quaratia.Constants.IxEventType[] ?? types.ToArray();
			if (FHt.jHD.L2ec(eventTypes)) {
				eventList.QYYP().rYnK(
					znZ.VnB.VZ9.fOod(title)
				);
				foreach (var t in eventTypes) {
					eventList.QYYP().rYnK(
						new znZ.VnB.VZ9(
							t,
							false,
							localDataFactory
						)
					);
				}
			}
		}

		/// <summary>
		/// Text and relayout are written only when the tree's text has changed, which avoids a
		/// layout pass on every tree edit.
		/// </summary>
		void UpdateTreeText() {
			string text = interactionTree.r7qq();
			if (interactionTree.kFr0() != text) {
				interactionTree.xFEv(text);
				treeGrid.xFEv(text);
				treeGrid.WYUT(false, false);
			}
		}

		/// <summary>
		/// A click takes one of three paths, chosen by EOo6, HOoo and MOoT. Items passing EOo6 call
		/// W7gY with iOoK when HOoo is set, or k7gq with GOoQ when MOoT is clear. All other items
		/// pass the result of Model.Rgef to TjQs and then call wfB. In every case the event is
		/// marked handled.
		/// </summary>
		void OnEventItemClicked(object sender, M52.L5O<znZ.VnB.VZ9> e) {
			znZ.VnB.VZ9 item = e.GqF3();
			if (item.EOo6()) {
				if (item.HOoo) {
					interactionTree.W7gY(
						item.iOoK
					);
				} else if (!item.MOoT) {
					interactionTree.k7gq(
						item.GOoQ
					);
				}
			} else {
				var result = Model.Rgef(
					item.GOoQ
				);
				interactionTree.TjQs(
					result
				);
				interactionTree.wfB();
			}
			e.IqF5(true);
		}

		public override void OnPaint(N7s.v7P args) {
			base.OnPaint(
				args
			);
			// Draws two 1-wide border lines in the primary border colour, each between two points
			// taken from rootGrid's bounds.
			var bounds = rootGrid.YYQa();
			{
				lrbk.FrbA e = args.OqSN();
				e.dF52(
					hOX.TOf.Uqam().PrimaryBorderColor.cnQc(1),
					bounds.OFWM(),
					bounds.lFWF()
				);
			}
			{
				lrbk.FrbA e = args.OqSN();
				e.dF52(
					hOX.TOf.Uqam().PrimaryBorderColor.cnQc(1),
					bounds.GFWh(),
					bounds.YFWe()
				);
			}
		}

		public void vGAz() {
			interactionTree?.dFdO();
		}

		public void AG6r() {
			// Recomputes each event item's kOos flag as "the model lookup returned null".
			// Raised-event items look up by UOof and iOoK, and the others by GOoQ with empty ids.
			// Runs on load and after each tree item change.
			foreach (var p in eventList.Items) {
				if (p.HOoo) {
					p.kOos(Model.egeP(p.UOof, p.iOoK) == null);
				} else {
					p.kOos(Model.rgex(p.GOoQ, Guid.Empty, Guid.Empty) == null);
				}
			}
		}

		void OnActionItemClicked(object sender, M52.L5O<eCr.MCy> e) {
			// With no selected node, the click is ignored and left unhandled.
			if (interactionTree.fZq() == null) {
				return;
			}
			// The item text is a display name, so it is mapped back with Unlocalize, the
			// counterpart of the Localize call used when the list was filtered.
			var type = Quaratia.DocumentModel.Expressions.IxConstants.Unlocalize(
				e.GqF3().Text
			);
			var selected = interactionTree.fZq();
			var target = Mkh.gkk.Rav.roA.wO8M(
				interactionTree.Efn(
					selected
				),
				true
			);
			interactionTree.U7g9(type, target);
			e.IqF5(true);
		}

		void OnClosed(object sender, f5i.F5X e) {
			// The model is detached inside the scope returned by q7gj, which the using block ends,
			// before the tree itself is disposed.
			using (interactionTree.q7gj()) {
				interactionTree.dFIp(null);
			}
			interactionTree.Dispose();
		}

		void OnLoaded(object sender, EventArgs e) {
			AG6r();
			// Guid.Empty means no event should be preselected.
			if (SelectedEventId != Guid.Empty) {
				interactionTree.jZY(
					interactionTree.DfY(
						SelectedEventId
					)
				);
			}
			interactionTree.wfB();
		}

		void OnGotFocus(object sender, EventArgs e) {
			interactionTree.Focus();
		}

		/// <summary>
		/// Commits the changed item, if any, before refreshing the item flags and the tree text, so
		/// both see the committed state.
		/// </summary>
		void OnTreeItemChanged(object sender, C5a.j5B<CL3.EditBase> e) {
			var item = e.Value;
			if (item != null) {
				item.Commit();
			}
			AG6r();
			interactionTree.kfT(false);
			UpdateTreeText();
		}

		void OnTreeItemsChanged(object sender, EventArgs e) { }

		void ShowEventsPage() {
			addTabs.vYmO(0);
		}

		void ShowActionsPage() {
			addTabs.vYmO(1);
		}

		/// <summary>
		/// No selection shows the events page and clears the panel. A selection shows the actions
		/// page. A node that is not a Ykp.GkM also leaves the panel empty. The accessor cast throws
		/// InvalidCastException if it is not an xkQ.dkm. The section is re-laid out in every case.
		/// </summary>
		void OnSelectionChanged(object sender, EventArgs e) {
			if (interactionTree.fZq() == null) {
				ShowEventsPage();
				propertiesPanel.Content = null;
			} else {
				ShowActionsPage();
				Ykp.GkM node = interactionTree.fZq() as Ykp.GkM;
				if (node == null) {
					propertiesPanel.Content = null;
				} else {
					xkQ.dkm editor = (xkQ.dkm)node.CreateAccessor();
					editor.R7Yl();
					propertiesPanel.Content = editor.r7YA();
				}
			}
			propertiesSection.WYUT(false, false);
		}

		void OnPaintEmptyTree(object sender, N7s.v7P e) {
			// Draws only when oTT() returns 0.
			if (interactionTree.oTT() != 0) {
				return;
			}
			// A 7x5 triangle at (16,32), rotated -90. The hint text starts 5 to the right of it at
			// y=28, and two placeholder blocks follow, the first 10 below the text and the second
			// 24 below the first.
			var arrowBounds = new DrxM.prxs(16, 32, 7, 5);
			var arrow = ShapeGeometry.ShapePath.Triangle(arrowBounds, -90, null);
			{
				lrbk.FrbA g = e.OqSN();
				g.kFQ9(hOX.TOf.Uqam().PrimaryTextColor.mnQn(), arrow);
			}
			var textBounds = new DrxM.prxs(arrowBounds.Right + 5, 28, interactionTree.Width, 20);
			{
				lrbk.FrbA g = e.OqSN();
				g.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(178894)), B7o.O78.cq50().EqHg(), hOX.TOf.Uqam().PrimaryTextColor.mnQn(), textBounds);
			}
			var bottom = PaintPlaceholderRows(e.OqSN(), textBounds.Bottom + 10);
			PaintPlaceholderRows(e.OqSN(), bottom + 24);
		}

		void OnPaintEmptyProperties(object sender, N7s.v7P e) {
			// Example with a panel width of 300 and padding left 16 and width 32: block is
			// (16,20,268,90), line is (16,127,160.8,20), shortLine is (16,164,64.32,20) and
			// longLine is (90.32,164,120.6,20).
			if (propertiesPanel.Content != null) {
				return;
			}
			DrxM.prxs block, line, shortLine, longLine;
			lrbk.FrbA g = e.OqSN();
			block = new DrxM.prxs(
				propertiesPanel.Padding.Left,
				20,
				propertiesPanel.Width - propertiesPanel.Padding.Width,
				90
			);
			line = new DrxM.prxs(
				block.X,
				block.Bottom + 17,
				block.Width * 0.6,
				20
			);
			shortLine = new DrxM.prxs(
				line.X,
				line.Bottom + 17,
				line.Width * 0.4,
				20
			);
			longLine = new DrxM.prxs(
				shortLine.Right + 10,
				shortLine.Y,
				line.Width * 0.75,
				20
			);
			g.FFQD(PlaceholderFill, block);
			g.FFQD(PlaceholderFill, line);
			g.FFQD(PlaceholderFill, shortLine);
			g.FFQD(PlaceholderFill, longLine);
		}

		/// <summary>
		/// Draws three bars on one row and two on a row 17 below, and returns the bottom of the
		/// lower row so the caller can stack another block. With a tree width of 400, w is 140. The
		/// bars start at x 16, 166 and 232 with widths 140, 56 and 112, then 16 and 82 with widths
		/// 56 and 168, and the result is top+57.
		/// </summary>
		double PaintPlaceholderRows(lrbk.FrbA g, double top) {
			var w = interactionTree.Width * 0.35;
			DrxM.prxs p1 = new DrxM.prxs(
				16,
				top,
				w,
				20
			);
			DrxM.prxs p2 = new DrxM.prxs(
				p1.Right + 10,
				p1.Y,
				w * 0.4,
				20
			);
			DrxM.prxs p3 = new DrxM.prxs(
				p2.Right + 10,
				p1.Y,
				w * 0.8,
				20
			);
			DrxM.prxs p4 = new DrxM.prxs(
				16,
				p1.Bottom + 17,
				w * 0.4,
				20
			);
			DrxM.prxs p5 = new DrxM.prxs(
				p4.Right + 10,
				p4.Y,
				w * 1.2,
				20
			);
			g.cFQL(
				PlaceholderFill,
				new[] {
					p1,
					p2,
					p3,
					p4,
					p5
				}
			);
			return p5.Bottom;
		}

		/// <summary>
		/// Throws InvalidCastException unless Model.Ig1J() is a ReferenceDiagramObject. Its package
		/// id and display name are combined with the info's name and id, and the item gets the same
		/// font as DefaultFont.
		/// </summary>
		znZ.VnB.VZ9 CreateRaisedEventItem(Quaratia.DocumentModel.Interaction.IxRaisedEventInfo info) {
			Guid referredPackageId;
			string displayName;
			{
				var g = (Quaratia.DocumentModel.Objects.ReferenceDiagramObject)Model.Ig1J();
				referredPackageId = g.ReferredPackageId;
				displayName = g.DisplayName;
			}
			{
				var p = new znZ.VnB.VZ9(
					info.Name,
					displayName,
					referredPackageId,
					info.RaisedEventInfoId,
					false
				);
				p.Font = B7o.O78.cq50().EqHg();
				return p;
			}
		}
	}
}
