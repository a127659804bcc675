namespace qoX
{
	public partial class Dop
	{
		// The shared lambdas of Dop.cs.
		private sealed class apq
		{
			public static readonly apq jfs = new apq();

			// A stored version entry is named by its version, the last part of its path.
			internal string jgg(XVU.lVX entry) => Wgh.zgc.Last<string>(entry.Key.Path);
			internal System.Guid jgh(vzf.wzO package) => package.PackageId;
		}

		/// <summary>
		/// Starts collecting load errors instead of throwing them. Returns null, leaving any current
		/// list untouched, when collection is already active or in the debug mode that lets errors
		/// through (a3j.f3C.fTGa); the caller's using block then disposes nothing.
		/// </summary>
		public System.IDisposable W0db(bool throwErrors = true)
		{
			if (HasCollectedItems || a3j.f3C.fTGa())
			{
				return null;
			}
			entryList = new System.Collections.Generic.List<MelsaVan.Packages.PackageException>();
			return new Disposables.DisposableAction(() => EndCollecting(throwErrors), null);
		}

		/// <summary>
		/// Ends error collection. One collected error is raised as itself, several are wrapped
		/// together; nothing is raised when throwErrors is false or the list is empty. The list is
		/// always cleared afterwards.
		/// </summary>
		private void EndCollecting(bool throwErrors)
		{
			System.Collections.Generic.List<MelsaVan.Packages.PackageException> errors = entryList;
			entryList = null;
			if (throwErrors && errors.Count > 0)
			{
				if (errors.Count != 1)
				{
					throw new MelsaVan.PackageManagement.PackageManagerException(errors);
				}
				throw errors[0];
			}
		}

		/// <summary>
		/// The load errors collected so far while W0db's scope is open, null outside it (build A's
		/// IymE.DyhL). HNo.hNY.Generate adds them to its own report.
		/// </summary>
		public System.Collections.Generic.IReadOnlyList<MelsaVan.Packages.PackageException> CollectedErrors()
		{
			return entryList;
		}

		/// <summary>
		/// Copies the stored entries of the packages from source into this file (build A's
		/// IymE.jyhb, build B's eDa.CopyPackagesFrom). A package found in idMap is stored under its
		/// new id; its package data is read, given the new owner id, has its package references
		/// moved through pageMap, and is written back. Every other entry is copied byte for byte.
		/// Load errors are collected while W0db's scope is open, so one bad entry does not stop the
		/// rest.
		/// </summary>
		public void w0dF(Dop source, System.Collections.ICollection packages, System.Collections.Generic.IDictionary<System.Guid, System.Guid> idMap, System.Collections.Generic.Dictionary<System.Guid, System.Guid> pageMap)
		{
			lock (syncRoot)
			{
				using (W0db(true))
				{
					foreach (vzf.wzO package in packages)
					{
						foreach (ewT.ItemReference entry in Wgh.zgc.ITqD<ewT.ItemReference>(source.g09R().FseT(package.PackageId, default(System.Guid), null)))
						{
							ewT.ItemReference target = entry;
							// Entries of packages absent from idMap keep their original key here.
							if (idMap.ContainsKey(package.PackageId))
							{
								target = entry.Copy(idMap[package.PackageId]);
							}
							using (System.IO.Stream input = source.g09R().Dset(entry))
							{
								if (entry.Name == wxDc.FxDB.bJku(215234) && HasMinimumLength(input))
								{
									using (System.IO.Stream reader = KVB.pVo.jT39(input))
									using (System.IO.Stream writer = KVB.pVo.pT3d(g09R().Create(target)))
									{
										zzz.yzm document;
										try
										{
											document = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(reader, 96d, false);
										}
										catch (MelsaVan.Packages.PackageException ex)
										{
											ex.PackageId = package.PackageId;
											ex.SetFriendlyMessage(package.rmhH());
											if (HasCollectedItems)
											{
												entryList.Add(ex);
												continue;
											}
											throw;
										}
										// Package references are moved only when the data's own
										// package id is in idMap.
										if (idMap.ContainsKey(document.jmyG()))
										{
											document.zmyE(idMap[document.jmyG()]);
											zzz.yzm.RemapPackageIds(document, pageMap);
										}
										global::Quaratia.Platform.ObjectPersistence.Save(document, writer);
									}
									continue;
								}
								using (System.IO.Stream output = g09R().Create(target))
								{
									input.CopyTo(output);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A refresh resets the document name, so the name and the IsModified flag are captured
		/// first and restored afterwards.
		/// </summary>
		public void o0d9()
		{
			lock (syncRoot)
			{
				bool modified = IsModified;
				string name = Q09P().Name;
				ApplyDocumentChange(Quaratia.DocumentModel.Saving.DocumentChangeAction.Refresh, false, false);
				IsModified = modified;
				Q09P().Name = name;
			}
		}

		// The ids e0dc captures for the j0dN save filter; null outside an e0dc scope.
		private System.Collections.Generic.IEnumerable<System.Guid> keptPackageIds;

		/// <summary>
		/// Removes every package from the document except the ids returned by GetKeptPackageIds.
		/// </summary>
		public void h0d5()
		{
			System.Collections.Generic.IEnumerable<System.Guid> kept = GetKeptPackageIds();
			foreach (System.Guid id in Wgh.zgc.ITqD<System.Guid>(Wgh.zgc.FTuY<System.Guid>(Wgh.zgc.Select<vzf.wzO, System.Guid>(Q09P().Dm0R(), new YgM.igb<vzf.wzO, System.Guid>(apq.jfs.jgh)), kept)))
			{
				Q09P().im0x(id);
			}
		}

		/// <summary>
		/// Deletes stored files the document no longer uses (the readable twin's
		/// DeleteObsoleteFiles, build A's Oyhm). With removeOrphans, every stored package that has
		/// no entry in the document goes. For files older than version 9.0, every stored file whose
		/// name is one of the four NmG.DsA4 style and field set names or the old style sheet name
		/// has its whole package deleted; a null version skips that step.
		/// </summary>
		public void K0dU(bool removeOrphans = false)
		{
			if (removeOrphans)
			{
				// The ids are read into a list first, so deleting does not change the sequence
				// being walked.
				foreach (System.Guid id in Wgh.zgc.ITqD<System.Guid>(g09R().zsey()))
				{
					if (Q09P().Wm04(id) == null)
					{
						g09R().Delete(id, null);
					}
				}
			}
			if (Q09Q() == null)
			{
				return;
			}
			if (!(Q09Q() < iNq.lN7.LTbc))
			{
				return;
			}
			Jr9.brh<string> obsoleteNames = new Jr9.brh<string>(hmT.NmG.DsA4);
			obsoleteNames.Add(wxDc.FxDB.bJku(313626));
			foreach (ewT.ItemReference entry in Wgh.zgc.ITqD<ewT.ItemReference>(g09R().wses()))
			{
				if (obsoleteNames.Contains(entry.Name))
				{
					g09R().Delete(entry.PackageId, null);
				}
			}
		}

		/// <summary>
		/// The path a package's part goes under for the team (the readable twin's
		/// GetHtmlFileHashAndExtension, build B's GetEntryNameParts): a shared condition by its
		/// type name alone, without the marker; any other package by its 32-digit id and the
		/// package part name.
		/// </summary>
		private static string[] i0df(System.Guid packageId, object typeName)
		{
			if ((string)typeName == wxDc.FxDB.bJku(292044))
			{
				return new string[] { hmT.NmG.hsAB(typeName) };
			}
			return new string[] { packageId.ToString(wxDc.FxDB.bJku(50340)), wxDc.FxDB.bJku(215234) };
		}

		// The page ids, the master tree ids and the document's own package ids.
		private System.Collections.Generic.IEnumerable<System.Guid> GetKeptPackageIds()
		{
			Jr9.brh<System.Guid> ids = new Jr9.brh<System.Guid>();
			if (Q09P() != null)
			{
				ids.UnionWith(Q09P().AllPageFolderIds);
				ids.UnionWith(Q09P().AllMasterFolderIds);
				ids.UnionWith(Q09P().DocumentFolderIds);
			}
			return ids;
		}

		private Disposables.DisposableAction e0dc()
		{
			keptPackageIds = GetKeptPackageIds();
			return new Disposables.DisposableAction(() => keptPackageIds = null, null);
		}

		/// <summary>
		/// Permissive when no id set has been captured or the value is not a Guid; only parsed ids
		/// are tested against the set.
		/// </summary>
		private bool j0dN(string value)
		{
			System.Guid id;
			if (keptPackageIds == null || !System.Guid.TryParse(value, out id))
			{
				return true;
			}
			return Wgh.zgc.zT4Q<System.Guid>(keptPackageIds, id);
		}

		// Every stored entry of each kept package, then the root parts.
		private System.Collections.Generic.IEnumerable<ewT.ItemReference> V0dS()
		{
			foreach (System.Guid id in GetKeptPackageIds())
			{
				foreach (ewT.ItemReference entry in g09R().Kseh(id))
				{
					yield return entry;
				}
			}
			foreach (ewT.ItemReference entry in g09R().RseM())
			{
				yield return entry;
			}
		}

		public void Close()
		{
			lock (syncRoot)
			{
				// The document is released before the store itself is closed, so this order matters.
				B0dT(null, Quaratia.DocumentModel.Saving.DocumentChangeAction.FileLoad, false, false);
				ReleaseFileLock();
				g09R().Close();
				FileName = "";
			}
		}
	}
}
