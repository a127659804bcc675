/*
 * Records a copy of each style's property values by id, then compares those records against a
 * style sheet to find which styles changed. The results go into the flag and id set inherited from
 * Grrq. Enu0 fills the records first, jnuN then marks the changes, and aF5O answers for a single
 * object style from those marks.
 */
using System;
using System.Collections.Generic;

using dryh = dryh.Vryk;
using Err8 = Err8.rrra;
using lzJ = LzU.lzJ;
using Xl9 = ElI.PersistMap;

using prop = Quaratia.Constants.PName;

using NrKX;
using NryW;
using qreK;
using nzb;
using Xre0;
using kHp;

using LzU;
using frrG;
using Quaratia.Model.Style;

namespace HrrX
{
	public class Brrf : Grrq
	{
		private readonly Dictionary<Guid, List<PropertyValue>> props;
		private readonly Dictionary<Guid, wry2> infos;

		private Dictionary<CrKf, String> typefaceToFullName;

		public Dictionary<Guid, List<PropertyValue>> Props { get { return this.props; } }
		private Dictionary<Guid, wry2> Infos { get { return this.infos; } }
		private Dictionary<CrKf, String> TypefaceToFullName { get { return this.typefaceToFullName; } set { this.typefaceToFullName = value; } }

		private Dictionary<CrKf, String> typefaceToCssName;
		public Dictionary<CrKf, String> TypefaceToCssName {
			get { return this.typefaceToCssName; }
			private set { this.typefaceToCssName = value; }
		}

		public Brrf(bool a = false) 
		{
			this.props = new Dictionary<Guid, List<PropertyValue>>();
			this.infos = new Dictionary<Guid, wry2>();
			this.TypefaceToFullName = new Dictionary<CrKf, string>();
			this.TypefaceToCssName = new Dictionary<CrKf, string>();

			this.WnuV(a);
		}

		/// <summary>
		/// The entry under zreQ.snyN is checked against a.DefaultStyle and can only raise the flag.
		/// Any other id is added to the changed set when a no longer has that style or when y2e4
		/// fails against it. With b false, marks from earlier calls are kept and add up.
		/// </summary>
		public bool jnuN(zreQ a, bool b = false)
		{
			if (b) this.WnuV(false);

			foreach (var entry in this.Props)
			{
				if (entry.Key == zreQ.snyN)
				{
					this.WnuV(this.AnuH() | !FHt.jHD.y2e4<PropertyValue>(Gryj.sryw.Overridden(entry.Value), a.DefaultStyle.YnnL(), false));
					continue;
				}

				var style = a.XnJR(entry.Key, true);
				if (style == null || !FHt.jHD.y2e4<PropertyValue>(Gryj.sryw.Overridden(entry.Value), style.YnnL(), false))
					this.jnup().Add(entry.Key);
			}

			return this.AnuH() || FHt.jHD.F2en<Guid>(this.jnup());
		}

		/// <summary>
		/// All state is cleared before refilling. If two sets share an Id, the later one wins. Each
		/// value is recreated through PropertyValue.Create with the same name and value.
		/// </summary>
		public void Enu0(IEnumerable<Err8> a)
		{
			this.WnuV(false);
			this.Props.Clear();
			this.Infos.Clear();
			this.jnup().Clear();

			foreach (var set in a)
			{
				this.Props[set.Id] = FHt.jHD.c2ed<PropertyValue>(FHt.jHD.Select<PropertyValue, PropertyValue>(set.YnnL(), prop => PropertyValue.Create(prop.Name, prop.Value, fraD.xraI.qESJ(302726))));
				this.Infos[set.Id] = new wry2(set, null);
			}
		}

		/// <summary>
		/// Infos is read through its indexer, which throws if a.Id is in Props but not in Infos.
		/// Enu0 always adds both entries together.
		/// </summary>
		public Err8 XnuC(wry2 a, zreQ b)
		{
			var props = FHt.jHD.G21f(this.Props, a.Id, null);

			return props == null
				? null
				: b.jnyK(props, this.Infos[a.Id] ?? a);
		}

		/// <summary>
		/// A base entry that passes Kn5y but was never recorded counts as affected, because there
		/// is no record to compare it with.
		/// </summary>
		public override bool aF5O(ObjectStyle a)
		{
			if (!Jrkg.lrkS.StyleName(a.Capabilities))
				return false;

			if (this.AnuH())
				return true;

			var key = a.BaseStyleEntry();
			if (!vrr2.wrrC.Kn5y(key))
				return false;

			if (this.jnup().Contains(key.Value))
				return true;

			return !this.Props.ContainsKey(key.Value);
		}

		private static Xl9 Nnut(IEnumerable<PropertyValue> a, Object b, Object c)
		{
			var ctx = (TzV)c;

			var d = new Xl9();
			d.Add(fraD.xraI.qESJ(408424), (dryh)b);
			d.Add(fraD.xraI.qESJ(408436), new lzJ(FHt.jHD.Select<PropertyValue, Xl9>(a, prop => prop.CreateView(ctx))));

			return d;
		}
	}
}
