/*
 * Edits a collection of named variables through a two-column grid of name and value, with a
 * toolbar to add, move up, move down and delete entries. BuildLayout builds the controls and wires
 * up the grid events, and the grid's can-move and can-remove notifications keep three of the
 * toolbar buttons enabled in step. Adding and deleting change the collection first and then
 * rebuild every row with RefreshRows, while moves shift the collection and the grid separately.
 * Cell edits are written back to the variable found by the selected row's name text, and name
 * edits are sanitized, truncated and validated first.
 */
using System;
using System.Text.RegularExpressions;

namespace ojl
{
	public partial class Mjr : H4h.k4c
	{
		private readonly dml.smr _variables;
		private readonly Ppf.opO _client;
		private Eff.wfO _moveUpButton;
		private Eff.wfO _moveDownButton;
		private Eff.wfO _deleteButton;
		private k0J.s0k _grid;
		/// <summary>
		/// Built once in the static constructor and shared by every instance; RhlJ deletes every
		/// match of this pattern from a name.
		/// </summary>
		private static readonly Regex InvalidNameCharacters;
		/// <summary>
		/// Set by add, delete and rename, but not by value edits; OnApply clears it after
		/// refreshing the editor.
		/// </summary>
		private bool _modified;
		/// <summary>
		/// Copied from the grid's selected row on each selection change and returned by fhlI.
		/// </summary>
		private int _selectedIndex;

		/// <summary>
		/// BuildLayout runs before _variables and _client are assigned, so the layout code must not
		/// touch either of them.
		/// </summary>
		public Mjr(Ppf.opO client, dml.smr variables) : base()
		{
			this._grid = new k0J.s0k();
			this.BuildLayout();
			this._variables = variables;
			this._client = client;
		}

		public Ppf.opO Client
		{
			get
			{
				return this._client;
			}
		}

		/// <summary>
		/// The argument is cast to string, so any other type throws InvalidCastException.
		/// </summary>
		public static string RhlJ(object a)
		{
			return ojl.Mjr.InvalidNameCharacters.Replace((string)a, "");
		}

		/// <summary>
		/// Each track list has one track per child it holds: three for root's two headers and
		/// panel, two for the panel's toolbar and grid, and four for the toolbar's controls, where
		/// the last track takes the remaining space.
		/// </summary>
		private void BuildLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList root = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			root.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			root.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			root.eshP(5d);

			V0H.TextLabel nameHeader = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true){Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(111716))};
			V0H.TextLabel valueHeader = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true){Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(111854))};

			global::MelsaVan.Models.Grid.GridTrackSizeList gridPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			gridPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			gridPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
			gridPanel.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);

			global::MelsaVan.Models.Grid.GridTrackSizeList toolbar = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			toolbar.Margin = norratra.HtN.Current.yvSU();
			toolbar.cshi(10d);
			toolbar.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit});
			toolbar.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});

			gfv.Wf2 addButton = new gfv.Wf2(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5d);
			addButton.osDP(this.OnAddClick);
			this._moveUpButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5d);
			this._moveUpButton.osDP(this.OnMoveUpClick);
			this._moveDownButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5d);
			this._moveDownButton.osDP(this.OnMoveDownClick);
			this._deleteButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5d);
			// The delete button is placed in a host aligned to the far side of the last,
			// proportional toolbar track, which sets it apart from the other three buttons.
			Tto.JnPProvider deleteHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD)){HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far, Content = this._deleteButton};
			this._deleteButton.osDP(this.OnDeleteClick);

			this._grid = new k0J.s0k();
			this._grid.Asyg(1);
			this._grid.TextValidating += this.OnCellEdited;
			this._grid.Bs0I += this.OnSelectionChanged;
			// The initial enabled states are read once here, and the callbacks registered just
			// below keep them current afterwards.
			this._moveUpButton.SetActive(this._grid.CanMoveUp);
			this._moveDownButton.SetActive(this._grid.CanMoveDown);
			this._deleteButton.SetActive(this._grid.CanRemove);
			this._grid.Ms0c(this.OnMoveUpStateChanged);
			this._grid.qs0f(this.OnMoveDownStateChanged);
			this._grid.ls0d(this.OnDeleteStateChanged);

			toolbar.AddControls(new GnV.JnP[]{addButton, this._moveUpButton, this._moveDownButton, deleteHost});
			gridPanel.AddControls(new GnV.JnP[]{toolbar, this._grid});
			root.AddControls(new GnV.JnP[]{nameHeader, valueHeader, gridPanel});
			Content = root;
		}

		private void OnMoveUpStateChanged(object a, System.EventArgs b)
		{
			this._moveUpButton.SetActive(this._grid.CanMoveUp);
		}

		private void OnMoveDownStateChanged(object a, System.EventArgs b)
		{
			this._moveDownButton.SetActive(this._grid.CanMoveDown);
		}

		private void OnDeleteStateChanged(object a, System.EventArgs b)
		{
			this._deleteButton.SetActive(this._grid.CanRemove);
		}

		private void OnApply(object a, h2J.VariableEventArgs b)
		{
			// The grid is asked for its result only after Blur, and the editor is refreshed only
			// when names or the entry list changed.
			this.Blur();
			// The grid's active state is passed back to the caller through the event argument.
			b.Value = this._grid.IsActive;
			this.Client.UCAX();
			if (this._modified)
			{
				// When no editor of type A7P.H7l is found, the refresh is skipped but _modified is
				// still cleared.
				A7P.H7l editor = Wgh.zgc.RTqu<A7P.H7l>(Wgh.zgc.ATu5<A7P.H7l>(this.Client.aCAn()));
				if (editor != null)
				{
					editor.Ith2();
				}
				this._modified = false;
			}
		}

		/// <summary>
		/// Removing row 0 once per existing row empties the grid whatever its size, and then one
		/// row is added per variable in collection order, with the name first and the value second.
		/// </summary>
		private void RefreshRows()
		{
			int num = this._grid.Tsyt();
			for (int i = 0; i < num; i++)
			{
				this._grid.SsMW(0);
			}
			foreach (XmI.zm1 variable in this._variables.YsjD())
			{
				this._grid.MsMu(new string[]
				{
					variable.Name,
					variable.asjO()
				});
			}
		}

		public int fhlI()
		{
			return this._selectedIndex;
		}

		private void SetSelectedIndex(int a)
		{
			this._selectedIndex = a;
		}

		/// <summary>
		/// The checks run in order and the first failure supplies the message in b: empty names,
		/// names that hsj1 finds in the collection, two reserved words compared ignoring case, and
		/// names that don't match the pattern.
		/// </summary>
		private bool IsValidName(string a, out string b)
		{
			if (global::MelsaVan.StringExtensions.IsEmpty(a))
			{
				b = hVv.VV2.DT1g(wxDc.FxDB.bJku(112036));
				return false;
			}

			if (this._variables.hsj1(a, true) != null)
			{
				b = hVv.VV2.IT1i(wxDc.FxDB.bJku(112160), new object[]
				{
					a
				});
				return false;
			}

			if (a.Equals(wxDc.FxDB.bJku(112302), StringComparison.OrdinalIgnoreCase) || a.Equals(wxDc.FxDB.bJku(81022), StringComparison.OrdinalIgnoreCase))
			{
				b = hVv.VV2.IT1i(wxDc.FxDB.bJku(112314), new object[]
				{
					a
				});
				return false;
			}

			if (!new Regex(wxDc.FxDB.bJku(112464)).Match(a).Success)
			{
				b = hVv.VV2.DT1g(wxDc.FxDB.bJku(112520));
				return false;
			}

			b = "";
			return true;
		}

		private XmI.zm1 GetSelectedVariable()
		{
			// The variable is found by the text in column 0 of the selected row, so that label
			// must still hold the old name when this is called.
			string text = ((V0H.TextLabel)this._grid.msMf(this._grid.YsTi(), 0)).Text;
			return this._variables.hsj1(text, false);
		}

		private void OnAddClick(object a, C20.a2t b)
		{
			// Adds a variable with an empty value, under a name that Dvey builds from a base label
			// and from Psj8 of the collection.
			this._variables.AsjQ(norratra.HtN.Dvey(hVv.VV2.DT1g(wxDc.FxDB.bJku(112738)), this._variables.Psj8(), false, false), "");
			this._modified = true;
			this.RefreshRows();
			// With three variables after the add, this selects row 2, which is the new last row.
			this._grid.LsTg(Wgh.zgc.Count(this._variables.YsjD()) - 1);
			this._grid.usyT();
		}

		private void OnMoveUpClick(object a, C20.a2t b)
		{
			XmI.zm1 variable = this.GetSelectedVariable();
			this._variables.FsjE(variable, -1);
			// The collection and the grid are moved separately rather than rebuilt, so both must
			// shift the same row by the same step.
			this._grid.Lsy0();
		}

		private void OnMoveDownClick(object a, C20.a2t b)
		{
			XmI.zm1 variable = this.GetSelectedVariable();
			this._variables.FsjE(variable, 1);
			this._grid.osyv();
		}

		private void OnDeleteClick(object a, C20.a2t b)
		{
			// At least one variable is always kept: with a single entry the user is shown a
			// message and nothing is removed.
			if (Wgh.zgc.Count(this._variables.YsjD()) == 1)
			{
				AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(112764)));
				return;
			}
			if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(112864)), null))
			{
				return;
			}
			// The selection is read after the user confirms, and a null result leaves both the
			// collection and the grid unchanged.
			XmI.zm1 variable = this.GetSelectedVariable();
			if (variable != null)
			{
				this._variables.isjG(variable);
				this._modified = true;
				this.RefreshRows();
				this._grid.Isyy();
			}
		}

		private void OnCellEdited(object a, tvx.evs b)
		{
			// text is the edited value held in the cell's ksFi property, while text2 is the
			// label's current text.
			string text = fnN.xn3.AsF1<string>(b.nvgd(), GnV.JnP.ksFi);
			string text2 = ((V0H.TextLabel)b.nvgd()).Text;
			ValueTypes.ValuePair<int, int> cell = this._grid.DsMd(b.nvgd());
			int num;
			int num2;
			cell.Deconstruct(out num, out num2);
			// The second part of the cell position picks the column, matching RefreshRows' order
			// of name then value.
			if (num2 == 0)
			{
				// The name is sanitized and cut to 25 characters before it is compared, so a
				// 30-character entry keeps only its first 25.
				ojl.Mjr.yhlK(ref text, 25);
				// A change only in case, such as Total to total, counts as no change and is
				// dropped.
				if (text.Equals(text2, StringComparison.CurrentCultureIgnoreCase))
				{
					return;
				}

				if (!this.IsValidName(text, out string text3))
				{
					// If the user answers yes, IvgF(false) is applied to the event; otherwise the
					// ksFi property is set back to the old label text.
					if (AppRuntime.AppHost.WarnResourceMissingQuestion(text3))
					{
						b.IvgF(false);
						return;
					}

					fnN.xn3.TsF3<string>(b.nvgd(), GnV.JnP.ksFi, text2);
					return;
				}

				// The variable is renamed before the label is updated because GetSelectedVariable
				// finds it by the label's old text.
				this.GetSelectedVariable().Name = text;
				this._modified = true;
				((V0H.TextLabel)b.nvgd()).Text = text;
			}
			else if (num2 == 1)
			{
				// Values are compared ordinally, so a change only in case is kept, and value edits
				// don't set _modified.
				if (text == text2)
				{
					return;
				}

				this.GetSelectedVariable().OsjR(text);
				((V0H.TextLabel)b.nvgd()).Text = text;
			}
		}

		public static void yhlK(ref string a, int b)
		{
			// Matches are stripped and Collapse runs before the length is checked against b.
			if ((a = global::MelsaVan.StringExtensions.Collapse(ojl.Mjr.RhlJ(a))).Length > b)
			{
				a = a.Substring(0, b);
			}
		}

		private void OnSelectionChanged(object a, System.EventArgs b)
		{
			this.SetSelectedIndex(this._grid.YsTi());
			this.UpdateDeleteToolTip();
		}

		private void UpdateDeleteToolTip()
		{
			// This tooltip is chosen when usTS returns a non-null result and the grid has at most
			// one row, the case in which OnDeleteClick refuses to delete.
			if (this._grid.usTS() != null && this._grid.Tsyt() <= 1)
			{
				this._deleteButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(113022));
			}
			else
			{
				this._deleteButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(113006));
			}
		}

		static Mjr()
		{
			VxDz.txDm.oWct5B();
			ojl.Mjr.InvalidNameCharacters = new Regex(wxDc.FxDB.bJku(113120));
		}
	}
}
