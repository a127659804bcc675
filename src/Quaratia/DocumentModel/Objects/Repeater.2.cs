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
    /// The repeater's data, bounds and layout pass on build C's model (YJv.oJ2) and containers;
    /// the members that wait on pieces the tree lacks are in Repeater.3.cs, which says what.
    /// </summary>
    public partial class Repeater : IEditContainer, Tzh.kzc
    {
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

        public double ItemsHeight
        {
            get
            {
                Rect box = LJz.DiagramObjectExtensions.PlainBoundingRect(this.DiagramObjects);
                return box.Bottom;
            }
        }

        public double ItemsWidth
        {
            get
            {
                Rect box = LJz.DiagramObjectExtensions.PlainBoundingRect(this.DiagramObjects);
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
            Rect contents = LJz.DiagramObjectExtensions.PlainBoundingRect(BaseDiagram.DiagramObjects);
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

            Rect contents = LJz.DiagramObjectExtensions.PlainBoundingRect(BaseDiagram.DiagramObjects);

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

        public IEnumerable<Azv.Yz2> SubDiagrams
        {
            get
            {
                yield return BaseDiagram;
            }
        }

        public override IEnumerable<Gxd9.MxdE> SubObjects => BaseDiagram.L0wy();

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

        Rect EvaluateObjectBounds(bool wantsFootnote = false, bool wantsBorder = false, bool wantsShadow = false, bool wantsPlaceholderStyling = false, bool wantsMask = false)
        {
            Rect all = LJz.DiagramObjectExtensions.BoundingRect(this.PlacedObjects, wantsShadow, wantsBorder, wantsFootnote, false, false);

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
                yield return (nxqb.IPointQuad)c0h5(new List<ValueTypes.ValuePair<string, Rect>>(), false);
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
                UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.HardReset, RootKey, false, true));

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

                                UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.HardReset, RootKey, false, true));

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
    }
}
