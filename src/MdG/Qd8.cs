using Quaratia.Document;
using Quaratia.Platform;

namespace MdG
{
	internal static class Qd8
	{
		public static RPStringAlignment ToRPStringAlignment(this AxStringAlignment alignment)
		{
			// Direct numeric cast, so both enums must keep matching member values.
			return (RPStringAlignment)alignment;
		}
	}
}
