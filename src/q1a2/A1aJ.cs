using eVaz;
using D1aR;
using J1aX;
using System.Collections.Generic;
using System.Linq;
using M1kH;

namespace q1a2
{
	public class A1aJ : D1aC
	{
		/// <summary>
		/// Works on the paragraphs of the given copy, which become its children.
		/// </summary>
		public A1aJ(c17M.P17A a) : base(a.Paragraphs)
		{
		}

		/// <summary>
		/// Every child is cast to V1k9, so a child of any other type throws on enumeration.
		/// </summary>
		public IEnumerable<V1k9> Paragraphs => Inlines.Select(inline=>(V1k9)inline);

		public override object Clone() => null;

		internal override q1aW mL4q(bool a) => null;

	}
}
