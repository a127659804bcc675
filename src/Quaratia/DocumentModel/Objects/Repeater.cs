/*
 * Repeats a template diagram (BaseDiagram) once per data row, so that each item's children work
 * against their own row. Border, padding, spacing, paging and item colours all come from the
 * RepeaterChain style, and changes to that style are passed on to RepeaterStyleChanged
 * subscribers. Evaluation is scoped by KeyScope.CurrentKey: each scope key gets its own root stack
 * key, and override requests for it are sent to both the global variable set and BaseDiagram. The
 * per-key size and layout caches are dropped through ClearEvalCacheAllKeys. A repeater found
 * inside another repeater's template reports no event types, and its contents are emptied the next
 * time the check is redone.
 */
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

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Represents a canvas object that repeats its internal diagram so that the diagram's
    /// children can be operated against their corresponding data.
    /// </summary>
    public partial class Repeater : DiagramObject, IRepeaterModel, IContainsReference, IIsolates, IPropagates
    {
        /// <summary>
        /// Event types offered while this is not an inner repeater. SupportedIxEventTypes returns
        /// this array, and CheckInnerRepeater walks whatever that property yields.
        /// </summary>
        private static readonly IxEventType[] SupportedEventTypes = new[]
                                                             {
                                                                  IxEventType.OnLoad,
                                                                  IxEventType.OnItemLoad,
                                                                  IxEventType.OnItemResize
                                                             };

        /// <summary>
        /// Same three events as SupportedEventTypes. PrimaryInteractionEventTypes returns it for
        /// outer repeaters only.
        /// </summary>
        private static readonly IxEventType[] PrimaryEventTypes = new[]
                                                             {
                                                                 IxEventType.OnLoad,
                                                                 IxEventType.OnItemLoad,
                                                                 IxEventType.OnItemResize
                                                             };

        /// <summary>
        /// Raised while UpdateIxMap rebuilds the map, so that OnInteractionsChanged does not
        /// refresh items partway through the rebuild.
        /// </summary>
        public bool SuppressInteractionUpdates;

        public bool AlwaysUnknown;

        /// <summary>
        /// Styles keyed by view id. IsViewAffectedFromParent looks a view up here and uses null
        /// when no entry exists.
        /// </summary>
        internal readonly Dictionary<Guid, AugmentedElement> AdaptiveStyles = new Dictionary<Guid, AugmentedElement>();

        /// <summary>
        /// Starts out null. The setter of RepeaterChain attaches the change handler only to a value
        /// that is not overridden.
        /// </summary>
        private readonly global::Overrides.OverridableValue<AugmentedElementChain> _repeaterChain = new global::Overrides.OverridableValue<AugmentedElementChain>(null, true);
        private readonly global::Events.WeakEvent<global::uv8.Tvu<PName>> _repeaterStyleChanged = new global::Events.WeakEvent<global::uv8.Tvu<PName>>();
        private readonly List<DiagramObject> _watchedChildren = new List<DiagramObject>();
        /// <summary>
        /// Like the dictionaries below, this one is keyed by KeyScope.CurrentKey, so each
        /// evaluation scope has its own entry. A missing entry here reads as dirty in IsSizeDirty.
        /// </summary>
        private readonly Dictionary<string, bool> _sizeValid = new Dictionary<string, bool>();
        private readonly Dictionary<string, Size> _cachedSizes = new Dictionary<string, Size>();
        private readonly Dictionary<string, List<List<Rect>>> _cachedItemRects = new Dictionary<string, List<List<Rect>>>();
        private readonly Dictionary<string, List<Rect>> _cachedItemInvalidationBounds = new Dictionary<string, List<Rect>>();
        private readonly Dictionary<string, List<int>> _cachedOrderedIds = new Dictionary<string, List<int>>();
        private readonly Dictionary<string, bool> _cachedUnknowns = new Dictionary<string, bool>();
        /// <summary>
        /// Scope keys that hold cached results. NeedsToCache tests the current key against this
        /// list, and ClearEvalCacheAllKeys stops early when it is empty.
        /// </summary>
        private readonly List<string> _cachedKeys = new List<string>();
        /// <summary>
        /// Maps each scope key to the stack key it was given by KeyScope.NextId.
        /// ClearEvalCacheAllKeys does not empty it, so a scope keeps the same root key across cache
        /// clears.
        /// </summary>
        private readonly Dictionary<string, int> _keyToRootStackKey = new Dictionary<string, int>();

        /// <summary>
        /// Nesting depth of PushBlockEval. Evaluation pushes are skipped while it is above zero.
        /// </summary>
        private int _stackPushCount;
        private bool _isCalculating;
        private int? _renderLimit;

        public Repeater(gzw.qzn context, Guid modelId) : base(context, modelId)
        {
        }

        public bool AllowsDeepSelection => false;

        /// <summary>
        /// The repeater shows no package itself; it has the references in its item template bind
        /// again, as a dynamic panel does for its states (DynamicPanel.OnPostImport).
        /// </summary>
        public void ResolveReference()
        {
            // Only objects in the flattened template that implement IContainsReference are asked
            // to resolve.
            foreach (var reference in LJz.DiagramObjectExtensions.FlattenObjects(BaseDiagram.DiagramObjects, false, true, false, false, false, false, null).OfType<IContainsReference>())
                reference.ResolveReference();
        }

        public override void UpdateIxMap()
        {
            // Swap receives the flag's current value and true, so base.UpdateIxMap runs with
            // suppression on, and disposal of the returned scope writes the first value back.
            using (global::Disposables.DisposableAction.Swap<bool>(value => SuppressInteractionUpdates = value, SuppressInteractionUpdates, true))
            {
                base.UpdateIxMap();
            }
        }

        private void OnInteractionsChanged(object sender, EventArgs e)
        {
            // Interaction changes caused by UpdateIxMap itself are ignored here.
            if (!SuppressInteractionUpdates)
                RefreshItems();
        }

        public void RefreshItems()
        {
            if (BaseDiagram.t0wr())
                return;

            // u0hF runs first. ClearEvalCacheAllKeys then resets the root overrides and drops
            // every per-key cache.
            u0hF();
            ClearEvalCacheAllKeys();
        }

        private bool _fitToContent;

        public bool FitToContent
        {
            get => _fitToContent;
            set 
            {
                // Setting the same value again leaves the caches alone. On a real change the
                // caches are cleared before the new value is stored.
                if (value == _fitToContent)
                    return;

                u0hF();
                ClearEvalCacheAllKeys();

                _fitToContent = value;
            }
        }

        #region Widget Overrides

        /// <summary>
        /// Only pinning and visibility are declared.
        /// </summary>
        public override Capabilities Capabilities => Capabilities.Pin | Capabilities.Visible;

        public override bool CanAlwaysEdit => true;

        public override MovementFreedom SizingFreedoms => MovementFreedom.None;

        private bool _isolateRadioGroups;

        public bool IsolateRadioGroups
        {
            get => _isolateRadioGroups;
            set 
            {
                if (value == _isolateRadioGroups)
                    return;

                _isolateRadioGroups = value; 
            }
        }

        private bool _isolateSelectionGroups;

        public bool IsolateSelectionGroups
        {
            get => _isolateSelectionGroups;
            set 
            {
                if (value == _isolateSelectionGroups)
                    return;

                _isolateSelectionGroups = value; 
            }
        }

        private bool _propagate;

        public bool Propagate
        {
            get => _propagate;
            set => _propagate = value;
        }

        /// <summary>
        /// Starts out true, unlike the other flags in this region.
        /// </summary>
        private bool _renderMaskOverride = true;

        public bool RenderMaskOverride
        {
            get => _renderMaskOverride;
            set => _renderMaskOverride = value;
        }

        #endregion

        #region Repeater Object Handling

        protected override void OnNameChanged(EventArgs e)
        {
            // The template diagram takes on the repeater's name before base handlers see the
            // change.
            BaseDiagram.Name = Name;
            base.OnNameChanged(e);
        }

        #endregion

        #region Eval Methods

        /// <summary>
        /// True while at least one PushBlockEval scope is open. PushKey and PushEnabledRootKey then
        /// return null, which a using block accepts.
        /// </summary>
        private bool BlockEval => _stackPushCount > 0;

        /// <summary>
        /// Each call must have its result disposed exactly once. Nested calls stack, so evaluation
        /// resumes only after the outermost scope is disposed.
        /// </summary>
        public IDisposable PushBlockEval()
        {
            _stackPushCount++;

            return new DisposableAction(() => _stackPushCount--, null);
        }

        /// <summary>
        /// Sends an Override request for the current root key to the global variable set and to
        /// BaseDiagram. The returned scope sends a Disable request with the same key and clear flag
        /// to both.
        /// </summary>
        private IDisposable PushKey(bool clear)
        {
            if (BlockEval)
                return null;

            // Captured once, so the closing Disable targets this key even if CurrentKey has
            // changed by the time the scope is disposed.
            int rootKey = RootKey;

            uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, rootKey, clear, true));
            BaseDiagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, rootKey, clear, true));

            return new DisposableAction(delegate
            {
                uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, rootKey, clear, true));
                BaseDiagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, rootKey, clear, true));
            }, null);
        }

        /// <summary>
        /// Unlike PushKey, this push is not held back by BlockEval. It delegates to IxEvaluator
        /// with this repeater's model id (EmsJ) and the item index.
        /// </summary>
        public IDisposable PushItemKey(int itemIdx)
        {
            return IxEvaluator.PushItem(EmsJ(), itemIdx);
        }

        /// <summary>
        /// Same shape as PushKey, but it opens with Enable and never sets the clear flag.
        /// </summary>
        public IDisposable PushEnabledRootKey()
        {
            if (BlockEval)
                return null;

            int rootKey = RootKey;

            uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Enable, rootKey, false, true));
            BaseDiagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Enable, rootKey, false, true));

            return new DisposableAction(delegate
            {
                uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, rootKey, false, true));
                BaseDiagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, rootKey, false, true));
            }, null);
        }

        public void ReevaluateChildren()
        {
            // Asks for a HardReset of the overrides under the current scope's root key.
            UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.HardReset, RootKey, false, true));
        }

        #endregion


        #region Properties
        #region RepeaterStyleProperties

        public AugmentedElementChain RepeaterChain
        {
            get => _repeaterChain.Value;
            set
            {
                // The handler is detached from the old value before the swap and attached to the
                // new one, so at most one non-overridden chain notifies this repeater.
                if (_repeaterChain.Value != null && !_repeaterChain.Overridden)
                    _repeaterChain.Value.RemovePropsChangedHandler(RepeaterStylePropertyChanged);

                _repeaterChain.Value = value;

                if (_repeaterChain.Value != null && !_repeaterChain.Overridden)
                    _repeaterChain.Value.AddPropsChangedHandler(RepeaterStylePropertyChanged);
            }
        }

        void RepeaterStylePropertyChanged(object sender, global::uv8.Tvu<PName> e)
        {
            OnRepeaterStyleChanged(e);
        }

        public event EventHandler<global::uv8.Tvu<PName>> RepeaterStyleChanged
        {
            add => _repeaterStyleChanged.Add(value, true);
            remove => _repeaterStyleChanged.Remove(value);
        }

        /// <summary>
        /// Resolved chain values are cleared before subscribers are told. A null argument is
        /// replaced by empty event args.
        /// </summary>
        private void OnRepeaterStyleChanged(global::uv8.Tvu<PName> e = null)
        {
            RepeaterChain.ClearResolved();
            _repeaterStyleChanged.Raise(this, e ?? new global::uv8.Tvu<PName>());
        }


        #region Repeater Style Properties (Direct to Primary Base)

        private bool BorderTransparent
        {
            get
            {
                // A LineStyle.None border counts as transparent whatever its colour.
                if (BorderStyle == LineStyle.None)
                    return true;

                return BorderColor.IsTransparent;
            }
        }

        private double VisibleBorderWidth
        {
            get
            {
                // Example: BorderWidth 2 with LineStyle.None or a transparent colour gives 0. A
                // visible border gives 2.
                if (BorderTransparent)
                    return 0;

                return BorderWidth;
            }
        }

        public Brush BorderColor => RepeaterChain.GetBorderFill();

        public double BorderWidth => RepeaterChain.BorderWidth;

        public LineStyle BorderStyle => RepeaterChain.GetLinePattern();

        public double CornerRadius => RepeaterChain.CornerRadius;

        public Brush RepeaterBackColor => RepeaterChain.GetFill();

        public double PaddingLeft => RepeaterChain.PaddingLeft;

        public double PaddingTop => RepeaterChain.PaddingTop;

        public double PaddingRight => RepeaterChain.PaddingRight;

        public double PaddingBottom => RepeaterChain.PaddingBottom;

        /// <summary>
        /// Example: padding left 4, right 6, top 2 and bottom 3 gives a size of 10 by 5.
        /// </summary>
        public Size PaddingSize => new Size(this.PaddingLeft + this.PaddingRight, this.PaddingTop + this.PaddingBottom);

        public Point PaddingLocation => new Point(this.PaddingLeft, this.PaddingTop);

        public bool Vertical => RepeaterChain.Vertical;

        public double HorizontalSpacing => RepeaterChain.GetHorizontalSpacing();

        public double VerticalSpacing => RepeaterChain.GetVerticalSpacing();

        public int Wrap => RepeaterChain.Wrap;
        
        public Brush BackColor => RepeaterChain.GetItemBackColor();

        public bool HasAltColor => RepeaterChain.GetItemHasAltColor();

        public Brush AltColor => RepeaterChain.GetItemAltColor();

        public int ItemsPerPage => RepeaterChain.GetItemsPerPage();

        public int StartPage => RepeaterChain.StartPage;

        /// <summary>
        /// An ItemsPerPage of -1 means every item goes on one page.
        /// </summary>
        public bool PageNoLimit => ItemsPerPage == -1;

        #endregion

        #region Functions for Pages
        
        /// <summary>
        /// Returns the page being shown: StartPage clamped to between 1 and the page count.
        /// Example: 25 items at 10 per page gives 3 pages, so a StartPage of 5 yields 3 and a
        /// StartPage of 0 yields 1. No items gives 1.
        /// </summary>
        public int NumPagesInData(int itemCount)
        {
            if (itemCount == 0) return 1;
            int pageCount = (itemCount - 1) / ItemsPerPage + 1;
            return MathUtil.Clamp(StartPage, 1, pageCount);
        }

        /// <summary>
        /// Gives -1 when there is no page limit. A page other than the last one is full. The last
        /// page is full when the items divide evenly, and otherwise holds the remainder. Example:
        /// 25 items at 10 per page gives 10 on page 2 and 5 on page 3, while 20 items on page 2
        /// gives 10.
        /// </summary>
        public int NumItemsOnPage(int itemCount)
        {
            int numPages = NumPagesInData(itemCount);
            if (ItemsPerPage == -1)
                return ItemsPerPage;
            if ((itemCount - 1) / ItemsPerPage + 1 != numPages)
                return ItemsPerPage;
            if (ItemsPerPage * numPages == itemCount)
                return ItemsPerPage;
            return itemCount % ItemsPerPage;
        }

        /// <summary>
        /// Returns a 1-based, inclusive range of item numbers. Example: 25 items, 10 per page, page
        /// 3 gives First = 2*10+1 = 21 and Second = 21+5-1 = 25. With no items the range is (1, 0),
        /// which is empty.
        /// </summary>
        public ValueTypes.ValuePair<int, int> ItemsToShowRange()
        {
            int dataCount = Data.lTjr();
            var ip = new ValueTypes.ValuePair<int, int>(1, dataCount);

            if (ItemsPerPage == -1) return ip;
            ip.First = (NumPagesInData(dataCount) - 1) * ItemsPerPage + 1;
            ip.Second = ip.First + NumItemsOnPage(dataCount) - 1;

            return ip;
        }

        #endregion

        #endregion
        #endregion


        #region Containment Properties and Methods

        /// <summary>
        /// The template diagram whose objects are repeated. Names, caches, overrides and
        /// interactions are all forwarded to it.
        /// </summary>
        public zYA.yYH BaseDiagram { get; set; }

        public bool Contains(YJv.oJ2 otherObject)
        {
            // Checks only the template's direct objects, not objects nested deeper.
            return DiagramObjects.Contains(otherObject);
        }

        #endregion

        #region Bounds

        public gxqi.Qxqy LastBoundsRendered { get; set; }

        public bool HasBackgroundToRender
        {
            get
            {
                // A non-transparent repeater fill is enough. Otherwise the item back colour
                // decides.
                if (this.RepeaterBackColor != null && !this.RepeaterBackColor.IsTransparent)
                    return true;

                return !this.BackColor.IsTransparent;
            }
        }

        public IEditContainer OpenChildContainer { get; set; }

        public bool ShouldInvalidateFullBounds => false;

        /// <summary>
        /// Each template object is cast as the sequence is enumerated, so a non-DiagramObject entry
        /// throws at that point.
        /// </summary>
        public IEnumerable<DiagramObject> DiagramObjects => BaseDiagram.DiagramObjects.Cast<DiagramObject>();

        public IEnumerable<DiagramObject> PlacedObjects => BaseDiagram.p0tW().Cast<DiagramObject>();

        public IEnumerable<Guid> AllContainedDiagramIds => BaseDiagram.N0tT();

        /// <summary>
        /// Set by InvalidateInnerRepeaterCheck and by InternalClearCache. Until it is set,
        /// _isInnerRepeater keeps its last result, which starts out false.
        /// </summary>
        private bool _needsRepeaterRecheck;
        private bool _isInnerRepeater;

        public void InvalidateInnerRepeaterCheck()
        {
            _needsRepeaterRecheck = true;
        }

        /// <summary>
        /// Reading this passes clearIfInner as true, so the first read after an invalidation can
        /// empty an inner repeater.
        /// </summary>
        public bool IsInnerRepeater => CheckInnerRepeater(true);

        /// <summary>
        /// The nearest repeater whose item template holds this one: the owning diagrams are walked
        /// outward (a container's parent diagram is its owner's, h0gM) until a repeater's template
        /// diagram is met.
        /// </summary>
        private Repeater FindParentRepeater()
        {
            // The walk ends when a diagram is not an OYs.oFz (the cast yields null) or when h0gM
            // returns null.
            for (pJE.tJh diagram = M0TD(); diagram != null; diagram = (diagram as OYs.oFz)?.h0gM())
            {
                if (diagram is zYA.yYH template && template.Repeater != null)
                    return template.Repeater;
            }

            return null;
        }

        /// <summary>
        /// Recomputes at most once per invalidation. When this repeater turns out to be nested and
        /// clearIfInner is set, its interactions, template objects, data rows and all data columns
        /// except the first are removed.
        /// </summary>
        public bool CheckInnerRepeater(bool clearIfInner = true)
        {
            if (_needsRepeaterRecheck)
            {
                // Cleared before any work is done, so reads of IsInnerRepeater made during the
                // clearing return the cached result instead of entering this branch again.
                _needsRepeaterRecheck = false;

                _isInnerRepeater = FindParentRepeater() != null;

                if (_isInnerRepeater && clearIfInner)
                {
                    foreach (IxEventType eventType in SupportedIxEventTypes)
                    {
                        iFk.TreeMapNode eventNode = IxMap.g0qU(eventType);

                        if (eventNode == null)
                            continue;

                        foreach (iFk.TreeMapNode child in eventNode.Children)
                        {
                            child.RemoveFromParent();
                        }
                    }

                    BaseDiagram.DiagramObjects.Clear();

                    // Rows are deleted from the end so that the indices still to be visited stay
                    // valid.
                    for (int i = Data.lTjr() - 1; i >= 0; i--)
                    {
                        Data.DeleteRow(i, true);
                    }

                    // The loop stops at index 1, so column 0 is kept.
                    for (int i = Data.dTj8() - 1; i > 0; i--)
                    {
                        Data.DeleteColumn(i, true);
                    }
                }
            }

            return _isInnerRepeater;
        }

        #endregion

        #region IModel Overrides

        internal override void InternalClearCache(bool layout = true, bool states = true)
        {
            // A recheck is queued only when R0Tc() returns an object.
            if (R0Tc() != null)
                _needsRepeaterRecheck = true;

            base.InternalClearCache(layout, states);
        }

        #endregion

        #region ModelElement Overrides

        public override string TypeName => StringResources.PrebuildRendererDiagramView_TypeName;

        #endregion

        #region Repeater Properties

        /// <summary>
        /// Overwrites the size of every key already cached. No new keys are added.
        /// </summary>
        private Size SizeAll
        {
            set
            {
                foreach (string key in _cachedSizes.Keys.ToList())
                {
                    _cachedSizes[key] = value;
                }
            }
        }

        private bool _saveEvalCache;

        public bool SaveEvalCache
        {
            get => _saveEvalCache;
            set => _saveEvalCache = value;
        }

        /// <summary>
        /// Inner repeaters skip both updates. The compound |= evaluates both calls even after the
        /// first reports a change, and the area is invalidated only when one of them did.
        /// </summary>
        public override bool UpdateForCache(axxP.Gxxl change)
        {
            bool changed = false;

            if (!IsInnerRepeater)
            {
                changed |= base.UpdateForCache(change);
                changed |= BaseDiagram.ATzz(change);
            }

            if (changed)
                InvalidateArea();

            return changed;
        }

        public override bool IsViewAffectedFromParent(Jm8.Pma view)
        {
            if (base.IsViewAffectedFromParent(view))
                return true;

            // A non-null view whose style lookup fails the SmmS test counts as affected.
            if (view != null && !Xxsz.fxsm.SmmS((AdaptiveStyles.TryGetValue(view.Id, out var found995) ? found995 : null)))
                return true;

            // Otherwise the view counts as affected if any template object is affected by it.
            return DiagramObjects.Any(obj => obj.IsViewAffectedFromParent(view));
        }

        #endregion


        #region Caching

        /// <summary>
        /// True when caching is on and the current scope key has no cached results yet.
        /// </summary>
        private bool NeedsToCache => ShouldCache && !_cachedKeys.Contains(CurrentKey);

        private bool _shouldCache;

        public bool ShouldCache
        {
            // Effective value: this repeater's own flag, or else the nearest enclosing repeater's
            // ShouldCache, which checks its own parents in turn.
            get => _shouldCache || ParentShouldCache();
            set
            {
                // The comparison and the branch below both use the effective value. While a parent
                // caches, setting false stores the flag but still takes the caching-on branch, and
                // setting true returns here without storing anything.
                if (ShouldCache == value)
                    return;

                _shouldCache = value;

                if (ShouldCache)
                {
                    // With caching on, every scope's size validity is forgotten and child
                    // DataChanged subscriptions are dropped.
                    _sizeValid.Clear();
                    BaseDiagram.j0tQ(OnWatchedObjectsChanged);
                    UnwatchChildren();
                }
                else
                {
                    // Turning caching off marks each cached key's size valid, subscribes again to
                    // the children, and then drops the eval caches.
                    foreach (string key in _cachedKeys)
                    {
                        _sizeValid[key] = true;
                    }

                    WatchChildren();
                    BaseDiagram.b0tK(OnWatchedObjectsChanged);
                    ClearEvalCacheAllKeys();
                }
            }
        }

        /// <summary>Whether the repeater whose items hold this one caches its results.</summary>
        private bool ParentShouldCache()
        {
            Repeater parent = FindParentRepeater();
            return parent != null && parent.ShouldCache;
        }

        public IDisposable PushShouldCache()
        {
            // Turns caching on for the scope. Disposal restores the effective value read at push
            // time, which writes that value into the repeater's own flag.
            return global::Disposables.DisposableAction.Swap<bool>(value => ShouldCache = value, ShouldCache, true);
        }

        /// <summary>
        /// Removes anything under the root stack keys and clears the entire cache.
        /// </summary>
        public void ClearEvalCacheAllKeys()
        {
            // Runs on every call, even when nothing is cached, so the current root overrides are
            // always reset.
            UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Reset, RootKey, false, true));

            if (!_cachedKeys.Any())
                return;

            // Disables, with clear set, every root stack key ever allocated, not only the one for
            // the current scope.
            foreach (int stackKey in _keyToRootStackKey.Values)
            {
                uCEn().GlobalVariableSet.OnFullReevaluated(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, stackKey, true, true));
                BaseDiagram.kTz5(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, stackKey, true, true));
            }

            _cachedKeys.Clear();
            _cachedSizes.Clear();
            _cachedItemRects.Clear();
            _cachedItemInvalidationBounds.Clear();
            _cachedOrderedIds.Clear();
            _cachedUnknowns.Clear();
        }

        /// <summary>
        /// Subscribes to each template object and records it, so that UnwatchChildren can later
        /// detach exactly these objects.
        /// </summary>
        private void WatchChildren()
        {
            foreach (DiagramObject child in DiagramObjects)
            {
                child.DataChanged += OnWatchedChildChanged;
            }

            _watchedChildren.AddRange(DiagramObjects);
        }

        private void UnwatchChildren()
        {
            foreach (DiagramObject child in _watchedChildren)
            {
                child.DataChanged -= OnWatchedChildChanged;
            }

            _watchedChildren.Clear();
        }

        private void OnWatchedObjectsChanged(object sender, EventArgs e)
        {
            SetSizeValid(false);

            // Except is lazy, so each difference is copied with ToList first; otherwise
            // _watchedChildren would be modified while it is being enumerated. Example: if the
            // template gains C and loses A, C is subscribed and added, then A is unsubscribed and
            // removed.
            foreach (DiagramObject added in DiagramObjects.Except(_watchedChildren).ToList())
            {
                added.DataChanged += OnWatchedChildChanged;
                _watchedChildren.Add(added);
            }

            foreach (DiagramObject removed in _watchedChildren.Except(DiagramObjects).ToList())
            {
                removed.DataChanged -= OnWatchedChildChanged;
                _watchedChildren.Remove(removed);
            }
        }

        private void OnWatchedChildChanged(object sender, S2p.ValueEventArgs<object> e)
        {
            SetSizeValid(false);
        }

        /// <summary>
        /// Affects only the current scope key. Other scopes keep their validity.
        /// </summary>
        private void SetSizeValid(bool valid)
        {
            _sizeValid[CurrentKey] = valid;
        }

        bool IsSizeDirty
        {
            get
            {
                if (!_sizeValid.ContainsKey(CurrentKey))
                    return true;

                return !_sizeValid[CurrentKey];
            }
        }

        /// <summary>
        /// Allocated on the first read for each scope key and reused afterwards, so PushKey,
        /// ClearEvalCacheAllKeys and ReevaluateChildren all address the same stack key within one
        /// scope.
        /// </summary>
        private int RootKey
        {
            get
            {
                if (!_keyToRootStackKey.ContainsKey(CurrentKey))
                {
                    _keyToRootStackKey[CurrentKey] = global::KeyScopes.KeyScope.NextId();
                }

                return _keyToRootStackKey[CurrentKey];
            }
        }

        /// <summary>
        /// Clears the resolved values of the current chain and of every chain returned by qTWP.
        /// </summary>
        public void ClearChainCaches()
        {
            RepeaterChain.ClearResolved();

            foreach (AugmentedElementChain chain in _repeaterChain.qTWP())
            {
                chain.ClearResolved();
            }
        }

        /// <summary>
        /// Static and taken from the shared KeyScope, so all repeaters see the same current key.
        /// </summary>
        static string CurrentKey => global::KeyScopes.KeyScope.CurrentKey;

        #endregion


        #region Data From Widgets

        private iFk.TreeMapNode GetItemLoadCaseNode()
        {
            iFk.TreeMapNode eventNode = IxMap.X0qY(IxEventType.OnBeforeItemLoad);

            // A leaf OnBeforeItemLoad node is passed to A01L with a new IxCase at index 0.
            // Otherwise the node for the first existing case is used.
            if (eventNode.IsLeafNode())
                return IxMap.A01L(null, eventNode, 0, new IxCase(Vmsi()));

            IEnumerable<IxCase> cases = IxMap.X0qf(IxEventType.OnBeforeItemLoad);
            return IxMap.H01Y(cases.First());
        }

        private void ClearItemLoadActions()
        {
            // Takes the children of that case node and hands the same list to both IxMap.s0Kt and
            // Wgh.zgc.tTq0.
            List<iFk.TreeMapNode> actions = GetItemLoadCaseNode().Children;
            IxMap.s0Kt(actions);
            Wgh.zgc.tTq0(actions);
        }

        #endregion

        #region Actions

        public override IEnumerable<IxEventType> SupportedIxEventTypes
        {
            get
            {
                // An inner repeater offers no event types. Because of this, CheckInnerRepeater's
                // interaction pass finds nothing to visit once a repeater is known to be inner.
                if (!IsInnerRepeater)
                    return SupportedEventTypes;

                return new IxEventType[0];
            }
        }

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes
        {
            get
            {
                if (!IsInnerRepeater)
                    return PrimaryEventTypes;

                return new IxEventType[0];
            }
        }

        #endregion

        #region Interaction Views

        /// <summary>
        /// Both entries use OnLoad with different labels. The first label joins the propagated and
        /// displayed option texts with a space.
        /// </summary>
        public override IEnumerable<ValueTuple<IxEventType, string>> CommonInteractions =>
                new[]
                {
                    new ValueTuple<IxEventType, string>(IxEventType.OnLoad, StringResources
                                                                    .IxEventTypeOptionPropagated + @" " + StringResources
                                                                    .IxEventTypeOptionOnDisplayed),
                    new ValueTuple<IxEventType, string>(IxEventType.OnLoad, StringResources
                                                                    .IxEventTypeOptionSelfDisplayed)
                };

        #endregion

        /// <summary>
        /// Returns the same id (EmsJ) that PushItemKey passes to IxEvaluator.
        /// </summary>
        Guid IRepeaterModel.GetRepeaterModelId()
        {
            return EmsJ();
        }
    }
}
