/*
 * Builds an eight-page settings dialog for a package configuration and checks its paths before an
 * accepted close. JLlP registers the panels under localized titles. jLl5 takes the configuration,
 * seeds two defaults into it and hands it to the INF8 object. TLlJ runs ValidatePaths only when
 * the dialog result is OK. ValidatePaths resolves the library root into a full path, writes it
 * back and may create its folder, while tLXD reloads the configuration but keeps four of its
 * current values.
 */
using System;
using System.IO;

namespace kN3w { 
	public class nN3E : CNFY.vNFB { 
		public nN3E(rVnT.aVnH a, System.Guid b, bool c, string d) : base(a, b, false, 750d) { 
			dLvA.DLvO.MTTr();
			uNUS(true);
			TNUd().Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(152972));
			TNUd().ButtonBarVisible = true;
			TNUd().AcceptText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153020));
			TNUd().CancelText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56218));
		}

		protected override string HLK7() { return lLQ0.ELQe.ULf1(28378); }

		protected override void JLlP() {
			mainPanel = new LNY8.SpecificationSettingsDialog(wNF6());
			// Registers xLl8 as an event handler with the first panel.
			mainPanel.YN3q(new EventHandler(xLl8));

			secondPanel = new rNYN.GNYg();
			thirdPanel = new WNiC.eNiD();
			fourthPanel = new MNBi.VNBb();
			fifthPanel = new jNYY.RNYB();
			sixthPanel = new fN3l.YN3K();
			seventhPanel = new qNiW.vNi0();
			eighthPanel = new rNGb.JNGj();

			// The keys are localized page titles, and each one maps to one of the eight panel
			// fields created above.
			ENF5(new VVJB.cVJj<string, XOFN.YOFg> {
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153064))] = mainPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36764))] = secondPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32758))] = thirdPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36280))] = fourthPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153082))] = fifthPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36778))] = sixthPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54118))] = seventhPanel,
				[AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153106))] = eighthPanel,
			});
		}

		protected override void pLl6() {
			((gN3Z.rN3X)INF8()).Configuration = packageConfig;
		}

		public override void oLX6(bool a) { 
			base.oLX6(a);
			mainPanel.UN3A(a);
		}
		protected override void jLl5(l1FS.R1FZ a) {
			base.jLl5(a);

			// ValidatePaths and tLXD both read this field, so jLl5 must run before the dialog is
			// accepted.
			packageConfig = (Q1iz.O1ip)a;

			packageConfig.e1BI(defaultIsLocal);
			packageConfig.I1BU(defaultLibraryRoot);

			((gN3Z.rN3X)INF8()).Configuration = packageConfig;
		}
		public override void TLlJ(object a, O155.J15P b) {
			base.TLlJ(a, b);
			// Any result other than OK returns early, so cancelling skips every path check.
			if (TNUd().GetDialogResult() != Quaratia.Platform.AxDialogResult.OK) {
				return;
			}
			if (!ValidatePaths()) { 
				// Passing true to d158 is how a failed check is reported back through the event
				// argument.
				b.d158(true);
			}
		}
		bool ValidatePaths() {
			if (!B12G.C123.O127().IL2p(packageConfig.B1Bx().eyEI())) {
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153126)));
				return false;
			}

			if (File.Exists(packageConfig.G1BL())) {
				if (!B12G.C123.O127().IL2p(packageConfig.G1BL())) {
					B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153276)));
					return false;
				}
			}

			string libraryRoot = packageConfig.B1Bx().RyE1();

			// The alternate root from N1B1 is used only when both Q1BV and nLXR are true;
			// otherwise RyE1 of B1Bx supplies it.
			if (packageConfig.Q1BV() && nLXR()) {
				libraryRoot = packageConfig.N1B1();
			}

			if (libraryRoot.Length == 0) {
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153534)));
				return false;
			}

			if (!libraryRoot.EndsWith(lLQ0.ELQe.ULf1(152876))) {
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153666)));
				return false;
			}

			tUrH.yUr9 location;
			try {
				location = new tUrH.yUr9(libraryRoot);
			} catch (Exception) {
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153534)));
				return false;
			}

			string fullPath = location.RUrY();
			string directory = new FileInfo(fullPath).Directory.FullName;

			// The resolved path is written back before the directory check, so it stays in the
			// configuration even if a later step returns false.
			if (!packageConfig.Q1BV() && nLXR()) {
				packageConfig.B1Bx().IyEU(fullPath);
			} else {
				packageConfig.I1BU(fullPath);
			}

			if (!Directory.Exists(directory)) {
				if (!B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(17772)), B12G.C123.P1pu)) {
					return false;
				}
				try {
					Directory.CreateDirectory(directory);
				} catch {
					B12G.C123.X12Z(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153830)), null);
					return false;
				}
			}

			// For example, Q1BV true with nLXR false stores false, and Q1BV false always stores
			// false.
			packageConfig.b1BM(packageConfig.Q1BV() ? nLXR() : false);
			return true;
		}

		public override void tLXD() {
			// These four values are captured first so they can be reapplied to the configuration
			// reloaded from the package id.
			var savedPath = packageConfig.n1FD();
			var savedRoot = packageConfig.N1B1();
			var savedLocal = packageConfig.Q1BV();
			var savedFlag = packageConfig.Y1BA();

			var reloaded = (Q1iz.O1ip)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(Client, Configuration.PackageId);

			reloaded.I1BU(savedRoot);
			reloaded.e1BI(savedLocal);
			reloaded.b1BM(savedFlag);
			reloaded.R1FC(savedPath);

			Configuration = reloaded;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public override bool nLXR() { return base.nLXR(); }

		LNY8.SpecificationSettingsDialog mainPanel;
		rNYN.GNYg secondPanel;
		WNiC.eNiD thirdPanel;
		MNBi.VNBb fourthPanel;
		jNYY.RNYB fifthPanel;
		fN3l.YN3K sixthPanel;
		qNiW.vNi0 seventhPanel;
		rNGb.JNGj eighthPanel;

		readonly bool defaultIsLocal;
		readonly string defaultLibraryRoot;

		Q1iz.O1ip  packageConfig   = null;
	}
}
