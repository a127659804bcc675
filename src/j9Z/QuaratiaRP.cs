/*
 * Named expressions are kept in a list that can be deep-copied and searched by name without regard
 * to case, alongside several document objects. C9B pairs a name with an Expr and a per-instance
 * Guid, and Q9a collects C9B values, listing their names and copying each entry. C9U holds a
 * folder id and a name that raises a weak event when it changes. M96 resolves master objects from
 * mapped items, then on Commit sets their master mode and on RollBack restores the mode each had
 * when the edit was built.
 */
namespace j9Z
{
	using System;
	using System.Runtime.CompilerServices;

	using Quaratia.DocumentModel.Expressions;

	using MryA;

	using srMT;

	public class C9B : irMv
	{
		private readonly string name;

		private readonly Expr expression;

		/// <summary>
		/// Each instance draws its own Guid, so a C9B made by Copy gets a fresh id rather than the
		/// source's.
		/// </summary>
		private readonly Guid id = Guid.NewGuid();

		public C9B(string name, Expr expression)
		{
			this.name = name;
			this.expression = expression;
		}

		public string Name => name;

		[SpecialName]
		public string HFZH()
		{
			return Name;
		}

		[SpecialName]
		public Expr bg1T()
		{
			return expression;
		}

		[SpecialName]
		public Guid KFZy()
		{
			return id;
		}

		public bool HasError()
		{
			return bg1T().HasError();
		}

		public C9B Copy()
		{
			string name = Name;
			Expr expr = bg1T();
			pryg pryg;
			if (expr != null)
			{
				// Expr.Copy returns a pryg, so the result is cast back with as; a null expression,
				// or a copy that is not an Expr, leaves the new variable's expression null.
				pryg = expr.Copy();
			}
			else
			{
			    pryg = null;
			}
			Expr expr2 = pryg as Expr;
			return new C9B(name, expr2);
		}
	}
}

namespace Q98
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using ArM4;

	using FHt;

	using j9Z;

	using kHp;

	using rHg;

	using srMT;

	public class Q9a : XrME, IEnumerable<C9B>, IEnumerable
	{
		private readonly List<C9B> variables = new List<C9B>();

		/// <summary>
		/// No check is made for an existing entry, so two variables may share a name.
		/// </summary>
		public void Tg1M(C9B variable)
		{
			variables.Add(variable);
		}

		public void Clear()
		{
			variables.Clear();
		}

		public irMv GetVarByName(string name)
		{
			// Both the search name and each stored name go through ToLower, so "Total" matches
			// "total"; a null search name throws here.
			string lowerName = name.ToLower();
			return jHD.i2e2<C9B>(variables, new wHn<C9B>(gv => gv.Name.ToLower().Equals(lowerName)));
		}

		public IEnumerator<C9B> GetEnumerator()
		{
			return ((IEnumerable<C9B>)variables).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerable<string> eg1a()
		{
			List<C9B> obj = variables;
			return jHD.Select<C9B, string>(obj, new VHP<C9B, string>(gv => gv.Name));
		}

		/// <summary>
		/// Each variable is copied through C9B.Copy, so the new list holds new C9B objects with new
		/// ids, not shared references.
		/// </summary>
		public Q9a Copy()
		{
			Q9a q9a = new Q9a();
			IEnumerator<C9B> enumerator = GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					C9B current = enumerator.Current;
					q9a.Tg1M(current.Copy());
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return q9a;
		}
	}
}

namespace m9H
{
	using System;
	using System.Runtime.CompilerServices;

	using EventHelpers;

	using fraD;

	using MryA;

	using SzW;

	public class C9U : pryg
	{
		private Guid folderId;

		private string name;

		private WeakEvent nameChanged;

		public C9U(rz2 context, string name)
			: base(context)
		{
			// Only this constructor creates a folder id; the Guid constructor leaves folderId as
			// Guid.Empty and name null.
			FolderId = Guid.NewGuid();
			Name = name;
		}

		public C9U(rz2 context, Guid id)
			: base(context, id)
		{
		}

		public override string TypeName => xraI.qESJ(296126);

		public Guid FolderId
		{
			get
			{
				return folderId;
			}
			set
			{
				folderId = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Assigning the current name again raises no event.
				if (name != value)
				{
					name = value;
					Lgu7(EventArgs.Empty);
				}
			}
		}

		[SpecialName]
		public void uguq(EventHandler handler)
		{
			if (nameChanged == null)
			{
				nameChanged = new WeakEvent();
			}
			nameChanged.Add(handler, true);
		}

		[SpecialName]
		public void nguY(EventHandler handler)
		{
			// The field is read into a local before the null check and use.
			WeakEvent handlers = nameChanged;
			if (handlers != null)
			{
				handlers.Remove(handler);
			}
		}

		private void Lgu7(EventArgs e)
		{
			WeakEvent handlers = nameChanged;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}
	}
}

namespace J9u
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	using a9G;

	using Quaratia.DocumentModel;

	using CL3;

	using fraD;

	using s9X;

	using uze;

	public class M96 : EditBase
	{
		private readonly MasterTreeMapEditType editType;

		private readonly Hashtable previousModes;

		private readonly ArrayList masters;

		private readonly bool hasMissingMasters = false;

		private Quaratia.Platform.ObjectPersistanceContext.MasterMode mode;

		public M96(P9q mapping, IEnumerable<g9f> items, MasterTreeMapEditType editType)
			: base(true)
		{
			this.editType = editType;
			previousModes = new Hashtable();
			masters = new ArrayList();
			// Only items whose mapping result is a Guid are used; an id that resolves to no master
			// sets hasMissingMasters and is skipped, so that master is neither converted nor
			// restored.
			foreach (g9f item in items)
			{
				object obj = mapping.agJs(item);
				if (obj is Guid)
				{
					pzr pzr = (pzr)(object)mapping.pFVH().UnOh((Guid)obj);
					if (pzr == null)
					{
						hasMissingMasters = true;
						continue;
					}
					masters.Add(pzr);
					// The master's mode at construction time is stored under that master so
					// RollBack can put it back.
					previousModes[pzr] = pzr.HYte();
				}
			}
		}

		[SpecialName]
		public Quaratia.Platform.ObjectPersistanceContext.MasterMode Fgue()
		{
			return mode;
		}

		[SpecialName]
		public void Fgu1(Quaratia.Platform.ObjectPersistanceContext.MasterMode value)
		{
			mode = value;
		}

		public override void Commit()
		{
			// When any id failed to resolve, Mgz1 is called with a text from xraI.qESJ before the
			// masters are changed.
			if (hasMissingMasters)
			{
				Mgz1(xraI.qESJ(296196));
			}
			if (editType == MasterTreeMapEditType.Convert)
			{
				foreach (pzr pzr in masters)
				{
					// Every resolved master gets the mode last set through Fgu1, or the field's
					// default value if it was never set.
					pzr.KYt1(Fgue());
				}
			}
			base.Commit();
		}

		public override void RollBack()
		{
			if (editType == MasterTreeMapEditType.Convert)
			{
				foreach (pzr pzr in masters)
				{
					pzr.KYt1((Quaratia.Platform.ObjectPersistanceContext.MasterMode)previousModes[pzr]);
				}
			}
			base.RollBack();
		}
	}
}

namespace a9G
{
	using System;
	using System.Runtime.CompilerServices;

	using DfF;

	using fraD;

	using s91;

	using SzW;

	public class P9q : ActionFolder
	{
		public P9q(rz2 context)
			: base(context)
		{
		}

		public P9q(rz2 context, Guid id)
			: base(context, id)
		{
		}

		public override string TypeName => xraI.qESJ(66524);

		[SpecialName]
		protected override string TFiq()
		{
			return nf1.i2JE(xraI.qESJ(36326));
		}

		[SpecialName]
		protected override string HFwA()
		{
			return xraI.qESJ(2338);
		}
	}
}

namespace u9d
{
	using s9X;

	using SzW;

	public sealed class B93 : g9f
	{
		public B93(rz2 context)
			: base(context)
		{
		}

		public B93(rz2 context, System.Guid id)
			: base(context, id)
		{
		}

		public override string TypeName => fraD.xraI.qESJ(296414);
	}
}
namespace k9Y
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// An immutable pair of shorts, read back through kguV for the first and ugup for the second.
	/// </summary>
	public struct L9i
	{
		private readonly short first;

		private readonly short second;

		public L9i(short first, short second)
		{
			this.first = first;
			this.second = second;
		}

		[SpecialName]
		public readonly short kguV()
		{
			return first;
		}

		[SpecialName]
		public readonly short ugup()
		{
			return second;
		}
	}
}
