/*
 * Exposes a colour value that can be both read and written.
 */
using nxAg;

namespace Prototyping.Model
{
	public interface IColorSource
	{
		NxAU Color { get; set; }
	}
}
