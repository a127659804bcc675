/*
 * uz exposes one shared instance, fjm, whose members test an image box for a non-vector base image
 * and a panel for percent width.
 */
using System;
using Quaratia.DocumentModel.Objects;

namespace Ocmk
{
	public abstract partial class Hcma
	{
		[Serializable]
		private sealed partial class uz
		{
			public static readonly uz fjm = new uz();

			internal bool fno(ImageBox imageBox)
			{
				return !imageBox.IsBaseImageVector;
			}

			internal bool fnp(DynamicPanel obj)
			{
				return obj.IsPercentWidth;
			}
		}
	}
}
