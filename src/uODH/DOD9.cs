using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace uODH
{
    /// <summary>
    /// Build A's document: the root package that every package of a project points to through
    /// rFrX(). It keeps the package infos of its packages, the style sheets, the global variables,
    /// the note field sets and the adaptive view sets, and the view the document is shown in.
    /// dIDy.DesignDocument is the concrete document.
    /// </summary>
    public abstract class DOD9 : cOam.GOad
    {
        /// <summary>
        /// The shared view used where a page has no view set or a view has no counterpart.
        /// </summary>
        public static readonly COnD.eOn7 cOC4 = COnD.eOn7.fOen;

        private readonly DesignDocumentType documentType;

        private readonly List<uOlo.mOlh> packageInfos = new List<uOlo.mOlh>();

        private List<iOnT.AdaptiveViewSet> adaptiveViewSets = new List<iOnT.AdaptiveViewSet>();

        private COnD.eOn7 activeAdaptiveView;

        /// <summary>A stored document being loaded; its parts are attached as they load.</summary>
        protected DOD9(Guid id, Guid packageId) : base(id, packageId)
        {
            aOaf(this);
        }

        /// <summary>
        /// A new document of the given type: it gets a package info under its own id with the given
        /// name, and empty style sheets, variables, field sets and one view set.
        /// </summary>
        protected DOD9(DesignDocumentType type, string name) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            aOaf(this);
            documentType = type;
            pODe(kFra(), TypeName, name);
            StyleSheet = new vAUD.LAU7(this);
            PageStyleSheet = new UO7f.QO7Q(this);
            GlobalVariableSet = new QOW3.iOWY(this);
            DiagramObjectAnnotationFieldSet = new FAsQ.FAso(this);
            PageFragmentAnnotationFieldSet = new FAsQ.FAso(this);
            adaptiveViewSets.Add(new iOnT.AdaptiveViewSet(this));
        }

        public override uODH.DOD9 rFrX() => this;

        public DesignDocumentType IODR() => documentType;

        /// <summary>True for a widget library, whose styles belong to the library itself.</summary>
        public bool CODD() => IODR() == DesignDocumentType.WidgetLibrary;

        public vAUD.LAU7 StyleSheet { get; set; }

        public UO7f.QO7Q PageStyleSheet { get; set; }

        public QOW3.iOWY GlobalVariableSet { get; set; }

        public FAsQ.FAso DiagramObjectAnnotationFieldSet { get; set; }

        public FAsQ.FAso PageFragmentAnnotationFieldSet { get; set; }

        /// <summary>When set, edits of widgets apply to every adaptive view.</summary>
        public bool EditAllAdaptive { get; set; }

        public Quaratia.Platform.BoxModel BoxModel { get; set; }

        #region Package infos

        /// <summary>The package infos of every package of the document, in the order added.</summary>
        public IEnumerable<uOlo.mOlh> zODK() => packageInfos;

        /// <summary>Null when the document has no package with that id.</summary>
        public uOlo.mOlh gODS(Guid packageId) => packageInfos.FirstOrDefault(info => info.PackageId == packageId);

        /// <summary>
        /// Builds the info of a package with the given id, type text and name, and adds it.
        /// </summary>
        public uOlo.mOlh pODe(Guid packageId, string typeText, string name)
        {
            uOlo.mOlh info = new uOlo.mOlh(this);
            info.PackageId = packageId;
            info.GOl4(typeText);
            info.QOl2(name);
            yODa(info);
            return info;
        }

        /// <summary>
        /// Adds a package info; one already held for the same package id is replaced, so a package
        /// is never listed twice.
        /// </summary>
        public void yODa(uOlo.mOlh info)
        {
            int index = packageInfos.FindIndex(held => held.PackageId == info.PackageId);
            if (index >= 0)
                packageInfos[index] = info;
            else
                packageInfos.Add(info);
        }

        /// <summary>Removing an id the document does not hold does nothing.</summary>
        public void WODl(Guid packageId)
        {
            packageInfos.RemoveAll(info => info.PackageId == packageId);
        }

        #endregion

        #region Adaptive views

        public IEnumerable<iOnT.AdaptiveViewSet> AdaptiveViewSets
        {
            get => adaptiveViewSets;
            set => adaptiveViewSets = new List<iOnT.AdaptiveViewSet>(value);
        }

        /// <summary>Null when no view set has that id.</summary>
        public iOnT.AdaptiveViewSet FODE(Guid viewSetId) => adaptiveViewSets.FirstOrDefault(set => set.Id == viewSetId);

        /// <summary>
        /// The view of the given set with the given id, or with the backup name when no view has
        /// that id; null when the set is not found.
        /// </summary>
        public COnD.eOn7 sODd(Guid viewSetId, Guid viewId, string backupViewName) => FODE(viewSetId)?.FindView(viewId, backupViewName);

        /// <summary>
        /// Moves the view set at index by offset places; a move past either end does nothing.
        /// </summary>
        public void PODW(int index, int offset)
        {
            int target = index + offset;
            if (index < 0 || index >= adaptiveViewSets.Count || target < 0 || target >= adaptiveViewSets.Count)
                return;
            iOnT.AdaptiveViewSet set = adaptiveViewSets[index];
            adaptiveViewSets.RemoveAt(index);
            adaptiveViewSets.Insert(target, set);
        }

        /// <summary>An index outside the list removes nothing.</summary>
        public void UODX(int index)
        {
            if (index >= 0 && index < adaptiveViewSets.Count)
                adaptiveViewSets.RemoveAt(index);
        }

        /// <summary>
        /// The default view of the first view set, or the shared cOC4 view when there is none.
        /// </summary>
        public COnD.eOn7 DefaultAdaptiveView => adaptiveViewSets.Count > 0 ? adaptiveViewSets[0].DefaultAdaptiveView : cOC4;

        /// <summary>The view the document is shown in, as set; null until one is set.</summary>
        public COnD.eOn7 dOCi() => activeAdaptiveView;

        public void fOCB(COnD.eOn7 view)
        {
            activeAdaptiveView = view;
        }

        /// <summary>The view the document is shown in, falling back to the default view.</summary>
        public COnD.eOn7 CurrentAdaptiveView => dOCi() ?? DefaultAdaptiveView;

        #endregion
    }
}
