/*
 * Models a ruler guide, a horizontal or vertical line at an integer position that either applies
 * to all views or belongs to one adaptive view set and one view. The first constructor builds
 * fixed, locked, read-only guides of Print or Adaptive type. The other constructors build editable
 * guides of Global or Page type, either new, restored from a RulerGuideInfo snapshot, or with only
 * an id passed to the base. Value and Locked raise their events only when the stored value
 * actually changes. OnLoadComplete resolves the guide's view ids from the owner; when the view is
 * not found, the guide is passed to its guide set's QgyD.
 */
using System;
using System.Diagnostics;

namespace RulerGuides
{
    [DebuggerDisplay("{Orientation} - {Value}")]
    public class RulerGuide : MryA.pryg
    {
        /// <summary>
        /// Set only through SetGuideSet; OnLoadComplete dereferences it when a view key cannot be
        /// resolved, so it must be set by then or that path throws a NullReferenceException.
        /// </summary>
        private FIZ.BIB guideSet;
        private Quaratia.DocumentModel.GuideType type;
        private System.Guid rulerGuideId;
        /// <summary>
        /// Only the first constructor sets this and appliesToAllViews, both to true; every other
        /// constructor leaves them false.
        /// </summary>
        private readonly bool isReadOnly;
        private System.Guid adaptiveViewSetId = System.Guid.Empty;
        /// <summary>
        /// Starts at dln.ulx.JYNA, the same value RulerGuideInfo stores for a null view and
        /// OnLoadComplete assigns on the default-view-set path.
        /// </summary>
        private System.Guid viewId = dln.ulx.JYNA;
        private readonly bool appliesToAllViews;
        private Quaratia.Platform.Orientation orientation;
        private int position;
        private bool locked;
        public System.EventHandler LockedChanged;
        public System.EventHandler ValueChanged;
        /// <summary>
        /// Read only in OnLoadComplete, together with usesDefaultAdaptiveViewSet, to choose how the
        /// view set and view ids are resolved.
        /// </summary>
        private JlK.hlN viewKey;
        private bool usesDefaultAdaptiveViewSet;

        /// <summary>
        /// Guides built here are visible in every view and keep the Empty view set id, because
        /// IsVisibleIn returns before comparing ids.
        /// </summary>
        public RulerGuide(SzW.rz2 owner, Quaratia.Platform.Orientation orientation, int value, bool isAdaptive) : base(owner)
        {
            RulerGuideId = System.Guid.NewGuid();
            Orientation = orientation;
            Value = value;
            appliesToAllViews = true;
            isReadOnly = true;
            Locked = true;
            Type = isAdaptive ? Quaratia.DocumentModel.GuideType.Adaptive : Quaratia.DocumentModel.GuideType.Print;
        }

        /// <summary>
        /// Locked stays false here, and isGlobal only chooses between Global and Page; the two ids
        /// decide where IsVisibleIn shows the guide.
        /// </summary>
        public RulerGuide(SzW.rz2 owner, Quaratia.Platform.Orientation orientation, int value, System.Guid adaptiveViewSetId, System.Guid viewId, bool isGlobal) : base(owner)
        {
            RulerGuideId = System.Guid.NewGuid();
            Orientation = orientation;
            Value = value;
            this.adaptiveViewSetId = adaptiveViewSetId;
            this.viewId = viewId;
            Type = isGlobal ? Quaratia.DocumentModel.GuideType.Global : Quaratia.DocumentModel.GuideType.Page;
        }

        /// <summary>
        /// Rebuilds a guide from a snapshot and keeps the snapshot's id, so a restored guide
        /// matches the one it was taken from. The snapshot's IsGlobal is ignored in favour of
        /// the argument.
        /// </summary>
        public RulerGuide(SzW.rz2 owner, RulerGuideInfo info, bool isGlobal) : base(owner)
        {
            RulerGuideId = info.RulerGuideId;
            Orientation = info.Orientation;
            Value = info.Value;
            adaptiveViewSetId = info.AdaptiveViewSetId;
            viewId = info.ViewId;
            Locked = info.Locked;
            Type = isGlobal ? Quaratia.DocumentModel.GuideType.Global : Quaratia.DocumentModel.GuideType.Page;
        }

        /// <summary>
        /// Passes the id to the base and sets nothing here, so every field keeps its default or
        /// initializer until it is assigned elsewhere.
        /// </summary>
        public RulerGuide(SzW.rz2 owner, System.Guid rulerGuideId) : base(owner, rulerGuideId)
        {
        }

        public override string TypeName
        {
            get
            {
                // The name comes from a lookup by number rather than a literal.
                return fraD.xraI.qESJ(301118);
            }
        }

        public FIZ.BIB GetGuideSet()
        {
            return guideSet;
        }

        public void SetGuideSet(FIZ.BIB value)
        {
            guideSet = value;
        }

        public Quaratia.DocumentModel.GuideType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public bool IsGlobal()
        {
            return Type == Quaratia.DocumentModel.GuideType.Global;
        }

        public System.Guid RulerGuideId
        {
            get
            {
                return rulerGuideId;
            }
            private set
            {
                rulerGuideId = value;
            }
        }

        public bool IsReadOnly()
        {
            return isReadOnly;
        }

        public bool IsPrint()
        {
            return Type == Quaratia.DocumentModel.GuideType.Print;
        }

        public bool IsAdaptive()
        {
            return Type == Quaratia.DocumentModel.GuideType.Adaptive;
        }

        public System.Guid AdaptiveViewSetId
        {
            get
            {
                return adaptiveViewSetId;
            }
        }

        public System.Guid ViewId
        {
            get
            {
                return viewId;
            }
        }

        /// <summary>
        /// Asks the owner's xnOJ for the view matching both stored ids.
        /// </summary>
        private dln.ulx View
        {
            get
            {
                return pFVH().xnOJ(AdaptiveViewSetId, ViewId, null);
            }
        }

        /// <summary>
        /// Fixed guides pass at once; other guides need both ids to match. For example, a guide
        /// with set S and view V is hidden in set S under view W, and hidden under any view of set
        /// T.
        /// </summary>
        public bool IsVisibleIn(olb.ElV adaptiveViewSet, dln.ulx view)
        {
            if (AppliesToAllViews())
            {
                return true;
            }
            if (AdaptiveViewSetId != FjO.fj7.hYBS(adaptiveViewSet))
            {
                return false;
            }
            return ViewId == FjO.fj7.dYBF(view);
        }

        public bool AppliesToAllViews()
        {
            return appliesToAllViews;
        }

        public Quaratia.Platform.Orientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        public int Value
        {
            get
            {
                return position;
            }
            set
            {
                // Assigning the current value is a no-op, so ValueChanged fires only on a real
                // change; for example, 0 to 5 fires once, and 5 to 5 does not fire.
                if (position == value)
                {
                    return;
                }
                position = value;
                OnValueChanged(System.EventArgs.Empty);
            }
        }

        public bool Locked
        {
            get
            {
                return locked;
            }
            set
            {
                // As in Value, LockedChanged fires only when the flag flips.
                if (locked == value)
                {
                    return;
                }
                locked = value;
                OnLockedChanged(System.EventArgs.Empty);
            }
        }

        private void OnLockedChanged(System.EventArgs e)
        {
            // The handler is copied first, so a handler removed between the null check and the
            // call cannot cause a null invocation.
            System.EventHandler eventHandler = LockedChanged;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        private void OnValueChanged(System.EventArgs e)
        {
            System.EventHandler eventHandler = ValueChanged;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Compares position, placement, lock and read-only state, but not the id or Type. This
        /// lets a copy with a new id match its source; a null other throws.
        /// </summary>
        public bool Matches(RulerGuide other)
        {
            return Orientation == other.Orientation
                && Value == other.Value
                && AdaptiveViewSetId == other.AdaptiveViewSetId
                && ViewId == other.ViewId
                && Locked == other.Locked
                && IsReadOnly() == other.IsReadOnly();
        }

        protected override void OnLoadComplete()
        {
            // With no view key, the default view set is adopted only when the page's ng3m is
            // explicitly true; HasValue guards against reading an unset value.
            if (viewKey == null && usesDefaultAdaptiveViewSet)
            {
                var page = FFVG() as E92.f9C;
                if (page != null && page.ng3m.HasValue && page.ng3m.Value)
                {
                    adaptiveViewSetId = FjO.fj7.hYBS(FHt.jHD.Q2eO<olb.ElV>(pFVH().AdaptiveViewSets));
                    viewId = dln.ulx.JYNA;
                }
            }
            // With a view key, the view is looked up by key, in the default set if one is used. If
            // it is found, its id is stored; if not, the guide is handed to its guide set's QgyD.
            if (viewKey != null)
            {
                if (usesDefaultAdaptiveViewSet)
                {
                    adaptiveViewSetId = FjO.fj7.hYBS(FHt.jHD.Q2eO<olb.ElV>(pFVH().AdaptiveViewSets));
                }
                var view = pFVH().MnO4(adaptiveViewSetId, viewKey);
                if (view != null)
                {
                    viewId = view.Id;
                }
                else
                {
                    GetGuideSet().QgyD(this);
                }
            }
            // The base runs last, so it sees the ids resolved above.
            base.OnLoadComplete();
        }

        // Build B's callers know the members below by these names; each one is the readable
        // member it stands for.

        /// <summary>The ValueChanged handlers.</summary>
        public System.EventHandler LgyF
        {
            get { return ValueChanged; }
            set { ValueChanged = value; }
        }

        /// <summary>The LockedChanged handlers.</summary>
        public System.EventHandler fgy3
        {
            get { return LockedChanged; }
            set { LockedChanged = value; }
        }

        public FIZ.BIB xg5w()
        {
            return GetGuideSet();
        }

        public bool Ug5D()
        {
            return IsGlobal();
        }

        /// <summary>A read-only guide (the page size guides).</summary>
        public bool Kg5B()
        {
            return IsReadOnly();
        }

        public bool Dg5N()
        {
            return IsPrint();
        }

        public bool ag5C()
        {
            return IsAdaptive();
        }

        /// <summary>
        /// Same rules as IsVisibleIn.
        /// </summary>
        public bool ag5T(olb.ElV adaptiveViewSet, dln.ulx view)
        {
            return IsVisibleIn(adaptiveViewSet, view);
        }
    }
}
