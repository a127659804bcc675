/*
 * A composite of model edits whose first edit decides selection: once committed, it yields that
 * edit's wgzz() result unless that result is an f9C, and otherwise yields nothing.
 */
namespace tLf
{
	using System.Collections.Generic;
	using CL3;
	using DLi;
	using FHt;
	using FRF;
	using yLB;
	using E92;

	public class CompoundModelEdit : CompositeEdit
	{
		public ELX FirstEdit => (ELX)this.First();

		public bool HasSpecialTarget => FirstEdit.wgzz() is f9C;

		public CompoundModelEdit(IEnumerable<ELX> modelEdits)
			: base((IEnumerable<EditBase>)modelEdits)
		{
		}

		public override IEnumerable<sR1> GetObjectsToSelect(bool includingContainerContent = false)
		{
			if (!HasSpecialTarget && !IsPending)
			{
				yield return (sR1)FirstEdit.wgzz();
			}
		}
	}
}
