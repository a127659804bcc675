using C9f;
using System.Collections.Generic;
using System.Linq;
using T2Q;

namespace K9z
{
	/// <summary>
	/// A container of paragraphs (M2A).
	/// </summary>
	public class L9m : n9w.N9n
	{
		/// <summary>
		/// Every child must be an M2A; any other child makes the enumeration throw when reached.
		/// </summary>
		public IEnumerable<M2A> Paragraphs => Inlines.Select(inline => (M2A)inline);

		/// <summary>
		/// A container of the text's paragraphs; they are taken over, not copied, so pass a copy
		/// of a text that must stay as it is.
		/// </summary>
		public L9m(Y2a.I2u text) : base(text.Paragraphs)
		{
		}

		public override object Clone()
		{
			return null;
		}

		internal override z9O GCiw(bool ToUpper)
		{
			return null;
		}
	}
}
