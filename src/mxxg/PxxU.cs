namespace mxxg
{
	/// <summary>
	/// A working copy of a page style, the style a page's side panel (Dqk.mqN) edits before the
	/// edits go back to the page state. Build A: PageStyles.Copies.PageStyleCopy (made by OOzw.gOzE's
	/// CreateCopy); build B: hrrJ.Yrro (made by errH.zrrU.kn1j, and by hxY.Lxi where mqN makes
	/// this). It has the page style's settings and default style; it also leaves out the
	/// capability of bit 24.
	/// </summary>
	/// <remarks>
	/// The stored type name (A: ULf1(307312)) is a hidden string whose build C id is not known, so
	/// the class name stands in.
	/// Left out: the copy's own default style and default-value table (A declares them but fills neither), and the
	/// constructor by stored id, which no build C file calls.
	/// </remarks>
	public class PxxU : Rxx1.cxx5
	{
		public PxxU(gzw.qzn owner, string name, bool isDefault = false)
			: base(owner, name, isDefault)
		{
		}

		public override string TypeName
		{
			get { return nameof(PxxU); }
		}

		/// <summary>
		/// Clears one more capability flag than the page style does (bit 24; the page style clears
		/// bit 20), then publishes the page settings as the page style does.
		/// </summary>
		public override void uCMR()
		{
			Capabilities &= (Quaratia.Platform.Controls.Capabilities)(-16777217L);
			base.uCMR();
		}
	}
}
