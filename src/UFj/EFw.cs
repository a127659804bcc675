/*
 * Presents a group's children as paragraphs by casting each one during enumeration, which throws
 * for any child that is not a paragraph; Clone and UFkY return null.
 */
using wFW;
using System.Collections.Generic;

using zFC;
using FHt;

namespace UFj
{
	public partial class EFw : UF2
	{
		public IEnumerable<H5N.B5e> Paragraphs { get => Inlines.Select(inline => (H5N.B5e)inline); }
		public override object Clone() => null;

		internal override InlineElement UFkY(bool toUpper) => null;
	}
}
