/*
 * Keeps a list of MJl entries inside an OverridableValue, finds entries by the Guid each returns
 * from XTA7, and removes them by that Guid. MTAN forwards an override request to every entry
 * before applying it to the list holder itself.
 */
namespace yJ3
{
	using gJP;
	using gzw;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class NJV : pxsC.gxsT
	{
		private readonly global::Overrides.OverridableValue<List<MJl>> columns;

		private List<MJl> GetColumns() => columns.Value;

		private void SetColumns(List<MJl> list) => columns.Value = list;

		public NJV(qzn owner) : base(owner)
		{
			VxDz.txDm.oWct5B();
			columns = new global::Overrides.OverridableValue<List<MJl>>(null, true);
			SetColumns(new List<MJl>());
		}

		/// <summary>
		/// Unlike the owner-only constructor, this one assigns no empty list.
		/// </summary>
		public NJV(qzn owner, Guid id) : base(owner, id)
		{
			VxDz.txDm.oWct5B();
			columns = new global::Overrides.OverridableValue<List<MJl>>(null, true);
		}

		public void Add(MJl element)
		{
			GetColumns().Add(element);
		}

		public MJl bTAe(fJ1.EJ5 col) => cTAc(col.RCFt());

		public MJl cTAc(Guid colId)
		{
			return (from element in GetColumns()
			where colId == element.XTA7()
			select element).FirstOrDefault();
		}

		public void Remove(fJ1.EJ5 col)
		{
			Remove(col.RCFt());
		}

		/// <summary>
		/// The matches are copied with ToList first, because removing from the list while
		/// enumerating it would throw; every entry with that Guid is removed.
		/// </summary>
		public void Remove(Guid colId)
		{
			using IEnumerator<MJl> enumerator = (from element in GetColumns()
			where element.XTA7() == colId
			select element).ToList().GetEnumerator();

			while (enumerator.MoveNext())
			{
				var element2 = enumerator.Current;
				GetColumns().Remove(element2);
			}
		}

		public void MTAN(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest context)
		{
			foreach (var column in GetColumns())
			{
				column.rTAD(context);
			}

			columns.fTWE(context, null);
		}

		public override string TypeName => "DataContainer";
	}
}
