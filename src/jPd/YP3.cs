/*
 * Builds a print-scaling options panel and keeps it in step with a zIv.ScalingConfig held in the
 * config field. The PrintScalingConfig setter, also reached through Configuration, pushes a config
 * into the controls. The control event handlers write the user's edits back into that same config
 * object. OnScaleTypeChanged maps the selected radio to a ScaleType and passes each radio's
 * Selected state to VYLW on its dependent spinner or check. UpdatePageInfo fills the three page
 * labels from document.DocumentSettings, both after a config is set and after the page setup
 * dialog closes with OK.
 */
namespace jPd
{
	using System.Collections.Generic;
	using Quaratia.DocumentModel;
	
	public class YP3 : DPu.yP6
	{
		private doC.coO document;
		private wOW.HO2 fullSizeRadio;
		private wOW.HO2 scaleRadio;
		private Quaratia.NumericSpinBox scaleSpinner;
		private cwp.AwM scaleRow;
		private lCS.RadioButtonSet scaleTypeGroup;
		private wOW.HO2 fitWidthRadio;
		private LOj.XOw fitWidthScaleDownCheck;
		private wOW.HO2 fitPageRadio;
		private LOj.XOw fitPageScaleDownCheck;
		private eCr.MCy paperSizeLabel;
		private eCr.MCy orientationLabel;
		private eCr.MCy marginsLabel;
		private sWC.MWO pageSetupLink;
		private LOj.XOw fitPrinterCheck;
		private zIv.ScalingConfig config;
		
		public YP3(doC.coO a)
		{
			Lraj.eraw.uYtZJ6();
			document = a;
			
			// Root vertical stack that receives three sections in order: the scaling options, then
			// the printer section on PC only, then the page header row and page info grid.
			cwp.AwM mainStack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			mainStack.NYxC(mEc.hEL.L7Nx);
			
			HCN.UppercaseTextControl scalingHeader = new HCN.UppercaseTextControl("");
			scalingHeader.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158790));
			
			cwp.AwM optionsStack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			optionsStack.NYxC(mEc.hEL.L7Nx);
			
			// The radio set is built over optionsStack and raises SelectedButtonChanged, which is
			// the only place config.Type is written.
			scaleTypeGroup = new lCS.RadioButtonSet();
			
			fullSizeRadio = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			fullSizeRadio.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158836));
			
			scaleRow = new cwp.AwM(false, 6d, true, (IEnumerable<Qw3.kwG>)null);
			scaleRadio = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			scaleRadio.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158858));
			// The spinner is limited to 10..800 and starts with VYLW(false), as both scale-down
			// checks do, until OnScaleTypeChanged passes scaleRadio.Selected to it.
			scaleSpinner = new Quaratia.NumericSpinBox(true);
			scaleSpinner.SetMinimum(10d);
			scaleSpinner.SetMaximum(800d);
			scaleSpinner.eYL5(50d);
			scaleSpinner.PqCC(fraD.xraI.qESJ(19288));
			scaleSpinner.VYLW(false);
			scaleSpinner.AddTextChangedHandler(new System.EventHandler(OnScaleChanged));
			scaleRow.LYU6(new Qw3.kwG[]{scaleRadio, scaleSpinner});
			
			fitWidthRadio = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			fitWidthRadio.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158872));
			fitWidthScaleDownCheck = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			fitWidthScaleDownCheck.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158928));
			fitWidthScaleDownCheck.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
			fitWidthScaleDownCheck.VYLW(false);
			// This check and fitPageScaleDownCheck write the same config.ScaleDownOnly flag, so
			// whichever check changed last sets it.
			fitWidthScaleDownCheck.eqvX(new System.EventHandler(OnFitWidthScaleDownChanged));
			
			fitPageRadio = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			fitPageRadio.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158962));
			fitPageScaleDownCheck = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			fitPageScaleDownCheck.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158928));
			fitPageScaleDownCheck.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
			fitPageScaleDownCheck.VYLW(false);
			fitPageScaleDownCheck.eqvX(new System.EventHandler(OnFitPageScaleDownChanged));
			
			// Each scale-down check is placed directly after its fit radio, and scaleRow keeps the
			// spinner on the same row as scaleRadio.
			optionsStack.LYU6(new Qw3.kwG[]{fullSizeRadio, scaleRow, fitWidthRadio, fitWidthScaleDownCheck, fitPageRadio, fitPageScaleDownCheck});
			scaleTypeGroup.lYUx(optionsStack, true);
			scaleTypeGroup.SelectedButtonChanged += new System.EventHandler<B5z.g5l>(OnScaleTypeChanged);
			
			HCN.UppercaseTextControl printerHeader = new HCN.UppercaseTextControl("");
			printerHeader.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(159020));
			printerHeader.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
			fitPrinterCheck = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			fitPrinterCheck.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(159088));
			fitPrinterCheck.eqvX(new System.EventHandler(OnFitPrinterChanged));
			
			cwp.AwM pageHeaderRow = new cwp.AwM(false, 10d, true, (IEnumerable<Qw3.kwG>)null);
			HCN.UppercaseTextControl pageHeader = new HCN.UppercaseTextControl("");
			pageHeader.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158476));
			pageHeader.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
			pageSetupLink = new sWC.MWO();
			pageSetupLink.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(83564));
			pageSetupLink.Link = true;
			pageSetupLink.bYLx(true);
			pageSetupLink.eYmH(new System.EventHandler<P57.H55>(OnPageSetupClicked));
			pageHeaderRow.LYU6(new Qw3.kwG[]{pageHeader, pageSetupLink});
			
			// The grid takes six children, three caption and value label pairs, and the value
			// labels are the fields that UpdatePageInfo rewrites.
			GridDefinitions.GridDefinition pageInfoGrid = new GridDefinitions.GridDefinition();
			pageInfoGrid.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit});
			pageInfoGrid.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit});
			pageInfoGrid.tYj7(10d);
			pageInfoGrid.vYrz(mEc.hEL.L7Nx);
			
			paperSizeLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			paperSizeLabel.fqBU(Quaratia.Platform.ControlSize.Small);
			orientationLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			orientationLabel.fqBU(Quaratia.Platform.ControlSize.Small);
			marginsLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			marginsLabel.fqBU(Quaratia.Platform.ControlSize.Small);
			
			pageInfoGrid.LYU6(new Qw3.kwG[]{new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(158526)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true), paperSizeLabel, new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(158584)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true), orientationLabel, new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(158718)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true), marginsLabel});
			
			mainStack.LYU6(new Qw3.kwG[]{scalingHeader, scaleTypeGroup});
			// The printer section is added only when the platform reports PC; the
			// PrintScalingConfig setter checks the same condition before touching fitPrinterCheck.
			if (B7o.O78.Gqyu() == Quaratia.Platform.OS.PC)
			{
				mainStack.LYU6(new Qw3.kwG[]{printerHeader, fitPrinterCheck});
			}
			mainStack.LYU6(new Qw3.kwG[]{pageHeaderRow, pageInfoGrid});
			
			// The root fills horizontally and holds mainStack with the shared padding, and it
			// becomes this panel's Content.
			sO9.UIBase root = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(NrVy.prKz));
			root.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
			root.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
			root.Padding = mEc.hEL.s7Ns;
			root.Content = mainStack;
			this.Content = root;
		}
		
		private void OnScaleChanged(object a, System.EventArgs b)
		{
			// The cast drops any fraction, so a spinner value of 125.7 is stored as 125.
			config.Scale = (int)scaleSpinner.Value;
		}
		
		private void OnFitWidthScaleDownChanged(object a, System.EventArgs b)
		{
			config.ScaleDownOnly = fitWidthScaleDownCheck.Selected;
		}
		
		private void OnFitPageScaleDownChanged(object a, System.EventArgs b)
		{
			// The shared flag is synced again from the matching check whenever a fit radio becomes
			// selected, so switching modes does not keep the other check's value.
			config.ScaleDownOnly = fitPageScaleDownCheck.Selected;
		}
		
		private void OnScaleTypeChanged(object a, B5z.g5l b)
		{
			// Matching is by reference against the four radio fields. If none matches, Type is
			// left unchanged, but the VYLW calls below still run.
			wOW.HO2 selected = scaleTypeGroup.SelectedButton;
			if ((object)selected == (object)fullSizeRadio)
			{
				config.Type = Quaratia.DocumentModel.ScaleType.Full;
			}
			else if ((object)selected == (object)scaleRadio)
			{
				config.Type = Quaratia.DocumentModel.ScaleType.Scale;
			}
			else if ((object)selected == (object)fitWidthRadio)
			{
				config.Type = Quaratia.DocumentModel.ScaleType.FitWidth;
				config.ScaleDownOnly = fitWidthScaleDownCheck.Selected;
			}
			else if ((object)selected == (object)fitPageRadio)
			{
				config.Type = Quaratia.DocumentModel.ScaleType.FitPage;
				config.ScaleDownOnly = fitPageScaleDownCheck.Selected;
			}
			// Each call passes its radio's current Selected state, so the spinner and both checks
			// follow the selection on every change.
			fitWidthScaleDownCheck.VYLW(fitWidthRadio.Selected);
			fitPageScaleDownCheck.VYLW(fitPageRadio.Selected);
			scaleSpinner.VYLW(scaleRadio.Selected);
		}
		
		private void OnFitPrinterChanged(object a, System.EventArgs b)
		{
			config.FitPrinter = fitPrinterCheck.Selected;
		}
		
		private void OnPageSetupClicked(object a, P57.H55 b)
		{
			iPG.APq dialog = new iPG.APq(document);
			// The dialog is applied and the labels are refreshed only on OK. Any other result
			// leaves the document and the labels as they were.
			if (dialog.J7Nn() == Quaratia.Platform.AxDialogResult.OK)
			{
				dialog.rGIp();
				UpdatePageInfo();
			}
		}
		
		public zIv.ScalingConfig PrintScalingConfig
		{
			get
			{
				return config;
			}
			set
			{
				// config is replaced before any control is touched, so a handler that runs while
				// the controls change writes into the new object.
				config = value;
				// A non-positive Scale shows 100 instead: for example, Scale 0 gives 100 and Scale
				// 150 gives 150.
				scaleSpinner.Value = ((config.Scale > 0) ? config.Scale : 100);
				// The config carries one ScaleDownOnly flag, so both checks receive the same
				// value.
				bool scaleDownOnly = config.ScaleDownOnly;
				fitPageScaleDownCheck.Selected = scaleDownOnly;
				fitWidthScaleDownCheck.Selected = scaleDownOnly;
				if (B7o.O78.Gqyu() == Quaratia.Platform.OS.PC)
				{
					fitPrinterCheck.Selected = config.FitPrinter;
				}
				Quaratia.DocumentModel.ScaleType type = config.Type;
				// Selecting the radio matching Type reflects the mode. For the two fit modes,
				// VYLW(true) is also called directly on the matching check.
				switch (type)
				{
					case Quaratia.DocumentModel.ScaleType.Full:
						fullSizeRadio.Selected = true;
						break;
					case Quaratia.DocumentModel.ScaleType.Scale:
						scaleRadio.Selected = true;
						break;
					case Quaratia.DocumentModel.ScaleType.FitWidth:
						fitWidthRadio.Selected = true;
						fitWidthScaleDownCheck.VYLW(true);
						break;
					case Quaratia.DocumentModel.ScaleType.FitPage:
						fitPageRadio.Selected = true;
						fitPageScaleDownCheck.VYLW(true);
						break;
					default:
						// Any ScaleType outside the four handled cases throws, with the value's
						// name appended to the message.
						throw new System.InvalidOperationException(fraD.xraI.qESJ(159154) + type.ToString());
				}
				// The page labels are rebuilt on every config assignment, not only after the page
				// setup dialog.
				UpdatePageInfo();
			}
		}
		
		public override NIg.PrintConfigReader Configuration
		{
			set
			{
				// The setter has no getter, and it routes the reader's scaling config through
				// PrintScalingConfig so the controls update through one path.
				PrintScalingConfig = value.PrintScalingConfig;
			}
		}
		
		private void UpdatePageInfo()
		{
			Quaratia.Core.Document settings = document.DocumentSettings;
			xrnm.wrnp printSize = settings.PrintSize;
			bool isMetric = settings.IsMetric;
			// One of two unit strings is picked from IsMetric for the paper size text.
			string unit = isMetric ? fraD.xraI.qESJ(158576) : fraD.xraI.qESJ(158568);
			string width;
			string height;
			// VGIb returns the first format argument and also fills width and height through out
			// parameters, so the argument array is built only after that call.
			paperSizeLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(159226), new object[]{iPG.APq.VGIb(printSize, isMetric, out width, out height), width, height, unit});
			orientationLabel.Text = settings.IsPrintPortrait ? DfF.nf1.i2JE(fraD.xraI.qESJ(158612)) : DfF.nf1.i2JE(fraD.xraI.qESJ(158632));
			// For non-metric settings, the margins text uses a third unit string in place of the
			// one used for the paper size.
			if (!isMetric)
			{
				unit = fraD.xraI.qESJ(37912);
			}
			NrVy.prKz margins = settings.PrintMargins;
			// The margin values are passed in the order Top, unit, Left, Bottom, Right, and the
			// format string decides where each one appears.
			marginsLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(159260), new object[]{margins.Top, unit, margins.Left, margins.Bottom, margins.Right});
		}
	}
}
