/*
 * Builds a dialog view with a title, a hint line and a table of rows, each tied to a Guid through
 * rowIds, beside four buttons that mark the selected row or every row as excluded or included.
 * Each handler writes the marker text into the row's first cell and updates includedIds to match.
 * OnConfirm passes includedIds to result, read through sNu7, only when at least one row is
 * included.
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

namespace uNuZ
{
	public class INuX : lNUB
	{
		private yUdP titleLabel;

		private GridDefinition listPanel;

		private cUXi itemTable;

		private static readonly string excludedText;

		private static readonly string includedText;

		private readonly cVJj<YOFg, Guid> rowIds;

		private List<Guid> includedIds;

		private IEnumerable<Guid> result;

		private void BuildLayout()
		{
			GridDefinition rootPanel = new GridDefinition();
			rootPanel.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.PUWI
			});
			// Three row sizes for the three children added to rootPanel at the end.
			rootPanel.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI
			});
			rootPanel.pUWp(5.0);

			yUdP title = new yUdP("");
			title.UO9S(true);
			title.Text = sIVi.UIVh(ELQe.ULf1(178338));
			this.titleLabel = title;

			yUdP hintLabel = new yUdP("");
			hintLabel.UO9S(true);
			hintLabel.Text = sIVi.UIVh(ELQe.ULf1(178640));

			GridDefinition panel = new GridDefinition();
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
			// Two column titles; the handlers write only the cell at index 0.
			table.Header = new string[]
			{
				sIVi.UIVh(ELQe.ULf1(91836)),
				sIVi.UIVh(ELQe.ULf1(165546))
			};
			this.itemTable = table;

			oUEl buttonHost = new oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
			buttonHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;

			wOMe buttonRow = new wOMe();
			buttonRow.IOM4(5.0);

			zOIq excludeButton = new zOIq();
			excludeButton.UO9S(true);
			excludeButton.Text = sIVi.UIVh(ELQe.ULf1(179072));
			excludeButton.GOLJ(new EventHandler<c14w>(this.ExcludeSelected));

			zOIq includeButton = new zOIq();
			includeButton.UO9S(true);
			includeButton.Text = sIVi.UIVh(ELQe.ULf1(179098));
			includeButton.GOLJ(new EventHandler<c14w>(this.IncludeSelected));

			zOIq excludeAllButton = new zOIq();
			excludeAllButton.UO9S(true);
			excludeAllButton.Text = sIVi.UIVh(ELQe.ULf1(179138));
			excludeAllButton.GOLJ(new EventHandler<c14w>(this.ExcludeAll));

			zOIq includeAllButton = new zOIq();
			includeAllButton.UO9S(true);
			includeAllButton.Text = sIVi.UIVh(ELQe.ULf1(179172));
			includeAllButton.GOLJ(new EventHandler<c14w>(this.IncludeAll));

			buttonRow.WOFX(new YOFg[]
			{
				excludeButton,
				includeButton,
				excludeAllButton,
				includeAllButton
			});
			buttonHost.vOFS(buttonRow, true);
			this.listPanel.WOFX(new YOFg[]
			{
				this.itemTable,
				buttonHost
			});
			rootPanel.WOFX(new YOFg[]
			{
				this.titleLabel,
				hintLabel,
				this.listPanel
			});
			this.Content = rootPanel;
		}

		/// <summary>
		/// With no included rows the method returns early, so result keeps whatever it held before
		/// and an empty set is never stored.
		/// </summary>
		private void OnConfirm(object sender, J15P e)
		{
			if (this.includedIds.Count == 0)
			{
				return;
			}
			// result receives the includedIds list itself, so later ExcludeSelected or
			// IncludeSelected clicks change what sNu7 yields, whereas ExcludeAll and IncludeAll
			// assign a new list.
			this.SetResult(this.includedIds);
		}

		public IEnumerable<Guid> sNu7()
		{
			return this.result;
		}

		private void SetResult(IEnumerable<Guid> ids)
		{
			this.result = ids;
		}

		private void ExcludeSelected(object sender, c14w e)
		{
			wOMe row = this.itemTable.SelectedItem;
			// A click with no selected row does nothing; a selected row must be a key of rowIds
			// with a yUdP first cell.
			if (row != null)
			{
				((yUdP)row.mOFa(0)).Text = INuX.excludedText;
				this.includedIds.Remove(this.rowIds[row]);
			}
		}

		private void IncludeSelected(object sender, c14w e)
		{
			wOMe row = this.itemTable.SelectedItem;
			if (row != null)
			{
				((yUdP)row.mOFa(0)).Text = INuX.includedText;
				// Guarding with Contains means a repeated include adds the Guid only once.
				if (!this.includedIds.Contains(this.rowIds[row]))
				{
					this.includedIds.Add(this.rowIds[row]);
				}
			}
		}

		private void ExcludeAll(object sender, c14w e)
		{
			foreach (wOMe row in this.itemTable.Items)
			{
				((yUdP)row.mOFa(0)).Text = INuX.excludedText;
			}
			this.includedIds = new List<Guid>();
		}

		private void IncludeAll(object sender, c14w e)
		{
			foreach (wOMe row in this.itemTable.Items)
			{
				((yUdP)row.mOFa(0)).Text = INuX.includedText;
			}
			// Replacing the list with a copy of all rowIds values, rather than adding to it, keeps
			// it free of duplicates even if some rows were already included.
			this.includedIds = new List<Guid>(this.rowIds.Values);
		}

		static INuX()
		{
			dLvA.DLvO.MTTr();
			// Marker texts use the same keys as the exclude and include button labels, so a row
			// shows the label of the button last applied to it.
			INuX.excludedText = sIVi.UIVh(ELQe.ULf1(179072));
			INuX.includedText = sIVi.UIVh(ELQe.ULf1(179098));
		}
	}
}
