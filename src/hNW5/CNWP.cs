/*
 * Builds a panel for editing a grid setup of columns and rows plus one checkbox option and a
 * preset drop-down. Each of columns and rows has a count, a size, a gutter and a margin.
 * BuildLayout creates the controls and fills each input from its int backing field through the
 * matching getter. It then attaches edit handlers that round the typed number and store it through
 * the matching setter, so the fields hold the state that callers read through the public accessor
 * pairs. Picking a preset writes new numbers into the four column inputs only, and two static
 * methods expose a shared instance field.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using BAW8;
using CNUY;
using hOM0;
using hUl8;
using HUwh;
using iU02;
using mUmu;
using nUd5;
using WUWq;
using XOFN;

namespace hNW5
{
	public class CNWP : lNUB
	{

		/// <summary>
		/// Holds four fixed preset entries; its selected index is what OnPresetChanged reads.
		/// </summary>
		private Quaratia.Components.ComboBox presetDropDown;

		/// <summary>
		/// The eight inputs are kept as fields because BuildLayout creates them and the handlers
		/// and presets read or write their Value later.
		/// </summary>
		private NumericTextBox columnCountInput;

		private NumericTextBox columnWidthInput;

		private NumericTextBox columnGutterInput;

		private NumericTextBox columnMarginInput;

		private NumericTextBox rowCountInput;

		private NumericTextBox rowHeightInput;

		private NumericTextBox rowGutterInput;

		private NumericTextBox rowMarginInput;

		private IUwm optionCheckBox;

		/// <summary>
		/// Backing values for the inputs, changed only through the setter methods; each edit
		/// handler rounds before storing, so they never hold fractions.
		/// </summary>
		private int columnCount;

		private int columnWidth;

		private int columnGutter;

		private int columnMargin;

		private int rowCount;

		private int rowHeight;

		private int rowGutter;

		private int rowMargin;

		private bool optionSelected;

		/// <summary>
		/// Read by oFeU and YFeO; nothing in this class assigns it.
		/// </summary>
		private static CNWP instance;

		/// <summary>
		/// Configures every control before handing it to its container, then nests them bottom-up:
		/// grids into their groups, groups into one row, and the preset row, group row and checkbox
		/// into root, which finally becomes Content.
		/// </summary>
		private void BuildLayout()
		{
			wOMe root = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
			root.IOM4(10.0);

			wOMe presetRow = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
			presetRow.Vertical = false;
			presetRow.IOM4(5.0);

			yUdP presetLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			presetLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176510));

			presetDropDown = new Quaratia.Components.ComboBox();
			presetDropDown.RO9Q(170.0);
			presetDropDown.IsEditable = false;
			presetDropDown.OpenOnClick = true;
			presetDropDown.PONF(new string[4]
			{
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176530)),
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176572)),
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176614)),
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176658))
			});
			presetDropDown.AutoSizeDropDownWidth = true;
			presetDropDown.SelectedIndexChanged += new EventHandler(OnPresetChanged);

			wOMe groupsRow = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
			groupsRow.Vertical = false;
			groupsRow.IOM4(10.0);

			cUl4 columnsGroup = new cUl4();
			columnsGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117360));
			columnsGroup.zUlz(new BoundingBox(0.0, 10.0, 0.0, 10.0));

			GridDefinition columnsGrid = new GridDefinition();
			// Four entries in one call and two in the other, the second of the two fixed at 60,
			// match the eight children added later as four label and input pairs.
			columnsGrid.bUWD(new iU02.GridSize[4]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy
			});
			columnsGrid.iUWR(new iU02.GridSize[2]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.Fixed(60.0, double.MinValue)
			});
			columnsGrid.pUWp(5.0);

			yUdP columnCountLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			columnCountLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176702));
			columnCountInput = new NumericTextBox(true);

			yUdP columnWidthLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			columnWidthLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176732));
			columnWidthInput = new NumericTextBox(true);

			yUdP columnGutterLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			columnGutterLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176762));
			columnGutterInput = new NumericTextBox(true);

			yUdP columnMarginLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			columnMarginLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176792));
			columnMarginInput = new NumericTextBox(true);

			cUl4 rowsGroup = new cUl4();
			rowsGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117182));
			rowsGroup.zUlz(new BoundingBox(0.0, 10.0, 0.0, 10.0));

			GridDefinition rowsGrid = new GridDefinition();
			// Same layout as the columns grid, so both groups line up with one another.
			rowsGrid.bUWD(new iU02.GridSize[4]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy
			});
			rowsGrid.iUWR(new iU02.GridSize[2]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.Fixed(60.0, double.MinValue)
			});
			rowsGrid.pUWp(5.0);

			yUdP rowCountLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			rowCountLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176810));
			rowCountInput = new NumericTextBox(true);

			yUdP rowHeightLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			rowHeightLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176834));
			rowHeightInput = new NumericTextBox(true);

			yUdP rowGutterLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			rowGutterLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176860));
			rowGutterInput = new NumericTextBox(true);

			yUdP rowMarginLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			// Uses the same text lookup as the column margin label, so both margin labels read
			// alike.
			rowMarginLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176792));
			rowMarginInput = new NumericTextBox(true);

			optionCheckBox = new IUwm("", ControlSize.Regular, true, false, false, true);
			optionCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176892));

			// Inputs are seeded before any handler is attached, so an edit event raised by this
			// seeding cannot reach the setters and rewrite the fields.
			columnCountInput.Value = nNXV();
			columnWidthInput.Value = fNX1();
			columnGutterInput.Value = LNXA();
			columnMarginInput.Value = oNXL();
			rowCountInput.Value = gNX9();
			rowHeightInput.Value = vNXj();
			rowGutterInput.Value = MNXB();
			rowMarginInput.Value = jNXG();
			optionCheckBox.Selected = sNXt();

			// Each input gets its own handler, which keeps one input bound to exactly one backing
			// field.
			columnCountInput.AddTextEdited(new EventHandler(OnColumnCountChanged));
			columnWidthInput.AddTextEdited(new EventHandler(OnColumnWidthChanged));
			columnGutterInput.AddTextEdited(new EventHandler(OnColumnGutterChanged));
			columnMarginInput.AddTextEdited(new EventHandler(OnColumnMarginChanged));
			rowCountInput.AddTextEdited(new EventHandler(OnRowCountChanged));
			rowHeightInput.AddTextEdited(new EventHandler(OnRowHeightChanged));
			rowGutterInput.AddTextEdited(new EventHandler(OnRowGutterChanged));
			rowMarginInput.AddTextEdited(new EventHandler(OnRowMarginChanged));
			optionCheckBox.uUtw(new EventHandler(OnOptionChanged));

			// Children go in as label, input, label, input, so each label sits beside the input it
			// names.
			rowsGrid.WOFX(new YOFg[8] { rowCountLabel, rowCountInput, rowHeightLabel, rowHeightInput, rowGutterLabel, rowGutterInput, rowMarginLabel, rowMarginInput });
			rowsGroup.vOFS(rowsGrid, true);
			columnsGrid.WOFX(new YOFg[8] { columnCountLabel, columnCountInput, columnWidthLabel, columnWidthInput, columnGutterLabel, columnGutterInput, columnMarginLabel, columnMarginInput });
			columnsGroup.vOFS(columnsGrid, true);
			groupsRow.WOFX(new YOFg[2] { columnsGroup, rowsGroup });
			presetRow.WOFX(new YOFg[2] { presetLabel, presetDropDown });
			root.WOFX(new YOFg[3] { presetRow, groupsRow, optionCheckBox });
			// Assigned last, once the whole tree is built.
			Content = root;
		}

		private void OnColumnCountChanged(object sender, EventArgs e)
		{
			// The typed value is rounded to a whole number, with midpoints going away from zero,
			// before the int cast, so 12.5 is stored as 13 and 12.4 as 12.
			SNXI((int)global::Utilities.Numerics.NumericExtensions.Round(columnCountInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnColumnWidthChanged(object sender, EventArgs e)
		{
			gNXU((int)global::Utilities.Numerics.NumericExtensions.Round(columnWidthInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnColumnGutterChanged(object sender, EventArgs e)
		{
			INXM((int)global::Utilities.Numerics.NumericExtensions.Round(columnGutterInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnColumnMarginChanged(object sender, EventArgs e)
		{
			PNXF((int)global::Utilities.Numerics.NumericExtensions.Round(columnMarginInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnRowCountChanged(object sender, EventArgs e)
		{
			// Rows follow the same rounding as columns, so the stored row count is always whole.
			WNXH((int)global::Utilities.Numerics.NumericExtensions.Round(rowCountInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnRowHeightChanged(object sender, EventArgs e)
		{
			eNXb((int)global::Utilities.Numerics.NumericExtensions.Round(rowHeightInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnRowGutterChanged(object sender, EventArgs e)
		{
			PNXY((int)global::Utilities.Numerics.NumericExtensions.Round(rowGutterInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		private void OnRowMarginChanged(object sender, EventArgs e)
		{
			pNXE((int)global::Utilities.Numerics.NumericExtensions.Round(rowMarginInput.Value, 0, MidpointRounding.AwayFromZero));
		}

		/// <summary>
		/// Copies the checkbox state straight into the field; no rounding applies to a bool.
		/// </summary>
		private void OnOptionChanged(object sender, EventArgs e)
		{
			// Reads Selected at event time, so the stored flag follows the box's current state.
			PNXd(optionCheckBox.Selected);
		}

		/// <summary>
		/// Only the four column inputs change; row inputs keep their values whatever preset is
		/// chosen.
		/// </summary>
		private void OnPresetChanged(object sender, EventArgs e)
		{
			// Indexes 0 to 3 each set one preset, and any other index, for example when nothing is
			// selected, leaves every input unchanged.
			if (presetDropDown.cOrm() == 0)
			{
				// Margin 10 and gutter 20 are the same in all four presets, which differ only in
				// count and width, for example 12 by 60 here against 16 by 40 next.
				columnCountInput.Value = 12.0;
				columnWidthInput.Value = 60.0;
				columnMarginInput.Value = 10.0;
				columnGutterInput.Value = 20.0;
			}
			else if (presetDropDown.cOrm() == 1)
			{
				columnCountInput.Value = 16.0;
				columnWidthInput.Value = 40.0;
				columnMarginInput.Value = 10.0;
				columnGutterInput.Value = 20.0;
			}
			else if (presetDropDown.cOrm() == 2)
			{
				columnCountInput.Value = 12.0;
				columnWidthInput.Value = 80.0;
				columnMarginInput.Value = 10.0;
				columnGutterInput.Value = 20.0;
			}
			else if (presetDropDown.cOrm() == 3)
			{
				columnCountInput.Value = 15.0;
				columnWidthInput.Value = 60.0;
				columnMarginInput.Value = 10.0;
				columnGutterInput.Value = 20.0;
			}
		}

		/// <summary>
		/// Getter and setter pairs for the nine values, one pair per field, with the getters used
		/// by BuildLayout to seed the inputs.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public int nNXV()
		{
			return columnCount;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void SNXI(int a)
		{
			columnCount = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int fNX1()
		{
			return columnWidth;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void gNXU(int a)
		{
			columnWidth = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int LNXA()
		{
			return columnGutter;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void INXM(int a)
		{
			columnGutter = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int oNXL()
		{
			return columnMargin;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void PNXF(int a)
		{
			columnMargin = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int gNX9()
		{
			return rowCount;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void WNXH(int a)
		{
			rowCount = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int vNXj()
		{
			return rowHeight;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void eNXb(int a)
		{
			rowHeight = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int MNXB()
		{
			return rowGutter;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void PNXY(int a)
		{
			rowGutter = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int jNXG()
		{
			return rowMargin;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void pNXE(int a)
		{
			rowMargin = a;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool sNXt()
		{
			return optionSelected;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void PNXd(bool a)
		{
			optionSelected = a;
		}

		internal static bool oFeU()
		{
			// Returns true while the shared instance field is null.
			return instance == null;
		}

		internal static CNWP YFeO()
		{
			// May return null, so callers can test oFeU first.
			return instance;
		}
	}
}
