/*
 * Holds the state used while drawing a document: which references are being drawn, the flags and
 * scales callers set, and the evaluator. PushReference adds to ReferenceStack and returns a handle
 * whose disposal pops it. GetOverrides reads that stack to merge text, image and view overrides
 * for an object inside nested references. CreateRenderOptions copies the document, the forked
 * flag, the combined scale, the save size and the fixed-height flag into a new nxqJ.
 */
namespace Quaratia.TypeDictionaryAutogen.Wrappers
{
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.DocumentModel.Utility;
    using BmV;
    using CF6;
    using gxqi;
    using Ix7j;
    using IxqF;
    using Lg5;
    using Nxuv;
    using uUy = global::MelsaVan.StringExtensions;
    using Wgh;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class RenderContext
    {
        /// <summary>
        /// Public and mutable. CollectOverrides reads it from index 0 onward, and the first entries
        /// win when overrides conflict.
        /// </summary>
        public List<ReferenceDiagramObject> ReferenceStack;
        private bool maskHiddenObjects;
        private bool maskMasters;
        private bool maskDynamicPanels;
        private bool maskRepeaters;
        private bool maskHyperlinks;
        private bool maskImageMaps;
        private bool maskSvgOverlay;
        private bool repeaterMode;
        private bool runScripts;
        private bool fixedWidthPlaceholder;
        private bool fixedHeightPlaceholder;
        private bool enableConnectorArrows;
        private Qxqy? saveSize;
        /// <summary>
        /// Both scales start at 1.0. CreateRenderOptions multiplies them, so changing either one
        /// scales the output.
        /// </summary>
        private double m2Scale = 1.0;
        private double wpfScale = 1.0;
        private bool enableIFrameDebugging;
        private bool enableDropShadows;
        public RichTextStyleWriter TextStyleWriter;
        private readonly IxEvaluator evaluator;
        private readonly jx7C document;
        /// <summary>
        /// Fixed at construction. ParentDocument, by contrast, calls pCy5 on every read.
        /// </summary>
        private readonly bool isForkedForMerge;
        private bool enableCursors;
        private bool showSelection;
        private bool editorHighlight;
        private bool stateHighlight;
        private bool conditionStates;
        private bool allLayers;
        private bool isolationOverride;
        private bool exporting;

        /// <summary>
        /// document must not be null, since pCy5 is called on it here. A null evaluator is replaced
        /// by a new IxEvaluator, so Evaluator never returns null. FixedWidthPlaceholder defaults to
        /// true and FixedHeightPlaceholder to false.
        /// </summary>
        public RenderContext(jx7C document, bool maskHiddenObjects = false, bool maskDynamicPanels = false, IxEvaluator evaluator = null)
        {
            this.ReferenceStack = new List<ReferenceDiagramObject>();
            IxEvaluator resolved = evaluator;
            if (evaluator == null)
            {
                resolved = new IxEvaluator();
            }
            this.evaluator = resolved;
            this.document = document;
            // True when the document's pCy5 result is a vxu2.
            this.isForkedForMerge = document.pCy5() is vxu2;
            this.MaskHiddenObjects = maskHiddenObjects;
            this.MaskDynamicPanels = maskDynamicPanels;
            this.FixedWidthPlaceholder = true;
            this.M2Scale = 1.0;
            this.WPFScale = 1.0;
            // Selection overlays show unless a caller turns them off (exports and SVG output do).
            this.showSelection = true;
        }

        public IxEvaluator Evaluator => 
            this.evaluator;

        /// <summary>
        /// Uses the stack as it is at the moment of the call, so calls made inside a PushReference
        /// scope see that reference.
        /// </summary>
        public MasterOverrides GetOverrides(Guid objectId) => 
            CollectOverrides(objectId, this.ReferenceStack);

        /// <summary>
        /// Example: references [R1, R2] and object O. path starts as the EmsJ values of R1 and R2,
        /// then O. At R1 the first entry is removed, leaving [R2, O], and R1's keys are tested
        /// against that. At R2 only [O] remains. Each field takes its value from the first matching
        /// key, so R1's overrides take precedence over R2's.
        /// </summary>
        public static MasterOverrides CollectOverrides(Guid objectId, List<ReferenceDiagramObject> references)
        {
            List<Guid> path = Enumerable.ToList<Guid>(Enumerable.Select<ReferenceDiagramObject, Guid>(references, x => x.EmsJ()));
            path.Add(objectId);
            string text = null;
            ImageAsset image = default(ImageAsset);
            Guid? viewId = null;
            foreach (ReferenceDiagramObject reference in references)
            {
                // Removing before the inner loop means each reference tests its keys against the
                // path below itself, not including itself.
                path.RemoveAt(0);
                foreach (KeyValuePair<oFZ, MasterOverrides> pair in reference.ObjectOverrides)
                {
                    oFZ key = pair.Key;
                    MasterOverrides overrides = pair.Value;
                    if (key.v0Js(path))
                    {
                        // Empty text does not count, so an inner reference can still provide text
                        // after an outer match with empty text.
                        if ((text == null) && !uUy.IsEmpty(overrides.Text))
                        {
                            text = overrides.Text;
                        }
                        // A match whose Image equals default leaves the image open for a later
                        // match.
                        if (image == default(ImageAsset))
                        {
                            image = overrides.Image;
                        }
                        // Any matching entry sets viewId, because ViewId is wrapped without a
                        // check. This holds even when that ViewId is Guid.Empty, and later matches
                        // cannot replace it.
                        if (viewId == null)
                        {
                            viewId = new Guid?(overrides.ViewId);
                        }
                    }
                }
            }
            // With an empty list, the loop does not run, so the result carries null text, a
            // default image and a null view id.
            return new MasterOverrides(text, image, viewId);
        }

        /// <summary>
        /// The returned handle runs PopReference when disposed. A using block around drawing the
        /// referenced content keeps each push paired with its pop.
        /// </summary>
        public IDisposable PushReference(ReferenceDiagramObject reference)
        {
            zgc.bTq6<ReferenceDiagramObject>(this.ReferenceStack, reference);
            return new Disposables.DisposableAction(new Ogg(this.PopReference), null);
        }

        private void PopReference()
        {
            // The reference to remove is not named, so the handles need to be disposed in the
            // reverse of their push order.
            zgc.dTqr<ReferenceDiagramObject>(this.ReferenceStack);
        }

        public jx7C Document => 
            this.document;

        /// <summary>
        /// The names build C's callers use for members declared here: the document, the surface
        /// drawing goes to, the override collection and the setters the editor fills its render
        /// options with.
        /// </summary>
        public jx7C z0uW() => 
            this.Document;

        /// <summary>
        /// Same value as ParentDocument, so pCy5 is evaluated on every call.
        /// </summary>
        public jx7C U0uJ() => 
            this.ParentDocument;

        /// <summary>
        /// Static, so it can merge overrides for any reference list without a RenderContext.
        /// </summary>
        public static MasterOverrides X0uy(Guid objectId, List<ReferenceDiagramObject> references) => 
            CollectOverrides(objectId, references);

        /// <summary>
        /// These setters only forward to the matching properties. They do not touch any options
        /// already built by CreateRenderOptions.
        /// </summary>
        public void N0uR(bool value) => 
            this.MaskMasters = value;

        public void T0uf(Qxqy? value) => 
            this.SaveSize = value;

        public void G0uc(double value) => 
            this.M2Scale = value;

        public void B0un(double value) => 
            this.WPFScale = value;

        /// <summary>
        /// Flags build C's callers set before objects are drawn (build B's p9P.e94 holds the same
        /// ones): whether selection overlays show at all, the two highlight overlays, whether
        /// forced-visible objects and interaction styles apply, and the layer filter overrides.
        /// </summary>
        public bool l0uO() => 
            this.showSelection;

        public void O0u7(bool value) => 
            this.showSelection = value;

        public bool I0uQ() => 
            this.editorHighlight;

        public void u0ud(bool value) => 
            this.editorHighlight = value;

        public bool R0uZ() => 
            this.stateHighlight;

        public void v0uX(bool value) => 
            this.stateHighlight = value;

        public bool v0up() => 
            this.conditionStates;

        public void v0uF(bool value) => 
            this.conditionStates = value;

        public bool T0uz() => 
            this.allLayers;

        public void w0qw(bool value) => 
            this.allLayers = value;

        /// <summary>
        /// The readable name of the flag above: the thumbnail renderer pJE.tJh.F0wa sets it with
        /// w0qw(true) where its readable twin (Diagram.RenderThumbnail) sets IsThumbnail.
        /// </summary>
        public bool IsGeneratingThumbnail() => 
            this.T0uz();

        public bool w0uY() => 
            this.isolationOverride;

        /// <summary>
        /// Stored only. Nothing in this class reads it apart from w0uY.
        /// </summary>
        public void l0u6(bool value) => 
            this.isolationOverride = value;

        /// <summary>
        /// Set on a context that draws objects into an exported image: text is then handed to the
        /// surface's export target instead of being painted, and images keep their pixel edges
        /// unless smooth images are preferred.
        /// </summary>
        public bool IsExporting() => 
            this.exporting;

        /// <summary>
        /// Defaults to false. Only this setter changes it.
        /// </summary>
        public void SetExporting(bool value) => 
            this.exporting = value;

        /// <summary>
        /// Not cached, unlike IsForkedForMerge, which is computed once in the constructor.
        /// </summary>
        public jx7C ParentDocument => 
            this.Document.pCy5();

        public bool MaskHiddenObjects
        {
            get => 
                this.maskHiddenObjects;
            set => 
                this.maskHiddenObjects = value;
        }

        public bool MaskMasters
        {
            get => 
                this.maskMasters;
            set => 
                this.maskMasters = value;
        }

        public bool MaskDynamicPanels
        {
            get => 
                this.maskDynamicPanels;
            set => 
                this.maskDynamicPanels = value;
        }

        public bool MaskRepeaters
        {
            get => 
                this.maskRepeaters;
            set => 
                this.maskRepeaters = value;
        }

        public bool MaskHyperlinks
        {
            get => 
                this.maskHyperlinks;
            set => 
                this.maskHyperlinks = value;
        }

        public bool MaskImageMaps
        {
            get => 
                this.maskImageMaps;
            set => 
                this.maskImageMaps = value;
        }

        public bool MaskSVGOverlay
        {
            get => 
                this.maskSvgOverlay;
            set => 
                this.maskSvgOverlay = value;
        }

        public bool RepeaterMode
        {
            get => 
                this.repeaterMode;
            set => 
                this.repeaterMode = value;
        }

        public bool RunScripts
        {
            get => 
                this.runScripts;
            set => 
                this.runScripts = value;
        }

        /// <summary>
        /// Defaults to true from the constructor. It is not copied into CreateRenderOptions, unlike
        /// FixedHeightPlaceholder.
        /// </summary>
        public bool FixedWidthPlaceholder
        {
            get => 
                this.fixedWidthPlaceholder;
            set => 
                this.fixedWidthPlaceholder = value;
        }

        public bool FixedHeightPlaceholder
        {
            get => 
                this.fixedHeightPlaceholder;
            set => 
                this.fixedHeightPlaceholder = value;
        }

        public bool EnableConnectorArrows
        {
            get => 
                this.enableConnectorArrows;
            set => 
                this.enableConnectorArrows = value;
        }

        /// <summary>
        /// Null means no size was set. It is passed as is to the options' MWvs.
        /// </summary>
        public Qxqy? SaveSize
        {
            get => 
                this.saveSize;
            set => 
                this.saveSize = value;
        }

        public double M2Scale
        {
            get => 
                this.m2Scale;
            set => 
                this.m2Scale = value;
        }

        public double WPFScale
        {
            get => 
                this.wpfScale;
            set => 
                this.wpfScale = value;
        }

        public bool EnableIFrameDebugging
        {
            get => 
                this.enableIFrameDebugging;
            set => 
                this.enableIFrameDebugging = value;
        }

        public bool EnableDropShadows
        {
            get => 
                this.enableDropShadows;
            set => 
                this.enableDropShadows = value;
        }

        /// <summary>
        /// Read-only. It reflects the parent document as it was at construction, even if pCy5 later
        /// returns something else.
        /// </summary>
        public bool IsForkedForMerge => 
            this.isForkedForMerge;

        public bool EnableCursors
        {
            get => 
                this.enableCursors;
            set => 
                this.enableCursors = value;
        }

        /// <summary>
        /// Builds a new object on every call from the current values, so later flag changes do not
        /// reach options already made. Example: M2Scale 2.0 and WPFScale 1.5 give an iWvv of 3.0.
        /// The mask flags, the highlights and the other settings are not carried over.
        /// </summary>
        public nxqJ CreateRenderOptions() => 
            new nxqJ { 
                mWvT = this.Document, 
                nWv0 = this.IsForkedForMerge, 
                iWvv = this.M2Scale * this.WPFScale, 
                MWvs = this.SaveSize, 
                pWvm = this.FixedHeightPlaceholder
            };
    }
}
