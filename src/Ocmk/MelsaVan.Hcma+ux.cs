/*
 * Holds an edit and hands it to Hcma.xcm8 when fjk runs.
 */
using R1w1;

namespace Ocmk
{
	public abstract partial class Hcma
	{
		private sealed class ux
		{
			public D1wy edit;

			internal void fjk()
			{
				Hcma.xcm8(edit);
			}
		}
	}
}
