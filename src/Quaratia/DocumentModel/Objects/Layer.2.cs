using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Utils;
using Rect = gxqi.Qxqy;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;

namespace Quaratia.DocumentModel.Objects
{
    // The first-commit members of Layer that override or call base members build C's YJv.oJ2 does
    // not have (HandleLocalObjOnNewPage, SetProperties, ResizeInStages, GetEdit, RefreshIndicators,
    // RenderContent, PaintResizeBounds, RefreshCaches and the like), or use types, extensions and
    // diagram members the tree does not declare (ValueTracker, AdaptiveStyle, PropEditValue,
    // LayerPropertyFilter, PropagatesKeyValueProvider, UIObject, GetPlaceableObjects on a list,
    // tJh's GetPage and GetObjects); out of the build until those exist.
    // TempRotationBacking is set by its initializer here, where the first commit's constructor set it.
    public partial class Layer
    {
        private readonly ValueTracker<double> TempRotationBacking = new ValueTracker<double>(0, true);

        internal override void HandleLocalObjOnNewPage(bool topLevel = true, bool cloning = true)
        {
            if (cloning)
            {
                foreach (var child in DiagramObjects)
                    child.HandleLocalObjOnNewPage(false, cloning);
            }
            base.HandleLocalObjOnNewPage(topLevel, cloning);
        }

        protected internal override void EvaluateLinkablePortions()
        {
            base.EvaluateLinkablePortions();
            foreach (var child in DiagramObjects)
                child.EvaluateLinkablePortions();
        }

        protected internal override void ClearInteractionMapCache()
        {
            base.ClearInteractionMapCache();
            foreach (var child in DiagramObjects)
                child.ClearInteractionMapCache();
        }

        protected internal override void PurgeAdaptiveViewData()
        {
            base.PurgeAdaptiveViewData();
            foreach (var child in DiagramObjects)
                child.PurgeAdaptiveViewData();
        }

        /// <summary>
        /// Layer-only properties go to the layer itself, and all other properties go to every
        /// member, so each side gets only the properties it owns.
        /// </summary>
        public override void SetProperties(IEnumerable<PropEditValue> values, bool nonResizable = false)
        {
            base.SetProperties(values.Including(LayerPropertyFilter.LayerProps), nonResizable);
            foreach (var child in DiagramObjects)
            {
                child.SetProperties(values.Excluding(LayerPropertyFilter.LayerProps), nonResizable);
            }
        }

        /// <summary>
        /// Members are resized first with behaviorless set to true, then the layer's own properties
        /// are resized, adding the layer properties to any override list.
        /// </summary>
        public override void ResizeInStages(AdaptiveStyle context, bool behaviorless = false,
            IEnumerable<PName> overrideProps = null)
        {
            foreach (var child in DiagramObjects.GetPlaceableObjects(false))
                child.ResizeInStages(context, true, overrideProps);
            context.ResizeProps(AdaptiveStyle(), overrideProps?.Concat(LayerPropertyFilter.LayerProps) ?? LayerPropertyFilter.LayerProps);
        }

        public override List<PropEditValue> GetEdit(AdaptiveStyle style, bool baseStyle)
        {
            // For the base style, edits are returned only when at least one nested object is not
            // in a mixed state for the style; otherwise null.
            if (baseStyle) // Only applies to base style
                return !GetNestedObjects(false).All(o => o.IsStyleInMixedState(style)) ? GetBaseStyleEdit(style) : null;

            // Member edits leave out layer properties, which are then taken from the layer's own
            // local style with the layer's capabilities.
            var arl = style.GetEdit(DiagramObjects.ToObjPropsWithDefaults().Props.Excluding(LayerPropertyFilter.LayerProps), DiagramObjects.Capabilities());
            arl.AddRange(style.GetEdit(AdaptiveStyle().GetLocalProperties(LayerPropertyFilter.LayerProps), Capabilities));
            return arl;
        }

        private IDisposable AddIsTerminalParentProvider()
        {
            return PropagatesKeyValueProvider.Subscribe(UpdateIsTerminalParent, IsTerminalParent);
        }

        /// <summary>
        /// The provider subscription lasts only while the bounds are computed and is disposed after
        /// the union.
        /// </summary>
        public Rect VisibleBoundObjs
        {
            get
            {
                using (AddIsTerminalParentProvider())
                    return LJz.DiagramObjectExtensions.BoundingRect(GetPlaceableObjects(false), false);
            }
        }

        /// <summary>
        /// A layer with no members reports only the hidden indicator.
        /// </summary>
        protected override IEnumerable<IndicatorType> SubObjectIndicatorTypes(bool a, bool b, bool c, bool d, bool e)
        {
            if (!IsEmpty()) return DiagramObjects.SelectMany(obj => obj.Indicators(a, b, c, d, e));
            return BoolIndicatorType.hidden.ToEnumerable();
        }

        public override void RefreshIndicators()
        {
            base.RefreshIndicators();
            foreach (var child in DiagramObjects)
                child.RefreshIndicators();
        }

        public IEnumerable<DiagramObject> GetPlaceableObjects(bool enableSpecialBounds = true)
        {
            return DiagramObjects.GetPlaceableObjects(enableSpecialBounds);
        }

        /// <summary>
        /// Both object parameters are cast without checks: lists must be a non-empty List
        /// of YJv.oJ2, and containingLayer must be a Layer or null. With null, candidate
        /// layers are the diagram's top-level layers; otherwise the direct child layers of the
        /// given layer.
        /// </summary>
        public static Dictionary<Layer, List<Guid>> ReleaseObjects(object containingLayer, object lists, PName releaseProps)
        {
            var ret = new Dictionary<Layer, List<Guid>>();

            var objects = (List<YJv.oJ2>)lists;
            var diagram = objects[0].M0TD();
            var page = diagram.GetPage();
            var allLayers = containingLayer == null
                ? diagram.GetObjects().OfType<Layer>().ToList()
                : ((Layer)containingLayer).DiagramObjects.OfType<Layer>().ToList();
            var releasedLayers = new List<Layer>();

            foreach (var o in objects)
            {
                // Each candidate layer is released at most once, so the loop stops early once
                // every candidate has been claimed.
                if (allLayers.Count == 0) break;
                var l = allLayers.FirstOrDefault(currLayer => currLayer.Contains(o));
                if (l == null) continue;
                allLayers.Remove(l);
                releasedLayers.Add(l);
            }

            // For each released layer, collects ids of page objects, with their descendants, whose
            // adaptive style for this layer has no value for releaseProps.
            foreach (var layer in releasedLayers)
            {
                var guids = new List<Guid>();
                foreach (var obj in page.GetAllObjects())
                    layer.GetElegibleChildRecurse(obj, guids, releaseProps);
                ret[layer] = guids;
            }

            return ret;
        }

        private void GetElegibleChildRecurse(UIObject child, List<Guid> guids, PName releaseProps)
        {
            // A set value for releaseProps excludes the object and its whole subtree from the
            // result.
            if (AdaptiveStyle(child.Id)[releaseProps] != null) return;
            guids.Add(child.Id);
            foreach (var grandChild in child.Children)
                GetElegibleChildRecurse(grandChild, guids, releaseProps);
        }

        public void PaintEditOverlay(RenderContext context, Rect bounds) { }

        /// <summary>
        /// Trims override data on this layer's members, then repeats for each nested layer down the
        /// tree.
        /// </summary>
        public void TrimViewIdsIfNeeded(IEnumerable<DiagramObject> interactiveObjects)
        {
            _DiagramObjects.TrimOverrideAstsToSelection(interactiveObjects);
            foreach (var layer in DiagramObjects.OfType<Layer>())
                layer.TrimViewIdsIfNeeded(interactiveObjects);
        }

        public override void RenderContent(RenderContext context)
        {
        }

        /// <summary>
        /// The resize outline is drawn before the base painting, one unit thick, only when the
        /// render settings enable it.
        /// </summary>
        public override void PaintResizeBounds(RenderContext context)
        {
            if (RenderSettings.ShowResizeBounds())
            {
                var drawing = context.GetDrawing();
                var pen = ResizePen.Create();
                drawing.DrawRectangle(pen.WithThickness(1), ResizingRect);
            }
            base.PaintResizeBounds(context);
        }

        public double TempRotation
        {
            get { return TempRotationBacking.Value; }
            set { TempRotationBacking.Value = value; }
        }

        /// <summary>
        /// The temporary rotation is refreshed before the base caches so those caches see the
        /// current value.
        /// </summary>
        public override void RefreshCaches(OperationContext context)
        {
            TempRotationBacking.RefreshIfNeeded(context, null);
            base.RefreshCaches(context);
        }

        private void UpdateIsTerminalParent(bool propagatedValue)
        {
            IsTerminalParent = propagatedValue;
        }
    }
}
