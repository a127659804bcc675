using System.Collections.Generic;

namespace D1Fz
{
	/// <summary>
	/// The web font and font mapping lists of the prototype settings (items FyHT.hyHH,
	/// pyHf.hyHQ; build C's twin is qca.fcu).
	/// </summary>
	public partial class b1Fp
	{
		private readonly List<FyHT.hyHH> webFonts = new List<FyHT.hyHH>();

		private readonly List<pyHf.hyHQ> fontMappings = new List<pyHf.hyHQ>();

		public List<FyHT.hyHH> M194()
		{
			return webFonts;
		}

		public List<pyHf.hyHQ> f192()
		{
			return fontMappings;
		}
	}
}
