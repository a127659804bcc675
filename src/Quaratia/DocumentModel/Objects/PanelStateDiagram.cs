/*
 * Represents one state of a dynamic panel as its own sub-package diagram, working out where that
 * state's content sits and drawing its background. Most members read the owning panel without a
 * null check, so SetPanel must run before them. Bounds flow in layers: child objects give
 * BoundingRect and GetContentBounds, inner bounds plus GetOffset give panel bounds, and editor and
 * invalidation bounds are built on top of those. Two caches keyed by the panel's bounds version
 * and view key hold computed rectangles. RenderBackgroundToRect records what it drew so that
 * GetAdaptiveDisplayBounds can later invalidate the old area along with the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Rendering;
using Quaratia.DocumentModel.Styles;
using Quaratia.Mathematics.Algebra;
using Quaratia.Platform;
using Rect = global::Geometry.Rect;
using Localizer = global::Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Diagram holding the content of one state of a dynamic panel.
    /// </summary>
    public partial class PanelStateDiagram : PackageDiagram, IEditContainer
    {
        /// <summary>
        /// Owning panel, assigned only through the Panel setter by way of SetPanel.
        /// </summary>
        private DynamicPanel _panel;
        /// <summary>
        /// Returned as PreviousParentDiagram. The Panel setter clears it whenever the new panel is
        /// non-null, so it keeps a value only after the panel is set to null.
        /// </summary>
        private Diagram _previousPanelDiagram;
        /// <summary>
        /// Caches GetContentBounds results. Because the key carries the panel's bounds version and
        /// view key, stale entries are not hit after those change; ClearBoundsCache empties it.
        /// </summary>
        private readonly Dictionary<DiagramObject.BoundsKey, Rect> _contentBoundsCache;
        /// <summary>
        /// Shift added by GetOffset only while the panel is in all-states mode; in any other mode
        /// it has no effect.
        /// </summary>
        public Vector AllStatesOffset;
        /// <summary>
        /// Frame drawn around the state, and used to inflate invalidation rectangles, whenever
        /// ShowsStateFrame is true.
        /// </summary>
        public readonly BorderInset StateFrame;
        /// <summary>
        /// Area collected by AccumulateInvalidation and reset to empty by TakeInvalidatedBounds.
        /// </summary>
        private Rect _pendingInvalidation;
        /// <summary>
        /// Caches BoundingRect. Its key includes IncludesHiddenObjects, so results with and without
        /// hidden objects are stored separately.
        /// </summary>
        private readonly Dictionary<DiagramObject.BoundsKey, Rect> _boundingRectCache;

        public PanelStateDiagram(DocumentContext context) : base(context)
        {
            _contentBoundsCache = new Dictionary<DiagramObject.BoundsKey, Rect>();
            AllStatesOffset = Vector.Zero;
            StateFrame = new BorderInset(true, 2d, 2d, 3d, 0d, null);
            _boundingRectCache = new Dictionary<DiagramObject.BoundsKey, Rect>();
            // Only this constructor takes the package id from the context; the id-taking
            // constructor leaves it to AssignPackageId.
            UpdatePackageId(context.PackageId);
        }

        public PanelStateDiagram(DocumentContext context, Guid id) : base(context, id)
        {
            _contentBoundsCache = new Dictionary<DiagramObject.BoundsKey, Rect>();
            AllStatesOffset = Vector.Zero;
            StateFrame = new BorderInset(true, 2d, 2d, 3d, 0d, null);
            _boundingRectCache = new Dictionary<DiagramObject.BoundsKey, Rect>();
        }

        /// <summary>
        /// The dynamic panel this state belongs to.
        /// </summary>
        public DynamicPanel Panel
        {
            get { return _panel; }
            private set
            {
                // Before a non-null panel is replaced, its current diagram is saved as the
                // previous parent. If the new value is also non-null, the saved diagram is
                // discarded straight away.
                if (_panel != null)
                    _previousPanelDiagram = _panel.CurrentPanelDiagram;
                _panel = value;
                if (_panel != null)
                    _previousPanelDiagram = null;
            }
        }

        protected override Diagram PreviousParentDiagram { get { return _previousPanelDiagram; } }

        public override DiagramObject OwnerObject { get { return Panel; } }

        public override Guid PackageId { get { return base.State.PackageId; } }

        public override Guid StorageId { get { return Id; } }

        public override string TypeName { get { return StringTable.Get(17342); } }

        public override bool IsRootDiagram { get { return false; } }

        public override bool IsSubPackage { get { return true; } }

        public override string DisplayName
        {
            get
            {
                // An empty panel name falls back to a translated default. If the result has text,
                // it is joined to the state name with a separator; otherwise the state name alone
                // is returned.
                string panelName = Panel.Name;
                if (string.IsNullOrEmpty(panelName))
                    panelName = Localizer.Translate(StringTable.Get(311158));
                if (TextUtil.HasText(panelName))
                    return string.Concat(panelName, StringTable.Get(67674), Name);
                return Name;
            }
        }

        public void AssignPackageId(Guid packageId)
        {
            UpdatePackageId(packageId);
        }

        public void SetPanel(DynamicPanel panel)
        {
            Panel = panel;
        }

        public new PanelStateData State { get { return (PanelStateData)base.State; } }

        public Style Style { get { return State.Style; } }

        public override FillStyle Fill { get { return Style.Fill.Value; } }

        public override Style EffectiveStyle { get { return Style; } }

        protected override void OnRefresh()
        {
            // The state data is attached to the document before the base refresh runs, so the
            // refresh reads state that is tied to this document.
            State.Attach(Document);
            base.OnRefresh();
        }

        /// <summary>
        /// Returns, per side (left, top, right, bottom), whether the content extends past the panel bounds.
        /// </summary>
        public (bool, bool, bool, bool) GetContentOverflow()
        {
            // With no children nothing can overflow. Example: panel left edge 0 and content left
            // edge -5 make the first flag true.
            if (!Children.Any()) return (false, false, false, false);
            Rect panelBounds = GetPanelBounds();
            Rect contentBounds = ObjectBounds.Union(Children);
            return (contentBounds.Left < panelBounds.Left, contentBounds.Top < panelBounds.Top,
                contentBounds.Right > panelBounds.Right, contentBounds.Bottom > panelBounds.Bottom);
        }

        public bool Contains(YJv.oJ2 diagramObject)
        {
            return DiagramObjects.Contains(diagramObject);
        }

        /// <summary>
        /// Example: a base offset of (10,20) and an AllStatesOffset of (0,100) give (10,120) in
        /// all-states mode and (10,20) otherwise.
        /// </summary>
        public override Vector GetOffset(Diagram diagram = null)
        {
            Vector offset = base.GetOffset(diagram);
            Vector allStatesOffset = !InAllStatesMode ? Vector.Zero : AllStatesOffset;
            return offset + allStatesOffset;
        }

        private Rect GetRenderBounds(Rect clip)
        {
            // In fit-to-content mode, a rectangle of the content's size is placed at Origin and
            // cut to the clip. The clip is used only in this branch.
            if (Panel.FitToContent)
            {
                Vector origin = Origin;
                Rect contentBounds = GetContentBounds();
                return clip.Intersection(new Rect(origin, contentBounds.Size));
            }
            // In all-states mode the offset panel bounds are used; otherwise the panel's display
            // bounds are.
            if (InAllStatesMode) return GetPanelBounds();
            return Panel.GetDisplayBounds();
        }

        public void RenderBackgroundToRect(RenderContext context, Rect clip)
        {
            Rect renderBounds = GetRenderBounds(clip);
            Style style = Style;
            DrawingContext drawing = context.Drawing;

            // The outer layer applies the panel's override opacity to the fill, the image and the
            // frame. The inner layer scopes the SetBounds call and the solid fill.
            using (GeometryHelper.PushLayer(drawing, default(Vector), Panel.OverrideOpacity, double.NaN))
            {
                using (GeometryHelper.PushLayer(drawing, default(Vector), double.NaN, double.NaN))
                {
                    drawing.SetBounds((DrawingRect)renderBounds, (DrawingRect)clip);
                    // A transparent fill in all-states mode is replaced by the theme's all-states
                    // background.
                    Color backgroundColor = InAllStatesMode && Fill.Color.IsTransparent
                        ? ThemeManager.Current.AllStatesBackground
                        : Fill.Color;
                    drawing.FillBackground(backgroundColor.ToBrush(), clip);
                }

                // The same substitution is passed to the background renderer as an override fill.
                // A null value keeps the style's own fill.
                ColorFill overrideFill = InAllStatesMode && Fill.Color.IsTransparent
                    ? new ColorFill(ThemeManager.Current.AllStatesBackground)
                    : null;
                BackgroundRenderer background = BackgroundRenderer.Create(style, renderBounds, 0d, overrideFill);
                background.Prepare();
                // A transparent pen of width zero draws the background without an outline.
                background.Draw(context.Canvas, new Pen(Color.CreateTransparent(), 0d), style.BackgroundImage.Value, null, false, false);

                if (ShowsStateFrame)
                    DynamicPanel.DrawStateFrame(drawing, StateFrame, BorderShape.FromRect(clip, null, BoxModel.BorderBox, 0d), clip);
            }
            // Both rectangles are kept for GetAdaptiveDisplayBounds, which invalidates the last
            // content area drawn.
            LastBoundsRendered = clip;
            LastContentBoundsRendered = renderBounds;
        }

        public BorderShape GetClipShape(Rect bounds)
        {
            Style style = Style;
            bool borderHidden = style.BorderHidden;
            double cornerRadius = style.CornerRadius.Value;
            Position position = style.BorderPosition.Value;
            // Width 0 when the border is hidden, otherwise 1. It is used only by the rectangular
            // shape below.
            BorderWidth borderWidth = new BorderWidth(borderHidden ? 0 : 1);
            // A positive corner radius gives a rounded shape and ignores the border width.
            if (cornerRadius > 0d)
            {
                BorderShape shape = new BorderShape(null, BoxModel.BorderBox);
                shape.SetRoundedBounds((DrawingRect)bounds, cornerRadius, position);
                return shape;
            }
            return BorderShape.FromRect(bounds, borderWidth, BoxModel.BorderBox, 0d);
        }

        public Rect GetInnerBounds()
        {
            // The content bounds are used only when all-states mode and fit-to-content hold
            // together; otherwise the panel's bounding rectangle is used. No offset is applied
            // here, and GetPanelBounds adds it.
            if (InAllStatesMode && Panel.FitToContent) return GetContentBounds();
            return Panel.BoundingRect;
        }

        public Rect GetPanelBounds()
        {
            return GetInnerBounds() + GetOffset(null);
        }

        public Rect GetLocalBounds()
        {
            Rect innerBounds = GetInnerBounds();
            // The children's bounding rectangle is shifted by the content origin before it is
            // united with the inner bounds.
            Rect contentBounds = BoundingRect + GetContentOrigin();
            return GeometryHelper.Union(innerBounds, contentBounds, true);
        }

        public Rect FitBoundingRectInEditor()
        {
            Rect bounds = GetLocalBounds() + GetOffset(null);
            // An open child container's editor bounds are added recursively, so nested open
            // containers enlarge the result.
            if (OpenChildContainer != null)
                bounds = GeometryHelper.Union(bounds, OpenChildContainer.FitBoundingRectInEditor(), true);
            return bounds;
        }

        public Rect GetContentBounds()
        {
            // All flags are false, matching the EnumerateContentBounds call below.
            DiagramObject.BoundsKey key = new DiagramObject.BoundsKey(false, false, false, false, false, Panel.GetBoundsVersion(), Panel.GetViewKey());
            Rect bounds;
            if (_contentBoundsCache.TryGetValue(key, out bounds)) return bounds;
            bounds = GeometryHelper.UnionAll(EnumerateContentBounds(false, false, false, false, false));
            _contentBoundsCache[key] = bounds;
            return bounds;
        }

        public void ClearBoundsCache()
        {
            _contentBoundsCache.Clear();
            _boundingRectCache.Clear();
        }

        public IEnumerable<DrawingRect> EnumerateContentBounds(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
        {
            // Footnotes are never included in the object bounds here; they are yielded as a
            // separate rectangle instead.
            Rect objectBounds = ObjectBounds.Compute(Children, shadow, border, false, hidden, @fixed);
            Rect content = objectBounds.Normalize() + GetContentOrigin();
            BorderInset padding = Style.Padding.Value;
            // Padding is added through ExpandContent. An empty state is grown to at least the
            // panel's default fit size, while a state with children has only a zero minimum.
            if (Children.Any())
                yield return (DrawingRect)DynamicPanel.ExpandContent(shadow, padding, content).ToRect().WithMinimumSize(SizeConstants.Zero);
            else
                yield return (DrawingRect)DynamicPanel.ExpandContent(shadow, padding, content).ToRect().WithMinimumSize(DynamicPanel.DefaultFitSize);
            if (footnote)
                yield return (DrawingRect)Panel.GetFootnoteBounds();
        }

        public bool ContainsPoint(Vector point)
        {
            Rect bounds = FitBoundingRectInEditor();
            return bounds.Contains(point);
        }

        public bool InAllStatesMode { get { return Panel.InAllStatesMode; } }

        public bool IsActiveInAllStatesMode
        {
            get
            {
                if (!InAllStatesMode) return false;
                // True only for the state the panel currently shows, and only while in all-states
                // mode.
                return Panel.CurrentPanelDiagram == this;
            }
        }

        /// <summary>
        /// Content origin plus GetOffset, which includes AllStatesOffset in all-states mode.
        /// </summary>
        public override Vector Origin { get { return GetContentOrigin() + GetOffset(null); } }

        public bool ShowsStateFrame { get { return InAllStatesMode; } }

        public void AccumulateInvalidation()
        {
            // Calling this before a change and TakeInvalidatedBounds after it returns the old area
            // united with the new one.
            _pendingInvalidation = GeometryHelper.Union(_pendingInvalidation, GetObjectsBounds(true), true);
        }

        public override Rect TakeInvalidatedBounds()
        {
            // Pending and current bounds are united, then the pending area is reset, so each
            // collected area is returned once.
            Rect bounds = GeometryHelper.Union(_pendingInvalidation, GetObjectsBounds(true), true);
            _pendingInvalidation = Rect.Empty;
            return bounds;
        }

        public Rect GetObjectsBounds(bool footnote = true)
        {
            // Only placed objects, or those with UnplacedOverride, are counted, and hidden ones
            // only when IncludesHiddenObjects is true. Seeding with FitBoundingRectInEditor keeps
            // the result at least that large.
            Rect bounds = DiagramObjects
                .Where(obj => (obj.UnplacedOverride || obj.IsPlaced) && (IncludesHiddenObjects || obj.IsVisible))
                .Aggregate(FitBoundingRectInEditor(), (current, obj) => GeometryHelper.Union(current, obj.GetBounds(footnote), true));
            // Inflating by the frame keeps the frame drawn around the state inside the returned
            // bounds.
            if (ShowsStateFrame) return InflateByFrame(bounds, StateFrame);
            return bounds;
        }

        public bool IncludesHiddenObjects
        {
            get
            {
                // All-states mode counts hidden objects even when hidden objects are not being
                // shown.
                if (IsShowingHiddenObjects) return true;
                return InAllStatesMode;
            }
        }

        public Rect InflateByFrame(Rect bounds, BorderInset frame)
        {
            return DiagramObject.Inflate(bounds, frame, 0d);
        }

        public Rect BoundingRect
        {
            get
            {
                // The key includes IncludesHiddenObjects.
                DiagramObject.BoundsKey key = new DiagramObject.BoundsKey(false, false, false, IncludesHiddenObjects, false, Panel.GetBoundsVersion(), Panel.GetViewKey());
                Rect bounds;
                if (_boundingRectCache.TryGetValue(key, out bounds)) return bounds;
                bounds = ObjectBounds.Compute(Children, false, false, false, IncludesHiddenObjects, false);
                _boundingRectCache[key] = bounds;
                return bounds;
            }
        }

        public bool ShouldInvalidateFullBounds
        {
            get
            {
                // Returns true only with fit-to-content and a background image, when either
                // position fails MathUtil.Near or the repeat is Stretch, StretchContain or
                // StretchCover. Other repeats return false.
                if (!Panel.FitToContent) return false;
                Style style = EffectiveStyle;
                BackgroundImage backgroundImage = style.BackgroundImage.Value;
                if (!backgroundImage.HasImage) return false;
                if (!MathUtil.Near(style.BackgroundPosition.Value.Horizontal)) return true;
                if (!MathUtil.Near(EffectiveStyle.BackgroundPosition.Value.Vertical)) return true;
                if (style.ImageRepeat.Value == ImageRepeat.Stretch) return true;
                if (style.ImageRepeat.Value == ImageRepeat.StretchContain) return true;
                if (style.ImageRepeat.Value != ImageRepeat.StretchCover) return false;
                return true;
            }
        }

        public bool HasBackgroundToRender
        {
            get
            {
                // The state has background to draw if it has an opaque fill, a background image,
                // or is in all-states mode; all-states mode substitutes the theme background.
                if (!Fill.Color.IsTransparent) return true;
                if (Style.BackgroundImage.Value.HasImage) return true;
                return InAllStatesMode;
            }
        }

        public IEnumerable<Rect> GetAdaptiveDisplayBounds(Rect newBound, double magnification)
        {
            // The split rectangles are materialized first. In all-states mode each is inflated by
            // the frame scaled to the magnification.
            List<Rect> splitBounds = IEditContainer.SplitDisplayBounds(this, newBound, magnification).ToList();
            foreach (Rect bound in splitBounds)
            {
                if (ShowsStateFrame)
                    yield return InflateByFrame(bound, StateFrame.Scale(magnification));
                else
                    yield return bound;
            }

            // Extra rectangles are added only for fit-to-content states with a background image.
            if (!Panel.FitToContent) yield break;
            if (!EffectiveStyle.BackgroundImage.Value.HasImage) yield break;

            // Example: at magnification 2, render bounds (0,0,100,50) become (0,0,200,100).
            Rect scaledBounds = GetRenderBounds(newBound) * magnification;
            Rect scaledLastRendered = LastContentBoundsRendered * magnification;
            // A full invalidation yields one union of the new and last-rendered areas. Otherwise
            // RectSplitter yields separate pieces of the two.
            if (ShouldInvalidateFullBounds)
            {
                yield return GeometryHelper.Union(scaledBounds, scaledLastRendered, true);
                yield break;
            }
            foreach (Rect piece in RectSplitter.Split(scaledBounds, scaledLastRendered))
                yield return piece;
        }

        /// <summary>
        /// Set by RenderBackgroundToRect to the clip it drew into.
        /// </summary>
        public Rect LastBoundsRendered { get; set; }

        /// <summary>
        /// Set by RenderBackgroundToRect and read by GetAdaptiveDisplayBounds as the previous
        /// content area.
        /// </summary>
        public Rect LastContentBoundsRendered { get; set; }

        /// <summary>
        /// Read recursively by FitBoundingRectInEditor.
        /// </summary>
        public IEditContainer OpenChildContainer { get; set; }

        /// <summary>
        /// Explicit interface member exposing the same DiagramObjects collection.
        /// </summary>
        IEnumerable<DiagramObject> IEditContainer.DiagramObjects { get { return DiagramObjects; } }
    }
}
