/*
 * Builds and runs a page setup form with these settings: paper size preset, measurement units,
 * orientation, page width and height, output pixel size and four margins. It also has a
 * save-defaults button and Cancel/OK. Each edit goes through a change handler that reformats the
 * edited box with MPZ.XPB.YGcp. Size edits re-match the width and height text against the preset
 * list, so the paper size combo follows manual edits. Handlers also recompute the linked pixel
 * dimension so pixel width to pixel height stays proportional to the printable area: the page
 * minus margins, with width and height swapped when landscape is selected. rGIp writes the current
 * values into printSettings and the save handler writes them to Gei.deX; BuildLayout must run
 * first, since every handler and property reads controls it creates.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace iPG
{
    public class APq : mEc.hEL
    {
        /// <summary>
        /// When false, switching units leaves every box's number as it is instead of converting it.
        /// </summary>
        private readonly bool convertUnits;
        /// <summary>
        /// Target of rGIp, which hands it size, margins, units, resolution and orientation in one
        /// SetPrintSettings call.
        /// </summary>
        private readonly Quaratia.Core.Document printSettings;
        private readonly doC.coO editorContext;
        /// <summary>
        /// Its selected index is read as a position in GetPaperSizes, so its items must follow that
        /// order.
        /// </summary>
        private wWE.mWT paperSizeCombo;
        private Quaratia.NumericSpinBox widthBox;
        /// <summary>
        /// Holds two entries; index 1, the second entry, counts as metric in IsMetric and in rGIp.
        /// </summary>
        private wWE.mWT unitsCombo;
        private Quaratia.NumericSpinBox heightBox;
        /// <summary>
        /// Wraps the two orientation radios; a change of selection resyncs the pixel size, because
        /// orientation swaps printable width and height.
        /// </summary>
        private lCS.RadioButtonSet orientationGroup;
        /// <summary>
        /// Only this radio's Selected state is read anywhere; landscape is assumed whenever it is
        /// not selected.
        /// </summary>
        private wOW.HO2 portraitRadio;
        private wOW.HO2 landscapeRadio;
        private Quaratia.NumericSpinBox marginTopBox;
        private Quaratia.NumericSpinBox marginBottomBox;
        private Quaratia.NumericSpinBox marginLeftBox;
        private Quaratia.NumericSpinBox marginRightBox;
        /// <summary>
        /// Pixel width and pixel height are linked: editing one recomputes the other from the
        /// printable area's proportions.
        /// </summary>
        private Quaratia.NumericSpinBox pixelWidthBox;
        private Quaratia.NumericSpinBox pixelHeightBox;

        /// <summary>
        /// Creates every control that the handlers and properties read. The settings grid pairs a
        /// label with its control across two columns, one pair per row.
        /// </summary>
        private void BuildLayout()
        {
            GridDefinitions.GridDefinition rootGrid = new GridDefinitions.GridDefinition();
            rootGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // Four rows: settings, a Star filler that takes the leftover height so the footer
            // stays at the bottom, separator, footer; the LYU6 call at the end adds children in
            // this same order.
            rootGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });

            GridDefinitions.GridDefinition settingsGrid = new GridDefinitions.GridDefinition();
            settingsGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            // Six Fit rows, one for each label and control pair added below; a new settings row
            // needs a new entry here too.
            settingsGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            settingsGrid.tYj7(25d);
            settingsGrid.vYrz(mEc.hEL.L7Nx);
            settingsGrid.PYL2(this.J7N6);

            // Paper size row
            eCr.MCy paperSizeLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            paperSizeLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158526));

            this.paperSizeCombo = new wWE.mWT();
            this.paperSizeCombo.iY5f(false);
            this.paperSizeCombo.tYy7(true);
            this.paperSizeCombo.eYL5(74d);
            this.paperSizeCombo.OYyv(true);
            // Choosing a preset fills width and height from it; choosing the custom entry leaves
            // them as typed.
            this.paperSizeCombo.WYJE(new EventHandler<B5z.g5l>(this.OnPaperSizeChanged));

            sO9.UIBase paperSizeHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            paperSizeHost.VerticalAlignment = LayoutAlignment.FitCenter;
            paperSizeHost.HorizontalAlignment = LayoutAlignment.Near;
            paperSizeHost.Content = this.paperSizeCombo;
            settingsGrid.LYU6(new Qw3.kwG[] { paperSizeLabel, paperSizeHost });

            // Units row
            eCr.MCy unitsLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            unitsLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158552));

            this.unitsCombo = new wWE.mWT();
            this.unitsCombo.iY5f(false);
            this.unitsCombo.tYy7(true);
            this.unitsCombo.eYL5(74d);
            this.unitsCombo.OYyv(true);
            // Order matters: IsMetric treats index 1 as metric, and OnUnitsChanged compares the
            // selected text with this second entry's string.
            this.unitsCombo.bYyf(new string[]
            {
                DfF.nf1.i2JE(fraD.xraI.qESJ(158568)),
                DfF.nf1.i2JE(fraD.xraI.qESJ(158576))
            });
            this.unitsCombo.WYJE(new EventHandler<B5z.g5l>(this.OnUnitsChanged));

            sO9.UIBase unitsHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            unitsHost.VerticalAlignment = LayoutAlignment.FitCenter;
            unitsHost.HorizontalAlignment = LayoutAlignment.Near;
            unitsHost.Content = this.unitsCombo;
            settingsGrid.LYU6(new Qw3.kwG[] { unitsLabel, unitsHost });

            // Orientation row
            eCr.MCy orientationLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            orientationLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158584));

            this.orientationGroup = new lCS.RadioButtonSet();
            this.orientationGroup.SelectedButtonChanged += new EventHandler<B5z.g5l>(this.OnOrientationChanged);

            cwp.AwM orientationPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            orientationPanel.Vertical = false;
            orientationPanel.NYxC(20d);

            this.portraitRadio = new wOW.HO2(string.Empty, ControlSize.Regular, true, false, false, true);
            this.portraitRadio.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158612));

            this.landscapeRadio = new wOW.HO2(string.Empty, ControlSize.Regular, true, false, false, true);
            this.landscapeRadio.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158632));

            orientationPanel.LYU6(new Qw3.kwG[] { this.portraitRadio, this.landscapeRadio });
            // The radios sit in a horizontal panel placed inside the group, so they share one
            // selection and one change event.
            this.orientationGroup.lYUx(orientationPanel, true);
            settingsGrid.LYU6(new Qw3.kwG[] { orientationLabel, this.orientationGroup });

            // Page size row
            eCr.MCy sizeLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            sizeLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158654));

            cwp.AwM sizePanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            sizePanel.Vertical = false;
            sizePanel.NYxC(8d);

            eCr.MCy widthLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            widthLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(99270));

            this.widthBox = new Quaratia.NumericSpinBox(true);
            // Fractional values are allowed, since inch sizes and converted values are rarely
            // whole numbers.
            this.widthBox.SetIntegerOnly(false);
            this.widthBox.eYL5(50d);
            // Each size box reformats itself, re-matches the paper preset and resyncs the pixel
            // height.
            this.widthBox.SYKr(new EventHandler(this.OnWidthChanged));

            eCr.MCy heightLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            heightLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(99284));
            // The left inset separates the height pair from the width box on the same line.
            heightLabel.PYL2(new NrVy.prKz(13d, 0d, 0d, 0d));

            this.heightBox = new Quaratia.NumericSpinBox(true);
            this.heightBox.SetIntegerOnly(false);
            this.heightBox.eYL5(50d);
            this.heightBox.SYKr(new EventHandler(this.OnHeightChanged));

            sizePanel.LYU6(new Qw3.kwG[] { widthLabel, this.widthBox, heightLabel, this.heightBox });
            settingsGrid.LYU6(new Qw3.kwG[] { sizeLabel, sizePanel });

            // Pixel size row
            eCr.MCy pixelsLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            pixelsLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158680));

            cwp.AwM pixelsPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            pixelsPanel.Vertical = false;
            pixelsPanel.NYxC(8d);

            eCr.MCy pixelWidthLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            pixelWidthLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(99270));

            this.pixelWidthBox = new Quaratia.NumericSpinBox(true);
            this.pixelWidthBox.eYL5(50d);
            // Pixel boxes accept fractions while typing, but their handlers round the text to
            // whole pixels.
            this.pixelWidthBox.SetIntegerOnly(false);
            this.pixelWidthBox.SYKr(new EventHandler(this.OnPixelWidthChanged));

            eCr.MCy pixelHeightLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            pixelHeightLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(99284));
            pixelHeightLabel.PYL2(new NrVy.prKz(13d, 0d, 0d, 0d));

            this.pixelHeightBox = new Quaratia.NumericSpinBox(true);
            this.pixelHeightBox.eYL5(50d);
            this.pixelHeightBox.SetIntegerOnly(false);
            this.pixelHeightBox.SYKr(new EventHandler(this.OnPixelHeightChanged));

            pixelsPanel.LYU6(new Qw3.kwG[] { pixelWidthLabel, this.pixelWidthBox, pixelHeightLabel, this.pixelHeightBox });
            settingsGrid.LYU6(new Qw3.kwG[] { pixelsLabel, pixelsPanel });

            // Margins row
            eCr.MCy marginsLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            marginsLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158718));

            cwp.AwM marginsPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            marginsPanel.Vertical = false;
            marginsPanel.NYxC(6d);

            cwp.AwM topMarginPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            topMarginPanel.Vertical = false;

            eCr.MCy topMarginLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            topMarginLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158738));
            topMarginLabel.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));

            this.marginTopBox = new Quaratia.NumericSpinBox(true);
            this.marginTopBox.eYL5(35d);
            this.marginTopBox.SetIntegerOnly(false);
            // Margin edits change the printable area and so resync pixel height, but they do not
            // re-match the paper preset.
            this.marginTopBox.SYKr(new EventHandler(this.OnTopMarginChanged));

            cwp.AwM bottomMarginPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            bottomMarginPanel.Vertical = false;

            eCr.MCy bottomMarginLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            bottomMarginLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158744));
            bottomMarginLabel.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));

            this.marginBottomBox = new Quaratia.NumericSpinBox(true);
            this.marginBottomBox.eYL5(35d);
            this.marginBottomBox.SetIntegerOnly(false);
            this.marginBottomBox.SYKr(new EventHandler(this.OnBottomMarginChanged));

            cwp.AwM leftMarginPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            leftMarginPanel.Vertical = false;

            eCr.MCy leftMarginLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            leftMarginLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158750));
            leftMarginLabel.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));

            this.marginLeftBox = new Quaratia.NumericSpinBox(true);
            this.marginLeftBox.eYL5(35d);
            this.marginLeftBox.SetIntegerOnly(false);
            this.marginLeftBox.SYKr(new EventHandler(this.OnLeftMarginChanged));

            cwp.AwM rightMarginPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            rightMarginPanel.Vertical = false;

            eCr.MCy rightMarginLabel = new eCr.MCy(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            rightMarginLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(57328));
            rightMarginLabel.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));

            this.marginRightBox = new Quaratia.NumericSpinBox(true);
            this.marginRightBox.eYL5(35d);
            this.marginRightBox.SetIntegerOnly(false);
            this.marginRightBox.SYKr(new EventHandler(this.OnRightMarginChanged));

            // Sub-panels can be filled in any order; the order passed to marginsPanel below sets
            // the on-screen sequence top, bottom, left, right.
            rightMarginPanel.LYU6(new Qw3.kwG[] { rightMarginLabel, this.marginRightBox });
            leftMarginPanel.LYU6(new Qw3.kwG[] { leftMarginLabel, this.marginLeftBox });
            bottomMarginPanel.LYU6(new Qw3.kwG[] { bottomMarginLabel, this.marginBottomBox });
            topMarginPanel.LYU6(new Qw3.kwG[] { topMarginLabel, this.marginTopBox });
            marginsPanel.LYU6(new Qw3.kwG[] { topMarginPanel, bottomMarginPanel, leftMarginPanel, rightMarginPanel });
            settingsGrid.LYU6(new Qw3.kwG[] { marginsLabel, marginsPanel });

            // Footer
            GridDefinitions.GridDefinition footerGrid = new GridDefinitions.GridDefinition();
            // Fit column for the save-defaults button on the left, Star column for the Cancel and
            // OK pair pushed to the far side.
            footerGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            footerGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            footerGrid.PYL2(new NrVy.prKz(15d));

            qWs.DWP saveDefaultsButton = new qWs.DWP(DfF.nf1.i2JE(fraD.xraI.qESJ(158756)));
            // Saves the current values as defaults without closing the form.
            saveDefaultsButton.eYmH(new EventHandler<P57.H55>(this.OnSaveDefaultsClicked));

            sO9.UIBase saveDefaultsHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            saveDefaultsHost.HorizontalAlignment = LayoutAlignment.FitCenter;
            saveDefaultsHost.VerticalAlignment = LayoutAlignment.FitCenter;
            saveDefaultsHost.Content = saveDefaultsButton;

            sO9.UIBase buttonsHost = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            buttonsHost.HorizontalAlignment = LayoutAlignment.Far;
            buttonsHost.VerticalAlignment = LayoutAlignment.FitCenter;

            cwp.AwM buttonsPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            buttonsPanel.Vertical = false;
            buttonsPanel.NYxC(6d);

            QuaratiaRPHelper.RPComponents.Views.CancelButton cancelButton = new QuaratiaRPHelper.RPComponents.Views.CancelButton();
            cancelButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            cancelButton.AutoWidth = true;
            cancelButton.eYmH(new EventHandler<P57.H55>(this.OnCancelClicked));

            QuaratiaRPHelper.RPComponents.Views.OkButton okButton = new QuaratiaRPHelper.RPComponents.Views.OkButton();
            okButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(92580));
            okButton.AutoWidth = true;
            okButton.eYmH(new EventHandler<P57.H55>(this.OnOkClicked));

            // Cancel comes before OK, left to right.
            buttonsPanel.LYU6(new Qw3.kwG[] { cancelButton, okButton });
            buttonsHost.lYUx(buttonsPanel, true);
            footerGrid.LYU6(new Qw3.kwG[] { saveDefaultsHost, buttonsHost });

            ow6.mwH separator = new ow6.mwH();
            // The plain kwG is empty space filling the Star row.
            rootGrid.LYU6(new Qw3.kwG[] { settingsGrid, new Qw3.kwG(), separator, footerGrid });

            this.Content = rootGrid;
        }

        /// <summary>
        /// Grows width and height so each leaves room for both margins plus a minimum extent; it
        /// only enlarges, never shrinks. Example in inches: margins 1 and 1, width 1.5 gives
        /// max(1.5, 1 + 1 + 1) = 3.
        /// </summary>
        private void EnforceMinimumPageSize(object sender, EventArgs e)
        {
            // 25.4 in metric mode and 1 otherwise, one inch in either system.
            double minimumExtent = this.IsMetric ? 25.4 : 1d;
            double minimumWidth = this.marginLeftBox.Value + this.marginRightBox.Value + minimumExtent;
            double minimumHeight = this.marginTopBox.Value + this.marginBottomBox.Value + minimumExtent;
            // Compared against the margins as entered, without the orientation swap that
            // PrintableWidth applies.
            this.widthBox.Value = global::MathUtilities.MathExtensions.Max(this.widthBox.Value, minimumWidth);
            this.heightBox.Value = global::MathUtilities.MathExtensions.Max(this.heightBox.Value, minimumHeight);
        }

        private bool IsMetric
        {
            // Only index 1 counts as metric; any other selected index counts as the other unit.
            get => this.unitsCombo.sYSN() == 1;
        }

        private PaperSize SelectedPaperSize
        {
            // Indexes the preset sequence by the combo's selected index, e.g. index 3 gives A4 and
            // index 7 gives Custom.
            get => FHt.jHD.c2ed<PaperSize>(GetPaperSizes())[this.paperSizeCombo.sYSN()];
        }

        private double PrintableWidth
        {
            // Portrait uses the page width, landscape the page height, then the left and right
            // margins are removed. Example: an 8.5 by 11 page in landscape with margins of 1 gives
            // 11 - 1 - 1 = 9.
            get => (this.portraitRadio.Selected ? this.widthBox.Value : this.heightBox.Value) - this.marginLeftBox.Value - this.marginRightBox.Value;
        }

        private double PrintableHeight
        {
            // Mirror of PrintableWidth: landscape uses the page width here. Same example gives 8.5
            // - 1 - 1 = 6.5.
            get => (this.portraitRadio.Selected ? this.heightBox.Value : this.widthBox.Value) - this.marginTopBox.Value - this.marginBottomBox.Value;
        }

        private double Resolution
        {
            // Pixels per unit of printable width, e.g. 1300 pixels over 6.5 gives 200.
            get => this.pixelWidthBox.Value / this.PrintableWidth;
            set
            {
                // Writes the pixel width back through the same formatter used for lengths, then
                // derives pixel height from it: 200 × 6.5 = 1300 wide, then 1300 / 6.5 × 9 = 1800
                // high.
                this.pixelWidthBox.Text = MPZ.XPB.YGcp(value * this.PrintableWidth, this.IsMetric);
                this.SyncPixelSize(false);
            }
        }

        /// <summary>
        /// Commits the form: margins are built in left, top, right, bottom order, and size is width
        /// and height as entered, not swapped for landscape, with orientation passed as a separate
        /// flag. Resolution comes from the current pixel width. After storing, the diagram editor
        /// is cast to sQP.HQ4 and KGDX is called on it.
        /// </summary>
        public void rGIp()
        {
            NrVy.prKz margins = new NrVy.prKz(this.marginLeftBox.Value, this.marginTopBox.Value, this.marginRightBox.Value, this.marginBottomBox.Value);
            xrnm.wrnp size = new xrnm.wrnp(this.widthBox.Value, this.heightBox.Value);

            // The metric flag uses the same index-1 test as IsMetric.
            this.printSettings.SetPrintSettings(this.unitsCombo.sYSN() == 1, size, margins, this.Resolution, this.portraitRadio.Selected);

            ((sQP.HQ4)this.editorContext.DiagramEditor).KGDX();
        }

        /// <summary>
        /// Reformats the typed value first, because the preset match that follows compares text
        /// exactly, and then recomputes pixel height.
        /// </summary>
        private void OnWidthChanged(object sender, EventArgs e)
        {
            this.widthBox.Text = MPZ.XPB.YGcp(this.widthBox.Value, this.IsMetric);
            this.UpdatePaperSizeSelection();
            this.SyncPixelSize(false);
        }

        /// <summary>
        /// Same steps as OnWidthChanged, for the height box.
        /// </summary>
        private void OnHeightChanged(object sender, EventArgs e)
        {
            this.heightBox.Text = MPZ.XPB.YGcp(this.heightBox.Value, this.IsMetric);
            this.UpdatePaperSizeSelection();
            this.SyncPixelSize(false);
        }

        /// <summary>
        /// Matches on the boxes' display text, not their numbers, so a preset is found only when
        /// that text equals what GetPaperDimensions produces; otherwise Custom's name is passed to
        /// the combo.
        /// </summary>
        private void UpdatePaperSizeSelection()
        {
            string str = GetPaperSizeName(this.widthBox.Text, this.heightBox.Text, this.IsMetric);
            this.paperSizeCombo.hY5I(str);
        }

        /// <summary>
        /// Formats a size in the chosen units, returns both strings through the out parameters, and
        /// returns the name of the matching preset or Custom's name.
        /// </summary>
        public static string VGIb(xrnm.wrnp size, bool isMetric, out string width, out string height)
        {
            width = MPZ.XPB.YGcp(size.Width, isMetric);
            height = MPZ.XPB.YGcp(size.Height, isMetric);
            return GetPaperSizeName(width, height, isMetric);
        }

        /// <summary>
        /// The parameters are typed object, but FindPaperSize casts them to string, so only strings
        /// may be passed.
        /// </summary>
        private static string GetPaperSizeName(object width, object height, bool isMetric)
        {
            return l50.i5Q.lqRs(FindPaperSize(width, height, isMetric));
        }

        /// <summary>
        /// Formats numeric dimensions first so the match uses the same text comparison as the form.
        /// </summary>
        public static PaperSize JGI0(double width, double height, bool isMetric)
        {
            return FindPaperSize(MPZ.XPB.YGcp(width, isMetric), MPZ.XPB.YGcp(height, isMetric), isMetric);
        }

        /// <summary>
        /// Looks for a preset whose width and height text, in the requested units, equal the given
        /// text exactly; width must match the preset's first dimension and height its second, with
        /// no orientation swap.
        /// </summary>
        private static PaperSize FindPaperSize(object width, object height, bool isMetric)
        {
            string widthText = (string)width;
            string heightText = (string)height;
            PaperSize paperSize = FHt.jHD.i2e2<PaperSize>(GetPaperSizes(), new rHg.wHn<PaperSize>(pageSize =>
            {
                ValueTypes.ValuePair<string, string> dimensions = GetPaperDimensions(pageSize, isMetric);
                return dimensions.First == widthText && dimensions.Second == heightText;
            }));
            // A default result from the search maps to Custom.
            return paperSize != default(PaperSize) ? paperSize : PaperSize.Custom;
        }

        /// <summary>
        /// Margin handlers only reformat and resync pixel height; margins play no part in preset
        /// matching.
        /// </summary>
        private void OnTopMarginChanged(object sender, EventArgs e)
        {
            this.marginTopBox.Text = MPZ.XPB.YGcp(this.marginTopBox.Value, this.IsMetric);
            this.SyncPixelSize(false);
        }

        private void OnBottomMarginChanged(object sender, EventArgs e)
        {
            this.marginBottomBox.Text = MPZ.XPB.YGcp(this.marginBottomBox.Value, this.IsMetric);
            this.SyncPixelSize(false);
        }

        private void OnLeftMarginChanged(object sender, EventArgs e)
        {
            this.marginLeftBox.Text = MPZ.XPB.YGcp(this.marginLeftBox.Value, this.IsMetric);
            this.SyncPixelSize(false);
        }

        private void OnRightMarginChanged(object sender, EventArgs e)
        {
            this.marginRightBox.Text = MPZ.XPB.YGcp(this.marginRightBox.Value, this.IsMetric);
            this.SyncPixelSize(false);
        }

        /// <summary>
        /// Rounds the pixel width text to a whole number with midpoints away from zero, so 1299.5
        /// becomes 1300, then derives pixel height from it.
        /// </summary>
        private void OnPixelWidthChanged(object sender, EventArgs e)
        {
            this.pixelWidthBox.Text = global::MathUtilities.MathExtensions.Round(this.pixelWidthBox.Value, 0, MidpointRounding.AwayFromZero).ToString();
            this.SyncPixelSize(false);
        }

        /// <summary>
        /// Passes true so pixel width is derived from the new height instead of overwriting the
        /// height just typed.
        /// </summary>
        private void OnPixelHeightChanged(object sender, EventArgs e)
        {
            this.pixelHeightBox.Text = global::MathUtilities.MathExtensions.Round(this.pixelHeightBox.Value, 0, MidpointRounding.AwayFromZero).ToString();
            this.SyncPixelSize(true);
        }

        /// <summary>
        /// Runs after the selection has changed, so IsMetric already reports the new units while
        /// values are converted.
        /// </summary>
        private void OnUnitsChanged(object sender, B5z.g5l e)
        {
            if (!this.convertUnits)
                return;
            // Picks AGcV when the second entry is now selected and HGcD otherwise;
            // GetPaperDimensions likewise uses AGcV to show a non-metric preset in metric units
            // and HGcD for the reverse.
            if (this.unitsCombo.XY5c() == DfF.nf1.i2JE(fraD.xraI.qESJ(158576)))
                this.ConvertValues(new lHZ.KHm<double, bool, string>(MPZ.XPB.AGcV));
            else
                this.ConvertValues(new lHZ.KHm<double, bool, string>(MPZ.XPB.HGcD));
            // Re-matches the converted text so the preset combo stays in step.
            this.UpdatePaperSizeSelection();
        }

        private void OnOrientationChanged(object sender, B5z.g5l e)
        {
            this.SyncPixelSize(false);
        }

        /// <summary>
        /// Margins, and for Custom the width and height, go through the given converter. A preset
        /// instead reloads its dimensions in the new units, which keeps its text identical to what
        /// FindPaperSize compares against. Pixel size is not resynced here.
        /// </summary>
        private void ConvertValues(lHZ.KHm<double, bool, string> convert)
        {
            PaperSize paperSize = this.SelectedPaperSize;
            if (paperSize == PaperSize.Custom)
            {
                this.widthBox.Text = convert(this.widthBox.Value, false);
                this.heightBox.Text = convert(this.heightBox.Value, false);
            }
            else
            {
                ValueTypes.ValuePair<string, string> dimensions = GetPaperDimensions(paperSize, this.IsMetric);
                this.widthBox.Text = dimensions.First;
                this.heightBox.Text = dimensions.Second;
            }
            this.marginTopBox.Text = convert(this.marginTopBox.Value, false);
            this.marginBottomBox.Text = convert(this.marginBottomBox.Value, false);
            this.marginLeftBox.Text = convert(this.marginLeftBox.Value, false);
            this.marginRightBox.Text = convert(this.marginRightBox.Value, false);
        }

        /// <summary>
        /// Keeps pixel width to pixel height equal to printable width to printable height. By
        /// default height is derived from width; with fromHeight true, width is derived from
        /// height. Example: pixel width 1300 and a printable area of 6.5 by 9 gives 1300 / 6.5 × 9
        /// = 1800.
        /// </summary>
        private void SyncPixelSize(bool fromHeight = false)
        {
            if (fromHeight)
            {
                this.pixelWidthBox.Text = global::MathUtilities.MathExtensions.Round(this.pixelHeightBox.Value / this.PrintableHeight * this.PrintableWidth, 0, MidpointRounding.AwayFromZero).ToString();
            }
            else
            {
                this.pixelHeightBox.Text = global::MathUtilities.MathExtensions.Round(this.pixelWidthBox.Value / this.PrintableWidth * this.PrintableHeight, 0, MidpointRounding.AwayFromZero).ToString();
            }
        }

        /// <summary>
        /// Custom leaves the current width and height untouched so a typed size survives. Any other
        /// preset fills both boxes in the current units and resyncs pixel height, always as its
        /// width then its height, with orientation left to the radios.
        /// </summary>
        private void OnPaperSizeChanged(object sender, B5z.g5l e)
        {
            PaperSize paperSize = this.SelectedPaperSize;
            if (paperSize != PaperSize.Custom)
            {
                ValueTypes.ValuePair<string, string> dimensions = GetPaperDimensions(paperSize, this.IsMetric);
                this.widthBox.Text = dimensions.First;
                this.heightBox.Text = dimensions.Second;
                this.SyncPixelSize(false);
            }
        }

        /// <summary>
        /// Returns a preset's width and height as text in the requested units, converting only when
        /// the preset's system, as reported by dqRx, differs from the one requested; otherwise the
        /// stored numbers are returned through ToString unchanged.
        /// </summary>
        private static ValueTypes.ValuePair<string, string> GetPaperDimensions(PaperSize paperSize, bool isMetric)
        {
            bool isMetricPaper = l50.i5Q.dqRx(paperSize);
            xrnm.wrnp size = l50.i5Q.Size(paperSize);
            if (isMetric && !isMetricPaper)
                return new ValueTypes.ValuePair<string, string>(MPZ.XPB.AGcV(size.Width, false), MPZ.XPB.AGcV(size.Height, false));
            if (!isMetric & isMetricPaper)
                return new ValueTypes.ValuePair<string, string>(MPZ.XPB.HGcD(size.Width, false), MPZ.XPB.HGcD(size.Height, false));
            return new ValueTypes.ValuePair<string, string>(size.Width.ToString(), size.Height.ToString());
        }

        /// <summary>
        /// This order defines the combo indices, Letter at 0 through Custom at 7, which
        /// SelectedPaperSize relies on.
        /// </summary>
        private static IEnumerable<PaperSize> GetPaperSizes()
        {
            yield return PaperSize.Letter;
            yield return PaperSize.Legal;
            yield return PaperSize.Tabloid;
            yield return PaperSize.A4;
            yield return PaperSize.A3;
            yield return PaperSize.B5;
            yield return PaperSize.B4;
            yield return PaperSize.Custom;
        }

        private static IEnumerable<string> GetPaperSizeNames()
        {
            // Names come out in the same order as GetPaperSizes, so a name's position equals the
            // index SelectedPaperSize reads.
            return FHt.jHD.Select<PaperSize, string>(GetPaperSizes(), new kHp.VHP<PaperSize, string>(size => l50.i5Q.lqRs(size)));
        }

        /// <summary>
        /// Stores the current values in Gei.deX with the same layout as rGIp: width and height as
        /// entered, margins left, top, right, bottom, and resolution from pixel width. The form
        /// stays open.
        /// </summary>
        private void OnSaveDefaultsClicked(object sender, P57.H55 e)
        {
            Gei.deX.IsMetric = this.IsMetric;
            Gei.deX.IsPrintPortrait = this.portraitRadio.Selected;
            Gei.deX.PrintSize = new xrnm.wrnp(this.widthBox.Value, this.heightBox.Value);
            Gei.deX.PrintMargins = new NrVy.prKz(this.marginLeftBox.Value, this.marginTopBox.Value, this.marginRightBox.Value, this.marginBottomBox.Value);
            Gei.deX.PrintResolution = this.Resolution;
        }

        private void OnOkClicked(object sender, P57.H55 e)
        {
            // Only signals Ok on the object D7NI returns; this handler does not call rGIp itself.
            this.D7NI().Ok();
        }

        private void OnCancelClicked(object sender, P57.H55 e)
        {
            // Signals Cancel the same way; no values are written here.
            this.D7NI().Cancel();
        }
    }
}
