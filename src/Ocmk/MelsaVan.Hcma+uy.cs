/*
 * Holds a flag and builds a PreserveCornersEdit for an image box from it through Hcma.jch1.
 */
using Quaratia.DocumentModel.Objects;

namespace Ocmk
{
	public abstract partial class Hcma
	{
		private sealed class uy
		{
			public bool value;

			internal PreserveCornersEdit fjl(ImageBox imageBox)
			{
				return Hcma.jch1(imageBox, value);
			}
		}
	}
}
