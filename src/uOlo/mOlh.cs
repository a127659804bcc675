/*
 * Holds one package's identity (id, name, text and an attached stream), its diagram type and its
 * list of dependencies on other packages, and raises weak events when the name or diagram type
 * changes. The dependency list is rebuilt from a diagram by walking it and its sub-diagrams, and
 * existing Dependency objects are kept for pairs that are still present. Queries either filter the
 * direct dependencies by kind or follow them through rFrX().gODS to collect transitive ids. oFrZ
 * compares two packages by id, name, text and dependencies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using AOld;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using eVaz;
using kOSb;
using lLQ0;
using lVuO;
using pIyO;
using qOlw;
using tV0a;
using uOlY;
using wORE;
using yOlc;
using zVPW;

namespace uOlo
{
    [DebuggerDisplay("{PackageName} - {TypeName} - {PackageId}")]
    public class mOlh : RORG
    {
        #region Fields
        /// <summary>
        /// Direct dependencies of this package. HOlZ replaces the whole list, ROlX rewrites ids
        /// inside its entries, and hOa1 hands it out read-only.
        /// </summary>
        private List<Dependency> dependencies;

        /// <summary>
        /// IDs of screenshot packages that are loaded in this file set
        /// </summary>
        private List<Guid> loadedScreenshotPackages;

        /// <summary>
        /// IDs of RDO packages that are loaded in this file set
        /// </summary>
        private List<Guid> loadedRdoPackages;
        private DiagramType diagramType;

        private string packageName;
        private SimpleWeakEvent packageInfoChangedHandlers;
        private SimpleWeakEvent diagramTypeChangedHandlers;
        /// <summary>
        /// The first constructor assigns a fresh value again, while the id constructor keeps this
        /// initializer's value.
        /// </summary>
        private TV0l marker = TV0l.AV0J();
        private Guid packageId;
        private string packageText;
        private Stream packageStream;
        #endregion

        public IEnumerable<Guid> LoadedScreenshotPackages
        {
            get => loadedScreenshotPackages;
            // The assigned sequence goes through mVap.lVD1 and the result is stored in the list
            // field.
            set => loadedScreenshotPackages = mVap.lVD1(value);
        }

        public IEnumerable<Guid> LoadedRdoPackages
        {
            get => loadedRdoPackages;
            set => loadedRdoPackages = mVap.lVD1(value);
        }

        #region Constructors

        /// <summary>
        /// The context is cast to cOam.GOad so the base constructor can take it.
        /// </summary>
        public mOlh(uODH.DOD9 context) : base((cOam.GOad)context)
        {
            dependencies = new List<Dependency>();
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
            marker = TV0l.AV0J();
        }

        public mOlh(cOam.GOad context, Guid id) : base(context, id)
        {
            dependencies = new List<Dependency>();
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
        }
        #endregion

        public void AOaq(EventHandler handler)
        {
            // The handler list is created on first subscription, so HOaL and OnPackageInfoChanged
            // do nothing until then because they use the null-conditional operator.
            packageInfoChangedHandlers ??= new SimpleWeakEvent();
            packageInfoChangedHandlers.Add(handler, true);
        }

        public void HOaL(EventHandler handler) => packageInfoChangedHandlers?.Remove(handler);

        private void OnPackageInfoChanged(EventArgs e) => packageInfoChangedHandlers?.Raise(this, e);

        public void tOas(EventHandler handler)
        {
            diagramTypeChangedHandlers ??= new SimpleWeakEvent();
            diagramTypeChangedHandlers.Add(handler, true);
        }

        public void COa9(EventHandler handler) => diagramTypeChangedHandlers?.Remove(handler);

        private void OnDiagramTypeChanged(EventArgs e) => diagramTypeChangedHandlers?.Raise(this, e);

        #region Properties
        // Properties
        public Guid PackageId
        {
            get => packageId;
            set => packageId = value;
        }

        public string SOl6() => SVuU.iVus(PackageId, 36u);

        public string fOl5() => packageText;

        public void GOl4(string value) => packageText = value;

        public string SOlJ() => packageName;

        /// <summary>
        /// The event fires only on a real change, so setting the same name again raises nothing.
        /// </summary>
        public void QOl2(string value)
        {
            if (packageName == value)
            {
                return;
            }
            packageName = value;
            OnPackageInfoChanged(EventArgs.Empty);
        }

        public string zOlz()
        {
            // Chooses one of two strings depending on what l1RN.Flow returns for the current
            // diagram type.
            return !l1RN.Flow(GOar()) ? ELQe.ULf1(212356) : ELQe.ULf1(49950);
        }

        public DiagramType GOar() => diagramType;

        /// <summary>
        /// As with the name, handlers are notified only when the value actually differs.
        /// </summary>
        public void pOag(DiagramType value)
        {
            if (diagramType == value)
            {
                return;
            }
            diagramType = value;
            OnDiagramTypeChanged(EventArgs.Empty);
        }
        #endregion
        #region Functions

        /// <summary>
        /// Looks only at direct dependencies. StrongPackage entries are kept when includeRdos is
        /// set and WeakPackage entries when includeScreenshot is set, because &amp;&amp; binds
        /// tighter than ||. With both flags false the result is empty.
        /// </summary>
        public PVPe<Guid> hOlv(bool includeRdos = true, bool includeScreenshot = true) =>
            new PVPe<Guid>(mVap.Select(mVap.CVkx(hOa1(), c => includeRdos && c.Kind == ObjectDependencyType.StrongPackage ||
                                                              includeScreenshot && c.Kind == ObjectDependencyType.WeakPackage),
                                       x => x.PackageId));

        /// <summary>
        /// Transitive version of hOlv. If A strongly depends on B and B on C, the result for A is
        /// {B, C}.
        /// </summary>
        public PVPe<Guid> eOln(bool includeRdos = true, bool includeScreenshot = true)
        {
            var dependencies = new PVPe<Guid>();

            CollectDependencies(this, dependencies, includeRdos, includeScreenshot);

            return dependencies;
        }

        private void CollectDependencies(mOlh package, PVPe<Guid> result, bool includeRdos, bool includeScreenshot)
        {
            foreach (var dep in package.hOa1())
            {
                var depId = dep.PackageId;
                // Both & and || are evaluated here, and & binds tighter, so this means (strong and
                // includeRdos) or (weak and includeScreenshot).
                if (dep.IsStrong & includeRdos || dep.IsWeak & includeScreenshot)
                {
                    var pkg = rFrX().gODS(depId);
                    // Ids that rFrX().gODS cannot resolve are skipped entirely, so they are
                    // neither added nor followed.
                    if (pkg == null)
                    {
                        continue;
                    }
                    result.Add(depId);
                    CollectDependencies(pkg, result, includeRdos, includeScreenshot);
                }
            }
        }

        /// <summary>
        /// Direct strong dependency ids, with weak ones dropped; it is filtered by IsStrong rather
        /// than by Kind.
        /// </summary>
        public IEnumerable<Guid> yOac() => mVap.Select(mVap.CVkx(hOa1(), z => z.IsStrong), dep => dep.PackageId);

        /// <summary>
        /// Resolves the strong dependencies lazily and yields only those whose resolved object is a
        /// MasterBlobLink. Unresolved ids and other types are passed over.
        /// </summary>
        public IEnumerable<mOlh> mOaI()
        {
            foreach (var i in hOa1())
            {
                if (i.Kind != ObjectDependencyType.StrongPackage)
                {
                    continue;
                }
                var pkg = rFrX().gODS(i.PackageId);
                if (!(pkg is MasterBlobLink))
                {
                    continue;
                }

                yield return pkg;
            }
        }

        public IReadOnlyList<Dependency> hOa1() => dependencies;

        public void cOl0()
        {
            PackageId = Guid.NewGuid();
        }

        /// <summary>
        /// True only when id is a direct strong (StrongPackage) dependency; weak and transitive
        /// ones do not count.
        /// </summary>
        public bool ROlW(Guid id) => hOlv(includeScreenshot: false).Contains(id);

        /// <summary>
        /// Rewrites ids in place and leaves ids missing from idMap unchanged. Because the
        /// Dependency objects are mutated, callers holding entries from hOa1 see the new ids.
        /// </summary>
        public void ROlX(Dictionary<Guid, Guid> idMap)
        {
            foreach (var d in dependencies)
            {
                if (idMap.ContainsKey(d.PackageId))
                {
                    d.PackageId = idMap[d.PackageId];
                }
            }
        }

        public void HOlZ(IOlE diagram)
        {
            // The existing dependencies are indexed by (PackageId, Kind) so that pairs still
            // present after the rebuild keep their original Dependency instance.
            var currentDeps = mVap.AVRZ(dependencies, x => (x.PackageId, x.Kind), value => value);
            var newDeps = new PVPe<(Guid packageId, ObjectDependencyType depType)>();

            CollectDiagramDependencies(diagram, newDeps);

            // The new list follows the order of newDeps. Pairs no longer found in the diagram are
            // dropped, and new pairs get a fresh Dependency.
            dependencies = new List<Dependency>(mVap.Select(newDeps, dep =>
                                                          (currentDeps.TryGetValue(dep, out var y)
                                                               ? y
                                                               : new Dependency(dep.packageId, dep.depType))));
        }

        private void CollectDiagramDependencies(IOlE diagram, PVPe<(Guid packageId, ObjectDependencyType depType)> result)
        {
            // BLCw yields n, whose entries' sub-diagrams are recursed into first, and am, which
            // IOlt.vOlm then splits into strong and weak package ids.
            diagram.BLCw(out var n, out var am);
            foreach (var am1 in n)
            {
                CollectSubDiagramDependencies(am1, result);
            }

            IOlt.vOlm(am, out var kk, out var y);
            result.Add(mVap.Select(kk, x => (x, ObjectDependencyType.StrongPackage)));
            result.Add(mVap.Select(y, x => (x, ObjectDependencyType.WeakPackage)));
        }

        private void CollectSubDiagramDependencies(HOlB owner, PVPe<(Guid packageId, ObjectDependencyType depType)> result)
        {
            foreach (var x in owner.SubDiagrams)
            {
                CollectDiagramDependencies(x, result);
            }
        }

        /// <summary>
        /// Equality ignores diagram type, stream and the loaded package lists. A null argument
        /// gives false, and dependencies are compared last through EqualsExactForPackageConversion.
        /// </summary>
        public virtual bool oFrZ(mOlh other)
        {
            if (other == null)
            {
                return false;
            }
            if (PackageId != other.PackageId)
            {
                return false;
            }
            if (SOlJ() != other.SOlJ())
            {
                return false;
            }
            if (fOl5() != other.fOl5())
            {
                return false;
            }
            return Dependency.EqualsExactForPackageConversion(hOa1(), other.hOa1());
        }

        /// <summary>
        /// Plain negation of oFrZ, so a null argument yields true.
        /// </summary>
        public bool kOlK(mOlh other) => !oFrZ(other);
        #endregion


        #region Overrides

        public override string TypeName => ELQe.ULf1(307968);

        #endregion

        /// <summary>
        /// The stream is stored and returned as given, and nothing in this class opens or disposes
        /// it.
        /// </summary>
        public Stream fOaO() => packageStream;

        public void lOaA(Stream stream) => packageStream = stream;

        #region Overrides

        protected override void yLCi()
        {
            base.yLCi();
        }
        #endregion
        /// <summary>
        /// Returns a new, empty list on every call, whatever includeAll is.
        /// </summary>
        public IEnumerable<Guid> vOll(bool includeAll = true)
        {
            var b = new List<Guid>();

            return b;
        }
    }
}
