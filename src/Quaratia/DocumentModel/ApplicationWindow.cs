/*
 * Applies edits to the current selection for inline frames, screenshots, selection buttons, radio
 * buttons, connectors and tables. Most public setters narrow the selection with ObjectFilter by
 * type and an optional spec, then pass getter and setter lambdas to SetProperty. Connector edits
 * are gathered into a CompoundOperation and run through Execute. The table context-menu code
 * stores the clicked cell and its row and column in static fields, enables commands by
 * CanEditTable and table shape, and relabels row and column commands from the bounding range of
 * the selected cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Globalization;
using Quaratia.Operations;
using Quaratia.Platform;
using Quaratia.Rp.UI.Dialogs;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using Quaratia.Utils;

namespace Quaratia.DocumentModel
{
	public abstract partial class ApplicationWindow
	{
		public static void SetFramePreview (ICollection<string> spec, FramePreview preview)
		{
			SetProperty(ObjectFilter.Filter<InlineFrame>(GetSelectedObjects(true), spec), preview, f => f.Preview, (f, value) => f.Preview = value);
		}

		public static void SetFramePreviewImage (ICollection<string> spec, ImageReference imageRef)
		{
			List<InlineFrame> frames = ObjectFilter.Filter<InlineFrame>(GetSelectedObjects(true), spec).ToList();
			// Returns early when every filtered frame already has imageRef, so no change is
			// recorded. An empty filter result also returns here, because All is true on an empty
			// list.
			if (frames.All(f => f.PreviewImage == imageRef))
				return;

			// The preview mode and the image travel as one Pair value, so a single SetProperty
			// change sets both and forces the preview to Custom.
			SetProperty(frames,
				new Pair<FramePreview, ImageReference>(FramePreview.Custom, imageRef),
				f => new Pair<FramePreview, ImageReference>(f.Preview, f.PreviewImage),
				(f, value) =>
				{
					f.Preview = value.First;
					f.PreviewImage = value.Second;
				});
		}

		public static UiAction SnapshotAction
		{
			get { return hcvL; }
			private set { hcvL = value; }
		}

		private static void OnApplyToSnapshots (object sender, object state)
		{
			ApplyToSelectedSnapshots();
		}

		private static void ApplyToSelectedSnapshots ()
		{
			SnapshotOperations.Apply(CurrentDocument(), Selection.OfType<Screenshot>());
		}

		private static void OnSnapshotMenuEvent (object sender, object state)
		{
		}

		private static void OnSnapshotOptionToggled (object sender, object state)
		{
			// The toggle's state is read by casting sender to ToggleState, so any other sender
			// throws InvalidCastException.
			SnapshotOperations.SetOption(CurrentDocument(), Selection.OfType<Screenshot>(), (bool)((ToggleState)sender).Value);
		}

		private static void OnUncheckSelectionButtons (object sender, object state)
		{
			SetSelectionButtonsChecked(null, false);
		}

		private static void OnCheckSelectionButtons (object sender, object state)
		{
			SetSelectionButtonsChecked(null, true);
		}

		public static void SetSelectionButtonsChecked (ICollection<string> spec, bool value)
		{
			SetProperty(ObjectFilter.Filter<SelectionButton>(GetSelectedObjects(true), spec), value, b => b.Checked, (b, v) => b.Checked = v);
		}

		private static void OnAssignRadioButtonGroup (object sender, object state)
		{
			IEnumerable<RadioButton> buttons = Selection.OfType<RadioButton>();
			string selectedValue = buttons.CommonValueOrDefault(rb => rb.GroupName);

			RadioButtonGroupsDialog dlg = new RadioButtonGroupsDialog(GetRadioButtonGroupNames(true), selectedValue);
			if (dlg.ShowDialog() != AxDialogResult.OK)
				return;

			// Regrouping is skipped when the chosen name equals the value read from the selection
			// before the dialog opened.
			if (dlg.SelectedValue != selectedValue)
				GroupRadioButtons(null, dlg.SelectedValue);
		}

		public static void GroupRadioButtons (ICollection<string> spec, object state)
		{
			string groupName = (string)state;

			var buttons = ObjectFilter.Filter<RadioButton>(GetSelectedObjects(true), spec).ToList();
			// SetProperty runs only when at least one button's group name differs, so reapplying
			// the same group records nothing.
			if (buttons.Any(bt => bt.GroupName != groupName))
				SetProperty(buttons, groupName, rb => rb.GroupName, (rb, value) => rb.GroupName = value);
		}

		public static UiAction ConnectorAction
		{
			get { return Scvb; }
			private set { Scvb = value; }
		}

		private static void OnReflowConnectors (object sender, object state)
		{
			ReflowConnectors();
		}

		public static void ReflowConnectors ()
		{
			Execute(ReflowConnectors(Selection.OfType<Connector>()));
		}

		public static CompoundOperation ReflowConnectors (IEnumerable<Connector> connectors)
		{
			// Connectors that are not Reflowable are dropped. The list is materialized because it
			// is enumerated three times below.
			List<Connector> list = new List<Connector>(connectors.Where(c => c.Reflowable));

			CompoundOperation editor = new CompoundOperation();
			foreach (Connector conn in list)
			{
				// Each edit is added to the compound operation before any reflow below changes the
				// connector.
				editor.Add(new ConnEdit(conn, true));
				conn.AutoReflowInEditor = true;
			}

			// The list is split by IsFromBalsamiqControl. Connectors without the flag are reflowed
			// together; flagged ones are reflowed one at a time in the loop below.
			Connector.ReflowAll(list.Where(c => !c.IsFromBalsamiqControl), false);

			foreach (Connector conn in list.Where(c => c.IsFromBalsamiqControl))
				conn.ReflowFromBalsamiqControl();

			// The operation is returned without being run. The parameterless overload passes it to
			// Execute.
			return editor;
		}

		public static void SetConnectorLineShape (ICollection<string> spec, int shapeIndex)
		{
			// A negative index such as -1 leaves connectors unchanged. An index past the end of
			// LineShapes would throw instead.
			if (shapeIndex < 0)
				return;

			ConnectorType around = ConnectorShapes.LineShapes[shapeIndex];

			CompoundOperation op = new CompoundOperation();
			foreach (Connector conn in ObjectFilter.Filter<Connector>(GetSelectedObjects(true), spec).ToList())
				op.Add(new ConnEdit(conn, around));

			Execute(op);
		}

		internal static TableCell ContextTableCell
		{
			get { return pcv0; }
			set { pcv0 = value; }
		}

		public static int ContextCellIndex
		{
			set
			{
				// One index sets both the column field and the row field.
				fcvW = value;
				vcvX = value;
			}
		}

		private static PopupMenu TableCellContextMenu (object state)
		{
			TableCell cell = state as TableCell;
			// Any state that is not a TableCell yields no menu.
			if (cell == null)
				return null;

			Table t = cell.ContainingTable;
			ContextTableCell = cell;

			foreach (UiCommand command in ncvh.GetItems().Select(item => item.Command))
				command.SetEnabled(CanEditTable());

			// With one row, Fcvm is disabled; with one column, WcvG is disabled. Other sizes leave
			// both enabled.
			if (CanEditTable())
			{
				Fcvm.SetEnabled(t.Rows != 1);
				WcvG.SetEnabled(t.Columns != 1);
			}

			// Row and column overwrite the index fields set through ContextCellIndex.
			t.GetRowColumnIndex(cell, out int row, out int column);
			vcvX = row;
			fcvW = column;
			UpdateTableMenuTexts();
			return ncvh;
		}

		private static void UpdateTableMenuTexts ()
		{
			var selection = Selection;
			if (selection.Count == 0)
				return;
			if (!(selection[0] is TableCell))
				return;

			// Example: if cells (1,2) and (3,2) are selected, rowCount is 3 and columnCount is 1.
			// The column commands get their plain text, and the row commands get text formatted
			// with 3.
			GetSelectedRange(selection, out int startRow, out int startColumn, out int endRow, out int endColumn);
			int rowCount = endRow - startRow + 1;
			int columnCount = endColumn - startColumn + 1;

			ucvo.Text = columnCount == 1 ? Localizer.Get(StringTable.Get(197808)) : Localizer.Format(StringTable.Get(198148), columnCount);
			EcvQ.Text = columnCount == 1 ? Localizer.Get(StringTable.Get(197850)) : Localizer.Format(StringTable.Get(198200), columnCount);
			Xcvf.Text = columnCount == 1 ? Localizer.Get(StringTable.Get(86508)) : Localizer.Format(StringTable.Get(198254), columnCount);
			Hcvv.Text = rowCount == 1 ? Localizer.Get(StringTable.Get(197992)) : Localizer.Format(StringTable.Get(198286), rowCount);
			Vcvn.Text = rowCount == 1 ? Localizer.Get(StringTable.Get(198030)) : Localizer.Format(StringTable.Get(198334), rowCount);
			Fcve.Text = rowCount == 1 ? Localizer.Get(StringTable.Get(86402)) : Localizer.Format(StringTable.Get(91064), rowCount);
		}

		internal static void PrepareTableContextMenu (object state, int index)
		{
			foreach (UiCommand command in ncvh.GetItems().Select(item => item.Command))
				command.SetEnabled(CanEditTable());

			if (CanEditTable())
			{
				var selection = Selection;
				// Fcvm and WcvG are enabled only when at least one cell of the table is left
				// unselected.
				bool wholeTableSelected = ((Table)state).AllTableCells.All(selection.IsSelected);
				Fcvm.SetEnabled(!wholeTableSelected);
				WcvG.SetEnabled(!wholeTableSelected);
			}

			vcvX = index;
			fcvW = index;
			UpdateTableMenuTexts();
		}

		private static Table SelectedTable
		{
			get
			{
				switch (Selection.First())
				{
					case Table t:
						return t;

					case TableCell tc:
						return tc.ContainingTable;
				}
				// Any first object other than a Table or TableCell throws. An empty selection
				// makes First throw InvalidOperationException.
				throw new Exception(string.Format(StringTable.Get(198382), Selection.First()));
			}
		}

		internal static void GetSelectedRange(IEnumerable<IModelObject> selected, out int startRow, out int startColumn, out int endRow, out int endColumn)
		{
			// The table comes from Selection, not from the selected argument. If none of its cells
			// are in selected, the bounds stay at MaxValue and MinValue. The extreme starting
			// values let the first matching cell set all four bounds.
			Table table = SelectedTable;
			startRow = int.MaxValue;
			startColumn = int.MaxValue;
			endRow = int.MinValue;
			endColumn = int.MinValue;
			for (int row = 0; row < table.Rows; ++row)
			{
				for (int column = 0; column < table.Columns; ++column)
				{
					var tableCell = table.GetCell(row, column);
					// Contains on an IEnumerable may scan the whole sequence, so the loop can cost
					// rows times columns times the selection size.
					if (!selected.Contains(tableCell)) continue;
					startRow = Math.Min(startRow, row);
					startColumn = Math.Min(startColumn, column);
					endRow = Math.Max(endRow, row);
					endColumn = Math.Max(endColumn, column);
				}
			}
		}
	}
}
