/*
 * Holds a named, identified set of connections that can be written into a keyed store and compared
 * with other sets. Setting Connections copies the sequence and calls xmTQ on each item with this
 * set, and setting Name notifies subscribers through a handler list created on first subscription.
 * CommitObjectData writes the name, id, connections and uniqueKey entries, while IsSameAs and
 * AreSame compare sets by id, name and connections.
 */
namespace UmU
{
	using Scalars;
	using gzw;
	using hmT;
	using hzT;
	using MmN;
	using pxsC;
	using QxsL;
	using QxsQ;
	using rVz;
	using Wgh;
	using YgM;
	using yz5;
	using System;
	using System.Collections.Generic;
	public sealed class ConnectionSet : gxsT, Em3
	{
		private string name;

		private List<uxsA> connections;

		/// <summary>
		/// Stays null until the first subscription through uCa3, so rCam and OnNameChanged do
		/// nothing while no handler has been added.
		/// </summary>
		private qVm nameChanged;

		private Guid id;

		private string uniqueKey;

		public ConnectionSet(qzn owner) : base(owner)
		{
			this.connections = new List<uxsA>(0);
			this.uniqueKey = "";
		}

		public ConnectionSet(qzn owner, Guid objectId) : base(owner, objectId)
		{
			this.connections = new List<uxsA>(0);
			this.uniqueKey = "";
		}

		public void uCa3(EventHandler value)
		{
			if (this.nameChanged == null)
			{
				this.nameChanged = new qVm();
			}
			this.nameChanged.Add(value, true);
		}

		public void rCam(EventHandler value)
		{
			if (this.nameChanged != null)
			{
				this.nameChanged.Remove(value);
			}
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
				// Raised on every assignment, even when the new value equals the old one.
				this.OnNameChanged(EventArgs.Empty);
			}
		}

		private void OnNameChanged(EventArgs eventArgs)
		{
			if (this.nameChanged != null)
			{
				this.nameChanged.Raise(this, eventArgs);
			}
		}

		public string DisplayName
		{
			get
			{
				if (!string.IsNullOrEmpty(this.Name))
				{
					return this.Name;
				}
				// Used only when Name is null or empty, and built from UniqueKey passed through
				// NmG.XsAJ.
				return string.Concat("page ", NmG.XsAJ(this.UniqueKey), " Note");
			}
		}

		public Guid Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public string UniqueKey
		{
			get
			{
				return this.uniqueKey;
			}
			set
			{
				this.uniqueKey = value;
			}
		}

		public IEnumerable<uxsA> Connections
		{
			get
			{
				return this.connections;
			}
			set
			{
				// Copies the given sequence, so later changes to the caller's collection don't
				// reach this set. A null value makes the List constructor throw.
				this.connections = new List<uxsA>(value);
				this.AttachConnections();
			}
		}

		private void AttachConnections()
		{
			foreach (uxsA connection in this.Connections)
			{
				connection.xmTQ(this);
			}
		}

		public int ConnectionCount
		{
			get
			{
				return this.connections.Count;
			}
		}

		public override string TypeName
		{
			get
			{
				string str = "X3j5";
				return str;
			}
		}

		public uxsA GetConnection(int index)
		{
			// An index outside 0 to ConnectionCount - 1 makes the List indexer throw
			// ArgumentOutOfRangeException.
			return this.connections[index];
		}

		public override void CommitObjectData()
		{
			this.Lmsk().CszB("name", (kxsj)(object)this.Name);
			this.Lmsk().CszB("id", global::Scalars.ScalarValue.Create(this.Id));
			Azg connectionData = new Azg();
			this.Lmsk().CszB("connections", connectionData);
			foreach (uxsA connection in this.connections)
			{
				// Each connection is wrapped in an FzG and appended to the container that was
				// stored under "connections".
				connectionData.kmt0(new FzG(connection));
			}
			this.Lmsk().CszB("uniqueKey", (kxsj)(object)this.UniqueKey);
		}

		public bool IsSameAs(ConnectionSet other)
		{
			// Checks the cheapest field first, and a null other throws here.
			if (this.Id != other.Id)
			{
				return false;
			}
			if (this.Name != other.Name)
			{
				return false;
			}
			return uxsA.ymT1(this.Connections, other.Connections);
		}

		public static bool AreSame(IEnumerable<ConnectionSet> first, IEnumerable<ConnectionSet> second)
		{
			List<ConnectionSet> sortedFirst = zgc.ITqD<ConnectionSet>(zgc.XTqv<ConnectionSet, Guid>(first, new igb<ConnectionSet, Guid>(item => item.Id)));
			List<ConnectionSet> sortedSecond = zgc.ITqD<ConnectionSet>(zgc.XTqv<ConnectionSet, Guid>(second, new igb<ConnectionSet, Guid>(item => item.Id)));
			// Lists of different lengths are unequal without any per-item check, so 2 sets against
			// 3 returns false.
			if (sortedFirst.Count != sortedSecond.Count)
			{
				return false;
			}
			int num = 0;
			while (num < sortedFirst.Count)
			{
				// Items are paired by position, so the result depends on the order that XTqv and
				// ITqD produce.
				if (sortedFirst[num].DiffersFrom(sortedSecond[num]))
				{
					return false;
				}
				num++;
			}
			return true;
		}

		public bool DiffersFrom(ConnectionSet other)
		{
			return !this.IsSameAs(other);
		}
	}
}
