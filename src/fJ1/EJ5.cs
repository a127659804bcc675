/*
 * A named item with its own Guid and an optional oFZ target; PTAQ tells whether a target is set,
 * and HasError is always false.
 */
using System;
using CF6;
using gzw;
using pxsC;
using VxbZ;
using VxDz;
using wxDc;

namespace fJ1
{
	public class EJ5 : gxsT, vxb4
	{
		public EJ5(qzn model, string name) : base(model)
		{
			txDm.oWct5B();
			// New items get a fresh id. The id constructor leaves itemId at Guid.Empty and name
			// null until they are set.
			this.BTAk(Guid.NewGuid());
			this.Name = name;
		}

		public EJ5(qzn model, Guid id) : base(model, id)
		{
			txDm.oWct5B();
		}

		public string nCFe()
		{
			// A null or empty name gives "", otherwise the name comes after a fixed prefix.
			if (string.IsNullOrEmpty(this.Name))
			{
				return "";
			}
			return FxDB.bJku(92988) + this.Name;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public Guid RCFt()
		{
			return this.itemId;
		}

		public void BTAk(Guid value)
		{
			this.itemId = value;
		}

		public oFZ FTA3()
		{
			return this.target;
		}

		public void cTA1(oFZ value)
		{
			this.target = value;
		}

		public override string TypeName
		{
			get
			{
				return FxDB.bJku(290718);
			}
		}

		public bool HasError()
		{
			return false;
		}

		public bool PTAQ()
		{
			return null != this.FTA3();
		}

		private string name;

		private Guid itemId;

		private oFZ target;
	}
}
