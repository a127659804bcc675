/*
 * Models a diagram element that refers to a page of another package by id, resolves that page
 * lazily through the cache service, and holds an image and an optional preview map for it. Changes
 * to pan, zoom, scale-to-fit, size, padding or the referenced id are found lazily: ImageInvalid
 * compares current values with the snapshot taken by SaveStateForLazyCheck, and
 * InvalidateImageState forces a mismatch. A circular-reference check runs only while a dirty flag
 * is set, and its cached answer decides whether ReferredPage resolves at all. Map edits, property
 * changes and disabled overrides all feed into the same invalidation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Screenshot : DiagramObject, IContainsReference, tOlG.cOl3
    {
        /// <summary>
        /// Weak event holders for the three change notifications; handlers are added with true as
        /// the second argument and raised with this as sender and EventArgs.Empty.
        /// </summary>
        readonly pIyO.SimpleWeakEvent PreviewMapChangedEvent = new pIyO.SimpleWeakEvent();
        readonly pIyO.SimpleWeakEvent PanChangedEvent = new pIyO.SimpleWeakEvent();
        readonly pIyO.SimpleWeakEvent ZoomChangedEvent = new pIyO.SimpleWeakEvent();
        /// <summary>
        /// Pan starts at the zero vector; the Pan setter writes here and raises PanChanged only
        /// when the value really changes.
        /// </summary>
        readonly SVST.kVS9<global::Geometry.Vector2D> pan = new SVST.kVS9<global::Geometry.Vector2D>(global::Geometry.Vector2D.Zero, true);
        readonly int overrideId = AVSI.pVSV.cVSy();

        Guid referredPackageId;
        /// <summary>
        /// Cached result of the page lookup; cleared when the referenced id changes or
        /// ResolveReference runs, and refilled on demand by ReferredPage.
        /// </summary>
        yFn.SFf referredPage;
        double zoom;
        bool scaleToFit;
        bool autoUpdate;
        global::Quaratia.RectD padding;

        /// <summary>
        /// Snapshot of the values the last image was built for; SaveStateForLazyCheck fills all six
        /// and ImageInvalid compares them with the current ones.
        /// </summary>
        global::Geometry.Vector2D prevPan;
        double prevZoom;
        bool prevScaleToFit;
        Guid prevReferredPackageId;
        global::Quaratia.SizeD prevSize;
        global::Quaratia.RectD prevPadding;

        IFe.lFK previewMap;
        bool previewOverridesActive;
        bool previewRendering;
        global::Quaratia.DocumentModel.Utility.RichTextStyleWriter renderParent;
        /// <summary>
        /// Starts true so that the first IsBadScreenshot call computes the chain;
        /// EnsureBadReferenceCheck and OnParentChanged set it again.
        /// </summary>
        bool circularChainDirty = true;
        /// <summary>
        /// Filled as the out argument of the circular check in IsBadScreenshot.
        /// </summary>
        public List<Guid> CircularChainIds;
        bool containsCircularChain;
        BmV.ImageAsset image;
        Nxuv.vxu2 deferredContext;

        /// <summary>
        /// The eighteen event types returned by SupportedIxEventTypes.
        /// </summary>
        static readonly IxEventType[] imageMapEventTypes = new IxEventType[]
        {
            IxEventType.OnClick,
            IxEventType.OnDoubleClick,
            IxEventType.OnContextMenu,
            IxEventType.OnMouseDown,
            IxEventType.OnMouseUp,
            IxEventType.OnMouseMove,
            IxEventType.OnMouseOver,
            IxEventType.OnMouseOut,
            IxEventType.OnMouseHover,
            IxEventType.OnLongClick,
            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,
            IxEventType.OnMove,
            IxEventType.OnShow,
            IxEventType.OnHide,
            IxEventType.OnFocus,
            IxEventType.OnLostFocus,
            IxEventType.OnLoad
        };

        /// <summary>
        /// The three types returned by PrimaryInteractionEventTypes: click, mouse over and mouse
        /// out.
        /// </summary>
        static readonly IxEventType[] primaryInteractionEventTypes = new IxEventType[]
        {
            IxEventType.OnClick,
            IxEventType.OnMouseOver,
            IxEventType.OnMouseOut
        };

        /// <summary>
        /// Creates the element with a newly generated id.
        /// </summary>
        public Screenshot(gzw.qzn page) : this(page, Guid.NewGuid())
        {
        }

        public Screenshot(gzw.qzn page, Guid id) : base(page, id)
        {
        }

        /// <summary>
        /// Drops the resolved page and marks the circular check dirty, so the next read binds the
        /// reference again.
        /// </summary>
        public void ResolveReference()
        {
            referredPage = null;
            EnsureBadReferenceCheck();
        }

        /// <summary>
        /// Builds a map in package mode whose tree gets a single OnLoad event node at position 0. A
        /// new case and an empty name list are then passed to m01A, with the load node's current
        /// child count as the position. Assigning through PreviewMap moves the change handlers and
        /// invalidates the image.
        /// </summary>
        public void CreatePreviewMap()
        {
            var map = new IFe.lFK(Vmsi(), (uJ0.ILifeCycleItem)this);
            map.PackageMode = true;
            iFk.TreeMapNode loadEvent = map.A01L(null, map.Tree, 0, new IxEvent(Vmsi(), IxEventType.OnLoad));
            var ixCase = new IxCase(Vmsi());
            var names = new Jr9.brh<string>();
            map.m01A(null, loadEvent, loadEvent.GetChildrenCount(), ixCase, names, null);
            PreviewMap = map;
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(15278); }
        }

        public override bool AllowConnectorPoints()
        {
            return true;
        }

        protected virtual void OnPreviewMapChanged()
        {
            PreviewMapChangedEvent.Raise(this, EventArgs.Empty);
        }

        public event EventHandler PreviewMapChanged
        {
            add { PreviewMapChangedEvent.Add(value, true); }
            remove { PreviewMapChangedEvent.Remove(value); }
        }

        /// <summary>
        /// Moves the four change handlers from the old map to the new one, so edits to a map that
        /// was replaced no longer invalidate this image. C's map raises only its changed event
        /// when a row moves, so that event stands for the relocated one.
        /// </summary>
        public IFe.lFK PreviewMap
        {
            get { return previewMap; }
            set
            {
                // Handlers come off the outgoing map before the field is replaced; each delegate
                // targets the same method on this instance, so it matches the one added earlier.
                if (previewMap != null)
                {
                    previewMap.C0KK(new EventHandler(OnPreviewMapModified));
                    previewMap.f0KR(new EventHandler<OYr.SiteTreeMapEventArgs>(OnPreviewMapModified));
                    previewMap.r0Ki(new EventHandler<OYr.SiteTreeMapEventArgs>(OnPreviewMapModified));
                    previewMap.N0KE(new EventHandler(OnPreviewMapModified));
                }
                previewMap = value;
                // Runs even when the new value is null, so clearing the map also forces a new
                // image.
                InvalidateImageState();
                if (previewMap != null)
                {
                    previewMap.m0K1(new EventHandler(OnPreviewMapModified));
                    previewMap.E0KO(new EventHandler<OYr.SiteTreeMapEventArgs>(OnPreviewMapModified));
                    previewMap.u0Ka(new EventHandler<OYr.SiteTreeMapEventArgs>(OnPreviewMapModified));
                    previewMap.J0KG(new EventHandler(OnPreviewMapModified));
                }
                OnPreviewMapChanged();
            }
        }

        private void OnPreviewMapModified(object sender, EventArgs e)
        {
            InvalidateImageState();
        }

        public Guid ReferredPackageId
        {
            get
            {
                return referredPackageId;
            }
            set
            {
                // Only a real change clears the cached page and marks the circular check dirty;
                // assigning the same id does nothing.
                if (referredPackageId != value)
                {
                    referredPackageId = value;
                    referredPage = null;
                    EnsureBadReferenceCheck();
                }
            }
        }

        private bool IsMaster
        {
            get
            {
                // False whenever no page resolves, because Diagram is then null.
                return Diagram != null && Diagram.Vmsi() is xFg.gFU;
            }
        }

        public pJE.tJh Diagram
        {
            get
            {
                return ReferredPage == null ? null : ReferredPage.Diagram;
            }
        }

        public vzf.wzO ReferredPackageInfo
        {
            get
            {
                return uCEn().Wm04(ReferredPackageId);
            }
        }

        /// <summary>
        /// Returns null while the reference is missing or circular, or when no cache service
        /// exists. Otherwise the cached page is reused unless it is null or FmMK() reports true. In
        /// that case it is looked up again with the package id and Guid.Empty as keys, and any
        /// result that is not a yFn.SFf becomes null.
        /// </summary>
        private yFn.SFf ReferredPage
        {
            get
            {
                if (IsNullOrBadScreenshot)
                    return null;
                if (CacheService == null)
                    return null;
                if (referredPage == null || referredPage.FmMK())
                    referredPage = CacheService[ReferredPackageId, Guid.Empty] as yFn.SFf;
                return referredPage;
            }
        }

        public event EventHandler PanChanged
        {
            add
            {
                PanChangedEvent.Add(value, true);
            }
            remove
            {
                PanChangedEvent.Remove(value);
            }
        }

        public global::Geometry.Vector2D Pan
        {
            get { return pan.Value; }
            set
            {
                // Equal vectors return early, so listeners hear only real changes.
                if (Pan == value)
                    return;
                pan.Value = value;
                PanChangedEvent.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Setting one component rebuilds the vector with the other kept, so the write goes through
        /// Pan and its change check.
        /// </summary>
        public double PanX
        {
            get { return Pan.X; }
            set { Pan = new global::Geometry.Vector2D(value, Pan.Y); }
        }

        public double PanY
        {
            get { return Pan.Y; }
            set { Pan = new global::Geometry.Vector2D(Pan.X, value); }
        }

        public event EventHandler ZoomChanged
        {
            add
            {
                ZoomChangedEvent.Add(value, true);
            }
            remove
            {
                ZoomChangedEvent.Remove(value);
            }
        }

        public double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                // Values within 0.00001 of the current zoom are ignored. For example, setting
                // 1.000004 while zoom is 1.0 changes nothing and raises no event.
                if (global::Utilities.Numerics.NumericExtensions.IsNear(Zoom, value, 0.00001))
                    return;

                zoom = value;
                ZoomChangedEvent.Raise(this, EventArgs.Empty);
            }
        }

        public bool ScaleToFit
        {
            get
            {
                return scaleToFit;
            }
            set
            {
                if (scaleToFit == value)
                    return;
                scaleToFit = value;
                // Toggling fitting changes the layout, so k0hw is called to update it.
                k0hw(false, null);
            }
        }

        public bool AutoUpdate
        {
            get
            {
                return autoUpdate;
            }
            // Stored without an event or invalidation; nothing else in this class reads it.
            set
            {
                autoUpdate = value;
            }
        }

        public global::Quaratia.RectD Padding
        {
            get
            {
                return padding;
            }
            set
            {
                // No event is raised here; ImageInvalid notices the change through prevPadding.
                padding = value;
            }
        }

        /// <summary>
        /// Fit mode, referenced id, size and padding are checked first. Pan and zoom count only
        /// when not scaling to fit. Example: with ScaleToFit true, changing zoom from 1 to 2 alone
        /// returns false.
        /// </summary>
        bool ImageInvalid
        {
            get
            {
                if (prevScaleToFit != ScaleToFit)
                    return true;
                if (prevReferredPackageId != ReferredPackageId)
                    return true;
                if (prevSize != Size)
                    return true;
                if (prevPadding != Padding)
                    return true;
                if (ScaleToFit)
                    return false;
                if (prevPan != Pan)
                    return true;
                return prevZoom != Zoom;
            }
        }

        /// <summary>
        /// Invalidates by resetting the saved id rather than by a separate flag; ImageInvalid then
        /// sees an id mismatch for a referenced package.
        /// </summary>
        public void InvalidateImageState()
        {
            prevReferredPackageId = Guid.Empty;
        }

        /// <summary>
        /// Records the values that ImageInvalid compares against; until this runs, the snapshot
        /// still holds the previous save.
        /// </summary>
        void SaveStateForLazyCheck()
        {
            prevSize = Size;
            prevReferredPackageId = ReferredPackageId;
            prevScaleToFit = ScaleToFit;
            prevPan = Pan;
            prevZoom = Zoom;
            prevPadding = Padding;
        }

        protected override void PropChangedInternal(uv8.Tvu<PName> props, bool index = true)
        {
            // A change set whose only entry is LOCATION keeps the image, since moving alone leaves
            // the rendered content as it is. Any other entry, or more than one, invalidates it.
            // Example: {LOCATION} keeps it, while {LOCATION, SIZE} invalidates.
            if (!props.IsEmpty())
                if (eVaz.mVap.Count(props.TvPH()) > 1 || !props.FvP9(PName.LOCATION))
                    InvalidateImageState();

            base.PropChangedInternal(props, index);
        }

        public override void UpdateForPreview()
        {
            InvalidateImageState();
            base.UpdateForPreview();
        }

        public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest a)
        {
            // The base runs first; only a request that disables overrides forces a new image.
            base.UpdateOverrides(a);
            if (a.Disable)
                InvalidateImageState();
        }

        /// <summary>
        /// A nested call returns null, so only the outermost scope owns the flag, and callers must
        /// accept a null result. Disposing the returned object clears the flag.
        /// </summary>
        protected IDisposable EnterPreviewRendering(IxEvaluator evaluator)
        {
            if (previewRendering)
                return null;
            previewRendering = true;
            return new Disposables.DisposableAction(new Lg5.Ogg(ExitPreviewRendering), null);
        }

        private void ExitPreviewRendering()
        {
            previewRendering = false;
        }

        /// <summary>
        /// The list is materialized, so the lazy walk runs once. Each repeater's evaluation cache
        /// is cleared for all keys before the list is returned.
        /// </summary>
        private IEnumerable<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>> LoadSelectedStates()
        {
            List<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>> result =
                eVaz.mVap.lVD1<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>>(GetRepeaterStates());
            foreach (var state in result)
                state.Second.ClearEvalCacheAllKeys();

            return result;
        }

        private IEnumerable<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>> GetRepeaterStates()
        {
            // Dereferences Diagram, so the referenced page must resolve before this is called.
            return CollectRepeaterStates(Diagram.DiagramObjects, new List<ReferenceDiagramObject>());
        }

        /// <summary>
        /// Lazily walks the flattened objects and pairs each repeater with the chain of reference
        /// objects that leads to it. Each reference object starts a recursive walk of its own
        /// objects with the chain extended by itself. Example: a repeater inside R1, where R1 sits
        /// inside R2, yields the chain [R2, R1].
        /// </summary>
        private IEnumerable<ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>> CollectRepeaterStates(
            IEnumerable<YJv.oJ2> diagramObjects, List<ReferenceDiagramObject> rdoList)
        {
            foreach (YJv.oJ2 obj in LJz.DiagramObjectExtensions.FlattenObjects(diagramObjects, false, true, false, false, false, false, null))
            {
                var repeater = obj as Repeater;
                var refDiagObj = obj as ReferenceDiagramObject;
                if (repeater != null)
                    yield return new ValueTypes.ValuePair<List<ReferenceDiagramObject>, Repeater>(rdoList, repeater);
                if (refDiagObj != null)
                {
                    // A copy is made so sibling branches do not share one list, because yielded
                    // pairs hold their list by reference.
                    var newRdoList = new List<ReferenceDiagramObject>(rdoList);
                    newRdoList.Add(refDiagObj);
                    foreach (var state in CollectRepeaterStates(refDiagObj.DiagramObjects, newRdoList))
                        yield return state;
                }
            }
        }

        static IDisposable RepeaterPathHelper(object evaluatorObject, List<ReferenceDiagramObject> rdoList)
        {
            var evaluator = (IxEvaluator)evaluatorObject;
            // The Stack constructor enumerates the sequence at once, so u1Vw runs now for each
            // reference object in order. Items are pushed in that order, so the last one is on
            // top.
            var rdoTraps = new Stack<IDisposable>(
                eVaz.mVap.Select<ReferenceDiagramObject, IDisposable>(rdoList, rdo => evaluator.u1Vw(rdo, null)));
            // On dispose, the results are popped until the stack is empty, which disposes them in
            // reverse order, innermost first.
            return new Disposables.DisposableAction(new Lg5.Ogg(() =>
            {
                while (eVaz.mVap.yV7Q<IDisposable>(rdoTraps))
                {
                    rdoTraps.Pop().Dispose();
                }
            }), null);
        }

        static IDisposable RepeaterCacheHelper(object repeaterObject)
        {
            var repeater = (Repeater)repeaterObject;
            // Builds a guard from a setter for the repeater's SaveEvalCache and its value at the
            // time of the call.
            return Disposables.DisposableAction.Guard
                (
                    new ugr.Callback<bool>(val => repeater.SaveEvalCache = val),
                    repeater.SaveEvalCache
                );
        }

        /// <summary>
        /// The cache update is only passed to the base when the reference resolves and is not
        /// circular; a change triggers k0hw.
        /// </summary>
        public override bool UpdateForCache(axxP.Gxxl a)
        {
            bool isLinkTurnedOn = false;
            // The base is reached only when the reference exists, is not circular and resolves;
            // otherwise the result stays false and k0hw is not called.
            if (!IsNullOrBadScreenshot && ReferredPage != null)
            {
                isLinkTurnedOn |= base.UpdateForCache(a);
            }
            if (isLinkTurnedOn)
                k0hw(false, null);
            return isLinkTurnedOn;
        }

        /// <summary>
        /// Draws a placeholder: a rectangle at 30% of r, with its proportions adjusted and centered
        /// in r, a folded corner of 30% of its height, and a fold line path. Both shapes are
        /// stroked with a pen of width 2. Example: r at 200x100 scales to 60x30; width exceeds
        /// height, so width becomes 24, giving 24x30 with a 9-unit fold.
        /// </summary>
        private void DrawErrorImage(Ix7j.jx7C context, gxqi.Qxqy r)
        {
            gxqi.Qxqy imageRect = r.Scale(0.3);
            if (imageRect.Width > imageRect.Height)
            {
                imageRect.Width = imageRect.Height * 0.8;
            }
            else
            {
                imageRect.Height = imageRect.Width * 1.2;
            }
            imageRect = exQj.dxQC.Center(imageRect, r);

            var size = imageRect.Height * 0.3;

            rxAc.PathData frameAttrs = new rxAc.PathData((global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox);
            frameAttrs.VmNu(new global::Quaratia.RectD(1.0));
            SxqS.SxqM frame = frameAttrs.AddFoldedRectangle(imageRect, size);
            frameAttrs.ClosePath();

            rxAc.PathData strokeAttrs = new rxAc.PathData((global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox);
            strokeAttrs.VmNu(new global::Quaratia.RectD(1.0));
            // The fold size is taken as fractions of the frame's width and height, and these
            // fractions place the fold-line points. Each point is rounded to whole units, away
            // from zero at midpoints, and the line follows the element's Rotation.
            var widthRatio = size / frame.Width;
            var heightRatio = size / frame.Height;
            strokeAttrs.AddLines(new[]
                {
                    exQj.dxQC.hmr4(frame.dCh9(), frame.wChI(), widthRatio).Round(0, MidpointRounding.AwayFromZero),
                    exQj.dxQC.Imrt(frame, 1 - widthRatio, heightRatio).Round(0, MidpointRounding.AwayFromZero),
                    exQj.dxQC.hmr4(frame.dCh9(), frame.QChL(), heightRatio).Round(0, MidpointRounding.AwayFromZero)
                },
                Rotation);
            context.tCyd(
                new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 2.0),
                frameAttrs);
            context.tCyd(
                new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 2.0),
                strokeAttrs);
        }

        /// <summary>
        /// Only marks the check; the chain is recomputed on the next IsBadScreenshot call.
        /// </summary>
        public void EnsureBadReferenceCheck()
        {
            circularChainDirty = true;
        }

        public bool ContainsCircularChain
        {
            get
            {
                return containsCircularChain;
            }
            private set
            {
                containsCircularChain = value;
            }
        }

        public bool IsBadScreenshot(gzw.qzn referringPage, pJE.tJh referringDiagram, vzf.wzO referendPackage)
        {
            // With no referenced package the answer is false and the cached flag stays as it is.
            if (referendPackage == null)
                return false;

            if (circularChainDirty)
            {
                // The flag is cleared before the check, so its result is kept until something
                // marks it dirty again. Without a cache service the result is false. The referring
                // page's PackageId is read here, so referringPage must not be null at this point.
                circularChainDirty = false;
                ContainsCircularChain = uCEn() != null
                    ? uCEn().UmT6(referringPage.PackageId, referendPackage.PackageId, true, out CircularChainIds)
                    : false;
            }
            return ContainsCircularChain;
        }

        bool IsNullOrBadScreenshot
        {
            get
            {
                // This element's own Vmsi() and M0TD() are passed as the referring side.
                return ReferredPackageInfo == null ||
                    IsBadScreenshot(Vmsi(), M0TD(), ReferredPackageInfo);
            }
        }

        protected override void OnParentChanged()
        {
            // The chain is rechecked only when the element is attached (R0Tc() is set) and refers to
            // a package; otherwise the cached answer stays unchanged.
            circularChainDirty = R0Tc() != null && ReferredPackageInfo != null;
            base.OnParentChanged();
        }

        private ox7b.IImage DisplayImage
        {
            get
            {
                // Image must be set before this is read.
                return Image.GetImage();
            }
        }

        private BmV.ImageAsset Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }

        public lzI.xz1 CacheService
        {
            get
            {
                // Null when Vmsi() returns null; otherwise it comes from aCAs() on that result.
                return Vmsi() == null ? null : Vmsi().aCAs();

            }
        }

        public override System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> SupportedIxEventTypes
        {
            get
            {
                // The same static array is returned on every read, so all callers share it.
                return imageMapEventTypes;
            }
        }

        protected override System.Collections.Generic.IEnumerable<Quaratia.Constants.IxEventType> PrimaryInteractionEventTypes
        {
            get
            {
                return primaryInteractionEventTypes;
            }
        }
    }
}
