/*
 * Flags where None is 0 and Both is Text | Ix, which is 3.
 */
using System;

namespace Quaratia.Platform
{
	[Flags]
	public enum AnnotationFieldFilter
	{
		None = 0,
		Text = 1,
		Ix = 2,
		Both = Text | Ix
	}
}
