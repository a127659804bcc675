/*
 * Lists packages in a three-column table whose first column shows a check mark, with buttons to
 * check or uncheck the selected row or every row. itemIds maps each row control to its package
 * Guid, and checkedIds holds the checked Guids alongside the marks drawn in column 0. Each button
 * updates both, so they must stay in step. On acceptance the checked list becomes acceptedIds,
 * returned by yMK9, but only when it is not empty.
 */
using System;
using System.Collections.Generic;

namespace qbs
{
	public class GRz : H4h.k4c
	{
		//Instance fields
		private global::MelsaVan.Models.Grid.GridTrackSizeList listLayout;

		private k0J.s0k itemTable;
		/// <summary>
		/// Both marks are read once, in the static constructor, and shared by every instance.
		/// </summary>
		private static readonly string CheckedMark;
		private static readonly string UncheckedMark;
		private readonly sPO.LPv<GnV.JnP, Guid> itemIds;
		private List<Guid> checkedIds;
		private List<Guid> acceptedIds;

		static GRz()
		{
			CheckedMark = yV0.hVt.ST1F;
			UncheckedMark = yV0.hVt.qT1V;
		}

		/// <summary>
		/// One row for each package: its mark (all start unchecked), its name and the text given
		/// with it. The checked packages are kept when the dialog closes (OnAccepted).
		/// </summary>
		public GRz(sPO.LPv<vzf.wzO, string> packages)
		{
			itemIds = new sPO.LPv<GnV.JnP, Guid>();
			checkedIds = new List<Guid>();
			// BuildLayout creates itemTable, so it must run before the loop adds rows.
			BuildLayout();
			foreach (KeyValuePair<vzf.wzO, string> package in packages)
			{
				// The control returned by MsMu keys the Guid; the handlers later look up the
				// table's selected row with it.
				itemIds[itemTable.MsMu(UncheckedMark, package.Key.rmhH(), package.Value)] = package.Key.PackageId;
			}
			qhp5().VhA8(OnAccepted);
		}

		private void BuildLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList outerLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			outerLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			outerLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			outerLayout.eshP(5d);

			V0H.TextLabel captionLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			captionLabel.Qs8T(true);
			captionLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(176320));

			listLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// The table takes the remaining space and the 180-unit fixed track holds the buttons.
			listLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(180d, double.MinValue) });
			listLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			listLayout.eshP(5d);

			itemTable = new k0J.s0k();
			itemTable.Header = new string[]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(92752)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(163326)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(175154))
			};

			Tto.JnPProvider buttonHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
			// Aligning to the near edge vertically keeps the button row from stretching over the
			// whole track.
			buttonHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;

			VnM.jni buttonRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			buttonRow.zsCZ(5d);

			Eff.wfO checkButton = new Eff.wfO();
			checkButton.Qs8T(true);
			checkButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177038));
			checkButton.osDP(new EventHandler<C20.a2t>(OnCheckSelected));

			Eff.wfO uncheckButton = new Eff.wfO();
			uncheckButton.Qs8T(true);
			uncheckButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177072));
			uncheckButton.osDP(new EventHandler<C20.a2t>(OnUncheckSelected));

			Eff.wfO checkAllButton = new Eff.wfO();
			checkAllButton.Qs8T(true);
			checkAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177106));
			checkAllButton.osDP(new EventHandler<C20.a2t>(OnCheckAll));

			Eff.wfO uncheckAllButton = new Eff.wfO();
			uncheckAllButton.Qs8T(true);
			uncheckAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177150));
			uncheckAllButton.osDP(new EventHandler<C20.a2t>(OnUncheckAll));

			buttonRow.AddControls(new GnV.JnP[]
			{
				checkButton,
				uncheckButton,
				checkAllButton,
				uncheckAllButton
			});
			buttonHost.AddControl(buttonRow, true);
			listLayout.AddControls(new GnV.JnP[]
			{
				itemTable,
				buttonHost
			});
			outerLayout.AddControls(new GnV.JnP[]
			{
				captionLabel,
				listLayout
			});
			Content = outerLayout;
		}

		//EVENT HANDLERS
		private void OnAccepted(object sender, h2J.VariableEventArgs e)
		{
			// Accepting with nothing checked leaves acceptedIds as it was. The list is shared, not
			// copied, so later single check or uncheck clicks still change what yMK9 returns,
			// while check-all and uncheck-all give checkedIds a new list.
			if (checkedIds.Count != 0)
			{
				SetAcceptedIds(checkedIds);
			}
		}

		public List<Guid> yMK9()
		{
			return acceptedIds;
		}

		private void SetAcceptedIds(List<Guid> ids)
		{
			acceptedIds = ids;
		}

		private void OnCheckSelected(object sender, C20.a2t e)
		{
			VnM.jni row = itemTable.usTS();
			// With no selected row the click does nothing.
			if (row == null)
			{
				return;
			}
			((V0H.TextLabel)row.GetControl(0)).Text = CheckedMark;
			// Keeps each Guid at most once across repeated clicks on the same row.
			if (!checkedIds.Contains(itemIds[row]))
			{
				checkedIds.Add(itemIds[row]);
			}
		}

		private void OnUncheckSelected(object sender, C20.a2t e)
		{
			VnM.jni row = itemTable.usTS();
			if (row == null)
			{
				return;
			}
			((V0H.TextLabel)row.GetControl(0)).Text = UncheckedMark;
			// Removing an id that is not in the list does nothing, so unchecking an unchecked row
			// is harmless.
			checkedIds.Remove(itemIds[row]);
		}

		private void OnCheckAll(object sender, C20.a2t e)
		{
			foreach (VnM.jni row in itemTable.Items)
			{
				((V0H.TextLabel)row.GetControl(0)).Text = CheckedMark;
			}
			// Replaces the list with every mapped Guid rather than appending, so earlier checks
			// leave no duplicates.
			checkedIds = new List<Guid>(itemIds.Values);
		}

		private void OnUncheckAll(object sender, C20.a2t e)
		{
			// A new list rather than Clear, so a list already handed to acceptedIds keeps its
			// contents.
			checkedIds = new List<Guid>();
			foreach (VnM.jni row in itemTable.Items)
			{
				((V0H.TextLabel)row.GetControl(0)).Text = UncheckedMark;
			}
		}
	}
}
