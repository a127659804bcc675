namespace qoX
{
	public partial class Dop
	{
		public partial class Y9a
		{
			// Cached key selectors of the style, field and variable merges in Dop.9.cs.
			private sealed class aon
			{
				public static readonly aon izg = new aon();
				public static YgM.igb<gmu.Cmq, System.Guid> jan;
				public static YgM.igb<HxxX.lxxp, System.Guid> jao;
				public static YgM.igb<HxxX.lxxp, System.Guid> jap;
				public static YgM.igb<Rxx1.cxx5, System.Guid> jaq;
				public static YgM.igb<Rxx1.cxx5, System.Guid> jas;
				public static YgM.igb<MxHm.ItemType, System.Guid> jat;
				public static YgM.igb<MxHm.ItemType, System.Guid> jau;
				public static YgM.igb<nxH2.NameManager, System.Guid> jav;
				public static YgM.igb<XmI.zm1, System.String> jaw;

				internal System.Guid jcb(gmu.Cmq set) => set.EmsJ();
				internal System.Guid jcc(HxxX.lxxp style) => style.Id;
				internal System.Guid jcd(HxxX.lxxp style) => style.Id;
				internal System.Guid jce(Rxx1.cxx5 style) => style.Id;
				internal System.Guid jcf(Rxx1.cxx5 style) => style.Id;
				internal System.Guid jcg(MxHm.ItemType field) => field.EmsJ();
				internal System.Guid jch(MxHm.ItemType field) => field.EmsJ();
				internal System.Guid jcj(nxH2.NameManager entry) => entry.EmsJ();
				// Global variables are keyed by name.
				internal System.String jck(XmI.zm1 variable) => variable.Name;
			}

			// The end of an evme batch (Dop.6.cs): the store transaction closes, and a Wvmc call
			// deferred while the batch was open runs now.
			private sealed class aov
			{
				public Dop.Y9a jdo;
				public System.IDisposable transaction;

				internal void jdp()
				{
					transaction.Dispose();
					jdo.yvBS = false;
					if (jdo.PvBn)
					{
						jdo.PvBn = false;
						jdo.Wvmc(true);
					}
				}
			}

			// Clones the adaptive view sets into the saved document (MelsaVan.Developer.cs).
			private sealed class apg
			{
				public wxsG.ixs8 dDocTemp;

				internal gmu.Cmq jeu(gmu.Cmq set) => (gmu.Cmq)set.Xmsh(dDocTemp, false);
			}

			// Clones the source styles into the target document (evW7).
			private sealed class aph
			{
				public wxsG.ixs8 dDocTemp;

				internal HxxX.lxxp jev(HxxX.lxxp style) => (HxxX.lxxp)style.Xmsh(dDocTemp, false);
				internal HxxX.lxxp jew(HxxX.lxxp style) => (HxxX.lxxp)style.Xmsh(dDocTemp, false);
				internal Rxx1.cxx5 jex(Rxx1.cxx5 style) => (Rxx1.cxx5)style.Xmsh(dDocTemp, false);
				internal Rxx1.cxx5 jez(Rxx1.cxx5 style) => (Rxx1.cxx5)style.Xmsh(dDocTemp, false);
			}

			// Keeps the first item of each name (svWd); the set is cleared between lists.
			private sealed class api
			{
				public System.Collections.Generic.HashSet<System.String> hash;

				internal bool jfa(MxHm.ItemType field) => hash.Add(field.Name);
				internal bool jfb(MxHm.ItemType field) => hash.Add(field.Name);
				internal bool jfc(nxH2.NameManager entry) => hash.Add(entry.Name);
			}

			// Clones the source variables into the target document (OvWH).
			private sealed class apk
			{
				public wxsG.ixs8 dDocTemp;

				internal XmI.zm1 jfd(XmI.zm1 variable) => (XmI.zm1)variable.Xmsh(dDocTemp, false);
			}

			// State of the three-way merge lvWF.
			private sealed class apl<TItem, TKey> where TItem : pxsC.gxsT
			{
				public System.Collections.Generic.List<TItem> myList;
				public System.Collections.Generic.List<TItem> oldList;
				public YgM.igb<TItem, TKey> selector;
				public bgW.igS<TItem, TItem, bool> isSame;
				public System.Collections.Generic.List<TKey> myIds;

				internal int jfe(TKey id) => myIds.IndexOf(id);

				internal ahg<int, TItem> jff(int position) => new ahg<int, TItem>(position, myList[position]);

				// Pairs a current-only item with its original copy (default when original lacks it).
				internal ahh<ahg<int, TItem>, TItem> jfg(ahg<int, TItem> entry)
				{
					TKey id = selector.Invoke(entry.Item);
					TItem original = default(TItem);
					foreach (TItem item in oldList)
					{
						if (System.Collections.Generic.EqualityComparer<TKey>.Default.Equals(selector.Invoke(item), id))
						{
							original = item;
							break;
						}
					}
					return new ahh<ahg<int, TItem>, TItem>(entry, original);
				}

				// A current-only item is kept when it was added on the current side or changed
				// there; one left unchanged against original was deleted by incoming.
				internal bool jfh(ahh<ahg<int, TItem>, TItem> x) => x.Original == null || !isSame.Invoke(x.Original, x.Entry.Item);
			}

			private sealed class apo<TItem, TKey> where TItem : pxsC.gxsT
			{
				public static readonly apo<TItem, TKey> jfl = new apo<TItem, TKey>();
				public static YgM.igb<ahh<ahg<int, TItem>, TItem>, System.Collections.Generic.KeyValuePair<int, TItem>> jfm;
				public static YgM.igb<System.Collections.Generic.KeyValuePair<int, TItem>, int> jfn;
				public static YgM.igb<System.Collections.Generic.KeyValuePair<int, TItem>, TItem> jfo;

				internal System.Collections.Generic.KeyValuePair<int, TItem> jfp(ahh<ahg<int, TItem>, TItem> x) => new System.Collections.Generic.KeyValuePair<int, TItem>(x.Entry.Index, x.Entry.Item);
				internal int jfq(System.Collections.Generic.KeyValuePair<int, TItem> pair) => pair.Key;
				internal TItem jfr(System.Collections.Generic.KeyValuePair<int, TItem> pair) => pair.Value;
			}
		}
	}
}
