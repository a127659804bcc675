/*
 * Builds a settings pane that edits a print-scaling object and summarises the document's current
 * page setup. The constructor lays out the controls disabled and wires each one to a handler that
 * writes straight into the object held by PrintScalingConfig. Assigning that property (directly or
 * through Configuration) loads the object's values into the controls and then refreshes the
 * summary labels. The page settings link opens a popup, and a confirmed popup refreshes the same
 * summary. The configuration must be assigned before the user touches any control, because the
 * handlers write through it without a null check.
 */
using System;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.Localization;
using AxControl = global::Qw3.kwG;
using AlignmentPanel = global::sO9.UIBase;
using AxLabel = global::Quaratia.Platform.UI.Controls.Label;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.UI
{
    public class PrintScalingConfigPane : IConfigurationPane
    {
        /// <summary>
        /// Source of the page settings shown in the summary and passed to the page settings popup.
        /// </summary>
        private AxDocument Doc;

        private AxRadioButton NoneRadioBtn;

        private AxRadioButton ScaleRadioBtn;

        private NumericUpDown PercentSelect;

        private StackPanel ScalePanel;

        private RadioGroup ScaleOptionsGroup;

        private AxRadioButton FitWidthRadioBtn;

        /// <summary>
        /// DownOnlyCkBx and DownOnlyCkBx2 both write the single ScaleDownOnly flag; each belongs to
        /// one fit option.
        /// </summary>
        private AxCheckbox DownOnlyCkBx;

        private AxRadioButton FitPageRadioBtn;

        private AxCheckbox DownOnlyCkBx2;

        private AxTextLabel PrintSizeLbl;

        private AxTextLabel PaperOrientationLbl;

        private AxTextLabel MarginsLbl;

        private AxLinkLabel PageSettingsLink;

        private AxCheckbox OptimizeForPrinter;

        /// <summary>
        /// Backing field for PrintScalingConfig; null until the property is first set.
        /// </summary>
        private EditablePrintScaling printScaling;

        public PrintScalingConfigPane(AxDocument doc)
        {
            Doc = doc;

            var mainPanel = new StackPanel(true, 0d, true, null);
            mainPanel.SetSpacing(LayoutUtils.ItemSpacing);

            var instructionsLabel = new AxLabel("");
            instructionsLabel.Text = Localizer.Translate(StringTable.Get(157168));

            var optionsPanel = new StackPanel(true, 0d, true, null);
            optionsPanel.SetSpacing(LayoutUtils.ItemSpacing);

            ScaleOptionsGroup = new RadioGroup();

            NoneRadioBtn = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            NoneRadioBtn.Text = Localizer.Translate(StringTable.Get(157214));

            ScalePanel = new StackPanel(false, 6d, true, null);

            ScaleRadioBtn = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            ScaleRadioBtn.Text = Localizer.Translate(StringTable.Get(157236));

            // Range 10 to 800 with steps of 50; it stays disabled until the Scale option is
            // chosen.
            PercentSelect = new NumericUpDown(true);
            PercentSelect.SetMinimum(10d);
            PercentSelect.SetMaximum(800d);
            PercentSelect.SetStepSize(50d);
            PercentSelect.SetFormatter(StringTable.Get(18342));
            PercentSelect.SetEnabled(false);
            PercentSelect.OnValueChanged(ScaleChanged_Handler);
            ScalePanel.AddChildren(new AxControl[] { ScaleRadioBtn, PercentSelect });

            FitWidthRadioBtn = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            FitWidthRadioBtn.Text = Localizer.Translate(StringTable.Get(157250));

            DownOnlyCkBx = new AxCheckbox("", ControlSize.Regular, true, false, false, true);
            DownOnlyCkBx.Text = Localizer.Translate(StringTable.Get(157306));
            // The left margin of 20 indents the checkbox under the fit option it belongs to; it
            // starts disabled for the same reason.
            DownOnlyCkBx.SetMargin(new Thickness(20d, 0d, 0d, 0d));
            DownOnlyCkBx.SetEnabled(false);
            DownOnlyCkBx.OnCheckedChanged(DownOnlyCheckBox_CheckChanged);

            FitPageRadioBtn = new AxRadioButton("", ControlSize.Regular, true, false, false, true);
            FitPageRadioBtn.Text = Localizer.Translate(StringTable.Get(157340));

            DownOnlyCkBx2 = new AxCheckbox("", ControlSize.Regular, true, false, false, true);
            DownOnlyCkBx2.Text = Localizer.Translate(StringTable.Get(157306));
            DownOnlyCkBx2.SetMargin(new Thickness(20d, 0d, 0d, 0d));
            DownOnlyCkBx2.SetEnabled(false);
            DownOnlyCkBx2.OnCheckedChanged(DownOnlyCheckBox2_CheckChanged);

            optionsPanel.AddChildren(new AxControl[] { NoneRadioBtn, ScalePanel, FitWidthRadioBtn, DownOnlyCkBx, FitPageRadioBtn, DownOnlyCkBx2 });
            // The radio group wraps the whole options panel, so the checkboxes and the
            // NumericUpDown sit inside it beside the radio buttons.
            ScaleOptionsGroup.SetContent(optionsPanel, true);
            ScaleOptionsGroup.OnSelectionChanged(OptionChanged_CheckChanged);

            var printerLabel = new AxLabel("");
            printerLabel.Text = Localizer.Translate(StringTable.Get(157398));
            printerLabel.SetMargin(new Thickness(0d, LayoutUtils.SectionSpacing, 0d, 0d));

            OptimizeForPrinter = new AxCheckbox("", ControlSize.Regular, true, false, false, true);
            OptimizeForPrinter.Text = Localizer.Translate(StringTable.Get(157466));
            OptimizeForPrinter.OnCheckedChanged(OptimizeForPrinter_CheckChanged);

            var paperPanel = new StackPanel(false, 10d, true, null);

            var paperLabel = new AxLabel("");
            paperLabel.Text = Localizer.Translate(StringTable.Get(156854));
            paperLabel.SetMargin(new Thickness(0d, LayoutUtils.SectionSpacing, 0d, 0d));

            PageSettingsLink = new AxLinkLabel();
            PageSettingsLink.Text = Localizer.Translate(StringTable.Get(83036));
            PageSettingsLink.Link = true;
            PageSettingsLink.SetUnderline(true);
            PageSettingsLink.OnHyperlinked(PageSettingsLink_Hyperlinked);
            paperPanel.AddChildren(new AxControl[] { paperLabel, PageSettingsLink });

            var summaryGrid = new GridPanel();
            // Two automatic columns and three rows; the children added below come as caption and
            // value pairs, one pair per summary line.
            summaryGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            summaryGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            summaryGrid.SetColumnSpacing(10d);
            summaryGrid.SetRowSpacing(LayoutUtils.ItemSpacing);

            PrintSizeLbl = new AxTextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            PrintSizeLbl.SetControlSize(ControlSize.Small);

            PaperOrientationLbl = new AxTextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            PaperOrientationLbl.SetControlSize(ControlSize.Small);

            MarginsLbl = new AxTextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            MarginsLbl.SetControlSize(ControlSize.Small);

            summaryGrid.AddChildren(new AxControl[]
            {
                new AxTextLabel(Localizer.Translate(StringTable.Get(156904)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true),
                PrintSizeLbl,
                new AxTextLabel(Localizer.Translate(StringTable.Get(156962)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true),
                PaperOrientationLbl,
                new AxTextLabel(Localizer.Translate(StringTable.Get(157096)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true),
                MarginsLbl
            });

            mainPanel.AddChildren(new AxControl[] { instructionsLabel, ScaleOptionsGroup });
            // The printer section is added only on PC, and the setter likewise only syncs
            // OptimizeForPrinter on PC.
            if (EnvironmentUtils.GetOS() == OS.PC)
            {
                mainPanel.AddChildren(new AxControl[] { printerLabel, OptimizeForPrinter });
            }
            mainPanel.AddChildren(new AxControl[] { paperPanel, summaryGrid });

            var container = new AlignmentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            // Overrides the Fill given to the constructor, so only the vertical placement changes.
            container.VerticalAlignment = LayoutAlignment.FitCenter;
            container.HorizontalAlignment = LayoutAlignment.Fill;
            container.Padding = LayoutUtils.PanePadding;
            container.Content = mainPanel;
            Content = container;
        }

        private void ScaleChanged_Handler(object a, EventArgs b)
        {
            // The NumericUpDown value is a double and is truncated by the cast before it is
            // stored.
            PrintScalingConfig.Scale = (int)PercentSelect.Value;
        }

        private void DownOnlyCheckBox_CheckChanged(object a, EventArgs b)
        {
            PrintScalingConfig.ScaleDownOnly = DownOnlyCkBx.Selected;
        }

        private void DownOnlyCheckBox2_CheckChanged(object a, EventArgs b)
        {
            PrintScalingConfig.ScaleDownOnly = DownOnlyCkBx2.Selected;
        }

        /// <summary>
        /// Maps the selected radio button to a ScaleType and then re-enables only the controls that
        /// belong to the selected option.
        /// </summary>
        private void OptionChanged_CheckChanged(object a, SelectionChangedEventArgs b)
        {
            var selected = ScaleOptionsGroup.GetSelected();
            if (selected == NoneRadioBtn)
                PrintScalingConfig.Type = ScaleType.Full;
            else if (selected == ScaleRadioBtn)
                PrintScalingConfig.Type = ScaleType.Scale;
            else if (selected == FitWidthRadioBtn)
            {
                PrintScalingConfig.Type = ScaleType.FitWidth;
                // Because both checkboxes share one flag, choosing a fit option reloads the flag
                // from that option's own checkbox. For example, with DownOnlyCkBx checked and
                // DownOnlyCkBx2 unchecked, choosing FitPage sets ScaleDownOnly to false.
                PrintScalingConfig.ScaleDownOnly = DownOnlyCkBx.Selected;
            }
            else if (selected == FitPageRadioBtn)
            {
                PrintScalingConfig.Type = ScaleType.FitPage;
                PrintScalingConfig.ScaleDownOnly = DownOnlyCkBx2.Selected;
            }

            // Each dependent control takes its enabled state from its radio button, so switching
            // options disables the ones from the previous choice.
            DownOnlyCkBx.SetEnabled(FitWidthRadioBtn.Selected);
            DownOnlyCkBx2.SetEnabled(FitPageRadioBtn.Selected);
            PercentSelect.SetEnabled(ScaleRadioBtn.Selected);
        }

        private void OptimizeForPrinter_CheckChanged(object a, EventArgs b)
        {
            PrintScalingConfig.FitPrinter = OptimizeForPrinter.Selected;
        }

        /// <summary>
        /// Only an OK result applies the popup and refreshes the summary; any other result leaves
        /// the settings and labels as they were.
        /// </summary>
        private void PageSettingsLink_Hyperlinked(object a, HyperlinkEventArgs b)
        {
            var popup = new PageSettingsPopup(Doc);
            if (popup.ShowDialog() == AxDialogResult.OK)
            {
                popup.Apply();
                PageSettings_Update();
            }
        }

        /// <summary>
        /// The getter returns the stored object itself, so edits made through the controls are
        /// visible to whoever supplied it.
        /// </summary>
        public EditablePrintScaling PrintScalingConfig
        {
            get
            {
                return printScaling;
            }
            set
            {
                // The field is assigned before the controls are updated, so any change handler
                // raised by the writes below targets the new object rather than the previous one.
                printScaling = value;
                // A scale of zero or below shows 100 instead. For example, a Scale of 0 displays
                // 100, while 250 displays 250.
                PercentSelect.Value = printScaling.Scale <= 0 ? 100 : printScaling.Scale;
                // Both checkboxes get the same value, since they mirror the single ScaleDownOnly
                // flag.
                DownOnlyCkBx.Selected = DownOnlyCkBx2.Selected = printScaling.ScaleDownOnly;
                if (EnvironmentUtils.GetOS() == OS.PC)
                {
                    OptimizeForPrinter.Selected = printScaling.FitPrinter;
                }

                // Selecting a radio button here may raise OptionChanged_CheckChanged, which writes
                // the type back and sets which controls are enabled.
                switch (printScaling.Type)
                {
                    case ScaleType.Full:
                        NoneRadioBtn.Selected = true;
                        break;
                    case ScaleType.Scale:
                        ScaleRadioBtn.Selected = true;
                        break;
                    case ScaleType.FitWidth:
                        FitWidthRadioBtn.Selected = true;
                        DownOnlyCkBx.SetEnabled(true);
                        break;
                    case ScaleType.FitPage:
                        FitPageRadioBtn.Selected = true;
                        DownOnlyCkBx2.SetEnabled(true);
                        break;
                    default:
                        // An unrecognised type throws, with its name added to the message, before
                        // the summary is refreshed.
                        throw new InvalidOperationException(StringTable.Get(157532) + printScaling.Type.ToString());
                }

                PageSettings_Update();
            }
        }

        public override IConfiguration Configuration
        {
            set
            {
                // Forwards only the print-scaling part of the configuration; the property setter
                // then reloads every control.
                PrintScalingConfig = value.PrintScalingConfig;
            }
        }

        /// <summary>
        /// Fills the three summary labels from the document's current settings and is called after
        /// each configuration load and each confirmed popup.
        /// </summary>
        private void PageSettings_Update()
        {
            var settings = Doc.DocumentSettings;
            var printSize = settings.PrintSize;
            bool metric = settings.IsMetric;
            // Picks the unit string used in the print size text from the document's metric
            // setting.
            string unit = metric ? StringTable.Get(156954) : StringTable.Get(156946);

            string paperSize;
            string paperOrien;
            // UnitFormatter formats the size and also returns the paper size and orientation text
            // through its out parameters, and all of these go into one formatted string.
            PrintSizeLbl.Text = Localizer.Format(StringTable.Get(157604), PageSettingsPopup.UnitFormatter(printSize, metric, out paperSize, out paperOrien), paperSize, paperOrien, unit);

            PaperOrientationLbl.Text = settings.IsPrintPortrait
                ? Localizer.Translate(StringTable.Get(156990))
                : Localizer.Translate(StringTable.Get(157010));

            // When not metric, the margins get a different unit string than the one used for the
            // print size.
            if (!metric)
            {
                unit = StringTable.Get(37130);
            }

            Thickness margins = settings.PrintMargins;
            // The margins go into the format in the order top, unit, left, bottom, right, so the
            // format string's placeholders must follow that order.
            MarginsLbl.Text = Localizer.Format(StringTable.Get(157638), margins.Top, unit, margins.Left, margins.Bottom, margins.Right);
        }
    }
}
