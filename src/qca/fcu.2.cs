namespace qca
{
	using System.Collections.Generic;

	/// <summary>The web fonts and font mappings of the publish; needs iY3.vYV and GYk.SYN.</summary>
	public partial class fcu
	{
		private List<iY3.vYV> webFonts = new List<iY3.vYV>();
		private List<GYk.SYN> fontMappings = new List<GYk.SYN>();

		public List<iY3.vYV> s0ry() { return webFonts; }

		public List<GYk.SYN> o0rv() { return fontMappings; }
	}
}
