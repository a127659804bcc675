/*
 * Keeps one AxStyle per non-default adaptive view in the G0sF dictionary, keyed by view id, and
 * uses r0s9 for a null or default view; entries are created on first read. ResolvedStyle builds a
 * StyleChain from a view's own chain followed by the default chain. Update re-applies that chain
 * when the selected view changes. The override-clearing methods forward to RealSelf when
 * IsContained is set, and leave G0sF untouched when Widget.Overridden is true. MaintainBounds
 * moves or stretches the widget by its pinning when its container resizes.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.AdaptiveView;
using Quaratia.Platform.Controls;

namespace Quaratia.Model
{
    public abstract partial class WidgetInstanceController
    {
        /// <summary>
        /// Select is deferred, so the pairs are rebuilt on each enumeration. Each pass calls
        /// AdaptiveStyle, which can add missing entries to G0sF.
        /// </summary>
        public IEnumerable<KeyValuePair<System.Guid, Quaratia.DocumentModel.Canvas.AxStyle>> AdaptiveStyles => this.AdaptiveViews().Select(p => new KeyValuePair<System.Guid, Quaratia.DocumentModel.Canvas.AxStyle>(p.Id, AdaptiveStyle(p)));

        /// <summary>
        /// True only for a valid info whose selected view, or the current view when none is
        /// selected, has the id held in N0sV. Update writes that field once it has applied a view
        /// change.
        /// </summary>
        public bool IsViewActive(Quaratia.Platform.Events.WidgetUpdateInfo info)
        {
            if (!info.Valid)
                return false;
            return N0sV == (info.SelectedAdaptiveView ?? CurrentAdaptiveView).ViewId();
        }

        public virtual void Update(Quaratia.Platform.Events.WidgetUpdateInfo info)
        {
            // A view that is already active is not re-applied, so repeated calls for the same view
            // do no work.
            if (IsViewActive(info))
                return;
            var nextView = info.SelectedAdaptiveView ?? CurrentAdaptiveView;
            var viewId = nextView.ViewId();
            var overridden = Widget.Overridden;
            if (overridden)
            {
                // An overridden widget has its resolved chain mixed into the head of WidgetStyle.
                // It skips the state handling and returns without setting N0sV, so IsViewActive
                // stays false for this view.
                WidgetStyle.Head.
                       Mix(ResolvedStyle(nextView).
                        FullChain(Quaratia.DocumentModel.Canvas.AxStyle.MixIntoSelector), true, true);
                AfterUpdate(info, overridden);
                return;
            }

            var state = GetStateStyle();
            if (state == Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal)
                UpdateAdaptivePropAdapter(ResolvedStyle(nextView));
            else
            {
                // A non-Normal state is re-applied by switching to Normal and then back to the
                // saved state. Swapping these two calls would leave the widget in Normal.
                SetStateStyle(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, true, false);
                SetStateStyle(state, true, false);
            }

            // The style is applied on every call that gets this far, but the view is invalidated
            // and recorded in N0sV only on a resize or a change to a different view id.
            if (info.Resizing || (info.ChangesView() && N0sV != viewId))
            {
                q0sS.Invalidate(true);
                N0sV = viewId;
                AfterUpdate(info, overridden);
            }
        }

        /// <summary>
        /// Pinning is checked in order: stretch, then center, then right or bottom. With a width
        /// going from 800 to 1000, a stretched widget grows 200 wider, a centered one moves 100
        /// right and a right-pinned one moves 200 right. A widget matching none of these keeps its
        /// X; height and Y follow the same pattern.
        /// </summary>
        public void MaintainBounds(Quaratia.Platform.SizeF originalSize, Quaratia.Platform.SizeF newSize)
        {
            var bounds = new Quaratia.Platform.RectangleF(Widget.Bounds().Location, Widget.Bounds().Size);
            var pinning = WidgetStyle.HorizontalPosition();
            if (Quaratia.Platform.Pinning.StretchesHorizontally(pinning))
                bounds.Width += newSize.Width - originalSize.Width;
            else if (Quaratia.Platform.Pinning.CentersHorizontally(pinning))
                bounds.X += (newSize.Width - originalSize.Width) / 2d;
            else if (Quaratia.Platform.Pinning.PinsRight(pinning))
                bounds.X += newSize.Width - originalSize.Width;

            pinning = WidgetStyle.VerticalPosition();
            if (Quaratia.Platform.Pinning.StretchesVertically(pinning))
                bounds.Height += newSize.Height - originalSize.Height;
            else if (Quaratia.Platform.Pinning.CentersVertically(pinning))
                bounds.Y += (newSize.Height - originalSize.Height) / 2d;
            else if (Quaratia.Platform.Pinning.PinsBottom(pinning))
                bounds.Y += newSize.Height - originalSize.Height;

            SetBounds(bounds, false);
        }

        public virtual bool UpdateForCache(Quaratia.Model.Repositories.RefreshCachedModelResources refreshFlags)
        {
            // Returns false without changes unless a cache refresh is needed or the refresh flags
            // report an image change for WidgetStyle.
            if (!NeedsCacheRefresh(null) && !refreshFlags.Image(WidgetStyle))
                return false;
            UpdateStyle();
            // The new style is pushed through Update for the current view, and the method then
            // returns true.
            Update(Quaratia.Platform.Events.WidgetUpdateInfo.ForView(CurrentAdaptiveView));
            return true;
        }

        public void ApplyBaseStyle(Quaratia.DocumentModel.Style.StyleDefinition baseStyle)
        {
            // Widgets whose capabilities do not allow a style name ignore the call.
            if (!Capabilities.StyleName())
                return;
            if (baseStyle != null)
            {
                var resolved = MyResolvedStyle;
                // A base style is applied by wrapping it in a fresh AxStyle and laying that over
                // the resolved chain. A null base style reverts to the plain resolved chain.
                var style = new Quaratia.DocumentModel.Canvas.AxStyle(OwnerProject, "overriden", false)
                           { BaseStyle = baseStyle };
                UpdateAdaptivePropAdapter(Quaratia.DocumentModel.Style.StyleUtil.WithOverride(resolved, style, false));
            }
            else
                UpdateAdaptivePropAdapter(MyResolvedStyle);
            // An empty change set with the true flag, followed by a resize event, pushes the new
            // adapter through the widget.
            ApplyStyleChanges(new Quaratia.Platform.Collections.ChangeSet<Quaratia.Constants.PName>(), true);
            OnResized(System.EventArgs.Empty);
        }

        public virtual bool IsViewAffectedFromParent(Quaratia.DocumentModel.AdaptiveView.AdaptiveViewNode view)
        {
            // A null view is never affected. GetValueOrDefault only reads, so unlike AdaptiveStyle
            // this creates no entry in G0sF.
            if (view == null)
                return false;
            return !Quaratia.DocumentModel.Style.StyleUtil.IsEmpty(G0sF.GetValueOrDefault(view.Id, null));
        }

        public Quaratia.DocumentModel.Canvas.AxStyle PlacedStyleToInherit
        {
            get
            {
                // Returns null when adaptive styles are off, or when the view's own placed
                // override is anything but ignore. Without a current view, the page's default
                // adaptive view is used.
                if (!AllowAdaptive)
                    return null;
                var view = CurrentAdaptiveView ?? OwnerPage.DefaultAdaptiveView;
                if (!Quaratia.DocumentModel.Style.OverrideValues.IsIgnore(ResolvedStyle(view).PlacedOverride()))
                    return null;
                // Ancestors are tried in the order Ancestors yields them. The first one whose
                // placed override is overridden and has Placed set supplies the result.
                foreach (var ancestor in view.Ancestors())
                {
                    var chain = ResolvedStyle(ancestor);
                    if (!Quaratia.DocumentModel.Style.OverrideValues.IsOverridden(chain.PlacedOverride()))
                        continue;
                    if (!chain.PlacedOverride().Placed)
                        continue;
                    // A new style is built from the ancestor's chain and attached to the project.
                    // Layers also get the layer placed defaults.
                    var style = ResolvedStyle(ancestor).ToStyle("placedStyle");
                    style.Attach(OwnerProject);
                    if (this is Quaratia.DocumentModel.Objects.Layer)
                        style.Apply(Quaratia.DocumentModel.Style.StyleUtil.LayerPlacedDefaults);
                    return style;
                }

                return null;
            }
        }

        /// <summary>
        /// A new chain is built on every access; nothing is cached.
        /// </summary>
        internal Quaratia.DocumentModel.Style.StyleChain MyResolvedStyle => ResolvedStyle(CurrentAdaptiveView);

        public Quaratia.DocumentModel.Style.StyleChain ResolvedStyle(Quaratia.DocumentModel.AdaptiveView.AdaptiveViewNode view)
        {
            return new Quaratia.DocumentModel.Style.StyleChain(InternalFullAxChain(view));
        }

        internal virtual System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Canvas.AxStyle> InternalFullAxChain(Quaratia.DocumentModel.AdaptiveView.AdaptiveViewNode view)
        {
            // A controller that is not contained lists its own chain before the default chain. A
            // contained one uses RealSelf's chain.
            if (!IsContained)
                return OwnAxChain(view).Concat(InternalDefaultChain());
            return RealSelf.InternalFullAxChain(view);
        }

        public Quaratia.DocumentModel.Canvas.AxStyle AdaptiveStyle(Quaratia.DocumentModel.AdaptiveView.AdaptiveViewNode view)
        {
            if (view != null && !view.Default)
                return AdaptiveStyle(view.Id);
            return r0s9;
        }

        /// <summary>
        /// Reading a missing id creates and stores a new style that carries this widget's
        /// Capabilities, so this lookup never returns null.
        /// </summary>
        public Quaratia.DocumentModel.Canvas.AxStyle AdaptiveStyle(System.Guid id)
        {
            if (!G0sF.ContainsKey(id))
            {
                G0sF[id] = new Quaratia.DocumentModel.Canvas.AxStyle(OwnerProject, "adaptiveViewStyle", false) { Capabilities = Capabilities };
            }

            return G0sF[id];
        }

        public virtual void MoveAdaptiveStyle(System.Guid source, System.Guid destination)
        {
            // Does nothing when the source has no entry or equals the destination.
            if (!G0sF.ContainsKey(source) || source == destination)
                return;
            if (G0sF.ContainsKey(destination) && !G0sF[destination].IsEmpty())
            {
                // When the destination already holds styles, the source style takes its slot and
                // the destination's states are written back by name. Example: a source with Normal
                // and Hover moved onto a destination with Hover ends with the source's Normal and
                // the destination's Hover.
                var states = G0sF[destination].AllStyles().ToList();
                G0sF[destination] = AdaptiveStyle(source);
                foreach (var state in states)
                    G0sF[destination][state.Name] = state;
            }
            else
                G0sF[destination] = AdaptiveStyle(source);
            // The source key is removed after the move, leaving one entry under the destination
            // id.
            G0sF.Remove(source);
        }

        public virtual void CopyViewToAll(Quaratia.DocumentModel.AdaptiveView.AdaptiveViewNode view, bool resetPlaced = true)
        {
            // The view's own chain is flattened into the editable style. Every adaptive style then
            // loses its override flag, and overrides are refreshed.
            EditableStyle.Assign(Quaratia.DocumentModel.Style.StyleUtil.Flatten(OwnAxChain(view)), null, null);
            ClearAdaptiveOverrides();
            RefreshStyleOverrides(true, true);
            if (resetPlaced)
            {
                // By default, placement is reset: the PLACED override becomes ignore and
                // WidgetStyle is marked placed. Otherwise only an empty change set is applied.
                SetStyleProperty(Quaratia.Constants.PName.PLACED, Quaratia.Constants.BoolOverride.IGNORE, false, true);
                WidgetStyle.Placed = Quaratia.Constants.BoolOverride.TRUE;
            }
            else
                ApplyStyleChanges(new Quaratia.Platform.Collections.ChangeSet<Quaratia.Constants.PName>(), true);
        }

        private void MaintainAdaptiveViewOverrides(System.Guid id, System.Collections.Generic.IEnumerable<System.Guid> adaptiveViewsToOverrideCheck)
        {
            if (IsContained)
            {
                RealSelf.MaintainAdaptiveViewOverrides(id, adaptiveViewsToOverrideCheck);
                return;
            }

            if (!Widget.Overridden)
            {
                var placedOnly = new System.Collections.Generic.List<Quaratia.Constants.PName>();
                placedOnly.Add(Quaratia.Constants.PName.PLACED);
                // For each view other than id: a view that is found, not below id, and listed for
                // checking gets PLACED forced false. Any other view has its PLACED override
                // cleared.
                foreach (var key in G0sF.Keys.Where(p => p != id))
                {
                    var style = G0sF[key];
                    var viewNode = this.OwnerDocument().AdaptiveViewSet?.FindViewNode(key, null);
                    if (viewNode != null && !viewNode.IsDescendantOf(id) && adaptiveViewsToOverrideCheck.Contains(viewNode.Id))
                        style.SetValue(Quaratia.Constants.PName.PLACED, Quaratia.Constants.BoolOverride.FALSE, false);
                    else
                        style.ClearOverridesNamed(placedOnly);
                }

                var match = CurrentAdaptiveView;
                var viewHasPlacedOverrides = false;
                // Walks from the current view up to, but not including, the base view. It stops at
                // the first view that is listed and has any styles in G0sF.
                for (; !match.IsBaseView(); match = match.ParentView())
                {
                    if (adaptiveViewsToOverrideCheck != null && adaptiveViewsToOverrideCheck.Contains(match.Id) && G0sF[match.Id].AllStyles().Any())
                    {
                        viewHasPlacedOverrides = true;
                        break;
                    }
                }

                // A listed view with styles sets the widget's PLACED to ignore; otherwise it is
                // forced false.
                if (viewHasPlacedOverrides)
                    SetStyleProperty(Quaratia.Constants.PName.PLACED, Quaratia.Constants.BoolOverride.IGNORE, false, true);
                else
                    SetStyleProperty(Quaratia.Constants.PName.PLACED, Quaratia.Constants.BoolOverride.FALSE, false, true);
            }
        }

        private void ClearAdaptiveOverrides()
        {
            if (IsContained)
            {
                RealSelf.ClearAdaptiveOverrides();
                return;
            }

            if (Widget.Overridden)
                return;
            // Only the Overrides flag is reset; the entries stay in G0sF.
            foreach (var style in G0sF.Values)
                style.Overrides = false;
        }

        public void ClearOverriddenProperty(params Quaratia.Constants.PName[] props)
        {
            ClearOverriddenProperty((IEnumerable<Quaratia.Constants.PName>)props);
        }

        public void ClearOverriddenProperty(IEnumerable<Quaratia.Constants.PName> props)
        {
            if (IsContained)
            {
                RealSelf.ClearOverriddenProperty(props);
                return;
            }

            if (!Widget.Overridden)
            {
                // The properties are turned into a list once, so every style gets the same list
                // and props is not enumerated again for each style.
                var properties = props.ToList();
                foreach (var style in G0sF.Values)
                    style.ClearOverridesNamed(properties);
            }
        }

        public void NormalizeStyleOverrides(IEnumerable<Quaratia.Constants.PName> props)
        {
            if (IsContained)
            {
                RealSelf.NormalizeStyleOverrides(props);
                return;
            }

            if (!Widget.Overridden)
            {
                foreach (var prop in props)
                {
                    // Each property is first set from the auto value of WidgetStyle. Then every
                    // adaptive style whose BaseStyle overrides that property drops its own entry
                    // for it.
                    MyStyle.SetValue(prop, WidgetStyle[prop].AutoValue(), true);
                    foreach (var style in G0sF.Values)
                    {
                        var baseStyle = style.BaseStyle;
                        if (baseStyle != null && Quaratia.DocumentModel.Style.OverrideValues.IsOverridden(baseStyle[prop]))
                            style.ClearOverrideEntry(prop);
                    }
                }
            }
        }

        void OnWidgetStyleChanged(object sender, Quaratia.Platform.Collections.ChangeSet<Quaratia.Constants.PName> changed)
        {
            // Changes are ignored while f0sf is set.
            if (f0sf)
                return;
            q0sS.Invalidate(false);
            ApplyStyleChanges(changed, true);
            // A resize is raised only when PLACED and SIZE change together.
            if (changed.Contains(Quaratia.Constants.PName.PLACED) && changed.Contains(Quaratia.Constants.PName.SIZE))
                OnResized(System.EventArgs.Empty);
        }

        public System.IDisposable OverrideStateStyleForEditing(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
        {
            // Forwards to SetOverrideStyle for the current view and returns the disposable that
            // call produces.
            return SetOverrideStyle(state, CurrentView, true, false);
        }
    }
}
