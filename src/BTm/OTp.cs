/*
 * Shows the design document's packages in a two-column list with a toolbar, and lets the user add,
 * duplicate, delete, rename, mark as default and generate them. BuildLayout wires the toolbar
 * buttons and list events to handlers. Each handler looks up the selected row's package Guid in
 * rowPackages, changes the document returned by G7ZR, and then rebuilds or extends the list.
 * RefreshList is the only code that replaces rowPackages and refills it from the document's
 * Libraries, so the map and the visible rows stay in step. Change events from the client's file
 * trigger a reload, and closing the dialog with OK runs generation for the selected package.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using ANq;
using aWF;
using B5z;
using B7o;
using C5a;
using CRD;
using cwp;
using DfF;
using doC;
using eCr;
using f5i;
using FHt;
using Quaratia.Platform.Controls;
using gD8;
using GridSizing;
using hOX;
using JLV;
using kHp;
using llg;
using M52;
using mEc;
using MzC;
using NrVy;
using P57;
using Qw3;
using rCi;
using sO9;
using sWC;
using SzW;
using t7O;
using GridDefinitions;
using wWE;
using yN4;

namespace BTm
{
	internal partial class OTp : hEL
	{
		private QCX documentList;

		/// <summary>
		/// Maps each list row to its package id; only rows added by AddRow are keys, and
		/// RefreshList replaces the whole map.
		/// </summary>
		private Dictionary<kwG, Guid> rowPackages;

		/// <summary>
		/// Only one of addTypeList and addButton is created, depending on AllowGenerateSpec; the
		/// other stays null.
		/// </summary>
		private mWT addTypeList;

		private MWO addButton;

		private MWO generateButton;

		private MWO duplicateButton;

		private MWO deleteButton;

		private MWO defaultButton;

		/// <summary>
		/// Read by Generate to decide whether a new dialog is opened afterwards; it is set only in
		/// OnDialogClosing.
		/// </summary>
		private bool reopenAfterGenerate;

		private coO client;

		public override void Dispose()
		{
			// Detaches every handler attached to the dialog and the file, so the disposed instance
			// is not called back by later events.
			this.D7NI().Shown -= new EventHandler(this.OnDialogShown);
			this.D7NI().s7CO(new EventHandler<F5X>(this.OnDialogClosing));
			this.Client.MF3x().DocumentChanged -= new EventHandler<j5B<DocumentChangeAction>>(this.OnDocumentChanged);
			this.Client = null;
			base.Dispose();
		}

		private void OnDialogClosing(object sender, F5X e)
		{
			this.documentList.OYUP();
			// The flag is set before the dialog result is checked, so it is true even when the
			// dialog closes without OK.
			this.reopenAfterGenerate = true;
			if (this.D7NI().m7CM() != AxDialogResult.OK)
			{
				return;
			}
			// On OK, the closing args are passed true and the selected package is generated
			// through the same handler the generate button uses.
			e.nq3w(true);
			this.OnGenerateClicked(this, EventArgs.Empty);
		}

		private void OnGenerateClicked(object sender, EventArgs e)
		{
			// Needs a selected row that AddRow mapped. A null or unmapped selection cannot be
			// looked up in rowPackages.
			this.Generate(this.rowPackages[(kwG)this.documentList.bYO9()]);
		}

		private void OnDialogShown(object sender, EventArgs e)
		{
			this.documentList.AYjd();
		}

		[SpecialName]
		public DesignDocument G7ZR()
		{
			return this.Client.bF35();
		}

		private coO Client
		{
			get
			{
				return this.client;
			}
			set
			{
				this.client = value;
			}
		}

		private void OnDocumentChanged(object sender, j5B<DocumentChangeAction> e)
		{
			this.ReloadList();
		}

		public eDa File
		{
			get
			{
				return this.Client.MF3x();
			}
		}

		private void BuildLayout()
		{
			// The outer grid has two rows, a Fit toolbar over a Star list, in one Star column.
			GridDefinitions.GridDefinition layout = new GridDefinitions.GridDefinition();
			layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			layout.PYL2(new prKz(0d, 0d, 0d, 5d));
			layout.vYrz(5d);
			layout.tYj7(10d);
			GridDefinitions.GridDefinition toolbar = new GridDefinitions.GridDefinition();
			toolbar.tYj7(10d);
			toolbar.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			// The toolbar has four Fit columns and a trailing Star column. The delete holder lands
			// in that Star column, and its Far alignment pushes the delete button to the right
			// edge.
			toolbar.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
			vNu addMenu = null;
			if (Configurations.Active.AllowGenerateSpec)
			{
				// The add menu lists the type names from LNE.Txd passed through GlS.RYNU.
				// OnAddTypeSelected maps the chosen text back with GlS.TYNQ.
				addMenu = new vNu(c77.add, nf1.i2JE(fraD.xraI.qESJ(37520)), jHD.Select<string, string>(LNE.Txd(), type => GlS.RYNU(type)), 44d);
				this.addTypeList = addMenu.SelectList;
				this.addTypeList.ToolTip = nf1.i2JE(fraD.xraI.qESJ(129530));
				this.addTypeList.WYJE(new EventHandler<g5l>(this.OnAddTypeSelected));
			}
			else
			{
				this.addButton = new aW1(c77.add, nf1.i2JE(fraD.xraI.qESJ(37520)), 5d);
				this.addButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(37520));
				this.addButton.eYmH(new EventHandler<H55>(this.OnAddClicked));
			}
			this.generateButton = new aW1(c77.edit_state, nf1.i2JE(fraD.xraI.qESJ(83564)), 5d);
			this.generateButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(99932));
			this.generateButton.eYmH(new EventHandler<H55>(this.OnGenerateClicked));
			this.duplicateButton = new aW1(c77.duplicate, nf1.i2JE(fraD.xraI.qESJ(99182)), 5d);
			this.duplicateButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(99182));
			this.duplicateButton.eYmH(new EventHandler<H55>(this.OnDuplicateClicked));
			this.deleteButton = new aW1(c77.delete, nf1.i2JE(fraD.xraI.qESJ(37436)), 5d);
			this.deleteButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(37436));
			UIBase deleteHolder = new UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(prKz))
			{
				HorizontalAlignment = LayoutAlignment.Far
			};
			deleteHolder.Content = this.deleteButton;
			this.deleteButton.eYmH(new EventHandler<H55>(this.OnDeleteClicked));
			this.defaultButton = new aW1(c77.make_default, nf1.i2JE(fraD.xraI.qESJ(114140)), 5d);
			this.defaultButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(129600));
			this.defaultButton.eYmH(new EventHandler<H55>(this.OnMakeDefaultClicked));
			if (Configurations.Active.AllowGenerateSpec)
			{
				toolbar.lYUx(addMenu, true);
			}
			else
			{
				toolbar.lYUx(this.addButton, true);
			}
			toolbar.LYU6(new kwG[] { this.generateButton, this.duplicateButton, this.defaultButton, deleteHolder });
			this.documentList = new QCX
			{
				Header = new string[]
				{
					nf1.i2JE(fraD.xraI.qESJ(129674)),
					nf1.i2JE(fraD.xraI.qESJ(129704))
				}
			};
			this.documentList.hYGq(true);
			this.documentList.zY2u(new EventHandler<L5O<kwG>>(this.OnItemActivated));
			this.documentList.dYKu(new EventHandler<g5l>(this.OnItemRenamed));
			this.documentList.LY2E(new EventHandler(this.OnSelectedItemChanged));
			this.documentList.oY2J(new EventHandler(this.OnListItemsChanged));
			this.documentList.AY2S(new EventHandler(this.OnListSelectionChanged));
			// The toolbar and the list fill the two layout rows in order.
			layout.LYU6(new kwG[] { toolbar, this.documentList });
			this.Content = layout;
		}

		private void OnMakeDefaultClicked(object sender, H55 e)
		{
			xzO c = this.G7ZR().UnOh(this.rowPackages[(kwG)this.documentList.bYO9()]);
			string name = c.fnrt();
			// Two of the recognised type names set LoFidelityMasterId, one sets HiFidelityMasterId
			// and one sets OfflineLibraryId. Any other type changes nothing, but the list is still
			// refreshed.
			if (name == fraD.xraI.qESJ(29440) || name == fraD.xraI.qESJ(29542))
			{
				this.G7ZR().LoFidelityMasterId = c.PackageId;
			}
			else if (name == fraD.xraI.qESJ(29354))
			{
				this.G7ZR().HiFidelityMasterId = c.PackageId;
			}
			else if (name == fraD.xraI.qESJ(29644))
			{
				this.G7ZR().OfflineLibraryId = c.PackageId;
			}
			this.RefreshList();
		}

		private void OnDeleteClicked(object sender, H55 e)
		{
			Guid guid = this.rowPackages[(kwG)this.documentList.bYO9()];
			// A package held by any of the three default ids cannot be deleted, so a message is
			// shown instead.
			if (this.IsDefault(guid))
			{
				O78.bq5P(nf1.i2JE(fraD.xraI.qESJ(129726)));
				return;
			}
			this.G7ZR().RemovePackage(guid);
			this.RefreshList();
			this.documentList.dY7H();
		}

		private void OnDuplicateClicked(object sender, H55 e)
		{
			xzO mdoc = this.G7ZR().UnOh(this.rowPackages[(kwG)this.documentList.bYO9()]);
			// The copy gets a fresh Guid and a name that TOf.QqwV derives from the source name and
			// the current package names, before it is registered and shown.
			xzO mdoc2 = (xzO)mdoc.Copy((rz2)this.G7ZR());
			string text = TOf.QqwV(mdoc.jnjj(), this.GetPackageNames(), false, false);
			Guid guid = Guid.NewGuid();
			mdoc2.inj7(text);
			mdoc2.PackageId = guid;
			this.G7ZR().AddPackage(guid);
			this.G7ZR().GnOT(mdoc2);
			this.AddRow(guid);
			// Maps the source id to the copy's id, so CopyPackagesFrom copies the source's file
			// content under the new package.
			Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>
			{
				{mdoc.PackageId, mdoc2.PackageId}
			};
			this.File.CopyPackagesFrom(this.File, new xzO[] { mdoc }, dictionary, new Dictionary<Guid, Guid>());
		}

		private void OnListSelectionChanged(object sender, EventArgs e)
		{
			this.deleteButton.VYLW(this.documentList.lYOV());
		}

		private void OnListItemsChanged(object sender, EventArgs e)
		{
			this.generateButton.VYLW(this.documentList.UYOb());
			this.duplicateButton.VYLW(this.documentList.UYOb());
			this.defaultButton.VYLW(this.documentList.UYOb());
		}

		private void OnAddClicked(object sender, H55 e)
		{
			this.AddPackage(fraD.xraI.qESJ(29354));
		}

		private void OnAddTypeSelected(object sender, g5l e)
		{
			this.AddPackage(GlS.TYNQ(((MCy)e.GqF3()).Text));
			// Resets the select list's text to the add label after each choice, so the same type
			// can be picked again.
			this.addTypeList.Text = nf1.i2JE(fraD.xraI.qESJ(37520));
		}

		private void AddPackage(string name)
		{
			// LNE.Axy creates the package. Its id and type name are then registered with a name
			// derived from GetDefaultName and the existing names, before the file and the document
			// take it up.
			oLK nhUt = LNE.Axy(name, this.G7ZR());
			Guid packageId = nhUt.PackageId;
			this.G7ZR().YnO9(packageId, nhUt.TypeName, TOf.QqwV(this.GetDefaultName(nhUt.TypeName), this.GetPackageNames(), false, false));
			this.File.Kghz(nhUt, null);
			this.G7ZR().AddPackage(packageId);
			this.Client.BF3d();
			this.AddRow(packageId);
			// Selects the last row, which is the one just added. With three rows, FY7w() - 1 gives
			// index 2.
			this.documentList.FYOG(this.documentList.FY7w() - 1);
			this.documentList.RY7V();
		}

		private string GetDefaultName(string type)
		{
			if (type == fraD.xraI.qESJ(29354))
			{
				return fraD.xraI.qESJ(129812);
			}
			if (type == fraD.xraI.qESJ(29542))
			{
				return fraD.xraI.qESJ(129860);
			}
			if (type == fraD.xraI.qESJ(29256))
			{
				return fraD.xraI.qESJ(129916);
			}
			if (type == fraD.xraI.qESJ(29644))
			{
				return fraD.xraI.qESJ(129948);
			}
			// Types not matched above get a fallback default name.
			return fraD.xraI.qESJ(129998);
		}

		private IEnumerable<string> GetPackageNames()
		{
			return jHD.Select<Guid, string>(this.G7ZR().Libraries, new VHP<Guid, string>(this.GetPackageName));
		}

		private void OnSelectedItemChanged(object sender, EventArgs e)
		{
			this.UpdateButtons();
		}

		private void OnItemRenamed(object sender, g5l e)
		{
			MCy mcy = (MCy)e.GqF3();
			if (mcy == null)
			{
				throw new Exception(string.Format(fraD.xraI.qESJ(130036), this.rowPackages[(kwG)this.documentList.bYO9()], this.G7ZR().UnOh(this.rowPackages[(kwG)this.documentList.bYO9()])));
			}
			// The edited name is read from the cell's AYfM property, not from its Text, which
			// holds the decorated display name.
			string name = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(mcy, kwG.AYfM);
			Guid guid = this.rowPackages[(kwG)this.documentList.bYO9()];
			xzO mdoc = this.G7ZR().UnOh(guid);
			if (mdoc == null)
			{
				throw new Exception(string.Format(fraD.xraI.qESJ(130116), mcy.Text, name, guid));
			}
			// The package is opened through the file so that the stored document and the package
			// entry both get the new name.
			rz2 copy = this.File.OpenDocument(mdoc.PackageId, mdoc.fnrt());
			if (copy == null)
			{
				throw new Exception(string.Format(fraD.xraI.qESJ(130256), new object[]
				{
					mcy.Text,
					name,
					guid,
					mdoc.jnjj(),
					mdoc.PackageId,
					mdoc.fnrt(),
					mdoc
				}));
			}
			copy.Name = name;
			mdoc.inj7(name);
			// Rebuilds the cell text from the new name so the default and type decorations come
			// back.
			mcy.Text = this.GetDisplayName(guid);
		}

		private void OnItemActivated(object sender, L5O<kwG> e)
		{
			e.IqF5(true);
			this.Generate(this.rowPackages[e.GqF3()]);
		}

		private void Generate(Guid guid)
		{
			oLK document;
			// Generates only when LNE.lxJ succeeds and returns the document. The reopen check
			// below runs either way.
			if (LNE.lxJ(this.Client, guid, out document, false, this.D7NI()))
			{
				LNE.Generate(this.File, document, this.Client);
			}
			if (!this.reopenAfterGenerate)
			{
				return;
			}
			// A new dialog is opened only if the flag is set, the dialog has the key, and its
			// value is false.
			if (!this.D7NI().ContainsKey(fraD.xraI.qESJ(30464)))
			{
				return;
			}
			if (this.D7NI().GetValue<bool>(fraD.xraI.qESJ(30464)))
			{
				return;
			}
			new OTp(this.Client).J7Nn();
		}

		private void ReloadList()
		{
			// Column option 0 is set before the rebuild on each document change.
			this.documentList.SetColumnOption(0, true);
			this.RefreshList();
		}

		private void RefreshList()
		{
			this.documentList.dY7Z();
			this.documentList.sY7W();
			// A new map drops keys for rows that were just removed from the list.
			this.rowPackages = new Dictionary<kwG, Guid>();
			foreach (Guid packageId in this.G7ZR().Libraries)
			{
				this.AddRow(packageId);
			}
			this.documentList.dY7H();
			this.UpdateButtons();
			this.documentList.mY7P();
		}

		private void UpdateButtons()
		{
			this.D7NI().A70P(this.documentList.UYOb());
			AwM selected = this.documentList.bYO9();
			// With no selection only the tooltips are reset. The enabled state of the delete and
			// default buttons is left as it was.
			if (selected == null)
			{
				this.deleteButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(112656));
				this.defaultButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(129568));
				return;
			}
			Guid guid = this.rowPackages[(kwG)selected];
			// flag is true for non-default packages. Defaults cannot be deleted or made default
			// again, and non-defaults can be made default only when CanBeDefault accepts their
			// type.
			bool flag = !this.IsDefault(guid);
			this.deleteButton.VYLW(flag);
			this.deleteButton.ToolTip = flag ? nf1.i2JE(fraD.xraI.qESJ(112656)) : nf1.i2JE(fraD.xraI.qESJ(130452));
			this.defaultButton.VYLW(flag && this.CanBeDefault(guid));
			if (flag && !this.CanBeDefault(guid))
			{
				this.defaultButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(130554));
				return;
			}
			this.defaultButton.ToolTip = nf1.i2JE(fraD.xraI.qESJ(129568));
		}

		private bool CanBeDefault(Guid packageId)
		{
			string name = this.G7ZR().UnOh(packageId).fnrt();
			// These four types are the ones OnMakeDefaultClicked assigns to a default id.
			return name == fraD.xraI.qESJ(29440) || name == fraD.xraI.qESJ(29542) || name == fraD.xraI.qESJ(29354) || name == fraD.xraI.qESJ(29644);
		}

		private void AddRow(Guid packageId)
		{
			xzO mdoc = this.G7ZR().UnOh(packageId);
			string text = GlS.RYNU(mdoc.fnrt());
			bool flag = mdoc.fnrt() == fraD.xraI.qESJ(29440) || mdoc.fnrt() == fraD.xraI.qESJ(29542);
			// Unless AllowGenerateSpec is on, only packages of the two types checked above get a
			// row. Other packages stay in the document but have no entry in rowPackages.
			if (!Configurations.Active.AllowGenerateSpec && !flag)
			{
				return;
			}
			AwM row = this.documentList.mYj0(new string[] { this.GetDisplayName(packageId), text });
			// Stores the raw package name on the first cell. OnItemRenamed reads it back from
			// there.
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(row.YYUQ(0), kwG.AYfM, mdoc.jnjj());
			this.rowPackages[(kwG)row] = packageId;
		}

		private string GetDisplayName(Guid packageId)
		{
			xzO mdoc = this.G7ZR().UnOh(packageId);
			string text = mdoc.jnjj();
			// The two decorations stack: a default package of the checked type has the default
			// format applied first, and the type format then wraps that result.
			if (this.IsDefault(packageId))
			{
				text = nf1.K2JI(fraD.xraI.qESJ(130688), new object[]
				{
					text
				});
			}
			if (mdoc.fnrt() == fraD.xraI.qESJ(29440))
			{
				text = nf1.K2JI(fraD.xraI.qESJ(130718), new object[]
				{
					text
				});
			}
			return text;
		}

		private bool IsDefault(Guid packageId)
		{
			// Compares against all three default ids, so a package counts as default if it holds
			// any one of them.
			return packageId == this.G7ZR().HiFidelityMasterId || packageId == this.G7ZR().LoFidelityMasterId || packageId == this.G7ZR().OfflineLibraryId;
		}

		private string GetPackageName(Guid id)
		{
			return this.G7ZR().UnOh(id).jnjj();
		}
	}
}
