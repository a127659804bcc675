/*
 * Builds a settings panel bound to a Kos.mYz object. It holds a header text box with a show
 * toggle, a column list, option check boxes and a one-row filter. The filter is made of an enable
 * box, column and comparator combo boxes and a value box. All controls are created once in the
 * constructor between BeginUpdate and EndUpdate, and the input controls start from the current
 * settings. Each change handler writes the new choice straight back into that shared settings
 * object, and some also update dependent controls. The static KIz and clw relabel two special
 * columns in the column list, depending on whether only widgets with footnotes are shown.
 */
namespace KHL
{
	using System;
	using System.Collections.Generic;

	public class CHj : VnM.jni
	{
		private Htz.utm filterEnabledCheckBox;

		private Qf6.QfZ filterColumnComboBox;

		private Qf6.QfZ comparatorComboBox;

		private P0y.H0b filterValueTextBox;

		public P0y.H0b BlR;

		/// <summary>
		/// Column values kept in the same order and count as the names given to
		/// filterColumnComboBox, so a combo index can be used directly as an index into this list.
		/// </summary>
		private List<object> columnValues;

		private readonly Kos.mYz settings;

		private uQ8.YQa ColumnList { get; set; }

		public CHj(Kos.mYz settings) : base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
		{
			VxDz.txDm.oWct5B();
			this.settings = settings;
			InitializeLayout();
		}

		private void InitializeLayout()
		{
			// All building happens between BeginUpdate and EndUpdate; the controls are added to
			// this panel only at the end.
			BeginUpdate(true);
			hs7F(Quaratia.Platform.BorderStyle.None);
			zsCZ(H4h.k4c.thXy);

			global::MelsaVan.Models.Grid.GridTrackSizeList headerGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			headerGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			headerGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(120d, double.MinValue) });
			headerGrid.cshi(6d);

			BlR = new P0y.H0b();
			BlR.nvLH(Quaratia.Platform.ControlSize.Small);
			BlR.Text = settings.Header;
			// The header text box is enabled only when settings.H0G0() is true;
			// OnShowHeaderChanged keeps it in step afterwards.
			BlR.SetActive(settings.H0G0());
			BlR.qvzJ(new EventHandler(OnHeaderTextChanged));

			Htz.utm showHeaderCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			showHeaderCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28390));
			showHeaderCheckBox.Selected = settings.H0G0();
			showHeaderCheckBox.Uv6v(Quaratia.Platform.ControlSize.Small);
			showHeaderCheckBox.Av6m(new EventHandler(OnShowHeaderChanged));

			Tto.JnPProvider showHeaderHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
			showHeaderHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			showHeaderHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
			showHeaderHost.Content = showHeaderCheckBox;

			headerGrid.AddControls(new GnV.JnP[] { showHeaderHost, BlR });

			V0H.TextLabel columnsLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(28418)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

			uQ8.YQa columnList = new uQ8.YQa();
			columnList.MinimumWidth = 250d;
			columnList.MinimumHeight = 130d;
			columnList.Ws7G(true);
			columnList.ifO(Quaratia.Platform.ControlSize.Small);
			columnList.Efu(settings.Columns);
			ColumnList = columnList;

			Tto.JnPProvider columnListHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
			columnListHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			columnListHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			columnListHost.Content = ColumnList;

			VnM.jni optionsPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			optionsPanel.zsCZ(H4h.k4c.thXy);

			d0Q.UpperCaseTextControl optionsLabel = new d0Q.UpperCaseTextControl("");
			optionsLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28496));
			optionsLabel.Margin = new global::Quaratia.RectD(0d, H4h.k4c.lhXT, 0d, 0d);

			Htz.utm footnotesCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			footnotesCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28522));
			footnotesCheckBox.Selected = settings.OnlyWidgetsWithFootnotes;
			footnotesCheckBox.Av6m(new EventHandler(OnOnlyWidgetsWithFootnotesChanged));

			Htz.utm secondOptionCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			secondOptionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28602));
			secondOptionCheckBox.Selected = settings.w0GJ();
			secondOptionCheckBox.Av6m(new EventHandler(OnSecondOptionChanged));

			global::MelsaVan.Models.Grid.GridTrackSizeList filterGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			filterGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			filterGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			filterGrid.eshP(5d);

			// A bare check box with empty text and an 18-unit minimum width; it heads the filter
			// row and switches the three filter inputs on or off.
			filterEnabledCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			filterEnabledCheckBox.Qs8T(false);
			filterEnabledCheckBox.MinimumWidth = 18d;
			filterEnabledCheckBox.Text = "";
			filterEnabledCheckBox.Selected = settings.y0GR();
			filterEnabledCheckBox.Av6m(new EventHandler(OnFilterEnabledChanged));

			filterColumnComboBox = new Qf6.QfZ();
			filterColumnComboBox.zskA(false);
			filterColumnComboBox.ys3i(true);
			filterColumnComboBox.MinimumWidth = 115d;
			filterColumnComboBox.Cs1s(true);
			// Each filter input starts enabled or disabled from settings.y0GR(), the same value
			// that sets filterEnabledCheckBox.
			filterColumnComboBox.SetActive(settings.y0GR());

			columnValues = new List<object>();
			List<string> columnNames = new List<string>();
			// Fills columnValues and the combo's names in one pass, so position i in both lists
			// refers to the same column.
			foreach (Bxsc.sxsB column in settings.Columns)
			{
				columnValues.Add(column.jmmE());
				columnNames.Add(column.lmmb());
			}
			filterColumnComboBox.Ms3A(columnNames);
			// With no stored filter column, the first column's value is stored. This needs at
			// least one column in settings.Columns, or columnValues[0] throws.
			if (string.IsNullOrEmpty(settings.g0GK()))
			{
				settings.X0G3(columnValues[0]);
			}
			filterColumnComboBox.SskE(settings.g0GK());
			filterColumnComboBox.Ns1g(new EventHandler(OnFilterColumnChanged));

			comparatorComboBox = new Qf6.QfZ();
			comparatorComboBox.zskA(false);
			comparatorComboBox.ys3i(true);
			comparatorComboBox.MinimumWidth = 110d;
			comparatorComboBox.Cs1s(true);
			comparatorComboBox.SetActive(settings.y0GR());
			// The comparator list comes from Kos.mYz.e0Gh(). OnComparatorChanged casts the
			// selected index to FilterComparitor, so the list order must match the enum's numeric
			// values.
			comparatorComboBox.Ms3A(Kos.mYz.e0Gh());
			comparatorComboBox.SskE(Kos.mYz.v0Qz(settings.t0GG()));
			comparatorComboBox.Ns1g(new EventHandler(OnComparatorChanged));

			filterValueTextBox = new P0y.H0b();
			filterValueTextBox.Text = settings.f0Gl();
			filterValueTextBox.SetActive(settings.y0GR());
			filterValueTextBox.MinimumWidth = 120d;
			filterValueTextBox.qvzJ(new EventHandler(OnFilterValueChanged));

			Tto.JnPProvider filterValueHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
			filterValueHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
			filterValueHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
			filterValueHost.Content = filterValueTextBox;

			filterGrid.AddControls(new GnV.JnP[] { filterEnabledCheckBox, filterColumnComboBox, comparatorComboBox, filterValueHost });

			d0Q.UpperCaseTextControl filterLabel = new d0Q.UpperCaseTextControl("");
			filterLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28700));
			filterLabel.Margin = new global::Quaratia.RectD(0d, H4h.k4c.lhXT, 0d, 0d);

			Htz.utm lastOptionCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			lastOptionCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28732));
			lastOptionCheckBox.Selected = settings.G0Gm();
			lastOptionCheckBox.Av6m(new EventHandler(OnLastOptionChanged));

			optionsPanel.AddControls(new GnV.JnP[] { optionsLabel, footnotesCheckBox, secondOptionCheckBox, filterGrid, filterLabel, lastOptionCheckBox });

			// Runs before the list is shown so the two special column labels already match the
			// stored footnotes option.
			KIz(ColumnList, settings.OnlyWidgetsWithFootnotes);
			AddControls(new GnV.JnP[] { headerGrid, columnsLabel, columnListHost, optionsPanel });
			EndUpdate();
		}

		/// <summary>
		/// Relabels the Interactions and WidgetText items in a list that must be a
		/// yO2.qOE&lt;GnV.JnP&gt;, or the cast throws. It looks for the text each field has under
		/// the opposite mode and replaces it with the text for the current mode. For example, with
		/// onlyWidgetsWithFootnotes true it finds the item showing ToLocalizedString(Interactions)
		/// and gives it the footnotes-only text. Calling it again with the same flag changes
		/// nothing, because the old texts are no longer present.
		/// </summary>
		public static void KIz(object list, bool onlyWidgetsWithFootnotes)
		{
			string interactionsText = clw(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Interactions, !onlyWidgetsWithFootnotes);
			string widgetText = clw(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.WidgetText, !onlyWidgetsWithFootnotes);
			foreach (GnV.JnP item in ((yO2.qOE<GnV.JnP>)list).Items)
			{
				if (global::MelsaVan.StringExtensions.IsNotEmpty(interactionsText) && item.Text == interactionsText)
				{
					item.Text = clw(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Interactions, onlyWidgetsWithFootnotes);
					// Clearing the search text stops this field from being renamed a second time
					// if another item shows the same text.
					interactionsText = "";
				}
				if (global::MelsaVan.StringExtensions.IsNotEmpty(widgetText) && item.Text == widgetText)
				{
					item.Text = clw(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.WidgetText, onlyWidgetsWithFootnotes);
					widgetText = "";
				}
				// Once both fields have been handled, the rest of the items are skipped.
				if (Wgh.zgc.IsEmpty((object)widgetText) && Wgh.zgc.IsEmpty((object)interactionsText))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Only Interactions and WidgetText have a footnotes-only label. Any other field, or
		/// footnotesOnly false, falls back to the field's localized name.
		/// </summary>
		public static string clw(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField field, bool footnotesOnly)
		{
			if (footnotesOnly)
			{
				if (field == Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Interactions)
				{
					return hVv.VV2.DT1g(wxDc.FxDB.bJku(28776));
				}
				if (field == Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.WidgetText)
				{
					return hVv.VV2.DT1g(wxDc.FxDB.bJku(28854));
				}
			}
			return Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString(field);
		}

		private void OnHeaderTextChanged(object sender, EventArgs e)
		{
			settings.Header = BlR.Text;
		}

		private void OnShowHeaderChanged(object sender, EventArgs e)
		{
			// The new state is written through F0Gv, but the text box is enabled from H0G0(), read
			// back from settings.
			settings.F0Gv(((Htz.utm)sender).Selected);
			BlR.SetActive(settings.H0G0());
		}

		private void OnOnlyWidgetsWithFootnotesChanged(object sender, EventArgs e)
		{
			settings.OnlyWidgetsWithFootnotes = ((Htz.utm)sender).Selected;
			// Relabels the special columns at once, so the visible labels follow the option.
			KIz(ColumnList, settings.OnlyWidgetsWithFootnotes);
		}

		private void OnSecondOptionChanged(object sender, EventArgs e)
		{
			settings.l0Gu(((Htz.utm)sender).Selected);
		}

		private void OnLastOptionChanged(object sender, EventArgs e)
		{
			settings.h0GW(((Htz.utm)sender).Selected);
		}

		private void OnFilterValueChanged(object sender, EventArgs e)
		{
			settings.C0GZ(filterValueTextBox.Text);
		}

		private void OnComparatorChanged(object sender, EventArgs e)
		{
			settings.E0GE((Quaratia.DocumentModel.SpecGen.FilterComparitor)comparatorComboBox.sskJ());
		}

		private void OnFilterColumnChanged(object sender, EventArgs e)
		{
			// The selected index is mapped through columnValues, so the setting stores the
			// column's value rather than its displayed name.
			settings.X0G3(columnValues[filterColumnComboBox.sskJ()]);
		}

		private void OnFilterEnabledChanged(object sender, EventArgs e)
		{
			// Stores the new state, then enables or disables the column, comparator and value
			// inputs to match it.
			settings.d0Gx(filterEnabledCheckBox.Selected);
			filterColumnComboBox.SetActive(filterEnabledCheckBox.Selected);
			comparatorComboBox.SetActive(filterEnabledCheckBox.Selected);
			filterValueTextBox.SetActive(filterEnabledCheckBox.Selected);
		}
	}
}
