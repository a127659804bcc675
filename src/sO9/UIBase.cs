using KOt;
using Qw3;

namespace sO9
{
	/// <summary>
	/// Empty class; all members come from GOI of kwG.
	/// </summary>
	public class UIBase : GOI<kwG>
	{
		/// <summary>
		/// Callers build the host with its alignments and padding; all are passed to the base host.
		/// </summary>
		public UIBase(
			Quaratia.Platform.LayoutAlignment horizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
			Quaratia.Platform.LayoutAlignment verticalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
			NrVy.prKz padding = default)
			: base(horizontalAlignment, verticalAlignment, padding)
		{
		}
	}
}
