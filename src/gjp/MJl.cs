/*
 * Stores a target Guid next to a BJN held in an OverridableValue, and exposes that BJN's value and
 * type. A write to Value reads the current BJN, changes it with ITA6 and assigns it back through
 * SetData. rTAD passes override requests straight to the stored OverridableValue.
 */
using System;
using Quaratia.DocumentModel;
using Overrides;
using gzw;
using NJk;
using oP8;
using pxsC;
using VxDz;
using wxDc;

namespace gJP
{
	public class MJl : gxsT
	{
		public MJl(qzn model, Guid id) : base(model, id)
		{
			txDm.oWct5B();
			BJN value = default(BJN);
			this.data = new global::Overrides.OverridableValue<BJN>(value, true);
		}

		public Guid XTA7()
		{
			return this.targetId;
		}

		public void WTAo(Guid value)
		{
			this.targetId = value;
		}

		public BJN lTAd()
		{
			return this.data.Value;
		}

		private void SetData(BJN value)
		{
			this.data.Value = value;
		}

		public object Value
		{
			get
			{
				BJN bjn = this.lTAd();
				return bjn.Value;
			}
			set
			{
				BJN bjn = this.lTAd();
				bjn.ITA6(value);
				this.SetData(bjn);
			}
		}

		public DataType Type
		{
			get
			{
				BJN bjn = this.lTAd();
				return bjn.Type;
			}
		}

		/// <summary>
		/// Pairs the target id (first) with this object's own id (second).
		/// </summary>
		public ValueTypes.ValuePair<Guid, Guid> kTAb()
		{
			return new ValueTypes.ValuePair<Guid, Guid>(this.XTA7(), this.EmsJ());
		}

		public void rTAD(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest change)
		{
			this.data.fTWE(change, null);
		}

		public override string TypeName
		{
			get
			{
				return FxDB.bJku(290888);
			}
		}

		private Guid targetId;

		private readonly global::Overrides.OverridableValue<BJN> data;
	}
}
