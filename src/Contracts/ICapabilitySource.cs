/*
 * Exposes a Capabilities value and a read-only indexer that returns tA1v.lA1f by PName.
 */
using Quaratia.Constants;
using Quaratia.Platform.Controls;

namespace Contracts
{
	public interface ICapabilitySource
	{
		Capabilities Capabilities
		{
			get;
		}

		tA1v.lA1f this[PName name]
		{
			get;
		}
	}
}
