/*
 * Package contents step switched to masters, which registers ReviewPackagesToImport with the
 * context instead of the base step.
 */
using Quaratia.Client.Import;
using bC0;
using MCz;
using VxDz;

namespace lCf
{
	public class XCO : zCm
	{
		public XCO(jCt context) : base(context)
		{
			txDm.oWct5B();
		}

		protected override ImportType OC44()
		{
			return ImportType.Masters;
		}

		protected override void XC4s()
		{
			EC4R().ihiN(ImportSteps.ReviewPackagesToImport);
		}
	}
}
