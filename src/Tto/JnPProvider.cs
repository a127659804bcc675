using GnV;
using nth;

namespace Tto
{
	/// <summary>
	/// Declares JnPProvider as a VtB for the JnP type, with no members of its own.
	/// </summary>
	public class JnPProvider : VtB<JnP>
	{
	}
}
