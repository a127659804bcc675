using System;
using System.Collections.Generic;
using System.Linq;
using AxHn;
using MelsaVan.Models.Grid;
using nxH2;
using Quaratia.Platform;
using wxHE;
using IxHz = global::DocumentNames.DocumentNameProperty;

namespace ejI
{
	/// <summary>
	/// The notes-field dialog of build C (build B's twin is bvq.Ivu): it edits the project's note
	/// fields in place. The first tab holds the object annotation fields, the second the views
	/// over them and the third the page note fields. Texts whose build C id is not known from
	/// build C's own files are left empty. B's 95924 and 79806 (the type column, the text entry)
	/// are C's 96274 and 80194: C's HLf:751 and LxHj:480 hold 96274 where the readable
	/// FindReplaceDlg:709 and B's DocSerializer:500 hold 95924, and C's RMZ.28:232 holds 80194
	/// where B's AbstractNativeClient:55 holds 79806.
	/// </summary>
	public class rj1 : H4h.k4c
	{
		private static readonly global::Quaratia.RectD PanelMargin;

		private VxHh secondaryDocument;

		private NamespaceManager fields;

		private List<NameManager> views;

		private NameManager currentView;

		private VxHh document;

		private inW.lnD tabView;

		private GnV.JnP fieldsPage;

		private GnV.JnP columnsPage;

		private GnV.JnP viewsPage;

		private Qf6.QfZ addFieldList;

		private Eff.wfO moveFieldUpButton;

		private Eff.wfO moveFieldDownButton;

		private Eff.wfO deleteFieldButton;

		private k0J.s0k fieldGrid;

		private W0C.d0T listItemsEditor;

		private VnM.jni listItemsPanel;

		private VnM.jni listItemsPlaceholderPanel;

		private Eff.wfO moveColumnUpButton;

		private Eff.wfO moveColumnDownButton;

		private Eff.wfO deleteColumnButton;

		private QOo.LOY columnList;

		private Eff.wfO addViewButton;

		private Eff.wfO moveViewUpButton;

		private Eff.wfO moveViewDownButton;

		private Eff.wfO deleteViewButton;

		private QOo.LOY viewList;

		private GridTrackSizeList viewFieldsPanel;

		private Qf6.QfZ addViewFieldList;

		private Eff.wfO moveViewFieldUpButton;

		private Eff.wfO moveViewFieldDownButton;

		private Eff.wfO removeViewFieldButton;

		private k0J.s0k viewFieldGrid;

		/// <summary>
		/// Edits the client's project field sets: the object annotation field set and its views,
		/// and the page note field set. In page note mode the dialog opens on the page note fields.
		/// </summary>
		public rj1(hdw.Xdn client, bool pageNotesMode)
		{
			VxDz.txDm.oWct5B();
			this.BuildContent();
			this.SetSecondaryDocument(client.rCA5().PageFragmentAnnotationFieldSet);
			this.SetDocument(client.rCA5().DiagramObjectAnnotationFieldSet);
			if (pageNotesMode)
			{
				// The pages are fields, views, page note fields (see BuildContent).
				this.tabView.esb9(2);
			}
		}

		private VxHh GetSecondaryDocument()
		{
			return this.secondaryDocument;
		}

		/// <summary>
		/// The column list always shows the secondary document's fields, so it is rebuilt whenever
		/// that document changes.
		/// </summary>
		private void SetSecondaryDocument(VxHh value)
		{
			this.secondaryDocument = value;
			this.RefreshColumnList();
		}

		/// <summary>
		/// The edited field set; its views (ImI7) are what callers store back on OK.
		/// </summary>
		public VxHh BhII()
		{
			return this.document;
		}

		/// <summary>
		/// The document must not be null. The fields and view list are taken from it, and the
		/// dialog edits them in place.
		/// </summary>
		private void SetDocument(VxHh value)
		{
			this.document = value;
			this.fields = this.document.jmIH();
			this.views = this.document.ImI7();
			this.Reload();
		}

		private void BuildContent()
		{
			this.fieldsPage = this.CreateFieldsPage();
			this.columnsPage = this.CreateColumnsPage();
			this.viewsPage = this.CreateViewsPage();
			inW.lnD tabs = new inW.lnD(double.MinValue, true, LayoutAlignment.Center);
			tabs.MinimumSize = new global::Quaratia.SizeD(800.0, 485.0);
			tabs.asbR(new string[]
			{
				"",
				"",
				""
			});
			// Pages are matched to the tab titles above by position, so the two arrays must keep
			// the same order.
			tabs.Pages = new GnV.JnP[]
			{
				this.fieldsPage,
				this.viewsPage,
				this.columnsPage
			};
			this.tabView = tabs;
			base.Content = this.tabView;
		}

		private static V0H.TextLabel CreateLabel(ControlSize size, global::Quaratia.RectD margin)
		{
			V0H.TextLabel label = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			label.SetControlSize(size);
			label.Margin = margin;
			return label;
		}

		private static GridTrackSizeList CreateToolbar()
		{
			GridTrackSizeList toolbar = new GridTrackSizeList();
			toolbar.Margin = norratra.HtN.Current.yvSU();
			toolbar.cshi(10.0);
			toolbar.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit
			});
			toolbar.Oshq(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			return toolbar;
		}

		private static Tto.JnPProvider CreateFarHost(GnV.JnP content)
		{
			return new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Far,
				Content = content
			};
		}

		private static k0J.s0k CreateNameTypeGrid()
		{
			// Two columns: the name, then the type.
			k0J.s0k grid = new k0J.s0k();
			grid.Header = new string[]
			{
				"",
				hVv.VV2.DT1g(wxDc.FxDB.bJku(96274))
			};
			return grid;
		}

		private static string GetCellText(k0J.s0k grid, int column)
		{
			return ((V0H.TextLabel)grid.msMf(grid.YsTi(), column)).Text;
		}

		private static void ClearRows(k0J.s0k grid)
		{
			// Row 0 is removed as many times as there are rows, since each removal shifts the rest
			// up.
			int count = grid.Tsyt();
			for (int i = 0; i < count; i++)
			{
				grid.SsMW(0);
			}
		}

		private GridTrackSizeList CreateFieldsPage()
		{
			GridTrackSizeList page = this.CreatePageGrid(0.5, 0.5);
			V0H.TextLabel titleLabel = CreateLabel(ControlSize.RegularDoubleTall, new global::Quaratia.RectD(0.0, 0.0, 0.0, 10.0));
			GridTrackSizeList toolbar = CreateToolbar();
			GridTrackSizeList fieldsPanel = new GridTrackSizeList();
			fieldsPanel.Margin = rj1.PanelMargin;
			fieldsPanel.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			fieldsPanel.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			// The three entries stand for the text, select-list and number types, in this order;
			// OnAddFieldSelected reads the picked entry's position.
			THI.jH1 addFieldButton = new THI.jH1(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), new string[]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(80194)),
				"",
				""
			}, 44.0);
			this.addFieldList = addFieldButton.SelectList;
			this.addFieldList.Bs1I(new EventHandler<tvx.evs>(this.OnAddFieldSelected));
			this.moveFieldUpButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5.0);
			this.moveFieldUpButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37760));
			this.moveFieldUpButton.osDP(new EventHandler<C20.a2t>(this.OnMoveFieldUp));
			this.moveFieldDownButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5.0);
			this.moveFieldDownButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37778));
			this.moveFieldDownButton.osDP(new EventHandler<C20.a2t>(this.OnMoveFieldDown));
			this.deleteFieldButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5.0);
			this.deleteFieldButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37800));
			Tto.JnPProvider deleteFieldHost = CreateFarHost(this.deleteFieldButton);
			this.deleteFieldButton.osDP(new EventHandler<C20.a2t>(this.OnDeleteField));
			this.fieldGrid = CreateNameTypeGrid();
			// At least one row stays: the last field cannot be removed.
			this.fieldGrid.Asyg(1);
			this.fieldGrid.TextValidating += new EventHandler<tvx.evs>(this.OnFieldRenamed);
			this.fieldGrid.Bs0I += new EventHandler(this.OnFieldSelectionChanged);
			this.moveFieldUpButton.SetActive(this.fieldGrid.CanMoveUp);
			this.moveFieldDownButton.SetActive(this.fieldGrid.CanMoveDown);
			this.deleteFieldButton.SetActive(this.fieldGrid.CanRemove);
			this.fieldGrid.Ms0c(new EventHandler(this.UpdateMoveFieldUpButton));
			this.fieldGrid.qs0f(new EventHandler(this.UpdateMoveFieldDownButton));
			this.fieldGrid.ls0d(new EventHandler(this.UpdateDeleteFieldButton));
			toolbar.AddControls(new GnV.JnP[]
			{
				addFieldButton,
				this.moveFieldUpButton,
				this.moveFieldDownButton,
				deleteFieldHost
			});
			fieldsPanel.AddControls(new GnV.JnP[]
			{
				titleLabel,
				toolbar,
				this.fieldGrid
			});
			VnM.jni itemsPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			itemsPanel.Margin = rj1.PanelMargin;
			this.listItemsPanel = itemsPanel;
			V0H.TextLabel listItemsTitle = CreateLabel(ControlSize.RegularDoubleTall, new global::Quaratia.RectD(0.0, 0.0, 0.0, 10.0));
			V0H.TextLabel listItemsHint = CreateLabel(ControlSize.Regular, new global::Quaratia.RectD(0.0, 5.0, 0.0, 0.0));
			W0C.d0T editor = new W0C.d0T();
			editor.SvAJ(false);
			editor.MinimumSize = new global::Quaratia.SizeD(210.0, 208.0);
			editor.Margin = new global::Quaratia.RectD(0.0, 12.0, 0.0, 0.0);
			this.listItemsEditor = editor;
			this.listItemsEditor.IvAl(new EventHandler(this.OnListItemsChanged));
			this.listItemsPanel.AddControls(new GnV.JnP[]
			{
				listItemsTitle,
				listItemsHint,
				this.listItemsEditor
			});
			VnM.jni placeholderPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			placeholderPanel.Margin = rj1.PanelMargin;
			placeholderPanel.zsCZ(10.0);
			this.listItemsPlaceholderPanel = placeholderPanel;
			V0H.TextLabel placeholderTitle = CreateLabel(ControlSize.RegularDoubleTall, default(global::Quaratia.RectD));
			V0H.TextLabel placeholderHint = CreateLabel(ControlSize.Regular, new global::Quaratia.RectD(0.0, 5.0, 0.0, 0.0));
			this.listItemsPlaceholderPanel.AddControls(new GnV.JnP[]
			{
				placeholderTitle,
				placeholderHint
			});
			page.AddControls(new GnV.JnP[]
			{
				fieldsPanel,
				this.listItemsPlaceholderPanel
			});
			return page;
		}

		private void OnAddFieldSelected(object sender, tvx.evs args)
		{
			// A null selection can arrive when the list is reset below, so it is ignored here.
			if (args.nvgd() == null)
			{
				return;
			}
			// Entries are text, select list and number, in that order; anything else is text.
			int position = this.addFieldList.Items.ToList().IndexOf(args.nvgd());
			DocumentDataType type;
			if (position == 2)
			{
				type = DocumentDataType.Number;
			}
			else if (position == 1)
			{
				type = DocumentDataType.SelectList;
			}
			else
			{
				type = DocumentDataType.Text;
			}
			// The selection and caption are reset so the list keeps acting as a button, and
			// picking the same type again still raises a selection event.
			this.addFieldList.UskO(null);
			this.addFieldList.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
			// The default name is made unique against the existing field names.
			string name = norratra.HtN.Dvey("", this.fields.umlo(), false, false);
			this.fields.Nml4(name, type, "");
			this.RefreshFieldGrid();
			// Selects the last row and starts editing it, so the user can rename the new field
			// right away.
			this.fieldGrid.LsTg(this.fieldGrid.Tsyt() - 1);
			this.fieldGrid.usyT();
		}

		private void OnMoveFieldUp(object sender, C20.a2t args)
		{
			// The index is captured before the refresh, because RefreshFieldGrid clears and
			// refills the grid. The selection is restored one row up, and only when the move
			// reported success.
			int index = this.fieldGrid.YsTi();
			if (this.fields.NmlO(GetCellText(this.fieldGrid, 0), -1))
			{
				this.RefreshFieldGrid();
				this.fieldGrid.LsTg(index - 1);
			}
		}

		private void OnMoveFieldDown(object sender, C20.a2t args)
		{
			int index = this.fieldGrid.YsTi();
			if (this.fields.NmlO(GetCellText(this.fieldGrid, 0), 1))
			{
				this.RefreshFieldGrid();
				this.fieldGrid.LsTg(index + 1);
			}
		}

		private void OnDeleteField(object sender, C20.a2t args)
		{
			if (AppRuntime.AppHost.AskYesQuestion("", null))
			{
				this.fields.Hmlx(GetCellText(this.fieldGrid, 0));
				this.RefreshFieldGrid();
				// After a delete, the grid selection is cleared and the one-field hint is
				// re-evaluated.
				this.fieldGrid.LsTg(-1);
			}
		}

		private void OnFieldRenamed(object sender, tvx.evs args)
		{
			// The value stored under ksFi is the edited text, while cell.Text still holds the
			// committed name. Equal values mean nothing changed.
			V0H.TextLabel cell = (V0H.TextLabel)args.nvgd();
			string newName = fnN.xn3.AsF1<string>(cell, GnV.JnP.ksFi);
			string oldName = cell.Text;
			if (newName == oldName)
			{
				return;
			}
			string error;
			if (this.ValidateFieldName(newName, out error))
			{
				// Fields are keyed by name, and view rows show field names, so the view field grid
				// is refreshed after the rename.
				this.fields.wmlZ(oldName, newName);
				this.RefreshViewFieldGrid();
				cell.Text = newName;
			}
			else if (AppRuntime.AppHost.WarnResourceMissingQuestion(error))
			{
				args.IvgF(false);
			}
			else
			{
				fnN.xn3.TsF3<string>(cell, GnV.JnP.ksFi, oldName);
			}
		}

		/// <summary>
		/// Checks run in this order: empty, then the separator, then duplicate (case-sensitive). The
		/// first failure sets the message.
		/// </summary>
		private bool ValidateFieldName(string name, out string error)
		{
			if (string.IsNullOrEmpty(name))
			{
				error = "";
				return false;
			}
			if (name.Contains(wxDc.FxDB.bJku(29814)))
			{
				error = "";
				return false;
			}
			if (this.fields.umlo().Any(new Func<string, bool>(name.Equals)))
			{
				error = "";
				return false;
			}
			error = "";
			return true;
		}

		private void OnFieldSelectionChanged(object sender, EventArgs args)
		{
			int index;
			// Only the select-list type shows the list item editor.
			if (this.fieldGrid.YsTi() >= 0 && this.fields.KmlG(GetCellText(this.fieldGrid, 0)) == DocumentDataType.SelectList)
			{
				string name = GetCellText(this.fieldGrid, 0);
				string items = this.fields.gmlI(name);
				// The two panels share one slot on the page; IndexOfControl returns -1 when a
				// panel is not present, so the swap happens only once per change of type.
				index = this.fieldsPage.IndexOfControl(this.listItemsPlaceholderPanel);
				if (index > -1)
				{
					this.fieldsPage.RemoveControl(this.listItemsPlaceholderPanel);
					this.fieldsPage.InsertControl(index, this.listItemsPanel, true);
				}
				this.listItemsEditor.Text = items;
			}
			else
			{
				index = this.fieldsPage.IndexOfControl(this.listItemsPanel);
				if (index > -1)
				{
					this.fieldsPage.RemoveControl(this.listItemsPanel);
					this.fieldsPage.InsertControl(index, this.listItemsPlaceholderPanel, true);
				}
				// The editor is cleared so a later select-list field never shows stale items.
				this.listItemsEditor.Text = "";
			}
		}

		private void OnListItemsChanged(object sender, EventArgs args)
		{
			// Every edit is written straight back to the selected field's list items. Nothing is
			// written when no row is selected.
			if (this.fieldGrid.usTS() != null)
			{
				this.fields.amll(GetCellText(this.fieldGrid, 0), this.listItemsEditor.Text);
			}
		}

		private void UpdateMoveFieldUpButton(object sender, EventArgs args)
		{
			this.moveFieldUpButton.SetActive(this.fieldGrid.CanMoveUp);
		}

		private void UpdateMoveFieldDownButton(object sender, EventArgs args)
		{
			this.moveFieldDownButton.SetActive(this.fieldGrid.CanMoveDown);
		}

		private void UpdateDeleteFieldButton(object sender, EventArgs args)
		{
			this.deleteFieldButton.SetActive(this.fieldGrid.CanRemove);
		}

		private void RefreshFieldGrid()
		{
			ClearRows(this.fieldGrid);
			foreach (string current in this.fields.umlo())
			{
				this.fieldGrid.MsMu(new string[]
				{
					current,
					""
				});
			}
			this.RefreshViewFieldGrid();
		}

		/// <summary>
		/// The grids are rebuilt from the fields and views that SetDocument just assigned.
		/// RefreshFieldGrid also refreshes the view field grid.
		/// </summary>
		private void Reload()
		{
			this.fieldGrid.fsh5(0, true);
			this.RefreshFieldGrid();
			this.RefreshViewList();
		}

		private GridTrackSizeList CreateColumnsPage()
		{
			GridTrackSizeList page = this.CreatePageGrid(1.0, 0.0);
			GridTrackSizeList columnsPanel = new GridTrackSizeList();
			columnsPanel.Margin = new global::Quaratia.RectD(15.0);
			columnsPanel.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			columnsPanel.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			V0H.TextLabel titleLabel = CreateLabel(ControlSize.RegularDoubleTall, default(global::Quaratia.RectD));
			V0H.TextLabel hintLabel = CreateLabel(ControlSize.Small, new global::Quaratia.RectD(0.0, 5.0, 0.0, 10.0));
			GridTrackSizeList toolbar = CreateToolbar();
			gfv.Wf2 addColumnButton = new gfv.Wf2(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5.0);
			addColumnButton.osDP(new EventHandler<C20.a2t>(this.OnAddColumn));
			this.moveColumnUpButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5.0);
			this.moveColumnUpButton.osDP(new EventHandler<C20.a2t>(this.OnMoveColumnUp));
			this.moveColumnDownButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5.0);
			this.moveColumnDownButton.osDP(new EventHandler<C20.a2t>(this.OnMoveColumnDown));
			this.deleteColumnButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5.0);
			Tto.JnPProvider deleteColumnHost = CreateFarHost(this.deleteColumnButton);
			this.deleteColumnButton.osDP(new EventHandler<C20.a2t>(this.OnDeleteColumn));
			QOo.LOY list = new QOo.LOY();
			list.MultiSelect = true;
			list.MinimumItemCount = 1;
			this.columnList = list;
			this.columnList.TextValidating += new EventHandler<tvx.evs>(this.OnColumnRenamed);
			this.moveColumnUpButton.SetActive(this.columnList.CanMoveUp);
			this.moveColumnDownButton.SetActive(this.columnList.CanMoveDown);
			this.deleteColumnButton.SetActive(this.columnList.CanRemove);
			this.columnList.CanMoveUpChanged += new EventHandler(this.UpdateMoveColumnUpButton);
			this.columnList.CanMoveDownChanged += new EventHandler(this.UpdateMoveColumnDownButton);
			this.columnList.CanRemoveChanged += new EventHandler(this.UpdateDeleteColumnButton);
			toolbar.AddControls(new GnV.JnP[]
			{
				addColumnButton,
				this.moveColumnUpButton,
				this.moveColumnDownButton,
				deleteColumnHost
			});
			columnsPanel.AddControls(new GnV.JnP[]
			{
				titleLabel,
				hintLabel,
				toolbar,
				this.columnList
			});
			page.AddControl(columnsPanel, true);
			return page;
		}

		private void UpdateMoveColumnUpButton(object sender, EventArgs args)
		{
			this.moveColumnUpButton.SetActive(this.columnList.CanMoveUp);
		}

		private void UpdateMoveColumnDownButton(object sender, EventArgs args)
		{
			this.moveColumnDownButton.SetActive(this.columnList.CanMoveDown);
		}

		private void UpdateDeleteColumnButton(object sender, EventArgs args)
		{
			this.deleteColumnButton.SetActive(this.columnList.CanRemove);
		}

		/// <summary>
		/// Columns are fields of the secondary document. A new column is always Text, with a unique
		/// default name, and is then selected and put into editing.
		/// </summary>
		private void OnAddColumn(object sender, C20.a2t args)
		{
			NamespaceManager columns = this.GetSecondaryDocument().jmIH();
			columns.Nml4(norratra.HtN.Dvey("", columns.umlo(), false, false), DocumentDataType.Text, "");
			this.RefreshColumnList();
			this.columnList.SelectedIndex = this.columnList.GetItemCount() - 1;
			this.columnList.EditSelectedItem(null);
		}

		private void OnMoveColumnUp(object sender, C20.a2t args)
		{
			// The index is read before RefreshColumnList rebuilds the list, so the selection can
			// be restored after the move.
			int index = this.columnList.SelectedIndex;
			if (this.GetSecondaryDocument().jmIH().NmlO(this.columnList.SelectedItem.Text, -1))
			{
				this.RefreshColumnList();
				this.columnList.SelectedIndex = index - 1;
			}
		}

		private void OnMoveColumnDown(object sender, C20.a2t args)
		{
			int index = this.columnList.SelectedIndex;
			if (this.GetSecondaryDocument().jmIH().NmlO(this.columnList.SelectedItem.Text, 1))
			{
				this.RefreshColumnList();
				this.columnList.SelectedIndex = index + 1;
			}
		}

		private void OnDeleteColumn(object sender, C20.a2t args)
		{
			if (AppRuntime.AppHost.AskYesQuestion("", null))
			{
				this.GetSecondaryDocument().jmIH().Hmlx(this.columnList.SelectedItem.Text);
				this.RefreshColumnList();
				// After a delete, the column list selection and the delete hint are reset.
				this.columnList.SelectedIndex = -1;
			}
		}

		private void RefreshColumnList()
		{
			this.columnList.BeginUpdate();
			this.columnList.Clear();
			this.columnList.ItemTexts = this.GetSecondaryDocument().jmIH().umlo();
			this.columnList.EndUpdate();
		}

		private void OnColumnRenamed(object sender, tvx.evs args)
		{
			V0H.TextLabel cell = (V0H.TextLabel)args.nvgd();
			string newName = fnN.xn3.AsF1<string>(cell, GnV.JnP.ksFi);
			string oldName = cell.Text;
			if (newName == oldName)
			{
				return;
			}
			string error;
			if (this.ValidateColumnName(newName, out error))
			{
				this.GetSecondaryDocument().jmIH().wmlZ(oldName, newName);
				cell.Text = newName;
			}
			else if (AppRuntime.AppHost.WarnResourceMissingQuestion(error))
			{
				args.IvgF(false);
			}
			else
			{
				fnN.xn3.TsF3<string>(cell, GnV.JnP.ksFi, oldName);
			}
		}

		/// <summary>
		/// The same as ValidateFieldName, against the secondary document's fields.
		/// </summary>
		private bool ValidateColumnName(string name, out string error)
		{
			if (string.IsNullOrEmpty(name))
			{
				error = "";
				return false;
			}
			if (name.Contains(wxDc.FxDB.bJku(29814)))
			{
				error = "";
				return false;
			}
			if (this.GetSecondaryDocument().jmIH().umlo().Any(new Func<string, bool>(name.Equals)))
			{
				error = "";
				return false;
			}
			error = "";
			return true;
		}

		private GridTrackSizeList CreateViewsPage()
		{
			GridTrackSizeList page = this.CreatePageGrid(0.5, 0.5);
			GridTrackSizeList viewsPanel = new GridTrackSizeList();
			viewsPanel.Margin = rj1.PanelMargin;
			viewsPanel.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			viewsPanel.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			V0H.TextLabel titleLabel = CreateLabel(ControlSize.RegularDoubleTall, default(global::Quaratia.RectD));
			V0H.TextLabel hintLabel = CreateLabel(ControlSize.Small, new global::Quaratia.RectD(0.0, 5.0, 0.0, 10.0));
			GridTrackSizeList toolbar = CreateToolbar();
			this.addViewButton = new gfv.Wf2(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5.0);
			this.addViewButton.osDP(new EventHandler<C20.a2t>(this.OnAddView));
			this.moveViewUpButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5.0);
			this.moveViewUpButton.osDP(new EventHandler<C20.a2t>(this.OnMoveViewUp));
			this.moveViewDownButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5.0);
			this.moveViewDownButton.osDP(new EventHandler<C20.a2t>(this.OnMoveViewDown));
			this.deleteViewButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5.0);
			Tto.JnPProvider deleteViewHost = CreateFarHost(this.deleteViewButton);
			this.deleteViewButton.osDP(new EventHandler<C20.a2t>(this.OnDeleteView));
			QOo.LOY list = new QOo.LOY();
			list.MultiSelect = true;
			this.viewList = list;
			this.viewList.SelectionChanged += new EventHandler(this.OnViewSelectionChanged);
			this.viewList.TextValidating += new EventHandler<tvx.evs>(this.OnViewRenamed);
			this.moveViewUpButton.SetActive(this.viewList.CanMoveUp);
			this.moveViewDownButton.SetActive(this.viewList.CanMoveDown);
			this.deleteViewButton.SetActive(this.viewList.CanRemove);
			this.viewList.CanMoveUpChanged += new EventHandler(this.UpdateMoveViewUpButton);
			this.viewList.CanMoveDownChanged += new EventHandler(this.UpdateMoveViewDownButton);
			this.viewList.CanRemoveChanged += new EventHandler(this.UpdateDeleteViewButton);
			this.viewFieldsPanel = this.CreateViewFieldsPanel();
			toolbar.AddControls(new GnV.JnP[]
			{
				this.addViewButton,
				this.moveViewUpButton,
				this.moveViewDownButton,
				deleteViewHost
			});
			viewsPanel.AddControls(new GnV.JnP[]
			{
				titleLabel,
				hintLabel,
				toolbar,
				this.viewList
			});
			page.AddControls(new GnV.JnP[]
			{
				viewsPanel,
				this.viewFieldsPanel
			});
			return page;
		}

		private GridTrackSizeList CreateViewFieldsPanel()
		{
			GridTrackSizeList panel = new GridTrackSizeList();
			panel.Margin = new global::Quaratia.RectD(15.0, 15.0, 15.0, 0.0);
			panel.Oshq(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			panel.nshJ(new GridTrackSize[]
			{
				GridTrackSize.Fit,
				GridTrackSize.Fit,
				GridTrackSize.OneProportion
			});
			panel.SetActive(false);
			V0H.TextLabel titleLabel = CreateLabel(ControlSize.RegularDoubleTall, new global::Quaratia.RectD(0.0, 0.0, 0.0, 10.0));
			GridTrackSizeList toolbar = CreateToolbar();
			THI.jH1 addViewFieldButton = new THI.jH1(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), (IEnumerable<string>)null, 44.0);
			this.addViewFieldList = addViewFieldButton.SelectList;
			this.addViewFieldList.Bs1I(new EventHandler<tvx.evs>(this.OnAddViewFieldSelected));
			this.moveViewFieldUpButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5.0);
			this.moveViewFieldUpButton.osDP(new EventHandler<C20.a2t>(this.OnMoveViewFieldUp));
			this.moveViewFieldDownButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5.0);
			this.moveViewFieldDownButton.osDP(new EventHandler<C20.a2t>(this.OnMoveViewFieldDown));
			this.removeViewFieldButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5.0);
			Tto.JnPProvider removeViewFieldHost = CreateFarHost(this.removeViewFieldButton);
			this.removeViewFieldButton.osDP(new EventHandler<C20.a2t>(this.OnRemoveViewField));
			k0J.s0k grid = CreateNameTypeGrid();
			grid.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 15.0);
			this.viewFieldGrid = grid;
			this.moveViewFieldUpButton.SetActive(this.viewFieldGrid.CanMoveUp);
			this.moveViewFieldDownButton.SetActive(this.viewFieldGrid.CanMoveDown);
			this.removeViewFieldButton.SetActive(this.viewFieldGrid.CanRemove);
			this.viewFieldGrid.Ms0c(new EventHandler(this.UpdateMoveViewFieldUpButton));
			this.viewFieldGrid.qs0f(new EventHandler(this.UpdateMoveViewFieldDownButton));
			this.viewFieldGrid.ls0d(new EventHandler(this.UpdateRemoveViewFieldButton));
			toolbar.AddControls(new GnV.JnP[]
			{
				addViewFieldButton,
				this.moveViewFieldUpButton,
				this.moveViewFieldDownButton,
				removeViewFieldHost
			});
			panel.AddControls(new GnV.JnP[]
			{
				titleLabel,
				toolbar,
				this.viewFieldGrid
			});
			return panel;
		}

		private void OnAddView(object sender, C20.a2t args)
		{
			// A new view starts with no fields, and its name is made unique against the existing
			// view names. It is added to the document's view list directly, so the change is live
			// without any separate save step.
			NameManager value = new NameManager(this.document.Vmsi(), norratra.HtN.Dvey("", this.GetViewNames(), false, false), this.fields);
			this.views.Add(value);
			this.RefreshViewList();
			this.viewList.SelectedIndex = this.viewList.GetItemCount() - 1;
			this.viewList.EditSelectedItem(null);
		}

		private void OnMoveViewUp(object sender, C20.a2t args)
		{
			NameManager view = this.FindView(this.viewList.SelectedItem.Text);
			int index = this.views.IndexOf(view);
			// Index 0 is already first, and -1 means the name was not found; both leave the list
			// unchanged.
			if (index > 0)
			{
				int newIndex = index - 1;
				this.views.Remove(view);
				this.views.Insert(newIndex, view);
				this.RefreshViewList();
				this.viewList.SelectedIndex = newIndex;
			}
		}

		private void OnMoveViewDown(object sender, C20.a2t args)
		{
			NameManager view = this.FindView(this.viewList.SelectedItem.Text);
			int index = this.views.IndexOf(view);
			// The last view has nowhere to move, so it is left as is.
			if (index < this.views.Count - 1)
			{
				int newIndex = index + 1;
				this.views.Remove(view);
				this.views.Insert(newIndex, view);
				this.RefreshViewList();
				this.viewList.SelectedIndex = newIndex;
			}
		}

		private void OnDeleteView(object sender, C20.a2t args)
		{
			if (AppRuntime.AppHost.AskYesQuestion("", null))
			{
				this.views.Remove(this.FindView(this.viewList.SelectedItem.Text));
				this.RefreshViewList();
				this.viewList.SelectedIndex = -1;
			}
		}

		private void OnViewSelectionChanged(object sender, EventArgs args)
		{
			// The view fields panel is enabled only while a view is selected, which keeps
			// currentView non-null in its handlers.
			bool hasSelection = this.viewList.SelectedIndex >= 0;
			if (hasSelection)
			{
				this.currentView = this.FindView(this.viewList.SelectedItem.Text);
				this.RefreshViewFieldGrid();
			}
			else
			{
				this.currentView = null;
			}
			this.viewFieldsPanel.SetActive(hasSelection);
			// Clears the selection in the view field grid after the grid has been refilled.
			this.viewFieldGrid.LsTg(-1);
		}

		private void OnViewRenamed(object sender, tvx.evs args)
		{
			V0H.TextLabel cell = (V0H.TextLabel)args.nvgd();
			string newName = fnN.xn3.AsF1<string>(cell, GnV.JnP.ksFi);
			string oldName = cell.Text;
			if (newName == oldName)
			{
				return;
			}
			string error;
			if (this.ValidateViewName(newName, out error))
			{
				// Names are unique by validation, so FindView finds exactly this view.
				this.FindView(oldName).Name = newName;
				cell.Text = newName;
			}
			else if (AppRuntime.AppHost.WarnResourceMissingQuestion(error))
			{
				args.IvgF(false);
			}
			else
			{
				fnN.xn3.TsF3<string>(cell, GnV.JnP.ksFi, oldName);
			}
		}

		private bool ValidateViewName(string name, out string error)
		{
			if (string.IsNullOrEmpty(name))
			{
				error = "";
				return false;
			}
			if (name.Contains(wxDc.FxDB.bJku(38276)))
			{
				error = "";
				return false;
			}
			if (this.GetViewNames().Any(new Func<string, bool>(name.Equals)))
			{
				error = "";
				return false;
			}
			error = "";
			return true;
		}

		/// <summary>
		/// Returns the first view with that exact name, or null when there is none.
		/// </summary>
		private NameManager FindView(string name)
		{
			foreach (NameManager current in this.views)
			{
				if (current.Name == name)
				{
					return current;
				}
			}
			return null;
		}

		private void OnAddViewFieldSelected(object sender, tvx.evs args)
		{
			if (args.nvgd() == null)
			{
				return;
			}
			// The add list offers only fields not already in the current view, so a field is never
			// added twice.
			this.currentView.cmIX(this.fields.aml1(args.nvgd().Text));
			this.RefreshViewFieldGrid();
			this.addViewFieldList.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
		}

		private void OnMoveViewFieldUp(object sender, C20.a2t args)
		{
			// The field is looked up by the name in column 0. The grid is refilled and reselected
			// only when the view reports that the move happened.
			int index = this.viewFieldGrid.YsTi();
			MxHm.ItemType field = this.fields.aml1(GetCellText(this.viewFieldGrid, 0));
			if (this.currentView.ImIL(field, -1))
			{
				this.RefreshViewFieldGrid();
				this.viewFieldGrid.LsTg(index - 1);
			}
		}

		private void OnMoveViewFieldDown(object sender, C20.a2t args)
		{
			int index = this.viewFieldGrid.YsTi();
			MxHm.ItemType field = this.fields.aml1(GetCellText(this.viewFieldGrid, 0));
			if (this.currentView.ImIL(field, 1))
			{
				this.RefreshViewFieldGrid();
				this.viewFieldGrid.LsTg(index + 1);
			}
		}

		private void OnRemoveViewField(object sender, C20.a2t args)
		{
			string name = GetCellText(this.viewFieldGrid, 0);
			this.currentView.mmIj(this.fields.aml1(name));
			this.RefreshViewFieldGrid();
			this.viewFieldGrid.LsTg(-1);
		}

		private void UpdateMoveViewFieldDownButton(object sender, EventArgs args)
		{
			this.moveViewFieldDownButton.SetActive(this.viewFieldGrid.CanMoveDown);
		}

		private void UpdateMoveViewFieldUpButton(object sender, EventArgs args)
		{
			this.moveViewFieldUpButton.SetActive(this.viewFieldGrid.CanMoveUp);
		}

		private void UpdateRemoveViewFieldButton(object sender, EventArgs args)
		{
			this.removeViewFieldButton.SetActive(this.viewFieldGrid.CanRemove);
		}

		private void UpdateMoveViewUpButton(object sender, EventArgs args)
		{
			this.moveViewUpButton.SetActive(this.viewList.CanMoveUp);
		}

		private void UpdateMoveViewDownButton(object sender, EventArgs args)
		{
			this.moveViewDownButton.SetActive(this.viewList.CanMoveDown);
		}

		private void UpdateDeleteViewButton(object sender, EventArgs args)
		{
			this.deleteViewButton.SetActive(this.viewList.CanRemove);
		}

		private void RefreshViewList()
		{
			this.viewList.BeginUpdate();
			this.viewList.Clear();
			this.viewList.ItemTexts = this.GetViewNames();
			this.viewList.EndUpdate();
		}

		/// <summary>
		/// The query is lazy, so it reads the views as they are each time it is enumerated.
		/// </summary>
		private IEnumerable<string> GetViewNames()
		{
			return from view in this.views
			select view.Name;
		}

		/// <summary>
		/// When no view is selected, the grid stays empty and the add list keeps its previous
		/// entries.
		/// </summary>
		private void RefreshViewFieldGrid()
		{
			ClearRows(this.viewFieldGrid);
			if (this.currentView != null)
			{
				foreach (IxHz field in this.currentView.pmlh())
				{
					this.viewFieldGrid.MsMu(new string[]
					{
						field.Name,
						""
					});
				}
				// The available names are recomputed after each change, so fields just added to or
				// removed from the view are reflected.
				this.addViewFieldList.Ms3A(this.GetAvailableFieldNames());
			}
		}

		private IEnumerable<string> GetAvailableFieldNames()
		{
			// Returns fields of the document that are not in the current view. It needs
			// currentView to be non-null.
			return this.fields.cmld().Where(new Func<IxHz, bool>(this.IsNotInCurrentView)).Select((IxHz p) => p.Name);
		}

		/// <summary>
		/// With a secondColumn of 0 the page has a single column. For example, (0.5, 0.5) splits
		/// the width equally, while (1.0, 0.0) gives one full-width column.
		/// </summary>
		private GridTrackSizeList CreatePageGrid(double firstColumn, double secondColumn)
		{
			GridTrackSizeList grid = new GridTrackSizeList();
			grid.nshJ(new GridTrackSize[]
			{
				GridTrackSize.OneProportion
			});
			grid.cshi(20.0);
			if (secondColumn > 0.0)
			{
				grid.Oshq(new GridTrackSize[]
				{
					GridTrackSize.Proportional(firstColumn, double.MinValue, double.MaxValue),
					GridTrackSize.Proportional(secondColumn, double.MinValue, double.MaxValue)
				});
			}
			else
			{
				grid.Oshq(new GridTrackSize[]
				{
					GridTrackSize.Proportional(firstColumn, double.MinValue, double.MaxValue)
				});
			}
			return grid;
		}

		/// <summary>
		/// VxDz.txDm.oWct5B runs before any static field is assigned.
		/// </summary>
		static rj1()
		{
			VxDz.txDm.oWct5B();
			rj1.PanelMargin = new global::Quaratia.RectD(15.0);
		}

		private bool IsNotInCurrentView(IxHz field)
		{
			return !this.currentView.fmIp(field);
		}
	}
}
