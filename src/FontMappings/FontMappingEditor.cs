/*
 * Shows the FontMapping entries held by fontSettings, one FontMappingRow per entry, and keeps the
 * collection and the on-screen rows in step. BuildLayout assembles a grid holding a title, an add
 * button and mainLayout, which switches between emptyPanel and the scroll view around rowsLayout.
 * Adding a row creates a mapping, stores it in the collection from f192 and appends a row. A row's
 * RemoveClicked removes its mapping, drops its wrapper and restyles the rows below it. ShowRows
 * and ShowEmptyPanel swap mainLayout's content when the collection gains its first entry or loses
 * its last.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using FontMappingRows;
using ArrangementInfo = iU02.GridSize;
using StackLayout = hOM0.wOMe;
using GridLayout = WUWq.GridDefinition;
using AlignLayout = vUEa.oUEl;
using ScrollView = YUp2.JUpJ;
using Element = XOFN.YOFg;
using Label = nUd5.yUdP;
using TitleLabel = vUmW.UppercaseButton;
using Button = oOIL.zOIq;
using IconButton = iOII.mOIV;
using Thickness = BAW8.BoundingBox;
using LayoutSize = global::Geometry.Size2D;
using FontMapping = pyHf.hyHQ;
using FontSettings = D1Fz.b1Fp;
using ClickEventArgs = b14t.c14w;
using Sequences = eVaz.mVap;
using Strings = lLQ0.ELQe;
using Localizer = AIVB.sIVi;
using Typeface = eAhI.tAhV;

namespace FontMappings
{
	public class FontMappingEditor : CNUY.lNUB
	{
		private ScrollView scrollView;
		private StackLayout mainLayout;
		private StackLayout rowsLayout;
		private AlignLayout emptyPanel;
		private Button addButton;
		private Label titleLabel;
		private readonly FontSettings fontSettings;

		private void BuildLayout()
		{
			var grid = new GridLayout();
			ArrangementInfo[] widthComponents = new ArrangementInfo[1];
			// The single width entry is the width from TNUd().pNOn() minus hNUR's width, matching
			// the hNUR margin applied below.
			widthComponents[0] = ArrangementInfo.Fixed(TNUd().pNOn().Width - hNUR.Width, double.MinValue);
			grid.iUWR(widthComponents);
			grid.bUWD(new ArrangementInfo[]
			{
				ArrangementInfo.VUWy,
				ArrangementInfo.VUWy,
				ArrangementInfo.VUWy
			});
			// Three row entries match the grid's three children: titleLabel, buttonLayout, then
			// mainLayout added at the end. The margin is hNUR shifted up by 5.
			grid.KO99(hNUR + new Thickness(0.0, -5.0, 0.0, 0.0));
			grid.pUWp(pNU6);

			var rows = new StackLayout(true, 0.0, true, (IEnumerable<Element>)null);
			rows.BOM2(true);
			rowsLayout = rows;

			var title = new TitleLabel("");
			title.Text = Localizer.UIVh(Strings.ULf1(143716));
			titleLabel = title;

			var scroll = new ScrollView();
			scroll.eOsH(BorderStyle.None);
			// rowsLayout is shown through this scroll view, fixed at 425 by 310, which sits in
			// mainLayout only while rows are displayed.
			scroll.Content = rowsLayout;
			scroll.SUzs(new Thickness(0.0));
			scroll.eUzG(true);
			scroll.BO9L(new LayoutSize(425.0, 310.0));
			scrollView = scroll;

			var buttonLayout = new StackLayout(true, 0.0, true, (IEnumerable<Element>)null);
			buttonLayout.Vertical = false;
			buttonLayout.IOM4(165.0);

			addButton = new IconButton(pU1q.HU1M.@add, Localizer.UIVh(Strings.ULf1(143746)), 5.0);
			addButton.GOLJ(new EventHandler<ClickEventArgs>(OnAddClick));
			buttonLayout.WOFX(new Element[] { addButton });
			grid.WOFX(new Element[]
			{
				titleLabel,
				buttonLayout
			});

			// Must run before emptyPanel is added to mainLayout below, because this call is what
			// assigns emptyPanel.
			BuildEmptyPanel();

			var main = new StackLayout(true, 0.0, true, (IEnumerable<Element>)null);
			main.IOM4(pNU6);
			mainLayout = main;
			// Starts with emptyPanel; ShowRows swaps in scrollView on the first add.
			mainLayout.vOFS(emptyPanel, true);
			grid.vOFS(mainLayout, true);
			Content = grid;
		}

		private void BuildEmptyPanel()
		{
			var verticalLayout = new StackLayout(true, 0.0, true, (IEnumerable<Element>)null);

			var label = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			label.Text = Localizer.UIVh(Strings.ULf1(143772));
			label.HorizontalAlignment = AxStringAlignment.Center;
			label.jLZp(Strings.ULf1(31572));
			label.KO99(new Thickness(0.0, 0.0, 0.0, 10.0));

			var bars = new StackLayout(true, 0.0, true, (IEnumerable<Element>)null);
			bars.Vertical = false;
			bars.KO99(new Thickness(0.0, 0.0, 0.0, 7.0));

			var wideBar = new Element();
			wideBar.BO9L(new LayoutSize(130.0, 7.0));
			wideBar.DLlo(Strings.ULf1(143888));
			wideBar.KO99(new Thickness(0.0, 0.0, 8.0, 0.0));
			var firstShortBar = new Element();
			firstShortBar.BO9L(new LayoutSize(35.0, 7.0));
			firstShortBar.DLlo(Strings.ULf1(143888));
			firstShortBar.KO99(new Thickness(0.0, 0.0, 4.0, 0.0));
			var secondShortBar = new Element();
			secondShortBar.BO9L(new LayoutSize(35.0, 7.0));
			secondShortBar.DLlo(Strings.ULf1(143888));
			bars.WOFX(new Element[]
			{
				wideBar,
				firstShortBar,
				secondShortBar
			});

			var bottomBar = new Element();
			bottomBar.BO9L(new LayoutSize(200.0, 7.0));
			bottomBar.DLlo(Strings.ULf1(143888));

			verticalLayout.WOFX(new Element[]
			{
				label,
				bars,
				bottomBar
			});

			var horizontalLayout = new AlignLayout(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
			horizontalLayout.HorizontalAlignment = LayoutAlignment.Center;
			horizontalLayout.VerticalAlignment = LayoutAlignment.Far;
			horizontalLayout.KO99(new Thickness(0.0, 40.0, 0.0, 0.0));
			horizontalLayout.Content = verticalLayout;
			// The empty-state panel is a fixed 205 by 70 box: a message label above three bars
			// drawn as sized Elements, centred horizontally.
			horizontalLayout.BO9L(new LayoutSize(205.0, 70.0));
			emptyPanel = horizontalLayout;
		}

		private void AddRow(FontMapping mapping)
		{
			var row = new FontMappingRow(mapping);
			// Each row is wrapped, and rowsLayout holds this wrapper rather than the row;
			// OnRowRemoveClicked later looks up and removes the wrapper.
			var borderLayout = new AlignLayout(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
			borderLayout.HorizontalAlignment = LayoutAlignment.Fill;
			borderLayout.VerticalAlignment = LayoutAlignment.Fit;
			borderLayout.Content = row;
			row.RemoveClicked += new EventHandler(OnRowRemoveClicked);
			rowsLayout.vOFS(borderLayout, true);
		}

		private void OnRowRemoveClicked(object sender, EventArgs e)
		{
			var row = (FontMappingRow)sender;
			FontMapping mapping = row.Mapping;
			// The mapping leaves the collection first, so the emptiness check below sees the
			// reduced count.
			fontSettings.f192().Remove(mapping);
			// Detaches the handler so the discarded row no longer calls into the editor.
			row.RemoveClicked -= new EventHandler(OnRowRemoveClicked);
			// The lookup and removal use what vO9I returns, which must be the wrapper that AddRow
			// placed in rowsLayout.
			Element container = row.vO9I();
			int index = Sequences.eVRb<Element>(rowsLayout, container);
			rowsLayout.ALWB(container);
			// When yV7Q reports false for the collection, the empty panel replaces the scroll view
			// and no restyling is needed.
			if (!Sequences.yV7Q<FontMapping>(fontSettings.f192()))
			{
				ShowEmptyPanel();
				return;
			}
			// An index of 0 or less leaves the styles of the remaining rows as they are.
			if (index <= 0)
			{
				return;
			}
			// Rows from index onward have each moved up one, so they are restyled alternately:
			// those with the same parity as index take the removed row's value, and the others
			// take row index-1's. Example: removing index 2 gives row 2 the removed value, row 3
			// row 1's value, and row 4 the removed value again.
			int parity = index & 1;
			string removedStyle = container.qLW9();
			string previousStyle = rowsLayout.mOFa(index - 1).qLW9();
			for (int i = index; i < rowsLayout.SOFl(); i++)
			{
				rowsLayout.mOFa(i).DLlo(((i & 1) != parity) ? previousStyle : removedStyle);
			}
		}

		private void OnAddClick(object sender, ClickEventArgs e)
		{
			// ShowRows runs first so the scroll view is in place before the row is added and
			// scrolled to.
			ShowRows();
			FontMapping mapping = new FontMapping(fontSettings.FORD(), DefaultFont());
			fontSettings.f192().Add(mapping);
			AddRow(mapping);
			// Scrolls using the last child of rowsLayout, which is the wrapper just appended by
			// AddRow.
			scrollView.CUzA(Sequences.Last<Element>(rowsLayout.mOsB()).rOs2());
		}

		private string DefaultFont()
		{
			// Same value the font combo box starts with.
			return Typeface.pAoj;
		}

		private void ShowEmptyPanel()
		{
			// Reverses ShowRows; it is called only once the collection has become empty.
			mainLayout.ALWB(scrollView);
			mainLayout.vOFS(emptyPanel, true);
		}

		private void ShowRows()
		{
			// Swaps only while emptyPanel is present, so repeated adds don't insert scrollView
			// twice.
			if (Sequences.IVRU<Element>(mainLayout.mOsB(), emptyPanel))
			{
				mainLayout.ALWB(emptyPanel);
				mainLayout.vOFS(scrollView, true);
			}
		}
	}
}
