/*
 * Presents a QIK2 model through name-based lookups, its handler names and two flags read from its
 * StaticFields, and can also carry an element proxy and a footnote. M1N builds a proxy-only
 * instance that has no model and an empty footnote. That instance overrides the handler list to be
 * empty and the string lookup to return "".
 */
using System.Collections.Generic;

namespace Uy2
{
    public class iyJ : H17.i1k
    {
        private readonly EgS.ogZ elementProxy;
		private readonly string footnote;

		/// <summary>
		/// The iterator is lazy, so the model is read only when the caller enumerates the result.
		/// </summary>
		public virtual IEnumerable<string> SLvH()
		{
			foreach (aAHd.DAHt handler in f1D<mIKp.QIK2>().fIl3().hA9p())
			{
				yield return handler.Name;
			}
			yield break;
		}

		public EgS.ogZ A1c()
		{
			return elementProxy;
		}

		public string Footnote
		{
			get
			{
				return footnote;
			}
		}

		internal iyJ(mIKp.QIK2 model, EgS.ogZ proxy = null, string footnoteText = null) : base(model)
		{
			elementProxy = proxy;
			footnote = footnoteText;
		}

		public bool Vyp(string name)
		{
			return f1D<mIKp.QIK2>().ContainsKey(name);
		}

		public object byz(string name)
		{
			return f1D<mIKp.QIK2>().AIlN(name);
		}

		public virtual string ELvT(string name)
		{
			return f1D<mIKp.QIK2>().GIlc(name);
		}

		/// <summary>
		/// Returns true for every name, including null, without consulting the model.
		/// </summary>
		public bool c1x(string name)
		{
			return true;
		}

		public bool e1r()
		{
			return global::Quaratia.Platform.PlatformEnumExtensions.Text(f1D<mIKp.QIK2>().StaticFields);
		}

		public bool g1g()
		{
			return global::Quaratia.Platform.PlatformEnumExtensions.Ix(f1D<mIKp.QIK2>().StaticFields);
		}

		/// <summary>
		/// The cast throws InvalidCastException when the argument is not an ogZ; a null argument
		/// passes through as a null proxy.
		/// </summary>
		public static iyJ M1N(object proxy)
		{
			return new iyJ.ProxyModelObject((EgS.ogZ)proxy);
		}

        private class ProxyModelObject : iyJ
        {
            /// <summary>
            /// Passes a null model, so this instance relies on its overrides rather than on model
            /// lookups.
            /// </summary>
            public ProxyModelObject(EgS.ogZ proxy) : base(null, proxy, "")
			{
			}

			public override IEnumerable<string> SLvH()
			{
				yield break;
			}

			public override string ELvT(string name)
			{
				return "";
			}
        }
    }
}
