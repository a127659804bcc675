using System;
using System.Collections.Generic;
using System.Linq;

namespace vzf
{
    /// <summary>
    /// Build C's package info: the entry a project keeps for each stored package (page, master,
    /// folder), with its package id, name, type text and diagram type. Build A holds the same
    /// class as uOlo.mOlh.
    /// </summary>
    public partial class wzO : pxsC.gxsT
    {
        private Quaratia.Platform.DiagramType diagramType;
        private string packageName;
        private rVz.qVm packageInfoChangedHandlers;
        private rVz.qVm diagramTypeChangedHandlers;
        private Guid packageId;
        private string packageText;
        private List<UzB.xzo> dependencies = new List<UzB.xzo>();

        /// <summary>
        /// The package's sub-package records (nested diagrams) by sub-package id (readable twin:
        /// DiagramObjectGenerationRenderPackage._subPackageCache).
        /// </summary>
        private readonly Dictionary<Guid, QxsQ.uxsA> subPackages = new Dictionary<Guid, QxsQ.uxsA>();

        public wzO(gzw.qzn context, Guid id) : base(context, id)
        {
        }

        /// <summary>A new package info with a new id, as for a page or master just made.</summary>
        public wzO(gzw.qzn context) : base(context)
        {
        }

        /// <summary>
        /// The handler list is created on first subscription, so removing or raising before that
        /// does nothing.
        /// </summary>
        public void AmhL(EventHandler handler)
        {
            packageInfoChangedHandlers ??= new rVz.qVm();
            packageInfoChangedHandlers.Add(handler, true);
        }

        public void Jmhz(EventHandler handler) => packageInfoChangedHandlers?.Remove(handler);

        private void OnPackageInfoChanged(EventArgs e) => packageInfoChangedHandlers?.Raise(this, e);

        public void amMt(EventHandler handler)
        {
            diagramTypeChangedHandlers ??= new rVz.qVm();
            diagramTypeChangedHandlers.Add(handler, true);
        }

        public void wmMh(EventHandler handler) => diagramTypeChangedHandlers?.Remove(handler);

        private void OnDiagramTypeChanged(EventArgs e) => diagramTypeChangedHandlers?.Raise(this, e);

        public Guid PackageId
        {
            get => packageId;
            set => packageId = value;
        }

        /// <summary>The package's type text, e.g. the type name of the page or master it holds.</summary>
        public string gmh8() => packageText;

        /// <summary>The short text of PackageId in radix 36, as page file names use it.</summary>
        public string Tmh7() => Shared.Radix.RadixEncoder.EncodeGuidShort(PackageId, 36u);

        public void Mmhd(string value) => packageText = value;

        public string rmhH() => packageName;

        /// <summary>
        /// Setting the same name again raises no event. Only a real change notifies listeners.
        /// </summary>
        public void QmhF(string value)
        {
            if (packageName == value)
            {
                return;
            }
            packageName = value;
            OnPackageInfoChanged(EventArgs.Empty);
        }

        public Quaratia.Platform.DiagramType umh5() => diagramType;

        /// <summary>
        /// The icon key of the package: the flow icon's key for a flow diagram, the page icon's key
        /// otherwise (build A's mOlh.zOlz). Both are the keys norratra.BaseWidgetUiDrawing maps to
        /// sitemap_flow_icon and page.
        /// </summary>
        public string ymh2() => umh5() != Quaratia.Platform.DiagramType.Flow ? wxDc.FxDB.bJku(207514) : wxDc.FxDB.bJku(51588);

        /// <summary>
        /// Listeners are notified only when the type actually changes.
        /// </summary>
        public void Amhe(Quaratia.Platform.DiagramType value)
        {
            if (diagramType == value)
            {
                return;
            }
            diagramType = value;
            OnDiagramTypeChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Gives the package a fresh id. Other packages that point to the old id keep that old id.
        /// </summary>
        public void wmhO()
        {
            PackageId = Guid.NewGuid();
        }

        /// <summary>The packages this one links to (build A: uOlo.mOlh.hOa1).</summary>
        public IReadOnlyList<UzB.xzo> wmhY() => dependencies;

        /// <summary>
        /// The ids of the packages this one links to directly: strong links when includeStrong
        /// is set, weak links when includeWeak is (build A: mOlh.hOlv).
        /// </summary>
        public HashSet<Guid> Bmhu(bool includeStrong = true, bool includeWeak = true)
        {
            HashSet<Guid> ids = new HashSet<Guid>();
            foreach (UzB.xzo dependency in dependencies)
            {
                if (includeStrong && dependency.IsStrong || includeWeak && dependency.IsWeak)
                {
                    ids.Add(dependency.Emhw());
                }
            }
            return ids;
        }

        /// <summary>
        /// Like Bmhu, but follows the links through the document's packages, so the result holds
        /// indirect links too (build A: mOlh.eOln). An id with no package in the document is
        /// skipped with everything below it.
        /// </summary>
        public HashSet<Guid> qmhq(bool includeStrong = true, bool includeWeak = true)
        {
            HashSet<Guid> ids = new HashSet<Guid>();
            CollectDependencies(this, ids, includeStrong, includeWeak);
            return ids;
        }

        private void CollectDependencies(wzO package, HashSet<Guid> result, bool includeStrong, bool includeWeak)
        {
            foreach (UzB.xzo dependency in package.dependencies)
            {
                if (includeStrong && dependency.IsStrong || includeWeak && dependency.IsWeak)
                {
                    wzO linked = uCEn()?.Wm04(dependency.Emhw());
                    // The id is added before the walk goes down, so a cycle stops at a known id.
                    if (linked == null || !result.Add(dependency.Emhw()))
                    {
                        continue;
                    }
                    CollectDependencies(linked, result, includeStrong, includeWeak);
                }
            }
        }

        /// <summary>
        /// The record of the nested diagram with the given id, or null when the package holds none
        /// (readable twin: DiagramObjectGenerationRenderPackage.SubPackageById).
        /// </summary>
        public QxsQ.uxsA mmhi(Guid id) => subPackages.TryGetValue(id, out QxsQ.uxsA record) ? record : null;

        /// <summary>
        /// True when the package links the package id strongly and directly; weak links are not
        /// counted (build A: mOlh.ROlW).
        /// </summary>
        public bool SmhR(Guid id) => Bmhu(true, false).Contains(id);

        /// <summary>
        /// The ids of the package's nested sub-packages, whose content the document stores under
        /// the package beside its own (the search reads each with Dop.M09T(package, id)). The
        /// package info keeps no list of them, so the list is empty, as in build A's twin
        /// mOlh.vOll; the readable twin, DiagramObjectGenerationRenderPackage.GetNestedSubPackageIds,
        /// walks the loaded pages instead.
        /// </summary>
        public IEnumerable<Guid> rmhE(bool includeAll = true)
        {
            return new List<Guid>();
        }

        /// <summary>
        /// Two packages are equal when id, name, type text and links match (the links in package
        /// id order, each by id and kind, as build A's mOlh.oFrZ compares them through
        /// Dependency.EqualsExactForPackageConversion). Diagram type is not compared.
        /// </summary>
        public virtual bool UCEt(wzO other)
        {
            if (other == null)
            {
                return false;
            }
            if (PackageId != other.PackageId)
            {
                return false;
            }
            if (rmhH() != other.rmhH())
            {
                return false;
            }
            if (gmh8() != other.gmh8())
            {
                return false;
            }
            List<UzB.xzo> links = dependencies.OrderBy(link => link.Emhw()).ToList();
            List<UzB.xzo> otherLinks = other.dependencies.OrderBy(link => link.Emhw()).ToList();
            if (links.Count != otherLinks.Count)
            {
                return false;
            }
            for (int i = 0; i < links.Count; i++)
            {
                if (links[i].Emhw() != otherLinks[i].Emhw() || links[i].IsStrong != otherLinks[i].IsStrong || links[i].IsWeak != otherLinks[i].IsWeak)
                {
                    return false;
                }
            }
            return true;
        }

        // The stored type name is a hidden string whose build C id is not known (A: ULf1(307968));
        // the class name stands in until it is found.
        public override string TypeName => nameof(wzO);
    }
}
