/*
 * Abstract base for change tracking: it holds a default-style-changed flag and a set of changed
 * style ids for subclasses to fill, and aF5O uses them to decide whether an object style is
 * affected.
 */
using System;

using BGc;
using Quaratia.Model.Style;
using HrrX;
using pVal = qreK.PropertyValue;

using Trexs = Trex.GreV<System.Guid>;

using prop = Quaratia.Constants.PName;

namespace frrG
{
	public abstract class Grrq
	{
		private bool defaultStyleChanged;
		private readonly IGt<Guid> changedStyleIds;

		public abstract bool aF5O(ObjectStyle p0);
		protected bool AnuH() { return this.defaultStyleChanged; }
		protected void WnuV(bool a) { this.defaultStyleChanged = a; }

		protected IGt<Guid> jnup() { return this.changedStyleIds; }

		protected Grrq() { this.changedStyleIds = new IGt<Guid>(); }
	}
}
