/*
 * Builds a page-setup panel that edits a document's print settings: paper size, units,
 * orientation, page width and height, a pair of print-center boxes, and four margins. The
 * constructor lays out the controls and then fills them from the document's settings. After that,
 * lost-focus handlers reformat each box and keep two things consistent: the paper-size choice, and
 * the print-center pair, which stays in proportion to the printable area. Switching units rewrites
 * the size and margin boxes. SaveChanges writes everything back to the document's settings, while
 * SaveSizes copies the same values into Yd3's static properties.
 */
using System;
using System.Collections.Generic;
using hVv;
using wxDc;
using H4h;
using doj;
using Ppf;
using PM6;
using Quaratia.Platform;
using G2e;
using Wgh;
using HgT;
using bgW;
using T6e;
using oP8;
using UxuM = global::Quaratia.SizeD;
using SxQx = global::Quaratia.RectD;
using Shared.Numerics;
using Tto;
using GnV;
using Qf6;
using R0q;
using ctw;
using V0H;
using VnM;
using tvx;
using global::MelsaVan.Models.Grid;
using nfy;
using VnI;
using YgM;
using x0G;
using MelsaVan.Models.Grid;
using pdN;
using afV;
using Gfl;
using C20;

namespace C6r {
public class y6I : k4c {
        /// <summary>
        /// False while the constructor fills the controls, so units_SelectedIndexChanged ignores
        /// the unit index set there. It is set to true as the constructor's last step, and from
        /// then on every unit switch converts the typed values.
        /// </summary>
        private readonly bool convertOnUnitChange;
        /// <summary>
        /// The document's settings object, read in the constructor and written by SaveChanges.
        /// </summary>
        private readonly UoC printSetup;
        private readonly opO editorContext;

        private QfZ paperSizeComboBox;
        private G07 widthTextBox;
        /// <summary>
        /// Holds two entries, and index 1 counts as metric both in IsMetric and in the constructor.
        /// </summary>
        private QfZ units;
        private G07 heightTextBox;
        private g08 orientationGroup;
        /// <summary>
        /// The portrait selection decides which of the width and height boxes is the horizontal
        /// page extent in PrintAreaWidth and PrintAreaHeight.
        /// </summary>
        private ltn portraitRadioButton;
        private ltn landscapeRadioButton;
        private G07 topTextBox;
        private G07 bottomTextBox;
        private G07 leftTextBox;
        private G07 rightTextBox;
        /// <summary>
        /// After validation these hold whole numbers, and PrintResolutionHeight keeps them in the
        /// printable area's proportion.
        /// </summary>
        private G07 printCenterWidthTextBox;
        private G07 printCenterHeightTextBox;

        /// <summary>
        /// Opens on the print settings of the client's document, in their stored units. Unit
        /// switches convert the typed values only once the panel is filled, so filling it never
        /// converts.
        /// </summary>
        public y6I(opO editorContext) {
            this.editorContext = editorContext;
            this.printSetup = editorContext.DocumentSettings;
            BuildLayout();
            // The names come from PaperSizes in the same order, so a combo index maps straight
            // back through the PaperSize property.
            paperSizeComboBox.Ms3A(PaperSizeNames);
            bool isMetric = printSetup.IsMetric;
            // Index 1 means metric. Because convertOnUnitChange is still false, this selection
            // converts nothing.
            units.dskW(isMetric ? 1 : 0);
            // The size and margin boxes are filled from the stored values using the stored unit
            // flag.
            widthTextBox.Text = e6K.eMB3(printSetup.PrintSize.Width, isMetric);
            heightTextBox.Text = e6K.eMB3(printSetup.PrintSize.Height, isMetric);
            SxQx margins = printSetup.PrintMargins;
            leftTextBox.Text = e6K.eMB3(margins.Left, isMetric);
            topTextBox.Text = e6K.eMB3(margins.Top, isMetric);
            rightTextBox.Text = e6K.eMB3(margins.Right, isMetric);
            bottomTextBox.Text = e6K.eMB3(margins.Bottom, isMetric);
            portraitRadioButton.Selected = printSetup.IsPrintPortrait;
            landscapeRadioButton.Selected = !printSetup.IsPrintPortrait;
            // Runs only after both size boxes are filled, because the match compares their exact
            // text with each paper's dimension strings.
            SelectMatchingPaperSize();
            // Must follow the size, margin and orientation fill, because the setter multiplies by
            // PrintAreaWidth, which reads those controls. Example: a resolution of 100 with a
            // printable width of 7.5 writes 750, and the height box is then derived from it.
            PrintResolution = printSetup.PrintResolution;
            this.convertOnUnitChange = true;
        }

        private static TextLabel CreateLabel(string text) {
            TextLabel label = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = text;
            return label;
        }

        private static G07 CreateNumberBox(double width) {
            G07 textBox = new G07(true);
            textBox.MinimumWidth = width;
            textBox.hvp5(false);
            return textBox;
        }

        private static jni CreateRow() {
            // A horizontal row with no initial children; callers add controls and set spacing with
            // zsCZ.
            return new jni(true, 0d, true, (IEnumerable<JnP>)null)
            {
                Vertical = false
            };
        }

        private static JnPProvider CreateCell() {
            return new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(SxQx));
        }

        private static QfZ CreateComboBox() {
            QfZ comboBox = new QfZ();
            comboBox.zskA(false);
            comboBox.ys3i(true);
            comboBox.MinimumWidth = 74d;
            comboBox.Cs1s(true);
            return comboBox;
        }

        private void BuildLayout() {
            // Root grid with one column and four rows. Only the second row stretches, so spare
            // height goes there and the form sits above the last two rows.
            GridTrackSizeList root = new GridTrackSizeList();
            root.Oshq(new GridTrackSize[] {GridTrackSize.OneProportion});
            root.nshJ(new GridTrackSize[] {GridTrackSize.Fit, GridTrackSize.OneProportion, GridTrackSize.Fit, GridTrackSize.Fit});

            GridTrackSizeList sizer = new GridTrackSizeList();
            // Form grid with a fit-width label column and a stretching control column. Its six fit
            // rows match the six label/control pairs added below.
            sizer.Oshq(new GridTrackSize[] {GridTrackSize.Fit, GridTrackSize.OneProportion});
            sizer.nshJ(new GridTrackSize[] {GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit});
            sizer.cshi(25d);
            sizer.NshR(k4c.thXy);
            sizer.Margin = ChXh;

            {
                TextLabel label = CreateLabel(VV2.DT1g(FxDB.bJku(158876)));

                paperSizeComboBox = CreateComboBox();
                // Picking a paper rewrites the width and height boxes through DoPaperSizeChanged.
                paperSizeComboBox.Bs1I(new EventHandler<evs>(DoPaperSizeChanged));

                JnPProvider layout = CreateCell();
                layout.VerticalAlignment = LayoutAlignment.FitCenter;
                layout.HorizontalAlignment = LayoutAlignment.Near;
                layout.Content = paperSizeComboBox;
                sizer.AddControls(new JnP[] {label, layout});
            }

            {
                TextLabel label = CreateLabel(VV2.DT1g(FxDB.bJku(158902)));

                units = CreateComboBox();
                // Item order matters. The second item is index 1, which IsMetric reads as metric,
                // and units_SelectedIndexChanged compares the selected text with this same string.
                units.Ms3A(new string[] {VV2.DT1g(FxDB.bJku(158918)), VV2.DT1g(FxDB.bJku(158926))});
                units.Bs1I(new EventHandler<evs>(units_SelectedIndexChanged));

                JnPProvider layout = CreateCell();
                layout.VerticalAlignment = LayoutAlignment.FitCenter;
                layout.HorizontalAlignment = LayoutAlignment.Near;
                layout.Content = units;
                sizer.AddControls(new JnP[] {label, layout});
            }

            {
                TextLabel label = CreateLabel(VV2.DT1g(FxDB.bJku(158934)));

                orientationGroup = new g08();
                // The group reports selection changes, so toggling orientation recomputes the
                // print-center height.
                orientationGroup.cvXz(new EventHandler<evs>(orientation_SelectionChanged));

                jni slicer = CreateRow();
                slicer.zsCZ(20d);

                portraitRadioButton = new ltn("", ControlSize.Regular, true, false, false, true);
                portraitRadioButton.Text = VV2.DT1g(FxDB.bJku(158962));
                landscapeRadioButton = new ltn("", ControlSize.Regular, true, false, false, true);
                landscapeRadioButton.Text = VV2.DT1g(FxDB.bJku(158982));
                slicer.AddControls(new JnP[] {portraitRadioButton, landscapeRadioButton});

                orientationGroup.AddControl(slicer, true);
                sizer.AddControls(new JnP[] {label, orientationGroup});
            }

            {
                TextLabel label = CreateLabel(VV2.DT1g(FxDB.bJku(159004)));

                jni slicer = CreateRow();
                slicer.zsCZ(8d);

                TextLabel widthLabel = CreateLabel(VV2.DT1g(FxDB.bJku(99620)));
                widthTextBox = new G07(true);
                widthTextBox.hvp5(false);
                widthTextBox.MinimumWidth = 50d;
                // The size boxes validate on LostFocus, so the paper match and the print-center
                // height update only when focus leaves a box, not on each keystroke.
                widthTextBox.LostFocus += new EventHandler(widthTextBox_Validating);

                TextLabel heightLabel = CreateLabel(VV2.DT1g(FxDB.bJku(99634)));
                heightLabel.Margin = new SxQx(13d, 0d, 0d, 0d);
                heightTextBox = new G07(true);
                heightTextBox.hvp5(false);
                heightTextBox.MinimumWidth = 50d;
                heightTextBox.LostFocus += new EventHandler(heightTextBox_Validating);

                slicer.AddControls(new JnP[] {widthLabel, widthTextBox, heightLabel, heightTextBox});
                sizer.AddControls(new JnP[] {label, slicer});
            }

            {
                TextLabel label = CreateLabel(VV2.DT1g(FxDB.bJku(159030)));

                jni slicer = CreateRow();
                slicer.zsCZ(8d);

                TextLabel widthLabel = CreateLabel(VV2.DT1g(FxDB.bJku(99620)));
                // Built through CreateNumberBox, which does the same setup as the inline width and
                // height boxes above.
                printCenterWidthTextBox = CreateNumberBox(50d);
                printCenterWidthTextBox.LostFocus += new EventHandler(printCenterWidthTextBox_Validating);

                TextLabel heightLabel = CreateLabel(VV2.DT1g(FxDB.bJku(99634)));
                heightLabel.Margin = new SxQx(13d, 0d, 0d, 0d);
                printCenterHeightTextBox = CreateNumberBox(50d);
                printCenterHeightTextBox.LostFocus += new EventHandler(printCenterHeight_Validating);

                slicer.AddControls(new JnP[] {widthLabel, printCenterWidthTextBox, heightLabel, printCenterHeightTextBox});
                sizer.AddControls(new JnP[] {label, slicer});
            }

            {
                TextLabel label = CreateLabel(VV2.DT1g(FxDB.bJku(159068)));

                jni slicer = CreateRow();
                slicer.zsCZ(6d);

                jni topRow = CreateRow();
                TextLabel topLabel = CreateLabel(VV2.DT1g(FxDB.bJku(159088)));
                topLabel.Margin = new SxQx(0d, 0d, 5d, 0d);
                topTextBox = CreateNumberBox(35d);
                topTextBox.LostFocus += new EventHandler(topTextBox_Validating);

                jni bottomRow = CreateRow();
                TextLabel bottomLabel = CreateLabel(VV2.DT1g(FxDB.bJku(159094)));
                bottomLabel.Margin = new SxQx(0d, 0d, 5d, 0d);
                bottomTextBox = CreateNumberBox(35d);
                bottomTextBox.LostFocus += new EventHandler(bottomTextBox_Validating);

                jni leftRow = CreateRow();
                TextLabel leftLabel = CreateLabel(VV2.DT1g(FxDB.bJku(159100)));
                leftLabel.Margin = new SxQx(0d, 0d, 5d, 0d);
                leftTextBox = CreateNumberBox(35d);
                leftTextBox.LostFocus += new EventHandler(leftTextBox_Validating);

                jni rightRow = CreateRow();
                TextLabel rightLabel = CreateLabel(VV2.DT1g(FxDB.bJku(57716)));
                rightLabel.Margin = new SxQx(0d, 0d, 5d, 0d);
                rightTextBox = CreateNumberBox(35d);
                rightTextBox.LostFocus += new EventHandler(rightTextBox_Validating);

                rightRow.AddControls(new JnP[] {rightLabel, rightTextBox});
                leftRow.AddControls(new JnP[] {leftLabel, leftTextBox});
                bottomRow.AddControls(new JnP[] {bottomLabel, bottomTextBox});
                topRow.AddControls(new JnP[] {topLabel, topTextBox});
                // The rows appear top, bottom, left, right; this call sets that visual order, not
                // the order in which the rows were built.
                slicer.AddControls(new JnP[] {topRow, bottomRow, leftRow, rightRow});
                sizer.AddControls(new JnP[] {label, slicer});
            }

            GridTrackSizeList buttonBar = new GridTrackSizeList();
            buttonBar.Oshq(new GridTrackSize[] {GridTrackSize.Fit, GridTrackSize.OneProportion});
            buttonBar.nshJ(new GridTrackSize[] {GridTrackSize.Fit});
            buttonBar.Margin = new SxQx(15d);

            {
                Dfb saveDefaultsButton = new Dfb(VV2.DT1g(FxDB.bJku(159106)));
                // This button saves through SaveSizes, not SaveChanges.
                saveDefaultsButton.osDP(new EventHandler<a2t>(SaveSizes));

                JnPProvider saveDefaultsCell = CreateCell();
                saveDefaultsCell.HorizontalAlignment = LayoutAlignment.FitCenter;
                saveDefaultsCell.VerticalAlignment = LayoutAlignment.FitCenter;
                saveDefaultsCell.Content = saveDefaultsButton;

                JnPProvider dialogButtonsCell = CreateCell();
                dialogButtonsCell.HorizontalAlignment = LayoutAlignment.Far;
                dialogButtonsCell.VerticalAlignment = LayoutAlignment.FitCenter;

                jni slicer = CreateRow();
                slicer.zsCZ(6d);

                SfP primaryButton = new SfP();
                primaryButton.Text = VV2.DT1g(FxDB.bJku(68986));
                primaryButton.GsKX(true);
                primaryButton.osDP(new EventHandler<a2t>(primaryButton_Click));

                ffr secondaryButton = new ffr();
                secondaryButton.Text = VV2.DT1g(FxDB.bJku(92930));
                secondaryButton.GsKX(true);
                secondaryButton.osDP(new EventHandler<a2t>(secondaryButton_Click));

                slicer.AddControls(new JnP[] {primaryButton, secondaryButton});
                dialogButtonsCell.AddControl(slicer, true);
                buttonBar.AddControls(new JnP[] {saveDefaultsCell, dialogButtonsCell});
            }

            // The second entry is an empty JnP placed in the stretching row, which pushes the zn1
            // and the button bar to the bottom.
            root.AddControls(new JnP[] {sizer, new JnP(), new zn1(), buttonBar});
            Content = root;
        }
        private void ConvertUnits(object sender, EventArgs e) {
            double scale = IsMetric ? 25.4 : 1d;
            double width = this.leftTextBox.Value + this.rightTextBox.Value + scale;
            double height = this.topTextBox.Value + this.bottomTextBox.Value + scale;
            this.widthTextBox.Value = NumberExtensions.Max(this.widthTextBox.Value, width);
            this.heightTextBox.Value = NumberExtensions.Max(this.heightTextBox.Value, height);
        }
        private bool IsMetric {
            // Derived from the units combo index, so during a unit switch it already reports the
            // new units.
            get { return this.units.sskJ() == 1; }
        }
        private PaperSize PaperSize {
            // Maps the combo index back into PaperSizes. This is correct only while PaperSizeNames
            // and PaperSizes share one order.
            get { return zgc.ITqD<PaperSize>(PaperSizes)[this.paperSizeComboBox.sskJ()]; }
        }
        private double PrintAreaWidth {
            // In portrait the width box is the horizontal extent, in landscape the height box; the
            // left and right margins are then subtracted. Example: 8.5 by 11 with all margins 0.5
            // gives 7.5 in portrait and 10 in landscape.
            get { return (this.portraitRadioButton.Selected ? this.widthTextBox.Value : this.heightTextBox.Value) - this.leftTextBox.Value - this.rightTextBox.Value; }
        }
        private double PrintAreaHeight {
            // Mirrors PrintAreaWidth using the top and bottom margins. With the same example,
            // portrait gives 10 and landscape gives 7.5.
            get { return (this.portraitRadioButton.Selected ? this.heightTextBox.Value : this.widthTextBox.Value) - this.topTextBox.Value - this.bottomTextBox.Value; }
        }
        private double PrintResolution {
            get {
                // Print-center width per unit of printable width, for example 750 / 7.5 = 100.
                // Because PrintAreaWidth is a double, a zero printable width yields infinity or
                // NaN instead of throwing.
                return this.printCenterWidthTextBox.Value/this.PrintAreaWidth;
            }
            set {
                // Writes the product, formatted for the current units, and then rederives the
                // height box so the pair keeps the area's proportion.
                this.printCenterWidthTextBox.Text = e6K.eMB3(value*PrintAreaWidth, IsMetric);
                this.PrintResolutionHeight(false);
            }
        }
        public void SaveChanges() {
            // Margins are packed left, top, right, bottom, the same order the constructor reads
            // them back.
            SxQx printMargins = new SxQx(leftTextBox.Value, topTextBox.Value, rightTextBox.Value, bottomTextBox.Value);
            UxuM printSize = new UxuM(widthTextBox.Value, heightTextBox.Value);

            // The unit flag comes straight from the combo index, matching IsMetric. The resolution
            // is recomputed from the current boxes at save time.
            printSetup.s07Z(units.sskJ() == 1, printSize, printMargins, PrintResolution, portraitRadioButton.Selected);
            ((RMZ)editorContext.DiagramEditor).dMnQ();
        }
        private void widthTextBox_Validating(object sender, EventArgs e) {
            // Reformats the typed text from its parsed value and then re-matches the paper size
            // against that text. It also rederives the print-center height, because the printable
            // area may have changed.
            this.widthTextBox.Text = e6K.eMB3(this.widthTextBox.Value, IsMetric);
            this.SelectMatchingPaperSize();
            this.PrintResolutionHeight(false);
        }
        private void heightTextBox_Validating(object sender, EventArgs e) {
            this.heightTextBox.Text = e6K.eMB3(this.heightTextBox.Value, IsMetric);
            this.SelectMatchingPaperSize();
            this.PrintResolutionHeight(false);
        }
        private void SelectMatchingPaperSize() {
            // Matching is by exact text, so the result is Custom whenever the boxes' text differs
            // from every listed paper's strings.
            string paperSizeName = convertCoordinatesForString(widthTextBox.Text, heightTextBox.Text, IsMetric);
            this.paperSizeComboBox.SskE(paperSizeName);
        }
        /// <summary>
        /// Formats both dimensions into the out strings and returns the matching paper name, so
        /// callers get the display text and the name from the same formatting.
        /// </summary>
        public static string convertCoordinatesForNumber(UxuM size, bool isMetric, out string w, out string h) {
            w = e6K.eMB3(size.Width, isMetric);
            h = e6K.eMB3(size.Height, isMetric);
            return convertCoordinatesForString(w, h, isMetric);
        }

        private static string convertCoordinatesForString(object w, object h, bool isMetric) {
            // Returns the name of the matched paper size, or of Custom when nothing matches.
            return a2K.rvxS(convertPageSizeFromString(w, h, isMetric));
        }

        public static PaperSize paperSizeFromDimensions(double width, double height, bool isMetric) {
            // Formats the numbers first, so matching uses the same string comparison the panel
            // applies to its boxes.
            return convertPageSizeFromString(e6K.eMB3(width, isMetric), e6K.eMB3(height, isMetric), isMetric);
        }
        private static PaperSize convertPageSizeFromString(object w, object h, bool isMetric) {
            // These casts require strings; a non-string argument throws InvalidCastException.
            string width = (string)w;
            string height = (string)h;
            PaperSize paperSize = zgc.dTqq<PaperSize>(PaperSizes, new ag8<PaperSize>(pageSize =>
            {
                ValueTypes.ValuePair<string, string> dimensions = getDimentions(pageSize, isMetric);
                // Both dimensions must match as strings in the paper's own width-then-height
                // order, so swapped values do not match.
                return dimensions.First == width && dimensions.Second == height;
            }));
            // When the search result equals default(PaperSize), the size is reported as Custom.
            if (paperSize == default(PaperSize))
                return PaperSize.Custom;

            return paperSize;
        }
        private void topTextBox_Validating(object sender, EventArgs e) {
            this.topTextBox.Text = e6K.eMB3(topTextBox.Value, IsMetric);
            // A margin change alters the printable area, so the print-center height is rederived
            // from the width.
            this.PrintResolutionHeight(false);
        }
        private void bottomTextBox_Validating(object sender, EventArgs e) {
            this.bottomTextBox.Text = e6K.eMB3(bottomTextBox.Value, IsMetric);
            this.PrintResolutionHeight(false);
        }
        private void leftTextBox_Validating(object sender, EventArgs e) {
            this.leftTextBox.Text = e6K.eMB3(leftTextBox.Value, IsMetric);
            this.PrintResolutionHeight(false);
        }
        private void rightTextBox_Validating(object sender, EventArgs e) {
            this.rightTextBox.Text = e6K.eMB3(rightTextBox.Value, IsMetric);
            this.PrintResolutionHeight(false);
        }
        private void printCenterWidthTextBox_Validating(object sender, EventArgs e) {
            // Rounds to a whole number with halves going away from zero (2.5 becomes 3), then
            // derives the height from it.
            this.printCenterWidthTextBox.Text = NumberExtensions.Round(printCenterWidthTextBox.Value, 0, MidpointRounding.AwayFromZero).ToString();
            this.PrintResolutionHeight(false);
        }
        private void printCenterHeight_Validating(object sender, EventArgs e) {
            this.printCenterHeightTextBox.Text = NumberExtensions.Round(printCenterHeightTextBox.Value, 0, MidpointRounding.AwayFromZero).ToString();
            // Here the height drives: passing true makes PrintResolutionHeight rewrite the width
            // box instead.
            this.PrintResolutionHeight(true);
        }
        private void units_SelectedIndexChanged(object sender, evs e) {
            // Skips the unit index set while the constructor fills the panel.
            if (!this.convertOnUnitChange) {
                return;
            }
            // Compares against the same string as the second units item, which IsMetric treats as
            // metric. WMBP is also the converter getDimentions uses for a metric display, and WMBk
            // the one it uses for the other.
            if (this.units.bskG() == VV2.DT1g(FxDB.bJku(158926))) {
                this.DoUnitsChanged(new igS<double, bool, string>(e6K.WMBP));
            }
            else {
                this.DoUnitsChanged(new igS<double, bool, string>(e6K.WMBk));
            }
            // After the conversion, re-matches the paper name against the new text.
            this.SelectMatchingPaperSize();
        }
        private void orientation_SelectionChanged(object sender, evs e) {
            // Orientation swaps which box is the horizontal extent, which changes both printable
            // extents.
            this.PrintResolutionHeight(false);
        }
        private void DoUnitsChanged(igS<double, bool, string> convert) {
            // Read from the paper combo's current selection before any box changes.
            PaperSize paperSize = this.PaperSize;
            if (paperSize == PaperSize.Custom) {
                // A Custom size converts the typed values, while a listed paper instead takes its
                // table dimensions for the new units from getDimentions.
                this.widthTextBox.Text = convert(this.widthTextBox.Value, false);
                this.heightTextBox.Text = convert(this.heightTextBox.Value, false);
            }
            else {
                ValueTypes.ValuePair<string, string> dimensions = getDimentions(paperSize, IsMetric);
                this.widthTextBox.Text = dimensions.First;
                this.heightTextBox.Text = dimensions.Second;
            }
            // Margins always convert from their typed values. The print-center boxes are not
            // touched here.
            this.topTextBox.Text = convert(this.topTextBox.Value, false);
            this.bottomTextBox.Text = convert(this.bottomTextBox.Value, false);
            this.leftTextBox.Text = convert(this.leftTextBox.Value, false);
            this.rightTextBox.Text = convert(this.rightTextBox.Value, false);
        }
        private void PrintResolutionHeight(bool fromHeight = false) {
            if (fromHeight) {
                // Derives the width from the height. For a height of 1000, an area height of 10
                // and an area width of 7.5: 1000 / 10 * 7.5 = 750, rounded to a whole number.
                this.printCenterWidthTextBox.Text = NumberExtensions.Round(this.printCenterHeightTextBox.Value/this.PrintAreaHeight*this.PrintAreaWidth, 0, MidpointRounding.AwayFromZero).ToString();
                return;
            }
            // Derives the height from the width: 750 / 7.5 * 10 = 1000, rounded to a whole number
            // with halves going away from zero.
            this.printCenterHeightTextBox.Text = NumberExtensions.Round(this.printCenterWidthTextBox.Value/this.PrintAreaWidth*this.PrintAreaHeight, 0, MidpointRounding.AwayFromZero).ToString();
        }
        private void DoPaperSizeChanged(object sender, evs e) {
            PaperSize paperSize = this.PaperSize;
            // Choosing Custom leaves whatever the size boxes already hold.
            if (paperSize == PaperSize.Custom) {
                return;
            }
            ValueTypes.ValuePair<string, string> dimensions = getDimentions(paperSize, IsMetric);
            this.widthTextBox.Text = dimensions.First;
            this.heightTextBox.Text = dimensions.Second;
            // The new size changes the printable area, so the height is rederived.
            this.PrintResolutionHeight(false);
        }
        private static ValueTypes.ValuePair<string, string> getDimentions(PaperSize paperSize, bool isMetric) {
            // Converts only when the paper's own system differs from the display units. Otherwise
            // the table values are written with ToString, which uses the current culture.
            bool isMetricPaper = a2K.ivxn(paperSize);
            UxuM size = a2K.Size(paperSize);
            if (isMetric && !isMetricPaper) {
                return new ValueTypes.ValuePair<string, string>(e6K.WMBP(size.Width, false), e6K.WMBP(size.Height, false));
            }
            if (!isMetric && isMetricPaper) {
                return new ValueTypes.ValuePair<string, string>(e6K.WMBk(size.Width, false), e6K.WMBk(size.Height, false));
            }
            return new ValueTypes.ValuePair<string, string>(size.Width.ToString(), size.Height.ToString());
        }

        /// <summary>
        /// This order must stay in step with the combo, because PaperSizeNames is built from this
        /// sequence and the PaperSize property indexes into it.
        /// </summary>
        private static IEnumerable<PaperSize> PaperSizes {
            get {
                yield return PaperSize.Letter;
                yield return PaperSize.Legal;
                yield return PaperSize.Tabloid;
                yield return PaperSize.A4;
                yield return PaperSize.A3;
                yield return PaperSize.B5;
                yield return PaperSize.B4;
                yield return PaperSize.Custom;
            }
        }

        /// <summary>
        /// Display names in PaperSizes order, each produced by a2K.rvxS, the same call that names a
        /// matched size.
        /// </summary>
        private static IEnumerable<string> PaperSizeNames { get { return zgc.Select<PaperSize, string>(PaperSizes, new igb<PaperSize, string>(size => a2K.rvxS(size)));  } }

        private void SaveSizes(object sender, a2t e) {
            // Copies the panel's values into Yd3's static properties; this method does not write
            // printSetup.
            Yd3.IsMetric = IsMetric;
            Yd3.IsPrintPortrait = portraitRadioButton.Selected;
            Yd3.PrintSize = new UxuM(this.widthTextBox.Value, this.heightTextBox.Value);
            Yd3.PrintMargins = new SxQx(this.leftTextBox.Value, this.topTextBox.Value, this.rightTextBox.Value, this.bottomTextBox.Value);
            Yd3.PrintResolution = PrintResolution;
        }
        private void secondaryButton_Click(object sender, a2t e) {
            qhp5().Accept();
        }
        private void primaryButton_Click(object sender, a2t e) {
            qhp5().Cancel();
        }

    }

}
