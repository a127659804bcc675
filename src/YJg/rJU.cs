/*
 * Holds an lFK reference plus lists of IxEvent, IxCase and IxAction items, each reached through a
 * getter/setter method pair.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using gzw;
using IFe;
using pxsC;
using VxDz;
using wxDc;

namespace YJg
{
	public class rJU : gxsT
	{
		public rJU(qzn model) : base(model)
		{
			txDm.oWct5B();
			// Only this constructor creates the three lists, empty. The id constructor leaves them
			// null until ATAW, zTAu and JTAO are called.
			this.ATAW(new List<IxEvent>());
			this.zTAu(new List<IxCase>());
			this.JTAO(new List<IxAction>());
		}

		public rJU(qzn model, Guid id) : base(model, id)
		{
			txDm.oWct5B();
		}

		public override string TypeName
		{
			get
			{
				return FxDB.bJku(290596);
			}
		}

		public lFK yTA0()
		{
			return this.reference;
		}

		public void ATAv(lFK value)
		{
			this.reference = value;
		}

		public List<IxEvent> vTAm()
		{
			return this.events;
		}

		public void ATAW(List<IxEvent> value)
		{
			this.events = value;
		}

		public List<IxCase> mTAJ()
		{
			return this.cases;
		}

		public void zTAu(List<IxCase> value)
		{
			this.cases = value;
		}

		public List<IxAction> RTA4()
		{
			return this.actions;
		}

		public void JTAO(List<IxAction> value)
		{
			this.actions = value;
		}

		private lFK reference;

		private List<IxEvent> events;

		private List<IxCase> cases;

		private List<IxAction> actions;
	}
}
