/*
 * Builds the collapsible sections of a side panel for dynamic panels, repeaters, button sizing,
 * links and inline frames, and turns control changes into edits on the selected diagram objects.
 * Each Create method builds its controls, keeps the controls and the finished section in fields,
 * and wires handlers that later read those same fields. Most change handlers return at once while
 * QjsD is true, and otherwise pass the new value to PanelActions or SetObjectValues along with the
 * matching objects from the selection. The pin handler instead collects dialog results into one
 * command bundle and then refreshes the pin summary label through UpdatePinning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Core;
using Quaratia.DocumentModel.Objects;
using Quaratia.LocalizationUtil;
using Quaratia.Platform;
using AxColor = global::XrKJ.WrKo;
using ClickEventArgs = global::C20.a2t;
using AxControl = global::Qw3.kwG;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Diagram.Panels
{
	public partial class DynamicPanelSidePanel : BasePanelSidePanel
	{
		/// <summary>
		/// Writes the Selected state of Hjsz as a boolean property, at the path named by resource
		/// 16486, on the editable dynamic panels found in tjsp.
		/// </summary>
		private void OnPanelOptionChanged(object? sender, EventArgs args)
		{
			// While QjsD is true, control changes are not written back to the objects; the same
			// guard opens every value-writing handler here.
			if (QjsD)
			{
				return;
			}
			List<string> path = ListUtil.Of<string>(StringResources.Get(16486));
			PanelActions.SetBoolProperty(ListUtil.Of<string>(StringResources.Get(16486)), Hjsz.Selected, ObjectFilter.Editable<Quaratia.DocumentModel.Objects.DynamicPanel>(tjsp, path));
		}

		private void OnPinGridClicked(object? a, ClickEventArgs b)
		{
			// One filtered sequence feeds the dialog, the edit loop and the label refresh, so all
			// three use the same filter over tjsp.
			IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> enumerable = ObjectFilter.Editable<Quaratia.DocumentModel.Objects.DynamicPanel>(tjsp, ListUtil.Of<string>(StringResources.Get(16486)));
			PinToBrowserDialog pinDialog = new PinToBrowserDialog(enumerable);
			if (pinDialog.ShowDialog() == AxDialogResult.OK)
			{
				// Putting one DynamicPanelPinEdit per panel into a single bundle lets every
				// panel's pin change go through DiagramEditor as one command.
				CommandBundle commandBundle = new CommandBundle(Array.Empty<ICommand>());
				foreach (Quaratia.DocumentModel.Objects.DynamicPanel item in enumerable)
				{
					commandBundle.Add(new DynamicPanelPinEdit(item, pinDialog.PinToBrowser, pinDialog.KeepInFront(), pinDialog.HorizontalAlignment(), pinDialog.HorizontalMargin(), pinDialog.VerticalAlignment(), pinDialog.VerticalMargin()));
				}
				DiagramEditor.ExecuteCommand(commandBundle, true);
			}
			// The label is refreshed whether the dialog was confirmed or cancelled.
			UpdatePinning(Ljx7, enumerable);
		}

		/// <summary>
		/// Sets the pin summary label (a is cast to the control type) from the first panel, unless
		/// another panel's pin settings differ. Margins are compared only when the alignment on
		/// that axis is not Near, so two panels pinned top-left with different margins still count
		/// as the same.
		/// </summary>
		private static void UpdatePinning(object a, IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> b)
		{
			AxControl label = (AxControl)a;
			Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = null;
			foreach (Quaratia.DocumentModel.Objects.DynamicPanel item in b)
			{
				if (dynamicPanel == null)
				{
					dynamicPanel = item;
				}
				else if (dynamicPanel.IsFixed != item.IsFixed || dynamicPanel.KeepPinnedInFront != item.KeepPinnedInFront || dynamicPanel.HorizontalPinAlignment != item.HorizontalPinAlignment || dynamicPanel.VerticalPinAlignment != item.VerticalPinAlignment || (dynamicPanel.HorizontalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Near && dynamicPanel.HorizontalPinMargin != item.HorizontalPinMargin) || (dynamicPanel.VerticalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Near && dynamicPanel.VerticalPinMargin != item.VerticalPinMargin))
				{
					label.Text = SidePanelHelper.MixedText;
					return;
				}
			}
			// An empty selection leaves the label blank.
			if (dynamicPanel == null)
			{
				label.Text = "";
				return;
			}
			if (!dynamicPanel.IsFixed)
			{
				label.Text = "Not Pinned".Localize();
				return;
			}
			// The text is built vertical part first, then horizontal part: Near, Center or another
			// value gives top, middle or bottom, and left, center or right. For example, vertical
			// Center with horizontal Near gives "Pinned middle/left".
			string text = "";
			text += ((dynamicPanel.VerticalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Near) ? ((dynamicPanel.VerticalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Center) ? "Pinned bottom/".Localize() : "Pinned middle/".Localize()) : "Pinned top/".Localize());
			text += ((dynamicPanel.HorizontalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Near) ? ((dynamicPanel.HorizontalPinAlignment != Quaratia.DocumentModel.Objects.PinAlignment.Center) ? "right".Localize() : "center".Localize()) : "left".Localize());
			label.Text = text;
		}

		private void OnPanelScrollbarsSelectedChanged(object? a, EventArgs b)
		{
			if (QjsD)
			{
				return;
			}
			// The combo box's selected index is cast straight to PanelScrollbars, so the order of
			// its items has to follow the enum's order.
			AxComboBox comboBox = (AxComboBox)a!;
			List<string> path = ListUtil.Of<string>(StringResources.Get(16486));
			// Unlike the boolean option handler, this one filters DiagramObjects rather than tjsp.
			PanelActions.SetScrollbarsProperty(path, (PanelScrollbars)comboBox.GetSelectedIndex(), ObjectFilter.Editable<Quaratia.DocumentModel.Objects.DynamicPanel>(DiagramObjects, path));
		}

		protected IEnumerable<Quaratia.DocumentModel.Objects.Repeater> Repeaters
		{
			get
			{
				// Keeps only the Repeater instances from DiagramObjects, so code that uses this
				// sequence skips other object types.
				return DiagramObjects.Where(obj => obj is Quaratia.DocumentModel.Objects.Repeater).Cast<Quaratia.DocumentModel.Objects.Repeater>();
			}
		}

		/// <summary>
		/// Builds the repeater section around one checkbox kept in sjx2, which
		/// OnRepeaterOptionChanged reads later, and stores the section in kjxO.
		/// </summary>
		private AxControl CreateRepeaterSection()
		{
			sjx2 = new AxCheckBox(StringResources.Get(62466).Localize(), ControlSize.Regular, true, false, false, true);
			sjx2.SetSize(ControlSize.Small);
			sjx2.ToolTip = StringResources.Get(62708).Localize();
			sjx2.AddSelectedChanged(OnRepeaterOptionChanged);
			FlowControl row = new FlowControl(true, 0.0, true, null);
			row.Vertical = false;
			row.Add(sjx2, true);
			FlowControl content = new FlowControl(true, 0.0, true, null);
			// A width of 230 plus the 15 left and 15 right margins adds up to 260, the width used
			// by the other sections.
			content.Width = 230.0;
			content.SetMargin(new Thickness(15.0, 0.0, 15.0, 12.0));
			AlignedContainer rowContainer = new AlignedContainer(LayoutAlignment.Start, LayoutAlignment.Top, default(Thickness));
			rowContainer.Content = row;
			content.Add(rowContainer, true);
			CollapsibleSection section = new CollapsibleSection(StringResources.Get(62920).Localize(), null, false, false, -1.0, false);
			AlignedContainer contentContainer = new AlignedContainer(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
			contentContainer.Content = content;
			section.SetContent(contentContainer);
			kjxO = section;
			return kjxO;
		}

		private void OnRepeaterOptionChanged(object? sender, EventArgs args)
		{
			if (QjsD)
			{
				return;
			}
			// Passes a getter and a setter for FitToHtmlContent so the shared SetObjectValues
			// helper can read and assign the flag on each repeater.
			SetObjectValues<bool, Quaratia.DocumentModel.Objects.Repeater>(Repeaters, sjx2.Selected, repeater => repeater.FitToHtmlContent, (repeater, value) => repeater.FitToHtmlContent = value, true);
		}

		/// <summary>
		/// Builds one row that holds a numeric size input (range 0 to 10000, default 32, bound to
		/// BUTTON_SIZE) and a two-button alignment group made of TjxY and qjxn. The section is
		/// stored in Ojxq.
		/// </summary>
		private AxControl CreateButtonSizeSection()
		{
			FlowControl row = new FlowControl(true, 0.0, true, null);
			row.Vertical = false;
			row.SetMargin(new Thickness(14.0, 0.0, 0.0, 11.0));
			LabeledRow sizeRow = CreateLabeledRow(StringResources.Get(62940).Localize(), CreateNumericInput(0L, 10000L, 32.0, Quaratia.Constants.PName.BUTTON_SIZE, null, ControlSize.Regular, false, null), 4, ControlSize.Micro);
			TjxY = new AxButton();
			TjxY.Text = StringResources.Get(3272);
			TjxY.SetTextOffset(new TextOffset(10.0, 0.0));
			TjxY.Image = QuaratiaPlatformImages.left_radio;
			TjxY.Width = 45.0;
			TjxY.CornerRadius = 0.0;
			TjxY.SetContext(ControlContext.Tab);
			TjxY.ToolTip = StringResources.Get(56400).Localize();
			TjxY.AddSelectedChanged(OnAlignmentButtonChanged);
			qjxn = new AxButton();
			qjxn.Text = StringResources.Get(3272);
			qjxn.CornerRadius = 0.0;
			qjxn.Image = QuaratiaPlatformImages.right_radio;
			qjxn.SetTextOffset(new TextOffset(10.0, 0.0));
			qjxn.Width = 45.0;
			qjxn.SetContext(ControlContext.Tab);
			qjxn.ToolTip = StringResources.Get(56452).Localize();
			qjxn.AddSelectedChanged(OnAlignmentButtonChanged);
			ButtonGroup buttonGroup = new ButtonGroup(ControlSize.Regular, false, new AxButton[] { TjxY, qjxn });
			// With Exclusive set, selecting one alignment button clears the other, so at most one
			// is selected.
			buttonGroup.Exclusive = true;
			buttonGroup.SetGroupName(StringResources.Get(62952));
			buttonGroup.SetShowBorder(true);
			buttonGroup.Width = 90.0;
			LabeledRow alignmentRow = CreateLabeledRow(StringResources.Get(17600).Localize(), buttonGroup, 5, ControlSize.Micro);
			alignmentRow.SetMargin(new Thickness(22.0, 0.0, 0.0, 0.0));
			row.AddRange(new AxControl[] { sizeRow, alignmentRow });
			AlignedContainer container = new AlignedContainer(LayoutAlignment.Start, LayoutAlignment.Top, default(Thickness));
			container.Width = 260.0;
			container.Add(row, true);
			CollapsibleSection section = new CollapsibleSection(StringResources.Get(63004).Localize(), null, false, false, -1.0, false);
			AlignedContainer contentContainer = new AlignedContainer(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
			contentContainer.Content = container;
			section.SetContent(contentContainer);
			Ojxq = section;
			return Ojxq;
		}

		/// <summary>
		/// Receives selection changes from both alignment buttons and writes a flag only for the
		/// button that became selected.
		/// </summary>
		private void OnAlignmentButtonChanged(object? sender, EventArgs args)
		{
			if (QjsD)
			{
				return;
			}
			AxButton button = (AxButton)sender!;
			// Deselection events are ignored, so a switch between the two buttons writes the flag
			// once, not twice.
			if (!button.IsSelected())
			{
				return;
			}
			string[] path = new string[] { StringResources.Get(16738), StringResources.Get(16672) };
			// The flag is true when qjxn (the right-image button) is selected and false when TjxY
			// is selected.
			SetSelectionValue<bool>(new Action<ICollection<string>, bool>(PanelActions.SetFlagProperty), path, button == qjxn);
		}

		/// <summary>
		/// Builds a row of two link-style buttons: qjxE opens help and Jjxe opens an editor. The
		/// section is stored in fjxI.
		/// </summary>
		private AxControl CreateLinksSection()
		{
			qjxE = new AxButton();
			qjxE.SetSize(ControlSize.Small);
			qjxE.Link = true;
			qjxE.SetAutoSize(true);
			qjxE.Text = StringResources.Get(63020).Localize();
			// The right margin of 162 sets the gap between the two links, in addition to the row
			// spacing of 12.
			qjxE.SetMargin(new Thickness(0.0, 0.0, 162.0, 0.0));
			qjxE.AddClickHandler(OnHelpLinkClicked);
			Jjxe = new AxButton();
			Jjxe.SetSize(ControlSize.Small);
			Jjxe.Link = true;
			Jjxe.SetAutoSize(true);
			Jjxe.Text = StringResources.Get(63054).Localize();
			Jjxe.AddClickHandler(OnEditLinkClicked);
			FlowControl row = new FlowControl(true, 0.0, true, null);
			row.SetSpacing(12.0);
			row.Width = 260.0;
			row.SetMargin(new Thickness(0.0, 0.0, 0.0, 15.0));
			row.AddRange(new AxControl[] { qjxE, Jjxe });
			CollapsibleSection section = new CollapsibleSection(StringResources.Get(63076).Localize(), null, false, false, -1.0, false);
			AlignedContainer contentContainer = new AlignedContainer(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
			contentContainer.Content = row;
			section.SetContent(contentContainer);
			fjxI = section;
			return fjxI;
		}

		private void OnHelpLinkClicked(object? sender, EventArgs args)
		{
			PanelActions.OpenHelp(null);
		}

		private void OnEditLinkClicked(object? sender, EventArgs args)
		{
			// Opens the editor for the editable TreeNodeObject items in the selection, using the
			// path named by resource 16486's neighbour resource 18114.
			SidePanelHelper.OpenEditor(DiagramEditor, ObjectFilter.Editable<Quaratia.DocumentModel.Objects.TreeNodeObject>(DiagramObjects, ListUtil.Of<string>(StringResources.Get(18114))));
		}

		/// <summary>
		/// Builds a section holding the single link button Rjxl, whose text is not set here. The
		/// section is stored in Ujxu.
		/// </summary>
		private AxControl CreatePropertyLinkSection()
		{
			Rjxl = new AxButton();
			Rjxl.Link = true;
			Rjxl.SetAutoSize(true);
			Rjxl.SetMargin(new Thickness(16.0, 0.0, 0.0, 0.0));
			Rjxl.AddClickHandler(OnPropertyLinkClicked);
			FlowControl row = new FlowControl(true, 0.0, true, null);
			row.Vertical = false;
			row.SetMargin(new Thickness(0.0, 0.0, 0.0, 8.0));
			row.Add(Rjxl, true);
			AlignedContainer container = new AlignedContainer(LayoutAlignment.Start, LayoutAlignment.Top, default(Thickness));
			container.Width = 260.0;
			container.Add(row, true);
			CollapsibleSection section = new CollapsibleSection(StringResources.Get(63088).Localize(), null, false, false, -1.0, false);
			AlignedContainer contentContainer = new AlignedContainer(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
			contentContainer.Content = container;
			section.SetContent(contentContainer);
			Ujxu = section;
			return Ujxu;
		}

		private void OnPropertyLinkClicked(object? sender, EventArgs args)
		{
			PanelActions.OpenPropertyEditor(ListUtil.Of<string>(StringResources.Get(17962)));
		}

		protected IEnumerable<Quaratia.DocumentModel.Objects.InlineFrame> InlineFrames
		{
			get
			{
				// Keeps only the InlineFrame instances from DiagramObjects, for the target, border
				// and scrollbar handlers.
				return DiagramObjects.Where(obj => obj is Quaratia.DocumentModel.Objects.InlineFrame).Cast<Quaratia.DocumentModel.Objects.InlineFrame>();
			}
		}

		/// <summary>
		/// Stacks the target row, the border checkbox kjxF, the scrollbar combo box ijx3 and
		/// further options in that order, spaced 13 apart, and stores the section in vjxi.
		/// </summary>
		private AxControl CreateInlineFrameSection()
		{
			FlowControl content = new FlowControl(true, 0.0, true, null);
			content.SetSpacing(13.0);
			content.Width = 230.0;
			ijx3 = new AxComboBox();
			ijx3.SetSize(ControlSize.Small);
			ijx3.SetEditable(false);
			ijx3.SetFullWidthDropDown(true);
			ijx3.SetFlat(true);
			// The combo box is filled from the inline frame scrollbar strings and is not editable,
			// so only those listed values can be chosen.
			ijx3.SetItems(Quaratia.DocumentModel.Objects.InlineFrame.AllFrameScrollBarsStrings());
			ijx3.Width = 230.0;
			ijx3.AddSelectionChanged(OnInlineFrameScrollbarsChanged);
			kjxF = new AxCheckBox(StringResources.Get(63116).Localize(), ControlSize.Regular, true, false, false, true);
			kjxF.SetSize(ControlSize.Small);
			kjxF.AddSelectedChanged(OnInlineFrameOptionChanged);
			content.AddRange(new AxControl[] { CreateTargetRow(), kjxF, ijx3, CreateInlineFrameOptions() });
			AlignedContainer contentContainer = new AlignedContainer(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
			contentContainer.SetMargin(new Thickness(0.0, 0.0, 15.0, 17.0));
			contentContainer.Content = content;
			CollapsibleSection section = new CollapsibleSection(StringResources.Get(63144).Localize(), null, false, false, -1.0, false);
			section.SetContent(contentContainer);
			vjxi = section;
			return vjxi;
		}

		/// <summary>
		/// Puts an add button (vjx5) and a link-style label (njxS) side by side. Both start hidden
		/// and both open the same target editor, so whichever one is later made visible behaves the
		/// same.
		/// </summary>
		private AxControl CreateTargetRow()
		{
			FlowControl row = new FlowControl(false, 0.0, true, null);
			vjx5 = new AxButton(StringResources.Get(63172).Localize(), ControlSize.Regular, false, true, ControlContext.Panel);
			vjx5.Image = QuaratiaPlatformImages.add;
			vjx5.SetShowBorder(false);
			vjx5.SetPadding(8.0);
			vjx5.SetAutoSize(false);
			vjx5.SetTextOffset(new TextOffset(5.0, 0.0));
			vjx5.SetImageOffset(new ImageOffset(5.0, 0.0));
			vjx5.Visible = false;
			vjx5.AddClickHandler(OnTargetClicked);
			njxS = CreateTargetLabel();
			njxS.Visible = false;
			njxS.AddClickHandler(OnTargetClicked);
			row.AddRange(new AxControl[] { vjx5, njxS });
			return row;
		}

		/// <summary>
		/// Styles a text control as a link, with the theme's link mouse-over color, a hand cursor
		/// and underlined text.
		/// </summary>
		private static TextControl CreateTargetLabel()
		{
			TextControl label = new TextControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			label.SetSize(ControlSize.Small);
			label.SetForeColor(new AxColor?(Theme.Current.LinkMouseoverColor));
			label.Cursor = AxCursors.Hand();
			label.Font = label.Font.WithUnderline();
			return label;
		}

		private void OnTargetClicked(object? sender, EventArgs args)
		{
			// Passes every inline frame in the selection, together with Client, to the frame
			// target editor.
			PanelActions.EditFrameTarget(InlineFrames, Client);
		}

		private void OnInlineFrameOptionChanged(object? sender, EventArgs args)
		{
			if (QjsD)
			{
				return;
			}
			AxCheckBox checkBox = (AxCheckBox)sender!;
			// Writes the checkbox state to HideBorder on the selected inline frames through the
			// same getter and setter helper used for repeaters.
			SetObjectValues<bool, Quaratia.DocumentModel.Objects.InlineFrame>(InlineFrames, checkBox.Selected, frame => frame.HideBorder, (frame, value) => frame.HideBorder = value, true);
		}
	}
}
