/*
 * Shows a hidden hint label above a list of entries and turns a chosen entry into a Guid.
 * OnEntryChosen takes the chosen label's text, trims it, drops a trailing marker, looks the name
 * up in entryIds, stores the Guid in QMKj and then accepts through qhp5, so the id is set before
 * acceptance runs.
 */
using System;
using System.Collections.Generic;

namespace kbd
{
	public class Gbx : H4h.k4c
	{
		//Instance fields
		private V0H.TextLabel hintLabel;

		private QOo.LOY entryList;
		private readonly Dictionary<string, Guid> entryIds;
		private readonly VJc.ProjectDocument entrySource;
		private readonly List<Guid> orderedIds;
		private Guid selectedId;

		private void BuildLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			layout.eshP(5d);

			V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			label.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177228));
			label.Visible = false;
			hintLabel = label;

			entryList = new QOo.LOY();
			entryList.InternalListBox.HsJ2(new EventHandler<k2n.VariableEventArgs<GnV.JnP>>(OnEntryChosen));

			layout.AddControls(new GnV.JnP[]
			{
				hintLabel,
				entryList
			});
			Content = layout;
		}

		private void OnFocusRequested(object sender, EventArgs e)
		{
			entryList.Focus();
		}

		[k4n.n4f]
		public VJc.ProjectDocument mMK6
		{
			get
			{
				return entrySource;
			}
		}

		/// <summary>
		/// Returns the list itself, so callers that modify it change orderedIds.
		/// </summary>
		[k4n.n4f]
		public List<Guid> LMKp
		{
			get
			{
				return orderedIds;
			}
		}

		[KZs.PersistentPropertyAttribute]
		public Guid QMKj
		{
			get
			{
				return selectedId;
			}
			// Private, so within this class only OnEntryChosen assigns it.
			private set
			{
				selectedId = value;
			}
		}

		//EVENT HANDLERS
		private void OnEntryChosen(object sender, k2n.VariableEventArgs<GnV.JnP> e)
		{
			e.IvgF(true);
			string name = ((V0H.TextLabel)e.nvgd()).Text.Trim();
			if (name.EndsWith(wxDc.FxDB.bJku(162)))
			{
				// Cuts exactly one character, whatever the marker's length.
				name = name.Substring(0, name.Length - 1);
			}
			// The indexer throws KeyNotFoundException when the cleaned name is not a key, so every
			// listed name must be in entryIds.
			QMKj = entryIds[name];
			qhp5().Accept();
		}
	}
}
