/*
 * Edits the field definitions, views and columns of a document in a three-tab panel. BuildContent
 * assembles it from one builder method per page. The fields page works on the DocumentDataList
 * taken from the assigned document, the views page on that document's list of hrNc objects, and
 * the columns page on the field list of the secondary document. Each toolbar handler changes the
 * model first, then rebuilds the matching grid or list through a Refresh method and re-selects the
 * affected row. Renames pass a Validate method before the model changes, and the move and delete
 * buttons receive VYLW values from their grid or list whenever it reports a change. l7sc needs the
 * pages to exist first, because Reload fills the grids they create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using aWF;
using ANq;
using Quaratia.Platform;
using B5z;
using cwp;
using CwZ;
using WeakEvents;
using DfF;
using eCr;
using fraD;
using H29;
using GridSizing;
using hrN1;
using hrNL;
using mCA;
using mEc;
using NrVy;
using DocumentDataNames;
using P57;
using pCw;
using DocumentDataItems;
using Qw3;
using rCi;
using sO9;
using sWC;
using t7O;
using U75;
using OldDocumentDatas;
using GridDefinitions;
using wWE;
using xrnm;

namespace bvq
{
	public class Ivu : hEL
	{
		/// <summary>
		/// Uniform 15-unit margin assigned in the static constructor and shared by the fields,
		/// list-items, placeholder and views panels.
		/// </summary>
		private static readonly prKz PanelMargin;

		/// <summary>
		/// Document whose field list the columns page edits; every column handler reads it through
		/// v7sg, so it must be set before a column button is used.
		/// </summary>
		private erNt secondaryDocument;

		/// <summary>
		/// Field list of document, cached by l7sc; the field handlers change it, and the same
		/// object is handed to each new view and read by the view-field grid.
		/// </summary>
		private DocumentDataList fields;

		/// <summary>
		/// View list cached by l7sc; add, move and delete edit this list in place, and
		/// RefreshViewList rebuilds the displayed names from it.
		/// </summary>
		private List<hrNc> views;

		/// <summary>
		/// View chosen in viewList, or null when nothing is selected; the view-field handlers call
		/// into it without a null check.
		/// </summary>
		private hrNc currentView;

		private erNt document;

		private OwB tabView;

		private kwG fieldsPage;

		private kwG columnsPage;

		private kwG viewsPage;

		private mWT addFieldList;

		private MWO moveFieldUpButton;

		private MWO moveFieldDownButton;

		private MWO deleteFieldButton;

		private QCX fieldGrid;

		private jCg listItemsEditor;

		/// <summary>
		/// Only one of listItemsPanel and listItemsPlaceholderPanel is a child of the fields page
		/// at a time; OnFieldSelectionChanged swaps them in the same slot.
		/// </summary>
		private AwM listItemsPanel;

		private AwM listItemsPlaceholderPanel;

		private MWO moveColumnUpButton;

		private MWO moveColumnDownButton;

		private MWO deleteColumnButton;

		private T2R columnList;

		private MWO addViewButton;

		private MWO moveViewUpButton;

		private MWO moveViewDownButton;

		private MWO deleteViewButton;

		private T2R viewList;

		private GridDefinitions.GridDefinition viewFieldsPanel;

		private mWT addViewFieldList;

		private MWO moveViewFieldUpButton;

		private MWO moveViewFieldDownButton;

		private MWO removeViewFieldButton;

		private QCX viewFieldGrid;

		/// <summary>
		/// Subscribers of h7su, raised by RaiseChanged.
		/// </summary>
		private readonly WeakEvent<EventArgs> changedHandlers;

		/// <summary>
		/// Backing value for e7sE; D7se is the only method that changes it.
		/// </summary>
		private bool isLocked;

		public erNt v7sg()
		{
			return this.secondaryDocument;
		}

		/// <summary>
		/// Rebuilds columnList right after storing the document, so the columns page shows the new
		/// document's fields at once.
		/// </summary>
		private void SetSecondaryDocument(erNt value)
		{
			this.secondaryDocument = value;
			this.RefreshColumnList();
		}

		public erNt i7sn()
		{
			return this.document;
		}

		/// <summary>
		/// Caches the field and view lists before Reload, because RefreshFieldGrid and
		/// RefreshViewList read these cached fields rather than the document; a null value throws
		/// at the Dn6r call.
		/// </summary>
		public void l7sc(erNt value)
		{
			this.document = value;
			this.fields = this.document.Dn6r();
			this.views = this.document.BnA0();
			this.Reload();
		}

		/// <summary>
		/// Builds all three pages before the tab control, which receives them as one array. The
		/// Pages array lists fields, views, columns, which is not the order in which they are
		/// built.
		/// </summary>
		private void BuildContent()
		{
			this.fieldsPage = this.CreateFieldsPage();
			this.columnsPage = this.CreateColumnsPage();
			this.viewsPage = this.CreateViewsPage();
			OwB tabs = new OwB(double.MinValue, true, LayoutAlignment.Center);
			tabs.LYL7(new wrnp(800.0, 485.0));
			tabs.fY9P(new string[]
			{
				nf1.i2JE(xraI.qESJ(108320)),
				nf1.i2JE(xraI.qESJ(108358)),
				nf1.i2JE(xraI.qESJ(108404))
			});
			tabs.Pages = new kwG[]
			{
				this.fieldsPage,
				this.viewsPage,
				this.columnsPage
			};
			this.tabView = tabs;
			base.Content = this.tabView;
		}

		/// <summary>
		/// Lays out a two-column page. The left column stacks title, toolbar and field grid. The
		/// right column starts with the list-items placeholder, which OnFieldSelectionChanged later
		/// swaps for the list-items editor panel.
		/// </summary>
		private GridDefinitions.GridDefinition CreateFieldsPage()
		{
			GridDefinitions.GridDefinition page = this.CreatePageGrid(0.5, 0.5);
			eCr.MCy titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.fqBU(ControlSize.RegularDoubleTall);
			titleLabel.Text = nf1.i2JE(xraI.qESJ(108438));
			titleLabel.PYL2(new prKz(0.0, 0.0, 0.0, 10.0));
			GridDefinitions.GridDefinition toolbar = new GridDefinitions.GridDefinition();
			toolbar.PYL2(hOX.TOf.Current.rqVU());
			toolbar.tYj7(10.0);
			toolbar.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit
			});
			// Three fit-sized columns for add, up and down, plus a star column that takes the
			// remaining width, so the Far-aligned delete host sits at the far end.
			toolbar.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			GridDefinitions.GridDefinition fieldsPanel = new GridDefinitions.GridDefinition();
			fieldsPanel.PYL2(Ivu.PanelMargin);
			fieldsPanel.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			fieldsPanel.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Star
			});
			// The add button offers three localized choices. OnAddFieldSelected maps the chosen
			// text back to a DocumentDataType by comparing it with the same localized strings, so
			// these entries and those comparisons must stay in step.
			vNu addFieldButton = new vNu(c77.add, nf1.i2JE(xraI.qESJ(37520)), new string[]
			{
				nf1.i2JE(xraI.qESJ(79806)),
				nf1.i2JE(xraI.qESJ(108488)),
				nf1.i2JE(xraI.qESJ(80116))
			}, 44.0);
			this.addFieldList = addFieldButton.SelectList;
			this.addFieldList.WYJE(new EventHandler<g5l>(this.OnAddFieldSelected));
			aWF.aW1 upButton = new aWF.aW1(c77.up, nf1.i2JE(xraI.qESJ(99912)), 5.0);
			upButton.ToolTip = nf1.i2JE(xraI.qESJ(37396));
			this.moveFieldUpButton = upButton;
			this.moveFieldUpButton.eYmH(new EventHandler<H55>(this.OnMoveFieldUp));
			aWF.aW1 downButton = new aWF.aW1(c77.down, nf1.i2JE(xraI.qESJ(99920)), 5.0);
			downButton.ToolTip = nf1.i2JE(xraI.qESJ(37414));
			this.moveFieldDownButton = downButton;
			this.moveFieldDownButton.eYmH(new EventHandler<H55>(this.OnMoveFieldDown));
			aWF.aW1 deleteButton = new aWF.aW1(c77.delete, nf1.i2JE(xraI.qESJ(37436)), 5.0);
			deleteButton.ToolTip = nf1.i2JE(xraI.qESJ(37436));
			this.deleteFieldButton = deleteButton;
			sO9.UIBase deleteFieldHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(prKz));
			deleteFieldHost.HorizontalAlignment = LayoutAlignment.Far;
			deleteFieldHost.Content = this.deleteFieldButton;
			this.deleteFieldButton.eYmH(new EventHandler<H55>(this.OnDeleteField));
			QCX grid = new QCX();
			grid.Header = new string[]
			{
				nf1.i2JE(xraI.qESJ(108514)),
				nf1.i2JE(xraI.qESJ(95924))
			};
			this.fieldGrid = grid;
			this.fieldGrid.oYGG(1);
			// Cell edits go through OnFieldRenamed, which validates the new name before the field
			// list is touched.
			this.fieldGrid.Changed += new EventHandler<g5l>(this.OnFieldRenamed);
			this.fieldGrid.LY2E(new EventHandler(this.OnFieldSelectionChanged));
			// Seeds each button's VYLW value from the grid now; the three handlers registered
			// below repeat the same call whenever the grid reports a change.
			this.moveFieldUpButton.VYLW(this.fieldGrid.KYOP());
			this.moveFieldDownButton.VYLW(this.fieldGrid.KYOM());
			this.deleteFieldButton.VYLW(this.fieldGrid.lYOV());
			this.fieldGrid.fY2s(new EventHandler(this.UpdateMoveFieldUpButton));
			this.fieldGrid.kY2k(new EventHandler(this.UpdateMoveFieldDownButton));
			this.fieldGrid.AY2S(new EventHandler(this.UpdateDeleteFieldButton));
			toolbar.LYU6(new kwG[]
			{
				addFieldButton,
				this.moveFieldUpButton,
				this.moveFieldDownButton,
				deleteFieldHost
			});
			fieldsPanel.LYU6(new kwG[]
			{
				titleLabel,
				toolbar,
				this.fieldGrid
			});
			// Panel holding the list-items editor. It is built here but stays off the page until a
			// row passes the type test in OnFieldSelectionChanged.
			AwM itemsPanel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			itemsPanel.PYL2(Ivu.PanelMargin);
			this.listItemsPanel = itemsPanel;
			eCr.MCy listItemsTitle = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			listItemsTitle.fqBU(ControlSize.RegularDoubleTall);
			listItemsTitle.Text = nf1.i2JE(xraI.qESJ(108528));
			listItemsTitle.PYL2(new prKz(0.0, 0.0, 0.0, 10.0));
			eCr.MCy listItemsHint = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			listItemsHint.Text = nf1.i2JE(xraI.qESJ(108570));
			listItemsHint.PYL2(new prKz(0.0, 5.0, 0.0, 0.0));
			jCg editor = new jCg();
			editor.KqNN(false);
			editor.LYL7(new wrnp(210.0, 208.0));
			editor.PYL2(new prKz(0.0, 12.0, 0.0, 0.0));
			this.listItemsEditor = editor;
			// Each edit in the list-items editor is written back to the selected field by
			// OnListItemsChanged.
			this.listItemsEditor.Kq0e(new EventHandler(this.OnListItemsChanged));
			this.listItemsPanel.LYU6(new kwG[]
			{
				listItemsTitle,
				listItemsHint,
				this.listItemsEditor
			});
			AwM placeholderPanel = new AwM(true, 0.0, true, (IEnumerable<kwG>)null);
			placeholderPanel.PYL2(Ivu.PanelMargin);
			placeholderPanel.NYxC(10.0);
			this.listItemsPlaceholderPanel = placeholderPanel;
			eCr.MCy placeholderTitle = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			placeholderTitle.fqBU(ControlSize.RegularDoubleTall);
			placeholderTitle.Text = nf1.i2JE(xraI.qESJ(108622));
			placeholderTitle.FF7y(xraI.qESJ(53190));
			eCr.MCy placeholderHint = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			placeholderHint.Text = nf1.i2JE(xraI.qESJ(108654));
			placeholderHint.FF7y(xraI.qESJ(53190));
			placeholderHint.PYL2(new prKz(0.0, 5.0, 0.0, 0.0));
			pCw.ECW placeholderImage = new pCw.ECW();
			placeholderImage.dYYG(t7F.fq96(c77.list_items_placeholder, "", -1.0, true));
			placeholderImage.VYqC(new wrnp(275.0, 208.0));
			placeholderImage.HorizontalAlignment = LayoutAlignment.Near;
			placeholderImage.VerticalAlignment = LayoutAlignment.Center;
			placeholderImage.PYL2(new prKz(0.0, 2.0, 0.0, 0.0));
			this.listItemsPlaceholderPanel.LYU6(new kwG[]
			{
				placeholderTitle,
				placeholderHint,
				placeholderImage
			});
			// Only the placeholder goes into the second column at first; listItemsPanel stays
			// detached.
			page.LYU6(new kwG[]
			{
				fieldsPanel,
				this.listItemsPlaceholderPanel
			});
			// Runs once so the delete tooltip matches the grid before any selection is made.
			this.UpdateDeleteFieldToolTip();
			return page;
		}

		/// <summary>
		/// Turns the chosen menu item into a new field. The item text picks the type: the Number
		/// and select-list texts map to their types, and any other text falls back to Text. The
		/// list selection is then set to null and its caption restored, a name is produced by QqwV
		/// from a localized base name and the current field names, and the field is added with
		/// empty extra data. A null selected item is ignored.
		/// </summary>
		private void OnAddFieldSelected(object sender, g5l args)
		{
			if (args.GqF3() == null)
			{
				return;
			}
			eCr.MCy item = (eCr.MCy)args.GqF3();
			DocumentDataType type;
			if (item.Text == nf1.i2JE(xraI.qESJ(80116)))
			{
				type = DocumentDataType.Number;
			}
			else if (item.Text == nf1.i2JE(xraI.qESJ(108488)))
			{
				type = DocumentDataType.SelectList;
			}
			else
			{
				type = DocumentDataType.Text;
			}
			this.addFieldList.DYSt(null);
			this.addFieldList.Text = nf1.i2JE(xraI.qESJ(37520));
			string name = hOX.TOf.QqwV(nf1.i2JE(xraI.qESJ(108756)), this.fields.un6C(), false, false);
			this.fields.xn6L(name, type, "");
			this.RefreshFieldGrid();
			// Selecting row FY7w() - 1 relies on the new field coming last in un6C's order. For
			// example, with three fields before the add, row 3 is selected.
			this.fieldGrid.FYOG(this.fieldGrid.FY7w() - 1);
			this.fieldGrid.RY7V();
		}

		/// <summary>
		/// Shifts the selected field by -1, using its name from cell 0. The grid is rebuilt and the
		/// selection moved to index - 1 only when kn6h returns true, so a refused move leaves grid
		/// and selection unchanged. The index is read first because RefreshFieldGrid rebuilds the
		/// rows. For example, a field on row 2 ends up selected on row 1.
		/// </summary>
		private void OnMoveFieldUp(object sender, H55 args)
		{
			int index = this.fieldGrid.EYO7();
			if (this.fields.kn6h(((eCr.MCy)this.fieldGrid.bYO9().YYUQ(0)).Text, -1))
			{
				this.RefreshFieldGrid();
				this.fieldGrid.FYOG(index - 1);
			}
		}

		/// <summary>
		/// Mirror of OnMoveFieldUp with +1: a field on row 2 ends up selected on row 3 when kn6h
		/// accepts the move.
		/// </summary>
		private void OnMoveFieldDown(object sender, H55 args)
		{
			int index = this.fieldGrid.EYO7();
			if (this.fields.kn6h(((eCr.MCy)this.fieldGrid.bYO9().YYUQ(0)).Text, 1))
			{
				this.RefreshFieldGrid();
				this.fieldGrid.FYOG(index + 1);
			}
		}

		/// <summary>
		/// Deletes only after the Pq5o prompt returns true. The field named in column 0 is removed,
		/// the grids are rebuilt, dY7H runs on the field grid, and the tooltip is recomputed
		/// because the row count changed.
		/// </summary>
		private void OnDeleteField(object sender, H55 args)
		{
			if (B7o.O78.Pq5o(nf1.i2JE(xraI.qESJ(108776)), null))
			{
				this.fields.pn6K(((eCr.MCy)this.fieldGrid.bYO9().YYUQ(0)).Text);
				this.RefreshFieldGrid();
				this.fieldGrid.dY7H();
				this.UpdateDeleteFieldToolTip();
			}
		}

		/// <summary>
		/// Compares the pending text held in the AYfM property with the cell's current Text; if
		/// they are equal, nothing was edited. A valid name is renamed in the field list first and
		/// the cell's Text is updated last. For an invalid name, the error goes to Eq5T: a true
		/// result calls IqF5(false) on the event args, otherwise the pending text is reset to the
		/// old name.
		/// </summary>
		private void OnFieldRenamed(object sender, g5l args)
		{
			eCr.MCy cell = (eCr.MCy)args.GqF3();
			string newName = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(cell, kwG.AYfM);
			string oldName = cell.Text;
			if (newName == oldName)
			{
				return;
			}
			string error;
			if (this.ValidateFieldName(newName, out error))
			{
				this.fields.Jn6X(oldName, newName);
				// The view-field grid shows field names and their types, so it is rebuilt to pick
				// up the rename.
				this.RefreshViewFieldGrid();
				cell.Text = newName;
			}
			else if (B7o.O78.Eq5T(error))
			{
				args.IqF5(false);
			}
			else
			{
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(cell, kwG.AYfM, oldName);
			}
		}

		/// <summary>
		/// Checks run in order: empty, containing a forbidden substring, reserved name, duplicate
		/// of an existing field. The first failure sets error and returns false. Reserved names
		/// match in any case, but the duplicate test uses string.Equals, so with a field called
		/// Price the name price passes while a reserved name in any casing fails.
		/// </summary>
		private bool ValidateFieldName(string name, out string error)
		{
			if (string.IsNullOrEmpty(name))
			{
				error = nf1.i2JE(xraI.qESJ(108912));
				return false;
			}
			if (name.Contains(xraI.qESJ(29814)))
			{
				error = nf1.i2JE(xraI.qESJ(109030));
				return false;
			}
			if (Ivu.IsReservedName(name))
			{
				error = nf1.i2JE(xraI.qESJ(109184));
				return false;
			}
			if (this.fields.un6C().Any(new Func<string, bool>(name.Equals)))
			{
				error = nf1.i2JE(xraI.qESJ(109316));
				return false;
			}
			error = "";
			return true;
		}

		/// <summary>
		/// Case-insensitive match against ten names: the first is compared unlocalized, the other
		/// nine after nf1.i2JE. Callers reach it only after IsNullOrEmpty has passed, so the cast
		/// and Equals call have a real string.
		/// </summary>
		private static bool IsReservedName(object value)
		{
			return ((string)value).Equals(xraI.qESJ(109440), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(109448)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(74088)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(109462)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(36214)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(57774)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(109474)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(109506)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(109534)), StringComparison.OrdinalIgnoreCase) || ((string)value).Equals(nf1.i2JE(xraI.qESJ(109572)), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Swaps the right-hand panel by position. RYUm gives the current panel's index, or -1 when
		/// it is not a child, and the replacement goes in at that same index; selecting another row
		/// of the same kind leaves the layout alone. A selected row whose type text in column 1
		/// matches the tested string shows the editor, loaded from Kn6p. Any other row, or no
		/// selection, shows the placeholder and clears the editor.
		/// </summary>
		private void OnFieldSelectionChanged(object sender, EventArgs args)
		{
			int index;
			if (this.fieldGrid.EYO7() >= 0 && ((eCr.MCy)this.fieldGrid.bYO9().YYUQ(1)).Text == nf1.i2JE(xraI.qESJ(109592)))
			{
				string name = ((eCr.MCy)this.fieldGrid.bYO9().YYUQ(0)).Text;
				string items = this.fields.Kn6p(name);
				index = this.fieldsPage.RYUm(this.listItemsPlaceholderPanel);
				if (index > -1)
				{
					this.fieldsPage.nFrK(this.listItemsPlaceholderPanel);
					this.fieldsPage.cYU9(index, this.listItemsPanel, true);
				}
				this.listItemsEditor.Text = items;
			}
			else
			{
				index = this.fieldsPage.RYUm(this.listItemsPanel);
				if (index > -1)
				{
					this.fieldsPage.nFrK(this.listItemsPanel);
					this.fieldsPage.cYU9(index, this.listItemsPlaceholderPanel, true);
				}
				this.listItemsEditor.Text = "";
			}
			this.UpdateDeleteFieldToolTip();
		}

		/// <summary>
		/// Writes the editor text into the field named by the selected row; with no selected row,
		/// the edit is not stored.
		/// </summary>
		private void OnListItemsChanged(object sender, EventArgs args)
		{
			if (this.fieldGrid.bYO9() != null)
			{
				string name = ((eCr.MCy)this.fieldGrid.bYO9().YYUQ(0)).Text;
				this.fields.Sn6v(name, this.listItemsEditor.Text);
			}
		}

		private void UpdateMoveFieldUpButton(object sender, EventArgs args)
		{
			this.moveFieldUpButton.VYLW(this.fieldGrid.KYOP());
		}

		private void UpdateMoveFieldDownButton(object sender, EventArgs args)
		{
			this.moveFieldDownButton.VYLW(this.fieldGrid.KYOM());
		}

		private void UpdateDeleteFieldButton(object sender, EventArgs args)
		{
			this.deleteFieldButton.VYLW(this.fieldGrid.lYOV());
		}

		/// <summary>
		/// Rebuilds the rows from un6C in order, each pairing a name with the TqlD text of its type
		/// from In6V, between dY7Z/sY7W and mY7P. It then rebuilds the view-field grid, so each
		/// field change made through this method also reaches the views page.
		/// </summary>
		private void RefreshFieldGrid()
		{
			this.fieldGrid.dY7Z();
			this.fieldGrid.sY7W();
			foreach (string current in this.fields.un6C())
			{
				this.fieldGrid.mYj0(new string[]
				{
					current,
					l50.i5Q.TqlD(this.fields.In6V(current))
				});
			}
			this.fieldGrid.mY7P();
			this.RefreshViewFieldGrid();
		}

		/// <summary>
		/// The explanatory tooltip appears only when a row is selected and the grid has at most one
		/// row, as when a single field remains; otherwise the tooltip is empty.
		/// </summary>
		private void UpdateDeleteFieldToolTip()
		{
			if (this.fieldGrid.bYO9() != null && this.fieldGrid.FY7w() <= 1)
			{
				this.deleteFieldButton.ToolTip = nf1.i2JE(xraI.qESJ(109616));
			}
			else
			{
				this.deleteFieldButton.ToolTip = "";
			}
		}

		/// <summary>
		/// Rebuilds the field grid, which also rebuilds the view-field grid, and the view list
		/// between QYUJ(true) and cYU4. Column 0 gets SetColumnOption first. The columns list is
		/// not refreshed here; it follows SetSecondaryDocument instead.
		/// </summary>
		private void Reload()
		{
			this.QYUJ(true);
			this.fieldGrid.SetColumnOption(0, true);
			this.RefreshFieldGrid();
			this.RefreshViewList();
			this.cYU4();
		}

		/// <summary>
		/// Single-column page, from CreatePageGrid(1.0, 0.0), with title, small hint, toolbar and
		/// columnList stacked in four rows; the last row is star-sized so the list takes the
		/// leftover height.
		/// </summary>
		private GridDefinitions.GridDefinition CreateColumnsPage()
		{
			GridDefinitions.GridDefinition page = this.CreatePageGrid(1.0, 0.0);
			GridDefinitions.GridDefinition columnsPanel = new GridDefinitions.GridDefinition();
			columnsPanel.PYL2(new prKz(15.0));
			columnsPanel.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			columnsPanel.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Star
			});
			eCr.MCy titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.fqBU(ControlSize.RegularDoubleTall);
			titleLabel.Text = nf1.i2JE(xraI.qESJ(109684));
			eCr.MCy hintLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			hintLabel.fqBU(ControlSize.Small);
			hintLabel.Text = nf1.i2JE(xraI.qESJ(109730));
			hintLabel.FF7y(xraI.qESJ(32452));
			hintLabel.PYL2(new prKz(0.0, 5.0, 0.0, 10.0));
			GridDefinitions.GridDefinition toolbar = new GridDefinitions.GridDefinition();
			toolbar.PYL2(hOX.TOf.Current.rqVU());
			toolbar.tYj7(10.0);
			toolbar.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit
			});
			toolbar.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			aWF.aW1 addColumnButton = new aWF.aW1(c77.add, nf1.i2JE(xraI.qESJ(37520)), 5.0);
			addColumnButton.eYmH(new EventHandler<H55>(this.OnAddColumn));
			this.moveColumnUpButton = new aWF.aW1(c77.up, nf1.i2JE(xraI.qESJ(99912)), 5.0);
			this.moveColumnUpButton.eYmH(new EventHandler<H55>(this.OnMoveColumnUp));
			this.moveColumnDownButton = new aWF.aW1(c77.down, nf1.i2JE(xraI.qESJ(99920)), 5.0);
			this.moveColumnDownButton.eYmH(new EventHandler<H55>(this.OnMoveColumnDown));
			this.deleteColumnButton = new aWF.aW1(c77.delete, nf1.i2JE(xraI.qESJ(37436)), 5.0);
			sO9.UIBase deleteColumnHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(prKz));
			deleteColumnHost.HorizontalAlignment = LayoutAlignment.Far;
			deleteColumnHost.Content = this.deleteColumnButton;
			this.deleteColumnButton.eYmH(new EventHandler<H55>(this.OnDeleteColumn));
			T2R list = new T2R();
			list.AllowMultiSelect = true;
			list.MinimumItemCount = 1;
			this.columnList = list;
			this.columnList.Changed += new EventHandler<g5l>(this.OnColumnRenamed);
			this.columnList.SelectionChanged += new EventHandler(this.OnColumnSelectionChanged);
			this.moveColumnUpButton.VYLW(this.columnList.CanMoveUp);
			this.moveColumnDownButton.VYLW(this.columnList.CanMoveDown);
			this.deleteColumnButton.VYLW(this.columnList.CanRemoveSelection);
			this.columnList.CanMoveUpChanged += new EventHandler(this.UpdateMoveColumnUpButton);
			this.columnList.CanMoveDownChanged += new EventHandler(this.UpdateMoveColumnDownButton);
			this.columnList.CanRemoveSelectionChanged += new EventHandler(this.UpdateDeleteColumnButton);
			toolbar.LYU6(new kwG[]
			{
				addColumnButton,
				this.moveColumnUpButton,
				this.moveColumnDownButton,
				deleteColumnHost
			});
			columnsPanel.LYU6(new kwG[]
			{
				titleLabel,
				hintLabel,
				toolbar,
				this.columnList
			});
			page.lYUx(columnsPanel, true);
			this.UpdateDeleteColumnToolTip();
			return page;
		}

		private void UpdateMoveColumnUpButton(object sender, EventArgs args)
		{
			this.moveColumnUpButton.VYLW(this.columnList.CanMoveUp);
		}

		private void UpdateMoveColumnDownButton(object sender, EventArgs args)
		{
			this.moveColumnDownButton.VYLW(this.columnList.CanMoveDown);
		}

		private void UpdateDeleteColumnButton(object sender, EventArgs args)
		{
			this.deleteColumnButton.VYLW(this.columnList.CanRemoveSelection);
		}

		/// <summary>
		/// Adds a Text field with a QqwV-generated name to the secondary document's field list,
		/// rebuilds the list, then selects and opens the last item, which relies on the new column
		/// being listed last.
		/// </summary>
		private void OnAddColumn(object sender, H55 args)
		{
			this.v7sg().Dn6r().xn6L(hOX.TOf.QqwV(nf1.i2JE(xraI.qESJ(108756)), this.v7sg().Dn6r().un6C(), false, false), DocumentDataType.Text, "");
			this.RefreshColumnList();
			this.columnList.SelectedIndex = this.columnList.GetItemCount() - 1;
			this.columnList.EditSelectedItem(null);
		}

		/// <summary>
		/// Same rule as OnMoveFieldUp on the secondary field list: the list is rebuilt and index -
		/// 1 selected only when kn6h accepts the move.
		/// </summary>
		private void OnMoveColumnUp(object sender, H55 args)
		{
			int index = this.columnList.SelectedIndex;
			if (this.v7sg().Dn6r().kn6h(((eCr.MCy)this.columnList.SelectedItem).Text, -1))
			{
				this.RefreshColumnList();
				this.columnList.SelectedIndex = index - 1;
			}
		}

		/// <summary>
		/// Selection moves to index + 1 only when kn6h accepts the downward move.
		/// </summary>
		private void OnMoveColumnDown(object sender, H55 args)
		{
			int index = this.columnList.SelectedIndex;
			if (this.v7sg().Dn6r().kn6h(((eCr.MCy)this.columnList.SelectedItem).Text, 1))
			{
				this.RefreshColumnList();
				this.columnList.SelectedIndex = index + 1;
			}
		}

		/// <summary>
		/// After Pq5o confirms, removes the selected column by its text, rebuilds the list, clears
		/// the selection and recomputes the tooltip, because the item count changed.
		/// </summary>
		private void OnDeleteColumn(object sender, H55 args)
		{
			if (B7o.O78.Pq5o(nf1.i2JE(xraI.qESJ(109834)), null))
			{
				this.v7sg().Dn6r().pn6K(((eCr.MCy)this.columnList.SelectedItem).Text);
				this.RefreshColumnList();
				this.columnList.SelectNone(false, false);
				this.UpdateDeleteColumnToolTip();
			}
		}

		/// <summary>
		/// Clear and the new ItemTexts run between BeginUpdate and EndUpdate, so the list is
		/// repopulated as one batch from the secondary document's current names.
		/// </summary>
		private void RefreshColumnList()
		{
			this.columnList.BeginUpdate();
			this.columnList.Clear();
			this.columnList.ItemTexts = this.v7sg().Dn6r().un6C();
			this.columnList.EndUpdate();
		}

		/// <summary>
		/// Same one-item rule as UpdateDeleteFieldToolTip, applied to columnList.
		/// </summary>
		private void UpdateDeleteColumnToolTip()
		{
			if (this.columnList.SelectedItem != null && this.columnList.GetItemCount() <= 1)
			{
				this.deleteColumnButton.ToolTip = nf1.i2JE(xraI.qESJ(109974));
			}
			else
			{
				this.deleteColumnButton.ToolTip = "";
			}
		}

		/// <summary>
		/// Same accept, Eq5T and revert flow as OnFieldRenamed, applied to the secondary document's
		/// fields. No view grid rebuild follows, because RefreshViewFieldGrid reads only the
		/// primary field list.
		/// </summary>
		private void OnColumnRenamed(object sender, g5l args)
		{
			eCr.MCy cell = (eCr.MCy)args.GqF3();
			string newName = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(cell, kwG.AYfM);
			string oldName = cell.Text;
			if (newName == oldName)
			{
				return;
			}
			string error;
			if (this.ValidateColumnName(newName, out error))
			{
				this.v7sg().Dn6r().Jn6X(oldName, newName);
				cell.Text = newName;
			}
			else if (B7o.O78.Eq5T(error))
			{
				args.IqF5(false);
			}
			else
			{
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(cell, kwG.AYfM, oldName);
			}
		}

		/// <summary>
		/// Like ValidateFieldName but with no reserved-name check, so a column may take a name that
		/// the field checks would reject.
		/// </summary>
		private bool ValidateColumnName(string name, out string error)
		{
			if (string.IsNullOrEmpty(name))
			{
				error = nf1.i2JE(xraI.qESJ(110056));
				return false;
			}
			if (name.Contains(xraI.qESJ(29814)))
			{
				error = nf1.i2JE(xraI.qESJ(110174));
				return false;
			}
			if (this.v7sg().Dn6r().un6C().Any(new Func<string, bool>(name.Equals)))
			{
				error = nf1.i2JE(xraI.qESJ(110328));
				return false;
			}
			error = "";
			return true;
		}

		/// <summary>
		/// A selection change can make the one-item tooltip apply or stop applying.
		/// </summary>
		private void OnColumnSelectionChanged(object sender, EventArgs args)
		{
			this.UpdateDeleteColumnToolTip();
		}

		/// <summary>
		/// Two equal columns: the view list with its toolbar on the left and viewFieldsPanel on the
		/// right. The view list, unlike columnList, sets no MinimumItemCount.
		/// </summary>
		private GridDefinitions.GridDefinition CreateViewsPage()
		{
			GridDefinitions.GridDefinition page = this.CreatePageGrid(0.5, 0.5);
			GridDefinitions.GridDefinition viewsPanel = new GridDefinitions.GridDefinition();
			viewsPanel.PYL2(Ivu.PanelMargin);
			viewsPanel.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			viewsPanel.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Star
			});
			eCr.MCy titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.fqBU(ControlSize.RegularDoubleTall);
			titleLabel.Text = nf1.i2JE(xraI.qESJ(110452));
			eCr.MCy hintLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			hintLabel.fqBU(ControlSize.Small);
			hintLabel.Text = nf1.i2JE(xraI.qESJ(110484));
			hintLabel.FF7y(xraI.qESJ(32452));
			hintLabel.PYL2(new prKz(0.0, 5.0, 0.0, 10.0));
			GridDefinitions.GridDefinition toolbar = new GridDefinitions.GridDefinition();
			toolbar.PYL2(hOX.TOf.Current.rqVU());
			toolbar.tYj7(10.0);
			toolbar.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit
			});
			toolbar.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			this.addViewButton = new aWF.aW1(c77.add, nf1.i2JE(xraI.qESJ(37520)), 5.0);
			this.addViewButton.eYmH(new EventHandler<H55>(this.OnAddView));
			this.moveViewUpButton = new aWF.aW1(c77.up, nf1.i2JE(xraI.qESJ(99912)), 5.0);
			this.moveViewUpButton.eYmH(new EventHandler<H55>(this.OnMoveViewUp));
			this.moveViewDownButton = new aWF.aW1(c77.down, nf1.i2JE(xraI.qESJ(99920)), 5.0);
			this.moveViewDownButton.eYmH(new EventHandler<H55>(this.OnMoveViewDown));
			this.deleteViewButton = new aWF.aW1(c77.delete, nf1.i2JE(xraI.qESJ(37436)), 5.0);
			sO9.UIBase deleteViewHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(prKz));
			deleteViewHost.HorizontalAlignment = LayoutAlignment.Far;
			deleteViewHost.Content = this.deleteViewButton;
			this.deleteViewButton.eYmH(new EventHandler<H55>(this.OnDeleteView));
			T2R list = new T2R();
			list.AllowMultiSelect = true;
			this.viewList = list;
			this.viewList.SelectionChanged += new EventHandler(this.OnViewSelectionChanged);
			this.viewList.Changed += new EventHandler<g5l>(this.OnViewRenamed);
			this.moveViewUpButton.VYLW(this.viewList.CanMoveUp);
			this.moveViewDownButton.VYLW(this.viewList.CanMoveDown);
			this.deleteViewButton.VYLW(this.viewList.CanRemoveSelection);
			this.viewList.CanMoveUpChanged += new EventHandler(this.UpdateMoveViewUpButton);
			this.viewList.CanMoveDownChanged += new EventHandler(this.UpdateMoveViewDownButton);
			this.viewList.CanRemoveSelectionChanged += new EventHandler(this.UpdateDeleteViewButton);
			this.viewFieldsPanel = this.CreateViewFieldsPanel();
			toolbar.LYU6(new kwG[]
			{
				this.addViewButton,
				this.moveViewUpButton,
				this.moveViewDownButton,
				deleteViewHost
			});
			viewsPanel.LYU6(new kwG[]
			{
				titleLabel,
				hintLabel,
				toolbar,
				this.viewList
			});
			page.LYU6(new kwG[]
			{
				viewsPanel,
				this.viewFieldsPanel
			});
			return page;
		}

		/// <summary>
		/// Right-hand panel for the selected view, created with VYLW(false) and later given
		/// VYLW(hasSelection) by OnViewSelectionChanged. Its rows are fit, fit, star, so the grid
		/// takes the leftover height.
		/// </summary>
		private GridDefinitions.GridDefinition CreateViewFieldsPanel()
		{
			GridDefinitions.GridDefinition panel = new GridDefinitions.GridDefinition();
			panel.PYL2(new prKz(15.0, 15.0, 15.0, 0.0));
			panel.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Star
			});
			panel.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			panel.VYLW(false);
			eCr.MCy titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.fqBU(ControlSize.RegularDoubleTall);
			titleLabel.Text = nf1.i2JE(xraI.qESJ(110604));
			titleLabel.PYL2(new prKz(0.0, 0.0, 0.0, 10.0));
			GridDefinitions.GridDefinition toolbar = new GridDefinitions.GridDefinition();
			toolbar.PYL2(hOX.TOf.Current.rqVU());
			toolbar.tYj7(10.0);
			toolbar.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit
			});
			toolbar.CYrC(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Star
			});
			// Starts with a null item list; RefreshViewFieldGrid fills it through bYyf with the
			// fields that the current view does not yet hold.
			vNu addViewFieldButton = new vNu(c77.add, nf1.i2JE(xraI.qESJ(37520)), (IEnumerable<string>)null, 44.0);
			this.addViewFieldList = addViewFieldButton.SelectList;
			this.addViewFieldList.WYJE(new EventHandler<g5l>(this.OnAddViewFieldSelected));
			this.moveViewFieldUpButton = new aWF.aW1(c77.up, nf1.i2JE(xraI.qESJ(99912)), 5.0);
			this.moveViewFieldUpButton.eYmH(new EventHandler<H55>(this.OnMoveViewFieldUp));
			this.moveViewFieldDownButton = new aWF.aW1(c77.down, nf1.i2JE(xraI.qESJ(99920)), 5.0);
			this.moveViewFieldDownButton.eYmH(new EventHandler<H55>(this.OnMoveViewFieldDown));
			this.removeViewFieldButton = new aWF.aW1(c77.delete, nf1.i2JE(xraI.qESJ(37436)), 5.0);
			sO9.UIBase removeViewFieldHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(prKz));
			removeViewFieldHost.HorizontalAlignment = LayoutAlignment.Far;
			removeViewFieldHost.Content = this.removeViewFieldButton;
			this.removeViewFieldButton.eYmH(new EventHandler<H55>(this.OnRemoveViewField));
			QCX grid = new QCX();
			grid.Header = new string[]
			{
				nf1.i2JE(xraI.qESJ(108514)),
				nf1.i2JE(xraI.qESJ(95924))
			};
			grid.PYL2(new prKz(0.0, 0.0, 0.0, 15.0));
			this.viewFieldGrid = grid;
			this.viewFieldGrid.LY2E(new EventHandler(this.OnViewFieldSelectionChanged));
			this.moveViewFieldUpButton.VYLW(this.viewFieldGrid.KYOP());
			this.moveViewFieldDownButton.VYLW(this.viewFieldGrid.KYOM());
			this.removeViewFieldButton.VYLW(this.viewFieldGrid.lYOV());
			this.viewFieldGrid.fY2s(new EventHandler(this.UpdateMoveViewFieldUpButton));
			this.viewFieldGrid.kY2k(new EventHandler(this.UpdateMoveViewFieldDownButton));
			this.viewFieldGrid.AY2S(new EventHandler(this.UpdateRemoveViewFieldButton));
			toolbar.LYU6(new kwG[]
			{
				addViewFieldButton,
				this.moveViewFieldUpButton,
				this.moveViewFieldDownButton,
				removeViewFieldHost
			});
			panel.LYU6(new kwG[]
			{
				titleLabel,
				toolbar,
				this.viewFieldGrid
			});
			return panel;
		}

		/// <summary>
		/// Builds a view from TngZ on the field list, a name from QqwV against the current view
		/// names, and the field list itself. The last item is then selected and edited, which is
		/// the new view, because List.Add appends and GetViewNames keeps list order.
		/// </summary>
		private void OnAddView(object sender, H55 args)
		{
			hrNc value = new hrNc(this.fields.TngZ(), hOX.TOf.QqwV(nf1.i2JE(xraI.qESJ(110634)), this.GetViewNames(), false, false), this.fields);
			this.views.Add(value);
			this.RefreshViewList();
			this.viewList.SelectedIndex = this.viewList.GetItemCount() - 1;
			this.viewList.EditSelectedItem(null);
		}

		/// <summary>
		/// Finds the view by its displayed name, then moves it with Remove and Insert. With views
		/// [A, B, C] and B selected, index 1 becomes 0, giving [B, A, C]; at index 0 nothing
		/// changes.
		/// </summary>
		private void OnMoveViewUp(object sender, H55 args)
		{
			hrNc view = this.FindView(((eCr.MCy)this.viewList.SelectedItem).Text);
			int index = this.views.IndexOf(view);
			if (index > 0)
			{
				int newIndex = index - 1;
				this.views.Remove(view);
				this.views.Insert(newIndex, view);
				this.RefreshViewList();
				this.viewList.SelectedIndex = newIndex;
			}
		}

		/// <summary>
		/// With [A, B, C] and B selected, the index 1 &lt; Count - 1 check passes and B moves to
		/// index 2, giving [A, C, B]; C at index 2 stays put.
		/// </summary>
		private void OnMoveViewDown(object sender, H55 args)
		{
			hrNc view = this.FindView(((eCr.MCy)this.viewList.SelectedItem).Text);
			int index = this.views.IndexOf(view);
			if (index < this.views.Count - 1)
			{
				int newIndex = index + 1;
				this.views.Remove(view);
				this.views.Insert(newIndex, view);
				this.RefreshViewList();
				this.viewList.SelectedIndex = newIndex;
			}
		}

		/// <summary>
		/// After Pq5o confirms, removes the view found by the selected name, rebuilds the list and
		/// clears the selection.
		/// </summary>
		private void OnDeleteView(object sender, H55 args)
		{
			if (B7o.O78.Pq5o(nf1.i2JE(xraI.qESJ(110652)), null))
			{
				this.views.Remove(this.FindView(((eCr.MCy)this.viewList.SelectedItem).Text));
				this.RefreshViewList();
				this.viewList.SelectNone(false, false);
			}
		}

		/// <summary>
		/// A selection resolves currentView by name and rebuilds its grid. With no selection,
		/// currentView becomes null and the grid is not rebuilt. In both cases the panel gets
		/// VYLW(hasSelection) and the grid's selection is reset with FYOG(-1).
		/// </summary>
		private void OnViewSelectionChanged(object sender, EventArgs args)
		{
			bool hasSelection = this.viewList.SelectedIndex >= 0;
			if (hasSelection)
			{
				this.currentView = this.FindView(((eCr.MCy)this.viewList.SelectedItem).Text);
				this.RefreshViewFieldGrid();
			}
			else
			{
				this.currentView = null;
			}
			this.viewFieldsPanel.VYLW(hasSelection);
			this.viewFieldGrid.FYOG(-1);
		}

		/// <summary>
		/// Same accept, Eq5T and revert flow as the other rename handlers. Acceptance sets Name on
		/// the view found by oldName and updates the cell; viewList is not rebuilt.
		/// </summary>
		private void OnViewRenamed(object sender, g5l args)
		{
			eCr.MCy cell = (eCr.MCy)args.GqF3();
			string newName = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(cell, kwG.AYfM);
			string oldName = cell.Text;
			if (newName == oldName)
			{
				return;
			}
			string error;
			if (this.ValidateViewName(newName, out error))
			{
				this.FindView(oldName).Name = newName;
				cell.Text = newName;
			}
			else if (B7o.O78.Eq5T(error))
			{
				args.IqF5(false);
			}
			else
			{
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(cell, kwG.AYfM, oldName);
			}
		}

		/// <summary>
		/// Uses a different forbidden substring from the field and column checks, plus the
		/// reserved-name list and a case-sensitive duplicate test against the current view names.
		/// </summary>
		private bool ValidateViewName(string name, out string error)
		{
			if (string.IsNullOrEmpty(name))
			{
				error = nf1.i2JE(xraI.qESJ(110794));
				return false;
			}
			if (name.Contains(xraI.qESJ(37912)))
			{
				error = nf1.i2JE(xraI.qESJ(110908));
				return false;
			}
			if (Ivu.IsReservedName(name))
			{
				error = nf1.i2JE(xraI.qESJ(111058));
				return false;
			}
			if (this.GetViewNames().Any(new Func<string, bool>(name.Equals)))
			{
				error = nf1.i2JE(xraI.qESJ(111186));
				return false;
			}
			error = "";
			return true;
		}

		/// <summary>
		/// Linear search returning the first view whose Name equals name exactly, or null when none
		/// does.
		/// </summary>
		private hrNc FindView(string name)
		{
			foreach (hrNc current in this.views)
			{
				if (current.Name == name)
				{
					return current;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the field named by the chosen item to currentView through Tn6l. The rebuild then
		/// also refreshes the add list with the remaining fields, and the caption is restored.
		/// </summary>
		private void OnAddViewFieldSelected(object sender, g5l args)
		{
			this.currentView.Tn6l(this.fields.Yn6M(((eCr.MCy)args.GqF3()).Text));
			this.RefreshViewFieldGrid();
			this.addViewFieldList.Text = nf1.i2JE(xraI.qESJ(37520));
		}

		/// <summary>
		/// Looks up the entry by the row's name and asks currentView.Kn63 to shift it by -1. The
		/// grid is rebuilt and the selection moved to index - 1 only on a true result.
		/// </summary>
		private void OnMoveViewFieldUp(object sender, H55 args)
		{
			int index = this.viewFieldGrid.EYO7();
			DocumentDataEntry field = this.fields.Yn6M(((eCr.MCy)this.viewFieldGrid.bYO9().YYUQ(0)).Text);
			if (this.currentView.Kn63(field, -1))
			{
				this.RefreshViewFieldGrid();
				this.viewFieldGrid.FYOG(index - 1);
			}
		}

		/// <summary>
		/// Mirror of OnMoveViewFieldUp with +1 and selection index + 1.
		/// </summary>
		private void OnMoveViewFieldDown(object sender, H55 args)
		{
			int index = this.viewFieldGrid.EYO7();
			DocumentDataEntry field = this.fields.Yn6M(((eCr.MCy)this.viewFieldGrid.bYO9().YYUQ(0)).Text);
			if (this.currentView.Kn63(field, 1))
			{
				this.RefreshViewFieldGrid();
				this.viewFieldGrid.FYOG(index + 1);
			}
		}

		/// <summary>
		/// Removes the entry from currentView only; the field stays in this.fields.
		/// </summary>
		private void OnRemoveViewField(object sender, H55 args)
		{
			string name = ((eCr.MCy)this.viewFieldGrid.bYO9().YYUQ(0)).Text;
			this.currentView.hn6i(this.fields.Yn6M(name));
			this.RefreshViewFieldGrid();
			this.viewFieldGrid.dY7H();
		}

		private void OnViewFieldSelectionChanged(object sender, EventArgs args)
		{
		}

		private void UpdateMoveViewFieldDownButton(object sender, EventArgs args)
		{
			this.moveViewFieldDownButton.VYLW(this.viewFieldGrid.KYOM());
		}

		private void UpdateMoveViewFieldUpButton(object sender, EventArgs args)
		{
			this.moveViewFieldUpButton.VYLW(this.viewFieldGrid.KYOP());
		}

		private void UpdateRemoveViewFieldButton(object sender, EventArgs args)
		{
			this.removeViewFieldButton.VYLW(this.viewFieldGrid.lYOV());
		}

		private void UpdateMoveViewUpButton(object sender, EventArgs args)
		{
			this.moveViewUpButton.VYLW(this.viewList.CanMoveUp);
		}

		private void UpdateMoveViewDownButton(object sender, EventArgs args)
		{
			this.moveViewDownButton.VYLW(this.viewList.CanMoveDown);
		}

		private void UpdateDeleteViewButton(object sender, EventArgs args)
		{
			this.deleteViewButton.VYLW(this.viewList.CanRemoveSelection);
		}

		/// <summary>
		/// Same batched rebuild as RefreshColumnList, taking names from the views list.
		/// </summary>
		private void RefreshViewList()
		{
			this.viewList.BeginUpdate();
			this.viewList.Clear();
			this.viewList.ItemTexts = this.GetViewNames();
			this.viewList.EndUpdate();
		}

		/// <summary>
		/// Deferred LINQ projection, evaluated again on each enumeration, so it reflects later
		/// changes to views.
		/// </summary>
		private IEnumerable<string> GetViewNames()
		{
			return from view in this.views
			select view.Name;
		}

		/// <summary>
		/// Rows and the add list are rebuilt only when a view is selected. Each row pairs the view
		/// field's name with the type text from the main field list. With currentView null,
		/// addViewFieldList keeps its earlier items.
		/// </summary>
		private void RefreshViewFieldGrid()
		{
			this.viewFieldGrid.dY7Z();
			this.viewFieldGrid.sY7W();
			if (this.currentView != null)
			{
				foreach (PropertyNameData field in this.currentView.vn6y())
				{
					string name = field.Name;
					this.viewFieldGrid.mYj0(new string[]
					{
						name,
						l50.i5Q.TqlD(this.fields.In6V(name))
					});
				}
				this.addViewFieldList.bYyf(this.GetAvailableFieldNames());
			}
			this.viewFieldGrid.mY7P();
		}

		/// <summary>
		/// Names from bn6t, in order, for which IsNotInCurrentView holds. Because LINQ defers the
		/// filter, currentView must still be non-null when bYyf enumerates it.
		/// </summary>
		private IEnumerable<string> GetAvailableFieldNames()
		{
			return this.fields.bn6t().Where(new Func<PropertyNameData, bool>(this.IsNotInCurrentView)).Select((PropertyNameData p) => p.Name);
		}

		/// <summary>
		/// One star-sized row with tYj7(20.0). A secondColumn of 0 or less yields one proportional
		/// column; otherwise there are two columns weighted firstColumn to secondColumn, and 0.5
		/// with 0.5 gives them equal weight.
		/// </summary>
		private GridDefinitions.GridDefinition CreatePageGrid(double firstColumn, double secondColumn)
		{
			GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
			grid.qYrN(new GridSizing.GridSize[]
			{
				GridSizing.GridSize.Star
			});
			grid.tYj7(20.0);
			if (secondColumn > 0.0)
			{
				grid.CYrC(new GridSizing.GridSize[]
				{
					GridSizing.GridSize.Proportional(firstColumn, double.MinValue, double.MaxValue),
					GridSizing.GridSize.Proportional(secondColumn, double.MinValue, double.MaxValue)
				});
			}
			else
			{
				grid.CYrC(new GridSizing.GridSize[]
				{
					GridSizing.GridSize.Proportional(firstColumn, double.MinValue, double.MaxValue)
				});
			}
			return grid;
		}

		/// <summary>
		/// The accessors forward to changedHandlers, with Add receiving true as its second
		/// argument; D7se raises the event through RaiseChanged.
		/// </summary>
		public event EventHandler<EventArgs> h7su
		{
			add
			{
				this.changedHandlers.Add(value, true);
			}
			remove
			{
				this.changedHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Passes the negated e7sE() value to the columns page's VYLW.
		/// </summary>
		private void OnLockedChanged(object sender, EventArgs args)
		{
			this.columnsPage.VYLW(!this.e7sE());
		}

		private void RaiseChanged(EventArgs args)
		{
			this.changedHandlers.Raise(this, args);
		}

		public bool e7sE()
		{
			return this.isLocked;
		}

		/// <summary>
		/// Raises h7su only when the value actually changes, so setting true twice notifies once.
		/// </summary>
		public void D7se(bool value)
		{
			if (this.e7sE() != value)
			{
				this.isLocked = value;
				this.RaiseChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Lraj.eraw.uYtZJ6() runs before PanelMargin is assigned.
		/// </summary>
		static Ivu()
		{
			Lraj.eraw.uYtZJ6();
			Ivu.PanelMargin = new prKz(15.0);
		}

		/// <summary>
		/// Negates currentView.Ln6u for the GetAvailableFieldNames filter; currentView must be
		/// non-null when it runs.
		/// </summary>
		private bool IsNotInCurrentView(PropertyNameData field)
		{
			return !this.currentView.Ln6u(field);
		}
	}
}
