using wFW;
using System.Collections.Generic;
using System.Linq;

using zFC;
using FHt;

namespace UFj
{
	public partial class EFw : UF2
	{
		/// <summary>
		/// A container of the text's paragraphs; they are taken over, not copied, so pass a copy
		/// of a text that must stay as it is.
		/// </summary>
		public EFw(P5x.t5b text) : base(text.Paragraphs)
		{
		}

		/// <summary>
		/// Every inline is cast to a paragraph, so a child of any other kind throws here.
		/// </summary>
		public IEnumerable<H5N.B5e> Paragraphs { get => Inlines.Select(inline => (H5N.B5e)inline); }
		public override object Clone() => null;

		internal override InlineElement UFkY(bool toUpper) => null;
	}
}
