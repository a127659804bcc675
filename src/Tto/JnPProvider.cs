using GnV;
using nth;

namespace Tto
{
	/// <summary>
	/// Declares JnPProvider as a VtB for the JnP type, with no members of its own.
	/// </summary>
	public class JnPProvider : VtB<JnP>
	{
		/// <summary>
		/// Callers build the host with its alignments and padding; all are passed to the base host.
		/// </summary>
		public JnPProvider(
			Quaratia.Platform.LayoutAlignment horizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
			Quaratia.Platform.LayoutAlignment verticalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
			global::Quaratia.RectD padding = default)
			: base(horizontalAlignment, verticalAlignment, padding)
		{
		}
	}
}
