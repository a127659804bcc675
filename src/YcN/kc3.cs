using System.Collections.Generic;
using System.Linq;
using YJv;

namespace YcN
{
	/// <summary>
	/// Build C's group of interaction map swaps undone as one step (build B's
	/// tLf.CompoundModelEdit).
	/// </summary>
	public class kc3 : gcD.wce
	{
		public kc3(IEnumerable<tcJ.hck> modelEdits)
			: base((IEnumerable<global::MelsaVanLib.Edits.CommandEditBase>)modelEdits)
		{
		}

		/// <summary>The first swap in the group; throws when the group is empty.</summary>
		public tcJ.hck avtu() => (tcJ.hck)this.First();

		/// <summary>
		/// Yields at most one object, the first swap's target, and only after commit and when that
		/// target is not an SFf.
		/// </summary>
		public override IEnumerable<oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
		{
			if (!(avtu().Gvta() is yFn.SFf) && !IsNotCurrentState)
			{
				yield return (oJ2)avtu().Gvta();
			}
		}
	}
}
