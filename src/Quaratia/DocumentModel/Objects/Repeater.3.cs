using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Types;
using Quaratia.Platform;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Utils;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using AugmentedElement = global::Wxxr.ExxI;
using AugmentedElementChain = global::ViewModels.Runtime.Elements.Styled.Repeater.WidgetRepeaterStyle;
using Brush = global::GxQJ.NxQk;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;

namespace Quaratia.DocumentModel.Objects
{
    // The members of Repeater that wait on pieces the tree lacks, moved unchanged out of
    // Repeater.2.cs; out of build until these exist:
    // - the style-element names UnaryKeys.RepeaterStyle, OverrideRepeaterStyle and
    //   AdaptiveRepeaterStyle (hidden strings; no wxDc.FxDB.bJku id for them is known): the new-
    //   repeater constructor, UpdateOverrides and AdaptiveRepeaterStyle, and what is built on the
    //   last (AdaptiveStylesFor, AdaptiveRepeaterChain, MyRepeaterStyle, DefaultRepeaterChain,
    //   SetRepeaterStyle, MoveAdaptiveStyle, CopyViewToAll, Update). Joined to C: chain.Head.CopyFrom(chain.Flatten(
    //   AugmentedElement.Empty), true, true) is head.Head.smWr(chain.SelectProps(
    //   AugmentedElement.amRk), true, true) (oJ2.G0yB), style.ModifyBeyondBase(list) is
    //   new AugmentedElementChain(style).ClearProps(list) (oJ2.ClearOverriddenProperty) and
    //   pen.SetDashStyle(style) is G2e.a2K.bvxH(pen, style) (oJ2.y0Mw); ExxI got lxxp's Overrides
    //   setter, StyleExtensions.ResetRecords walks styles as oJ2.FlattenChain does;
    // - the model base's OnAttached, ResetState/ResetStateCore, IsVisible and IgnoresVisibility
    //   (build C's oJ2 has none of them; PaintOverlays is its PaintBoxModel);
    // - the document's repeater index (qzn.GetRepeaterIndex) and AdaptiveViewUtils.GetReference:
    //   RepeaterObjectAdded (AdaptiveViewUtils.ForEachView is C's RFO.SF0.V0xE);
    // - the paint API: RenderContext's IsGeneratingThumbnail, GetRenderMode and
    //   GetOverlayGraphics and yYH.PushRendering: Render. Joined to C: the repeater mask colour
    //   (Skin.DynamicVersions.GetRepeaterMaskColor) is the theme's repeater colour HtN.avcn().dvIi(),
    //   DrawMask strokes the overlay as the master mask qy6C does (JCyH); Skin.Current is
    //   norratra.HtN.Current (its default font TClS), Skin.DynamicVersions the current colour
    //   theme HtN.avcn(), a colour's Modified() fill NxAU.Pm7S(), IxEvaluator.PushDiagram is
    //   v1g5 (as ReferenceDiagramObject enters a repeater scope);
    // - the item-reference and function names ItemExpressions and FunctionNames (hidden strings):
    //   the item-load action members. IxSetImageAction.SupportedTypeNames is declared nowhere;
    //   the image widget is told as UJo.BJY.GetValue tells it (an ImageBox), whose column holds
    //   the image the set-image action loads.
    public partial class Repeater
    {
        public Repeater(gzw.qzn context) : base(context, Guid.NewGuid())
        {
            BaseDiagram = new zYA.yYH(context, Guid.NewGuid()) { Repeater = this };
            BaseDiagram.b0tK(RepeaterObjectAdded);

            MyRepeaterStyle = new AugmentedElement(context, UnaryKeys.RepeaterStyle, false);
            Data = new UJo.BJY(context);
        }

        protected override void OnAttached(bool updateItems = true)
        {
            if (updateItems)
                RefreshItems();

            IxMap.J0KG(OnInteractionsChanged);
            base.OnAttached(updateItems);
        }

        private void RepeaterObjectAdded(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            RepeaterObjectAdded(e.Value);
        }

        private void RepeaterObjectAdded(YJv.oJ2 obj)
        {
            if (!(obj is IRepeaterModel))
                return;

            Vmsi().GetRepeaterIndex().AddNested(AdaptiveViewUtils.GetReference(this));
        }

        public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest echo)
        {
            // An override chain for a key gets a fresh head element, so per-item style changes
            // land there and not in the persisted repeater style.
            _repeaterChain.fTWE(echo, chain => Xxsz.fxsm.Smmc(chain, new AugmentedElement(Vmsi(), UnaryKeys.OverrideRepeaterStyle, false), true));

            // On reset the override head is refilled from the flattened adaptive chain, so per-key
            // overrides start again from the current view's styles.
            if (echo.Reset)
                _repeaterChain.dTWG(echo.Id, chain => chain.Head.smWr(AdaptiveRepeaterChain.SelectProps(AugmentedElement.amRk), true, true));

            Data.OnFullReevaluated(echo);

            if (echo.Propagate)
                BaseDiagram.kTz5(echo);

            base.UpdateOverrides(echo);
        }

        private AugmentedElementChain DefaultRepeaterChain => new AugmentedElementChain(new[] { MyRepeaterStyle, AugmentedElement.omR1 });

        private IEnumerable<AugmentedElement> AdaptiveStylesFor(Jm8.Pma view)
        {
            // The walk stops at the default view, whose style is MyRepeaterStyle and is already
            // part of DefaultRepeaterChain.
            for (; view != null && !view.Default; view = view.GetParentView())
            {
                yield return AdaptiveRepeaterStyle(view.Id);
            }
        }

        /// <summary>
        /// With "edit all adaptive" on, the change goes to the default chain and every adaptive
        /// style drops its own override for the touched properties; otherwise only the active chain
        /// is changed.
        /// </summary>
        public void SetRepeaterStyle(List<dxd7.PropertyValue> repeaterStylePropertyRecords)
        {
            if (!BaseDiagram.E0th())
            {
                e0h8(InvalidRect(true));
            }

            ClearEvalCacheAllKeys();

            if (uCEn().EditAllAdaptive)
            {
                EditAllAdaptive(Xxsz.fxsm.hmmp(Xxsz.fxsm.Pmmz(repeaterStylePropertyRecords)));

                DefaultRepeaterChain.ApplyProps(repeaterStylePropertyRecords, null, null);

                OnRepeaterStyleChanged(null);
                return;
            }

            RepeaterChain.ApplyProps(repeaterStylePropertyRecords, null, null);
        }

        void ResetAdaptiveStyles()
        {
            foreach (AugmentedElement value in AdaptiveStyles.Values)
            {
                value.Overrides = false;
            }
        }

        void EditAllAdaptive(IEnumerable<PName> modified)
        {
            List<PName> list = modified.ToList();

            foreach (AugmentedElement value in AdaptiveStyles.Values)
            {
                new AugmentedElementChain(value).ClearProps(list);
            }   
        }

        /// <summary>
        /// The order matters: the most specific view's style comes first, then its base views, then
        /// this repeater's own style, then the global base. A lookup takes the first element that
        /// sets a property.
        /// </summary>
        private AugmentedElementChain AdaptiveRepeaterChain
        {
            get
            {
                if (CurrentAdaptiveView == null)
                    return DefaultRepeaterChain;

                return new AugmentedElementChain(AdaptiveStylesFor(CurrentAdaptiveView).Concat(DefaultRepeaterChain));
            }
        }

        private AugmentedElement _repeaterStyle;

        public AugmentedElement MyRepeaterStyle
        {
            get => _repeaterStyle;
            internal set 
            {
                _repeaterStyle = value;
                RepeaterChain = AdaptiveRepeaterChain;
            }
        }

        /// <summary>
        /// Adaptive styles are created the first time they are asked for, so reading a view's style
        /// also adds an entry to AdaptiveStyles.
        /// </summary>
        public AugmentedElement AdaptiveRepeaterStyle(Guid id)
        {
            if (id == Jm8.Pma.BaseId)
                return MyRepeaterStyle;

            if (!AdaptiveStyles.ContainsKey(id))
            {
                AdaptiveStyles[id] = new AugmentedElement(Vmsi(), UnaryKeys.AdaptiveRepeaterStyle, false);
            }

            return AdaptiveStyles[id];
        }

        public override void MoveAdaptiveStyle(Guid oldViewId, Guid newViewId)
        {
            if (newViewId != oldViewId)
            {
                // The old style is fetched before its key is removed. If the old view had no
                // style, an empty one is created and moved to the new id.
                AdaptiveStyles[newViewId] = AdaptiveRepeaterStyle(oldViewId);
                AdaptiveStyles.Remove(oldViewId);
            }

            foreach (DiagramObject obj in DiagramObjects)
                obj.MoveAdaptiveStyle(oldViewId, newViewId);
        }

        public override void CopyViewToAll(Jm8.Pma view, bool markPlaced = true)
        {
            base.CopyViewToAll(view, markPlaced);

            DefaultRepeaterChain.ApplyProps(StyleExtensions.ResetRecords(AdaptiveStylesFor(view)), null, null);

            ResetAdaptiveStyles();

            foreach (DiagramObject obj in BaseDiagram.DiagramObjects)
            {
                obj.CopyViewToAll(view, false);
            }
        }

        public override void Dispose()
        {
            if (BaseDiagram != null)
            {
                BaseDiagram.j0tQ(RepeaterObjectAdded);

                BaseDiagram.Dispose();
            }

            RepeaterChain = null;
            base.Dispose();
        }

        public override void Update(Qwt.awv info)
        {
            if (IsUpdatedFor(info))
                return;

            if (!SaveEvalCache)
                ClearEvalCacheAllKeys();

            // When per-key overrides exist, the template is updated once under each item's key so
            // that every item's state is refreshed, and the override head is then resynced from
            // the adaptive chain.
            if (_repeaterChain.Overridden)
            {
                foreach (int itemId in CachedOrderedIds)
                {
                    using (PushItemKey(itemId))
                    {
                        BaseDiagram.Update(info);
                    }
                }

                RepeaterChain.Head.smWr(AdaptiveRepeaterChain.SelectProps(AugmentedElement.amRk), true, true);
            }
            else
            {
                BaseDiagram.Update(info);
                RepeaterChain = AdaptiveRepeaterChain;
            }

            OnRepeaterStyleChanged(null);
            CalculateItemRects(true, null, false);
            base.Update(info);
        }

        public Dictionary<Guid, Rect> GetItemBoundsByView()
        {
            var viewIdToRect = new Dictionary<Guid, Rect>();
            RFO.SF0.V0xE(BaseDiagram, view => viewIdToRect[view.Id] = EvaluateObjectBounds(false, false, false, false, false), true, true);
            return viewIdToRect;
        }

        internal override void ResetStateCore(bool resetValues = true, bool recursive = true)
        {
            if (recursive)
            {
                foreach (DiagramObject child in LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, false, true, true, false, false, false, null))
                {
                    child.ResetState(resetValues, true);
                }
            }

            base.ResetStateCore(resetValues, recursive);
        }

        public override void Render(RenderContext context)
        {
            Ix7j.jx7C graphics = context.z0uW();

            if (IsInnerRepeater)
            {
                graphics.tCym(global::norratra.HtN.avcn().WarningColor.Pm7S(), Rect);
                string s = StringResources.PrebuildRendererDiagramView_SetEditOnRepeaterShowChild;
                graphics.fCxL(s
                                , global::norratra.HtN.Current.TClS()
                                , global::norratra.HtN.avcn().PrimaryTextColor.Pm7S()
                                , Rect);
            }
            else if (!BaseDiagram.t0wr() || context.IsExporting() || context.IsGeneratingThumbnail())
            {
                UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.HardReset, RootKey, false, true));
                CalculateItemRects(true, null, false);

                bool fillBackground = !RepeaterBackColor.IsTransparent;
                bool renderBorder = !BorderColor.IsTransparent && BorderWidth > 0d && BorderStyle != LineStyle.None;

                // itemLimit of 0 means there is no data; the template is then painted once in the
                // first slot without an item key.
                int itemLimit = RenderLimit.HasValue
                    ? Math.Min(RenderLimit.Value, CachedOrderedIds.Count)
                    : CachedOrderedIds.Count;

                var bounds = new Rect(LocationInDiagram, CachedSize);
                rxAc.PathData outline = rxAc.PathData.FromRoundedCorners(bounds, CornerRadius, new global::Quaratia.RectD(BorderWidth), BoxModel, Position.All);

                if (fillBackground)
                    graphics.gCy3(RepeaterBackColor.MCx1((nxqb.IPointQuad)bounds, false), outline);

                if (renderBorder)
                {
                    var pen = new global::Strokes.StrokePen(BorderColor.MCx1((nxqb.IPointQuad)bounds, false), BorderWidth);
                    G2e.a2K.bvxH(pen, BorderStyle);
                    graphics.tCyd(pen, outline);
                }

                using (PushEnabledRootKey())
                using (BaseDiagram.PushRendering(context.GetRenderMode()))
                {
                    if (itemLimit == 0)
                    {
                        PaintItem(context, graphics, CachedItemRects[0][0], null, true);
                    }
                    else
                    {
                        // Dirty rects are moved into repeater-local coordinates so they can be
                        // compared with the cached invalidation bounds, which are local as well.
                        List<Rect> dirtyRects = graphics.FCyP().Select(r => r - LocationInDiagram).ToList();
                        int index = 0;
                        int count = 0;

                        foreach (Rect itemRect in CachedItemRects.SelectMany(row => row))
                        {
                            if (count++ == itemLimit)
                                break;

                            // Items are painted only where their invalidation area meets a dirty
                            // rect. index % 2 gives alternating colours, with the first item
                            // counting as even.
                            if (RectUtils.IntersectsAny(dirtyRects, CachedItemInvalidationBounds[index]))
                                PaintItem(context, graphics, itemRect, CachedOrderedIds[index], index % 2 == 0);

                            index++;
                        }
                    }
                }

                PaintMask(context, Rect, false);
            }

            base.Render(context);

            // The readable PaintOverlays is oJ2's box-model overlay PaintBoxModel (build A's zIPU,
            // which its widgets call at the same place, after the base render).
            PaintBoxModel(graphics);
        }

        private void PaintItem(RenderContext context, Ix7j.jx7C graphics, Rect itemRect, int? itemId, bool even)
        {
            // State is reset without resetting values before each item, so the pushed item key
            // decides what the children show.
            UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Reset, RootKey, false, true));

            using (exQj.dxQC.km68(graphics, itemRect.Location + LocationInDiagram, double.NaN, double.NaN))
            using (itemId.HasValue ? PushItemKey(itemId.Value) : null)
            using (BaseDiagram.gTze())
            using (context.Evaluator.v1g5(BaseDiagram))
            {
                Rect localRect = itemRect.FWM7(Point.Zero);
                Rect contentBounds = EvaluateObjectBounds(true, true, false, false, false);

                if (!FitToContent)
                    contentBounds = exQj.dxQC.Em6r(contentBounds, localRect, true);

                // Items entirely outside the clip are skipped after their key is pushed; the using
                // scopes still unwind.
                if (!contentBounds.MChw(context.z0uW().dCyR()))
                    return;

                PaintBackground(context.z0uW(), localRect, even, false);

                using (exQj.dxQC.km68(graphics, new Point(), double.NaN, double.NaN))
                {
                    graphics.UCx7(contentBounds, CombineMode.Intersect);
                    BaseDiagram.t0wi(context, false);
                }
            }
        }

        public override void RenderInvisible(RenderContext context)
        {
            PaintMask(context, Rect, true);
        }

        public void PaintMask(RenderContext context, Rect bounds, bool hiddenOnly = false)
        {
            if (!RenderMaskOverride)
                return;

            // Build C's visibility test (IgnoresVisibility/IsVisible), as the master mask
            // ReferenceDiagramObject.qy6C makes it; both masks go on the parent surface U0uJ
            // (the readable overlay graphics, not the page-styled z0uW), where qy6C draws its own.
            if (!hiddenOnly && (Y0yS() || IsForcedVisible(context)))
            {
                // As the master mask qy6C: the overlay strokes the bounds with a pen of the colour
                // theme's repeater colour (dvIi, the readable GetRepeaterMaskColor) at opacity 1.
                if (context.MaskRepeaters)
                    context.U0uJ().JCyH(norratra.HtN.avcn().dvIi().lm7n(1d), bounds);

                return;
            }

            if (context.MaskHiddenObjects)
                context.U0uJ().tCym(J0s1, bounds);
        }

        /// <summary>
        /// Rebuilds the data set from existing widgets: one column per widget, named after the
        /// widget when that name is accepted, and one set-text, set-selected or set-image action
        /// per column in the before-item-load case. Interaction refresh is suppressed until the end
        /// so the many edits do not trigger a refresh each time.
        /// </summary>
        public void CreateDataFromWidgets(IEnumerable<PFT.WidgetSelectionContext> widgets, int rowCount)
        {
            using (global::Disposables.DisposableAction.Swap<bool>(value => SuppressInteractionUpdates = value, SuppressInteractionUpdates, true))
            {
                UJo.BJY data = Data;
                List<fJ1.EJ5> columns = data.Columns;
                List<yJ3.NJV> rows = data.Rows;
                PFT.WidgetSelectionContext[] widgetArray = widgets.ToArray();
                int widgetCount = widgetArray.Length;

                // The old generated actions are removed before the columns they refer to are
                // disposed.
                ClearItemLoadActions();

                Wgh.zgc.tTq0(rows);
                rows.Clear();
                Wgh.zgc.tTq0(columns);
                columns.Clear();

                for (int i = 0; i < rowCount; i++)
                {
                    data.STjj(data.lTjr(), false);
                }

                // With no widgets the data set still gets one default-named column, so it is never
                // left without columns.
                if (widgetCount == 0)
                {
                    data.DTj5(0, false, null);
                    return;
                }

                iFk.TreeMapNode caseNode = GetItemLoadCaseNode();
                // Generated names are only needed as fallbacks. The enumerator is advanced once
                // per widget at the end of the loop, so its position stays tied to the widget
                // index.
                IEnumerator<string> columnNames = data.wTj6(widgetCount).GetEnumerator();

                for (int i = 0; i < widgetCount; i++)
                {
                    PFT.WidgetSelectionContext widget = widgetArray[i];
                    DiagramObject diagramObject = (DiagramObject)widget.DiagramObject;
                    string name = diagramObject.Name;

                    string columnName = UJo.BJY.ColumnName(ref name, data.ITLI(), out _)
                        ? name
                        : columnNames.Current;

                    data.DTj5(i, false, columnName);

                    fJ1.EJ5 column = columns.Last();
                    column.cTA1(widget.CreateWidgetContext(Vmsi()));
                    AddItemLoadAction(column, caseNode, diagramObject);

                    for (int row = 0; row < rowCount; row++)
                    {
                        // Every row gets the widget's current value, so the rows start out
                        // identical. An empty value leaves the column's cells unset.
                        NJk.BJN value = UJo.BJY.GetValue(widget.DiagramObject);
                        if (value.IsEmpty())
                            break;

                        // Image values are registered with the data set and marked used before the
                        // cell refers to them.
                        if (DataType.Image == value.Type)
                        {
                            data.VTj3(value.aTjw(), value.PTAL());
                            data.NTjG(value.aTjw());
                        }

                        data.LTLB(row, column, value, false, false);
                    }

                    columnNames.MoveNext();
                }
            }
        }

        private void AddSetImageAction(fJ1.EJ5 column, iFk.TreeMapNode caseNode)
        {
            var action = new IxSetImageAction(Vmsi());
            action.AddPath(column.FTA3());
            IxMap.A01L(null, caseNode, 0, action);
            action.SetLiteral(column.FTA3(), IxStyleState.Normal, ItemExpressions.ItemPrefix + column.Name + ItemExpressions.ItemSuffix, null);
        }

        private void AddSetFunctionAction(fJ1.EJ5 column, iFk.TreeMapNode caseNode, bool isText)
        {
            var action = new IxActionSetFunction(Vmsi(), isText ? FunctionNames.SetText : FunctionNames.SetSelected);
            action.AddPath(column.FTA3());
            IxMap.A01L(null, caseNode, 0, action);

            var call = new FCall(Vmsi())
            {
                FunctionName = action.SetFunction
            };
            call.AddArg(new DiagramObjectPathLiteral(Vmsi(), column.FTA3()));
            // The argument is the item reference built from the column name. RemoveItemLoadActions
            // finds generated actions by this exact text in argument 1.
            call.AddArg(new StringLiteral(Vmsi(), ItemExpressions.ItemPrefix + column.Name + ItemExpressions.ItemSuffix, (lFX.aFp)null, Data, (UJo.BJY)null));

            if (!isText)
                call.AddArg(new BooleanLiteral(Vmsi(), true));

            action.ReplaceSubExpression(column.FTA3(), call);
        }

        private void AddItemLoadAction(fJ1.EJ5 column, iFk.TreeMapNode caseNode, DiagramObject widget)
        {
            if (widget is ImageBox)
            {
                AddSetImageAction(column, caseNode);
                return;
            }

            AddSetFunctionAction(column, caseNode, IsTextWidget(widget));
        }

        private void AddItemLoadAction(fJ1.EJ5 column, iFk.TreeMapNode caseNode)
        {
            if (column == null || !column.PTAQ())
                return;

            DiagramObject widget = column.FTA3().j0JW(BaseDiagram) as DiagramObject;

            if (widget != null)
                AddItemLoadAction(column, caseNode, widget);
        }

        public void AddItemLoadAction(fJ1.EJ5 column)
        {
            AddItemLoadAction(column, GetItemLoadCaseNode());
        }

        /// <summary>
        /// Rebuilds the generated item-load actions from the current columns, after columns were
        /// renamed or refilled; columns without a source widget get none.
        /// </summary>
        public void ResetOnBeforeItemLoad()
        {
            ClearItemLoadActions();
            iFk.TreeMapNode caseNode = GetItemLoadCaseNode();
            foreach (fJ1.EJ5 column in Data.Columns)
                AddItemLoadAction(column, caseNode);
        }

        private static bool IsTextWidget(object widget)
        {
            return widget is TextBox || widget is TextArea;
        }

        public void RemoveItemLoadActions(fJ1.EJ5 column)
        {
            if (column == null || !column.PTAQ())
                return;

            string itemReference = ItemExpressions.ItemPrefix + column.Name + ItemExpressions.ItemSuffix;
            iFk.TreeMapNode caseNode = GetItemLoadCaseNode();

            // Deleting a child inside the loop may shift later children down past i; the loop does
            // not step back.
            for (int i = 0; i < caseNode.Children.Count; i++)
            {
                iFk.TreeMapNode child = caseNode.Children[i];
                object action = IxMap.J01S(child);

                if (action is IxActionSetFunction setFunction)
                {
                    FCall call = setFunction.GetExpr(column.FTA3()) as FCall;
                    if (call == null || call.ArgCount < 2)
                        continue;

                    StringLiteral literal = call.GetArg(1) as StringLiteral;
                    string text = literal?.LiteralTextValue;

                    if (text != null && text.Equals(itemReference))
                        IxMap.a0Kw(child);
                }
                else if (action is IxSetImageAction setImage)
                {
                    if (!setImage.ContainsPath(column.FTA3()))
                        continue;

                    string image = setImage.GetImage(column.FTA3(), IxStyleState.Normal)?.LiteralTextValue;

                    if (image != null && image.Equals(itemReference))
                        IxMap.a0Kw(child);
                }
            }
        }
    }
}
