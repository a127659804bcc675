/*
 * Saves and loads workspace packages through a package store. SaveAll writes the root package,
 * then follows the references each saved package collects, saving each referenced package once.
 * When a team connection exists, only references with a team change are followed. SavePackages
 * serializes each package, gzip-compressed unless the store uses the team format, and takes store
 * locks only in that format. RetrievePackage opens a stored stream and LoadPackage turns it into
 * an attached, initialized package. Most work runs under `lock (wgKT)`, and nested calls re-enter
 * that lock on the same thread, which C# allows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace Quaratia.Geppetto
{
    public partial class TfsStorage : WorkspaceStorage, IDisposable
    {
        /// <summary>
        /// The two passes are independent. With removeOrphans, every stored package id that the
        /// root package tree can no longer find is deleted; the loop walks a list taken from the
        /// store before any Delete runs.
        /// </summary>
        private void CleanUpStore(bool removeOrphans = false)
        {
            if (removeOrphans)
            {
                foreach (Guid packageId in Sequence.ToList(GetStore().GetPackageIds()))
                {
                    if (GetRootPackage().FindPackage(packageId) == null)
                    {
                        GetStore().Delete(packageId, null);
                    }
                }
            }
            // Type cleanup runs only when a file version is known and older than TypeCleanup; a
            // null version skips it. Any reference whose type name is in the obsolete set, plus
            // one extra name, has its package deleted.
            if (GetFileVersion() != null && GetFileVersion() < FileVersions.TypeCleanup)
            {
                OrderedSet<string> obsoleteTypes = new OrderedSet<string>(ObsoleteTypes.Names);
                obsoleteTypes.Add(Strings.Get(313462));
                foreach (PackageReference reference in Sequence.ToList(GetStore().GetReferences()))
                {
                    if (obsoleteTypes.Contains(reference.GetTypeName()))
                    {
                        GetStore().Delete(reference.PackageId, null);
                    }
                }
            }
        }

        private void SaveAll()
        {
            lock (wgKT)
            {
                Hashtable saved = new Hashtable();
                Dictionary<ReferenceKey, object> references;
                // The root is saved first, and the references it collects drive all further
                // saving.
                SavePackage(GetRootPackage(), out references, null);
                // The root is marked as saved so the recursion in SaveReferenced never writes it a
                // second time.
                saved.Add(GetRootPackage(), new object());
                // When connected, the references are filtered down to team-changed entries, and
                // the return skips the unfiltered save below.
                if (Team.IsConnected())
                {
                    var withState = Sequence.Select(references, WithTeamState);
                    var changed = Sequence.Where(withState, HasTeamChange);
                    var entries = Sequence.Select(changed, GetEntry);
                    SaveReferenced(entries, saved);
                    return;
                }
                SaveReferenced(references, saved);
            }
        }

        /// <summary>
        /// Exactly two type names count as shared; they switch LockPackage and LockSubPackage to
        /// root-level and sub-package locking.
        /// </summary>
        private bool IsSharedTypeName(string typeName)
        {
            if (typeName == Strings.Get(13500))
            {
                return true;
            }
            return typeName == Strings.Get(2338);
        }

        public void SaveProject(PackageDocument project, Stream stream)
        {
            lock (wgKT)
            {
                // SavePackages calls this while it already holds wgKT, so this is a re-entrant
                // lock on the same thread.
                ProjectSerializer.Save(project, stream);
            }
        }

        public bool IsSubPackageMissing(Package package)
        {
            lock (wgKT)
            {
                // A package that is not a sub-package is never reported missing. A sub-package is
                // missing when the store holds no entry for its parent id and sub-package id pair.
                if (!package.IsSubPackage)
                {
                    return false;
                }
                return !GetStore().Contains(package.GetParentId(), package.SubPackageId);
            }
        }

        private void SavePackage(Package package, out Dictionary<ReferenceKey, object> references, Stream source = null)
        {
            SavePackages(new Package[] { package }, out references, source);
        }

        private void SavePackages(IEnumerable<Package> packages, out Dictionary<ReferenceKey, object> references, Stream source = null)
        {
            OrderedSet<Package> toSave = Sequence.ToOrderedSet(packages);
            // Only the first package's root is used, for the diagram map, the source entry and the
            // team update.
            Package root = toSave[0].GetRoot();
            DiagramMap diagrams = root.GetDiagramMap();
            references = new Dictionary<ReferenceKey, object>();
            lock (wgKT)
            {
                // Sub-packages of the root that the store lacks are appended to the set so they
                // get written too.
                toSave.Add(Sequence.Where(root.GetSubPackages(false), IsSubPackageMissing));
                Guid rootId = root.PackageId;
                if (source != null)
                {
                    // A given source stream is copied verbatim into a root-level entry (empty
                    // sub-package id) before any package is written.
                    using (Stream target = GetStore().Create(rootId, Guid.Empty, Strings.Get(223446)))
                    {
                        source.CopyTo(target);
                    }
                }
                DiagramPackage diagramPackage = root as DiagramPackage;
                if (diagramPackage != null)
                {
                    // The diagram map is refreshed from the root's diagram first, so
                    // RemoveStaleSubPackages later compares against the current diagram.
                    diagrams.Update(diagramPackage.Diagram, false);
                }
                // Outside the team format the lock helpers return null, and `using` on null simply
                // skips disposal.
                using (LockPackage(toSave[0]))
                {
                    foreach (Package package in toSave)
                    {
                        using (LockSubPackage(package))
                        {
                            // A file version is stamped only in the team format; otherwise the
                            // document gets null.
                            FileVersion version = PackageStore.UsesTeamFormat() ? FileVersions.GetCurrent() : null;
                            PackageDocument document = new PackageDocument(package, version);
                            document.SetResolver(GetStore().GetResolver());
                            Dictionary<ReferenceKey, object> found;
                            document.CollectReferences(out found);
                            Sequence.AddRange(references, found);
                            BeforeSave(document, package);
                            using (Stream stream = GetStore().Create(package))
                            {
                                // Disposing the gzip wrapper finishes compression before the inner
                                // store stream is disposed.
                                using (Stream output = PackageStore.UsesTeamFormat() ? stream : new GZipOutputStream(stream))
                                {
                                    SaveProject(document, output);
                                }
                            }
                            package.SetDirty(false);
                        }
                    }
                    if (diagramPackage != null)
                    {
                        RemoveStaleSubPackages(diagrams);
                    }
                }
                // This runs after the package locks are released, and it still runs when nothing
                // needed locking.
                wgKT_SavedHook(rootId);
                // Team references are refreshed from the store for every root except one type
                // name.
                if (Team != null && Team.IsConnected() && root.TypeName != Strings.Get(291694))
                {
                    IEnumerable<PackageReference> packageReferences = GetStore().GetReferences(root.PackageId);
                    Team.UpdateReferences(Sequence.ToList(Sequence.Select(packageReferences, GetPathSegments)), GetStore().GetLocation());
                }
            }
        }

        private void wgKT_SavedHook(Guid rootId)
        {
            TgKW.Add(rootId);
        }

        private void RemoveStaleSubPackages(DiagramMap diagrams)
        {
            // The keep set is the map's package ids plus the map's own id. For example, if the
            // store holds A, B and C under the package and the map lists A and C, then only B is
            // deleted.
            Guid packageId = diagrams.PackageId;
            OrderedSet<Guid> current = Sequence.ToOrderedSet(Sequence.Concat(diagrams.GetPackageIds(true), new Guid[] { packageId }));
            foreach (Guid subPackageId in Sequence.ToList(GetStore().GetSubPackageIds(packageId)))
            {
                if (!current.Contains(subPackageId))
                {
                    GetStore().Delete(packageId, subPackageId);
                }
            }
        }

        /// <summary>
        /// For a shared root, the lock is taken on the root id under the root's type name.
        /// Otherwise it is taken on the parent id, using the type of that parent found in the root
        /// tree for a sub-package, or the package's own type name.
        /// </summary>
        private IDisposable LockPackage(Package package)
        {
            if (!PackageStore.UsesTeamFormat())
            {
                return null;
            }
            Package root = package.GetRoot();
            bool shared = IsSharedTypeName(root.TypeName);
            Guid packageId = shared ? root.PackageId : package.GetParentId();
            string typeName;
            if (shared)
            {
                typeName = root.TypeName;
            }
            else if (package.IsSubPackage)
            {
                typeName = GetRootPackage().FindPackage(packageId).GetTypeName();
            }
            else
            {
                typeName = package.TypeName;
            }
            return GetStore().Lock(packageId, typeName);
        }

        private IDisposable LockSubPackage(Package package)
        {
            // A sub-package lock is taken only for shared roots in the team format. It locks the
            // sub-package's own id, or the parent id for a package that is not a sub-package.
            if (!PackageStore.UsesTeamFormat() || !IsSharedTypeName(package.GetRoot().TypeName))
            {
                return null;
            }
            Guid packageId = package.IsSubPackage ? package.PackageId : package.GetParentId();
            return GetStore().Lock(packageId);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void CheckPackages(IEnumerable<Package> packages)
        {
        }

        private void WriteEntry(IArchiveWriter archive, Stream content, Guid packageId, Guid subPackageId)
        {
            // An empty sub-package id means a top-level package, so the entry is named after the
            // package id itself.
            if (subPackageId == Guid.Empty)
            {
                subPackageId = packageId;
            }
            string name = subPackageId.ToString(Strings.Get(49976));
            Stream entry = archive.CreateEntry(name, null);
            // Content is rewound before copying, so it must be seekable, and the whole stream is
            // copied whatever its position was.
            content.Seek(0L, SeekOrigin.Begin);
            content.CopyTo(entry);
            entry.Close();
        }

        /// <summary>
        /// The saved table, keyed by package object, stops repeats and cycles. If A references B
        /// and B references A, A is already marked when B's references are followed. Each package
        /// is marked right after it is saved and before its own references are followed.
        /// </summary>
        private void SaveReferenced(IEnumerable<KeyValuePair<ReferenceKey, object>> references, Hashtable saved)
        {
            var packageEntries = Sequence.Where(references, IsPackageEntry);
            foreach (Package package in Sequence.Select(packageEntries, ToPackage))
            {
                if (!saved.ContainsKey(package))
                {
                    Dictionary<ReferenceKey, object> found;
                    SavePackage(package, out found, null);
                    saved.Add(package, new object());
                    SaveReferenced(found, saved);
                }
            }
        }

        private PackageBase LoadPackage(Stream stream, Package owner, bool forceRetrieveLatest, IPackageCache cache, Package parent)
        {
            PackageDocument document = (PackageDocument)ProjectSerializer.Load(stream, GetRootPackage().GetTypeRegistry(), false);
            // The stream is closed right after deserializing, even when no document results.
            stream.Close();
            if (document == null)
            {
                return null;
            }
            document.SetCache(cache);
            document.SetResolver(GetStore().GetResolver());
            // An explicit owner wins. Two specific type names are owned by the root package, and
            // every other document is detached.
            if (owner != null)
            {
                document.SetOwner(owner);
            }
            else if (document.GetTypeName() == Strings.Get(296808) || document.GetTypeName() == Strings.Get(301154))
            {
                document.SetOwner(GetRootPackage());
            }
            else
            {
                document.Detach();
            }
            Package loaded = document.GetPackage() as Package;
            // A loaded sub-package takes its parent id from the given parent's parent id and links
            // to that parent.
            if (loaded != null && loaded.IsSubPackage)
            {
                loaded.SetParentId(parent.GetParentId());
                loaded.Parent = parent;
            }
            // Versions are prepared before the package is attached to the root, and Initialize and
            // Complete run only after that.
            PackageDocument.PrepareVersions(document, forceRetrieveLatest);
            Package result = document.GetPackage() as Package;
            if (result != null)
            {
                result.Attach(GetRootPackage());
            }
            document.Initialize();
            document.Complete();
            return document.GetPackage();
        }

        private Package RetrievePackage(Guid packageId, Guid version, bool forceRetrieveLatest, IPackageCache cache, Package parent)
        {
            using (Stream stream = OpenStoredPackage(packageId, version))
            {
                // A missing stored package yields null before any cache is created.
                if (stream == null)
                {
                    return null;
                }
                if (cache == null)
                {
                    cache = new PackageCache(this, forceRetrieveLatest);
                }
                Package package = LoadPackage(stream, null, false, cache, parent) as Package;
                if (package != null && DocumentSettings != null)
                {
                    DocumentSettings.FileVersionHistory.Add(package.GetVersionInfo());
                }
                // Only a PackageCache is written to, keyed by package id and version, and a null
                // load result is stored as well.
                if (cache is PackageCache)
                {
                    cache[packageId, version] = package;
                }
                return package;
            }
        }
    }
}
