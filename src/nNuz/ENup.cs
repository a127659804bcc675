/*
 * Builds a dialog view with a title and a table of rows, each tied to a Guid through rowIds,
 * beside four buttons that mark the selected row or every row as included or excluded. Each button
 * handler writes a marker into the row's first cell and updates includedIds to match. OnConfirm
 * then splits the Guids in rowIds into the included set, read back through qNKI, and the rest,
 * read back through XNKU.
 */
using System;
using System.Collections.Generic;
using AIVB;
using b14t;
using CNUY;
using hOM0;
using iU02;
using lLQ0;
using nUd5;
using O155;
using oOIL;
using vUEa;
using VUXB;
using VVJB;
using WUWq;
using XOFN;

namespace nNuz
{
	public class ENup : lNUB
	{
		private GridDefinition listPanel;

		private cUXi itemTable;

		private static readonly string includedText;

		private static readonly string excludedText;

		private readonly cVJj<YOFg, Guid> rowIds;

		private List<Guid> includedIds;

		private List<Guid> selectedIds;

		private ICollection<Guid> remainingIds;

		private void BuildLayout()
		{
			GridDefinition rootPanel = new GridDefinition();
			rootPanel.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.PUWI
			});
			rootPanel.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI
			});
			rootPanel.pUWp(5.0);

			yUdP titleLabel = new yUdP("");
			titleLabel.UO9S(true);
			titleLabel.Text = sIVi.UIVh(ELQe.ULf1(179414));

			GridDefinition panel = new GridDefinition();
			// Two columns, the second fixed at a width of 180.
			panel.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.PUWI,
				iU02.GridSize.Fixed(180.0, double.MinValue)
			});
			panel.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.PUWI
			});
			panel.pUWp(5.0);
			this.listPanel = panel;

			cUXi table = new cUXi();
			// Three column titles; the handlers below write only the cell at index 0 of each row.
			table.Header = new string[]
			{
				sIVi.UIVh(ELQe.ULf1(91836)),
				sIVi.UIVh(ELQe.ULf1(180214)),
				sIVi.UIVh(ELQe.ULf1(180246))
			};
			this.itemTable = table;

			oUEl buttonHost = new oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
			buttonHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;

			wOMe buttonRow = new wOMe();
			buttonRow.IOM4(5.0);

			zOIq includeButton = new zOIq();
			includeButton.UO9S(true);
			includeButton.Text = sIVi.UIVh(ELQe.ULf1(180278));
			includeButton.GOLJ(new EventHandler<c14w>(this.IncludeSelected));

			zOIq excludeButton = new zOIq();
			excludeButton.UO9S(true);
			excludeButton.Text = sIVi.UIVh(ELQe.ULf1(180298));
			excludeButton.GOLJ(new EventHandler<c14w>(this.ExcludeSelected));

			zOIq includeAllButton = new zOIq();
			includeAllButton.UO9S(true);
			includeAllButton.Text = sIVi.UIVh(ELQe.ULf1(180318));
			includeAllButton.GOLJ(new EventHandler<c14w>(this.IncludeAll));

			zOIq excludeAllButton = new zOIq();
			excludeAllButton.UO9S(true);
			excludeAllButton.Text = sIVi.UIVh(ELQe.ULf1(180354));
			excludeAllButton.GOLJ(new EventHandler<c14w>(this.ExcludeAll));

			buttonRow.WOFX(new YOFg[]
			{
				includeButton,
				excludeButton,
				includeAllButton,
				excludeAllButton
			});
			buttonHost.vOFS(buttonRow, true);
			this.listPanel.WOFX(new YOFg[]
			{
				this.itemTable,
				buttonHost
			});
			rootPanel.WOFX(new YOFg[]
			{
				titleLabel,
				this.listPanel
			});
			this.Content = rootPanel;
		}

		public List<Guid> qNKI()
		{
			return this.selectedIds;
		}

		private void SetSelectedIds(List<Guid> ids)
		{
			this.selectedIds = ids;
		}

		/// <summary>
		/// A set that would be empty is not stored. With no included rows, selectedIds keeps its
		/// earlier value, and with every row included, remainingIds does. Example: rowIds holding
		/// A, B and C with includedIds [B] give selectedIds [B] and remainingIds [A, C].
		/// </summary>
		private void OnConfirm(object sender, J15P e)
		{
			if (this.includedIds.Count != 0)
			{
				// This passes the same list object, so later single-row include or exclude clicks
				// change what qNKI returns, while IncludeAll and ExcludeAll assign a new list.
				this.SetSelectedIds(this.includedIds);
			}

			List<Guid> remaining = new List<Guid>(this.rowIds.Values);
			foreach (Guid id in this.includedIds)
			{
				remaining.Remove(id);
			}
			if (remaining.Count != 0)
			{
				this.SetRemainingIds(remaining);
			}
		}

		public ICollection<Guid> XNKU()
		{
			return this.remainingIds;
		}

		private void SetRemainingIds(ICollection<Guid> ids)
		{
			this.remainingIds = ids;
		}

		private void IncludeSelected(object sender, c14w e)
		{
			// Does nothing when no row is selected; otherwise the row must be a key of rowIds and
			// its first cell a yUdP, as the cast requires.
			wOMe row = this.itemTable.SelectedItem;
			if (row == null)
			{
				return;
			}
			((yUdP)row.mOFa(0)).Text = includedText;
			// The Contains check keeps includedIds free of duplicates, so clicking include twice
			// on a row adds its Guid once.
			if (!this.includedIds.Contains(this.rowIds[row]))
			{
				this.includedIds.Add(this.rowIds[row]);
			}
		}

		private void ExcludeSelected(object sender, c14w e)
		{
			wOMe row = this.itemTable.SelectedItem;
			if (row == null)
			{
				return;
			}
			((yUdP)row.mOFa(0)).Text = excludedText;
			this.includedIds.Remove(this.rowIds[row]);
		}

		private void IncludeAll(object sender, c14w e)
		{
			foreach (wOMe row in this.itemTable.Items)
			{
				((yUdP)row.mOFa(0)).Text = includedText;
			}
			// A fresh copy of every Guid replaces the list instead of adding to it, so rows that
			// were already included do not become duplicates.
			this.includedIds = new List<Guid>(this.rowIds.Values);
		}

		private void ExcludeAll(object sender, c14w e)
		{
			this.includedIds = new List<Guid>();
			foreach (wOMe row in this.itemTable.Items)
			{
				((yUdP)row.mOFa(0)).Text = excludedText;
			}
		}

		static ENup()
		{
			dLvA.DLvO.MTTr();
			// The row markers use the same text keys as the include and exclude button labels.
			ENup.includedText = sIVi.UIVh(ELQe.ULf1(180278));
			ENup.excludedText = sIVi.UIVh(ELQe.ULf1(180298));
		}
	}
}
