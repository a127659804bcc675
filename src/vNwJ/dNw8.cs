/*
 * Builds and runs a page-setup dialog in which paper size, units, orientation, page size, pixel
 * size and margins are edited in combos and numeric boxes laid out in a two-column grid. Edit
 * handlers reformat their box's text for the current units and then call UpdatePixelSize, so the
 * pixel width and height follow the printable area's aspect ratio. Page-size edits look the typed
 * dimensions up in a fixed table of standard sizes and select the match, or Custom. Choosing a
 * standard size writes its dimensions back into the boxes. cNwz copies the current values into the
 * print settings object and refreshes the diagram editor, and the defaults button stores them in
 * the static client settings.
 */
using System;
using System.Collections.Generic;

namespace vNwJ {
	public class dNw8 : CNUY.lNUB {
		private readonly bool isLoaded;
		/// <summary>
		/// Receives the values gathered by cNwz through its eywP call.
		/// </summary>
		private readonly cywb.aywj printSettings;
		/// <summary>
		/// Its DiagramEditor is cast to Lc1K.Mc1u and has AcAm called on it after the settings are
		/// written.
		/// </summary>
		private readonly rVnT.aVnH documentHost;
		private Quaratia.Components.ComboBox paperSizeCombo;
		private mUmu.NumericTextBox pageWidthBox;
		/// <summary>
		/// Holds two unit entries. IsMetric is true when the second one (index 1) is selected, and
		/// OnUnitsChanged compares the combo text with that same second entry's string.
		/// </summary>
		private Quaratia.Components.ComboBox unitsCombo;
		private mUmu.NumericTextBox pageHeightBox;
		private FUoH.WUo9 orientationGroup;
		private AUwd.kUwt portraitRadio;
		private AUwd.kUwt landscapeRadio;
		private mUmu.NumericTextBox topMarginBox;
		private mUmu.NumericTextBox bottomMarginBox;
		private mUmu.NumericTextBox leftMarginBox;
		private mUmu.NumericTextBox rightMarginBox;
		private mUmu.NumericTextBox pixelWidthBox;
		private mUmu.NumericTextBox pixelHeightBox;

		/// <summary>
		/// Lays out a four-row main grid holding the settings grid, an empty element, a separator
		/// and the button row. The settings rows are added as paper size, units, orientation, page
		/// size, pixel size and margins, one for each of the six row definitions.
		/// </summary>
		private void InitializeComponent() {
			WUWq.GridDefinition mainGrid = new WUWq.GridDefinition();
			mainGrid.iUWR(new iU02.GridSize[]{iU02.GridSize.PUWI});
			mainGrid.bUWD(new iU02.GridSize[]{
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy});

			WUWq.GridDefinition settingsGrid = new WUWq.GridDefinition();
			settingsGrid.iUWR(new iU02.GridSize[]{
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI});
			settingsGrid.bUWD(new iU02.GridSize[]{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy});
			settingsGrid.PUWJ(25d);
			settingsGrid.EUW5(CNUY.lNUB.pNU6);
			settingsGrid.KO99(tNUC);

			// Paper size
			nUd5.yUdP paperSizeLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			paperSizeLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156904));
			this.paperSizeCombo = new Quaratia.Components.ComboBox();
			this.paperSizeCombo.IsEditable = false;
			this.paperSizeCombo.OpenOnClick = true;
			this.paperSizeCombo.RO9Q(74d);
			this.paperSizeCombo.AutoSizeDropDownWidth = true;
			this.paperSizeCombo.nON7(new System.EventHandler<B148.r144>(this.OnPaperSizeChanged));
			vUEa.oUEl paperSizeHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, new BAW8.BoundingBox());
			paperSizeHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			paperSizeHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
			paperSizeHost.Content = this.paperSizeCombo;
			settingsGrid.WOFX(new XOFN.YOFg[]{paperSizeLabel, paperSizeHost});

			// Units
			nUd5.yUdP unitsLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			unitsLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156930));
			this.unitsCombo = new Quaratia.Components.ComboBox();
			this.unitsCombo.IsEditable = false;
			this.unitsCombo.OpenOnClick = true;
			this.unitsCombo.RO9Q(74d);
			this.unitsCombo.AutoSizeDropDownWidth = true;
			this.unitsCombo.PONF(new string[]{
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156946)),
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156954))});
			this.unitsCombo.nON7(new System.EventHandler<B148.r144>(this.OnUnitsChanged));
			vUEa.oUEl unitsHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, new BAW8.BoundingBox());
			unitsHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			unitsHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
			unitsHost.Content = this.unitsCombo;
			settingsGrid.WOFX(new XOFN.YOFg[]{unitsLabel, unitsHost});

			// Orientation
			nUd5.yUdP orientationLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			orientationLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156962));
			this.orientationGroup = new FUoH.WUo9();
			this.orientationGroup.IUoh(new System.EventHandler<B148.r144>(this.OnOrientationChanged));
			hOM0.wOMe orientationPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			orientationPanel.Vertical = false;
			orientationPanel.IOM4(20d);
			this.portraitRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			this.portraitRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156990));
			this.landscapeRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			this.landscapeRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157010));
			orientationPanel.WOFX(new XOFN.YOFg[]{this.portraitRadio, this.landscapeRadio});
			this.orientationGroup.vOFS(orientationPanel, true);
			settingsGrid.WOFX(new XOFN.YOFg[]{orientationLabel, this.orientationGroup});

			// Page size
			nUd5.yUdP sizeLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			sizeLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157032));
			hOM0.wOMe sizePanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			sizePanel.Vertical = false;
			sizePanel.IOM4(8d);
			nUd5.yUdP widthLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			widthLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98704));
			this.pageWidthBox = new mUmu.NumericTextBox(true);
			this.pageWidthBox.SetIntegersOnly(false);
			this.pageWidthBox.RO9Q(50d);
			this.pageWidthBox.OOjM(new System.EventHandler(this.OnPageWidthChanged));
			nUd5.yUdP heightLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			heightLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98718));
			heightLabel.KO99(new BAW8.BoundingBox(13d, 0d, 0d, 0d));
			this.pageHeightBox = new mUmu.NumericTextBox(true);
			this.pageHeightBox.SetIntegersOnly(false);
			this.pageHeightBox.RO9Q(50d);
			this.pageHeightBox.OOjM(new System.EventHandler(this.OnPageHeightChanged));
			sizePanel.WOFX(new XOFN.YOFg[]{widthLabel, this.pageWidthBox, heightLabel, this.pageHeightBox});
			settingsGrid.WOFX(new XOFN.YOFg[]{sizeLabel, sizePanel});

			// Pixel size
			nUd5.yUdP pixelSizeLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			pixelSizeLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157058));
			hOM0.wOMe pixelSizePanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			pixelSizePanel.Vertical = false;
			pixelSizePanel.IOM4(8d);
			nUd5.yUdP pixelWidthLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			pixelWidthLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98704));
			this.pixelWidthBox = new mUmu.NumericTextBox(true);
			this.pixelWidthBox.RO9Q(50d);
			this.pixelWidthBox.SetIntegersOnly(false);
			this.pixelWidthBox.OOjM(new System.EventHandler(this.OnPixelWidthChanged));
			nUd5.yUdP pixelHeightLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			pixelHeightLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98718));
			pixelHeightLabel.KO99(new BAW8.BoundingBox(13d, 0d, 0d, 0d));
			this.pixelHeightBox = new mUmu.NumericTextBox(true);
			this.pixelHeightBox.RO9Q(50d);
			this.pixelHeightBox.SetIntegersOnly(false);
			this.pixelHeightBox.OOjM(new System.EventHandler(this.OnPixelHeightChanged));
			pixelSizePanel.WOFX(new XOFN.YOFg[]{pixelWidthLabel, this.pixelWidthBox, pixelHeightLabel, this.pixelHeightBox});
			settingsGrid.WOFX(new XOFN.YOFg[]{pixelSizeLabel, pixelSizePanel});

			// Margins
			nUd5.yUdP marginsLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			marginsLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157096));
			hOM0.wOMe marginsPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			marginsPanel.Vertical = false;
			marginsPanel.IOM4(6d);

			hOM0.wOMe topMarginPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			topMarginPanel.Vertical = false;
			nUd5.yUdP topMarginLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			topMarginLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157116));
			topMarginLabel.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));
			this.topMarginBox = new mUmu.NumericTextBox(true);
			this.topMarginBox.RO9Q(35d);
			this.topMarginBox.SetIntegersOnly(false);
			this.topMarginBox.OOjM(new System.EventHandler(this.OnTopMarginChanged));

			hOM0.wOMe bottomMarginPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			bottomMarginPanel.Vertical = false;
			nUd5.yUdP bottomMarginLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			bottomMarginLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157122));
			bottomMarginLabel.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));
			this.bottomMarginBox = new mUmu.NumericTextBox(true);
			this.bottomMarginBox.RO9Q(35d);
			this.bottomMarginBox.SetIntegersOnly(false);
			this.bottomMarginBox.OOjM(new System.EventHandler(this.OnBottomMarginChanged));

			hOM0.wOMe leftMarginPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			leftMarginPanel.Vertical = false;
			nUd5.yUdP leftMarginLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			leftMarginLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157128));
			leftMarginLabel.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));
			this.leftMarginBox = new mUmu.NumericTextBox(true);
			this.leftMarginBox.RO9Q(35d);
			this.leftMarginBox.SetIntegersOnly(false);
			this.leftMarginBox.OOjM(new System.EventHandler(this.OnLeftMarginChanged));

			hOM0.wOMe rightMarginPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			rightMarginPanel.Vertical = false;
			nUd5.yUdP rightMarginLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			rightMarginLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56734));
			rightMarginLabel.KO99(new BAW8.BoundingBox(0d, 0d, 5d, 0d));
			this.rightMarginBox = new mUmu.NumericTextBox(true);
			this.rightMarginBox.RO9Q(35d);
			this.rightMarginBox.SetIntegersOnly(false);
			this.rightMarginBox.OOjM(new System.EventHandler(this.OnRightMarginChanged));

			rightMarginPanel.WOFX(new XOFN.YOFg[]{rightMarginLabel, this.rightMarginBox});
			leftMarginPanel.WOFX(new XOFN.YOFg[]{leftMarginLabel, this.leftMarginBox});
			bottomMarginPanel.WOFX(new XOFN.YOFg[]{bottomMarginLabel, this.bottomMarginBox});
			topMarginPanel.WOFX(new XOFN.YOFg[]{topMarginLabel, this.topMarginBox});
			marginsPanel.WOFX(new XOFN.YOFg[]{topMarginPanel, bottomMarginPanel, leftMarginPanel, rightMarginPanel});
			settingsGrid.WOFX(new XOFN.YOFg[]{marginsLabel, marginsPanel});

			// Buttons
			WUWq.GridDefinition buttonGrid = new WUWq.GridDefinition();
			buttonGrid.iUWR(new iU02.GridSize[]{
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI});
			buttonGrid.bUWD(new iU02.GridSize[]{iU02.GridSize.VUWy});
			buttonGrid.KO99(new BAW8.BoundingBox(15d));

			wOVy.sOVI defaultsButton = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157134)));
			defaultsButton.GOLJ(new System.EventHandler<b14t.c14w>(this.OnSaveDefaultsClick));
			vUEa.oUEl defaultsButtonHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, new BAW8.BoundingBox());
			defaultsButtonHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			defaultsButtonHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			defaultsButtonHost.Content = defaultsButton;

			vUEa.oUEl dialogButtonsHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, new BAW8.BoundingBox());
			dialogButtonsHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
			dialogButtonsHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			hOM0.wOMe dialogButtonsPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
			dialogButtonsPanel.Vertical = false;
			dialogButtonsPanel.IOM4(6d);
			OOVv.SOVf okButton = new OOVv.SOVf();
			okButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902));
			okButton.POVd(true);
			okButton.GOLJ(new System.EventHandler<b14t.c14w>(this.OnOkClick));
			NOVQ.nOVo cancelButton = new NOVQ.nOVo();
			cancelButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
			cancelButton.POVd(true);
			cancelButton.GOLJ(new System.EventHandler<b14t.c14w>(this.OnCancelClick));
			dialogButtonsPanel.WOFX(new XOFN.YOFg[]{okButton, cancelButton});
			dialogButtonsHost.vOFS(dialogButtonsPanel, true);
			buttonGrid.WOFX(new XOFN.YOFg[]{defaultsButtonHost, dialogButtonsHost});

			oOL0.rOLe separator = new oOL0.rOLe();
			mainGrid.WOFX(new XOFN.YOFg[]{settingsGrid, new XOFN.YOFg(), separator, buttonGrid});
			this.Content = mainGrid;
		}

		private void EnsurePageFitsMargins(object sender, System.EventArgs e)
		{
			double extra = this.IsMetric ? 25.4 : 1d;
			double minWidth = this.leftMarginBox.Value + this.rightMarginBox.Value + extra;
			double minHeight = this.topMarginBox.Value + this.bottomMarginBox.Value + extra;
			this.pageWidthBox.Value = global::Utilities.Numerics.NumericExtensions.Max(this.pageWidthBox.Value, minWidth);
			this.pageHeightBox.Value = global::Utilities.Numerics.NumericExtensions.Max(this.pageHeightBox.Value, minHeight);
		}

		/// <summary>
		/// Every formatting call is passed this flag, so box text is produced in the units
		/// currently selected in the combo.
		/// </summary>
		private bool IsMetric
		{
			get
			{
				return this.unitsCombo.cOrm() == 1;
			}
		}

		/// <summary>
		/// Indexes the GetPaperSizes sequence with the combo's selected index, so the combo's items
		/// must be in the same order as that sequence.
		/// </summary>
		private Quaratia.Platform.PaperSize SelectedPaperSize
		{
			get
			{
				return eVaz.mVap.lVD1<Quaratia.Platform.PaperSize>(GetPaperSizes())[this.paperSizeCombo.cOrm()];
			}
		}

		/// <summary>
		/// Uses the page height as the width when landscape is selected, then subtracts the left
		/// and right margins. For example, an 8.5 by 11 page in landscape with 0.5 margins gives 11
		/// - 0.5 - 0.5 = 10.
		/// </summary>
		private double PrintableWidth
		{
			get
			{
				double pageWidth = this.portraitRadio.Selected ? this.pageWidthBox.Value : this.pageHeightBox.Value;
				return pageWidth - this.leftMarginBox.Value - this.rightMarginBox.Value;
			}
		}

		/// <summary>
		/// Mirrors PrintableWidth: portrait uses the page height and landscape the page width,
		/// minus the top and bottom margins. The page above gives 8.5 - 1 = 7.5.
		/// </summary>
		private double PrintableHeight
		{
			get
			{
				double pageHeight = this.portraitRadio.Selected ? this.pageHeightBox.Value : this.pageWidthBox.Value;
				return pageHeight - this.topMarginBox.Value - this.bottomMarginBox.Value;
			}
		}

		/// <summary>
		/// Pixels per page unit across the printable width; for example, 1000 pixels over a
		/// printable width of 10 gives 100.
		/// </summary>
		private double Resolution
		{
			get
			{
				return this.pixelWidthBox.Value / this.PrintableWidth;
			}
			set
			{
				this.pixelWidthBox.Text = bNEa.kNEl.wNEC(value * this.PrintableWidth, this.IsMetric);
				this.UpdatePixelSize(false);
			}
		}

		/// <summary>
		/// Margins are passed in left, top, right, bottom order. The page size goes in as entered,
		/// without a swap for landscape, together with the portrait flag, and the metric flag is
		/// read straight from the combo index.
		/// </summary>
		public void cNwz()
		{
			BAW8.BoundingBox margins = new BAW8.BoundingBox(this.leftMarginBox.Value, this.topMarginBox.Value, this.rightMarginBox.Value, this.bottomMarginBox.Value);
			global::Geometry.Size2D pageSize = new global::Geometry.Size2D(this.pageWidthBox.Value, this.pageHeightBox.Value);
			this.printSettings.eywP(this.unitsCombo.cOrm() == 1, pageSize, margins, this.Resolution, this.portraitRadio.Selected);
			((Lc1K.Mc1u)this.documentHost.DiagramEditor).AcAm();
		}

		/// <summary>
		/// Reformats the typed width first, so SelectMatchingPaperSize compares normalized text
		/// with the table's texts. It then keeps the pixel width and recomputes the pixel height.
		/// </summary>
		private void OnPageWidthChanged(object sender, System.EventArgs e)
		{
			this.pageWidthBox.Text = bNEa.kNEl.wNEC(this.pageWidthBox.Value, this.IsMetric);
			this.SelectMatchingPaperSize();
			this.UpdatePixelSize(false);
		}

		private void OnPageHeightChanged(object sender, System.EventArgs e)
		{
			this.pageHeightBox.Text = bNEa.kNEl.wNEC(this.pageHeightBox.Value, this.IsMetric);
			this.SelectMatchingPaperSize();
			this.UpdatePixelSize(false);
		}

		/// <summary>
		/// Matching works on box text rather than numbers, so a standard size is found only when
		/// the text equals what GetDimensionTexts produces for the current units.
		/// </summary>
		private void SelectMatchingPaperSize()
		{
			string name = GetPaperSizeName(this.pageWidthBox.Text, this.pageHeightBox.Text, this.IsMetric);
			this.paperSizeCombo.sOrk(name);
		}

		/// <summary>
		/// Formats a size for the given units, returns the width and height texts through the out
		/// parameters, and names the standard size they match, or Custom.
		/// </summary>
		public static string GNtN(global::Geometry.Size2D size, bool isMetric, out string width, out string height)
		{
			width = bNEa.kNEl.wNEC(size.Width, isMetric);
			height = bNEa.kNEl.wNEC(size.Height, isMetric);
			return GetPaperSizeName(width, height, isMetric);
		}

		private static string GetPaperSizeName(object width, object height, bool isMetric)
		{
			return global::Quaratia.Platform.PlatformEnumExtensions.p16B(FindPaperSize(width, height, isMetric));
		}

		/// <summary>
		/// Formats both numbers for the given units before the lookup, so values that format to a
		/// standard size's text map to that size.
		/// </summary>
		public static Quaratia.Platform.PaperSize YNtV(double width, double height, bool isMetric)
		{
			return FindPaperSize(bNEa.kNEl.wNEC(width, isMetric), bNEa.kNEl.wNEC(height, isMetric), isMetric);
		}

		/// <summary>
		/// Keeps an entry of GetPaperSizes whose width and height texts both equal the inputs; the
		/// casts need the arguments to be strings. A result equal to default(PaperSize) is treated
		/// as no match and becomes Custom.
		/// </summary>
		private static Quaratia.Platform.PaperSize FindPaperSize(object widthText, object heightText, bool isMetric)
		{
			string width = (string)widthText;
			string height = (string)heightText;
			Quaratia.Platform.PaperSize paperSize = eVaz.mVap.vV7G<Quaratia.Platform.PaperSize>(GetPaperSizes(), new pVaY.jVai<Quaratia.Platform.PaperSize>(pageSize => {
				ValueTypes.ValuePair<string, string> dimensions = GetDimensionTexts(pageSize, isMetric);
				return dimensions.First == width && dimensions.Second == height;
			}));
			if (paperSize == default(Quaratia.Platform.PaperSize)) {
				return Quaratia.Platform.PaperSize.Custom;
			}
			return paperSize;
		}

		/// <summary>
		/// Each margin handler reformats its own box and recomputes the pixel height, because the
		/// printable area and its aspect ratio have changed.
		/// </summary>
		private void OnTopMarginChanged(object sender, System.EventArgs e)
		{
			this.topMarginBox.Text = bNEa.kNEl.wNEC(this.topMarginBox.Value, this.IsMetric);
			this.UpdatePixelSize(false);
		}

		private void OnBottomMarginChanged(object sender, System.EventArgs e)
		{
			this.bottomMarginBox.Text = bNEa.kNEl.wNEC(this.bottomMarginBox.Value, this.IsMetric);
			this.UpdatePixelSize(false);
		}

		private void OnLeftMarginChanged(object sender, System.EventArgs e)
		{
			this.leftMarginBox.Text = bNEa.kNEl.wNEC(this.leftMarginBox.Value, this.IsMetric);
			this.UpdatePixelSize(false);
		}

		private void OnRightMarginChanged(object sender, System.EventArgs e)
		{
			this.rightMarginBox.Text = bNEa.kNEl.wNEC(this.rightMarginBox.Value, this.IsMetric);
			this.UpdatePixelSize(false);
		}

		/// <summary>
		/// Pixel counts are rounded to whole numbers with halves away from zero, so 2.5 becomes 3.
		/// A width edit keeps the width and derives the height.
		/// </summary>
		private void OnPixelWidthChanged(object sender, System.EventArgs e)
		{
			this.pixelWidthBox.Text = global::Utilities.Numerics.NumericExtensions.Round(this.pixelWidthBox.Value, 0, MidpointRounding.AwayFromZero).ToString();
			this.UpdatePixelSize(false);
		}

		/// <summary>
		/// Passing true makes the height the fixed side, so UpdatePixelSize derives the width
		/// instead of overwriting the value just typed.
		/// </summary>
		private void OnPixelHeightChanged(object sender, System.EventArgs e)
		{
			this.pixelHeightBox.Text = global::Utilities.Numerics.NumericExtensions.Round(this.pixelHeightBox.Value, 0, MidpointRounding.AwayFromZero).ToString();
			this.UpdatePixelSize(true);
		}

		/// <summary>
		/// Returns unless isLoaded is set. It picks the converter by comparing the combo text with
		/// the second unit entry, rewrites the values in the new units, then selects the paper size
		/// again because the box text has changed.
		/// </summary>
		private void OnUnitsChanged(object sender, B148.r144 e)
		{
			if (!this.isLoaded) {
				return;
			}
			if (this.unitsCombo.gOra() == AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156954))) {
				this.ConvertValues(new QVaW.VVav<double, bool, string>(bNEa.kNEl.qNE7));
			}
			else {
				this.ConvertValues(new QVaW.VVav<double, bool, string>(bNEa.kNEl.aNED));
			}
			this.SelectMatchingPaperSize();
		}

		/// <summary>
		/// Orientation swaps which page side counts as the printable width, so the pixel height is
		/// recomputed from the unchanged pixel width.
		/// </summary>
		private void OnOrientationChanged(object sender, B148.r144 e)
		{
			this.UpdatePixelSize(false);
		}

		/// <summary>
		/// A standard size takes its texts from the size table in the newly selected units rather
		/// than from converting the current values. Custom sizes and all four margins go through
		/// the converter with false as its second argument.
		/// </summary>
		private void ConvertValues(QVaW.VVav<double, bool, string> convert)
		{
			Quaratia.Platform.PaperSize paperSize = this.SelectedPaperSize;
			if (paperSize == Quaratia.Platform.PaperSize.Custom) {
				this.pageWidthBox.Text = convert(this.pageWidthBox.Value, false);
				this.pageHeightBox.Text = convert(this.pageHeightBox.Value, false);
			}
			else {
				ValueTypes.ValuePair<string, string> dimensions = GetDimensionTexts(paperSize, this.IsMetric);
				this.pageWidthBox.Text = dimensions.First;
				this.pageHeightBox.Text = dimensions.Second;
			}
			this.topMarginBox.Text = convert(this.topMarginBox.Value, false);
			this.bottomMarginBox.Text = convert(this.bottomMarginBox.Value, false);
			this.leftMarginBox.Text = convert(this.leftMarginBox.Value, false);
			this.rightMarginBox.Text = convert(this.rightMarginBox.Value, false);
		}

		/// <summary>
		/// Keeps the two pixel boxes at the printable area's aspect ratio. With a printable area of
		/// 10 by 7.5, a pixel width of 1000 gives a height of round(1000 / 10 * 7.5) = 750; with
		/// fromHeight, a height of 600 gives a width of round(600 / 7.5 * 10) = 800.
		/// </summary>
		private void UpdatePixelSize(bool fromHeight = false)
		{
			if (fromHeight) {
				this.pixelWidthBox.Text = global::Utilities.Numerics.NumericExtensions.Round(this.pixelHeightBox.Value / this.PrintableHeight * this.PrintableWidth, 0, MidpointRounding.AwayFromZero).ToString();
			}
			else {
				this.pixelHeightBox.Text = global::Utilities.Numerics.NumericExtensions.Round(this.pixelWidthBox.Value / this.PrintableWidth * this.PrintableHeight, 0, MidpointRounding.AwayFromZero).ToString();
			}
		}

		/// <summary>
		/// Custom leaves the current dimensions alone. A standard size writes its width and height
		/// texts in the current units, and the pixel height is then recomputed.
		/// </summary>
		private void OnPaperSizeChanged(object sender, B148.r144 e)
		{
			Quaratia.Platform.PaperSize paperSize = this.SelectedPaperSize;
			if (paperSize == Quaratia.Platform.PaperSize.Custom) {
				return;
			}
			ValueTypes.ValuePair<string, string> dimensions = GetDimensionTexts(paperSize, this.IsMetric);
			this.pageWidthBox.Text = dimensions.First;
			this.pageHeightBox.Text = dimensions.Second;
			this.UpdatePixelSize(false);
		}

		/// <summary>
		/// Converts only when the table size's own unit system differs from the requested one,
		/// using the same two converters as OnUnitsChanged. When they agree, the raw numbers are
		/// written with ToString.
		/// </summary>
		private static ValueTypes.ValuePair<string, string> GetDimensionTexts(Quaratia.Platform.PaperSize paperSize, bool isMetric)
		{
			bool sizeIsMetric = global::Quaratia.Platform.PlatformEnumExtensions.b16Y(paperSize);
			global::Geometry.Size2D size = global::Quaratia.Platform.PlatformEnumExtensions.Size(paperSize);
			if (isMetric && !sizeIsMetric) {
				return new ValueTypes.ValuePair<string, string>(bNEa.kNEl.qNE7(size.Width, false), bNEa.kNEl.qNE7(size.Height, false));
			}
			if (!isMetric && sizeIsMetric) {
				return new ValueTypes.ValuePair<string, string>(bNEa.kNEl.aNED(size.Width, false), bNEa.kNEl.aNED(size.Height, false));
			}
			string width = size.Width.ToString();
			return new ValueTypes.ValuePair<string, string>(width, size.Height.ToString());
		}

		/// <summary>
		/// This fixed order, with Custom last, is what both the paper-size lookup and
		/// SelectedPaperSize's indexing rely on.
		/// </summary>
		private static IEnumerable<Quaratia.Platform.PaperSize> GetPaperSizes()
		{
			yield return Quaratia.Platform.PaperSize.Letter;
			yield return Quaratia.Platform.PaperSize.Legal;
			yield return Quaratia.Platform.PaperSize.Tabloid;
			yield return Quaratia.Platform.PaperSize.A4;
			yield return Quaratia.Platform.PaperSize.A3;
			yield return Quaratia.Platform.PaperSize.B5;
			yield return Quaratia.Platform.PaperSize.B4;
			yield return Quaratia.Platform.PaperSize.Custom;
		}

		private static IEnumerable<string> GetPaperSizeNames()
		{
			IEnumerable<Quaratia.Platform.PaperSize> paperSizes = GetPaperSizes();
			return eVaz.mVap.Select<Quaratia.Platform.PaperSize, string>(paperSizes, new LVaf.gVah<Quaratia.Platform.PaperSize, string>(size => global::Quaratia.Platform.PlatformEnumExtensions.p16B(size)));
		}

		/// <summary>
		/// Page size and margins are stored as the typed numbers in the current units. The
		/// resolution is derived from the pixel width and the printable width.
		/// </summary>
		private void OnSaveDefaultsClick(object sender, b14t.c14w e)
		{
			Quaratia.Client.ClientSettings.IsMetric = this.IsMetric;
			Quaratia.Client.ClientSettings.IsPrintPortrait = this.portraitRadio.Selected;
			Quaratia.Client.ClientSettings.PrintSize = new global::Geometry.Size2D(this.pageWidthBox.Value, this.pageHeightBox.Value);
			Quaratia.Client.ClientSettings.PrintMargins = new BAW8.BoundingBox(this.leftMarginBox.Value, this.topMarginBox.Value, this.rightMarginBox.Value, this.bottomMarginBox.Value);
			Quaratia.Client.ClientSettings.PrintResolution = this.Resolution;
		}

		private void OnCancelClick(object sender, b14t.c14w e)
		{
			this.TNUd().Accept();
		}

		private void OnOkClick(object sender, b14t.c14w e)
		{
			this.TNUd().Cancel();
		}
	}
}
