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
    /// <summary>
    /// The members of Repeater that wait on pieces the tree lacks; out of build until those exist:
    /// the model base's ResetState/ResetStateCore (the override below), OnAttached,
    /// PaintOverlays, IsVisible,
    /// IgnoresVisibility (build C's oJ2 has none of them);
    /// IxEvaluator.RestoreBackupStylesheetProperties; the object-collection bounds ApparentBounds
    /// (with placeholder and mask options); ISubdiagram; the document's repeater
    /// index (GetRepeaterIndex, AdaptiveViewUtils); the paint API (the
    /// overlay canvas's DrawMask, Skin, the pen's SetDashStyle, RectUtils);
    /// the style-element names UnaryKeys.* and the item-reference and function names
    /// ItemExpressions/FunctionNames (hidden strings), ExxI's CopyFrom/Empty/Overrides/
    /// ModifyBeyondBase and the chain's Flatten; the data set's InsertColumn (DTj5),
    /// GetUnusedColumnNames (wTj6), RegisterImage (VTj3) and CreateValueFromWidget, which need
    /// hidden strings, and a concrete BJY (abstract while its TypeName is left out);
    /// IxSetImageAction.SupportedTypeNames. Members that only call these (the layout
    /// pass CalculateItemRects and its caches, the adaptive style chain
    /// built on AdaptiveRepeaterStyle, Data/OnDataChanged) come along.
    /// </summary>
    public partial class Repeater : IEditContainer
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

        /// <summary>
        /// Runs OnBeforeItemLoad and then OnItemLoad for one item with that item pushed as current.
        /// The returned disposable restores the stylesheet backup and pops the item, so it must be
        /// disposed after the item has been measured or painted.
        /// </summary>
        private IDisposable PushKey(IxEvaluator eval, int itemIndex)
        {
            IDisposable trap = eval.u1Vw(this, itemIndex);

            bool prevBlock = BlockEval;

            // prevBlock is captured now so that the restore on dispose matches whether evaluation
            // actually ran, even if the block count changes before disposal.
            var pd = new DisposableAction(delegate
            {
                if (!prevBlock)
                    eval.RestoreBackupStylesheetProperties();

                trap?.Dispose();
            }, null);

            try
            {
                if (prevBlock)
                    return pd;

                IxEvent beforeItemLoad = IxMap.s0qV(IxEventType.OnBeforeItemLoad, Guid.Empty, Guid.Empty);
                eval.E1gX(BaseDiagram, beforeItemLoad?.GetCaseEvents() ?? Enumerable.Empty<IxCase>(), this, itemIndex, RootKey, false, false, true, null, true, true);
                // Stylesheet changes made by before-item-load cases are rolled back before
                // item-load runs. Only changes made by item-load stay active while the item is
                // measured.
                eval.RestoreBackupStylesheetProperties();

                IxEvent itemLoad = IxMap.s0qV(IxEventType.OnItemLoad, Guid.Empty, Guid.Empty);
                eval.E1gX(BaseDiagram, itemLoad?.GetCaseEvents() ?? Enumerable.Empty<IxCase>(), this, itemIndex, RootKey, false, false, true, null, true, true);
            }
            catch
            {
                return pd;
            }

            return pd;
        }

        public override void UpdateOverrides(BUW.DUD echo)
        {
            // An override chain for a key gets a fresh head element, so per-item style changes
            // land there and not in the persisted repeater style.
            _repeaterChain.fTWE(echo, chain => Xxsz.fxsm.Smmc(chain, new AugmentedElement(Vmsi(), UnaryKeys.OverrideRepeaterStyle, false), true));

            // On reset the override head is refilled from the flattened adaptive chain, so per-key
            // overrides start again from the current view's styles.
            if (echo.Reset)
                _repeaterChain.dTWG(echo.JTWm, chain => chain.Head.CopyFrom(AdaptiveRepeaterChain.Flatten(AugmentedElement.Empty), true, true));

            Data.OnFullReevaluated(echo);

            if (echo.aTWB)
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
                value.ModifyBeyondBase(list);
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

        public double ItemsHeight
        {
            get
            {
                Rect box = this.DiagramObjects.ApparentBounds(false);
                return box.Bottom;
            }
        }

        public double ItemsWidth
        {
            get
            {
                Rect box = this.DiagramObjects.ApparentBounds(false);
                return box.Right;
            }
        }

        private UJo.BJY _data;

        public override UJo.BJY Data
        {
            get => _data;
            set 
            {
                if (Data != null)
                {
                    Data.DatasetChanged -= OnDataChanged;
                }

                _data = value;

                if (Data != null)
                {
                    Data.DatasetChanged += OnDataChanged;
                }
            }
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            if (BaseDiagram.t0wr())
                return;

            e0h8(InvalidRect(true));
            ClearEvalCacheAllKeys();
        }

        public Rect GetItemTemplateBounds()
        {
            Rect contents = BaseDiagram.DiagramObjects.ApparentBounds(false, false, false, false, false);
            return contents.Normalized() + LocationInDiagram + new Point(PaddingLeft, PaddingTop);
        }

        public override Rect InvalidRect(bool includeState = true)
        {
            if (!BaseDiagram.t0wr())
                return base.InvalidRect(includeState);

            return GetContentBounds(true, false) + OffsetToEditorDiagram(null);
        }

        public Rect GetContentBounds(bool offsetToLocation = true, bool wantsMask = false)
        {
            Point offset = offsetToLocation
                ? LocationInDiagram + new Point(PaddingLeft, PaddingTop)
                : Point.Zero;

            Rect contents = BaseDiagram.DiagramObjects.ApparentBounds(false, false, false, BaseDiagram.t0wr(), wantsMask);

            return exQj.dxQC.Em6r(Size.One.ToRect(Point.Zero), contents, true) + offset;
        }

        public void RenderBackgroundToRect(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, Rect bounds)
        {
            var options = context.CreateRenderOptions();
            if (options.MWvs.HasValue)
                options.MWvs = options.MWvs.Value - OffsetToEditorDiagram(null);

            PaintBackground(context.Document, bounds, true, true);

            LastBoundsRendered = bounds;
        }

        public gxqi.Qxqy FitBoundingRectInEditor()
        {
            gxqi.Qxqy all = GetContentBounds(true, false) + OffsetToEditorDiagram(null);

            if (OpenChildContainer != null)
                all = exQj.dxQC.Em6r(all, OpenChildContainer.FitBoundingRectInEditor(), true);

            return all;
        }

        public IEnumerable<ISubdiagram> SubDiagrams
        {
            get
            {
                yield return BaseDiagram;
            }
        }

        public override IEnumerable<Gxd9.MxdE> SubObjects => BaseDiagram.L0wy();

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

        private Size CachedSize
        {
            get
            {
                if (!_cachedSizes.ContainsKey(CurrentKey))
                {
                    CalculateItemRects(true, null, false);
                }
                return _cachedSizes[CurrentKey];
            }
            set
            {
                if (_cachedSizes.ContainsKey(CurrentKey) && _cachedSizes[CurrentKey] == value)
                    return;
                
                _cachedSizes[CurrentKey] = value;
            }
        }

        /// <summary>
        /// A nested repeater always reports a fixed 200x100 placeholder size, matching the warning
        /// box that Paint draws for it.
        /// </summary>
        public override Size Size
        {
            get
            {
                if (IsInnerRepeater)
                    return new Size(200d, 100d);

                if (ShouldCache)
                {
                    CalculateItemRects(true, null, false);
                    return CachedSize;
                }

                // The validity flag is set before layout, so a child change raised during the
                // calculation marks the size dirty again and is not lost.
                if (IsSizeDirty)
                {
                    SetSizeValid(true);
                    CalculateItemRects(true, null, false);
                }

                return CachedSize;
            }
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

                RepeaterChain.Head.CopyFrom(AdaptiveRepeaterChain.Flatten(AugmentedElement.Empty), true, true);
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
            AdaptiveViewUtils.ForEachView(BaseDiagram, view => viewIdToRect[view.Id] = EvaluateObjectBounds(false, false, false, false, false), true, true);
            return viewIdToRect;
        }

        Rect EvaluateObjectBounds(bool wantsFootnote = false, bool wantsBorder = false, bool wantsShadow = false, bool wantsPlaceholderStyling = false, bool wantsMask = false)
        {
            Rect all = this.PlacedObjects.ApparentBounds(wantsFootnote, wantsBorder, wantsShadow, wantsPlaceholderStyling, wantsMask);

            if (!wantsFootnote)
                return all.Normalized();

            return all.pWMe();
        }

        protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool shadow, bool border, bool footnote, bool hidden, bool fixedPosition)
        {
            // An empty or nested repeater also yields the base widget bounds. The item bounds
            // below are still yielded after them.
            if (!PlacedObjects.Any() || IsInnerRepeater)
            {
                foreach (nxqb.IPointQuad bounds in base.EnclosingRectsInternal(shadow, border, footnote, hidden, fixedPosition))
                    yield return bounds;
            }

            if (CachedItemRects == null)
                CalculateItemRects(true, null, false);

            yield return (nxqb.IPointQuad)Rect;

            if (shadow)
            {
                IEnumerable<Rect> invalidationBounds = CachedItemInvalidationBounds;
                if (RenderLimit.HasValue)
                    invalidationBounds = invalidationBounds.Take(RenderLimit.Value);

                yield return (nxqb.IPointQuad)(exQj.dxQC.sm6X(invalidationBounds, true) + LocationInDiagram);
            }
            else
            {
                IEnumerable<Rect> itemRects = CachedItemRects.SelectMany(row => row);
                if (RenderLimit.HasValue)
                    itemRects = itemRects.Take(RenderLimit.Value);

                yield return (nxqb.IPointQuad)(exQj.dxQC.sm6X(itemRects, true) + LocationInDiagram);
            }

            if (footnote)
                yield return (nxqb.IPointQuad)c0h5(new List<oP8.sPq<string, Rect>>(), false);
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

        public List<List<Rect>> CachedItemRects
        {
            get
            {
                if (!_cachedItemRects.ContainsKey(CurrentKey) || NeedsToCache)
                    CalculateItemRects(true, null, false);

                return _cachedItemRects[CurrentKey];
            }
            set => _cachedItemRects[CurrentKey] = value;
        }

        public List<Rect> CachedItemInvalidationBounds
        {
            get
            {
                if (!_cachedItemInvalidationBounds.ContainsKey(CurrentKey) || NeedsToCache)
                    CalculateItemRects(true, null, false);

                return _cachedItemInvalidationBounds[CurrentKey];
            }
            set => _cachedItemInvalidationBounds[CurrentKey] = value;
        }

        public List<int> CachedOrderedIds
        {
            get
            {
                if (!_cachedOrderedIds.ContainsKey(CurrentKey) || NeedsToCache)
                    CalculateItemRects(true, null, false);

                return _cachedOrderedIds[CurrentKey];
            }
            set => _cachedOrderedIds[CurrentKey] = value;
        }

        public bool CachedUnknown
        {
            get
            {
                if (!_cachedUnknowns.ContainsKey(CurrentKey) || NeedsToCache)
                    CalculateItemRects(true, null, false);

                if (_cachedUnknowns[CurrentKey])
                    return true;

                return AlwaysUnknown;
            }
            set => _cachedUnknowns[CurrentKey] = value;
        }

        /// <summary>
        /// Lays out the repeater items and, when requested, stores the result in the cache for the current key.
        /// </summary>
        public List<List<Rect>> CalculateItemRects(bool updateCache = true, IxEvaluator evaluator = null, bool force = false)
        {
            // A key already in _cachedKeys is only recalculated when force is set. Keys are only
            // added while ShouldCache is true, so without caching every call lays the items out
            // again.
            if (updateCache && _cachedKeys.Contains(CurrentKey) && !force)
                return CachedItemRects;

            if (evaluator == null)
                evaluator = new IxEvaluator();

            if (updateCache)
            {
                // Per-item state is reset before the pass so that values left by a previous item
                // evaluation do not leak into the first item's measurement.
                UpdateOverrides(new BUW.DUD(OverridableAction.HardReset, RootKey, false, true));

                if (ShouldCache)
                    _cachedKeys.Add(CurrentKey);

                CachedOrderedIds = evaluator.n1VH(this).ToList();
                CachedItemRects = new List<List<Rect>>();
                CachedItemInvalidationBounds = new List<Rect>();
                CachedUnknown = false;
                // DefaultSize is stored first so that a re-entrant Size read during the pass sees
                // a plausible estimate rather than a missing key.
                CachedSize = DefaultSize;
            }

            if (_isCalculating)
                return new List<List<Rect>>();

            // _isCalculating is set for the whole layout pass and restored afterwards; a
            // re-entrant call made while items are being evaluated gets an empty layout instead of
            // recursing without end. The cache reset above it still runs on re-entry, so the outer
            // pass writes the final values when it finishes.
            using (global::Disposables.DisposableAction.Swap<bool>(value => _isCalculating = value, _isCalculating, true))
            {
                int orderedIndex = 0;
                // At least one slot is always laid out, even with no data rows, so an empty
                // repeater still shows its template once. With no ids no item key is pushed and
                // the template is measured as it stands.
                int itemCount = Math.Max(1, CachedOrderedIds.Count);
                var padding = new Point(PaddingLeft, PaddingTop);
                Point offset = Point.Zero;
                var currentRow = new List<Rect>();
                var rows = new List<List<Rect>>();
                var invalidationBounds = new List<Rect>();
                Size size = Size.Zero;
                bool fitToContent = updateCache && FitToContent;
                Rect baseBounds = EvaluateObjectBounds(false, false, false, false, false);
                Rect itemBounds = fitToContent ? Rect.rWyH : baseBounds;
                bool hasUnknown = false;
                bool vertical = Vertical;
                int wrap = Wrap;

                // The root key is pushed for the whole pass so that item evaluations write into a
                // per-key overlay, which is disabled again when the scope ends. The overlay is
                // cleared on push only when the result is not being cached.
                using (PushKey(!ShouldCache))
                {
                    for (int i = 0; i < itemCount; i++)
                    {
                        Point location = offset + padding;

                        // Item interactions only run when the cache is being filled and there are
                        // real ids. orderedIndex advances only here, so it stays in step with
                        // CachedOrderedIds.
                        IDisposable itemTrap = updateCache && CachedOrderedIds.Count != 0
                            ? PushKey(evaluator, CachedOrderedIds[orderedIndex++])
                            : null;

                        try
                        {
                            if (updateCache)
                            {
                                // evaluator.t1Vk is read before this item's bounds are
                                // measured; once any item reports an unknown, the flag stays true
                                // for the pass.
                                hasUnknown = hasUnknown || evaluator.t1Vk;

                                UpdateOverrides(new BUW.DUD(OverridableAction.HardReset, RootKey, false, true));

                                Rect evaluated = EvaluateObjectBounds(true, true, false, false, false);
                                // Unless FitToContent is on, each item's invalidation area is at
                                // least the template's own bounds, so repainting a shrunk item
                                // still covers the full template slot.
                                if (!FitToContent)
                                    evaluated = exQj.dxQC.Em6r(evaluated, baseBounds, true);

                                invalidationBounds.Add(evaluated + location);
                            }

                            // With fitToContent each item is measured after its own load
                            // interactions. Otherwise every item reuses the bounds of the first
                            // slot, because itemBounds carries its size forward and only the
                            // location changes.
                            Rect current = fitToContent ? EvaluateObjectBounds(false, false, false, false, false) : itemBounds;
                            itemBounds = current.FWM7(location);
                            currentRow.Add(itemBounds);

                            // Wrap counts items per row, or per column when vertical. A Wrap of -1
                            // or 0 never equals a positive count, so everything stays in one line.
                            if (currentRow.Count == wrap)
                            {
                                if (vertical)
                                {
                                    offset.Y = 0d;
                                    double columnAdvance = HorizontalSpacing + currentRow.Max(r => r.Width);
                                    offset.X += columnAdvance;
                                    size.Width += columnAdvance;
                                    // Example of a vertical column of three items 40 high with
                                    // spacing 5: height = 120 + 2*5 = 130. The column advance is
                                    // the widest item plus HorizontalSpacing.
                                    size.Height = Math.Max(size.Height, currentRow.Sum(r => r.Height) + (currentRow.Count - 1) * VerticalSpacing);
                                }
                                else
                                {
                                    offset.X = 0d;
                                    double rowAdvance = VerticalSpacing + currentRow.Max(r => r.Height);
                                    offset.Y += rowAdvance;
                                    size.Height += rowAdvance;
                                    size.Width = Math.Max(size.Width, currentRow.Sum(r => r.Width) + (currentRow.Count - 1) * HorizontalSpacing);
                                }

                                rows.Add(currentRow);
                                currentRow = new List<Rect>();
                                // continue skips the per-item advance below, because the offset
                                // has already moved to the start of the next line.
                                continue;
                            }

                            if (vertical)
                                offset.Y += itemBounds.Height + VerticalSpacing;
                            else
                                offset.X += itemBounds.Width + HorizontalSpacing;
                        }
                        finally
                        {
                            itemTrap?.Dispose();
                        }
                    }
                }

                if (updateCache)
                    CachedUnknown = hasUnknown;

                // A partly filled last line adds its extent without trailing spacing. When the
                // loop ended exactly on a wrap boundary, the spacing added for a line that never
                // came is taken back off instead.
                if (currentRow.Any())
                {
                    if (vertical)
                    {
                        size.Width += currentRow.Max(r => r.Width);
                        size.Height = Math.Max(size.Height, currentRow.Sum(r => r.Height) + (currentRow.Count - 1) * VerticalSpacing);
                    }
                    else
                    {
                        size.Height += currentRow.Max(r => r.Height);
                        size.Width = Math.Max(size.Width, currentRow.Sum(r => r.Width) + (currentRow.Count - 1) * HorizontalSpacing);
                    }

                    rows.Add(currentRow);
                }
                else if (vertical)
                {
                    size.Width -= HorizontalSpacing;
                }
                else
                {
                    size.Height -= VerticalSpacing;
                }

                if (updateCache)
                {
                    CachedItemRects = rows;
                    // Padding is added once around the whole grid. Item rects already include the
                    // left and top padding through `location`.
                    CachedSize = size + PaddingSize;
                    CachedItemInvalidationBounds = invalidationBounds;
                }

                return rows;
            }
        }

        /// <summary>
        /// This is an estimate that assumes every item has the template's size. Example: 5 ids,
        /// Wrap 2, horizontal, items 100x50, spacing 10: 3 rows and 2 columns give 210 x 170, plus
        /// padding.
        /// </summary>
        private Size DefaultSize
        {
            get
            {
                // Reading CachedOrderedIds can start CalculateItemRects for a key that has not
                // been computed yet; the _isCalculating guard keeps that from recursing.
                List<int> ids = CachedOrderedIds;
                if (ids == null || ids.Count == 0)
                    return Size.Zero;

                int rows, columns;

                if (Wrap == -1 || Wrap >= ids.Count)
                {
                    rows = Vertical ? ids.Count : 1;
                    columns = Vertical ? 1 : ids.Count;
                }
                else
                {
                    int wrapCount = (int)Math.Ceiling(ids.Count * 1d / Wrap);
                    rows = Vertical ? Wrap : wrapCount;
                    columns = Vertical ? wrapCount : Wrap;
                }

                Size itemSize = EvaluateObjectBounds(false, false, false, false, false).QChL().ToSize();

                return new Size(columns * itemSize.Width + (columns - 1) * HorizontalSpacing
                                 , rows * itemSize.Height + (rows - 1) * VerticalSpacing) + PaddingSize;
            }
        }

        private int? RenderLimit
        {
            get => _renderLimit;
            set
            {
                // Changing the limit resizes every cached key to the bounds of the first `limit`
                // items, in row order, plus padding.
                _renderLimit = value;
                IEnumerable<Rect> rects = CachedItemRects.SelectMany(row => row);

                if (RenderLimit.HasValue)
                    rects = rects.Take(RenderLimit.Value);

                SizeAll = exQj.dxQC.sm6X(rects, true).Size + PaddingSize;
            }
        }

        /// <summary>
        /// Limits the number of repeater items used until the returned object is disposed.
        /// </summary>
        public IDisposable PushRenderLimit(int limit)
        {
            return global::Disposables.DisposableAction.Swap<int?>(value => RenderLimit = value, RenderLimit, limit);
        }

        public override void Render(RenderContext context)
        {
            Ix7j.jx7C graphics = context.U0uJ();

            if (IsInnerRepeater)
            {
                graphics.tCym(Skin.DynamicVersions.WarningColor.Modified(), Rect);
                string s = StringResources.PrebuildRendererDiagramView_SetEditOnRepeaterShowChild;
                graphics.fCxL(s
                                , Skin.Current.GetDefaultFont()
                                , Skin.DynamicVersions.PrimaryTextColor.Modified()
                                , Rect);
            }
            else if (!BaseDiagram.t0wr() || context.IsExporting() || context.IsGeneratingThumbnail())
            {
                UpdateOverrides(new BUW.DUD(OverridableAction.HardReset, RootKey, false, true));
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
                    pen.SetDashStyle(BorderStyle);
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

            PaintOverlays(graphics);
        }

        private void PaintItem(RenderContext context, Ix7j.jx7C graphics, Rect itemRect, int? itemId, bool even)
        {
            // State is reset without resetting values before each item, so the pushed item key
            // decides what the children show.
            UpdateOverrides(new BUW.DUD(OverridableAction.Reset, RootKey, false, true));

            using (exQj.dxQC.km68(graphics, itemRect.Location + LocationInDiagram, double.NaN, double.NaN))
            using (itemId.HasValue ? PushItemKey(itemId.Value) : null)
            using (BaseDiagram.gTze())
            using (context.Evaluator.PushDiagram(BaseDiagram))
            {
                Rect localRect = itemRect.FWM7(Point.Zero);
                Rect contentBounds = EvaluateObjectBounds(true, true, false, false, false);

                if (!FitToContent)
                    contentBounds = exQj.dxQC.Em6r(contentBounds, localRect, true);

                // Items entirely outside the clip are skipped after their key is pushed; the using
                // scopes still unwind.
                if (!contentBounds.MChw(context.U0uJ().dCyR()))
                    return;

                PaintBackground(context.U0uJ(), localRect, even, false);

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

            if (!hiddenOnly && (IgnoresVisibility() || IsVisible(context)))
            {
                if (context.MaskRepeaters)
                    context.GetOverlayGraphics().DrawMask(Skin.DynamicVersions.GetRepeaterMaskColor().WithOpacity(1d), bounds);

                return;
            }

            if (context.MaskHiddenObjects)
                context.U0uJ().tCym(J0s1, bounds);
        }

        public void PaintBackground(Ix7j.jx7C graphics, Rect bounds, bool even = true, bool fillRepeater = true)
        {
            if (fillRepeater)
            {
                Brush repeaterBackColor = RepeaterBackColor;
                if (repeaterBackColor != null)
                    graphics.tCym(new bxAi.MxAy(repeaterBackColor.Color), bounds);
            }

            // Only solid brushes are used for item backgrounds. Any other brush type paints no
            // item fill.
            hxuX.Dxup itemBrush = (!even && HasAltColor ? AltColor : BackColor) as hxuX.Dxup;

            if (itemBrush != null)
                graphics.tCym(new bxAi.MxAy(itemBrush.Color), bounds);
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

                // With no widgets the data set still gets one unnamed column, so it is never left
                // without columns.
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
            call.AddArg(new StringLiteral(Vmsi(), ItemExpressions.ItemPrefix + column.Name + ItemExpressions.ItemSuffix, (IExpressionOwner)null, Data, (UJo.BJY)null));

            if (!isText)
                call.AddArg(new BooleanLiteral(Vmsi(), true));

            action.ReplaceSubExpression(column.FTA3(), call);
        }

        private void AddItemLoadAction(fJ1.EJ5 column, iFk.TreeMapNode caseNode, DiagramObject widget)
        {
            if (IxSetImageAction.SupportedTypeNames.Contains(widget.ActualTypeName))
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
