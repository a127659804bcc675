/*
 * Builds five page objects, keys them by looked-up strings and hands them to the base class
 * through R7zz. The configuration passed to kFEV is stored and pushed into the object returned by
 * uGrj, and TFES pushes it again after its base step. cFd7 replaces Configuration with a fresh
 * instance carrying the old one's string value.
 */
namespace IPk
{
	public class jPA : D4M.v4s
	{
		private vPE.JPT page1;

		private IPm.GPp page2;

		private qPP.HP4 page3;

		private FPM.nPs page4;

		private jP0.KPQ page5;

		private oLN.jLe currentConfiguration;

		public jPA(doC.coO a, System.Guid b) : base(a, b, false, 630d)
		{
			Lraj.eraw.uYtZJ6();
			O7NJ(true);
			D7NI().Title = DfF.nf1.i2JE(fraD.xraI.qESJ(157380));
			D7NI().TitleBarVisible = true;
			D7NI().Identifier = DfF.nf1.i2JE(fraD.xraI.qESJ(157422));
			D7NI().Description = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
		}

		protected override string HFwA()
		{
			return fraD.xraI.qESJ(29256);
		}

		protected override void nFEx()
		{
			page1 = new vPE.JPT();
			// Only the first page gets the iFEQ handler; the other four are registered without
			// one.
			page1.SGci(new System.EventHandler(iFEQ));
			page2 = new IPm.GPp();
			page3 = new qPP.HP4();
			page4 = new FPM.nPs();
			page5 = new jP0.KPQ();
			hdO.ydF<string, Qw3.kwG> pages = new hdO.ydF<string, Qw3.kwG>();
			pages[DfF.nf1.i2JE(fraD.xraI.qESJ(154672))] = page1;
			pages[DfF.nf1.i2JE(fraD.xraI.qESJ(37546))] = page2;
			pages[DfF.nf1.i2JE(fraD.xraI.qESJ(33620))] = page3;
			pages[DfF.nf1.i2JE(fraD.xraI.qESJ(149034))] = page4;
			pages[DfF.nf1.i2JE(fraD.xraI.qESJ(148806))] = page5;
			R7zz(pages);
		}

		protected override void TFES()
		{
			base.TFES();
			((WPv.APh)uGrj()).Configuration = currentConfiguration;
		}

		protected override void kFEV(JLV.oLK a)
		{
			base.kFEV(a);
			// The cast throws InvalidCastException if the argument is not an oLN.jLe, after the
			// base call has already run.
			currentConfiguration = (oLN.jLe)a;
			((WPv.APh)uGrj()).Configuration = currentConfiguration;
		}

		public override void cFd7()
		{
			string value = Configuration.xgpZ();
			// The new instance comes from pxS for the same PackageId, so only the string read
			// above carries over from the old object.
			oLN.jLe configuration = (oLN.jLe)yN4.LNE.pxS(Client, Configuration.PackageId);
			configuration.AgpP(value);
			Configuration = configuration;
		}
	}
}
