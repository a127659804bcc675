/*
 * Builds an editor panel for a list of variable items plus a set of text options, and keeps the
 * controls and the inherited settings object in step. Assigning Configuration loads the settings,
 * builds one VariableItemEditor per item and fills every control. After that, each control's
 * change handler writes its value straight back into settings or optionSettings. The list box,
 * settings.Items and itemEditors stay index-aligned. Picking a list entry swaps the matching
 * editor into the slot just after the list panel.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Plugin;
using QuaratiaRP.Common.Presentation.Controls;
using QuaratiaRP.Common.Presentation.Controls.StackPanels;
using QuaratiaRP.Plugin.Runtime.Adaptive;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using AlignmentPanel = global::sO9.UIBase;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Plugin.Runtime.Adaptive
{
	/// <summary>
	/// Edits a collection of VariableItem objects held in the settings field it inherits, plus the
	/// heading, field and label texts that go with it.
	/// </summary>
	public class VariableListCollectionAdaptivePlugin : VariableListAdaptivePlugin
	{
		private CheckBox enabledCheckBox;
		private AutoStackPanel settingsPanel;
		private AutoStackPanel listPanel;
		private ListBox itemListBox;
		private Button removeButton;
		private TextBox objectIdHeadingTextBox;
		private TextBox dataStoreIdTextBox;
		private TextBox objectIdFieldTextBox;
		private TextBox valueIfNoneTextBox;
		private TextBox valueIdFieldTextBox;
		private TextBox variableIdFieldTextBox;
		private TextBox createButtonLabelTextBox;
		private TextBox valueHeadingTextBox;
		/// <summary>
		/// One editor per item, in the same order as settings.Items and the list box entries, so a
		/// list box index also indexes this list.
		/// </summary>
		private List<VariableItemEditor> itemEditors;
		/// <summary>
		/// Stays null until Configuration is assigned, so the option check box must not change
		/// before then.
		/// </summary>
		private OptionSettings optionSettings;
		private CheckBox optionCheckBox;

		public VariableListCollectionAdaptivePlugin()
		{
			AutoStackPanel rootPanel = new AutoStackPanel(true, 0d, true, (IEnumerable<Control>)null);
			rootPanel.Spacing = global::mEc.hEL.L7Nx;

			this.enabledCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(155590))
			};
			this.enabledCheckBox.AddSelectedChangedHandler(new EventHandler(this.enabledCheckBox_SelectedChanged));

			// Holds everything that the enabled check box switches on or off, including the item
			// editor that ShowItemEditor inserts.
			this.settingsPanel = new AutoStackPanel(true, 0d, true, (IEnumerable<Control>)null);
			this.settingsPanel.Spacing = global::mEc.hEL.L7Nx;

			this.listPanel = new AutoStackPanel(false, 10d, true, (IEnumerable<Control>)null);

			this.itemListBox = new ListBox();
			this.itemListBox.Height = 125d;
			this.itemListBox.FillWidth = true;
			this.itemListBox.Margin = new Thickness(0d, 0d, 4d, 0d);
			this.itemListBox.AddSelectedIndexChangedHandler(new EventHandler<SelectedIndexChangedEventArgs>(this.itemListBox_SelectedIndexChanged));

			TextButton addButton = new TextButton(Localizer.Translate(StringTable.Get(37520)));
			addButton.AddClickHandler(new EventHandler<ClickEventArgs>(this.addButton_Click));
			this.removeButton = new TextButton(Localizer.Translate(StringTable.Get(112656)));
			this.removeButton.AddClickHandler(new EventHandler<ClickEventArgs>(this.removeButton_Click));
			this.listPanel.AddChildren(new Control[] { this.itemListBox, addButton, this.removeButton });

			this.itemEditors = new List<VariableItemEditor>();

			Label settingsHeader = new Label("")
			{
				Text = Localizer.Translate(StringTable.Get(155636))
			};
			settingsHeader.Margin = new Thickness(0d, global::mEc.hEL.j7N9, 0d, 0d);

			GridPanel grid = new GridPanel();
			grid.RowSpacing = 10d;
			// Two columns: an auto-sized label column and a proportional column for the text box.
			grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Proportional(120d, double.MinValue) });
			// Eight auto-sized rows, one for each label and text box pair added below.
			grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
			grid.Margin = new Thickness(0d);

			AlignedLabel objectIdHeadingLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(155682))
			};
			this.objectIdHeadingTextBox = CreateTextBox();
			this.objectIdHeadingTextBox.AddTextChangedHandler(new EventHandler(this.objectIdHeadingTextBox_TextChanged));
			grid.AddChildren(new Control[] { objectIdHeadingLabel, this.objectIdHeadingTextBox });

			AlignedLabel dataStoreIdLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(155704))
			};
			this.dataStoreIdTextBox = CreateTextBox();
			this.dataStoreIdTextBox.AddTextChangedHandler(new EventHandler(this.dataStoreIdTextBox_TextChanged));
			grid.AddChildren(new Control[] { dataStoreIdLabel, this.dataStoreIdTextBox });

			AlignedLabel objectIdFieldLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(74088))
			};
			this.objectIdFieldTextBox = CreateTextBox();
			this.objectIdFieldTextBox.AddTextChangedHandler(new EventHandler(this.objectIdFieldTextBox_TextChanged));
			grid.AddChildren(new Control[] { objectIdFieldLabel, this.objectIdFieldTextBox });

			AlignedLabel valueIfNoneLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(36214))
			};
			this.valueIfNoneTextBox = CreateTextBox();
			this.valueIfNoneTextBox.AddTextChangedHandler(new EventHandler(this.valueIfNoneTextBox_TextChanged));
			grid.AddChildren(new Control[] { valueIfNoneLabel, this.valueIfNoneTextBox });

			AlignedLabel valueIdFieldLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(79806))
			};
			this.valueIdFieldTextBox = CreateTextBox();
			this.valueIdFieldTextBox.AddTextChangedHandler(new EventHandler(this.valueIdFieldTextBox_TextChanged));
			grid.AddChildren(new Control[] { valueIdFieldLabel, this.valueIdFieldTextBox });

			AlignedLabel variableIdFieldLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(155730))
			};
			this.variableIdFieldTextBox = CreateTextBox();
			this.variableIdFieldTextBox.AddTextChangedHandler(new EventHandler(this.variableIdFieldTextBox_TextChanged));
			grid.AddChildren(new Control[] { variableIdFieldLabel, this.variableIdFieldTextBox });

			AlignedLabel createButtonLabelLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(155750))
			};
			this.createButtonLabelTextBox = CreateTextBox();
			this.createButtonLabelTextBox.AddTextChangedHandler(new EventHandler(this.createButtonLabelTextBox_TextChanged));
			grid.AddChildren(new Control[] { createButtonLabelLabel, this.createButtonLabelTextBox });

			AlignedLabel valueHeadingLabel = new AlignedLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(109534))
			};
			this.valueHeadingTextBox = CreateTextBox();
			this.valueHeadingTextBox.AddTextChangedHandler(new EventHandler(this.valueHeadingTextBox_TextChanged));
			grid.AddChildren(new Control[] { valueHeadingLabel, this.valueHeadingTextBox });

			Label optionHeader = new Label("")
			{
				Text = Localizer.Translate(StringTable.Get(155776))
			};
			optionHeader.Margin = new Thickness(0d, global::mEc.hEL.j7N9, 0d, 0d);

			this.optionCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(155800))
			};
			this.optionCheckBox.AddSelectedChangedHandler(new EventHandler(this.optionCheckBox_SelectedChanged));

			Spacer spacer = new Spacer(new Thickness(0d, 7d, 211d, 0d));
			// The order matters: ShowItemEditor puts the current item editor at the index just
			// after listPanel, so it appears between the list and the spacer.
			this.settingsPanel.AddChildren(new Control[] { this.listPanel, spacer, settingsHeader, grid, optionHeader, this.optionCheckBox });
			rootPanel.AddChildren(new Control[] { this.enabledCheckBox, this.settingsPanel });

			AlignmentPanel alignmentPanel = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness))
			{
				VerticalAlignment = LayoutAlignment.FitCenter,
				HorizontalAlignment = LayoutAlignment.Fill,
				Padding = global::mEc.hEL.s7Ns + new Thickness(-5d, 0d, 0d, 0d),
				Content = rootPanel
			};
			// Only alignmentPanel becomes the plugin's content; rootPanel and everything else sit
			// inside it.
			Content = alignmentPanel;
		}

		private void objectIdHeadingTextBox_TextChanged(object sender, EventArgs e)
		{
			// Each text change copies the whole text into settings as it stands, with no trimming
			// or checks; the handlers below work the same way.
			this.settings.ObjectIdFieldHeading = this.objectIdHeadingTextBox.Text;
		}

		private void dataStoreIdTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.DataStoreId = this.dataStoreIdTextBox.Text;
		}

		private void objectIdFieldTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.ObjectIdField = this.objectIdFieldTextBox.Text;
		}

		private void valueIfNoneTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.ValueIfNone = this.valueIfNoneTextBox.Text;
		}

		private void valueIdFieldTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.ValueIdField = this.valueIdFieldTextBox.Text;
		}

		private void variableIdFieldTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.VariableIdField = this.variableIdFieldTextBox.Text;
		}

		private void createButtonLabelTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.CreateButtonLabel = this.createButtonLabelTextBox.Text;
		}

		private void valueHeadingTextBox_TextChanged(object sender, EventArgs e)
		{
			this.settings.ValueFieldHeading = this.valueHeadingTextBox.Text;
		}

		private void optionCheckBox_SelectedChanged(object sender, EventArgs e)
		{
			// Dereferences optionSettings, which the Configuration setter assigns.
			this.optionSettings.Enabled = this.optionCheckBox.Selected;
		}

		private void enabledCheckBox_SelectedChanged(object sender, EventArgs e)
		{
			// Greys out the item list and all settings together and records the flag, so the panel
			// state and the stored value agree.
			this.settingsPanel.Enabled = this.enabledCheckBox.Selected;
			this.settings.IsEnabled = this.enabledCheckBox.Selected;
		}

		private static TextBox CreateTextBox()
		{
			return new TextBox();
		}

		private void addButton_Click(object sender, ClickEventArgs e)
		{
			// Copies the items into a new list and assigns it back whole, rather than changing the
			// existing collection in place.
			List<VariableItem> items = new List<VariableItem>(this.settings.Items);
			VariableItem newItem = new VariableItem(this.settings.GetNewItemName());
			items.Add(newItem);
			this.settings.Items = items;
			// The editor must exist before the selection moves, because selecting an entry leads
			// to ShowItemEditor, which indexes itemEditors.
			AddItemEditor(newItem);
			UpdateRemoveButton();
			RefreshItemNames();
			// Selects the new last entry; with two items already present, Count becomes 3 and
			// index 2 is selected, which shows the new editor.
			this.itemListBox.SelectedIndex = items.Count - 1;
		}

		private void removeButton_Click(object sender, ClickEventArgs e)
		{
			int selectedIndex = this.itemListBox.SelectedIndex;
			List<VariableItem> items = new List<VariableItem>(this.settings.Items);
			// Relies on a valid selection; the remove button is only enabled while more than one
			// item exists.
			VariableItem removedItem = items[selectedIndex];
			items.Remove(removedItem);
			this.settings.Items = items;
			// Removes the editor at the same index as the item, which keeps itemEditors aligned
			// with settings.Items.
			this.itemEditors.RemoveAt(selectedIndex);
			UpdateRemoveButton();
			RefreshItemNames();
			// Moves to the previous entry, or to the first one when the first was removed;
			// removing index 2 of 3 selects 1, and removing index 0 selects the new index 0.
			this.itemListBox.SelectedIndex = selectedIndex > 0 ? selectedIndex - 1 : 0;
		}

		private void UpdateRemoveButton()
		{
			// Enabled only for two or more items, so the list can never be emptied from this
			// panel.
			this.removeButton.Enabled = this.itemEditors.Count > 1;
		}

		private void itemListBox_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			// Every selection change swaps the visible editor to the one at the new index.
			ShowItemEditor(this.itemListBox.SelectedIndex);
		}

		private void AddItemEditor(VariableItem item)
		{
			this.itemEditors.Add(new VariableItemEditor(item));
		}

		private void ShowItemEditor(int index)
		{
			// The editor slot is the position right after listPanel; on the first call that
			// position holds the spacer, so the cast below gives null and nothing is removed.
			int editorIndex = this.settingsPanel.IndexOfChild(this.listPanel) + 1;
			VariableItemEditor currentEditor = this.settingsPanel.GetChild(editorIndex) as VariableItemEditor;
			if (currentEditor != null)
			{
				// Detaches the item_Changed handler from the outgoing item so that changes to
				// items no longer shown do not refresh the list.
				currentEditor.Item.RemoveChangedHandler(new EventHandler(this.item_Changed));
				this.settingsPanel.RemoveChild(currentEditor);
			}
			VariableItemEditor newEditor = this.itemEditors[index];
			// Subscribes only the item currently shown, so at most one item reports changes at a
			// time.
			newEditor.Item.AddChangedHandler(new EventHandler(this.item_Changed));
			this.settingsPanel.InsertChild(editorIndex, newEditor, true);
		}

		private void item_Changed(object sender, EventArgs e)
		{
			// RefreshItemNames replaces the list box contents, so the index is saved first and put
			// back afterwards to keep the same item selected after a rename.
			int selectedIndex = this.itemListBox.SelectedIndex;
			RefreshItemNames();
			this.itemListBox.SelectedIndex = selectedIndex;
		}

		private void RefreshItemNames()
		{
			// Takes the names from settings rather than from the editors, so the list always shows
			// the stored item names.
			this.itemListBox.SetItems(this.settings.GetItemNames());
		}

		public override ISitePluginConfiguration Configuration
		{
			set
			{
				// Must run first: everything below reads this.settings, which this class never
				// assigns itself.
				base.Configuration = value;
				this.optionSettings = value.GetSettings().GetOptionSettings();
				// Discards editors from any earlier configuration and builds one per item in
				// order, restoring the alignment with settings.Items.
				this.itemEditors.Clear();
				foreach (VariableItem item in this.settings.Items)
				{
					AddItemEditor(item);
				}
				this.itemListBox.SetItems(this.settings.GetItemNames());
				// Assumes at least one item exists, since selecting index 0 leads to
				// ShowItemEditor reading itemEditors[0].
				this.itemListBox.SelectedIndex = 0;
				UpdateRemoveButton();
				this.enabledCheckBox.Selected = this.settings.IsEnabled;
				// Set explicitly as well as through the check box, so the panel state is right
				// whether or not changing Selected raises the handler.
				this.settingsPanel.Enabled = this.enabledCheckBox.Selected;
				// Filling the text boxes may raise their TextChanged handlers, which only write
				// the same values back into settings.
				this.objectIdHeadingTextBox.Text = this.settings.ObjectIdFieldHeading;
				this.dataStoreIdTextBox.Text = this.settings.DataStoreId;
				this.objectIdFieldTextBox.Text = this.settings.ObjectIdField;
				this.valueIfNoneTextBox.Text = this.settings.ValueIfNone;
				this.valueIdFieldTextBox.Text = this.settings.ValueIdField;
				this.variableIdFieldTextBox.Text = this.settings.VariableIdField;
				this.createButtonLabelTextBox.Text = this.settings.CreateButtonLabel;
				this.valueHeadingTextBox.Text = this.settings.ValueFieldHeading;
				// Read last, after optionSettings has been loaded above.
				this.optionCheckBox.Selected = this.optionSettings.Enabled;
			}
		}
	}
}
