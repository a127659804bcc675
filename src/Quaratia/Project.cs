/*
 * Opens, creates and commits a project file and keeps a per-package status map current for the
 * open document. pqqK opens a file and resets the status maps. When NqnW() holds, it also starts
 * two timers; ticks on aqcI run oqqW on a background task, and XqqZ stops both timers. Status
 * entries live in three maps: vqcn holds the current entries, qqcY holds a pending set only while
 * a refresh is under way, and yqcy caches entries rebuilt from the repository, which Mqqw checks
 * first. qqqU compares the pending map with the current one, queues StatusChanged actions in gqcc,
 * hands them to xqq6 and makes the pending map current.
 */
using System;
using System.Collections.Generic;
namespace gD8
{
	public partial class eDa
	{
		public partial class tFx
		{
			/// <summary>
			/// The pending map qqcY must be non-null on entry, since both loops read it. On exit
			/// its contents become vqcn and it is set back to null. With a false, RqYr gets false
			/// and no nullable value; with a true, GqYM's result is passed both plain and as the
			/// nullable.
			/// </summary>
			public void qqqU(bool a)
			{
				qqqd(string.Concat(fraD.xraI.qESJ(361468), a.ToString()));
				if (a)
				{
					bool c = GqYM();
					RqYr(c, new System.Nullable<bool>(c));
				}
				else
				{
					RqYr(false, default(System.Nullable<bool>));
				}
				bool b = kqcu.GYHu();
				// A package is queued when it is missing from the pending map or ygZK reports a
				// difference against its pending entry. With b true, it is also queued when its
				// cached yqcy entry reports a difference against it. The document's own package is
				// skipped in this loop.
				foreach (otd.Pt3 f in vqcn.Values)
				{
					if (f.PackageId == Uqc7.agK7().PackageId)
					{
						continue;
					}
					otd.Pt3 l;
					otd.Pt3 i;
					if (!qqcY.TryGetValue(f.PackageId, out l) || f.ygZK(l) || (b && yqcy.TryGetValue(f.PackageId, out i) && i.ygZK(f)))
					{
						gqcc.Add(new ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>(f.PackageId, Quaratia.DocumentModel.Saving.TeamPackageAction.StatusChanged));
						if (b)
						{
							// With b true the cache entry is rebuilt from the repository, so later
							// Mqqw lookups return the rebuilt entry.
							yqcy[f.PackageId] = DqqL(f.PackageId, f.zgPI().OYDV());
						}
					}
				}
				// Ids produced by i2ET from the pending and current key sets are queued too. With
				// b true, their cache entries are rebuilt through Mqqw, which still reads the
				// pending map here because qqcY is not yet null.
				foreach (System.Guid n in FHt.jHD.i2ET<System.Guid>(qqcY.Keys, vqcn.Keys))
				{
					gqcc.Add(new ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>(n, Quaratia.DocumentModel.Saving.TeamPackageAction.StatusChanged));
					if (b)
					{
						yqcy[n] = DqqL(n, Mqqw(n).zgPI().OYDV());
					}
				}
				hqnh(false);
				// Actions go to xqq6 only when F2en accepts the queue; the queue is cleared below
				// either way.
				if (FHt.jHD.F2en<ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>>(gqcc))
				{
					xqq6(new dDZ.YDB(gqcc, false));
				}
				// vqcn gets a new dictionary built from the pending entries, so clearing the qqcY
				// reference leaves vqcn filled.
				vqcn = new System.Collections.Generic.Dictionary<System.Guid, otd.Pt3>(qqcY);
				gqcc.Clear();
				qqcY = null;
				JqqS();
				OqYA(true);
			}
			/// <summary>
			/// Builds an entry from the repository item for package a and path b. The entry is
			/// marked Unsafe when HgZG holds for the id, or when the item is local and either NYpW
			/// or fYpT holds.
			/// </summary>
			private otd.Pt3 DqqL(System.Guid a, string[] b)
			{
				bool c = Dqnm().HgZG(a);
				global::Quaratia.Repository.RepositoryItem f = HqnK().PYHa(a, b, Eqns(), c);
				otd.Pt3 e = new otd.Pt3();
				e.RgPE(f);
				e.PackageId = a;
				if (c || (f.qYDz().IsLocal && (f.qYDz().NYpW() || f.qYDz().fYpT())))
				{
					e.CgPn(Quaratia.DocumentModel.Saving.Team.TeamLockType.Unsafe);
				}
				return e;
			}
			/// <summary>
			/// Never returns null. An id found in neither the pending map (while set) nor the
			/// current map yields a placeholder whose repository item is New with lock type None.
			/// The placeholder is not stored, so each miss builds a new one.
			/// </summary>
			public otd.Pt3 pqqo(System.Guid a)
			{
				otd.Pt3 c;
				if (qqcY != null)
				{
					qqcY.TryGetValue(a, out c);
				}
				else
				{
					vqcn.TryGetValue(a, out c);
				}
				if (c != null)
				{
					return c;
				}
				otd.Pt3 e = new otd.Pt3();
				e.PackageId = a;
				global::Quaratia.Repository.RepositoryItem g = new global::Quaratia.Repository.RepositoryItem();
				g.DYDW(Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState.New);
				jjX.RepositoryInformation j = new jjX.RepositoryInformation();
				j.SetLockType(Quaratia.Platform.Storage.RevisionTracking.RepositoryLockType.None);
				g.IYpr(j);
				e.RgPE(g);
				return e;
			}
			/// <summary>
			/// Opens file a and returns true on success; on failure b carries the message. The
			/// DisposableAction built from xqnJ and DqcS is disposed on every exit path.
			/// </summary>
			public bool pqqK(string a, out string b, bool c = false)
			{
				Aj8.tja m = HqnK();
				if (m != null)
				{
					m.Reset();
				}
				Disposal.DisposableAction k = Disposal.DisposableAction.Set(new sHu.JHH<bool>(xqnJ), DqcS);
				try
				{
					// Any file already open is closed first.
					yqqf();
					Disposal.DisposableAction j = Uqc7.SuspendChangeTracking();
					try
					{
						// A failed open reports false through IqnZ and returns; the finally blocks
						// still dispose the change-tracking suspension and k.
						if (!sqY6(a, out b, true))
						{
							IqnZ(false);
							return false;
						}
						SqYF();
						// A fresh empty pending map is in place while RqYr runs, and whatever it
						// holds afterwards becomes vqcn. The cache is emptied so no entry from an
						// earlier file remains.
						qqcY = new System.Collections.Generic.Dictionary<System.Guid, otd.Pt3>();
						gqcc.Clear();
						bool o = false;
						System.Nullable<bool> e = default(System.Nullable<bool>);
						RqYr(o, e);
						vqcn = new System.Collections.Generic.Dictionary<System.Guid, otd.Pt3>((System.Collections.Generic.IDictionary<System.Guid, otd.Pt3>)qqcY);
						qqcY = null;
						yqcy.Clear();
						IqnZ(true);
						Uqc7.KgoF();
					}
					finally
					{
						if (j != null)
						{
							((System.IDisposable)j).Dispose();
						}
					}
					Uqc7.agK7().Sitemap.YgJL();
					Uqc7.agK7().Sitemap.TgJh();
					Uqc7.agK7().Region.YgJL();
					Uqc7.agK7().Region.TgJh();
					// Runs only when the caller asks for it and the current save version is below the
					// stored threshold; the document is saved and then reloaded.
					if (c && Uqc7.CurrentSaveVersion < xiV.HiK.B2mk)
					{
						Uqc7.Cgod();
						Uqc7.jgo9(true);
						Uqc7.agK7().IsMarked = true;
						SaveDesignDocument();
						System.IO.Stream f = Eqns().BF6H(bqcg);
						try
						{
							if (f != null)
							{
								CRD.DesignDocument l = (CRD.DesignDocument)vlv.Wlh.Load(HfI.sf9.F2yx(f), 96d, false);
								xqY5(l, bqcg.Path, Eqns());
							}
						}
						finally
						{
							if (f != null)
							{
								f.Dispose();
							}
						}
					}
					JqqS();
					// Background refresh is set up only when NqnW holds. A null wYap result ends
					// the open with a message in b and false, before Eqns().Save() runs.
					if (NqnW())
					{
						Aj8.tja i = HqnK();
						if (i.wYap() == null)
						{
							b = DfF.nf1.i2JE(fraD.xraI.qESJ(361502));
							return false;
						}
						i.MYVJ(new System.EventHandler<C5a.j5B<int>>(XqqT));
						System.Threading.Tasks.Task.Factory.StartNew(new System.Action(oqqW));
						// aqcI is created with the value SYVR returns and runs TqqP, while fqcE is
						// created with 2000 and runs dqqN. XqqT later passes new values to aqcI.
						aqcI = B7o.O78.pq5x(i.SYVR(), true, new System.EventHandler(TqqP), fraD.xraI.qESJ(361614), true);
						fqcE = B7o.O78.pq5x(2000d, true, new System.EventHandler(dqqN), fraD.xraI.qESJ(361650), true);
					}
					Eqns().Save();
					return true;
				}
				finally
				{
					if (k != null)
					{
						((System.IDisposable)k).Dispose();
					}
				}
			}
			/// <summary>
			/// Does nothing when no file is open. Otherwise it closes the file, clears the current
			/// file through mqnx and drops the path in Eqcj.
			/// </summary>
			public void yqqf()
			{
				if (Eqns() == null)
				{
					return;
				}
				Eqns().Close(false);
				Fqq5();
				mqnx(null);
				Eqcj = null;
			}
			/// <summary>
			/// Stops aqcI, passes it the event's value through YFxK and starts it again. Nothing
			/// happens before pqqK has created the timer or after XqqZ has disposed it.
			/// </summary>
			private void XqqT(object a, C5a.j5B<int> b)
			{
				if (aqcI != null)
				{
					aqcI.Stop();
					aqcI.YFxK(b.Value);
					aqcI.Start();
				}
			}
			/// <summary>
			/// Undoes the timer setup from pqqK; the cache is cleared and XqqT unhooked only when
			/// aqcI exists.
			/// </summary>
			public void XqqZ()
			{
				if (aqcI != null)
				{
					aqcI.Dispose();
					aqcI = null;
					yqcy.Clear();
					HqnK().OYV4(new System.EventHandler<C5a.j5B<int>>(XqqT));
				}
				if (fqcE != null)
				{
					fqcE.Stop();
					fqcE.bFxY(new System.EventHandler(dqqN));
					fqcE.Dispose();
				}
			}
			public bool eqnM()
			{
				return Tqc5;
			}
			public void Lqna(bool a)
			{
				Tqc5 = a;
			}
			/// <summary>
			/// A tick starts no work while VqnL holds, DqcS is set or the flag from Lqna is true.
			/// </summary>
			private void TqqP(object a, System.EventArgs b)
			{
				if (VqnL() || DqcS || eqnM())
				{
					return;
				}
				System.Threading.Tasks.Task.Factory.StartNew(new System.Action(oqqW));
			}
			/// <summary>
			/// Runs on a pool thread. Any exception sets TqcJ, so a later run whose GYHu check
			/// holds first clears the cache and calls dqqQ with FYVF's result. Xqn4 runs when the
			/// task from cYH1 finishes.
			/// </summary>
			private void oqqW()
			{
				try
				{
					if (TqcJ && HqnK().GYHu())
					{
						yqcy.Clear();
						dqqQ(HqnK().FYVF());
					}
					System.Threading.Tasks.Task<bool> a = HqnK().cYH1();
					if (a != null)
					{
						a.ContinueWith(new System.Action<System.Threading.Tasks.Task<bool>>(Xqn4));
					}
					Eqns().Save();
				}
				catch (Exception)
				{
					TqcJ = true;
				}
			}
			/// <summary>
			/// Lookup order is the cache, then the pending or current map, then a placeholder; the
			/// result is never null.
			/// </summary>
			public otd.Pt3 Mqqw(System.Guid a)
			{
				otd.Pt3 c;
				if (yqcy.TryGetValue(a, out c))
				{
					return c;
				}
				return pqqo(a);
			}
			public Quaratia.Platform.IconModifierType lqqM(System.Guid a)
			{
				return Mqqw(a).ygZf();
			}
			/// <summary>
			/// When RgZW holds, the user id comes from VYDf with NYDh as fallback email; otherwise
			/// it comes from the repository item's AYpD with IYpa as fallback email. If tqy0 finds
			/// no login, a new one carrying only that email is used instead.
			/// </summary>
			public System.ValueTuple<System.Guid, zOY.UserLoginInfo> Yqqa(System.Guid a)
			{
				otd.Pt3 b;
				if (!yqcy.TryGetValue(a, out b))
				{
					b = pqqo(a);
				}
				System.Guid c;
				zOY.UserLoginInfo d;
				if (b.RgZW())
				{
					c = b.zgPI().VYDf();
					zOY.UserLoginInfo e = B76.u7H.tqy0(c);
					if (e == null)
					{
						e = new zOY.UserLoginInfo();
						e.email = b.zgPI().NYDh();
					}
					d = e;
				}
				else
				{
					c = b.zgPI().qYDz().AYpD();
					zOY.UserLoginInfo f = B76.u7H.tqy0(c);
					if (f == null)
					{
						f = new zOY.UserLoginInfo();
						f.email = b.zgPI().qYDz().IYpa();
					}
					d = f;
				}
				HqnK().vYHj(c, d.modifiedOn);
				return new System.ValueTuple<System.Guid, zOY.UserLoginInfo>(c, d);
			}
			/// <summary>
			/// Creates project file a in folder c, sets it up for user e with shortcut f, commits
			/// it and returns the full path. The path joins c with a followed by the extension bYVr
			/// gives for d.
			/// </summary>
			public string rqqH(string a, string b, string c, Quaratia.Platform.ShortcutFileType d, Quaratia.User e, string f = null)
			{
				tFx l = this;
				ttG.qtq m = new ttG.qtq((SzW.rz2)Uqc7.agK7());
				m.egZq(a);
				m.WorkspaceName = b;
				m.sgZJ(d);
				l.UqnU(m);
				string g;
				try
				{
					// Eqcj and the current file stay set only during this call. The outer finally
					// clears both, which is why the path is copied to g before that finally runs.
					Eqcj = System.IO.Path.Combine(c, string.Concat(a, Aj8.tja.bYVr(d)));
					tFx n = this;
					UfB.If0 o = new UfB.If0(System.IO.File.Create(Eqcj), Quaratia.IO.AccessMode.ReadWrite, true);
					UfB.If0 i;
					UfB.If0 j = o;
					n.mqnx(o);
					i = j;
					try
					{
						Disposal.DisposableAction k = HqnK().jYa0();
						try
						{
							HqnK().RYHO(Eqns(), e, f);
							Uqc7.UghT(System.EventArgs.Empty);
							Dqnm().DocumentSettings = Uqc7.DocumentSettings;
							Uqc7.Cgod();
							SaveDesignDocument();
							Uqc7.jgo9(true);
							Uqc7.Nghp();
							JqYo();
							GqYy();
							Aj8.tja p = HqnK();
							UfB.If0 r = Eqns();
							string s = fraD.xraI.qESJ(361672);
							object[] t = new object[2];
							t[0] = a;
							object[] v = t;
							int w = 1;
							string x;
							// The commit message is formatted from a and a second text that is
							// non-empty only for TeamLib files.
							if (d != Quaratia.Platform.ShortcutFileType.TeamLib)
							{
								x = "";
							}
							else
							{
								x = fraD.xraI.qESJ(361748);
							}
							v[w] = x;
							p.Commit(r, DfF.nf1.K2JI(s, t));
							OqYA(true);
						}
						finally
						{
							if (k != null)
							{
								((System.IDisposable)k).Dispose();
							}
						}
					}
					finally
					{
						if (i != null)
						{
							((System.IDisposable)i).Dispose();
						}
					}
					g = Eqcj;
				}
				finally
				{
					Eqcj = null;
					mqnx(null);
				}
				return g;
			}
			/// <summary>
			/// Writes a new project file with no open document. Settings built with a null document
			/// are saved into the stream from U2FR, then RYHO runs on a fresh tja, and V2S5
			/// finishes with Xqcq and Jqc2. The object parameters are cast to string, so a
			/// non-string value throws InvalidCastException.
			/// </summary>
			public static void GetTeamProject(object projectName, object workspaceName, object filePath, Quaratia.User login = null, string shortcut = null, Quaratia.Platform.ShortcutFileType fileType = Quaratia.Platform.ShortcutFileType.Unknown)
			{
				ttG.qtq g = new ttG.qtq((SzW.rz2)null);
				g.egZq((string)projectName);
				g.WorkspaceName = (string)workspaceName;
				g.sgZJ(fileType);
				ttG.qtq a = g;
				UfB.If0 b = new UfB.If0(System.IO.File.Create((string)filePath), Quaratia.IO.AccessMode.ReadWrite, true);
				try
				{
					UfB.If0 i = b;
					string[] j = Wqc6;
					Aj8.tja c;
					System.Nullable<System.DateTime> d;
					d = default(System.Nullable<System.DateTime>);
					System.IO.Stream e = HfI.sf9.b2ys(i.U2FR(j, d));
					try
					{
						Qzj.ezw k = new Qzj.ezw(a, null);
						k.Gn7W(false);
						k.kn7T(b);
						k.Dn7n();
						vlv.Wlh.Save(k, e);
					}
					finally
					{
						if (e != null)
						{
							e.Dispose();
						}
					}
					c = new Aj8.tja();
					Disposal.DisposableAction f = c.jYa0();
					try
					{
						c.RYHO(b, login, shortcut);
					}
					finally
					{
						if (f != null)
						{
							((System.IDisposable)f).Dispose();
						}
					}
					Ofa.hfZ.V2S5(b, Xqcq, Jqc2);
				}
				finally
				{
					if (b != null)
					{
						((System.IDisposable)b).Dispose();
					}
				}
			}
			/// <summary>
			/// Saves the document and gathers paths for the given ids through PqqV, adding Xqcq's
			/// path when ugTI holds. It commits them with the message and lock choice, then
			/// refreshes status through RqYr with false and no value before calling GqYI.
			/// </summary>
			public void Commit(System.Collections.Generic.IEnumerable<System.Guid> commitIds, string logMessage, Otu.jt6 dDocSyncReport, bool releaseLocalLocks)
			{
				qqqd(fraD.xraI.qESJ(361770));
				SaveDesignDocument();
				System.Collections.Generic.List<string[]> a = PqqV(commitIds);
				global::Storage.FileKey b;
				if (dDocSyncReport.ugTI())
				{
					System.Collections.Generic.List<string[]> d = a;
					b = Xqcq;
					d.Add(b.Path);
				}
				FqYD();
				HqnK().Commit(a, Eqns(), logMessage, releaseLocalLocks);
				BqY3();
				tFx e = this;
				bool f = false;
				System.Nullable<bool> c;
				c = default(System.Nullable<bool>);
				e.RqYr(f, c);
				GqYI(commitIds);
				qqqd(fraD.xraI.qESJ(361816));
			}
		}
	}
}
