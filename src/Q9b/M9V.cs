/*
 * Wraps a fixed set of items in the shared i9x base and reports itself read-only once built.
 */
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using FRF;
using q9n;
namespace Q9b
{
	public class M9V : i9x, IReadOnlyCollection<sR1>, IEnumerable<sR1>, IEnumerable
	{

		private readonly bool isReadOnly;

		public override bool IsReadOnly
		{
			get
			{
				return isReadOnly;
			}
		}

		public M9V(IEnumerable<sR1> items) : base(items)
		{
			// Set only here, so IsReadOnly is true for every instance.
			isReadOnly = true;
		}
	}
}
