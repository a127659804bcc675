namespace uxCs
{
	public partial class jxTz
	{
		public jxTc.fxTB AlignTextRight
		{
			get => this.iWSD;
			private set => this.iWSD = value;
		}

		private void InitializeTextAlignCommands()
		{
			AlignTextLeft = hWHt(wxDc.FxDB.bJku(548428), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, null, null, null, null);
			AlignTextCenter = hWHt(wxDc.FxDB.bJku(548458), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, null, null, null, null);
			AlignTextRight = hWHt(wxDc.FxDB.bJku(548492), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, null, null, null, null);
		}

		public jxTc.fxTB BringToFront
		{
			get => this.NWS7;
			private set => this.NWS7 = value;
		}

		public jxTc.fxTB SendToBack
		{
			get => this.nWSo;
			private set => this.nWSo = value;
		}

		public jxTc.fxTB BringForward
		{
			get => this.WWS8;
			private set => this.WWS8 = value;
		}

		public jxTc.fxTB SendBackward
		{
			get => this.uWSd;
			private set => this.uWSd = value;
		}

		public jxTc.fxTB Group
		{
			get => this.dWS9;
			private set => this.dWS9 = value;
		}

		public jxTc.fxTB Ungroup
		{
			get => this.BWSH;
			private set => this.BWSH = value;
		}

		public jxTc.fxTB AlignWidgetsOption
		{
			get => this.VWSF;
			private set => this.VWSF = value;
		}

		public jxTc.fxTB AlignWidgetsLeft
		{
			get => this.DWSV;
			private set => this.DWSV = value;
		}

		public jxTc.fxTB AlignWidgetsCenter
		{
			get => this.xWS2;
			private set => this.xWS2 = value;
		}

		public jxTc.fxTB AlignWidgetsRight
		{
			get => this.sWSf;
			private set => this.sWSf = value;
		}

		public jxTc.fxTB AlignWidgetsTop
		{
			get => this.aWS5;
			private set => this.aWS5 = value;
		}

		public jxTc.fxTB AlignWidgetsVertMiddle
		{
			get => this.rWSe;
			private set => this.rWSe = value;
		}

		public jxTc.fxTB AlignWidgetsBottom
		{
			get => this.TWSc;
			private set => this.TWSc = value;
		}

		public jxTc.fxTB DistributeWidgetsOption
		{
			get => this.GWSN;
			private set => this.GWSN = value;
		}

		public jxTc.fxTB DistributeWidgetsHorizontally
		{
			get => this.TWSS;
			private set => this.TWSS = value;
		}

		public jxTc.fxTB DistributeWidgetsVertically
		{
			get => this.tWSn;
			private set => this.tWSn = value;
		}

		public void InitializeArrangeCommands()
		{
			Group = hWHt(wxDc.FxDB.bJku(85088), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(548524)), uvO.Hv0.group.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(85088)), uvO.Hv0.group.Name);
			Ungroup = hWHt(wxDc.FxDB.bJku(548540), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(548558)), uvO.Hv0.ungroup.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(548540)), uvO.Hv0.ungroup.Name);
			BringToFront = hWHt(wxDc.FxDB.bJku(343578), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(548578)), uvO.Hv0.send_top.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(548612)), uvO.Hv0.send_top.Name);
			SendToBack = hWHt(wxDc.FxDB.bJku(548626), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(548650)), uvO.Hv0.send_bottom.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(350454)), uvO.Hv0.send_bottom.Name);
			BringForward = hWHt(wxDc.FxDB.bJku(548680), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(548708)), uvO.Hv0.move_forward.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(548740)), uvO.Hv0.move_forward.Name);
			SendBackward = hWHt(wxDc.FxDB.bJku(548758), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(548786)), uvO.Hv0.move_back.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(548818)), uvO.Hv0.move_back.Name);
			AlignWidgetsOption = TWHM(wxDc.FxDB.bJku(548838), new MelsaVan.Commands.Controls.CommandCheckbox(false), null, null, hVv.VV2.DT1g(wxDc.FxDB.bJku(17600)), wxDc.FxDB.bJku(370428));
			AlignWidgetsLeft = hWHt(wxDc.FxDB.bJku(548878), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g(wxDc.FxDB.bJku(548922)), uvO.Hv0.align_left.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(63084)), uvO.Hv0.align_left.Name);
			AlignWidgetsCenter = hWHt(wxDc.FxDB.bJku(548948), Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g(wxDc.FxDB.bJku(548996)), wxDc.FxDB.bJku(370366), hVv.VV2.DT1g(wxDc.FxDB.bJku(63068)), wxDc.FxDB.bJku(370366));
			AlignWidgetsRight = hWHt(wxDc.FxDB.bJku(549026), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g(wxDc.FxDB.bJku(549072)), uvO.Hv0.align_right.Name, hVv.VV2.DT1g(wxDc.FxDB.bJku(63054)), uvO.Hv0.align_right.Name);
			AlignWidgetsTop = hWHt(wxDc.FxDB.bJku(549100), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g(wxDc.FxDB.bJku(549142)), wxDc.FxDB.bJku(370602), hVv.VV2.DT1g(wxDc.FxDB.bJku(63672)), wxDc.FxDB.bJku(370602));
			AlignWidgetsVertMiddle = hWHt(wxDc.FxDB.bJku(549166), Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g(wxDc.FxDB.bJku(549214)), wxDc.FxDB.bJku(370482), hVv.VV2.DT1g(wxDc.FxDB.bJku(178438)), wxDc.FxDB.bJku(370482));
			AlignWidgetsBottom = hWHt(wxDc.FxDB.bJku(549244), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt, hVv.VV2.DT1g(wxDc.FxDB.bJku(549292)), wxDc.FxDB.bJku(370304), hVv.VV2.DT1g(wxDc.FxDB.bJku(63690)), wxDc.FxDB.bJku(370304));
			DistributeWidgetsOption = TWHM(wxDc.FxDB.bJku(549322), new MelsaVan.Commands.Controls.CommandCheckbox(false), null, null, hVv.VV2.DT1g(wxDc.FxDB.bJku(17614)), wxDc.FxDB.bJku(373330));
			DistributeWidgetsHorizontally = hWHt(wxDc.FxDB.bJku(549372), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(549420)), wxDc.FxDB.bJku(373330), hVv.VV2.DT1g(wxDc.FxDB.bJku(55136)), wxDc.FxDB.bJku(373330));
			DistributeWidgetsVertically = hWHt(wxDc.FxDB.bJku(549472), Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control, hVv.VV2.DT1g(wxDc.FxDB.bJku(549516)), wxDc.FxDB.bJku(373380), hVv.VV2.DT1g(wxDc.FxDB.bJku(55116)), wxDc.FxDB.bJku(373380));
		}

		public jxTc.fxTB Help
		{
			get => this.lWSU;
			private set => this.lWSU = value;
		}

		public jxTc.fxTB Search
		{
			get => this.OWSY;
			private set => this.OWSY = value;
		}

		public jxTc.fxTB Tutorials
		{
			get => this.yWS6;
			private set => this.yWS6 = value;
		}

		public jxTc.fxTB Videos
		{
			get => this.NWSr;
			private set => this.NWSr = value;
		}

		public jxTc.fxTB Forum
		{
			get => this.kWSp;
			private set => this.kWSp = value;
		}

		public jxTc.fxTB GettingStarted
		{
			get => this.dWSX;
			set => this.dWSX = value;
		}

		public jxTc.fxTB SubmitFeedback
		{
			get => this.UWSA;
			private set => this.UWSA = value;
		}

		public jxTc.fxTB ManageLicenseKey
		{
			get => this.jWSj;
			private set => this.jWSj = value;
		}

		public jxTc.fxTB StartEnterpriseTrial
		{
			get => this.MWSL;
			private set => this.MWSL = value;
		}

		public jxTc.fxTB AboutUbiquity
		{
			get => this.pWSz;
			private set => this.pWSz = value;
		}

		public jxTc.fxTB StartDialog
		{
			get => this.uWnw;
			private set => this.uWnw = value;
		}

		public jxTc.fxTB ThanksDialog
		{
			get => this.QWnt;
			private set => this.QWnt = value;
		}

		public jxTc.fxTB CheckForUpdate
		{
			get => this.KWnh;
			private set => this.KWnh = value;
		}
	}
}
