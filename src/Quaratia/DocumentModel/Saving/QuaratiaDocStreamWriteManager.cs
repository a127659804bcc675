/*
 * Loads, copies, saves and prunes document packages in package storage, serializing most
 * operations on the lock object held in H09z. A write session, opened with OpenWriteSession and
 * closed by disposing its result, sets C0Hx to a fresh list; while it is open, compatibility
 * exceptions from loading or copying are added to that list instead of being rethrown, and closing
 * the session can raise them together. Saving goes from SaveDocument through SavePackages, which
 * writes one ProtoBreader stream per package and records the root id in Y0Hh. When Team is
 * started, the saved file names are also uploaded.
 */
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Saving;
using ICSharpCode.SharpZipLib.GZip;
using OctoMiscLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Quaratia.Versioning;
using FormatVersion = System.Version;

namespace Quaratia.DocumentModel.Saving
{
	public partial class QuaratiaDocStreamWriteManager : QuaratiaDocStreamManager, IDisposable
	{
		/// <summary>
		/// Returns null when a session is already open or LiveSession is active, so `using` on the
		/// result then does nothing and the outer session keeps its collected exceptions.
		/// </summary>
		public IDisposable OpenWriteSession(bool throwEx = true)
		{
			if (this.IsWriteSessionOpen())
			{
				return null;
			}
			if (!LiveSession.IsActive())
			{
				this.C0Hx = new List<QuaratiaFsStreamNoCompatibilityException>();
				return new AggregateDisposable(() => this.StopWriteSession(throwEx), null);
			}
			return null;
		}

		public IReadOnlyList<QuaratiaFsStreamNoCompatibilityException> GetAndStopWriteExceptions()
		{
			return this.C0Hx;
		}

		private void StopWriteSession(bool throwEx)
		{
			// With one collected exception that exception is raised itself; with two or more they
			// are wrapped in one aggregate. When throwEx is false they are dropped.
			if (throwEx && Enumerable.Any<QuaratiaFsStreamNoCompatibilityException>(this.C0Hx))
			{
				if (Enumerable.Count<QuaratiaFsStreamNoCompatibilityException>(this.C0Hx) == 1)
				{
					ExceptionHelper.Raise(Enumerable.First<QuaratiaFsStreamNoCompatibilityException>(this.C0Hx));
				}
				else
				{
					ExceptionHelper.Raise(new AggregateQuaratiaFsStreamNoCompatibilityException(this.C0Hx));
				}
			}
			this.C0Hx = null;
		}

		/// <summary>
		/// On a compatibility failure the exception gets the package id and its file path (or null
		/// when no entry is found) before it is either rethrown or, inside a write session,
		/// collected with null returned.
		/// </summary>
		public QuaratiaPackage CreateDocumentHtml(Guid packageId, bool loadSubPackages = true, PackageLoadOptions options = null, Guid sharedPkgToCheck = default(Guid), QuaratiaPackage parent = null)
		{
			object @lock = this.H09z;
			lock (@lock)
			{
				try
				{
					return this.LoadPackageCore(packageId, sharedPkgToCheck, loadSubPackages, options, parent);
				}
				catch (QuaratiaFsStreamNoCompatibilityException ex)
				{
					ex.PackageId = packageId;
					ex.BindFileName(this.GetDocument()?.FindEntry(packageId)?.GetFilePath());
					if (!this.IsWriteSessionOpen())
					{
						throw;
					}
					this.C0Hx.Add(ex);
					return null;
				}
			}
		}

		public QuaratiaPackage CreateDocumentHtml(Guid packageId, string filePath)
		{
			bool flag = true;
			Guid sharedPkgToCheck = default(Guid);
			return this.CreateDocumentHtml(packageId, flag, null, sharedPkgToCheck, null);
		}

		public PackageNode UpdateDocumentHtml(Stream src, QuaratiaPackage dest, bool needException, PackageLoadOptions options = null)
		{
			return this.ReadDocumentHtml(src, dest, needException, options, null);
		}

		/// <summary>
		/// Monitor.Enter with a ref flag lets the finally block release the lock only if it was
		/// really taken.
		/// </summary>
		public void Refresh()
		{
			object @lock = this.H09z;
			bool flag = false;
			string name;
			try
			{
				Monitor.Enter(@lock, ref flag);
				bool boundaryPathChanged = this.CheckBoundaryPathChanged();
				// The document name is read before Resume and SaveHtmlAndExpression and written
				// back afterwards, so any rename they cause is undone.
				name = this.GetDocument().Name;
				this.Resume(DocumentChangeAction.Refresh, false, false);
				this.SaveHtmlAndExpression(boundaryPathChanged);
				this.GetDocument().Name = name;
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		public void Close()
		{
			// Suspends with the FileLoad action and removes unused files before the package
			// manager is closed, then clears FileName to the empty string.
			object @lock = this.H09z;
			lock (@lock)
			{
				this.Suspend(null, DocumentChangeAction.FileLoad, false, false);
				this.DeleteUnusedFiles();
				this.GetPackageManager().Close();
				base.FileName = "";
			}
		}

		/// <summary>
		/// Removes each given id from Y0Hh, the set SavePackages adds each saved root id to; ids
		/// not present are ignored.
		/// </summary>
		public void DumpIdMapping(IEnumerable<Guid> packagesToSave)
		{
			object @lock = this.H09z;
			lock (@lock)
			{
				using (IEnumerator<Guid> enumerator = packagesToSave.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Guid item = enumerator.Current;
						this.Y0Hh.Remove(item);
					}
				}
			}
		}

		/// <summary>
		/// Copies every file of each package from src, under a new id when idMapping has one.
		/// Detailed html files are decoded, given mapped ids and re-encoded; all other files are
		/// copied byte for byte. The write session collects load failures and raises them when it
		/// closes.
		/// </summary>
		public void CopyPackage(QuaratiaDocStreamWriteManager src, ICollection packages, IDictionary<Guid, Guid> idMapping, Dictionary<Guid, Guid> htmlIdMapping)
		{
			object @lock = this.H09z;
			lock (@lock)
			{
				using (this.OpenWriteSession(true))
				{
					foreach (object obj in packages)
					{
						PackageEntry htmlPackage = (PackageEntry)obj;
						foreach (QuaratiaFileInfo quaratiaFileInfo in src.GetPackageManager().GetFiles(htmlPackage.PackageId, Guid.Empty, null).ToList())
						{
							QuaratiaFileInfo newInfo = quaratiaFileInfo;
							if (idMapping.ContainsKey(htmlPackage.PackageId))
							{
								newInfo = quaratiaFileInfo.Copy(new Guid?(idMapping[htmlPackage.PackageId]));
							}
							using (Stream src2 = src.GetPackageManager().OpenRead(quaratiaFileInfo))
							{
								// The `continue` after a successful save skips the raw copy at the
								// bottom, so each file is written only once.
								if (quaratiaFileInfo.GetExtension() == "html" && this.IsDetailedVersion(src2))
								{
									Stream stream = StreamCompression.OpenRead(src2);
									try
									{
										Stream stream2 = StreamCompression.OpenWrite(this.GetPackageManager().Create(newInfo));
										try
										{
											ProtoBreader protoBreader;
											try
											{
												protoBreader = (ProtoBreader)ProtoSerializer.Load(stream, 96.0, false);
											}
											catch (QuaratiaFsStreamNoCompatibilityException ex)
											{
												ex.PackageId = htmlPackage.PackageId;
												ex.BindFileName(htmlPackage.GetFilePath());
												if (!this.IsWriteSessionOpen())
												{
													throw;
												}
												this.C0Hx.Add(ex);
												// Inside a session a file that fails to load is
												// skipped and the loop goes on with the next file.
												continue;
											}
											// Only a mapped package id causes the inner id mapping
											// to be dumped into htmlIdMapping.
											if (idMapping.ContainsKey(protoBreader.PackageId))
											{
												protoBreader.PackageId = idMapping[protoBreader.PackageId];
												ProtoBreader.DumpIdMapping(protoBreader, htmlIdMapping);
											}
											ProtoSerializer.Save(protoBreader, stream2);
											continue;
										}
										finally
										{
											if (stream2 != null)
											{
												((IDisposable)stream2).Dispose();
											}
										}
									}
									finally
									{
										if (stream != null)
										{
											((IDisposable)stream).Dispose();
										}
									}
								}
								Stream stream3 = this.GetPackageManager().Create(newInfo);
								using (stream3)
								{
									src2.CopyTo(stream3);
								}
							}
						}
					}
				}
			}
		}

		private static void CopyStream(object src, object dest)
		{
			// Copies in 4096-byte chunks until Read returns 0 bytes.
			byte[] array = new byte[4096];
			int num = ((Stream)src).Read(array, 0, array.Length);
			while (num > 0)
			{
				((Stream)dest).Write(array, 0, num);
				num = ((Stream)src).Read(array, 0, array.Length);
			}
		}

		private static string[] GetHtmlFileHashAndExtension(Guid packageId, object htmlPackageTypeName)
		{
			// A SharedCondition yields one element, its hash name; any other type yields two, the
			// id in "N" format (32 hex digits, no hyphens) and "html".
			if ((string)htmlPackageTypeName == "SharedCondition")
			{
				return new string[]
				{
					HtmlPackage.ToHashName(htmlPackageTypeName)
				};
			}
			return new string[]
			{
				packageId.ToString("N"),
				"html"
			};
		}

		/// <summary>
		/// Removes every document package whose id is not among the shared sitemaps, shared
		/// repeaters and conditions. The list is built before removal begins, so the entries being
		/// enumerated are not changed during the loop.
		/// </summary>
		public void RemoveUnusedPackages()
		{
			IEnumerable<Guid> sharedPkgIdByHtmlAndIcon = this.GetSharedPkgIdByHtmlAndIcon();
			IEnumerable<PackageEntry> entries = this.GetDocument().GetPackageEntries();
			foreach (Guid packageId in entries.Select((PackageEntry entry) => entry.PackageId).Except(sharedPkgIdByHtmlAndIcon).ToList())
			{
				this.GetDocument().RemovePackage(packageId);
			}
		}

		private IEnumerable<Guid> GetSharedPkgIdByHtmlAndIcon()
		{
			// With no document an empty list is returned, and RemoveUnusedPackages cannot run
			// without one.
			if (this.GetDocument() == null)
			{
				return new ItemList<Guid>();
			}
			ItemList<Guid> list = new ItemList<Guid>();
			list.Add((IEnumerable<Guid>)this.GetDocument().GetSharedSitemaps());
			list.Add((IEnumerable<Guid>)this.GetDocument().GetSharedRepeaters());
			list.Add(this.GetDocument().GetConditions());
			return list;
		}

		private AggregateDisposable BeginSharedPackageFilter()
		{
			this.i0Ha = this.GetSharedPkgIdByHtmlAndIcon();
			return new AggregateDisposable(this.EndSharedPackageFilter, null);
		}

		/// <summary>
		/// With no filter set, or when the path is not a GUID, the path is kept; only a GUID path
		/// is checked against the shared ids held in i0Ha.
		/// </summary>
		private bool ContainsPath(string path)
		{
			if (this.i0Ha == null)
			{
				return true;
			}
			Guid guid;
			if (Guid.TryParse(path, out guid))
			{
				return this.i0Ha.Contains(guid);
			}
			return true;
		}

		/// <summary>
		/// The well-known root and the document's own package can never be removed.
		/// </summary>
		public bool CanRemovePackage(Guid packageId)
		{
			if (packageId == WellKnownPackageIds.Root)
			{
				return false;
			}
			return packageId != this.GetDocument().PackageId;
		}

		private void DeleteObsoleteFiles(bool removeOrphanPackages = false)
		{
			if (removeOrphanPackages)
			{
				// Deletes every stored package that has no entry in the document.
				foreach (Guid packageId in this.GetPackageManager().GetAllPackageIds().ToList())
				{
					if (this.GetDocument().FindEntry(packageId) == null)
					{
						this.GetPackageManager().Delete(packageId, null);
					}
				}
			}
			// For a format version older than the baseline, any package holding a file with one of
			// the listed extensions is deleted as a whole.
			if (this.GetFormatVersion() != null && this.GetFormatVersion() < FormatVersions.Baseline)
			{
				ItemList<string> list = new ItemList<string>(HtmlPackage.FileExtensionToDelete);
				list.Add(StringTable.Get(313626));
				foreach (QuaratiaFileInfo quaratiaFileInfo in this.GetPackageManager().SlowGetAllFiles().ToList())
				{
					if (list.Contains(quaratiaFileInfo.GetExtension()))
					{
						this.GetPackageManager().Delete(quaratiaFileInfo.PackageId, null);
					}
				}
			}
		}

		private void SaveDocument()
		{
			object @lock = this.H09z;
			lock (@lock)
			{
				Hashtable savedObjects = new Hashtable();
				Dictionary<ObjectKey, object> objects;
				this.SavePackage(this.GetDocument(), out objects, null);
				savedObjects.Add(this.GetDocument(), new object());
				if (this.Team.IsStarted())
				{
					// With Team started, only objects whose entry state has a non-null second item
					// are written; the first item of each such pair is kept.
					IEnumerable<KeyValuePair<ObjectKey, object>> entries = objects.Select(this.GetEntryState).Where(pair => pair.Item2 != null).Select(pair => pair.Item1);
					this.WriteObjects(entries, savedObjects);
					return;
				}
				this.WriteObjects(objects, savedObjects);
			}
		}

		private bool NeedSave(string a)
		{
			if (a == StringTable.Get(13500))
			{
				return true;
			}
			return a == StringTable.Get(2338);
		}

		/// <summary>
		/// The lock is the same one SavePackages already holds; monitors are reentrant, so calling
		/// this from there does not block.
		/// </summary>
		public void SaveProtoBreader(ProtoBreader protoBreader, Stream stream)
		{
			object @lock = this.H09z;
			lock (@lock)
			{
				ProtoSerializer.Save(protoBreader, stream);
			}
		}

		public bool IsMissingSubPackage(QuaratiaPackage package)
		{
			object @lock = this.H09z;
			lock (@lock)
			{
				if (package.IsSubPackage)
				{
					return !this.GetPackageManager().Exists(package.GetParentPackageId(), package.SubPackageId);
				}
				return false;
			}
		}

		private void SavePackage(QuaratiaPackage package, out Dictionary<ObjectKey, object> objects, Stream iconStream = null)
		{
			this.SavePackages(new QuaratiaPackage[] { package }, out objects, iconStream);
		}

		/// <summary>
		/// Needs at least one package: the first one chooses the root, and the root's sub-packages
		/// that are missing from storage are added to the list.
		/// </summary>
		private void SavePackages(IEnumerable<QuaratiaPackage> packages, out Dictionary<ObjectKey, object> objects, Stream iconStream = null)
		{
			ItemList<QuaratiaPackage> list = packages.ToItemList();
			QuaratiaPackage root = list[0].GetRootPackage();
			PackageEntry rootEntry = root.GetEntry();
			objects = new Dictionary<ObjectKey, object>();
			object @lock = this.H09z;
			lock (@lock)
			{
				list.Add(root.GetSubPackages(false).Where(this.IsMissingSubPackage));
				Guid packageId = root.PackageId;
				if (iconStream != null)
				{
					// An icon stream, when given, is stored under the root package id before any
					// package data is written.
					using (Stream stream = this.GetPackageManager().Create(packageId, default(Guid), StringTable.Get(223802)))
					{
						iconStream.CopyTo(stream);
					}
				}
				DiagramPackage diagramPackage = root as DiagramPackage;
				if (diagramPackage != null)
				{
					rootEntry.SetDiagram(diagramPackage.Diagram, false);
				}
				using (this.BeginSave(list[0]))
				{
					foreach (QuaratiaPackage package in list)
					{
						using (this.BeginPackageSave(package))
						{
							// Folder storage writes the current format version without
							// compression; otherwise no version is passed and the output is
							// gzip-compressed.
							FormatVersion version = PackageFileManager.IsFolderStorage() ? FormatVersions.Current : null;
							ProtoBreader protoBreader = new ProtoBreader(package, version);
							protoBreader.SetStorageContext(this.GetPackageManager().GetStorageContext());
							Dictionary<ObjectKey, object> packageObjects;
							protoBreader.CollectObjects(out packageObjects);
							objects.AddRange(packageObjects);
							this.PreparePackageProto(protoBreader, package);
							using (Stream stream2 = this.GetPackageManager().Create(package))
							{
								Stream output = PackageFileManager.IsFolderStorage() ? stream2 : new GZipOutputStream(stream2);
								using (output)
								{
									this.SaveProtoBreader(protoBreader, output);
								}
							}
							package.SetNeedSave(false);
						}
					}
					// Only a diagram root has its stored sub-packages checked against its entry
					// afterwards.
					if (root is DiagramPackage)
					{
						this.DeleteStaleSubPackages(rootEntry);
					}
				}
				this.Y0Hh.Add(packageId);
				// SharedCondition roots are not uploaded; for the others, every file of the root
				// is sent as its hash/extension parts together with the session id.
				if (this.Team != null && this.Team.IsStarted() && root.TypeName != "SharedCondition")
				{
					IEnumerable<QuaratiaFileInfo> files = this.GetPackageManager().GetPackageFiles(root.PackageId);
					this.Team.UploadFileNames(files.Select((QuaratiaFileInfo file) => GetHtmlFileHashAndExtension(file.PackageId, file.HtmlType)).ToList(), this.GetPackageManager().GetSessionId());
				}
			}
		}

		private void DeleteStaleSubPackages(PackageEntry entry)
		{
			Guid packageId = entry.PackageId;
			// Keeps the sub-package ids known to the entry plus the package's own id, and deletes
			// every other stored sub-package of that package.
			ItemList<Guid> keep = entry.GetSubPackageIds(true).Concat(new Guid[] { packageId }).ToItemList();
			foreach (Guid subPackageId in this.GetPackageManager().GetSubPackageIds(packageId).ToList())
			{
				if (!keep.Contains(subPackageId))
				{
					this.GetPackageManager().Delete(packageId, new Guid?(subPackageId));
				}
			}
		}
	}
}
