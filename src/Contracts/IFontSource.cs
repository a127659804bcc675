/*
 * Exposes a read-only FontSpec font.
 */
using FontServices;

namespace Contracts
{
	public interface IFontSource
	{
		FontSpec Font
		{
			get;
		}
	}
}
